// Stand-in for NGUI's TweenColor: tweens the colour of the object's widget (without one the tween
// just holds the value).
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    private UIWidget mWidget;
    private Color mColor = Color.white;

    public Color value
    {
        get
        {
            UIWidget w = widget;
            return w != null ? w.color : mColor;
        }
        set
        {
            UIWidget w = widget;
            if (w != null)
                w.color = value;
            else
                mColor = value;
        }
    }

    private UIWidget widget
    {
        get
        {
            if (mWidget == null)
                mWidget = GetComponent<UIWidget>();
            return mWidget;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Color.Lerp(from, to, factor);
    }

    public override void SetStartToCurrentValue()
    {
        from = value;
    }
}
