/*
 * Shows a logged error message in a text field that reverts any edit, and on OK runs the follow-up
 * chosen at Display time. Visibility is the active state of the first child; the component's
 * enabled flag is switched with it, so Update only resizes the collider while the popup shows.
 */
using UnityEngine;


namespace DeadIn
{
    public class FatalErrorPopup : TPBehavior
    {
        #region NESTED TYPES
        /// <summary>
        /// Follow-up chosen per Display call and run by Hide; Nothing just closes the popup.
        /// </summary>
        public enum E_ActionOnHide
        {
            Nothing,
            QuitToMainMenu,
            Quit,
            SaveAndQuitToMainMenu,
        }
        #endregion NESTED TYPES

        #region EXPOSED MEMBERS
        [SerializeField]
        protected UIWidget _background;
        [SerializeField]
        protected
        UIInput _inputField;
        [SerializeField]
        protected UIButton _okButton;
        #endregion EXPOSED MEMBERS

        #region MANAGED MEMBERS
        protected E_ActionOnHide _actionOnHide = E_ActionOnHide.Nothing;
        /// <summary>
        /// Kept so OnInputFieldChange can put the text back after any edit.
        /// </summary>
        protected string _message = string.Empty;
        #endregion MANAGED MEMBERS

        #region ACCESSORS
        /// <summary>
        /// Reads the first child's active state, so the object needs at least one child.
        /// </summary>
        public bool _Displayed { get { return transform.GetChild(0).gameObject.activeSelf; } }
        #endregion ACCESSORS

        //  -------------------------------    METHODS D    -----------------------------------
        /** Debug error to log and display an small error popup on screen **/
        public void Display(string message, E_ActionOnHide actionOnHide)
        {
            _message = message;
            _actionOnHide = actionOnHide;
            _inputField.Set(message, false);
            TPDebug.LogError(message, null);

            enabled = true;
            transform.GetChild(0).gameObject.SetActive(true);
        }

        public void Hide()
        {
            enabled = false;
            transform.GetChild(0).gameObject.SetActive(false);
            // The two main-menu cases differ only in the flag passed to Logic.Quit: true for
            // SaveAndQuitToMainMenu, false for QuitToMainMenu.
            switch(_actionOnHide)
            {
                case E_ActionOnHide.Quit:
                    Application.Quit();
                    break;
                case E_ActionOnHide.QuitToMainMenu:
                    TPSingleton<Logic>.Get(false).Quit(false);
                    break;
                case E_ActionOnHide.SaveAndQuitToMainMenu:
                    TPSingleton<Logic>.Get(false).Quit(true);
                    break;
            }
        }

        #region MONOBEHAVIOUR
        protected override void Awake()
        {
            base.Awake();
            if(_okButton != null)
                _okButton.onClick.Add(new EventDelegate(OnOKButtonClicked));
            if(_inputField != null)
                _inputField.onChange.Add(new EventDelegate(OnInputFieldChange));

            //Should not be displayed by default
            enabled = false;
            transform.GetChild(0).gameObject.SetActive(false);
        }

        protected override void Update()
        {
            base.Update();
            // Set every frame, and the input's BoxCollider is resized to the background, so the
            // clickable area follows the background's size and center.
            _inputField.label.supportEncoding = true;

            BoxCollider boxCollider = _inputField.GetComponent<BoxCollider>();
            if(boxCollider != null && _background != null)
            {
                boxCollider.size = _background.localSize;
                boxCollider.center = _background.localCenter;
            }
        }
        #endregion MONOBEHAVIOUR

        //  -------------------------------    CALLBACKS    -----------------------------------
        private void OnInputFieldChange()
        {
            // Writing the stored message back on every change undoes user edits, leaving the field
            // read-only in effect.
            _inputField.Set(_message, false);
        }
        protected void OnOKButtonClicked()
        {
            Hide();
        }
    }
}
