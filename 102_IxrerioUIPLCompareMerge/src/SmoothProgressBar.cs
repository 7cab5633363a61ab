/*
 * Draws a progress bar by filling a docked, sunken panel with blue from the left in proportion to
 * Current over Maximum, and can centre the whole-number percentage in yellow over it. Setting
 * Maximum or ShowPercentage invalidates the entire panel before refreshing. Setting Current acts
 * only when the fill edge moves or the text is shown, and records the new edge in _lastWidth for
 * the next comparison. The paint handler recomputes the fill from the same ratio on every paint,
 * so _lastWidth is the only drawing state kept between calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Location = System.Drawing.Point;

namespace Ixrerio.UI.PLCompareMerge
{
	public class SmoothProgressBar : UserControl
	{
		static private System.Drawing.Font _textFont = Core.Rpt.Data.FontCache.GetFont("Tahoma", 9.0f, System.Drawing.FontStyle.Bold);
		static private StringFormat _textFormat = InitStringFormat();

		int _max;
		int _current;
		bool _showPercent;
		int _lastWidth;

		private System.Windows.Forms.Panel _panel;

		static private StringFormat InitStringFormat()
		{
			StringFormat format = new StringFormat();

			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;

			return format;
        }

		public SmoothProgressBar()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this._panel = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// _panel
			// 
			this._panel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._panel.Location = new System.Drawing.Point(0, 0);
			this._panel.Name = "_panel";
			this._panel.Size = new System.Drawing.Size(208, 24);
			this._panel.TabIndex = 0;
			this._panel.Paint += new System.Windows.Forms.PaintEventHandler(this.Panel_Paint);
			// 
			// ProgressBar2
			// 
			this.Controls.Add(this._panel);
			this.Name = "ProgressBar2";
			this.Size = new System.Drawing.Size(208, 24);
			this.ResumeLayout(false);

		}
		public int Maximum
		{
			get
			{
				return _max;
			}
			set
			{
				_max = value;;
				_panel.Invalidate();
				this.Refresh();
			}
		}

		/// <summary>
		/// Gives 0 when Maximum is zero or negative, and is not clamped, so Current 150 with
		/// Maximum 100 gives 1.5.
		/// </summary>
		private double Percent
		{
			get
			{
				double result = 0.0;

				if (Maximum > 0)
				{
					result = (double)_current / Maximum;
                }

				return result;
			}
		}

		public int Current
		{
			get
			{
				return _current;
			}
			set
			{
				_current = value;				
				double percent = this.Percent;
				// The cast truncates, so a client width of 200 at 0.257 gives an edge of 51.
				int width = (int)(_panel.ClientRectangle.Width * percent);

				if (width != _lastWidth || _showPercent)
				{
					Rectangle rect = _panel.ClientRectangle;
						
					// The strip between the old and new fill edge is invalidated, but Refresh below
					// repaints the whole control, panel included; with the text shown this runs on
					// every change, so the centred value stays current even when the width is unchanged.
					rect.Width = Math.Abs(width - _lastWidth);
					rect.X = Math.Min(width, _lastWidth);

					_panel.Invalidate(rect);
					this.Refresh();

					_lastWidth = width;
				}
			}
		}

		public bool ShowPercentage
		{
			get
			{
				return _showPercent;
			}
			set
			{
				_showPercent = value;
				_panel.Invalidate();
				this.Refresh();
			}
		}

		private void Panel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			double percent = this.Percent;

			Rectangle rect = _panel.ClientRectangle;

			rect.Width = (int)(rect.Width * percent);
			// Limits the fill to the area being repainted, so a partial invalidation redraws only
			// its own strip.
			rect.Intersect(e.ClipRectangle);

			e.Graphics.FillRectangle(Brushes.Blue, rect);

			if (this.ShowPercentage)
			{
				RectangleF layout = new RectangleF(_panel.Location, _panel.Size);
				// The "p0" format multiplies by 100 and drops decimals, so 0.257 shows as 26 with
				// the culture's percent sign.
				string text = percent.ToString("p0");

				e.Graphics.DrawString(text, _textFont, Brushes.Yellow, layout, _textFormat);
            }
        }
	}
}
