namespace Core.App.FirstTime
{
	partial class ConfigurationSetup
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this._numericUpDownUsers = new System.Windows.Forms.NumericUpDown();
			this._textBoxProfiles = new System.Windows.Forms.TextBox();
			this._labelUsers = new System.Windows.Forms.Label();
			this._labelProfiles = new System.Windows.Forms.Label();
			this._textBoxCDKey = new System.Windows.Forms.TextBox();
			this._labelCDKey = new System.Windows.Forms.Label();
			( ( System.ComponentModel.ISupportInitialize )( this._numericUpDownUsers ) ).BeginInit();
			this.SuspendLayout();
			// 
			// _numericUpDownUsers
			// 
			this._numericUpDownUsers.Location = new System.Drawing.Point( 186, 50 );
			this._numericUpDownUsers.Maximum = new decimal( new int[] {
			1000,
			0,
			0,
			0} );
			this._numericUpDownUsers.Name = "_numericUpDownUsers";
			this._numericUpDownUsers.Size = new System.Drawing.Size( 72, 20 );
			this._numericUpDownUsers.TabIndex = 5;
			this._numericUpDownUsers.Enter += new System.EventHandler( this._numericUpDownUsers_Enter );
			this._numericUpDownUsers.Leave += new System.EventHandler( this.ControlLeave );
			// 
			// _textBoxProfiles
			// 
			this._textBoxProfiles.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this._textBoxProfiles.Location = new System.Drawing.Point( 186, 26 );
			this._textBoxProfiles.Name = "_textBoxProfiles";
			this._textBoxProfiles.Size = new System.Drawing.Size( 392, 20 );
			this._textBoxProfiles.TabIndex = 3;
			this._textBoxProfiles.Enter += new System.EventHandler( this._textBoxProfiles_Enter );
			this._textBoxProfiles.Leave += new System.EventHandler( this.ControlLeave );
			// 
			// _labelUsers
			// 
			this._labelUsers.AutoSize = true;
			this._labelUsers.Location = new System.Drawing.Point( 3, 52 );
			this._labelUsers.Name = "_labelUsers";
			this._labelUsers.Size = new System.Drawing.Size( 144, 13 );
			this._labelUsers.TabIndex = 4;
			this._labelUsers.Text = "Number of Concurrent Users:";
			// 
			// _labelProfiles
			// 
			this._labelProfiles.AutoSize = true;
			this._labelProfiles.Location = new System.Drawing.Point( 3, 29 );
			this._labelProfiles.Name = "_labelProfiles";
			this._labelProfiles.Size = new System.Drawing.Size( 86, 13 );
			this._labelProfiles.TabIndex = 2;
			this._labelProfiles.Text = "Profiles to Install:";
			// 
			// _textBoxCDKey
			// 
			this._textBoxCDKey.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this._textBoxCDKey.Location = new System.Drawing.Point( 186, 3 );
			this._textBoxCDKey.Name = "_textBoxCDKey";
			this._textBoxCDKey.Size = new System.Drawing.Size( 392, 20 );
			this._textBoxCDKey.TabIndex = 1;
			this._textBoxCDKey.Enter += new System.EventHandler( this._textBoxCDKey_Enter );
			this._textBoxCDKey.Leave += new System.EventHandler( this.ControlLeave );
			// 
			// _labelCDKey
			// 
			this._labelCDKey.AutoSize = true;
			this._labelCDKey.Location = new System.Drawing.Point( 3, 6 );
			this._labelCDKey.Name = "_labelCDKey";
			this._labelCDKey.Size = new System.Drawing.Size( 46, 13 );
			this._labelCDKey.TabIndex = 0;
			this._labelCDKey.Text = "Product Key Code:";
			// 
			// ConfigurationSetup
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this._numericUpDownUsers );
			this.Controls.Add( this._textBoxProfiles );
			this.Controls.Add( this._textBoxCDKey );
			this.Controls.Add( this._labelUsers );
			this.Controls.Add( this._labelCDKey );
			this.Controls.Add( this._labelProfiles );
			this.Name = "ConfigurationSetup";
			this.Size = new System.Drawing.Size( 580, 73 );
			( ( System.ComponentModel.ISupportInitialize )( this._numericUpDownUsers ) ).EndInit();
			this.ResumeLayout( false );
			this.PerformLayout();
		}
		#endregion

		private System.Windows.Forms.NumericUpDown _numericUpDownUsers;
		private System.Windows.Forms.TextBox _textBoxProfiles;
		private System.Windows.Forms.Label _labelUsers;
		private System.Windows.Forms.Label _labelProfiles;
		private System.Windows.Forms.TextBox _textBoxCDKey;
		private System.Windows.Forms.Label _labelCDKey;
	}
}
