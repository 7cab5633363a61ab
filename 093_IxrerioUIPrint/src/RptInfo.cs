using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.Print {
	/// <summary>
	/// Shows the read-only detailed description of a report.
	/// </summary>
	public class RptInfo : Xm8UserControl {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private RichTextBox _rtbInfo;

		public RptInfo()
			: base() {
			//This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public string DetailedDesc {
			get {
				// Returns the box's plain Text, so any rich formatting is not carried out.
				return _rtbInfo.Text;
			}
			set {
				// ReadOnly is dropped around the assignment and restored afterwards, so the box
				// ends read-only after each set.
				_rtbInfo.ReadOnly = false;
				_rtbInfo.Text = value;
				_rtbInfo.ReadOnly = true;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			// Base disposal always runs, even when components is null.
			base.Dispose(disposing);
		}

		#region Windows.Forms Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			_rtbInfo = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// _rtbInfo
			// 
			this._rtbInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right))));
			this._rtbInfo.BackColor = System.Drawing.SystemColors.ControlLight;
			this._rtbInfo.Location = new System.Drawing.Point(3, 3);
			this._rtbInfo.Name = "_rtbInfo";
			this._rtbInfo.Size = new System.Drawing.Size(545, 309);
			this._rtbInfo.TabIndex = 0;
			this._rtbInfo.Text = "";
			// 
			// RptInfo
			// 
			this.Controls.Add(this._rtbInfo);
			this.Name = "RptInfo";
			this.Size = new System.Drawing.Size(551, 315);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
