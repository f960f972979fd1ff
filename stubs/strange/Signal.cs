// Stand-in for strange.extensions.signal.impl (StrangeIoC): signals with 0 to 4 arguments. A listener is kept
// once however often it is added; AddOnce listeners are dropped after their first dispatch.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public abstract class BaseSignal
    {
        readonly List<(Delegate callback, bool once)> m_Listeners = new List<(Delegate, bool)>();

        protected void Add(Delegate callback, bool once)
        {
            // A callback that is already held is not added again, even in the other mode.
            // StrangeIoC keeps AddListener and AddOnce callbacks in separate lists.
            if (callback != null && !m_Listeners.Exists(l => l.callback.Equals(callback))) m_Listeners.Add((callback, once));
        }

        protected void Remove(Delegate callback) => m_Listeners.RemoveAll(l => l.callback.Equals(callback));

        public void RemoveAllListeners() => m_Listeners.Clear();

        protected void Invoke<T>(Action<T> call) where T : Delegate
        {
            // Callbacks run in the order they were added, with both kinds mixed together.
            // StrangeIoC runs every AddListener callback before any AddOnce one.
            foreach ((Delegate callback, bool once) in m_Listeners.ToArray())
            {
                if (once) m_Listeners.Remove((callback, once));
                call((T)callback);
            }
        }
    }

    public class Signal : BaseSignal
    {
        public void AddListener(Action callback) => Add(callback, false);
        public void AddOnce(Action callback) => Add(callback, true);
        public void RemoveListener(Action callback) => Remove(callback);
        public void Dispatch() => Invoke<Action>(c => c());
    }

    public class Signal<T> : BaseSignal
    {
        public void AddListener(Action<T> callback) => Add(callback, false);
        public void AddOnce(Action<T> callback) => Add(callback, true);
        public void RemoveListener(Action<T> callback) => Remove(callback);
        public void Dispatch(T a) => Invoke<Action<T>>(c => c(a));
    }

    public class Signal<T, U> : BaseSignal
    {
        public void AddListener(Action<T, U> callback) => Add(callback, false);
        public void AddOnce(Action<T, U> callback) => Add(callback, true);
        public void RemoveListener(Action<T, U> callback) => Remove(callback);
        public void Dispatch(T a, U b) => Invoke<Action<T, U>>(c => c(a, b));
    }

    public class Signal<T, U, V> : BaseSignal
    {
        public void AddListener(Action<T, U, V> callback) => Add(callback, false);
        public void AddOnce(Action<T, U, V> callback) => Add(callback, true);
        public void RemoveListener(Action<T, U, V> callback) => Remove(callback);
        public void Dispatch(T a, U b, V c3) => Invoke<Action<T, U, V>>(c => c(a, b, c3));
    }

    public class Signal<T, U, V, W> : BaseSignal
    {
        public void AddListener(Action<T, U, V, W> callback) => Add(callback, false);
        public void AddOnce(Action<T, U, V, W> callback) => Add(callback, true);
        public void RemoveListener(Action<T, U, V, W> callback) => Remove(callback);
        public void Dispatch(T a, U b, V c3, W d) => Invoke<Action<T, U, V, W>>(c => c(a, b, c3, d));
    }
}
