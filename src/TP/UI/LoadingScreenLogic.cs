/*
 * Asynchronously loads the scene named in PlayerPrefs under SceneToLoad, falling back to MainMenu
 * when the key is absent; Awake always replaces the Game initializer.
 */
namespace TP.UI
{
	using System;
	using UnityEngine;
	using UnityEngine.SceneManagement;
	using System.Collections;

	public class LoadingScreenLogic : TPSingleton<LoadingScreenLogic>
	{
		public LoadingScreenLogicDebug CustomDebug;
		[SerializeField] private UILabel _loadingLbl;

		private AsyncOperation sceneLoading;
		private string _sceneToLoad = "Game";

        protected override void Awake()
        {
            base.Awake();
			_sceneToLoad = PlayerPrefs.GetString("SceneToLoad", "MainMenu");
		}
		protected void Start()
		{
			StartCoroutine(LoadNextScene());
		}

		IEnumerator LoadNextScene()
		{
			// Defers the load to the next frame after Start.
			yield return null;

			sceneLoading = SceneManager.LoadSceneAsync(_sceneToLoad);
			yield return sceneLoading;
		}

        protected override void DebugInputs()
        {
            base.DebugInputs();
        }

        [Serializable]
		public class LoadingScreenLogicDebug
		{}
	}
}
