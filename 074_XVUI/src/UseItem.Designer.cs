namespace XV.UI
{
    partial class UseItem
    {
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._cmbUse = new System.Windows.Forms.ComboBox();
            this._cmbQuality = new System.Windows.Forms.ComboBox();
            this._udSF = new Core.UI.AsymSpinner2();
            this._lblAddRemove = new System.Windows.Forms.LinkLabel();
            this._lblSFNA = new System.Windows.Forms.Label();
            this._epUse = new System.Windows.Forms.ErrorProvider(this.components);
            this._epQuality = new System.Windows.Forms.ErrorProvider(this.components);
            this._epSF = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._epUse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._epQuality)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._epSF)).BeginInit();
            this.SuspendLayout();
            // 
            // _cmbUse
            // 
            this._cmbUse.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cmbUse.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbUse.Location = new System.Drawing.Point(24, 0);
            this._cmbUse.MaxDropDownItems = 20;
            this._cmbUse.Name = "_cmbUse";
            this._cmbUse.Size = new System.Drawing.Size(328, 22);
            this._cmbUse.TabIndex = 0;
            this._cmbUse.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this._cmbUse_DrawItem);
            this._cmbUse.SelectedIndexChanged += new System.EventHandler(this._cmbUse_SelectedIndexChanged);
            this._cmbUse.Enter += new System.EventHandler(this._cmbUse_Enter);
            this._cmbUse.KeyDown += new System.Windows.Forms.KeyEventHandler(this._cmbUse_KeyDown);
            this._cmbUse.KeyUp += new System.Windows.Forms.KeyEventHandler(this._cmbUse_KeyUp);
            // 
            // _cmbQuality
            // 
            this._cmbQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbQuality.Location = new System.Drawing.Point(376, 0);
            this._cmbQuality.Name = "_cmbQuality";
            this._cmbQuality.Size = new System.Drawing.Size(188, 21);
            this._cmbQuality.TabIndex = 1;
            this._cmbQuality.SelectedIndexChanged += new System.EventHandler(this._cmbQuality_SelectedIndexChanged);
            // 
            // _udSF
            // 
            this._udSF.Decrement = 100;
            this._udSF.Increment = 100;
            this._udSF.Location = new System.Drawing.Point(592, 0);
            this._udSF.MaxLength = 9;
            this._udSF.MaxValue = 6000000;
            this._udSF.Name = "_udSF";
            this._udSF.Size = new System.Drawing.Size(100, 23);
            this._udSF.TabIndex = 2;
            this._udSF.UseCommas = true;
            this._udSF.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._udSF_Spinner2ValueChanged);
            this._udSF.Enter += new System.EventHandler(this._udSF_Enter);
            this._udSF.Leave += new System.EventHandler(this._udSF_Leave);
            // 
            // _lblAddRemove
            // 
            this._lblAddRemove.Location = new System.Drawing.Point(704, 6);
            this._lblAddRemove.Name = "_lblAddRemove";
            this._lblAddRemove.Size = new System.Drawing.Size(73, 16);
            this._lblAddRemove.TabIndex = 3;
            this._lblAddRemove.TabStop = true;
            this._lblAddRemove.Text = "Add";
            this._lblAddRemove.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._lblAddRemove_LinkClicked);
            // 
            // _lblSFNA
            // 
            this._lblSFNA.Location = new System.Drawing.Point(592, 0);
            this._lblSFNA.Name = "_lblSFNA";
            this._lblSFNA.Size = new System.Drawing.Size(100, 23);
            this._lblSFNA.TabIndex = 4;
            this._lblSFNA.Text = "N/A";
            this._lblSFNA.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._lblSFNA.Visible = false;
            // 
            // _epUse
            // 
            this._epUse.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._epUse.ContainerControl = this;
            // 
            // _epQuality
            // 
            this._epQuality.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._epQuality.ContainerControl = this;
            // 
            // _epSF
            // 
            this._epSF.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._epSF.ContainerControl = this;
            // 
            // UseItem
            // 
            this.Controls.Add(this._lblAddRemove);
            this.Controls.Add(this._cmbQuality);
            this.Controls.Add(this._cmbUse);
            this.Controls.Add(this._udSF);
            this.Controls.Add(this._lblSFNA);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "UseItem";
            this.Size = new System.Drawing.Size(780, 24);
            ((System.ComponentModel.ISupportInitialize)(this._epUse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._epQuality)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._epSF)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;

        public System.Windows.Forms.ComboBox _cmbUse;
        public System.Windows.Forms.ComboBox _cmbQuality;
        public Core.UI.AsymSpinner2 _udSF;
        protected System.Windows.Forms.LinkLabel _lblAddRemove;
        private System.Windows.Forms.Label _lblSFNA;
        private System.Windows.Forms.ErrorProvider _epUse;
        private System.Windows.Forms.ErrorProvider _epQuality;
        private System.Windows.Forms.ErrorProvider _epSF;
    }
}
