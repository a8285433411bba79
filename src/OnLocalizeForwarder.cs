/*
 * Relays the OnLocalize message this object receives to every non-null entry in Targets, using
 * SendMessage with the Constants.__ON_LOCALIZE_STR name. DontRequireReceiver means a target
 * without a handler does not raise an error.
 */
using UnityEngine;

public class OnLocalizeForwarder : TPBehavior 
{
    public GameObject[] Targets;

    #region Debug
    public OnLocalizeForwarderDebug CustomDebug;

    [System.Serializable]
    public class OnLocalizeForwarderDebug {}
    #endregion

	void OnLocalize()
	{
        if (Targets == null)
            return;

        for (int i = 0; i < Targets.Length; i++)
        {
            if (Targets[i] == null)
                continue;

            Targets[i].SendMessage(Constants.__ON_LOCALIZE_STR, SendMessageOptions.DontRequireReceiver);
        }
	}
    #region Debug
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    #endregion
}
