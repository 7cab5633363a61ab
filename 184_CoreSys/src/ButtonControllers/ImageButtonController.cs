/*
 * Button view-model that adds an image source and its own tooltip. ImageAvailable is computed only
 * in the constructors that take an image: it is true for a string or a BitmapImage and false
 * otherwise. The constructors without an image leave it false, and setting ImageSource later does
 * not recompute it.
 */
namespace Core.Sys.ButtonControllers
{
    using JetBrains.Annotations;
    using System;
    using System.Windows.Input;

    public class ImageButtonController : ButtonController
    {
        #region Member Declarations: (alphabetical order)

        private object _imageSource;

        /// <summary>
        /// Separate from the base button's tooltip field, so ToolTip and ButtonToolTip are
        /// independent properties.
        /// </summary>
        private string _toolTip;

        #endregion

        public ImageButtonController(bool isVisible, string name, Action buttonCommand, string automationID) : base(isVisible, name, buttonCommand, automationID)
        {
        }
        
        public ImageButtonController(bool isVisible, string name, object imageSource, Action buttonCommand, string automationID)
            : base(isVisible, name, buttonCommand, automationID)
        {
            _imageSource = imageSource;
            ImageAvailable = _imageSource != null && (_imageSource is string || _imageSource is System.Windows.Media.Imaging.BitmapImage);
        }
        
        public ImageButtonController(bool isVisible, string name, ICommand buttonCommand, string automationID) : base(isVisible, name, buttonCommand, automationID)
        {
        }

        public ImageButtonController(bool isVisible, string name, object imageSource, ICommand buttonCommand, string automationID) 
            : base(isVisible, name, buttonCommand, automationID)
        {
            _imageSource = imageSource;
            ImageAvailable = _imageSource != null && (_imageSource is string || _imageSource is System.Windows.Media.Imaging.BitmapImage);
        }

        #region Public Properties: (alphabetical order)

        public object ImageSource
        {
            get => _imageSource;

            set
            {
                _imageSource = value;
                OnChange("ImageSource");
            }
        }

        [CanBeNull]
        public string ToolTip
        {
            get => _toolTip;

            set
            {
                _toolTip = value;
                OnChange("ToolTip");
                // IsToolTipVisible is computed, so its binding is told to re-read it whenever the
                // tooltip changes.
                OnChange("IsToolTipVisible");
            }
        }

        /// <summary>
        /// False for null or empty, so an empty string hides the tooltip.
        /// </summary>
        public bool IsToolTipVisible => !string.IsNullOrEmpty(_toolTip);

        /// <summary>
        /// The public setter lets callers override the constructor's check.
        /// </summary>
        public bool ImageAvailable { get; set; }

        #endregion
    }
}
