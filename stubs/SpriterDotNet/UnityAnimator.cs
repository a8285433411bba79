// Stand-in for SpriterDotNetUnity's UnityAnimator: the Spriter animator of a Unity object, with
// sprites and audio clips as its sprite and sound types. Everything it does is in the Animator
// base.
using SpriterDotNet;
using UnityEngine;

namespace SpriterDotNetUnity
{
    public class UnityAnimator : Animator<Sprite, AudioClip>
    {
        internal UnityAnimator()
        {
        }
    }
}
