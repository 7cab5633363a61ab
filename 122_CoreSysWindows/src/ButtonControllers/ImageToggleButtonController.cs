/*
 * An image button with a checked state. Each constructor forwards to the matching
 * ImageButtonController one, so the image, the tooltip and ImageAvailable work exactly as they do
 * there. Setting IsChecked always raises a change, even when the value is the same, and does not
 * run the command.
 */
using System;
using System.Windows.Input;
using Core.Sys.NoRes;

namespace Core.Sys.Windows.ButtonControllers
{
    public class ImageToggleButtonController : ImageButtonController
    {
        public ImageToggleButtonController(bool isVisible, [NotNull]string name, [NotNull]Action buttonCommand, string automationID)
            : base(isVisible, name, buttonCommand, automationID)
        {
        }

        public ImageToggleButtonController(bool isVisible, [NotNull]string name, [CanBeNull]object imageSource, [NotNull]Action buttonCommand, string automationID)
            : base(isVisible, name, imageSource, buttonCommand, automationID)
        {
        }

        public ImageToggleButtonController(bool isVisible, [NotNull]string name, [NotNull]ICommand buttonCommand, string automationID)
            : base(isVisible, name, buttonCommand, automationID)
        {
        }

        public ImageToggleButtonController(bool isVisible, [NotNull]string name, [CanBeNull]object imageSource, [NotNull]ICommand buttonCommand, string automationID)
            : base(isVisible, name, imageSource, buttonCommand, automationID)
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
