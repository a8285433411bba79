/*
 * Context-menu tool that scales the size and offset of each BoxCollider2D on this GameObject by
 * Ratio.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace DeadIn
{
    public class CharactersCollidersResizer : TPBehavior
    {
        [Space(10)]
        public CharactersCollidersResizerDebug DbgDataCharactersCollidersResizer;

        [FormerlySerializedAs("_ratio")]
        public float Ratio = .45f;

        [ContextMenu("Resize colliders")]
        public void Execute()
        {
            // GetComponents looks only at this GameObject, so colliders on child objects are not
            // resized.
            var colliders = GetComponents<BoxCollider2D>();

            foreach (var c in colliders)
            {
                // Scaling multiplies the current values, so it compounds: running it twice with
                // 0.45 leaves colliders at about 0.2 of their starting size and offset.
                c.size *= Ratio;
                c.offset *= Ratio;
            }
        }

        #region Inputs (Debug)

        protected override void DebugInputs()
        {
            base.DebugInputs();
        }

        #endregion

        [System.Serializable]
        public class CharactersCollidersResizerDebug
        {
        }
    }
}
