/*
 * A WPF user control edits one measurement in a spinner and reports it through ChangedEvent,
 * together with a lock state. Initialize sets the unit, the starting value and the lock button.
 * Enter, Escape and outside clicks all call FormClose, which stores the commit flags, closes the
 * top modal dialog and notifies the Workspace. The value is reported later, in Spinner_LostFocus,
 * from the flags FormClose stored. If focus leaves before any FormClose call, _commit is still
 * false and nothing is reported.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Shapes;
using Core.Sys;
using Core.UI.Extended;
using Core.UI;
using Sketch.Busi;
using Sketch.UI.Controls;
using Sketch.UI.Logic;
using Sketch.Data.Res;

namespace Sketch.UI
{
    /// <summary>
    /// Interaction logic for EditMeasure.xaml
    /// </summary>
    public partial class EditMeasure : UserControl
    {
        /// <summary>
        /// Raised only from Spinner_LostFocus, and only after FormClose has stored a commit
        /// request.
        /// </summary>
        public delegate void ChangedDelegate(double newValue, LockOptions newLockOptions);
        public ChangedDelegate ChangedEvent;

        /// <summary>
        /// None keeps the lock button hidden and makes LockBtnClick do nothing; Locked and Unlocked
        /// toggle and are passed back with the value.
        /// </summary>
        LockOptions _lockOptions;
        Workspace _wksp;
        double _value;
        /// <summary>
        /// Written by FormClose and read by Spinner_LostFocus; it decides whether the spinner value
        /// is reported when focus leaves.
        /// </summary>
        bool _commit;
        /// <summary>
        /// Written by FormClose; while true, Spinner_LostFocus neither reports nor forwards the
        /// click to the workspace.
        /// </summary>
        bool _leavbrimeRel;

        #region Construction/destruction
        public EditMeasure()
        {
            InitializeComponent();
            // The fixed 124 by 24 size holds the spinner and the lock button.
            Width = 124;
            Height = 24;
            LanguageReplacer.Replace(this);
        }
        #endregion

        #region Initialization
        /// <summary>
        /// FormClose later calls wksp without a null check, so wksp must be set here before any
        /// close path runs.
        /// </summary>
        public void Initialize(double initialValue, Boolean isMetric, LockOptions lockOptions, [NotNull] Workspace wksp)
        {
            _lockOptions = lockOptions;
            _wksp = wksp;

            // Only the metric case changes the unit; otherwise the spinner keeps its default unit.
            if (isMetric)
            {
                Spinner.Unit = SketchDimensionUnit.Meter;
            }

            //Set binding
            var b = new Binding()
            {
                Path = new PropertyPath("Value"),
                Source = _value,
                Mode = BindingMode.TwoWay,
            };
            Spinner.SetBinding(XactUnitUpDown.ValueProperty, b);

            //Set inital value after bindings setup
            _value = initialValue;
            Spinner.Value = initialValue;
            // The lock button appears only for Locked or Unlocked, with an icon that matches the
            // starting state.
            if (_lockOptions != LockOptions.None)
            {
                //Setup lock button for special case snapping
                _lockBtn.Visibility = Visibility.Visible;
                _lockImage.Source = RC.GetImageResource(_lockOptions == LockOptions.Locked ? "_16.lock_locked.png" : "_16.lock_unlocked.png");
            }
        }

        void Spinner_Loaded(object sender, RoutedEventArgs e)
        {
            // BeginInvoke queues SelectText on the dispatcher so that select-all runs after the
            // Loaded handling finishes.
            this.Dispatcher.BeginInvoke(new Action(SelectText));
        }

        void SelectText()
        {
            Spinner.SelectAll();
        }
        #endregion

        #region Protected
        public void FormClose(bool commit, bool leavbrimeRel)
        {
            _commit = commit;
            _leavbrimeRel = leavbrimeRel;
            // The dialog always closes with DialogResult true; commit versus cancel is carried
            // only by _commit.
            ModalDialogController.CloseTopDialog(new Telerik.Windows.Controls.WindowClosedEventArgs { DialogResult = true });
            _wksp.EditMeasureControlClosed();
        }
        #endregion

        #region Events
        private void Spinner_LostFocus(object sender, RoutedEventArgs e)
        {
            
            if (!_leavbrimeRel)
            {
                // The delegate is copied to a local so the null check and the call use the same
                // instance.
                var ev = ChangedEvent;
                if (_commit && ev != null)
                {
                    ev(Spinner.Value, _lockOptions);
                }

                if (_wksp != null)
                {
                    _wksp.CallLButtonDownFromEditMeasure();
                }
            }
        }
        private void Spinner_GotFocus(object sender, RoutedEventArgs e)
        {
            //Change back to Return as commit
            Spinner.AcceptsReturn = true;
        }
        //Background window used to capture clicks -
        //if they click outside, close the dialog
        public void ClickOutside(object sender, MouseButtonEventArgs e)
        {
            // Outside clicks are ignored while the spinner holds mouse capture or the lock button
            // has focus, so dragging the spinner or toggling the lock does not close the dialog.
            if (Spinner.MouseIsCaptured || _lockBtn.IsFocused)
                return;

            FormClose(true, false);
        }

        //Allow user to spin dialog with mouse scroll
        public void MouseWheelOutside(object sender, MouseWheelEventArgs e)
        {
            if (e == null)
                return;

            // A positive delta (wheel up) adds one Increment, a negative delta subtracts one, and
            // zero leaves the value unchanged.
            if (e.Delta > 0)
                Spinner.Value += Spinner.Increment;
            else if (e.Delta < 0)
                Spinner.Value -= Spinner.Increment;
        }

        //Close the form if the user hits enter
        private void SpinnerKeyDown(object sender, KeyEventArgs e)
        {
            if (e == null)
                return;

            // Return closes and commits, while Escape closes without committing.
            if (e.Key == Key.Return)
                FormClose(true, false);
            if (e.Key == Key.Escape)
                FormClose(false, false);
        }

        void LockBtnClick(object sender, RoutedEventArgs e)
        {
            if (_lockOptions == LockOptions.None)
                return;

            // Toggles between Locked and Unlocked and refreshes the icon to match.
            _lockOptions = _lockOptions == LockOptions.Locked ? LockOptions.Unlocked : LockOptions.Locked;
            _lockImage.Source = RC.GetImageResource(_lockOptions == LockOptions.Locked ? "_16.lock_locked.png" : "_16.lock_unlocked.png");
        }
        #endregion
    }
}
