/*
 * Extension helpers for audio playback and NGUI text formatting. The playback methods take a clip
 * from a supplied DataAudioClipTable or, with none, let a RandomAudioSourceClip on the same
 * GameObject pick one, then play it. The string helpers supply format patterns and request colour
 * or alpha tags when a condition fails.
 */
using UnityEngine;




/// <summary>
/// Class for useful static functions
/// </summary>
public static class VinlandHelpers
{
    /// <summary>
    /// Returns without changes when the sound or its RandomPlaySoundClipOnPress sibling is missing.
    /// </summary>
    public static void RandomClipIfPossible(this UIPlaySound playSound)
    {
        if (playSound == null)
            return;

        RandomPlaySoundClipOnPress rSound = playSound.GetComponent<RandomPlaySoundClipOnPress>();
        if (rSound == null)
            return;

        rSound.RandomClip();
    }

    public static void RandomClipIfPossible(this AudioSource audioSource)
    {
        if (audioSource == null)
            return;

        RandomAudioSourceClip rSource = audioSource.GetComponent<RandomAudioSourceClip>();
        if (rSource == null)
            return;

        rSource.RandomClip();
    }

    /// <summary>
    /// With no table and no RandomAudioSourceClip, Play still runs on whatever clip was already
    /// assigned.
    /// </summary>
    public static void PlayRandomClip(this AudioSource audioSource, DataAudioClipTable clips = null)
    {
        if (audioSource == null)
            return;

        if (clips == null)
        {
            RandomClipIfPossible(audioSource);
        }
        else
        {
            audioSource.clip = clips._RandomClip;
        }
        
        audioSource.Play();
    }

    public static void PlayRandomClipOneShot(this AudioSource audioSource, DataAudioClipTable clips = null)
    {
        if (audioSource == null)
            return;

        if (clips == null)
        {
            RandomClipIfPossible(audioSource);
        }
        else
        {
            audioSource.clip = clips._RandomClip;
        }

        // The chosen clip also stays assigned to audioSource.clip after the one-shot.
        audioSource.PlayOneShot(audioSource.clip);
    }

    public static void PlayRandomClipOneShot(this AudioSource audioSource, float volumeScale, DataAudioClipTable clips = null)
    {
        if (audioSource == null)
            return;

        if (clips == null)
        {
            RandomClipIfPossible(audioSource);
        }
        else
        {
            audioSource.clip = clips._RandomClip;
        }

        audioSource.PlayOneShot(audioSource.clip, volumeScale);
    }

    public static string _Vector2VerboseFormat
    {
        get
        {
            // Looked up through Localization on every read.
            return Localization.Get("Vector2_Format_x_To_y");
        }
    }

    // "{0}-{1}"; Used where takes less room.
    public static string _Vector2SystemicFormat
    {
        get
        {
            return "{0}-{1}";
        }
    }

    public static string _NumberBoldFormat
    {
        get
        {
            return "[b]{0}[/b]"; 
        }
    }

    public static string RedIfNot(this string content, bool condition)
    {
        // The condition is negated, so the red tag is requested only when condition is false.
        return TPHelpers.NguiColoredIfTrue(content, "[FC3A3AFF]", !condition);
    }

    public static string AttenuatedIfNot(this string content, bool condition)
    {
        // Same inversion: the alpha tag is requested only when condition is false.
        return TPHelpers.NguiAlphaIfTrue(content, "[66]", !condition);
    }
}
