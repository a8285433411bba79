/*
 * Shows the condition pages popup with one tab switched on, chosen by the index of a camp room
 * screen. It can also hide every other popup first and then open itself. When the popup finishes
 * hiding, every tab is switched off. Tabs are looked up again on each call, in hierarchy order,
 * from the tabs holder.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary> Pages popup holding all the CampEntityConditionDisplays. </summary>
public class CampEntitiesConditionPopup : CampEntityBasicPopup
{
    [Header("SUBCLASS: CampEntitiesConditionPopup", order = -1)]
    [Header("Pages")]
    [SerializeField][Tooltip("the GameObject that contains all the tabs(OffsetToggle). They must have the same order than the pages and the camproom screens")]
    private GameObject _tabsHolder;


    public CampEntitiesConditionPopupDebug CustomDebug;

    public override void Display()
    {
        // With no index given, the popup opens on the tab that matches the camp room's current
        // screen, so the two views stay in step.
        Display(Logic.Get().CampRoom._CurrentScreenIndex);
    }
    public void Display(int screenIndex)
    {
        base.Display();
        // The tab index comes from child order under _tabsHolder. That order must match the screen
        // indices: index 2 turns on the third UIToggle found, and an index at or beyond
        // tabs.Length throws.
        UIToggle[] tabs = _tabsHolder.GetComponentsInChildren<UIToggle>();
        tabs[screenIndex].value = true;
    }

    public void HideOthersAndDisplay(int screenIndex)
    {
        // The coroutine is started on Logic, so it does not depend on this popup's GameObject
        // being active.
        Logic.Get().StartCoroutine(HideOthersAndDisplay_Coroutine(screenIndex));
    }

    protected IEnumerator HideOthersAndDisplay_Coroutine(int screenIndex)
    {
        Logic.Get().HideAllPopups();
        // Checked every frame; Display(screenIndex) runs only after IsAnyPopupVisible turns false.
        yield return new WaitWhile(() => { return Logic.Get().IsAnyPopupVisible; });
        Display(screenIndex);
    }
    
    public IEnumerator HideAndAutoScrollToCampEntity(CampEntity target)
    {
        Hide();
        yield return WaitForClosure();
        if (target != null)
        {
            StartCoroutine(target.AutoScrollTo());
        }
    }

    public override void OnPopupHidden()
    {
        base.OnPopupHidden();
        // Switching every toggle off leaves no tab selected, so the next Display call sets a fresh
        // tab instead of finding an old one still on.
        UIToggle[] tabs = _tabsHolder.GetComponentsInChildren<UIToggle>();
        for (int i = 0; i < tabs.Length; i++)
        {
            tabs[i].value = false;
        }
    }

    #region DEBUG
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    
    public class CampEntitiesConditionPopupDebug
    {
    }
    
#endregion
}
