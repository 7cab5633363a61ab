/*
 * Provides the drop-down windows and owner-drawn items used by the popup editors. PopupBaseControl
 * is a borderless top-level form bound to a PopupBase editor. It opens just below that editor and
 * hides by moving off screen rather than closing. It closes through RaiseCloseUp, which can first
 * store the result and then raises CloseUp. PopupComboBox hosts a ListBoxControl and a vertical
 * scrollbar, keeping them in step with keyboard navigation. PopupPickImage swaps in
 * PictureListBoxControl, which paints each item through a PickImage painter, and PictureMenuItem
 * draws a menu entry with a small image.
 */
namespace DevExpress.XtraEditors.Controls {
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.ComponentModel.Design;
	using DevExpress.Utils;
 	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraEditors.Popup;
	using DevExpress.XtraEditors.ViewInfo;
	using DevExpress.XtraEditors.Painters;
	using DevExpress.Utils.Win;
	using DevExpress.Utils.Drawing;
	using DevExpress.Utils.Paint;
	using DevExpress.Utils.Controls;
	using DevExpress.Utils.Frames;
	using DevExpress.XtraEditors.Design;
	using DevExpress.XtraEditors.Persistent;
	using DevExpress.Utils.Accessibility;
	using Microsoft.Win32;

	[ToolboxItem(false)]
	public class PictureListBoxControl : ListBoxControl {
		protected override void Dispose(bool disposing) {
			if(disposing) {
				DrawItem -= new DrawItemEventHandler(DoDrawItem);
			}
			base.Dispose(disposing);
		}

		public PictureListBoxControl() : base() {
			DrawMode = DrawMode.OwnerDrawFixed;
			DrawItem += new DrawItemEventHandler(DoDrawItem);
		}
		protected PersistentPickImage Properties { get { return base.Properties as PersistentPickImage; } }
		protected override int CalcMinWidth() {
			int res = base.CalcMinWidth();
			// Reserves room for one image column plus a 5-pixel gap, preferring the large images
			// when both lists exist; e.g. base 100 with 32-pixel-wide large images gives 137.
			if(Properties.LargeImages != null) res += (Properties.LargeImages.ImageSize.Width + 5);
			else if(Properties.SmallImages != null) res += (Properties.SmallImages.ImageSize.Width + 5);
			return res;
		}
		protected override void RefreshProperties() {
			if(Properties == null) return;
			// Item height is the taller of the image height and the font height, plus 4; e.g.
			// small images only at 16x16 with a 13-pixel font gives max(16, 13) + 4 = 20.
			ItemHeight = Math.Max(Properties.LargeImages == null ? (Properties.SmallImages == null ? 0 : Properties.SmallImages.ImageSize.Height) : Properties.LargeImages.ImageSize.Height, Properties.Style.Font.Height) + 4;
			base.RefreshProperties();
		}

		int lastDrawedIndex = -1;
		DrawItemState lastDrawedState = DrawItemState.Disabled;

