using UnityEngine;

/// <summary>
/// The game's drop-down list for long lists (the debug popups' battle ids and dialogue names): an
/// NGUI UIPopupList whose open list scrolls, its scrollbar drawn from a second atlas
/// (scrollbarAtlas, which AtlasFinder reports beside the list's own). The items, value and onChange
/// the callers use are the popup list's own.
/// </summary>
public class UIScrollablePopupList : UIPopupList
{
    [SerializeField] private UIAtlas mScrollbarAtlas;

    public UIAtlas scrollbarAtlas
    {
        get { return mScrollbarAtlas; }
        set { mScrollbarAtlas = value; }
    }
}
