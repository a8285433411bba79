/*
 * Stores a fire intensity as a whole number from 0 to 100, notifies listeners when it changes, and
 * adds an effects log entry on every assignment. Load and the debug command both go through the
 * Value setter, so they get the same rounding, clamping and logging.
 */
using CydaRex;
using UnityEngine;

public class FireIntensityManager : TPSingleton<FireIntensityManager>
{
   public  FireIntensityManagerDebug CustomDebug;
   [SerializeField]
   private float _value = -1f;
   private FloatEvent _onFireIntensityChanged;

   public void Load(float fireIntensity)
   {
      Value = fireIntensity;
   }

   public float Value
   {
      get
      {
         return _value;
      }

      set
      {
         float lastValue = _value;
         // Rounds before clamping: 42.6 gives 43, 150 gives 100 and -3 gives 0. Mathf.Round sends
         // halves to the even number, so 2.5 gives 2.
         _value = Mathf.Clamp(Mathf.Round(value), 0, 100);

         if (_value != lastValue)
         {
            _OnFireIntensityChanged.Invoke(_value);
         }
         // Logged even when the value did not change, with both values rounded to int. On the
         // first assignment the old value is -1.
         TPSingleton<EffectsLog>.Get(false).AddDynamicLogEntry( new DLE_FireIntensityOffset(null, Mathf.RoundToInt( lastValue), Mathf.RoundToInt( _value)));
      }
   }

   public FloatEvent _OnFireIntensityChanged
   {
      get
      {
         if (_onFireIntensityChanged == null)
         {
            _onFireIntensityChanged = new FloatEvent();
         }
         return _onFireIntensityChanged;
      }
   }

   public bool _IsFireIntensityFull
   {
      get
      {
         return Value == 100;
      }
   }

   public bool _IsFireLit
   {
      get
      {
         return Value > 0;
      }
   }

   protected override void DebugInputs()
   {
      base.DebugInputs();
   }

   [ContextMenu("Set Fire To Max")]
   public void DBG_SetFireToMax()
   {
      TPDebug.Log("--Debug Command-- Set Fire To Max", this);
      Value = 100;
   }

   [System.Serializable]
   public class FireIntensityManagerDebug
   {
      public float IntensityToAdd = 1f;
   }
}
