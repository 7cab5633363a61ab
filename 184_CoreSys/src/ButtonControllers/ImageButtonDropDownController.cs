/*
 * Drop-down button with an image, a tooltip and a height that starts at 27. Here ImageAvailable is
 * true only for a string image source; a BitmapImage does not count, unlike in the image button.
 * ImageAvailable is not recomputed when ImageSource changes.
 */
namespace Core.Sys.ButtonControllers
{
    using JetBrains.Annotations;
    using System;
    using System.Collections.ObjectModel;

    public class ImageButtonDropDownController : ButtonDropDownController
    {
        #region Member Declarations: (alphabetical order)

        private object _imageSource;

        private string _toolTip;

        private double _height;

        #endregion

        public ImageButtonDropDownController(bool isVisible, string name, [CanBeNull] object imageSource, string toolTip, Action buttonCommand, ObservableCollection<ContextMenuController> menuItems, string automationID)
            : base(isVisible, name, buttonCommand, menuItems, automationID)
        {
            _imageSource = imageSource;
            ImageAvailable = _imageSource != null && _imageSource is string;
            _toolTip = toolTip;
            // The constructor writes the fields directly, so no change notifications are raised
            // during construction.
            _height = 27.0;
        }

        /// <summary>
        /// Builds a visible button whose own click does nothing; the no-op action still becomes a
        /// RelayCommand, so IsEnabled can be set.
        /// </summary>
        public ImageButtonDropDownController(string name, [CanBeNull] object imageSource, string toolTip, ObservableCollection<ContextMenuController> menuItems, string automationID)
            : this(true, name, imageSource, toolTip, () => { }, menuItems, automationID)
        {
        }

        #region Public Properties: (alphabetical order)

        [CanBeNull]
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
                // Tooltip visibility is derived from the tooltip, so its binding is refreshed as
                // well.
                OnChange("IsToolTipVisible");
            }
        }

        public bool IsToolTipVisible => !string.IsNullOrEmpty(_toolTip);

        public bool ImageAvailable { get; set; }

        public double Height
        {
            get => _height;

            set
            {
                _height = value;
                OnChange("Height");
            }
        }

        #endregion
    }
}
