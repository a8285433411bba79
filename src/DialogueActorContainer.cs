using System.Collections;
using UnityEngine;

/// <summary>
/// One side (left or right) of the dialogue popup where an actor's portrait stands. ShowActor
/// changes the actor: the one shown leaves (its display hides and its face goes back to
/// DialogFacesStorage), the new one's face is taken from the storage under _faceAnchor (an "_Image"
/// actor shows its sprite instead) and its display appears; the same actor only changes
/// expression. Once the portraits are in place the foreground actor's face talks while its line
/// is being typed (HandleFaceAnims), then holds its expression (SetToStaticExpression).
/// </summary>
public class DialogueActorContainer : TPBehavior
{
    #region Class structure

    [SerializeField] protected TPAnimatedDisplay _actorAnim = null;
    [SerializeField] protected Transform _faceAnchor = null;
    [SerializeField] protected UI2DSprite _imageSprt = null;

    #endregion

    #region Non-serialized fields

    protected DataDialogueActorInfo _actorInfo = null;
    protected DialogExpressionAnim _face = null;
    protected bool _isChangingActor = false;
    protected float _speed = 1.0f;

    [System.Serializable]
    public class DialogueActorContainerDebug
    {
    }

    public DialogueActorContainerDebug CustomDebug;

    #endregion

    #region Accessors

    /// <summary>
    /// True while ShowActor runs or the display's animation is in a transition.
    /// </summary>
    public bool _IsTransitionning
    {
        get { return _isChangingActor || (_actorAnim != null && _actorAnim._IsTransitionning); }
    }

    #endregion

    #region Show actor

    /// <summary>
    /// Null hides the actor shown, if any.
    /// </summary>
    public IEnumerator ShowActor(DataDialogueActorInfo actorInfo)
    {
        _isChangingActor = true;

        if (!IsSameActor(actorInfo, _actorInfo))
        {
            if (_actorInfo != null)
            {
                if (_actorAnim != null)
                {
                    yield return _actorAnim.Display(false);
                }
                ReleaseActor();
            }

            _actorInfo = actorInfo;
            if (_actorInfo != null)
            {
                AttachActor(_actorInfo);
                if (_actorAnim != null)
                {
                    yield return _actorAnim.Display(true);
                }
            }
        }
        else
        {
            _actorInfo = actorInfo;
        }

        if (_face != null && _actorInfo != null)
        {
            _face.SetExpression(_actorInfo.ExpressionId);
            _face.Talk(false);
        }

        _isChangingActor = false;
    }

    private static bool IsSameActor(DataDialogueActorInfo a, DataDialogueActorInfo b)
    {
        if (a == null || b == null)
        {
            return a == b;
        }
        return a.ActorId == b.ActorId && a.Sprite == b.Sprite;
    }

    private void AttachActor(DataDialogueActorInfo actorInfo)
    {
        if (_extendedDebug.Logs)
        {
            TPDebug.Log(string.Format("Showing actor {0} ({1})", actorInfo.ActorId, actorInfo.ExpressionId), this);
        }

        if (actorInfo.ActorId == DialogueHelpers.__DIALOGUESYSTEM_ACTOR_ID_TEXTURE)
        {
            if (_imageSprt != null)
            {
                _imageSprt.sprite2D = actorInfo.Sprite;
                _imageSprt.gameObject.SetActive(true);
            }
            return;
        }

        _face = TPSingleton<DialogFacesStorage>.Get().GetFace(actorInfo.ActorId, _faceAnchor != null ? _faceAnchor : _transform);
        if (_face != null)
        {
            _face.SetSpeed(_speed);
        }
    }

    private void ReleaseActor()
    {
        if (_face != null)
        {
            _face.Talk(false);
            if (TPSingleton<DialogFacesStorage>.Get(true) != null)
            {
                TPSingleton<DialogFacesStorage>.Get().ReturnFace(_face);
            }
            _face = null;
        }

        if (_imageSprt != null)
        {
            _imageSprt.sprite2D = null;
            _imageSprt.gameObject.SetActive(false);
        }
    }

    #endregion

    #region Face animations

    /// <summary>
    /// The foreground actor talks, when its line asks for the speaker animation; the other holds
    /// its expression.
    /// </summary>
    public void HandleFaceAnims()
    {
        if (_face == null || _actorInfo == null)
        {
            return;
        }
        _face.Talk(_actorInfo.IsFg && _actorInfo.SpeakerAnim);
    }

    public void SetToStaticExpression()
    {
        if (_face != null)
        {
            _face.Talk(false);
        }
    }

    /// <summary>
    /// Speed multiplier of the display's and the face's animations (light-speed mode).
    /// </summary>
    public void SetSpeed(float speed)
    {
        _speed = speed;
        if (_actorAnim != null)
        {
            _actorAnim.SetSpeed(speed);
        }
        if (_face != null)
        {
            _face.SetSpeed(speed);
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
