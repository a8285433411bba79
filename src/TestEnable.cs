/*
 * Writes "Enabled" and "Disabled" to the Unity console, with this component as context, after
 * running TPBehavior's own OnEnable and OnDisable; DebugInputs only calls the base version.
 */
using UnityEngine;


public class TestEnable : TPBehavior
{
    public TestEnableDebug  CustomDebug;


    protected override void OnEnable()
    {
        base.OnEnable();

        Debug.Log("Enabled", this);
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        Debug.Log("Disabled", this);
    }

    protected override void DebugInputs()   {   base.DebugInputs(); }

    [System.Serializable]
    public class TestEnableDebug
    {
    }
}
