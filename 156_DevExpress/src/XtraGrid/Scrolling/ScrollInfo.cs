/*
 * Manages a pair of WinForms scroll bars for a grid: whether each is wanted, its position and
 * range, and its layout along the right and bottom edges of ClientRect. The requested visibility
 * is kept apart from the bars' own Visible and is only copied onto a bar while ClientRect is
 * non-empty, with UpdateVisiblity reconciling the two. A change of request raises
 * ScrollInfoChanged. The bar subclasses keep an arrow cursor over themselves and accept only
 * partial bound changes, which the separate Location and Size assignments in the ClientRect setter
 * supply.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Permissions;

namespace DevExpress.XtraGrid.Scrolling {
	/// <summary>
	/// Keeps the arrow cursor while the pointer is over the bar.
	/// </summary>
	internal class VCrkScrollBar : VScrollBar {
		protected override void OnMouseEnter(EventArgs e) {
			Cursor.Current = Cursors.Arrow;
			base.OnMouseEnter (e);
		}

		protected override void OnMouseMove(MouseEventArgs e) {
			Cursor.Current = Cursors.Arrow;
			base.OnMouseMove (e);
		}

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) {			
			// Setting Location or Size passes a partial BoundsSpecified and goes through; a call
			// with All, as from assigning Bounds, or with None is dropped.
			if(specified == BoundsSpecified.None || specified == BoundsSpecified.All) return;			
			base.SetBoundsCore (x, y, width, height, specified);
		}
	}

	internal class HCrkScrollBar : HScrollBar {
		protected override void OnMouseMove(MouseEventArgs e) {
			Cursor.Current = Cursors.Arrow;
			base.OnMouseMove (e);
		}

		protected override void OnMouseEnter(EventArgs e) {
			Cursor.Current = Cursors.Arrow;
			base.OnMouseEnter (e);
		}
   
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) {			
			if(specified == BoundsSpecified.None || specified == BoundsSpecified.All) return;			
			base.SetBoundsCore (x, y, width, height, specified);
		}
	}

	public class ScrollInfo {
		#region Events
		public readonly HScrollBar HScroll;
		public readonly VScrollBar VScroll;
		
		/// <summary>
		/// Called by DoScrollInfoChanged when a requested visibility changes.
		/// </summary>
		internal ScrollInfoChangedHandler ScrollInfoChanged;
		#endregion

		#region Private fields...
		Rectangle clientRect;
		/// <summary>
		/// Requested visibility; a bar's own Visible can differ from this while ClientRect is
		/// empty.
		/// </summary>
		bool hScrollVisible, vScrollVisible;
		#endregion

		#region SYSTEM
		public ScrollInfo() {
			clientRect = Rectangle.Empty;
			
			HScroll = new HCrkScrollBar();
			VScroll = new VCrkScrollBar();
			HScroll.Visible = false;
			VScroll.Visible = false;
			VScroll.HandleDestroyed += new EventHandler(destroyed);
			VScroll.HandleCreated += new EventHandler(created);
			// Both step sizes are 1, and both bars start hidden at position 0 with range 0.
			VScroll.SmallChange = HScroll.SmallChange = 1;
			HScroll.LargeChange = VScroll.LargeChange = 1;
			HScrollPos = HScrollRange = 
				VScrollPos = VScrollRange = 0;
			hScrollVisible = vScrollVisible = false;
			SetUseAnchors(false);
			ScrollInfoChanged = null;
			
		}


		/// <summary>
		/// Unhooks the handle events before disposing the vertical bar.
		/// </summary>
		internal void Dispose() {
			if(VScroll != null) {
				VScroll.HandleDestroyed -= new EventHandler(destroyed);
				VScroll.HandleCreated -= new EventHandler(created);
				VScroll.Dispose();
			}

			if(HScroll != null) HScroll.Dispose();
		}

		/// <summary>
		/// Thickness used for both bars, taken from the system's vertical scroll bar width.
		/// </summary>
		public int ScrollSize { get { return SystemInformation.VerticalScrollBarWidth; } }


		void destroyed(object sender, EventArgs e) {}
		void created(object sender, EventArgs e) {}



		public Rectangle ClientRect {
			
			get { return clientRect; }
			// Each bar is placed along its edge and shortened by ScrollSize when the other bar is
			// requested, leaving the corner free. If ScrollSize were 17 and ClientRect were
			// 0,0,200,100 with both bars requested, the horizontal bar would sit at (0,83) sized
			// 183x17 and the vertical bar at (183,0) sized 17x83.
			set {
				if(ClientRect == value) return;
				clientRect = value;
				if(HScroll.Anchor == AnchorStyles.None) {
					HScroll.Location = new Point(clientRect.X, clientRect.Bottom - ScrollSize);
					HScroll.Size = new Size(clientRect.Width - (VScrollVisible ? ScrollSize : 0), ScrollSize);
				}
				if(VScroll.Anchor == AnchorStyles.None) {
					VScroll.Location = new Point(clientRect.Right - ScrollSize, clientRect.Y);
					VScroll.Size = new System.Drawing.Size(ScrollSize, clientRect.Height - (HScrollVisible ? ScrollSize : 0));
				}
				UpdateVisiblity();
				// An empty rectangle hides both bars directly, since UpdateVisiblity does not show
				// a bar in an empty area.
				if(value.IsEmpty) {
					VScroll.Visible = false;
					HScroll.Visible = false;
				}
			}
		}

		public void SetUseAnchors(bool use) {
			if(use != use) {
				HScroll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
				VScroll.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
			}else {
				HScroll.Anchor = VScroll.Anchor = AnchorStyles.None;
			}
		}

		public bool HScrollVisible {
			get { return hScrollVisible; }
			// An unchanged request only reconciles the bar. A new true request shows the bar when
			// ClientRect is non-empty, and any change raises ScrollInfoChanged. Exceptions thrown
			// here are swallowed.
			set {
				try {
					if(HScrollVisible == value) {
						UpdateVisiblity();
						return;
					}
					hScrollVisible = value;
					if(value) {
						if(!ClientRect.IsEmpty) HScroll.Visible = value;
					}
					DoScrollInfoChanged();
				}catch{}
			}
		}

		public bool VScrollVisible {
			get { return vScrollVisible; }
			set {
				try {
					if(VScrollVisible == value) {
						UpdateVisiblity();
						return;
					}
					vScrollVisible = value;
					if(value) {
						if(!ClientRect.IsEmpty) VScroll.Visible = value;
					}
					DoScrollInfoChanged();
				}catch{}
			}
		}

		public void UpdateVisiblity() {
			try {
				// A bar is switched to its requested state unless that would show it in an empty
				// ClientRect.
				if(HScroll.Visible != hScrollVisible && (!hScrollVisible || !ClientRect.IsEmpty)) HScroll.Visible = hScrollVisible;
				if(VScroll.Visible != vScrollVisible && (!vScrollVisible || !ClientRect.IsEmpty)) VScroll.Visible = vScrollVisible;
			}catch{}
		}

		public int HScrollPos {
			get { 
				return HScroll.Value; 
			}
			set {
				// Clamped to 0..Maximum before assigning: 150 with Maximum 100 gives 100, and -5
				// gives 0.
				if(value < 0) value = 0;
				if(value > HScroll.Maximum) value = HScroll.Maximum;
				HScroll.Value = value;
			}
		}

		public int VScrollPos {
			get { 
				return VScroll.Value; 
			}
			set {
				if(value < 0) value = 0;
				if(value > VScroll.Maximum) value = VScroll.Maximum;
				VScroll.Value = value;
			}
		}

		public int HScrollRange {
			get { return HScroll.Maximum; }
			set {
				// In these chained assignments Value is assigned before Maximum, so shrinking
				// never leaves Value above the new Maximum. At Value 40, a range of 30 sets both
				// to 30, and any range of 0 or less sets both to 0.
				if(HScrollRange == value) return;
				if(value <= 0) {
					HScroll.Maximum = HScroll.Value = 0;
					return;
				}
				if(value < HScroll.Value) {
					HScroll.Maximum = HScroll.Value = value;
					return;
				}
				HScroll.Maximum = value;
			}
		}

		public int VScrollRange {
			get { return VScroll.Maximum; }
			set {
				if(VScrollRange == value) return;
				if(value <= 0) {
					VScroll.Maximum = VScroll.Value = 0;
					return;
				}
				if(value < VScroll.Value) { 
					VScroll.Maximum = VScroll.Value = value;
					return;
				}
				VScroll.Maximum = value;
			}
		}

		void HScrollChanged() {}
		void VScrollChanged() {}

		/// <summary>
		/// Pulls the position back so that a full LargeChange page fits: with Maximum 100 and
		/// LargeChange 10, position 95 becomes 90. A negative result is clamped to 0 by HScrollPos.
		/// </summary>
		public void CheckHScroll() {
			int pos = HScrollPos;
			if(HScrollPos + HScroll.LargeChange > HScroll.Maximum)
				pos = HScroll.Maximum - HScroll.LargeChange;
			HScrollPos = pos;
		}

		/// <summary>
		/// Invokes the handler only when one is attached.
		/// </summary>
		protected virtual void DoScrollInfoChanged() {
			if(ScrollInfoChanged != null) ScrollInfoChanged();
		}

		#endregion
	}
}
