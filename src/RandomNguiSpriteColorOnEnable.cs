using UnityEngine;
using Sirenix.OdinInspector;
using System;

/// <summary>
/// Put this on the same gameobject as the sprite or text you want to give a random color
/// </summary>
[RequireComponent(typeof(UISprite))]
public class RandomNguiSpriteColorOnEnable : TPBehavior
{
    #region Inspector Fields
    [SerializeField]
    protected Color _color1 = Color.black;
    [SerializeField]
    protected Color _color2 = Color.white;

    [SerializeField,
     Tooltip("If false, will only random between the given colors." +
             "\nIf true, will random a color between _color1 and _color2")]
    protected bool _useColorsAsRange = false;

    #endregion Inspector Fields

    #region Fields

    protected UISprite _targetSprt;

    #endregion Fields

    #region Debug
    [Space(10)]
    public RandomNguiSpriteColorOnEnableDebug DbgDataRandomNguiSpriteColorOnEnable = new RandomNguiSpriteColorOnEnableDebug();
    [Serializable]
    public class RandomNguiSpriteColorOnEnableDebug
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

        RandomMyColor();
    }

    #endregion Initialization

    #region API
    public void RandomMyColor()
    {
        if (_targetSprt == null)
        {
            enabled = false;
            return;
        }

        // Range mode blends the two colours, for example 0.25 gives 75% _color1. Otherwise it
        // picks one of them with even odds.
        if (_useColorsAsRange)
            _targetSprt.color = Color.Lerp(_color1, _color2, UnityEngine.Random.value);
        else
            _targetSprt.color = UnityEngine.Random.value <= .5f ? _color1 : _color2;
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
