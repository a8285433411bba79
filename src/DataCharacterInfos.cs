/*
 * Holds one character's configuration assets and builds the character's localized texts and
 * resource paths from an ID taken from the asset name. Each text or sprite property rebuilds its
 * key or path and looks it up again on every access.
 */
using System.Text;
using DeadIn.Battle;
using UnityEngine;

[CreateAssetMenu(fileName = "New DataCharacterInfos", menuName = "CalraBex/Character Infos", order = 1000)]
public class DataCharacterInfos : ScriptableObject
{
	[Header("Skills")] 
	[SerializeField]
	public DataCharacterSkills DataCharacterSkills;
	
	[Header("Opinions")] [SerializeField]
	public DataCharacterOpinions DataCharacterOpinions;
	
	[Header("Traits")] [SerializeField]
	public DataCharacterTraits TraitsData;
	[SerializeField]
	public DataCharacterStartingTraits StartingTraits;
	[SerializeField]
	public DataCharacterLevelUpTraits LevelUpTraits;

	[Header("Battle")] [SerializeField]
	public DataBattleCharacterInfos BattleInfos; 

    [Header("Misc")]
    public Color PersonalizedColor;

    public bool Male;
    public bool NameUnknown;
    public int BioPartsAmount;

    /// <summary>
    /// Derived from the asset name through TPHelpers.RemoveFirstOccurrence with "Infos"; it keys
    /// every localization and sprite lookup below.
    /// </summary>
    public string _ID
    {
        get { return TPHelpers.RemoveFirstOccurrence(name, "Infos"); }
    }

    /// <summary>
    /// Joins bio parts CharacterBio_&lt;ID&gt;_0 through BioPartsAmount - 1, each later part after
    /// a blank line. Part 0 is always shown. A later part shows when full is set or its game flag
    /// is missing or set, and otherwise reads " ???". Example: with BioPartsAmount 3 and only flag
    /// _1 set, parts 0 and 1 appear and part 2 is hidden.
    /// </summary>
    public string GetBio(bool full)
    {
        string text = "CharacterBio_" + _ID + "_";
        StringBuilder fullText = new StringBuilder(Localization.Get(text + 0));
        GameFlag flag;
        for (int i = 1; i < BioPartsAmount; ++i)
        {
            flag = TPSingleton<GameFlags>.Get().GetFlag(text + i);
            fullText.AppendLine();
            fullText.AppendLine();
            if (full || flag == null || flag.value)
                fullText.Append(Localization.Get(text + i));
            else
                fullText.Append(" ???");
        }

        return fullText.ToString();
    }

    public string _Title
    {
        get { return Localization.Get("CharacterTitle_" + _ID); }
    }

    public string _Name
    {
        get { return Localization.Get("Entity_Name_" + _ID); }
    }

    public Sprite _PortraitBig
    {
        // Resources.Load returns null when no sprite matches the path.
        get { return Resources.Load<Sprite>(string.Format("Textures/Characters/Portraits/Big/UI_CharacterPortrait_Big_{0}", _ID)); }
    }

    public Sprite _BioPortrait
    {
        get { return Resources.Load<Sprite>(string.Format("Textures/Characters/BioPortraits/UI_Bios_Portrait_{0}", _ID)); }
    }
}
