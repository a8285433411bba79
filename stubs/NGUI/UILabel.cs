// Stand-in for NGUI's UILabel: a widget showing a text (never null: null is kept as empty), in a
// bitmap font; supportEncoding says whether [colour] and [b] codes in the text are read as markup.
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField] private string mText = string.Empty;
    [SerializeField] private UIFont mFont;

    public bool supportEncoding = true;

    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }

    public UIFont bitmapFont
    {
        get { return mFont; }
        set { mFont = value; }
    }
}
