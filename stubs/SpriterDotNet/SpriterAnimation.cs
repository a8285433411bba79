// Stand-in for SpriterDotNet's SpriterAnimation: one named animation of a Spriter entity. The
// animation's frames are art, so here it is its name only.
namespace SpriterDotNet
{
    public class SpriterAnimation
    {
        public string Name;

        internal SpriterAnimation(string name)
        {
            Name = name;
        }
    }
}
