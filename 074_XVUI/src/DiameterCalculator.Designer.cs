namespace XV.UI
{
	public partial class DiameterCalculator : Core.UI.FormBase
    {
        private global::System.Windows.Forms.Label _lblEnterCircumference;
        private global::Core.UI.AsymSpinner2 _upDownCircumference;
        private global::System.Windows.Forms.Button _btnOK;
        private global::System.Windows.Forms.Button _btnCancel;
        private global::System.Windows.Forms.Label _lblDiameter;
        private global::System.ComponentModel.Container components = null;
        private int _diameterFieldValue = 0;

        public DiameterCalculator()
        {
            InitializeComponent();
            base.ReplaceLanguage();
        }

        public void Initialize(double enteredDiameter)
        {
            double circumference = enteredDiameter * global::System.Math.PI;
            double circumferenceInt = (double)global::System.Math.Round(circumference, 0);    // get rid of decimal points
            this._upDownCircumference.Value = (int)circumferenceInt;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
		[global::System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(DiameterCalculator));
            this._lblEnterCircumference = new global::System.Windows.Forms.Label();
            this._upDownCircumference = new global::Core.UI.AsymSpinner2();
            this._btnOK = new global::System.Windows.Forms.Button();
            this._btnCancel = new global::System.Windows.Forms.Button();
            this._lblDiameter = new global::System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _lblEnterCircumference
            // 
            this._lblEnterCircumference.Font = new global::System.Drawing.Font("Tahoma", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblEnterCircumference.Location = new global::System.Drawing.Point(8, 16);
            this._lblEnterCircumference.Name = "_lblEnterCircumference";
            this._lblEnterCircumference.Size = new global::System.Drawing.Size(112, 23);
            this._lblEnterCircumference.TabIndex = 0;
            this._lblEnterCircumference.Text = "Enter Circumference:";
            this._lblEnterCircumference.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _upDownCircumference
            // 
            this._upDownCircumference.Decrement = 1;
            this._upDownCircumference.Font = new global::System.Drawing.Font("Tahoma", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._upDownCircumference.Increment = 5;
            this._upDownCircumference.Location = new global::System.Drawing.Point(139, 16);
            this._upDownCircumference.MaxLength = 3;
            this._upDownCircumference.MaxValue = 311;
            this._upDownCircumference.MinValue = 0;
            this._upDownCircumference.Name = "_upDownCircumference";
            this._upDownCircumference.ShowZero = false;
            this._upDownCircumference.Size = new global::System.Drawing.Size(72, 21);
            this._upDownCircumference.TabIndex = 1;
            this._upDownCircumference.UseCommas = false;
            this._upDownCircumference.Value = 0;
            this._upDownCircumference.Spinner2ValueChanged += new global::Core.UI.Spinner2ValueChangedEventHandler(this._upDownCircumference_Spinner2ValueChanged);
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.Font = new global::System.Drawing.Font("Tahoma", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnOK.Location = new global::System.Drawing.Point(48, 94);
            this._btnOK.Name = "_btnOK";
            this._btnOK.TabIndex = 2;
            this._btnOK.Text = "&OK";
            this._btnOK.Click += new global::System.EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Font = new global::System.Drawing.Font("Tahoma", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnCancel.Location = new global::System.Drawing.Point(136, 94);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.TabIndex = 3;
            this._btnCancel.Text = "&Cancel";
            this._btnCancel.Click += new global::System.EventHandler(this._btnCancel_Click);
            // 
            // _lblDiameter
            // 
            this._lblDiameter.Font = new global::System.Drawing.Font("Tahoma", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblDiameter.Location = new global::System.Drawing.Point(8, 48);
            this._lblDiameter.Name = "_lblDiameter";
            this._lblDiameter.Size = new global::System.Drawing.Size(200, 23);
            this._lblDiameter.TabIndex = 4;
            this._lblDiameter.Text = "Diameter = 0";
            this._lblDiameter.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DiameterCalculator
            // 
            this.AcceptButton = this._btnOK;
            this.AutoScaleBaseSize = new global::System.Drawing.Size(5, 14);
            this.CancelButton = this._btnCancel;
            this.ClientSize = new global::System.Drawing.Size(218, 128);
            this.Controls.Add(this._lblDiameter);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._upDownCircumference);
            this.Controls.Add(this._lblEnterCircumference);
            this.Font = new global::System.Drawing.Font("Tahoma", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((global::System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DiameterCalculator";
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Calculate Diameter";
            this.ResumeLayout(false);

        }
        #endregion

        public global::System.Windows.Forms.DialogResult ShowDialog(ref int diameterFieldValue) 
        {
            global::System.Windows.Forms.DialogResult result = base.ShowDialog();
            
            if (result == global::System.Windows.Forms.DialogResult.OK)
                diameterFieldValue = this._diameterFieldValue;

            return result;
        }

        private void _upDownCircumference_Spinner2ValueChanged(object sender, global::System.EventArgs e)
        {
            double circumference = this._upDownCircumference.Value;

            if (circumference == 0)
            {
                this._lblDiameter.Text = global::Ixrerio.Data.XVRes.XVRS.DIAMETER_EQ_0;
                this._diameterFieldValue = 0;
            }
            else
            {
                double diameter = circumference / global::System.Math.PI; // convert Circumference to Diameter
                double diameterInt = (double)global::System.Math.Round(diameter, 0);	// round to a whole number
                this._diameterFieldValue = (int)diameterInt;
                this._lblDiameter.Text = global::Ixrerio.Data.XVRes.XVRS.DIAMETER_EQ_ + " " + diameterInt.ToString();
            }
        }

        private void _btnOK_Click(object sender, global::System.EventArgs e)
        {
            this.DialogResult = global::System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void _btnCancel_Click(object sender, global::System.EventArgs e)
        {
            this.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }
    }
}
