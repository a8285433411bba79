/*
 * Keeps a set of attrition displays current by refreshing them each time the popup is shown. The
 * displays are found once, when the popup wakes. The popup can also close itself and then scroll
 * to a camp entity. It can also wait until every popup is closed before opening itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary> Popup holding all the CampEntityAttritionDisplays, refreshed on display. </summary>
public class CampEntitiesAttritionPopup : CampEntityBasicPopup
{
    [Header("SUBCLASS: CampEntitiesAttritionPopup", order = -1)]
    
    protected CampEntityAttritionDisplay[] _attritionDisplays;
    
    
    public CampEntitiesAttritionPopupDebug CustomDebug; 

    protected override void Awake()
    {
        base.Awake();
        // Only child displays that are active at Awake are collected, because
        // GetComponentsInChildren skips inactive objects by default; displays added later are
        // never refreshed.
        _attritionDisplays = GetComponentsInChildren<CampEntityAttritionDisplay>();
    }
    
    public override void OnPopupDisplay()
    {
        base.OnPopupDisplay();
        
        if (_attritionDisplays != null)
        {
            for (int i = 0; i < _attritionDisplays.Length; i++)
            {
                _attritionDisplays[i].Refresh();
            }
        }
    }

    /// <summary>
    /// Hides first and waits until the closing finishes before the target's scroll coroutine
    /// starts; a null target just closes the popup.
    /// </summary>
    public IEnumerator HideAndAutoScrollToCampEntity(CampEntity target)
    {
        Hide();
        yield return WaitForClosure();
        if (target != null)
        {
            StartCoroutine(target.AutoScrollTo());
        }
    }
    
    public void HideOthersAndDisplay()
    {
        // The coroutine runs on the Logic object rather than on this popup, so it can run while
        // this popup's GameObject is inactive.
        Logic.Get().StartCoroutine(HideOthersAndDisplay_Coroutine());
    }

    protected IEnumerator HideOthersAndDisplay_Coroutine()
    {
        Logic.Get().HideAllPopups();
        // Polls once per frame until no popup reports itself visible, so this popup only opens
        // once every other popup has finished closing.
        yield return new WaitWhile(() => { return Logic.Get().IsAnyPopupVisible; });
        Display();
    }
#region DEBUG
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    
    public class CampEntitiesAttritionPopupDebug
    {
    }
    
#endregion
}
