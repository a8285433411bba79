// Part of the DOTween stand-in: the component on the hidden "[DOTween]" object; the engine calls
// its Update each frame, which advances the live tweens by Time.deltaTime.
using UnityEngine;

namespace DG.Tweening
{
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            TweenManager.Update(Time.deltaTime);
        }

        private void OnDestroy()
        {
            TweenManager.ComponentDestroyed(this);
        }
    }
}
