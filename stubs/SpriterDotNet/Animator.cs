// Stand-in for SpriterDotNet's Animator<TSprite, TSound>: plays the named animations of a Spriter
// entity. The animation data (keys, sprites, sounds) is art that is not shipped, so an animation
// is known by its name: Play switches CurrentAnimation to the animation of that name, the same
// object each time the name comes back.
using System.Collections.Generic;

namespace SpriterDotNet
{
    public class Animator<TSprite, TSound>
    {
        private readonly Dictionary<string, SpriterAnimation> _animations = new Dictionary<string, SpriterAnimation>();

        /// <summary>The animation playing, null until the first Play.</summary>
        public SpriterAnimation CurrentAnimation { get; private set; }

        public void Play(string name)
        {
            SpriterAnimation animation;
            if (!_animations.TryGetValue(name, out animation))
            {
                animation = new SpriterAnimation(name);
                _animations.Add(name, animation);
            }
            CurrentAnimation = animation;
        }
    }
}
