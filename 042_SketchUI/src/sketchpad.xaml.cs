/*
 * A WPF control draws a sketch document through a render engine stored on the workspace
 * controller, and lays an image cursor, a scope tooltip and a tip box over the drawing. Initialize
 * runs the controller's PreEngineInit, has SetEngine create or reuse a cached engine and assign it
 * to _wc.Engine, then runs PostEngineInit. The invalidate methods set dirty flags and call
 * ReRender, which books OnRendering for the next WPF frame; OnRendering calls InternalPaint, and
 * that branches on the engine type. The 2D path redraws the background and op canvases only while
 * their flags are set, then clears them. The cursor image is chosen by SetCursor and placed by
 * UpdateCursorPosition using the hotspot offsets that LoadCursors stores.
 */
namespace Sketch.UI
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using System.Windows.Media;
	using System.Windows.Media.Imaging;

	using Core.Sys;
	using Core.UI;

	using Sketch.Sys;
	using Sketch.Busi.Render2D;
	using Sketch.Data.Res;
	using Sketch.UI.Logic;
	using Sketch.Interface;

	using SketchCursors = Sketch.Data.Res.RC.SketchCursors;

	public partial class SketchPad : UserControl, ISketchPad
	{
		/// <summary>
		/// Set by Initialize and read by painting, engine choice and the tip box, so Initialize
		/// must run before ReRender, SetEngine or UpdateTipBox.
		/// </summary>
		WorkspaceController _wc;

		/// <summary>
		/// Filled once by the constructor. RESIZE_NS and RESIZE_WE get no entry; ShowCursor shows
		/// the system arrow for them instead of an image.
		/// </summary>
		private Dictionary<SketchCursors, HotCursor> _cursors = new Dictionary<SketchCursors, HotCursor>();

		/// <summary>
		/// Dirty flags: _invalidate asks for the op layer (2D) or the whole scene (3D),
		/// _updateBackground for the background layer, and _updateGrid for the grid during the next
		/// background draw. All start true so the first 2D paint draws every layer, and each is
		/// cleared by the step that consumes it.
		/// </summary>
		private bool _invalidate = true;
		private bool _updateBackground = true;
		private bool _updateGrid = true;

		/// <summary>
		/// Engines are cached here so a later view switch reuses them; Get2DEngine and
		/// Get3D2DEngine fill an empty slot and leave a filled one alone.
		/// </summary>
		private RenderEngine _engine2D;
		private RenderEngine _engine3D;
		private RenderEngine _engine3D2D;

		/// <summary>
		/// True while OnRendering is not subscribed, which keeps ReRender to one subscription; any
		/// number of invalidations within a frame lead to one paint.
		/// </summary>
		private bool isRenderDel = true;

		/// <summary>
		/// Starting at HAND means a first SetCursor call that asks for HAND returns false and never
		/// loads the hand image into _cursorImage.
		/// </summary>
		private SketchCursors _currentCursor = SketchCursors.HAND;

		public SketchPad()
		{
			this.InitializeComponent();
			// Cursors are loaded before anything can ask SetCursor or UpdateCursorPosition for
			// one.
			LoadCursors();
			LanguageReplacer.Replace(this);

			// ZIndex 10 lifts the cursor and tooltip canvases above any sibling left at the
			// default ZIndex of 0.
			Panel.SetZIndex(this._cursorCanvas, 10);
			Panel.SetZIndex(this._toolTipCanvas, 10);

			// A non-null UIInfo exists from the start, because OnRendering passes CurrentUIInfo
			// straight to InternalPaint.
			this.CurrentUIInfo = new UIInfo();
		}
		public void Initialize([Core.Sys.NotNull] IWorkspaceController wc)
		{
			// 289's ISketchPad hands the controller as IWorkspaceController; WorkspaceController is its one implementation.
			this._wc = (WorkspaceController)wc;
			_tipBox.Initialize(this._wc);
			// The tip box stays collapsed until UpdateTipBox finds the ShowTipBox flag on.
			_tipBox.Visibility = Visibility.Collapsed;

			// A disabled WPF element gets no mouse or keyboard input, so a read-only controller
			// leaves the pad display-only.
			this.IsEnabled = !this._wc.ReadOnly;

			// The controller makes its view and edit ops before the engine is picked from the view, and takes its
			// level after.
			this._wc.PreEngineInit(0);
			// This call always passes the _engine3D slot, while the public SetEngine passes
			// _engine3D2D for a 3D2D view; an engine built here for such a view is cached in
			// _engine3D.
			this.SetEngine(0, this._wc.IHost, ref this._engine2D, ref this._engine3D);
			this._wc.PostEngineInit();
		}
		/// <summary>
		/// Subscribes OnRendering to CompositionTarget.Rendering, so the paint runs just before the
		/// next frame is drawn instead of during the caller's work.
		/// </summary>
		public void ReRender()
		{
			if (this.isRenderDel)
			{
				System.Windows.Media.CompositionTarget.Rendering += new EventHandler(this.OnRendering);
				this.isRenderDel = false;
			}
		}

		/// <summary>
		/// Written for 289's ISketchPad (nothing in the tree calls it): drops a paint that ReRender still has scheduled,
		/// the pad's one subscription outside itself, so a closed pad is neither painted nor kept alive by
		/// CompositionTarget.
		/// </summary>
		public void CleanUpControl()
		{
			if (!this.isRenderDel)
			{
				// Delegate removal compares target and method, not delegate instances, so a fresh
				// EventHandler still removes the one ReRender added.
				CompositionTarget.Rendering -= new EventHandler(this.OnRendering);
				this.isRenderDel = true;
			}
		}

		void OnRendering(object sender, EventArgs e)
		{
			// Unsubscribing before painting makes each ReRender yield one paint; a ReRender raised
			// during InternalPaint subscribes again for the following frame.
			CompositionTarget.Rendering -= new EventHandler(this.OnRendering);
			this.isRenderDel = true;
			this.InternalPaint(this.CurrentUIInfo);
		}

		#region properties:
		public PointD PointToClient([Core.Sys.NotNull] PointD pt)
		{
			return new PointD();
		}
		#endregion

		#region Paint
		public void InternalPaint(UIInfo info)
		{
			// Any engine that is not a Rend2D goes to Paint3D, which redraws everything under the
			// single _invalidate flag.
			RenderEngine engine = this._wc.Engine;
			if (engine is Rend2D)
			{
				this.Paint2D(engine, info);
			}
			else
			{
				this.Paint3D(engine, info);
			}
		}

		#region engine
		/// <summary>
		/// Chooses which cache slot the 3D-side engine comes from: _engine3D2D for a 3D2D view,
		/// _engine3D otherwise. The 2D slot is the same either way.
		/// </summary>
		public void SetEngine(int display, IHost iHost)
		{
			if (this._wc.ViewIs3D2D)
			{
				this.SetEngine(display, iHost, ref this._engine2D, ref this._engine3D2D);
			}
			else
			{
				this.SetEngine(display, iHost, ref this._engine2D, ref this._engine3D);
			}
		}
		private void SetEngine(int display, IHost iHost, ref RenderEngine engine2D, ref RenderEngine engine3D)
		{
			// Three cases: a pure 3D view, a 3D2D view, and anything else as 2D. Each one assigns
			// _wc.Engine, which InternalPaint reads on the next frame.
			if (this._wc.ViewIs3D && !this._wc.ViewIs3D2D)
			{
				this.Get3DEngine(display, iHost, ref engine3D);
				this._wc.Engine = engine3D;
			}
			else if (this._wc.ViewIs3D2D)
			{
				// The 3D2D engine draws through a Rend2D bound to _bgCanvas, so elements left on
				// the background and op canvases by an earlier engine are removed first.
				this._bgCanvas.Children.Clear();
				this._opCanvas.Children.Clear();
				this.Get3D2DEngine(ref engine3D);
				this._wc.Engine = engine3D;
			}
			else
			{
				this.Get2DEngine(ref engine2D);
				this._wc.Engine = engine2D;
			}
		}
		#endregion engine

		#region 2D
		/// <summary>
		/// Two cached layers: the background (document, grid, watermark, highlight) and the op
		/// overlay (the current edit op). With only _invalidate set, as after InvalidateOnly, just
		/// the overlay is redrawn over the kept background.
		/// </summary>
		private void Paint2D(RenderEngine engine, UIInfo info)
		{
			if (this._wc == null)
			{
				return;
			}
			if (this._updateBackground)
			{
				((Rend2D)engine).SetCanvas(this._bgCanvas);
				this.DrawDocToBgImage(engine);
				this._updateBackground = false;
			}
			if(this._invalidate)
			{
				((Rend2D)engine).SetCanvas(this._opCanvas);
				this.DrawOpToGraphics(engine, info);
				this._invalidate = false;
			}
		}
		/// <summary>
		/// Creates a Rend2D only when the slot is empty, so a repeat call keeps the same engine and
		/// its state.
		/// </summary>
		public void Get2DEngine(ref RenderEngine engine2D)
		{
			if (engine2D == null)
			{
				engine2D = new Rend2D();
			}
		}
		/// <summary>
		/// transfer wc to rend2d
		/// </summary>
		/// <param name="engine"></param>
		private void DrawDocToBgImage(RenderEngine engine)
		{
			if (this._wc == null)
			{
				return;
			}
			// Order matters: configure, Start, clear to the background fill, grid, watermark,
			// document, images, highlight, then Finish. The highlight is drawn last so it sits
			// above the document.
			this._wc.ConfigureEngine(engine);
			engine.Start();
			DrawProps dPropsMargin = DrawProps.GetDrawProp(DrawingProps.BACKGROUND);
			engine.Clear(dPropsMargin.FillColor);

			DocumentPreferences dp = this._wc.DocPrefs;
			// With null prefs, _updateGrid stays true, so the grid is tried again on the next
			// background draw.
			if (this._updateGrid && dp != null)
			{
				if (dp.Grid)
				{
					this._bgGridCanvas.Visibility = Visibility.Visible;
                    ((Rend2D)engine).SetCanvas(this._bgGridCanvas);
                    engine.Grid(SysCore.STDCOLOR_BLACK, dp.GridSize);
                    ((Rend2D)engine).SetCanvas(this._bgCanvas);
				}
				else
				{
					this._bgGridCanvas.Visibility = Visibility.Collapsed;
				}
				this._updateGrid = false;
			}
			// The watermark is drawn only in plan view, and only when the prefs turn on
			// existing/proposed marking.
			if (dp != null && dp.ExistingProposed && this._wc.ViewIsPlan)
			{
				engine.ExistingProposedWatermark(this._wc.CurrentStructureIsExisting, this._wc.CurrentStructureName);
			}
			this._wc.DrawDoc(engine);
			this.DrawBlueToothImage(engine);
			this.DrawThirdPartRoofImage(engine);

			// highlight the obj
			if (this.HighlightID != 0 && this._wc.ViewIsPlan)
			{
				this.HighlightObject(this.HighlightID, engine);
			}
			engine.Finish();
		}

		private void HighlightObject(long id, RenderEngine engine)
		{
			// With no bounding polygon, HighlightID is reset to 0 so later background draws stop
			// looking for the object.
			Polygon poly = this._wc.GetBoundingPolyForObj(id, engine);
			if (poly == null)
			{
				this.HighlightID = 0;
				return;
			}
			// The polygon is inflated evenly in X and Y, then drawn as an outline 2 wide in solid
			// red with a zero shift.
			poly.InflateUniformXY(254);
			engine.SetLineWidth(2);
			engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
			engine.SetPenColor(SysCore.STDCOLOR_RED);
            PointD shift = new PointD();
			engine.Polygon(poly, shift, RenderFillType.RFT_OUTLINE);
		}
		#endregion 2D

		#region 3D
		private void Paint3D(RenderEngine engine, UIInfo info)
		{
			// _updateBackground and _updateGrid are not read here; the scene and the current edit
			// op are drawn in one Start/Finish pass.
			if (this._invalidate)
			{
				this._wc.ConfigureEngine(engine);
				engine.Start();
				DrawProps dPropsMargin = DrawProps.GetDrawProp(DrawingProps.BACKGROUND_3D);
				engine.Clear(dPropsMargin.FillColor);
				this._wc.DrawDoc(engine);

				this._wc.CurrentEditOpPaint(info);
				engine.Finish();
				this._invalidate = false;
			}
		}


		public void Get3DEngine(int display, IHost iHost, ref RenderEngine engine3D)
		{
        }
		/// <summary>
		/// Built once: an orthographic 3D-to-2D engine that hands its output to a Rend2D bound to
		/// _bgCanvas.
		/// </summary>
		private void Get3D2DEngine(ref RenderEngine engine3D2D)
		{
			if (engine3D2D != null)
			{
				return;
			}
			Render3dTo2dOrtho render3D2D = new Render3dTo2dOrtho();
			Rend2D render2D = new Rend2D();
			render2D.SetCanvas(this._bgCanvas);
			render3D2D.SetRender2d(render2D);
			engine3D2D = render3D2D;
		}
		#endregion 3D
		#endregion Paint

		#region draw element
		/// <summary>
		/// draw "third-party-roof" Image
		/// called after _wc.DrawDoc
		/// </summary>
		/// <param name="engine"></param>
		private void DrawThirdPartRoofImage([Core.Sys.NotNull] RenderEngine engine)
		{
			// Drawn only when the controller asks for the symbol and is not read-only; its
			// position is the point (0,0,0) passed through engine.UnProject.
			if (this._wc.DisplayThirdPartyRoofSymbol && !this._wc.ReadOnly)
			{
				PointD oneToShowOrgLoc = new PointD(0, 0, 0);
				PointD showLoc = new PointD();
				showLoc = engine.UnProject(oneToShowOrgLoc);
				engine.Bitmap("ToolBars.ViewTopRightToolBar.rooficon.png", showLoc, 0, 0);
			}
		}

		private void DrawBlueToothImage([Core.Sys.NotNull] RenderEngine engine)
		{
		}

		private void DrawOpToGraphics(RenderEngine engine, UIInfo info)
		{
			if (this._wc == null)
			{
				return;
			}
			// Start runs on the engine passed in, while Clear and Finish run on _wc.Engine; when
			// InternalPaint is the caller these are the same object, because engine was read from
			// _wc.Engine.
			engine.Start();
			DrawProps dPropsMargin = DrawProps.GetDrawProp(DrawingProps.BACKGROUND);
			this._wc.Engine.Clear(dPropsMargin.FillColor);

			this._wc.CurrentEditOpPaint(info);
			this._wc.Engine.Finish();
		}
		private void DrawTooltip(
		[Core.Sys.NotNull] RenderEngine engine,
		[Core.Sys.NotNull] string label, [Core.Sys.NotNull] string fontFamily, [Core.Sys.NotNull] Sketch.Sys.Rect bounds,
		[Core.Sys.NotNull] Polygon poly)
		{
		}
		#endregion

		#region UIInfo
		/// <summary>
		/// OnRendering passes this to InternalPaint; its position data also places the scope
		/// tooltip.
		/// </summary>
		public UIInfo CurrentUIInfo { get; set; }
		#endregion

		#region clear screen
		/// <summary>
		/// -> _updateBackground = true
		/// -> _invalidate = true
		/// and a paint on the next frame (ReRender), as SketchPadWin's Invalidate asks for one (so do the two below).
		/// </summary>
		public void ClearAndInvalidate()
		{
			this._invalidate = true;
			this._updateBackground = true;
			this.ReRender();
		}
		/// <summary>
		/// -> _updateBackground = true
		/// </summary>
		public void ClearDrawingCache()
		{
			// Only sets the flag and books no paint; it takes effect on the next ReRender
			// triggered elsewhere.
			this._updateBackground = true;
		}
		/// <summary>
		/// -> _invalidate = true
		/// </summary>
		public void InvalidateOnly()
		{
			this._invalidate = true;
			this.ReRender();
		}

		/// <summary>
		/// -> _invalidate = true
		/// </summary>
		public void InvalidateAndUpdate()
		{
			this._invalidate = true;
			this.ReRender();
		}
		/// <summary>
		/// -> _updateGrid = true
		/// </summary>
		public void InvalidateGrid()
		{
			// The grid is redrawn only inside DrawDocToBgImage, so this takes effect once
			// _updateBackground is also set and a paint runs.
			this._updateGrid = true;
		}
		#endregion

		#region Scope ToolTip
		public void ShowScopeToolTip(UIInfo info)
		{
			// The tooltip is placed at the window position carried in info.PosWin.
			this._toolTip.Visibility = Visibility.Visible;
			Canvas.SetTop(this._toolTip, info.PosWin.Y);
			Canvas.SetLeft(this._toolTip, info.PosWin.X);
		}
		public void HideScopeToolTip()
		{
			this._toolTip.Visibility = Visibility.Collapsed;
		}

		public void ScopeStatusTimer(bool start, int time)
		{
			// Does nothing when _toolTip is null.
			if (this._toolTip != null)
			{
				if (start)
				{
					this._toolTip.StartStatusTimer(time);
				}
				else
				{
					this._toolTip.StopStatusTimer();
				}
			}
		}
		public void ClearScopeToolTip(bool mainLines, bool statusLines)
		{
			this._toolTip.ClearToolTip(mainLines, statusLines);
		}
		public void AddScopeToolTipLine([Core.Sys.NotNull] string line, bool mainLine, bool isBold, int imageIdx, int indent)
		{
			Core.UI.Images.GetImageList();
			// mainLine decides between the main section and the status section of the tooltip.
			if(mainLine)
			{
				this._toolTip.AddMainLine(line, isBold, imageIdx, indent);
			}
			else
			{
				this._toolTip.AddStatusLine(line, isBold, imageIdx, indent);
			}
		}
		#endregion

		#region tooltip.
		public void ShowToolTip(int time)
		{
			// How long the tooltip stays visible is left to its own visibility timer, started with
			// the given time.
			this._toolTip.StartVisibilityTimer(time);
		}
		#endregion

		#region tipbox

		public void UpdateTipBox()
		{
			// The tip box shows while the view's ShowTipBox flag is on (what SKE_DISPLAY_TIP toggles).
			if (this._wc.GetView().IsExtDisplayFlagOn((uint)Sketch.Sys.SysCore.DisplayFlagsExt.ShowTipBox))
			{
				this._tipBox.Visibility = Visibility.Visible;
				// Update runs only while the box is shown; a collapsed box keeps its old content.
				this._tipBox.Update();
			}
			else
			{
				this._tipBox.Visibility = Visibility.Collapsed;
			}
		}
		#endregion

		#region cursor 
		/// <summary>
		/// Holds a cursor image plus the pixel offset inside it that marks the pointer tip.
		/// </summary>
		class HotCursor
		{
			public int hotspotX;
			public int hotspotY;
			public BitmapImage image;

			public HotCursor(int x, int y, BitmapImage im)
			{
				this.hotspotX = x;
				this.hotspotY = y;
				this.image = im;
			}
		}
		/// <summary>
		/// Dictionary.Add throws on a repeated key, so each cursor kind may appear only once and a
		/// second call would throw. Different kinds may share one image file, as MOVING and MOVING2
		/// do.
		/// </summary>
		void LoadCursors()
		{
			this._cursors.Add(SketchCursors.ZOOMOUT, new HotCursor(12, 12, RC.GetImageResource("cursors.zoomout.png")));
			this._cursors.Add(SketchCursors.ADDVERT, new HotCursor(13, 13, RC.GetImageResource("cursors.addvert.png")));
			this._cursors.Add(SketchCursors.CNMOVE, new HotCursor(15, 17, RC.GetImageResource("cursors.cnmove.png")));
			this._cursors.Add(SketchCursors.CROSSHAIR, new HotCursor(15, 16, RC.GetImageResource("cursors.crosshair.png")));
			this._cursors.Add(SketchCursors.NO, new HotCursor(15, 16, RC.GetImageResource("cursors.no.png")));
			this._cursors.Add(SketchCursors.DEL, new HotCursor(15, 16, RC.GetImageResource("cursors.delete.png")));
			this._cursors.Add(SketchCursors.DEMOLITION, new HotCursor(15, 16, RC.GetImageResource("cursors.demolition.png")));
			this._cursors.Add(SketchCursors.DOORWAY, new HotCursor(15, 16, RC.GetImageResource("cursors.doorway.png")));
			this._cursors.Add(SketchCursors.DORMER, new HotCursor(15, 16, RC.GetImageResource("cursors.dormer.png")));
			this._cursors.Add(SketchCursors.MOVING, new HotCursor(15, 16, RC.GetImageResource("cursors.move.png")));
			this._cursors.Add(SketchCursors.ELEV, new HotCursor(15, 16, RC.GetImageResource("cursors.elevation.png")));
			this._cursors.Add(SketchCursors.HAND, new HotCursor(15, 16, RC.GetImageResource("cursors.hand.png")));
			this._cursors.Add(SketchCursors.LINK, new HotCursor(10, 9, RC.GetImageResource("cursors.link.png")));
			this._cursors.Add(SketchCursors.MISSING, new HotCursor(15, 16, RC.GetImageResource("cursors.missing.png")));
			this._cursors.Add(SketchCursors.MOVING2, new HotCursor(15, 16, RC.GetImageResource("cursors.move.png")));
			this._cursors.Add(SketchCursors.MVHZ, new HotCursor(15, 16, RC.GetImageResource("cursors.mvhz.png")));
			this._cursors.Add(SketchCursors.MVVT, new HotCursor(15, 16, RC.GetImageResource("cursors.mvvt.png")));
			this._cursors.Add(SketchCursors.NOSTAIRS, new HotCursor(10, 10, RC.GetImageResource("cursors.nostairs.png")));
			this._cursors.Add(SketchCursors.ORIENTAREA, new HotCursor(10, 6, RC.GetImageResource("cursors.orientarea.png")));
			this._cursors.Add(SketchCursors.ORIENTFIXED, new HotCursor(10, 6, RC.GetImageResource("cursors.unknown.png")));
			this._cursors.Add(SketchCursors.ORIENTNONE, new HotCursor(10, 6, RC.GetImageResource("cursors.orientnone.png")));
			this._cursors.Add(SketchCursors.ORIENTRIDGE, new HotCursor(10, 6, RC.GetImageResource("cursors.orientridge.png")));
			this._cursors.Add(SketchCursors.ORIENTROLL, new HotCursor(10, 6, RC.GetImageResource("cursors.orientroll.png")));
			this._cursors.Add(SketchCursors.ORIENTSLOPE, new HotCursor(10, 6, RC.GetImageResource("cursors.orientslope.png")));
			this._cursors.Add(SketchCursors.ORIENTSTAIRS, new HotCursor(10, 6, RC.GetImageResource("cursors.orientstairs.png")));
			this._cursors.Add(SketchCursors.PASTE, new HotCursor(3, 8, RC.GetImageResource("cursors.paste.png")));
			this._cursors.Add(SketchCursors.POINT, new HotCursor(1, 1, RC.GetImageResource("cursors.unknown.png")));
			this._cursors.Add(SketchCursors.RECTRM, new HotCursor(15, 16, RC.GetImageResource("cursors.rectrm.png")));
			this._cursors.Add(SketchCursors.RECTSECT, new HotCursor(15, 16, RC.GetImageResource("cursors.rectsect.png")));
			this._cursors.Add(SketchCursors.REFOBJ, new HotCursor(15, 16, RC.GetImageResource("cursors.refobj.png")));
			this._cursors.Add(SketchCursors.ROOF, new HotCursor(15, 16, RC.GetImageResource("cursors.roof.png")));
			this._cursors.Add(SketchCursors.ROOFLAYER, new HotCursor(4, 2, RC.GetImageResource("cursors.unknown.png")));
			this._cursors.Add(SketchCursors.ROOFOP, new HotCursor(1, 1, RC.GetImageResource("cursors.roofop.png")));
			this._cursors.Add(SketchCursors.ROTATE2, new HotCursor(12, 11, RC.GetImageResource("cursors.rotate2.png")));
			this._cursors.Add(SketchCursors.ROTATE, new HotCursor(12, 11, RC.GetImageResource("cursors.rotate.png")));
			this._cursors.Add(SketchCursors.RTAB, new HotCursor(13, 13, RC.GetImageResource("cursors.rtab.png")));
			this._cursors.Add(SketchCursors.SCOPE, new HotCursor(11, 14, RC.GetImageResource("cursors.scope.png")));
			this._cursors.Add(SketchCursors.SCOPE2, new HotCursor(11, 14, RC.GetImageResource("cursors.scope.png")));
			this._cursors.Add(SketchCursors.STAIRS, new HotCursor(6, 5, RC.GetImageResource("cursors.stairs.png")));
			this._cursors.Add(SketchCursors.SYNCUNDER, new HotCursor(1, 1, RC.GetImageResource("cursors.syncunder.png")));
			this._cursors.Add(SketchCursors.ADDTEXT, new HotCursor(10, 10, RC.GetImageResource("cursors.text.png")));
			this._cursors.Add(SketchCursors.UNDER, new HotCursor(1, 1, RC.GetImageResource("cursors.under.png")));
			this._cursors.Add(SketchCursors.UNKNOWN, new HotCursor(1, 1, RC.GetImageResource("cursors.unknown.png")));
			this._cursors.Add(SketchCursors.WINDOW_COLON, new HotCursor(15, 16, RC.GetImageResource("cursors.window.png")));
			this._cursors.Add(SketchCursors.WSSEL, new HotCursor(15, 16, RC.GetImageResource("cursors.wssel.png")));
			this._cursors.Add(SketchCursors.ZOOM, new HotCursor(11, 12, RC.GetImageResource("cursors.zoom.png")));
			this._cursors.Add(SketchCursors.ZOOMEXT, new HotCursor(12, 12, RC.GetImageResource("cursors.zoomext.png")));
			this._cursors.Add(SketchCursors.ZOOMIN, new HotCursor(11, 11, RC.GetImageResource("cursors.zoomin.png")));
			this._cursors.Add(SketchCursors.PAINTBUCKET, new HotCursor(14, 12, RC.GetImageResource("cursors.paint_bucket.png")));
			this._cursors.Add(SketchCursors.ROTATE3D, new HotCursor(14, 14, RC.GetImageResource("cursors.rotate3D.png")));
		}
		/// <summary>
		/// Returns false only when the cursor asked for is already current, and true otherwise,
		/// even for a kind with no entry. Example: current HAND, ask for ZOOM: image swaps, true;
		/// ask for ZOOM again: false; an unlisted kind: true, nothing changes.
		/// </summary>
		public bool SetCursor(int cursor, bool dragging)
		{
			if (cursor == (int)this._currentCursor)
			{
				return false;
			}

			SketchPad.HotCursor hotCursor = null;
			switch ((SketchCursors)cursor)
			{
				// Resize kinds are only recorded; ShowCursor then hides the image and shows the
				// system arrow.
				case SketchCursors.RESIZE_NS:
				case SketchCursors.RESIZE_WE:
					this._currentCursor = (SketchCursors)cursor;
					break;
				default:
					if (this._cursors.TryGetValue((SketchCursors)cursor, out hotCursor))
					{
						this._cursorImage.Source = hotCursor.image;
						this._currentCursor = (SketchCursors)cursor;
					}
					break;
			}
			return true;
		}
		#endregion

		#region cursor
		public void UpdateCursorPosition(PointD pos)
		{
			int x = 0;
			int y = 0;
			HotCursor c = null;
			// The image is shifted up and left by its hotspot so that pixel sits on pos. Example:
			// ZOOM has hotspot (11,12), so at pos (100,50) left is 89 and top is 38. Kinds without
			// an entry get no shift.
			if (this._cursors.TryGetValue(this._currentCursor, out c))
			{
				x = c.hotspotX;
				y = c.hotspotY;
			}
			Canvas.SetTop(this._cursorImage, pos.Y - y);
			Canvas.SetLeft(this._cursorImage, pos.X - x);
			// The tooltip follows the unshifted position.
			this.UpdateToolTipPosition(pos);
		}
		public void UpdateToolTipPosition(PointD pos)
		{
			Canvas.SetTop(this._toolTip, pos.Y);
			Canvas.SetLeft(this._toolTip, pos.X);
		}
		#endregion

		#region cursor

		public bool IsMouseInsideTipBox(PointD pt)
		{
			if(this._tipBox.Visibility == Visibility.Collapsed)
			{
				return false;
			}
			// The tip box origin is mapped into pad coordinates and widened to its rendered size.
			// The comparisons are strict, so a point exactly on the edge counts as outside.
			Point position = this._tipBox.TransformToVisual(this).Transform(new Point(0, 0));
			System.Windows.Rect rect = new System.Windows.Rect(position.X, position.Y, this._tipBox.RenderSize.Width, this._tipBox.RenderSize.Height);
			return (pt.X > rect.Left && pt.X < rect.Right) && (pt.Y > rect.Top && pt.Y < rect.Bottom);

		}

		public void ShowCursor()
		{
			// The resize kinds use the system arrow; every other kind hides the system cursor and
			// shows the image on _cursorCanvas.
			if (this._currentCursor == SketchCursors.RESIZE_WE || this._currentCursor == SketchCursors.RESIZE_NS)
			{
				this._cursorCanvas.Visibility = Visibility.Collapsed;
				this.LayoutRoot.Cursor = Cursors.Arrow;
			}
			else
			{
				this._cursorCanvas.Visibility = Visibility.Visible;
				this.LayoutRoot.Cursor = Cursors.None;
			}
		}
		public void HideCursor()
		{
			// Hiding the cursor also hides the tooltip and brings back the system arrow.
			this._cursorCanvas.Visibility = Visibility.Collapsed;
			this._toolTip.Visibility = Visibility.Collapsed;
			this.LayoutRoot.Cursor = Cursors.Arrow;
		}
		public SketchCursors GetCurrentCursor()
		{
			return this._currentCursor;
		}
		#endregion

		#region Get
		public void GetDPI(out float dpiX, out float dpiY)
		{
			// Always reports 96 by 96, whatever the display's real setting.
			dpiX = 96.0f;
			dpiY = 96.0f;
		}
		public void MeasureString(System.String text, bool isBold, out float width, out float height)
		{
			width = 0;
			height = 0;
		}
		public Sketch.Sys.Rect PadRectSketch
		{
			get
			{
				// Uses LayoutRoot's laid-out size, which is 0 by 0 before the first layout pass.
				double height = this.LayoutRoot.ActualHeight;
				double width = this.LayoutRoot.ActualWidth;
				return new Sketch.Sys.Rect(0, 0, width, height);
			}
		}
		public long HighlightID { get; set; }
		public int PadWidth
		{
			get
			{
				// Truncated to int; it follows the size set by OnSizeChanged once layout has run.
				return (int)this._bgCanvas.ActualWidth;
			}
		}
		public int PadHeight
		{
			get
			{
				return (int)this._bgCanvas.ActualHeight;
			}
		}
		public void OnSizeChanged(int width, int height)
		{
			// A negative width or height is clamped to 0 because WPF rejects negative Width and
			// Height values.
			if (width < 0)
			{
				width = 0;
			}
			if (height < 0)
			{
				height = 0;
			}
			// All five canvases get the same size. Only the three drawing canvases are clipped to
			// it, so drawing beyond the pad is cut off. Example: (-5, 300) becomes a 0 by 300
			// rectangle.
			System.Windows.Rect rect = new System.Windows.Rect(0, 0, width, height);
			this._bgCanvas.Width = width;
			this._bgCanvas.Height = height;
			this._clipBG.Rect = rect;

			this._bgGridCanvas.Width = width;
			this._bgGridCanvas.Height = height;
			this._clipBGGrid.Rect = rect;

			this._opCanvas.Width = width;
			this._opCanvas.Height = height;
			this._clipOP.Rect = rect;

			this._toolTipCanvas.Width = width;
			this._toolTipCanvas.Height = height;

			this._cursorCanvas.Width = width;
			this._cursorCanvas.Height = height;
		}
		#endregion
	}
}
