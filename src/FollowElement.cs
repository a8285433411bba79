using UnityEngine;

/// <summary>
/// Keeps a UI element (under the NGUI root) over something of the world, every frame after the
/// cameras have moved: a world transform (Target), an entity (TargetAsEntity: over its name, or
/// over its HUD when it is a camp entity showing one and PreferHudOffsetOverNameIfAvailable is on)
/// or a camp slot (TargetAsSlot: over the character sitting in it, else over the slot itself).
/// AdditionalOffset, in UI units, is added to the followed point. Setting one target clears the
/// others; the element moves on the next LateUpdate. With no target it stays where it is.
/// </summary>
public class FollowElement : TPBehavior
{
    #region Inspector

    public Vector2 AdditionalOffset;
    public bool PreferHudOffsetOverNameIfAvailable = true;

    [SerializeField] protected Transform _target;

    #endregion // Inspector

    #region Fields

    protected Entity _targetEntity;
    protected CampEntitySlot _targetSlot;
    protected UIRoot _uiRoot;

    #endregion // Fields

    #region Properties

    public Transform Target
    {
        get { return _target; }
        set
        {
            _target = value;
            _targetEntity = null;
            _targetSlot = null;
        }
    }

    public Entity TargetAsEntity
    {
        get { return _targetEntity; }
        set
        {
            _targetEntity = value;
            _target = null;
            _targetSlot = null;
        }
    }

    public CampEntitySlot TargetAsSlot
    {
        get { return _targetSlot; }
        set
        {
            _targetSlot = value;
            _target = null;
            _targetEntity = null;
        }
    }

    #endregion // Properties

    #region Unity methods

    protected void LateUpdate()
    {
        Follow();
    }

    #endregion // Unity methods

    #region Follow

    /// <summary>Puts the element over its target now.</summary>
    public void Follow()
    {
        Vector2 uiPos;
        if (!TryGetTargetUiPosition(out uiPos))
        {
            return;
        }

        uiPos += AdditionalOffset;

        if (_uiRoot == null)
        {
            _uiRoot = TPHelpers.FindInParents<UIRoot>(gameObject);
            if (_uiRoot == null)
            {
                _uiRoot = FindObjectOfType<UIRoot>();
            }
        }

        if (_uiRoot == null)
        {
            _transform.localPosition = new Vector3(uiPos.x, uiPos.y, _transform.localPosition.z);
            return;
        }

        // The converted point is in the root's own units: placed through the root's world scale so
        // the element's parents, whatever they are, don't matter.
        Transform root = _uiRoot.transform;
        Vector3 rootScale = root.lossyScale;
        Vector3 world = root.position + new Vector3(uiPos.x * rootScale.x, uiPos.y * rootScale.y, 0f);
        _transform.position = new Vector3(world.x, world.y, _transform.position.z);
    }

    /// <summary>The followed point in the UI root's units; false when there is nothing to follow.</summary>
    protected bool TryGetTargetUiPosition(out Vector2 uiPos)
    {
        uiPos = Vector2.zero;

        if (_targetSlot != null)
        {
            CharacterEntity character = _targetSlot.AssignedCharacter;
            if (character != null)
            {
                uiPos = character.GetTop(true, true);
            }
            else
            {
                uiPos = WorldToUi(_targetSlot.transform.position);
            }
            return true;
        }

        if (_targetEntity != null)
        {
            CampEntity campEntity = _targetEntity as CampEntity;
            if (PreferHudOffsetOverNameIfAvailable && campEntity != null)
            {
                // A camp entity without a HUD answers the zero point.
                Vector2 hudPos = campEntity.GetHudInfoPosition();
                if (hudPos != Vector2.zero)
                {
                    uiPos = hudPos;
                    return true;
                }
            }
            uiPos = _targetEntity.GetTop(true, true);
            return true;
        }

        if (_target != null)
        {
            uiPos = WorldToUi(_target.position);
            return true;
        }

        return false;
    }

    protected static Vector2 WorldToUi(Vector3 worldPos)
    {
        Camera cam = Camera.main;
        Vector2 viewportPos = cam != null ? (Vector2)cam.WorldToViewportPoint(worldPos) : new Vector2(0.5f, 0.5f);
        WorldToUiSpaceConverter converter = TPSingleton<WorldToUiSpaceConverter>.Get(true);
        return converter != null ? converter.ViewportToNGUISpace(viewportPos) : Vector2.zero;
    }

    #endregion // Follow
}
