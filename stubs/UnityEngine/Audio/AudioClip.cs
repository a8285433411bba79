// Stand-in for UnityEngine.AudioClip: a sound asset. Sound is art, so a clip is blank: it has a
// name and a length in seconds (its data's, else a few seconds) and no samples.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        [SerializeField] private float m_Length = 3f;

        private AudioClip()
        {
        }

        public float length
        {
            get { return m_Length; }
        }
    }
}
