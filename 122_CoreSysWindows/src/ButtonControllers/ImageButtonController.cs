/*
 * A button that can also show an image and its own tooltip. ImageAvailable is worked out once, in
 * the constructors that take an image: true only for a non-null string or BitmapImage, false for
 * any other object and for the constructors without an image. Later changes to ImageSource do not
 * recompute it, and setting it raises no change of its own.
 */
using System;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Core.Sys.NoRes;

namespace Core.Sys.Windows.ButtonControllers
{
    public class ImageButtonController : ButtonController
    {
        #region Constructors

        public ImageButtonController(bool isVisible, string name, Action buttonCommand, string automationID)
            : base(isVisible, name, buttonCommand, automationID)
        {
        }

        public ImageButtonController(bool isVisible, string name, object imageSource, Action buttonCommand, string automationID)
            : base(isVisible, name, buttonCommand, automationID)
        {
            _imageSource   = imageSource;
            ImageAvailable = _imageSource != null && (_imageSource is string || _imageSource is BitmapImage);
        }

        public ImageButtonController(bool isVisible, string name, ICommand buttonCommand, string automationID)
            : base(isVisible, name, buttonCommand, automationID)
        {
        }

        public ImageButtonController(bool isVisible, string name, object imageSource, ICommand buttonCommand, string automationID)
            : base(isVisible, name, buttonCommand, automationID)
        {
            _imageSource   = imageSource;
            ImageAvailable = _imageSource != null && (_imageSource is string || _imageSource is BitmapImage);
        }

        #endregion

        #region Exposed properties

        private object _imageSource;
        public object ImageSource
        {
            get
            {
                return _imageSource;
            }
            set
            {
                _imageSource = value;
                OnChange("ImageSource");
            }
        }

        /// <summary>
        /// Kept apart from the inherited ButtonToolTip: setting one leaves the other unchanged.
        /// </summary>
        private string _toolTip;
        [CanBeNull]
        public string ToolTip
        {
            get
            {
                return _toolTip;
            }
            set
            {
                _toolTip = value;
                // IsToolTipVisible is derived from this field, so both changes are raised
                // together; a null or empty tooltip reads as hidden.
                OnChange("ToolTip");
                OnChange("IsToolTipVisible");
            }
        }

        public bool IsToolTipVisible
        {
            get
            {
                return !string.IsNullOrEmpty(_toolTip);
            }
        }

        public bool ImageAvailable { get; set; }

        #endregion
    }
}
