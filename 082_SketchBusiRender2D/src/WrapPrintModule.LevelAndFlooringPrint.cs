/*
 * Renders a level, a page of flooring material, or a roof report through a 2D render engine for
 * printing. The level and roof paths borrow the document's default level print view. They snapshot
 * it into a temporary view, change its flags and projection, draw, then copy the snapshot back, so
 * the changes they make to that shared view are undone at the end. SetPrintScale turns a bounding
 * rectangle into a font size, a projection and a page tiling. AdjustZoomForTextAnnotations can
 * call it again through a delegate when label text spills outside the drawing bounds. Level and
 * roof prints also append room and roof-face label positions and variable values to a
 * caller-supplied XML document through UpdateScopeLabelText.
 */
using System;
using System.Collections.Generic;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;

namespace Sketch.Busi.Render2D

{
	public partial class WrapPrintModule : IPrint
	{

		/// <summary>
		/// Prints one level into clipRect. A displayFlags of zero keeps the view's own flags and
		/// uses plan mode, while a nonzero value copies the listed flags from displayFlags. When
		/// both or neither of types and sketchObjects are given, the whole level's bounds frame the
		/// print; otherwise only the matching children or the listed objects do. pageCount comes
		/// from SetPrintScale, which leaves it 0 when printScale is not positive.
		/// </summary>
		public void PrintLevelToDisplay(Document pDoc, RenderBase2d engine, Rect clipRect, SktID levelID, uint displayFlags, double scale, double printScale, bool multiPage, out uint pageCount, uint pageNum, bool aciMode, LevelPrintData pLevData, ref System.Xml.Linq.XDocument scopeData, bool forReport, TypeIDs types, SktIDs sketchObjects)
		{
			// The out parameter is assigned first so every early return below leaves it at 0.
			pageCount = 0;
			// dp.view below is this same object, so every flag and projection change is made on
			// the document's print view and must be undone from saveView.
			View view = pDoc.GetDefaultLevelPrintView();
			if(view == null)
				return;

			// if doing overview, draw it last in a separate working view
			bool doOverview = ((view.IsDisplayFlagOn((uint)EDisplayFlags.eOverviewOption)) && ((displayFlags == 0) || (SktMath.IsFlagOn(displayFlags, (uint)EDisplayFlags.eOverviewOption))));

			Level pLevel = pDoc.GetLevelByID(levelID);
			if(pLevel == null)
				return;

			// Set only when the internal working view is an elevation of a wall; Tinv, T and
			// surface then hold what is needed to transform that wall's objects back after
			// drawing.
			WallBase elevationEditWall = null;		// wall elevation edit in workspace printing

			View saveView;
			Transform Tinv = new Transform();
			Transform T = new Transform();

			int surface = 0;

			// Snapshot of the print view taken before any change; it is restored at the end with
			// CopyFromKeepIDs so the view keeps its IDs.
			saveView = pDoc.Manager.CreateTempObject<View>();
			saveView.CopyFromKeepIDs(view);

			View pWorkingView = pDoc.GetView("--Internal Working View--");
			if (pWorkingView != null && (pWorkingView.Type == View.ViewType.Elevation))
			{
				Base pBase = pDoc.GetByID<Base>(pWorkingView.ElevationWallID);
				if (pBase != null && pBase.IsA(TypeID.WallBase))
				{
					elevationEditWall = (WallBase)pBase;
					surface = pWorkingView.ElevationWallSurface;

					// wall elevation edit in workspace printing
					elevationEditWall.ViewedInElevation = false;
					// Fills both transforms for the chosen surface; T is applied now and Tinv is
					// applied at the end to reverse it.
					elevationEditWall.GetElevationTransforms(Tinv, T, surface);
					elevationEditWall.TransformElevationObjects(T, surface, true);
				}
			}

			Measurements measurements = new Measurements();
			// Plan option is passed only when displayFlags is zero; a nonzero displayFlags passes
			// 0 here.
			DisplayParams dp = new DisplayParams((displayFlags == 0) ? (uint)EDisplayFlags.ePlanOption : (uint)0, view, engine);
			dp.ForReport = forReport;

			SktIDs pathToRecord = pLevel.GetPathIDs();
			// Points the view at this level's path; the same path is used below to fetch the
			// object whose measurements are drawn.
			dp.view.SetCurrent(pathToRecord);

			// turn off what we don't want on
			dp.view.SetDisplayFlag((uint)EDisplayFlags.eMouseHighlight, false);
			// Both flags are forced off here, but eRenderIn3DText is turned back on by the copy
			// below when displayFlags carries it.
			dp.view.SetDisplayFlag((uint)EDisplayFlags.eRenderIn3DText, false);
			// If doing printing, need to match options established from view of current file..
			// otherwise printing will not agree with display on screen
			if(displayFlags != 0)
			{
				dp.view.SetDisplayFlag((uint)EDisplayFlags.eRoomNames, SktMath.IsFlagOn(displayFlags, (uint)EDisplayFlags.eRoomNames));
				dp.view.SetDisplayFlag((uint)EDisplayFlags.eMeasurements, SktMath.IsFlagOn(displayFlags, (uint)EDisplayFlags.eMeasurements));
				dp.view.SetDisplayFlag((uint)EDisplayFlags.eObjectLighting, SktMath.IsFlagOn(displayFlags, (uint)EDisplayFlags.eObjectLighting));
				dp.view.SetDisplayFlag((uint)EDisplayFlags.eNotAppearInPrint, SktMath.IsFlagOn(displayFlags, (uint)EDisplayFlags.eNotAppearInPrint));
				dp.view.SetDisplayFlag((uint)EDisplayFlags.eRoomLabels, SktMath.IsFlagOn(displayFlags, (uint)EDisplayFlags.eRoomLabels));
				dp.view.SetDisplayFlag((uint)EDisplayFlags.eRenderIn3DText, SktMath.IsFlagOn(displayFlags, (uint)EDisplayFlags.eRenderIn3DText));
				dp.view.SetDisplayFlag((uint)EDisplayFlags.eForceElevation, SktMath.IsFlagOn(displayFlags, (uint)EDisplayFlags.eForceElevation));
				dp.view.SetDisplayFlag((uint)EDisplayFlags.eROOF_HIDE_PRINT, SktMath.IsFlagOn(displayFlags, (uint)EDisplayFlags.eROOF_HIDE_PRINT));
				dp.view.SetDisplayFlag((uint)EDisplayFlags.eSharedWalls, SktMath.IsFlagOn(displayFlags, (uint)EDisplayFlags.eSharedWalls));
				dp.view.SetDisplayFlag((uint)EDisplayFlags.eRenameAdj_Int_Walls, SktMath.IsFlagOn(displayFlags, (uint)EDisplayFlags.eRenameAdj_Int_Walls));
				dp.view.SetDisplayFlag((uint)EDisplayFlags.eRenameAdj_Ext_Walls, SktMath.IsFlagOn(displayFlags, (uint)EDisplayFlags.eRenameAdj_Ext_Walls));
				dp.view.SetDisplayFlag((uint)EDisplayFlags.eSurfaceLabelsOn, SktMath.IsFlagOn(displayFlags, (uint)EDisplayFlags.eSurfaceLabelsOn));
				dp.view.SetDisplayFlag((uint)EDisplayFlags.eSurfaceLabelsStagger, SktMath.IsFlagOn(displayFlags, (uint)EDisplayFlags.eSurfaceLabelsStagger));
				dp.view.SetDisplayFlag((uint)EDisplayFlags.eRegionLabelsOn, SktMath.IsFlagOn(displayFlags, (uint)EDisplayFlags.eRegionLabelsOn));
				dp.view.SetDisplayFlag((uint)EDisplayFlags.eRegionLabelsStagger, SktMath.IsFlagOn(displayFlags, (uint)EDisplayFlags.eRegionLabelsStagger));
				dp.view.SetDisplayFlag((uint)EDisplayFlags.eForceSurfaceLabels, SktMath.IsFlagOn(displayFlags, (uint)EDisplayFlags.eForceSurfaceLabels));
			}
			if(forReport)
			{
				// For reports, the room-label-with-scope selective flag takes the value of the
				// view's extended room-labels-with-scope flag.
				dp.view.SetSelectiveViewFlag((uint)SelectiveDisplayFlags.eRmLabelWithScope, dp.view.IsExtDisplayFlagOn((uint)EExtDisplayFlags.eRoomLabelsWithScope));
			}


			int dpiX, dpiY;
			// Pixels per inch come from the output engine, not the screen; SetPrintScale sets them
			// again from the same values.
			engine.GetDPI(out dpiX, out dpiY);

			dp.view.PixelsPerInchX = (uint)dpiX;
			dp.view.PixelsPerInchY = (uint)dpiY;

			// Corners start inverted (Max, Min) so the first GetBoundingCube call sets both; if
			// nothing is measured they stay inverted.
			PointD pointMin = PointD.Max;
			PointD pointMax = PointD.Min;

			Bases arrObj = new Bases();

			// True when both filters are null or both are non-null; in either case the whole level
			// is measured.
			if((types == null) == (sketchObjects == null))
			{
				pLevel.GetBoundingCube(ref pointMin, ref pointMax, dp);
			} else if(types != null)
			{
				pLevel.GetChildrenByType<Base>(types, arrObj, false);
				foreach(Base elem in arrObj)
				{
					elem.GetBoundingCube(ref pointMin, ref pointMax, dp);
				}
			} else
			{
				// IDs not found on the level are skipped.
				foreach(SktID id in sketchObjects)
				{
					var pObj = pLevel.GetByID<Base>(id);
					if(pObj != null)
					{
						pObj.GetBoundingCube(ref pointMin, ref pointMax, dp);
					}
				}
			}

			// SetProj takes top, left, bottom, right; this provisional projection and engine setup
			// are in place before the measurement bounds are gathered.
			dp.view.SetProj(pointMax.Y, pointMin.X, pointMin.Y, pointMax.X);
			dp.view.SetViewPort(clipRect, false);
			dp.view.ConfigureRenderEngine(dp.engine);

			// Measurement labels can lie outside the objects, so their bounds widen pointMin and
			// pointMax before the scale is chosen. The list is cleared because it is rebuilt for
			// drawing later.
			if(view.IsDisplayFlagOn((uint)EDisplayFlags.eMeasurements))
			{
				((Measurable)pDoc.GetObjByPath(pathToRecord)).GetMeasurements(measurements, uint.MaxValue, false);
				measurements.StandardInit();
				measurements.GetBoundingCube(ref pointMin, ref pointMax, dp);
				measurements.Clear();
			}

			// Fixes font size, projection and page count from the final bounds; the render engine
			// is reconfigured after each projection change.
			pageCount = SetPrintScale(dp, dpiX, dpiY, pointMin, pointMax, clipRect, scale, printScale, multiPage, pageNum);
			dp.view.ConfigureRenderEngine(dp.engine);
			// Captured by the delegate below, which stores the page count of any rescaling; it is
			// copied back only when the adjustment reports a change.
			uint adjustedPageCount = pageCount;

			var adjustZoomDeleg = new Action<PointD, PointD>((tLo, tHi) =>
			{
				adjustedPageCount = SetPrintScale(dp, dpiX, dpiY, tLo, tHi, clipRect, scale, printScale, multiPage, pageNum);
				return;
			});

			// When labels extend beyond the bounds, pointMin and pointMax grow and SetPrintScale
			// runs again, which can change the page count.
			if(AdjustZoomForTextAnnotations(pLevel, ref pointMin, ref pointMax, dp, adjustZoomDeleg))
			{
				pageCount = adjustedPageCount;
			}

			// The overview is switched off for the main drawing and drawn in its own pass further
			// down.
			dp.view.SetDisplayFlag((uint)EDisplayFlags.eOverviewOption, false);

			pDoc.PlanDisplay(dp);

			// Runs on every level print, so each call appends one more Root element to scopeData.
			UpdateScopeLabelText(dp, engine, pLevel, ref scopeData);

			if(pLevData != null)
				DrawLevelData(dp, pLevData);

			// Print Overview as last part of this print
			if((!aciMode) &&
				((pageNum == pageCount) || (!multiPage)) && (doOverview))
			{
				// The overview pass runs only outside aciMode, on the last page of a multi-page
				// print or on a single-page print. IsWorkingView is set for this pass and then
				// restored.
				bool saveWorkingView = dp.view.IsWorkingView;
				dp.view.IsWorkingView = true;
				dp.view.SetDisplayFlag((uint)EDisplayFlags.eOverviewOption, true);
				dp.view.PlanDisplay(dp);
				dp.view.IsWorkingView = saveWorkingView;
			}

			// draw measurements last so that they are not clipped
			if(view.IsDisplayFlagOn((uint)EDisplayFlags.eMeasurements))
			{
				((Measurable)pDoc.GetObjByPath(pathToRecord)).GetMeasurements(measurements, uint.MaxValue, false);
				measurements.StandardInit();
				// In aciMode the measurements are drawn as text only.
				if(aciMode)
					measurements.SetTextOnly(true);
				measurements.Display(dp);
				measurements.Clear();
			}

			// Undoes all changes to the print view; it comes after every draw call that reads
			// dp.view.
			view.CopyFromKeepIDs(saveView);

			// wall elevation edit in workspace printing
			if(elevationEditWall != null)
			{
				// Reverses the elevation transform applied at the start, using Tinv and the false
				// flag.
				elevationEditWall.ViewedInElevation = true;
				elevationEditWall.TransformElevationObjects(Tinv, surface, false);
			}

			// Finish is called once, after the main plan, the overview and the measurements are
			// drawn.
			dp.engine.Finish();
		}


