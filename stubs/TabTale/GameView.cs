// Stand-in for TabTale.GameView (the publisher's SDK): the view base of the game's scripts. When it wakes it is
// injected (strange View) and registers (OnRegister, which adds its listeners), so every view of an object
// listens before any of them starts; on OnDestroy it unregisters (OnUnRegister, which removes them).
using strange.extensions.mediation.impl;

namespace TabTale
{
    public class GameView : View
    {
        bool m_Registered;

        protected override void Awake()
        {
            base.Awake();
            m_Registered = true;
            OnRegister();
        }

        protected override void OnDestroy()
        {
            if (m_Registered)
            {
                m_Registered = false;
                OnUnRegister();
            }
            base.OnDestroy();
        }

        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        protected virtual void OnRegister() => AddListeners();
        protected virtual void OnUnRegister() => RemoveListeners();
        protected virtual void AddListeners() { }
        protected virtual void RemoveListeners() { }
    }
}
