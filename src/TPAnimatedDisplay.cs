/*
 * Drives show and hide transitions on the object's Animator through the Show and Hide triggers,
 * and reports progress by comparing layer 0's current state hash with cached hashes of the
 * Displayed, Hidden, Appear and Hide states. Display is a coroutine that starts DisplayInternal,
 * which sets a trigger and waits until the target state is current. _displayCoroutine records that
 * running transition so a repeated request can stop it. SetState jumps straight to a state with
 * Play instead, and most operations return without effect while the animator is missing or not
 * initialized.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class TPAnimatedDisplay : TPBehavior
{
    #region Local
    
    // hashes
    private static int __ANIMATOR_HASH_DISPLAYED = -1;
    /// <summary>
    /// Static, so the hashes are computed once in the first Awake and shared by all instances; -1
    /// marks a hash not yet computed.
    /// </summary>
    private static int __ANIMATOR_HASH_HIDDEN = -1;
    private static int __ANIMATOR_HASH_DISPLAYING = -1;
    private static int __ANIMATOR_HASH_HIDING = -1;

    // triggers
    private const string __TRIGGERNAME_DISPLAY = "Show";
    /// <summary>
    /// DisplayInternal resets one of these triggers and sets the other, so a still-pending opposite
    /// request can't fire after the new one.
    /// </summary>
    private const string __TRIGGERNAME_HIDE = "Hide";
    
    #endregion
    
    #region Members

    protected Animator _animator;
    /// <summary>
    /// Non-null only while DisplayInternal runs; DisplayInternal sets it back to null once the
    /// target state is reached.
    /// </summary>
    private Coroutine _displayCoroutine = null;

    [System.Serializable]
    public class TPAnimatedDisplayDebug
    {
    }

    public TPAnimatedDisplayDebug CustomDebug;
    #endregion

    #region Methods

    protected override void Awake()
    {
        base.Awake();
        if( __ANIMATOR_HASH_DISPLAYED == -1 ) __ANIMATOR_HASH_DISPLAYED = Animator.StringToHash("Displayed");
        if( __ANIMATOR_HASH_HIDDEN == -1 ) __ANIMATOR_HASH_HIDDEN = Animator.StringToHash("Hidden");
        if( __ANIMATOR_HASH_DISPLAYING == -1 ) __ANIMATOR_HASH_DISPLAYING = Animator.StringToHash("Appear");
        // The hiding state is looked up by the same name as the Hide trigger, while the displaying
        // state uses Appear.
        if( __ANIMATOR_HASH_HIDING == -1 ) __ANIMATOR_HASH_HIDING = Animator.StringToHash(__TRIGGERNAME_HIDE);
        
        _animator = GetComponent<Animator>();
        // Without an Animator the component disables itself; the other methods still guard against
        // a null _animator.
        if( _animator == null )
        {
            enabled = false;
            return;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    // Coroutine that shows or hides the display through the animator.
    public virtual IEnumerator Display( bool display )
    {
        if( _animator == null ||
            _animator.isInitialized == false )
        {
            yield break;
        }
        
        // Already in the requested state: stop any running transition, or do nothing.
        bool displayStatus = _IsDisplayed;
        // Already in the target state with no transition running: nothing to do. If a transition
        // is running it is stopped, and a fresh DisplayInternal below sets the trigger again.
        if( ( display && displayStatus == true ) ||
            ( display == false && _IsHidden == true ) )
        {
            if (_displayCoroutine == null)
            {
                yield break;
            }
            
            StopCoroutine(_displayCoroutine);
        }
        
        _displayCoroutine = StartCoroutine(DisplayInternal(display));
        // Yielding the inner coroutine makes a caller of Display wait until the target state is
        // reached.
        yield return _displayCoroutine;
    }

    private IEnumerator DisplayInternal(bool display)
    {
        // get trigger to reset
        string triggerName = display ? __TRIGGERNAME_HIDE : __TRIGGERNAME_DISPLAY;
        
        // set animator
        _animator.ResetTrigger(triggerName);
        // For display true, Hide is reset and Show set; for false, Show is reset and Hide set.
        _animator.SetTrigger(display ? __TRIGGERNAME_DISPLAY : __TRIGGERNAME_HIDE);

        // wait
        yield return display ? WaitUntilDisplayed() : WaitUntilHidden();

        _displayCoroutine = null;
    }


    #endregion

    #region Helpers

    /// <summary>
    /// Each state helper compares layer 0's current shortNameHash with a cached hash; during a
    /// transition the current state is still the one being left.
    /// </summary>
    public bool _IsDisplayed =>
        _animator != null &&
        _animator.isInitialized &&
        _animator.GetCurrentAnimatorStateInfo(0).shortNameHash == __ANIMATOR_HASH_DISPLAYED;

    public bool _IsHidden =>
        _animator != null &&
        _animator.isInitialized &&
        _animator.GetCurrentAnimatorStateInfo(0).shortNameHash == __ANIMATOR_HASH_HIDDEN;

    public bool _IsTransitionning =>
        _animator != null &&
        _animator.isInitialized &&
        _animator.IsInTransition(0);

    public bool _IsDisplaying =>
        _animator != null &&
        _animator.isInitialized &&
        _animator.GetCurrentAnimatorStateInfo(0).shortNameHash == __ANIMATOR_HASH_DISPLAYING;

    public bool _IsHiding =>
        _animator != null &&
        _animator.isInitialized &&
        _animator.GetCurrentAnimatorStateInfo(0).shortNameHash == __ANIMATOR_HASH_HIDING;

    public bool _IsInitialized => _animator.isInitialized;

    public IEnumerator WaitUntilDisplayed()
    {
        // Polls _IsDisplayed every frame and keeps waiting for as long as the Displayed state is
        // not current.
        yield return new WaitUntil(() => _IsDisplayed);
    }

    public IEnumerator WaitUntilHidden()
    {
        yield return new WaitUntil(() => _IsHidden);
    }

    public void SetState(bool display)
    {
        if( _animator == null ||
            _animator.isInitialized == false )
        {
            return;
        }

        // Skips when already in the requested state, so repeated calls don't restart it.
        if( ( display && _IsDisplayed ) ||
            ( display == false && _IsHidden ) )
        {
            return;
        }
        
        // Triggers are cleared first so a Show or Hide set earlier doesn't move the animator away
        // from the state Play forces.
        ResetTriggers();
        _animator.Play(display ? __ANIMATOR_HASH_DISPLAYED : __ANIMATOR_HASH_HIDDEN);
    }

    public void SetSpeed(float speed)
    {
        if( _animator == null ||
            _animator.isInitialized == false )
        {
            return;
        }
        
        // Scales playback of the whole animator; 0 freezes it and 2 plays twice as fast.
        _animator.speed = speed;
    }

    public void ResetTriggers()
    {
        if( _animator == null ||
            _animator.isInitialized == false )
        {
            return;
        }
        
        _animator.ResetTrigger(__TRIGGERNAME_HIDE);
        _animator.ResetTrigger(__TRIGGERNAME_DISPLAY);
    }

    public void SetFloatParam(string id, float val, bool saveForDeactivation = false)
    {
        if( _animator == null ||
            _animator.isInitialized == false )
        {
            return;
        }
        
        _animator.SetFloat(id, val);

        if( saveForDeactivation )
        {
            // Adds SetAnimatorParamsOnEnable only if missing and hands it the id and value through
            // SaveParam.
            var helper = TPHelpers.AddComponentIfMissing<SetAnimatorParamsOnEnable>(gameObject);
            helper.SaveParam(id, val);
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
