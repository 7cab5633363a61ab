/*
 * Hosts a filter popup for a grid column, plus a helper that exposes localized button and label
 * texts. Initialize must supply the presenter before Open runs or focus changes, since both call
 * into it. Open positions the control, asks the presenter to load the filter for the column, then
 * focuses either the checkbox list or the condition box. Losing keyboard focus hides the popup
 * through the presenter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.MP.EWD.Presenter.XactContents.CatSelReview;
using Ixrerio.Data.Res;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.EWD.XactContents.CatSelReview {
    /// <summary>
    /// Interaction logic for CustomFilterControl.xaml
    /// </summary>
    public partial class CustomFilterControl : UserControl {
        private CatSelReviewPresenter _presenter = null;

        public CustomFilterControl() {
            this.InitializeComponent();
            StyleManager.ApplicationTheme = new Windows7Theme();
            LanguageReplacer.Replace(this);
        }

        public void Initialize([NotNull] CatSelReviewPresenter presenter) {
            _presenter = presenter;
        }

        public void Open([NotNull] ActivateFilterDialogEventArgs args, double x, Action<bool> SetFilterImage) {
            // Shifts the control left by the event's offset so it lines up with the horizontal
            // position x. The top margin is fixed at 4.
            Margin = new Thickness(x - args.Offset.X, 4, 0, 0);

            _presenter.OpenFilterDialog(args.ColumnDataType, args.ColumnName, args.ShowCheckBoxes, SetFilterImage);

            if (args.ShowCheckBoxes) {
                FilterCheckBoxList.Focus();
            }
            else {
                FirstFilteringConditionComboBox.Focus();
            }
        }

        protected override void OnIsKeyboardFocusWithinChanged(DependencyPropertyChangedEventArgs e) {
            // A NewValue of false means focus has left the control and all its children, so moving
            // focus between its own fields keeps it open.
            if (!((bool)e.NewValue)) {
                _presenter.IsFilterControlVisible = Visibility.Collapsed;
            }

            base.OnIsKeyboardFocusWithinChanged(e);
        }
    }
}

namespace Ixrerio.UI.EWD.XactContents.CatSelReview {
    /// <summary>
    /// Each property reads its string from RS at access time rather than caching it, so bindings
    /// receive the resource value current when they read it.
    /// </summary>
    public class FilteringControlTranslatorHelper {
        public String SelectAll {
            get { return RS.EWD2_FILTER_CONTROL_SELECT_ALL; }
        }

        public String ShowRowsWithValue {
            get { return RS.EWD2_FILTER_CONTROL_SHOW_ROWS_WITH_VALUE_THAT; }
        }

        public String CaseSensitivityBtnTxt {
            get { return RS.EWD2_FILTER_CONTROL_CASE_SENSITIVITY; }
        }

        public String ClearFilterBtnTxt {
            get { return RS.EWD2_FILTER_CONTROL_CLEAR_FILTER; }
        }

        public String FilterBtnTxt {
            get { return RS.EWD2_FILTER_CONTROL_FILTER; }
        }

        public String AndLabelTxt {
            get { return RS.EWD2_FILTER_CONTROL_AND; }
        }

        public String OrLabelTxt {
            get { return RS.EWD2_FILTER_CONTROL_OR; }
        }
    }
}
