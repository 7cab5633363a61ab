/*
 * Pairs a string-keyed bindings map with a callback, also given as a delegate type, that receives
 * an id and its answer text.
 */
using System.Collections.Generic;

namespace Ixrerio.Data.Forms.Xml
{
    public delegate void BindingChangedEventHandler(int id, string answer);

    interface IFormAnswerObserver
    {
        Dictionary<string, string> Bindings { get; }
        void BindingChanged(int id, string answer);
    }
}
