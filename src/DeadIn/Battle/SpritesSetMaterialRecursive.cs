/*
 * Context-menu tool that assigns one material to the SpriteRenderers on this object and its
 * children. Execute returns without changes when no material has been set.
 */
using UnityEngine;

namespace DeadIn.Battle
{
    public class SpritesSetMaterialRecursive : TPBehavior
    {
        [SerializeField] private Material _newMat;

        [Space(10)]
        public CharactersCollidersResizerDebug DbgDataCharactersCollidersResizer;
        
        [ContextMenu("Set Material")]
        public void Execute()
        {
            if (_newMat == null)
                return;
            
            // By default GetComponentsInChildren includes this object's own renderer and skips
            // inactive children, so renderers under disabled objects keep their material.
            var sprites = GetComponentsInChildren<SpriteRenderer>();

            foreach (var c in sprites)
            {
                c.material = _newMat;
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
