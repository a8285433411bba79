/*
 * Opens or closes an animated display panel on each click; in debug input, the right Control key
 * acts as a click.
 */
using System;
using UnityEngine;

public class CharactersSideBarBtn : TPBehavior
{
    [SerializeField]
    private TPAnimatedDisplay _animatedDisplay;
    [Serializable]
    public class CharactersSideBarBtnDebug
    {
    }

    public CharactersSideBarBtnDebug CustomDebug;

    public void OnClick()
    {
        // Passes true only when the panel is neither shown nor in the middle of showing; every
        // other state, including mid-show, passes false.
        StartCoroutine(this._animatedDisplay.Display(!this._animatedDisplay._IsDisplayed && !this._animatedDisplay._IsDisplaying));

    }

    protected override void DebugInputs()
    {
        base.DebugInputs();
        if (Input.GetKeyDown(KeyCode.RightControl))
        {
            OnClick();
        }
    }
}