		// lo and hi => the original projected bounding rectangle
		// Returns true if a more appropriate bounding rectangle was found
		// (i.e. text of some annotation might extend beyond the original bounding rect),
		// and was set using the adjustZoom functor.
		public bool AdjustZoomForTextAnnotations(Level pLevel, ref PointD lo, ref PointD hi, DisplayParams dp, Action<PointD, PointD> adjustZoom)
		{
			// Collects the level's labels, keeps the non-roof ones, and grows lo and hi to contain
			// their text in at most three passes. Each pass pushes an overflowing side out by 1.33
			// times its overflow: with lo.X = 100 and text reaching X = 70, the new lo.X is 100 -
			// 1.33 * 30 = 60.1. After each change the view is rescaled and reconfigured, so the
			// next pass measures the labels under the new settings.
			var allLabels = new Lbls();
			pLevel.GetChildrenByType<Lbl>(TypeID.Lbl, allLabels);

			// With no labels, or only roof annotations, the bounds are left untouched and false is
			// returned.
			if(allLabels.Count <= 0)
			{
				return false;
			}

			// Only care about the room/floor labels in this level.
			var primaryLabels = new Lbls();
			foreach(var lbl in allLabels)
			{
				if(!lbl.IsRoofAnnotation)
				{
					primaryLabels.Add(lbl);
				}
			}

			if(primaryLabels.Count <= 0)
			{
				return false;
			}

			// cap iterations at 3
			// this way, if we just keep adjusting the lo hi for zoom, we won't keep looping forever
			var adjusted = false;

			for(var i = 0; i < 3; ++i)
			{
				// Extents are reset to inverted corners on each pass, so a pass measures only the
				// current label bounds.
				var text_extents_lo = PointD.Max;
				var text_extents_hi = PointD.Min;

				foreach(var label in primaryLabels)
				{
					label.GetBoundingCube(ref text_extents_lo, ref text_extents_hi, dp);
				}

				var changed = false;
				
				// change the lo left/bottom if the original doesn't contain all the text bounds
				var lo_x = lo.X;
				if(text_extents_lo.X < lo.X)
				{
					lo_x = lo.X - (1.33 * (lo.X - text_extents_lo.X));
					changed = true;
				}

				var lo_y = lo.Y;
				if(text_extents_lo.Y < lo.Y)
				{
					lo_y = lo.Y - (1.33 * (lo.Y - text_extents_lo.Y));
					changed = true;
				}

				var new_lo = new PointD(lo_x, lo_y, lo.Z);

				// change the hi right/top if the original doesn't contain all the text bounds
				var hi_x = hi.X;
				if(text_extents_hi.X > hi.X)
				{
					hi_x = hi.X + (1.33 * (text_extents_hi.X - hi.X));
					changed = true;
				}

				var hi_y = hi.Y;
				if(text_extents_hi.Y > hi.Y)
				{
					hi_y = hi.Y + (1.33 * (text_extents_hi.Y - hi.Y));
					changed = true;
				}

				var new_hi = new PointD(hi_x, hi_y, lo.Z);
				
				// no changes? all the text bounds fit in the original bounds!
				// no need to adjust
				if(!changed)
				{
					// Stops early once every label fits; otherwise the loop ends after three
					// passes even if text still overflows.
					break;
				}

				adjusted = true;
				lo = new_lo;
				hi = new_hi;
				// The callback rescales the view for the new bounds, and ConfigureRenderEngine
				// must follow so the next pass measures against the new projection.
				adjustZoom(lo, hi);
				dp.view.ConfigureRenderEngine(dp.engine);
			}

			if(adjusted)
			{
				return true;
			}

			return false;
		}


