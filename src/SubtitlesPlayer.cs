using System.Collections;
using System.Collections.Generic;
using CydaRex;
using UnityEngine;

/// <summary>
/// Shows a movie's subtitles on a label while it plays. Each entry of the table starts at its
/// threshold (seconds from Play) and lasts until its end time, or until the next entry when it has
/// none (-1). Playback runs on game time and stops by itself after Duration seconds (or only on
/// Stop when Duration is not positive); the label is cleared when it stops.
/// </summary>
public class SubtitlesPlayer : TPBehavior
{
    #region Inspector Fields

    [Header("Data")]
    [SerializeField]
    protected DataFloatToSubtitleTable _subtitles;

    [Header("Refs")]
    [SerializeField]
    protected UILabel _label;

    #endregion Inspector Fields

    #region Fields

    protected Coroutine _playCoroutine;

    #endregion Fields

    #region Properties

    /// <summary>
    /// Length of the movie, in seconds; set it before Play.
    /// </summary>
    public float Duration { get; set; }

    #endregion Properties

    #region Behaviour

    public void Play()
    {
        Stop();
        _playCoroutine = StartCoroutine(Play_Coroutine());
    }

    public void Stop()
    {
        if (_playCoroutine != null)
        {
            StopCoroutine(_playCoroutine);
            _playCoroutine = null;
        }

        ShowText(string.Empty);
    }

    protected IEnumerator Play_Coroutine()
    {
        List<KeyValuePair<float, Subtitle>> content = _subtitles != null ? _subtitles._Content : null;
        float time = 0f;

        while (Duration <= 0f || time < Duration)
        {
            ShowText(GetTextAt(content, time));
            yield return null;
            time += Time.deltaTime;
        }

        ShowText(string.Empty);
        _playCoroutine = null;
    }

    /// <summary>
    /// Text of the entry shown at time: the last one starting at or before it, if it has not
    /// ended; empty otherwise.
    /// </summary>
    protected string GetTextAt(List<KeyValuePair<float, Subtitle>> content, float time)
    {
        if (content == null)
        {
            return string.Empty;
        }

        int current = -1;
        for (int i = 0; i < content.Count && content[i].Key <= time; i++)
        {
            current = i;
        }

        if (current < 0)
        {
            return string.Empty;
        }

        Subtitle subtitle = content[current].Value;
        if (subtitle == null || string.IsNullOrEmpty(subtitle._LocalizationKey))
        {
            return string.Empty;
        }

        if (subtitle._EndTime >= 0f && time >= subtitle._EndTime)
        {
            return string.Empty;
        }

        return Localization.Get(subtitle._LocalizationKey);
    }

    protected void ShowText(string text)
    {
        if (_label != null && _label.text != text)
        {
            _label.text = text;
        }
    }

    #endregion Behaviour
}
