using System.Windows.Forms;
using System.ComponentModel;

namespace xiwrapper
{
  internal partial class ProgressControl
  {
    private IContainer components = null;
    private Timer _timer;
    private System.Windows.Forms.ProgressBar _progressBar;
    private System.Windows.Forms.Label _labelStatus;
    private System.Windows.Forms.Label _labelStep;
    private System.Windows.Forms.Panel _panelLogs;
    private System.Windows.Forms.Label _labelNote;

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
      this.components = new System.ComponentModel.Container();
      this._progressBar = new System.Windows.Forms.ProgressBar();
      this._labelStatus = new System.Windows.Forms.Label();
      this._timer = new Timer(this.components);
      this._labelStep = new System.Windows.Forms.Label();
      this._panelLogs = new System.Windows.Forms.Panel();
      this._labelNote = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // _progressBar
      // 
      this._progressBar.BackColor = System.Drawing.Color.White;
      this._progressBar.Location = new System.Drawing.Point(28, 85);
      this._progressBar.Name = "_progressBar";
      this._progressBar.Size = new System.Drawing.Size(374, 19);
      this._progressBar.TabIndex = 2;
      // 
      // _labelStatus
      // 
      this._labelStatus.AutoEllipsis = true;
      this._labelStatus.Location = new System.Drawing.Point(25, 107);
      this._labelStatus.Name = "_labelStatus";
      this._labelStatus.Size = new System.Drawing.Size(377, 13);
      this._labelStatus.TabIndex = 3;
      this._labelStatus.Text = "Status";
      this._labelStatus.UseMnemonic = false;
      // 
      // _timer
      // 
      this._timer.Interval = 500;
      this._timer.Tick += new System.EventHandler(this._timer_Tick);
      // 
      // _labelStep
      // 
      this._labelStep.AutoSize = true;
      this._labelStep.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F,
        System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
        ((byte)(0)));
      this._labelStep.Location = new System.Drawing.Point(25, 67);
      this._labelStep.Name = "_labelStep";
      this._labelStep.Size = new System.Drawing.Size(47, 15);
      this._labelStep.TabIndex = 1;
      this._labelStep.Text = "Status";
      this._labelStep.UseMnemonic = false;
      // 
      // _panelLogs
      // 
      this._panelLogs.Anchor = ((System.Windows.Forms.AnchorStyles)(
        ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)));
      this._panelLogs.AutoScroll = true;
      this._panelLogs.Location = new System.Drawing.Point(90, 130);
      this._panelLogs.Name = "_panelLogs";
      this._panelLogs.Size = new System.Drawing.Size(230, 42);
      this._panelLogs.TabIndex = 4;
      // 
      // _labelNote
      // 
      this._labelNote.Location = new System.Drawing.Point(28, 6);
      this._labelNote.Name = "_labelNote";
      this._labelNote.Size = new System.Drawing.Size(278, 53);
      this._labelNote.TabIndex = 0;
      this._labelNote.Text = "Note\r\n2\r\n3\r\n4";
      this._labelNote.UseMnemonic = false;
      // 
      // ProgressControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Transparent;
      this.Controls.Add(this._labelNote);
      this.Controls.Add(this._panelLogs);
      this.Controls.Add(this._labelStep);
      this.Controls.Add(this._labelStatus);
      this.Controls.Add(this._progressBar);
      this.Name = "ProgressControl";
      this.Size = new System.Drawing.Size(405, 175);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}
