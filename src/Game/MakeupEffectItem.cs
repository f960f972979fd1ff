/*
 * Tags an effect with a makeup category and a near or far state, caches its own particle system in
 * Awake, and plays it if one exists.
 */
using ZenmeNia;
using UnityEngine;

namespace Game
{
    public class MakeupEffectItem : MonoBehaviour
    {
        public TallenorMakeupCategory category;
        public MakeupEffectState state;
        private ParticleSystem m_Particle;
        private void Awake()
        {
            m_Particle = GetComponent<ParticleSystem>();
        }
        public void Play()
        {
            if (m_Particle != null)
            {
                m_Particle.Play();
            }

        }
    }
}
