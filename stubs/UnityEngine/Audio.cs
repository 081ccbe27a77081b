// Stand-in for Unity's engine: AudioClip and AudioSource (plays nothing, keeps what is playing).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip() { }
        public float length { get { return 1f; } }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1f;
        bool m_Playing;
        float m_Start;

        // A clip that does not loop is over after its length (real time).
        public bool isPlaying
        {
            get { return m_Playing && clip != null && (loop || Time.unscaledTime - m_Start < clip.length); }
        }
        public void Play() { m_Playing = true; m_Start = Time.unscaledTime; }
        public void Stop() { m_Playing = false; }
        public void Pause() { m_Playing = false; }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }
}
