/*
 * Shows a skill point balance, green with the second validation icon when it is zero or more, and
 * red with the first when it is negative.
 */
using UnityEngine;

public class SkillPointsDisplay : TPBehavior
{
    #region References
    [SerializeField] private UILabel _valueDisplay = null;
    [SerializeField] private UISprite _validationIconDisplay = null;
    [SerializeField, Tooltip("0 is <0\n1 is >=0")] private string[] _validationIcons;
    #endregion

    public void SetValue(int value)
    {
        _valueDisplay.text = value.ToString();
        _valueDisplay.color = value >= 0 ? Color.green : Color.red;
        // _validationIcons needs at least two entries.
        _validationIconDisplay.spriteName = value >= 0 ? _validationIcons[1] : _validationIcons[0];
        _validationIconDisplay.MakePixelPerfect();
    }
}
