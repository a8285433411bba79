/*
 * A toggle button that stands for one difficulty index of a DifficultyManager.
 * SetDifficultyManager subscribes to the manager's DifficultyChanged event, and also to
 * CustomSettingsReloaded for index -1, and then redraws the button. Each event and each
 * localization change calls Refresh, which updates the name and the checked state. Clicking asks
 * the manager for this difficulty.
 */
namespace TP.UI
{
    using UnityEngine;

    [RequireComponent(typeof(UIToggle))]
    public class DifficultyBtn : TPBehavior
    {
        public DifficultyBtnDebug CustomDebug;
        [SerializeField] protected int _difficultyIndex = 0;
        [SerializeField] protected UILabel _nameLbl;
        [SerializeField] protected UIToggle _toggle;

        private DifficultyManager _difficultyManager;

        protected void OnDestroy()
        {
            // Passing null unsubscribes this button from the current manager's events.
            SetDifficultyManager(null);
        }

        public void SetDifficultyManager(DifficultyManager difficultyManager)
        {
            // Passing the same manager again does nothing, so handlers are never added twice; the
            // old manager is unsubscribed before the new one is stored.
            if (_difficultyManager != difficultyManager)
            {
                if (_difficultyManager != null)
                {
                    _difficultyManager.DifficultyChanged -= DifficultyManager_DifficultyChanged;
                    if (_difficultyIndex == -1)
                    {
                        _difficultyManager.CustomSettingsReloaded -= DifficultyManager_SavedCustomSettingsRefreshed;
                    }
                }

                _difficultyManager = difficultyManager;
                
                if (_difficultyManager != null)
                {
                    _difficultyManager.DifficultyChanged += DifficultyManager_DifficultyChanged;
                    if (_difficultyIndex == -1)
                    {
                        _difficultyManager.CustomSettingsReloaded += DifficultyManager_SavedCustomSettingsRefreshed;
                    }

                    Refresh();
                }
            }
        }

        public void Refresh()
        {
            _nameLbl.text = DifficultyManager.GetDifficultyDisplayName(_difficultyIndex);
            // The toggle is set without notifying listeners, so redrawing does not raise its
            // change events.
            _toggle.Set(_difficultyManager.Difficulty == _difficultyIndex, false);
        }

        public void OnClick()
        {
            _difficultyManager.Difficulty = _difficultyIndex;

            // If index -1 was requested but the manager still reports another difficulty
            // afterwards, the difficulty popup is shown instead.
            if (_difficultyIndex == -1 && 
                _difficultyManager.Difficulty != _difficultyIndex)
            {
                TPSingleton<MenuLogic>.Get()._DifficultyPopup.Display();
            }
        }

        private void OnLocalize()
        {
            this.Refresh();
        }

        private void OnTooltip(bool show)
        {
            if (show) UITooltip.Show(_difficultyManager.GetTooltip(_difficultyIndex));
            else UITooltip.Hide(); 
        }

        private void DifficultyManager_DifficultyChanged(DifficultyManager source, int difficulty)
        {
            this.Refresh();
        }

        private void DifficultyManager_SavedCustomSettingsRefreshed(DifficultyManager difficultyManager)
        {
            this.Refresh();
        }

        protected override void DebugInputs()
        {
            base.DebugInputs();
        }

        [System.Serializable]
        public class DifficultyBtnDebug
        { }
    }
}
