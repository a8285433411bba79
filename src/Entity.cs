using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base class for interactable entities in a room.
/// </summary>
public class Entity : TPBehavior
{
    #region Debug fields

    [System.Serializable]
    public class EntityDebug
    {
    }

    #endregion

    public SpriteRenderer OptionalRefSpriteRenderer;
    public Sprite OptionalActionResultPopupSprite;
    [SerializeField, Tooltip("Use this to have a custom map icon for the room (once explored) containing this entity.\n Leave empty to use the default one.")] protected string _customMapIconId;

    /// <summary>
    /// Is it dead and should be destroyed as soon as its relative dialogue presentation is finished?
    /// </summary>
    public bool _PendingKill { get; protected set; }
    private const string __CACTION_CONTAINER_NAME = "CActions";
    protected Transform _cActionsContainerTR;
    private const string __COLLIDERS_CONTAINER_NAME = "Colliders";
    protected Transform _collidersContainerTR;
    private const string __SPRITE_RENDERER_NAME = "Visual";
    public SpriteRenderer _SpriteRenderer { get; protected set; }
    /// <summary>
    /// The room this entity belongs to. null if it's not currently set as belonging to any room.
    /// </summary>
    public Room _OwnerRoom { get; protected set; }
    /// <summary>
    /// 0.0f = invisible, 1.0f = totally visible.
    /// </summary>
    protected float _fadePercentage01;
    protected const float __FADE_DURATION = 0.5f;
    protected AudioSource _additionalAmbientSource;
    public Vector2 NameDisplayOffset = new Vector2(0, 10);

    /// <summary>
    /// Looks up children by name, so a prefab without a "Visual" child throws here when
    /// GetComponent is called on null.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        _cActionsContainerTR = TPHelpers.RecursiveFind(transform, __CACTION_CONTAINER_NAME);
        _collidersContainerTR = TPHelpers.RecursiveFind(transform, __COLLIDERS_CONTAINER_NAME);
        _SpriteRenderer = TPHelpers.RecursiveFind(transform, __SPRITE_RENDERER_NAME).GetComponent<SpriteRenderer>();

