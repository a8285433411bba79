/*
 * Runs the food-sharing screen: it handles the drag events of the FoodSharingSlots in two grids
 * (perishable and non-perishable) so the player can drop food onto characters. A drag start
 * records the slot and shows a floating stock of its item; a drop on a hovered character that can
 * eat calls Feed with the item and refreshes the slot; a drag end clears the record. While the
 * popup is open it prepares all characters for sharing and listens to their hover events to show
 * the can-eat cue during a drag; closing undoes this and turns fast forward back on. Refreshing
 * hides slots with no stock and pads each grid with filler objects up to a minimum count.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;

public class ShareTheFoodPopup : FadingPopup {

    // Perishable food section 
    [SerializeField]
    protected UIScrollView _perishableFoodScrollview; //Ref to vertical scrollview for perishable food
    [SerializeField]
    protected UIGrid _perishableFoodGrid;   // Ref to grid for perishable food
    [SerializeField]
    protected GameObject[] _emptySlotsFillers;  // As many as needed for the masking.

    // Not perishable food section 
    [SerializeField]
    protected UIGrid _nonPerishableFoodGrid;    // Ref to grid not for perishable food
    [SerializeField]
    protected GameObject[] _nonPerishableEmptySlotsFillers;  // As many as needed for the masking.

    [SerializeField, Obsolete( "Remember to remove if not needed anymore" )]
    protected UISprite _draggedFoodSprite;
    [SerializeField]
    protected ItemStock _draggedFoodStock;
    [SerializeField]
    protected UIPlaySound _eatFoodSfxPlaySound;
    [SerializeField]
    protected GameObject _charSheetButton;

    [SerializeField]
    protected int _useFillersUntilReachingNbSlots = 8;

    [Header("SUBCLASS: ShareTheFoodPopup", order = -1)]
    public Color CharacterHoveredTint = Color.green;


    /// <summary>
    /// Set only while a drag is in progress; it gates the can-eat cue and all drop handling.
    /// </summary>
    protected FoodSharingSlot _currentlyDraggedFoodSharingSlot;

    // Debug ----
    [System.Serializable]
    public class ShareTheFoodPopupDebug {
    }
    public ShareTheFoodPopupDebug CustomDebug;


    // INIT -----------------------------------------------------------------
    protected override void Awake() {
        base.Awake();

        // Passing true includes inactive children, so slots hidden for having no stock are
        // subscribed too.
        FoodSharingSlot[] foodSharingButtons = _perishableFoodGrid.GetComponentsInChildren<FoodSharingSlot>(true);
        foreach(FoodSharingSlot slot in foodSharingButtons) {
            slot.DragStarted += OnFoodSharingSlotDragStarted;
            slot.Dropped += OnFoodSharingSlotDropped;
            slot.DragEnded += OnFoodSharingSlotDragEnded;
        }

        foodSharingButtons = _nonPerishableFoodGrid.GetComponentsInChildren<FoodSharingSlot>(true);
        foreach(FoodSharingSlot slot in foodSharingButtons) {
            slot.DragStarted += OnFoodSharingSlotDragStarted;
            slot.Dropped += OnFoodSharingSlotDropped;
            slot.DragEnded += OnFoodSharingSlotDragEnded;
        }
    }

    public override void OnPopupDisplay() {
        base.OnPopupDisplay();

        // Hover handlers are added on each display and removed on each hide, so they do not pile
        // up as long as the two calls pair up.
        TPSingleton<CharactersManager>.Get().PrepareAllForFoodSharing(true);

        foreach(CharacterEntity entity in TPSingleton<CharactersManager>.Get()._Characters) {
            entity.Hovered += OnCharacterHovered;
        }

        _draggedFoodStock.gameObject.SetActive(false);

        _charSheetButton.SetActive(true);

        RefreshContent();
    }

    public override void OnPopupHide() {
        base.OnPopupHide();

        foreach(CharacterEntity entity in TPSingleton<CharactersManager>.Get()._Characters) {
            entity.Hovered -= OnCharacterHovered;
        }

        TPSingleton<CharactersManager>.Get().PrepareAllForFoodSharing(false);

        // Closing always allows fast-forward changes again and turns fast forward on.
        TPSingleton<FastForwardManager>.Get().AllowChange = true;
        TPSingleton<FastForwardManager>.Get().SetFastForward(true, false);

        _charSheetButton.SetActive(false);
    }

    protected void OnCharacterHovered(CharacterEntity character, bool hovered) {
        if(character == null) {
            return;
        }

        // Hovering shows or hides the cue only while food is being dragged.
        if(_currentlyDraggedFoodSharingSlot != null) {
            character.DisplayCanEatUi(hovered);
        }
    }

    protected void OnFoodSharingSlotDragStarted(FoodSharingSlot foodSlot) {
        DataItem item = DataLookup.GetItem(foodSlot._AssignedItem);

        if(item != null) {
            _currentlyDraggedFoodSharingSlot = foodSlot;

            _draggedFoodStock.AssignedItemId = foodSlot._AssignedItem;

            _draggedFoodStock.gameObject.SetActive(true);

            TPSingleton<SoundManager>.Get().PlayDragSound();
        }
    }

    protected void OnFoodSharingSlotDropped() {
        if(_currentlyDraggedFoodSharingSlot != null) {
            // Drop food!
            CharacterEntity targetCharacter = UICamera.hoveredObject != null ? UICamera.hoveredObject.GetComponentInParent<CharacterEntity>() : null;

            if(targetCharacter != null && targetCharacter._CanEat) {
                if(_eatFoodSfxPlaySound != null) {
                    VinlandHelpers.RandomClipIfPossible(_eatFoodSfxPlaySound);
                    _eatFoodSfxPlaySound.Play();
                }

                // When stock remains, the drag is not ended here; the slot's own input path
                // decides when it ends.
                targetCharacter.Feed(_currentlyDraggedFoodSharingSlot._AssignedItem);
                _currentlyDraggedFoodSharingSlot.RefreshContent();

                // When that was the last unit, the drag ends here, which clears the dragged slot.
                if(TPSingleton<Inventory>.Get().GetItemQuantity(_currentlyDraggedFoodSharingSlot._AssignedItem) <= 0) {
                    _currentlyDraggedFoodSharingSlot.EndDrag();
                } else {
                    // Keep it so dragging can keep the character hovered
                    targetCharacter.DisplayCanEatUi(true);
                }
            } else {
                // A drop on a character that cannot eat keeps the drag going, while a drop on
                // nothing ends it; both play the fail sound.
                if(targetCharacter == null) {
                    _currentlyDraggedFoodSharingSlot.EndDrag();
                }

                TPSingleton<SoundManager>.Get().PlayDropFailSound();
            }
        }
    }

    protected void OnFoodSharingSlotDragEnded() {
        if(_currentlyDraggedFoodSharingSlot != null) {
            CharacterEntity hoveredCharacter = UICamera.hoveredObject != null ? UICamera.hoveredObject.GetComponentInParent<CharacterEntity>() : null;
            // Clears the cue of whichever character is under the pointer as the drag ends.
            if(hoveredCharacter != null) {
                hoveredCharacter.DisplayCanEatUi(false);
            }

            _currentlyDraggedFoodSharingSlot = null;

            _draggedFoodStock.gameObject.SetActive(false);
        }
    }

    public void RefreshContent() {
        RefreshPerishableDisplay();
        RefreshNonPerishableDisplay();
    }

    private void RefreshPerishableDisplay() {
        if(_perishableFoodGrid == null) {
            return;
        }

        FoodSharingSlot[] foodSlots = _perishableFoodGrid.GetComponentsInChildren<FoodSharingSlot>(true);
        int foodCount = 0;
        for(int i = 0; i < foodSlots.Length; i++) {
            foodSlots[i].RefreshContent();
            // A slot is shown only when its item is in stock, i.e. when _IsEnabled is true after
            // the refresh.
            foodSlots[i].gameObject.SetActive(foodSlots[i]._IsEnabled);

            if(foodSlots[i]._IsEnabled) {
                foodCount++;
            }
        }

        // Example: with a target of 8 and 3 visible slots, the first 5 fillers are shown and the
        // rest hidden; with 8 or more slots no filler shows.
        for(int i = 0; i < _emptySlotsFillers.Length; i++) {
            if(foodCount < _useFillersUntilReachingNbSlots) {
                _emptySlotsFillers[i].SetActive(true);
                foodCount++;
            } else {
                _emptySlotsFillers[i].SetActive(false);
            }
        }

        _perishableFoodGrid.Reposition();
        if(_perishableFoodScrollview != null) {
            _perishableFoodScrollview.ResetPosition();
        }
    }

    private void RefreshNonPerishableDisplay() {
        FoodSharingSlot[] foodSlots = _nonPerishableFoodGrid.GetComponentsInChildren<FoodSharingSlot>(true);
        int foodCount = 0;
        for(int i = 0; i < foodSlots.Length; i++) {
            foodSlots[i].RefreshContent();
            foodSlots[i].gameObject.SetActive(foodSlots[i]._IsEnabled);

            if(foodSlots[i]._IsEnabled) {
                foodCount++;
            }
        }

        // We suppose that there can be only 3 food items (Food, Water, Milk)
        for(int i = 0; i < _nonPerishableEmptySlotsFillers.Length; i++) {
            if(foodCount < 3) {
                _nonPerishableEmptySlotsFillers[i].SetActive(true);
                foodCount++;
            } else {
                _nonPerishableEmptySlotsFillers[i].SetActive(false);
            }
        }

        _nonPerishableFoodGrid.Reposition();
    }

    // UTILS 
    protected override void DebugInputs() {
        base.DebugInputs();
    }
}
