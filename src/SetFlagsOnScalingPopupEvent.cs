/// <summary>
/// Binds the flag-setting popup hook to popups tweened by TweenScale.
/// </summary>
public class SetFlagsOnScalingPopupEvent : SetFlagsOnTweeningPopupEvent<TweenScale>
{
}
