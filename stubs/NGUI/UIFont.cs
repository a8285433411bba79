// Stand-in for NGUI's UIFont: a bitmap font on an atlas; a font with a replacement draws with that
// other font (how the game swaps fonts per language).
using UnityEngine;

public class UIFont : MonoBehaviour
{
    [SerializeField] private UIAtlas mAtlas;
    [SerializeField] private UIFont mReplacement;

    public UIAtlas atlas
    {
        get { return mReplacement != null ? mReplacement.atlas : mAtlas; }
    }

    public UIFont replacement
    {
        get { return mReplacement; }
        set
        {
            // A font can't stand in for itself, nor for a font that already stands in for it.
            UIFont rep = value;
            if (rep == this)
                rep = null;
            if (rep != null && rep.replacement == this)
                rep.replacement = null;
            mReplacement = rep;
        }
    }
}
