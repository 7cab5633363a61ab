/*
 * Models a break placed on one edge of a sketch object (a wall, roof footprint or other line
 * doodad, roof wire line, exterior surface or shape) as two parameters along a stored segment.
 * Select resets the state, picks the object and edge under the cursor and sets the start and end t
 * to the same value. SelectSegment then moves the end t while dragging, keeping it inside the
 * _minT/_maxT window. GetEditHandleInfos, Display and the measurement methods all read the shared
 * fields _pObj, _origSeg, _startT, _endT and _edgeIndex, and take Math.Min/Math.Max of the two t
 * values, so the break may be dragged either way. GetMeasurements lists which measurement types
 * apply, and GetLinearMeasurement computes each one's end points by dispatching on the object's
 * type.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;

namespace Sketch.Busi
{
	/// <summary>
	/// Select starts each pick from Reset, so a failed pick leaves no object selected and nothing
	/// from an earlier selection carries over into the new one.
	/// </summary>
	[Serializable]
    public class Break : Measurable
    {
		/// <summary>
		/// Minimum XY pick distance passed to the private Select. SelectWall uses the larger of
		/// this and the wall's thickness, so a wall 1,200 thick accepts clicks up to 1,200 from its
		/// centre line.
		/// </summary>
		public const double MIN_SELECT_DIST = 1_016.0;
		/// <summary>
		/// Base tick width. GetTickWidth adds a wall's thickness to it, and DisplayDivider3D
		/// offsets each rectangle side by that sum times the 2D normal.
		/// </summary>
		public const double TICK_WIDTH = 508.0;

		/// <summary>
		/// Threshold on the cross-product magnitude of two unit directions in FindRidgeInSegList. A
		/// turn at or below this counts as straight and is not reported as a ridge.
		/// </summary>
		const double RIDGE_ANGLE_EPS = 0.017;
		/// <summary>
		/// Compared against a squared distance in ShouldBreakMaterialShape, so the effective limit
		/// is 1,524 units from the nearest perpendicular edge.
		/// </summary>
		const double MATERIAL_SHAPE_BREAK_DIST_SQUARED = 2_322_576.0;

		/// <summary>
		/// LinearMeasurement display-flag bits the break's measurements set. BF_MSR_BIT4 is bit 4
		/// (0x10), which LinearMeasurement reads as "dimension on the other side of the edge";
		/// BF_DIMENSION_TOWARD takes a bit LinearMeasurement leaves free. Named by the callers; no
		/// version held them.
		/// </summary>
		static class OBJ_DIM_FLAGS
		{
			public const uint BF_MSR_BIT4 = 0x10u;
			public const uint BF_DIMENSION_TOWARD = 0x20u;
		}

		/// <summary>
		/// Used to look up the view's level in Select and passed to every LinearMeasurement created
		/// in GetMeasurements.
		/// </summary>
		protected readonly Document _doc;

		#region SERIALIZED VARIABLES
		/// <summary>
		/// Selected object. Null means nothing is selected, and IsObjSelected, Display,
		/// GetEditHandleInfos and GetLinearMeasurement return early in that case.
		/// </summary>
		protected Base _pObj;
		protected int _edgeIndex;  // side of poly or List<PointD> index of even # of (physical) PointDs
		/// <summary>
		/// Segment the break lies on, with t running from 0 at P0 to 1 at P1. For roof footprints
		/// and exterior surfaces, selection may replace it with a merged or derived line.
		/// </summary>
		protected LineSeg _origSeg;
		/// <summary>
		/// Start and end are set together at selection and only _endT moves while dragging, so
		/// either one may be the smaller; readers take Min/Max.
		/// </summary>
		protected double _startT;
		protected double _endT; 
		/// <summary>
		/// Allowed window for t while dragging. Reset and SelectDoodad open it to 0..1, and
		/// SelectWall narrows it so the break stays clear of the wall's ends.
		/// </summary>
		protected double _minT;
		protected double _maxT;
		/// <summary>
		/// Created once in the constructor and only cleared by Reset, so the same collection lives
		/// as long as the break.
		/// </summary>
		protected readonly Measurements _measurements;
		#endregion

		/// <summary>
		/// Selection primitive chosen by the constructor to match the view type.
		/// </summary>
		protected readonly SelBase _selPrim;
        /// <summary>
        /// Set by SelectSegment and cleared by Reset. While set, GetMeasurements leaves out the
        /// roof ridge measurements END0_L and END1_L.
        /// </summary>
        protected bool _bIsDragBreak;
		/// <summary>
		/// Fixed at construction from the view type. It picks 3D divider drawing, surface-based
		/// wall handles and the ridge-crossing flag toggle for roofs.
		/// </summary>
		public bool Is3D;      // this is not compatible with isometric views
		/// <summary>
		/// Output of the exterior surface's BreakOpDetermineLine. When true, GetSurfaceMeasurement
		/// keeps the points' own Z instead of lifting them to the surface's maximum height.
		/// </summary>
		protected bool _exSurfManualEditing;
		/// <summary>
		/// Also written by BreakOpDetermineLine during selection, and handed back to the same
		/// surface when it builds the edit handles.
		/// </summary>
		protected Object DataReference;
		/// <summary>
		/// Set only by the constructor. SelectWall reads it to choose clamping over end snapping,
		/// and SelectExteriorSurface passes it to the surface through IsVertex.
		/// </summary>
		protected Boolean _vertex;
		/// <summary>
		/// Read only when Is3D and the object is a wall. When null, vertex handles fall back to the
		/// plain segment, and edge handles are not produced at all.
		/// </summary>
		public WallSurface NearestWallSurface;

		/// <summary>
		/// Plain breaks are non-vertex; the flag is fixed here for the object's lifetime.
		/// </summary>
		public Break(Document doc, View view) : this( doc, view, /*isVertex*/false)
		{ }

		// Have to pass in view for case where world polys are visible
		public Break(Document doc, View view, bool isVertex)
		{
			_doc = doc;
			IsCopy = false;
			_origSeg = LineSeg.Empty;
			_measurements = new Measurements();
			_vertex = isVertex;
			// Reset must run after _measurements exists, because it clears that collection along
			// with the selection fields.
			this.Reset();
			// Camera views get the 3D selection primitive. Any other view type gets a Sel built
			// over DisplayParams that pair the view with a DummyRenderEngine.
			Is3D = view.Type == View.ViewType.Camera;
			if (Is3D)
			{
				_selPrim = new CamSel(doc);
				return;
			}
			DisplayParams dp = new DisplayParams(0, view, new DummyRenderEngine());
			_selPrim = new Sel(doc, dp);
		}

		public bool IsObjSelected()
		{
			return null != _pObj;
		}

		public Base GetObj()
		{
			return this._pObj;
		}

		public int GetEdgeIndex()
		{
			return _edgeIndex;
		}

		/// <summary>
		/// Converts a t to a point on the current segment. With nothing selected it returns false
		/// and the origin, and no segment is read.
		/// </summary>
		public bool GetBreakPointByT(out PointD pt, double t)
		{
			if (!IsObjSelected())
			{
				pt = PointD.Origin;
				return false;
			}

			pt = _origSeg.GetPointByT(t);
			return true;
		}

		public Object GetDataReference()
		{
			return DataReference;
		}

		public double GetStartT()
		{
			return _startT;
		}

		public double GetEndT()
		{
			return _endT;
		}

		public virtual PointD GetNormal2D()
		{
			// Rotating the segment's XY vector by -90 degrees gives a perpendicular of the same
			// length. Callers scale it, by half a thickness or by the tick width.
			PointD vec = _origSeg.GetVector();
			vec = vec.RotateXYMinus90();
			return vec;
		}

		public bool IsCopy { get; set; }

		public virtual bool Select(DisplayParams dp, PointD pt, Base hoverObj)
		{
			// Clearing first means every early false below leaves the break with no object.
			Reset();

			// Doodads on the view's level, searched recursively, take priority over the hovered
			// object. The hover object's type decides only when no doodad edge lies within reach.
			IEnumerable<DoodadLines> doodads = this._doc.GetByID<Level>(dp.view.LevelID).AllRecursive<DoodadLines>();
			if (!SelectDoodad(doodads, pt))
			{
				if (hoverObj == null)
				{
					return false;
				}

				// Hovered types are tried in this order. Anything that is not a roof wire line,
				// exterior surface, shape or wall fails the pick.
				if (hoverObj.IsA(TypeID.RoofWireLine))
				{
					List<RoofWireLine> roofWireLines = new List<RoofWireLine>();
					roofWireLines.Add((RoofWireLine)hoverObj);
					if (!SelectRoofWireLine(roofWireLines, pt))
					{
						return false;
					}
				}
				else if (hoverObj.IsA(TypeID.ExteriorSurface))
				{
					if (!SelectExteriorSurface((ExteriorSurface)hoverObj, pt))
					{
						return false;
					}
				}
				else if (hoverObj.IsA(TypeID.Shape))
				{
					Shape pShape = (Shape)hoverObj;
					// A vertical shape is rejected in a plan view before SelectShape runs.
					if ((pShape.IsVertical() && dp.view.Type == View.ViewType.Plan) || !SelectShape(pShape, pt))
					{
						return false;
					}
				}
				else if (!hoverObj.IsA(TypeID.Wall) || !SelectWall((Wall)hoverObj, pt))
				{
					return false;
				}
			}
			return true;
		}

		public virtual bool SelectSegment(PointD pt)
		{
			if (!IsObjSelected())
			{
				return false;
			}

			// Marks the break as dragged, which changes which measurements GetMeasurements offers.
			_bIsDragBreak = true;
			double t;
			// Exterior surfaces and shapes snap in 3D along the segment. Other objects snap on the
			// XY projection, which gives a different t on sloped segments.
			if (_pObj.IsA(TypeID.ExteriorSurface) || _pObj.IsA(TypeID.Shape))
			{
				t = _origSeg.SnapT(pt);
			}
			else
			{
				t = _origSeg.SnapTXY(pt);
			}

			// prevent dragging onto and over other endpoints
			if (SktMathExt.GT(t, _minT) && SktMathExt.LT(t, _maxT))
			{
			    // Example: with a window of 0.1..0.9, t 0.5 moves the end and returns true, while
			    // t 0.95 falls through.
			    _endT = t;
			    return true;
			}

			// Outside the window, with the snap flag on, a wall's end jumps to the end it passed:
			// t 0.95 with max 0.9 gives 1, and t 0.05 with min 0.1 gives 0. Otherwise the break
			// collapses back to a single point at the start. Both paths return false.
			if (WallIssuesFlags.BreakToolSnapActive && _pObj.IsA(TypeID.Wall))
			{
				if (t > _maxT)
				{
					_endT = 1;
				}
				if (t < _minT)
				{
					_endT = 0;
				}
			}
			else
				_endT = _startT;
			return false;
		}

		/// <summary>
		/// Handle ids: 0, 2 and 5 are point moves at P0, the break point and P1. Ids 1, 3 and 4 are
		/// edge moves at the midpoints of P0 to the first break point, the first to the second
		/// break point, and the second break point to P1.
		/// </summary>
		public virtual bool GetEditHandleInfos(EHInfos ehInfos, bool vertex, DisplayParams dp)
		{
			if (!IsObjSelected())
			{
				return false;
			}

			// Exterior surfaces build their own handles from this break and the reference they
			// handed out during selection.
			if (_pObj.IsA(TypeID.ExteriorSurface))
			{
				ExteriorSurface pES = (ExteriorSurface)_pObj;
				return pES.GetEditHandleInfosBreakOp(ehInfos, dp, this, DataReference);
			}

			EditHandleInfo ehi;
			if (_pObj.IsA(TypeID.Shape))
			{
				// A shape in vertex mode gets just the filled handle 2, placed at the start t.
				if (vertex)
				{
					var pt = _origSeg.GetPointByT(_startT);
					ehi = new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE, 2, pt, true);
					ehInfos.Add(ehi);
					return true;
				}

				//Center Point and start arrow
				var pt1 = _origSeg.P0;
				var minT = Math.Min(_startT, _endT);
				var pt2 = _origSeg.GetPointByT(minT);
				PointD pt3 = PointD.GetMidPoint(pt1, pt2);
				ehi = new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE, 1, pt3);
				ehInfos.Add(ehi);
				pt1 = pt2;

				//End point and end arrow
				if (!SktMathExt.EQ(_startT, _endT))
				{
					// Handle 3 is left out when start and end coincide, leaving two edge handles
					// that split the segment at the single break point.
					var maxT = Math.Max(_startT, _endT);
					pt2 = _origSeg.GetPointByT(maxT);
					pt3 = PointD.GetMidPoint(pt1, pt2);
					ehi = new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE, 3, pt3, true);
					ehInfos.Add(ehi);
					pt1 = pt2;
				}

				//Center point
				pt2 = _origSeg.P1;
				pt3 = PointD.GetMidPoint(pt1, pt2);
				ehi = new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE, 4, pt3);
				ehInfos.Add(ehi);
				return true;
			}

			if (vertex)
			{
                // In 3D a wall's handles sit on the nearest surface rather than the centre line,
                // so the segment is snapped onto that surface's line first.
                var origSeg = _origSeg;
                if(Is3D)
                    if(_pObj.IsA(TypeID.Wall))
                        if(NearestWallSurface != null)
						{
                            var surfaceLine = NearestWallSurface.GetSurfaceLine();
                            origSeg = surfaceLine.SnapLine(origSeg,0.000001);

                            //The snap code sometimes changes the Z according to floating point math, so I do this:
                            var snap0 = origSeg.P0;
                            var snap1 = origSeg.P1;

							// All three positions take the Z of the surface polygon's centre
							// point, which puts them at one height on the face whatever the
							// snapped Z was.
							var poly = NearestWallSurface.GetSurfacePolyCopy();
							var cp = poly.GetCenterPoint();
							snap0 = snap0.SetZ(cp.Z);
							snap1 = snap1.SetZ(cp.Z);

                            var atPoint = origSeg.GetPointByT(_startT);
							atPoint = atPoint.SetZ(cp.Z);

							// Each derive callback captures a fixed position and the face normal
							// computed here, so every rederive returns the same values and reports
							// success.
							var staticFaceNormal = poly.GetSurfaceNormal();
							var derive = new EditHandleInfo.DerivePosition(rederiveInfo =>
							{
								rederiveInfo.RotationNormal = staticFaceNormal;
								rederiveInfo.Position = snap0;
								return true;
							});
							ehi = new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE, 0, derive);
							ehInfos.Add(ehi);

							derive = new EditHandleInfo.DerivePosition(rederiveInfo =>
							{
								rederiveInfo.RotationNormal = staticFaceNormal;
								rederiveInfo.Position = atPoint;
								return true;
							});
							ehi = new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE, 2, derive);
							ehInfos.Add(ehi);

							derive = new EditHandleInfo.DerivePosition(rederiveInfo =>
							{
								rederiveInfo.RotationNormal = staticFaceNormal;
								rederiveInfo.Position = snap1;
								return true;
							});
							ehi = new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE, 5, derive);
							ehInfos.Add(ehi);
							return true;
						}

				//First, draw all handles
				var pt = origSeg.P0;
				// Plain vertex handles are hollow at the two segment ends and filled at the start
				// t.
				ehi = new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE, 0, pt);
				ehInfos.Add(ehi);

				pt = origSeg.GetPointByT(_startT);
				ehi = new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE, 2, pt, /*bFilled*/true);
				ehInfos.Add(ehi);

				pt = origSeg.P1;
				ehi = new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE, 5, pt);
				ehInfos.Add(ehi);
			}
			else if (_pObj.IsA(TypeID.Roof2FP))
			{
				// Handles are built only when the object also passes the DoodadLines type check.
				// The segment's flat ends are first moved onto the physical segments, so the
				// handles follow the roof's Z.
				Roof2FP pFP = _pObj as Roof2FP;
				LineSeg seg = _origSeg;
				if (pFP != null && _pObj.IsA(TypeID.DoodadLines))
				{
					GeomD physSegList = pFP.GetPhysicalSegList(_edgeIndex);
					var pt0 = seg.P0;
					var pt1 = seg.P1;
					ProjectPtToPhysSegList(physSegList, ref pt0);
					ProjectPtToPhysSegList(physSegList, ref pt1);
					seg = new LineSeg(pt0, pt1);

					//Center Point and start edge arrow
					var minT = Math.Min(_startT, _endT);
					pt1 = seg.GetPointByT(minT);
					var pt2 = PointD.GetMidPoint(pt0, pt1);
					ehi = new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE, 1, pt2);
					ehInfos.Add(ehi);
					pt0 = pt1;

					//End point and end edge arrow
					if (!SktMathExt.EQ(_startT, _endT))
					{
						var maxT = Math.Max(_startT, _endT);
						pt1 = seg.GetPointByT(maxT);
						pt2 = PointD.GetMidPoint(pt0, pt1);
						ehi = new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE, 3, pt2, /*bFilled*/true);
						ehInfos.Add(ehi);
						pt0 = pt1;
					}

					//Final Center point
					pt1 = seg.P1;
					pt2 = PointD.GetMidPoint(pt0, pt1);
					ehi = new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE, 4, pt2);
					ehInfos.Add(ehi);
				}
			}
			else
			{
				// Wall, Foundation, Railing, Annotation, Room
				if (WallIssuesFlags.BreakToolSnapActive)
				{
					// With the snap flag on, a t outside the window is replaced by the other one,
					// and this writes back to the fields. Example: start 0.05 and end 0.4 with min
					// 0.1 become 0.4 and 0.4. If both lie outside, no handles are made.
					bool bStartOutside = _startT < _minT || _startT > _maxT;
					bool bEndOutside = _endT < _minT || _endT > _maxT;
					if (bStartOutside && bEndOutside)
					{
						return false;
					}

					if (bStartOutside)
					{
						_startT = _endT;
					}

					if (bEndOutside)
					{
						_endT = _startT;
					}
				}
				// A 3D wall takes its handle positions and height from the nearest surface.
				// Without one there are no handles.
				Base targetObj = _pObj;
				LineSeg seg = _origSeg;
				if (_pObj.IsA(TypeID.Wall) && Is3D)
				{
					WallSurface surf = NearestWallSurface;
					targetObj = surf;
					if (targetObj == null)
					{
						return false;
					}
					seg = surf.GetSurfaceLine().SnapLine(_origSeg, 1e-06);
				}
				BoundingCube extents = targetObj.GetBoundingCube(dp);
				// Every edge handle is lifted by half the bounding cube's Z extent above the
				// segment point it was computed from.
				double height = extents.DeltaZ / 2;

				var pt1 = seg.P0;
				double minT = Math.Min(_startT, _endT);
				var pt2 = seg.GetPointByT(minT);
				var pt3 = PointD.GetMidPoint(pt1, pt2);
				pt3 = pt3.AddZ(height);
				ehi = new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE, 1, pt3);
				ehInfos.Add(ehi);
				pt1 = pt2;

				//End point and start=end arrow
				if (!SktMathExt.EQ(_startT, _endT))
				{
					var maxT = Math.Max(_startT, _endT);
					pt2 = seg.GetPointByT(maxT);
					pt3 = PointD.GetMidPoint(pt1, pt2);
					pt3 = pt3.AddZ(height);
					ehi = new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE, 3, pt3, /*bFilled*/true);
					ehInfos.Add(ehi);
					pt1 = pt2;
				}

				//Center point
				pt2 = seg.P1;
				pt3 = PointD.GetMidPoint(pt1, pt2);
				pt3 = pt3.AddZ(height);
				ehi = new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE, 4, pt3);
				ehInfos.Add(ehi);
			}

			return true;
		}

		/// <summary>
		/// Draws the break mark; named by 289's BreakOp.Paint, which passes trial while the mark is
		/// still provisional. No version held it: written from that caller and the two drawing
		/// helpers below, which nothing else calls. Nothing is drawn before an object is selected; a
		/// camera view gets the divider rectangles over the object's height (its bounding cube, as
		/// GetEditHandleInfos uses), other views the plan ticks as wide as GetTickWidth. Points within
		/// 1 unit count as the same point (assumed).
		/// </summary>
		public virtual void Display(DisplayParams dp, bool trial)
		{
			if (!IsObjSelected())
				return;
			if (Is3D)
			{
				// Walls pass their thickness to the divider; every other object passes 0.
				BoundingCube extents = _pObj.GetBoundingCube(dp);
				double thickness = _pObj.IsA(TypeID.Wall) ? ((Wall)_pObj).Thickness : 0.0;
				DisplayDivider3D(dp, trial, extents.LoZ, extents.HiZ, thickness, 1.0);
				return;
			}
			DisplayTicks2D(dp, trial, GetTickWidth(), 1.0);
		}

		/// <summary>
		/// Draws a tick across the segment at the start point, and a second at the end point unless
		/// the two lie within samePointEpsilon. In trial mode it also draws the line joining them.
		/// Each tick spans thickness times the normal's length, half on each side.
		/// </summary>
		public void DisplayTicks2D(DisplayParams dp, bool trial, double thickness, double samePointEpsilon)
		{
			// Trial marks use a pen colour distinct from the final black.
			if (trial)
				dp.engine.SetPenColor(SysCore.MakeArgb(0,255,255));
			else
				dp.engine.SetPenColor(SysCore.STDCOLOR_BLACK);

			PointD pt0 = _origSeg.GetPointByT(_startT);
			PointD pt1 = _origSeg.GetPointByT(_endT);
			PointD vec = GetNormal2D() * (0.5*thickness);
            
			bool bSame = pt0.IsEqual(pt1, samePointEpsilon);
			PointD pt2 = pt0 + vec;
			PointD pt3 = pt0 - vec;
			dp.engine.Line(pt2, pt3);
			if (trial)
			{
				dp.engine.Line(pt0, pt1);
			}

			if (bSame)
			{
				return;
			}

			PointD pt4 = pt1 + vec;
			PointD pt5 = pt1 - vec;
			dp.engine.Line(pt4, pt5);
			return;
		}

        /// <summary>
        /// Draws one filled rectangle per break point, standing from minZ to maxZ and extending
        /// GetTickWidth times the 2D normal to each side. The second rectangle is skipped when the
        /// points coincide.
        /// </summary>
        public virtual void DisplayDivider3D(DisplayParams dp, bool trial, double minZ, double maxZ, double wallThickness, double samePointEpsilon)
        {
            // need to show a rectangle rather than a "stick".
            dp.engine.SetFillColor(SysCore.STDCOLOR_BLACK);
            dp.engine.SetPenColor(SysCore.STDCOLOR_BLACK);

            PointD pt0 = this._origSeg.GetPointByT(this._startT);
            PointD pt1 = this._origSeg.GetPointByT(this._endT);
            PointD vec = GetNormal2D();
            bool bSame = pt0.IsEqual(pt1, samePointEpsilon);
            PointD offsetVec = vec * GetTickWidth();

            // at t0, show divider rectangle.
            Polygon poly = CreateDividerRect(minZ, maxZ, pt0, offsetVec);
            // The second rectangle is a translated copy of the first, so the first one's surface
            // normal is reused for it.
            PointD surfaceNormal = poly.GetSurfaceNormal();
            dp.engine.Polygon(poly, surfaceNormal, RenderFillType.RFT_FILL);

            // at t1, show divider rectangle - only when it does not
            // coincide with the previous rectangle.
            if (!bSame)
            {
                poly = CreateDividerRect(minZ, maxZ, pt1, offsetVec);
                dp.engine.Polygon(poly, surfaceNormal, RenderFillType.RFT_FILL);
            }
        }

        /// <summary>
        /// Draws a filled square of side tickWidth centred at parameter t on line. The square lies
        /// in the plane spanned by surfaceNormal and the direction perpendicular to both it and the
        /// line, and the line direction is the render normal.
        /// </summary>
        public static void DisplaySingleTick3D(DisplayParams dp, LineSeg line, double t, PointD surfaceNormal, double tickWidth)
        {
            double halfWidth = 0.5 * tickWidth;
            PointD vec = line.GetVector();
            // Normalizing makes halfWidth alone set the size. This needs surfaceNormal not
            // parallel to the line, or the cross product is zero.
            PointD orthogVec = PointD.CrossProduct(surfaceNormal, vec).Normalize();
            PointD offsetVec = surfaceNormal * halfWidth;
            PointD widthVec = orthogVec * halfWidth;
            PointD corner0 = offsetVec + widthVec;
            PointD corner1 = -offsetVec + widthVec;
            PointD corner2 = -offsetVec - widthVec;
            PointD corner3 = offsetVec - widthVec;
            Polygon poly = new Polygon(corner0, corner1, corner2, corner3);
            PointD loc = line.GetPointByT(t);
            poly.Translate(loc);
            dp.engine.Polygon(poly, vec, RenderFillType.RFT_FILL);
        }

		/// <summary>
		/// Builds the square once around the origin and copies it to each end. The end square is
		/// drawn only when t1's point differs from t0's by more than samePointEpsilon.
		/// </summary>
		public static void DisplaySingleTick3D(DisplayParams dp, LineSeg line, double t0, double t1, PointD surfaceNormal, double tickWidth, double samePointEpsilon)
        {
			dp.engine.SetFillColor(SysCore.STDCOLOR_BLACK);
			dp.engine.SetPenColor(SysCore.STDCOLOR_BLACK);

            double halfWidth = 0.5 * tickWidth;
            PointD vec = line.GetVector();
            PointD orthogVec = PointD.CrossProduct(surfaceNormal, vec).Normalize();
            PointD offsetVec = surfaceNormal * halfWidth;
            PointD widthVec = orthogVec * halfWidth;
            PointD corner0 = offsetVec + widthVec;
            PointD corner1 = -offsetVec + widthVec;
            PointD corner2 = -offsetVec - widthVec;
            PointD corner3 = offsetVec - widthVec;
            Polygon quadraliteral = new Polygon(corner0, corner1, corner2, corner3);
            PointD start = line.GetPointByT(t0);
            PointD end = line.GetPointByT(t1);
            {
                // start: always display this tick.
                Polygon poly = new Polygon(quadraliteral);
                poly.Translate(start);
                dp.engine.Polygon(poly, vec, RenderFillType.RFT_FILL);

                // end: only if not at the same location.
                if (!start.IsEqual(end, samePointEpsilon))
                {
                    Polygon poly2 = new Polygon(quadraliteral);
                    poly2.Translate(end);
                    dp.engine.Polygon(poly2, vec, RenderFillType.RFT_FILL);
                }
            }
        }

		/// <summary>
		/// Replaces the selected object without touching the segment, edge index or t values.
		/// </summary>
		public virtual void SetObj(Base obj)
		{
			_pObj = obj;
		}

        /// <summary>
        /// Arced walls are refused. On success the break sits on the centre line with _edgeIndex
        /// -1, and both t values are at the click.
        /// </summary>
        public bool SelectWall(Wall pWall, PointD pt)
        {
            if(pWall.IsArcedWall)
            {
                return false;
            }
            double t = 0.0;
            LineSeg seg = pWall.GetCenterLine();
            if (WallIssuesFlags.BreakToolSnapActive)
            {
                var p0 = seg.P0;
                var p1 = seg.P1;
                var vec = PointD.ScaledVectorXY(p0, p1, 127.0);
                var snapTestPt = p0 + vec;
                this._minT = seg.SnapTXY(snapTestPt);
                this._maxT = 1.0 - this._minT; 
                if (this._minT >= this._maxT)
                {
                    return false;
                }
            }
            
            PointD pt1;
            int i;
            // The base-line or surface end points are projected onto the centre line and can only
            // tighten the window. Index 0 ends raise _minT and index 1 ends lower _maxT, so the
            // window ends up inside every projected end.
            if (pWall.IsA(TypeID.SectorWall))
            {
                for (i = 0; i < 2; i++)
                {
                    pt1 = pWall.GetBaseLineEndPoint(i);
                    t = seg.SnapTXY(pt1);
                    SetMinMaxT(i, t);
                }
            }
            else
            {
                for (int j = 0; j < 2; j++)
                {
                    for (i = 0; i < 2; i++)
                    {
                        pt1 = pWall.GetSurfacePt(j, i);
                        t = seg.SnapTXY(pt1);
                        SetMinMaxT(i, t);
                    }
                }
            }

            // Reach is the wall's thickness when that exceeds MIN_SELECT_DIST, so thick walls can
            // be picked anywhere across their width.
            double mintSelectDist = Math.Max(pWall.Thickness, MIN_SELECT_DIST);
            if (Select(ref seg, pt, mintSelectDist, out t, null, -1))
            {
                if (WallIssuesFlags.BreakToolSnapActive)
                {
                    if (this._vertex) // Different logic is need for door from its wall ends
                    {
                        // Vertex mode clamps to the window, so t 0.05 with min 0.1 gives 0.1.
                        // Otherwise a click near an end snaps to that end and gives 0.
                        if (t <= _minT)
                        {
                            t = _minT;
                        }
                        if (t >= _maxT)
                        {
                            t = _maxT;
                        }
                    }
                    else
                    {
                        if (t <= _minT)
                        {
                            t = 0;
                        }
                        if (t >= _maxT)
                        {
                            t = 1;
                        }
                    }
                }
                    
                _pObj = pWall;
                _origSeg = seg;
                _edgeIndex = -1;
                _startT = _endT = t;
                return true;
            }
            return false;
        }

        public bool SelectShape(Shape pShape, PointD pt)
        {
            // A material shape whose click is not near one of its own inner edges defers to its
            // exterior surface. Every other case breaks the shape's closest side.
            if (pShape.IsA(TypeID.MaterialShape))
            {
                var matShape = pShape as MaterialShape;
                if (!ShouldBreakMaterialShape((pShape as MaterialShape), pt))
                {
                    // With no exterior surface behind it, the material shape falls through and is
                    // broken as a plain shape.
                    var surf = matShape.SurfaceObj as ExteriorSurface;
                    if (surf != null)
                        return SelectExteriorSurface(surf, pt);
                }
            }

            _pObj = pShape;

            Polygon poly = pShape.Poly; 
            // Vertical shapes are flipped into XY by the flop matrix, and the click is transformed
            // the same way, to find the closest side. The stored side and its t still come from
            // the untransformed polygon, with t snapped in 3D.
            if (pShape.IsVertical())
            {
                Mat4 mat = poly.GetFlopXYMatrix();
                poly.Transform(mat);
                PointD newPt = mat.Transform(pt);
                _edgeIndex = poly.FindClosestSide(newPt);
                if (_edgeIndex < 0)
                {
                    return false;
                }
                _origSeg = pShape.Poly.GetSide(_edgeIndex);
                _startT = _endT = _origSeg.SnapT(pt);
            }
            else if (!poly.IsFlat())
            {
                // NON 3D, but poly non-flat. (support doors on STAIRS)
                Polygon polyNoZ = poly.NoZ();
                // The closest side and t come from the flattened copy, while the stored segment
                // keeps its Z, so t is an XY parameter on a sloped side.
                _edgeIndex = polyNoZ.FindClosestSide(pt);
                if (_edgeIndex < 0)
                {
                    return false;
                }

                _origSeg = pShape.Poly.GetSide(_edgeIndex);  // *broken* for doors
                _startT = _endT = polyNoZ.GetSide(_edgeIndex).SnapT(pt);
            }
            else
            {
                // old code
                _edgeIndex = poly.FindClosestSide(pt);
                if (_edgeIndex < 0)
                {
                    return false;
                }
                _origSeg = pShape.Poly.GetSide(_edgeIndex);  // *broken* for doors
                _startT = _endT = _origSeg.SnapT(pt);
            }

            return true;
        }

        public bool SelectExteriorSurface(ExteriorSurface pSurface, PointD pt)
        {
            bool bRetVal = false;


			// First, they must associate with a surface
            LineSeg line = pSurface.Get2DSegment();
            double t;
            if (Select(ref line, pt, MIN_SELECT_DIST, out t, pSurface, -1))
            {
                _pObj = pSurface;
                _origSeg = line;
                _edgeIndex = -1;
                _startT = _endT = t;
                bRetVal = true;
            }

            // Cleared even on a failed pick, so a flag from an earlier surface does not reach
            // GetSurfaceMeasurement.
            _exSurfManualEditing = false;
            if (bRetVal)
            {
                // Picks against the surface's 2D segment first. On success the surface then
                // chooses the real break line, DataReference and the manual-editing flag, and t is
                // snapped again onto that line in 3D.
                pSurface.BreakOpDetermineLine(pt, IsVertex(), Is3D, out _exSurfManualEditing, out line, out DataReference);
                _origSeg = line;
                _startT = _endT = _origSeg.SnapT(pt);
            }
            return bRetVal;
        }

        /// <summary>
        /// Example: a wall 152 thick gives 508 + 152 = 660, while every other object gets 508.
        /// </summary>
        public virtual double GetTickWidth()
        {
            double width = TICK_WIDTH;
            if (_pObj.IsA(TypeID.Wall))
            {
                width += ((Wall)_pObj).Thickness;
            }
            return width;
        }

		public LineSeg GetBreakSeg()
		{
			return _origSeg;
		}

		public bool IsVertex()
		{
			return _vertex;
		}

		/// <summary>
		/// Adds END0_R, BREAK_R and END1_R for every object. Roof footprints that were not dragged
		/// and have a ridge on either side of P0 also get END0_L and END1_L. In 2D, walls with a
		/// positive thickness get the three left-side measurements.
		/// </summary>
		public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
        {
            PointD p0 = _origSeg.P0;


            {
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_END0_R, is3D, _doc));
            }

            // bug #2853
            PointD t2;
			// Both directions are searched from P0, and only whether either finds a ridge is used
			// here. Both calls return false for anything but a roof footprint.
			bool b0 = FindRidgeInSegList(_origSeg, p0, /*bForward*/false, out t2);
            bool b1 = FindRidgeInSegList(_origSeg, p0, /*bForward*/true, out t2);
            if ((_pObj.IsA(TypeID.Roof2FP)) && !this._bIsDragBreak && (b0 || b1))
            {
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_END0_L, is3D, _doc));
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_END1_L, is3D, _doc));
            }

            mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_BREAK_R, is3D, _doc));
            mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_END1_R, is3D, _doc));

			if (is3D)
			{
				//Don't add the left measurements in 3D
				return true;
			}

			if (_pObj.IsA(TypeID.Wall) && ((Wall)_pObj).Thickness > 0)
            {
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_END0_L, _doc));
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_BREAK_L, _doc));
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_END1_L, _doc));
            }

            return true;
        }

		/// <summary>
		/// The roof footprint test must come before the final fallback, because SelectDoodad stores
		/// roof footprints as DoodadLines objects.
		/// </summary>
		public override bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
        {
            if (!IsObjSelected())
            {
                pt0 = pt1 = PointD.Origin;
                return false;
            }

			if (_pObj.IsA(TypeID.Wall))
            {
                return GetWallMeasurement(mmt, out pt0, out pt1);
            }

			if (_pObj.IsA(TypeID.Roof2FP))
            {
                return GetRoofFPMeasurement(mmt, out pt0, out pt1);
            }

			if (_pObj.IsA(TypeID.RoofWireLine))
            {
                return GetRoofWireLineMeasurement(mmt, out pt0, out pt1);
            }

			if (_pObj.IsA(TypeID.ExteriorSurface))
            {
                return GetSurfaceMeasurement(mmt, out pt0, out pt1);
            }

			if (_pObj.IsA(TypeID.Shape))
            {
                return GetShapeMeasurement(mmt, out pt0, out pt1);
            }

            return GetDoodadMeasurement(mmt, out pt0, out pt1);
        }

		/// <summary>
		/// Returns every field touched by selection to the no-selection state and opens the window
		/// to the full 0..1 range.
		/// </summary>
		void Reset()
		{
			_pObj = null;
			_edgeIndex = -1;
			_origSeg = LineSeg.Empty;
			_startT = 0.0;
			_endT = 0.0;
			_minT = 0.0;
			_maxT = 1.0;
			_bIsDragBreak = false;
			this._measurements.Clear();
		}

		/// <summary>
		/// Scans each doodad's edges in enumeration order and takes the first edge within
		/// MIN_SELECT_DIST. Shed roofs and AnnoLineNew objects are skipped.
		/// </summary>
		bool SelectDoodad(IEnumerable<DoodadLines> objs, PointD pt)
        {
            this._minT = 0.0;
            this._maxT = 1.0; // these measure how close an edge is

			foreach (DoodadLines doodad in objs)
            {
				// No breaks on shed roofs
				if (doodad.IsA(TypeID.Roof2FP) && ((Roof2FP)doodad).Roof.RoofType == RoofType.RT_SHED_2FP)
					continue;
				if (doodad.IsA(TypeID.AnnoLineNew))
					continue;

                int numSegments = doodad.GetNumControlPoints();
                // A loop has as many edges as control points and an open line one fewer, so 4
                // points give 4 or 3 edges.
                int edgeEnd = doodad.IsLoop ? numSegments : numSegments - 1;
                for (int i = 0; i < edgeEnd; i++)
				{


					LineSeg seg = doodad.GetEdge(i);
                    double t;
                    if (Select(ref seg, pt, MIN_SELECT_DIST, out t, doodad, i))
                    {
                        RefLine parentRefLine = doodad.Parent as RefLine;
                        // A rain-gutter parent ends the whole scan with false rather than moving
                        // on to other doodads, so Select then falls back to the hovered object.
                        if (parentRefLine != null && parentRefLine.IsRainGutter)
                        {
                            return false;	// Not allowed to break a rain gutter.
                        }

                        _pObj = doodad;
                        _origSeg = seg;
                        _edgeIndex = i;
                        // The segment Select returned may be a merged roof segment, so t is
                        // recomputed on it by SnapTXY.
                        double t2 = seg.SnapTXY(pt);
                        _endT = _startT = t2;
                        return true;
                    }
                }
            }
            return false;
        }

		/// <summary>
		/// Only the first line within reach is taken; Select hands it a single hovered line.
		/// </summary>
		bool SelectRoofWireLine(List<RoofWireLine> objs, PointD pt)
        {
			foreach (RoofWireLine roofWireLine in objs)
            {
				LineSeg seg = roofWireLine.GetLine();
                double t;
                if (Select(ref seg, pt, MIN_SELECT_DIST, out t, null, -1))
                {
                    _pObj = roofWireLine;
                    _origSeg = seg;
                    _edgeIndex = -1;
                    _startT = _endT = t;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only narrows the window, and only by more than the SktMathExt tolerance. Example: with
        /// min 0.1, t 0.12 raises it to 0.12, while t 0.08 is ignored.
        /// </summary>
        void SetMinMaxT(int end, double t)
        {
            if ((end == 0) && SktMathExt.GT(t, _minT))
            {
                _minT = t;
            }
            if ((end == 1) && SktMathExt.LT(t, _maxT))
            {
                _maxT = t;
            }
        }

		/// <param name="pObj">could be null</param>
		bool Select(ref LineSeg seg, PointD pt, double selDist, out double t, Base pObj, int edgeIndex)
        {
            // A hit needs the click within selDist in XY of its projection, and a t strictly
            // inside (0,1) by SktMathExt, so clicks past either end miss. Non-roof objects succeed
            // at that point with seg unchanged.
            PointD snap;

            t = seg.SnapPointXY(pt, out snap, 1e-06);

            if (!pt.IsEqualByDistanceXY(snap, selDist) || !SktMathExt.GT0(t) || !SktMathExt.LT1(t))
            {
                return false;
            }

			//  support roofs
			if (pObj != null && pObj.IsA(TypeID.Roof2FP))
			{
				// For roof footprints the click must also fall on one physical pair. That pair is
				// extended across neighbouring pairs that share end points, and seg becomes the
				// flat segment spanning them. The pick fails when no pair is hit.
				Roof2FP pROOF = pObj as Roof2FP;
				if (pROOF != null)
				{
					GeomD physSegList = pROOF.GetPhysicalSegList(edgeIndex);
					for (int i = 0; i < physSegList.Count; i += 2)
					{
						PointD pt0 = physSegList.GetPoint(i);
						PointD pt1 = physSegList.GetPoint(i + 1);
						LineSeg tmpSeg = new LineSeg(pt0, pt1);
						t = tmpSeg.SnapPointXY(pt, out snap, 1e-06);

						if (pt.IsEqualByDistanceXY(snap, selDist) && SktMathExt.GT0(t) && SktMathExt.LT1(t))
						{
							// found your segment!
							PointD pt2 = pt0;
							int j;
							for (j = i - 1; j > 0; j -= 2)
							{
								PointD tmp = physSegList.GetPoint(j);
								if (!tmp.IsEqualByDistance(pt2))
								{
									break;
								}
								pt2 = physSegList.GetPoint(j - 1);
							}
							pt0 = pt2;

							pt2 = pt1;
							for (j = i + 2; j < physSegList.Count; j += 2)
							{
								PointD tmp = physSegList.GetPoint(j);
								if (pt2 != tmp)
								{
									break;        // non equiv is the end
								}
								pt2 = physSegList.GetPoint(j + 1);
							}
							pt1 = pt2;

							LineSeg retVal = LineSeg.CreateNoZ(pt0, pt1);
							seg = retVal;
							t = retVal.SnapTXY(pt);
							return true;
						}
					}
				}
			}
			else
			{
				return true;
			}

			return false;
        }

        /// <summary>
        /// Dispatch follows the measurement's own 3D flag rather than this break's Is3D.
        /// </summary>
        bool GetWallMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
        {
            if (mmt.Is3D)
            {
                return GetWallMeasurement3D(mmt, out pt0, out pt1);
            }
            return GetWallMeasurement2D(mmt, out pt0, out pt1);
        }

        /// <summary>
        /// Uses the wall's centre line rather than _origSeg, with the break t values applied to it.
        /// Only END0_R, BREAK_R and END1_R produce points.
        /// </summary>
        bool GetWallMeasurement3D(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
        {
            pt0 = pt1 = PointD.Origin;
            if (!_pObj.IsA(TypeID.Wall))
            {
                return false;
            }

            var wall = (Wall)_pObj;
            var wallCenterLine = wall.GetCenterLine();
            uint measureType = mmt.GetID();
            switch ((MSR_TYPE)measureType)
            {
                case MSR_TYPE.MSR_END1_R:
                    pt0 = wallCenterLine.GetPointByT(Math.Max(_startT, _endT));
                    pt1 = wallCenterLine.P1;
                    break;

                case MSR_TYPE.MSR_BREAK_R:
                    pt0 = wallCenterLine.GetPointByT(Math.Min(_startT, _endT));
                    pt1 = wallCenterLine.GetPointByT(Math.Max(_startT, _endT));
                    break;

                case MSR_TYPE.MSR_END0_R:
					pt0 = wallCenterLine.P0;
                    pt1 = wallCenterLine.GetPointByT(Math.Min(_startT, _endT));
                    break;

                default:
                    return false;
            }

            // offset along wall normal.
            PointD normal = wall.GetNormal();
            // Pushes the dimension out along the wall normal by the wall's thickness.
            mmt.Container3D.Add(new LMC_OffsetAlongVec(normal, wall.Thickness, /*bAlongDimLine*/true, /*bAlongDimDirection*/true));

            // set a 6-inch offset
            int index = 0;
            double yOffset = 0.0;
            // Both points are raised by the same amount. Sector walls use the sector height plus
            // 762, and railings the wall height (0 for WC_NONE) plus 762. Other walls end 762
            // above surface polygon 0's P2: with P2 at Z 2,400 and pt0 at 0, the lift is 3,162.
            if (this._pObj.IsA(TypeID.SectorWall))
            {
                // Place balance measurement higher above the placement of measurements to compensate for the height of the wall path model.
                Sector sector = ((SectorWall)this._pObj).GetSector();
                if (sector != null)
                {
                    yOffset = sector.Height + 762.0;
                }
            }
            else if (this._pObj.IsA(TypeID.RailingWall))
            {
                RailingWall rail = (RailingWall)this._pObj;
                yOffset = (rail.DeckRailingConstruction == WallConstructionID.WC_NONE ? 0.0 : rail.WallHeight) + 762.0;
            }
            else
            {
                yOffset = wall.GetSurfacePolyNoCopy(index).P2.Z - pt0.Z + 762.0;
            }

            // offset Z by the wall height.
            pt1 = pt1.AddZ(yOffset);
            pt0 = pt0.AddZ(yOffset);
            return true;
        }

        // assumes the following is the case:
        // - measurement at parent level
        // - conversion AND linking to screen takes place OUTSIDE of this object.
        bool GetWallMeasurement2D(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
        {
            pt0 = pt1 = PointD.Origin;
            if (!_pObj.IsA(TypeID.Wall))
            {
                return false;
            }

            uint measureType = mmt.GetID();

			Wall wall = (Wall)_pObj;

            // Flags are cleared first, so only the left-side cases end up with BF_MSR_BIT4 set.
            mmt.SetDisplayFlags(0);

            PointD normal = GetNormal2D();

			LineSeg leftSeg;
			LineSeg rightSeg;
			if (wall.Thickness > 0)
			{
				leftSeg = wall.GetSurfaceLine(0);
				rightSeg = wall.GetSurfaceLine(1);
				normal = normal * (wall.Thickness / 2.0);
			}
			else
			{
				leftSeg = wall.GetCenterLine();
				rightSeg = wall.GetCenterLine();
			}
            switch ((MSR_TYPE)measureType)
            {
                case MSR_TYPE.MSR_END0_L:
                    pt0 = rightSeg.P0;
                    pt1 = _origSeg.GetPointByT(Math.Min(_startT, _endT)) - normal;
                    mmt.SetDisplayFlag(OBJ_DIM_FLAGS.BF_MSR_BIT4, true);
                    break;

                case MSR_TYPE.MSR_END0_R:
					pt0 = leftSeg.P0;
                    pt1 = _origSeg.GetPointByT(Math.Min(_startT, _endT)) + normal;
                    break;

                case MSR_TYPE.MSR_BREAK_L:
                    pt0 = _origSeg.GetPointByT(Math.Min(_startT, _endT)) - normal;
                    pt1 = _origSeg.GetPointByT(Math.Max(_startT, _endT)) - normal;
                    mmt.SetDisplayFlag(OBJ_DIM_FLAGS.BF_MSR_BIT4, true);
                    break;

                case MSR_TYPE.MSR_BREAK_R:
                    pt0 = _origSeg.GetPointByT(Math.Min(_startT, _endT)) + normal;
                    pt1 = _origSeg.GetPointByT(Math.Max(_startT, _endT)) + normal;
                    break;

                case MSR_TYPE.MSR_END1_L:
                    pt0 = _origSeg.GetPointByT(Math.Max(_startT, _endT)) - normal;
                    pt1 = rightSeg.P1;
                    mmt.SetDisplayFlag(OBJ_DIM_FLAGS.BF_MSR_BIT4, true);
                    break;

                case MSR_TYPE.MSR_END1_R:
                    pt0 = _origSeg.GetPointByT(Math.Max(_startT, _endT)) + normal;
                    pt1 = leftSeg.P1;
                    break;

                default:
                    return false;
            }

            // normalize to the lowest elevation of the entire wall.
            double minZ = Math.Min(_origSeg.P0.Z, leftSeg.P0.Z);
            pt0 = pt0.SetZ(minZ);
            pt1 = pt1.SetZ(minZ);

			if (_pObj.IsA(TypeID.SectorWall))
            {
                // Sector walls get a fixed 500 height offset at both ends.
                mmt.Pt0HeightOffset3D = 500.0;
                mmt.Pt1HeightOffset3D = 500.0;
            }

            return true;
        }

        bool GetDoodadMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
        {
            // Measures along the stored segment only. A clockwise loop sets BF_MSR_BIT4, and only
            // the three _R types produce points.
            uint measureType = mmt.GetID();
            var doodad = (DoodadLines)_pObj;
			if (doodad.IsLoop)
			{
				var poly = doodad.GetControlPointsAsPoly();
				if (poly.IsCWXY())
				{
					mmt.SetDisplayFlag(OBJ_DIM_FLAGS.BF_MSR_BIT4, true);
				}
			}

            switch ((MSR_TYPE)measureType)
            {
                case MSR_TYPE.MSR_END0_R:
                    pt0 = _origSeg.P0;
                    pt1 = _origSeg.GetPointByT(Math.Min(_startT, _endT));
                    break;

                case MSR_TYPE.MSR_BREAK_R:
                    pt0 = _origSeg.GetPointByT(Math.Min(_startT, _endT));
                    pt1 = _origSeg.GetPointByT(Math.Max(_startT, _endT));
                    break;

                case MSR_TYPE.MSR_END1_R:
                    pt0 = _origSeg.GetPointByT(Math.Max(_startT, _endT));
                    pt1 = _origSeg.P1;
                    break;

                default:
                    pt0 = pt1 = PointD.Origin;
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Takes the first pair whose flattened line gives pt a t in [0,1] and replaces pt by the
        /// point at that t on the 3D pair, so pt gains the roof's Z. If no pair qualifies, pt is
        /// unchanged. The return value is pt's t on the flat line from the first point to the last.
        /// </summary>
        double ProjectPtToPhysSegList(GeomD physSegList, ref PointD pt)
        {
            PointD p0 = physSegList.P0;
            PointD p1 = physSegList.LastPoint;
            LineSeg baseLine = LineSeg.CreateNoZ(p0, p1);
            double bt = baseLine.SnapT(pt); // base t coord.

            for (int i = 0; i < physSegList.Count; i += 2)
            {
                p0 = physSegList.GetPoint(i);
                p1 = physSegList.GetPoint(i + 1);
                baseLine = LineSeg.CreateNoZ(p0, p1);
                double t = baseLine.SnapT(pt);
                if (SktMathExt.Range0_1(t))
                {
                    baseLine = new LineSeg(p0, p1);
                    pt = baseLine.GetPointByT(t);
                    break;
                }
            }
            return bt;
        }

        /// <summary>
        /// End measurements stop at a ridge when one lies between the break and that end, and the
        /// result points are projected onto the physical segments.
        /// </summary>
        bool GetRoofFPMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
        {
			pt0 = pt1 = PointD.Origin;
			uint measureType;
            measureType = mmt.GetID();
            Roof2FP pObj;
            if (!this._pObj.IsA(TypeID.Roof2FP))
            {
                return false;
            }

            pObj = (Roof2FP)_pObj;
            // Sets BF_MSR_BIT4 for clockwise footprints and BF_DIMENSION_TOWARD in 3D. The flags
            // are applied on both the success and the default exit.
            uint dimFlags = 0;
            if (pObj.GetControlPointsAsPoly().IsCWXY())
            {
                dimFlags |= OBJ_DIM_FLAGS.BF_MSR_BIT4;
            }
			if (Is3D)
				dimFlags |= OBJ_DIM_FLAGS.BF_DIMENSION_TOWARD;
			// The physical pairs of the selected edge, used for projecting the ridge start point
			// and the result points.
			GeomD physSegList = pObj.GetPhysicalSegList(_edgeIndex);
            switch ((MSR_TYPE)measureType)
            {
                // Left-side measurements run from the break point to the next ridge, forward for
                // END0_L and backward for END1_L. With no ridge in range they collapse to zero
                // length at P0.
                case MSR_TYPE.MSR_END0_L:
                    double t0 = Math.Min(_startT, _endT);
                    // The search starts from the break point projected onto the roof, not from its
                    // flat position.
                    PointD ridgePt = _origSeg.GetPointByT(t0);
                    ProjectPtToPhysSegList(physSegList, ref ridgePt);
                    bool gotRidge = FindRidgeInSegList(_origSeg, ridgePt, /*bForward*/true, out PointD t2);
                    double t1 = gotRidge ? _origSeg.SnapTXY(t2) : -1.0;
                    if (gotRidge && SktMathExt.Range0_1(t1))
                    {
                        pt0 = _origSeg.GetPointByT(Math.Min(t0, t1));
                        pt1 = _origSeg.GetPointByT(Math.Max(t0, t1));
                        ProjectPtToPhysSegList(physSegList, ref pt0);
                        ProjectPtToPhysSegList(physSegList, ref pt1);
                    }
                    else
                    {
                        pt0 = pt1 = _origSeg.P0;
                    }
                    break;

                case MSR_TYPE.MSR_END1_L:
                    double startT = Math.Max(_startT, _endT);
                    ridgePt = _origSeg.GetPointByT(startT);
                    ProjectPtToPhysSegList(physSegList, ref ridgePt);
                    gotRidge = FindRidgeInSegList(_origSeg, ridgePt, /*bForward*/false, out PointD ridgeBack);
                    t1 = gotRidge ? _origSeg.SnapPointXY(ridgeBack, out var snap, 1e-06) : -1.0;
                    if (gotRidge && SktMathExt.Range0_1(t1))
                    {
                        pt0 = _origSeg.GetPointByT(Math.Min(startT, t1));
                        pt1 = _origSeg.GetPointByT(Math.Max(startT, t1));
                        ProjectPtToPhysSegList(physSegList, ref pt0);
                        ProjectPtToPhysSegList(physSegList, ref pt1);
                    }
                    else
                    {
                        pt0 = pt1 = _origSeg.P0;
                    }
                    break;

                // Example: with the break at t 0.6 and a ridge behind it at 0.4, this measures 0.4
                // to 0.6. With no ridge it measures P0 to 0.6.
                case MSR_TYPE.MSR_END0_R:
                    t0 = Math.Min(_startT, _endT);
                    ridgePt = _origSeg.GetPointByT(t0);
                    ProjectPtToPhysSegList(physSegList, ref ridgePt);
                    gotRidge = FindRidgeInSegList(_origSeg, ridgePt, /*bForward*/false, out PointD ridgeStart);
                    double ridgeEndT = gotRidge ? _origSeg.SnapTXY(ridgeStart) : -1.0;
                    if (gotRidge && SktMathExt.Range0_1(ridgeEndT))
                    {
                        pt0 = _origSeg.GetPointByT(Math.Min(t0, ridgeEndT));
                        pt1 = _origSeg.GetPointByT(Math.Max(t0, ridgeEndT));
                    }
                    else
                    {
                        pt0 = _origSeg.P0;
                        pt1 = _origSeg.GetPointByT(t0);
                    }
                    ProjectPtToPhysSegList(physSegList, ref pt0);
                    ProjectPtToPhysSegList(physSegList, ref pt1);
                    break;

                case MSR_TYPE.MSR_BREAK_R:
                    pt0 = _origSeg.GetPointByT(Math.Min(_startT, _endT));
                    ProjectPtToPhysSegList(physSegList, ref pt0);
                    pt1 = _origSeg.GetPointByT(Math.Max(_startT, _endT));
                    ProjectPtToPhysSegList(physSegList, ref pt1);
                    // A break that spans a ridge gets pt1 levelled to pt0's Z and OffsetIndex 1,
                    // and in 3D the TOWARD bit is flipped. A break on one slope keeps both Z
                    // values and OffsetIndex 0.
                    if (ArePointsOnDifferentSidesOfRidge(_origSeg, pt0, pt1, out PointD t3))
                    {
                        pt1 = pt1.SetZ(pt0.Z);
                        mmt.OffsetIndex = 1;
                        
                        if (Is3D)
							dimFlags ^= OBJ_DIM_FLAGS.BF_DIMENSION_TOWARD;
                    }
                    else
                    {
                        mmt.OffsetIndex = 0;
                    }
                    break;
                // Mirrors END0_R: it runs from the break's far end forward to a ridge, or to P1
                // when none is in range.
                case MSR_TYPE.MSR_END1_R:
                    startT = Math.Max(_startT, _endT);
                    ridgePt = _origSeg.GetPointByT(startT);
                    ProjectPtToPhysSegList(physSegList, ref ridgePt);
                    gotRidge = FindRidgeInSegList(_origSeg, ridgePt, /*bForward*/true, out PointD ridgeEnd);
                    ridgeEndT = gotRidge ? _origSeg.SnapTXY(ridgeEnd) : -1.0;
                    if (gotRidge && SktMathExt.Range0_1(ridgeEndT))
                    {
                        pt0 = _origSeg.GetPointByT(Math.Min(startT, ridgeEndT));
                        pt1 = _origSeg.GetPointByT(Math.Max(startT, ridgeEndT));
                    }
                    else
                    {
                        pt0 = _origSeg.GetPointByT(startT);
                        pt1 = _origSeg.P1;
                    }
                    ProjectPtToPhysSegList(physSegList, ref pt0);
                    ProjectPtToPhysSegList(physSegList, ref pt1);
                    break;
                default:
                    mmt.SetDisplayFlags(dimFlags);
                    return false;
            }

            mmt.SetDisplayFlags(dimFlags);
            return true;
        }

        /// <summary>
        /// True when pt0 and pt1 lie strictly on opposite sides, in t along horizRange, of the
        /// ridge found from pt0 in either direction. The backward ridge is tested first, and
        /// ridgePt is the origin when neither ridge separates them.
        /// </summary>
        bool ArePointsOnDifferentSidesOfRidge(LineSeg horizRange, PointD pt0, PointD pt1, out PointD ridgePt)
        {
            bool bGotRidge = FindRidgeInSegList(horizRange, pt0, /*bForward*/false, out PointD ridge0);
            bool bGotRidge2 = FindRidgeInSegList(horizRange, pt0, /*bForward*/true, out PointD ridge1);
            // These t values are computed even for a ridge that was not found, but they are
            // compared only when it was.
            double rt0 = horizRange.SnapTXY(ridge0);
            double rt1 = horizRange.SnapTXY(ridge1);
            double dt0 = horizRange.SnapTXY(pt0);
            double dt1 = horizRange.SnapTXY(pt1);

            if (bGotRidge)
            {
                if (((SktMathExt.LT(dt0, rt0) && SktMathExt.GT(dt1, rt0))) ||
                    ((SktMathExt.LT(dt1, rt0) && SktMathExt.GT(dt0, rt0))))
                {
                    ridgePt = ridge0;
                    return true;
                }
            }
            if (bGotRidge2)
            {
                if (((SktMathExt.LT(dt0, rt1) && SktMathExt.GT(dt1, rt1))) ||
                    ((SktMathExt.LT(dt1, rt1) && SktMathExt.GT(dt0, rt1))))
                {
                    ridgePt = ridge1;
                    return true;
                }
            }
            ridgePt = PointD.Origin;
            return false;
        }

        /// <summary>
        /// Shape measurements run along the stored side. In 3D the dimension is offset along the
        /// polygon's surface normal.
        /// </summary>
        bool GetShapeMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
        {
            pt0 = pt1 = PointD.Origin;

			if (_pObj == null)
				return false;

            uint measureType = mmt.GetID();
            switch ((MSR_TYPE)measureType)
            {
                case MSR_TYPE.MSR_END1_R:
                    pt0 = _origSeg.GetPointByT(Math.Max(_startT, _endT));
                    pt1 = _origSeg.P1;
                    break;

                case MSR_TYPE.MSR_BREAK_R:
                    pt0 = _origSeg.GetPointByT(Math.Min(_startT, _endT));
                    pt1 = _origSeg.GetPointByT(Math.Max(_startT, _endT));
                    break;

                case MSR_TYPE.MSR_END0_R:
					pt0 = _origSeg.P0;
                    pt1 = _origSeg.GetPointByT(Math.Min(_startT, _endT));
                    break;

                default:
                    return false;
            }

            if (mmt.Is3D)
            {
                PointD normal = ((Shape)_pObj).Poly.GetSurfaceNormal();
                mmt.Container3D.Add(new LMC_OffsetAlongVec(normal, false, /*bAlongDimLine*/true, /*bAlongDimDirection*/true));
            }

            return true;
        }

        /// <summary>
        /// Exterior surface measurements run along the line the surface chose. In 3D, unless that
        /// line came from manual editing, the points are lifted to the surface's maximum height.
        /// </summary>
        bool GetSurfaceMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
        {
            pt0 = pt1 = PointD.Origin;

			if (_pObj == null)
				return false;

            uint measureType = mmt.GetID();
            switch ((MSR_TYPE)measureType)
            {
                case MSR_TYPE.MSR_END1_R:
                    pt0 = _origSeg.GetPointByT(Math.Max(_startT, _endT));
                    pt1 = _origSeg.P1;
                    break;

                case MSR_TYPE.MSR_BREAK_R:
                    pt0 = _origSeg.GetPointByT(Math.Min(_startT, _endT));
                    pt1 = _origSeg.GetPointByT(Math.Max(_startT, _endT));
                    break;

                case MSR_TYPE.MSR_END0_R:
					pt0 = _origSeg.P0;
                    pt1 = _origSeg.GetPointByT(Math.Min(_startT, _endT));
                    break;

                default:
                    return false;
            }

            if (mmt.Is3D && (_pObj.IsA(TypeID.ExteriorSurface)))
            {
                ExteriorSurface pES = (ExteriorSurface)_pObj;
                if (!_exSurfManualEditing)
                {
                    double height = pES.GetMaxHeight();
                    pt0 = pt0.SetZ(height);
                    pt1 = pt1.SetZ(height);
                }
                PointD normal = pES.GetFaceNormal();
                mmt.Container3D.Add(new LMC_OffsetAlongVec(normal, false, /*bAlongDimLine*/true, /*bAlongDimDirection*/true));
            }

            return true;
        }

		/// <summary>
		/// The corners run bottom+normal, bottom−normal, top−normal, top+normal. The rectangle
		/// stands upright at the divider point from minZ to maxZ and is twice the normal's length
		/// wide.
		/// </summary>
		Polygon CreateDividerRect(double minZ, double maxZ, PointD divider, PointD normal)
        {
            PointD negNormal = -normal;

            // first compute point at origin.
            PointD pt0 = divider.SetZ(minZ);
            PointD pt2 = divider.SetZ(maxZ);

            // form 4-sided polygon.
            return new Polygon(
                pt0 + normal,
                pt0 + negNormal,
                pt2 + negNormal,
                pt2 + normal
            );
        }

		/// <summary>
		/// This method is intended to compute whether ridge valley or other special features
		///  are 'most-gridlined' between virtual dimensioning of a gabled (or exposed beam) roof.  Will
		///  work for any kind of roof, just thought of the gable/exposed-beam because it is a
		///  significant feature for the layout.
		///
		/// The goal of this method is to find the ridge with min or max U-coordinate on the same
		///  side as the pt specified.
		///
		/// Given a physSegList,  search for a starting segment (4 points).  Check if the u-coords
		/// of both end points of that segment cover the u-coord of pt.  If not, move up (for bForward=true)
		/// or down (bForward=false).  and check the next segments.
		///
		/// When we do find the correct segment,  find where the crux of the ridge is by
		///  scanning up or down again, checking if 2d angle is different.  Return the ridge point
		///  plus true.
		///
		/// If subtlety to look for: line of 4 points can have an orthog non-(0,0) so two angle diffs
		/// per line.  Also,  for non-cw polys, not tested, likely doesn't work but no way to check because
		/// InSketch doesn't auto-create ridges in that case.
		///
		/// If ridge not found, ridgePt is set to PointD.Min and returns false.
		/// </summary>
		bool FindRidgeInSegList(LineSeg horizRange, PointD fromPt, bool bForward, out PointD ridgePt)
        {
            // Only roof footprints are searched. The pair list comes from the selected object and
            // edge, while horizRange only supplies the t scale.
            if (this._pObj != null && this._pObj.IsA(TypeID.Roof2FP))
            {
                Roof2FP pROOF = (Roof2FP)_pObj;
				GeomD physSegList = pROOF.GetPhysicalSegList(_edgeIndex);

				// Fewer than three points means at most one pair, so there is no neighbour to
				// compare against.
				if (physSegList.Count > 2)
                {
					double ut0 = horizRange.SnapTXY(fromPt);

					int iIndOfBaseSeg = -1;    // no assignment needed, placate compiler
					PointD base0 = PointD.Origin;
					PointD base1 = PointD.Origin;
					for (int i = 0; i < physSegList.Count - 1; i += 2)
					{
						base0 = physSegList[i];
						base1 = physSegList[i + 1];


						double bt0 = horizRange.SnapTXY(base0);
						double bt1 = horizRange.SnapTXY(base1);

						// The base pair is the first whose end t values bracket fromPt's t,
						// inclusively. This works only for pairs whose first point has the lower
						// t.
						if (SktMathExt.GE(ut0, bt0) && SktMathExt.LE(ut0, bt1))
						{
							// found it
							iIndOfBaseSeg = i;
							break;
						}
					}

					if (iIndOfBaseSeg >= 0) // if found
                    {
						PointD segDir = PointD.Origin;
						var baseDir = PointD.NormalizedVector(base0, base1);

						// The walk steps two points at a time in the chosen direction. A neighbour
						// is checked only if it touches the previous pair within 1 unit and its
						// second point projects inside horizRange.
						int iOffset = bForward ? 2 : -2;
						int j = iIndOfBaseSeg + iOffset;
						while (j >= 0 && j < physSegList.Count)
						{
							PointD segT0 = physSegList.GetPoint(j);
							PointD segT1 = physSegList.GetPoint(j + 1);

							//new code to prevent finding ridgePt as reported in bug #1761
							if (segT0.IsEqualByDistance(base0, 1.0) || segT0.IsEqualByDistance(base1, 1.0) ||
									  segT1.IsEqualByDistance(base0, 1.0) || segT1.IsEqualByDistance(base1, 1.0))
							{
								if (SktMathExt.Range0_1(horizRange.SnapTXY(segT1)))
								{

									segDir = PointD.NormalizedVector(segT0, segT1);
									double orthog = PointD.CrossProduct(segDir, baseDir).Magnitude;
									//** I think it doesn't hurt to just generically check for end != base, but only ridges are
									// placed in 'forward or back' direction.
									if (SktMathExt.GT(orthog, RIDGE_ANGLE_EPS))
									{
										// A turn sharper than RIDGE_ANGLE_EPS is a ridge. Going
										// forward the ridge is the neighbour's first point, going
										// back its second.
										ridgePt = bForward ? segT0 : segT1;
										return true;
									}
								}

							}

							// Each step makes the checked pair the new base, so the next turn is
							// measured against it rather than the original pair.
							base0 = segT0;
							base1 = segT1;
							baseDir = segDir;
							j += iOffset;
						}

					}
				}
			}

			ridgePt = PointD.Min;

			return false;
		}

		/// <summary>
		/// Clears the flags and gives only the three _R measurements along the stored line.
		/// </summary>
		bool GetRoofWireLineMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
        {
            uint measureType = mmt.GetID();

			mmt.SetDisplayFlags(0);

			switch ((MSR_TYPE)measureType)
			{
				case MSR_TYPE.MSR_END0_R:
					pt0 = _origSeg.P0;
					pt1 = _origSeg.GetPointByT(Math.Min(_startT, _endT));
					break;

				case MSR_TYPE.MSR_BREAK_R:
					pt0 = _origSeg.GetPointByT(Math.Min(_startT, _endT));
					pt1 = _origSeg.GetPointByT(Math.Max(_startT, _endT));
					break;

				case MSR_TYPE.MSR_END1_R:
					pt0 = _origSeg.GetPointByT(Math.Max(_startT, _endT));
					pt1 = _origSeg.P1;
					break;

				default:
					pt0 = pt1 = PointD.Origin;
					return false;
			}
			return true;
		}

        /// <summary>
        /// True only when the shape's polygon snaps to a perpendicular edge, the shape sits on an
        /// exterior surface, and the snapped point is nearer than the threshold and not on the
        /// surface's own edge. A click near an edge shared with the surface therefore goes to the
        /// surface.
        /// </summary>
        bool ShouldBreakMaterialShape(MaterialShape materialShape, PointD pt)
        {
            PointD outClosestPerpEdgePt;

            if (materialShape != null && materialShape.Poly.SnapToClosestPerpendicularEdge(pt, out outClosestPerpEdgePt))
            {
                var addition = materialShape.SurfaceObj as ExteriorSurface;
                if (addition != null &&
                    outClosestPerpEdgePt.DistanceSquared(pt) < MATERIAL_SHAPE_BREAK_DIST_SQUARED)
                {
                    if (!addition.PointIsOnEdge(outClosestPerpEdgePt))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
