/*
 * Keeps the player's item stacks as a list of entries keyed by item id and reports quantity
 * changes through a lazily created event. AddItem both adds and removes: a negative quantity
 * lowers an existing stack and deletes it at zero or below. Unless dontLog is set, AddItem also
 * writes an effects log entry naming the currently acting camp entity. Load replaces the whole
 * list and raises the event once per entry with its full quantity. AddItem and GetItemQuantity
 * validate ids against DataLookup, while IsItemInInventory and TryGetEntry only search the list.
 */
using System;
using System.Collections.Generic;
using CydaRex;
using UnityEngine;

public class Inventory : TPSingleton<Inventory>
{
   public  InventoryDebug CustomDebug;
   public List<DataInventoryEntry> _Entries { get; protected set; }

   protected override void Awake()
   {
      base.Awake();
      _Entries = new List<DataInventoryEntry>();
   }

   public void Load(List<DataInventoryEntry> entries)
   {
      // The given list is stored by reference, so later AddItem calls also change the caller's
      // list. Each entry is reported as if added from zero.
      _Entries = entries;

      for (int i = 0; i < _Entries.Count; i++)
      {
         _OnInventoryChanged.Invoke(_Entries[i], _Entries[i].Quantity);
      }
   }

   public void AddItem(string itemId, int quantity = 1, bool dontLog = false, E_CritType critType = E_CritType.None)
   {
      DataItem item = DataLookup.GetItem(itemId);
      if (item == null)
      {
         TPDebug.LogError(string.Format("Item with ID {0} doesn't exist. Aborting.", itemId), this);
         return;
      }

      DataInventoryEntry entry;
      int originalEntryQuantity = 0;
      // For example, with a stack of 3 and quantity -5, the stack drops to -2 and is removed. The
      // event still gets -5, and the log records the original 3.
      if (TryGetEntry(itemId, out entry))
      {
         if (_extendedDebug.Logs)
         {
            TPDebug.Log(string.Format("Entry with ID \"{0}\" found, adding {1} to its quantity.", itemId, quantity), this);
         }
         originalEntryQuantity = entry.Quantity;
         entry.Quantity += quantity;

         if (entry.Quantity <= 0)
         {
            _Entries.Remove(entry);
            if (_extendedDebug.Logs)
            {
               TPDebug.Log(string.Format("-- Entry is now empty => Removing it."), this);
            }
         }
      }
      else if (quantity > 0)
      {
         if (_extendedDebug.Logs)
         {
            TPDebug.Log(string.Format("Entry with ID \"{0}\" doesn't exist yet, adding it with a quantity of {1}.", itemId, quantity), this);
         }
         entry = new DataInventoryEntry(itemId, quantity);
         _Entries.Add(entry);
      }

      // The offset reported is the requested quantity, not the amount actually removed. A zero
      // quantity raises no event.
      if (entry != null && quantity != 0)
      {
         _OnInventoryChanged.Invoke(entry, quantity);
      }
      
      if (!dontLog)
      {
         
         TPSingleton<EffectsLog>.Get(false).AddDynamicLogEntry( new DLE_GiveItem(TPSingleton<DayManager>.Get(false)._CurrentlyActingCampEntity, itemId, quantity, originalEntryQuantity, critType));
      }
   }

   private DataInventoryEntryOffsetEvent _onInventoryChanged;
   public DataInventoryEntryOffsetEvent _OnInventoryChanged
   {
      get
      {
         if (_onInventoryChanged == null)
         {
            _onInventoryChanged = new DataInventoryEntryOffsetEvent();
         }
         return _onInventoryChanged;
      }
   }

   /// <summary>
   /// Returns 0 both for unknown ids, which also log an error, and for known items not held.
   /// </summary>
   public int GetItemQuantity(string itemId)
   {
      DataItem item = DataLookup.GetItem(itemId);
      if (item == null)
      {
         TPDebug.LogError(string.Format("Item with ID {0} doesn't exist. Aborting.", itemId), this);
         return 0;
      }

      DataInventoryEntry entry;
      if (TryGetEntry(itemId, out entry))
      {
         return entry.Quantity;
      }
      else
      {
         return 0;
      }
   }

   public bool IsItemInInventory(string itemId)
   {
      return (_Entries.Find((entry) => entry.ItemId == itemId) != null);
   }

   public bool TryGetEntry(string itemId, out DataInventoryEntry entry)
   {
      // Covers a list that Awake has not created yet or that Load set to null.
      if (_Entries == null)
      {
         entry = null;
         return false;
      }

      // Find returns the first match. AddItem never creates a second entry for an id that is
      // already present, so duplicates can only come from Load.
      entry = _Entries.Find((ent) => ent.ItemId == itemId);
      return entry != null;
   }

   protected override void DebugInputs()
   {
      base.DebugInputs();
   }

   #region Custom_Debug_Region
   [Serializable]
   public class InventoryDebug
   {
      public  DataInventoryEntry ItemToAdd = new DataInventoryEntry("Wood", 1);
      public  int             QuantityAll = 25;
   }

   [ContextMenu("Give Item")]
   private void DBG_AddItem()
   {
      AddItem(CustomDebug.ItemToAdd.ItemId, CustomDebug.ItemToAdd.Quantity);
      TPDebug.Log(string.Format("--Debug Command-- Added {0} {1} to inventory", CustomDebug.ItemToAdd.Quantity, CustomDebug.ItemToAdd.ItemId), this);
   }

   [ContextMenu("Give All Items")]
   public void DBG_GiveAllItems()
   {
      foreach (KeyValuePair<string, DataItem> entry in DataLookup._ItemsDic)
      {
         // Each item goes through AddItem separately, so each gets its own event and effects log
         // entry.
         AddItem(entry.Key, CustomDebug.QuantityAll);
      }
      TPDebug.Log(string.Format("--Debug Command-- Added {0} of every items to inventory", CustomDebug.QuantityAll), this);
   }
   #endregion
}
