using System;
using Sketch.Sys;
using Sketch.Data.Res;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
	[Serializable]
	public class RefLineGeom : DoodadLines
	{
		private static readonly TypeIDs _typeIDs = InitTypeIDs();
		public static void AddToTypeIDs(TypeIDs typeIDs)
		{
			DoodadLines.AddToTypeIDs(typeIDs);
			typeIDs.Add(TypeID.RefLineGeom);
		}
		private static TypeIDs InitTypeIDs()
		{
			var rv = new TypeIDs();
			AddToTypeIDs(rv);
			return rv;
		}
		public RefLineGeom(ObjectsContainer container, SktID objID) : base(container, TypeID.RefLineGeom, objID, _typeIDs)
		{
		}

		public bool ForceDims { get; set; }

		public int InheritedPlanSelect(DisplayParams dp, PointD pt, SelectionRecord record = null)
		{
			return base.PlanSelect(dp, pt, record);
		}

		public int InheritedPlanSelect(DisplayParams dp, Rect rect)
		{
			return base.PlanSelect(dp, rect);
		}

		/// <summary>
		/// Always reports a miss. The base hit-test stays reachable through InheritedPlanSelect.
		/// </summary>
		public override int PlanSelect(DisplayParams dp, PointD pt, SelectionRecord record = null)
		{
			return 0;// We don't want to be selected in the plan; let the refLine handle it.
		}

		public override int PlanSelect(DisplayParams dp, Rect rect)
		{
			return 0;// We don't want to be selected in the plan; let the refLine handle it.
		}
		public override BoundingCube GetBoundingCube(DisplayParams dp)
		{
			// An empty cube keeps the object out of the 3D bounds when camera-only objects are
			// hidden or there is no RefLine parent.
			if (dp != null && (dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET))
				|| RefLine == null)// Don't display point-only refLines. 
			{
				return BoundingCube.Empty;
			}
			return base.GetBoundingCube(dp);
		}
		protected override bool GetSelectiveViewFlags(out SelectiveViewFlags hide, out SelectiveViewFlags outline)
		{
			hide = SelectiveViewFlags.REFERENCE_AREAS_HIDE;
			outline = SelectiveViewFlags.REFERENCE_AREAS_OUTLINE;
			return true;
		}
		public override bool IsSelectiveViewFlagOn(uint flag, View view)
		{
			return (RefLine != null) && RefLine.IsSelectiveViewFlagOn(flag, view);
		}
		public override void PlanDisplay(DisplayParams dp)
		{
			var refLine = RefLine;
			var type = refLine?.PIElementType;
			var _class = refLine?.PIElementClass;
			var mode = GetSelectiveViewMode(type, _class, dp);
			if (mode == SelectiveViewMode.HIDE)
				return;
			var isOutline = SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.AS_OUTLINE) || (mode == SelectiveViewMode.OUTLINE);
			dp.engine.SetZOrder(isOutline ? 0 : 8);
			// Nothing more is drawn without a RefLine parent.
			if (refLine == null)
				return;// Happens on old files.
			var st = refLine.DrawingProps;
			// Ridge vents override the z-order chosen above.
			if (refLine.IsRidgeVent)
				dp.engine.SetZOrder(9);
			RenderFillType _;
			StandardSetDrawProps(dp, SktMath.IsFlagOn(dp.dispFlags,DisplayFlags.DRAW_UNSET) ? DrawingProps.ROOF_FACE:st,out _);
			var refLine2 = RefLine;
			if (refLine2 != null && refLine2.UnderStairs)
			{
				// Under-stairs lines use their own props only in image-field mode. Otherwise they
				// take the hidden style.
				var isImage = dp.view.IsDisplayFlagOn(DisplayFlags.VIEW_UNSET);// Must use < f = below stairs if in image field mode, else hide stairs. 
				var t = isImage ? st : DrawingProps.HIDDEN;
				DrawProps.GetDrawProp(t).SetProps(dp.engine);
				if (isImage)
					dp.engine.SetZOrder(8);
			}
			// Applied last so outline mode wins over the props set above.
			if (mode == SelectiveViewMode.OUTLINE)
				StandardSetDrawProps(dp, DrawingProps.HIDDEN, out _);
			Draw(dp, 0, int.MaxValue);
		}
		public override void CameraDisplay(DisplayParams dp)
		{
			var refLine = RefLine;
			if (refLine == null || !refLine.IsA(TypeID.RefLine))
				return;// Happens on old files.
			var type = refLine.PIElementType;
			var _class = refLine.PIElementClass;
			var mode = GetSelectiveViewMode(type, _class, dp);
			if (mode == SelectiveViewMode.HIDE)
				return;
			DrawProps.GetDrawProp(( mode == SelectiveViewMode.OUTLINE) ? DrawingProps.HIDDEN : DrawingProps.DEFAULT).SetProps(dp.engine);
			if (mode != SelectiveViewMode.OUTLINE || ForceDims)
			{
				dp.engine.SetFillColor(refLine.LineColor);
				dp.engine.SetPenColor(refLine.LineColor);
			}
			// The simple-line path is taken for non-volume lines or when the simple-line flag is
			// set. Highlighting only applies here.
			if (!ShouldDisplayAsVolume() || SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.DRAW_UNSET))
			{
				if (dp.view.IsObjHighlighted(refLine.ID))
				{
					dp.engine.SetPenColor(SysCore.STDCOLOR_HIGHLIGHT);
					dp.engine.SetLineWidth(2); //SKT DRAWING, camera display
				}
				var displayLine_ = GetDisplayLine(out _);// Draw as a simple line.
				dp.engine.LineStrip(displayLine_.GetPoints());
				return;
			}

			// Normal displayon
			var _2 = (dp.view.IsDisplayFlagOn(ViewDisplayFlags.WIRE) || (mode == SelectiveViewMode.OUTLINE))? RenderFillType.RFT_OUTLINE : RenderFillType.RFT_BOTH;
			var materialID = refLine.LineTextureID;
			// Outline mode or a view with neither texture flag turns off the texture by using
			// material 0.
			if ((mode == SelectiveViewMode.OUTLINE) || (!dp.view.IsDisplayFlagOn(ViewDisplayFlags.RENDERED) && !(dp.view.IsDisplayFlagOn(ViewDisplayFlags.RENDERED))))
				materialID = 0;
			var sketchTexture = new Texture(materialID, Host);
			GeomD displayLine;
			var polygons = GetDisplayPolygons(dp.engine, out displayLine, refLine.Width, refLine.Height);
			foreach (var poly in polygons)
			{
				// Each polygon is drawn as a raw quad rather than through the standard polygon
				// path, which adjusts lighting.
				var quad = (GeomD)poly; // the standard way of displaying the quad does lighting adjustment and makes the text not visible on refLines....
				var p0 = quad.P0;
				var p1 = quad.P1;
				var p2 = quad.P2;
				var p3 = quad.P3;
				dp.engine.DrawQuad(p0, p1, p2, p3, materialID, _2, sketchTexture.GetWidth(), sketchTexture.GetHeight());
			}
		}

		public bool ShouldDisplayAsVolume()
		{
			var refLine = RefLine;
			var parent = refLine.Parent;
			if (parent != null)
			{
				// If it's attached to a wall or a roof, don't use 3D, use dims at 127 on on one side or the other unless ForceDims is true.
				if (parent.IsA(TypeID.WallSurface) || parent.IsA(TypeID.Roof2) || parent.IsA(TypeID.RoofWireFrameGroup) || parent.IsA(TypeID.RoofWireFace))
				{
					if (!ForceDims)
					{
						return false;
					}
				}
			}
			// Otherwise a bar is drawn only when width or height is above zero.
			return (refLine.Width.GT0() || refLine.Height.GT0());
		}

		// Answers a GeomD connecting from the controlPoints, shifted up by BaseHeight, at the cut plane if necessary.
		// Also answers the normal to use for that GeomD, as usual sign change to make it go away from the wall if there is one rule....
		public GeomD GetDisplayLine(out PointD containerNormal)
		{
			var refLine = RefLine;
			if (refLine == null) // Occurs on saved files???
			{
				containerNormal = new PointD(0, 0, 1);
				return null;
			}
			var parent = refLine.Parent;
			// Get vertical distance from parent/base to control points.
			var displayLine = new GeomD(GetControlPoints());
			containerNormal = refLine.GetContainerNormal(); // Always point away from the wall if there is one.
			var height = refLine.BaseHeight;
			// NOTE!!! The following code handles displaying refLines, but not wallEnds.  See WallEnd for wallEnd code where this is all repeated. 
			var z0 = SktMathExt.EQ0(containerNormal.Z);
			// A zero Z in the normal means the line stands against a vertical surface. It is
			// pushed 127 along the normal before the height shift below.
			if (z0)
			{
				// Vertical refLine; Use the control points and display it in the "on" direction (opposite the wall normal), 127 inches away from the center of the lineSeg. 
				// Note; This is position dependent. 
				var push = containerNormal * 127; // Since containerNormal is opposite control points...
												  // NOTE!!!  The following requires each point only be on interior edge of the points.  
				for (var i = 0; i < displayLine.Count; i++)
				{
					displayLine[i] += push;// Push the center of the refLine out into the wall.
				}
			}
			else if ((refLine.Height == 0) || (parent != null && ((parent.IsA(TypeID.Roof2) || parent.IsA(TypeID.RoofWireFrameGroup) || parent.IsA(TypeID.RoofWireFace)))))
			{
				// Horizontal refLine or attached to a roof; Flip normal, since we want it to go downward, not upward, and push the height up by 127 so that the top of the GeomD is along the edge of the wall or roof. 
				containerNormal = -containerNormal;
				height += 127;
			}
			// Move all the control points vertically by the baseHeight. 
			for (var i = 0; i < displayLine.Count; i++)
				displayLine.AddZToPoint(i, height);

			return displayLine;
		}

		// Get a Vector3 array for drawing, with each pair of points being the start and end of a quad lying along the displayLine, at the displayLine's center line.
		public Polygons GetDisplayPolygons(RenderEngine engine, out GeomD displayLine)
		{
			return GetDisplayPolygons(engine, out displayLine, RefLine.Width, RefLine.Height);
		}
		//
		// Use the width and height parameters for the width,height of the refLine.  This is used for view thumbnails.
		public Polygons GetDisplayPolygons(RenderEngine engine, out GeomD displayLine, double width, double height)
		{
			PointD containerNormal;
			displayLine = GetDisplayLine(out containerNormal);
			// A zero width becomes 2 so thumbnails still show a bar. A negative width is passed
			// through unchanged.
			if (width.EQ0())
				width = 2; // Make sure they're visable in thumbnails. 
			// 6 points per quad * 4 quads per wall. 
			var polygons = new Polygons((displayLine.Count - 1) * 6);
			// The side is shifted by half the height along the normal, so the cube's centre sits
			// half a height off the line and one face lies on it.
			var offset = containerNormal * 0.5 * height;
			for (var i = 0; i < displayLine.Count - 1; i++)
			{
				var side = displayLine.GetSide(i).Translate(offset);
				var center = side.GetMidPoint();
				var v = side.GetVector();
				var length = side.GetLength();
				// The width axis is perpendicular to both the segment and the normal.
				var v2 = PointD.CrossProduct(v, containerNormal); // "Width" direction
				engine.Cube(center, v, v2, containerNormal, length, width, height, polygons);
			}
			return polygons;
		}

		// Just return the middle point of the handle.  Move Handles the through the middle of respective sides around the polygon. 
		public override bool GetEditHandlePt(DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID, out PointD pt)
		{
			if (ehType == SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE)
			{
				pt = GetControlPoint(ehID);
				return true;
			}
			// A type of 0 is treated as the first edge. The edge handle sits at the midpoint of
			// the edge, wrapping from the last point back to the first.
			if (ehType == 0 || ehType == SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE)
			{
				if (ehType == 0)
					ehID = 0;
				var p0 = GetControlPoint(ehID);
				var p1 = CircGetControlPoint(ehID + 1);
				pt = PointD.GetMidPoint(p0, p1);
				return true;
			}
			pt = PointD.Origin;
			return false;// We don't do scale or rotate handles for this object.
		}

		public override bool GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos)
		{
			return GetEditHandleInfosAnnoLineOrRefLine(dp, ehInfos);
		}
		protected override void Draw(DisplayParams dp, int from, int to)
		{
			// Adjust for a closed object. from = 0, to = numControlPoints -1  
			if (ForceDims)
			{
				var color = RefLine.LineColor;
				dp.engine.SetPenColor(color);
				dp.engine.SetFillColor(color);
				dp.engine.SetLineWidth(4);
			}
			// The range is clamped to the valid control points, so PlanDisplay's call with
			// int.MaxValue draws every segment.
			from = Math.Max(from, 0);
			to = Math.Min(to, GetNumControlPoints() - 1);
			var controlPoints = GetControlPoints();
			for (var i = from; i < to; i++)
			{
				var pt0 = controlPoints[i];
				var pt1 = controlPoints[i + 1];
				dp.engine.Line(pt0, pt1);
			}
			// Draw lead ins/outs. 
			if (SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.DRAW_UNSET))
			{
				var p0 = controlPoints.P0;
				var p1 = controlPoints.LastPoint;

				// The tick direction is the chord from first to last point, not the end segments.
				// Its magnitude scales the tick length.
				var s = new LineSeg(p0, p1).GetVector();
				const int len = 762; //SKT DRAWING, refline geom leadin/out, arbitrary len
				for (var i = 0; i < 2; i++)
				{
					if (i > 0) // Go in opposite direction on second iteration, but preserving halfDisplayLine[0]/[1] ordering.
						s = -s;
					var p = (i == 0) ? p0 : p1;
					var q = s * len;
					var q2 = q;
					// Each end gets two ticks at +/-45 degrees, pointing along the chord at the
					// start and reversed at the end.
					q = q.RotateXY(Angle.Turn.Deg45_0) + p;
					q2 = q2.RotateXY(Angle.Turn.Neg45_0) + p;
					dp.engine.Line(p, q);
					dp.engine.Line(p, q2);
				}
			}
		}
		
		/// <summary>
		/// Null unless the parent is a RefLine.
		/// </summary>
		public RefLine RefLine
		{
			get
			{
				var parent = Parent;
				
				return ((parent == null) || !parent.IsA(TypeID.RefLine)) ? null : (RefLine)Parent; 
			}
		}

		public RefLine GetRefLine()
		{
			var parent = Parent;
			
			return ((parent == null) || !parent.IsA(TypeID.RefLine)) ? null : (RefLine)Parent; 
		}

		// We overload the onDrag cross here, to update the wall and wallParam
		public override Result ShapeChanged()
		{
			base.ShapeChanged();			
			// Walls are only recorded for a two-point line. Other shapes just clear the bounding
			// cube.
			if (GetNumControlPoints() == 2)
			{
				// The selection tests need DisplayParams, so a throwaway view and a renderer that
				// draws nothing are built just for hit-testing.
				var cpD = Manager.CreateTempObject<View>();
				var dp = new DisplayParams(0, cpD, new DummyRenderEngine());
				var refPt = PointD.Origin;
				var cp = GetControlPoint(0);
				var lpt = GetControlPoint(1);
				var rl = RefLine;
				if (rl == null || !rl.IsA(TypeID.RefLine))
				{
					return new Result(ResultCodes.RC_OK);// Happens on old files. 
				}
				foreach (var wall in GetLevel().GetWalls(false))
				{
					// Reset for each wall: -1 means neither end lies on this wall. If both ends
					// are on it, only end 0 is recorded.
					var i = -1;
					var w0 = wall.GetSurface(0);
					var w1 = wall.GetSurface(1);
					// Hit-testing uses the wall and both surfaces, so an end touching either face
					// or the body counts. End 0 is tested first.
					if (wall.PlanSelect(dp, cp) != 0 || w0.PlanSelect(dp, cp) != 0 || w1.PlanSelect(dp, cp) != 0)
					{
						i = 0;
						refPt = cp;
					}
					else if (wall.PlanSelect(dp, lpt) != 0 || w0.PlanSelect(dp, lpt) != 0 || w1.PlanSelect(dp, lpt) != 0)
					{
						i = 1;
						refPt = lpt;
					}
					if (i != -1) // wall found.
					{
						rl.SetWall(i, wall.ID);
						var wAxis = wall.GetCenterLine();
						var t = wAxis.SnapTXY(refPt); // Don't snap in z....
						var l = wAxis.GetLengthXY();
						var inset = 0;
						// A position past the wall's midpoint is measured from the far end
						// instead, so the stored distance never exceeds half the wall length. For
						// example, on a 200-inch wall with t = 0.8, t becomes 0.2 and d = 40 with
						// inset 1.
						if (t.GE(0.5))
						{
							t = 1 - t;
							inset = 1;// Measure the distance from the other end of the wall. 
						}
						// Distance along the wall in plan units: the plan length times the
						// fraction, so z plays no part.
						var d = l * t;
						rl.SetWallDist(i, d, inset);
					}
				}
			}
			var refLine = RefLine;
			// Cleared after any shape change so the next bounding-cube request reflects the new
			// points.
			refLine?.ClearBoundingCube();
			return new Result(ResultCodes.RC_OK);
		}
	}
}
