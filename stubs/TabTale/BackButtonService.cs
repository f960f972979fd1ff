// Stand-in for the back button of TabTale's SDK: a back key press goes to the listeners, the one added last
// first, until one handles it. The player presses the key (PressBack).
using System.Collections.Generic;

namespace TabTale
{
    public interface IBackButtonListener
    {
        bool HandleBackButtonPress();
    }

    public class BackButtonService
    {
        static BackButtonService s_Current;
        readonly List<IBackButtonListener> m_Listeners = new List<IBackButtonListener>();

        public BackButtonService() { s_Current = this; }

        public void AddListener(IBackButtonListener listener)
        {
            m_Listeners.Remove(listener);
            m_Listeners.Add(listener);
        }

        public void RemoveListener(IBackButtonListener listener) => m_Listeners.Remove(listener);

        /// <summary>The back key; false when no listener handled it.</summary>
        public static bool PressBack()
        {
            if (s_Current == null) return false;
            for (int i = s_Current.m_Listeners.Count - 1; i >= 0; i--)
                if (i < s_Current.m_Listeners.Count && s_Current.m_Listeners[i].HandleBackButtonPress()) return true;
            return false;
        }
    }
}
