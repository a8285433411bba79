/*
 * Shows or hides its game object according to a list of game flags, each paired with the value it
 * must have. Awake subscribes to each listed flag and, if the flag registry is already inited,
 * evaluates at once. Every later flag change reruns CheckFlags, sets the object active or
 * inactive, and passes the result to an Entity on the same object if there is one. _onlyOneNeeded
 * selects whether the list combines as OR or AND. OnDestroy removes the same subscriptions, and
 * AddFlag extends the list at runtime.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlaggedElement : TPBehavior
{
   [SerializeField]
   protected List<DataFlag> _flagsData;
   [SerializeField,
    Tooltip("If true, the list is an \"OR\" list.\nIf false, the list is an \"AND\" list.\n")
   ]
   protected bool _onlyOneNeeded;
   protected Entity _myEntity;

   public FlaggedElementDebug CustomDebug;

   protected override void Awake()
   {
      GameFlag myFlag;

      if (TPSingleton<GameFlags>.Get(true) != null)
      {
         for (int i = 0; i < _flagsData.Count; i++)
         {
            // An id that does not resolve is logged and skipped, so it never subscribes.
            myFlag = TPSingleton<GameFlags>.Get(false).GetFlag(_flagsData[i]._FlagId);
            if (myFlag == null)
            {
               TPDebug.LogError(string.Format("Couldn't find the flag \"{0}...", _flagsData[i]._FlagId), this);
               continue;
            }

            myFlag.ValueChanged += OnFlagValueChanged;

            // Before the registry is inited, evaluation waits for the flags' own ValueChanged
            // events, which GameFlags.Init raises for every flag.
            if (TPSingleton<GameFlags>.Get(false)._IsInited)
            {
               OnFlagValueChanged(myFlag.value);
            }
         }
      }

      // Found after the loop, so an immediate evaluation during the loop does not reach the
      // Entity.
      _myEntity = GetComponent<Entity>();
   }

   protected void OnDestroy()
   {
      GameFlag flag;
      if (TPSingleton<GameFlags>.Get(true) != null)
      {
         for (int i = 0; i < _flagsData.Count; i++)
         {
            flag = TPSingleton<GameFlags>.Get(false).GetFlag(_flagsData[i]._FlagId);
            if (flag != null)
            {
               flag.ValueChanged -= OnFlagValueChanged;
            }
         }
      }
   }

   public GameFlag AddFlag(string flagID, bool needToBeTrue)
   {
      if (TPSingleton<GameFlags>.Get(true) != null)
      {
         GameFlag myFlag = TPSingleton<GameFlags>.Get(false).GetFlag(flagID);
         if (myFlag != null)
         {
            // The id joins the list only when it resolves. This keeps the list and the
            // subscriptions in step for OnDestroy. The method returns the flag, or null when it is
            // unknown or the registry is absent.
            _flagsData.Add(new DataFlag(flagID, needToBeTrue));
            myFlag.ValueChanged += OnFlagValueChanged;

            if (TPSingleton<GameFlags>.Get(false)._IsInited)
            {
               OnFlagValueChanged(myFlag.value);
            }
         }
         else
         {
            TPDebug.LogError(string.Format("Couldn't find the flag \"{0}...", flagID), this);
         }

         return myFlag;
      }
      return null;
   }

   public bool IsFlagIdPresent(string idToFind)
   {
      foreach (DataFlag flagData in _flagsData)
      {
         if (flagData._FlagId == idToFind)
         {
            return true;
         }
      }

      return false;
   }

   /// <summary>
   /// In AND mode the check stops with false at the first mismatch; in OR mode it stops with true
   /// at the first match. If no early exit happens, it returns true for AND and false for OR. So
   /// with two flags where only one matches, AND gives false and OR gives true. An empty list, or
   /// no registry, gives true for AND and false for OR.
   /// </summary>
   public bool CheckFlags()
   {
      if (TPSingleton<GameFlags>.Get(true) != null)
      {
         GameFlag flag;
         for (int i = 0; i < _flagsData.Count; i++)
         {
            flag = TPSingleton<GameFlags>.Get(false).GetFlag(_flagsData[i]._FlagId);

            // A stored id that does not resolve is skipped, as in Awake.
            if (flag == null)
            {
               continue;
            }

            if (flag.value == _flagsData[i]._NeedsToBeTrue)
            {
               if (_onlyOneNeeded)
               {
                  return true;
               }
            }
            else
            {
               if (!_onlyOneNeeded)
               {
                  return false;
               }
            }
         }
      }

      return !_onlyOneNeeded;
   }

   private void OnFlagValueChanged(bool val)
   {
      // The val argument is ignored, because one flag's value alone cannot decide an AND or OR
      // list, so the whole list is rechecked.
      bool enable = CheckFlags();
      gameObject.SetActive(enable);

      if (_extendedDebug.Logs)
      {
         if (TPSingleton<GameFlags>.Get(false)._IsInited)
         {
            if (!DBG_DisableFlagEventLogs)
            {
               TPDebug.Log(string.Format("OnFlagValueChanged => {0}", enable), this);
            }
         }
      }

      if (_myEntity != null)
      {
         _myEntity.OnEntityFlagValueChanged(enable);
      }
   }

   public void DebugShowMyEntityInstantly()
   {
      if (_myEntity != null)
      {
         (_myEntity as CampEntity).DebugAppearInstantly();
      }
   }

   [ContextMenu("Toggle flag(s)")]
   public void DBG_ToggleFlags()
   {
      // Flips the current outcome by forcing every listed flag to match or to mismatch.
      DBG_Enable(!CheckFlags());
   }

   public void DBG_Enable(bool enable)
   {
      GameFlag flag;
      for (int i = 0; i < _flagsData.Count; i++)
      {
         flag = TPSingleton<GameFlags>.Get(false).GetFlag(_flagsData[i]._FlagId);

         if (flag == null)
         {
            TPDebug.LogError(string.Format("Error, flag {0} doesn't exist", _flagsData[i]._FlagId), null);
            continue;
         }

         // Each assignment goes through the flag setter, so every flag that actually changes
         // triggers OnFlagValueChanged again.
         flag.value = (enable) ? _flagsData[i]._NeedsToBeTrue : !_flagsData[i]._NeedsToBeTrue;
      }

      if (enable)
      {
         DebugShowMyEntityInstantly();
      }
   }

   /// <summary>
   /// Static, so it silences these logs for every FlaggedElement at once.
   /// </summary>
   public static bool DBG_DisableFlagEventLogs = false;

   [System.Serializable]
   public class FlaggedElementDebug
   { }
}
