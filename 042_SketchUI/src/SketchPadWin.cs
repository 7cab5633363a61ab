using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Threading;

using Sketch.Busi;
using Sketch.Busi.Render2D;
using Sketch.Interface;
using Core.Sys;
using Sketch.Sys;
using Sketch.Data.Res;
using Sketch.UI.Controls;
using Sketch.UI.Logic;

using Images = Core.UI.Images;
using MESSAGE_ID = Sketch.Interface.MESSAGE_ID;
using Label = Sketch.Busi.Lbl;
using Rect = Sketch.Sys.Rect;
using Cursor = System.Windows.Forms.Cursor;
using Cursors = System.Windows.Forms.Cursors;
using DragEventArgs = System.Windows.Forms.DragEventArgs;
using DragDropEffects = System.Windows.Forms.DragDropEffects;
using SystemColors = System.Drawing.SystemColors;

using Display = Sketch.Sys.SysCore;

using Opengl;

namespace Sketch.UI {
	/// <summary>
	/// Drawing surface that forwards raw WinForms input to the editing logic as PointD and
	/// MButtonStates, and renders through whichever RenderEngine the WorkspaceController currently
	/// holds. Initialize must run before any paint, menu or tooltip call, since those use _wc,
	/// _bufferedGraphics and _scopeToolTip without checking them.
	/// </summary>
	public class SketchPadWin : System.Windows.Forms.Control, ISketchPad {
		#region constants
		//-----------------------------------------------
		//  Data used to display the word "Existing" or "Proposed" below the main sketch
		//-----------------------------------------------
		private const int EXISTING_FONT_SIZE = 100;
		private const int EXISTING_FONT_ANGLE = 42;
		#endregion constants

		#region events
		public event UIMouseEventHandler OnSketchMouseMove;
		public event UIMouseEventHandler OnSketchMouseUp;
		public event UIMouseEventHandler OnSketchMouseDown;
		public event UIMouseEventHandler OnSketchMouseDoubleClick;
		public event UIMouseWheelEventHandler OnSketchMouseWheel;
		public event UIEventHandler OnSketchMouseEnter;
		public event UIKeyEventHandler OnSketchKeyUp;
		public event UIKeyEventHandler OnSketchKeyDown;

		public delegate void UIKeyEventHandler(Key key);
		public delegate void UIMouseEventHandler(PointD pt, MButtonStates btnState);
		public delegate void UIMouseWheelEventHandler(PointD pt, MButtonStates btnState, int delta);
		public delegate void UIEventHandler();
		#endregion events

		#region constructors
		public SketchPadWin() {
			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable
				| ControlStyles.AllPaintingInWmPaint, true);

			// This call is required by the Windows.Forms Designer.
			// Initialization code after this call
			InitializeComponent();
		}
		#endregion constructors

		//-----------------------------------------------
		// Public methods and properties
		//-----------------------------------------------
		#region public methods
		public void Initialize([NotNull]Sketch.UI.Logic.WorkspaceController wc) {
			AllowDrop = true;
			_padGraphics = CreateGraphics();
			// Each CreateGraphics call returns a separate Graphics object. This buffer covers the
			// client area at the moment Initialize runs; OnSizeChanged reallocates it.
			_bufferedGraphics = BufferedGraphicsManager.Current.Allocate(CreateGraphics(), ClientRectangle);
			_scopeToolTip = new ScopeToolTip(Images.GetImageList(), Font);
			_wc = wc;
			HookUpContextMenu();
			_tipBox = new TipBoxView{Visibility = Visibility.Collapsed};
			_tipBox.Initialize(_wc);
			_tipBoxHost = new System.Windows.Forms.Integration.ElementHost{
											Location = new System.Drawing.Point(10, 10),
											Child = _tipBox,
											AutoSize = true, Visible = false};
			Controls.Add(_tipBoxHost);
		}

		public void ReRender() {
		}

		public void HookUpContextMenu() {
			ContextMenuStrip = new ContextMenuStrip();
			ContextMenuStrip.Opening += ContextMenuStripOpening;
			ContextMenuStrip.Closed += ContextMenuStripClosed;
			ContextMenuStrip.ItemClicked += ToolStripItemMenuClick;
		}

		public void UnHookContextMenu() {
			ContextMenuStrip cms = ContextMenuStrip;
			if(cms != null) {
				cms.Opening -= ContextMenuStripOpening;
				cms.Closed -= ContextMenuStripClosed;
				cms.ItemClicked -= ToolStripItemMenuClick;
			}
		}

