/*
 * A breadcrumb path shown as a row-wrapped sequence of BreadCrumb controls on a docked panel. The
 * crumbs form a pool that grows on demand; _currentCrumb counts how many of them make up the
 * current path. AddBreadCrumb, SetCurrentPath and NavigateBack change that count, and clicking a
 * crumb cuts the trail back to it and raises NavigateTo with a BreadCrumbTrailNavigateEventArgs
 * carrying its index. Layout is held back until the Load event sets _init. After that,
 * LayoutCrumbs places the crumbs and sets the control height, and SetPolygonPoints computes a
 * shape, filled in ForeColor, that runs from the last crumb to the right edge.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace Ixrerio.UI.Reporting
{
	public class BreadCrumbTrail : UserControl
	{
		private const int NUM_POINTS = 4;
		private const int TOP_POLYGON_MARGIN = 2;
		private const int LEFT_POLYGON_MARGIN = 4;

		public event EventHandler NavigateTo;

		/// <summary>
		/// Pool of crumbs; each crumb's position in this list equals its Tag and its TabIndex.
		/// </summary>
		private List<BreadCrumb> _breadCrumbs = new List<BreadCrumb>();
		/// <summary>
		/// Number of crumbs in the current path; LastLinkIndex is one less than this.
		/// </summary>
		private int _currentCrumb = 0;
		private Point[] _polygonPoints = new Point[ NUM_POINTS ];

		/// <summary>
		/// False until Load; before that, SetLayout does nothing.
		/// </summary>
		private bool _init;
		/// <summary>
		/// When false, layout marks the last crumb inactive and OnLinkClicked ignores clicks on it.
		/// </summary>
		private bool _handleEndLinkClick = true;

		private int _rowHeight = 16;
		private Color _linkColor = Color.White;
		private Color _visitedLinkColor = Color.White;
		private Color _mouseOverLinkColor = Color.White;
		private ImageList _imageList;
		private Panel _panelTrail;

		private System.ComponentModel.IContainer components;
		private BreadCrumb _crumb;

		public BreadCrumbTrail()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( _crumb != null )
				{
					_crumb.LinkClicked -= new EventHandler( OnLinkClicked );
				}

				// Each pooled crumb is disposed explicitly along with the container components.
				foreach ( Control c in _breadCrumbs )
				{
					c.Dispose();
				}

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			ResourceManager resources = new ResourceManager( typeof( BreadCrumbTrail ) );
			this._imageList = new System.Windows.Forms.ImageList( this.components );
			this._panelTrail = new System.Windows.Forms.Panel();
			this.SuspendLayout();

			// 
			// _imageList
			// 
			this._imageList.ImageSize = new System.Drawing.Size( 16, 16 );
			this._imageList.ImageStream = ( ( System.Windows.Forms.ImageListStreamer )( resources.GetObject( "_imageList.ImageStream" ) ) );
			this._imageList.TransparentColor = System.Drawing.Color.White;
			// 
			// _panelTrail
			// 
			this._panelTrail.BackColor = System.Drawing.Color.Transparent;
			this._panelTrail.Dock = System.Windows.Forms.DockStyle.Fill;
			this._panelTrail.Location = new System.Drawing.Point( 0, 0 );
			this._panelTrail.Name = "_panelTrail";
			this._panelTrail.Size = new System.Drawing.Size( 456, 24 );
			this._panelTrail.TabIndex = 2;
			// 
			// BreadCrumbTrail
			// 
			this.BackColor = System.Drawing.Color.Navy;
			this.Controls.Add( this._panelTrail );
			this.ForeColor = System.Drawing.Color.White;
			this.Name = "BreadCrumbTrail";
			this.Size = new System.Drawing.Size( 456, 24 );
			this.Resize += new System.EventHandler( this.OnResize );
			this.Load += new System.EventHandler( this.OnFormLoad );
			this.ResumeLayout( false );
		}

		// Adds a bread crumb.
		public void AddBreadCrumb( string crumbText )
		{
			// Searches every pooled crumb, hidden ones included; on a match the path is cut back
			// to end at that crumb. Example: path A,B,C with "B" added gives _currentCrumb 1, then
			// 2 after the increment, so GetPath returns A,B.
			int nentries = _breadCrumbs.Count;
			for ( int i = 0; i < nentries; i++ )
			{
				if ( String.Compare( _breadCrumbs[i].Text, crumbText ) == 0 )
				{
					_currentCrumb = i;
					break;
				}
			}

			this._panelTrail.Dock = DockStyle.Fill;

			BreadCrumb crumb;
			// With no match, the crumb after the path is used: a new one if the pool is full,
			// otherwise a hidden crumb from an earlier, longer path is reused.
			if ( _currentCrumb >= _breadCrumbs.Count )
			{
				crumb = GrowCrumbTrail();
			}
			else
			{
				crumb = ( BreadCrumb )_breadCrumbs[_currentCrumb];
			}

			_currentCrumb++;

			crumb.Text = crumbText;
			crumb.Visible = true;

			// bring all the controls to font order.
			for ( int i = 0; i < _currentCrumb; i++ )
			{
				BreadCrumb c = _breadCrumbs[i];
				c.BringToFront();
			}

			SetLayout();
			this.Refresh();
		}
		
		public void SetCurrentPath( string[] crumbTextItems )
		{
			this._panelTrail.Dock = DockStyle.Fill;

			// Grows the pool until it can hold every item, fills the first items with the given
			// texts and hides the remaining pooled crumbs.
			_currentCrumb = crumbTextItems.Length;
			while ( _currentCrumb > _breadCrumbs.Count )
			{
				GrowCrumbTrail();
			}

			for ( int i = 0; i < _currentCrumb; i++ )
			{
				BreadCrumb c = _breadCrumbs[i];
				c.Text = crumbTextItems[i];
				c.Visible = true;
				c.BringToFront();
			}

			for ( int i = _currentCrumb; i < _breadCrumbs.Count; i++ )
			{
				BreadCrumb c = _breadCrumbs[i];
				c.Visible = false;
			}

			SetLayout();
			this.Refresh();
		}

		/// <summary>
		/// Empties the pool and the panel's controls, so the next crumb added is created fresh.
		/// </summary>
		public void ClearPath()
		{
			_currentCrumb = 0;
			_breadCrumbs.Clear();
			_panelTrail.Controls.Clear();
		}

		public void NavigateBack()
		{
			// Example: a path of 3 crumbs navigates to link 1, leaving 2 crumbs and raising
			// NavigateTo; with one crumb or none, nothing happens.
			int linkNumber = LastLinkIndex - 1;
			if ( linkNumber >= 0 )
			{
				NavigateToLinkNumber( linkNumber, true );
			}
		}

		[ DefaultValue( 16 ) ]
		public int RowHeight
		{
			get
			{
				return _rowHeight;
			}
			set
			{
				_rowHeight = value;
				SetLayout();
				this.Refresh();
			}
		}

		/// <summary>
		/// Setter only; the getter comes from the base class. Existing crumbs take the new colour
		/// too, and GrowCrumbTrail copies it to new ones.
		/// </summary>
		public override Color BackColor
		{
			set
			{
				int i;
				int n = _breadCrumbs.Count;
				for ( i = 0; i < n; i++ )
				{
					BreadCrumb c = ( BreadCrumb )_breadCrumbs[i];
					c.BackColor = value;
				}

				base.BackColor = value;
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
				int i;
				int n = _breadCrumbs.Count;

				for ( i = 0; i < n; i++ )
				{
					BreadCrumb c = ( BreadCrumb )_breadCrumbs[i];
					c.LinkColor = value;
				}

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
				int i;
				int n = _breadCrumbs.Count;

				for ( i = 0; i < n; i++ )
				{
					BreadCrumb c = ( BreadCrumb )_breadCrumbs[i];
					c.VisitedLinkColor = value;
				}

				_visitedLinkColor = value;
				Invalidate();
			}
		}
		
		public Color MouseOverLinkColor
		{
			get
			{
				return _mouseOverLinkColor;
			}
			set
			{
				int i;
				int n = _breadCrumbs.Count;

				for ( i = 0; i < n; i++ )
				{
					BreadCrumb c = ( BreadCrumb )_breadCrumbs[i];
					c.MouseOverLinkColor = value;
				}

				_mouseOverLinkColor = value;
				Invalidate();
			}
		}

		public string[] GetPath()
		{
			// Texts of the first _currentCrumb crumbs; the array is empty when the path is empty.
			int last = LastLinkIndex + 1;
			string[] path = new string[ last ];
			for ( int i = 0; i < last; i++ )
			{
				path[ i ] = ( ( BreadCrumb )_breadCrumbs[i] ).Text;
			}

			return path;
		}

		public bool HandleEndLinkClick
		{
			get
			{
				return _handleEndLinkClick;
			}
			set
			{
				_handleEndLinkClick = value;
				Invalidate();
			}
		}

		int LastLinkIndex
		{
			get
			{
				return _currentCrumb - 1;
			}
		}

		private Point GetLastCrumbTopRight()
		{
			// An empty path anchors the polygon at the top-left corner.
			if ( LastLinkIndex < 0 )
			{
				return new Point( 0, 0 );
			}

			BreadCrumb b = ( BreadCrumb )_breadCrumbs[LastLinkIndex];
			return new Point( b.Right, b.Top );
		}

		private BreadCrumb GrowCrumbTrail()
		{
			_crumb = new BreadCrumb();
			_crumb.BackColor = this.BackColor;
			_crumb.LinkColor = _linkColor;
			_crumb.VisitedLinkColor = _visitedLinkColor;
			_crumb.MouseOverLinkColor = _mouseOverLinkColor;
			_crumb.ForeColor = _visitedLinkColor;
			_crumb.LinkClicked += new EventHandler( OnLinkClicked );
			// OnLinkClicked reads this index back to learn which link was clicked.
			_crumb.Tag = _breadCrumbs.Count;
			_crumb.TabIndex = _breadCrumbs.Count;
			_crumb.TabStop = true;
			_crumb.Height = _rowHeight;
			_breadCrumbs.Add( _crumb );
			_panelTrail.Controls.Add( _crumb );
			return _crumb;
		}

		private void NavigateToLinkNumber( int linkNumber, bool notifyUser )
		{
			// The clicked link becomes the last one in the path; every crumb after it is hidden.
			_currentCrumb = linkNumber + 1;

			for ( int i = _currentCrumb; i < _breadCrumbs.Count; i++ )
			{
				BreadCrumb c = ( BreadCrumb )_breadCrumbs[i];
				c.Visible = false;
			}

			if ( notifyUser && NavigateTo != null )
			{
				NavigateTo( this, new BreadCrumbTrailNavigateEventArgs( linkNumber ) );
			}

			SetLayout();
			this.Refresh();
		}

		#region Region Layout
		private void SetLayout()
		{
			if ( _init )
			{
				LayoutCrumbs();
				SetPolygonPoints();
			}
		}

		/// <summary>
		/// Lays out one row per pass, each _rowHeight tall, until all path crumbs are placed; the
		/// control height becomes rows times row height, so an empty path gives height 0.
		/// </summary>
		private void LayoutCrumbs()
		{
			int curCrumb = 0;
			int curY = 0;

			while ( curCrumb < _currentCrumb )
			{
				curCrumb = LayoutRow( curCrumb, curY, 0 );
				curY += _rowHeight;
			}

			Height = curY;
		}

		/// <summary>
		/// Called here only with row 0, so every row starts at x 0. A row always takes at least one
		/// crumb, then adds crumbs while the next one ends strictly inside the width. Example:
		/// width 100 and crumbs 40, 40, 30 wide: the first ends at 40, the second at 80, and 80+30
		/// is not below 100, so the third starts the next row.
		/// </summary>
		private int LayoutRow( int curCrumb, int curY, int row )
		{
			int maxWidth = Width;
			int curX = 0;
			if ( row != 0 )
			{
				curX = 8;
			}

			BreadCrumb crumb = ( BreadCrumb )_breadCrumbs[curCrumb];

			do
			{
				bool isNotLast = ( curCrumb < LastLinkIndex );
				// Every crumb except the last one gets an arrow; the last crumb is active only
				// when HandleEndLinkClick is set.
				crumb.Active = _handleEndLinkClick ? true : isNotLast;
				crumb.DrawArrow = isNotLast;
				crumb.Left = curX;
				crumb.Top = curY;
				curX = crumb.Right;

				curCrumb++;
				if ( curCrumb >= _currentCrumb )
				{
					return curCrumb;
				}

				crumb = ( BreadCrumb )_breadCrumbs[curCrumb];
			}

			while ( ( curX + crumb.Width ) < maxWidth );

			return curCrumb;
		}

		/// <summary>
		/// Four points: the bottom edge just right of the last crumb, a slant up to the top margin,
		/// across to the right edge, then down. Example: row height 16 gives a slant 14 pixels
		/// wide.
		/// </summary>
		private void SetPolygonPoints()
		{
			Point topRight = GetLastCrumbTopRight();
			topRight.X += LEFT_POLYGON_MARGIN;
			topRight.Y += TOP_POLYGON_MARGIN;
			int depth = _rowHeight - TOP_POLYGON_MARGIN;
			_polygonPoints[0] = new Point( topRight.X, Height );
			_polygonPoints[1] = new Point( topRight.X + depth, topRight.Y );
			_polygonPoints[2] = new Point( Width, topRight.Y );
			_polygonPoints[3] = new Point( Width, Height );
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			// The base paint runs first, so the polygon lands on top of the background.
			base.OnPaint( e );
			using ( SolidBrush br = new SolidBrush( ForeColor ) )
			{
				e.Graphics.FillPolygon( br, _polygonPoints );
			}
		}

		#endregion

		#region Region Dispatch events
		private void OnFormLoad( object sender, EventArgs e )
		{
			_init = true;
			SetLayout();
		}

		private void OnResize( object sender, EventArgs e )
		{
			SetLayout();
			this.Refresh();
		}

		private void OnLinkClicked( Object sender, EventArgs e )
		{
			BreadCrumb c = ( BreadCrumb )sender;
			int tag = ( int )c.Tag;

			// Returning here leaves the path and the NavigateTo listeners untouched.
			if ( !_handleEndLinkClick && ( tag == LastLinkIndex ) )
			{
				return;
			}

			NavigateToLinkNumber( tag, true );
		}
		#endregion
	}

	#region NavigateEventArgs
	/// <summary>
	/// Carries the zero-based index of the crumb that the trail navigated to.
	/// </summary>
	public class BreadCrumbTrailNavigateEventArgs : EventArgs
	{
		private int _linkNumber;
		public BreadCrumbTrailNavigateEventArgs( int linkNumber )
		{
			_linkNumber = linkNumber;
		}

		public int LinkNumber
		{
			get
			{
				return _linkNumber;
			}
		}
	}
	#endregion
}
