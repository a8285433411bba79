/*
 * Singleton that builds the world map grid from a level text asset and spreads entities over its
 * rooms. Each line of the file is a row of space-separated codes: one room type character plus an
 * optional severity digit. LoadLevel and ResetEmptyRooms parse the file through ReadLevelData and
 * then run GenerateRooms, which yields whenever about a sixtieth of a second of work has passed.
 * In normal mode DistributeEntities places every entity's per-severity amounts up front. In
 * endless mode it only seeds _entitiesDistributions, and SetRoomExplorationValue later calls
 * DistributeEntity when a room is first explored. Rooms still typed Random or at severity 0 are
 * replaced by concrete rooms when an entity lands on them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[CustomStringConverter(typeof(StringToTPSingletonConverter<LevelData>))]
public class LevelData : TPSingleton<LevelData>
{
	public LevelDataDebug CustomDebug;

	/// <summary>
	/// Recounted on every GenerateRooms pass as the number of non-null rooms, Camp and Unreachable
	/// included.
	/// </summary>
	protected int _maxExplorableRooms;
	protected int _explorationCounter;
	/// <summary>
	/// Remaining amounts per entity, used only by the endless-mode path in DistributeEntity; filled
	/// by InitEntitiesDistribution and refilled per entity when nothing fits.
	/// </summary>
	protected List<EntityDistribution> _entitiesDistributions = new List<EntityDistribution>();

	
	/// <summary>
	/// Indexed [x, y], where x is the position within a file line and y is the line number, so
	/// GetLength(0) is the map width.
	/// </summary>
	public Room[,] _Rooms { get; protected set; }

	/// <summary>
	/// Released by ResourcesCleanup once LoadLevel has finished generating.
	/// </summary>
	public SavedData_Room[,] LoadedDataRooms { get; set; }
	

	
	/// <summary>
	/// Full load: the grid is reallocated, so every cell gets a fresh Room and a newly created map
	/// tile.
	/// </summary>
	public IEnumerator LoadLevel(TextAsset file)
	{
		string[][] levelCodes = ReadLevelData(file);
		if (levelCodes == null)
		{
			TPDebug.LogError("Couldn't load level data", this);
			yield break;
		}
		
		// then generate Rooms
		_Rooms = new Room[levelCodes[0].Length, levelCodes.Length];
		yield return GenerateRooms(levelCodes, false);

		TPSingleton<Logic>.Get().PopupsRef.Map.ResourcesCleanup();
		ResourcesCleanup();
	}

	/// <summary>
	/// Keeps the existing grid and regenerates only cells that are null or hold no entities, so
	/// rooms that already received entities survive.
	/// </summary>
	public IEnumerator ResetEmptyRooms(TextAsset file)
	{
		string[][] levelCodes = ReadLevelData(file);
		if (levelCodes == null)
		{
			TPDebug.LogError("Couldn't reset level data", this);
			yield break;
		}
		
		yield return GenerateRooms(levelCodes, true);

		Room.LoadResourcesCleanup();
	}

	/// <summary>
	/// Splits each non-empty line on single spaces. Doubled spaces produce empty codes, which
	/// GenerateRooms logs and skips.
	/// </summary>
	private string[][] ReadLevelData(TextAsset file)
	{
		List<string> levelCodes = FileLoader.Load(file, true);
		if (levelCodes == null)
		{
			TPDebug.LogError($"Couldn't load level file \"{file.name}\"", this);
			return null;
		}
		
		// first parse all room infos as text
		string[][] infos = new string[levelCodes.Count][];
		for (int i = 0, iMax = levelCodes.Count; i < iMax; i++)
		{
			if (string.IsNullOrEmpty(levelCodes[i]))
				continue;

			string[] currentLine = levelCodes[i].Split(' ');
			infos[i] = currentLine;
		}

		return infos;
	}

	/// <summary>
	/// Walks rows (i) and then columns (j), writing to _Rooms[j, i]. It also tallies visited rooms
	/// and explored-but-unvisited rooms for the achievements and map notification.
	/// </summary>
	private IEnumerator GenerateRooms(string[][] levelCodes, bool onlyEmptyRooms)
	{
		Stopwatch stopWatch = Stopwatch.StartNew();

		_maxExplorableRooms = 0;
		int nbExploredButNotVisitedRooms = 0;
		int visitedRoomCount = 0;
		for (int i = 0; i < levelCodes.Length; i++)
		{
			for (int j = 0, jMax = levelCodes[i].Length; j < jMax; j++)
			{
				// On a full load every cell is rebuilt. In reset mode only cells that are empty or
				// hold no entities are rebuilt.
				bool toCreate = !onlyEmptyRooms || _Rooms[j, i] == null || !_Rooms[j, i]._HasEntities;
				if (toCreate)
				{
					// extract severity and roomtype from strings
					if (levelCodes[i][j].Length < 1 || levelCodes[i][j].Length > 2)
					{
						TPDebug.LogError(string.Format("Couldn't parse level data for room ({0},{1}): invalid data format => {2}",
							j, i, levelCodes[i][j]), this);
						continue;
					}
					
					if (_extendedDebug.Logs)
						TPDebug.Log(levelCodes[i][j]);

					E_RoomType roomType = ParseRoomTypeFromText(levelCodes[i][j][0]);
					// Example traces: "f3" gives Forest at severity 3, "c" gives Camp at severity
					// 1, and "m" gives Meadow at severity 0. Severity 0 is resolved later, when an
					// entity is placed there.
					int severity = levelCodes[i][j].Length > 1
						? ParseRoomSeverityFromText(levelCodes[i][j][1])
						: roomType == E_RoomType.Camp ? 1 : 0;

					// A replaced room keeps its existing tile, which only has its info refreshed.
					// A new cell needs a tile created, flagged for Unreachable ('!') rooms.
					if (_Rooms[j, i] != null)
					{
						Destroy(_Rooms[j, i].gameObject);
						_Rooms[j, i] = Room.CreateRoom(new Vector2Int(j, i), roomType, severity);
						TPSingleton<Logic>.Get().PopupsRef.Map.UpdateTilesInfo(new Vector2Int(j, i));
					}
					else
					{
						_Rooms[j, i] = Room.CreateRoom(new Vector2Int(j, i), roomType, severity);
						TPSingleton<Logic>.Get().PopupsRef.Map.CreateTile(new Vector2Int(j, i), roomType == E_RoomType.Unreachable);
					}
				}

				// Counts every room present after this cell's step, including rooms kept in reset
				// mode. Visited rooms are not also counted as explored-but-unvisited.
				if (_Rooms[j, i] != null)
				{
					_maxExplorableRooms++;
					
					if (_Rooms[j, i]._HasBeenVisitedOnce)
					{
						visitedRoomCount++;
					}
					else if (_Rooms[j, i]._IsExplored)
					{
						nbExploredButNotVisitedRooms++;
					}
				}

				// Frame budget of about 1/60 s. Resetting the stopwatch before yielding restarts
				// the budget on the next frame, so waiting time is not counted as work.
				if (stopWatch.Elapsed.TotalSeconds >= 0.01666666666666666666666666666667)
				{
					stopWatch.Reset();
					yield return null;
					stopWatch.Start();
				}
			}
			
			// Shows the next loading message at the halfway row. For example, with 10 rows it
			// fires at i = 5.
			if (i != 0 && i % (levelCodes.Length / 2) == 0)
			{
				TPSingleton<Logic>.Get().DisplayNextNewGameLoadingMessage();
			}
		}
		
		if (TPSingleton<SteamStatsAndAchievements>.Get(true))
		{
			TPSingleton<SteamStatsAndAchievements>.Get().VisitedZonesCount = visitedRoomCount;
		}

		// The map button notification shows how many rooms are explored but not yet visited.
		TPSingleton<Logic>.Get().MapButtonNotif.Setup(nbExploredButNotVisitedRooms, false);
		
		if (_extendedDebug.Logs)
			TPDebug.Log("Level parsed.", this);
	}


	/// <summary>
	/// Any character not listed, including the severity digit if it were passed here, maps to
	/// Error.
	/// </summary>
	private E_RoomType ParseRoomTypeFromText(char roomCode)
	{
		// select Type // default Error
		switch (roomCode)
		{
			case 'c': return E_RoomType.Camp;
			case 'b': return E_RoomType.Beach;
			case 'm': return E_RoomType.Meadow;
			case 'f': return E_RoomType.Forest;
			case 'l': return E_RoomType.Lake;
			case 'v': return E_RoomType.Volcano;
			case 'r': return E_RoomType.Random;
			case '!': return E_RoomType.Unreachable;
			default: return E_RoomType.Error;
		}
	}

	/// <summary>
	/// A digit character yields its value 0–9. '*' and every other character yield -1.
	/// </summary>
	private int ParseRoomSeverityFromText(char roomCode)
	{
		if (int.TryParse(roomCode.ToString(), out var toReturn))
		{
			return toReturn;
		}

		switch (roomCode)
		{
			case '*': return -1;
			default: return -1;
		}
	}

	/// <summary>
	/// Clears the array contents before dropping the reference, so the saved room data no longer
	/// holds references to its elements.
	/// </summary>
	private void ResourcesCleanup()
	{
		if (LoadedDataRooms != null)
		{
			Array.Clear(LoadedDataRooms, 0, LoadedDataRooms.Length);
			LoadedDataRooms = null;
		}
	}
	
	/// <summary>
	/// Picks a random entity that still has an amount left for this room's type and severity. The
	/// room is passed by ref because it may be replaced by a concrete Room. When nothing fits, the
	/// amounts of compatible entities are refilled from base data and a single retry follows. A
	/// second failure only logs an error. Null rooms and rooms with no free slot are ignored.
	/// </summary>
	public void DistributeEntity(ref Room room, bool canRetry = true)
	{
		if (room == null || !room._HasFreeEntitySlot)
			return;
		
		// copy room vars as room might be destroyed by LD change thus space invalid for further operations
		E_RoomType roomType = room.RoomType;
		int roomSeverity = room.Severity;
		
		List<int> availableEntities = new List<int>();
		for (var index = 0; index < _entitiesDistributions.Count; index++)
		{
			var entity = _entitiesDistributions[index];
			if (entity.IsAvailable(roomType, roomSeverity))
			{
				availableEntities.Add(index);
			}
		}

		int roomIndex = -1;
		if (availableEntities.Count > 0)
		{
			// The picked value is an index into _entitiesDistributions, not a room index.
			roomIndex = TPHelpers.RandomElement(availableEntities);
			EntityDistribution distrib = _entitiesDistributions[roomIndex];
			
			// processing possible late LD change for "Random" and severity 0 (end of level / infinity)
			if (roomType == E_RoomType.Random || roomSeverity == 0)
			{
				// Severity 0 takes the first severity that still has an amount. For example,
				// amounts {0, 0, 2, …} give FindIndex 2, so severity 3.
				int severityToBeSet = roomSeverity == 0
					? Array.FindIndex(distrib._AmountPerSeverity, x => x > 0) + 1
					: roomSeverity;
				E_RoomType roomTypeToBeSet = roomType == E_RoomType.Random
					? TPHelpers.RandomElement(distrib.GetAllowedRoomTypes())
					: roomType;
				
				// The new room is stored in the grid slot of the old one, whose game object is
				// destroyed, and the map tile is refreshed. The caller's variable now points to
				// the new room through ref.
				room = Room.CreateRoom(room.MapPosition, roomTypeToBeSet, severityToBeSet);
				Room.LoadResourcesCleanup();

				Destroy(_Rooms[room.MapPosition.x, room.MapPosition.y].gameObject);
				_Rooms[room.MapPosition.x, room.MapPosition.y] = room;
				TPSingleton<Logic>.Get().PopupsRef.Map.UpdateTilesInfo(room.MapPosition);
			}
			
			room._EntitiesAsString.Add(distrib._EntityID);
			room._SavedData.EntitiesNames.Add(distrib._EntityID);
			// Decrements the amount at the room's final severity. Severity is always 1–9 here,
			// because severity 0 has just been resolved.
			distrib._AmountPerSeverity[room.Severity - 1] -= 1;
			_entitiesDistributions[roomIndex] = distrib;
		}
		else if (canRetry)
		{
			// Refill step: every entity still compatible per base data gets a fresh copy of its
			// base amounts.
			for (var index = 0; index < _entitiesDistributions.Count; index++)
			{
				var entity = _entitiesDistributions[index];
				if (entity.IsCompatible(roomType, roomSeverity))
				{
					_entitiesDistributions[index] = new EntityDistribution(entity._EntityID);
				}
			}
			DistributeEntity(ref room, false);
		}
		else
		{
			TPDebug.LogError($"No entity compatible for {room.RoomType}, {room.Severity}", this);
		}
	}
	
	/// <summary>
	/// Normal mode: for each entity in DataLookup and each severity 1–9, places
	/// AmountPerSeverity[severity - 1] copies on random fitting rooms. A room leaves the pool once
	/// its slots are full.
	/// </summary>
	public IEnumerator DistributeEntities()
	{
		if (TPSingleton<Logic>.Get()._EndlessMode)
		{
			InitEntitiesDistribution();
			Room.LoadResourcesCleanup();
			yield break;
		}
		
		if (_extendedDebug.Logs)
			TPDebug.Log("Distributing Entities throughout the world", this);

		Stopwatch stopWatch = Stopwatch.StartNew();
		// Built once and kept current as rooms are replaced or fill up, so later entities see the
		// changes.
		List<Room>[,] roomsLookup = CreateRoomsDistribLookup();
		List<Room> roomsMeetingRequirement = new List<Room>();
		foreach (var entry in DataLookup.__EntitiesDistribution)
		{
			var distribution = entry.Value;
			if (_extendedDebug.Logs)
				TPDebug.Log($"-- Distributing \"{entry.Key}\"", this);
			
			for (int severity = 1; severity <= 9; severity++)
			{
				roomsMeetingRequirement.Clear();
				int depth = 0;
				
				// first step: load all fitting from lookup table
				for (int i = 0, iMax = distribution._AllowedRoomTypes.Count; i < iMax; i++)
				{
					var tmpList = roomsLookup[severity, (int) distribution._AllowedRoomTypes[i]];
					if (tmpList != null)
					{
						roomsMeetingRequirement.AddRange(tmpList);
					}
				}

				if (_extendedDebug.Logs)
					TPDebug.Log($"---- Severity {severity} --> {roomsMeetingRequirement.Count} rooms available.", this);

				for (int gen = distribution._AmountPerSeverity[severity - 1]; gen > 0; gen--)
				{
					// if the lookup for this severity doesn't allow more of this type, then we check red rooms, then sev 0 rooms
					while (roomsMeetingRequirement.Count == 0 && depth < 3)
					{
						if (depth == 0)
						{
							depth = 1;
							for (int i = 0, iMax = distribution._AllowedRoomTypes.Count; i < iMax; i++)
							{
								var tmpList = roomsLookup[0, (int) distribution._AllowedRoomTypes[i]];
								if (tmpList != null)
								{
									roomsMeetingRequirement.AddRange(tmpList);
								}
							}
						}
						else if (depth == 1)
						{
							depth = 2;
							var tmpList = roomsLookup[severity, (int) E_RoomType.Random];
							if (tmpList != null)
							{
								roomsMeetingRequirement.AddRange(tmpList);
							}
						}
						else if (depth == 2)
						{
							depth = 3;
							var tmpList = roomsLookup[0, (int) E_RoomType.Random];
							if (tmpList != null)
							{
								roomsMeetingRequirement.AddRange(tmpList);
							}
						}
					}

					// Stops placing only the rest of this severity's amount for this entity. The
					// next severity starts again from the lookup.
					if (roomsMeetingRequirement.Count == 0)
					{
						TPDebug.LogWarning(
							$"---- No more rooms available. Consider revising the LD... Aborting the remaining of this part of the distrib.",
							this);
						break;
					}
					
					// The upper bound is exclusive for the integer overload, so the index is
					// always valid.
					int randomIndex = Random.Range(0, roomsMeetingRequirement.Count);
					Room tempRoom = roomsMeetingRequirement[randomIndex];
					
					// Processing any "late" Random or Severity 0 tiles
					if (tempRoom.RoomType == E_RoomType.Random || tempRoom.Severity == 0)
					{
						Room outdatedRoomReference = tempRoom;
						tempRoom = Room.CreateRoom(tempRoom.MapPosition,
							tempRoom.RoomType == E_RoomType.Random ? TPHelpers.RandomElement(distribution._AllowedRoomTypes) : tempRoom.RoomType,
							tempRoom.Severity == 0 ? severity : tempRoom.Severity);
						
						roomsLookup[outdatedRoomReference._SeverityAsIndex, (int) outdatedRoomReference.RoomType].Remove(outdatedRoomReference);
						if (roomsLookup[tempRoom._SeverityAsIndex, (int) tempRoom.RoomType] == null)
						{
							roomsLookup[tempRoom._SeverityAsIndex, (int) tempRoom.RoomType] = new List<Room>();
						}
						roomsLookup[tempRoom._SeverityAsIndex, (int) tempRoom.RoomType].Add(tempRoom);
						_Rooms[tempRoom.MapPosition.x, tempRoom.MapPosition.y] = tempRoom;
						roomsMeetingRequirement[randomIndex] = tempRoom;
						
						TPSingleton<Logic>.Get().PopupsRef.Map.UpdateTilesInfo(tempRoom.MapPosition);
						Destroy(outdatedRoomReference.gameObject);
					}
					
					tempRoom._EntitiesAsString.Add(entry.Key);
					tempRoom._SavedData.EntitiesNames.Add(entry.Key);
					// A full room is removed from both the candidate list and the lookup, so
					// neither later entities nor later severities can pick it.
					if (!tempRoom._HasFreeEntitySlot)
					{
						roomsMeetingRequirement.RemoveAt(randomIndex);
						
						// remove it from overall distrib
						roomsLookup[tempRoom._SeverityAsIndex, (int) tempRoom.RoomType].Remove(tempRoom);
						
						if (_extendedDebug.Logs)
							TPDebug.Log($"---- {tempRoom.name} has no more free slots, so it's being removed from the lookup tables.", tempRoom);
					}

					if (stopWatch.Elapsed.TotalSeconds >= 0.01666666666666666666666666666667)
					{
						stopWatch.Reset();
						yield return null;
						stopWatch.Start();
					}
				}
			}
		}

		Room.LoadResourcesCleanup();
	}


	/// <summary>
	/// Appends one fresh entry per entity in DataLookup without clearing the list first.
	/// </summary>
	private void InitEntitiesDistribution()
	{
		foreach (var entityDistribution in DataLookup.__EntitiesDistribution)
		{
			_entitiesDistributions.Add(new EntityDistribution(entityDistribution.Key));
		}
	}

	public List<EntityDistribution> EntitiesDistributions
	{
		get => _entitiesDistributions;
		set => _entitiesDistributions = value;
	}

	/// <summary>
	/// Rows 0–9 are indexed by _SeverityAsIndex and columns by the E_RoomType value. Null rooms and
	/// types whose value is at most Camp's are skipped, so Camp rooms never receive entities here.
	/// </summary>
	private List<Room>[,] CreateRoomsDistribLookup()
	{
		List<Room>[,] toReturn = new List<Room>[10, TPHelpers.HighestValueInEnumAsIndex<E_RoomType>() + 1];
		Room tmpRoom;
		int x, y;
		for (int i = 0, iMax = _Rooms.GetLength(0); i < iMax; i++)
		{
			for (int j = 0, jMax = _Rooms.GetLength(1); j < jMax; j++)
			{
				tmpRoom = _Rooms[i, j];
				if (tmpRoom == null || tmpRoom.RoomType <= E_RoomType.Camp)
					continue;
				
				x = tmpRoom._SeverityAsIndex;
				y = (int) tmpRoom.RoomType;
				if (toReturn[x, y] == null)
					toReturn[x, y] = new List<Room>();
				toReturn[x, y].Add(tmpRoom);
			}
		}
		if (_extendedDebug.Logs)
			TPDebug.Log("-- RoomsDistribLookup table created", this);
		return toReturn;
	}

	/// <summary>
	/// Explores the room first, if it is not yet explored, so the current room is always explored.
	/// In endless mode this may replace the room through ref.
	/// </summary>
	public void GoToRoom(ref Room room)
	{
		if (!room._IsExplored)
		{
			if (_extendedDebug.Logs)
				TPDebug.LogWarning("Can't \"GoToThisRoom\" if unexplored! Auto-exploring it.", this);
			SetRoomExplorationValue(ref room, room._ExplorationNeededValue);
		}
		TPSingleton<Logic>.Get().CurrentRoom = room;
	}

	/// <summary>
	/// In endless mode, the first move from zero to a positive value distributes an entity before
	/// the value is stored. The value is then written to the possibly replaced room.
	/// </summary>
	public void SetRoomExplorationValue(ref Room room, float value)
	{
		if (TPSingleton<Logic>.Get()._EndlessMode && room.ExploredValue <= 0 && value > 0)
		{
			DistributeEntity(ref room);
		}
		room.ExploredValue = value;
	}

	public int ExplorationCounter
	{
		get => _explorationCounter;
		set => _explorationCounter = value;
	}

	/// <summary>
	/// Integer division: for example, a counter of 5 gives 10 + 2 = 12.
	/// </summary>
	public int GetCurrentExplorationNeededValue()
	{
		return 10 + ExplorationCounter / 2;
	}

	public int _MaxExplorableRooms => _maxExplorableRooms;

	/// <summary>
	/// Returns null for positions outside the grid and for empty cells.
	/// </summary>
	public Room GetRoomAtPos(Vector2Int pos)
	{
		if (pos.x < 0 || pos.x >= _Rooms.GetLength(0)
		              || pos.y < 0 || pos.y >= _Rooms.GetLength(1))
			return null;
		
		return _Rooms[pos.x, pos.y];
	}

	/// <summary>
	/// A room counts as explorable when it is unexplored and at least one of its four orthogonal
	/// neighbours is explored. Diagonal neighbours do not count.
	/// </summary>
	public bool IsExplorable(Room room)
	{
		int tmpX = room.MapPosition.x;
		int tmpY = room.MapPosition.y;
		// Checking the "cross" of neighbouring tiles
		return !room._IsExplored && 
		       ((tmpX - 1 >= 0 && _Rooms[tmpX - 1, tmpY] != null && _Rooms[tmpX - 1, tmpY]._IsExplored) || 
		        (tmpY - 1 >= 0 && _Rooms[tmpX, tmpY - 1] != null && _Rooms[tmpX, tmpY - 1]._IsExplored) || 
		        (tmpX + 1 < _Rooms.GetLength(0) && _Rooms[tmpX + 1, tmpY] != null && _Rooms[tmpX + 1, tmpY]._IsExplored) || 
		        (tmpY + 1 < _Rooms.GetLength(1) && _Rooms[tmpX, tmpY + 1] != null && _Rooms[tmpX, tmpY + 1]._IsExplored));
	}

	public List<Room> GetAllExplorableRooms(bool onlyLowestSeverity)
	{
		List<Room> explorables = new List<Room>();

		if (!onlyLowestSeverity)
		{
			for (int i = 0; i < _Rooms.GetLength(0); i++)
			{
				for (int j = 0; j < _Rooms.GetLength(1); j++)
				{
					Room room = _Rooms[i, j];
					if (room != null && room._IsExplorable)
						explorables.Add(room);
				}
			}
		}
		else
		{
			// Starting at 9 means rooms above severity 9 are never collected. Each lower severity
			// found clears the list: for example, severities 3, 2, 2 leave the two severity-2
			// rooms.
			int lowestSeverity = 9;
			for (int i = 0; i < _Rooms.GetLength(0); i++)
			{
				for (int j = 0; j < _Rooms.GetLength(1); j++)
				{
					Room room = _Rooms[i, j];
					if (room != null && room._IsExplorable)
					{
						if (room.Severity < lowestSeverity)
						{
							explorables.Clear();
							explorables.Add(room);
							lowestSeverity = room.Severity;
						}
						else if (room.Severity == lowestSeverity)
						{
							explorables.Add(room);
						}
					}
				}
			}
		}

		return explorables;
	}

	public Room GetRandomExplorableRoom(bool onlyLowestSeverity)
	{
		var explorables = TPSingleton<LevelData>.Get().GetAllExplorableRooms(onlyLowestSeverity);
		// Returns null when no room is explorable.
		return explorables != null && explorables.Count > 0 ? explorables[UnityEngine.Random.Range(0, explorables.Count)] : null;
	}

	/// <summary>
	/// Counts only rooms that are neither Error nor Camp and returns -1 when there are none. For
	/// example, 1 explored out of 3 rounds 33.3 down to 33.
	/// </summary>
	public int GetExploredRoomsPercentage()
	{
		int explored = 0;
		int total = 0;
		for (int i = 0; i < _Rooms.GetLength(0); i++)
		{
			for (int j = 0; j < _Rooms.GetLength(1); j++) 
			{
				Room tmpRoom = _Rooms[i, j];
				if (tmpRoom != null && tmpRoom.RoomType != E_RoomType.Error && tmpRoom.RoomType != E_RoomType.Camp)
				{
					total++;
					if (tmpRoom._IsExplored)
						explored++;
				}
			}
		}
		return total == 0 ? -1 : Mathf.RoundToInt((explored / (float)total) * 100);
	}

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	/// <summary>
	/// Dev console command that reruns ResetEmptyRooms as a coroutine on the level file held by
	/// Logic.
	/// </summary>
	[DevConsoleCommand(Name = "ResetEmptyRooms", Options = DevConsoleCommandOptions.ForceStatic)]
	void ResetEmptyRooms_DBG()
	{
		StartCoroutine(ResetEmptyRooms(TPSingleton<Logic>.Get()._LevelFile));
	}

	/// <summary>
	/// Marks every unexplored room that is neither Error nor Camp as explored. In endless mode this
	/// also distributes an entity to each room through SetRoomExplorationValue.
	/// </summary>
	public void UnlockAllRooms()
	{
		for (int i = 0; i < _Rooms.GetLength(0); i++)
		{
			for (int j = 0; j < _Rooms.GetLength(1); j++)
			{
				Room tmpRoom = _Rooms[i, j];
				if (tmpRoom != null && tmpRoom.RoomType != E_RoomType.Error && tmpRoom.RoomType != E_RoomType.Camp && !tmpRoom._IsExplored)
					SetRoomExplorationValue(ref tmpRoom, tmpRoom._ExplorationNeededValue);
			}
		}
	}


	[Serializable]
	public class LevelDataDebug
	{
		public int SeverityLookupQuery;
		public E_RoomType RoomTypeLookupQuery;
	}

	/// <summary>
	/// Pairs an entity ID with an array of amounts indexed by severity - 1. The field is readonly,
	/// but the array contents are not, and copies of the struct share the same array.
	/// </summary>
	public struct EntityDistribution
	{
		public readonly string _EntityID;
		public readonly int[] _AmountPerSeverity;

		public EntityDistribution(string entityID, int[] amountPerSeverity)
		{
			_EntityID = entityID;
			_AmountPerSeverity = amountPerSeverity;
		}
		
		/// <summary>
		/// Copies the base amounts so that decrements never touch DataLookup's data. The array is
		/// null when the entity is unknown.
		/// </summary>
		public EntityDistribution(string entityID)
		{
			_EntityID = entityID;
			var base_data = DataLookup.GetEntityDistribution(_EntityID);
			if (base_data != null)
			{
				_AmountPerSeverity = new int[base_data._AmountPerSeverity.Length];
				Array.Copy(base_data._AmountPerSeverity, _AmountPerSeverity, base_data._AmountPerSeverity.Length);
			}
			else
			{
				_AmountPerSeverity = null;
			}
		}
		
		/// <summary>
		/// Checks the base data rather than the remaining amounts. Severity 0 is compatible
		/// whenever the type fits.
		/// </summary>
		public bool IsCompatible(E_RoomType roomType, int severity)
		{
			var data = DataLookup.GetEntityDistribution(_EntityID);
			return data != null
			       && (roomType == E_RoomType.Random || data._AllowedRoomTypes.Contains(roomType))
			       && (severity >= 0 && severity <= 9
			           && (severity == 0 || data._AmountPerSeverity[severity - 1] > 0));
		}

		/// <summary>
		/// Checks the remaining amounts. Severity 0 is available when any severity still has an
		/// amount left.
		/// </summary>
		public bool IsAvailable(E_RoomType roomType, int severity)
		{
			var data = DataLookup.GetEntityDistribution(_EntityID);
			return data != null
			       && (roomType == E_RoomType.Random || data._AllowedRoomTypes.Contains(roomType))
			       && (severity >= 0 && severity <= 9
			           && ((severity == 0 && Array.FindIndex(_AmountPerSeverity, x => x > 0) >= 0)
			               || (severity > 0 && _AmountPerSeverity[severity - 1] > 0)));
		}

		/// <summary>
		/// Returns the base data's own list, or null for an unknown entity.
		/// </summary>
		public List<E_RoomType> GetAllowedRoomTypes()
		{
			DataEntityDistribution distrib = DataLookup.GetEntityDistribution(_EntityID);
			return distrib != null ? distrib._AllowedRoomTypes : null;
		}
	}
}
