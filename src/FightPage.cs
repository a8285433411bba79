/*
 * Renders a character's battle sheet: clamped HP, AP, initiative and effect resistance with buff
 * sign icons, secondary stat offsets, class and passive icons, class skill buttons, an
 * illustration prefab and the traits that carry battle buffs or debuffs. One SetContent overload
 * reads a live character; the other rebuilds battle infos from saved data plus static character
 * infos. Both store the result in _battleCharacterInfos, which every tooltip handler reads later,
 * so SetContent has to run before any tooltip is shown. Trait rows are pooled child displays that
 * are reused, grown and hidden rather than destroyed.
 */
using DeadIn.Battle;
using System.Collections.Generic;
using UnityEngine;

public class FightPage : TPBehavior
{
    /// <summary>
    /// Index 0 names the icon for a positive offset and index 1 the icon for a negative offset; see
    /// SetBuffSprite.
    /// </summary>
    [SerializeField] protected DataStringTable _buffIconsTable;

    [Header("Refs")]
    [SerializeField] protected GameObject _illustrationHolder;

    [Space]
    [SerializeField] protected UILabel _battleTitle;
    [SerializeField] protected UISprite _classIcon;
    [SerializeField] protected UISprite _passiveIcon;

    [Space]
    [SerializeField] protected CharacterHpMultiGauge _hpGauge;
    [SerializeField] protected UISprite _hpBuffIconSprt;
    [SerializeField] protected CharacterApMultiGrid _apGrid;
    [SerializeField] protected UISprite _apBuffIconSprt;
    [SerializeField] protected UILabel _initLbl;
    [SerializeField] protected UISprite _initBuffIconSprt;
    [SerializeField] protected UILabel _effectsResLbl;
    [SerializeField] protected UISprite _effectsResBuffIconSprt;

    [Space]
    [SerializeField] protected GameObject _secondaryStatsHolder;

    [Space]
    [SerializeField] protected List<BattleSkillBtn> _classSkillBtns;

    [Space]
    [SerializeField] protected TraitDisplay _traitDisplayPrefab;
    [SerializeField] protected UIGrid _goodTraitsHolder;
    [SerializeField] protected UIGrid _badTraitsHolder;
    [SerializeField] protected UIScrollView _traitsScrollView;

    /// <summary>
    /// Set by either SetContent overload and read afterwards by the tooltip handlers.
    /// </summary>
    protected DataBattleCharacterInfos _battleCharacterInfos;

    /// <summary>
    /// Starts empty so the secondary stat loops in SetContent do nothing if they run before Awake
    /// has filled the array.
    /// </summary>
    protected CharacterStatDisplay[] _secondaryStatsDisplays = new CharacterStatDisplay[] { };

    protected override void Awake()
    {
        base.Awake();
        // Passing true includes inactive children, so hidden secondary stat displays are still
        // refreshed and wired to the shared tooltip handler.
        _secondaryStatsDisplays = _secondaryStatsHolder.GetComponentsInChildren<CharacterStatDisplay>(true);
        for (int i = 0; i < _secondaryStatsDisplays.Length; ++i)
        {
            _secondaryStatsDisplays[i].OnTooltipReceived += OnSecondaryStatTooltip;
        }
    }

