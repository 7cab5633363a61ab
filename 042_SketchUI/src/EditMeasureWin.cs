/*
 * A borderless WinForms form edits one measurement in a SketchUnitSpinner, with an optional lock
 * toggle, and reports the result through ChangedEvent. Callers run Initialize before showing the
 * form: it centres the form on a screen point and seeds the spinner. The Load handler then sizes
 * the form around the spinner, with or without the lock button. Enter, Escape and a valid Disto
 * measurement all pass through EditMeasure_KeyPress to FormClose. FormClose validates, raises
 * ChangedEvent at most once per form, and closes the form on a 10 ms timer tick rather than at
 * once.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

using Sketch.UI.Controls;
using Core.Sys;
using Core.UI;
using Sketch.Data.Res;
using Sketch.UI.Logic;
using Sketch.Busi;
using Sketch.Sys;
using System.Windows.Media;

namespace Sketch.UI
{
    //Form for interactive dimensioning
    public class EditMeasureWin : FormBase
    {
        public delegate void ChangedDelegate(double newValue, LockOptions newLockOption);
        public ChangedDelegate ChangedEvent;

        private delegate void EditMeasure_KeyPressDelegate(object sender, KeyPressEventArgs e);

        private bool _autoClose;
        private System.Drawing.Point _screenPt;

        private LockOptions _lockOption;
        /// <summary>
        /// Set on the first committing FormExit, so later commits on the same form never raise
        /// ChangedEvent again.
        /// </summary>
        private bool _changesCommited;

        #region Data members

        #region Private
        /// <summary>
        /// A new timer is created by each FormClose call, and its tick closes the form.
        /// </summary>
        private System.Windows.Forms.Timer _timer;
        #endregion

        #region Protected
        private Workspace _wksp;
        protected SketchUnitSpinner _spinEdit;
        protected System.Windows.Forms.Button _lockBtn;
        #endregion

        #endregion

        #region Properties
        /// <summary>
        /// Passes straight through to the spinner; FormInit overwrites it with
        /// DistoConnectionHolder's connection.
        /// </summary>
        public DistoConnection DistoConnection
        {
            get
            {
                return _spinEdit.DistoConnection;
            }
            set
            {
                _spinEdit.DistoConnection = value;
            }
        }

        #endregion

        #region Construction/destruction
        public EditMeasureWin()
        {
            InitializeComponent();
            // Undone in Dispose, along with the KeyDown handler wired in InitializeComponent.
            _spinEdit.ReceivedDistoMeasurementEvent +=new SketchUnitSpinner.ReceivedDistoMeasurementDelegate(_spinEdit_ReceivedDistoMeasurementEvent);
            LanguageReplacer.Replace(this);
        }

        System.ComponentModel.Container components = null;

        /// <summary>
        /// Unhooks the spinner and timer handlers before base disposal, so neither calls back into
        /// a disposed form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (_spinEdit != null)
            {
                _spinEdit.ReceivedDistoMeasurementEvent -= new SketchUnitSpinner.ReceivedDistoMeasurementDelegate(_spinEdit_ReceivedDistoMeasurementEvent);
                _spinEdit.KeyDown -= _spinEdit_KeyDown;
            }
            if (_timer != null)
            {
                _timer.Tick -= timer_Tick;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The spinner range is 0 to 1524000 with a step of 127, in the spinner's own units;
        /// FormValidate checks against these Minimum and Maximum values. The lock button sits at x
        /// 108 and is 16 wide, so its right edge is 124.
        /// </summary>
        private void InitializeComponent()
        {
            this._spinEdit = new SketchUnitSpinner();
            this._lockBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _spinEdit
            // 
            this._spinEdit.BackColor = System.Drawing.SystemColors.Window;
            this._spinEdit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._spinEdit.Decrement = 127D;
            this._spinEdit.Increment = 127D;
            this._spinEdit.Location = new System.Drawing.Point(0, 0);
            this._spinEdit.Maximum = 1524000D;
            this._spinEdit.Minimum = 0D;
            this._spinEdit.Multiple = false;
            this._spinEdit.Name = "_spinEdit";
            this._spinEdit.Size = new System.Drawing.Size(100, 20);
            this._spinEdit.SpeechEnabled = false;
            this._spinEdit.SpeechInterface = null;
            this._spinEdit.TabIndex = 0;
            this._spinEdit.Value = 0D;
            this._spinEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this._spinEdit_KeyDown);
            // 
            // _lockBtn
            // 
            this._lockBtn.FlatAppearance.BorderSize = 0;
            this._lockBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._lockBtn.Location = new System.Drawing.Point(108, 0);
            this._lockBtn.Name = "_lockBtn";
            this._lockBtn.Size = new System.Drawing.Size(16, 16);
            this._lockBtn.TabIndex = 1;
            this._lockBtn.UseVisualStyleBackColor = true;
			this._lockBtn.Click += new EventHandler(LockBtnClick);
            // 
            // EditMeasureWin
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(123, 20);
            this.ControlBox = false;
            this.Controls.Add(this._lockBtn);
            this.Controls.Add(this._spinEdit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditMeasure";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "EditMeasure";
            this.Deactivate += new System.EventHandler(this.EditMeasure_Deactivate);
			this.Load += new EventHandler(EditMeasure_Load);
            this.ResumeLayout(false);

        }
        #endregion

        #region Public
        /// <summary>
        /// _screenPt must be stored before FormInit, which positions the form from it.
        /// </summary>
        public void Initialize(System.Drawing.Point screenPt, double initialValue, Boolean isMetric, LockOptions lockOptions, Workspace wksp)
        {
            _screenPt = screenPt;
            _lockOption = lockOptions;
            FormInit(initialValue, isMetric);
            _wksp = wksp;
        }
        #endregion

        #region Protected
        protected void SetAutoClose(Boolean autoClose)
        {
            _autoClose = autoClose;
        }
        private Boolean FormValidate(bool complain)
        {
            // The value is cut to an int before the range check; for example, 1524000.7 becomes
            // 1524000 and passes.
            int value = (int)_spinEdit.Value;
            if (value < _spinEdit.Minimum || value > _spinEdit.Maximum)
            {
                if (complain)
                {
                    String message = RC.GetStr("SKT_EDIT_MEASURE_NOT_VALID");
                    // The spinner's current text replaces the {0} placeholder in the localized
                    // warning.
                    message = message.Replace("{0}", _spinEdit.Text);

                    MessageBoxOld.WarningNoParent(message);
                }
                return false;
            }
            return true;
        }

        private void FormExit(bool commit)
        {
            if (commit && !_changesCommited)
            {
                _changesCommited = true;
                if (ChangedEvent != null)
                    ChangedEvent(_spinEdit.Value, _lockOption);
            }
        }

        /// <summary>
        /// An out-of-range value turns a commit into a cancel without a warning, because
        /// FormValidate is called with complain false.
        /// </summary>
        public void FormClose(bool commit)
        {
            if (commit)
            {
                if (!FormValidate(false))
                {
                    commit = false;
                }
            }

            _autoClose = false;
            FormExit(commit);
            // The 10 ms timer makes the form close from a later message, not inside the key or
            // Disto handler that called FormClose.
            _timer = new System.Windows.Forms.Timer();
            _timer.Interval = 10;
            _timer.Tick += new EventHandler(timer_Tick);
            _timer.Start();
        }
        #endregion

        #region Events
        void EditMeasure_Deactivate(object sender, EventArgs e)
        {
        }

        void timer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so that one tick closes the form exactly once.
            _timer.Stop();
            this.Close();
        }

        private void EditMeasure_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // '\r' is Enter and commits; 0x1B is Escape and cancels. Both then tell the workspace
            // that the control has closed.
            if (e.KeyChar == '\r')
            {
                e.Handled = true;

                FormClose(true);
                if (_wksp != null) _wksp.EditMeasureControlClosed();
            }
            else if (e.KeyChar == ((char)0x1B))
            {
                FormClose(false);
                if (_wksp != null) _wksp.EditMeasureControlClosed();
            }
        }

        private void _spinEdit_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // The key code becomes a char, so Keys.Enter (13) arrives as '\r' and Keys.Escape (27)
            // arrives as 0x1B, matching the EditMeasure_KeyPress branches.
            EditMeasure_KeyPress(sender, new KeyPressEventArgs((char)e.KeyCode));
        }

        private void _spinEdit_ReceivedDistoMeasurementEvent(bool valid)
        {
            if (valid)
            {
                EditMeasure_KeyPressDelegate keyPress = EditMeasure_KeyPress;
                // Invoke runs Enter handling on the form's thread, so a valid measurement commits
                // and closes the form just as pressing Enter would.
                this.Invoke(keyPress, new object[] { this, new KeyPressEventArgs('\r') });
            }
        }

        void FormInit(Double initialValue, Boolean isMetric)
        {
            SetAutoClose(true);
            // Centres the form on the point; for example, point (500, 300) with a 100 by 20
            // spinner gives a location of (450, 290).
            this.Location = new System.Drawing.Point(_screenPt.X - _spinEdit.Width / 2, _screenPt.Y - _spinEdit.Height / 2);
            this.Size = new System.Drawing.Size(_spinEdit.Width, _spinEdit.Height);

            if (isMetric)
            {
                _spinEdit.DefaultUnits = SketchDimensionUnit.Meter;
            }
            _spinEdit.Value = initialValue;
            _spinEdit.DistoConnection = DistoConnectionHolder.DistoConnection;
        }

        void EditMeasure_Load(object sender, EventArgs e)
        {
            if (_lockOption != LockOptions.None)
            {
                _lockBtn.Visible = true;
                // With the lock button shown, the form width becomes 108 + 16 = 124, which takes
                // in the button.
                this.Width = _lockBtn.Right;
                this.Height = _spinEdit.Height;
                _lockBtn.Image = RC.GetImageResourceWin(_lockOption == LockOptions.Locked ? "_16.lock_locked.png" : "_16.lock_unlocked.png");
            }
            else
            {
                _lockBtn.Visible = false;
                // Without a lock, the form matches the spinner's 100 by 20 size.
                this.Size = _spinEdit.Size;
            }
        }

        void LockBtnClick(object sender, EventArgs e)
        {
            if (_lockOption != LockOptions.None)
            {
                _lockOption = _lockOption == LockOptions.Locked ? LockOptions.Unlocked : LockOptions.Locked;
                _lockBtn.Image = RC.GetImageResourceWin(_lockOption == LockOptions.Locked ? "_16.lock_locked.png" : "_16.lock_unlocked.png");
            }
        }
        #endregion
    }
}
