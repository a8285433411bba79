/*
 * Plays the assigned AudioSource when PlaySound is called, for example from a button event; a
 * missing AudioSource makes the call do nothing.
 */
namespace TP.UI
{
    using System;
    using UnityEngine;

    public class ActionPlaySound : TPBehavior
	{
		public AudioSource Sound;
		public ActionPlaySoundDebug CustomDebug;

		/// <summary>
		/// Called by external script (button)
		/// </summary>
		public void PlaySound()
        {
			if (this.Sound != null)
			{
				Sound.Play();
            }
		}


		protected override void DebugInputs()
		{
			base.DebugInputs();
		}

		[Serializable]
		public class ActionPlaySoundDebug
		{
		}
	}
}
