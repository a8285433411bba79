using UnityEngine;

/// <summary>
/// The animated face of a dialogue actor, pooled by DialogFacesStorage (one object per actor id,
/// named after it). Its Animator shows the expression asked for (a trigger named after the
/// expression id, "Neutral" by default) and, while the actor speaks, the talking animation (the
/// bool "Talking"). A face without an animator controller keeps its state for when one is set.
/// </summary>
public class DialogExpressionAnim : TPBehavior
{
    #region Local

    private const string __ANIMATOR_PARAM_TALKING = "Talking";

    #endregion

    #region Members

    protected Animator _animator = null;
    protected string _expressionId = DataDialogueActorInfo.__EXPRESSION_DEFAULT;
    protected bool _talking = false;
    protected float _speed = 1.0f;

    [System.Serializable]
    public class DialogExpressionAnimDebug
    {
    }

    public DialogExpressionAnimDebug CustomDebug;

    #endregion

    #region MonoBehaviour

    protected override void Awake()
    {
        base.Awake();
        _animator = GetComponent<Animator>();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // An Animator forgets its parameters while disabled, so the face's state is applied again.
        ApplyToAnimator(true);
    }

    #endregion

    #region Expression & talk

    /// <summary>
    /// An empty id means the default expression.
    /// </summary>
    public void SetExpression(string expressionId)
    {
        string newExpression = string.IsNullOrEmpty(expressionId) ? DataDialogueActorInfo.__EXPRESSION_DEFAULT : expressionId;
        bool changed = newExpression != _expressionId;
        _expressionId = newExpression;
        if (_extendedDebug.Logs)
        {
            TPDebug.Log(string.Format("Face {0}: expression {1}", name, _expressionId), this);
        }
        ApplyToAnimator(changed);
    }

    /// <summary>
    /// Starts or stops the talking animation over the current expression.
    /// </summary>
    public void Talk(bool talk)
    {
        _talking = talk;
        ApplyToAnimator(false);
    }

    public void SetSpeed(float speed)
    {
        _speed = speed;
        ApplyToAnimator(false);
    }

    private void ApplyToAnimator(bool expressionChanged)
    {
        if (_animator == null || !_animator.isInitialized)
        {
            return;
        }
        _animator.speed = _speed;
        _animator.SetBool(__ANIMATOR_PARAM_TALKING, _talking);
        if (expressionChanged)
        {
            _animator.SetTrigger(_expressionId);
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
