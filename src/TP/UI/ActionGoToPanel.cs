/*
 * Switches from one NGUI panel to another after an optional delay. GoToPanel, usually called from
 * a button, only records the current time, and Update calls GoToPanelNow once Delay seconds have
 * passed. The panel to close fades out through its TweenAlpha and is deactivated when that fade
 * ends, or is deactivated at once if it has no tween. The target panel is activated and faded in.
 * _activationTime holds the state: -1 means ready, a non-negative value means a request is
 * pending, and -2 means the switch has already happened.
 */
namespace TP.UI
{
    using System;
    using UnityEngine;

    public class ActionGoToPanel : TPBehavior
    {
        public UIPanel TargetPanel;
        public float Delay = 0f;
        public UIPanel OptionnalPanelToClose;
        private UIPanel _panelToClose;
        public ActionGoToPanelDebug CustomDebug;
        /// <summary>
        /// Set back to -1 by OnEnable, and also by any GoToPanelNow whose target panel contains
        /// this component, which lets it fire again.
        /// </summary>
        public float _activationTime
        {
            get; set;
        }

        protected override void Awake()
        {
            base.Awake();
            this._activationTime = -1f;
            if (OptionnalPanelToClose != null)
            {
                this._panelToClose = this.OptionnalPanelToClose;
            }
            else
            {
                // Without an explicit panel, the UIPanel on this same object is the one closed.
                this._panelToClose = this.GetComponent<UIPanel>();
            }
        }

        protected override void Update()
        {
            base.Update();
            // Example: GoToPanel at Time.time 3.0 with Delay 0.5 fires on the first frame where
            // Time.time reaches 3.5. The values -1 and -2 both fail the first test, so the switch
            // never repeats on its own.
            if (this._activationTime >= 0f &&
                Time.time >= this._activationTime + this.Delay)
            {
                this.GoToPanelNow();
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            this._activationTime = -1f;
        }

        /// <summary>
        /// Can be called from Std Button
        /// </summary>
        public void GoToPanel()
        {
            // Ignores further calls while a request is pending or after it has fired.
            if (this._activationTime != -1f)
            {
                return;
            }

            this._activationTime = Time.time;
        }

        private void GoToPanelNow()
        {
            TweenAlpha panelToCloseTween = this._panelToClose != null
                ? this._panelToClose.GetComponent<TweenAlpha>() : null;
            TweenAlpha targetPanelTween = this.TargetPanel != null
                ? this.TargetPanel.GetComponent<TweenAlpha>() : null;

            if (panelToCloseTween != null)
            {
                panelToCloseTween.PlayReverse();
                panelToCloseTween.ResetToBeginning();
                // The callback hides the closed panel only after the reverse fade has finished.
                panelToCloseTween.SetOnFinished
                (
                    delegate { this._panelToClose.gameObject.SetActive(false); }
                );
                panelToCloseTween.PlayReverse();
            }
            else if (this._panelToClose != null)
            {
                this._panelToClose.gameObject.SetActive(false);
            }

            if (targetPanelTween != null)
            {
                // Re-arms every ActionGoToPanel under the panel being shown, because they may
                // still be at -2 from an earlier use.
                ActionGoToPanel[] actionGoToPanels =
                    targetPanelTween.GetComponentsInChildren<ActionGoToPanel>();
                if (actionGoToPanels != null)
                {
                    for (int idx = 0; idx < actionGoToPanels.Length; ++idx)
                    {
                        actionGoToPanels[idx]._activationTime = -1f;
                    }
                }
                
                this.TargetPanel.alpha = targetPanelTween.from;

                // Removes any deactivate callback left from an earlier time this panel was faded
                // out, so fading it in does not hide it again.
                targetPanelTween.onFinished.Clear();
                targetPanelTween.PlayForward();
            }
            this.TargetPanel.gameObject.SetActive(true);

            // Marks this action as fired so that Update stops calling this method.
            this._activationTime = -2f;
        }

        protected override void DebugInputs()
        {
            base.DebugInputs();
        }

        [Serializable]
        public class ActionGoToPanelDebug
        {}
	}
}
