/*
 * Plays the intro movie between a fade from black and a fade to black, then hands off to the
 * loading screen. The next scene id is stored under the PlayerPrefs key SceneToLoad, which
 * LoadingScreenLogic reads in Awake.
 */
namespace TP.UI
{
	using System;
	using UnityEngine;
	using UnityEngine.SceneManagement;
	using System.Collections;
    using TP;

	public class IntroLogic : TPSingleton<IntroLogic>
	{
		public IntroLogicDebug CustomDebug;
		[SerializeField] protected MovieTexturePlayer _moviePlayer;
		[SerializeField] protected String _nextLevelId = "Game";

		protected void Start()
		{
			// FadeIn before movie
			CameraFade.StartAlphaFade(Color.black, true, 1, 0, OnScreenFadeInFinish, false);
			PlayMovie();
		}

		public void PlayMovie()
        {
			this.StartCoroutine(this.PlayMovieCoroutine());
        }
		protected IEnumerator PlayMovieCoroutine()
        {
			// Without a movie player there is no fade-out, so the next scene is never loaded.
			if (_moviePlayer == null) yield break;

			float fadeDuration = 1f;
			_moviePlayer.PlayMovie();
			_moviePlayer.DelayIfEndedPrematurely = fadeDuration;
			// Waits until the player reports that the movie has stopped.
			yield return _moviePlayer._WaitWhilePlaying;

			CameraFade.StartAlphaFade(Color.black, false, fadeDuration, 0, OnScreenFadeOutFinish, true);
		}

		public void OnScreenFadeInFinish()
        {
		}

		public void OnScreenFadeOutFinish()
		{
			PlayerPrefs.SetString("SceneToLoad", _nextLevelId);
			SceneManager.LoadScene("LoadingScreen");
		}

        protected override void DebugInputs()
        {
            base.DebugInputs();
        }

		[Serializable]
		public class IntroLogicDebug
		{}
	}
}
