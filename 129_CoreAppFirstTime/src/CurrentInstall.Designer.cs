namespace Core.App.FirstTime
{
	partial class CurrentInstall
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
			this._textBoxOptionalPath = new System.Windows.Forms.TextBox();
			this._textBoxDataPath = new System.Windows.Forms.TextBox();
			this._textBoxLocalDataPath = new System.Windows.Forms.TextBox();
			this._labelOptionalPath = new System.Windows.Forms.Label();
			this._labelDataPath = new System.Windows.Forms.Label();
			this._labelLocalDataPath = new System.Windows.Forms.Label();
			this._textBoxCommonPath = new System.Windows.Forms.TextBox();
			this._labelCommonPath = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _textBoxOptionalPath
			// 
			this._textBoxOptionalPath.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this._textBoxOptionalPath.Location = new System.Drawing.Point( 186, 72 );
			this._textBoxOptionalPath.Name = "_textBoxOptionalPath";
			this._textBoxOptionalPath.Size = new System.Drawing.Size( 392, 20 );
			this._textBoxOptionalPath.TabIndex = 7;
			this._textBoxOptionalPath.Enter += new System.EventHandler( this._textBoxOptionalPath_Enter );
			this._textBoxOptionalPath.Leave += new System.EventHandler( this.ControlLeave );
			// 
			// _textBoxDataPath
			// 
			this._textBoxDataPath.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this._textBoxDataPath.Location = new System.Drawing.Point( 186, 26 );
			this._textBoxDataPath.Name = "_textBoxDataPath";
			this._textBoxDataPath.Size = new System.Drawing.Size( 392, 20 );
			this._textBoxDataPath.TabIndex = 3;
			this._textBoxDataPath.Enter += new System.EventHandler( this._textBoxDataPath_Enter );
			this._textBoxDataPath.Leave += new System.EventHandler( this.ControlLeave );
			// 
			// _textBoxLocalDataPath
			// 
			this._textBoxLocalDataPath.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this._textBoxLocalDataPath.Location = new System.Drawing.Point( 186, 3 );
			this._textBoxLocalDataPath.Name = "_textBoxLocalDataPath";
			this._textBoxLocalDataPath.Size = new System.Drawing.Size( 392, 20 );
			this._textBoxLocalDataPath.TabIndex = 1;
			this._textBoxLocalDataPath.Enter += new System.EventHandler( this._textBoxLocalDataPath_Enter );
			this._textBoxLocalDataPath.Leave += new System.EventHandler( this.ControlLeave );
			// 
			// _labelOptionalPath
			// 
			this._labelOptionalPath.AutoSize = true;
			this._labelOptionalPath.Location = new System.Drawing.Point( 3, 75 );
			this._labelOptionalPath.Name = "_labelOptionalPath";
			this._labelOptionalPath.Size = new System.Drawing.Size( 143, 13 );
			this._labelOptionalPath.TabIndex = 6;
			this._labelOptionalPath.Text = "Optional Network Data Path:";
			// 
			// _labelDataPath
			// 
			this._labelDataPath.AutoSize = true;
			this._labelDataPath.Location = new System.Drawing.Point( 3, 29 );
			this._labelDataPath.Name = "_labelDataPath";
			this._labelDataPath.Size = new System.Drawing.Size( 58, 13 );
			this._labelDataPath.TabIndex = 2;
			this._labelDataPath.Text = "Data Path:";
			// 
			// _labelLocalDataPath
			// 
			this._labelLocalDataPath.AutoSize = true;
			this._labelLocalDataPath.Location = new System.Drawing.Point( 3, 6 );
			this._labelLocalDataPath.Name = "_labelLocalDataPath";
			this._labelLocalDataPath.Size = new System.Drawing.Size( 97, 13 );
			this._labelLocalDataPath.TabIndex = 0;
			this._labelLocalDataPath.Text = "Configuration Path:";
			// 
			// _textBoxCommonPath
			// 
			this._textBoxCommonPath.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this._textBoxCommonPath.Location = new System.Drawing.Point( 186, 49 );
			this._textBoxCommonPath.Name = "_textBoxCommonPath";
			this._textBoxCommonPath.Size = new System.Drawing.Size( 392, 20 );
			this._textBoxCommonPath.TabIndex = 5;
			this._textBoxCommonPath.Enter += new System.EventHandler( this._textBoxCommonPath_Enter );
			this._textBoxCommonPath.Leave += new System.EventHandler( this.ControlLeave );
			// 
			// _labelCommonPath
			// 
			this._labelCommonPath.AutoSize = true;
			this._labelCommonPath.Location = new System.Drawing.Point( 3, 52 );
			this._labelCommonPath.Name = "_labelCommonPath";
			this._labelCommonPath.Size = new System.Drawing.Size( 102, 13 );
			this._labelCommonPath.TabIndex = 4;
			this._labelCommonPath.Text = "Common Data Path:";
			// 
			// CurrentInstall
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this._textBoxCommonPath );
			this.Controls.Add( this._labelCommonPath );
			this.Controls.Add( this._textBoxOptionalPath );
			this.Controls.Add( this._textBoxDataPath );
			this.Controls.Add( this._textBoxLocalDataPath );
			this.Controls.Add( this._labelLocalDataPath );
			this.Controls.Add( this._labelOptionalPath );
			this.Controls.Add( this._labelDataPath );
			this.Name = "CurrentInstall";
			this.Size = new System.Drawing.Size( 580, 97 );
			this.ResumeLayout( false );
			this.PerformLayout();
		}
		#endregion

		private System.Windows.Forms.TextBox _textBoxOptionalPath;
		private System.Windows.Forms.TextBox _textBoxDataPath;
		private System.Windows.Forms.TextBox _textBoxLocalDataPath;
		private System.Windows.Forms.Label _labelOptionalPath;
		private System.Windows.Forms.Label _labelDataPath;
		private System.Windows.Forms.Label _labelLocalDataPath;
		private System.Windows.Forms.TextBox _textBoxCommonPath;
		private System.Windows.Forms.Label _labelCommonPath;
	}
}
