/// <summary>
/// The NGUI touch ids (UICamera.currentTouchID) the water rations tell apart, as the food sharing
/// slots do with the raw numbers: Tap1 is the left mouse button (-1), which drags a ration and drops
/// it on release or on the next click; Tap0 is the right button (-2, NGUI's id for it, also what a
/// touch screen's tap-and-hold gives), which picks a ration up to be dropped by the next left click.
/// </summary>
public enum TouchId
{
    Tap0 = -2,
    Tap1 = -1
}
