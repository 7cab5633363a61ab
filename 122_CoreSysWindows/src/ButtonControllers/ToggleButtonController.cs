/*
 * A plain button with a checked state: the constructors forward to ButtonController, and IsChecked
 * raises a change on every set, even to the same value, without touching the command.
 */
using System;
using System.Windows.Input;
using Core.Sys.NoRes;

namespace Core.Sys.Windows.ButtonControllers
{
    public class ToggleButtonController : ButtonController
    {
        public ToggleButtonController(bool isVisible, [NotNull]string name, [NotNull]Action buttonCommand, string automationID)
            : base(isVisible, name, buttonCommand, automationID)
        {
        }

        public ToggleButtonController(bool isVisible, [NotNull]string name, [NotNull]ICommand command, string automationID)
            : base(isVisible, name, command, automationID)
        {
        }

        private bool _isChecked;
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                _isChecked = value;
                OnChange("IsChecked");
            }
        }
    }
}
