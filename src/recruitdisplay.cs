/*
 * Controls the recruit roster card for one character, set by name in the inspector. Refresh reads
 * that character's saved data from CharactersManager. It shows the recruit button when the
 * character is absent or not recruited, and otherwise the kick button and recruited sprite if the
 * character is alive. If the character is not alive, it marks the portrait dead instead. Button
 * clicks raise events carrying the character name.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RecruitDisplay : TPBehavior
{
    [SerializeField]
    private string _characterName;
    [SerializeField]
    private UIButton _recruitButton;
    [SerializeField]
    private UIButton _kickButton;
    [SerializeField]
    private UISprite _recruitedSprite;
    [SerializeField]
    private CharacterPortrait _portrait;

    public event Action<string> RecruitButtonClicked;
    public event Action<string> KickButtonClicked;

    protected override void Awake()
    {
        _portrait.SetContent(_characterName);

        // Listeners are checked when the click happens, so subscribers added after Awake still
        // receive the event.
        _recruitButton.onClick.Add(new EventDelegate(() => { if (RecruitButtonClicked != null) RecruitButtonClicked(_characterName); }));
        _kickButton.onClick.Add(new EventDelegate(() => { if (KickButtonClicked != null) KickButtonClicked(_characterName); }));
    }

    public void Refresh()
    {
        Dictionary<string, SavedData_Character> characterDict = TPSingleton<CharactersManager>.Get()._CharactersSavedData;
        // A character missing from the saved data is treated like one that is not recruited.
        if (!characterDict.ContainsKey(_characterName) || (characterDict[_characterName].Recruited == false))
        {
            _recruitButton.gameObject.SetActive(true);
            _kickButton.gameObject.SetActive(false);
        }
        else
        {
            _recruitButton.gameObject.SetActive(false);
            SavedData_Character SavedData_Character = characterDict[_characterName];
            if (SavedData_Character.Alive)
            {
                _kickButton.gameObject.SetActive(true);
                _recruitedSprite.gameObject.SetActive(true);
            }
            else
            {
                _kickButton.gameObject.SetActive(false);
                _recruitedSprite.gameObject.SetActive(false);
                // The dead portrait state is only ever set to true here, never cleared by Refresh.
                _portrait.SetDead(true);
            }
        }
    }

    public bool AllowKick
    {
        get
        {
            // Enabling toggles the button's interactivity; whether it is visible is still decided
            // by Refresh.
            return _kickButton.isEnabled;
        }
        set 
        {
            _kickButton.isEnabled = value;
        }
    }

    public string _CharacterID
    {
        get
        {
            return _characterName;
        }
    }

    public bool _NonRecruited
    {
        get
        {
            // Derived from the recruit button's active state, so it is only meaningful after
            // Refresh has run.
            return _recruitButton.gameObject.activeSelf;
        }
    }
}