		/// <summary>
		/// Suppresses the menu in Detail mode and while the left button is held down. The item
		/// click handlers are attached here and detached again in ContextMenuStripClosed, so each
		/// opening starts with exactly one subscription.
		/// </summary>
		private void ContextMenuStripOpening(object sender, CancelEventArgs e) {
			if(_wc != null && _wc.SkMode == SketchMode.Detail) {
				e.Cancel = true;       // Don't show context menu in Detail mode
			}
			else if((Control.MouseButtons & MouseButtons.Left) == 0) {
				SetContextMenuStripItems(sender, e);
				HookupContextMenuItemClickEvents(ContextMenuStrip.Items, true);
				ContextMenuStrip.Visible = true;
			}
			else {
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Attaches DropDownItemClicked only to items that have submenus, recursing into those
		/// submenus. It detaches only from leaf items; those never received a handler, so removing
		/// one does nothing.
		/// </summary>
		private void HookupContextMenuItemClickEvents([NotNull]ToolStripItemCollection items, bool attach) {
			int count = items.Count;
			for(int i=0; i<count; i++) {
				ToolStripMenuItem item = null;
				if(items[i] is ToolStripMenuItem) {
					item = (ToolStripMenuItem)items[i];
				}
				if(item != null) {
					if(item.DropDownItems.Count > 0) {
						if(attach) {
							item.DropDownItemClicked += ToolStripItemMenuClick;
						}

						HookupContextMenuItemClickEvents(item.DropDownItems, attach);
					}
					else if(!attach) {
						item.DropDownItemClicked -= ToolStripItemMenuClick;
					}
				}
			}
		}

		/// <summary>
		/// Every item built by BuildContextMenu carries its MESSAGE_ID in Tag; submenu parent items
		/// have a null Tag and are skipped. The menu is closed before the message is sent.
		/// </summary>
		private void ToolStripItemMenuClick(object sender, ToolStripItemClickedEventArgs e) {//clicked on a context menu item
			if(e.ClickedItem.Tag != null) {
				var msgID = (MESSAGE_ID)e.ClickedItem.Tag;
				var menuToClose = sender as ContextMenuStrip;
				if(menuToClose != null) {
					menuToClose.Close();
				}

				_wc.SendSketchMessage(msgID);
			}
		}

		private void ContextMenuStripClosed(object sender, ToolStripDropDownClosedEventArgs e) {
			HookupContextMenuItemClickEvents(ContextMenuStrip.Items, false);
		}

		/// <summary>
		/// Leaves the menu cancelled when the document is read-only, when the current edit op
		/// builds its own menu, or when a roof annotation label is under the cursor. Objects are
		/// picked only in 2D; in 3D the menu is built for a null item.
		/// </summary>
		private void SetContextMenuStripItems(object sender, CancelEventArgs e) {
			if(_wc.ReadOnly) {
				e.Cancel = true;
				return;
			}

			UIInfo info = CurrentUIInfo;
			if(_wc.CurrentEditOpContextMenu(info)) {
				e.Cancel = true;      // Edit Op handled context menu
				return;
			}

			Base item = null;
			if(!_wc.ViewIs3D) {
				item = _wc.SelectObjForContextMenu(info);
			}

			if(item != null && item.IsA(TypeID.Label) && ((Label)item).IsRoofAnnotation) {
				e.Cancel = true;      // Cancel context menu if it's for annotation in a roof (or dead)
				return;
			}

			var menudata = new MenuDataNew();
			List<IMenuItem> menuItems = menudata.GetContextMenuItems(item);
			ContextMenuStrip.Items.Clear();
			BuildContextMenu(ContextMenuStrip.Items, menuItems);
		}

		// Build the hierarchy of IMenuItems that is hung off the ContextMenuStrip or a sub menu
		// Takes the IMenuItem tree and builds a hierarchal structure for the context menu
		// MenuItem may in turn have a SubMenu, each of which would have its own SubMenu items, which may also in
		//	turn have their own SubMenus
		private void BuildContextMenu([NotNull]ToolStripItemCollection menuItems, [NotNull]IEnumerable<IMenuItem> items) {
			foreach(var item in items) {
				if(item.SubItems != null && item.SubItems.Count > 0) {
					var subMenuItem = new ToolStripMenuItem();
					BuildContextMenu(subMenuItem.DropDownItems, item.SubItems);
					if(subMenuItem.DropDownItems.Count > 0) {
						subMenuItem.Text = RC.GetStr(item.SubMenuText);
						menuItems.Add(subMenuItem);
					}

					continue;
				}
				else {
					MESSAGE_ID msg = item.Msg;

					// A separator is added only when something comes before it and that item is
					// not already a separator. This keeps leading and doubled separators out, but
					// a trailing separator can remain.
					if(item.Msg == MESSAGE_ID.MESSAGE_ID_CONTEXTMENU_SEPARATOR) {
						if(menuItems.Count-1 >= 0) {
							string lastItem = menuItems[menuItems.Count - 1].GetType().ToString();
							if(lastItem.Contains("ToolStripSeparator") == false) {
								menuItems.Add(new ToolStripSeparator());
							}
						}
					}
					else {
						if(_wc.IsMessageAvailable(msg) ==  false) {
							continue;
						}

						string menuText = item.MenuText;
						string menuTextTranslated = RC.GetStr(menuText);
						string hotKeyText = item.HotKeyText;
						var menuItem = new ToolStripMenuItem();
						menuItem.Text = menuTextTranslated;
						menuItem.ShortcutKeyDisplayString = hotKeyText;
						menuItem.Tag = msg;
						menuItem.Enabled = _wc.IsMessageValid(msg);
						menuItem.Checked = _wc.IsModeOn(msg);

						menuItems.Add(menuItem);
						continue;
					}
				}
			}
		}
		#endregion public methods


		//-----------------------------------------------
		// Window Events section -- All initial events go through here
		//-----------------------------------------------
		#region windows overrides
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pevent) {
			base.OnPaint(pevent);//OK unless we need to call SketchPad version
			if(CurrentUIInfo == null) {
				CurrentUIInfo = new UIInfo();
			}

			InternalPaint(CurrentUIInfo);//Actually do the Paint calls etc
		}

		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent) {
		}

