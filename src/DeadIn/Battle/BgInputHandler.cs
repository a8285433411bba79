using UnityEngine.EventSystems;
using UnityEngine;

namespace DeadIn.Battle
{
    public class BgInputHandler : TPBehavior, IPointerClickHandler
    {
        [System.Serializable]
        public class BgInputHandlerDebug
        {
        }

        [Space(10)]
        public BgInputHandlerDebug DbgDataBgInputHandler;

        public void OnPointerClick(PointerEventData eventData)
        {
            // Only the left button passes true; right and middle clicks both pass false.
            TPSingleton<BattleManager>.Get().OnBgClicked(eventData.button
                        == PointerEventData.InputButton.Left);
        }

        protected override void DebugInputs()
        {
            base.DebugInputs();
        }
    }
}
