namespace Core.UI
{
	partial class PicklistItem
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Designer generated code
		public	enum	ErrorStatus
		{
			None					= 0,
			Warning					= 1,
			Error					= 2
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this._checkBox = new System.Windows.Forms.CheckBox();
            this._lblPercentSign = new System.Windows.Forms.Label();
            this._panel = new System.Windows.Forms.Panel();
            this._lblAddRemove = new System.Windows.Forms.LinkLabel();
            this._upDown = new Core.UI.AsymSpinner2();
            this._comboBox = new System.Windows.Forms.ComboBox();
            this._ep = new System.Windows.Forms.ErrorProvider(this.components);
            this._lblSF = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._ep)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBox
            // 
            this._checkBox.AutoSize = true;
            this._checkBox.BackColor = System.Drawing.SystemColors.Control;
            this._checkBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._checkBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this._checkBox.Location = new System.Drawing.Point(8, 9);
            this._checkBox.Name = "_checkBox";
            this._checkBox.Size = new System.Drawing.Size(74, 18);
            this._checkBox.TabIndex = 0;
            this._checkBox.Text = "_______";
            this._checkBox.UseVisualStyleBackColor = false;
            this._checkBox.CheckedChanged += new System.EventHandler(this._checkBox_CheckedChanged);
            // 
            // lblPercentSign
            // 
            this._lblPercentSign.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblPercentSign.Location = new System.Drawing.Point(416, 12);
            this._lblPercentSign.Name = "_lblPercentSign";
            this._lblPercentSign.Size = new System.Drawing.Size(16, 16);
            this._lblPercentSign.TabIndex = 3;
            this._lblPercentSign.Text = "%";
            this._lblPercentSign.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel
            // 
            this._panel.Location = new System.Drawing.Point(0, 0);
            this._panel.Name = "_panel";
            this._panel.Size = new System.Drawing.Size(500, 40);
            this._panel.TabIndex = 5;
            // 
            // lblAddRemove
            // 
            this._lblAddRemove.Location = new System.Drawing.Point(440, 13);
            this._lblAddRemove.Name = "_lblAddRemove";
            this._lblAddRemove.Size = new System.Drawing.Size(57, 13);
            this._lblAddRemove.TabIndex = 4;
            this._lblAddRemove.TabStop = true;
            this._lblAddRemove.Text = "Add";
            this._lblAddRemove.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._lblAddRemove_LinkClicked);
            // 
            // upDown
            // 
            this._upDown.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._upDown.Location = new System.Drawing.Point(368, 8);
            this._upDown.Name = "_upDown";
            this._upDown.Size = new System.Drawing.Size(42, 23);
            this._upDown.TabIndex = 2;
            // 
            // comboBox
            // 
            this._comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBox.Location = new System.Drawing.Point(205, 8);
            this._comboBox.MaxDropDownItems = 10;
            this._comboBox.Name = "_comboBox";
            this._comboBox.Size = new System.Drawing.Size(152, 21);
            this._comboBox.TabIndex = 1;
            this._comboBox.SelectedIndexChanged += new System.EventHandler(this._comboBox_SelectedIndexChanged);
            // 
            // _ep
            // 
            this._ep.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._ep.ContainerControl = this;
            // 
            // lblSF
            // 
            this._lblSF.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblSF.Location = new System.Drawing.Point(416, 8);
            this._lblSF.Name = "_lblSF";
            this._lblSF.Size = new System.Drawing.Size(16, 16);
            this._lblSF.TabIndex = 6;
            this._lblSF.Text = "sf";
            this._lblSF.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblSF.Visible = false;
            // 
            // PicklistItem
            // 
            this.Controls.Add(this._comboBox);
            this.Controls.Add(this._upDown);
            this.Controls.Add(this._lblPercentSign);
            this.Controls.Add(this._lblAddRemove);
            this.Controls.Add(this._checkBox);
            this.Controls.Add(this._panel);
            this.Controls.Add(this._lblSF);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PicklistItem";
            this.Size = new System.Drawing.Size(500, 40);
            ((System.ComponentModel.ISupportInitialize)(this._ep)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        
        public	System.Windows.Forms.CheckBox	_checkBox;
		private	System.Windows.Forms.Label		_lblPercentSign;
		private	System.Windows.Forms.LinkLabel _lblAddRemove;
		public  System.Windows.Forms.ErrorProvider _ep;
		
        private	System.Windows.Forms.Panel		_panel;
		private AsymSpinner2 _upDown;
		private System.Windows.Forms.ComboBox _comboBox;
        private System.Windows.Forms.Label _lblSF;

    }// end of PicklistItem
}// end of namespace
