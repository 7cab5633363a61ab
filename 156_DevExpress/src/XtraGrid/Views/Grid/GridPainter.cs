/*
 * Paints a grid view from a layout that has already been computed in GridViewInfo, and paints
 * nothing of its own layout. DoDraw binds the Graphics and creates style resources through
 * DoBeforeDraw, draws the border, then draws header, group panel, column panel, rows, filter panel
 * and footer inside the client clip, and always runs DoAfterDraw in a finally. Most elements first
 * raise a custom-draw event on the view; a handler that sets Handled replaces some or all of the
 * default painting, and any style it returns is used. Per-row selection results go into one reused
 * SelectionInfo. Double-buffered cell editors paint into a per-thread bitmap that only grows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Scrolling;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Painters;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils.Paint;
using System.Drawing.Drawing2D;

namespace DevExpress.XtraGrid.Views.Grid{
	/// <summary>
	/// Each Draw* method reads the Graphics from viewInfo.Graphics, so it must run between
	/// DoBeforeDraw and DoAfterDraw. GetColumnDragBitmap is the exception, because it makes its own
	/// Graphics.
	/// </summary>
	public class GridPainter : BaseViewPainter {
		/// <summary>
		/// These are indexes into the indicator list, in the order the static constructor adds the
		/// images: 0 is Ind_Focus, 1 Ind_Edit, 2 Ind_Changed, 3 Ind_Zoom, 4 Ind_NoZoom and 5
		/// Ind_Pen.
		/// </summary>
		const int IndicatorFocused = 0, IndicatorChanged = 1, IndicatorNewItemRow = 2, 
			IndicatorZoom = 3, IndicatorNoZoom = 4, IndicatorEditing = 5;
		/// <summary>
		/// Each thread keeps its own buffer. The null assignments in the static constructor run
		/// only on the thread that runs it; every other thread starts from the default null.
		/// </summary>
		[ThreadStatic]
		static Bitmap bufferBitmap = null;
		[ThreadStatic]
		static Graphics bufferGraphics = null;
		/// <summary>
		/// This instance is swapped into XPaint.Graphics while a cell editor paints into the
		/// off-screen buffer, and the previous instance is put back afterwards.
		/// </summary>
		static XPaint xpaint;
		internal static System.Windows.Forms.ImageList indicator;
		/// <summary>
		/// Makes the buffer at least 1x1 and at least the requested size, and never shrinks it. The
		/// Graphics is bound to the old bitmap, so it is disposed before the bitmap is replaced and
		/// created again afterwards. Example: with a 100x20 buffer and a 80x30 request, the buffer
		/// becomes 100x30.
		/// </summary>
		static void CreateBufferGraphics(int width, int height) {
			if(width < 1) width = 1;
			if(height < 1) height = 1;
			// A buffer that is large enough is reused as it is, so most cells cost no allocation.
			if(bufferBitmap == null || bufferBitmap.Width < width || bufferBitmap.Height < height) {			
				if(bufferGraphics != null) {
					bufferGraphics.Dispose();
					bufferGraphics = null;
				}
				CreateBufferBitmap(width, height);			
			}
			if(bufferGraphics == null) {
				bufferGraphics = Graphics.FromImage(bufferBitmap);
			}
		}
		/// <summary>
		/// Each new dimension is the larger of the request and the old bitmap. Example: an old
		/// 120x16 bitmap and a 90x24 request give 120x24, so alternating wide and tall cells do not
		/// reallocate back and forth.
		/// </summary>
		static void CreateBufferBitmap(int width, int height) {
			if(bufferBitmap == null || bufferBitmap.Width < width || bufferBitmap.Height < height) {
				if(bufferBitmap != null) {
					width = Math.Max(width, bufferBitmap.Width);
					height = Math.Max(height, bufferBitmap.Height);
					bufferBitmap.Dispose();
				}
				bufferBitmap = new Bitmap(width, height);
			}
		}
		/// <summary>
		/// Scratch result of CalcSelectionInfo for one row: the style to paint the row with, and
		/// the flags DrawRow reads afterwards.
		/// </summary>
		class SelectionInfo {
			public ViewStyle RowStyle;
			public bool IsFocusedRow, DrawFocusRowRect, IsSelectedRow;
			public SelectionInfo() {
				Clear();
			}
			public virtual void Clear() {
				RowStyle = null;
				IsFocusedRow= false;
				IsSelectedRow = false;
				DrawFocusRowRect = false;
			}
		}
		/// <summary>
		/// One instance is shared by all rows. DrawRow refills it through CalcSelectionInfo before
		/// each row reads it.
		/// </summary>
		SelectionInfo gridSelectionInfo = new SelectionInfo();
		public GridPainter() {
		}
		/// <summary>
		/// Loads the six indicator images from the resources tied to GridControl, in the index
		/// order that the constants above rely on. ImageSize comes from the Ind_Focus image. The
		/// colour given with each image is treated as transparent: pure green for the zoom image,
		/// white for the rest.
		/// </summary>
		static GridPainter() {
			bufferBitmap = null;
			bufferGraphics = null;
			xpaint = new XPaint();
			indicator = new ImageList();
			System.Resources.ResourceManager mgr = null;
			mgr = new System.Resources.ResourceManager(typeof(GridControl));
			Image img = (Image)mgr.GetObject("Ind_Focus");
			indicator.ImageSize = img.Size;
			indicator.Images.Add((Image)mgr.GetObject("Ind_Focus"), Color.White);
			indicator.Images.Add((Image)mgr.GetObject("Ind_Edit"), Color.White);
			indicator.Images.Add((Image)mgr.GetObject("Ind_Changed"), Color.White);
			indicator.Images.Add((Image)mgr.GetObject("Ind_Zoom"), Color.FromArgb(0, 255, 0));
			indicator.Images.Add((Image)mgr.GetObject("Ind_NoZoom"), Color.White);
			indicator.Images.Add((Image)mgr.GetObject("Ind_Pen"), Color.White);
		}
		/// <summary>
		/// Undoes DoBeforeDraw: it clears the bound Graphics and releases the resources of every
		/// style.
		/// </summary>
		internal virtual void DoAfterDraw(Graphics g, GridViewInfo viewInfo) {
			viewInfo.Graphics = null;
			foreach(ViewStyle vss in viewInfo.Styles.Values) {
				vss.ReleaseResources();
			}
		}
		/// <summary>
		/// Binds g for all Draw* methods and creates brushes and pens for every style. It must be
		/// paired with DoAfterDraw, which DoDraw guarantees with its finally block.
		/// </summary>
		internal virtual void DoBeforeDraw(Graphics g, GridViewInfo viewInfo) {
			viewInfo.Graphics = g;
			foreach(ViewStyle vss in viewInfo.Styles.Values) {
				vss.CreateResources();
			}
		}
		/// <summary>
		/// The border is drawn clipped to the whole window. The inner elements are drawn clipped to
		/// the client rectangle, in a fixed order so that later parts (filter panel, footer) paint
		/// over earlier ones. The alignment is set to Near first because DrawRowCell changes it for
		/// each cell.
		/// </summary>
		public override void DoDraw(Graphics g, Rectangle clipRectangle, BaseViewInfo baseViewInfo) {
			GridViewInfo viewInfo = baseViewInfo as GridViewInfo;
			viewInfo.View.GridControl.currentObjectAlignment = HorzAlignment.Near;
			viewInfo.View.HideSizerLine();
			viewInfo.ViewRects.ClipRectangle = clipRectangle;
			DoBeforeDraw(g, viewInfo);
			DrawSizeGrip(viewInfo);
			clip.MaxClipBounds = Rectangle.Empty;
			clip.SetClip(g, viewInfo.ViewRects.Window);
			DrawBorder(g, viewInfo.View.BorderStyle, viewInfo.ViewRects.Window);
			clip.RestoreClip(g);
			// The region returned by SetClip is disposed by the using block only after the finally
			// has restored the clip and released the style resources.
			using (Region clipRegion = clip.SetClip(g, viewInfo.ViewRects.Client)) {
				clip.MaxClipBounds = viewInfo.ViewRects.Client;
				clip.SaveClip = null;
				try {
					DrawHeader(viewInfo);
					DrawGroupPanel(viewInfo);
					DrawColumnPanel(viewInfo);
					DrawRows(viewInfo);
					// DrawRowCell left this holding the last cell's alignment, so it is reset
					// before the panels below are drawn.
					viewInfo.View.GridControl.currentObjectAlignment = HorzAlignment.Near;
					DrawFilterPanel(viewInfo);
					DrawFooter(viewInfo, viewInfo.FooterInfo);
				}
				finally {
					clip.SaveClip = clipRegion;
					clip.RestoreClip(g);
					DoAfterDraw(g, viewInfo);
				}
			}
		}
		/// <summary>
		/// Draws a sort arrow or a filter button inside a header. The filter button looks pressed
		/// only while it is both pressed and hot-tracked. Hot-tracking also compares InGroup,
		/// because the same column can have one header in the group panel and one in the column
		/// panel.
		/// </summary>
		internal virtual void DrawColumnObject(Graphics g, GridViewInfo viewInfo, GridColumnInfo ci, BaseObjectInfo bInfo) {
			if(bInfo is GridColumnSortShape) {
				GridDrawing.DrawSortedShape(g, bInfo.Bounds, ((GridColumnSortShape)bInfo).SortOrder);
			}
			if(bInfo is GridColumnButton) {
				bool isPressed = ci.Column != null && ci.Column == viewInfo.SelectionInfo.PressedColumnFilter;
				bool hasFilter = ci.Column != null && ci.Column.FilterInfo.Type != ColumnFilterType.None;
				bool isHotTrack = ci.Column != null && ci.Column == viewInfo.SelectionInfo.HotTrackedColumnFilterButton &&
					ci.InGroup == viewInfo.SelectionInfo.HotTrackedColumnFilterButtonInGroup;
				GridDrawing.DrawFilterButton(new FilterButtonPaintArgs(g, bInfo.Bounds, isPressed && isHotTrack, hasFilter, isHotTrack, viewInfo.UseXPTheme) {Style = viewInfo.View.GetStyleByViewName("ColumnFilterButton"), StylePressed = viewInfo.View.GetStyleByViewName("ColumnFilterButtonPressed")});
			}
		}
		/// <summary>
		/// If a custom-draw handler sets Handled, nothing further is drawn, not even the caption or
		/// the header objects. Otherwise the handler's style draws the button background, and then
		/// the caption goes into CaptionRect, not into the bounds that DrawButton returns.
		/// </summary>
		internal virtual void DrawColumn(Graphics g, GridViewInfo viewInfo, GridColumnInfo ci, DrawButtonArgs ba) {
			Rectangle r = ba.Bounds;
			ColumnHeaderCustomDrawEventArgs e = new ColumnHeaderCustomDrawEventArgs(g, r, ba.Style, ci.Column, ci, ba.Down, ba.HotTracked);
			viewInfo.View.RaiseCustomDrawColumnHeader(e);
			if(e.Handled) return;
			ba.Style = e.Style;
			GridDrawing.DrawButton(ba, out r);
			r = ci.CaptionRect;
			if(ci.Type == GridColumnInfoType.DataColumn) {
				// Under the XP theme the themed button text brush is used; the style's fore brush
				// is used when that brush is null or the theme is off.
				Brush textBrush = ba.XP ? DevExpress.Utils.WXPaint.Painter.ButtonText : null;
				if(textBrush == null) textBrush = ba.Style.ForeBrush;
				ba.Style.DrawString(g, ci.Column.NoCaption ? "" : ci.Column.Caption, r, textBrush);
				foreach(BaseObjectInfo objInfo in ci.ColumnObjects) {
					DrawColumnObject(g, viewInfo, ci, objInfo);
				}
			}
		}
		/// <summary>
		/// The indicator header only shows a zoom or no-zoom image when this is a detail view whose
		/// parent allows zooming; otherwise the index stays -1 and no image is drawn.
		/// </summary>
		internal virtual void DrawColumn(GridViewInfo viewInfo, GridColumnInfo ci) {
			if(ci.Type == GridColumnInfoType.Indicator) {
				int ImageIndex = -1;
				if(viewInfo.View.IsDetailView && viewInfo.View.ParentView.IsAllowZoomDetailCore) {
					ImageIndex = viewInfo.View.IsZoomedView ? IndicatorNoZoom : IndicatorZoom;
				}
				ViewStyle vs = null;
				if(viewInfo.SelectionInfo.IsPressed(GridHitTest.ColumnButton))
					vs = viewInfo.View.GetStyleByViewName("PressedColumn");
				DrawIndicator(viewInfo, ci.Bounds, -999999, ImageIndex, vs, viewInfo.UseXPTheme, false);
			} else {
				// Headers in the column panel are clipped to exclude the indicator strip. Example:
				// a panel at X=0 and Width=500 with a 20-pixel indicator gives a clip at X=20 with
				// Width=480.
				if(!ci.InGroup && viewInfo.ViewRects.IndicatorWidth > 0) {
					Rectangle cRect = viewInfo.ViewRects.ColumnPanel;
					cRect.X += viewInfo.ViewRects.IndicatorWidth;
					cRect.Width -= viewInfo.ViewRects.IndicatorWidth;
					clip.SetClip(viewInfo.Graphics, cRect);
				}
				DrawCaptionButtonArgs ba = new DrawCaptionButtonArgs();
				PrepareDrawColumn(viewInfo, ci, ba, true);
				DrawColumn(viewInfo.Graphics, viewInfo, ci, ba);
				clip.RestoreClip(viewInfo.Graphics);
			}
		}
		/// <summary>
		/// Skipped entirely when the column panel is hidden, or when IsNeedDrawRect rejects its
		/// rectangle against the current clip rectangle.
		/// </summary>
		internal virtual void DrawColumnPanel(GridViewInfo viewInfo) {
			Graphics g = viewInfo.Graphics;
			if(!viewInfo.ShowColumnPanel
				|| !IsNeedDrawRect(ref viewInfo.ViewRects.ColumnPanel, viewInfo.ViewRects.ClipRectangle)) return;
			for(int n = 0; n < viewInfo.ColumnsInfo.Columns.Count; n++) {
				GridColumnInfo ci = (GridColumnInfo)viewInfo.ColumnsInfo.Columns[n];
				DrawColumn(viewInfo, ci);
			}
		}
		/// <summary>
		/// The button looks pressed only while the mouse is still over it; the hasFilter argument
		/// is always false here.
		/// </summary>
		internal virtual void DrawFilterPanelButton(GridViewInfo viewInfo) {
			bool isPressed = viewInfo.SelectionInfo.PressedFilterCloseButton;
			bool isHotTrack = viewInfo.SelectionInfo.IsHotTrack(GridHitTest.FilterCloseButton);
			GridDrawing.DrawFilterPanelButton(new FilterButtonPaintArgs(viewInfo.Graphics, viewInfo.FilterPanelButtonRect, isPressed && isHotTrack, false, isHotTrack, viewInfo.View.GridControl.CanUseTheme) {Style = viewInfo.View.GetStyleByViewName("FilterButton"), StylePressed = viewInfo.View.GetStyleByViewName("FilterButtonPressed")});
		}
		/// <summary>
		/// The panel is filled first, then the close button is drawn, then the filter text fills
		/// the space to the right of the button.
		/// </summary>
		internal virtual void DrawFilterPanel(GridViewInfo viewInfo) {
			if(viewInfo.ViewRects.FilterPanel.IsEmpty) return;
			if(!IsNeedDrawRect(ref viewInfo.ViewRects.FilterPanel, viewInfo.ViewRects.ClipRectangle)) return;
			Graphics g = viewInfo.Graphics;
			ViewStyle vs = viewInfo.View.GetStyleByViewName("FilterPanel");
			XPaint.Graphics.FillRectangle(g, vs.BackBrush, viewInfo.ViewRects.FilterPanel);
			DrawFilterPanelButton(viewInfo);
			Rectangle r = viewInfo.ViewRects.FilterPanel;
			// Inflate only provides the vertical inset of 2; X and Width are recomputed below.
			// Example: a panel at X=0 with Width=400 and a button whose Right is 20 gives text at
			// X=24 with Width=372.
			r.Inflate(-4, -2);
			r.X = viewInfo.FilterPanelButtonRect.Right + 4;
			r.Width = viewInfo.ViewRects.FilterPanel.Right - r.X - 4;
			vs.DrawString(g, viewInfo.View.RowFilter, r);
		}
		/// <summary>
		/// isRowFooter decides which event is raised and whether the footer's row handle is passed.
		/// The default drawing uses the event's DisplayText and style, so a handler can change the
		/// text or look without setting Handled.
		/// </summary>
		internal virtual void DrawFooterCells(GridViewInfo viewInfo, ViewStyle vs, GridRowFooterInfo fi, bool isRowFooter) {
			Graphics g = viewInfo.Graphics;
			for(int n = 0; n < fi.Cells.Count; n++) {
				FooterCellInfo ci = (FooterCellInfo)fi.Cells[n];
				if(ci.Visible) {
					Rectangle r = ci.CellRect;
					RowCellCustomDrawEventArgs ea = new RowCellCustomDrawEventArgs(viewInfo.Graphics,
						r, vs, isRowFooter ? fi.RowHandle : -999999,
						ci.ColumnInfo.Column, ci.Value, ci.Text);
					if(isRowFooter)viewInfo.View.RaiseCustomDrawRowFooterCell(ea);
					else viewInfo.View.RaiseCustomDrawFooterCell(ea);
					if(!ea.Handled) {
						XPaint.Graphics.DrawRectangle(g, SystemPens.ControlDark, r);
						// The text is inset 2 pixels horizontally and 1 vertically so it does not
						// touch the cell border drawn just before.
						r.Inflate(-2, -1);
						g.DrawString(ea.DisplayText, ea.Style.Font, ea.Style.ForeBrush, r, ea.Style.StrFormat);
					}
				}
			}
		}
		/// <summary>
		/// Handled only suppresses the button-style background. The cells are still drawn, clipped
		/// to ba.Bounds, which is the inner rectangle DrawButton returns, or the whole RowRect when
		/// the handler took over.
		/// </summary>
		internal virtual void DrawFooter(GridViewInfo viewInfo, GridRowFooterInfo fi) {
			if(fi.RowRect.IsEmpty) return;
			if(!IsNeedDrawRect(ref fi.RowRect, viewInfo.ViewRects.ClipRectangle)) return;
			Graphics g = viewInfo.Graphics;
			ViewStyle vs = viewInfo.View.GetStyleByViewName("FooterPanel");
			RowCustomDrawEventArgs e = new RowCustomDrawEventArgs(viewInfo.Graphics,
				fi.RowRect, vs, -999999);
			viewInfo.View.RaiseCustomDrawFooter(e);
			DrawButtonArgs ba = new DrawButtonArgs();
			ba.XP = viewInfo.UseXPTheme;
			ba.Graphics = g;
			ba.Style = e.Style;
			ba.Flat = true;
			ba.InvertFlat = false;
			ba.Down = false;
			ba.Bounds = fi.RowRect;
			if(!e.Handled) GridDrawing.DrawButton(ba, out ba.Bounds);
			clip.SetClip(viewInfo.Graphics, ba.Bounds);
			DrawFooterCells(viewInfo, e.Style, fi, false);
			clip.RestoreClip(viewInfo.Graphics);
		}
		/// <summary>
		/// Empty here; derived painters can override it. DoDraw calls it before the group panel.
		/// </summary>
		internal virtual void DrawHeader(GridViewInfo viewInfo) {
		}
		/// <summary>
		/// With no grouped columns, only GroupPanelText is drawn, inset 5 horizontally and 10
		/// vertically. Otherwise each group header is drawn, and each one after the first gets a
		/// connector from the previous header.
		/// </summary>
		internal virtual void DrawGroupPanel(GridViewInfo viewInfo) {
			Graphics g = viewInfo.Graphics;
			ViewStyle vs = viewInfo.View.GetStyleByViewName("GroupPanel");
			if(!IsNeedDrawRect(ref viewInfo.ViewRects.GroupPanel, viewInfo.ViewRects.ClipRectangle)) return;
			Rectangle r = viewInfo.ViewRects.GroupPanel;
			CustomDrawEventArgs e = new CustomDrawEventArgs(viewInfo.Graphics, r, vs);
			viewInfo.View.RaiseCustomDrawGroupPanel(e);
			if(!e.Handled) XPaint.Graphics.FillRectangle(g, e.Style.BackBrush, r);
			if(viewInfo.View.GroupedColumnCount == 0) {
				r.Inflate(-5, -10);
				e.Style.DrawString(g, viewInfo.View.GroupPanelText, r);
				return;
			}
			GridColumnInfo lastInfo = null;
			for(int n = 0; n < viewInfo.GroupColumnsInfo.Columns.Count; n++) {
				GridColumnInfo ci = viewInfo.GroupColumnsInfo.Columns[n] as GridColumnInfo;
				DrawColumn(viewInfo, ci);
				if(n > 0) {
					// The connector is a 3-pixel vertical stub down from the centre of the
					// previous header's bottom, then a 1-pixel line to the left edge of the
					// current header. Example: previous Left=10, Width=80, Bottom=30 gives a stub
					// at x=50 from y=30 to 33, then a line at y=33 from x=50 to ci.Bounds.Left.
					int x = lastInfo.Bounds.Left + lastInfo.Bounds.Width / 2, y = lastInfo.Bounds.Bottom;
					XPaint.Graphics.FillRectangle(g, vs.ForeBrush, x, y, 1, 3);
					y += 3;
					XPaint.Graphics.FillRectangle(g, vs.ForeBrush, x, y, ci.Bounds.Left - x, 1);
				}
				lastInfo = ci;
			}
		}
		/// <summary>
		/// When the focus rectangle is drawn, r shrinks by 1 so the background fill does not cover
		/// it. The caption is then drawn to the right of the expand button across the full DataRect
		/// height, and the button shows collapsed when the group is not expanded.
		/// </summary>
		internal virtual void DrawGroupRow(GridViewInfo viewInfo, GridRowInfo ri, ViewStyle rowStyle, bool drawFocusRect) {
			Graphics g = viewInfo.Graphics;
			Rectangle r = ri.DataRect;
			RowCustomDrawEventArgs e = new RowCustomDrawEventArgs(g, r, rowStyle, ri.RowHandle);
			viewInfo.View.RaiseCustomDrawGroupRow(e);
			if(e.Handled) return;
			if (drawFocusRect){
				if (!viewInfo.ColumnView.GridControl.Enabled && viewInfo.ColumnView.UseDisabledBackColor)
					XPaint.Graphics.DrawFocusRectangle(viewInfo.Graphics, r, rowStyle.ForeColor, viewInfo.ColumnView.DisabledBackColor);
				else
					XPaint.Graphics.DrawFocusRectangle(viewInfo.Graphics, r, rowStyle.ForeColor, rowStyle.BackColor);
				r.Inflate(-1, -1);
			}
			// When the grid is disabled and UseDisabledBackColor is set, the view's disabled
			// colour replaces the style's back colour. The same rule is repeated in the other fill
			// steps below.
			if (!viewInfo.ColumnView.GridControl.Enabled && viewInfo.ColumnView.UseDisabledBackColor)
				using (SolidBrush brush  = new SolidBrush(viewInfo.ColumnView.DisabledBackColor))
					XPaint.Graphics.FillRectangle(g, brush, r);
			else
				XPaint.Graphics.FillRectangle(g, e.Style.BackBrush, r);
			ViewStyle vs = viewInfo.View.GetStyleByViewName("GroupButton");
			DrawPlusMinusButton(g, ri.ButtonRect, vs.BackBrush, vs.ForeBrush, !ri.GroupExpanded, viewInfo.UseXPTheme);
			r = ri.DataRect;
			r.X = ri.ButtonRect.Right; r.Width = ri.DataRect.Right - r.X;
			g.DrawString(ri.DisplayText, e.Style.Font, e.Style.ForeBrush, r, e.Style.StrFormat);
		}
		/// <summary>
		/// Draws the row's indent cells, then fills the detail indent area, if there is one, with
		/// the row style or the disabled colour.
		/// </summary>
		internal virtual void DrawIndent(GridViewInfo viewInfo, GridRowInfo ri) {
			Graphics g = viewInfo.Graphics;
			DrawIndents(g, ri.Indents);
			if(!ri.DetailIndentRect.IsEmpty){ 
				if (!viewInfo.ColumnView.GridControl.Enabled && viewInfo.ColumnView.UseDisabledBackColor)
					using (SolidBrush brush  = new SolidBrush(viewInfo.ColumnView.DisabledBackColor))
						XPaint.Graphics.FillRectangle(g, brush, ri.DetailIndentRect);
				else
					XPaint.Graphics.FillRectangle(g, ri.Style.BackBrush, ri.DetailIndentRect);
			}
		}
		/// <summary>
		/// The style defaults to HeaderPanel. The handler may change the image index, the style and
		/// the text. The image is drawn only if the inner bounds are wider than the image plus 1,
		/// and the text then takes what is left to its right. Example: inner Width=20 and a 16x16
		/// image gives 20&gt;17, so the image is drawn and the text area becomes 3 pixels wide.
		/// </summary>
		internal virtual void DrawIndicator(GridViewInfo viewInfo, Rectangle r, int rowHandle, int imageIndex, ViewStyle style, bool xp, bool isRowIndicator) {
			DrawButtonArgs ba = new DrawButtonArgs();
			ba.XP = xp;
			ba.Graphics = viewInfo.Graphics;
			ba.Style = style == null ? viewInfo.View.GetStyleByViewName("HeaderPanel") : style;
			ba.Flat = true;
			ba.InvertFlat = false;
			ba.Down = false;
			ba.Bounds = r;
			RowIndicatorCustomDrawEventArgs e = new RowIndicatorCustomDrawEventArgs(viewInfo.Graphics, r, ba.Style, rowHandle, imageIndex, isRowIndicator, null);
			viewInfo.View.RaiseCustomDrawRowIndicator(e);
			if(e.Handled) return;
			imageIndex = e.ImageIndex;
			ba.Style = e.Style;
			GridDrawing.DrawButton(ba, out ba.Bounds);
			r = ba.Bounds;
			if(imageIndex > -1)
				if(r.Width > indicator.ImageSize.Width + 1) {
					indicator.Draw(viewInfo.Graphics, r.X, r.Y + (r.Height - indicator.ImageSize.Height) / 2, imageIndex);
					r.X += (indicator.ImageSize.Width + 1);
					r.Width -= (indicator.ImageSize.Width + 1);
				}
			if(e.Text != null && e.Text.Length > 0) {
				r.Inflate(-2, 0);
				e.Style.DrawString(viewInfo.Graphics, e.Text, r);
			}
		}
		/// <summary>
		/// Later checks override earlier ones, so a focused row gets the changed image if modified,
		/// otherwise the editing image if editing, otherwise the focused image. The new-item image
		/// shows only when that row is not focused.
		/// </summary>
		internal virtual void DrawIndicatorCell(GridViewInfo viewInfo, GridRowInfo ri, bool focusedRow) {
			Graphics g = viewInfo.Graphics;
			if(viewInfo.ViewRects.IndicatorWidth == 0) return;
			int imageIndex = -1;
			if(viewInfo.View.IsNewItemRow(ri.RowHandle)) imageIndex = IndicatorNewItemRow;
			if(focusedRow) {
				imageIndex = IndicatorFocused;
				if(viewInfo.View.State == GridState.Editing) imageIndex = IndicatorFocused;
				if(viewInfo.View.IsEditing) imageIndex = IndicatorEditing;
				if(viewInfo.View.FocusedRowModified) imageIndex = IndicatorChanged;
			}
			DrawIndicator(viewInfo, ri.IndicatorRect, ri.RowHandle, imageIndex, null, viewInfo.UseXPTheme, true);
		}
		internal virtual void DrawMasterRow(GridViewInfo viewInfo, GridRowInfo ri) {
		}
		/// <summary>
		/// Draws an image-less indicator box beside the detail area of a master row, but only when
		/// that rectangle is not empty.
		/// </summary>
		internal virtual void DrawMasterRowIndicator(GridViewInfo viewInfo, GridRowInfo ri) {
			if (ri.DetailIndicatorRect.IsEmpty) return;
			DrawIndicator(viewInfo, ri.DetailIndicatorRect, ri.RowHandle, -1, null, viewInfo.UseXPTheme, false);
		}
		/// <summary>
		/// Draws image-less indicator boxes beside the row's footers, using the owning row's
		/// handle.
		/// </summary>
		internal virtual void DrawRowFooterIndicator(GridViewInfo viewInfo, GridRowInfo ri){
			foreach(GridRowFooterInfo fi in ri.RowFooters){
				if (fi.RowRect.IsEmpty|| fi.IndicatorRect.IsEmpty) return;
				DrawIndicator(viewInfo, fi.IndicatorRect, ri.RowHandle, -1, null, viewInfo.UseXPTheme, false);
			}
		}
		internal virtual void DrawPlusMinusButton(Graphics g, Rectangle r, Brush backBrush, Brush foreBrush, bool collapsed, bool xp) {
			GridDrawing.DrawOutlookButton(new DrawOutlookButtonArgs(g, r, collapsed, backBrush, foreBrush), xp);
		}
		/// <summary>
		/// The selected style is FocusedRow when the grid has focus and HideSelectionRow when it
		/// does not. If that style is not StyleEnabled, the row's own style stands in for it.
		/// Example: grid focused, single selection, row focused and selected, view is the keyboard
		/// focus view, FocusedRow enabled: RowStyle becomes FocusedRow.
		/// </summary>
		void CalcSelectionInfo(GridViewInfo viewInfo, GridRowInfo ri, SelectionInfo si) {
			ViewStyle vsSelected = viewInfo.View.GetStyleByViewName(viewInfo.View.GridControl.IsFocused ? "FocusedRow" : "HideSelectionRow");
			ViewStyle vsHideSelection = viewInfo.View.GetStyleByViewName(viewInfo.View.GridControl.IsFocused ? "SelectedRow" : "HideSelectionRow");
			bool newStyle = (vsSelected.Options & StyleOptions.StyleEnabled) != 0;
			si.Clear();
			ViewStyle vs = ri.Style;
			si.IsFocusedRow = ri.RowHandle == viewInfo.View.FocusedRowHandle;
			bool isFocusedRow = si.IsFocusedRow;
			si.IsSelectedRow = viewInfo.View.IsRowSelected(ri.RowHandle);
			bool isSelectedRow = si.IsSelectedRow;
			bool isMultiSelect = viewInfo.View.IsMultiSelect;
			bool isMultiSelectView = viewInfo.View == viewInfo.View.GridControl.KeyboardFocusView;
			if(!newStyle) {
				// Without an enabled selection style, a focused row keeps its own style unless it
				// is selected in a multi-select view.
				if(isFocusedRow) if(!isMultiSelect || !isSelectedRow) vsHideSelection = vs;
				vsSelected = vs;
			}
			// A focus rectangle is drawn only in the focused view and on the focused row: either
			// row focus is on, or it is a group row and any focus style other than None is set.
			if(viewInfo.View.IsFocusedView && isFocusedRow) {
				if(viewInfo.View.FocusRectStyle == DrawFocusRectStyle.RowFocus ||
					(ri.IsGroupRow && viewInfo.View.FocusRectStyle != DrawFocusRectStyle.None)) si.DrawFocusRowRect = true;
			}
			si.RowStyle = vs;
			if(isFocusedRow) {
				if(isSelectedRow) {
					si.RowStyle = vsSelected;
					// In this branch the focused and selected row falls back to its own style,
					// unless the view is multi-select or is the keyboard focus view.
					if(!isMultiSelectView && !isMultiSelect) si.RowStyle = vs;
				}
			} else {
				if(isSelectedRow) si.RowStyle = vsHideSelection;
			}
		}
		/// <summary>
		/// The indicator parts are drawn first, outside the row clip. The rest of the row is
		/// clipped to its rectangle minus the indicator strip and cut off at the bottom of the rows
		/// area, so a partly visible last row cannot spill into the footer.
		/// </summary>
		internal virtual void DrawRow(GridViewInfo viewInfo, GridRowInfo ri) {
			if(!IsNeedDrawRect(ref ri.TotalRowRect, viewInfo.ViewRects.ClipRectangle)) return;
			CalcSelectionInfo(viewInfo, ri, this.gridSelectionInfo);
			DrawIndicatorCell(viewInfo, ri, gridSelectionInfo.IsFocusedRow);
			DrawMasterRowIndicator(viewInfo, ri);
			DrawRowFooterIndicator(viewInfo, ri);
			Rectangle rr = ri.TotalRowRect;
			rr.X += viewInfo.ViewRects.IndicatorWidth;
			rr.Width -= viewInfo.ViewRects.IndicatorWidth;
			Rectangle newRr = rr;
			// Example: a row ending at 520 with the rows area ending at 500 loses 20 pixels of
			// clip height.
			if(newRr.Bottom > viewInfo.ViewRects.Rows.Bottom) newRr.Height -= newRr.Bottom - viewInfo.ViewRects.Rows.Bottom;
			clip.SetClip(viewInfo.Graphics, newRr);
			// The focus rectangle is drawn one pixel shorter so its bottom edge stays inside the
			// row. The clip then moves one pixel inward so cells cannot overwrite it.
			if(gridSelectionInfo.DrawFocusRowRect && !ri.IsGroupRow) {
				rr.Height--;
				if (!viewInfo.ColumnView.GridControl.Enabled && viewInfo.ColumnView.UseDisabledBackColor)
					XPaint.Graphics.DrawFocusRectangle(viewInfo.Graphics, rr, ri.Style.ForeColor, viewInfo.ColumnView.DisabledBackColor);
				else
					XPaint.Graphics.DrawFocusRectangle(viewInfo.Graphics, rr, gridSelectionInfo.RowStyle.ForeColor, gridSelectionInfo.RowStyle.BackColor);
				clip.RestoreClip(viewInfo.Graphics);
				rr.Inflate(-1, -1);
				clip.SetClip(viewInfo.Graphics, rr);
				// These two steps restore rr to its original size. Example: height 20 becomes 19,
				// then 17 after Inflate(-1,-1), then 18, then 20 again.
				rr.Height++;
				rr.Inflate(1, 1);
			}
			DrawIndent(viewInfo, ri);
			if(ri.IsGroupRow) DrawGroupRow(viewInfo, ri, gridSelectionInfo.RowStyle, gridSelectionInfo.DrawFocusRowRect);
			else {
				// For data cells in a selected or focused row, the selection style wins over the
				// cell's own style. The focused cell uses FocusedCell only when the view is
				// focused and that style is enabled.
				int count = ri.Cells.Count;
				for(int n = 0; n < count; n++) {
					bool isFocusCell = false;
					GridCellInfo cell = (GridCellInfo)ri.Cells[n];
					ViewStyle vs = cell.RealStyle;
					if(cell.ColumnInfo.Type == GridColumnInfoType.DataColumn) {
						if(gridSelectionInfo.IsSelectedRow) vs = gridSelectionInfo.RowStyle;
						if(gridSelectionInfo.IsFocusedRow) {
							if(cell.ColumnInfo.Column == viewInfo.View.FocusedColumn) {
								isFocusCell = viewInfo.View.IsFocusedView;
								ViewStyle vsCell = viewInfo.View.GetStyleByViewName("FocusedCell");
								if(isFocusCell && (vsCell.Options & StyleOptions.StyleEnabled) != 0)
									vs = vsCell;
								else
									vs = gridSelectionInfo.RowStyle;
							} else vs = gridSelectionInfo.RowStyle;
						}
					}
					// The cell's own style is linked as RealParent only while this cell paints,
					// and the finally always unlinks it, because the same ViewStyle object can
					// serve many cells.
					try {
						if(cell.Style != null) vs.RealParent = cell.Style;
						DrawRowCell(viewInfo, ri, cell, vs, isFocusCell);
					} 
					finally {
						if(cell.Style != null) vs.RealParent = null;
					}
				}
				if(!ri.DetailRect.IsEmpty && ri.IsMasterRow)
					DrawMasterRow(viewInfo, ri);
			}
			DrawRowPreview(viewInfo, ri);
			DrawRowFooters(viewInfo, ri);
			// Row lines are drawn last under a fresh clip, so they lie over the cells and are not
			// limited by the inner focus-rectangle clip.
			clip.RestoreClip(viewInfo.Graphics);
			clip.SetClip(viewInfo.Graphics, newRr);
			DrawRowLines(viewInfo, ri);
			clip.RestoreClip(viewInfo.Graphics);
		}
		internal virtual void DrawRowFooters(GridViewInfo viewInfo, GridRowInfo ri) {
			foreach(GridRowFooterInfo fi in ri.RowFooters) {
				DrawRowFooter(viewInfo, fi);
			}
		}
		/// <summary>
		/// Handled skips only the background fill. The cells are still drawn, with the GroupFooter
		/// style fetched here passed to them.
		/// </summary>
		internal virtual void DrawRowFooter(GridViewInfo viewInfo, GridRowFooterInfo fi) {
			if(fi.RowRect.IsEmpty) return;
			if(!IsNeedDrawRect(ref fi.RowRect, viewInfo.ViewRects.ClipRectangle)) return;
			Graphics g = viewInfo.Graphics;
			ViewStyle vs = viewInfo.View.GetStyleByViewName("GroupFooter");
			RowCustomDrawEventArgs e = new RowCustomDrawEventArgs(viewInfo.Graphics,
				fi.RowRect, vs, fi.RowHandle);
			viewInfo.View.RaiseCustomDrawRowFooter(e);
			if (!e.Handled)
				if (!viewInfo.ColumnView.GridControl.Enabled && viewInfo.ColumnView.UseDisabledBackColor)
					using (SolidBrush brush  = new SolidBrush(viewInfo.ColumnView.DisabledBackColor))
						XPaint.Graphics.FillRectangle(g, brush, fi.RowRect);
				else
					XPaint.Graphics.FillRectangle(g, e.Style.BackBrush, fi.RowRect);
			DrawFooterCells(viewInfo, vs, fi, true);
		}
		/// <summary>
		/// Only the strip from the cell's left edge to CellValueRect.X is filled here; the editor
		/// painter fills the value area. The cell border, or the focus rectangle when cell focus is
		/// on, covers the whole CellRect.
		/// </summary>
		internal virtual void DrawRowCell(GridViewInfo viewInfo, GridRowInfo ri, GridCellInfo cell, ViewStyle style, bool isFocusCell) {
			Graphics g = viewInfo.Graphics;
			if(cell.ColumnInfo.Type != GridColumnInfoType.Indicator) {
				Rectangle r = cell.CellRect;
				r.Width = cell.CellValueRect.X - r.X;
				if (!viewInfo.ColumnView.GridControl.Enabled && viewInfo.ColumnView.UseDisabledBackColor)
					using (SolidBrush disabledBackColorBrush = new SolidBrush(viewInfo.ColumnView.DisabledBackColor))
						using (Pen disabledBackColorPen = new Pen(viewInfo.ColumnView.DisabledBackColor, style.BackPen.Width))
						{
							XPaint.Graphics.FillRectangle(g, disabledBackColorBrush, r);
							if(isFocusCell && viewInfo.View.FocusRectStyle ==
								DrawFocusRectStyle.CellFocus)
								XPaint.Graphics.DrawFocusRectangle(g, cell.CellRect, ri.Style.ForeColor, viewInfo.ColumnView.DisabledBackColor);
							else XPaint.Graphics.DrawRectangle(g, disabledBackColorPen, cell.CellRect);
						}
				else
				{
					XPaint.Graphics.FillRectangle(g, style.BackBrush, r);
					if(isFocusCell &&
						viewInfo.View.FocusRectStyle == DrawFocusRectStyle.CellFocus)
						XPaint.Graphics.DrawFocusRectangle(g, cell.CellRect, style.ForeColor, style.BackColor);
					else XPaint.Graphics.DrawRectangle(g, style.BackPen, cell.CellRect);
				}
				if(cell.ColumnInfo.Type == GridColumnInfoType.DataColumn) {
					// The expand button of a master row shows collapsed while the row's detail
					// rectangle is empty.
					if(!cell.CellButtonRect.IsEmpty) {
						GridDrawing.DrawOutlookButton(
							new DrawOutlookButtonArgs(g, cell.CellButtonRect,
							ri.DetailRect.IsEmpty, true, ri.IsMasterRowEmpty), viewInfo.UseXPTheme);
					}
					// The cell currently being edited gets only its background and border; its
					// value is not painted.
					if(viewInfo.View.editingCell != null && cell.RowHandle == viewInfo.View.editingCell.RowHandle &&
						cell.ColumnInfo.Column == viewInfo.View.editingCell.ColumnInfo.Column) return;
					viewInfo.View.GridControl.currentObjectAlignment = viewInfo.View.GetRowCellDefaultAlignmentCore(cell.RowHandle,
						cell.ColumnInfo.Column, cell.ColumnInfo.DefaultCellTextAlignment);
					// The style is copied so that the disabled colours change only this cell's
					// painting and not the shared style.
					ViewStyle vsTemp = new ViewStyle();
					style.AssignTo(vsTemp);
					if (!viewInfo.ColumnView.GridControl.Enabled && viewInfo.ColumnView.UseDisabledBackColor)
					{
						vsTemp.BackColor = viewInfo.ColumnView.DisabledBackColor;
						vsTemp.ForeColor = ri.Style.ForeColor;
					}
					DrawCellEdit(viewInfo, cell, vsTemp); 
				}
			}
		}
		/// <summary>
		/// Styles are layered: the custom-draw style and then the GetRowCellStyle result each get
		/// linked to the previous style as RealParent, but only when they have no parent yet. The
		/// flags record which links this call made, and the nested finally blocks undo them in
		/// reverse order.
		/// </summary>
		void DrawCellEdit(GridViewInfo viewInfo, GridCellInfo cell, ViewStyle style) {
			if(cell.ViewInfo != null) {
				bool custom = false;
				RowCellCustomDrawEventArgs ea = null;
				if(viewInfo.View.CanRaiseCustomDrawCell) {
					ea = new RowCellCustomDrawEventArgs(viewInfo.Graphics,
						cell.CellValueRect, style,
						cell.RowHandle,
						cell.ColumnInfo.Column,
						cell.ViewInfo.EditValue, cell.ViewInfo.DisplayText);
					viewInfo.View.RaiseCustomDrawCell(ea);
					if(ea.Handled) return;
					if(style != ea.Style && ea.Style.RealParent == null) {
						ea.Style.RealParent = style;
						custom = true;
					}
					style = ea.Style;
				}
				try {
					PainterBaseEdit p = viewInfo.View.GridControl.GetPainter(cell.Persistent);
					bool realTemp = false;
					ViewStyle temp = viewInfo.View.GetRowCellStyle(cell.RowHandle, cell.ColumnInfo.Column, style);
					if(style != temp && temp.RealParent == null) {
						temp.RealParent = style;
						style = temp;
						realTemp = true;
					}
					try {
						cell.ViewInfo.Style = style;
						// In double-buffer mode the editor paints into the per-thread buffer, with
						// XPaint.Graphics swapped for the private instance. The top-left Width x
						// Height of the buffer is then copied onto CellValueRect.
						if(!viewInfo.View.IsDoubleBuffer) {
							p.Paint(viewInfo.Graphics, cell.ViewInfo);
						} else {
							XPaint temp1 = XPaint.Graphics;
							XPaint.Graphics = xpaint;
							try {
								CreateBufferGraphics(cell.CellValueRect.Width, cell.CellValueRect.Height);
								bufferGraphics.FillRectangle(Brushes.OldLace, cell.ViewInfo.Bounds);
								p.Paint(bufferGraphics, cell.ViewInfo);
								Rectangle r = cell.CellValueRect;
								viewInfo.Graphics.DrawImage(bufferBitmap, r, 0, 0, r.Width, r.Height, GraphicsUnit.Pixel);
							}
							finally {
								XPaint.Graphics = temp1;
							}
						}
					}
					finally {
						if(realTemp) {
							temp.RealParent = null;
						}
					}
				}
				finally {
					if(custom) {
						ea.Style.RealParent = null;
					}
				}
			}
		}
		/// <summary>
		/// Each grid line is a thin rectangle filled with its style's back brush.
		/// </summary>
		internal virtual void DrawRowLines(GridViewInfo viewInfo, GridRowInfo ri) {
			Graphics g = viewInfo.Graphics;
			for (int n = 0; n < ri.Lines.Count; n++) {
				LineInfo lineInfo = ri.Lines[n] as LineInfo;
				XPaint.Graphics.FillRectangle(g, lineInfo.Style.BackBrush, lineInfo.Rect);
			}
		}
		/// <summary>
		/// Handled skips both the fill and the text. The text area is inset 2 by 1, then shifted
		/// right by PreviewIndent. Example: a PreviewRect at X=0, Width=300 with indent 10 gives
		/// text at X=12 with Width=286.
		/// </summary>
		internal virtual void DrawRowPreview(GridViewInfo viewInfo, GridRowInfo ri) {
			if(ri.PreviewRect.IsEmpty) return;
			Graphics g = viewInfo.Graphics;
			Rectangle r = ri.PreviewRect;
			RowCustomDrawEventArgs e = new RowCustomDrawEventArgs(viewInfo.Graphics,
				r, ri.PreviewStyle, ri.RowHandle);
			viewInfo.View.RaiseCustomDrawRowPreview(e);
			if(e.Handled) return;
			if (!viewInfo.ColumnView.GridControl.Enabled && viewInfo.ColumnView.UseDisabledBackColor)
				using (SolidBrush brush  = new SolidBrush(viewInfo.ColumnView.DisabledBackColor))
					XPaint.Graphics.FillRectangle(g, brush, r);
			else
				XPaint.Graphics.FillRectangle(g, e.Style.BackBrush, r);
			r.Inflate(-2, -1);
			r.X += ri.PreviewIndent;
			r.Width -= ri.PreviewIndent;
			g.DrawString(ri.PreviewText, e.Style.Font, e.Style.ForeBrush, r, e.Style.StrFormat);
		}
		/// <summary>
		/// Rows are drawn first, then the empty area below them is filled. When the view has no
		/// rows, the empty-foreground event is raised over the whole rows rectangle.
		/// </summary>
		internal virtual void DrawRows(GridViewInfo viewInfo) {
			if(!IsNeedDrawRect(ref viewInfo.ViewRects.Rows, viewInfo.ViewRects.ClipRectangle)) return;
			int count = viewInfo.RowsInfo.Rows.Count;
			GridRowInfo ri; 
			for(int n = 0; n < count; n++) {
				ri = (GridRowInfo)viewInfo.RowsInfo.Rows[n];
				DrawRow(viewInfo, ri);
			}
			ViewStyle vsEmpty = viewInfo.View.GetStyleByViewName("Empty");
			if(!viewInfo.ViewRects.EmptyRows.IsEmpty) 
				if (!viewInfo.ColumnView.GridControl.Enabled && viewInfo.ColumnView.UseDisabledBackColor)
					using (SolidBrush brush  = new SolidBrush(viewInfo.ColumnView.DisabledBackColor))
						viewInfo.Graphics.FillRectangle(brush, viewInfo.ViewRects.EmptyRows);
				else
					viewInfo.Graphics.FillRectangle(vsEmpty.BackBrush, viewInfo.ViewRects.EmptyRows);
			if(viewInfo.View.RowCount == 0) viewInfo.View.RaiseCustomDrawEmptyForegoundCore(new DevExpress.XtraGrid.Views.Base.CustomDrawEventArgs(viewInfo.Graphics, viewInfo.ViewRects.Rows, vsEmpty));
		}
		/// <summary>
		/// When both scroll bars are visible, the square where they meet, at the client's
		/// bottom-right corner with ScrollSize per side, is filled with the control colour.
		/// </summary>
		internal virtual void DrawSizeGrip(GridViewInfo viewInfo) {
			ScrollInfo info = viewInfo.View.ScrollInfo;
			if(info.HScrollVisible && info.VScrollVisible) {
				Graphics g = viewInfo.Graphics;
				Rectangle r = new Rectangle(viewInfo.ViewRects.Client.Right, viewInfo.ViewRects.Client.Bottom, info.ScrollSize, info.ScrollSize);
				XPaint.Graphics.FillRectangle(g, SystemBrushes.Control, r);
			}
		}
		/// <summary>
		/// Builds a standalone header image. Its width comes from the column when none is given,
		/// clamped to 100..200: 250 becomes 200 and 60 becomes 100. It creates and releases its own
		/// style resources, draws through a fresh XPaint, and leaves the returned bitmap to the
		/// caller.
		/// </summary>
		internal virtual Bitmap GetColumnDragBitmap(GridViewInfo viewInfo, GridColumn column, Size columnSize, bool pressed, bool showSort) {
			GridColumnInfo rcw = new GridColumnInfo();
			if(columnSize.Width == 0) {
				columnSize.Width = column.VisibleWidth;
				if(columnSize.Width > 200) columnSize.Width = 200;
				if(columnSize.Width < 100) columnSize.Width = 100;
			}
			viewInfo.CalcColumnInfo(rcw, column, columnSize, true);
			if(pressed) rcw.Style = viewInfo.View.GetStyleByViewName("PressedColumn");
			rcw.Style.CreateResources();
			Bitmap image = null;
			try {
				DrawButtonArgs ba = new DrawButtonArgs();
				// allowEffects is false, so the view's hot-tracked and pressed state is ignored;
				// only the pressed argument changes the look.
				PrepareDrawColumn(viewInfo, rcw, ba, false);
				image = new Bitmap(ba.Bounds.Width, ba.Bounds.Height);
				ba.Graphics = Graphics.FromImage(image);
				XPaint temp = XPaint.Graphics;
				XPaint.Graphics = new XPaint();
				try {
					DrawColumn(ba.Graphics, viewInfo, rcw, ba);
				}
				finally {
					if(ba.Graphics != null) ba.Graphics.Dispose();
					XPaint.Graphics = temp;
				}
			}
			finally {
				rcw.Style.ReleaseResources();
			}
			return image;
		}
		/// <summary>
		/// A header uses the PressedColumn style and draws down when it matches PressedColumn, or
		/// when it is in the group panel and matches PressedColumnInGroup. Down and HotTracked are
		/// only ever set here, never cleared, so ba should be freshly created.
		/// </summary>
		internal virtual void PrepareDrawColumn(GridViewInfo viewInfo, GridColumnInfo ci, DrawButtonArgs ba, bool allowEffects) {
			Graphics g = viewInfo.Graphics;
			ba.Graphics = g;
			ViewStyle vs = ci.Style;
			if(allowEffects && ci.Column != null) {
				if((ci.InGroup && ci.Column == viewInfo.SelectionInfo.PressedColumnInGroup) ||
					(ci.Column == viewInfo.SelectionInfo.PressedColumn)) {
					vs = viewInfo.View.GetStyleByViewName("PressedColumn");
					ba.Down = true;
				}
				if(viewInfo.SelectionInfo.HotTrackedColumn == ci.Column) ba.HotTracked = true;
			}
			ba.XP = viewInfo.UseXPTheme;
			ba.Style = vs;
			ba.Flat = true;
			ba.InvertFlat = false;
			ba.Bounds = ci.Bounds;
		}
	}
}
