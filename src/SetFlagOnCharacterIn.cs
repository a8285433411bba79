using UnityEngine;

/// <summary>
/// Keeps a game flag true while a given character stands in one of the slots of the camp entity
/// on the same object, false otherwise: the tutorial waits on such flags (Moira at the shipwreck).
/// </summary>
public class SetFlagOnCharacterIn : TPBehavior
{
    #region Inspector

    [SerializeField, Tooltip("Name of the character (its id, as in CharactersManager)")]
    protected string _characterId;
    [SerializeField]
    protected string _flagId;

    #endregion

    protected CampEntity _entity;

    #region Unity methods

    protected override void Awake()
    {
        base.Awake();
        _entity = GetComponent<CampEntity>();
        if (_entity != null)
        {
            _entity._OnCharacterIn.AddListener(OnCharacterInOrOut);
            _entity._OnCharacterOut.AddListener(OnCharacterInOrOut);
        }
    }

    protected void OnDestroy()
    {
        if (_entity != null)
        {
            _entity._OnCharacterIn.RemoveListener(OnCharacterInOrOut);
            _entity._OnCharacterOut.RemoveListener(OnCharacterInOrOut);
        }
    }

    #endregion

    protected void OnCharacterInOrOut(CampEntitySlot slot)
    {
        GameFlag flag = TPSingleton<GameFlags>.Get(false).GetFlag(_flagId);
        if (flag == null)
        {
            TPDebug.LogError(string.Format("Couldn't find the flag \"{0}\"...", _flagId), this);
            return;
        }

        // The slots are read again, as the character may have left one slot of the entity for
        // another.
        flag.value = _entity._Slots.Exists(s => s._RealAssignedCharacter != null && s._RealAssignedCharacter.name == _characterId);
    }

    #region Debug

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    #endregion
}
