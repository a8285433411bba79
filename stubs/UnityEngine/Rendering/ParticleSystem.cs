// Stand-in for UnityEngine.ParticleSystem: an emitter with no particles drawn; Play and Stop
// switch it (and, with children, the emitters below it) on and off.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private bool m_Playing;

        public bool isPlaying
        {
            get { return m_Playing; }
        }

        public void Play(bool withChildren = true)
        {
            SetPlaying(true, withChildren);
        }

        public void Stop(bool withChildren = true)
        {
            SetPlaying(false, withChildren);
        }

        private void SetPlaying(bool playing, bool withChildren)
        {
            m_Playing = playing;
            if (!withChildren)
            {
                return;
            }
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
            {
                ps.m_Playing = playing;
            }
        }
    }
}
