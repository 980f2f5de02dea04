/*
 * Base class for tile event handlers. Awake caches the game facade and its player and event
 * managers, then calls InitEvent so each subclass fills its event list before any HandleEvent
 * call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Control
{
    public abstract class IHandleEvent : MonoBehaviour
    {
        protected Manager.GameFacade mFacade;
        protected Manager.PlayerManager playerManager;
        protected Manager.EventManager eventManager;
        /// <summary>
        /// Fetched from the facade on every access rather than stored.
        /// </summary>
        protected List<Global.JsonType.AttrLanguage> Language { get { return mFacade.GetAttrLanguagePack(); } }
        protected List<Action> eventList = new List<Action>();
        protected List<Action> mEvent { get { return eventList; } }
        public abstract void HandleEvent();
        private void Awake()
        {
            mFacade = Manager.GameFacade._Instance;
            playerManager = mFacade.GetPlayerManager();
            eventManager = mFacade.GetEventManager();
            InitEvent();
        }
        protected abstract void InitEvent();
    }
}
