/*
 * Copies a target Transform's world position onto this object on the selected axes only, once per
 * frame in whichever of Update, FixedUpdate or LateUpdate _updateType names. It runs in edit mode
 * too, and disables itself at Start when no target is set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TPFollowTarget : TPBehavior
{
    
    [System.Serializable]
    public class AllowedAxes
    {
        public bool X = false;
        public bool Y = false;
        public bool Z = false;
    }
    
    #region Members

    public Transform Target = null;
    public AllowedAxes FollowOnAxes;
    
    // Defines which update method is used to follow the target each frame.
    public enum E_UpdateType
    {
        Update,
        FixedUpdate,
        LateUpdate,
    }

    [SerializeField]
    private E_UpdateType _updateType = default(E_UpdateType);

    #endregion

    #region Wrappers

    protected override void Awake()
    {
        // Clears _cacheMask and flags only CTransform before base.Awake, since Follow moves
        // _transform.
        TPFlagsHelper.SetToZero(ref _cacheMask);
        TPFlagsHelper.Set(ref _cacheMask, CachedComponents.CTransform);

        base.Awake();
    }

    protected void Start()
    {
        if( Target == null )
        {
            if( _extendedDebug.Logs == true )
            {
                TPDebug.LogError("No target to follow => disabling self.", this);
            }
            enabled = false;
        }
    }

    #endregion

    #region Methods

    public void Follow()
    {
        if (Target != null)
        {
            // Unselected axes keep their own value: with only X selected, a target at (5,2,0)
            // moves this object from (1,1,1) to (5,1,1).
            _transform.position = new Vector3(
                FollowOnAxes.X ? Target.position.x : _transform.position.x,
                FollowOnAxes.Y ? Target.position.y : _transform.position.y,
                FollowOnAxes.Z ? Target.position.z : _transform.position.z
            );
        }
    }

    protected override void Update()
    {
        base.Update();

        // Each of the three callbacks calls Follow only when it matches _updateType, so the
        // position is set once per frame of the chosen kind.
        if (_updateType != E_UpdateType.Update)
        {
            return;
        }

        Follow();
    }

    protected void FixedUpdate()
    {
        if (_updateType != E_UpdateType.FixedUpdate)
        {
            return;
        }

        Follow();
    }

    protected void LateUpdate ()
    {
		if(_updateType != E_UpdateType.LateUpdate)
        {
            return;
        }

        Follow();
	}
	
    #endregion
}
