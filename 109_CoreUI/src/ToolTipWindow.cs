/*
 * Shows a borderless, topmost window without a taskbar entry, holding one label, as a short-lived
 * tip. Each ShowTip or ShowTipCentered call trims the text, measures it with the label's font,
 * sizes and places the window around it, shows it and starts the auto-hide timer. A timer tick or
 * a click on the label hides the window again. The overloads that take a delay change the shared
 * timer interval, and that interval stays in force for later calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Core.Win32;
using Core.Busi;
using Core.Sys;
using Core.Data;


namespace Core.UI
{
	/// <summary>
	/// Summary description for ToolTipWindow.
	/// </summary>
	public class ToolTipWindow : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label _label;
		/// <summary>
		/// Interval starts at 1000 ms from the designer code and is only changed by the overloads
		/// that take a delay.
		/// </summary>
		private System.Windows.Forms.Timer _timerAutoHide;
		private System.ComponentModel.IContainer components;

		public ToolTipWindow()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			Hide();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._label = new System.Windows.Forms.Label();
			this._timerAutoHide = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// _label
			// 
			this._label.Dock = System.Windows.Forms.DockStyle.Fill;
			this._label.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._label.Location = new System.Drawing.Point(0, 0);
			this._label.Name = "_label";
			this._label.Size = new System.Drawing.Size(292, 16);
			this._label.TabIndex = 0;
			this._label.Text = "_label";
			this._label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._label.Click += new System.EventHandler(this._label_Click);
			// 
			// _timerAutoHide
			// 
			this._timerAutoHide.Interval = 1000;
			this._timerAutoHide.Tick += new System.EventHandler(this.OnAutoHideTimerTick);
			// 
			// ToolTipWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Info;
			this.ClientSize = new System.Drawing.Size(292, 16);
			this.ControlBox = false;
			this.Controls.Add(this._label);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ToolTipWindow";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "ToolTipWindow";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion

		#region Public Methods
		public void ShowTip(string text, int x, int y, int borderSize)
		{
			// clean up the text;
			text = text.Trim();
			_label.Text = text;

			using(Graphics pw = Graphics.FromHwnd(_label.Handle))
			{
				SizeF textSize = pw.MeasureString(text, _label.Font);

				// Window size is the measured text plus the border on each side, cut to whole
				// pixels: text measured at 120.6 by 14.2 with border 2 gives 124 by 18.
				Width = (int)textSize.Width + 2 * borderSize;
				Height = (int)textSize.Height + 2 * borderSize;
				Location = new Point(x, y);

				_label.Location = new Point(borderSize, borderSize);
				_label.Height = Height - 2 * borderSize;
				_label.Width = Width - 2 * borderSize;
				_label.TextAlign = ContentAlignment.MiddleCenter;
			}

			Opacity = 100;
			Show();

			// Applied again after Show from the label size, so the window ends up as the label
			// plus the border on each side.
			Height = _label.Height + 2 * borderSize;
			Width = _label.Width + 2 * borderSize;

			BringToFront();
			_timerAutoHide.Start();
		}

		/// Shows the Tip with X and Y cetntered around the parameter sizes & locations
		public void ShowTipCentered(string text, Point parentLocation, Size parentSize, int borderSpaceSize)
		{
			// clean up the text;
			text = text.Trim();

			// Set the default text
			_label.Text = text;
			using(Graphics pw = Graphics.FromHwnd(_label.Handle))
			{

				// Measuring with a width limit of the parent width less both borders makes long
				// text wrap instead of widening the tip past the parent.
				SizeF textSize = pw.MeasureString(text, _label.Font, parentSize.Width - 2* borderSpaceSize);

				Width = (int)textSize.Width + 2 * borderSpaceSize;
				Height = (int)textSize.Height + 2 * borderSpaceSize;

				// Centre Calculations
				int newX = parentLocation.X + parentSize.Width / 2 - (int)(textSize.Width / 2);
				// Centering subtracts half the text size, not half the window size: a parent at
				// (100, 50) sized 300 by 40 with text 120 by 14 gives (190, 63).
				int newY = parentLocation.Y + parentSize.Height / 2 - (int)(textSize.Height / 2);
				Location = new Point(newX, newY);

				_label.Location = new Point(borderSpaceSize, borderSpaceSize);
				_label.Height = Height - 2 * borderSpaceSize;
				_label.Width = Width - 2 * borderSpaceSize;
				_label.TextAlign = ContentAlignment.MiddleCenter;
			}

			Opacity = 100;
			Show();

			Height = _label.Height + 2 * borderSpaceSize;
			Width = _label.Width + 2 * borderSpaceSize;

			BringToFront();
			_timerAutoHide.Start();
		}


		public void ShowTipCentered(string text, Point parentLocation, Size parentSize, int borderSpaceSize, int autoPopDelay)
		{
			_timerAutoHide.Interval = autoPopDelay;
			this.ShowTipCentered(text, parentLocation, parentSize, borderSpaceSize);
		}

		/// <summary>
		/// With this overload there is no border, so the window is exactly the measured text.
		/// </summary>
		public void ShowTip(string text, Point ptLoc, int autoPopDelay)
		{
			_timerAutoHide.Interval = autoPopDelay;
			this.ShowTip(text, ptLoc.X, ptLoc.Y, 0);
		}
		public void ShowTip(string text, Point ptLoc, int borderSize, int autoPopDelay)
		{
			_timerAutoHide.Interval = autoPopDelay;
			this.ShowTip(text, ptLoc.X, ptLoc.Y, borderSize);
		}

		public void HideTip()
		{
			Opacity = 0;
			Hide();
		}

		#endregion

		#region Private Methods
		private void OnAutoHideTimerTick(object sender, EventArgs e)
		{
			if (this.Visible)
			{
				HideTip();
				_timerAutoHide.Stop();
			}
		}

		private void _label_Click(object sender, EventArgs e)
		{
			if (this.Visible)
			{
				HideTip();
			}
		}
		#endregion

	}
}
