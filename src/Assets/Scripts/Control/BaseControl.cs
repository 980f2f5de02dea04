/*
 * Base for panel controllers: Awake caches the facade singleton and its player manager for
 * subclasses, and the virtual lifecycle hooks do nothing until a subclass overrides them.
 */
using Manager;
using UnityEngine;

namespace Control
{
    public abstract class BaseControl : MonoBehaviour
    {
        protected GameFacade mFacade;
        protected PlayerManager mPlayerManager;
        private void Awake()
        {
            mFacade = GameFacade._Instance;
            mPlayerManager = mFacade.GetPlayerManager();
        }
        public virtual void OnStart() { }
        public virtual void OnUpdate() { }
        public virtual void Enanble() { }
        public virtual void Disable() { }
    }
}
