using System;
using UnityEngine;

/// <summary>
/// Full-screen colour overlay used for screen fades. A fade in goes from the colour (opaque) to
/// clear, a fade out from clear to the colour, over duration seconds of game time after delay
/// seconds; onFinish is called when it ends. The overlay then goes away, unless dontKillOnFinish
/// keeps it (a fade out that must stay opaque until the scene changes). There is no renderer: the
/// overlay's colour and alpha are plain state on an object of the current scene.
/// Starting a fade replaces the running one, whose onFinish is then never called.
/// </summary>
public static class CameraFade
{
    #region Fields

    private static Overlay _overlay;

    #endregion

    #region Fade

    public static void StartAlphaFade(Color color, bool fadeIn, float duration, float delay, Action onFinish, bool dontKillOnFinish = false)
    {
        if (_overlay == null)
        {
            _overlay = new GameObject("CameraFade").AddComponent<Overlay>();
        }

        _overlay.StartFade(color, fadeIn, duration, delay, onFinish, dontKillOnFinish);
    }

    #endregion

    #region Overlay

    /// <summary>
    /// The overlay object: holds the colour and advances the fade each frame.
    /// </summary>
    private class Overlay : MonoBehaviour
    {
        private Color _color;
        private float _fromAlpha;
        private float _toAlpha;
        private float _duration;
        /// <summary>
        /// Time since the fade started moving; negative while the delay runs.
        /// </summary>
        private float _elapsed;
        private Action _onFinish;
        private bool _dontKillOnFinish;
        private bool _fading;

        public void StartFade(Color color, bool fadeIn, float duration, float delay, Action onFinish, bool dontKillOnFinish)
        {
            _fromAlpha = fadeIn ? 1f : 0f;
            _toAlpha = fadeIn ? 0f : 1f;
            _color = new Color(color.r, color.g, color.b, _fromAlpha);
            _duration = duration;
            _elapsed = -Mathf.Max(0f, delay);
            _onFinish = onFinish;
            _dontKillOnFinish = dontKillOnFinish;
            _fading = true;
        }

        private void Update()
        {
            if (!_fading)
            {
                return;
            }

            _elapsed += Time.deltaTime;
            if (_elapsed < 0f)
            {
                return;
            }

            float progress = _duration > 0f ? Mathf.Clamp01(_elapsed / _duration) : 1f;
            _color.a = Mathf.Lerp(_fromAlpha, _toAlpha, progress);

            if (progress >= 1f)
            {
                Finish();
            }
        }

        private void Finish()
        {
            _fading = false;
            Action onFinish = _onFinish;
            _onFinish = null;

            if (!_dontKillOnFinish)
            {
                // Released first, so a fade started by onFinish gets a new overlay instead of
                // this one, which is about to be destroyed.
                if (_overlay == this)
                {
                    _overlay = null;
                }
                Destroy(gameObject);
            }

            if (onFinish != null)
            {
                onFinish();
            }
        }
    }

    #endregion
}
