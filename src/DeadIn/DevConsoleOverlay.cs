/*
 * Toggles the _overlay sprite to match the visible flag raised by the DevConsoleHolder singleton's
 * Displayed event; the handler is attached in Awake and detached in OnDestroy when Get(true)
 * yields an instance.
 */
using UnityEngine;


namespace DeadIn
{
    public class DevConsoleOverlay : TPBehavior
    {
        #region EXPOSED MEMBERS
        public UISprite _overlay;
        #endregion EXPOSED MEMBERS

        #region MANAGED MEMBERS
        #region MONOBEHAVIOUR
        protected override void Awake()
        {
            base.Awake();

            if(TPSingleton<DevConsoleHolder>.Get(true))
                TPSingleton<DevConsoleHolder>.Get(false).Displayed += OnDebugConsoleDisplayed;
        }

        protected void OnDestroy()
        {
            // Detaching keeps the holder from calling into this component once it is destroyed.
            if(TPSingleton<DevConsoleHolder>.Get(true))
                TPSingleton<DevConsoleHolder>.Get(false).Displayed -= OnDebugConsoleDisplayed;
        }
        #endregion MONOBEHAVIOUR

        //  -------------------------------    CALLBACKS    ----------------------------------
        protected void OnDebugConsoleDisplayed(bool visible)
        {
            _overlay.enabled = visible;
        }
        #endregion MANAGED MEMBERS
    }
}