		protected virtual void DoDrawItem(object sender, DrawItemEventArgs e) {
			// Out-of-range indexes, which WinForms passes for an empty list, are ignored;
			// pauseRefresh stays set until painting finishes.
			if(Properties == null || e.Index < 0 || e.Index >= Properties.Items.Count) return;
			pauseRefresh = true;
			PickImageViewInfo vi = null;
			// A throwaway PersistentPickImage copy supplies the view info and painter, so the
			// control's own Properties are only read while an item is drawn.
			PersistentPickImage pr = new PersistentPickImage();
			ViewStyle pr_style = null, st = null;
			// The two BeginUpdate calls are matched by the CancelUpdate after Assign and the one
			// at the end, so the copy stays in update mode while it is used for drawing.
			pr.BeginUpdate();
			pr.BeginUpdate();
			pr.Assign(Properties);
			pr.CancelUpdate();
			vi = pr.CreateViewInfo() as PickImageViewInfo;
			PainterPickImage pa = pr.CreatePainter() as PainterPickImage;
			vi.Update();
			vi.UsedImages = Properties.LargeImages == null ? Properties.SmallImages : Properties.LargeImages;
			// Drawing uses a fresh ViewStyle, so the item's colour and font come from the DrawItem
			// arguments, and the original style is put back after painting.
			pr_style = new ViewStyle("ViewStyle", "PictureListBoxControl");
			vi.Style.AssignTo(pr_style);
			st = vi.Style;
			vi.Style = pr_style;
			vi.Style.ForeColor = e.ForeColor;
			vi.Style.Font = e.Font;
			vi.Style.HAlignment = HorzAlignment.Near;
			vi.EditValue = Properties.Items[e.Index].Value;
			vi.Calc(MouseButtons, MousePosition, e.Bounds);
			vi.CreateResources();
			XPaint.Graphics.BeginPaint(e.Graphics);
			// Selected items get the system highlight background and a focus rectangle; other
			// items are filled with the view style's back brush.
			if((e.State & DrawItemState.Selected) == DrawItemState.Selected)
				e.DrawBackground();
			else
				XPaint.Graphics.FillRectangle(e.Graphics, vi.Style.BackBrush, e.Bounds);
			pa.DrawItem(e.Graphics, vi, e.Index);
			if((e.State & DrawItemState.Selected) == DrawItemState.Selected)
				ControlPaint.DrawFocusRectangle(e.Graphics, e.Bounds, e.ForeColor, SystemColors.Highlight);
			XPaint.Graphics.EndPaint(e.Graphics);
			vi.ReleaseResources();
			vi.Style = st;
			lastDrawedIndex = e.Index;
			lastDrawedState = e.State;
			pr.CancelUpdate();
			pauseRefresh = false;
		}
	}

	[DesignTimeVisible(false), ToolboxItem(false)]
	public class PopupBaseControl : Form {
		protected IPopupServiceControl serviceObject;
		protected ArrayList shadows = new ArrayList();
		bool isVisible = false;
		private PopupBase _editor;
		Form bindForm;
		BaseEditViewInfo viewInfo;
		protected virtual void StoreResult() { }
		private event CloseUpEventHandler closeUp;
		public event CloseUpEventHandler CloseUp {
			add { closeUp += value; }
			remove { closeUp -= value; }
		}
		public bool IsVisible { get { return isVisible; } }
		/// <summary>
		/// Reads the editor directly, so it needs a non-null editor.
		/// </summary>
		protected virtual bool CanShowShadow { get { return editor.Properties.ShowPopupShadow; } }
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			UpdateShadows();
		}
		protected override void OnMove(EventArgs e) {
			base.OnMove(e);
			UpdateShadows();
		}
		protected void DestroyShadows() {
			Shadow.DestroyShadows(shadows);
		}
		protected void UpdateShadows() {
			try {
				// An X of -1000 means the popup is parked off screen by HidePopup, so shadows are
				// hidden then; any shadow error is swallowed.
				if(Visible && Bounds.X != -1000) Shadow.CreateShadows(shadows, Shadow.DefaultShadowSize, CanShowShadow, this, editor.RectangleToScreen(editor.ClientRectangle));
				else Shadow.HideShadows(shadows);
			}
			catch { }
		}