    public void SetContent(CharacterEntity character)
    {
        _battleCharacterInfos = character.GetDataBattleCharacterInfos();
        // Each main stat below is shown as the base value plus this merged buff's offset for that
        // stat.
        DataBattleBuff mergedBuff = _battleCharacterInfos.GetBuffsCombination();

        // Runs while the previous illustration is still a child of the holder, so its texture can
        // be found and unloaded before DestroyChildren removes it.
        CleanLoadedTextures();

        // Illustrations
        GameObject illus = Resources.Load<GameObject>("Prefabs/Interface/CharSheetFightPageIllus/FightIllustration_" + character.name);
        TPHelpers.DestroyChildren(_illustrationHolder.transform);
        if (illus != null)
            NGUITools.AddChild(_illustrationHolder, illus);
        // Illustrations

        int hp = (int)TPHelpers.Clamp(_battleCharacterInfos._HP + mergedBuff.GetOffsetForStat(E_BuffEffectStat.Hp), DataLookupBattle.__BATTLESTAT_PERMANENT_HP_RANGE);
        _hpGauge.SetupHp(hp, hp);
        _hpGauge.SetupTopGaugeAssets(true);
        // The icon follows the sign of the raw offset, not the clamped result, so it still shows
        // when clamping cancels the change.
        SetBuffSprite(_hpBuffIconSprt, mergedBuff.GetOffsetForStat(E_BuffEffectStat.Hp));

        int ap = (int)TPHelpers.Clamp(_battleCharacterInfos._AP + mergedBuff.GetOffsetForStat(E_BuffEffectStat.Ap), DataLookupBattle.__BATTLESTAT_PERMANENT_AP_RANGE);
        _apGrid.UpdateAp(ap, ap);
        SetBuffSprite(_apBuffIconSprt, mergedBuff.GetOffsetForStat(E_BuffEffectStat.Ap));

        // Initiative and effect resistance are shown as clamped text, and effect resistance gets a
        // percent sign.
        _initLbl.text = TPHelpers.Clamp(_battleCharacterInfos._Init + mergedBuff.GetOffsetForStat(E_BuffEffectStat.Init), DataLookupBattle.__BATTLESTAT_PERMANENT_INIT_RANGE).ToString();
        SetBuffSprite(_initBuffIconSprt, mergedBuff.GetOffsetForStat(E_BuffEffectStat.Init));

        _effectsResLbl.text = TPHelpers.Clamp(_battleCharacterInfos._EffectRes + mergedBuff.GetOffsetForStat(E_BuffEffectStat.EffectsResist), DataLookupBattle.__BATTLESTAT_PERMANENT_EFFECTRES_RANGE).ToString()
            + "%";
        SetBuffSprite(_effectsResBuffIconSprt, mergedBuff.GetOffsetForStat(E_BuffEffectStat.EffectsResist));

        // Secondary stats
        for (int i = 0; i < _secondaryStatsDisplays.Length; ++i)
        {
            // Secondary stats show only the buff offset for each display's own _Stat, read from
            // the battle infos rather than from mergedBuff.
            _secondaryStatsDisplays[i].Refresh(_battleCharacterInfos.GetBuffsOffsetForStat(_secondaryStatsDisplays[i]._Stat));
        }
        
        _battleTitle.text = _battleCharacterInfos._BattleTitle;
        _classIcon.spriteName = _battleCharacterInfos._Class._IconSpritename;
        _passiveIcon.spriteName = _battleCharacterInfos._Passive._IconSpritename;
        
        // Class Skills
        for (int i = 0; i < _classSkillBtns.Count; ++i)
        {
            // Buttons past the class's skill count are cleared with nulls; class skills past the
            // button count are not shown.
            if (i < _battleCharacterInfos._Class._Skills.Length)
                _classSkillBtns[i].SetContent(_battleCharacterInfos._Class._Skills[i], null, character.name);
            else
                _classSkillBtns[i].SetContent(null, null, null);
        }

        // Live characters supply their traits from the trait manager; the list is split into good
        // and bad grids, then the scroll view returns to its start.
        SetTraitDisplayList(_goodTraitsHolder, _badTraitsHolder, character._TraitsManager.GetTraitsWithBattleBuffs());
        _traitsScrollView.ResetPosition();
    }

