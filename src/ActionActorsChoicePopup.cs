using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asks who will carry out a CAction: one card per living character, showing its levels in the
/// skills and its values in the states the action relates to. The player picks a card, then
/// validates: the popup closes, the action runs with that character as its actor and the dynamic log
/// shows what it changed. The cards are made from a template, named after the characters' ids.
/// </summary>
public class ActionActorsChoicePopup : FadingPopup
{
    #region Inspector

    [Header("SUBCLASS: ActionActorsChoicePopup", order = -1)]
    [SerializeField]
    protected UILabel _title;
    [SerializeField]
    protected UILabel _description;
    [SerializeField, Tooltip("A card (UIButton; optional UILabel name, CharacterPortrait, CharacterSkillDisplays, CharacterStateGauges, UIToggle selection mark) copied once per character, beside itself.")]
    protected GameObject _actorChoiceTemplate;
    [SerializeField]
    protected UIGrid _grid;
    [SerializeField]
    protected UIButton _validateButton;

    [Serializable]
    public class ActionActorsChoicePopupDebug
    {
    }
    public ActionActorsChoicePopupDebug CustomDebug;

    #endregion

    #region Fields

    protected CAction _action;
    protected CharacterEntity _selectedActor;
    protected readonly Dictionary<CharacterEntity, GameObject> _cards = new Dictionary<CharacterEntity, GameObject>();

    #endregion

    #region Unity methods

    protected override void Awake()
    {
        base.Awake();

        if (_actorChoiceTemplate != null)
        {
            _actorChoiceTemplate.SetActive(false);
        }
        if (_validateButton != null)
        {
            _validateButton.onClick.Add(new EventDelegate(OnValidateButtonClicked));
        }
    }

    #endregion

    #region Display

    /// <summary>
    /// Opens the choice of the actor of action.
    /// </summary>
    public void Display(CAction action)
    {
        if (action == null)
        {
            TPDebug.LogError("ActionActorsChoicePopup.Display() => no action. Aborting...", this);
            return;
        }

        _action = action;
        Display();
    }

    public override void OnPopupDisplay()
    {
        base.OnPopupDisplay();

        if (_title != null)
        {
            _title.text = _action != null ? _action._Name : string.Empty;
        }
        if (_description != null)
        {
            _description.text = _action != null ? _action._Description : string.Empty;
        }

        BuildCards();
        Select(null);
    }

    protected void BuildCards()
    {
        foreach (GameObject card in _cards.Values)
        {
            if (card != null)
            {
                Destroy(card);
            }
        }
        _cards.Clear();

        if (_actorChoiceTemplate == null || _action == null)
        {
            return;
        }

        List<CharacterEntity> characters = TPSingleton<CharactersManager>.Get()._Characters;
        for (int i = 0; i < characters.Count; i++)
        {
            CharacterEntity character = characters[i];
            if (character == null || character._IsDead)
            {
                continue;
            }

            GameObject card = NGUITools.AddChild(_actorChoiceTemplate.transform.parent != null ? _actorChoiceTemplate.transform.parent.gameObject : _actorChoiceTemplate, _actorChoiceTemplate);
            card.name = character.name;
            card.SetActive(true);
            UIButton btn = NGUITools.AddMissingComponent<UIButton>(card);
            btn.onClick.Clear();
            btn.onClick.Add(new EventDelegate(() => Select(character)));
            InitCard(card, character);
            _cards.Add(character, card);
        }

        if (_grid != null)
        {
            _grid.Reposition();
        }
    }

    /// <summary>
    /// Draws a card: the character's name and portrait, its level in each skill the action
    /// relates to and its value in each state the action relates to.
    /// </summary>
    protected void InitCard(GameObject card, CharacterEntity character)
    {
        UILabel nameLbl = card.GetComponentInChildren<UILabel>(true);
        if (nameLbl != null)
        {
            nameLbl.text = character._Name;
        }

        CharacterPortrait portrait = card.GetComponentInChildren<CharacterPortrait>(true);
        if (portrait != null)
        {
            portrait.SetContent(character);
        }

        CharacterSkillDisplay[] skillDisplays = card.GetComponentsInChildren<CharacterSkillDisplay>(true);
        for (int i = 0; i < skillDisplays.Length; i++)
        {
            bool used = _action.RelatedDataSkills != null && i < _action.RelatedDataSkills.Length && _action.RelatedDataSkills[i] != null;
            skillDisplays[i].gameObject.SetActive(used);
            if (used)
            {
                skillDisplays[i].TargetCharacter = character;
                skillDisplays[i].AssociatedSkill = _action.RelatedDataSkills[i];
                skillDisplays[i].Refresh(false);
            }
        }

        CharacterStateGauge[] stateGauges = card.GetComponentsInChildren<CharacterStateGauge>(true);
        for (int i = 0; i < stateGauges.Length; i++)
        {
            bool used = _action.RelatedStates != null && i < _action.RelatedStates.Length && !string.IsNullOrEmpty(_action.RelatedStates[i]);
            stateGauges[i].gameObject.SetActive(used);
            if (used)
            {
                stateGauges[i].StateId = _action.RelatedStates[i];
                stateGauges[i].TargetCharacter = character;
                stateGauges[i].Refresh();
            }
        }
    }

    #endregion

    #region Choice

    /// <summary>
    /// Makes character the chosen actor (null for none) and marks its card.
    /// </summary>
    protected void Select(CharacterEntity character)
    {
        _selectedActor = character;

        foreach (KeyValuePair<CharacterEntity, GameObject> card in _cards)
        {
            UIToggle mark = card.Value.GetComponentInChildren<UIToggle>(true);
            if (mark != null)
            {
                mark.Set(card.Key == _selectedActor, false);
            }
        }

        if (_validateButton != null)
        {
            _validateButton.isEnabled = _selectedActor != null;
        }
    }

    protected void OnValidateButtonClicked()
    {
        if (_action == null || _selectedActor == null)
        {
            return;
        }

        CAction action = _action;
        List<CharacterEntity> actors = new List<CharacterEntity> { _selectedActor };
        Hide();
        action.PrepareAndExecute(actors);

        // The action ran on a flushed dynamic log: what it changed is shown now.
        EffectsLog effectsLog = TPSingleton<EffectsLog>.Get();
        effectsLog.StartCoroutine(effectsLog.DisplayCurrentDynamicLog());
    }

    #endregion

    #region DEBUG

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    #endregion
}
