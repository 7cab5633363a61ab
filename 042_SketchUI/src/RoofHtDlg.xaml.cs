/*
 * A WPF dialog for editing a roof's left eave, right eave and ridge heights on the object at a
 * given path, with the geometry work done by a WorkspaceController. Initialize stores the
 * controller, a copy of the path and the starting signed heights, then FormInit sets up the
 * spinners and fills them. Each spinner is two-way bound to a property whose setter calls
 * field_ValueChanged. That method combines the entered magnitude with the matching checkbox's
 * sign, sends the difference from the stored height to the controller, and on success stores the
 * returned heights and refreshes the other fields. The skipValueChangedEvents flag blocks reentry
 * while code writes to the controls, and closing the window reports whether OK was pressed.
 */
using System;
using System.Resources;

using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Data;

using Telerik.Windows.Controls.GridView;

using Core.MP;
using Core.MP.Model.UI;
using Core.Sys;
using Core.Data;
using Core.UI;
using Core.UI.WPF;
using Core.UI.Extended;

using Sketch.Sys;
using Sketch.Busi;
using Sketch.Interface;
using Sketch.MP;
using Sketch.MP.Model;
using Sketch.UI.Logic;
using Sketch.UI.Controls;
using Telerik.Windows.Controls;
using Core.MP.Presenter.UI.Extended;


namespace Sketch.UI {
    /// <summary>
    /// Interaction logic for RoofHtDlg.xaml
    /// </summary>
    public partial class RoofHtDlg : UIWindowBase {

        /// <summary>
        /// Names the field that caused a change; None makes LoadData refresh all three fields.
        /// </summary>
        public enum SPINNER { None, EAVEHTA, EAVEHTB, RIDGEHT };
        /// <summary>
        /// Upper limits that FormInit assigns to the spinners' Maximum; the ridge spinner gets the
        /// larger limit.
        /// </summary>
        public const double MAX_LEFT_EAVE_HEIGHT = 150876d;
        public const double MAX_RIGHT_EAVE_HEIGHT = 150876d;
        public const double MAX_HIGHEST_EAVE_HEIGHT = 153924d;
        private const double MIN_FIELD_VALUE = 0;
        private WorkspaceController _wc;
        /// <summary>
        /// Holds the last offset sent to AdjustRoofHeight, measured from the stored height of the
        /// edited field.
        /// </summary>
        double _offset;
        IDs _objPath;
        /// <summary>
        /// Signed heights as last returned by the controller; a negative value is shown as its
        /// magnitude with the matching checkbox checked.
        /// </summary>
        double _leftHeight, _rightHeight, _maxRidgeHeight;

        public RoofHtDlg() {
            InitializeComponent();
            // The bindings target this window's own properties, so any spinner edit goes through a
            // setter into field_ValueChanged.
            _eaveHtASpn.SetBinding(Core.UI.Extended.XactUnitUpDown.ValueProperty,
                new Binding("LeftHeight") { Source = this, Mode = BindingMode.TwoWay });
            _eaveHtBSpn.SetBinding(Core.UI.Extended.XactUnitUpDown.ValueProperty,
                new Binding("RightHeight") { Source = this, Mode = BindingMode.TwoWay });
            _ridgeHtSpn.SetBinding(Core.UI.Extended.XactUnitUpDown.ValueProperty,
                new Binding("MaxRidgeHeight") { Source = this, Mode = BindingMode.TwoWay });
            // Close_handle runs however the window closes, so Cancel and the title-bar close both
            // reach the controller with oked still false.
            Closed += Close_handle;
        }

        #region Skipping for being called inadvertently by dynamic value propagation.
        private bool skipValueChangedEvents = false;
        /// <summary>
        /// Toggling the checkbox resends the spinner's current value so field_ValueChanged applies
        /// the new sign, e.g. left height 120 and spinner 120, checking gives new height -120 and
        /// offset -240.
        /// </summary>
        private void _eaveHtAChk_Click(object sender, RoutedEventArgs e) {
            if (!skipValueChangedEvents) {
                field_ValueChanged(_eaveHtASpn.Value, SPINNER.EAVEHTA);
            }
        }

