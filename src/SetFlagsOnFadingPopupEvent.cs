/// <summary>
/// Binds the flag-setting popup hook to popups tweened by TweenAlpha.
/// </summary>
public class SetFlagsOnFadingPopupEvent : SetFlagsOnTweeningPopupEvent<TweenAlpha>
{
}