		/// <summary>
		/// Both counts come from a fresh CoverFloorDisplayPrinter, so no state is kept between
		/// calls.
		/// </summary>
		public int PrintFlooringGetNumPagesMaterial(Document pDoc, int materialIndex, int feetPerPage, bool forReport)
		{
			var coverFloorDisplayPrinter = new CoverFloorDisplayPrinter();
			return coverFloorDisplayPrinter.PrintCarpetGetNumPagesForMaterial(pDoc, materialIndex, feetPerPage, forReport);
		}


		public int PrintFlooringGetNumMaterials(Document pDoc)
		{
			var coverFloorDisplayPrinter = new CoverFloorDisplayPrinter();
			return coverFloorDisplayPrinter.PrintCarpetGetNumMaterials(pDoc);
		}


		/// <summary>
		/// Prints one page of a flooring material strip. Page pageNum starts along X at pageNum
		/// times the per-page length, shifted further in report mode, and spans Y from minus the
		/// material width up to 0.
		/// </summary>
		public void PrintFlooring(Document pDoc, RenderBase2d engine, Rect clipRect, bool forReport, int materialIndex, int pageNum, double scale, int feetPerPage)
		{
			if(pDoc == null)
			{
				return;
			}

			var doc = pDoc;

			// The printing code seems to use the doc's current selected view. If this doesn't exist it bails.
			// To work around that we'll copy the printable and stuff it in as current.
			var view = doc.GetDefaultLevelPrintView();
			if(view == null)
			{
				return;
			}

			// The temporary copy gets new IDs and is added to the document, so drawing goes
			// through it and leaves the default print view unchanged; it is deleted after drawing.
			var copyView = doc.Manager.CreateTempObject<View>();
			doc.AddChild(copyView);
			copyView.CopyFromWithNewIDs(view);
			view = copyView;

			var dp = new DisplayParams((uint)EDisplayFlags.ePlanOption, view, engine);
			var coverFloorDisplayPrinter = new CoverFloorDisplayPrinter();
			// The printer converts feetPerPage into the drawing length per page, in the same units
			// as tearPos.
			var feetToDraw = coverFloorDisplayPrinter.FeetPerPage(feetPerPage);
			// Page 0 starts at X = 0, and page 2 starts at 2 * feetToDraw, plus 2 *
			// X_CUT_NORMAL_ADJUST_SKU in report mode.
			var tearPos = pageNum * feetToDraw;
			if(forReport)
			{
				tearPos += X_CUT_NORMAL_ADJUST_SKU * pageNum;
			}

			var matGroupSketchObject = coverFloorDisplayPrinter.GetMaterialGroupSketchObject(pDoc, materialIndex);
			// Strip height is the material group's width when the group exists; otherwise it is
			// the printer's maximum roll height.
			var overallWidth = matGroupSketchObject != null && matGroupSketchObject.Group != null ? matGroupSketchObject.Group.GetMaterialWidth() : coverFloorDisplayPrinter.MaxRollHeight();
			var lo = new PointD(tearPos, 0, 0);
			var hi = PointD.Origin;
			// Border applied in X only; its Y and Z are zero.
			var idealBorder = new PointD(1524.0, 0.0, 0.0);
			lo = lo.Subtract(idealBorder);		// Left border
			lo = new PointD(lo.X, -overallWidth, lo.Z);
			// hi.X becomes lo.X + feetToDraw before the border is added. With tearPos T and border
			// B, the window runs from T - B to T + feetToDraw.
			hi = new PointD(lo.X + feetToDraw, hi.Y, hi.Z);
			hi = hi.Add(idealBorder);		// Right border
			dp.view.SetViewPort(clipRect, false);
			dp.view.ZoomTo(new BoundingCube(lo, hi), true);
			// Base font size scales with scale, by the same rule SetPrintScale uses.
			var baseSize = scale * dp.view.GetFontPoints(SKT_FONT_SIZE.SKT_TINY_FONT, false);
			dp.view.BaseFontPoints = SktMath.RoundDoubleToInt(baseSize);
			int dpi_x;
			int dpi_y;
			engine.GetDPI(out dpi_x, out dpi_y);
			dp.view.PixelsPerInchX = (uint)dpi_x;
			dp.view.PixelsPerInchY = (uint)dpi_y;
			dp.view.ConfigureRenderEngine(dp.engine);
			dp.view.SetDisplayFlag((uint)EDisplayFlags.eMouseHighlight, false);
			// Tear marks are drawn only for reports, and DrawTear skips tearPos of zero or less,
			// so page 0 gets none.
			if(forReport)
			{
				DrawTear(dp, tearPos);
			}

			coverFloorDisplayPrinter.PrintCarpet(doc, dp, materialIndex, forReport);
			// The engine is finished before the temporary view is removed from the document.
			dp.engine.Finish();

			// Get rid of our print surrogate view.
			doc.DeleteChild(dp.view);
		}

