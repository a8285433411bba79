/*
 * Builds the minimap as a grid of tile widgets that mirrors LevelData's room array. The grid is
 * allocated lazily on the first CreateTile call. Tiles are refreshed one at a time, with their
 * four neighbours, or across the whole map. Clicks on a tile either mark an explorable room as the
 * one being explored or travel to an explored room and close the map. The marker for the room
 * being explored moves between tiles when Logic reports that room has changed.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;

public class Map : FadingPopup
{
    [Header("SUBCLASS: Map", order =-1)]
    
    public Vector2 TileSize = new Vector2(10,10);
    public Vector2 TileSpacing = new Vector2(1,1);
    [SerializeField] protected UIPlaySound _tileClickSfx;
    [SerializeField] protected UIPlaySound _tileFlagSfx;

    public GameObject TilesContainer;
    public UIWidget CurrentTileOverlay;
    public GameObject CurrentTileOverlayDontDisplayWhenBeingExplored;

    [SerializeField] protected GameObject _quickAccessBar;

    private GameObject _tilePrefab;
    /// <summary>
    /// Indexed [x, y] with the same dimensions as LevelData's _Rooms. A cell stays null when its
    /// tile was skipped as unreachable, so readers must null-check.
    /// </summary>
    public MapTile[,] _MapTiles { get; protected set; }

    private bool _isInExplorationMode;

    public MapDebug CustomDebug;
    
    #region Unity callbacks
    protected override void Awake()
    {
        base.Awake();
        // Subscribed for the popup's lifetime, so the marker follows CurrentlyExploredRoom even
        // while the map is hidden.
        Logic.Get()._OnCurrentlyExploredRoomChanged.AddListener(PlaceCurrentlyExploredTileIcon);
    }
    #endregion
    
    public void CreateTile(Vector2Int pos, bool unreachable)
    {
        if (_MapTiles == null)
        {
            if (LevelData.Get()._Rooms == null)
            {
                TPDebug.LogError($"Can't CreateTile if LevelData has not been parsed yet! Aborting..", this);
                return;
            }
            // The array is created only once, from the room grid's size at that moment; later
            // changes to _Rooms size don't resize it.
            _MapTiles = new MapTile[LevelData.Get()._Rooms.GetLength(0), LevelData.Get()._Rooms.GetLength(1)];
        }

        // Unreachable positions get no tile at all unless the debug flag is on, leaving their
        // _MapTiles cell null.
        if (unreachable && !CustomDebug.ShowUnreachableTiles)
        {
            return;
        }
        
        // Get room info
        Room room = LevelData.Get().GetRoomAtPos(pos);
        if (room == null && !unreachable )
        {
            TPDebug.LogError($"Tile_{pos.x},{pos.y} is of type ERROR!", this);
        }
        
        if(_tilePrefab == null)
        {
            // The prefab is loaded once and cached; ResourcesCleanup clears the cache, so the next
            // CreateTile reloads it.
            _tilePrefab = Resources.Load("Prefabs/Minimap/Tile") as GameObject;
        }
        MapTile tile = NGUITools.AddChild(TilesContainer, _tilePrefab).GetComponent<MapTile>();
        tile.name = $"Tile_{pos.x},{pos.y}";

        // set pos
        tile.transform.localPosition = new Vector3(pos.x * (TileSize.x + TileSpacing.x), -pos.y * (TileSize.y+TileSpacing.y), 0);
        
        // Tint order: a missing room gives red; otherwise, with debug graphs on, a color picked
        // from TilesColors by room type; otherwise white.
        tile.Init(pos, TileSize, room != null? _extendedDebug.Graphs ? CustomDebug.TilesColors[TPHelpers.EnumAsIndex(room.RoomType)] : Color.white : Color.red);

        _MapTiles[pos.x,pos.y] = tile;
    }

    public void ResourcesCleanup()
    {
        _tilePrefab = null;
    }
    
    public MapTile GetMapTileAtPos(Vector2Int pos)
    {
        // Out-of-grid positions return null rather than throwing, which lets neighbour lookups at
        // the map edges be written without extra checks.
        if (pos.x < 0 || pos.x >= _MapTiles.GetLength(0) || pos.y < 0 || pos.y >= _MapTiles.GetLength(1))
        {
            return null;
        }

        return _MapTiles[pos.x, pos.y];
    }

    public void PlaceCurrentlyExploredTileIcon()
    {
        if(CurrentTileOverlay == null) { return; }
        
        if (Logic.Get().CurrentlyExploredRoom == null)
        {
            CurrentTileOverlay.gameObject.SetActive(false);
            return;
        }
        // Parenting with worldPositionStays false keeps the overlay's local offset, so it sits the
        // same way on every tile; ParentHasChanged then lets the NGUI widget pick up its new
        // parent.
        CurrentTileOverlay.transform.SetParent(GetMapTileAtPos(Logic.Get().CurrentlyExploredRoom.MapPosition)._CurrentlyExploredTileOverlayParent, false);
        if (CurrentTileOverlayDontDisplayWhenBeingExplored != null)
        {
            // This child object shows only while the explored room's ExploredValue is still zero.
            CurrentTileOverlayDontDisplayWhenBeingExplored.SetActive(Logic.Get().CurrentlyExploredRoom.ExploredValue == 0);
        }
        CurrentTileOverlay.ParentHasChanged();
        CurrentTileOverlay.gameObject.SetActive(true);
    }
    
    public void UpdateTilesInfo(Vector2Int pos)
    {
        MapTile tile;
        // Refreshes the tile and its four orthogonal neighbours. At (0,0), the (-1,0) and (0,-1)
        // lookups return null and are skipped.
        if( (tile = GetMapTileAtPos(pos)) != null )
        {
            tile.DisplayCorrectInfo();
        }
        if( (tile = GetMapTileAtPos(pos+new Vector2Int(1, 0))) != null )
        {
            tile.DisplayCorrectInfo();
        }
        if( (tile = GetMapTileAtPos(pos+new Vector2Int(-1, 0))) != null )
        {
            tile.DisplayCorrectInfo();
        }
        if( (tile = GetMapTileAtPos(pos+new Vector2Int(0, 1))) != null )
        {
            tile.DisplayCorrectInfo();
        }
        if( (tile = GetMapTileAtPos(pos+new Vector2Int(0, -1))) != null )
        {
            tile.DisplayCorrectInfo();
        }
    }
    
    public void UpdateAllTilesInfo()
    {
        for (int x = 0; x < _MapTiles.GetLength(0); x++)
        {
            for (int y = 0; y < _MapTiles.GetLength(1); y++)
            {
                Vector2Int v2 = new Vector2Int(x, y);
                Room r = LevelData.Get().GetRoomAtPos(v2);
                // Null and Error rooms are skipped, and so are rooms that are neither explored nor
                // explorable, so hidden tiles keep their current look.
                if (r == null || r.RoomType == E_RoomType.Error) { continue; }
                
                // only update checked tiles 
                if (r._IsExplored || r._IsExplorable)
                {
                    MapTile tile;
                    if( (tile = GetMapTileAtPos(v2)) != null )
                    {
                        tile.DisplayCorrectInfo();
                    }
                }
            }
        }
    }
    
    public void OnTileClicked(MapTile tile)
    {
        if (_extendedDebug.Logs)
        {
            TPDebug.Log($"Tile at pos ({tile._Pos.x:f0},{tile._Pos.y:f0}) clicked", this);
        }

        Room room = LevelData.Get().GetRoomAtPos(tile._Pos);

        if (room == null)
        {
            TPDebug.LogError($"Tile at pos ({tile._Pos.x:f0},{tile._Pos.y:f0}) points to a null room!", this);
            return;
        }
        
        // Explorable is checked before explored, so a room flagged both is only selected for
        // exploration and the map stays open.
        if (room._IsExplorable)
        {
            Logic.Get().CurrentlyExploredRoom = room;
            if (_tileFlagSfx != null)
            {
                _tileFlagSfx.Play();
            }
        }
        else if (room._IsExplored)
        {
            if (room != Logic.Get().CurrentRoom)
            {
                // Travel is skipped when the room is already the current one, but the map still
                // closes.
                LevelData.Get().GoToRoom(ref room);
            }

            Hide();
            if (_tileClickSfx != null)
            {
                _tileClickSfx.Play();
            }
        }
    }

    #region Display Show/Hide
    
    public override void OnPopupDisplay()
    {
        base.OnPopupDisplay();
        StartCoroutine(FixBugDisplay());
    }

    IEnumerator FixBugDisplay()
    {
        // Children are deactivated, left off for two end-of-frame waits, then reactivated. After
        // that the quick access bar is shown only in endless mode.
        NGUITools.SetActiveChildren( gameObject, false );
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        NGUITools.SetActiveChildren( gameObject, true );
        _quickAccessBar.SetActive(Logic.Get()._EndlessMode);
    }

#endregion  

    #region DEBUG
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    [Serializable]
    public class MapDebug
    {
        public bool ShowUnreachableTiles;
        public Color[] TilesColors = new Color[7];
    }
#endregion
}
