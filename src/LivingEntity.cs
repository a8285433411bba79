using DG.Tweening;
using UnityEngine;

/// <summary>
/// Living entiy state class.
/// </summary>
[System.Serializable]
public class KillingState : State
{
    protected LivingEntity _owner;
    public readonly string _Id;
    /// <summary>
    /// Death triggers only on exact equality; since State clamps to 100, any set at or above 100
    /// reaches it.
    /// </summary>
    public const float __MAX_VALUE = 100.0f;

    public KillingState(float startValue, LivingEntity owner, string id) : base(startValue)
    {
        _owner = owner;
        _Id = id;
    }

    public KillingState(LivingEntity owner, string id) : this(0f, owner, id) { }

    protected override void OnValueChange()
    {
        base.OnValueChange();

        // Fires on every set that lands on 100, and Kill ignores repeats once the entity is dead.
        if (Value == __MAX_VALUE)
        {
            _owner.Kill(_Id);
        }
    }
}

/// <summary>
/// A fragile entity with states (such as hunger, sleep, etc) which can eventually die while in a room.
/// </summary>
public class LivingEntity : Entity
{
    #region Debug fields

    [System.Serializable]
    public class LivingEntityDebug
    {
    }

    #endregion

    /// <summary>
    /// Is the entity dead (from any cause, whatever it might be)?
    /// </summary>
    public bool _IsDead { get; protected set; }

    public bool _IsDeathFinalized { get; protected set; }

    public string _DeathCause { get; protected set; }

    public override void Init()
    {
        base.Init();
        _IsDeathFinalized = false;
    }

    /// <summary>
    /// The first cause wins; later calls are ignored once _IsDead is set.
    /// </summary>
    public void Kill(string deathCause = "Unknown")
    {
        if (_IsDead)
            return;

        if (_extendedDebug.Logs)
            TPDebug.Log($"!!! DEAD IN VINLAND !!! Cause: {deathCause}", this);

        _IsDead = true;

        _DeathCause = deathCause;

        OnDeath();
    }

    //Behaviour for placeholder entities with no sprite is to be killed by other entities
    //On placeholder death the IsDeathFinalized variable is flagged true with no delay to allow other entities to kill, get killed, etc.
    protected virtual void OnDeath()
    {
        _IsDeathFinalized = true;
    }

    #region Inputs (Debug)

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    #endregion
}
