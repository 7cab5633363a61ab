using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Sketch.Busi;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using static Sketch.UI.Logic.UiCore;

namespace Sketch.UI.Logic
{
	/// <summary>
	/// Edit operation that previews candidate roof outlines from the AI and the snap grid while the
	/// user hovers or drags, and commits the chosen one to the roof wire frame on mouse up.
	/// </summary>
	public class SkyNetPerimeterFinderOp : EditOp
	{
		private AnnoRectNew _annoRect;
		private ASV2PerimeterFinder _perimeterFinder;
		private RoofWireFrame _rwf;
		private List<LineSeg> _possibleLines;
		private List<LineSeg> _previewLines;
		private int _currentPreviewIndex = -1;
		private ASV2PerimeterFinderAI _ai;
		private ASV2PerimeterFinderSnapGrid _snapGrid;
		private List<List<LineSeg>> _possiblePerimeters;
		private PointD _currentMousePt;
		private PointD? _tabPt;
		private bool _tab;
		private PointD? _mouseDownPt;
		private int _curTipIdx;
		private List<string> _toolTips;

		/// <summary>
		///
		/// </summary>
		/// <param name="wc"></param>
		public SkyNetPerimeterFinderOp(WorkspaceController wc)
			: base(SKT_OP_ID.OP_SKY_NET_PERIMETER_FINDER, wc)
		{
		}

		/// <summary>
		/// If there is no aerial anno rect this returns before _snapGrid and _ai are created, so
		/// every handler checks them for null before use.
		/// </summary>
		public void Initialize()
		{
			_annoRect = _wc.GetAerialWorkingAnnoRect();
			if (_annoRect == null)
			{
				return;
			}

			_perimeterFinder = new ASV2PerimeterFinder(_annoRect);
			_rwf = GetRoofWireFrame(_wc);
			// The undo point is taken before the starting outline is written into the wire frame,
			// so undo can remove the generated outline.
			_wc.AddUndo();

			var boundingPolygon = _rwf.GetBoundingPolygon();
			if (boundingPolygon == null)
			{
				var isPerimeterNull = _perimeterFinder.IsPerimeterNull();
				var asv2Int = (AerialSketchInterface)_annoRect.ASV2Int;
				var resizedImageScale = _annoRect.ResizedImageScale;

				// The segmenter runs only when a perimeter already exists. Otherwise the anno
				// rect's initial perimeter is used as it is.
				if (!isPerimeterNull)
				{
					_perimeterFinder.CalculatePerimeterWithSegmenter(3, true, true, asv2Int.PerimeterKink);
				}

				var perimeterLineSegs = isPerimeterNull ? _annoRect.GetInitialPerimeterAsLineSegs() : _perimeterFinder.GetPerimeterAsLineSegs();
				// Only a computed perimeter is rescaled, and only when the resized image scale is
				// not 1. The initial perimeter is used unscaled.
				if (!SktMathExt.EQ1(resizedImageScale) && !isPerimeterNull)
				{
					asv2Int.ScaleLines(perimeterLineSegs);
				}

				perimeterLineSegs = _perimeterFinder.CleanupPerimeter(perimeterLineSegs);
				if (perimeterLineSegs != null)
				{
					foreach (var perimeterLine in perimeterLineSegs)
					{
						_rwf.AddLine(perimeterLine, -1, RoofWireLineType.Ridge);
					}
				}

				// The polygon is read again because the lines just added are what define it.
				boundingPolygon = _rwf.GetBoundingPolygon();
				_wc.SendUINotification(UINotification.INVALIDATE_ONLY);
			}

			boundingPolygon?.CoalesceColinearSidesXYDistanceMethod(true, 127.0); // 1 inch, as the roof-import callers (the one-argument form is in no version)

			// Create a snap grid and perimeter segmenter based on the RoofWireFrame's bounding polygon
			var perimeter = boundingPolygon.GetSides();
			_snapGrid = new ASV2PerimeterFinderSnapGrid(_annoRect, CreateSnapLines(perimeter));
			_ai = new ASV2PerimeterFinderAI(_annoRect, perimeter);

			_wc.GetDoc().SetModified(true);
			// This warms FilteredRoofLines on a background thread. Initialize returns without
			// waiting for it.
			new System.Threading.Thread(InitializeFilteredRoofLines) { Name = "InitializeThreshold" }.Start();
		}

