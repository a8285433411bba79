/*
 * One option in the sorting menu: it shows the name of its inspector-set SortingData. On a click
 * it raises _OnClicked with that data, or _OnRightClicked on a right click. The sidebar subscribes
 * to both, applying the option or closing the menu.
 */
using UnityEngine;
using UnityEngine.Events;

public class SideBarSortingEntry : TPBehavior
{
    #region Inspector

    [SerializeField]
    protected CharactersSideBar.SortingData _sortingData;
    [SerializeField]
    protected UILabel _nameLbl = null;
    [SerializeField]
    protected UIToggle _toggle = null;

    #endregion

    private SortingDataEvent _onClicked = null;
    private UnityEvent _onRightClicked = null;

    [System.Serializable]
    public class SideBarSortingEntryDebug
    {

    }

    [Space(10)]
    public SideBarSortingEntryDebug DbgDataSideBarSortingEntry;

    #region Init

    protected void Start()
    {
        Init();
    }

    public override void Init()
    {
        base.Init();

        SetNameContent();
    }

    #endregion

    #region Button Callbacks


    private void OnClick()
    {
        // -2 is NGUI's touch id for the right mouse button; any other touch counts as a normal
        // click.
        if (UICamera.currentTouchID == -2)
        {
            _OnRightClicked.Invoke();
        }
        else
        {
            _OnClicked.Invoke(_sortingData);
        }
    }
    #endregion
    public SortingDataEvent _OnClicked
    {
        get
        {
            if (_onClicked == null)
            {
                _onClicked = new SortingDataEvent();
            }
            return _onClicked;
        }
    }
    public UnityEvent _OnRightClicked
    {
        get
        {
            if (_onRightClicked == null)
            {
                _onRightClicked = new UnityEvent();
            }
            return _onRightClicked;
        }
    }

    public void SetNameContent()
    {
        _nameLbl.text = _sortingData._DisplayName;
    }

    /// <summary>
    /// Sets the option's toggle. The sidebar passes false to clear every option when the sorting is
    /// reset.
    /// </summary>
    public void SetState(bool selected)
    {
        _toggle.Set(selected, false);
    }
    private void OnLocalize()
    {
        SetNameContent();
    }

    #region Debug
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    #endregion
}
