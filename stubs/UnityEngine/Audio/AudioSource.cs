// Stand-in for UnityEngine.AudioSource: plays clips on the engine's clock, silently. After Play it
// is playing until its clip's length has passed (for ever when it loops); PlayOneShot plays a clip
// over it for that clip's length; Stop, or disabling the source, ends both.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private float m_Volume = 1f;
        [SerializeField] private bool m_Loop;
        [SerializeField] private float m_PanStereo;

        private bool m_Playing;
        private float m_PlayStart;
        private float m_OneShotsEnd = float.NegativeInfinity;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public float panStereo
        {
            get { return m_PanStereo; }
            set { m_PanStereo = Mathf.Clamp(value, -1f, 1f); }
        }

        public bool isPlaying
        {
            get
            {
                if (!isActiveAndEnabled)
                {
                    return false;
                }
                if (Time.time < m_OneShotsEnd)
                {
                    return true;
                }
                if (!m_Playing || m_Clip == null)
                {
                    return false;
                }
                return m_Loop || Time.time < m_PlayStart + m_Clip.length;
            }
        }

        // Plays the clip from its start; nothing plays without a clip or on an inactive source.
        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            m_Playing = m_Clip != null;
            m_PlayStart = Time.time;
        }

        public void Stop()
        {
            m_Playing = false;
            m_OneShotsEnd = float.NegativeInfinity;
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null || !isActiveAndEnabled)
            {
                return;
            }
            float end = Time.time + clip.length;
            if (end > m_OneShotsEnd)
            {
                m_OneShotsEnd = end;
            }
        }

        // Called by the engine when the source or its object is disabled.
        private void OnDisable()
        {
            Stop();
        }
    }
}
