/*
 * Moves a contamination marker to a target position and then removes it. Init stores the
 * contaminating character, and the TweenTo coroutine eases the local position to the target while
 * keeping the current z, waits, then destroys the object.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class ContaminationDisplay : TPBehavior
{

#region Exposed variables
    
#endregion


#region Private variables
    protected CharacterEntity   _contaminatorCharacter;
    protected CharacterEntity   _targetCharacter;

    protected bool _tweenFinished;
    protected Tweener _tweener;
#endregion


#region Debug variables
    [Serializable]
    public class CharacterLevelUpDisplayDebug
    {
        
    }

    public CharacterLevelUpDisplayDebug         CustomDebug;
#endregion

#region Public functions

    public void Init(CharacterEntity contaminatorCharacter)
    {
        _contaminatorCharacter = contaminatorCharacter;
    }

    public IEnumerator TweenTo(Vector2 targetPos, float duration, float waitDuration = 0)
    {
        // Completing any earlier tweener first snaps it to its end and fires its OnComplete, so
        // two moves never overlap.
        if (_tweener != null)
        {
            _tweener.Complete();
        }
        
        _tweenFinished = false;
        _tweener = DOTween.To(() => _transform.localPosition, (v) => _transform.localPosition = v, new Vector3(targetPos.x, targetPos.y, transform.localPosition.z), duration)
            .SetId($"{name} {"Offset Value Tween"}")
            .SetEase(Ease.InOutSine)
            .OnComplete(OnTweenFinished);
        
        yield return _tweener.WaitForCompletion();
        yield return new WaitForSeconds(waitDuration);
        
        Destroy(gameObject);
    }

    public virtual void OnTweenFinished()
    {
        _tweenFinished = true;
    }

    public void FinishInstantly()
    {
        _tweener.Complete();
    }

#endregion


#region Debug functions

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

#endregion
}
