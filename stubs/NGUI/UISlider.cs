// Stand-in for NGUI's UISlider: a progress bar the user drags to set its value (the host sets the
// value directly through NGUIStandIn.Slide).
public class UISlider : UIProgressBar
{
}
