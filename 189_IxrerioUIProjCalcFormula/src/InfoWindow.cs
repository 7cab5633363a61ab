/*
 * Shows read-only text in a fixed dialog whose height follows a line count. NumLines and
 * Initialize apply the same sizing: the text box gets 14 pixels per line plus 50, the OK button
 * sits 8 pixels under it, and the form ends 39 pixels under the button.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using Core.Sys;
using Core.UI;

namespace Ixrerio.UI.ProjCalcFormula
{
	/// <summary>
	/// Summary description for InfoWindow.
	/// </summary>
	public class InfoWindow : FormBase
	{
		private int _numLines;
		private System.Windows.Forms.RichTextBox _richTextBox;
		private System.Windows.Forms.Button _okButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		public string Message
		{
			get { return _richTextBox.Text; }
			set { _richTextBox.Text = value; }
		}

		public int NumLines
		{
			get { return _numLines; }
			set
			{
				_numLines = value;
				// With 10 lines the box is 190 high and, starting at 8, ends at 198. The button,
				// at its default height of 23, spans 206 to 229, and the form height becomes 268.
				_richTextBox.Height = (_numLines * 14) + 50;
				_okButton.Top = _richTextBox.Bottom + 8;
				this.Height = _okButton.Bottom + 39;
			}
		}

		public InfoWindow()
		{
			InitializeComponent();
			ReplaceLanguage();
		}

		public void Initialize(int numLines)
		{
			_numLines = numLines;
			_richTextBox.Height = (_numLines * 14) + 50;
			_okButton.Top = _richTextBox.Bottom + 8;
			this.Height = _okButton.Bottom + 39;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(InfoWindow));
			this._richTextBox = new System.Windows.Forms.RichTextBox();
			this._okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _richTextBox
			// 
			this._richTextBox.Location = new System.Drawing.Point(9, 8);
			this._richTextBox.Name = "_richTextBox";
			this._richTextBox.ReadOnly = true;
			this._richTextBox.Size = new System.Drawing.Size(608, 264);
			this._richTextBox.TabIndex = 0;
			this._richTextBox.Text = "";
			// 
			// _okButton
			// 
			this._okButton.Location = new System.Drawing.Point(276, 280);
			this._okButton.Name = "_okButton";
			this._okButton.TabIndex = 1;
			this._okButton.Text = "OK";
			this._okButton.Click += new System.EventHandler(this._okButton_Click);
			// 
			// InfoWindow
			// 
			this.AcceptButton = this._okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(626, 310);
			this.Controls.Add(this._okButton);
			this.Controls.Add(this._richTextBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InfoWindow";
			this.ShowInTaskbar = false;
			this.Text = "Information...";
			this.TopMost = true;
			this.ResumeLayout(false);
			this._okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._okButton.BackColor = System.Drawing.Color.Empty;

		}
		#endregion

		/// <summary>
		/// OK sets the dialog result before closing, which is what ShowDialog's caller receives.
		/// </summary>
		private void _okButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
