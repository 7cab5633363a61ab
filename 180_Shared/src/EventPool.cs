/*
 * Keyed event registry. Each string key maps to one multicast delegate built from the EventHandler
 * delegates subscribed under it, and raising a key calls the handlers stored for it in
 * subscription order with the given sender and arguments. Handlers are converted to a private
 * delegate type before being combined, and unsubscribing drops the key once its last handler is
 * gone.
 */
using System;
using System.Collections.Generic;

namespace Shared {
    /// <summary>
    /// Will serve as the central location where instances can subscribe and raise events.
    /// Usage to raise the event: EventPool.RaiseEvent ("MyEventKey", sender, new MyCustomEventArg());
    /// Usage to subscribe: EventPool.Subscribe("MyEventKey",EventHandler TheFinalAction);
    /// </summary>
    public class EventPool
    {
        protected delegate void EventHandlerRepository(object sender, EventArgs args);

        protected Dictionary<string, EventHandlerRepository> EventHandlerPool =
            new Dictionary<string, EventHandlerRepository>();

        /// <summary>
        /// Rebuilds each entry of the handler's invocation list as an EventHandlerRepository on the
        /// same target and method, because an EventHandler cannot be combined with a delegate of
        /// another type. A null handler makes GetInvocationList throw NullReferenceException.
        /// </summary>
        private static EventHandlerRepository ToRepository(EventHandler handler)
        {
            EventHandlerRepository result = null;
            foreach (EventHandler single in handler.GetInvocationList())
            {
                result += (EventHandlerRepository)Delegate.CreateDelegate(
                    typeof(EventHandlerRepository), single.Target, single.Method);
            }
            return result;
        }

        public void Subscribe(string eventKey, EventHandler handler)
        {
            EventHandlerRepository repository = ToRepository(handler);
            EventHandlerRepository eventHandlerRepository = null;
            if (!EventHandlerPool.ContainsKey(eventKey))
            {
                EventHandlerPool.Add(eventKey, repository);
            }
            else
            {
                eventHandlerRepository = EventHandlerPool[eventKey];
                // Combining appends, so the same handler subscribed twice runs twice and needs two
                // unsubscribes.
                eventHandlerRepository += repository;
                EventHandlerPool[eventKey] = eventHandlerRepository;
            }
        }

        public void Unsubscribe(string eventKey, EventHandler handler)
        {
            if (!EventHandlerPool.ContainsKey(eventKey))
            {
                return;
            }

            // Removal compares the target and method of each handler, so a handler is removed
            // whenever one with the same target and method was subscribed.
            EventHandlerRepository repository = ToRepository(handler);

            EventHandlerRepository eventHandlerRepository = EventHandlerPool[eventKey];
            eventHandlerRepository -= repository;

            // Removing the last handler leaves null, and dropping the key keeps RaiseEvent
            // returning early for it.
            if (eventHandlerRepository == null)
            {
                EventHandlerPool.Remove(eventKey);
            }
            else
            {
                EventHandlerPool[eventKey] = eventHandlerRepository;
            }
        }

        public void RaiseEvent(string eventKey, object sender, EventArgs args)
        {
            if (!EventHandlerPool.ContainsKey(eventKey))
            {
                return;
            }

            EventHandlerRepository repository = EventHandlerPool[eventKey];
            try
            {
                // InvokeAll calls each handler through DynamicInvoke, so an exception in one
                // handler stops the ones after it and surfaces wrapped in
                // TargetInvocationException.
                EventPoolUtil.InvokeAll(repository, sender, args);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
