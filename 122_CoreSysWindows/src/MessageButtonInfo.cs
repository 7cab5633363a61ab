/*
 * Holds one custom button's display text, the action to invoke and an automation identifier;
 * ActionFirst is nullable and is true unless the constructor is given another value.
 */
using System;

namespace Core.Sys.Windows
{
    public class MessageButtonInfo
    {
        public MessageButtonInfo(string display, Action action, string automationId, bool? first = true)
        {
            Display       = display;
            Action        = action;
            ActionFirst   = first;
            AutomationId  = automationId;
        }

        public string  Display      { get; set; }
        public Action  Action       { get; set; }
        public string  AutomationId { get; set; }
        public bool?   ActionFirst  { get; set; }
    }
}
