/*
 * Searches every root object of the active scene, inactive children included, for AudioSource and
 * UIPlaySound components whose clip is _clipToRemove. It logs each match and, when replacing,
 * assigns _clipToAdd instead. Analyse and Replace are inspector context-menu entries that both run
 * Execute, whose flag chooses between logging only and replacing. After a replacement, _clipToAdd
 * is cleared, so another Replace is refused until a new clip is assigned.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReplaceAudioClipInstances : TPBehavior
{
#region Inspector

	[Header("Replacement data")]
	[SerializeField]
	private AudioClip	_clipToRemove;
	[SerializeField]
	private AudioClip	_clipToAdd;
	
	[System.Serializable]
	public class ReplaceAudioClipInstancesDebug
	{}
	[Space(10)]
	public ReplaceAudioClipInstancesDebug	DbgDataReplaceAudioClipInstances;
	
	
	/// <summary>
	/// These flags choose which component types Execute inspects; with both off, the scan finds
	/// nothing.
	/// </summary>
	[Header("Targeted components")]
	[SerializeField]
	private bool	_targetAudioClips = true;
	[SerializeField]
	private bool	_targetUiPlaySounds = true;
	
#endregion

#region Public methods
	[ContextMenu("Analyse")]
	public void	Analyse()
	{
		Debug.Log("--- Analysis ---");
		Execute(true);
		Debug.Log("--- Finished Analysis ---");
	}
	
	[ContextMenu("Replace")]
	public void	Replace()
	{
		Debug.Log("--- Replacement ---");
		
		// This is checked before Execute so a missing target clip stops the run without scanning
		// or clearing anything.
		if (_clipToAdd == null)
		{
			TPDebug.LogError("_clipToAdd can't be null. Aborting...", this);
			return;
		}

		Execute(false);

		_clipToAdd = null;
		Debug.Log("--- Finished Replacing AudioClip Instances ---");
	}
#endregion
	
	private void	Execute(bool onlyLog)
	{
		if (_clipToRemove == null)
		{
			TPDebug.LogError("_clipToRemove can't be null. Aborting...", this);
			return;
		}

		// Analyse passes true, so only a missing _clipToRemove stops it; replacing also needs a
		// clip to put in.
		if (!onlyLog && _clipToAdd == null)
		{
			TPDebug.LogError("_clipToAdd can't be null. Aborting...", this);
			return;
		}
		
		GameObject[]	allRoots = SceneManager.GetActiveScene().GetRootGameObjects();
		
		if (allRoots == null)
		{
			return;
		}

		foreach (GameObject root in allRoots)
		{
			if (root == null)
			{
				continue;
			}

			if (_targetAudioClips)
			{
				// Passing true also collects components on inactive children, so disabled objects
				// are updated too.
				AudioSource[]	audioSources = root.GetComponentsInChildren<AudioSource>(true);
				if (audioSources == null)
				{
					continue;
				}
				
				foreach (AudioSource audioSource in audioSources)
				{
					if (audioSource == null)
					{
						continue;
					}

					// This compares references: only this exact clip asset matches, not a
					// different clip with the same content.
					if (audioSource.clip == _clipToRemove)
					{
						Debug.Log(string.Format("- AudioSource '{0}' in Root '{1}'", audioSource, root), audioSource);
						if (!onlyLog)
						{
							audioSource.clip = _clipToAdd;
						}
					}
				}
			}

			if (_targetUiPlaySounds)
			{
				// The UIPlaySound pass runs on the same root after the AudioSource pass, and its
				// matches are logged and replaced the same way.
				UIPlaySound[]	uiPlaySounds = root.GetComponentsInChildren<UIPlaySound>(true);
				if (uiPlaySounds == null)
				{
					continue;
				}

				foreach (UIPlaySound uiPlaySound in uiPlaySounds)
				{
					if (uiPlaySound == null)
					{
						continue;
					}

					if (uiPlaySound.audioClip == _clipToRemove)
					{
						Debug.Log(string.Format("- UIPlaySound '{0}' in Root '{1}'", uiPlaySound, root), uiPlaySound);
						if (!onlyLog)
						{
							uiPlaySound.audioClip = _clipToAdd;
						}
					}
				}
			}
		}
	}

#region Debug enabler
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
#endregion
}