    public void SetContent(SavedData_Character savedData, DataCharacterInfos characterInfos)
    {
        // A fresh instance for the ID is masked with the static battle infos, then given each
        // saved trait once per entry in its list, so a trait whose list holds two entries is added
        // twice.
        _battleCharacterInfos = new DataBattleCharacterInfos(characterInfos._ID);
        _battleCharacterInfos.Mask(characterInfos.BattleInfos);
        foreach (var traitID in savedData.Traits)
        {
            foreach (int time in traitID.Value.List)
            {
                _battleCharacterInfos.AddTrait(traitID.Key);
            }
        }
        DataBattleBuff mergedBuff = _battleCharacterInfos.GetBuffsCombination();

        CleanLoadedTextures();

        // Illustrations
        var illus = Resources.Load<GameObject>("Prefabs/Interface/CharSheetFightPageIllus/FightIllustration_" + characterInfos._ID);
        TPHelpers.DestroyChildren(_illustrationHolder.transform);
        if (illus != null)
            NGUITools.AddChild(_illustrationHolder, illus);
        // Illustrations

        int hp = (int)TPHelpers.Clamp(_battleCharacterInfos._HP + mergedBuff.GetOffsetForStat(E_BuffEffectStat.Hp), DataLookupBattle.__BATTLESTAT_PERMANENT_HP_RANGE);
        _hpGauge.SetupHp(hp, hp);
        _hpGauge.SetupTopGaugeAssets(true);
        SetBuffSprite(_hpBuffIconSprt, mergedBuff.GetOffsetForStat(E_BuffEffectStat.Hp));

        int ap = (int)TPHelpers.Clamp(_battleCharacterInfos._AP + mergedBuff.GetOffsetForStat(E_BuffEffectStat.Ap), DataLookupBattle.__BATTLESTAT_PERMANENT_AP_RANGE);
        _apGrid.UpdateAp(ap, ap);
        SetBuffSprite(_apBuffIconSprt, mergedBuff.GetOffsetForStat(E_BuffEffectStat.Ap));

        _initLbl.text = TPHelpers.Clamp(_battleCharacterInfos._Init + mergedBuff.GetOffsetForStat(E_BuffEffectStat.Init), DataLookupBattle.__BATTLESTAT_PERMANENT_INIT_RANGE).ToString();
        SetBuffSprite(_initBuffIconSprt, mergedBuff.GetOffsetForStat(E_BuffEffectStat.Init));

        _effectsResLbl.text = TPHelpers.Clamp(_battleCharacterInfos._EffectRes + mergedBuff.GetOffsetForStat(E_BuffEffectStat.EffectsResist), DataLookupBattle.__BATTLESTAT_PERMANENT_EFFECTRES_RANGE).ToString()
            + "%";
        SetBuffSprite(_effectsResBuffIconSprt, mergedBuff.GetOffsetForStat(E_BuffEffectStat.EffectsResist));

        // Secondary stats
        for (int i = 0; i < _secondaryStatsDisplays.Length; ++i)
        {
            _secondaryStatsDisplays[i].Refresh(_battleCharacterInfos.GetBuffsOffsetForStat(_secondaryStatsDisplays[i]._Stat));
        }

        _battleTitle.text = _battleCharacterInfos._BattleTitle;
        _classIcon.spriteName = _battleCharacterInfos._Class._IconSpritename;
        _passiveIcon.spriteName = _battleCharacterInfos._Passive._IconSpritename;

        // Class Skills
        for (int i = 0; i < _classSkillBtns.Count; ++i)
        {
            if (i < _battleCharacterInfos._Class._Skills.Length)
                _classSkillBtns[i].SetContent(_battleCharacterInfos._Class._Skills[i], null, characterInfos._ID);
            else
                _classSkillBtns[i].SetContent(null, null, null);
        }

        // Buff and debuff trait lists are concatenated, each only if non-null; SetTraitDisplayList
        // then sorts every trait by its own buff and debuff fields.
        List<DataTrait> traits = new List<DataTrait>();
        if (_battleCharacterInfos._BuffTraits != null)
            traits.AddRange(_battleCharacterInfos._BuffTraits);
        if (_battleCharacterInfos._DebuffTraits != null)
            traits.AddRange(_battleCharacterInfos._DebuffTraits);
        SetTraitDisplayList(_goodTraitsHolder, _badTraitsHolder, traits);
        _traitsScrollView.ResetPosition();
    }

    /// <summary>
    /// Unloads the texture of the first UI2DSprite under the illustration holder and clears that
    /// sprite so a later call skips it; without the includeInactive argument only active sprites
    /// are found.
    /// </summary>
    public void CleanLoadedTextures()
    {
        // unload loaded illus textures
        if (_illustrationHolder != null)
        {
            UI2DSprite illusSprite = _illustrationHolder.GetComponentInChildren<UI2DSprite>();
            if (illusSprite != null && illusSprite.sprite2D != null)
            {
                Resources.UnloadAsset(illusSprite.sprite2D.texture);
                illusSprite.sprite2D = null;
            }
        }
    }

