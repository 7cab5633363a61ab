/*
 * Holders for a nullable event handler, plain or generic, that can be shared and reassigned.
 */
using System;
using Core.Sys.NoRes;

namespace Ixrerio.MP.EWD.Model
{
    public class EventHandlerReference
    {
        [CanBeNull]
        public EventHandler Handler { get; set; }
    }

    public class EventHandlerReference<T> where T : EventArgs
    {
        [CanBeNull]
        public EventHandler<T> Handler { get; set; }
    }
}
