/*
 * Models a material region drawn on a surface, such as a foundation or soffit, tied to that
 * surface through SurfaceID. Trim variables come from GetVariable, which calls GetTrimValues,
 * which calls GetEdgeTrimTypesAndLengths, which uses FindFlushShapeEdges and FindFlushPolyEdges;
 * each polygon edge is sorted into one of four trim kinds and its length is added to that kind's
 * total. Sibling shapes, meaning MaterialShape children of the same parent with the same
 * SurfaceID, drive the shared-vertex and overlapping-edge queries that keep neighbouring polygons
 * in step when a vertex or edge is edited. Plan-view selection is refused unless
 * _forceAllowPlanSelect is set, and GetVariableCandidates sets it only for the length of its base
 * call.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using SETVAR = System.Collections.Generic.KeyValuePair<Sketch.CoreEnumerations.SktID, int>;
using Sketch.Interface;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
	// this is used for the foundation and the soffit shapes.
	[Serializable]
	public class MaterialShape : Shape
	{
		/// <summary>
		/// Shared tolerance for two tests in GetEdgeTrimTypesAndLengths: whether the surface normal
		/// matches +Z, and whether an edge runs along the in-plane up direction.
		/// </summary>
		private const double VERTICAL_EPSILON = 0.00060917298090427; // 2 feet slope
		/// <summary>
		/// Distance tolerance in model units for the flush-edge, adjacent-edge and multi-move Z
		/// tests; also the default overlapEpsilon of FindFlushPolyEdges.
		/// </summary>
		private const double EDGE_EPSILON = 127d;

		/// <summary>
		/// Built once for the type and handed to the base constructor, so IsA checks see both the
		/// inherited Shape IDs and TypeID.MaterialShape.
		/// </summary>
		private static readonly TypeIDs _typeIDs = InitTypeIDs();

		/// <summary>
		/// GetEdgeTrimTypesAndLengths gives each polygon edge one of these kinds, and GetTrimValues
		/// keeps one length total per kind.
		/// </summary>
		private enum EdgeTrimType { Bottom, Corner, Side, Top }

		/// <summary>
		/// Read and Write persist this as an int, so the order of the members fixes how stored
		/// values are read back.
		/// </summary>
		public enum MaterialType
		{
			None,
			Foundation,
			Soffit
		};

		private MaterialType _typeOfMaterial;
		/// <summary>
		/// Set only while GetVariableCandidates runs its base call; PlanSelect and CanSelect check
		/// it to let plan-view hits through during that call.
		/// </summary>
		private bool _forceAllowPlanSelect;

		public MaterialShape(ObjectsContainer container, Sketch.CoreEnumerations.SktID objID)
			: base(container, TypeID.MaterialShape, objID, _typeIDs)
		{
			// Used as the fill colour in CameraDisplay when the shape is not drawn as an outline.
			_refAreaColor = Sketch.Sys.Color.GetColorFromArgb(255, 104, 129, 170);
			ShowLabel = false;
		}

		/// <summary>
		/// Adds the base Shape IDs first and then this type's ID, so the set grows along the
		/// inheritance chain.
		/// </summary>
		protected static new void AddToTypeIDs(TypeIDs typeIDs)
		{
			Shape.AddToTypeIDs(typeIDs);
			typeIDs.Add(TypeID.MaterialShape);
		}

		private static TypeIDs InitTypeIDs()
		{
			TypeIDs typeIDs = new TypeIDs();
			MaterialShape.AddToTypeIDs(typeIDs);
			return typeIDs;
		}

		/// <summary>
		/// Resolves SurfaceID on every access and may give null; GetEditHandleInfos falls back to
		/// the base handles in that case.
		/// </summary>
		public Base SurfaceObj => GetByID<Base>(SurfaceID);
		public bool IsFoundationOrSoffit => TypeOfMaterial == MaterialType.Foundation || TypeOfMaterial == MaterialType.Soffit;
		public MaterialType TypeOfMaterial
		{
			get { return _typeOfMaterial; }
			set { _typeOfMaterial = value; }
		}

		#region Variables

		/// <summary>
		/// The base lookup wins first. After that the four trim totals are always computed, before
		/// the name is matched, so every call walks the whole polygon and its siblings. Matching is
		/// done on the uppercased leaf, so "trmb" resolves like "TRMB". If no name matches, the
		/// method returns false and value is 0.
		/// </summary>
		public override bool GetVariable(string variable, out double value, Sketch.CoreInterface.ISketchTransferItemDoc item, bool includeNonLineItemVariables)
		{
			if (base.GetVariable(variable, out value, item, includeNonLineItemVariables))
				return true;

			bool isMetric = GetIsMetric();
			string variableLeaf = variable;
			// Strips the formatting from the variable name, leaving the bare key that the switch
			// statements compare against.
			UnformatVarName(ref variableLeaf);

			value = 0;

			double trimBottom;
			double trimCorner;
			double trimSide;
			double trimTop;

			GetTrimValues(out trimBottom, out trimCorner, out trimSide, out trimTop);

			string varLeafUpper = variableLeaf.ToUpper();

			switch (varLeafUpper)
			{
				// TRIM_BOTTOM
				case "TRMB":
					{
						// LinearUnits converts the raw model length into metric or imperial units,
						// as chosen by GetIsMetric.
						value = Dimensioned.LinearUnits(trimBottom, isMetric, varLeafUpper);
						return true;
					}

				// TRIM_CORNER
				case "TRMC":
                {
						value = Dimensioned.LinearUnits(trimCorner, isMetric, varLeafUpper);
						return true;
					}

				// TRIM_SIDE
				case "TRMS":
					{
						value = Dimensioned.LinearUnits(trimSide, isMetric, varLeafUpper);
						return true;
					}

				// TRIM_TOP
				case "TRMT":
					{
						value = Dimensioned.LinearUnits(trimTop, isMetric, varLeafUpper);
						return true;
					}
			}

			// The opening variables add up over every WallOpening child of the containing exterior
			// surface. With no surface or no openings, they still return true with value 0.
			if (includeNonLineItemVariables) // If anything extra isn't specified then dont include everything.
            {
				switch (varLeafUpper)
				{
					case "OHL":
						{
							var openings = GetContainExteriorSurface()?.ChildrenOfType<WallOpening>();
							if (openings != null)
								foreach (var hdr in openings)
									value += hdr.GetHeaderLength();
							return true;
						}
					case "OFL":
						{
							var openings = GetContainExteriorSurface()?.ChildrenOfType<WallOpening>();
							if (openings != null)
								foreach (var hdr in openings)
									value += hdr.GetHeaderLength();
							return true;
						}
					// OLL adds up leg lengths, where the two cases above add up header lengths.
					case "OLL":
						{
							var openings = GetContainExteriorSurface()?.ChildrenOfType<WallOpening>();
							if (openings != null)
								foreach (var hdr in openings)
									value += hdr.GetLegsLength();
							return true;
						}
				}
			}

			return false;
		}

		/// <summary>
		/// Lists the same names that GetVariable resolves. All of them use inches, or meters when
		/// the sketch is metric, and the opening variables appear only when
		/// includeNonLineItemVariables is set.
		/// </summary>
		public override VariableDefs GetVariableDefs(bool inclSubgroups, bool includeNonLineItemVariables)
		{
			VariableDefs defs = base.GetVariableDefs(inclSubgroups, includeNonLineItemVariables);

			var defUnit = (SKT_DIM_UNIT)(GetIsMetric() ? SKT_DIM_UNIT.SKT_DIM_METER : SKT_DIM_UNIT.SKT_DIM_INCH);

			defs.Add(new VariableDef("TRMB", defUnit, 1, Sketch.Data.Res.RS.TRIM_BOTTOM));
			defs.Add(new VariableDef("TRMC", defUnit, 1, Sketch.Data.Res.RS.TRIM_CORNER));
			defs.Add(new VariableDef("TRMS", defUnit, 1, Sketch.Data.Res.RS.TRIM_SIDE));
			defs.Add(new VariableDef("TRMT", defUnit, 1, Sketch.Data.Res.RS.TRIM_TOP));
			
			if (includeNonLineItemVariables)
				{
				defs.Add(new VariableDef("OHL", defUnit, 1, Sketch.Data.Res.RS.VAR_HEADER_LEN));
				defs.Add(new VariableDef("OFL", defUnit, 1, Sketch.Data.Res.RS.VAR_FOOTER_LEN));
				defs.Add(new VariableDef("OLL", defUnit, 1, Sketch.Data.Res.RS.VAR_LEGS_LEN));
				}

			return defs;
		}

        /// <summary>
        /// Gets edge trim types and lengths.
        /// </summary>
        /// <returns>A list of tuples containing the EdgeTrimType and corresponding length for each edge of the polygon.</returns>
        private List<Tuple<EdgeTrimType, double>> GetEdgeTrimTypesAndLengths()
		{
			Sys.Polygon poly = Poly;
			var edgeLengths = new List<Tuple<EdgeTrimType, double>>(poly.Count);

			// this should only fail if surface was removed. the picture won't be updated though
			Sys.PointD normal = poly.GetSurfaceNormal();

			// World +Z is the reference axis for building a right/up frame inside the surface
			// plane.
			Sys.PointD arbNormal = new Sys.PointD(0, 0, 1);
			Sys.PointD rightVector;

			// When the normal is close to +Z, normal × Z would be nearly zero, so the world X axis
			// is used as the right direction.
			if (normal.IsEqual(arbNormal, VERTICAL_EPSILON))
			{
				rightVector = new Sys.PointD(1, 0, 0);
			}
			else
			{
				// For a tilted or vertical surface, normal × Z is horizontal and lies in the
				// surface plane.
				rightVector = Sys.PointD.CrossProduct(normal, arbNormal);
			}

			// right × normal points up inside the surface plane. It is normalized so that the
			// absolute dot product with an edge direction can be compared with 1.
			var upVector = Sys.PointD.CrossProduct(rightVector, normal);
			upVector = upVector.Normalize();

			for (int i = 0; i < poly.Count; i++)
			{
				Sys.LineSeg edge = poly.GetSide(i);
				Sys.PointD vector = edge.GetVector();
				// An edge is flush when some sibling edge lies on its line and overlaps it by at
				// least EDGE_EPSILON.
				bool isEdgeFlush = this.FindFlushShapeEdges(edge, vector).Count > 0;

				EdgeTrimType edgeType;
				// |edge · up| ≈ 1 means the edge runs along the surface's up direction: it becomes
				// Side if it is flush with a sibling and Corner if not. For other edges, the sign
				// of (edge × normal) · up chooses between them: Top when it is ≥ 0, Bottom
				// otherwise. That sign depends on which way the edge runs around the polygon.
				if (SktMathExt.EQ1(Math.Abs(vector.DotProduct(upVector)), VERTICAL_EPSILON))
				{
					if (isEdgeFlush)
						edgeType = EdgeTrimType.Side;
					else
						edgeType = EdgeTrimType.Corner;
				}
				else if (SktMathExt.GE0(Sys.PointD.CrossProduct(vector, normal).DotProduct(upVector)))
					edgeType = EdgeTrimType.Top;
				else
					edgeType = EdgeTrimType.Bottom;

				double edgeLength = edge.GetLength();
				var tuple = new Tuple<EdgeTrimType, double>(edgeType, edgeLength);
				edgeLengths.Add(tuple);
			}

			return edgeLengths;
		}

		/// <summary>
		/// Every total starts at zero, so a polygon with no edges gives four zeros.
		/// </summary>
		private void GetTrimValues(out double bottom, out double corner, out double side, out double top)
		{
			bottom = 0;
			corner = 0;
			side = 0;
			top = 0;

			var edgeLengths = GetEdgeTrimTypesAndLengths();
			foreach (var item in edgeLengths)
			{
				var edgeType = item.Item1;
				var edgeLength = item.Item2;
				switch (edgeType)
				{
					case EdgeTrimType.Bottom:
						bottom += edgeLength;
					   break;
					case EdgeTrimType.Corner:
						corner += edgeLength;
						break;
					case EdgeTrimType.Side:
						side += edgeLength;
						break;
					case EdgeTrimType.Top:
						top += edgeLength;
						break;
				}
			}
		}

		/// <summary>
		/// The Cage pairs a set action and a reset action around the using block, so
		/// _forceAllowPlanSelect is true only while the base call runs. The four trim variable
		/// references are added only when the base call finds candidates.
		/// </summary>
		public override bool GetVariableCandidates(DisplayParams dp, Sys.PointD pt, VariableRefs variables, bool buddy,
				  bool defaultsOnly)
		{
			using (var c = new Sys.Cage(() => { _forceAllowPlanSelect = true; }, () => { _forceAllowPlanSelect = false; }))
			{
				if (base.GetVariableCandidates(dp, pt, variables, buddy, defaultsOnly))
				{
					variables.Add(CreateVariableRef(FormatLongVarName("TRMB")));
					variables.Add(CreateVariableRef(FormatLongVarName("TRMC")));
					variables.Add(CreateVariableRef(FormatLongVarName("TRMS")));
					variables.Add(CreateVariableRef(FormatLongVarName("TRMT")));
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Lists each sibling that has at least one flush edge, together with those edge indexes.
		/// Siblings with no match are left out.
		/// </summary>
		private IList<KeyValuePair<MaterialShape, List<int>>> FindFlushShapeEdges(Sys.LineSeg edge, Sys.PointD edgeVector)
		{
			var retVal = new List<KeyValuePair<MaterialShape, List<int>>>();
			foreach (var siblingShape in GetShapeSiblings())
			{

				var sharedEdgeIndexes = FindFlushPolyEdges(edge, edgeVector, siblingShape.Poly, EDGE_EPSILON);
				if (sharedEdgeIndexes.Count > 0)
				{
					var value = new KeyValuePair<MaterialShape, List<int>>(siblingShape, sharedEdgeIndexes);
					retVal.Add(value);
				}
			}
			return retVal;
		}

		/// <summary>
		/// An edge of poly passes only if both of its endpoints lie on edge's infinite line. Its
		/// endpoints are then projected onto edgeVector, measured from edge.P0, giving an interval
		/// from firstDp to secondDp. edgeLength is edge's own projected length. The edge is kept
		/// only if that interval overlaps 0..edgeLength by at least overlapEpsilon. Example with
		/// edgeLength 1000 and epsilon 127: an interval of 900..2000 gives 1000 − 900 = 100 and is
		/// rejected, while 800..2000 gives 200 and is kept.
		/// </summary>
		private List<int> FindFlushPolyEdges(Sys.LineSeg edge, Sys.PointD edgeVector, Sys.Polygon poly, double overlapEpsilon = EDGE_EPSILON)
		{
			var retVal = new List<int>();
			var edgeLength = edgeVector.DotProduct(edge.GetNonNormalizedVector());
			for (int i = 0; i < poly.Count; i++)
			{
				Sys.LineSeg otherEdge = poly.GetSide(i);

				var perpDistSq = edge.PerpendicularDistanceSquared(otherEdge.P0);
				var perpDistSq2 = edge.PerpendicularDistanceSquared(otherEdge.P1);
				if (!SktMathExt.EQ0(perpDistSq) || !SktMathExt.EQ0(perpDistSq2))
					continue;

				var nv0 = otherEdge.P0 - edge.P0;
				var dotProduct0 = edgeVector.DotProduct(nv0);
				var nv1 = otherEdge.P1 - edge.P0;
				var dotProduct1 = edgeVector.DotProduct(nv1);
				var firstDp = Math.Min(dotProduct0, dotProduct1);
				var secondDp = Math.Max(dotProduct0, dotProduct1);

				if ((edgeLength - firstDp >= overlapEpsilon) && secondDp >= overlapEpsilon)
					retVal.Add(i);
			}
			return retVal;
		}
		#endregion

		public override string GetDefaultCode()
		{
			return "MAT";
		}

		public override bool GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos)
		{
			// Uses the surface's edit handles whenever the surface resolves;
			// GetEditHandlesForExteriorSurface below gives direct access to the shape's own base
			// handles.
			return SurfaceObj?.GetEditHandleInfos(dp, ehInfos) ?? base.GetEditHandleInfos(dp, ehInfos);
		}

		public bool GetEditHandlesForExteriorSurface(DisplayParams dp, EHInfos ehInfos)
		{
			return base.GetEditHandleInfos(dp, ehInfos);
		}

		/// <summary>
		/// In plan view the shape draws only in image inspection mode; otherwise it draws nothing
		/// there.
		/// </summary>
		public override void PlanDisplay(DisplayParams dp)
		{
			if (dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.IMAGE_INSPECTION_MODE))
				InspectionDraw(dp);
		}

		public override int PlanSelect(DisplayParams dp, Sys.PointD pt, SelectionRecord record = null)
		{
			// Zero is returned as "no hit" whenever the flag is clear.
			return _forceAllowPlanSelect ? base.PlanSelect(dp, pt, record) : 0;
		}

		public override int PlanSelect(DisplayParams dp, Sys.Rect rect)
		{
			return _forceAllowPlanSelect ? base.PlanSelect(dp, rect) : 0;
		}

		/// <summary>
		/// Gives no hit while mass selection is on. If the render list is empty, it is filled and
		/// marked as rendered first, so the base hit test has geometry to test against.
		/// </summary>
		public override int CameraSelect(DisplayParams dp, Sys.PointD nearPt, Sys.PointD farPt, out Sys.PointD intersectPt, out double t)
        {
			intersectPt = Sys.PointD.Error;
			t = 0;

			// make sure this surface shape isn't
			// blocked by an invisible exterior surface
			if (dp.view.Host.Workspace != null &&
				 dp.view.Host.Workspace.IsMessageOn(MESSAGE_ID.MASS_SELECTION, null))
				return 0;

			if (RenderListIsEmpty())
			{
				FillRenderList();
				RenderList.SetWasRendered(true);
			}

			return base.CameraSelect(dp, nearPt, farPt, out intersectPt, out t);
		}

		public override bool CanDisplay(DisplayParams dp)
		{
			// EXT_UNSET hides the shape whatever the base class would decide.
			if (dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET))
				return false;

			return base.CanDisplay(dp);
		}

		public override void CameraDisplay(DisplayParams dp)
		{
			if (!CanDisplay(dp))
				return;

			// make sure this surface shape isn't
			// blocked by an invisible exterior surface
			if (dp.view.Host.Workspace != null &&
				 dp.view.Host.Workspace.IsMessageOn(MESSAGE_ID.MASS_SELECTION, null))
				return;

			var viewMode = GetSelectiveViewMode(_piElementType, _piElementClass, dp, false);

			// skip if Material is turned off
			if (viewMode == SelectiveViewMode.HIDE || dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET))
				return;

			// The render list is built lazily on the first display, and again after
			// ClearRenderList.
			if (RenderListIsEmpty())
				FillRenderList();

			// Drawn as an outline if the view's plan-outline flag is on or selective view asks for
			// an outline; otherwise drawn filled.
			var renderFillType = dp.view.IsDisplayFlagOn(ViewDisplayFlags.PLAN_OUTLINE) ||
									   viewMode == SelectiveViewMode.OUTLINE
					? Sys.RenderFillType.RFT_OUTLINE
					: Sys.RenderFillType.RFT_FILL;

			Sys.DrawProps outlineProp = Sys.DrawProps.GetDrawProp(viewMode == SelectiveViewMode.OUTLINE
					? Sys.DrawingProps.HIDDEN
					: Sys.DrawingProps.SECTOR_SURFACE);

			outlineProp.SetProps(dp.engine);

			// The reference fill colour and the white pen apply only to filled drawing; outline
			// mode keeps the HIDDEN draw props set above.
			if (viewMode != SelectiveViewMode.OUTLINE)
			{
				dp.engine.SetFillColor(_refAreaColor);
				dp.engine.SetPenColor(Sys.SysCore.STDCOLOR_WHITE);
				dp.engine.SetLineWidth(1d);
			}

			SetHighlightColorCamera(dp.engine, dp.view, ID);

			// Tags the rendered geometry with this shape's ID and clears the tag afterwards, so
			// only this shape's primitives carry the ID.
			using (new Sys.Cage(() => { dp.engine.SetCurrentObjectID((long)ID, "materialshape"); }, () => { dp.engine.SetCurrentObjectID(0, ""); }))
				RenderList.Render(0, dp.engine, dp.view.DisplayFlagsValue, renderFillType);

			// Child objects are drawn after the shape itself.
			CamerasDisplayChildren(dp);
		}

		public override bool CanSelect(DisplayParams dp)
		{
			// Outside plan view the shape is always selectable. In plan view it is selectable only
			// while the flag is set or the EXT_UNSET display flag is on.
			return _forceAllowPlanSelect ||
				   dp.view.Type != View.ViewType.Plan ||
				   dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET);
		}

		public override void SelectBuddies(Bases buddies, DisplayParams dp, Sys.PointD pt)
		{
			// In plan view with EXT_UNSET on, selecting one shape also selects every other
			// material shape on the same surface.
			if (dp.view.Type == View.ViewType.Plan && dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET))
			{
				buddies.AddRange(GetShapeSiblings());
			}
		}

		/// <summary>
		/// The base copy must succeed and the source must be a MaterialShape; only then is the
		/// material type copied.
		/// </summary>
		protected override bool CopyFrom(Base srcObj, Fixup<Sketch.CoreEnumerations.SktID> fixup, Sys.SktIDPath pPath)
		{
			if (!base.CopyFrom(srcObj, fixup, pPath))
				return false;

			if (!srcObj.IsA(TypeID.MaterialShape))
				return false;

			var matShape = (MaterialShape)srcObj;
			TypeOfMaterial = matShape.TypeOfMaterial;
			return true;
		}

		public override bool Read(InStream stream)
		{
			if (!base.Read(stream))
				return false;

			var matType = 0;
			// The stored int is cast straight to MaterialType, using the same tag that Write uses.
			stream.ReadField(Sys.SketchTag.ATTR_SKT_MATERIAL_SHAPE_MATERIAL, ref matType);
			TypeOfMaterial = (MaterialType)matType;

			return true;
		}

		public override void Write(OutStream stream)
		{
			base.Write(stream);
			// Written after the base fields, under the same tag that Read uses.
			stream.WriteField(Sys.SketchTag.ATTR_SKT_MATERIAL_SHAPE_MATERIAL, (int)TypeOfMaterial);
		}

		protected override bool GetSelectiveViewFlags(out SelectiveViewFlags hide, out SelectiveViewFlags outline)
		{
			// Material shapes follow the exterior-surface hide and outline settings of selective
			// view.
			hide = SelectiveViewFlags.EXTERIORSURFACES_HIDE;
			outline = SelectiveViewFlags.EXTERIORSURFACES_OUTLINE;

			return true;
		}

		/// <summary>
		/// Returns null without creating anything if parent or interiorPoly is null. The default
		/// name is made unique against the level's dimensioned names, and the code is derived from
		/// that name and checked against the existing codes. SurfaceID is set before the polygon.
		/// </summary>
		public static MaterialShape CreateNewMaterialShape(Base parent, Sys.Polygon interiorPoly, Sketch.CoreEnumerations.SktID surfaceID)
		{
			if (parent == null)
				return null;
			if (interiorPoly == null)
				return null;
			var newShape = parent.AddChildObject<MaterialShape>();

			var level = parent.GetLevel();
			var spdNames = new Namespace();
			var spdCodes = new Namespace();
			level.GetDimensionedNamesAndCodes(spdNames, spdCodes);

			var name = newShape.Name;
			spdNames.Uniquify(ref name);
			newShape.Code = Dimensioned.GetValidCodeFromName(parent.Host, name, spdCodes);
			newShape.Name = name;

			newShape.SurfaceID = surfaceID;
			newShape.SetInteriorPolygon(interiorPoly);

			return newShape;
		}

		/// <summary>
		/// Finds the first sibling edge that overlaps the given edge and has vertex strictly inside
		/// it, then inserts vertex just after that edge's start. Example: a match on edge 2 inserts
		/// the vertex at index 3. Returns (null, -1) if nothing matches, and changes at most one
		/// sibling.
		/// </summary>
		public KeyValuePair<MaterialShape, int> AddVertexToAdjacentShape(Sys.LineSeg edge, Sys.PointD vertex)
		{
			foreach (var siblingEdge in FindAdjacentShapeEdges(edge))
			{
				var siblingShape = siblingEdge.Key;
				var edgeIndexes = siblingEdge.Value;

				var siblingPoly = siblingShape.Poly;
				foreach (var edgeIndex in edgeIndexes)
				{
					var edgeSegment = siblingPoly.GetSide(edgeIndex);
					var t = edgeSegment.SnapT(vertex);
					// Skips t at or beyond the ends, so no vertex is inserted on top of an
					// existing corner.
					if (t <= 0 || t >= 1)
						continue;
					// SnapT projects onto the segment; the exact equality test requires vertex to
					// lie on it, not merely near it.
					if (edgeSegment.GetPointByT(t) != vertex)
						continue;

					var vertexIndex = edgeIndex + 1;
					siblingPoly.InsertPoint(vertexIndex, vertex);
					siblingShape.SetInteriorPolygon(siblingPoly);
					return new KeyValuePair<MaterialShape, int>(siblingShape, vertexIndex);
				}
			}
			return new KeyValuePair<MaterialShape, int>(null, -1);

		}

		/// <summary>
		/// Moves the matching vertex in each sibling that shares this shape's vertex at pointIndex,
		/// which wraps circularly. This shape's own polygon is not changed. A sibling ID that does
		/// not resolve stops the loop, so later siblings keep their old point.
		/// </summary>
		public void SetAdjacentShapesPoint(int pointIndex, Sys.PointD newPoint)
		{
			var origVertex = Poly.CircGetPoint(pointIndex);
			foreach (var adjacentShapePoint in FindEquivalentAdjacentShapePoints(origVertex))
			{
				var shapeId = adjacentShapePoint.Key;
				var vertexIndex = adjacentShapePoint.Value;

				var shape = Document.GetByID<MaterialShape>(shapeId);
				if (shape == null)
					return;

				var poly = shape.Poly;
				poly.SetPoint(vertexIndex, newPoint);
				shape.SetInteriorPolygon(poly);
				// Clears the render list so the moved polygon is rebuilt on the next display.
				shape.ClearRenderList();
			}
		}

		/// <summary>
		/// Compares each unordered pair of shapes once. The shared result list is de-duplicated
		/// whatever the edge direction.
		/// </summary>
		public static List<Sys.LineSeg> GetAdjacentIdenticalEdges(List<MaterialShape> matShapes)
		{
			var retVal = new List<Sys.LineSeg>();
			for (int matShapeIndex = 0; matShapeIndex < matShapes.Count; matShapeIndex++)
			{
				for (int otherMatShapeIndex = matShapeIndex + 1; otherMatShapeIndex < matShapes.Count; otherMatShapeIndex++)
				{
					GetAdjacentIdenticalEdges(matShapes[matShapeIndex], matShapes[otherMatShapeIndex], retVal);
				}
			}
			return retVal;
		}

		/// <summary>
		/// Gets the points before and after this polygon's point with the provided index, with the point index being reset to the array bounds if out of bounds (circles around)
		/// The shape's _must_ be a flush shape to be connected, so it sets we determine what points are nearby through any flush shape
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public Sys.PointDs FindConnectingShapePoints(int index)
		{
			// The index is used as given, without wrapping. Neighbours come from every sibling
			// that has a vertex equal to this point.
			var retVal = new Sys.PointDs();
			var basePoint = Poly.GetPoint(index);
			foreach (var theShape in FindEquivalentAdjacentShapePoints(basePoint))
			{
				FindNeighboringPoints(retVal, theShape);
			}

			return retVal;
		}

		/// <summary>
		/// Only a horizontal edge on a shape whose surface is an ExteriorSurface produces entries;
		/// any other edge gives an empty result.
		/// </summary>
		public IEnumerable<MultiMoveData> GetMultiMoveData(int edgeIndex)
		{
			var retVal = new List<MultiMoveData>();
			Sys.LineSeg edge = GetPolygon().GetSide(edgeIndex);
			retVal.AddRange(GetShapesOnNeighborSurfacesWithEquivalentHorizontalSplit(edge));
			return retVal;
		}

		private void InspectionDraw(DisplayParams dp)
		{
			// Any of these conditions makes the outline draw dashed, as does the shape not being
			// the current inspection object.
			bool isReference = SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.DRAW_UNSET) ||
									 dp.view.IsDisplayFlagOn(ViewDisplayFlags.WIRE) ||
									 IsSelectiveViewFlagOn((uint)SelectiveViewFlags.NONE, dp.view);

			Sketch.CoreEnumerations.SktID imgInspCurrObj = GetLevel().ImgInspGetCurrObjId();
			dp.engine.SetLineStyle(isReference || ID != imgInspCurrObj
					? Sys.RenderLineStyle.RLS_DASH
					: SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.DRAW_UNSET) ? Sys.RenderLineStyle.RLS_DOT : Sys.RenderLineStyle.RLS_SOLID);
			// Drawn one Z-order step above normal, so the outline sits over the shapes at normal
			// order.
			dp.engine.SetZOrder(Sys.SysCore.ZORDER_NORM + 1);

			List<IRenderImageInspectionCache> inspectionDrawInfoCache = GetInspectionDrawInfoCache(dp);
			if (inspectionDrawInfoCache != null)
			{
				foreach (var drawInfo in inspectionDrawInfoCache)
				{
					drawInfo.Draw(dp);
				}
			}
		}

		/// <summary>
		/// If this material shape was an exterior surface, it would find the exterior surfaces that contain the points of the edge and pass all horizontal edges (interior polygon) 
		/// of all shapes that touch it through ShouldBeMovedInMultiMove, to return whether those need to be moved when the edge passed into this is moved
		/// </summary>
		/// <param name="edge"></param>
		/// <returns></returns>
		private IEnumerable<MultiMoveData> GetShapesOnNeighborSurfacesWithEquivalentHorizontalSplit(Sys.LineSeg edge)
		{
			var retVal = new List<MultiMoveData>();
			if (edge == null)
				return retVal;

			if (!edge.IsHorizontal(SktMath.DBL_EPSILON))
				return retVal;

			var containingSurface = SurfaceObj as ExteriorSurface;
			if (containingSurface == null)
				return retVal;

			var surfaces = containingSurface.GetTouchingExteriorSurfaces();
			// The containing surface goes first, so shapes on this shape's own surface are checked
			// as well as those on touching surfaces.
			surfaces.Insert(0, containingSurface);
			// The edge has already passed the horizontal test, so P0's Z stands for both ends.
			var edgeZ = edge.P0.Z;
			foreach (var surface in surfaces)
			{
				var materials = surface.GetMaterialShapesOnMe();
				foreach (var otherShape in materials)
				{
					var poly = otherShape.GetPolygon();
					for (int i = 0; i < poly.Count; i++)
					{
						Sys.LineSeg otherEdge = poly.GetSide(i);
						if (!otherEdge.IsHorizontal(SktMath.DBL_EPSILON))
							continue;
						//this shape's edge being dragged
						if (otherShape == this && edge.IsEqual(otherEdge))
							continue;

						// Only horizontal edges whose two ends lie within EDGE_EPSILON of the
						// dragged edge's Z are added.
						if (!ShouldBeMovedInMultiMove(edgeZ, otherEdge, EDGE_EPSILON))
							continue;

						retVal.Add(new MultiMoveData(otherShape, i));
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// If both ends of the edge are at splitZ within epsilon, this is true
		/// </summary>
		/// <param name="splitZ"></param>
		/// <param name="otherEdge"></param>
		/// <param name="epsilon"></param>
		/// <returns></returns>
		private bool ShouldBeMovedInMultiMove(double splitZ, Sys.LineSeg otherEdge, double epsilon)
		{
			if (otherEdge == null)
				return false;

			return SktMathExt.EQ(otherEdge.P0.Z, splitZ, epsilon) &&
				   SktMathExt.EQ(otherEdge.P1.Z, splitZ, epsilon);
		}

		/// <summary>
		/// If a line is represented by "|-|", this will return a new "|-|", this will break for two shapes
		/// that have equivalent lines on top of each other "|=|" which is incorrect!
		/// </summary>
		/// <param name="shape1"></param>
		/// <param name="shape2"></param>
		/// <param name="adjEdges"></param>
		private static void GetAdjacentIdenticalEdges(MaterialShape shape1, MaterialShape shape2, List<Sys.LineSeg> adjEdges)
		{
			// Checks every edge against every edge, ignoring direction; each matching edge of
			// shape1 is added once.
			var poly1 = shape1.Poly;
			var poly2 = shape2.Poly;

			for (int i = 0; i < poly1.Count; i++)
			{
				Sys.LineSeg edge1 = poly1.GetSide(i);
				for (int j = 0; j < poly2.Count; j++)
				{
					Sys.LineSeg edge2 = poly2.GetSide(j);
					if (edge1.IsEqualOrOpposite(edge2))
					{
						if (!adjEdges.Any(x => x.IsEqualOrOpposite(edge1)))
							adjEdges.Add(edge1);
					}
				}
			}
		}

		private void FindNeighboringPoints(Sys.PointDs neighbors, KeyValuePair<Sketch.CoreEnumerations.SktID, int> theShape)
		{
			// A sibling ID that cannot be resolved adds nothing.
			var siblingShape = Document.GetByID<MaterialShape>(theShape.Key);
			if (siblingShape == null)
				return;

			// CircGetPoint wraps around, so vertex 0 gets the last point and point 1 as its
			// neighbours.
			var startPoint = siblingShape.Poly.CircGetPoint(theShape.Value - 1);
			var endPoint = siblingShape.Poly.CircGetPoint(theShape.Value + 1);

			// Contains keeps a point out of the list when several siblings share the same
			// neighbour.
			if (!neighbors.Contains(startPoint))
				neighbors.Add(startPoint);

			if (!neighbors.Contains(endPoint))
				neighbors.Add(endPoint);
		}

		/// <summary>
		/// Siblings are MaterialShape children of the same parent that have the same SurfaceID. The
		/// result is null when there is no parent and an empty list when the parent has no material
		/// children.
		/// </summary>
		public List<MaterialShape> GetShapeSiblings(bool includeSelf = false)
		{
			var retVal = new List<MaterialShape>();
			if (Parent == null)
				return null;

			var materialShapes = Parent.ChildrenOfType<MaterialShape>();
			if (!materialShapes.Any())
				return retVal;

			foreach (var matShape in materialShapes)
			{
				if (!includeSelf && matShape == this)
					continue;

				if (matShape.SurfaceID != this.SurfaceID)
					continue;

				retVal.Add(matShape);
			}
			return retVal;
		}

		/// <param name="point"></param>
		/// <returns>List of materialshape IDs and the polygon index that the adjacent point was found at. If empty, no shapes coincide
		/// with the shape.</returns>
		public IList<SETVAR> FindEquivalentAdjacentShapePoints(Sys.PointD point)
		{
			// Points are compared for exact equality, and only the first matching vertex of each
			// sibling is recorded.
			var retVal = new List<SETVAR>();

			foreach (var siblingShape in GetShapeSiblings())
			{
				var siblingPoly = siblingShape.Poly;
				for (int i = 0; i < siblingPoly.Count; i++)
				{
					if (siblingPoly[i] == point)
					{
						var setVar = new SETVAR(siblingShape.ID, (int)i);
						retVal.Add(setVar);
						break;
					}
				}
			}

			return retVal;
		}

		/// <param name="points"></param>
		/// <returns>List of the sibling materialshapes that have one of the points, with their polygons. If empty, no shapes coincide
		/// with the shape.</returns>
		public List<Tuple<MaterialShape, Sys.Polygon>> FindEquivalentAdjacentShapePointsWithPolygons(List<Sys.PointD> points,
			bool includeSelf = false)
		{
			// Each sibling appears at most once, with its whole polygon, if any of its vertices
			// equals any of the given points.
			var retVal = new List<Tuple<MaterialShape, Sys.Polygon>>();

			foreach (var siblingShape in GetShapeSiblings(includeSelf))
			{
				var siblingPoly = siblingShape.Poly;
				for (int i = 0; i < siblingPoly.Count; i++)
				{
					if (points.Exists(p => p == siblingPoly[i]))
					{
						retVal.Add(new Tuple<MaterialShape, Sys.Polygon>(siblingShape, siblingPoly));
						break;
					}
				}
			}

			return retVal;
		}

		private IList<KeyValuePair<MaterialShape, List<int>>> FindAdjacentShapeEdges(Sys.LineSeg edge)
		{
			var retVal = new List<KeyValuePair<MaterialShape, List<int>>>();
			foreach (var siblingShape in GetShapeSiblings())
			{
				var sharedEdgeIndexes = FindAdjacentPolyEdges(edge, siblingShape.Poly);
				if (sharedEdgeIndexes.Count > 0)
				{
					var value = new KeyValuePair<MaterialShape, List<int>>(siblingShape, sharedEdgeIndexes);
					retVal.Add(value);
				}
			}
			return retVal;
		}

		/// <summary>
		/// An edge counts as adjacent when three tests pass: its direction is parallel to edge
		/// (zero cross product), it lies within EDGE_EPSILON of edge's line, and the two overlap
		/// within EDGE_EPSILON.
		/// </summary>
		private List<int> FindAdjacentPolyEdges(Sys.LineSeg edge, Sys.Polygon poly)
		{
			var retVal = new List<int>();
			Sys.PointD v0 = edge.GetVector();
			for (int i = 0; i < poly.Count; i++)
			{
				Sys.LineSeg edge1 = poly.GetSide(i);
				Sys.PointD v1 = edge1.GetVector();

				if (!SktMathExt.EQ0(Sys.PointD.CrossProduct(v1, v0).Magnitude))
					continue;
				if (!edge.IsColinearPerpDist(edge1, EDGE_EPSILON))
					continue;

				if (edge.DoesLineOverlap(edge1, EDGE_EPSILON))
				{
					retVal.Add(i);
				}
			}
			return retVal;
		}
	}

	/// <summary>
	/// Pairs a shape with one of its edge indexes. Polygon and LineSeg read the shape's current
	/// geometry each time they are accessed, so they follow later edits.
	/// </summary>
	public class MultiMoveData
	{
		public MultiMoveData(MaterialShape shape, int index)
		{
			Index = index;
			MaterialShape = shape;
		}

		public MaterialShape MaterialShape { get; private set; }
		public int Index { get; private set; }
		public Sys.Polygon Polygon => MaterialShape.GetPolygon();
		public Sys.LineSeg LineSeg => Polygon.GetSide(Index);
	}
}