		protected override void OnMouseEnter(System.EventArgs e) {
			var handler = OnSketchMouseEnter;
			if(handler != null) {
				handler();
			}

			base.OnMouseEnter(e);
		}

		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e) {
			var handler = OnSketchMouseMove;
			if(handler != null) {
				handler(PointToPointD(e.Location), MouseButtonToMButtonStates(e.Button));
			}

			base.OnMouseMove(e);
		}

		protected override void OnMouseDoubleClick(System.Windows.Forms.MouseEventArgs e) {
			var handler = OnSketchMouseDoubleClick;
			if(handler != null) {
				// Uses the buttons recorded in CurrentUIInfo rather than e.Button, so
				// CurrentUIInfo must already be set, which OnPaint guarantees after the first
				// paint.
				handler(PointToPointD(e.Location), CurrentUIInfo.MouseButtons);
			}

			base.OnMouseDoubleClick(e);
		}

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e) {
			var handler = OnSketchMouseDown;
			if(handler != null) {
				handler(PointToPointD(e.Location), MouseButtonToMButtonStates(e.Button));
			}

			base.OnMouseDown(e);

			// One-shot focus request, cleared before Focus is called so that the request is
			// consumed only once.
			if(SketchPadNeedsFocus) {
				SketchPadNeedsFocus = false;
				Focus();
			}
		}

		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e) {
			var handler = OnSketchMouseUp;
			if(handler != null) {
				handler(PointToPointD(e.Location), MouseButtonToMButtonStates(e.Button));
			}

			base.OnMouseUp(e);
		}

		protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e) {
			var handler = OnSketchMouseWheel;
			if(handler != null) {
				handler(PointToPointD(e.Location), MouseButtonToMButtonStates(e.Button), e.Delta);
			}

			base.OnMouseWheel(e);
		}

		protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e) {
			Keys key = e.KeyCode;
			var handler = OnSketchKeyUp;

			if(handler != null) {
				handler(KeyInterop.KeyFromVirtualKey((int)key));
			}

			base.OnKeyUp(e);
		}

		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e) {
			Keys key = e.KeyCode;
			var handler = OnSketchKeyDown;

			if(handler != null) {
				handler(KeyInterop.KeyFromVirtualKey((int)key));
			}

			base.OnKeyDown(e);
		}

		protected override void OnDragEnter(DragEventArgs drgevent) {
			if(drgevent.Data.GetDataPresent("PhotoData")) {
				drgevent.Effect = DragDropEffects.Move;
			}
		}

		/// <summary>
		/// The drop payload "PhotoData" must be a non-negative int image ID; anything else is
		/// ignored. The drop replays as a left press and release at the drop point through the
		/// current edit op, and the finish notice is queued so it runs after the drop handling
		/// returns.
		/// </summary>
		protected override void OnDragDrop(DragEventArgs drgevent) {
			var imageIDObj = drgevent.Data.GetData("PhotoData");
			int imageID = imageIDObj is int ? (int)imageIDObj : -1;
			if(imageID < 0) {
				return;
			}

			_wc.LoadStylusWithImage(imageID);
			// retrieve image
			// edit op start/up
			System.Drawing.Point ptScreen = PointToScreen(new System.Drawing.Point(0, 0));
			// Drag coordinates are in screen space, so they are shifted by the control's screen
			// origin. For example, a drop at (500, 300) on a control whose origin is (200, 100)
			// becomes client point (300, 200).
			var uinfo = new UIInfo{PosWin = PointToPointD(new System.Drawing.Point(drgevent.X - ptScreen.X, drgevent.Y - ptScreen.Y))};
			UnprojectPos(uinfo);
			uinfo.TimerID = -1;
			uinfo.MouseButtons = MButtonStates.LButton;
			uinfo.MouseInsideClient = IsMouseInsideClient(uinfo.PosWin);
			_wc.CurrentEditOpLButtonDown(uinfo);
			_wc.CurrentEditOpLButtonUp(uinfo);


			Dispatcher.CurrentDispatcher.BeginInvoke((Action)(() =>
				_wc.SendUINotification(UINotification.DragNDropFinished, (uint)imageID)));
		}

		private static MButtonStates MouseButtonToMButtonStates(System.Windows.Forms.MouseButtons buttons) {
			MButtonStates btnState = 0;
			if((buttons & System.Windows.Forms.MouseButtons.Left) != 0) {
				btnState |= MButtonStates.LButton;
			}

			if((buttons & System.Windows.Forms.MouseButtons.Right) != 0) {
				btnState |= MButtonStates.RButton;
			}

			if((buttons & System.Windows.Forms.MouseButtons.Middle) != 0) {
				btnState |= MButtonStates.MButton;
			}

			return btnState;
		}

		/// <summary>
		/// Strict comparisons, so a point lying exactly on the client edge counts as outside.
		/// </summary>
		private bool IsMouseInsideClient(PointD pt) {
			System.Drawing.Rectangle clientRect = ClientRectangle;

			return pt.X > clientRect.Left && pt.X < clientRect.Right && pt.Y > clientRect.Top && pt.Y < clientRect.Bottom;
		}

		/// <summary>
		/// Fills two world positions from PosWin: one unsnapped, and one snapped to the grid step
		/// when grid snapping is on. A step of 0 means no snapping.
		/// </summary>
		private void UnprojectPos([NotNull]UIInfo info) {
			RenderEngine engine = _wc.Engine;

			engine.UnProject(ref info.PosWin, ref info.PosWorldNoSnap);

			double gridSize = 0.0;
			DocumentPreferences docPrefs = _wc.DocPrefs;
			if(docPrefs.SnapGrid) {
				gridSize = docPrefs.SnapGridSize;
			}

			engine.UnProject(ref info.PosWin, ref info.PosWorld, gridSize);
		}
		#endregion windows overrides


		//----------------------------------------------------
		//  Section Utility conversion methods
		//----------------------------------------------------
		#region utility
		private static PointD PointToPointD(System.Drawing.Point pt) {
			return new PointD(pt.X, pt.Y, 0);
		}

		/// <summary>
		/// These keys would otherwise be taken for dialog navigation and never reach OnKeyDown.
		/// </summary>
		protected override bool IsInputKey(Keys keyData) {
			switch(keyData) {
			case Keys.Tab:
			case Keys.Escape:
			case Keys.Left:
			case Keys.Up:
			case Keys.Right:
			case Keys.Down:
			case Keys.Delete:
				return true;                     //Return True if you want the command
												 //  figured out by IMessageFilter gets
												 //  it, False if you want WPF Window
												 //  to deal with it
			}

			// Matches only this exact key-and-modifier combination, not Back on its own.
			if(keyData == (Keys.Back | Keys.Shift | Keys.LButton)) {
				return true;
			}

			return base.IsInputKey(keyData);
		}
		#endregion utility

		#region Display
		// Redirects the paint message to the appropriate Edit Op or View
		public void InternalPaint([NotNull]UIInfo info) {
			RenderEngine engine = _wc.Engine;

			if(engine is Rend2dWin) {		// Only BackPlan... ; therein lies the rub
				Paint2D(engine, info);
			}
			else if(_wc.ViewIs3D2D) {
				Paint3D2D(engine, info);
			}
			else {
				Paint3D(engine, info);
			}
		}

		public void ShowScopeToolTip([NotNull]UIInfo info) {
			if(_scopeToolTip != null) {
				RenderEngine engine = _wc.Engine;
				if(_wc.ViewIs3D) {
					Show3DScopeToolTip(engine, info);
				}
				else {
					// The tooltip bitmap is drawn at the origin, and its window position is
					// unprojected so the 2D engine can place it in world space.
					Rectangle bounds = _scopeToolTip.GetBounds(_bufferedGraphics.Graphics, this, true);

					PointD ptWin = new PointD(bounds.X, bounds.Y, 0);
					bounds.X = 0;
					bounds.Y = 0;

					// One pixel wider and five pixels taller than the measured bounds, the same
					// margin Show3DScopeToolTip gives to DrawTooltip.
					var imageOverlay = new Bitmap(bounds.Width + 1, bounds.Height + 5);
					_scopeToolTip.DrawTooltip(imageOverlay, bounds, Font);
					var imagePos = new PointD();
					_wc.Engine.UnProject(ref ptWin, ref imagePos);
					((Rend2dWin)_wc.Engine).Image(imageOverlay, ref imagePos);
				}
			}
		}

		public void HideScopeToolTip() {
		}

		private void Show3DScopeToolTip([NotNull]RenderEngine engine, [NotNull]UIInfo info) {
			if(info == null) {
				return;
			}

			Rectangle bounds = _scopeToolTip.GetBounds(_bufferedGraphics.Graphics, this, false);

			// Starts from twice the width and three times the height of the measured text, which
			// CalcWidthHeight may then adjust. If either comes out 0 the tooltip is not drawn.
			int width = bounds.Width * 2;
			int height = bounds.Height * 3;
			LinearMeasurement.CalcWidthHeight(ref width, ref height);
			if(width != 0 && height != 0) {
				var image = new Bitmap(width, height);
				_scopeToolTip.DrawTooltip(image, new Rectangle(0, 0, bounds.Width + 1, bounds.Height + 5), Font);
				// Full 3D needs a pixel-space orthographic projection with Y running up, so the
				// window Y is flipped below. For example, with a client height of 600, window Y
				// 100 becomes 500.
				if(!_wc.ViewIs3D2D) {	// 3D2D already ortho
					engine.OrthoProjection(0, ClientRectangle.Width, 0, ClientRectangle.Height, -20, 20);
				}

				var ptWin = new System.Drawing.Point((int)info.PosWin.X, (int)info.PosWin.Y);
				Cursor c = Cursor.Current;
				if(c != null) {
					// Offsets the tooltip by half the cursor size so it does not sit underneath
					// the pointer.
					ptWin.X += Cursor.Current.Size.Width / 2;
					ptWin.Y += Cursor.Current.Size.Height / 2;
				}

				PointD ptPos = new PointD(ptWin.X, ClientRectangle.Height - ptWin.Y, 0);
				engine.SetImageID(1);
				engine.Image(new BoxedImage(image, BoxedImageTypes.Bitmap), ref ptPos, width, height, 0, false);
			}
		}

		public void ClearScopeToolTip(bool mainLines, bool statusLines) {
			_scopeToolTip.Clear(mainLines, statusLines);
		}

		public void AddScopeToolTipLine([NotNull]string line, bool mainLine, bool isBold, int imageIdx, int indent) {
			if(mainLine) {
				_scopeToolTip.AddMainLine(line, isBold, imageIdx, indent);
			}
			else {
				_scopeToolTip.AddStatusLine(line, isBold, imageIdx, indent);
			}
		}

		public void ShowToolTip(int time) {
			ShowScopeToolTip(CurrentUIInfo);
		}
		/// <summary>
		/// The tip box is shown only while both modes are on. _tipBox is forced Visible before
		/// Update, so only Update can collapse it, and the host control follows whatever state it
		/// ends up in.
		/// </summary>
		public void UpdateTipBox() {
			if(_wc.IsModeOn(MESSAGE_ID.MESSAGE_ID_DOWSER_DELETE_HDWALL_MODE)
				&& _wc.IsModeOn(MESSAGE_ID.MESSAGE_ID_SHOW_EDIT_PANEL)) {
				_tipBox.Visibility = Visibility.Visible;
				_tipBox.Update();
				if(_tipBox.Visibility == Visibility.Visible) {
					if(!_tipBoxHost.Visible) {
						_tipBoxHost.Visible = true;
					}
				}
				else if(_tipBox.Visibility == Visibility.Collapsed) {
					_tipBox.Visibility = Visibility.Visible;
					if(_tipBoxHost.Visible) {
						_tipBoxHost.Visible = false;
					}
				}
			}
			else if(_tipBoxHost.Visible) {
				_tipBoxHost.Visible = false;
			}
		}

		public void ScopeStatusTimer(bool start, int time) {
			if(_scopeToolTip != null) {
				if(start) {
					_scopeToolTip.StartStatusTimer(time);
					// Each start reassigns the callback, so the tooltip repaints once more when
					// the status timer runs out.
					_scopeToolTip.StatusTimerEnded = ScopeTip_StatusTimerEnded;
					InvalidateOnly();
				}
				else {
					_scopeToolTip.StopStatusTimer();
				}
			}
		}

		private void ScopeTip_StatusTimerEnded() {
			InvalidateOnly();
		}
		#endregion Display

		#region Paint Methods
		/// <summary>
		/// Drawing order is cached document bitmap, then status icons, then edit-op overlay, and
		/// finally the back buffer is blitted to the screen in one step. The document is redrawn
		/// only when no cached bitmap exists or when ClearDrawingCache has set _redrawBG.
		/// </summary>
		private void Paint2D([NotNull]RenderEngine engine, [NotNull]UIInfo info) {
			if(_bgImage == null || _redrawBG) {
				DrawDocToBgImage(engine);
			}

			if(_bgImage != null) {
				_bufferedGraphics.Graphics.DrawImage(_bgImage, 0, 0);
			}

			DrawBlueToothImage(engine);
			DrawThirdPartRoofImage(engine);
			DrawOpToGraphics(engine, info);

			using (Graphics gs = CreateGraphics()) {
				_bufferedGraphics.Render(gs);
			}
		}

		public void Get2DEngine([CanBeNull]ref RenderEngine engine2D) {
			if(engine2D == null) {
				var engine = new Rend2dWin();
				engine.SetGraphics(_bufferedGraphics.Graphics);
				engine2D = engine;
			}
		}

		//-----------------------------------------------
		//  Cursor
		//-----------------------------------------------
		public bool SetCursor(int cursor, bool dragging) {
			if(dragging || _skipSetCursor || _wc.SkMode == SketchMode.Detail) {
				return false;
			}
			Cursor newCursor;
			if(!_cursors.TryGetValue(cursor, out newCursor)) { // Check dictionary for existing cursor
				IntPtr pCursor = GetSketchCursor(cursor);
				if(pCursor == IntPtr.Zero) {
					return false;
				}

				var dynamicCursor = new Cursor(pCursor);
				// Add cursor to dictionary
				_cursors.Add(cursor, dynamicCursor);
				newCursor = dynamicCursor;
			}

			if(Cursor.Current != newCursor) {
				this.Cursor = newCursor;
				Cursor.Current = newCursor;
			}

			return true;
		}

		public void UpdateCursorPosition(PointD pos) {
		}

		public void ShowCursor() {
		}

		public void HideCursor() {
		}

		public bool IsMouseInsideTipBox(PointD pt) {
			return false;
		}

		public void Show3DCursor() {//This concept needs a case -- when we cross into a OpenGl window and from that window onto an OpenGl window
			this.Cursor = _prevCursor;
			_skipSetCursor = false;
		}

		/// <summary>
		/// Saves the current cursor and shows the arrow while OpenGL owns the pointer. Show3DCursor
		/// restores it, so the two calls must be made in pairs.
		/// </summary>
		public void Hide3DCursor() {
			_prevCursor = Cursor;
			this.Cursor = Cursors.Arrow; // Cursor has moved into OpenGL space and can no long be changed
			_skipSetCursor = true;
		}

		/// <summary>
		/// Runs at process exit and frees every cached cursor through the native library. It
		/// destroys the three system cursors added by AddSystemCursor as well, since they are in
		/// the same dictionary.
		/// </summary>
		public static void CurrentDomain_ProcessExit(object sender, EventArgs e) {
			foreach(int cursor in _cursors.Keys) {
				Cursor c = _cursors[cursor];
				c.Dispose();//Destroys the DLL loaded cursor allocation as well as the Cursor object -- we think
				DestroySketchCursor(cursor);//Destorys the actual LoadedLibrary object from allocation -- we think
			}
		}

		/// <summary>
		/// Resets the static cursor cache. Calling it while loaded cursors are still cached
		/// discards them without destroying them.
		/// </summary>
		public static void AddSystemCursor() {
			// Clear dictionary
			_cursors.Clear();

			// Add Windows default cursors to dictionary so we do not try to
			//	destroy them in DestroySketchCursor.
			_cursors.Add((int)CursorIDs.PLEDIT_SKETCH_CURSOR_DEFAULT, Cursors.Default);
			_cursors.Add((int)CursorIDs.PLEDIT_SKETCH_CURSOR_NO, Cursors.No);
			_cursors.Add((int)CursorIDs.PLEDIT_SKETCH_CURSOR_ARROW, Cursors.Arrow);
		}
		#endregion cursor

		#region miscellaneous overrides used in rendering
		//-------------------------------------------------------
		// this resolution came from DowserView
		//-------------------------------------------------------
		public void GetDPI(out float dpiX, out float dpiY) {
			dpiX = _bufferedGraphics.Graphics.DpiX;
			dpiY = _bufferedGraphics.Graphics.DpiY;
		}

		public void MeasureString([CanBeNull]string text, bool isBold, out float width, out float height) {
			width = 0;
			height = 0;
			if(_bufferedGraphics == null || text == null) {
				return;
			}

			// The bold font is created per call and never disposed.
			Font fnt = isBold ? new Font(Font, System.Drawing.FontStyle.Bold) : Font;

			SizeF size = _bufferedGraphics.Graphics.MeasureString(text, fnt);
			width = size.Width;
			height = size.Height;
		}

		/// <summary>
		/// Screen to client conversion truncates X and Y to whole pixels and carries Z through
		/// unchanged.
		/// </summary>
		public PointD PointToClient(PointD pt) {
			var p = new System.Drawing.Point((int)pt.X, (int)pt.Y);
			p = base.PointToClient(p);

			return new PointD(p.X, p.Y, pt.Z);
		}
		#endregion miscellaneous overrides used in rendering

		//-----------------------------------------------
		//  Section Rendering -- Figure out whether our current view is a 3D or 2D view
		//					  -- Supports copy rendering into a bitmap for robust 2D
		//-----------------------------------------------
		#region rendering helper methods
		//-----------------------------------------------
		//  Redraw all the geometry when there is a need to
		//-----------------------------------------------
		// Grab the document image and put it in a bitmap
		private void DrawDocToBgImage([NotNull]RenderEngine engine) {
			if(_bgImage == null) {
				// Sized from the client area at first creation only. OnSizeChanged disposes it so
				// the next paint recreates it at the new size.
				_bgImage = new Bitmap((int)(PadRectSketch.Width + 1), (int)PadRectSketch.Height + 1);
			}

			Graphics graphics = System.Drawing.Graphics.FromImage(_bgImage);
			try {
				((Rend2dWin)engine).SetGraphics(graphics);
				_wc.ConfigureEngine(engine);
				engine.Start();

				DrawProps prop = DrawProps.GetDrawProp(DrawingProps.PlMainWindowBackgroundDPI);
				engine.Clear(prop.FillColor);

				var docPrefs = _wc.DocPrefs;
				if(docPrefs != null && docPrefs.Grid) {
					engine.Grid(Display.STDCOLOR_BLACK, docPrefs.GridSize);
				}

				if(docPrefs != null && docPrefs.ExistingProposed && _wc.ViewIsPlan) {
					DrawExistingProposed(graphics, _wc.CurrentStructureIsExisting, _wc.CurrentStructureName);
				}

				_wc.DrawDoc(engine);

				//  also can draw the rectangle around the selected ID
				if(HighlightID != 0 && _wc.ViewIsPlan) {
					HighlightObject(HighlightID, engine);
				}

				engine.Finish();
			}
			finally {
				if(graphics != null) {
					graphics.Dispose();
				}
			}

			// Cleared only after a successful draw, so if an exception is thrown the next paint
			// tries again.
			_redrawBG = false;
		}

		//-------------------------------------------------------
		// copied the blue tooth paint routine from DowserView
		// in 2008 (!) + put it here
		//-------------------------------------------------------
		private void DrawBlueToothImage([NotNull]RenderEngine engine) {
			//Bluetooth Icon for disto
			if(!_wc.DistoEnabled) {
				return;
			}

			Rect padRect = PadRectSketch;
			// Places the 16-pixel icon at the top-right corner of the pad. For example, on an
			// 800-pixel-wide pad it sits at window X 785.
			PointD ptWin = new PointD((int)padRect.X + (int)(PadRectSketch.Width + 1) - 16, (int)PadRectSketch.Y, 1);
			var ptPosition = new PointD();
			engine.UnProject(ref ptWin, ref ptPosition);

			// Unknown or missing connection states fall back to the "off" icon.
			string icon = "ToolBars.ViewTopRightToolBar.bluetooth_off.png";
			if(DistoConnectionHolder.DistoConnection != null) {
				switch(DistoConnectionHolder.DistoConnection.ConnectionStatus) {
				case DistoConnection.ConnectStatus.Disconnected:
					icon = "ToolBars.ViewTopRightToolBar.bluetooth_off.png";
					break;
				case DistoConnection.ConnectStatus.Connected:
					icon = "ToolBars.ViewTopRightToolBar.bluetooth_on.png";
					break;
				case DistoConnection.ConnectStatus.Connecting:
					icon = "ToolBars.ViewTopRightToolBar.bluetooth_connecting.png";
					break;
				}
			}

			engine.Bitmap(icon, ref ptPosition, 0, 0);
		}

		//-------------------------------------------------------
		// shows a thirld part roof icon in 3d(please make sure rooficon.png is included anywhere thus method currently is used)
		//-------------------------------------------------------
		private void DrawThirdPartRoofImage([NotNull]RenderEngine engine) {
			if(_wc.DisplayThirdPartyRoofSymbol && !_wc.ReadOnly) {
				var ptWin = new PointD(0, 0, 0);
				var ptPosition = new PointD();
				engine.UnProject(ref ptWin, ref ptPosition);
				string icon = "ToolBars.ViewTopRightToolBar.rooficon.png";
				engine.Bitmap(icon, ref ptPosition, 0, 0);// drawing icon
			}
		}

		//-------------------------------------------------------
		// Draws the structure name diagonally across the background
		//-------------------------------------------------------
		private void DrawExistingProposed(Graphics graphics, bool isExisting, [NotNull]string structureName) {
			//  1) stlye: StringFormat
			//  2) size: GraphicsUint -- measuring the text, would be easy then.
			//  3) Gradient brush that is exactly opposite the typing direction
			//  4) graphics.DpiX or DpiY for resolution -- seems to have no effect though.
			Color colorText = Color.FromArgb(240, 240, 250);
			if(isExisting) {
				colorText = Color.FromArgb(240, 250, 240);
			}

			using (Font fnt = new Font("HELVITICA", EXISTING_FONT_SIZE, System.Drawing.FontStyle.Bold)) {
				using (Brush brush = new SolidBrush(colorText)) {
					GraphicsState state = graphics.Save();//Not needed here but kept for structural similarity to CView
					SizeF sizeOfText = graphics.MeasureString(structureName, fnt);
					graphics.TranslateTransform(DisplayRectangle.Width * 0.50F, DisplayRectangle.Height * 0.50F);
					graphics.RotateTransform(-EXISTING_FONT_ANGLE);
					// Horizontal scale only. For example, text measured at 400 wide on a
					// 1000-pixel pad is stretched 2.5 times horizontally while its height stays
					// the same.
					graphics.ScaleTransform(DisplayRectangle.Width / sizeOfText.Width, 1F);
					graphics.TranslateTransform(-sizeOfText.Width / 2, 0F);
					graphics.TranslateTransform(0F, -sizeOfText.Height / 2);
					graphics.DrawString(structureName, fnt, brush, 0, 0);
					graphics.Restore(state);
				}
			}
		}

		//-------------------------------------------------------
		// For 2D -- copy the document picture over followed by the UI bits
		//-------------------------------------------------------
		private void DrawOpToGraphics([NotNull]RenderEngine engine, [NotNull]UIInfo info) {
			((Rend2dWin)engine).SetGraphics(_bufferedGraphics.Graphics);
			engine.Start();		// AutoCAD likes this, and Dowser REQUIRES it(!)
			_wc.CurrentEditOpPaint(info);
			engine.Finish();
		}

		//-------------------------------------------------------
		//  Draws a rounded tooltip with a label into a bitmap and hands it to the engine
		//-------------------------------------------------------
		private void DrawTooltip([NotNull]RenderEngine engine, [NotNull]string label, [NotNull]string fontFamily,
			[NotNull]Rect bounds, [NotNull]Polygon poly) {
			int width = (int)bounds.Width;
			int height = (int)bounds.Height;
			LinearMeasurement.CalcWidthHeight(ref width, ref height);

			var bitmap = new Bitmap(width, height);
			using (Graphics graphics = Graphics.FromImage(bitmap)) {
				int left = (int)bounds.Left;
				int right = (int)(bounds.Right - 1);
				int top = (int)bounds.Top;
				// Bottom is negated, unlike the other three edges, so the path runs to a negative
				// Y.
				int bottom = -(int)(bounds.Bottom - 1);

				//Draw a custom GraphicsPath rather than a simpler but boring rectangle
				using (var gp = new GraphicsPath()) {
					gp.AddLine(new System.Drawing.Point(left + 10, top), new System.Drawing.Point(right - 10, top));                              // add upper boundary
					gp.AddBezier(new System.Drawing.Point(right - 10, top), new System.Drawing.Point(right - 5, top),                              // add upper right corner
								 new System.Drawing.Point(right, top + 5), new System.Drawing.Point(right, top + 10));
					gp.AddLine(new System.Drawing.Point(right, top + 10), new System.Drawing.Point(right, bottom - 10));                          // add right boundary
					gp.AddBezier(new System.Drawing.Point(right, bottom - 10), new System.Drawing.Point(right, bottom - 5),                       // add bottom right corner
								 new System.Drawing.Point(right - 5, bottom), new System.Drawing.Point(right - 10, bottom));
					gp.AddLine(new System.Drawing.Point(right - 10, bottom), new System.Drawing.Point(left + 10, bottom));                        // add bottom boundary
					gp.AddBezier(new System.Drawing.Point(left + 10, bottom), new System.Drawing.Point(left + 5, bottom),                         // add bottom left corner
								 new System.Drawing.Point(left, bottom - 5), new System.Drawing.Point(left, bottom - 10));
					gp.AddLine(new System.Drawing.Point(left, bottom - 10), new System.Drawing.Point(left, top + 10));                              // add left boundary
					gp.AddBezier(new System.Drawing.Point(left, top + 10), new System.Drawing.Point(left, top + 5),                               // add upper left corner
								 new System.Drawing.Point(left + 5, top), new System.Drawing.Point(left + 10, top));

					GraphicsContainer container = graphics.BeginContainer();

					graphics.SmoothingMode = SmoothingMode.AntiAlias;

					// Fill the path area 
					using (var brush = new LinearGradientBrush(gp.GetBounds(),
													Color.FromArgb(255, SystemColors.ControlLightLight),
													Color.FromArgb(EXISTING_FONT_SIZE, SystemColors.ControlLight),
													LinearGradientMode.Vertical)) {
						graphics.FillPath(brush, gp);
					}

					// Outline the path
					using (var p = new Pen(SystemColors.ControlDark)) {
						graphics.DrawPath(p, gp);
					}

					graphics.EndContainer(container);
				}

				// Draw the text
				using (var fnt = new Font(fontFamily, 72, System.Drawing.FontStyle.Bold, GraphicsUnit.Pixel)) {
					graphics.DrawString(label, fnt, SystemBrushes.InfoText, 0, 0);
				}

				{
					// Draw to RenderEngine
					var boxedImage = new BoxedImage(bitmap, BoxedImageTypes.Bitmap);
					engine.ImageRectangle(boxedImage, poly);
				}
			}
		}

		//-------------------------------------------------------
		//  This would be useful if we wire it up to PropertyMan
		//	as we could then highlight the selected objects
		//-------------------------------------------------------
		private void HighlightObject(long id, [NotNull]RenderEngine engine) {
			Polygon poly = _wc.GetBoundingPolyForObj(id, engine);
			if(poly == null) {
				HighlightID = 0;
				return;
			}

			poly.InflateUniformXY(254);
			engine.SetLineWidth(2);
			engine.SetLineStyle(RenderLineStyle.Solid);
			engine.SetPenColor(Display.STDCOLOR_RED);
			var offset = new PointD();
			engine.Polygon(poly, ref offset, RenderFillType.Hollow);
		}
		#endregion rendering helper methods

		//-----------------------------------------------
		// Needed rendering methods -- draw the architecture drawing and the Edit Op's UI dressing
		//-----------------------------------------------
		#region rendering
		//-----------------------------------------------
		//  3D render -- either copy bits over from signal 2D for 2D on 3D or render
		//				directly to screen from opengl.  Look inside Paint3D to see
		//				how the bits render
		//-----------------------------------------------
		private void Paint3D([NotNull]RenderEngine engine, [NotNull]UIInfo info) {
			_wc.ConfigureEngine(engine);
			engine.Start();
			DrawProps prop = DrawProps.GetDrawProp(DrawingProps.ElMainWindowBackgroundDPI);
			engine.Clear(prop.FillColor);

			// Anaglyph stereo draws the document twice: the left eye writes only red, and the
			// right eye writes only green and blue. Depth is cleared between the passes so the
			// second eye is not hidden by the first, and the colour mask is restored before the
			// edit op paints.
			if(anaglyph) {			//For projection style reasons it is necessary to move into the Engine
				// Assumes a RenderBase3d engine; with any other engine the 'as' cast yields null
				// and SetupStereo throws.
				var engine3D = engine as RenderBase3d;
				engine3D.SetupStereo(eyesep, convergeDistance);
				engine3D.ApplyLeftEye();
				engine3D.ColorMask(true, false, false, false);
				_wc.DrawDoc(engine);
				engine3D.ResetDepth();
				engine3D.ApplyRightEye();
				engine3D.ColorMask(false, true, true, false);
				_wc.DrawDoc(engine);
				engine3D.ColorMask(true, true, true, true);
				engine3D.TakeDownStereo();
			}
			else {
				_wc.DrawDoc(engine);
			}

			_wc.CurrentEditOpPaint(info);
			engine.Finish();
		}

		//-----------------------------------------------
		//  3D2D rendering routine -- this routine would copy a static 2D Rend2dWim image into a bitmap then use
		//								RectangleFacingUs to render the bitmap panel directly to the screen
		//-----------------------------------------------
		private void Paint3D2D([NotNull]RenderEngine engine, [NotNull]UIInfo info) {
			if(_bgImage == null) {
				_bgImage = new Bitmap((int)(PadRectSketch.Width + 1), (int)PadRectSketch.Height + 1);
			}

			// Throws InvalidCastException if the engine is not a Render3dTo2d. When the inner
			// renderer is not a Rend2dWin, nothing is drawn into the bitmap, but the old contents
			// of _bgImage are still presented.
			var render2d = ((Render3dTo2d)engine).GetRender2d() as Rend2dWin;

			Graphics graphics = System.Drawing.Graphics.FromImage(_bgImage);
			try {
				if(render2d != null) {
					render2d.SetGraphics(graphics);
					Paint3D(engine, info);
				}
			}
			finally {
				if(graphics != null) {
					graphics.Dispose();
				}
			}

			if(_bgImage != null) {
				_bufferedGraphics.Graphics.DrawImage(_bgImage, 0, 0);
			}

			Graphics target = CreateGraphics();
			try {
				_bufferedGraphics.Render(target);
			}
			finally {
				if(target != null) {
					target.Dispose();
				}
			}

			// reset graphics for 2d
			if(render2d != null) {
				render2d.SetGraphics(_bufferedGraphics.Graphics);
			}
		}
		#endregion rendering

		#region Engine
		/// <summary>
		/// Creates the OpenGL engine only on first use, but makes it current on every call so that
		/// a later draw targets this control's context.
		/// </summary>
		public void Get3DEngine(int display, [NotNull]IHost iHost, [CanBeNull]ref RenderEngine engine3D) {
			if(engine3D == null) {
				engine3D = new RENDER_3D(display, false, iHost);
			}

			((RENDER_3D)engine3D).MakeCurrent(_wc.ViewIsSuperDetail);
		}

		private void Engine3DFlushCurrent() {
			if(_wc.Engine != null && _wc.Engine is RENDER_3D) {
				((RENDER_3D)_wc.Engine).FlushCurrent();
			}
		}

		private void Get3D2DEngine(ref RenderEngine engine3D2D) {
			if(engine3D2D != null) {
				return;
			}

			var engine = new Render3dTo2dOrtho();
			var render2d = new Rend2dWin();
			render2d.SetGraphics(_bufferedGraphics.Graphics);
			engine.SetRender2d(render2d);
			engine3D2D = engine;
		}

		public void SetEngine(int display, IHost iHost) {
			// 3D2D and full 3D keep separate cached engines, so switching between the two views
			// reuses each one instead of rebuilding it.
			if(_wc.ViewIs3D2D) {
				SetEngine(display, iHost, ref _engine2D, ref _engine3D2D);
			}
			else {
				SetEngine(display, iHost, ref _engine2D, ref _engine3D);
			}
		}

		public void SetEngine(int display, [NotNull]IHost iHost, [NotNull]ref RenderEngine engine2D, [CanBeNull]ref RenderEngine engine3D) {
			// The outgoing 3D engine is flushed only when it is the one the controller is using
			// now, before the engine is switched.
			if(_wc.Engine != null && _wc.Engine == engine3D) {
				Engine3DFlushCurrent();
			}

			if(_wc.ViewIs3D && !_wc.ViewIs3D2D) {
				Get3DEngine(display, iHost, ref engine3D);
			}
			else if(_wc.ViewIs3D2D) {
				Get3D2DEngine(ref engine3D);
			}

			if(engine2D == null) {
				Get2DEngine(ref engine2D);
			}

			// In a 3D view this selects engine3D, which in 3D2D mode is the orthographic 3D-to-2D
			// engine; otherwise it selects the shared 2D engine.
			_wc.Engine = _wc.ViewIs3D ? engine3D : engine2D;
		}
		#endregion Engine

		#region Drawing cache utility
		public void ClearAndInvalidate() {
			ClearDrawingCache();
			Invalidate();
		}

		public void ClearDrawingCache() {
			_redrawBG = true;
		}

		public void InvalidateOnly() {
			Invalidate();
		}

		public void InvalidateAndUpdate() {
			Invalidate();
			Update();
		}

		public void InvalidateGrid() {
		}

		/// <summary>
		/// Only acts when the 2D engine is a Rend2dWin. It rebuilds the cached bitmap and the
		/// screen and back-buffer Graphics at the new client size, then rebinds both the 2D engine
		/// and the 3D2D inner renderer to the new back buffer.
		/// </summary>
		public void OnSizeChanged(int width, int height) {
			if(_engine2D == null || !(_engine2D is Rend2dWin)) {//Not Rend2dWin?  Assume Render3dTo2d and that the Document is 3D
				return;
			}

			if(_bgImage != null) {
				_bgImage.Dispose();
				_bgImage = null;
			}

			ClearDrawingCache();
			if(_bufferedGraphics != null) {
				_bufferedGraphics.Dispose();
				_bufferedGraphics = null;
			}

			if(_padGraphics != null) {
				_padGraphics.Dispose();
				_padGraphics = null;
			}

			var bounds = new Rectangle((int)PadRectSketch.X, (int)PadRectSketch.Y, (int)(PadRectSketch.Width+1),
							(int)(PadRectSketch.Height + 1));

			_padGraphics = CreateGraphics();
			// Allocated from the control's own BufferedGraphicsContext, whereas Initialize used
			// BufferedGraphicsManager.Current. The bounds are one pixel larger than the client
			// area, matching _bgImage.
			_bufferedGraphics = _context.Allocate(_padGraphics, bounds);

			((Rend2dWin)_engine2D).SetGraphics(_bufferedGraphics.Graphics);

			if(_engine3D2D != null) {
				var engine = ((Render3dTo2d)_engine3D2D).GetRender2d() as Rend2dWin;
				if(engine != null) {
					engine.SetGraphics(_bufferedGraphics.Graphics);
				}
			}
		}

		/// <summary>
		/// Client rectangle converted to Rect. Callers add 1 to the width and height for bitmap and
		/// buffer sizes.
		/// </summary>
		public Sketch.Sys.Rect PadRectSketch {
			[NotNull]
			get {
				Rectangle r2 = ClientRectangle;
				return new Rect(r2.X, ClientRectangle.Y, ClientRectangle.Width, ClientRectangle.Height);
			}
		}

		public long HighlightID { get; set; }
		public int PadWidth { get { return Width; } }
		public int PadHeight { get { return Height; } }
		#endregion Drawing cache utility

		//-----------------------------------------------
		// C# properties that should be moved into into C++ SketchDoc with these names
		//-----------------------------------------------
		#region SketchDoc Properties
		public UIInfo CurrentUIInfo { get; set; }
		public PointD CursorPos {
			get { return new PointD(); }
		}

		public Bitmap GetBackgroundImage() {
			return _bgImage;
		}

		public bool SketchPadNeedsFocus { get; set; }
		#endregion SketchDoc Properties

		#region Dispose
		/// <summary>
		/// The context menu events are detached twice, once by UnHookContextMenu and again
		/// explicitly, and the second removal has no effect. The tip box host is disposed after
		/// base.Dispose and also when components is null.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				UnHookContextMenu();
				if(components != null) {
					components.Dispose();
				}

				if(_bufferedGraphics != null) {
					_bufferedGraphics.Dispose();
					_bufferedGraphics = null;
				}

				if(ContextMenuStrip != null) {
					ContextMenuStrip.Opening -= ContextMenuStripOpening;
					ContextMenuStrip.Closed -= ContextMenuStripClosed;
					ContextMenuStrip.ItemClicked -= ToolStripItemMenuClick;
					ContextMenuStrip.Dispose();
					ContextMenuStrip = null;
				}

				if(_padGraphics != null) {
					_padGraphics.Dispose();
					_padGraphics = null;
				}

				if(_scopeToolTip != null) {
					_scopeToolTip.Dispose();
					_scopeToolTip = null;
				}
			}

			base.Dispose(disposing);
			if(_tipBoxHost != null) {
				if(disposing) {
					_tipBoxHost.Dispose();
					_tipBoxHost.Parent = null;
					_tipBoxHost = null;
				}
			}
		}

		private void InitializeComponent() {
			components = new Container();
		}
		#endregion Dispose

		//-----------------------------------------------
		//  Here's our session specific data
		// 			Create our _bufferedGraphics into which the 2D image can be rendered
		// 			Create our scopeTtToolTip and tipBox UI
		//-----------------------------------------------
		#region Session Specific data
		#region Windows fields
		private BufferedGraphics _bufferedGraphics;
		private Bitmap _bgImage;
		private bool _redrawBG;
		private readonly BufferedGraphicsContext _context = new BufferedGraphicsContext();
		private Graphics _padGraphics;
		private ScopeToolTip _scopeToolTip;     // Would love to inherit from the _context if possible, but the bit-blt disappears...

		//-----------------------------------------------
		//  Event routines that impact the data tucked into WorkspaceController -- with the proper prototype here, they get wired up
		//  The data here is the data that identifies this particular view (useful since we can have two natively inside a single window
		//-----------------------------------------------
		private WorkspaceController _wc;
		private Cursor _prevCursor;

		//-----------------------------------------------
		//  Maintain  half-assed representation of last cursor position
		//  and a flag to skip cursor setting when cursor is already inside
		//  SketchPad. SetCursor will get called every time we hit an Edit Op
		//  ValueValidate wall.  As the cursos is already setup to display the
		//  bad geometry walls, we don't want to flash another cursor at people
		//  (bad geometry is not itself bad).
		//-----------------------------------------------
		private bool _skipSetCursor;
		/// <summary>
		/// Stereo eye separation and convergence distance, passed to SetupStereo when anaglyph
		/// rendering is on.
		/// </summary>
		private double eyesep = 300;
		private double convergeDistance = 15000;

		private RenderEngine _engine2D;
		private RenderEngine _engine3D;
		private RenderEngine _engine3D2D;
		private TipBoxView _tipBox;
		private System.Windows.Forms.Integration.ElementHost _tipBoxHost;
		#endregion Session Specific data

		//-----------------------------------------------
		//  This is the cache for all the cursors and is clearly a two-sided item:  We cannot reused once destroyed and
		//	we cannot JIT create cursors if anyone of them is otherwise destoryed
		//-----------------------------------------------
		private static Dictionary<int, Cursor> _cursors = new Dictionary<int, Cursor>();
		/// <summary>
		/// Never set in the code here, so Paint3D always takes the single-pass path.
		/// </summary>
		private bool anaglyph;
		private IContainer components;
		#endregion Session specific

		#region super hack that should live in the cursor dll
		//-----------------------------------------------
		//  Super Hacks for the UI
		//-----------------------------------------------
		[DllImport("Cursors.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr GetSketchCursor(int cursorID);

		[DllImport("Cursors.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void DestroySketchCursor(int hCursor);
		#endregion super hack that should live in the cursor dll
	}
}
