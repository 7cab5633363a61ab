/*
 * A small progress form with no control box. The first time it is activated it runs the StartProc
 * given to Initialize, passing itself so the work can update StatusText, and it closes when that
 * call returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Core.UI;

namespace Ixrerio.UI.Print
{
	public class InProgress : FormBase
	{
		#region Variables
		private StartProc _start;
		private Boolean _inProgress;
        private Label _lblStatus;
		private System.ComponentModel.Container components = null;
		#endregion

		public InProgress()
		{
			InitializeComponent();
			ReplaceLanguage();
		}

		#region Methods
		public void Initialize(StartProc start)
		{
			this._start = start;
		}
		#endregion

		#region Designer-Generated Code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this._lblStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();

            this._lblStatus.AutoSize = true;
            this._lblStatus.FlatStyle = FlatStyle.System;
            this._lblStatus.Location = new System.Drawing.Point(15, 10);
            this._lblStatus.Name = "_lblStatus";
            this._lblStatus.Size = new System.Drawing.Size(103, 13);
            this._lblStatus.TabIndex = 0;
            this._lblStatus.Text = "Generating Report...";

            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(127, 37);
            this.ControlBox = false;
            this.Controls.Add(this._lblStatus);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InProgress";
            this.Padding = new Padding(15, 10, 15, 10);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Activated += new System.EventHandler(this.InProgress_Activated);
            this.ResumeLayout(false);
            this.PerformLayout();
		}

		#endregion
        #region Properties
        public String StatusText
        {
            get
            {
                return this._lblStatus.Text;
            }
            set
            {
                this._lblStatus.Text = value;
                // DoEvents lets the label repaint, because the work runs on the UI thread inside
                // the Activated handler.
                System.Windows.Forms.Application.DoEvents();
            }
        }
		#endregion Properties

		#region Event-handlers
		private void InProgress_Activated(object sender, EventArgs e)
		{
			// The flag blocks re-entry, since DoEvents or closing can raise Activated again while
			// the work is still running.
			if (!this._inProgress && this._start != null)
			{
				this._inProgress = true;
				base.Refresh();
				this._start(this);
				this.Close();
				this._inProgress = false;
			}
		}
		#endregion
	}
}
