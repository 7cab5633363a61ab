using System;
using System.Collections.Generic;

namespace EldeRex.AndroidShared.Utilities
{
    /// <summary>
    /// A process-wide publish/subscribe list. Handlers stay referenced until they are deregistered.
    /// </summary>
    public static class EventBus
    {
        private static List<Action<Object>> _handlers = new List<Action<Object>>();
        private static object _lockObject = new object();

        // Adds a new subscriber to the list of handlers
        public static void Subscribe(Action<Object> handler)
        {
            lock (_lockObject)
            {
                _handlers.Add(handler);
            }
        }

        // Publish an event to all subscribers
        public static void Publish(Object e)
        {
            lock (_lockObject)
            {
                // Handlers run inside the lock over a copy of the list, so a handler that subscribes
                // or deregisters while running does not disturb the enumeration.
                foreach (var h in _handlers.ToArray())
                    h(e);
            }
        }

        /// <summary>
        /// Deregister a subscriber
        /// </summary>
        /// <param name="handler">Delegate to deregister</param>
        public static void Deregister(Action<Object> handler)
        {
            lock (_lockObject)
            {
                _handlers.Remove(handler);
            }
        }

        public static bool FoundSubscription(Action<Object> handler)
        {
            // Reads the list without taking the lock.
            return _handlers.Exists(h => h == handler);
        }
    }
}
