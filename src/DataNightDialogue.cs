/*
 * Wraps a night dialogue id with optional conditions and a one-shot flag. CanBePlayed requires
 * both the flag and the conditions. Play clears the flag unless SetRetriggerable was called, opens
 * the dialogue popup and yields until it closes. ResetCanBeTriggered sets the flag again.
 */
using System.Collections;

public class DataNightDialogue
{
  public readonly int _Id;
  public readonly DataConditionList _ConditionsList;

  bool _retriggerable;

  public DataNightDialogue(int id, DataConditionList conditionsList = null)
  {
    _Id = id;
    _ConditionsList = conditionsList;
    _CanBeTriggered = true;
  }
  
  // overload constructor taking id and conditionsListId instead of the conditionsList itself
  public DataNightDialogue(int id, string conditionListID)
  {
    _Id = id;
    _ConditionsList = DataLookup.GetConditionList(conditionListID);
    _CanBeTriggered = true;
  }
  
  public bool _CanBeTriggered { get; protected set; }

  public DataNightDialogue SetRetriggerable() 
  {
    _retriggerable = true;
    return this;
  }

  public bool CanBePlayed() { return _CanBeTriggered && AreConditionsMet(); }

  protected bool AreConditionsMet()
  {
    // A null condition list counts as met.
    return _ConditionsList == null || _ConditionsList.AreConditionsMet();
  }

  public IEnumerator Play()
  {
    // The flag is cleared before the popup opens, so a check made during the dialogue already sees
    // it as played.
    if (!_retriggerable)
      _CanBeTriggered = false;
    TPSingleton<Logic>.Get().PopupsRef.DialoguePopup
      .StartDialogue(DialogueHelpers.GetConversationTitleFromId(_Id));
    yield return TPSingleton<Logic>.Get().PopupsRef.DialoguePopup
      .WaitForClosure();
  }
  
  public void ResetCanBeTriggered(bool canBeTriggered)
  {
    _CanBeTriggered = canBeTriggered;
  }
}
