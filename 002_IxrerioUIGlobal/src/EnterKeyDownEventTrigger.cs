using System;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace Ixrerio.UI.Global
{
    /// <summary>
    /// Event trigger that only fires its actions when the Enter key is pressed.
    /// </summary>
    public class EnterKeyDownEventTrigger : EventTrigger
    {
        /// <summary>
        /// Listens to the KeyDown event of the element the trigger is attached to.
        /// </summary>
        public EnterKeyDownEventTrigger() : base("KeyDown")
        {
        }

        protected override void OnEvent(EventArgs eventArgs)
        {
            var keyArgs = eventArgs as KeyEventArgs;
            // Any other key, or event args that are not KeyEventArgs, are ignored without invoking
            // actions.
            if (keyArgs != null && keyArgs.Key == Key.Return)
            {
                this.InvokeActions(eventArgs);
            }
        }
    }
}
