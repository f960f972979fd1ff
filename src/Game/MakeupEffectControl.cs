/*
 * Gathers the child makeup effect items at start into near and far lookups keyed by category. It
 * also records a camera state that is set from outside, and plays a particle effect when asked.
 */
using ZenmeNia;
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    public class MakeupEffectControl : MonoBehaviour
    {
        private MakeupEffectState m_CameraState;
        private Dictionary<TallenorMakeupCategory, MakeupEffectItem> m_EffectDict_Near;
        private Dictionary<TallenorMakeupCategory, MakeupEffectItem> m_EffectDict_Far;

        [SerializeField]
        private ParticleSystem m_Particle;
        private void Start()
        {
            m_EffectDict_Near = new Dictionary<TallenorMakeupCategory, MakeupEffectItem>();
            m_EffectDict_Far = new Dictionary<TallenorMakeupCategory, MakeupEffectItem>();
            // Searches this object and its active children. A child whose state is neither Near
            // nor Far goes into neither map.
            var effects = GetComponentsInChildren<MakeupEffectItem>();
            foreach (var e in effects)
            {
                if (e.state == MakeupEffectState.Far)
                {
                    // Dictionary.Add throws when two items share a category in the same state, so
                    // each category appears at most once per map.
                    m_EffectDict_Far.Add(e.category, e);
                }
                else if (e.state == MakeupEffectState.Near)
                {
                    m_EffectDict_Near.Add(e.category, e);
                }
            }
        }
        public void SetCameraState(MakeupEffectState state)
        {
            m_CameraState = state;
        }


        public void Play(TallenorMakeupCategory category)
        {
             // Plays the particle system assigned in the inspector, so that field must be set
             // there.
             m_Particle.Play();
        }

    }
}
