/*
 * A small label on a character entry that shows that character's value for the current sorting
 * option, coloured from a table, and hides itself when there is no sorting. The sidebar feeds it
 * new sorting data through OnSortingDataChanged, and the character's skill, state and trait events
 * make it re-read the value. Whenever the read value differs from the last one, it raises
 * _OnSortingValueChanged, which the sidebar turns into a re-sort.
 */
using UnityEngine;
using UnityEngine.Events;

public class SideBarSortingValueDisplay : TPBehavior
{
    #region Inspector

    [SerializeField]
    protected UILabel _valueLbl = null;
    [SerializeField]
    protected DataFloatToColorTable _colorsForSkillValues = null;
    [SerializeField]
    protected DataFloatToColorTable _colorsForStateValues = null;

    #endregion
    protected CharactersSideBar.SortingData _sortingData;
    /// <summary> Character whose value is displayed </summary>
    protected CharacterEntity _character = null;
    
    private UnityEvent _onSortingValueChanged = null;

    public CharactersSideBar.SortingData _SortingData
    {
        get => _sortingData;
        set
        {
            _sortingData = value;
            RefreshContentValue();
        }
    }

    [System.Serializable]
    public class SideBarSortingValueDisplayDebug
    {
        
    }

    [Space(10)]
    public SideBarSortingValueDisplayDebug DbgDataSideBarSortingValueDisplay;

    /// <summary>
    /// Last value reported through _OnSortingValueChanged. It starts at -1, so the first refresh
    /// reports any other value.
    /// </summary>
    private float _oldVal = -1;

    #region Getters/Setters

    /// <summary> Character to whom the value will followed and displayed </summary>
    public CharacterEntity TargetCharacter
    {
        get { return _character; }
        // Moves the four listeners from the previous character to the new one, so the display
        // never follows two characters. Assigning null only unsubscribes.
        set
        {
            //unsubscribe to stat modified in case we were set to a character already.
            if (_character != null)
            {
                _character._OnSkillValueChanged.RemoveListener(OnTargetCharacterSkillChanged);
                _character._OnStateValueChanged.RemoveListener(OnTargetCharacterStateChanged);
                _character.TraitAdded -= OnTargetCharacterTraitsChange;
                _character.TraitRemoved -= OnTargetCharacterTraitsChange;
            }

            _character = value;

            if (_character != null)
            {
                _character._OnSkillValueChanged.AddListener(OnTargetCharacterSkillChanged);
                _character._OnStateValueChanged.AddListener(OnTargetCharacterStateChanged);
                _character.TraitAdded += OnTargetCharacterTraitsChange;
                _character.TraitRemoved += OnTargetCharacterTraitsChange;
                RefreshContentValue();
            }
        }
    }

    /// <summary> Display as number of the targeted character </summary>
    public void RefreshContentValue()
    {
        // Needs a character. With no sorting it deactivates its own object, and the next refresh
        // that has a sorting reactivates it.
        if (_character == null)
        {
            return;
        }
        if (_SortingData == null)
        {
            gameObject.SetActive(false);
            return;
        }

        float value;
        DataFloatToColorTable colorTable;
        // Any type other than State reads the modified skill value.
        switch (_SortingData.SortingType)
        {
            case CharactersSideBar.SortingData.E_SortingType.State:
                value = _character.GetStateValueFromId(_SortingData.SortingParam);
                colorTable = _colorsForStateValues;
                break;
            case CharactersSideBar.SortingData.E_SortingType.Skill:
                value = _character.GetSkillModifiedValue(_SortingData.SortingParam, true, true);
                colorTable = _colorsForSkillValues;
                break;
            default:
                value = _character.GetSkillModifiedValue(_SortingData.SortingParam, true, true);
                colorTable = _colorsForSkillValues;
                break;
        }

        if (_valueLbl != null)
        {
            // Wraps the rounded value in NGUI bold markup; for example, 42.6 shows as 43. The
            // colour and the change check use the unrounded value.
            _valueLbl.text = string.Format("[b]{0}[/b]", Mathf.RoundToInt(value));

            if (colorTable != null)
            {
                _valueLbl.color = colorTable.GetColorForValue(value);
            }
        }

        // Compared before rounding, so a change from 42.6 to 42.8 still triggers a re-sort even
        // though the label stays at 43.
        if (value != _oldVal)
        {
            _OnSortingValueChanged.Invoke();
            _oldVal = value;
        }

        gameObject.SetActive(true);
    }

    #endregion
    public UnityEvent _OnSortingValueChanged
    {
        get
        {
            if (_onSortingValueChanged == null)
            {
                _onSortingValueChanged = new UnityEvent();
            }
            return _onSortingValueChanged;
        }
    }

    #region Callbacks

    public void OnSortingDataChanged(CharactersSideBar.SortingData sortingData)
    {
        _SortingData = sortingData;
    }

    /// <summary> Triggers when a targeted character's skill value change. Handles the changes depending of the sorting </summary>
    public void OnTargetCharacterSkillChanged(DataSkill skill)
    {
        if (_SortingData == null)
        {
            return;
        }

        // Refreshes only when sorting by skill and the changed skill's name matches the sorting
        // id.
        if (_SortingData.SortingType != CharactersSideBar.SortingData.E_SortingType.Skill || _SortingData.SortingParam != skill.name)
        {
            return;
        }
        RefreshContentValue();
    }

    /// <summary> Triggers when a targeted character's state value change. Handles the changes depending of the sorting </summary>
    public void OnTargetCharacterStateChanged(string state)
    {
        if (_SortingData == null)
        {
            return;
        }

        // Skips only a different state while sorting by state; while sorting by skill, every state
        // change refreshes.
        if (_SortingData.SortingType == CharactersSideBar.SortingData.E_SortingType.State && _SortingData.SortingParam != state)
        {
            return;
        }
        RefreshContentValue();
    }

    /// <summary>
    /// Any trait change refreshes, whatever the sorting.
    /// </summary>
    public void OnTargetCharacterTraitsChange(CharacterTrait trait)
    {
        RefreshContentValue();
    }
    #endregion
    #region Tooltip callbacks

    private void OnTooltip(bool show)
    {
        // Shows a formatted tooltip naming the current sorting option while hovered, and nothing
        // when there is no sorting.
        if (_SortingData == null)
        {
            return;
        }

        if (show)
        {
            UITooltip.Show(Localization.Format("SortingOptionValueDisplay_Tooltip", _SortingData._DisplayName));
        }
        else
        {
            UITooltip.Hide();
        }
    }
    #endregion

    #region Debug
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    #endregion
}
