/*
 * Event argument types for service calls: a success flag and an error message, plus a payload, an
 * old value and an edited flag.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Core.Data.XactNet
{
    public class ObjectEventArgs<T> : ServiceEventArgs
    {
        public T Data { get; set; }
    }
    public class DataEventArgs<T> : ServiceEventArgs { public T Data { get; set; } public bool WasEdited { get; set; } public T OldData { get; set; } }
    public class ServiceEventArgs : EventArgs { public bool Succeeded { get; set; } public string ErrorMessage { get; set; } }
}
