// Stand-in for NGUI's UISprite: a sprite of an atlas, named by spriteName. The art is blank, so the
// name and atlas are what it holds.
using UnityEngine;

public class UISprite : UIBasicSprite
{
    [SerializeField] private UIAtlas mAtlas;
    [SerializeField] private string mSpriteName;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }
}
