/*
 * Call that also carries a UINotification Type; copying from an EventCallback keeps Type, and
 * copying from a plain Call leaves it at its default.
 */
using System;

namespace Sketch.UI.Logic
{
    [Serializable]
    public class EventCallback : Call
    {
        public UINotification Type { get; set; }

        public EventCallback()
            : base()
        {
        }

        public EventCallback(EventCallback src)
            : base(src)
        {
            Type = src.Type;
        }

        public EventCallback(Call src)
            : base(src)
        {
        }
    }
}