		/// <summary>
		/// - Introduce additional lines to segment the perimeter
		/// - This will create additional "snap point" intersections
		/// </summary>
		/// <param name="perimeter"></param>
		/// <returns></returns>
		private List<LineSeg> CreateSnapLines(List<LineSeg> perimeter)
		{
			if (perimeter == null)
			{
				return new List<LineSeg>();
			}

			// Min starts at PointD.Max and max at PointD.Min, so the first vertex replaces both.
			var boundingCubeMin = PointD.Max;
			var boundingCubeMax = PointD.Min;
			// Only P0 of each side is examined. For sides chained end to end, that still visits
			// every vertex.
			foreach (LineSeg line in perimeter)
			{
				var point = line.P0;
				if (point.X < boundingCubeMin.X)
				{
					boundingCubeMin = new PointD(point.X, boundingCubeMin.Y);
				}

				if (point.X > boundingCubeMax.X)
				{
					boundingCubeMax = new PointD(point.X, boundingCubeMax.Y);
				}

				if (point.Y < boundingCubeMin.Y)
				{
					boundingCubeMin = new PointD(boundingCubeMin.X, point.Y);
				}

				if (point.Y > boundingCubeMax.Y)
				{
					boundingCubeMax = new PointD(boundingCubeMax.X, point.Y);
				}
			}

			PointD boundingCubeForOuterLinesMin;
			PointD boundingCubeForOuterLinesMax;
			if (_annoRect != null)
			{
				// Grab the Bounding Cube of the parent
				BoundingCube boundingCube = ((Base)_annoRect).GetBoundingCube();
				boundingCubeForOuterLinesMin = boundingCube.Lo;
				boundingCubeForOuterLinesMax = boundingCube.Hi;
			}
			else
			{
				// Calculate how much we will extend beyond the original perimeter
				double xExtension = 1.524E+06;
				double yExtension = 1.524E+06;

				double xMin = boundingCubeMin.X - xExtension;
				double yMin = boundingCubeMin.Y - yExtension;

				boundingCubeForOuterLinesMin = new PointD(xMin, yMin);

				double xMax = boundingCubeMax.X + xExtension;
				double yMax = boundingCubeMax.Y + yExtension;

				boundingCubeForOuterLinesMax = new PointD(xMax, yMax);
			}

			// Create a 1d grid of lines that are segmenting distances between the exterior and interior lines of the roof
			var snapLines = new List<LineSeg>(perimeter.Count);
			foreach (LineSeg perimeterLine in perimeter)
			{
				var p0 = perimeterLine.P0;
				var p1 = perimeterLine.P1;

				// If the y values are equal then the lines are horizontal
				if (SktMathExt.EQ(p0.Y, p1.Y))
				{
					// Create horizontal snap lines
					var l0 = new PointD(boundingCubeForOuterLinesMin.X, p0.Y);
					var l1 = new PointD(boundingCubeForOuterLinesMax.X, p0.Y);
					var ls = new LineSeg(l0, l1);
					snapLines.Add(ls);
				}

				// If the x values are equal then the lines are vertical
				if (SktMathExt.EQ(p0.X, p1.X))
				{
					// Create vertical snap lines
					var l0 = new PointD(p0.X, boundingCubeForOuterLinesMin.Y);
					var l1 = new PointD(p0.X, boundingCubeForOuterLinesMax.Y);
					var ls = new LineSeg(l0, l1);
					snapLines.Add(ls);
				}
			}

			// Create the vertical lines that span the most outer portion of the perimeter of the Roof
			var ovl0 = new PointD(boundingCubeMin.X, boundingCubeForOuterLinesMin.Y);
			var ovl1 = new PointD(boundingCubeMin.X, boundingCubeForOuterLinesMax.Y);
			snapLines.Add(new LineSeg(ovl0, ovl1));
			ovl0 = new PointD(boundingCubeMax.X, boundingCubeForOuterLinesMin.Y);
			ovl1 = new PointD(boundingCubeMax.X, boundingCubeForOuterLinesMax.Y);
			snapLines.Add(new LineSeg(ovl0, ovl1));

			// Create the horizontal lines that span the most outer portion of the perimeter of the Roof
			var ohl0 = new PointD(boundingCubeForOuterLinesMin.X, boundingCubeMin.Y);
			var ohl1 = new PointD(boundingCubeForOuterLinesMax.X, boundingCubeMin.Y);
			snapLines.Add(new LineSeg(ohl0, ohl1));
			ohl0 = new PointD(boundingCubeForOuterLinesMin.X, boundingCubeMax.Y);
			ohl1 = new PointD(boundingCubeForOuterLinesMax.X, boundingCubeMax.Y);
			snapLines.Add(new LineSeg(ohl0, ohl1));

			// Remove any duplicate lines
			for (var i = 0; i < snapLines.Count; i++)
			{
				for (var j = i + 1; j < snapLines.Count; j++)
				{
					if (!snapLines[i].IsEqualOrOpposite(snapLines[j]))
					{
						continue;
					}

					snapLines.RemoveAt(j);
					// RemoveAt shifts the later items down, so j is stepped back to test the item
					// that moved into slot j.
					j--;
				}
			}

			return snapLines;
		}

