/*
 * A single hand-drawn link label for a breadcrumb trail, with an optional " >" arrow after it.
 * Changing the text or the arrow setting re-measures the text, and the control resizes itself to
 * the text width plus the arrow width plus a fixed border. The text rectangle found by that
 * measurement is reused for painting, for hover hit-testing and for the focus outline. The Active
 * flag gates everything interactive: when it is set, the cursor shows a hand, the colours follow
 * the hover and visited state, and a click or the Enter key raises LinkClicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Core.Rpt.Data;
using Core.UI;
using Core.Data.Res;

namespace Ixrerio.UI.Reporting
{
	internal class BreadCrumb : UserControl
	{
		/// <summary>
		/// Padding added to the measured width in SetWidth.
		/// </summary>
		private const int HORIZONTAL_BORDER_WIDTH = 4;
		private const string ARROW_STRING = " >";

		public event EventHandler LinkClicked;

		private string _text = RS.CUI_HOME;
		/// <summary>
		/// Filled in by UpdateWidth; while _haveTextRect is false, OnMouseMove skips hover
		/// detection.
		/// </summary>
		private RectangleF _textRect;
		private bool _haveTextRect;
		private bool _visited = false;
		private bool _mouseOver = false;
		private bool _drawArrow = false;
		/// <summary>
		/// The arrow text is measured once, on first need, and the cached size is reused on later
		/// width updates.
		/// </summary>
		private bool _haveArrowSize = false;
		private SizeF _arrowSize;
		private bool _active = false;
		private bool _hasFocus;
		/// <summary>
		/// Used for the arrow and also for the link text whenever the crumb is inactive.
		/// </summary>
		private Color _arrowColor = Color.Black;
		private Color _backColor = Color.Navy;
		private Color _linkColor = Color.White;
		private Color _visitedLinkColor = Color.White;
		private Color _mouseOverColor = Color.Blue;

		public BreadCrumb()
		{
			InitializeComponent();

			GotFocus += new EventHandler( BreadCrumb_GotFocus );
			LostFocus += new EventHandler( BreadCrumb_LostFocus );
		}

		private void InitializeComponent()
		{
			Font = new Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 0 ) ) );
			Name = "BreadCrumb";
			Size = new Size( 56, 24 );
			Click += new EventHandler( BreadCrumb_Click );
			KeyDown += new KeyEventHandler( BreadCrumb_KeyDown );
			MouseMove += new MouseEventHandler( OnMouseMove );
			MouseLeave += new EventHandler( OnMouseLeave );
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				GotFocus -= new EventHandler( BreadCrumb_GotFocus );
				LostFocus -= new EventHandler( BreadCrumb_LostFocus );
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Write-only; layout sets this, and the hand cursor, hover and visited colours and click
		/// events all depend on it.
		/// </summary>
		public bool Active
		{
			set
			{
				if ( _active != value )
				{
					_active = value;
					SetCursor();
					Invalidate();
				}
			}
		}

		public override string Text
		{
			get
			{
				return _text;
			}
			set
			{
				if ( _text != value )
				{
					// Clearing the flag forces UpdateWidth to re-measure the new text instead of
					// keeping the old rectangle; reading Handle inside UpdateWidth creates the
					// window handle if it does not exist yet.
					_haveTextRect = false;
					_text = value;
					UpdateWidth();
					Invalidate();
				}
			}
		}

		public override Color BackColor
		{
			get
			{
				return _backColor;
			}
			set
			{
				_backColor = value;
				Invalidate();
			}
		}
		
		public Color LinkColor
		{
			get
			{
				return _linkColor;
			}
			set
			{
				_linkColor = value;
				Invalidate();
			}
		}

		public Color VisitedLinkColor
		{
			get
			{
				return _visitedLinkColor;
			}
			set
			{
				_visitedLinkColor = value;
				Invalidate();
			}
		}
		
		public Color MouseOverLinkColor
		{
			get
			{
				return _mouseOverColor;
			}
			set
			{
				_mouseOverColor = value;
				// The hover colour is only visible while the mouse is over the text, so other
				// states need no repaint.
				if ( _mouseOver )
				{
					Invalidate();
				}
			}
		}

		public bool DrawArrow
		{
			set
			{
				if ( _drawArrow != value )
				{
					_drawArrow = value;
					UpdateWidth();
					// Refresh repaints right away, after UpdateWidth has resized the control for
					// the arrow.
					Refresh();
				}
			}
		}

		#region Region Paint

		protected override void OnPaint( PaintEventArgs e )
		{
			Font f0 = Font;
			Color c = LinkColor;
			// Colour choice: an inactive crumb uses the arrow colour; an active one uses the hover
			// colour if hovered, otherwise the visited colour if clicked before, otherwise the
			// link colour.
			if ( _active )
			{
				if ( _mouseOver )
				{
					c = MouseOverLinkColor;
				}
				else if ( _visited )
				{
					c = VisitedLinkColor;
				}
			}
			else
			{
				c = _arrowColor;
			}

			e.Graphics.DrawString( _text, f0, new SolidBrush( c ), _textRect );

			if ( _drawArrow )
			{
				// The arrow is drawn in a regular-style copy of the font, so it is not underlined
				// like the link text.
				Font f1 = FontCache.GetFont( f0.FontFamily.Name, f0.Size, FontStyle.Regular );
				using ( SolidBrush sbr = new SolidBrush( _arrowColor ) )
				{
					// Placed right after the text rectangle at the top edge, inside the width that
					// UpdateWidth added for it.
					e.Graphics.DrawString( ARROW_STRING, f1, sbr, _textRect.Right, 0 );
				}
			}

			if ( _hasFocus )
			{
				using ( Pen p = new Pen( SystemColors.ControlDark, 1.0F ) )
				{
					p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
					// The focus outline is the text rectangle truncated to whole pixels, so the
					// arrow is left outside it.
					e.Graphics.DrawRectangle( p, (int) _textRect.X, (int) _textRect.Y, (int) _textRect.Width, (int) _textRect.Height );
				}
			}

			base.OnPaint( e );
		}

		/// <summary>
		/// Example: text measured at 40.6 wide with an arrow of 10 gives 50.6, truncated to 50,
		/// plus the border of 4, for a width of 54.
		/// </summary>
		private void UpdateWidth()
		{
			using ( Graphics gr = Graphics.FromHwnd( this.Handle ) )
			{
				Font f = Font;
				SizeF size = gr.MeasureString( _text, f );
				if ( !_haveTextRect )
				{
					_haveTextRect = true;
					_textRect = new RectangleF( 0, 0, size.Width, size.Height );
				}

				SizeF totalSize = size;
				if ( _drawArrow )
				{
					if ( !_haveArrowSize )
					{
						_haveArrowSize = true;
						_arrowSize = gr.MeasureString( ARROW_STRING, f );
					}

					totalSize.Width += _arrowSize.Width;
				}

				SetWidth( (int) totalSize.Width );
			}
		}

		private void SetWidth( int textWidth )
		{
			int requiredWidth = textWidth + HORIZONTAL_BORDER_WIDTH;

			if ( this.Width != requiredWidth )
			{
				this.Width = requiredWidth;
			}
		}

		#endregion

		#region Region Mouse Move and Leave

		private void OnMouseLeave( object sender, EventArgs e )
		{
			_mouseOver = false;
			SetCursor();
			
			if ( _active )
			{
				Refresh();
			}
		}

		private void OnMouseMove( object sender, MouseEventArgs e )
		{
			if ( _haveTextRect )
			{
				// Only the text rectangle counts as a hover, not the arrow or the border area.
				bool mouseOverNew = _textRect.Contains( e.X, e.Y );
				if ( mouseOverNew != _mouseOver )
				{
					_mouseOver = mouseOverNew;
					SetCursor();

					// An inactive crumb's colour does not change on hover, so a repaint is only
					// needed when it is active.
					if ( _active )
					{
						Refresh();
					}
				}
			}
		}

		private void SetCursor()
		{
			if ( _mouseOver && _active )
			{
				Cursor = Cursors.Hand;
			}
			else
			{
				Cursor = Cursors.Default;
			}
		}

		#endregion

		#region Region Dispatch events
		/// <summary>
		/// Inactive crumbs ignore clicks entirely; an active crumb is marked visited before
		/// listeners are told.
		/// </summary>
		private void BreadCrumb_Click( object sender, EventArgs e )
		{
			if ( _active )
			{
				_visited = true;
				if ( LinkClicked != null )
				{
					LinkClicked( this, new EventArgs() );
				}
			}
		}

		private void BreadCrumb_GotFocus( object sender, EventArgs e )
		{
			_hasFocus = true;
			Refresh();
		}

		private void BreadCrumb_LostFocus( object sender, EventArgs e )
		{
			_hasFocus = false;
			Refresh();
		}

		private void BreadCrumb_KeyDown(object sender, KeyEventArgs e)
		{
			// Lets keyboard users follow a focused link the same way as a mouse click.
			if ( e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return )
			{
				BreadCrumb_Click( sender, new EventArgs() );
			}
		}

		#endregion
	}
}
