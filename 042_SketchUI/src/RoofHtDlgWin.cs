/*
 * Lets the user raise or lower a whole roof by editing either eave height or the highest ridge,
 * with a checkbox per field marking a value below the level elevation. OpenModal builds the
 * dialog, and Initialize stores the controller, object path and current heights before FormInit
 * sets up the spinners, the viewport and the starting values. Each edit becomes an offset from the
 * last known height of that field and is sent to WorkspaceController.AdjustRoofHeight, whose
 * returned heights refresh the other fields and the preview. FormExit then commits or discards the
 * adjustment, called from the OK or Cancel button, or from OpenModal if neither button ran it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Core.Sys;
using Speech;

using Sketch.Sys;
using Sketch.Interface;
using Sketch.UI.Logic;

namespace Sketch.UI {
  /// <summary>
  /// Dialog class for adjusting the height of the entire roof.
  /// Displays spinners for both eave heights and the highest ridge.
  /// </summary>
  public class RoofHtDlgWin : Core.UI.FormBase {
    #region Private Fields (5) 

    /// <summary>
    /// Upper limits that FormInit applies to the three spinners, replacing the designer's Maximum
    /// of 2147483647.
    /// </summary>
    public const double MAX_LEFT_EAVE_HEIGHT = 150876;
    public const double MAX_RIGHT_EAVE_HEIGHT = 150876;
    public const double MAX_HIGHEST_EAVE_HEIGHT = 153924;
    private WorkspaceController _wc;
    /// <summary>
    /// Last offset sent to AdjustRoofHeight: the entered signed value minus the stored height of
    /// the edited field.
    /// </summary>
    private double _offset;
    private IDs _objPath;
    /// <summary>
    /// Heights from Initialize, then from each successful AdjustRoofHeight call; every edit is
    /// measured against them, and they are negative when below the level elevation.
    /// </summary>
    private double _leftHeight;
    private double _rightHeight;
    private double _maxRidgeHeight;
    /// <summary>
    /// True while LoadData writes to the spinners and checkboxes, so those programmatic changes do
    /// not re-enter field_ValueChanged and adjust the roof a second time.
    /// </summary>
    bool skipValueChangedEvents = false;
    /// <summary>
    /// Set by FormExit so that OpenModal can tell whether the commit or rollback has already been
    /// sent.
    /// </summary>
    private bool _exited = false;
    #endregion Private Fields 

    #region Constructors (1) 

    /// <summary>
    /// Constructor
    /// </summary>
    public RoofHtDlgWin() {
      InitializeComponent();
      base.ReplaceLanguage("Sketch.UI.RoofHtDlg");
    }

    #endregion Constructors 

    #region Private Methods (7) 

    /// <summary>
    /// Must run before the dialog is shown, because FormInit reads _wc and the stored heights; that
    /// is why the fields are assigned before the FormInit call. The viewport is created here in
    /// code, not in InitializeComponent.
    /// </summary>
    private void Initialize(
      [NotNull]
      WorkspaceController wc,
      [NotNull]
      IDs path,
      double leftHeight,
      double rightHeight,
      double maxRidgeHeight,
      double minHeight
    ) {
      _viewport = new Sketch.UI.Controls.Viewport();
      _viewport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      _viewport.Location = new Point(11, 212);
      _viewport.Name = "Viewport";
      _viewport.Size = new Size(532, 313);
      _viewport.TabIndex = 12;
      this.Controls.Add(_viewport);

      _wc = wc;
      _offset = 0;
      _objPath = new IDs(path);

      _leftHeight = leftHeight;
      _rightHeight = rightHeight;
      _maxRidgeHeight = maxRidgeHeight;
      FormInit();
    }

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) 
        components.Dispose();
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoofHtDlgWin));
      this.label1 = new System.Windows.Forms.Label();
      this._lblLeftHeight = new System.Windows.Forms.Label();
      this._lblRightHeight = new System.Windows.Forms.Label();
      this._lblRidgeHeight = new System.Windows.Forms.Label();
      this._btnOK = new System.Windows.Forms.Button();
      this._btnCancel = new System.Windows.Forms.Button();
      this._chkLeftEaveBelow = new System.Windows.Forms.CheckBox();
      this._chkRightEaveBelow = new System.Windows.Forms.CheckBox();
      this._chkRidgeBelow = new System.Windows.Forms.CheckBox();
      this._spRidgeHeight = new Sketch.UI.Controls.SketchUnitSpinner();
      this._spRightHeight = new Sketch.UI.Controls.SketchUnitSpinner();
      this._spLeftHeight = new Sketch.UI.Controls.SketchUnitSpinner();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
      this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.label1.Location = new System.Drawing.Point(8, 8);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(545, 40);
      this.label1.TabIndex = 0;
      this.label1.Text = "Adjust any of the following measurements to adjust the height of the entire roof" +
          ".";
      // 
      // _lblLeftHeight
      // 
      this._lblLeftHeight.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._lblLeftHeight.Location = new System.Drawing.Point(8, 52);
      this._lblLeftHeight.Name = "_lblLeftHeight";
      this._lblLeftHeight.Size = new System.Drawing.Size(100, 26);
      this._lblLeftHeight.TabIndex = 1;
      this._lblLeftHeight.Text = "Eave Height &A:";
      // 
      // _lblRightHeight
      // 
      this._lblRightHeight.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._lblRightHeight.Location = new System.Drawing.Point(8, 84);
      this._lblRightHeight.Name = "_lblRightHeight";
      this._lblRightHeight.Size = new System.Drawing.Size(100, 26);
      this._lblRightHeight.TabIndex = 3;
      this._lblRightHeight.Text = "Eave Height &B:";
      // 
      // _lblRidgeHeight
      // 
      this._lblRidgeHeight.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._lblRidgeHeight.Location = new System.Drawing.Point(8, 116);
      this._lblRidgeHeight.Name = "_lblRidgeHeight";
      this._lblRidgeHeight.Size = new System.Drawing.Size(100, 23);
      this._lblRidgeHeight.TabIndex = 5;
      this._lblRidgeHeight.Text = "&Highest Ridge:";
      // 
      // _btnOK
      // 
      this._btnOK.Anchor = AnchorStyles.Right;
      this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._btnOK.Location = new System.Drawing.Point(387, 172);
      this._btnOK.Name = "_btnOK";
      this._btnOK.Size = new System.Drawing.Size(75, 23);
      this._btnOK.TabIndex = 7;
      this._btnOK.Text = "OK";
      this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
      // 
      // _btnCancel
      // 
      this._btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
      this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._btnCancel.Location = new System.Drawing.Point(468, 172);
      this._btnCancel.Name = "_btnCancel";
      this._btnCancel.Size = new System.Drawing.Size(75, 23);
      this._btnCancel.TabIndex = 8;
      this._btnCancel.Text = "Cancel";
      this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
      // 
      // _chkLeftEaveBelow
      // 
      this._chkLeftEaveBelow.AutoSize = true;
      this._chkLeftEaveBelow.Location = new System.Drawing.Point(258, 55);
      this._chkLeftEaveBelow.Name = "_chkLeftEaveBelow";
      this._chkLeftEaveBelow.Size = new System.Drawing.Size(137, 17);
      this._chkLeftEaveBelow.TabIndex = 9;
      this._chkLeftEaveBelow.Text = "Below Level Elevation?";
      this._chkLeftEaveBelow.UseVisualStyleBackColor = true;
      this._chkLeftEaveBelow.CheckedChanged += new System.EventHandler(this._chkLeftEaveBelow_CheckedChanged);
      // 
      // _chkRightEaveBelow
      // 
      this._chkRightEaveBelow.AutoSize = true;
      this._chkRightEaveBelow.Location = new System.Drawing.Point(258, 87);
      this._chkRightEaveBelow.Name = "_chkRightEaveBelow";
      this._chkRightEaveBelow.Size = new System.Drawing.Size(137, 17);
      this._chkRightEaveBelow.TabIndex = 10;
      this._chkRightEaveBelow.Text = "Below Level Elevation?";
      this._chkRightEaveBelow.UseVisualStyleBackColor = true;
      this._chkRightEaveBelow.CheckedChanged += new System.EventHandler(this._chkRightEaveBelow_CheckedChanged);
      // 
      // _chkRidgeBelow
      // 
      this._chkRidgeBelow.AutoSize = true;
      this._chkRidgeBelow.Location = new System.Drawing.Point(258, 119);
      this._chkRidgeBelow.Name = "_chkRidgeBelow";
      this._chkRidgeBelow.Size = new System.Drawing.Size(137, 17);
      this._chkRidgeBelow.TabIndex = 11;
      this._chkRidgeBelow.Text = "Below Level Elevation?";
      this._chkRidgeBelow.UseVisualStyleBackColor = true;
      this._chkRidgeBelow.CheckedChanged += new System.EventHandler(this._chkRidgeBelow_CheckedChanged);
      // 
      // _spRidgeHeight
      // 
      this._spRidgeHeight.BackColor = System.Drawing.SystemColors.Window;
      this._spRidgeHeight.Decrement = 127;
      this._spRidgeHeight.Increment = 127;
      this._spRidgeHeight.Location = new System.Drawing.Point(132, 116);
      this._spRidgeHeight.Maximum = 2147483647;
      this._spRidgeHeight.Minimum = 0;
      this._spRidgeHeight.Multiple = false;
      this._spRidgeHeight.Name = "_spRidgeHeight";
      this._spRidgeHeight.Size = new System.Drawing.Size(120, 20);
      this._spRidgeHeight.SpeechEnabled = false;
      this._spRidgeHeight.SpeechInterface = null;
      this._spRidgeHeight.TabIndex = 6;
      this._spRidgeHeight.Value = 0;
      this._spRidgeHeight.ValueChangedEvent += new Core.UI.SpinnerBaseValueChangedHandler(this.field_ValueChanged);
      // 
      // _spRightHeight
      // 
      this._spRightHeight.BackColor = System.Drawing.SystemColors.Window;
      this._spRightHeight.Decrement = 127;
      this._spRightHeight.Increment = 127;
      this._spRightHeight.Location = new System.Drawing.Point(132, 84);
      this._spRightHeight.Maximum = 2147483647;
      this._spRightHeight.Minimum = 0;
      this._spRightHeight.Multiple = false;
      this._spRightHeight.Name = "_spRightHeight";
      this._spRightHeight.Size = new System.Drawing.Size(120, 20);
      this._spRightHeight.SpeechEnabled = false;
      this._spRightHeight.SpeechInterface = null;
      this._spRightHeight.TabIndex = 4;
      this._spRightHeight.Value = 0;
      this._spRightHeight.ValueChangedEvent += new Core.UI.SpinnerBaseValueChangedHandler(this.field_ValueChanged);
      // 
      // _spLeftHeight
      // 
      this._spLeftHeight.BackColor = System.Drawing.SystemColors.Window;
      this._spLeftHeight.Decrement = 127;
      this._spLeftHeight.Increment = 127;
      this._spLeftHeight.Location = new System.Drawing.Point(132, 52);
      this._spLeftHeight.Maximum = 2147483647;
      this._spLeftHeight.Minimum = 0;
      this._spLeftHeight.Multiple = false;
      this._spLeftHeight.Name = "_spLeftHeight";
      this._spLeftHeight.Size = new System.Drawing.Size(120, 20);
      this._spLeftHeight.SpeechEnabled = false;
      this._spLeftHeight.SpeechInterface = null;
      this._spLeftHeight.TabIndex = 2;
      this._spLeftHeight.Value = 0;
      this._spLeftHeight.ValueChangedEvent += new Core.UI.SpinnerBaseValueChangedHandler(this.field_ValueChanged);
      // 
      // RoofHtDlg
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(555, 537);
      this.Controls.Add(this._chkRidgeBelow);
      this.Controls.Add(this._chkRightEaveBelow);
      this.Controls.Add(this._chkLeftEaveBelow);
      this.Controls.Add(this._spRidgeHeight);
      this.Controls.Add(this._spRightHeight);
      this.Controls.Add(this._btnCancel);
      this.Controls.Add(this._btnOK);
      this.Controls.Add(this._lblRidgeHeight);
      this.Controls.Add(this._lblLeftHeight);
      this.Controls.Add(this._spLeftHeight);
      this.Controls.Add(this.label1);
      this.Controls.Add(this._lblRightHeight);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "RoofHtDlg";
      this.Text = "Adjust Roof Height";
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    /// <summary>
    /// Handles clicks on the OK Button.
    /// </summary>
    private void _btnOK_Click(object sender, System.EventArgs e) {
      // FormExit runs before Close so the adjustment is committed and _exited is already set when
      // OpenModal checks it.
      FormExit(true);
      DialogResult = DialogResult.OK;
      Close();
    }

    /// <summary>
    /// Handles clicks on the Cancel Button.
    /// </summary>
    private void _btnCancel_Click(object sender, System.EventArgs e) {
      // The designer gives this button DialogResult Cancel, so that becomes the dialog's result
      // after the rollback.
      FormExit(false);
      Close();
    }

    /// <summary>
    /// Flipping a sign box re-applies the spinner's current value with the new sign; a spinner
    /// showing 500 goes from +500 to -500.
    /// </summary>
    private void _chkLeftEaveBelow_CheckedChanged(object sender, EventArgs e) {
      if (!this.skipValueChangedEvents)
        this.field_ValueChanged(this._spLeftHeight, null);
    }

    private void _chkRightEaveBelow_CheckedChanged(object sender, EventArgs e) {
      if (!this.skipValueChangedEvents)
        this.field_ValueChanged(this._spRightHeight, null);
    }

    private void _chkRidgeBelow_CheckedChanged(object sender, EventArgs e) {
      if (!this.skipValueChangedEvents)
        this.field_ValueChanged(this._spRidgeHeight, null);
    }

    /// <summary>
    /// Runs the whole modal lifecycle and disposes the dialog. If the window closed without OK or
    /// Cancel, for example from the title bar, _exited is still false and the pending adjustment is
    /// rolled back here.
    /// </summary>
    public static DialogResult OpenModal(
      [NotNull]
      WorkspaceController wc,
      [NotNull]
      IDs objPath,
      double leftHeight,
      double rightHeight,
      double maxRidgeHeight,
      double minHeight
    ) {
      using (RoofHtDlgWin dlg = new RoofHtDlgWin()) {
        dlg.Initialize(wc, objPath, leftHeight, rightHeight, maxRidgeHeight, minHeight);
        DialogResult result = dlg.ShowDialog();
        if (!dlg._exited)
          dlg.FormExit(false);
        return result;
      }
    }

    /// <summary>
    /// Turns one edited field into a roof offset. The spinner value is truncated to an integer and
    /// negated when its below box is checked, then the field's stored height is subtracted.
    /// Example: a stored left height of 3000 and an entry of 3200 give an offset of 200. A stored
    /// -500 with the box checked and 600 entered gives -600 - (-500) = -100.
    /// </summary>
    protected void field_ValueChanged(object sender, EventArgs e) {
      if (skipValueChangedEvents)
        return;

      double value = 0;
      double height = 0;
      value = (int) ((Sketch.UI.Controls.SketchUnitSpinner) sender).Value;
      if (sender == this._spLeftHeight) {
        if (this._chkLeftEaveBelow.Checked) {
          value = -value;
        }
        height = this._leftHeight;
      }
      else if (sender == this._spRightHeight) {
        if (this._chkRightEaveBelow.Checked) {
          value = -value;
        }
        height = this._rightHeight;
      }
      else if (sender == this._spRidgeHeight) {
        if (this._chkRidgeBelow.Checked) {
          value = -value;
        }
        height = this._maxRidgeHeight;
      }
      this._offset = value - height;

      double leftHeight = 0;
      double rightHeight = 0;
      double maxRidgeHeight = 0;
      double minHeight = 0;

      // On success the controller returns new heights for all three fields. LoadData(sender)
      // refreshes the other two fields but leaves the edited spinner as typed. The viewport is
      // redrawn even when the call fails.
      if (this._wc.AdjustRoofHeight(
        this._offset, 
        this._objPath, 
        ref leftHeight, 
        ref rightHeight, 
        ref maxRidgeHeight, 
        ref minHeight
      )) {
        this._leftHeight = leftHeight;
        this._rightHeight = rightHeight;
        this._maxRidgeHeight = maxRidgeHeight;
        LoadData(sender);
      }
      this._viewport.UpdateDocument();
    }

    /// <summary>
    /// A commit of true keeps the adjustments made while the dialog was open; false discards them.
    /// </summary>
    protected void FormExit(bool commit) {
      this._exited = true;
      this._wc.CommitAdjustRoofHeight(commit, this._objPath);
    }

    private void FormInit() {
      // Pocket clients use decimal inches and a step of 50 instead of the designer's 127.
      bool isPocket = this._wc.IHost.HasFeature(ClientFeature.Pocket);
      if (isPocket) {
        this._spLeftHeight.DefaultUnits = SketchDimensionUnit.INCH_DECIMAL;
        this._spLeftHeight.Increment = 50;
        this._spRightHeight.DefaultUnits = SketchDimensionUnit.INCH_DECIMAL;
        this._spRightHeight.Increment = 50;
        this._spRidgeHeight.DefaultUnits = SketchDimensionUnit.INCH_DECIMAL;
        this._spRidgeHeight.Increment = 50;
      }

      this._spLeftHeight.Maximum = MAX_LEFT_EAVE_HEIGHT;
      this._spRightHeight.Maximum = MAX_RIGHT_EAVE_HEIGHT;
      this._spRidgeHeight.Maximum = MAX_HIGHEST_EAVE_HEIGHT;

      // All three spinners share the one connection held by DistoConnectionHolder.
      this._spLeftHeight.DistoConnection = DistoConnectionHolder.DistoConnection;
      this._spRightHeight.DistoConnection = DistoConnectionHolder.DistoConnection;
      this._spRidgeHeight.DistoConnection = DistoConnectionHolder.DistoConnection;

      this._viewport.InitializeViewer(this._wc.GetView(), this._wc.Doc);

      LoadData();
    }

    private void LoadData() {
      LoadData(null);
    }

    /// <summary>
    /// Writes the stored heights into every field except the one passed as sender; passing null
    /// refreshes all three. A negative height is shown as its absolute value with the box checked,
    /// so -250 shows as 250 checked, while zero or a positive value clears the box.
    /// </summary>
    private void LoadData([NotNull] object sender) {
      // Set first because assigning Checked and Value raises the change handlers.
      skipValueChangedEvents = true;

      double value;
      if (sender != this._spLeftHeight) {
        value = this._leftHeight;
        if (value < 0) {
          value = Math.Abs(value);
          this._chkLeftEaveBelow.Checked = true;
        } else {
          this._chkLeftEaveBelow.Checked = false;
        }
        this._spLeftHeight.Value = value;
      }

      if (sender != this._spRightHeight) {
        value = this._rightHeight;
        if (value < 0) {
          value = Math.Abs(value);
          this._chkRightEaveBelow.Checked = true;
        } else {
          this._chkRightEaveBelow.Checked = false;
        }
        this._spRightHeight.Value = value;
      }

      if (sender != this._spRidgeHeight) {
        value = this._maxRidgeHeight;
        if (value < 0) {
          value = Math.Abs(value);
          this._chkRidgeBelow.Checked = true;
        }
        else {
          this._chkRidgeBelow.Checked = false;
        }
        this._spRidgeHeight.Value = value;
      }

      skipValueChangedEvents = false;
    }

    #endregion Private Methods 

    private Label label1;
    private Sketch.UI.Controls.SketchUnitSpinner _spLeftHeight;
    private Label _lblLeftHeight;
    private Label _lblRightHeight;
    private Label _lblRidgeHeight;
    private Button _btnOK;
    private Button _btnCancel;
    private Sketch.UI.Controls.SketchUnitSpinner _spRightHeight;
    private Sketch.UI.Controls.SketchUnitSpinner _spRidgeHeight;
    private CheckBox _chkLeftEaveBelow;
    private CheckBox _chkRightEaveBelow;
    private CheckBox _chkRidgeBelow;
    private Sketch.UI.Controls.Viewport _viewport;
    private System.ComponentModel.Container components = null;
  }
}