		/// <summary>
		/// Forces the aerial interface to compute its filtered roof lines.
		/// </summary>
		private void InitializeFilteredRoofLines()
		{
			if (_annoRect != null)
			{
				var asv2Int = (AerialSketchInterface)_annoRect.ASV2Int;
				_ = asv2Int?.FilteredRoofLines;
			}
		}

		/// <summary>
		///
		/// </summary>
		/// <param name="wc"></param>
		/// <returns></returns>
		public static RoofWireFrame GetRoofWireFrame(IWorkspaceController wc)
		{
			var lvl = wc.GetCurrentLevel();
			RoofWireFrame roofWireFrame = lvl.GetFirstChildOfType<RoofWireFrame>();

			if (roofWireFrame != null)
			{
				return roofWireFrame;
			}

			roofWireFrame = lvl.AddChildObject<RoofWireFrame>();

			return roofWireFrame;
		}

		/// <summary>
		///
		/// </summary>
		/// <returns></returns>
		private List<LineSeg> GetPerimeterFromRoofWireFrame()
		{
			var perimeter = new List<LineSeg>();
			List<RoofWireLine> roofWireLines = new List<RoofWireLine>(_rwf.ChildrenOfType<RoofWireLine>());

			foreach (RoofWireLine roofWireLine in roofWireLines)
			{
				perimeter.Add(roofWireLine.GetLine());
			}

			return perimeter;
		}

		/// <summary>
		///
		/// </summary>
		/// <param name="info"></param>
		/// <returns></returns>
		public override EDIT_OP_RET Paint(UIInfo info)
		{
			if (_previewLines != null)
			{
				var dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
				dp.dispFlags = 1u;
				dp.engine.SetLineWidth(4.0D);
				dp.engine.SetLineStyle(RenderLineStyle.RLS_DOT);
				dp.engine.SetPenColor(SysCore.STDCOLOR_GREEN);

				foreach (var lineSeg in _previewLines)
				{
					dp.engine.Line(lineSeg);
				}
			}

			DrawCrossHair(info, _wc.Engine);
			return EDIT_OP_RET.OPR_SUCCESS;
		}

		public override void Finish()
		{
		}

