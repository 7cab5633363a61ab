/*
 * Implements a popup that the user can resize by dragging a size grip, and that closes with an
 * accept or cancel result from its OK button, its Cancel button or the Escape key. A left press on
 * the grip stores the press point and the client size. Each later mouse move sets Size to that
 * stored size plus the pointer offset, clamped to MinSize. The release clears both values, so
 * sizing stops, and the shadows are rebuilt. Hit tests also drive the cursor, and property changes
 * and resizes re-run the layout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls {
	public class BlobPopup : BlobDecorator {
		/// <summary>
		/// Hit area the pointer was last reported over, so the cursor is changed only when the area
		/// changes.
		/// </summary>
		private BlobHitTest mouseOwner;
		protected MouseHitInfo mouseDownInfo;
		/// <summary>
		/// Client size captured at a left press on the grip; Empty means no sizing drag is active,
		/// which IsClientSizing depends on.
		/// </summary>
		private Size sizeBefore;
		protected BlobPopup(PopupBase be) : base(be) { }
		protected override void InitializeComponent() {
			base.InitializeComponent();
			mouseOwner = BlobHitTest.None;
			sizeBefore = Size.Empty;
			mouseDownInfo = new MouseHitInfo(BlobHitTest.None);
			btnOk.Click += new EventHandler(OnClickOk);
			btnCancel.Click += new EventHandler(OnClickCancel);
			Properties.iChanged += new PropertiesChangedEventHandler(PropertiesChanged);
		}
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			if(disposing) {
				// Removing a new delegate instance works because delegates compare equal by target
				// and method.
				btnOk.Click -= new EventHandler(OnClickOk);
				btnCancel.Click -= new EventHandler(OnClickCancel);
				Properties.iChanged -= new PropertiesChangedEventHandler(PropertiesChanged);
			}
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			RefreshParentsTitle();
			mouseDownInfo.hitPoint = new Point(e.X, e.Y);
			// The hit test is stored for any button, but only a left press captures sizeBefore, so
			// other buttons never start sizing.
			mouseDownInfo.hitTest = MouseHitTest(mouseDownInfo.hitPoint);
			if((e.Button & MouseButtons.Left) == 0) return;
			if(mouseDownInfo.hitTest == BlobHitTest.SizeGrip) sizeBefore = ClientSize;
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			Point pt = new Point(e.X, e.Y);
			BlobHitTest hitTest = MouseHitTest(pt);
			// Sizing runs only while a left press on the grip is stored; OnMouseUp clears this, so
			// later moves never resize.
			if(IsClientSizing) {
				// Example: a press at (100,80) with a 200x150 client size and the pointer now at
				// (130,70) gives 230x140, which is then raised to MinSize if it is smaller.
				Size newSize = new Size(sizeBefore.Width + pt.X - mouseDownInfo.hitPoint.X, sizeBefore.Height + pt.Y - mouseDownInfo.hitPoint.Y);
				if(newSize.Width < MinSize.Width) newSize.Width = MinSize.Width;
				if(newSize.Height < MinSize.Height) newSize.Height = MinSize.Height;
				Size = newSize;
			}
			if(mouseOwner != hitTest) OnChangeMouseFocus(hitTest);
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			// Read before Clear, because clearing resets the hit test and IsClientSizing would
			// then be false.
			bool wasSizing = IsClientSizing;
			mouseDownInfo.Clear();
			sizeBefore = Size.Empty;
			if(wasSizing) {
				// CanShowShadow is false during the drag, so shadows are rebuilt once for the
				// final size.
				DestroyShadows();
				UpdateShadows();
			}
		}
		protected override void OnMouseLeave(EventArgs e) {
			base.OnMouseLeave(e);
			OnChangeMouseFocus(BlobHitTest.None);
		}
		protected override void OnKeyDown(KeyEventArgs e) {
			// Only Escape is consumed; it closes with the cancel result, and other keys are left
			// unhandled.
			e.Handled = false;
			if(e.KeyCode == Keys.Escape) {
				e.Handled = true;
				OnClickCancel(this, e);
			}
		}
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			// Layout and shadows are refreshed only once an editor is attached.
			if(editor != null) {
				LayoutChanged();
				UpdateShadows();
			}
		}
		protected virtual BlobHitTest MouseHitTest(Point pt) {
			// The grip is tested first, so it wins where it overlaps the image area.
			if(SizeGripRect.Contains(pt)) return BlobHitTest.SizeGrip;
			if(ImageRect.Contains(pt)) return BlobHitTest.Image;
			return BlobHitTest.None;
		}
		private void OnChangeMouseFocus(BlobHitTest newFocus) {
			if(newFocus == BlobHitTest.SizeGrip) {
				Cursor = Cursors.SizeNWSE;
			} else if(mouseOwner == BlobHitTest.SizeGrip) {
				Cursor = Cursors.Arrow;
			}
			mouseOwner = newFocus;
		}
		protected virtual void OnValueChanged(object sender, EventArgs e) {
			LayoutChanged();
		}
		protected virtual void PropertiesChanged(object sender, PropertiesChangedEventArgs e) {
			LayoutChanged();
		}
		protected virtual void OnClickOk(object sender, EventArgs e) {
			RaiseCloseUp(true);
		}
		protected virtual void OnClickCancel(object sender, EventArgs e) {
			RaiseCloseUp(false);
		}
		public override void HidePopup() {
			base.HidePopup();
			if(btnOk != null) btnOk.Enabled = false;
		}
		protected virtual bool IsClientSizing {
			get { return mouseDownInfo.hitTest == BlobHitTest.SizeGrip && !sizeBefore.IsEmpty; }
		}
		protected override bool CanShowShadow {
			get {
				if(IsClientSizing) return false;
				return base.CanShowShadow;
			}
		}
		protected struct MouseHitInfo {
			public BlobHitTest hitTest;
			public Point hitPoint;
			public MouseHitInfo(BlobHitTest iht) {
				hitTest = iht;
				hitPoint = Point.Empty;
			}
			public void Clear() {
				hitTest = BlobHitTest.None;
				hitPoint = Point.Empty;
			}
		}
		protected enum BlobHitTest {
			/// <summary>
			/// -1 keeps None apart from the real areas, which start at zero.
			/// </summary>
			None = -1,
			SizeGrip = 0,
			Image = 1
		}
	}
}
