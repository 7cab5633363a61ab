/*
 * A drop-down button with an image, a tooltip and a height, built on ButtonDropDownController, so
 * its menu handling is the one in ButtonDropDownBase. The short constructor makes a visible button
 * whose own click does nothing, leaving the menu as its only action. Unlike ImageButtonController,
 * ImageAvailable here is true only when the image source is a string, so a BitmapImage gives
 * false. It is set once in the constructor and not recomputed when ImageSource changes.
 */
using System;
using System.Collections.ObjectModel;
using Core.Sys.NoRes;

namespace Core.Sys.Windows.ButtonControllers
{
    public class ImageButtonDropDownController : ButtonDropDownController
    {
        #region Private properties

        private object _imageSource;
        private string _toolTip;
        private double _height;

        #endregion

        #region Const properties

        /// <summary>
        /// The default height of the image button dropdown control
        /// </summary>
        private const double DEFAULT_HEIGHT = 27;

        #endregion

        public ImageButtonDropDownController([NotNull] string name, [CanBeNull] object imageSource, [NotNull] string toolTip, [CanBeNull] ObservableCollection<ContextMenuController> menuItems, [NotNull] string automationID)
            : this(true, name, imageSource, toolTip, () => { }, menuItems, automationID)
        {
        }

        public ImageButtonDropDownController(bool isVisible, [NotNull] string name, [CanBeNull] object imageSource, [NotNull] string toolTip, [NotNull] Action buttonCommand, [CanBeNull] ObservableCollection<ContextMenuController> menuItems, [NotNull] string automationID)
            : base(isVisible, name, buttonCommand, menuItems, automationID)
        {
            _imageSource   = imageSource;
            ImageAvailable = _imageSource != null && _imageSource is string;
            _toolTip       = toolTip;
            // Height starts at 27 units; the fields are written directly, so construction raises
            // no change.
            _height        = DEFAULT_HEIGHT;
        }
        
        #region Exposed properties

        [CanBeNull]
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
                // Raising IsToolTipVisible as well keeps the derived flag in step with the text;
                // it is false for null or empty text.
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

        public double Height
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
                OnChange("Height");
            }
        }

        #endregion
    }
}
