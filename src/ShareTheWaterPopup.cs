/*
 * Runs the night-time water sharing popup, where the player drags water rations from stock onto
 * the slots of the characters seated at the night fire camp and then watches them drink. Drag
 * events from every ration go to a single set of handlers. These handlers copy the dragged content
 * into a floating drag ration and move the quantities between stock, slots and the water supplies.
 * Supplies change immediately for single drops, and are collected per water type and applied once
 * for the allocate-to-all slot. Ending the sharing runs a coroutine of tween sequences that fades
 * the empty slots, plays each drink with its thirst update and kills characters whose thirst ends
 * above 3.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ShareTheWaterPopup : FadingPopup
{
    [Header("Refs")]
    [SerializeField] protected GameObject _allocatedWaterRationsHolder;
    [SerializeField] protected GameObject _stockedWaterRationsHolder;
    [SerializeField] protected UIButton _finishSharing;
    [SerializeField] protected WaterRation _dragWaterRation;
    [SerializeField] protected AllocateToAllWaterSlot _allocateToAllWaterSlot;
    [SerializeField] protected UIButton _resetAllAllocationsButton;
    [SerializeField] protected UIPlaySound _giveWaterSfxPlaySound;
    [SerializeField] protected UIPlaySound _drinkWaterSfxPlaySound;

    [SerializeField] protected GameObject _charSheetButton;

    /// <summary>
    /// Slot rations in child order; index i is paired with camp slot i and thirst display i
    /// throughout.
    /// </summary>
    protected List<WaterRation> _allocatedWaterRations = new List<WaterRation>();
    protected List<WaterRation> _stockedWaterRations = new List<WaterRation>();

    /// <summary>
    /// Source of the current drag, or null when none; its content travels in _dragWaterRation until
    /// the drop resolves.
    /// </summary>
    protected WaterRation _currentlyDraggedWaterRation;

    /// <summary>
    /// Sequence currently playing in the end coroutine; each drinking character replaces it with a
    /// new one.
    /// </summary>
    protected Sequence _tween;
    protected bool _skipAnimations;

    [Header("SUBCLASS: ShareTheWaterPopup", order = -1)]
    [Header("Drinks Animations")]
    [SerializeField, Tooltip("the fade out duration of the empty assigned water ration")] protected float _initialFadeOutDuration = .5f;
    [SerializeField, Tooltip("Doesn't take fast forward")] protected float _waitAfterInitialFadeOut = .2f;

    [Space]
    [SerializeField] protected float _drinkAnimDuration = .5f;
    [SerializeField] protected float _fadeOutDuration = .5f;
    [SerializeField, Tooltip("Doesn't take fast forward")] protected float _waitAfterFadeOut = .2f;

    [Space]
    [SerializeField] protected float _thirstChangeDuration = 0.3f;
    [SerializeField, Tooltip("Doesn't take fast forward")] protected float _waitAfterThirstChange = .2f;

    [SerializeField, Tooltip("Doesn't take fast forward")] protected float _waitAfterDrinks = 1f;

    [SerializeField, Tooltip("new duration for anim that will be accelerated when fast forward is asked")] protected float _skipAnimationsDuration = .1f;

    public ShareTheWaterPopupDebug CustomDebug;

    /// <summary>
    /// Supply changes per water type, collected during an allocate-to-all drop and applied to
    /// WaterSupplies only after all slots are filled.
    /// </summary>
    private Dictionary<E_WaterType, float> _delayedSuppliesChange = new Dictionary<E_WaterType, float>();

    protected override void Awake()
    {
        base.Awake();

        // Slot rations start hidden; OnPopupDisplay shows only those whose seated character is
        // thirsty.
        WaterRation[] allocated_Rations = _allocatedWaterRationsHolder.GetComponentsInChildren<WaterRation>(true);
        for (int i = 0; i < allocated_Rations.Length; i++)
        {
            allocated_Rations[i].DragStarted += OnWaterRationDragStarted;
            allocated_Rations[i].Dropped += OnWaterRationDropped;
            allocated_Rations[i].DragEnded += OnWaterRationDragEnded;
            _allocatedWaterRations.Add(allocated_Rations[i]);
            allocated_Rations[i].gameObject.SetActive(false);
        }

        WaterRation[] stocked_Rations = _stockedWaterRationsHolder.GetComponentsInChildren<WaterRation>(true);
        for (int i = 0; i < stocked_Rations.Length; i++)
        {
            stocked_Rations[i].DragStarted += OnWaterRationDragStarted;
            stocked_Rations[i].Dropped += OnWaterRationDropped;
            stocked_Rations[i].DragEnded += OnWaterRationDragEnded;
            _stockedWaterRations.Add(stocked_Rations[i]);
        }

        _resetAllAllocationsButton.onClick.Add(new EventDelegate(() => ResetAllAllocations(false)));

        _dragWaterRation.gameObject.SetActive(false);

        if (SettingsManager.Get(true) != null)
        {
            SettingsManager.Get()._OnDleSkipAnimsSettingChanged.AddListener(EnableSkipAnimations);
            // Applies the current settings at once, so a popup created after a change still starts
            // in the right state.
            EnableSkipAnimations(SettingsManager.Get().DLE_SkipAnims);
        }
        if (FastForwardManager.Get(true) != null)
        {
            FastForwardManager.Get()._OnFastForwardChanged.AddListener(EnableLightSpeedMode);
            EnableLightSpeedMode(FastForwardManager.Get()._FastForward);
        }
    }

    void OnDestroy()
    {
        if (SettingsManager.Get(true) != null)
        {
            SettingsManager.Get()._OnDleSkipAnimsSettingChanged.RemoveListener(EnableSkipAnimations);
        }
        if (FastForwardManager.Get(true) != null)
        {
            FastForwardManager.Get()._OnFastForwardChanged.RemoveListener(EnableLightSpeedMode);
        }
    }

    public void EndWaterSharing()
    {
        StartCoroutine(EndWaterSharingCoroutine());
    }

    protected IEnumerator EndWaterSharingCoroutine()
    {
        _charSheetButton.SetActive(false);
        _finishSharing.isEnabled = false;
        _resetAllAllocationsButton.isEnabled = false;

        // The overlay and the disabled buttons stop further allocation while the sequence plays;
        // both are released only after all drinks are done.
        TPOverlay.Get().Tint = OverlayColor;
        TPOverlay.Get().Enable(true, this);

        FastForwardManager.Get().AllowChange = true;

        NightFireCampEntity nightFireCampEntity = (NightFireCampEntity)Logic.Get().GetCampEntity("NightFireCamp");
        List<CampEntitySlot> slots = nightFireCampEntity._Slots;

        ThirstDisplay[] thirstDisplays = Logic.Get().CampHudMiscRef.NightTimeArhContainer.GetComponentsInChildren<ThirstDisplay>(true);

        _tween = DOTween.Sequence();
        // Slots that are shown but hold no water fade out first, so only rations that will be
        // drunk stay visible.
        _tween.AppendCallback(() =>
        {
            for (int i = 0; i < slots.Count; i++)
            {
                if (_allocatedWaterRations[i].gameObject.activeSelf && _allocatedWaterRations[i]._WaterQuantity <= 0)
                {
                    StartCoroutine(_allocatedWaterRations[i].FadeOut(ComputeFinalDuration(_initialFadeOutDuration)));
                }
            }
        });
        _tween.AppendInterval(ComputeFinalDuration(_initialFadeOutDuration));
        // Snaps those fades to their end state once the interval has passed, even if the fade
        // coroutines lag behind the tween.
        _tween.AppendCallback(() =>
        {
            for (int i = 0; i < slots.Count; i++)
            {
                if (_allocatedWaterRations[i].gameObject.activeSelf && _allocatedWaterRations[i]._WaterQuantity <= 0)
                {
                    _allocatedWaterRations[i].FinishInstantly();
                }
            }
        });

        _tween.Play();
        yield return _tween.WaitForCompletion();

        // Passing true keeps this pause at its base length (scaled only by the speed multiplier)
        // when animations are skipped.
        yield return new WaitForSeconds(ComputeFinalDuration(_waitAfterInitialFadeOut, true));

        for (int i = 0; i < slots.Count; i++)
        {
            if (slots[i].AssignedCharacter != null)
            {
                if (_allocatedWaterRations[i]._WaterQuantity > 0)
                {

                    if (_drinkWaterSfxPlaySound != null)
                    {
                        VinlandHelpers.RandomClipIfPossible(_drinkWaterSfxPlaySound);
                        _drinkWaterSfxPlaySound.Play();
                    }

                    // The drink is applied before the animation starts, so the thirst display
                    // refresh later in the sequence shows the new value.
                    slots[i].AssignedCharacter.Drink(_allocatedWaterRations[i]._WaterType, _allocatedWaterRations[i]._WaterQuantity);

                    _tween = DOTween.Sequence();
                    // The callbacks capture the loop variable i; they still see the current slot
                    // because the coroutine waits for the sequence to complete before the loop
                    // advances.
                    _tween.AppendCallback(() =>
                    {
                        StartCoroutine(_allocatedWaterRations[i].PlayDrinkAnimation(ComputeFinalDuration(_drinkAnimDuration)));
                    });
                    _tween.AppendInterval(ComputeFinalDuration(_drinkAnimDuration));
                    _tween.AppendCallback(() =>
                    {
                        _allocatedWaterRations[i].FinishInstantly();
                        StartCoroutine(_allocatedWaterRations[i].FadeOut(ComputeFinalDuration(_fadeOutDuration)));
                    });
                    // The interval covers both the fade and the pause after it, so the thirst
                    // refresh starts only once the ration has gone.
                    _tween.AppendInterval(ComputeFinalDuration(_fadeOutDuration) + ComputeFinalDuration(_waitAfterFadeOut, true));

                    _tween.AppendCallback(() =>
                    {
                        _allocatedWaterRations[i].FinishInstantly();
                        thirstDisplays[i].Refresh(ComputeFinalDuration(_thirstChangeDuration), ComputeFinalDuration(_waitAfterThirstChange, true));
                    });
                    _tween.AppendInterval(ComputeFinalDuration(_thirstChangeDuration) + ComputeFinalDuration(_waitAfterThirstChange, true));

                    _tween.AppendCallback(() =>
                    {
                        thirstDisplays[i].FinishInstantly();
                    });

                    _tween.Play();
                    yield return _tween.WaitForCompletion();
                }

                // Checked for every seated character after any drink, including those who were
                // given no water.
                if (slots[i].AssignedCharacter._Thirst > 3)
                {
                    slots[i].AssignedCharacter.Kill("Thirst");
                    // Waits for the death to be finalized before moving on to the next slot.
                    yield return CharactersManager.Get().TryFinalizeCharacterDeath(slots[i].AssignedCharacter);
                }
            }
        }

        yield return new WaitForSeconds(ComputeFinalDuration(_waitAfterDrinks, true));

        TPOverlay.Get().Enable(false, this);
        FastForwardManager.Get().AllowChange = false;

        Hide();
    }

    public override void OnPopupDisplay()
    {
        base.OnPopupDisplay();

        foreach (WaterRation stock in _stockedWaterRations)
        {
            stock.Refresh();
        }

        NightFireCampEntity nightFireCampEntity = (NightFireCampEntity)Logic.Get().GetCampEntity("NightFireCamp");
        List<CampEntitySlot> slots = nightFireCampEntity._Slots;
        for (int i = 0; i < slots.Count; i++)
        {
            // Every slot is emptied to zero potable water before its visibility is decided, so no
            // allocation carries over from a previous night.
            _allocatedWaterRations[i].SetWaterRation(E_WaterType.PotableWater, 0);
            if (slots[i].AssignedCharacter != null && slots[i].AssignedCharacter._Thirst > 0)
            {
                _allocatedWaterRations[i].gameObject.SetActive(true);
                // Makes the ration follow this slot, so it appears at the seated character.
                _allocatedWaterRations[i].GetComponent<FollowElement>().TargetAsSlot = slots[i];
            }
            else
            {
                _allocatedWaterRations[i].gameObject.SetActive(false);
            }
        }

        _dragWaterRation.gameObject.SetActive(false);

        _finishSharing.isEnabled = true;
        _charSheetButton.SetActive(true);

        _resetAllAllocationsButton.isEnabled = true;

        foreach (CharacterEntity character in CharactersManager.Get()._Characters)
        {
            // Hovering a character while dragging counts as hovering that character's slot;
            // OnPopupHide removes these handlers.
            character.Hovered += OnCharacterHovered;
        }
    }

    public override void OnPopupHide()
    {
        foreach (CharacterEntity character in CharactersManager.Get()._Characters)
        {
            character.Hovered -= OnCharacterHovered;
        }

        EffectsLog.Get().FlushDynamicLog();

        base.OnPopupHide();
    }

    protected void OnCharacterHovered(CharacterEntity character, bool isOver)
    {
        // Hover is forwarded only during a drag, to the slot ration of the hovered character, so a
        // drop on the character itself can reach its slot.
        if (character != null && _currentlyDraggedWaterRation != null)
        {
            WaterRation waterRation = GetLinkedWaterRation(character);
            if (waterRation != null)
            {
                UICamera.Notify(waterRation.gameObject, "OnHover", isOver);
            }
        }
    }

    protected void OnFastForwardAsked()
    {
        // Completing with callbacks runs the remaining steps at once; the flag then shortens every
        // later duration.
        _tween.Complete(true);
        _skipAnimations = true;
    }

    void OnWaterRationDragStarted(WaterRation waterRation)
    {
        // Unavailable rations cannot be dragged.
        if (!waterRation._Available) { return; }

        if (_currentlyDraggedWaterRation != null)
        {
            // Cancels a drag still in progress before this one replaces it.
            _currentlyDraggedWaterRation.EndDrag(true);
        }
        _currentlyDraggedWaterRation = waterRation;

        _dragWaterRation.SetWaterRation(waterRation._WaterType, waterRation._WaterQuantity);
        _dragWaterRation.gameObject.SetActive(true);

        if (!_currentlyDraggedWaterRation._Stocked)
        {
            // A slot ration is emptied once its content moves into the drag ration;
            // OnWaterRationDragEnded restores it on cancel, and a failed drop returns it to
            // supplies.
            _currentlyDraggedWaterRation.SetWaterRation(_currentlyDraggedWaterRation._WaterType, 0f);
        }

        float allToAllQuantity = 0;
        float allToAllInitialQuantity = 0;
        // Colliders of all slot rations are turned off while dragging, presumably so the drop
        // resolves through the hovered object.
        foreach (WaterRation allocatedRation in _allocatedWaterRations)
        {

            allocatedRation.ForceDisableAllColliders(true);

            // Totals for the allocate-to-all slot: the dragged quantity times the number of shown
            // slots, and the amount of the same type they already hold. With 1 unit dragged over 3
            // shown slots holding 1, 0.5 and 0 of that type: 3 and 1.5. A slot that was the drag
            // source was already emptied above and counts 0.
            if (allocatedRation.gameObject.activeInHierarchy)
            {
                allToAllQuantity += _dragWaterRation._WaterQuantity;
                allToAllInitialQuantity += allocatedRation._WaterType == _dragWaterRation._WaterType ? allocatedRation._WaterQuantity : 0;
            }
        }
        _allocateToAllWaterSlot.Enable(_dragWaterRation._WaterType, _dragWaterRation._WaterQuantity, allToAllQuantity, allToAllInitialQuantity);

        SoundManager.Get().PlayDragSound();
    }

    void OnWaterRationDropped()
    {
        if (_currentlyDraggedWaterRation != null)
        { 
            if (UICamera.hoveredObject == _allocateToAllWaterSlot.gameObject)
            {
                _allocateToAllWaterSlot.Drop();
                _currentlyDraggedWaterRation.EndDrag(true);

                // The fill goes on as a drag from stock: the stocked ration with the same quantity
                // and type becomes the source, so AllocateWaterRation takes the stocked path.
                _currentlyDraggedWaterRation = _stockedWaterRations.Find(waterRation => waterRation._WaterQuantity == _dragWaterRation._WaterQuantity && waterRation._WaterType == _dragWaterRation._WaterType);
                // Every slot's content is first queued as a return to supply, so that the
                // availability check below can count it.
                ResetAllAllocations(true);
                for (int i = 0; i < _allocatedWaterRations.Count; i++)
                {
                    WaterRation allocatedRation = _allocatedWaterRations[i];

                    if (allocatedRation.gameObject.activeInHierarchy)
                    {
                        float delayedChange;
                        _delayedSuppliesChange.TryGetValue(_dragWaterRation._WaterType, out delayedChange);
                        // Supplies have not changed yet, so what is available is the stored value
                        // plus the pending change. With supply 2, three shown slots each holding 1
                        // and 1 dragged: the reset queues +3, and each slot then queues 0 - 1 =
                        // -1. The checks see 5, 4 and 3, so all three get 1 and the net change is
                        // 0.
                        if (_dragWaterRation._WaterQuantity <= WaterSupplies.Get().GetSupplies(_dragWaterRation._WaterType).Value + delayedChange)
                        {
                            AllocateWaterRation(ref allocatedRation, true);
                        }
                        else 
                        { 
                            // Stops at the first slot that cannot be filled, so the slots filled
                            // are the first ones in order.
                            break; 
                        }
                    }
                }

                // Applies all queued changes at once and clears them, so none carry over to the
                // next drop.
                foreach (KeyValuePair<E_WaterType, float> pair in _delayedSuppliesChange)
                {
                    WaterSupplies.Get().AddToSupplies(pair.Key, pair.Value);
                }
                _delayedSuppliesChange.Clear();

                if (_giveWaterSfxPlaySound != null)
                {
                    VinlandHelpers.RandomClipIfPossible(_giveWaterSfxPlaySound);
                    _giveWaterSfxPlaySound.Play();
                }


                foreach (WaterRation stock in _stockedWaterRations)
                {
                    stock.Refresh();
                }
            }
            else
            {
                WaterRation linkedWaterRation = GetLinkedWaterRation(UICamera.hoveredObject != null ? UICamera.hoveredObject.GetComponentInParent<CharacterEntity>() : null);
                // A drop only counts on a shown slot ration of a seated character; anything else
                // fails.
                if (linkedWaterRation != null && linkedWaterRation.gameObject.activeSelf && !linkedWaterRation._Stocked)
                {
                    // The give sound plays only when the drop actually changes the slot's content.
                    if(_dragWaterRation._WaterQuantity != linkedWaterRation._WaterQuantity || _dragWaterRation._WaterType != linkedWaterRation._WaterType)
                    {
                        if (_giveWaterSfxPlaySound != null)
                        {
                            VinlandHelpers.RandomClipIfPossible(_giveWaterSfxPlaySound);
                            _giveWaterSfxPlaySound.Play();
                        }
                    }


                    AllocateWaterRation(ref linkedWaterRation, false);

                    // The drag ends here unless the source is a stocked ration that is still
                    // available after the allocation.
                    if (!_currentlyDraggedWaterRation._Stocked || (_currentlyDraggedWaterRation._Stocked && !_currentlyDraggedWaterRation._Available))
                    {
                        _currentlyDraggedWaterRation.EndDrag(false);
                    }
                }
                else
                {
                    // Water from a slot ration was emptied from that slot when the drag started,
                    // so on a failed drop it goes back to supplies and not to the slot.
                    if (!_currentlyDraggedWaterRation._Stocked)
                    {
                        WaterSupplies.Get().AddToSupplies(_dragWaterRation._WaterType, _dragWaterRation._WaterQuantity);
                        foreach (WaterRation stock in _stockedWaterRations)
                        {
                            stock.Refresh();
                        }
                    }

                    _currentlyDraggedWaterRation.EndDrag(false);
                    SoundManager.Get().PlayDropFailSound();
                }
            }
        }
    }

    void OnWaterRationDragEnded(bool cancel)
    {
        if (_currentlyDraggedWaterRation != null)
        {
            // Only a cancelled drag from a slot gets its content back; stocked sources were never
            // emptied.
            if (cancel && !_currentlyDraggedWaterRation._Stocked)
            {
                _currentlyDraggedWaterRation.SetWaterRation(_dragWaterRation._WaterType, _dragWaterRation._WaterQuantity);
            }

            _currentlyDraggedWaterRation = null;
            _dragWaterRation.gameObject.SetActive(false);
            foreach (WaterRation allocatedRation in _allocatedWaterRations)
            {
                allocatedRation.ForceDisableAllColliders(false);
            }
           
            // Teardown runs only while a drag is in progress, so a second end event does nothing.
            _allocateToAllWaterSlot.Disable();
        }
    }

    protected WaterRation GetLinkedWaterRation(CharacterEntity character)
    {
        // The slot ration is found by the character's slot index in the camp. A null character, or
        // one not seated at the fire, gives null.
        NightFireCampEntity nightFireCampEntity = (NightFireCampEntity)Logic.Get().GetCampEntity("NightFireCamp");

        if(character!=null)
        {
            int index = nightFireCampEntity._Slots.FindIndex(s => s.AssignedCharacter == character);
            if(index>=0)
            {
                return _allocatedWaterRations[index];
            }
        }

        return null;
    }

    protected void AllocateWaterRation(ref WaterRation targetRation, bool delayed = false)
    {
        // From stock, the dragged water leaves supplies and what the target held goes back. From a
        // slot the two rations swap content, and the supplies do not change.
        if (_currentlyDraggedWaterRation._Stocked)
        {
            if (_dragWaterRation._WaterType == targetRation._WaterType)
            {
                //configurer le delay water suply change
                if (delayed)
                {
                    if (!_delayedSuppliesChange.ContainsKey(_dragWaterRation._WaterType))
                    {
                        _delayedSuppliesChange[_dragWaterRation._WaterType] = 0;
                    }
                    // For the same type, the net change is old target minus dragged: replacing 0.5
                    // with 1 gives -0.5.
                    _delayedSuppliesChange[_dragWaterRation._WaterType] += targetRation._WaterQuantity - _dragWaterRation._WaterQuantity;
                }
                else
                {
                    WaterSupplies.Get().AddToSupplies(_dragWaterRation._WaterType, targetRation._WaterQuantity - _dragWaterRation._WaterQuantity);
                }
            }
            else
            {
                if (delayed)
                {
                    if (!_delayedSuppliesChange.ContainsKey(_dragWaterRation._WaterType))
                    {
                        _delayedSuppliesChange[_dragWaterRation._WaterType] = 0;
                    }
                    // For different types, the dragged amount leaves its own type and the target's
                    // old content goes back under its type.
                    _delayedSuppliesChange[_dragWaterRation._WaterType] += -_dragWaterRation._WaterQuantity;

                    if (!_delayedSuppliesChange.ContainsKey(targetRation._WaterType))
                    {
                        _delayedSuppliesChange[targetRation._WaterType] = 0;
                    }
                    _delayedSuppliesChange[targetRation._WaterType] += targetRation._WaterQuantity;
                }
                else
                {
                    WaterSupplies.Get().AddToSupplies(_dragWaterRation._WaterType, -_dragWaterRation._WaterQuantity);
                    WaterSupplies.Get().AddToSupplies(targetRation._WaterType, targetRation._WaterQuantity);
                }
            }

            // Stock displays are refreshed only for immediate changes; delayed ones are refreshed
            // by the caller after the queue is applied.
            if(!delayed)
            {
                foreach (WaterRation stock in _stockedWaterRations)
                {
                    stock.Refresh();
                }
            }
        }
        else
        {
            _currentlyDraggedWaterRation.SetWaterRation(targetRation._WaterType, targetRation._WaterQuantity);
        }
        // The target always ends up holding exactly the dragged content.
        targetRation.SetWaterRation(_dragWaterRation._WaterType, _dragWaterRation._WaterQuantity);
    }

    protected void ResetAllAllocations(bool delayed = false)
    {
        // Covers every slot ration, shown or hidden, and returns its content to supplies or to the
        // queue. Each slot is left at zero but keeps its water type.
        for (int i = 0; i < _allocatedWaterRations.Count; i++)
        {
            if (delayed)
            {
                if (!_delayedSuppliesChange.ContainsKey(_allocatedWaterRations[i]._WaterType))
                {
                    _delayedSuppliesChange[_allocatedWaterRations[i]._WaterType] = 0;
                }
                _delayedSuppliesChange[_allocatedWaterRations[i]._WaterType] += _allocatedWaterRations[i]._WaterQuantity;
            }
            else
            {
                WaterSupplies.Get().AddToSupplies(_allocatedWaterRations[i]._WaterType, _allocatedWaterRations[i]._WaterQuantity);
            }

            _allocatedWaterRations[i].SetWaterRation(_allocatedWaterRations[i]._WaterType, 0);
        }

        if(!delayed)
        {
            foreach (WaterRation stock in _stockedWaterRations)
            {
                stock.Refresh();
            }
        }
    }

    protected float ComputeFinalDuration(float baseDuration, bool inhibSkipAnimations = false)
    {
        // Skipping replaces the base duration with the short one unless inhibited, and the result
        // is then divided by the speed multiplier. With base 0.5, short 0.1 and multiplier 2: 0.05
        // when skipping, 0.25 otherwise or when inhibited.
        return (_skipAnimations && !inhibSkipAnimations ? _skipAnimationsDuration : baseDuration) / EffectsLog.Get()._DLE_SpeedMult;
    }

    protected void EnableSkipAnimations(bool skipAnimations)
    {
        _skipAnimations = skipAnimations;
    }

    protected void EnableLightSpeedMode(bool lightSpeedMode)
    {
    }

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    [System.Serializable]
    public class ShareTheWaterPopupDebug
    {

    }
}
