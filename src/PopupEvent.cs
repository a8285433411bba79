/// <summary>
/// The moments of a TweeningPopup's life that other components can hook (see TPPopupEventsHolder):
/// Display when it starts showing, Displayed when its show tween has ended, Hide when it starts
/// hiding, Hidden when its hide tween has ended.
/// </summary>
public enum PopupEvent
{
    Display,
    Displayed,
    Hide,
    Hidden
}
