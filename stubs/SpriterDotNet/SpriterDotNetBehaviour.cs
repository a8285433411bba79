// Stand-in for SpriterDotNetUnity's SpriterDotNetBehaviour: the component that shows a Spriter
// animation. It holds the tint, sorting layer and order that its sprites would be drawn with (no
// renderer here) and its animator, which exists from the first time it is asked for, so a fresh
// copy of a prefab can be told which animation to play at once.
using System;
using UnityEngine;

namespace SpriterDotNetUnity
{
    public class SpriterDotNetBehaviour : MonoBehaviour
    {
        public Color Color = Color.white;
        public string SortingLayer = "Default";
        public int SortingOrder;

        [NonSerialized]
        private UnityAnimator _animator;

        public UnityAnimator Animator
        {
            get
            {
                if (_animator == null)
                {
                    _animator = new UnityAnimator();
                }
                return _animator;
            }
        }
    }
}
