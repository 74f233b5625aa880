// Stand-in for Unity's audio: AudioClip, AudioSource. Nothing is heard; every start of a sound is
// logged ("Sound: <clip name>") and a source plays for its clip's length in game time.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        float m_Length = 1f;

        // A blank placeholder (what Resources.Load hands out for art): one second long.
        public AudioClip() { }

        public float length { get { return m_Length; } }
    }

    public class AudioSource : Behaviour
    {
        bool m_Playing;
        float m_StartTime;
        float m_OneShotEnd = float.NegativeInfinity;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }

        bool CanPlay
        {
            get
            {
                if (enabled && gameObject.activeInHierarchy) return true;
                Debug.LogWarning("Can not play a disabled audio source");
                return false;
            }
        }

        public void Play()
        {
            if (!CanPlay) return;
            if (clip == null) return;
            m_Playing = true;
            m_StartTime = Time.time;
            Engine.Log("Sound: " + clip.name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (!CanPlay) return;
            if (clip == null) return;
            float end = Time.time + clip.length;
            if (end > m_OneShotEnd) m_OneShotEnd = end;
            Engine.Log("Sound: " + clip.name);
        }

        public void Stop()
        {
            m_Playing = false;
            m_OneShotEnd = float.NegativeInfinity;
        }

        public bool isPlaying
        {
            get
            {
                if (this == null || !enabled || !gameObject.activeInHierarchy) return false;
                if (Time.time < m_OneShotEnd) return true;
                if (!m_Playing || clip == null) return false;
                return loop || Time.time - m_StartTime < clip.length;
            }
        }
    }
}
