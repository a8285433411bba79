/*
 * Holds one fast-forward on/off state and a lock that decides whether callers may change it,
 * raising an event whenever either value actually changes. SetFastForward respects the lock unless
 * forced. Setting AllowChange to false always switches fast-forward off through that forced path,
 * so a locked manager never stays in fast-forward.
 */
using System;
using CydaRex;
using UnityEngine;

public class FastForwardManager : TPSingleton<FastForwardManager>
{
   protected bool _fastForward;
   public bool _FastForward
   {
      get
      {
         return _fastForward;
      }
   }

   private BoolEvent _onFastForwardChanged;
   public BoolEvent _OnFastForwardChanged
   {
      get
      {
         // Created on first access, so subscribers and Invoke calls never see a null event.
         if (_onFastForwardChanged == null)
         {
            _onFastForwardChanged = new BoolEvent();
         }
         return _onFastForwardChanged;
      }
   }

   /// <summary>
   /// Returns the resulting state, not whether the request succeeded. For example, with the lock
   /// off and force false, SetFastForward(true) leaves the state false and returns false.
   /// </summary>
   public bool SetFastForward(bool fastForward, bool force = false)
   {
      if (_allowChange || force)
      {
         if (fastForward != _fastForward)
         {
            _fastForward = fastForward;
            _OnFastForwardChanged.Invoke(_fastForward);
         }
      }

      return _fastForward;
   }

   protected     bool      _allowChange    = true;
   private BoolEvent _onAllowChangeChanged;
   public BoolEvent _OnAllowChangeChanged
   {
      get
      {
         if (_onAllowChangeChanged == null)
         {
            _onAllowChangeChanged = new BoolEvent();
         }
         return _onAllowChangeChanged;
      }
   }

   public bool AllowChange
   {
      get
      {
         return _allowChange;
      }

      set
      {
         if (_allowChange != value)
         {
            _allowChange = value;
            _OnAllowChangeChanged.Invoke(_allowChange);
         }

         // Runs on every false assignment, even when the lock was already off. The forced call
         // only raises an event if fast-forward was on. The allow-change event fires before the
         // fast-forward one.
         if (!_allowChange)
         {
            SetFastForward(false, true);
         }
      }
   }

   [Serializable]
   public class FastForwardManagerDebug
   {
   }

   [Space(10f)]
   public FastForwardManagerDebug DbgDataFastForwardManager;

   protected override void DebugInputs()
   {
      base.DebugInputs();
   }
}
