/*
 * Base class for widgets that show a difficulty setting. Init binds the first non-null
 * DifficultyManager and then calls Init_Internal, which subscribes to DifficultyChanged; overrides
 * must call the base method to keep that subscription.
 */
namespace TP.UI
{
    using UnityEngine;
    using Sirenix.OdinInspector;

    public abstract class DifficultySettingDisplay : TPBehavior
    {
        [SerializeField, PropertyOrder(1), BoxGroup("Settings", true, false, -2)] protected bool _endlessModeOnly;

        [SerializeField, FoldoutGroup("Refs", -1)] protected Notification _endlessModeOnlyNotification;

        protected DifficultyManager _difficultyManager;

        public void Init(DifficultyManager difficultyManager)
        {
            // Once a manager is bound, later calls are ignored.
            if (_difficultyManager == null &&
                difficultyManager != null)
            {
                _difficultyManager = difficultyManager;

                Init_Internal();
            }
        }

        public virtual void SetGameMode(E_GameMode gameMode)
        {
            // The notification value is 1 when the setting is endless-only and the mode is not
            // Endless, and 0 otherwise.
            _endlessModeOnlyNotification.Value = _endlessModeOnly && gameMode != E_GameMode.Endless ? 1 : 0;
        }

        protected virtual void Init_Internal()
        {
            _difficultyManager.DifficultyChanged += this.DifficultyManager_DifficultyChanged;
        }

        protected abstract void DifficultyManager_DifficultyChanged(DifficultyManager source, int difficulty);
	}
}