        private void _eaveHtBChk_Click(object sender, RoutedEventArgs e) {
            if (!skipValueChangedEvents) {
                field_ValueChanged(_eaveHtBSpn.Value, SPINNER.EAVEHTB);
            }
        }

        private void _ridgeHtChk_Click(object sender, RoutedEventArgs e) {
            if (!skipValueChangedEvents) {
                field_ValueChanged(_ridgeHtSpn.Value, SPINNER.RIDGEHT);
            }
        }

        private bool oked = false;
        private void _btnOk_Click(object sender, RoutedEventArgs e) {
            oked = true;
            this.Close();
        }

        private void _btnCancel_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }
        #endregion

        #region Interaction logic
        private void FormInit() {
            // Without the Metric feature the spinners show feet and fractional inches; otherwise
            // they show meters.
            bool isEnglish = !_wc.IHost.HasFeature(ClientFeature.Metric);
            if (isEnglish) {
                _eaveHtASpn.Unit = SketchDimensionUnit.ArchitecturalTrueFeetFractionalInches;
                _eaveHtASpn.Increment = 50d;
                _eaveHtBSpn.Unit = SketchDimensionUnit.ArchitecturalTrueFeetFractionalInches;
                _eaveHtBSpn.Increment = 50d;
                _ridgeHtSpn.Unit = SketchDimensionUnit.ArchitecturalTrueFeetFractionalInches;
                _ridgeHtSpn.Increment = 50d;
            } else {
                _eaveHtASpn.Unit = SketchDimensionUnit.Meter;
                _eaveHtASpn.Increment = 127d;
                _eaveHtBSpn.Unit = SketchDimensionUnit.Meter;
                _eaveHtBSpn.Increment = 127d;
                _ridgeHtSpn.Unit = SketchDimensionUnit.Meter;
                _ridgeHtSpn.Increment = 127d;
            }

            // Changing Maximum and Minimum can change a spinner's Value, which the binding would
            // pass to a setter; the flag keeps that from reaching the controller.
            skipValueChangedEvents = true;
            _eaveHtASpn.Maximum = MAX_LEFT_EAVE_HEIGHT;
            _eaveHtBSpn.Maximum = MAX_RIGHT_EAVE_HEIGHT;
            _ridgeHtSpn.Maximum = MAX_HIGHEST_EAVE_HEIGHT;
            _eaveHtASpn.Minimum = MIN_FIELD_VALUE;
            _eaveHtBSpn.Minimum = MIN_FIELD_VALUE;
            _ridgeHtSpn.Minimum = MIN_FIELD_VALUE;
            skipValueChangedEvents = false;
            // Fills all three spinners and checkboxes from the heights given to Initialize.
            LoadData();
        }

        void Close_handle(object sender, EventArgs args) {
            // Tells the controller whether the dialog ended through OK.
            _wc.CommitAdjustRoofHeight(oked, _objPath);
        }

