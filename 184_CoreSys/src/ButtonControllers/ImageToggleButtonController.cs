/*
 * Image button with a checked state. Each constructor forwards to the matching image-button
 * constructor, so image and ImageAvailable handling is the base's. IsChecked is stored locally and
 * announced through OnChange. Nothing here links it to the command, so the checked state changes
 * only when it is set.
 */
namespace Core.Sys.ButtonControllers
{
    using JetBrains.Annotations;
    using System;
    using System.Windows.Input;

    public class ImageToggleButtonController : ImageButtonController
    {
        #region Member Declarations: (alphabetical order)

        private bool _isChecked;

        #endregion
        /// <summary>
        /// No image is given, so ImageAvailable stays false.
        /// </summary>
        public ImageToggleButtonController(bool isVisible, [NotNull]string name, [NotNull]Action buttonCommand, string automationID) : base(isVisible, name, buttonCommand, automationID)
        {
        }

        public ImageToggleButtonController(bool isVisible, [NotNull]string name, [CanBeNull]object imageSource, [NotNull]Action buttonCommand, string automationID) : base(isVisible, name, imageSource, buttonCommand, automationID)
        {
        }

        public ImageToggleButtonController(bool isVisible, [NotNull]string name, [NotNull]ICommand buttonCommand, string automationID) : base(isVisible, name, buttonCommand, automationID)
        {
        }

        public ImageToggleButtonController(bool isVisible, [NotNull]string name, [CanBeNull]object imageSource, [NotNull]ICommand buttonCommand, string automationID) 
            : base(isVisible, name, imageSource,  buttonCommand, automationID)
        {
        }

        #region Public Properties: (alphabetical order)

        /// <summary>
        /// Raises a notification on every set, even when the value is unchanged.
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
