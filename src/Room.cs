/*
 * Manages one map cell of the level. CreateRoom builds the room from a cached prefab template
 * chosen by room type and severity, and binds it to a saved-data record. On the first Open it
 * instantiates a random visual content prefab and places entity prefabs into numbered slots.
 * Exploration progress is clamped to a needed amount, mirrored into the saved record, and pushes
 * map, log and day-sequence updates. Open and Close toggle the object, its ambient sound and its
 * event listeners, and Close frees the generated content so the next Open regenerates it. Camera
 * scrolling between the content's screen positions keeps a current screen index, the camp screen
 * buttons and the camp screen flags in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class Room : TPBehavior
{
    /// <summary>
    /// Capped at 9 by Init, forms part of the template name, and picks the severity effect data
    /// used to roll the needed exploration range.
    /// </summary>
    public int Severity = 1;
    /// <summary>
    /// Upper bound for entity names, compared against _EntitiesAsString.Count by
    /// _HasFreeEntitySlot.
    /// </summary>
    public int NbEntitySlots = 3;
    public E_RoomType RoomType;
    /// <summary>
    /// Content prefab names under Prefabs/Rooms/RoomsContentTemplates; names whose prefab fails to
    /// load are removed from this list during generation.
    /// </summary>
    public List<string> PossibleRoomContent = new List<string>();
    /// <summary>
    /// Makes Start mark the room fully explored while no content has been generated yet.
    /// </summary>
    public bool StartExplored;

    /// <summary>
    /// Zero means not yet set; in endless mode the getter then falls back to the level's current
    /// value.
    /// </summary>
    protected float _explorationNeededValue;
    protected float _exploredValue;
    bool _hasBeenVisitedOnce;
    protected bool _generated;
    protected RoomContent _roomContent;
    /// <summary>
    /// Stays -1 until a screen is chosen; the setter only deselects a previous camp button when the
    /// index is not -1.
    /// </summary>
    int _currentScreenIndex = -1;
    string _customMapIconId;
    /// <summary>
    /// Cleared at the start of Open and set at its end; WaitUntilRoomIsOpen polls it.
    /// </summary>
    bool _openingIsComplete;
    /// <summary>
    /// Set by PlayAmbient while the object is inactive, so that OnEnable can replay the ambient
    /// sound.
    /// </summary>
    protected bool _playAmbientSoundsOnEnable;

    /// <summary>
    /// Template components loaded from Resources, keyed by names such as Room_Camp_1 and shared by
    /// all rooms until LoadResourcesCleanup.
    /// </summary>
    protected static Dictionary<string, Room> __roomsTemplates;

    #region getter/setter / accessors

    /// <summary>
    /// Returns Severity unchanged, with no offset applied.
    /// </summary>
    public int _SeverityAsIndex
    {
        get { return Severity; }
    }

    /// <summary>
    /// Grid cell set by CreateRoom before Init; used to index the loaded save array and to refresh
    /// this room's map tile.
    /// </summary>
    public Vector2Int MapPosition
    {
        get;
        protected set;
    }

    public float _ExplorationNeededValue
    {
        get
        {
            // In endless mode with nothing stored, the level's current value is returned while the
            // stored zero stays in place.
            if (Logic.Get()._EndlessMode && _explorationNeededValue == 0f)
            {
                return LevelData.Get().GetCurrentExplorationNeededValue();
            }
            else
            {
                return _explorationNeededValue;
            }
        }
        protected set
        {
            _explorationNeededValue = value;

            if (value > 0)  // Condition needed to disable saving when initializing a Room that inherits from this
            {
                _SavedData.ExplorationNeededValue = value;
            }
        }
    }

    /// <summary>
    /// Example: 3 explored of 12 needed gives 25.
    /// </summary>
    public float _ExploredValuePercentage { get { return (ExploredValue / _ExplorationNeededValue) * 100f; } }

    public float ExploredValue
    {
        get
        {
            return _exploredValue;
        }
        set
        {
            // Clamping happens first, so 15 with 12 needed is stored as 12 and a negative value as
            // 0. An unchanged result returns early, so no events fire.
            value = Mathf.Clamp(value, 0, _ExplorationNeededValue);

            if (_exploredValue == value)
            {
                return;
            }

            float oldValue = _exploredValue;

            _exploredValue = value;

            // On the first progress from zero, the needed value is reassigned through its setter,
            // which writes it into the saved record when it is positive, and the level's
            // exploration counter is incremented once.
            if (oldValue <= 0)
            {
                _ExplorationNeededValue = _ExplorationNeededValue;
                LevelData.Get().ExplorationCounter++;
            }

            // Log entries are only written once a camp room exists, and they credit the camp
            // entity currently acting for the day.
            if (Logic.Get().CampRoom != null)
            {
                EffectsLog.Get().AddDynamicLogEntry(new DLE_Exploration(this, oldValue, _exploredValue, Mathf.FloorToInt(_ExplorationNeededValue), DayManager.Get()._CurrentlyActingCampEntity));
            }

            Logic.Get().PopupsRef.Map.UpdateTilesInfo(MapPosition);

            // Listeners are only notified when this is the room currently being explored.
            if (Logic.Get().CurrentlyExploredRoom == this)
            {
                Logic.Get()._OnCurrentlyExploredRoomChanged.Invoke();
            }

            // This is the line to track all Rooms explored for the day advancement screen
            if (_exploredValue == _ExplorationNeededValue && DayManager.Get()._AdvancingTime)
            {
                DayManager.Get().RoomsExploredDuringThisSequence.Add(this);
            }

            // Saved last, so the record holds the clamped value.
            _SavedData.ExploredValue = _exploredValue;
        }
    }

    /// <summary>
    /// Relies on the clamp in ExploredValue, which stores exactly the needed amount once it is
    /// reached.
    /// </summary>
    public bool _IsExplored { get { return ExploredValue == _ExplorationNeededValue; } }
    /// <summary>
    /// Only checks that content is instantiated; GenerateVisualContent sets it and FreeContent
    /// clears it.
    /// </summary>
    public bool _IsExploredAndGenerated { get { return _roomContent != null; } }

    /// <summary>
    /// The setter mirrors the flag into the saved record, while Init assigns the backing field
    /// directly so that loading writes nothing back.
    /// </summary>
    public bool _HasBeenVisitedOnce
    {
        get
        {
            return _hasBeenVisitedOnce;
        }
        protected set
        {
            _hasBeenVisitedOnce = value;
            _SavedData.HasBeenVisitedOnce = value;
        }
    }

    /// <summary>
    /// Either a fresh record or the one loaded for MapPosition; Init must run before any setter
    /// that writes to it.
    /// </summary>
    public SavedData_Room _SavedData { get; protected set; }
    public List<Entity> _Entities { get; protected set; }
    /// <summary>
    /// Entity prefab names in slot order, where index i goes to SlotN with N = i + 1 during
    /// generation. This list can hold more items than _Entities when a prefab or a slot is missing.
    /// </summary>
    public List<string> _EntitiesAsString { get; protected set; }

    public bool _HasFreeEntitySlot
    {
        get
        {
            // Counts names rather than instantiated entities, so it works before content is
            // generated. Example: 2 names with 3 slots leaves a free slot.
            return (_EntitiesAsString.Count < NbEntitySlots);
        }
    }

    public virtual bool _HasEntities
    {
        get
        {
            return (_EntitiesAsString.Count > 0);
        }
    }

    /// <summary>
    /// The setter mirrors the icon ID into the saved record.
    /// </summary>
    public string _CustomMapIconId
    {
        get
        {
            return _customMapIconId;
        }
        protected set
        {
            _customMapIconId = value;
            _SavedData.CustomMapIconId = value;
        }
    }

    #endregion // getter/setter / accessors

    #region monobehaviors

    protected override void Awake()
    {
        base.Awake();

        // Created lazily here and in CreateRoom, because LoadResourcesCleanup sets it to null.
        if (__roomsTemplates == null)
        {
            __roomsTemplates = new Dictionary<string, Room>();
        }
    }

    /// <summary>
    /// Runs after the Init call that CreateRoom makes, so saved exploration values are already
    /// known here.
    /// </summary>
    protected virtual void Start()
    {
        // Temporary fix...for now, StartExplored won't work on Rooms Generated procedurally
        if (StartExplored || _IsExplored)
        {
            if (_roomContent == null)
            {
                // Reassigns through the setter so the needed amount is saved, then sets the
                // backing field directly so that no log, counter or day-sequence update fires.
                _ExplorationNeededValue = _ExplorationNeededValue;
                _exploredValue = _ExplorationNeededValue;
                Logic.Get().PopupsRef.Map.UpdateTilesInfo(MapPosition);
            }
        }

        // Only the start room stays active; every other room waits for Open.
        if (Logic.Get().StartRoom != this)
        {
            gameObject.SetActive(false);
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Replays an ambient request that PlayAmbient deferred while the object was inactive.
        if (_playAmbientSoundsOnEnable)
        {
            PlayAmbient(true);
        }
    }

    #endregion // monobehaviors

    /// <summary>
    /// Yields one frame at a time until the flag set at the end of Open is true; before any Open
    /// call it keeps waiting.
    /// </summary>
    public IEnumerator WaitUntilRoomIsOpen()
    {
        while (_openingIsComplete == false)
        {
            yield return null;
        }

        yield break;
    }


    public virtual void Open()
    {
        _openingIsComplete = false;

        if (_extendedDebug.Logs)
        {
            TPDebug.Log("Opening", this);
        }

        // Must run before the visit flag below is set, because GenerateEntitiesContent only
        // shuffles entity slots while the room has not been visited. Reopening after Close, which
        // frees content, regenerates it from the saved template ID and entity order.
        if (!_generated)
        {
            Generate();
        }

        DayManager.Get().ApplyDayTimeLUT();

        // On the first visit, the map button notification count drops by one, the tile is
        // refreshed, and the visited-zone stat rises when the stats object exists.
        if (_HasBeenVisitedOnce == false)
        {
            _HasBeenVisitedOnce = true;
            Logic.Get().MapButtonNotif.Setup(Logic.Get().MapButtonNotif._Value - 1);
            Logic.Get().PopupsRef.Map.UpdateTilesInfo(MapPosition);
            if (SteamStatsAndAchievements.Get(true))
            {
                SteamStatsAndAchievements.Get().VisitedZonesCount++;
            }
        }

        // Activated before PlayAmbient, so the ambient sound plays now instead of being deferred.
        gameObject.SetActive(true);

        HudDisplayManager.Get().EnableCorrectHUD();
        ParallaxScrollingCam.Get().Reinit();
        // Pending kills are processed whenever the dialogue popup hides; Close removes this
        // listener and the weather listener.
        Logic.Get().PopupsRef.DialoguePopup.Events.OnHidden.AddListener(ExecutePendingKills);

        DayManager.Get().RemoveRoomIfInMyList(this);

        PlayAmbient();

        DayManager.Get()._WeatherManager._OnWeatherChanged.AddListener(OnWeatherChanged);

        SoundManager.Get().FadeMusicAttenuation(0f, 2f);

        // Visiting any room other than the camp clears the visit tutorial flag, if that flag
        // exists.
        if (this != Logic.Get().CampRoom)
        {
            GameFlag visitTutoFlag = GameFlags.Get().GetFlag("MISC_Tutorial_VisitRoom");
            if (visitTutoFlag != null)
            {
                visitTutoFlag.value = false;
            }
        }

        _openingIsComplete = true;
    }

    public virtual void Close()
    {
        if (_extendedDebug.Logs)
        {
            TPDebug.Log("Closing", this);
        }

        // Called while the object is still active, so the stop reaches the content instead of only
        // setting the deferred flag. FreeContent then destroys the content and resets _generated.
        PlayAmbient(false);

        gameObject.SetActive(false);
        Logic.Get().PopupsRef.DialoguePopup.Events.OnHidden.RemoveListener(ExecutePendingKills);
        DayManager.Get()._WeatherManager._OnWeatherChanged.RemoveListener(OnWeatherChanged);

        CleanCampScreenBtns();

        FreeContent();
    }

    public bool _IsExplorable { get { return LevelData.Get().IsExplorable(this); } }

    /// <summary>
    /// Removes only the first matching entity and starts its fade-out coroutine on this room. The
    /// name is dropped from the name list and from the saved record, and List.Remove drops only the
    /// first equal name.
    /// </summary>
    public void RemoveEntity(Entity entity)
    {
        for (int i = 0; i < _Entities.Count; i++)
        {
            if (_Entities[i] == entity)
            {
                _Entities.RemoveAt(i);
                // Hide it right away here, for instanct feedback
                StartCoroutine(entity.FadeOutAndDestroy());
                _EntitiesAsString.Remove(entity.name);
                _SavedData.EntitiesNames.Remove(entity.name);
                // Also refresh Map here (so marker is removed when entity speaks for example)
                Logic.Get().PopupsRef.Map.UpdateTilesInfo(MapPosition);
                break;
            }
        }
    }

    /// <summary>
    /// Linear search by GameObject name; returns the first match, or null when nothing matches.
    /// </summary>
    public Entity GetEntity(string nameToFind)
    {
        for (int i = 0; i < _Entities.Count; i++)
        {
            if (_Entities[i].name == nameToFind)
            {
                return _Entities[i];
            }
        }

        return null;
    }

    public void ExecutePendingKills()
    {
        // Matches are collected first and removed afterwards, because RemoveEntity changes
        // _Entities, and removing during the scan would skip items.
        List<Entity> toDestroy = new List<Entity>();

        for (int i = 0; i < _Entities.Count; i++)
        {
            if (_Entities[i]._PendingKill)
            {
                toDestroy.Add(_Entities[i]);
            }
        }

        for (int i = 0; i < toDestroy.Count; i++)
        {
            RemoveEntity(toDestroy[i]);
        }
    }

    public Texture2D GetLutForWeatherAndDayTime(E_Weather weather, int dayTime)
    {
        // Returns null while no content is generated; the same holds for the sky lookup below.
        if (_roomContent == null)
        {
            return null;
        }

        return _roomContent.GetLutForWeatherAndDayTime(weather, dayTime);
    }

    public Sprite GetSkyForWeatherAndDayTime(E_Weather weather, int dayTime)
    {
        if (_roomContent == null)
        {
            return null;
        }

        return _roomContent.GetSkyForWeatherAndDayTime(weather, dayTime);
    }

    #region initialization

    /// <summary>
    /// Resets _generated and binds the saved record: a fresh one when canLoad is false or nothing
    /// was loaded, otherwise the loaded one at MapPosition. It then copies the non-empty entity
    /// names and settles the needed exploration amount.
    /// </summary>
    public void Init(bool canLoad = true)
    {
        _generated = false;

        Severity = Mathf.Min(Severity, 9);  // CAN'T BE ABOVE 9!

        if (!canLoad || LevelData.Get().LoadedDataRooms == null)
        {
            _SavedData = new SavedData_Room();
            _SavedData.RoomType = RoomType;
            _SavedData.Severity = Severity;
        }
        else
        {
            _SavedData = LevelData.Get().LoadedDataRooms[MapPosition.x, MapPosition.y];
        }

        _Entities = new List<Entity>();
        _EntitiesAsString = new List<string>();

        // Empty or null names are skipped, so slot positions shift: the names A, empty, B become
        // A, B, and B later goes to Slot2.
        if (_SavedData.EntitiesNames.Count > 0)
        {
            for (int i = 0; i < _SavedData.EntitiesNames.Count; i++)
            {
                if (string.IsNullOrEmpty(_SavedData.EntitiesNames[i]))
                {
                    continue;
                }

                _EntitiesAsString.Add(_SavedData.EntitiesNames[i]);
            }
        }

        // Outside endless mode the needed value is rolled from the severity range. Example: min 10
        // and max 14 gives 10 to 14 inclusive, since the int overload of Random.Range excludes its
        // max. In endless mode the value stays 0 and the getter falls back to the level value.
        if (_SavedData.ExplorationNeededValue == -1f)
        {
            // DataRooms had no lengthData, we have an endless mode with an enpiric XpNeeded
            if (!Logic.Get()._EndlessMode)
            {
                DataRoomSeverityEffect dbRSE = DataLookup.GetRoomSeverityEffect(Severity);
                _ExplorationNeededValue = UnityEngine.Random.Range((int)dbRSE._ExplorationNeededMin, (int)dbRSE._ExplorationNeededMax + 1);
                _SavedData.ExplorationNeededValue = _ExplorationNeededValue;
            }
        }
        else
        {
            _ExplorationNeededValue = _SavedData.ExplorationNeededValue;

            // A saved explored value of -1 leaves the current explored value untouched.
            if (_SavedData.ExploredValue != -1f)
            {
                _exploredValue = _SavedData.ExploredValue;
            }
        }

        // Backing fields are assigned directly, so loading writes nothing back into the record.
        _hasBeenVisitedOnce = _SavedData.HasBeenVisitedOnce;
        _customMapIconId = _SavedData.CustomMapIconId;
    }

    /// <summary>
    /// Returns null for the Error and None types and for missing or invalid templates. When the
    /// loaded data holds a different valid type or severity for this cell, it recurses once with
    /// the saved values, so the save overrides the requested layout.
    /// </summary>
    public static Room CreateRoom(Vector2Int pos, E_RoomType roomType, int roomSeverity)
    {
        if (roomType == E_RoomType.Error)
        {
            TPDebug.LogError(string.Format("Room{0},{1} is of type ERROR!", pos.x, pos.y));
            return null;
        }

        if (roomType == E_RoomType.None)
        {
            return null;
        }

        if (LevelData.Get().LoadedDataRooms != null)
        {
            SavedData_Room loadedData = LevelData.Get().LoadedDataRooms[pos.x, pos.y];

            if (loadedData.RoomType != E_RoomType.None && loadedData.RoomType != E_RoomType.Error)
            {
                if (loadedData.RoomType != roomType || loadedData.Severity != roomSeverity)
                {
                    return CreateRoom(pos, loadedData.RoomType, loadedData.Severity);
                }
            }
        }

        // Example: type Camp with severity 1 looks up Room_Camp_1 under
        // Prefabs/Rooms/RoomsTemplates.
        string requestedTemplate = string.Format("Room_{0}_{1}", roomType.ToString(), roomSeverity);

        if (__roomsTemplates == null)
        {
            __roomsTemplates = new Dictionary<string, Room>();
        }

        Room foundTemplate;

        // Each template is loaded from Resources once and then cached; failed loads are not
        // cached, so they are retried on the next call.
        if (__roomsTemplates.ContainsKey(requestedTemplate))
        {
            foundTemplate = __roomsTemplates[requestedTemplate];
        }
        else
        {
            GameObject templateGO = Resources.Load(string.Format("Prefabs/Rooms/RoomsTemplates/{0}", requestedTemplate)) as GameObject;

            if (templateGO == null)
            {
                TPDebug.LogError(string.Format("Room template \"{0}\" not found for Room_{1}_{2}! Aborting its creation.", requestedTemplate, pos.x, pos.y));
                return null;
            }

            foundTemplate = templateGO.GetComponent<Room>();

            if (foundTemplate == null)
            {
                TPDebug.LogError(string.Format("Room template \"{0}\" for Room_{1}_{2} is invalid! Aborting its creation.", requestedTemplate, pos.x, pos.y));
                return null;
            }

            __roomsTemplates.Add(requestedTemplate, foundTemplate);
        }

        Room newRoomGO = Instantiate(foundTemplate);
        newRoomGO.transform.parent = Logic.Get().RoomsContainerTR;
        newRoomGO.transform.localPosition = Vector3.zero;
        // Named, for example, Room_3,2_Camp_1 for position (3,2).
        newRoomGO.name = string.Format("Room_{0},{1}_{2}_{3}", pos.x, pos.y, roomType, roomSeverity);

        // Must be set before Init, which indexes the loaded data with it.
        newRoomGO.MapPosition = pos;

        newRoomGO.gameObject.SetActive(true);
        newRoomGO.Init();

        // We don't know yet if we are the first room created, but for now we set the Camp as default current room!
        if (Logic.Get().StartRoom == null && roomType == E_RoomType.Camp && roomSeverity == 1)
        {
            Logic.Get().StartRoom = newRoomGO;
        }

        return newRoomGO;
    }

    #endregion // initialization


    #region generation

    /// <summary>
    /// Visual content comes first, because entity generation looks up slots under the content's
    /// RoomEntities child.
    /// </summary>
    public void Generate()
    {
        GenerateVisualContent();
        GenerateEntitiesContent();

        _generated = true;
    }

    public virtual void GenerateVisualContent()
    {
        if (_extendedDebug.Logs)
        {
            TPDebug.Log("Generating visual content", this);
        }

        if (PossibleRoomContent.Count == 0)
        {
            TPDebug.LogError("This room has no possible content! ABORTING...", this);
            return;
        }

        GameObject template = null;

        // A saved template ID is reused, so the room looks the same after reloading or reopening.
        if (!string.IsNullOrEmpty(_SavedData.RoomContentTemplateID))
        {
            template = Resources.Load<GameObject>(string.Format("Prefabs/Rooms/RoomsContentTemplates/{0}", _SavedData.RoomContentTemplateID));
        }

        if (template == null)
        {
            // If we don't have a Template, we're loading this room for the first time and need to choose one amongst the PossibleRoomContent
            int templateIndex;

            // Required to reload random if template doesn't exist (and we want to delete it from possible content so it cannot be used again)
            do
            {
                // Each failed name is removed and another index is drawn, so the loop ends once a
                // prefab loads or the list is empty. Example: with A and B where A is missing,
                // drawing A removes it, and the next draw can only pick B.
                templateIndex = UnityEngine.Random.Range(0, PossibleRoomContent.Count);
                template = Resources.Load<GameObject>(string.Format("Prefabs/Rooms/RoomsContentTemplates/{0}", PossibleRoomContent[templateIndex]));

                if (template == null)
                {
                    PossibleRoomContent.RemoveAt(templateIndex);
                }
            }
            while (template == null && PossibleRoomContent.Count > 0);

            // Only set this where we've found a valid prefab, so that if we haven't, we can easily know (because this will be empty)
            if (template != null)
            {
                // templateIndex still points at the loaded name, since removals happen only on
                // failed loads.
                _SavedData.RoomContentTemplateID = PossibleRoomContent[templateIndex];
            }
        }

        if (template == null)
        {
            TPDebug.LogError(string.Format("Cannot find (in loaded data or PossibleRoomContent) any existing RoomContent for this Room ({0})", MapPosition), this);
        }

        if (_extendedDebug.Logs)
        {
            TPDebug.Log(string.Format("Template is {0}", template), this);
        }

        // The content is parented under this room at its local origin, and dynamic props are added
        // before the content is activated.
        _roomContent = Instantiate(template).GetComponent<RoomContent>();
        TPHelpers.RemoveCloneStringFromName(_roomContent.gameObject);
        _roomContent.transform.parent = transform;
        _roomContent.transform.localPosition = Vector3.zero;
        LoadDynamicPropsContent();
        _roomContent.gameObject.SetActive(true);
    }

    public virtual void LoadDynamicPropsContent()
    {
        if (_roomContent == null)
        {
            return;
        }

        // The props prefab is instantiated under the content's transform, so destroying the
        // content in FreeContent also removes it.
        if (_roomContent.PropsGO != null)
        {
            GameObject propsGO = Instantiate(_roomContent.PropsGO);
            propsGO.transform.parent = _roomContent._transform;
            propsGO.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Rebuilds _Entities from the name list. Names with no matching slot, or with no prefab under
    /// Prefabs/RoomEntities, are skipped and not added.
    /// </summary>
    public virtual void GenerateEntitiesContent()
    {
        if (_extendedDebug.Logs)
        {
            TPDebug.Log("Generating entities content", this);
        }

        // Names are shuffled and the saved order replaced only before the first visit, so later
        // opens keep the same placement.
        if (!_HasBeenVisitedOnce)
        {
            RandomEntitiesSlots();
        }

        _Entities.Clear();

        for (int i = 0, count = _EntitiesAsString.Count; i < count; i++)
        {
            if (!string.IsNullOrEmpty(_EntitiesAsString[i]))
            {
                Transform slot = _roomContent.transform.Find("RoomEntities").Find(string.Format("Slot{0}", i + 1));

                if (slot == null)
                {
                    continue;
                }

                GameObject entityGO;

                if ((entityGO = Resources.Load(string.Format("Prefabs/RoomEntities/{0}", _EntitiesAsString[i])) as GameObject) == null)
                {
                    TPDebug.LogWarning(string.Format("Init => loading entities: entity \"{0}\" not found in Resources. Aborting its instantiation.", _EntitiesAsString[i]), this);
                    continue;
                }

                Entity entity = Instantiate(entityGO).GetComponent<Entity>();
                _Entities.Add(entity);
                // Stripping (Clone) keeps the name equal to the saved name, which RemoveEntity and
                // GetEntity match against.
                entity.name = TPHelpers.RemoveFirstOccurrence(entity.name, "(Clone)");
                entity.transform.parent = slot;
                entity.transform.localPosition = Vector3.zero;
                entity.transform.localScale = Vector3.one;

                // Each slot might be arbitrarely scaled (which scales its children too), so we need to automatically adjust DisplayOffset
                if (slot.localScale != Vector3.one)
                {
                    // Example: a slot scaled 2 by 0.5 turns an offset of (1, 4) into (2, 2).
                    entity.NameDisplayOffset.x *= slot.localScale.x;
                    entity.NameDisplayOffset.y *= slot.localScale.y;
                }

                // The first entity with a custom map icon sets the room's icon, but only while the
                // room has none.
                if (!string.IsNullOrEmpty(entity._CustomMapIconId)
                        && string.IsNullOrEmpty(_CustomMapIconId))
                {
                    _CustomMapIconId = entity._CustomMapIconId;
                }
            }
        }
    }

    public static void LoadResourcesCleanup()
    {
        // Clears the shared template cache; Awake or CreateRoom re-creates it on next use.
        __roomsTemplates.Clear();
        __roomsTemplates = null;
    }

    public void RandomEntitiesSlots()
    {
        // Shuffles the name list in place, then copies it into the saved record so the order
        // survives saving.
        TPHelpers.Shuffle(_EntitiesAsString);

        _SavedData.EntitiesNames.Clear();

        for (int i = 0; i < _EntitiesAsString.Count; i++)
        {
            _SavedData.EntitiesNames.Add(_EntitiesAsString[i]);
        }
    }

    /// <summary>
    /// Undoes Generate. It destroys the content, and with it the entities parented under its slots,
    /// clears the entity list, resets _generated, and asks Logic to unload unused assets one frame
    /// later.
    /// </summary>
    public virtual void FreeContent()
    {
        Destroy(_roomContent.gameObject);
        _roomContent = null;
        _Entities.Clear();
        _generated = false;
        TPSingleton<Logic>.Get().StartCoroutine(TPSingleton<Logic>.Get().UnloadUnusedAssetsAfterOneFrame());
    }

    #endregion // generation


    #region scroll

    /// <summary>
    /// Returns without scrolling for an out-of-range index, when already on that screen, while a
    /// popup is visible, or when this is not the current room.
    /// </summary>
    public IEnumerator AutoScrollCamToScreenCoroutine(int screenIndex, float duration = -1)
    {
        if (screenIndex < 0 || screenIndex >= _roomContent._ScreensPositions.Length)
        {
            TPDebug.LogError("Can't AutoScrollCamToScreenCoroutine if index is out of bounds! Aborting...", this);
            yield break;
        }

        if (_CurrentScreenIndex == screenIndex)
        {
            yield break;
        }

        if (Logic.Get().IsAnyPopupVisible || Logic.Get().CurrentRoom != this)
        {
            yield break;
        }

        if (this == Logic.Get().CampRoom)
        {
            // Current flag is not actually current from our own Room logic pov, so clean up the flag manually!
            GameFlag currentScreenFlag = GameFlags.Get().GetFlag(string.Format("MISC_CampRoom_CurrentScreen_{0}", _CurrentScreenIndex));
            if (currentScreenFlag != null)
            {
                currentScreenFlag.value = false;
            }
        }

        // The index is updated before the scroll starts, so an offset scroll requested mid-scroll
        // works from the target screen.
        _CurrentScreenIndex = screenIndex;

        yield return StartCoroutine(ParallaxScrollingCam.Get().AutoScrollTo(_roomContent._ScreensPositions[screenIndex].position.x, duration));
    }

    public void AutoScrollCamToScreen(int screenIndex)
    {
        if (screenIndex < 0 || screenIndex >= _roomContent._ScreensPositions.Length)
        {
            TPDebug.LogError("Can't AutoScrollCamToScreen if index is out of bounds! Aborting...", this);
            return;
        }

        // A coroutine cannot start on an inactive object, so the call returns quietly in that
        // case.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        StartCoroutine(AutoScrollCamToScreenCoroutine(screenIndex));
    }

    public void AutoScrollCamToScreenOffset(int offset = 1)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        int startIndex;

        // While scrolling, the camera sits between screens, so the already-updated target index is
        // used instead of the camera position.
        if (ParallaxScrollingCam.Get()._IsScrolling)
        {
            startIndex = _CurrentScreenIndex;
        }
        else
        {
            startIndex = ComputeScrollStartScreenAccordingToWantedDirection(offset >= 0);
        }

        // Example: on screen 1 of 3 with offset 1 the target is 2, while from screen 2 the target
        // 3 is out of range and nothing happens.
        int checkIndex = startIndex + offset;

        if (checkIndex < 0 || checkIndex > _roomContent._ScreensPositions.Length - 1)
        {
            return;
        }

        StartCoroutine(AutoScrollCamToScreenCoroutine(checkIndex));
    }

    public int ComputeScrollStartScreenAccordingToWantedDirection(bool towardsRight)
    {
        // Our method to compute screen by rounding position to nearest screen doesn't work because UI position is rounded to nearest round value before
        // translating into a Vector2Int (if we want to keep it as a round fixed 0.1 value), so we cannot compare exact currentPos with each screen distance
        // => Simplify a bit the detection from the game physical perspective!
        float currentPos = ParallaxScrollingCam.Get()._posScrollOffset.x;

        for (int i = 0; i < _roomContent._ScreensPositions.Length; i++)
        {
            // The first screen within 38.4 of the camera offset wins; when none is that close, the
            // last screen is returned.
            if (TPHelpers.IsApproxEqual(_roomContent._ScreensPositions[i].position.x, currentPos, 38.4f))
            {
                return i;
            }
        }

        // Default to last screen
        return _roomContent._ScreensPositions.Length - 1;
    }

    public int _CurrentScreenIndex
    {
        get
        {
            return _currentScreenIndex;
        }
        protected set
        {
            // Out-of-range values are ignored. In the camp room the previous screen button is
            // deselected and the new one selected.
            if (value < 0 || value > Logic.Get().ButtonsRef.CampScreenBtns.Length)
            {
                return;
            }

            // Only on CampRoomScreen for now
            if (_currentScreenIndex != -1 && Logic.Get()._CurrentRoomIsCampRoom)
            {
                Logic.Get().ButtonsRef.CampScreenBtns[_currentScreenIndex].Selected = false;
            }

            _currentScreenIndex = value;

            // Only on CampRoomScreen for now
            if (Logic.Get()._CurrentRoomIsCampRoom)
            {
                Logic.Get().ButtonsRef.CampScreenBtns[_currentScreenIndex].Selected = true;
            }
        }
    }

    public void RefreshAllCampRoomScreenFlags()
    {
        for (int i = 0; i < Logic.Get().ButtonsRef.CampScreenBtns.Length; i++)
        {
            // Sets each camp screen flag to true for the current index only and to false for all
            // others.
            GameFlag currentScreenFlag = GameFlags.Get().GetFlag(string.Format("MISC_CampRoom_CurrentScreen_{0}", i));
            if (currentScreenFlag != null)
            {
                currentScreenFlag.value = (i == _CurrentScreenIndex);
            }
        }
    }

    public void CleanCampScreenBtns()
    {
        // Deselects every camp screen button; Close calls this.
        foreach (CampScreenScrollBtn camScreenScrollBtn in Logic.Get().ButtonsRef.CampScreenBtns)
        {
            camScreenScrollBtn.Selected = false;
        }
    }

    /// <summary>
    /// Example: 5 screens gives 2, and 4 screens also gives 2.
    /// </summary>
    public int _MiddleScreenIndex { get { return (int)(_roomContent._ScreensPositions.Length * 0.5f); } }

    public void SetCurrentScreenFromCamPos()
    {
        _CurrentScreenIndex = ComputeScreenFromPos(ParallaxScrollingCam.Get()._posScrollOffset.x);
        // Only the flag for the computed screen is set here; the flags of other screens are
        // handled by RefreshAllCampRoomScreenFlags or the scroll coroutine.
        if (this == Logic.Get().CampRoom)
        {
            GameFlag currentScreenFlag = GameFlags.Get().GetFlag(string.Format("MISC_CampRoom_CurrentScreen_{0}", _CurrentScreenIndex));
            if (currentScreenFlag != null)
            {
                currentScreenFlag.value = true;
            }
        }
    }

    public int ComputeScreenFromPos(float posX)
    {   // Test min or max
        // Positions at or beyond the first and last screens clamp to them. In between, it returns
        // the first screen that is closer than the next one. Example: with screens at 0, 10 and
        // 20, posX 4 returns 0 and posX 6 returns 1.
        if (posX <= _roomContent._ScreensPositions[0].position.x)
        {
            return 0;
        }
        else if (posX >= _roomContent._ScreensPositions[_roomContent._ScreensPositions.Length - 1].position.x)
        {
            return _roomContent._ScreensPositions.Length - 1;
        }

        for (int i = 1; i < _roomContent._ScreensPositions.Length; i++)
        {   // Early exit for min and max, only test for middle screens now
            if (Mathf.Abs(posX - _roomContent._ScreensPositions[i - 1].position.x) < Mathf.Abs(posX - _roomContent._ScreensPositions[i].position.x))
            {
                return i - 1;
            }
        }

        if (_extendedDebug.Logs)
        {
            Debug.LogWarning("ComputeScreenFromPos() => Default to max", this);
        }
        return _roomContent._ScreensPositions.Length - 1;
    }

    #endregion // scroll

    public void PlayAmbient(bool play = true)
    {
        // When inactive, the request is stored for OnEnable to replay; playing while active clears
        // the pending flag.
        if (gameObject.activeInHierarchy)
        {
            _roomContent.PlayAmbient(play);
            _playAmbientSoundsOnEnable = false;
        }
        else
        {
            _playAmbientSoundsOnEnable = play;
        }
    }

    /// <summary>
    /// Listener added in Open and removed in Close.
    /// </summary>
    protected void OnWeatherChanged(E_Weather weather)
    {
        _roomContent.SetWeatherAmbient();
    }

    #region debug

    [Serializable]
    public class RoomDebug
    {
    }

    public RoomDebug CustomDebug;

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    #endregion
}