        protected void field_ValueChanged(double sendervalue, SPINNER spinner) {
            if (skipValueChangedEvents) return;
            double newHeight;
            double oriHeight = 0;
            // The cast drops any fraction, e.g. 120.7 becomes 120, and the result is then raised
            // to the spinner's Minimum if it is below it.
            newHeight = (int)sendervalue;
            if (spinner == SPINNER.EAVEHTA) {
                if (newHeight < _eaveHtASpn.Minimum) newHeight = _eaveHtASpn.Minimum;
                if (_eaveHtAChk.IsChecked == true) {
                    newHeight = -newHeight;
                }
                oriHeight = _leftHeight;
            } else if (spinner == SPINNER.EAVEHTB) {
                if (newHeight < _eaveHtBSpn.Minimum) newHeight = _eaveHtBSpn.Minimum;
                if (_eaveHtBChk.IsChecked == true) {
                    newHeight = -newHeight;
                }
                oriHeight = _rightHeight;
            } else if (spinner == SPINNER.RIDGEHT) {
                if (newHeight < _ridgeHtSpn.Minimum) newHeight = _ridgeHtSpn.Minimum;
                if (_ridgeHtChk.IsChecked == true) {
                    newHeight = -newHeight;
                }
                oriHeight = _maxRidgeHeight;
            }
            // Example: stored left height 100 and entered 150 unchecked gives offset 50; with the
            // box checked the new height is -150 and the offset is -250.
            _offset = newHeight - oriHeight;
            double leftHeight = 0, rightHeight = 0, maxRidgeHeight = 0, spanbase = 0;
            // The controller returns the recomputed heights through the ref arguments; when it
            // returns false the stored heights stay as they were and no field is refreshed.
            if (_wc.AdjustRoofHeight(_offset, _objPath,
                ref leftHeight, ref rightHeight, ref maxRidgeHeight, ref spanbase)) {
                _leftHeight = leftHeight;
                _rightHeight = rightHeight;
                _maxRidgeHeight = maxRidgeHeight;
                // Skips the field being edited so its value is not overwritten while the user
                // types, while the other fields show the controller's results.
                LoadData(spinner);
            }
        }

        private void LoadData() {
            LoadData(SPINNER.None);
        }

        /// <summary>
        /// Writes each height's magnitude into its spinner and its sign into the checkbox, with
        /// events suppressed so these writes do not loop back into field_ValueChanged.
        /// </summary>
        private void LoadData(SPINNER spinner) {               
            skipValueChangedEvents = true;
            double val;
            if (spinner != SPINNER.EAVEHTA) {
                val = _leftHeight;
                if (val < 0) {
                    val = Math.Abs(val);
                    _eaveHtAChk.IsChecked = true;
                } else {
                    _eaveHtAChk.IsChecked = false;
                }
                _eaveHtASpn.Value = val;
            }
            if (spinner != SPINNER.EAVEHTB) {
                val = _rightHeight;
                if (val < 0) {
                    val = Math.Abs(val);
                    _eaveHtBChk.IsChecked = true;
                } else {
                    _eaveHtBChk.IsChecked = false;
                }
                _eaveHtBSpn.Value = val;
            }
            if (spinner != SPINNER.RIDGEHT) {
                val = _maxRidgeHeight;
                if (val < 0) {
                    val = Math.Abs(val);
                    _ridgeHtChk.IsChecked = true;
                } else {
                    _ridgeHtChk.IsChecked = false;
                }
                _ridgeHtSpn.Value = val;
            }
            skipValueChangedEvents = false;
        }

        #endregion

        /// <summary>
        /// Returns the magnitude because the sign is shown by the checkbox; the setter does not
        /// store the value directly but lets the controller decide the result.
        /// </summary>
        public double LeftHeight {
            get { return Math.Abs(_leftHeight); }
            set { field_ValueChanged(value, SPINNER.EAVEHTA); }
        }
        public double RightHeight {
            get { return Math.Abs(_rightHeight); }
            set { field_ValueChanged(value, SPINNER.EAVEHTB); }
        }
        public double MaxRidgeHeight {
            get { return Math.Abs(_maxRidgeHeight); }
            set { field_ValueChanged(value, SPINNER.RIDGEHT); }
        }

        public void Initialize(WorkspaceController wc, IDs path,
                double leftHeight, double rightHeight, double maxRidgeHeight) {
            _wc = wc;
            _offset = 0;
            // Copies the path so later changes to the caller's IDs do not affect this dialog.
            _objPath = new IDs(path);
            _leftHeight = leftHeight;
            _rightHeight = rightHeight;
            _maxRidgeHeight = maxRidgeHeight;
            // Must run after _wc is assigned, because FormInit reads _wc.IHost and LoadData uses
            // the stored heights.
            FormInit();
        }
    }
}
