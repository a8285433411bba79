/*
 * Logs "Clicked" through TPDebug, with this component as context, each time OnClick is called;
 * DebugInputs only defers to the base class.
 */
using UnityEngine;


public class TestClick : TPBehavior
{
    public TestEnableDebug  CustomDebug;


    public void OnClick()
    {
        TPDebug.Log("Clicked", this);
    }

    protected override void DebugInputs()   {   base.DebugInputs(); }

    [System.Serializable]
    public class TestEnableDebug
    {
    }
}