		/// <summary>
		/// Draws a broken vertical yellow line at X = tearPos, starting from the projection top and
		/// going down. Each dash and each gap is one twentieth of the projection height. The pen
		/// color is restored afterwards.
		/// </summary>
		void DrawTear(DisplayParams dp, double tearPos)
		{
			if(dp == null || dp.view == null)
				return;

			if(tearPos > 0.0)
			{
				int origColor = dp.engine.GetPenColor();
				dp.engine.SetPenColor(SysCore.STDCOLOR_YELLOW);
				var projHeight = dp.view.GetProjTop() - dp.view.GetProjBottom();
				var staggerDelta = projHeight / 20.0;
				var hi = new PointD(tearPos, dp.view.GetProjTop(), 0.0);
				for(var i = 0; i < LOW_RES_FONT_SIZE; ++i)
				{
					var lo = new PointD(tearPos, hi.Y - staggerDelta, 0.0);
					dp.engine.Line(lo, hi);
					// The next dash starts one gap below the end of this one.
					hi = new PointD(lo.X, lo.Y - staggerDelta, 0.0);
				}
				dp.engine.SetPenColor(origColor);
			}
		}

		/// <summary>
		/// Prints a roof report for one level, framed on its StdRoof2 roofs or, when there are
		/// none, on the group's roof wireframes. It passes printScale 0 to SetPrintScale, which
		/// selects fit-to-page, so pageCount always ends as 0.
		/// </summary>
		public void PrintRoofReport(Document pDoc, RenderBase2d engine, Rect clipRect, double clipRectScale, SktID levelID, RoofGroupAnnotationInfo group, RoofReportParams rpParams, out uint pageCount, uint pageNum, ref System.Xml.Linq.XDocument scopeData)
		{
			pageCount = 0;
			if(pDoc == null)
				return;
			View view;
			View saveView;
			view = pDoc.GetDefaultLevelPrintView();
			if(view == null)
				return;
			Level pLevel = pDoc.GetLevelByID(levelID);
			if(pLevel == null)
				return;

			// Save off printable
			saveView = pDoc.Manager.CreateTempObject<View>();
			saveView.CopyFromKeepIDs(view);

			DisplayParams dp = new DisplayParams((uint)EDisplayFlags.ePlanOption, view, engine);

			dp.roofReportParams = rpParams;
			dp.roofReportParams._PIImported = pLevel.IsPiImported;

			// Settings
			var pathToRecord = pLevel.GetPathIDs();
			dp.view.SetCurrent(pathToRecord);
			dp.view.SetDisplayFlag((uint)EDisplayFlags.eMouseHighlight, false);
			dp.view.SetDisplayFlag((uint)EDisplayFlags.eRenderIn3DText, false);
			dp.view.SetDisplayFlag((uint)EDisplayFlags.eSurfaceLabelsStagger, false);

			// Get roof objects
			StdRoof2s sRoofs = new StdRoof2s();
			pLevel.GetChildrenByType<StdRoof2>(TypeID.StdRoof2, sRoofs);
			PointD min = PointD.Max;
			PointD max = PointD.Min;
			foreach(var roof in sRoofs)
				roof.GetBoundingCube(ref min, ref max, dp);

			// No StdRoof2, get what we can from the wireframes of the group
			var roofWireFrame2s = new List<RoofWireFrame2>();
			// Wireframes are gathered only when no StdRoof2 exists; otherwise the list stays empty
			// and is passed empty to RoofReportDisplay.
			if(sRoofs.Count < 1)
				GetWireFramesByID(roofWireFrame2s, pLevel, group);
			foreach(var roofWireFrame2 in roofWireFrame2s)
				roofWireFrame2.GetBoundingCube(ref min, ref max, dp);

			// Add small buffer
			var buffer = 1524.0;
			// Pads the bounds by the buffer on all four sides.
			min = new PointD(min.X - buffer, min.Y - buffer, min.Z);
			max = new PointD(max.X + buffer, max.Y + buffer, max.Z);
			var diff = max - min;
			var diffMax = Math.Max(diff.X, diff.Y);

			// For a group that is not the main structure, a frame smaller than BiggestDimension is
			// replaced by a square of that size around the same center. For example, min (0,0) and
			// max (4000,2000) give diffMax 4000, and BiggestDimension 6000 yields min
			// (-1000,-2000) and max (5000,4000).
			if(group != null)
			{
				if(group.MainStructure == false)
				{
					if(group.BiggestDimension > 0)
					{
						if(group.BiggestDimension > diffMax)
						{
							// Center the rect
							var center = (min + max) * 0.5;
							min = new PointD(center.X - (group.BiggestDimension * 0.5), center.Y - (group.BiggestDimension * 0.5), min.Z);
							max = new PointD(center.X + (group.BiggestDimension * 0.5), center.Y + (group.BiggestDimension * 0.5), max.Z);
						}
					}
				}
			}

			dp.view.SetProj(max.Y, min.X, min.Y, max.X);
			dp.view.SetViewPort(clipRect, false);
			dp.view.ConfigureRenderEngine(dp.engine);

			int dpiX, dpiY;
			engine.GetDPI(out dpiX, out dpiY);
			// Scale 1 and printScale 0 select fit-to-page on a single page.
			pageCount = SetPrintScale(dp, dpiX, dpiY, min, max, clipRect, 1.00, 0, false, 1);
			dp.view.ConfigureRenderEngine(dp.engine);
			dp.view.SetDisplayFlag((uint)EDisplayFlags.eOverviewOption, false);
			// MinFontPoints grows with clipRectScale: 6 points at scale 1, 12 at scale 2.
			dp.view.MinFontPoints = (int)(6.0 * clipRectScale);

			RoofReportDisplay(dp, pLevel, sRoofs, roofWireFrame2s);

			// Custom compass.
			if(dp.roofReportParams._customCompass == true)
				CalculateAndDrawCompassCustom(dp, pLevel, clipRect, 6.0, 0);

			UpdateScopeLabelText(dp, engine, pLevel, ref scopeData);

			// Restores the print view before the engine is finished.
			view.CopyFromKeepIDs(saveView);

			dp.engine.Finish();
		}