		/// <summary>
		/// Returns the first roof wire point or line under the cursor.
		/// </summary>
		/// <param name="dp"></param>
		/// <param name="info"></param>
		/// <returns></returns>
		private Base GetSelectedObject(DisplayParams dp, UIInfo info)
		{
			if (info == null)
			{
				return null;
			}

			var unProjectData = ConvertPoint(info, PT_USE_TYPE.PT_NON_SNAPPING);
			var typeIds = new TypeIDs(new[] { TypeID.RoofWirePoint, TypeID.RoofWireLine });
			_wc.SelectPrim.Select(dp, ref unProjectData, typeIds);
			return _wc.SelectPrim.GetFirstCandidate();
		}

		/// <summary>
		///
		/// </summary>
		/// <param name="info"></param>
		/// <param name="usePtAs"></param>
		/// <returns></returns>
		public override EDIT_OP_RET LButtonDown(UIInfo info, PT_USE_TYPE usePtAs)
		{
			// If the infor is null return an error
			if (info == null)
			{
				return EDIT_OP_RET.OPR_ERROR;
			}

			var dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
			var pt = info.GetCursorPos(usePtAs);

			var obj = GetSelectedObject(dp, info);

			if (obj == null)
			{
				if (IsOrthoConstrain() && _snapGrid != null)
				{
					_snapGrid.SnapToSnapLine(dp, pt, out var snappedVec, out _);

					_mouseDownPt = snappedVec;
				}
				else
				{
					_mouseDownPt = pt;
				}
			}
			else if (obj.IsA(TypeID.RoofWirePoint))
			{
				// Use the point of the roofwire point if the selected object is a roof wire point
				_mouseDownPt = ((RoofWirePoint)obj).PointXY;
			}
			else if (obj.IsA(TypeID.RoofWireLine))
			{
				// Use the snap Point of the roofwire line if the selected object is a roof wire line
				// but snap the point to the x, y of the line because z is not relevant for this point
				var rwlSnapPoint = ((RoofWireLine)obj).GetLine().SnapPointXY(pt);
				_mouseDownPt = rwlSnapPoint;
			}
			else
			{
				_mouseDownPt = null;
			}

			return EDIT_OP_RET.OPR_SUCCESS;
		}

		/// <summary>
		///
		/// </summary>
		/// <param name="info"></param>
		/// <param name="usePtAs"></param>
		/// <returns></returns>
		public override EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE usePtAs)
		{
			if (_possibleLines != null && _snapGrid != null && _ai != null)
			{
				// Undo is recorded before SetWireLines replaces the wire frame with the previewed
				// outline.
				_wc.AddUndo();

				SetWireLines();
				// The new preview lines become snap targets for later drags.
				_snapGrid.AddSnapPointsAndLines(_previewLines, GetPerimeterFromRoofWireFrame());

				_ai.Reset(_possibleLines);

				// Clearing _tabPt lets hover suggestions update again straight after a commit.
				_tabPt = null;
				_wc.GetDoc().SetModified(true);
			}

			AdvanceToolTipIndex();
			UpdateTipInfo();
			return EDIT_OP_RET.OPR_SUCCESS;
		}

