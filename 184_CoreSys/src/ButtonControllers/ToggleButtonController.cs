/*
 * Text button with a checked state. Both constructors forward to ButtonController without width
 * adjustment, so the width is the generic 80.
 */
namespace Core.Sys.ButtonControllers
{
    using JetBrains.Annotations;
    using System;
    using System.Windows.Input;

    public class ToggleButtonController : ButtonController
    {
        #region Member Declarations: (alphabetical order)

        private bool _isChecked;

        #endregion

        public ToggleButtonController(bool isVisible, [NotNull]string name, [NotNull]Action buttonCommand, string automationID) : base(isVisible, name, buttonCommand, automationID)
        {
        }

        public ToggleButtonController(bool isVisible, [NotNull]string name, [NotNull]ICommand command, string automationID) : base(isVisible, name, command, automationID)
        {
        }

        #region Public Properties: (alphabetical order)

        /// <summary>
        /// Stored locally and announced on every set; running the command does not flip it here.
        /// </summary>
        public bool IsChecked
        {
            get => _isChecked;

            set
            {
                _isChecked = value;

                OnChange("IsChecked");
            }
        }

        #endregion
    }

}
