/*
 * Holds one character's serializable save data: level, opinions, skills, thirst, XP, level-up
 * choices, statistics, state values and traits. Traits map an id to a list of durations, one per
 * held instance, so stacked copies of the same trait are kept separately. Alive is derived from
 * the recruited flag and an empty death cause.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SavedData_Character
{
    public int Level = 1;
    public List<string> UsedLevelUpTraits = new List<string>();
    public Dictionary<string, float> Opinions = new Dictionary<string, float>();
    /// <summary>
    /// As written by UpdateSkill, x holds the skill value and y holds its XP.
    /// </summary>
    public Dictionary<string, Vector2> Skills = new Dictionary<string, Vector2>();

    public int Thirst;
    public float XP;
    public int LevelUpCount;

    public int RerollCount;
    public string[] LevelUpTraitsSelection;

    public DataCharacterStatistics Statistics = new DataCharacterStatistics();

    /// <summary>
    /// Always allocated with five slots.
    /// </summary>
    public float[] StatesValues = new float[5];

    /// <summary>
    /// Stays null until the first trait helper call, and every helper creates it on demand.
    /// </summary>
    public Dictionary<string, IntListWrapper> Traits;

    public int NewTraitsCount;

    public bool IsNameUnknown;

    public string SlotId = string.Empty;

    public bool Recruited;

    public void UpdateOpinion(string name, float val)
    {
        Opinions[name] = val;
    }

    public void UpdateSkill(string name, float val, float xp)
    {
        Skills[name] = new Vector2(val, xp);
    }

    /// <summary>
    /// Appends on a repeated id, so adding the same trait twice keeps two durations instead of
    /// replacing one.
    /// </summary>
    public void AddTrait(string id, int duration)
    {
        if(Traits == null)
        {
            Traits = new Dictionary<string, IntListWrapper>();
        }

        if(Traits.ContainsKey(id))
        {
                Traits[id].List.Add(duration);
        }
        else
        {
            Traits[id] = new IntListWrapper() { List = new List<int>() { duration } };
        }
    }

    /// <summary>
    /// List.Remove drops only the first entry equal to duration, so one instance is removed. An
    /// emptied list removes the key, and an unknown id does nothing.
    /// </summary>
    public void RemoveTrait(string id, int duration)
    {
        if (Traits == null)
        {
            Traits = new Dictionary<string, IntListWrapper>();
        }

        if (Traits.ContainsKey(id))
        {
            Traits[id].List.Remove(duration);
            if(Traits[id].List.Count == 0)
            {
                Traits.Remove(id);
            }
        }
    }

    /// <summary>
    /// Rewrites only the first entry equal to oldDuration. If the id or the duration is absent,
    /// nothing changes and no entry is added.
    /// </summary>
    public void UpdateTrait(string id, int oldDuration, int newDuration)
    {
        if (Traits == null)
        {
            Traits = new Dictionary<string, IntListWrapper>();
        }

        if (Traits.ContainsKey(id))
        {
            for (int i = 0; i < Traits[id].List.Count; i++)
            {
                if (Traits[id].List[i] == oldDuration)
                {
                    Traits[id].List[i] = newDuration;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// A character counts as alive only when recruited and when Statistics has no death cause
    /// recorded.
    /// </summary>
    public bool Alive { get { return Recruited && string.IsNullOrEmpty(Statistics.DeathCause); } }
}
