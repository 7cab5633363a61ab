/*
 * Offers a choice between Standard and Custom setup as two radio buttons, with a note describing
 * whichever is checked. Init applies a Method preset from the setup values and consumes it.
 * Without a preset it checks Standard when Standard is allowed and Custom otherwise, then disables
 * the option that is not offered. Init reports whether the preset decided and whether a choice
 * remains. ValidatePage returns whether Custom is checked.
 */
namespace Core.App.Database {
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;

  using Core.Data.Res;
  using Core.Db.Database;
  using Core.UI;

  public class MethodPage : XactUserControl {
    private GroupBox _groupBoxType;
    private RadioButton _radioButtonStandard;
    private RadioButton _radioButtonCustom;
    private Label _labelNotes;

    // Required designer variable.
    private Container components = null;

    public MethodPage() {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
      LanguageReplacer.Replace(this);
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing ) {
      if( disposing ) {
        if(components != null) {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }


    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this._groupBoxType = new System.Windows.Forms.GroupBox();
      this._labelNotes = new System.Windows.Forms.Label();
      this._radioButtonCustom = new System.Windows.Forms.RadioButton();
      this._radioButtonStandard = new System.Windows.Forms.RadioButton();
      this._groupBoxType.SuspendLayout();
      this.SuspendLayout();
      // 
      // _groupBoxType
      // 
      this._groupBoxType.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right));
      this._groupBoxType.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                this._labelNotes,
                                                                                this._radioButtonCustom,
                                                                                this._radioButtonStandard});
      this._groupBoxType.Location = new System.Drawing.Point(3, 2);
      this._groupBoxType.Name = "_groupBoxType";
      this._groupBoxType.Size = new System.Drawing.Size(324, 132);
      this._groupBoxType.TabIndex = 8;
      this._groupBoxType.TabStop = false;
      this._groupBoxType.Text = "Method";
      // 
      // _labelNotes
      // 
      this._labelNotes.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right));
      this._labelNotes.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this._labelNotes.Location = new System.Drawing.Point(88, 16);
      this._labelNotes.Name = "_labelNotes";
      this._labelNotes.Size = new System.Drawing.Size(224, 104);
      this._labelNotes.TabIndex = 1;
      this._labelNotes.Text = "text";
      // 
      // _radioButtonCustom
      // 
      this._radioButtonCustom.Location = new System.Drawing.Point(16, 80);
      this._radioButtonCustom.Name = "_radioButtonCustom";
      this._radioButtonCustom.Size = new System.Drawing.Size(72, 24);
      this._radioButtonCustom.TabIndex = 2;
      this._radioButtonCustom.Text = "&Custom";
      this._radioButtonCustom.CheckedChanged += new System.EventHandler(this._radioButtonCustom_CheckedChanged);
      // 
      // _radioButtonStandard
      // 
      this._radioButtonStandard.Location = new System.Drawing.Point(16, 24);
      this._radioButtonStandard.Name = "_radioButtonStandard";
      this._radioButtonStandard.Size = new System.Drawing.Size(72, 24);
      this._radioButtonStandard.TabIndex = 0;
      this._radioButtonStandard.Text = "&Standard";
      this._radioButtonStandard.CheckedChanged += new System.EventHandler(this._radioButtonStandard_CheckedChanged);
      // 
      // MethodPage
      // 
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this._groupBoxType});
      this.Name = "MethodPage";
      this.Size = new System.Drawing.Size(328, 136);
      this._groupBoxType.ResumeLayout(false);
      this.ResumeLayout(false);
      this._groupBoxType.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._groupBoxType.BackColor = System.Drawing.Color.Empty;
      this._radioButtonStandard.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._radioButtonStandard.BackColor = System.Drawing.Color.Empty;
      this._radioButtonCustom.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._radioButtonCustom.BackColor = System.Drawing.Color.Empty;
      this._labelNotes.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._labelNotes.BackColor = System.Drawing.Color.Empty;

    }
    #endregion

    internal bool Init(DatabaseSetupValues setupValues, bool allowStandard, ref bool anythingLeftToDecide) {
      bool gotMine = false;

      // Both are cleared first so nothing from an earlier Init stays checked.
      _radioButtonCustom.Checked = false;
      _radioButtonStandard.Checked = false;
      if(setupValues != null) {
        if(setupValues.Method != null) {
          // ToLower lets "Custom" or "STANDARD" match; any other text checks nothing but is still
          // cleared below.
          switch(setupValues.Method.ToLower()) {
            case "custom":
              _radioButtonCustom.Checked = true;
              gotMine = true;
              break;
            case "standard":
              _radioButtonStandard.Checked = true;
              gotMine = true;
              break;
          }
          setupValues.Method = null;
        }
      }
      anythingLeftToDecide = !gotMine;
      if(anythingLeftToDecide) {
        if(allowStandard) {
          _radioButtonStandard.Checked = true;
        }
        else {
          _radioButtonCustom.Checked = true;
        }
      }
      // Each branch disables exactly one button: Standard when it is not allowed, Custom when it
      // is.
      if(!allowStandard) {
        _radioButtonStandard.Enabled = false;
      }
      else {
        _radioButtonCustom.Enabled = false;
      }
      // Refreshes the note for the final checked state.
      ChangeNotes();

      // With one button disabled, available is 1, so a fallback choice counts as decided; the
      // count changes only if an earlier Init left another button disabled.
      int available = 0;
      if(_radioButtonStandard.Enabled) {
        ++available;
      }
      if(_radioButtonCustom.Enabled) {
        ++available;
      }
      if(anythingLeftToDecide) {
        anythingLeftToDecide = available != 1;
      }
      return gotMine;
    }

    #region Validation
    /////////////////////////////////////////////////////////////////////
    // Validation
    /////////////////////////////////////////////////////////////////////
    internal bool ValidatePage(ref bool custom, ref string reason) {
      // custom is written even when validation fails; reason is set only when neither button is
      // checked.
      custom = _radioButtonCustom.Checked;
      if(!custom && !_radioButtonStandard.Checked) {
        _radioButtonStandard.Focus();
        reason = RS.NO_METHOD_SELECTED;
        return false;
      }
      return true;
    }
    #endregion

    private void ChangeNotes() {
      string notes = "";
      // If both were checked, Standard's note wins; with neither checked, the note is empty.
      if(_radioButtonCustom.Checked) {
        notes = RS.ALLOWS_YOU_TO_SPECIFY_AN_EXISTING_SERVER;
      }
      if(_radioButtonStandard.Checked) {
        notes = RS.CREATES_A_DEFAULT_DATABASE_ON_YOUR_LOCAL_INSTANCE;
      }
      _labelNotes.Text = notes;
    }

    private void _radioButtonCustom_CheckedChanged(object sender, EventArgs e) {
      ChangeNotes();
    }

    private void _radioButtonStandard_CheckedChanged(object sender, EventArgs e) {
      ChangeNotes();
    }



  }
}
