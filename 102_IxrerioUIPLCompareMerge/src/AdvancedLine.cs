using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ixrerio.UI.PLCompareMerge
{
	/// <summary>
	/// Custom control used to display a line with multiple display styles
	/// </summary>
	public class AdvancedLine : System.Windows.Forms.UserControl
	{
		#region Public Enumerations

		/// <summary>
		/// Enumeration to determine how you want the colors to change
		/// </summary>
		public enum LineColoring { Solid, Gradient, Dash }

		/// <summary>
		/// Enumeration to determine how you want the ends of the line to view
		/// </summary>
		public enum LineEndStyle { Square, Point, Round }
		#endregion

		#region Constants

		/// <summary>
		/// constant to be used for Horizontal Margin
		/// </summary>
		const int HORIZONTAL_MARGIN = 16;

		/// <summary>
		/// constant to be used for Vertical Margin
		/// </summary>
		const int VERTICAL_MARGIN = 1;

		/// <summary>
		/// default dash pattern to be used with the line
		/// </summary>
		private static readonly float[] DEFAULT_DASH_PATTERN = new float[]{1.0F};
		#endregion

		#region Private Variables

		/// <summary>
		/// variable to hold the left color of the UI control
		/// </summary>
		private Color _leftColor = Color.Black;

		/// <summary>
		/// variable to hold the right color of the UI control
		/// </summary>
		private Color _rightColor = Color.Black;

		/// <summary>
		/// variable to hold the coloring style of the line
		/// </summary>
		private LineColoring _coloringStyle;

		/// <summary>
		/// variable to hold the cap style for the end of the line
		/// </summary>
		private LineEndStyle _lineCap;

		/// <summary>
		/// variable to hold the dash style of the line
		/// </summary>
		private DashStyle _dashStyle;

		/// <summary>
		/// the custom dash pattern to be used with the line
		/// </summary>
		private float[] _customDashPattern = DEFAULT_DASH_PATTERN;
		#endregion
		
		#region Constructors and Cleanup
		
		/// <summary>
		/// constructor to be used for initialization
		/// </summary>
		public AdvancedLine()
		{
			InitializeComponent();
		}
		#endregion
		
		#region Component Designer generated code

		/// <summary>
		/// This method is used to initialize the component
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// AdvancedLine
			// 
			this.Name = "AdvancedLine";
			this.Size = new System.Drawing.Size(592, 24);
			this.Resize += new System.EventHandler(this.OnSizeChanged);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
		}
		#endregion

		#region Graphics Code

		/// <summary>
		/// called when the control has to be redrawn
		/// </summary>
		/// <param name="sender">the sender</param>
		/// <param name="e">the event argument</param>
		private void OnPaint(object sender, PaintEventArgs e)
		{
			// The line runs across the vertical middle, inset HORIZONTAL_MARGIN from each side; a
			// 592-wide control draws from x=16 to x=576, and a control narrower than 32 draws it
			// right to left.
			int midpoint = Height / 2;
			Point leftPoint = new Point(HORIZONTAL_MARGIN, midpoint);
			Point rightPoint = new Point (Width - HORIZONTAL_MARGIN, midpoint);

			// The gradient spans the whole control, not just the inset line, so the far ends of
			// the line never reach the pure left or right color.
			Rectangle ctrlRect = new Rectangle(new Point(0,0), Size);
			Brush brsh;
			if(_coloringStyle == LineColoring.Gradient)
				brsh = new LinearGradientBrush(ctrlRect, _leftColor, _rightColor, LinearGradientMode.Horizontal);
			else
				brsh = new SolidBrush(_leftColor);
			
			// Pen width is the control height less VERTICAL_MARGIN, so a 24-high control draws a
			// 23-pixel-thick line that nearly fills it; at height 1 or less the width is zero or
			// negative.
			Pen pen = new Pen(brsh, (float)(Height - VERTICAL_MARGIN));
			// Square sets no caps and leaves the pen's default flat ends.
			switch(_lineCap)
			{
				case LineEndStyle.Point:
					pen.EndCap = LineCap.Triangle;
					pen.StartCap = LineCap.Triangle;
					pen.DashCap = DashCap.Triangle;
					break;
				case LineEndStyle.Round:
					pen.EndCap = LineCap.Round;
					pen.StartCap = LineCap.Round;
					pen.DashCap = DashCap.Round;
					break;
			}
			// Dash style applies only in Dash coloring, so a Dash line is drawn in the single left
			// color.
			if(_coloringStyle == LineColoring.Dash)
			{
				pen.DashStyle = _dashStyle;
				if(_dashStyle == DashStyle.Custom)
					pen.DashPattern = _customDashPattern;
			}
			// The pen and brush are disposed by hand after drawing, so an exception from DrawLine
			// leaves them for the finalizer.
			e.Graphics.DrawLine(pen, leftPoint, rightPoint);
			pen.Dispose();
			brsh.Dispose();
		}
		#endregion
		
		#region Event Handlers

		/// <summary>
		/// called when the size of control is changed
		/// </summary>
		/// <param name="sender">the sender</param>
		/// <param name="e">the event argument</param>
		private void OnSizeChanged(object sender, EventArgs e)
		{
			// Resizing changes both line length and thickness, so the whole control is redrawn.
			Refresh();
		}
		#endregion
		
		#region Public Properties

		/// <summary>
		/// property to get or put the left color to be used for line
		/// </summary>
		public Color LeftColor
		{
			get{return _leftColor;}
			set
			{
				_leftColor = value;
				Refresh();
			}
		}

		/// <summary>
		/// property to get or put the right color to be used for line
		/// </summary>
		public Color RightColor
		{
			get{return _rightColor;}
			set
			{
				_rightColor = value;
				Refresh();
			}
		}

		/// <summary>
		/// property to get or put the cap type of the line (suare, point, round)
		/// </summary>
		public LineEndStyle EndStyle
		{
			get{return _lineCap;}
			set
			{
				_lineCap = value;
				Refresh();
			}
		}

		/// <summary>
		/// property to get or put the coloring of the line
		/// </summary>
		public LineColoring LineColoringStyle
		{
			get{return _coloringStyle;}
			set
			{
				_coloringStyle = value;
				Refresh();
			}
		}

		/// <summary>
		/// property to get or put the dash style of the line
		/// </summary>
		public DashStyle LineDashStyle
		{
			get{return _dashStyle;}
			set
			{
				_dashStyle = value;
				// Switching to Custom always leaves a non-null pattern, because OnPaint assigns it
				// straight to the pen.
				if(value == DashStyle.Custom && _customDashPattern == null)
					_customDashPattern = DEFAULT_DASH_PATTERN;
				Refresh();
			}
		}

		/// <summary>
		/// property to get or put the custom dash style of the line
		/// </summary>
		public float[] CustomDashPattern
		{
			get{return _customDashPattern;}
			set
			{
				_customDashPattern = value;
				// Setting a pattern forces Custom style, and clearing it drops a Custom style back
				// to Solid, so Custom never goes with a null pattern.
				if(value != null)
					_dashStyle = DashStyle.Custom;
				else if(_dashStyle == DashStyle.Custom)
					_dashStyle =  DashStyle.Solid;
				Refresh();
			}
		}
		#endregion
	}
}
