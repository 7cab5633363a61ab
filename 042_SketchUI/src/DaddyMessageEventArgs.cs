/*
 * Event arguments carrying a DaddyMessage plus an optional list of extra objects.
 */
using System;
using System.Collections.Generic;

namespace Sketch.UI
{
    public class DaddyMessageEventArgs : EventArgs
    {
        public  DaddyMessage Message; 
        public List<Object> Data;  // could be null

        public DaddyMessageEventArgs(DaddyMessage message, List<object> data)
        {
            this.Message = message;
            // Keeps the caller's list itself, so later changes to it show here.
            this.Data = data;
        }

    }
}
