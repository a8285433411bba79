/*
 * Tracks a global animosity value, clamped to a set range, and a queue of night dialogues that
 * play only after a countdown of days. Init subscribes to the day-start event, which counts the
 * delay down. UpdateAnimosityDialoguesQueue appends dialogues and starts a random delay if none is
 * running. TryPlayAnimosityDialogue plays and removes the head of the queue once the delay is at
 * or below zero. Setting Value raises ThresholdReached when the value lands on the range's upper
 * bound, and Load and GetSaveData round-trip the value, the delay and the queued dialogue ids.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;

/// <summary>
/// Handles the animosity mecanics.
/// </summary>
[System.Serializable]
public class Animosity
{
    protected float _value;

    protected List<DataNightDialogue> _animosityDialoguesQueue = new List<DataNightDialogue>();
    /// <summary>
    /// Starts at -1, meaning no countdown is running. Any value at or below zero lets a queued
    /// dialogue play.
    /// </summary>
    protected int _animosityDialogueDelay = -1;

    public event UnityAction<float> ThresholdReached;

    public void Init()
    {
        TPSingleton<DayManager>.Get()._OnDayStarted.AddListener(OnDayStarted);
    }

    public void Load(SavedData_Animosity savedData)
    {
        // Saved values outside the range are clamped back into it. Loading does not raise
        // ThresholdReached, and it appends to the existing queue rather than replacing it.
        _value = TPHelpers.Clamp(savedData.Value, DataLookup.__ANIMOSITY_RANGE);
        _animosityDialogueDelay = savedData.AnimationDialogueDelay;

        for (int i = 0; i < savedData.AnimosityDialoguesQueue.Count; i++) {
            _animosityDialoguesQueue.Add(new DataNightDialogue(savedData.AnimosityDialoguesQueue[i]));
        }
    }

    public SavedData_Animosity GetSaveData()
    {
        SavedData_Animosity saveData = new SavedData_Animosity();
        saveData.Value = _value;
        saveData.AnimationDialogueDelay = _animosityDialogueDelay;

        for (int i = 0; i < _animosityDialoguesQueue.Count; i++)
        {
            saveData.AnimosityDialoguesQueue.Add(_animosityDialoguesQueue[i]._Id);
        }

        return saveData;
    }

    /// <summary>
    /// Global animosity value.
    /// </summary>
    public float Value
    {
        get { return _value; }
        set
        {
            _value = TPHelpers.Clamp(value, DataLookup.__ANIMOSITY_RANGE);
            // Clamping turns any input above the upper bound into exactly y, so the equality test
            // holds. The event fires again on every set while the value stays at the maximum.
            if (_value == DataLookup.__ANIMOSITY_RANGE.y && ThresholdReached != null)
            {
                ThresholdReached.Invoke(_value);
            }
        }
    }

    public bool _IsAnAnimosityDialWaitingToBePlayed
    {
        get { return _animosityDialogueDelay <= 0 && _animosityDialoguesQueue.Count > 0; }
    }

    public IEnumerator TryPlayAnimosityDialogue()
    {
        if (_IsAnAnimosityDialWaitingToBePlayed)
        {
            // The dialogue is removed only after its Play coroutine finishes, so it stays at the
            // head of the queue while it plays.
            yield return _animosityDialoguesQueue[0].Play();

            // Record played dialogue
            if (TPSingleton<UnityAnalyticsIntegration>.Get(true))
                TPSingleton<UnityAnalyticsIntegration>.Get().SendImportantEventOccuredEvent(string.Format("AnimosityDialogue{0}Played", _animosityDialoguesQueue[0]._Id));

            _animosityDialoguesQueue.RemoveAt(0);
        }
    }

    public void UpdateAnimosityDialoguesQueue()
    {
        var animosityDialogues = DataNightDialogues.GetAnimosityDialogues();

        if (animosityDialogues != null)
        {
            for (int i = 0; i < animosityDialogues.Count; i++)
            {
                animosityDialogues[i].ResetCanBeTriggered(true);

                _animosityDialoguesQueue.Add(animosityDialogues[i]);
            }
        }

        if (_animosityDialogueDelay <= 0 && _animosityDialoguesQueue.Count > 0)
        {
            // The int overload of Random.Range excludes its max, so the +1 makes the upper bound
            // inclusive; a range of (2,4) gives 2, 3 or 4 days. A delay is only picked when none
            // is pending, so new additions never reset a running countdown.
            _animosityDialogueDelay = UnityEngine.Random.Range((int)DataLookup.__ANIMOSITY_DIALOGUE_DELAY.x, (int) DataLookup.__ANIMOSITY_DIALOGUE_DELAY.y + 1);
        }
    }

    protected void OnDayStarted()
    {
        if (_animosityDialogueDelay > 0)
        {
            // Counting stops at 0, and a delay of -1 is left untouched.
            _animosityDialogueDelay--;
        }
    }
}