    protected void OnHpBuffTooltip(bool show)
    {
        // Each stat tooltip handler shows the battle infos' text for its stat while show is true
        // and hides the tooltip otherwise, including when that text is null.
        string tooltip = _battleCharacterInfos.GetStatBuffTooltipText(E_BuffEffectStat.Hp);
        if (show && tooltip != null)
        {
            UITooltip.Show(tooltip);
        }
        else
        {
            UITooltip.Hide();
        }
    }

    protected void OnApBuffTooltip(bool show)
    {
        string tooltip = _battleCharacterInfos.GetStatBuffTooltipText(E_BuffEffectStat.Ap);
        if (show && tooltip != null)
        {
            UITooltip.Show(tooltip);
        }
        else
        {
            UITooltip.Hide();
        }
    }

    protected void OnInitBuffTooltip(bool show)
    {
        string tooltip = _battleCharacterInfos.GetStatBuffTooltipText(E_BuffEffectStat.Init);
        if (show && tooltip != null)
        {
            UITooltip.Show(tooltip);
        }
        else
        {
            UITooltip.Hide();
        }
    }

    protected void OnEffectsResistBuffTooltip(bool show)
    {
        string tooltip = _battleCharacterInfos.GetStatBuffTooltipText(E_BuffEffectStat.EffectsResist);
        if (show && tooltip != null)
        {
            UITooltip.Show(tooltip);
        }
        else
        {
            UITooltip.Hide();
        }
    }

    protected void OnSecondaryStatTooltip(CharacterStatDisplay sender, bool show)
    {
        // Shared by all secondary stat displays through the event wired in Awake; the sender's
        // _Stat picks which text to show.
        string tooltip = _battleCharacterInfos.GetStatBuffTooltipText(sender._Stat);
        if (show && tooltip != null)
        {
            UITooltip.Show(tooltip);
        }
        else
        {
            UITooltip.Hide();
        }
    }

    protected void OnBattleClassTooltip(bool show)
    {
        // Unlike the stat handlers, the class and passive handlers show the description with no
        // null check.
        if (show)
        {
            UITooltip.Show(_battleCharacterInfos._Class._Description);
        }
        else
        {
            UITooltip.Hide();
        }
    }

    protected void OnBattlePassiveTooltip(bool show)
    {
        if (show)
        {
            UITooltip.Show(_battleCharacterInfos._Passive._Description);
        }
        else
        {
            UITooltip.Hide();
        }
    }
    
    protected void SetBuffSprite(UISprite sprite, int value)
    {
        // Hidden when the offset is zero; otherwise a positive offset uses string 0 and a negative
        // one string 1. Example: -2 activates the icon with string 1.
        sprite.gameObject.SetActive(value != 0);
        sprite.spriteName = _buffIconsTable._Strings[value >= 0 ? 0 : 1];
    }

    /// <summary>
    /// Reuses the TraitDisplay children already under each grid, inactive ones included, filling
    /// them in order and creating new ones only when a grid runs out. A trait with both a battle
    /// buff and a debuff shows in both grids. Example: with three good displays and one buffing
    /// trait, display 0 is filled and displays 1 and 2 are hidden.
    /// </summary>
    protected void SetTraitDisplayList(UIGrid goodTraitDisplaysHolder, UIGrid badTraitDisplaysHolder, List<CharacterTrait> traits)
    {
        List<TraitDisplay> goodTraitDisplaysList = new List<TraitDisplay>(goodTraitDisplaysHolder.GetComponentsInChildren<TraitDisplay>(true));
        List<TraitDisplay> badTraitDisplaysList = new List<TraitDisplay>(badTraitDisplaysHolder.GetComponentsInChildren<TraitDisplay>(true));
        int goodCounter = 0;
        int badCounter = 0;
        for (int i = 0; i < traits.Count; ++i)
        {
            if (traits[i].GetBattleBuff() != null)
            {
                AddToTraitDisplaysList(traits[i], goodTraitDisplaysList, goodTraitDisplaysHolder, ref goodCounter);
            }
            if (traits[i].GetBattleDebuff() != null)
            {
                AddToTraitDisplaysList(traits[i], badTraitDisplaysList, badTraitDisplaysHolder, ref badCounter);
            }
        }
        // Displays past the last filled slot are deactivated rather than destroyed, so a later
        // call can reuse them.
        for (; goodCounter < goodTraitDisplaysList.Count; ++goodCounter)
        {
            goodTraitDisplaysList[goodCounter].gameObject.SetActive(false);
        }
        for (; badCounter < badTraitDisplaysList.Count; ++badCounter)
        {
            badTraitDisplaysList[badCounter].gameObject.SetActive(false);
        }
        // Lays the grids out again after children were shown, hidden or added.
        goodTraitDisplaysHolder.Reposition();
        badTraitDisplaysHolder.Reposition();
    }

