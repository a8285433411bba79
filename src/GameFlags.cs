/*
 * Defines a boolean flag with a change event, and the registry that initialises, looks up and
 * cleans up all flags. Flags live in four data collections: GetFlag picks one by name prefix, and
 * DoForEachFlag visits all four in a fixed order. Init gives each flag either its saved value from
 * LoadedFlagValues or its start value, raising its change event either way, and only afterwards
 * marks the registry as inited. FlaggedElement checks _IsInited to decide whether to evaluate at
 * once or wait for these events. OnDestroy strips all subscribers from every flag.
 */
using System;
using UnityEngine;

[Serializable]
public class GameFlag
{
   public bool value
   {
      get
      {
         return _value;
      }
      set
      {
         // Assigning the current value is silent, so listeners only hear real changes.
         if (_value == value)
         {
            return;
         }
         _value = value;
         TriggerOnValueChanged();
      }
   }
   public bool ValueOnStart;
   protected bool _value;

   public GameFlag(bool valueOnStart = false)
   {
      ValueOnStart = valueOnStart;
   }

   public void Init()
   {
      // The backing field is first set to the opposite value, so the next assignment always counts
      // as a change and fires ValueChanged. For example, with ValueOnStart true, _value becomes
      // false and then value = true triggers. Load uses the same trick.
      _value = !ValueOnStart;
      value = ValueOnStart;
   }

   public void Load(bool loadedValue)
   {
      _value = !loadedValue;
      value = loadedValue;
   }

   public void Clean()
   {
      // Drops every subscriber at once, whoever added it.
      ValueChanged = null;
   }

   public event FlagDelegateValue ValueChanged;
   private void TriggerOnValueChanged()
   {
      if (ValueChanged != null)
      {
         ValueChanged(value);
      }
   }

   public delegate void FlagDelegate();
   public delegate void FlagDelegateValue(bool val);
}



public class GameFlags : TPSingleton<GameFlags>
{
   public GameFlagsDebug CustomDebug;

   public  bool _IsInited       { get; protected set; }
   /// <summary>
   /// Keyed by flag name and read only inside Init, so values added after Init are not applied.
   /// Entries whose names match no flag are never read.
   /// </summary>
   public System.Collections.Generic.Dictionary<string, bool> LoadedFlagValues = new System.Collections.Generic.Dictionary<string, bool>();

   protected override void Awake()
   {
      base.Awake();
      _IsInited = false;
   }

   protected void OnDestroy()
   {
      DoForEachFlag(
         delegate (string flagName, GameFlag flag)
         {
             if (flag != null)
             {
                if (_extendedDebug.Logs)
                {
                   TPDebug.Log(string.Format("cleaning flag {0}", flagName), null);
                }
                flag.Clean();
             }
         }
      );
   }

   public override void Init()
   {
      base.Init();

      DoForEachFlag(
         delegate (string flagName, GameFlag flag)
         {
            if (flag != null)
            {
               if (LoadedFlagValues.ContainsKey(flagName))
               {
                  flag.Load(LoadedFlagValues[flagName]);
               }
               else
               {
                  flag.Init();
               }
               

               if (_extendedDebug.Logs)
               {
                  TPDebug.Log(string.Format("-> {0} to {1}", flagName, flag.value), null);
               }
            }
         }
      );

      if (_extendedDebug.Logs)
      {
         Debug.Log("Flags init done\n------------------");
      }
      // Set only after all flags have fired, so listeners running during Init still see _IsInited
      // as false.
      _IsInited = true;
   }

   public void DoForEachFlag(System.Action<string, GameFlag> action)
   {
      DataCampEntitiesFlags.DoForEachFlag(action);
      DataQuestsFlags.DoForEachFlag(action);
      DataDialoguesFlags.DoForEachFlag(action);
      DataMiscFlags.DoForEachFlag(action);
   }

   public GameFlag GetFlag(string name)
   {
      // The prefix test is case-sensitive, and any name without a known prefix goes to the misc
      // flags. For example, "QUEST_X" is looked up among quest flags, while "quest_X" goes to
      // misc.
      if (name.StartsWith("CAMP_ENTITY_"))
      {
         return DataCampEntitiesFlags.GetFlag(name);
      }
      else if (name.StartsWith("QUEST_"))
      {
         return DataQuestsFlags.GetFlag(name);
      }
      else if (name.StartsWith("DIALOGUE_"))
      {
         return DataDialoguesFlags.GetFlag(name);
      }
      return DataMiscFlags.GetFlag(name);
   }

   public void AddCallbackToFlag(string flagName, GameFlag.FlagDelegateValue callback)
   {
      GameFlag flag = TPSingleton<GameFlags>.Get(false).GetFlag(flagName);
      if (flag == null)
      {
         TPDebug.LogError(string.Format("Couldn't find the flag \"{0}\" in GameFlags! Aborting...", flagName), this);
         return;
      }

      // Plain event semantics apply: adding the same callback twice makes it run twice, and each
      // removal takes away one copy.
      flag.ValueChanged += callback;
   }

   public void RemoveCallbackFromFlag(string flagName, GameFlag.FlagDelegateValue callback)
   {
      GameFlag flag = TPSingleton<GameFlags>.Get(false).GetFlag(flagName);
      if (flag == null)
      {
         TPDebug.LogError(string.Format("Couldn't find the flag \"{0}\" in GameFlags! Aborting...", flagName), this);
         return;
      }

      flag.ValueChanged -= callback;
   }

   protected override void DebugInputs()
   {
      base.DebugInputs();
   }

   #region DebugFuncs
   [ContextMenu("Toggle Given Flag")]
   void ToggleGivenFlag()
   {
      TPDebug.Log(string.Format("--Debug Command-- ToggleGivenFlag {0}", CustomDebug.FlagName), this);
      GameFlag flag = GetFlag(CustomDebug.FlagName);
      if (flag == null)
      {
         TPDebug.LogError(string.Format("Couldn't find the flag \"{0}\"! Aborting..", CustomDebug.FlagName), this);
         return;
      }
      // Goes through the setter, so every listener of the flag fires.
      flag.value = !flag.value;
   }

   [System.Serializable]
   public class GameFlagsDebug
   {
      public string FlagName;
   }
   #endregion
}
