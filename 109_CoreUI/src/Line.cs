/*
 * Draws a 2-pixel-high line as a panel filling the control, and LineColor reads and sets that
 * panel's colour.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Core.UI
{
	public class Line : UserControl
	{
		private Panel _linePnl;			// line

		public Line()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			_linePnl = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// _linePnl
			// 
			_linePnl.BackColor = System.Drawing.SystemColors.ControlText;
			_linePnl.Dock = System.Windows.Forms.DockStyle.Fill;
			_linePnl.Name = "_linePnl";
			_linePnl.Size = new System.Drawing.Size(100, 2);
			_linePnl.TabIndex = 0;
			// 
			// Line
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
            _linePnl});
			this.Name = "Line";
			this.Size = new System.Drawing.Size(100, 2);
			this.ResumeLayout(false);

		}	// InitializeComponent()

		public Color LineColor
		{
			get { return _linePnl.BackColor; }
			set { _linePnl.BackColor = value; }
		}	// LineColor()

	}	// class Line

}	// namespace
