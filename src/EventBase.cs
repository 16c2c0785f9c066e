/*
 * Gives each event class T one shared, lazily made instance and one static listener delegate.
 * Trigger passes the instance it is called on to every listener. Statics are kept per closed
 * generic type, so NotifyUserCrashEnemy and NotifyUserKillEnemy have separate listeners.
 */
using System;

namespace GameEvent
{
    /// <summary>
    /// Typed event. Listeners are a multicast delegate, so adding or removing one during Trigger
    /// only affects later triggers.
    /// </summary>
    public class EventBase<T> where T : EventBase<T>, new()
    {
        private static T _defaultInstance;
        private static Action<T> listeners;

        public static T defaultInstance
        {
            get
            {
                if(_defaultInstance == null)
                {
                    _defaultInstance = new T();
                }
                return _defaultInstance;
            }
        }

        /// <summary>
        /// A fresh instance still reaches the same static listeners as defaultInstance when
        /// triggered.
        /// </summary>
        public static T Build()
        {
            return new T();
        }

        public void Trigger()
        {
            if(listeners != null)
            {
                listeners((T)this);
            }
        }

        public static void AddEventListener(Action<T> listener)
        {
            listeners += listener;
        }

        public static void RemoveEventListener(Action<T> listener)
        {
            listeners -= listener;
        }
    }
}
