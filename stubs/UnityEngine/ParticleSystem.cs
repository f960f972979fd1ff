// Stand-in for UnityEngine.ParticleSystem (Unity engine): no particles are drawn; a system plays from Play (or
// from its object waking, when playOnAwake) for its duration, or until Stop when it loops.
namespace UnityEngine
{
    public sealed class ParticleSystem : MonoBehaviour
    {
        float m_Start = float.NegativeInfinity;
        bool m_Playing;

        public float duration { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;

        void OnEnable()
        {
            if (playOnAwake) Play();
        }

        public void Play()
        {
            m_Playing = true;
            m_Start = Time.time;
        }

        public void Stop() => m_Playing = false;

        /// <summary>Runs the system on by t seconds at once.</summary>
        public void Simulate(float t)
        {
            if (!m_Playing) Play();
            m_Start -= t;
        }

        public bool isPlaying => m_Playing && (loop || Time.time - m_Start < duration);
        public bool IsAlive() => isPlaying;
    }
}
