/*
 * A column-header filter icon that switches between active and inactive images and, on a left
 * click, raises an event carrying the column's name, data type, checkbox flag, mouse arguments and
 * click position. The column name and data type are stored as strings in dependency properties and
 * parsed back to enums when read.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Core.UI;
using Ixrerio.MP.EWD.Presenter.XactContents.CatSelReview;

namespace Ixrerio.UI.EWD.XactContents.CatSelReview {
    public class ColumnFilter : UserControl {
        private readonly BitmapImage _notFilteringImage;
        private readonly BitmapImage _isFilteringImage;
        /// <summary>
        /// The image shown as the control's content; its source is switched by SetFilterImage.
        /// </summary>
        public Image _filterImage;
        public event EventHandler<ActivateFilterDialogEventArgs> FilterClickedAction;

        /// <summary>
        /// A stored string that does not parse, including the default empty string, yields the
        /// enum's zero value.
        /// </summary>
        public CatSelColumnName ColumnName {
            get {
                CatSelColumnName result;

                Enum.TryParse((string)GetValue(ColumnNameProperty), out result);

                return result;
            }
            set { SetValue(ColumnNameProperty, value.ToString()); }
        }

        /// <summary>
        /// Registered as string so the value can be set from markup text; the typed property
        /// converts in both directions.
        /// </summary>
        public static readonly DependencyProperty ColumnNameProperty = DependencyProperty.Register("ColumnName", typeof(string), typeof(ColumnFilter), new PropertyMetadata(string.Empty));

        public CatSelColumnDataType ColumnDataType {
            get {
                CatSelColumnDataType result;

                Enum.TryParse((string)GetValue(ColumnDataTypeProperty), out result);

                return result;
            }
            set { SetValue(ColumnDataTypeProperty, value.ToString()); }
        }

        public static readonly DependencyProperty ColumnDataTypeProperty = DependencyProperty.Register("ColumnDataType", typeof(string), typeof(ColumnFilter), new PropertyMetadata(string.Empty));

        public bool ShowCheckBoxes {
            get { return (bool)GetValue(ShowCheckBoxesProperty); }
            set { SetValue(ShowCheckBoxesProperty, value); }
        }

        public static readonly DependencyProperty ShowCheckBoxesProperty = DependencyProperty.Register("ShowCheckBoxes", typeof(bool), typeof(ColumnFilter), new PropertyMetadata(false));

        public ColumnFilter() {
            _filterImage = new Image();
            Content = _filterImage;
            // Both images load once from the assembly's resources; the control starts in the
            // not-filtering state.
            _notFilteringImage = new BitmapImage(new Uri("pack://application:,,,/Ixrerio.UI.EWD;component/Resources/xctb/ColumnFilterInactive.png"));
            _isFilteringImage = new BitmapImage(new Uri("pack://application:,,,/Ixrerio.UI.EWD;component/Resources/xctb/ColumnFilterActive.png"));
            SetFilterImage(false);
            LanguageReplacer.Replace(this);
        }

        /// <summary>
        /// Callers pass whether a filter is active on this column; only the image source changes.
        /// </summary>
        public void SetFilterImage(bool isFiltering) {
            _filterImage.Source = isFiltering
                                      ? _isFilteringImage
                                      : _notFilteringImage;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e) {
            // The offset is the click position relative to this control.
            var args = new ActivateFilterDialogEventArgs(ColumnDataType, ColumnName, ShowCheckBoxes, e, e.GetPosition(this));
            // Copying the event to a local first means a handler removed after the null check
            // cannot cause a null invocation.
            EventHandler<ActivateFilterDialogEventArgs> h = FilterClickedAction;
            if (h != null) {
                h(this, args);
            }
            base.OnMouseLeftButtonUp(e);
        }
    }
    // ActivateFilterDialogEventArgs
    public class ActivateFilterDialogEventArgs : EventArgs {
        public CatSelColumnDataType ColumnDataType { get; private set; }
        public CatSelColumnName ColumnName { get; private set; }
        public MouseButtonEventArgs MouseArgs;
        public Point Offset;
        public bool ShowCheckBoxes;
        // Constructor
        public ActivateFilterDialogEventArgs(CatSelColumnDataType columnDataType, CatSelColumnName columnName, bool showCheckBoxes, MouseButtonEventArgs mouseArgs, Point offset) {
            ColumnDataType = columnDataType;
            ColumnName = columnName;
            ShowCheckBoxes = showCheckBoxes;
            MouseArgs = mouseArgs;
            Offset = offset;
        }
    }
}