		/// <summary>
		/// Paints the border for the current PopupBorderStyle and returns the client area shrunk by
		/// BorderWidth, which is the space left for content.
		/// </summary>
		protected virtual Rectangle DrawBorder(Graphics g) {
			if(Properties == null) return this.ClientRectangle;
			PopupBorderStyles border = Properties.PopupBorderStyle;
			switch(border) {
				case PopupBorderStyles.Flat:
					ControlPaint.DrawBorder3D(g, this.ClientRectangle, Border3DStyle.Raised);
					break;
				case PopupBorderStyles.Etched:
					ControlPaint.DrawBorder3D(g, this.ClientRectangle, Border3DStyle.Sunken);
					break;
				case PopupBorderStyles.Single:
					ControlPaint.DrawBorder3D(g, this.ClientRectangle, Border3DStyle.Flat);
					break;
				case PopupBorderStyles.Style3D:
					Rectangle r = this.ClientRectangle;
					ControlPaint.DrawBorder3D(g, r, Border3DStyle.Raised);
					r.Inflate(-2, -2);
					ControlPaint.DrawBorder3D(g, r, Border3DStyle.Sunken);
					break;
				default:
					ControlPaint.DrawBorder3D(g, this.ClientRectangle, Border3DStyle.Flat);
					break;
			}
			Rectangle res = this.ClientRectangle;
			res.Inflate(-BorderWidth, -BorderWidth);
			return res;
		}
		/// <summary>
		/// A non-dummy service object may take over showing and hiding; when it returns true the
		/// base Form behaviour is skipped, and WndProc follows the same rule.
		/// </summary>
		protected override void SetVisibleCore(bool newVisible) {
			if(serviceObject != null && !serviceObject.IsDummy) {
				if(serviceObject.SetVisibleCore(this.Handle, newVisible)) return;
			}
			base.SetVisibleCore(newVisible);
		}
		protected override void WndProc(ref Message m) {
			if(serviceObject != null && !serviceObject.IsDummy) {
				if(serviceObject.WndProc(ref m)) return;
			}
			base.WndProc (ref m);
		}
		public virtual void RaiseKeyDown(KeyEventArgs e) { OnKeyDown(e); }
		public virtual void RaiseKeyUp(KeyEventArgs e) { OnKeyUp(e); }
		public virtual void RaiseKeyPress(KeyPressEventArgs e) { OnKeyPress(e); }
		/// <summary>
		/// Only the border is painted, and OnPaintBackground does nothing, so child controls are
		/// expected to cover the interior.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e) {
			DrawBorder(e.Graphics);
		}
		
		protected override void OnPaintBackground(PaintEventArgs e) {
		}
		/// <summary>
		/// Must match DrawBorder: Style3D is 4 because it draws a raised frame and then a sunken
		/// one inset by 2. Unknown styles get 0 even though DrawBorder still draws a flat frame.
		/// </summary>
		protected virtual int BorderWidth { 
			get { 
				if(Properties == null) return 0;
				PopupBorderStyles border = Properties.PopupBorderStyle;
				switch(border) {
					case PopupBorderStyles.Flat:
					case PopupBorderStyles.Etched:
						return 2;
					case PopupBorderStyles.Single:
						return 1;
					case PopupBorderStyles.Style3D:
						return 4;
				}
				return 0;
			}
		}
		protected PersistentPopup Properties { get { if(editor != null) return editor.Properties; return null; } }
		protected override void OnMouseDown(MouseEventArgs e) {
			RefreshParentsTitle();
		}

		protected virtual PopupBase editor {
			get { return _editor; }
			set { 
				_editor = value;
			}
		}
		protected virtual void FocusEditor() {
			if(serviceObject == null || serviceObject.IsDummy) {
				if(editor != null && !editor.ContainsFocus) {
					editor.Focus();
				}
			}
		}
		/// <summary>
		/// Properties must be non-null here, which means an editor is required. The result is
		/// stored inside BeginUpdate/EndUpdate, and CloseUp is raised after EndUpdate with a null
		/// value and the apply flag.
		/// </summary>
		public virtual void RaiseCloseUp(bool apply) {
			Properties.BeginUpdate();
			if(apply) StoreResult();
			if(ContainsFocus) RefreshParentsTitle();
			Properties.EndUpdate();
			if(closeUp != null)
				closeUp(this, new CloseUpEventArgs(null, apply));
		}
		/// <summary>
		/// Hiding moves the form to the location ControlUtils.CalcLocation gives for (-1000,
		/// -1000), without changing Visible, so the window handle stays alive.
		/// </summary>
		public virtual void HidePopup() {
			if(editor == null) return;
			if(!isVisible) return;
			Location = ControlUtils.CalcLocation(new Point(-1000, -1000), new Point(-1000, -1000), Size);
			isVisible = false;
		}
		public virtual void ShowPopup() {
			if(editor == null) return;
			if(this.IsVisible) return;
			// The preferred spot is the editor's bottom-left corner on screen, and the editor's
			// top-left is passed as the second point.
			Point bp = editor.PointToScreen(Point.Empty);
			Point p =ControlUtils.CalcLocation(new Point(bp.X, bp.Y + editor.Height), bp, Size);
			Location = p;
			if(serviceObject != null)
				serviceObject.UpdateTopMost(Handle);
			isVisible = true;
		}
		/// <summary>
		/// Unsubscribes from the owning form so a disposed popup no longer receives its mouse,
		/// resize, move or deactivate events.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing) {
				DestroyShadows();
				if(editor != null) {
					HidePopup();
					if(bindForm != null) {
						bindForm.LostFocus -= new EventHandler(ParentDeactivate);
						bindForm.Deactivate -= new EventHandler(ParentDeactivate);
						bindForm.MouseDown -= new MouseEventHandler(ParentMouseDown);
						bindForm.Resize -= new EventHandler(ParentResize);
						bindForm.Move -= new EventHandler(ParentMove);
					}
					bindForm = null;
				}
			}
			base.Dispose (disposing);
		}
		/// <summary>
		/// Only XtraControl children are restyled; the border comes from the buttons' style or the
		/// popup controls' style, depending on SyncButtonsBorderStyleWithPopupControls.
		/// </summary>
		public void SyncPopupControlsAppearance() {
			for(int i = 0; i < Controls.Count; i ++) {
				XtraControl ctrl = Controls[i] as XtraControl;
				if(ctrl != null) {
					ctrl.Font = Properties.Style.Font;
					ctrl.XPThemeSupport = Properties.XPThemeSupport;
					ctrl.BackColor = Properties.LayerColor;
					ctrl.ForeColor = Properties.Style.ForeColor;
					if(Properties.SyncButtonsBorderStyleWithPopupControls)
						ctrl.Border = Properties.ButtonsBorderStyle;
					else
						ctrl.Border = Properties.PopupControlsBorderStyle;
				}
			}
		}

		/// <summary>
		/// Called from the base constructor, so overrides run before a derived constructor body.
		/// Without a real service object, the popup becomes TopMost and subscribes to the editor's
		/// form: a click, move or resize there closes it without applying, and deactivation
		/// refocuses the editor. isVisible is set true only so HidePopup's guard passes, which
		/// parks the form off screen before Visible is set.
		/// </summary>
		protected virtual void InitializeComponent() {
			if(editor == null) return;
			viewInfo = new BaseEditViewInfo(Properties);
			viewInfo.Bounds = ClientRectangle;
			StartPosition = FormStartPosition.Manual;
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			ControlBox = false;
			Size = new Size(200, 200);
			Location = editor.PointToScreen(new Point(0, editor.Height));
			bindForm = null;
			if(serviceObject == null || serviceObject.IsDummy) {
				TopMost = true;
				bindForm = editor.FindForm();
			}
			TopLevel = true;
			if(bindForm != null) {
				bindForm.MouseDown += new MouseEventHandler(ParentMouseDown);
				bindForm.Resize += new EventHandler(ParentResize);
				bindForm.Move += new EventHandler(ParentMove);
				bindForm.Deactivate += new EventHandler(ParentDeactivate);
				bindForm.LostFocus += new EventHandler(ParentDeactivate);
			}
			isVisible = true;
			HidePopup();
			Visible = true;
		}

		protected virtual void RefreshParentsTitle() { 
			FocusEditor();
		}

		protected virtual void ParentMouseDown(object sender, MouseEventArgs e) {
			RaiseCloseUp(false);
		}
		protected virtual void ParentMove(object sender, EventArgs e) {
			RaiseCloseUp(false);
		}
		protected virtual void ParentResize(object sender, EventArgs e) {
			RaiseCloseUp(false);
		}

		protected virtual void ParentDeactivate(object sender, EventArgs e) {
			RefreshParentsTitle();
		}

		/// <summary>
		/// serviceObject is taken from the editor before InitializeComponent, which depends on it
		/// to choose between service handling and binding to the parent form.
		/// </summary>
		public PopupBaseControl(PopupBase parentEditor) {
			Localizer.SetActive();
			editor = parentEditor;
			if(editor != null)
				serviceObject = editor.ServiceObject;
			else
				serviceObject = null;
			InitializeComponent();
			SyncPopupControlsAppearance();
		}
	}
	
	public class PopupComboBox : PopupBaseControl {
		XtraVScrollBar scrollbar = null;
		ListBoxControl _control;
		protected PersistentComboBox Properties { get { return base.Properties as PersistentComboBox; } }
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			if(control != null) {
				// The list fills the width inside the borders; if RecalcSize leaves it wider or
				// taller than that, the form grows to fit it.
				control.Width = Width - BorderWidth * 2;
				control.RecalcSize();
				if(control.Width + BorderWidth * 2 > Width || control.Height + BorderWidth * 2 > Height) 
					Size = new Size(control.Width + BorderWidth * 2, control.Height + BorderWidth * 2);
			}
			if(scrollbar != null) {
				// The scrollbar sits over the list's right edge and matches its height.
				scrollbar.Location = new Point(control.Right - scrollbar.Width, control.Top);
				scrollbar.Size = new Size(scrollbar.Width, control.Height);
			}
		}
		public virtual ListBoxControl control {
			get { return _control; }
			set { _control = value; }
		}
		/// <summary>
		/// Expects both the list and the scrollbar to exist, since PageUp/PageDown step by
		/// scrollbar.LargeChange.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e) {
			int idx = control.SelectedIndex;
			int LargeChange = scrollbar.LargeChange;
			e.Handled = true;
			switch(e.KeyCode) {
				case Keys.Down: idx ++; break;
				case Keys.Up: idx --; break;
				case Keys.Next: idx += LargeChange; break;
				case Keys.Prior: idx -= LargeChange; break;
				// Home and End are consumed only while the popup is shown; otherwise they pass on
				// unhandled.
				case Keys.End:
					if(IsVisible) idx = control.Items.Count - 1;
					else e.Handled = false;
					break;
				case Keys.Home:
					if(IsVisible) idx = 0;
					else e.Handled = false;
					break;
				case Keys.Return: RaiseCloseUp(true); return;
				case Keys.Escape: RaiseCloseUp(false); return;
				default: e.Handled = false; break;
			}
			// The index is clamped into range; e.g. 10 items, index 8, PageDown with LargeChange 7
			// gives 15, which becomes 9.
			if(idx >= control.Items.Count) idx = control.Items.Count - 1;
			if(idx < 0) idx = 0;
			// Selection is pushed to the ComboBox editor and the list only for a handled key that
			// actually changes the index.
			if(control.Items.Count > 0 && e.Handled && idx != control.SelectedIndex) {
				(editor as DevExpress.XtraEditors.ComboBox).SelectedIndex = idx;
                if(control != null) control.SetSelected(idx, true);
			}
		}
		protected virtual void VSBOnScroll(object sender, ScrollEventArgs e) {
			RefreshParentsTitle();
			// Scrolling sets the list's TopIndex to the new value unless it already equals it.
			if(e.NewValue != scrollbar.Value && control.TopIndex != e.NewValue) control.TopIndex = e.NewValue;
		}
		protected virtual void listBoxSelectedIndexChanged(object sender, EventArgs e) {
			// Moves the scrollbar to match the list's TopIndex, but only when TopIndex lies within
			// the scrollbar range.
			if(control != null && scrollbar != null && control.TopIndex != scrollbar.Value && control.TopIndex >= scrollbar.Minimum
				&& control.TopIndex <= scrollbar.Maximum) scrollbar.Value = control.TopIndex;
		}
		protected override void StoreResult() {
			// Applies the list's selection to the editor only when the editor is a ComboBox.
			if(control != null && editor is DevExpress.XtraEditors.ComboBox)
				(editor as DevExpress.XtraEditors.ComboBox).SelectedIndex = control.SelectedIndex;
		}
		protected virtual void listBoxCloseUp(object sender, CloseUpEventArgs e) {
			RaiseCloseUp(e.AcceptValue);
		}
		protected virtual void listBoxRefreshFocus(EventArgs e) {
			RefreshParentsTitle();
		}
		protected virtual void SetControlEditor() {
			control.Editor = editor as DevExpress.XtraEditors.ComboBox;
		}
		/// <summary>
		/// Runs after the base setup. It creates the list through createControl, hooks its events
		/// and adds a scrollbar that is visible only when there are more items than DropDownRows.
		/// For example, 20 items with 8 rows gives Maximum 12 and LargeChange 8. It ends with
		/// OnResize(null) to lay out the list and scrollbar.
		/// </summary>
		protected override void InitializeComponent() {
			base.InitializeComponent();
			if(editor != null) Width = editor.Width;
			if(control == null) {
				createControl();
				if(control != null) {
					SetControlEditor();
					control.Location = new Point(BorderWidth, BorderWidth);
					control.SelectedIndexChanged += new EventHandler(listBoxSelectedIndexChanged);
					control.TabIndex = 1;
					control.Visible = true;
					if(control.Width < Width) control.Width = Width;
					Height = control.Height;
					Controls.Add(control);
					control.CloseUp += new CloseUpEventHandler(listBoxCloseUp);
					control.RefreshFocus += new RefreshFocusEventHandler(listBoxRefreshFocus);
					if(scrollbar == null) {
						scrollbar = new XtraVScrollBar();
						if(scrollbar != null) {
							scrollbar.Minimum = 0;
							scrollbar.TabIndex = 0;
							scrollbar.SmallChange = 1;
							if(Properties != null && Properties.Items.Count > Properties.DropDownRows) { 
								scrollbar.LargeChange = Properties.DropDownRows;			
								scrollbar.Maximum = control.Items.Count - Properties.DropDownRows;
								scrollbar.Visible = true;
							}
							else { 
								scrollbar.Maximum = 0;
								scrollbar.LargeChange = 1;
								scrollbar.Visible = false;
							}
							scrollbar.Value = 0;
							listBoxSelectedIndexChanged(this, null);
							Controls.Add(scrollbar);
							scrollbar.BringToFront();
							scrollbar.QueryXPThemeSupport += new QueryXPThemeSupportEventHandler(OnScrollBarQueryXPThemeSupport);
							scrollbar.Scroll += new ScrollEventHandler(VSBOnScroll);
						}
					}
					OnResize(null);
				}
			}
		}
		protected virtual void OnScrollBarQueryXPThemeSupport(object sender, QueryXPThemeSupportEventArgs e) {
			if(editor != null)
				e.XPThemeSupport = editor.Properties.RaiseQueryXPThemeSupport();
		}
		/// <summary>
		/// The base is disposed first, then the list and scrollbar are unhooked and disposed and
		/// their references cleared.
		/// </summary>
		protected override void Dispose(bool disposing) {
			base.Dispose (disposing);
			if(disposing) {
				if(control != null) {
					control.CloseUp -= new CloseUpEventHandler(listBoxCloseUp);
					control.SelectedIndexChanged -= new EventHandler(listBoxSelectedIndexChanged);
					control.RefreshFocus -= new RefreshFocusEventHandler(listBoxRefreshFocus);
					control.Dispose();
					control = null;
				}
				if(scrollbar != null) {
					scrollbar.Scroll -= new ScrollEventHandler(VSBOnScroll);
					scrollbar.QueryXPThemeSupport -= new QueryXPThemeSupportEventHandler(OnScrollBarQueryXPThemeSupport);
					scrollbar.Dispose();
					scrollbar = null;
				}
			}
		}
		/// <summary>
		/// Factory hook; subclasses override it to host a different list type.
		/// </summary>
		protected virtual void createControl() {
			control = new ListBoxControl();
		}
		public PopupComboBox(PopupBase parentEditor) : base(parentEditor) { }
	}
	
	public class PopupPickImage : PopupComboBox {
		protected PersistentPickImage Properties { get { return base.Properties as PersistentPickImage; } }
		protected override void createControl() {
			control = new PictureListBoxControl();
		}
		public PopupPickImage(PopupBase parentEditor) : base(parentEditor) { }
	}

	public class PictureMenuItem: MenuItem {
		Bitmap image;
		const int indention = 20;
		int textheight;

		/// <summary>
		/// Text-only items are not owner-drawn and have no click handler or image.
		/// </summary>
		public PictureMenuItem( string s ): this(s, null, null, false) {}
		public PictureMenuItem( string s, EventHandler e, Image im ): this(s, e, im, true) {}
		public PictureMenuItem( string s, EventHandler e, Image im, bool ownerdraw ) {
			Text = s;
			Click += e;
			// The image must be a Bitmap, or the cast throws; a non-null bitmap is made
			// transparent in place.
			image = (Bitmap)im;
			if(image != null)
				image.MakeTransparent();
			DrawItem += new DrawItemEventHandler(mi_DrawItem);
			MeasureItem += new MeasureItemEventHandler(mi_MeasureItem);
			OwnerDraw = ownerdraw;
			// Row height is the menu font height plus 4, at least 20; e.g. a 13-pixel font gives
			// max(17, 20) = 20.
			textheight = Math.Max(SystemInformation.MenuFont.Height + 4, indention);
		}

		private void mi_MeasureItem( object sender, System.Windows.Forms.MeasureItemEventArgs e ) {
			e.ItemWidth = (int)e.Graphics.MeasureString(Text, SystemInformation.MenuFont).Width;
			e.ItemHeight = textheight;
			// Adds a 20-pixel image column to the measured text width.
			e.ItemWidth += indention;
		}

		private void mi_DrawItem( object sender, System.Windows.Forms.DrawItemEventArgs e ) {
			MenuItem mi = sender as MenuItem;
			SolidBrush txt_fore = new SolidBrush(e.ForeColor);
			// Text starts 24 pixels from the left and is centred in the row; the 16x16 image is
			// placed at x = 4.
			int txtX = e.Bounds.Left + indention + 4;
			int txtY = e.Bounds.Top + (textheight - e.Font.Height) / 2;
			int imgY = e.Bounds.Top + (textheight - 16) / 2;
			Rectangle r = new Rectangle(4, imgY, 16, 16);
			Graphics g = e.Graphics;
			// With an image, the check frame grows by 1 pixel on each side so it surrounds the
			// 16x16 picture.
			if(image != null)
				r.Inflate(1, 1);

			e.DrawBackground();
			e.DrawFocusRectangle();
			
			if((e.State & DrawItemState.Selected) == 0) {
				g.FillRectangle(new SolidBrush(SystemColors.Menu), e.Bounds);
				
				// A disabled item that is not selected first gets white text offset by one pixel,
				// which shows as a highlight under the grey text drawn last.
				if((e.State & DrawItemState.Disabled) != 0) {
					txt_fore = new SolidBrush(Color.White);
					g.DrawString(mi.Text, e.Font, txt_fore, txtX + 1, txtY + 1);
				}
			}
			
			if((e.State & DrawItemState.Checked) != 0) {
				g.FillRectangle(SystemBrushes.ControlLightLight, r);
				ControlPaint.DrawBorder3D(g, r, Border3DStyle.SunkenOuter);
				// The check mark is drawn only without an image; with an image, the sunken frame
				// alone marks the checked state.
				if(image == null)
					ControlPaint.DrawCheckBox(g, r, ButtonState.Checked | ButtonState.Flat);
			}
			
			// Disabled items use ControlDark text and a greyed image, and are filled dark when
			// selected.
			if((e.State & DrawItemState.Disabled) != 0) {
				txt_fore = new SolidBrush(SystemColors.ControlDark);
                if((e.State & DrawItemState.Selected) != 0) {
                    g.FillRectangle(new SolidBrush(SystemColors.ControlDarkDark), e.Bounds);
                }
				if(image != null)
					ControlPaint.DrawImageDisabled(g, image, 4, imgY, Color.Black);
			}
			else
				if(image != null)
					g.DrawImageUnscaled(image, 4, imgY);

            g.DrawString(mi.Text, e.Font, txt_fore, txtX, txtY);
		}
	}
}
