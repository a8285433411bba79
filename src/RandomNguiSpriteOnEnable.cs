/*
 * Each time this object is enabled, its UISprite gets a sprite name drawn from a float-to-string
 * table and, if allowed, a random flip. RandomMySprite picks a random value below the table's
 * maximum threshold and asks the table for the name at that value. RandomMySpriteFlip randomizes
 * the axes that _randomFlip allows. Either method turns the component off when a reference it
 * needs is missing.
 */
using UnityEngine;
using System;
using Sirenix.OdinInspector;

/// <summary>
/// Put this on the same gameobject as the sprite you want to give a random sprite
/// </summary>
[RequireComponent(typeof(UISprite))]
public class RandomNguiSpriteOnEnable : TPBehavior
{
    #region Inspector Fields
    [SerializeField]
    protected DataFloatToStringTable _potentialSpritesTable = null;
    [SerializeField]
    private UIBasicSprite.Flip _randomFlip;

	#endregion Inspector Fields

	#region Fields

	protected UISprite _targetSprt;

	#endregion Fields

	#region Debug
	public RandomNguiSpriteOnEnableDebug DbgDataRandomNguiSpriteOnEnable = new RandomNguiSpriteOnEnableDebug();
	[Serializable]
	public class RandomNguiSpriteOnEnableDebug
	{
		// put debug vars here

		} /* end of debug vars */
	#endregion Debug

	#region Initialization

	protected override void Awake()
	{
		base.Awake();
		_targetSprt = GetComponent<UISprite>();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		RandomMySprite();
        RandomMySpriteFlip();
    }

    #endregion Initialization

    #region API
    public void RandomMySprite()
	{
		if (_targetSprt == null || _potentialSpritesTable == null)
		{
			enabled = false;
			return;
		}

        float rand = UnityEngine.Random.Range(0, _potentialSpritesTable._MaxThresholdValue);
        _targetSprt.spriteName = _potentialSpritesTable.GetStringForValue(rand);
    }
    public void RandomMySpriteFlip()
    {
        if (_targetSprt == null)
        {
            enabled = false;
            return;
        }

        if (_randomFlip == UIBasicSprite.Flip.Nothing)
            return;

        int horizontalFlip = 0;
        int verticalFlip = 0;

        // NGUI's Flip values are Nothing 0, Horizontally 1, Vertically 2 and Both 3. A horizontal
        // roll of 0 or 1 plus a vertical roll of 0 or 2 therefore always sums to a valid value;
        // with Both, rolls of 1 and 2 give 3.
        if (_randomFlip == UIBasicSprite.Flip.Horizontally || _randomFlip == UIBasicSprite.Flip.Both)
            horizontalFlip = UnityEngine.Random.Range(0, 2);

        if (_randomFlip == UIBasicSprite.Flip.Vertically || _randomFlip == UIBasicSprite.Flip.Both)
            verticalFlip = UnityEngine.Random.Range(0, 2) * 2;

        _targetSprt.flip = (UIBasicSprite.Flip)(horizontalFlip + verticalFlip);
    }
    #endregion API

    #region Input Functions
    /// <summary>
    /// Called by Update through TPInput. Insert any contextual inputs here
    /// </summary>
    protected override void DebugInputs()
    {
		base.DebugInputs();
    }

    #endregion Input Functions
}
