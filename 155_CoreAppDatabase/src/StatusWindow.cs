using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.UI;

namespace Core.App.Database
{
	/// <summary>
	/// Borderless progress window, centered, with no taskbar entry and no control box.
	/// </summary>
	public class StatusWindow : FormBase
	{
		private System.Windows.Forms.Label _labelStatus;
		private System.Windows.Forms.GroupBox _groupBox;
		/// <summary>Required designer variable.</summary>
		private readonly Container components = null;

		public StatusWindow()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Get labels from the current language
			ReplaceLanguage();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This part is used by the Designer.
		/// DO NOT assume that it stays the same during upgrades!
		/// Instead, replace with simple White-Space cleanup, 
		/// or comment the method out and write the set-up code in the .ctor
		/// or apply it in a seperate method.
		/// This method is required for Windows.Forms Designer support -- do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this._labelStatus = new System.Windows.Forms.Label();
			this._groupBox = new System.Windows.Forms.GroupBox();
			this._groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// _labelStatus
			// 
			this._labelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._labelStatus.Location = new System.Drawing.Point(8, 14);
			this._labelStatus.Name = "_labelStatus";
			this._labelStatus.Size = new System.Drawing.Size(272, 20);
			this._labelStatus.TabIndex = 0;
			this._labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._labelStatus.UseMnemonic = false;
			// 
			// _groupBox
			// 
			this._groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._groupBox.Controls.Add(this._labelStatus);
			this._groupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._groupBox.Location = new System.Drawing.Point(6, 2);
			this._groupBox.Name = "_groupBox";
			this._groupBox.Size = new System.Drawing.Size(288, 42);
			this._groupBox.TabIndex = 1;
			this._groupBox.TabStop = false;
			// 
			// StatusWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(300, 50);
			this.ControlBox = false;
			this.Controls.Add(this._groupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "StatusWindow";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Database Setup Status";
			this._groupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		internal Label Label
		{
			get { return _labelStatus; }
		}

		public string StatusText
		{
			// Update repaints at once, so the new text shows even while the calling thread is busy
			// and not processing paint messages.
			set{
				_labelStatus.Text = value;
				_groupBox.Update();
				_labelStatus.Update();
			}
		}
	}
}
