/*
 * Pairs a version label with a one-character state label in the Wingdings font. For products with
 * a nonzero base minor, the control and its text label are 12 pixels wider. The control then
 * passes itself to InstallWrapper.SetControlColors.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace xiwrapper
{
	internal class VersionControl : UserControl
	{
		private IContainer components;
		internal Label _labelText;
		internal Label _labelState;

		internal VersionControl()
		{
			InitializeComponent();
			_labelState.Text = string.Empty;
			if (Program.BaseMinor != 0) { //All other versions are the same size.
				Width += 12;
				_labelText.Width += 12;
			}
			InstallWrapper.SetControlColors(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this._labelText = new System.Windows.Forms.Label();
			this._labelState = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _labelText
			// 
			this._labelText.Location = new System.Drawing.Point(16, 1);
			this._labelText.Name = "_labelText";
			this._labelText.Size = new System.Drawing.Size(28, 13);
			this._labelText.TabIndex = 0;
			this._labelText.Text = "27.0";
			// 
			// _labelState
			// 
			this._labelState.Font = new System.Drawing.Font("Wingdings", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
			this._labelState.Location = new System.Drawing.Point(0, 0);
			this._labelState.Name = "_labelState";
			this._labelState.Size = new System.Drawing.Size(16, 17);
			this._labelState.TabIndex = 1;
			this._labelState.Text = ">";
			// 
			// VersionControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this._labelState);
			this.Controls.Add(this._labelText);
			this.Name = "VersionControl";
			this.Size = new System.Drawing.Size(46, 17);
			this.ResumeLayout(false);
		}
	}
}