		/// <summary>
		///
		/// </summary>
		/// <param name="info"></param>
		/// <param name="usePtAs"></param>
		/// <returns></returns>
		[SuppressMessage("ReSharper", "ConditionIsAlwaysTrueOrFalse")]
		public override EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE usePtAs)
		{
			if (info == null)
			{
				return EDIT_OP_RET.OPR_ERROR;
			}

			var dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
			var pt = info.GetCursorPos(usePtAs);

			_currentMousePt = pt;

			// User mouse is down
			if (info.IsLButtonDown() && _mouseDownPt != null)
			{
				LineSeg inputLine;
				var possibleP0 = _mouseDownPt.Value;

				if (IsOrthoConstrain() && _snapGrid != null)
				{
					var newPossibleP1 = _snapGrid.SnapToSpecifiedPoint(dp, possibleP0, pt);
					inputLine = new LineSeg(possibleP0, newPossibleP1);
				}
				else
				{
					inputLine = new LineSeg(possibleP0, pt);
				}

				// Only show preview lines if there is a distance
				PointD lineP0 = inputLine.P0;
				PointD lineP1 = inputLine.P1;

				// Squared distances are compared to avoid a square root. A drag shorter than 4
				// inches of view pixels shows nothing. At 96 pixels per inch the limit is 384,
				// squared 147456.
				var d20 = lineP0.DistanceSquared2D(lineP1);
				var v3 = dp.view.PixelsPerInchX * 4;
				var v4 = v3 * v3;

				if (d20 > v4 && _ai != null)
				{
					// The old candidates are kept so GetCurrentPreviewIndex can keep the user's
					// cycled choice.
					var previousPossiblePerimeters = _possiblePerimeters;
					_possiblePerimeters = _ai.GetPerimetersFromLineSeg(inputLine);
					if (_possiblePerimeters == null || _possiblePerimeters.Count == 0)
					{
						// If the AI gives nothing, the current outline becomes the only candidate,
						// so index 0 is always valid.
						_possiblePerimeters = new List<List<LineSeg>> { GetPerimeterFromRoofWireFrame() };
						_tab = false;
					}

					if (_tab)
					{
						_currentPreviewIndex = GetCurrentPreviewIndex(previousPossiblePerimeters);
					}
					else
					{
						_currentPreviewIndex = 0;
					}

					_possibleLines = _possiblePerimeters[_currentPreviewIndex];
					SetPreviewLines();
				}
			}
			else // User mouse is not down
			{
				if (_tabPt != null)
				{
					_wc.AddUndo();

					// After cycling with the period key, hover suggestions stay frozen until the
					// cursor moves more than a quarter inch from where the key was pressed. At 96
					// pixels per inch that is 24.
					if (pt.Distance2D(_tabPt.Value) > (dp.view.PixelsPerInchX / 4d))
					{
						_tabPt = null;
					}
				}

				if (_tabPt == null && _ai != null)
				{
					PointD vec;
					if (IsOrthoConstrain() && _snapGrid != null)
					{
						_snapGrid.SnapToSnapLine(dp, pt, out vec, out _);
					}
					else
					{
						vec = pt;
					}

					var previousPossiblePerimeters = _possiblePerimeters;
					// The AI may replace or refill the list through the ref argument.
					_ai.GetPerimetersFromPoint(vec, out _possiblePerimeters);
					if (_possiblePerimeters == null || _possiblePerimeters.Count == 0)
					{
						_possiblePerimeters = new List<List<LineSeg>> { GetPerimeterFromRoofWireFrame() };
						_tab = false;
					}

					if (_tab)
					{
						_currentPreviewIndex = GetCurrentPreviewIndex(previousPossiblePerimeters);
					}
					else
					{
						_currentPreviewIndex = 0;
					}

					_possibleLines = _possiblePerimeters[_currentPreviewIndex];
					SetPreviewLines();
				}
			}
			_wc.SendUINotification(UINotification.INVALIDATE_ONLY);

			return EDIT_OP_RET.OPR_SUCCESS;
		}

		/// <summary>
		/// Keeps the cycled suggestion across a recompute. This needs the same candidate count, and
		/// every old candidate, minus the current outline, must have a similar new one. The result
		/// is the new index whose lines match the current preview. Any failure ends cycling and
		/// returns 0.
		/// </summary>
		private int GetCurrentPreviewIndex(List<List<LineSeg>> previousPossiblePerimeters)
		{
			if (previousPossiblePerimeters == null || _possiblePerimeters.Count == 1 || previousPossiblePerimeters.Count != _possiblePerimeters.Count)
			{
				_tab = false;
				return 0;
			}

			var currentPerimeter = GetPerimeterFromRoofWireFrame();

			var previousSubtractedPossiblePerimeters = new List<List<LineSeg>>();
			for (var i = 0; i < previousPossiblePerimeters.Count; i++)
			{
				var previous = new List<LineSeg>();
				foreach (var lineSeg in previousPossiblePerimeters[i])
				{
					previous.AddRange(SubtractLineSegs(lineSeg, currentPerimeter));
				}

				previousSubtractedPossiblePerimeters.Add(previous);
			}

			var subtractedPossiblePerimeters = new List<List<LineSeg>>();
			for (var i = 0; i < _possiblePerimeters.Count; i++)
			{
				var subtracted = new List<LineSeg>();
				foreach (var lineSeg in _possiblePerimeters[i])
				{
					subtracted.AddRange(SubtractLineSegs(lineSeg, currentPerimeter));
				}

				subtractedPossiblePerimeters.Add(subtracted);
			}

			for (var i = 0; i < previousSubtractedPossiblePerimeters.Count; i++)
			{
				var lineSegs0 = previousSubtractedPossiblePerimeters[i];
				var found = false;
				for (var j = 0; j < subtractedPossiblePerimeters.Count; j++)
				{
					var lineSegs1 = subtractedPossiblePerimeters[j];
					if (!ArePreviewLinesSimilar(lineSegs0, lineSegs1))
					{
						continue;
					}

					found = true;
					break;
				}

				if (!found)
				{
					_tab = false;
					return 0;
				}
			}

			for (var i = 0; i < subtractedPossiblePerimeters.Count; i++)
			{
				if (ArePreviewLinesSimilar(subtractedPossiblePerimeters[i], _previewLines))
				{
					return i;
				}
			}

			_tab = false;
			return 0;
		}

		/// <summary>
		/// Two sets count as similar when their direction vectors from a shared endpoint match in
		/// any order. Position is ignored, so a candidate that moved with the cursor still matches.
		/// A vector repeated in one set can match the same vector in the other.
		/// </summary>
		private static bool ArePreviewLinesSimilar(List<LineSeg> lineSegs0, List<LineSeg> lineSegs1)
		{
			if (lineSegs0 == null
				|| lineSegs1 == null
				|| lineSegs0.Count == 0
				|| lineSegs0.Count != lineSegs1.Count)
			{
				return false;
			}

			var vectors0 = GetVectors(lineSegs0);
			var vectors1 = GetVectors(lineSegs1);

			if (vectors0.Count == 0 || vectors0.Count != vectors1.Count)
			{
				return false;
			}

			foreach (var vector0 in vectors0)
			{
				var found = false;
				foreach (var vector1 in vectors1)
				{
					if (vector0 != vector1)
					{
						continue;
					}

					found = true;
					break;
				}

				if (!found)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Every segment must touch one common endpoint. Each vector points away from that point.
		/// If any segment does not touch it, an empty list is returned, which makes the sets not
		/// similar.
		/// </summary>
		private static List<PointD> GetVectors(List<LineSeg> lineSegs)
		{
			if (lineSegs == null || lineSegs.Count == 0)
			{
				return new List<PointD>();
			}

			var commonPoint = FindCommonPoint(lineSegs);
			if (commonPoint == null)
			{
				return new List<PointD>();
			}

			var vectors = new List<PointD>(lineSegs.Count);
			foreach (var lineSeg in lineSegs)
			{
				if (lineSeg.P0.Equals(commonPoint))
				{
					vectors.Add(lineSeg.GetVectorXY());
				}
				else if (lineSeg.P1.Equals(commonPoint))
				{
					vectors.Add(-lineSeg.GetVectorXY());
				}
				else
				{
					return new List<PointD>();
				}
			}

			return vectors;
		}

		/// <summary>
		/// Tries the first segment's P0 as the shared point, then its P1. Callers pass only
		/// non-empty lists, since lineSegs[0] is read.
		/// </summary>
		private static PointD? FindCommonPoint(List<LineSeg> lineSegs)
		{
			if (lineSegs == null)
			{
				return null;
			}

			foreach (var lineSeg in lineSegs)
			{
				if (lineSeg == null)
				{
					return null;
				}
			}

			var point = lineSegs[0].P0;
			var hasCommonPoint = true;
			for (var i = 1; i < lineSegs.Count; i++)
			{
				if (lineSegs[i].P0 == point || lineSegs[i].P1 == point)
				{
					continue;
				}

				hasCommonPoint = false;
				break;
			}

			if (!hasCommonPoint)
			{
				point = lineSegs[0].P1;
				for (var i = 1; i < lineSegs.Count; i++)
				{
					if (lineSegs[i].P0 == point || lineSegs[i].P1 == point)
					{
						continue;
					}

					return null;
				}
			}

			return point;
		}

		/// <summary>
		///
		/// </summary>
		/// <param name="info"></param>
		/// <param name="msg"></param>
		/// <returns></returns>
		public override EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
		{
			switch (msg)
			{
				// Use the "." (period) to advance through the available suggestions
				case MESSAGE_ID.M_INPUT_INCREMENT_PERIOD:
					// If we are in shift mode, decrement the preview index, otherwise increment the preview index
					IncrementPossiblePerimeterIndex(!_wc.IsShiftMode);
					_wc.SendUINotification(UINotification.INVALIDATE);

					break;

				// Exit the current op if the ESCAPE key is hit
				case MESSAGE_ID.SKE_ESCAPE:
					// Escape returns straight away and skips the base handler.
					return EDIT_OP_RET.OPR_DONE;

				default:
					break;
			}

			// Call the base class in case it needs to do additional processing to handle the special keyboard input
			return base.HandleSpecialKeyDownMessages(info, msg);
		}

		/// <summary>
		///
		/// </summary>
		private void SetWireLines()
		{
			if (_possibleLines == null)
			{
				return;
			}

			_rwf.DeleteAllChildren();
			foreach (var possibleLine in _possibleLines)
			{
				_rwf.AddLine(possibleLine, -1, RoofWireLineType.Ridge);
			}

			_rwf.CleanUpRoofWireLines(null);
			_wc.SendUINotification(UINotification.INVALIDATE);
		}

		/// <summary>
		/// Only the parts of the candidate not already in the wire frame are previewed, so the
		/// dotted green lines show just what a click would add.
		/// </summary>
		private void SetPreviewLines()
		{
			if (_possibleLines == null)
			{
				return;
			}

			_previewLines = new List<LineSeg>();
			var currentPerimeter = GetPerimeterFromRoofWireFrame();
			foreach (var possibleLine in _possibleLines)
			{
				_previewLines.AddRange(SubtractLineSegs(possibleLine, currentPerimeter));
			}
		}

		/// <summary>
		/// Creates a list of original segments from one line segment that does
		/// not overlap any of the other segments provided.
		/// </summary>
		/// <param name="original"></param>
		/// <param name="others"></param>
		private static List<LineSeg> SubtractLineSegs(LineSeg original, List<LineSeg> others)
		{
			if (original == null || others == null)
			{
				return new List<LineSeg>();
			}

			var comparer = new SortPointsByXY();

			// Find overlapping segments
			var col1 = new List<LineSeg>();
			col1.Add(original);
			var overlaps = new List<LineSeg>();
			LineSeg.GetOverlappingSegments(col1, others, overlaps, 0.001);

			// Keep track of what is left over after subtraction
			var remainder = new List<LineSeg>() { original };

			foreach (var overlap in overlaps)
			{
				// Copy the remainder so that we can use it to iterate over while changing the contents of the list
				var copy = new List<LineSeg>(remainder);
				remainder.Clear();

				foreach (var part in copy)
				{
					// Find the left-most and right-most points
					var p0 = overlap.P0;
					var p1 = overlap.P1;
					// Both segments are put in SortPointsByXY order first, so the four-point sort
					// can be read by position.
					if (comparer.Compare(p0, p1) == 1)
					{
						var tmp = p0;
						p0 = p1;
						p1 = tmp;
					}

					// Points/line we are comparing against to see if there's an overlap
					var q0 = part.P0;
					var q1 = part.P1;
					if (comparer.Compare(q0, q1) == 1)
					{
						var tmp = q0;
						q0 = q1;
						q1 = tmp;
					}

					// Create an array of the four points and sort them
					var r = new PointD[4];
					r[0] = p0;
					r[1] = p1;
					r[2] = q0;
					r[3] = q1;
					Array.Sort(r, comparer);

					// No overlap
					if (r[0] == r[1] && r[2] == r[3])
					{
						continue;
					}

					// Identical lines
					if (r[0] == q0 && r[1] == q1)
					{
						continue;
					}

					// Identical lines
					if (r[2] == q0 && r[3] == q1)
					{
						continue;
					}

					// Overlap within
					if (r[0] == q0 && r[2] == q1)
					{
						remainder.Add(new LineSeg(r[0], r[1]));
					}

					// Overlap within
					else if (r[1] == q0 && r[3] == q1)
					{
						remainder.Add(new LineSeg(r[2], r[3]));
					}

					// Completely overlap, needs to be split in two
					else if (r[0] == q0 && r[3] == q1)
					{
						remainder.Add(new LineSeg(r[0], r[1]));
						remainder.Add(new LineSeg(r[2], r[3]));
					}
				}
			}

			return remainder;
		}

		private void IncrementPossiblePerimeterIndex(bool increment)
		{
			// A value of -1 means no candidates have been shown yet, so there is nothing to cycle.
			if (_possiblePerimeters == null || _currentPreviewIndex == -1)
			{
				return;
			}

			var count = _possiblePerimeters.Count;
			if (increment)
			{
				_currentPreviewIndex++;
				_currentPreviewIndex %= count;
			}
			else
			{
				_currentPreviewIndex--;
				if (_currentPreviewIndex < 0)
				{
					_currentPreviewIndex += count;
				}
			}

			// Freezing at the cursor only makes sense when there is more than one candidate to
			// cycle.
			if (count > 1)
			{
				_tab = true;
				_tabPt = _currentMousePt;
			}
			else
			{
				_tab = false;
				_tabPt = null;
			}

			_possibleLines = _possiblePerimeters[_currentPreviewIndex];
			SetPreviewLines();
		}

		/// <summary>
		///
		/// </summary>
		/// <param name="info"></param>
		/// <returns></returns>
		public override EDIT_OP_RET SetPointer(UIInfo info)
		{
			_wc.SendUINotification(UINotification.SET_CURSOR, GetDefaultCursor());
			return EDIT_OP_RET.OPR_SUCCESS;
		}

		/// <summary>
		///
		/// </summary>
		private List<string> ToolTips
		{
			get
			{
				// Built once on first use. AdvanceToolTipIndex wraps through these four entries.
				_toolTips ??= new List<string>
				{
					RC.GetStr("TIP_INFO_PERIM_OP_FINDER_MANUAL_ADD"),
					RC.GetStr("TIP_INFO_PERIM_OP_FINDER_DRAG"),
					RC.GetStr("TIP_INFO_PERIM_OP_FINDER_MOVE_LINE"),
					RC.GetStr("TIP_INFO_PERIM_OP_FINDER_OTHER_TOOLS")
				};

				return _toolTips;
			}
		}

		public override void AdvanceToolTipIndex()
		{
			_curTipIdx++;
			_curTipIdx %= ToolTips.Count;
		}

		/// <summary>
		///
		/// </summary>
		private class SortPointsByXY : Comparer<PointD>
		{
			/// <summary>
			///
			/// </summary>
			/// <param name="p0"></param>
			/// <param name="p1"></param>
			/// <returns></returns>
			public override int Compare(PointD p0, PointD p1)
			{

				if (p0.X.LT(p1.X))
				{
					return -1;
				}

				if (p0.X.GT(p1.X))
				{
					return 1;
				}

				if (p0.Y.LT(p1.Y))
				{
					return -1;
				}

				return p0.Y.GT(p1.Y) ? 1 : 0;
			}
		}
	}
}