		/// <summary>
		/// Adds wireframes to toadd. When group is null, all wireframes on the level are added.
		/// Otherwise only those whose ID is among the group's roof IDs are added, and none when the
		/// group has no IDs.
		/// </summary>
		static void GetWireFramesByID(List<RoofWireFrame2> toadd, Level pLevel, RoofGroupAnnotationInfo group)
		{
			if(pLevel == null || toadd == null)
				return;

			var all = new List<RoofWireFrame2>();
			pLevel.GetObjsByType<RoofWireFrame2>(TypeID.RoofWireFrame2, all);
			if(group != null)
			{
				var IDs = group.GetRoofIDs();

				if(IDs != null && IDs.Length > 0)
				{
					// The IDs are copied into a list for the Contains lookups below.
					var IDMap = new List<SktID>();
					foreach(var a in IDs)
						IDMap.Add(a);

					foreach(var a in all)
					{
						if(IDMap.Contains(a.ID))
							toadd.Add(a);
					}
				}
			}
			else
				toadd.AddRange(all);
		}

		/// <summary>
		/// Draws each room's area polygons filled with a gray pen, dashed line style and
		/// quarter-width lines, and puts a letter code at each polygon's center. Only the line
		/// style is restored afterwards; the font, line width and pen color stay as set.
		/// </summary>
		static void DrawLevelData(DisplayParams dp, LevelPrintData pLevData)
		{
			var origStyle = dp.engine.GetLineStyle();
			var fontName = "Arial";

			dp.engine.SetFont(fontName, dp.view.GetFontPoints(SKT_FONT_SIZE.SKT_TINY_FONT, false), RenderFontStyle.REGULAR, 0.0);
			dp.engine.SetLineWidth(1.0 / 4.0);
			dp.engine.SetLineStyle(RenderLineStyle.RLS_DASH);
			dp.engine.SetPenColor(SysCore.STDCOLOR_GRAY);

			// id counts polygons across all rooms, so the codes continue from one room to the
			// next.
			int id = 0;
			for(int i = 0, count = pLevData.Rooms.Count; i < count; i++)
			{
				var data = pLevData.Rooms[i];
				// Only the first DisplayCount polygons of each room are drawn.
				for(int j = 0, displayCount = data.DisplayCount; j < displayCount; j++)
				{
					var scaledPoly = data.AreaPolys[j];
					dp.engine.Polygon(scaledPoly, RenderFillType.RFT_FILL);
					// ids 0 to 25 give A to Z. From 26 on, id / 26 is appended, so id 26 is A1 and
					// id 53 is B2.
					char letter = (char)((id % 26) + 'A');
					var str = char.ToString(letter);
					if(id >= 26)
					{
						int num = id / 26;
						str = string.Format("{0}{1}", str, num);			// Special case, only add 26s
					}
					var center = scaledPoly.GetCenterPoint();
					double midX;
					double midY;
					dp.engine.Text(str, center, out midX, out midY, SK_TEXT_JUSTIFY.SK_TEXT_CENTER);
					id++;
				}
			}
			// Restore line style, etc.
			dp.engine.SetLineStyle(origStyle);
		}

