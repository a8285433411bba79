using UnityEngine;
using Sirenix.OdinInspector;
using System;

/// <summary>
/// Put this on the same gameobject as the playsound you want to give a random clip
/// </summary>
public class RandomPlaySoundClipOnPress : TPBehavior
{
    #region Inspector Fields
    [SerializeField]
    private UIPlaySound _playSound;
    [SerializeField]
    private DataAudioClipTable _audioClips;

    [Space(10)]
    public RandomPlaySoundClipOnPressDebug DbgDataRandomPlaySoundClipOnPress = new RandomPlaySoundClipOnPressDebug();
    [Serializable]
    public class RandomPlaySoundClipOnPressDebug
    {
        // put debug vars here

    } /* end of debug vars */
    #endregion Inspector Fields

    #region Initialization
    protected override void Awake()
    {
        base.Awake();
        if (_playSound == null)
            _playSound = GetComponent<UIPlaySound>();
        if (_playSound == null)
            enabled = false;
    }
    #endregion Initialization

    #region API
    /// <summary>
    /// Changes the clip that UIPlaySound will use. This depends on OnPress running before the sound
    /// plays, or the new clip is heard only on the next press.
    /// </summary>
    public void RandomClip()
    {
        if (_playSound != null && _audioClips != null)
            _playSound.audioClip = _audioClips._RandomClip;
    }
    #endregion API
    void OnPress()
    {
        RandomClip();
    }

    #region Input Functions
    /// <summary>
    /// Called by Update through TPInput. Insert any contextual inputs here
    /// </summary>
    protected override void DebugInputs()
    {
		base.DebugInputs();
    }

    #endregion Input Functions
}
