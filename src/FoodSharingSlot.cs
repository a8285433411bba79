/*
 * One draggable food button in the food-sharing screen: it shows the stock and expected hunger
 * effect of its assigned item and is enabled only while the inventory holds some. It also sorts
 * pointer input: a first drag movement that is mostly sideways or downward, in a horizontally
 * scrolling view, is forwarded to that scroll view, while any other drag starts a food drag and
 * raises DragStarted. For touch id -2, where the code notes OnDrag is never called, a click starts
 * the drag and a later click caught through UICamera.onClick ends it. The owning popup listens to
 * DragStarted, Dropped and DragEnded to feed characters.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using UnityEngine.Events;

public class FoodSharingSlot : TPBehavior {
    // Attributes and accessors -------------------------------------------------
    [SerializeField]
    protected string _assignedItemId;   // Id of the Item from this slot

    [SerializeField]
    protected int _HungerEffectIndex;   // Index of the HungerEffect of the item assigned

    [SerializeField]
    protected GameObject _itemStockContainer;   // Container for ItemStock

    [SerializeField]
    protected ItemStock _itemStock;     // Ref to displayed stock UI

    [SerializeField]
    protected UILabel _effectLbl;

    protected UIButton _btn;   // Only to override isEnabled
    protected UIDragScrollView _dragScrollView;

    protected bool _simulateDrag;         // Allow to dupplicate an drag event from a Widget which doesn't call OnDrag.
    /// <summary>
    /// Decided once, at the start of each drag, in InternalOnDragStart and read until the next drag
    /// starts.
    /// </summary>
    private bool _currentDragIsForScrollview;
    /// <summary>
    /// Ensures the scroll-or-food decision is taken on the first OnDrag only; OnDragEnd clears it.
    /// </summary>
    private bool _dragStarted;

    /// <summary>
    /// Angle in degrees below which a drag counts as horizontal scrolling.
    /// </summary>
    protected const float __ScrollAngle = 10f;

    // Debug ----
    [System.Serializable]
    public class FoodSlotDebug {

    }
    public FoodSlotDebug CustomDebug;

    // Awake - Start - Update ---------------------------------------------------
    protected override void Awake() {
        base.Awake();

        _simulateDrag = false;
        _dragScrollView = GetComponentInChildren<UIDragScrollView>();
        _btn = GetComponentInChildren<UIButton>();

        if(_itemStockContainer != null && _itemStock != null) {
            // The serialized ItemStock is used as a template: a copy is made under the container
            // and the field then points at the copy.
            _itemStock = NGUITools.AddChild(_itemStockContainer.gameObject, _itemStock.gameObject).GetComponent<ItemStock>();
            InitItemStock();
        }

        InitEffectLbl();
    }
    protected override void OnEnable() {
        base.OnEnable();

        RefreshContent();
    }

    // INIT
    public override void Init() {
        base.Init();
    }
    protected void InitItemStock() {
        if(_itemStock != null) {
            _itemStock.AssignedItemId = _assignedItemId;
            // Marks the stock as bad once it falls below 1, i.e. at zero.
            _itemStock.UnderThisAmountIsBad = 1;
            _itemStock.SetAutoRefreshSettings(true, false);

            // Block click?
            Collider col = _itemStock.GetComponent<Collider>();
            if(col != null) {
                // The stock's collider is turned off so the stock display does not catch clicks.
                col.enabled = false;
            }
        }
    }

    // InventoryOverby Displays -------------------------------------------------
    protected void InitEffectLbl() {
        if(_effectLbl != null) {
            // Get item and generate estimated results

            DataUsableItemEffectList effectList = DataLookup.GetItemEffectsList(DataLookup.GetItemEffectsListId(_assignedItemId));
            if(effectList == null) {
                _effectLbl.text = "Missing";
                return;
            }

            Vector2 estimatedResult = effectList.GetEstimatedResults(_HungerEffectIndex);
            // Signs are dropped, so a negative estimate such as (-10, -20) is written with
            // positive numbers, here 10-20%.
            estimatedResult.x = Mathf.Abs(estimatedResult.x);
            estimatedResult.y = Mathf.Abs(estimatedResult.y);
            TPHelpers.EnsureVectorIsMinMax(estimatedResult);

            _effectLbl.text = string.Format("{0}-{1}%", estimatedResult.x, estimatedResult.y);
        }
    }

    // CONTENT
    public void RefreshContent() {
        int itemQt = TPSingleton<Inventory>.Get().GetItemQuantity(_assignedItemId);

        // Enabled exactly when the inventory holds at least one; ShareTheFoodPopup also hides
        // slots that end up disabled.
        _IsEnabled = (itemQt > 0);
    }

    public string _AssignedItem {
        get {
            return _assignedItemId;
        }
    }

    public bool _IsEnabled {
        get {
            // With no button the slot reads as disabled and the setter does nothing.
            return _btn != null && _btn.isEnabled;
        }
        protected set {
            if(_btn != null) {
                _btn.isEnabled = value;
            }
        }
    }

    // DRAGGING --------------------------------------------------------------
    public event UnityAction<FoodSharingSlot> DragStarted;

    public event UnityAction Dropped;

    public event UnityAction DragEnded;

    protected void StartDrag() {
        if(_extendedDebug.Logs) {
            TPDebug.Log("OnDragStart", this);
        }

        // DragStarted fires only for an id that DataLookup knows.
        DataItem item = DataLookup.GetItem(_assignedItemId);
        if(item != null) {
            if(DragStarted != null) {
                DragStarted(this);
            }
        }
    }

    protected void Drop() {
        if(Dropped != null) {
            Dropped();
        }
    }

    public void EndDrag() {
        if(_extendedDebug.Logs) {
            TPDebug.Log("OnDragEnd", this);
        }

        // Unsubscribes every time, even if no click hook was added; removing a handler that is not
        // there does nothing in C#.
        UICamera.onClick -= UICameraOnClick;

        if(DragEnded != null) {
            DragEnded();
        }
    }

    //================================
    // DRAG ? METHODS
    //================================
    private void OnClick() {
        if(_extendedDebug.Logs) {
            TPDebug.Log("Clicked", this);
        }

        // Handle mobile drag because OnDrag is never called.
        if(UICamera.currentTouchID == -2) {
            StartDrag();
            UICamera.onClick += UICameraOnClick;
        }
    }

    private void UICameraOnClick(GameObject clickedObject) {
        // Left mouse
        if(UICamera.currentTouchID == -1) {
            Drop();
        }

        if(UICamera.currentTouchID == -2) {
            EndDrag();
        }
    }

    // Used to discern click from draggingDragging
    private void OnPress(bool pressed) {
        if(_dragScrollView != null) {
            // Forwards every press to the scroll view, whatever the drag later turns out to be.
            UICamera.Notify(_dragScrollView.gameObject, "OnPress", pressed);
        }
    }

    // Used to handle press drag on the button to the game screen
    private void OnDrag(Vector2 delta) {
        if(!_dragStarted) {
            InternalOnDragStart(delta);
        }


        // Only drags judged as scrolling are passed on; food drags stay with this slot.
        if(_currentDragIsForScrollview && _dragScrollView != null) {
            UICamera.Notify(_dragScrollView.gameObject, "OnDrag", delta);
        }

    }

    private void InternalOnDragStart(Vector2 delta) {
        _dragStarted = true;
        // Scrolling needs a horizontally movable scroll view and either a downward delta (y < 0)
        // or a near-horizontal one: tan(10°) ≈ 0.176, so delta (10, 1) gives 0.1 and scrolls,
        // while (10, 3) gives 0.3 and starts a food drag; x = 0 with y ≥ 0 always starts a food
        // drag.
        _currentDragIsForScrollview = _dragScrollView != null
                             && _dragScrollView.scrollView != null
                             && _dragScrollView.scrollView.shouldMoveHorizontally
                             && (delta.y < 0 || (delta.x != 0 && Mathf.Abs(delta.y) / Mathf.Abs(delta.x) < Mathf.Tan(__ScrollAngle * Mathf.Deg2Rad)));

        // DRAGGING OUTSIDE THE SCROLLVIEW
        if(!_currentDragIsForScrollview) {
            // Left mouse
            if(UICamera.currentTouchID == -1) {
                // Touch id -1 starts the drag directly; its drop comes from OnDragEnd.
                StartDrag();
            }
            // Mobile
            else if(UICamera.currentTouchID == -2) {
                StartDrag();
                // Touch id -2 also arms the click hook, as OnClick does.
                UICamera.onClick += UICameraOnClick;
            }
        }
    }


    private void OnDragEnd() {
        _dragStarted = false;
        // Handle mouse left click release
        if(!_currentDragIsForScrollview && UICamera.currentTouchID == -1) {
            // Drop comes before EndDrag because the popup needs the dragged slot still set to
            // handle the drop, and EndDrag clears it.
            Drop();
            EndDrag();
        }
    }

    private void OnScroll(float delta) {
        if(_dragScrollView != null) {
            UICamera.Notify(_dragScrollView.gameObject, "OnScroll", delta);
        }
    }

    // TOOLTIP IMPLEMENTATION ------------------------------------------------
    // OnTooltip signature - Enables tooltip for the Ui item
    protected void OnTooltip( bool show ) {
        if(show) {
            DataItem item = DataLookup.GetItem(_assignedItemId);

            if(item != null) {
                // The tooltip text receives the item's current inventory count.
                UITooltip.Show(item.GetTooltipText(TPSingleton<Inventory>.Get().GetItemQuantity(_assignedItemId)));
            }
        } else {
            UITooltip.Hide();
        }
    }

    // UTILS --------------------------------------------------------------------
    protected override void DebugInputs() {
        base.DebugInputs();
    }
}