		/// <summary>
		/// Sets font size, resolution, viewport and projection for the bounds lo and hi. A
		/// printScale of zero or less fits the bounds to one page and returns 0. A positive
		/// printScale draws at that scale. With multiPage and a drawing larger than the clip, it
		/// tiles the drawing, places the projection on tile pageNum (counted from 1) and returns
		/// the tile count; otherwise it centers the drawing and returns 1.
		/// </summary>
		static uint SetPrintScale(DisplayParams dp, int dpiX, int dpiY, PointD lo, PointD hi, Rect clipRect, double scale, double printScale, bool multiPage, uint pageNum)
		{
			uint pageCount = 0;

			// set font size  
			// first reset the baseFontPoints, and then ask for the font size.
			double baseSize = scale * dp.view.GetFontPoints(SKT_FONT_SIZE.SKT_TINY_FONT, false);
			// The font size is rounded to a whole number of points.
			dp.view.BaseFontPoints = SktMath.RoundDoubleToInt(baseSize);

			// set pixels per inch to the resolution of the printer,
			// not the screen!!!
			dp.view.PixelsPerInchX = (uint)dpiX;
			dp.view.PixelsPerInchY = (uint)dpiY;

			bool useScale = (printScale > 0.0);
			if(useScale)
				dp.view.PrintScale = printScale;
			// The second argument tells the viewport whether a fixed print scale is in force.
			dp.view.SetViewPort(clipRect, useScale);
			dp.view.SetProj(hi.Y, lo.X, lo.Y, hi.X);

			// If not using print view print scale, fit to the page.
			if(!useScale)
			{
				dp.view.ZoomTo(new BoundingCube(lo, hi));
			}
			else
			{
				// Otherwise kind of a zoom fit, but to print scale
				var useZoomFit = false;
				var dx = hi.Y - lo.Y;
				var dy = hi.X - lo.X;
				var printWidthPixels = SysCore.SKUToPixels(dx, dpiX, printScale);
				var printHeightPixels = SysCore.SKUToPixels(dy, dpiX, printScale);

				if(multiPage && ((printWidthPixels > clipRect.Height) || (printHeightPixels > clipRect.Width)))
				{
					// Each tile count is the whole-page quotient plus one: 2500 px against a 1000
					// px clip width gives 3 pages across, and 1500 px against a 1000 px clip
					// height gives 2 rows, so pageCount is 6.
					int pagesInWidth = ((int)printHeightPixels / (int)clipRect.Width) + 1;
					int pagesInHeight = ((int)printWidthPixels / (int)clipRect.Height) + 1;
					pageCount = (uint)(pagesInWidth * pagesInHeight);

					// Pages are laid out row by row: pageNum 5 with 3 pages across is index 4,
					// which is column 1, row 1.
					int pageIndex = (int)pageNum - 1;
					int pageCol = pageIndex % pagesInWidth;
					int pageRow = pageIndex / pagesInWidth;

					var clipWidthSku = SysCore.PixelsToSKU((int)clipRect.Width, dpiX, printScale);
					var clipHeightSku = SysCore.PixelsToSKU((int)clipRect.Height, dpiX, printScale);

					var totalProjWidth = (int)(clipWidthSku * pagesInWidth);
					var totalProjHeight = (int)(clipHeightSku * pagesInHeight);

					// Each offset steps one clip size per column or row, minus half of the tiled
					// area's surplus over the drawing, which centers the drawing across all the
					// tiles.
					var left = (int)((clipWidthSku * pageCol) - ((totalProjWidth - dy) / 2.0));
					var top = (int)((clipHeightSku * pageRow) - ((totalProjHeight - dx) / 2.0));

					// Moves the projection's top-left corner to this tile.
					dp.view.SetProjTopLeft(hi.Y - top, lo.X + left);

				}
				else
				{
					// Reached when the drawing fits on one page or multiPage is off: one page,
					// centered on the bounds.
					pageCount = 1;
					useZoomFit = true;
				}

				// Center when it fits on one page
				if(useZoomFit)
				{
					// Center proj on level.
					var center = PointD.GetMidPoint(lo, hi);
					dp.view.SetProjCenter(center);
				}

				// Redo zoom change just in case
				dp.view.SetZoom(1.0, !useZoomFit);
			}

			// Still 0 in fit-to-page mode.
			return pageCount;
		}

