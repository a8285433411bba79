/*
 * Renders one minimap cell for a room position and forwards clicks to the Map. Init sizes the
 * widget and gives this tile its own random timing for the unexplorable sprite's tweens. It then
 * draws the tile. DisplayCorrectInfo reads the room from LevelData each time it runs. It picks the
 * content sprite or exploration percentage and sets which overlays show and whether the button is
 * clickable.
 */
using UnityEngine;
using System;
using UnityEngine.Events;

public class MapTile : TPBehavior
{
    [SerializeField]
    [Header("Refs")]
    protected UISprite _tileContentSprt;
    [SerializeField]
    protected UILabel _explorationAmountLbl;
    [SerializeField]
    protected UISprite _isExplorableBgSprt;
    [SerializeField] 
    protected UISprite _unexplorableTileSprt;
    [SerializeField] 
    protected Transform _currentlyExploredTileOverlayParent;

    private const string __SPRITENAME_ERROR = "MapTileError";
    private const string __SPRITENAME_CONTENT_CAMP = "UI_Map_Slot_Shelter";
    private const string __SPRITENAME_CONTENT_UNEXPLORED = "UI_Map_Slot_QuestionMark";
    private const string __SPRITENAME_CONTENT_ENTITY = "UI_Map_Slot_Entity_Default";
    private const string __SPRITENAME_CONTENT_ENTITY_NEW = "UI_Map_Slot_Entity_Default_Red";

    
    protected UIButton _btn;
    protected UIWidget _tile;
    public Vector2Int _Pos { get; private set; }

    /// <summary>
    /// The Map reparents its current-room overlay under this transform.
    /// </summary>
    public Transform _CurrentlyExploredTileOverlayParent => _currentlyExploredTileOverlayParent;
    public MapTileDebug CustomDebug;

    #region Unity callbacks
    protected override void Awake()
    {
        base.Awake();
        // Both components are fetched in Awake, so Init must not run before the tile has woken;
        // NGUITools.AddChild creates an active object, which wakes it.
        _tile = GetComponent<UIWidget>();
        _btn = GetComponent<UIButton>();
    }
    #endregion 

    
    public void Init(Vector2Int pos, Vector2 tileSize, Color tint)
    {
        // The float size is truncated, not rounded: 10.7 becomes 10 pixels.
        _tile.width = (int) tileSize.x;
        _tile.height = (int) tileSize.y;

        _Pos = pos;

        // Depth grows with y, so tiles on lower rows draw above the rows above them.
        _unexplorableTileSprt.depth = 1 + pos.y; // set z index 
        TweenScale scaleTween = _unexplorableTileSprt.GetComponent<TweenScale>();
        if (scaleTween != null)
        {
            // Random durations and a target scale up to 5% smaller give each tile its own timing,
            // so tiles don't pulse in step.
            scaleTween.duration = UnityEngine.Random.Range(3f, 6f);
            scaleTween.to *= UnityEngine.Random.Range(0.95f, 1f);
        }
        TweenColor colorTween = _unexplorableTileSprt.GetComponent<TweenColor>();
        if (colorTween != null)
        {
            colorTween.duration = UnityEngine.Random.Range(4f, 8f);
            Color.RGBToHSV(colorTween.from, out float h, out float s, out float v);
            // Each colour endpoint is moved to a random colour within ±15% of its own hue,
            // saturation and value.
            colorTween.from = UnityEngine.Random.ColorHSV(h*0.85f, h*1.15f, s*0.85f, s*1.15f, v*0.85f, v*1.15f); 
            Color.RGBToHSV(colorTween.to, out float h2, out float s2, out float v2);
            colorTween.to = UnityEngine.Random.ColorHSV(h2*0.85f, h2*1.15f, s2*0.85f, s2*1.15f, v2*0.85f, v2*1.15f); 
        }
        
        TweenPosition posTween = _unexplorableTileSprt.GetComponent<TweenPosition>();
        if (posTween != null)
        {
            posTween.duration = UnityEngine.Random.Range(3f, 6f);
        }
        
        DisplayCorrectInfo();
    }

    /// <summary>
    /// Rooms that are null or Error get the error sprite and return early, so overlay visibility
    /// and button state keep whatever they were set to before.
    /// </summary>
    public void DisplayCorrectInfo()
    {
        Room room = LevelData.Get().GetRoomAtPos(_Pos);
        if (room == null || room.RoomType == E_RoomType.Error)
        {
            _tileContentSprt.spriteName = __SPRITENAME_ERROR;
            return;
        }
        
        bool disableContentObject = false;
        if (room._IsExplored)
        {
            if (room.RoomType == E_RoomType.Camp)
            {
                _tileContentSprt.spriteName = __SPRITENAME_CONTENT_CAMP;
            }
            else
            {
                // For explored, non-camp rooms, a never-visited room always gets the red "new"
                // sprite, ahead of any custom icon. A visited room with entities uses its custom
                // icon if set, otherwise the default. A visited room without entities shows no
                // content.
                if (room._HasEntities || room._HasBeenVisitedOnce == false)
                {
                    if (room._HasBeenVisitedOnce == false)
                    {
                        _tileContentSprt.spriteName = __SPRITENAME_CONTENT_ENTITY_NEW;
                    }
                    else if( !string.IsNullOrEmpty(room._CustomMapIconId) )
                    {
                        _tileContentSprt.spriteName = room._CustomMapIconId;
                    }
                    else
                    {
                        _tileContentSprt.spriteName = __SPRITENAME_CONTENT_ENTITY;
                    }
                }
                else
                {
                    disableContentObject = true;
                }
            }
        }
        else
        {
            if (room._IsExplorable)
            {
                // Partly explored rooms show a floored percentage instead of a sprite: 42.9
                // becomes "42%".
                if (room.ExploredValue > 0)
                {
                    _explorationAmountLbl.text = $"{Mathf.FloorToInt(room._ExploredValuePercentage)}%";
                    disableContentObject = true;
                }
                else
                {
                    _tileContentSprt.spriteName = __SPRITENAME_CONTENT_UNEXPLORED;
                }
            }
            else
            {
                disableContentObject = true;
            }
        }
        
        // These flags are set from the room state on every call, whatever content branch ran
        // above. The fog sprite shows only for rooms neither explorable nor explored.
        _unexplorableTileSprt.gameObject.SetActive(!room._IsExplorable && !room._IsExplored);
        _isExplorableBgSprt.gameObject.SetActive(room._IsExplorable);
        _explorationAmountLbl.gameObject.SetActive(room._IsExplorable && room.ExploredValue > 0);
        // The button is enabled only for explorable rooms or rooms with entities, so an explored
        // room without entities can't be clicked.
        _btn.isEnabled = room._IsExplorable || room._HasEntities;
        
        if (!disableContentObject)
        {
            // MakePixelPerfect resizes the sprite to the native size of the sprite just assigned.
            _tileContentSprt.MakePixelPerfect();
            _tileContentSprt.gameObject.SetActive( true );
        }
        else
        {
            _tileContentSprt.gameObject.SetActive( false );
        }
    }

    public void OnClick()
    {
        // Goes through Logic's popup references rather than a stored Map, so the tile needs no
        // reference to its parent.
        Logic.Get().PopupsRef.Map.OnTileClicked(this);
    }

    #region DEBUG
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    
    [Serializable]
    public class MapTileDebug
    {
    }

#endregion
}
