// Stand-in for strange.extensions.mediation.impl.View (StrangeIoC): a MonoBehaviour whose [Inject] properties
// its context fills when it wakes, before its own code runs.
using strange.extensions.context.impl;
using UnityEngine;

namespace strange.extensions.mediation.impl
{
    public class View : MonoBehaviour
    {
        protected virtual void Awake() => Context.firstContext?.injectionBinder.Inject(this);
        protected virtual void Start() { }
        protected virtual void OnDestroy() { }
    }
}