		/// <summary>
		/// Appends one Root element that lists each room and each roof face. Each entry holds its
		/// group ID and name, a type, a display name, its label position projected through the
		/// print engine, and the variables available at that position. A null scopeData is replaced
		/// with a new document. An XDocument holds only one root element, so a document that
		/// already has one cannot take another.
		/// </summary>
		public void UpdateScopeLabelText(DisplayParams dp, RenderBase2d prtEngine, Level pLevel, ref System.Xml.Linq.XDocument scopeData)
		{
			var rms = new List<Room>(pLevel.GetRooms(true));

			if(scopeData == null)
			{
				scopeData = new System.Xml.Linq.XDocument();
			}
			System.Xml.Linq.XElement rainMan = new System.Xml.Linq.XElement("Root");

			foreach(var item in rms)
			{
				var pos = item.GetAutoLabelPosition();
				// Projected through the print engine, so X and Y follow the projection in force
				// when this method runs.
				var screenPos = prtEngine.Project(pos);
				var varEle = new System.Xml.Linq.XElement("Vars");
				var vars = new VariableRefs();
				item.GetVariableCandidates(dp, pos, vars, false, false);
				foreach(var varRef in vars)
				{
					AddVarToList(varEle, item, varRef);
				}
				var dataForRoom = new System.Xml.Linq.XElement("Room", new System.Xml.Linq.XElement("GroupID", item.GetGroup().GrpID.ToString()),
												new System.Xml.Linq.XElement("GroupName", item.GetGroup().Name), new System.Xml.Linq.XElement("Type", "Room"),
												new System.Xml.Linq.XElement("Name", item.GetLabel().Text), new System.Xml.Linq.XElement("X", screenPos.X.ToString()),
												new System.Xml.Linq.XElement("Y", screenPos.Y.ToString()), new System.Xml.Linq.XElement(varEle));
				rainMan.Add(dataForRoom);
			}

			var roofs = new StdRoof2s();
			pLevel.GetChildrenByType<StdRoof2>(TypeID.StdRoof2, roofs);
			foreach(var roof in roofs)
			{
				var varsForRoof = new VariableRefs();
				var roofFaces = roof.GetFaces();
				foreach(var face in roofFaces)
				{
					var facePos = face.labelPos;
					var prjFacePos = prtEngine.Project(facePos);
					var varEle = new System.Xml.Linq.XElement("Vars");
					// One VariableRefs list is reused for all faces, so it is cleared before each
					// face.
					varsForRoof.Clear();
					roof.GetVariableCandidates(dp, facePos, varsForRoof, false, false);
					foreach(var varRef in varsForRoof)
					{
						AddVarToList(varEle, roof, varRef);
					}

					var faceData = new System.Xml.Linq.XElement("Face", new System.Xml.Linq.XElement("GroupID", roof.GetGroup().GrpID.ToString()),
													new System.Xml.Linq.XElement("GroupName", roof.GetGroup().Name), new System.Xml.Linq.XElement("Type", "Face"),
													new System.Xml.Linq.XElement("Name", "F" + IDMethods.ConvertToString(face.GetFaceSharedID())), new System.Xml.Linq.XElement("X", prjFacePos.X.ToString()),
													new System.Xml.Linq.XElement("Y", prjFacePos.Y.ToString()), new System.Xml.Linq.XElement(varEle));
					rainMan.Add(faceData);
				}
			}

			scopeData.Add(rainMan);
		}

		/// <summary>
		/// Adds a Var element holding the variable name, with a nested VarValue element holding the
		/// value read from dim.
		/// </summary>
		public void AddVarToList(System.Xml.Linq.XElement ele, Dimensioned dim, VariableRef  varRef)
		{
			var varData = new System.Xml.Linq.XElement("Var", varRef.@var);

			double varValue;
			dim.GetVariable(varRef.@var, out varValue, null, true);
			var valData = new System.Xml.Linq.XElement("VarValue", varValue);
			varData.Add(valData);
			ele.Add(varData);
		}

	}

}
