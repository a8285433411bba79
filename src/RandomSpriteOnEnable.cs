using UnityEngine;
using System;
using Sirenix.OdinInspector;

/// <summary>
/// Put this on the same gameobject as the sprite you want to give a random sprite
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class RandomSpriteOnEnable : TPBehavior
{
    #region Inspector Fields
    [SerializeField]
    protected DataSpriteTable _potentialSpritesTable = null;
    [SerializeField]
    protected bool _canFlipX = false;
    [SerializeField]
    protected bool _canFlipY = false;

    [Space(10)]
    public RandomSpriteOnEnableDebug DbgDataRandomSpriteOnEnable = new RandomSpriteOnEnableDebug();
    [Serializable]
    public class RandomSpriteOnEnableDebug
    {
        // put debug vars here

        } /* end of debug vars */

    #endregion Inspector Fields

    #region Fields
    protected SpriteRenderer _targetSprt;

    #endregion Fields

    #region Initialization
    protected override void Awake()
    {
        base.Awake();
        _targetSprt = GetComponent<SpriteRenderer>();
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

        _targetSprt.sprite = _potentialSpritesTable._RandomSprite;
    }
    public void RandomMySpriteFlip()
    {
        if (_targetSprt == null)
        {
            enabled = false;
            return;
        }

        // Each axis flips on its own random draw, and only when that axis is allowed.
        if (_canFlipX)
            _targetSprt.flipX = TPHelpers.RandomBool();

        if (_canFlipY)
            _targetSprt.flipY = TPHelpers.RandomBool();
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
