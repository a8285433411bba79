// Stand-in for UnityEngine.MovieTexture: a video. Video is art, so the clip is blank: it is ready
// at once and has a duration (its data's, else a few seconds). After Play it is playing on the
// engine's clock (Time.time) until the duration has passed, unless it loops; Stop ends it.
namespace UnityEngine
{
    public class MovieTexture : Texture
    {
        [SerializeField] private float m_Duration = 5f;
        [SerializeField] private bool m_Loop;

        private bool m_Playing;
        private float m_PlayStart;

        private MovieTexture()
        {
        }

        // Seconds; settable on the stand-in so a host or test can give a blank clip its length.
        public float duration
        {
            get { return m_Duration; }
            set { m_Duration = value; }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public bool isReadyToPlay
        {
            get { return true; }
        }

        public bool isPlaying
        {
            get { return m_Playing && (m_Loop || Time.time < m_PlayStart + m_Duration); }
        }

        public void Play()
        {
            if (!isPlaying)
            {
                m_PlayStart = Time.time;
            }
            m_Playing = true;
        }

        public void Stop()
        {
            m_Playing = false;
        }
    }
}
