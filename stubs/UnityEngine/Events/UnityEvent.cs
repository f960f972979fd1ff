// Stand-in for UnityEngine.Events (Unity engine): events that call their listeners in the order they were added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        readonly List<Action<T0>> m_Listeners = new List<Action<T0>>();

        public void AddListener(Action<T0> call) => m_Listeners.Add(call);
        public void RemoveListener(Action<T0> call) => m_Listeners.Remove(call);
        public void RemoveAllListeners() => m_Listeners.Clear();

        public void Invoke(T0 arg)
        {
            foreach (Action<T0> call in m_Listeners.ToArray()) call(arg);
        }
    }
}