    /// <summary>
    /// Same reuse scheme as the CharacterTrait overload, reading the _BattleBuff and _BattleDebuff
    /// fields of the trait data.
    /// </summary>
    protected void SetTraitDisplayList(UIGrid goodTraitDisplaysHolder, UIGrid badTraitDisplaysHolder, List<DataTrait> traits)
    {
        List<TraitDisplay> goodTraitDisplaysList = new List<TraitDisplay>(goodTraitDisplaysHolder.GetComponentsInChildren<TraitDisplay>(true));
        List<TraitDisplay> badTraitDisplaysList = new List<TraitDisplay>(badTraitDisplaysHolder.GetComponentsInChildren<TraitDisplay>(true));
        int goodCounter = 0;
        int badCounter = 0;
        for (int i = 0; i < traits.Count; ++i)
        {
            if (traits[i]._BattleBuff != null)
            {
                AddToTraitDisplaysList(traits[i], goodTraitDisplaysList, goodTraitDisplaysHolder, ref goodCounter);
            }
            if (traits[i]._BattleDebuff != null)
            {
                AddToTraitDisplaysList(traits[i], badTraitDisplaysList, badTraitDisplaysHolder, ref badCounter);
            }
        }
        for (; goodCounter < goodTraitDisplaysList.Count; ++goodCounter)
        {
            goodTraitDisplaysList[goodCounter].gameObject.SetActive(false);
        }
        for (; badCounter < badTraitDisplaysList.Count; ++badCounter)
        {
            badTraitDisplaysList[badCounter].gameObject.SetActive(false);
        }
        goodTraitDisplaysHolder.Reposition();
        badTraitDisplaysHolder.Reposition();
    }

    /// <summary>
    /// index is the next slot to fill and never exceeds the list count, since it grows only after a
    /// slot is filled; when the two are equal, one display is instantiated from the prefab under
    /// the grid and appended. The display is then activated in case an earlier call hid it.
    /// </summary>
    protected void AddToTraitDisplaysList(CharacterTrait trait, List<TraitDisplay> traitDisplaysList, UIGrid traitDisplaysHolder, ref int index)
    {
        if (traitDisplaysList.Count == index)
        {
            GameObject obj = NGUITools.AddChild(traitDisplaysHolder.gameObject, _traitDisplayPrefab.gameObject); // instantiate
            traitDisplaysList.Add(obj.GetComponent<TraitDisplay>());
        }
        traitDisplaysList[index].Trait = trait;
        traitDisplaysList[index].gameObject.SetActive(true);
        ++index;
    }

    /// <summary>
    /// Trait-data counterpart of the overload above; it assigns TraitData instead of Trait.
    /// </summary>
    protected void AddToTraitDisplaysList(DataTrait traitdata, List<TraitDisplay> traitDisplaysList, UIGrid traitDisplaysHolder, ref int index)
    {
        if (traitDisplaysList.Count == index)
        {
            GameObject obj = NGUITools.AddChild(traitDisplaysHolder.gameObject, _traitDisplayPrefab.gameObject); // instantiate
            traitDisplaysList.Add(obj.GetComponent<TraitDisplay>());
        }
        traitDisplaysList[index].TraitData = traitdata;
        traitDisplaysList[index].gameObject.SetActive(true);
        ++index;
    }
}
