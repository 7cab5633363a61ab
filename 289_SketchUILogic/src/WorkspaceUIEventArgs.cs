/*
 * Event arguments that carry a UI notification, its update flags and an optional data payload to
 * workspace UI event handlers.
 */
using System;

namespace Sketch.UI.Logic
{
    public class WorkspaceUIEventArgs : EventArgs
    {
        public object Data;
        public UIUpdateFlags Flags;
        public UINotification Notification;

        public WorkspaceUIEventArgs(UINotification notification, UIUpdateFlags flags, Object data)
        {
            Notification = notification;
            Flags = flags;
            Data = data;
        }
    }
}
