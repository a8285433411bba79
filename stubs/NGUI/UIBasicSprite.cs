// Stand-in for NGUI's UIBasicSprite: a widget showing an image, with how much of it is filled
// (0..1) and whether it is mirrored.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public enum Flip
    {
        Nothing,
        Horizontally,
        Vertically,
        Both,
    }

    [SerializeField] protected float mFillAmount = 1f;
    [SerializeField] protected Flip mFlip = Flip.Nothing;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }

    public Flip flip
    {
        get { return mFlip; }
        set { mFlip = value; }
    }
}
