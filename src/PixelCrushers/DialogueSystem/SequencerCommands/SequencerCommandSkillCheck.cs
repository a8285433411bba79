using UnityEngine;
using System.Collections;
using PixelCrushers.DialogueSystem.SequencerCommands;
using PixelCrushers.DialogueSystem;
using System;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
	/// <summary>
	/// Assurion Custom Dialogue System Command.
	/// 
	/// Does a random check and assign the result to the variable TestBool.
	/// 
	/// Usage:
	/// - SkillCheck(intimidation) : Inserts a chance check that succeeds 5% of the time.
	/// - SkillCheck(persuasion) : Inserts a chance check that succeeds 50% of the time.
	/// - SkillCheck(persuasion, 1): The check always succeeds. Any other override value always fails.
	/// </summary>
	public class SequencerCommandSkillCheck : SequencerCommand
	{
		public SequencerCommandSkillCheck()
		{
		}

		public void Start()
		{
            string skillID = GetParameter(0);
            string overrideValue = GetParameter(1);

            int persuasionSkillCheck = 50;
			int intimidationSkillCheck = 5;

			int neededSkillCheck = 0;
			bool testResult = false;

			if (string.IsNullOrEmpty(overrideValue))
			{
				// The int overload of Random.Range gives 0 to 99, so "<= 50" succeeds 51 times in
				// 100 and "<= 5" 6 times in 100.
				float randomFloat = UnityEngine.Random.Range(0, 100);

				if (string.Equals(skillID, "persuasion"))
				{
					testResult = randomFloat <= persuasionSkillCheck;
					neededSkillCheck = persuasionSkillCheck;
				}
				else if (string.Equals(skillID, "intimidation"))
				{
					testResult = randomFloat <= intimidationSkillCheck;
					neededSkillCheck = intimidationSkillCheck;
				}
				else
				{
					UnityEngine.Debug.LogWarning("Unrecognized skill: " + skillID);
					UnityEngine.Debug.LogWarning("Ref: intimidation");

					// After Stop on an unknown skill the code still goes on: TestBool is set to
					// false, a "Fail" alert shows and a second Stop follows from the coroutine.
					Stop();
				}

				UnityEngine.Debug.Log("Checking skill: " + skillID + ", need at least " + neededSkillCheck + "%, success=" + testResult);
			}
			else
			{
				// Any override other than exactly "1", including "0" or "true", counts as a
				// failure.
				testResult = overrideValue == "1";
				UnityEngine.Debug.Log("success override =" + testResult);
			}

			// Set before the alert and the two-second wait, so Lua conditions can read TestBool as
			// soon as the command starts.
			DialogueLua.SetVariable("TestBool", testResult);
			DialogueManager.ShowAlert(testResult ? "Success" : "Fail");

			StartCoroutine(SkillCheckDisplay());
		}

		IEnumerator SkillCheckDisplay()
		{
			yield return new WaitForSeconds(2);

			UnityEngine.Debug.Log("SkillCheckDisplay finished");
			Stop();
		}

		public void Update()
		{
			/* NOP */
		}


		public void OnDestroy()
		{
		}
	}
}