        _additionalAmbientSource = GetComponent<AudioSource>();
    }

    protected virtual void Start()
    {
        Init();
    }

    /// <summary>
    /// Order matters: graphs need _SpriteRenderer from Awake, and saved uses are loaded after
    /// InitCActions so each action already has the Index its save key depends on.
    /// </summary>
    public override void Init()
    {
        _PendingKill = false;

        InitGraphs();

        SetupEventsTriggers();

        _OwnerRoom = TPHelpers.FindInParents<Room>(gameObject);

        InitCActions();
        LoadPotentialSavedCActionsInfo();

        InitOverrideDlePrefabs();
    }

    /// <summary>
    /// Each handler is checked before adding so calling Init again does not register duplicate
    /// click or hover callbacks.
    /// </summary>
    protected virtual void SetupEventsTriggers()
    {
        if (_collidersContainerTR == null)
            return;

        var trigger = _collidersContainerTR.GetComponent<UIEventTrigger>();

        if (trigger == null)
            return;

        var t = new EventDelegate(OnClick);
        if (!trigger.onClick.Contains(t))
            trigger.onClick.Add(t);

        var i = new EventDelegate(OnHoverOver);
        if (!trigger.onHoverOver.Contains(i))
            trigger.onHoverOver.Add(i);

        var o = new EventDelegate(OnHoverOut);
        if (!trigger.onHoverOut.Contains(o))
            trigger.onHoverOut.Add(o);

        var d = new EventDelegate(OnDragOut);
        if (!trigger.onDragOut.Contains(d))
            trigger.onDragOut.Add(d);

        var dv = new EventDelegate(OnDragOver);
        if (!trigger.onDragOver.Contains(dv))
            trigger.onDragOver.Add(dv);
    }

    /// <summary>
    /// Falls back to the main sprite renderer, then to its sprite, so later position and popup code
    /// can assume a non-null reference.
    /// </summary>
    protected virtual void InitGraphs()
    {
        if (OptionalRefSpriteRenderer == null)
        {
            OptionalRefSpriteRenderer = _SpriteRenderer;
        }

        if (OptionalActionResultPopupSprite == null)
        {
            OptionalActionResultPopupSprite = OptionalRefSpriteRenderer.sprite;
        }
    }

    /// <summary>
    /// Used to setup the dicitonary for overriden prefab spawns (currently only used for inventory UI, possibly more later)
    /// This allows to spawn a different prefab for a specific data sheet type (ie. spawn a different prefab for a specific "Flag value" state node)
    /// </summary>
    protected virtual void InitOverrideDlePrefabs()
    {
    }

    public CAction[] GetActions()
    {
        return _cActionsContainerTR.GetComponents<CAction>();
    }

    /// <summary>
    /// Takes the save key before Destroy, since the key is built from the action.
    /// </summary>
    public void RemoveCAction(CAction action)
    {
        if (_extendedDebug.Logs)
            TPDebug.Log($"Removing CAction \"{action._Name}\" (type {action.GetType()})", this);

        #region Saved data

        string actionKey = SavedData_Room.GetEntityCActionId(action);
        Destroy(action);

        // Destroy is deferred to the end of the frame, so the removed action can still be returned
        // here and is treated as gone.
        var remainingActions = GetActions();

        // Should not have anything left, destroy the entity as it has become useless to the player (infinite action that can be restarted aside).
        if ((remainingActions == null) || (remainingActions.Length == 0) || (remainingActions.Length == 1 && remainingActions[0] == action) || (remainingActions.Length == 2 && remainingActions[1] == action && remainingActions[0].IfLastOneDestroyEntity))
        {
            if (_extendedDebug.Logs)
                TPDebug.Log("No more CAction for me, so I became useless! Bye bye cruel world...", this);

            Kill();
            // No special handling of saved data here as it'll be results in the kill and destroy of the entity as well.
            return;
        }
        else
        {
            // Saving 0 uses makes LoadPotentialSavedCActionsInfo destroy this action on the next
            // load.
            _OwnerRoom._SavedData.UpdateEntityCActionNbUses(actionKey, 0);
        }

        #endregion
    }

    /// <summary>
    /// Each removal may already call Kill; the final Kill covers an entity with no actions at all.
    /// </summary>
    public void RemoveAllCActions()
    {
        var actions = GetActions();
        for (int i = 0; i < actions.Length; i++)
        {
            RemoveCAction(actions[i]);
        }

        Kill();
    }

    public virtual void InitCActions()
    {
        var availActions = GetActions();

        for (int i = 0; i < availActions.Length; i++)
        {
            if (availActions[i] == null)
                continue;

            // Init index, data storage depend on it.
            availActions[i].Index = i;
        }
    }

    public virtual void LoadPotentialSavedCActionsInfo()
    {
        var availActions = GetActions();

        foreach (var action in availActions)
        {
            string actionKey = SavedData_Room.GetEntityCActionId(action);

            // Nbuses is -1 for infinite buses % not destroyable C actions.
            if (action.NbUses != -1
                && _OwnerRoom._SavedData.EntitiesCActionsNbUses.TryGetValue(actionKey, out int savedNbActions))
            {
                if (savedNbActions == 0)
                    Destroy(action);
                else
                    action.NbUses = savedNbActions;
            }
        }
    }

    /// <summary>
    /// While the dialogue popup is open the entity is only flagged, so removal can wait until the
    /// dialogue ends; colliders are disabled either way to stop further clicks.
    /// </summary>
    public virtual void Kill()
    {
        if (!TPSingleton<Logic>.Get().PopupsRef.DialoguePopup._Visible)
        {
            if (_extendedDebug.Logs)
                TPDebug.Log("Being killed instantly, as the dialogue popup isn't open.", this);

            _OwnerRoom.RemoveEntity(this);
        }
        else
        {
            if (_extendedDebug.Logs)
                TPDebug.Log("Dialogue popup is open, so setting myself as _PendingKill.", this);

            _PendingKill = true;
        }

        _collidersContainerTR.gameObject.SetActive(false);
    }

    /// <summary>
    /// Alpha goes from 1 to 0 over __FADE_DURATION; e.g. at 0.25s of 0.5s every sprite is at 0.5
    /// alpha.
    /// </summary>
    public virtual IEnumerator FadeOutAndDestroy()
    {
        float time = 0.0f;
        _fadePercentage01 = 1.0f;

        this.RegisterSubComponents<SpriteRenderer>(false);

        this.DoToAllSubComponents<SpriteRenderer>(SetAlphaToCurrentPercentage);

        TPSingleton<SoundManager>.Get().PlayEntityKilledSound();

        while (time < __FADE_DURATION)
        {
            time += Time.deltaTime;
            _fadePercentage01 = Mathf.Clamp01(1.0f - (time / __FADE_DURATION));

            this.DoToAllSubComponents<SpriteRenderer>(SetAlphaToCurrentPercentage);

            yield return null;
        }

        Destroy(gameObject);
    }

    private void SetAlphaToCurrentPercentage(SpriteRenderer r)
    {
        r.color = new Color(r.color.r, r.color.g, r.color.b, _fadePercentage01);
    }

    /// <summary>
    /// Gets the object's center in viewport space.
    /// </summary>
    /// <returns></returns>
    public virtual Vector2 GetCenter()
    {
        // Offsets upward by half the sprite height above its pivot; with a bottom pivot (y = 0)
        // this is half the full height.
        return Camera.main.WorldToViewportPoint(OptionalRefSpriteRenderer.transform.position
                          + new Vector3(0, (OptionalRefSpriteRenderer.bounds.size.y * (1.0f - TPHelpers.GetSpritePivot(OptionalRefSpriteRenderer.sprite).y)) * 0.5f, 0));
    }

    /// <summary>
    /// Returns the point at the entity's sprite's top.
    /// </summary>
    /// <param name="nguiSpace">If true, returns the position in NGUI space. If false, returns it in viewport space.</param>
    /// <returns></returns>
    public virtual Vector2 GetTop(bool nguiSpace = false, bool addDisplayOffset = false)
    {
        // Same offset without the halving, giving the top edge; the display offset is added after
        // any NGUI conversion, so it is in the returned space.
        Vector2 returnPos = Camera.main.WorldToViewportPoint(OptionalRefSpriteRenderer.transform.position
          + new Vector3(0, (OptionalRefSpriteRenderer.bounds.size.y * (1.0f - TPHelpers.GetSpritePivot(OptionalRefSpriteRenderer.sprite).y)), 0));

        if (nguiSpace)
            returnPos = TPSingleton<WorldToUiSpaceConverter>.Get().ViewportToNGUISpace(returnPos);

        if (addDisplayOffset)
            returnPos += NameDisplayOffset;

        return returnPos;
    }

    #region Dialogue action handling (DLEs, choices submitting)

    public virtual Transform _DleTarget
    {
        get { return this._transform; }
    }

    /// <summary>
    /// Given an objectType (which is derived from StateNode), return the name of an associated prefab to use instead of the default inventory prefab when this kind of object is 
    /// used as an inventory exchange condition or result.
    /// Will always return null if not specifically implemented in a derived class.
    /// </summary>
    public string GetOverridePrefabNameForDleType(System.Type dleType)
    {
        if (_overrideDlePrefabs == null)
            return null;

        string result = null;
        _overrideDlePrefabs.TryGetValue(dleType, out result);

        return result;
    }

    #endregion

    #region Data

    protected Dictionary<System.Type, string> _overrideDlePrefabs = null;

    public string _CustomMapIconId => _customMapIconId;

    public virtual string _Name
    {
        // Localization key is "Entity_Name_" plus the GameObject name, so renaming the object
        // changes the displayed name.
        get { return Localization.Get("Entity_Name_" + name); }
    }

    #endregion

    #region Input events

    public virtual void OnClick()
    {
        // Input is ignored while time is advancing so no popup opens mid-transition.
        if (TPSingleton<DayManager>.Get()._AdvancingTime)
            return;

        TPSingleton<Logic>.Get().PopupsRef.CActionsPopup.Display(this);
    }

    public virtual void OnDragOut()
    {
        OnHoverOut();
    }

    public virtual void OnDragOver()
    {
        OnHoverOver();
    }

    public virtual void OnHoverOver()
    {
        OnHover(true);
    }

    public virtual void OnHoverOut()
    {
        OnHover(false);
    }

    public virtual void OnHover(bool isOver)
    {
        if (TPSingleton<DayManager>.Get()._AdvancingTime)
            return;

        if (isOver)
        {
            TPSingleton<SoundManager>.Get().PlayEntityHoverSound();
            TPSingleton<EntityHighligther>.Get().Hover(this);
        }
        else
        {
            TPSingleton<EntityHighligther>.Get().Hover(null);
        }
    }

    #endregion

    #region Entity flags

    /// <summary>
    /// Should be called each time an entity flag is changed so that the entity can handle visual feedback and such about this change on its side (if required).
    /// </summary>
    public virtual void OnEntityFlagValueChanged(bool flagVal)
    {

    }

    #endregion

    #region Inputs (Debug)

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    #endregion
}
