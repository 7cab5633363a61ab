namespace XV.UI.AsBuilt
{
  partial class NewFeatureControl
  {
    private System.Windows.Forms.CheckBox _checkBox;
    private System.Windows.Forms.ErrorProvider _errorProvider;
    private Core.UI.AsymSpinner2 _numericUpDown;
    private System.Windows.Forms.ComboBox _comboBoxQuality;

    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this._checkBox = new System.Windows.Forms.CheckBox();
      this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
      this._numericUpDown = new Core.UI.AsymSpinner2();
      this._comboBoxQuality = new System.Windows.Forms.ComboBox();
      ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
      this.SuspendLayout();
      // 
      // _checkBox
      // 
      this._checkBox.Dock = System.Windows.Forms.DockStyle.Left;
      this._checkBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._checkBox.Location = new System.Drawing.Point(0, 0);
      this._checkBox.Name = "_checkBox";
      this._checkBox.Size = new System.Drawing.Size(164, 27);
      this._checkBox.TabIndex = 0;
      this._checkBox.Text = "Custom Shower / Tub Door";
      this._checkBox.CheckedChanged += new System.EventHandler(this._checkBox_CheckedChanged);
      // 
      // _errorProvider
      // 
      this._errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
      this._errorProvider.ContainerControl = this;
      // 
      // _numericUpDown
      // 
      this._numericUpDown.Dock = System.Windows.Forms.DockStyle.Left;
      this._numericUpDown.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._numericUpDown.Increment = 1;
      this._numericUpDown.Location = new System.Drawing.Point(164, 0);
      this._numericUpDown.MaxLength = 0;
      this._numericUpDown.Name = "_numericUpDown";
      this._numericUpDown.Size = new System.Drawing.Size(52, 27);
      this._numericUpDown.TabIndex = 1;
      this._numericUpDown.LocationChanged += new System.EventHandler(this._numericUpDown_LocationChanged);
      this._numericUpDown.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._numericUpDown_ValueChanged);
      // 
      // _comboBoxQuality
      // 
      this._comboBoxQuality.Dock = System.Windows.Forms.DockStyle.Left;
      this._comboBoxQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._comboBoxQuality.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._comboBoxQuality.Location = new System.Drawing.Point(216, 0);
      this._comboBoxQuality.Name = "_comboBoxQuality";
      this._comboBoxQuality.Size = new System.Drawing.Size(120, 21);
      this._comboBoxQuality.TabIndex = 3;
      this._comboBoxQuality.Visible = false;
      this._comboBoxQuality.SelectedIndexChanged += new System.EventHandler(this._comboBoxQuality_SelectedIndexChanged);
      // 
      // NewFeatureControl
      // 
      this.Controls.Add(this._comboBoxQuality);
      this.Controls.Add(this._numericUpDown);
      this.Controls.Add(this._checkBox);
      this.Name = "NewFeatureControl";
      this.Size = new System.Drawing.Size(645, 27);
      ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
