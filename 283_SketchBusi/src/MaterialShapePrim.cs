/*
 * Drives interactive creation and editing of a material shape polygon on a host surface. During
 * creation, drag points are converted to model space and passed to `_shapeOpData`. During editing,
 * `BeginDrag`, `DragTo` and `EndDrag` intersect a view ray with the polygon's plane and move
 * either a vertex or an edge. When snapping is on, the target can come from guide lines through
 * neighbouring points and from the host's selection polygon. `BeginDrag` must run first: it stores
 * the starting ray and the sibling shapes that the snap conflict checks read. Edits are pushed to
 * adjacent shapes through `MaterialShape` calls, and each drag step refills the shared measurement
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;
using static System.Math;
using static Sketch.Interface.Extras.SktMathExt;
using static Sketch.Sys.PointD;

namespace Sketch.Busi
{
	[Serializable]
	public partial class MaterialShapePrim : ShapePrim, IMeasurable
	{
		/// <summary>
		/// Largest distance a snap candidate may lie from the dragged point and still be accepted.
		/// </summary>
		const double SNAP_EPSILON = 762.0;
		/// <summary>
		/// Kept squared so candidates can be compared with `DistanceSquared` without a square root;
		/// here it is 762 * 762 = 580644.
		/// </summary>
		const double SNAP_EPSILON_SQUARED = SNAP_EPSILON * SNAP_EPSILON;

		/// <summary>
		/// True only after `SetupMultiMove` found a `MaterialShape` target and stored its data;
		/// otherwise the field stays null.
		/// </summary>
		public bool IsMultiMove { get { return _multiMoveData != null; } }
		public IEnumerable<MultiMoveData> MultiMoveData { get { return _multiMoveData; } }
		private IEnumerable<MultiMoveData> _multiMoveData;

		/// <summary>
		/// Pairs each sibling shape ID with the index of its vertex equivalent to a dragged point,
		/// or -1 when that sibling has none. Filled by `BeginDrag` and read by the snap conflict
		/// checks. As an ignore index, -1 exempts none of that sibling's vertices.
		/// </summary>
		private List<KeyValuePair<SktID, int>> _siblingShapesWithTheirAdjacentPoint = new List<KeyValuePair<SktID, int>>();

		/// <summary>
		/// Editing constructor; when `isMultiMove` is set, the multi-move data is gathered from the
		/// handle's target object.
		/// </summary>
		public MaterialShapePrim(Document doc, EditHandle editHandle, bool isMultiMove) :
			base(SKT_EP_TYPE.SKT_EPT_MATERIAL_SHAPE, doc, editHandle)
		{
			if (isMultiMove)
			{
				SetupMultiMove(editHandle.ObjPtr);
			}
		}

		/// <summary>
		/// Creation constructor with no edit handle, so the create-drag methods below are active.
		/// </summary>
		public MaterialShapePrim(Document doc) : base(SKT_EP_TYPE.SKT_EPT_MATERIAL_SHAPE, doc, null) { }

		/// <summary>
		/// Acts only while creating a shape; with an edit handle the press belongs to `BeginDrag`
		/// instead.
		/// </summary>
		public override void BeginDragCreatingNewShape(View view, ref PointD point)
		{
			if (_editHandle != null) return;

			_shapeOpData.BeginDrag(ScreenToModel(point, view));
		}

		public override void DragToCreatingNewShape(View view, ref PointD point)
		{
			if (_destObj == null || PolyManager == null) return;
			if (_editHandle != null) return;

			PointD ptModel = ScreenToModel(point, view);
			_shapeOpData.DragTo(ptModel);

			// Once the operation reaches the rectangle state, vertex markers are hidden for the
			// rest of the drag.
			if (_shapeOpData.State == ShapeOpState.Rectangle) { PolyManager.DisplayVertices = false; }

			// Measurements are refreshed on every step, and a camera view selects 3D measurements.
			GetMeasurements(view.Type == View.ViewType.Camera);
		}

		public override bool EndDragCreatingNewShape(View view, ref PointD point)
		{
			// When editing, a create-end is a no-op reported as success so callers do not treat it
			// as a failure.
			if (_editHandle != null) return true;
			if (_destObj == null || _shape == null || _shapeOpData == null) return false;

			PointD ptModel = ScreenToModel(point, view);
			_shapeOpData.EndDrag(ptModel);

			return true;
		}

		public void BeginDrag(View view, PointD ptScreen)
		{
			if (_editHandle == null) return;

			// `StartDragLocation` holds the last ray; `DragTo` moves the handle by the change from
			// it and then replaces it.
			StartDragLocation = GetViewRayInModel(ptScreen);
			StoreAdjacentMaterialShapeInfo();
		}

		/// <summary>
		/// Records which siblings must not receive a snapped point. Siblings sharing the dragged
		/// vertex (point move) or either edge endpoint (edge move) get their equivalent vertex
		/// index. Every other sibling from `GetShapeSiblings(false)` is then appended with -1, so
		/// all of its vertices are checked.
		/// </summary>
		private void StoreAdjacentMaterialShapeInfo()
		{
			var currentMaterialShape = Shape as MaterialShape;
			if (currentMaterialShape != null)
			{
				if (_editHandle.HandleType == SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE)
				{
					_siblingShapesWithTheirAdjacentPoint.AddRange(currentMaterialShape.FindEquivalentAdjacentShapePoints(currentMaterialShape.Poly[_editHandle.ID]));

					// Resolves the IDs already recorded so that these shapes are not added a
					// second time with -1 below.
					var sharePointShapes = new List<MaterialShape>();
					_siblingShapesWithTheirAdjacentPoint.ForEach(pair =>
					{
						var shape = GetObjectByID<MaterialShape>(pair.Key);
						if (shape != null)
						{
							sharePointShapes.Add(shape);
						}
					});

					// Siblings not sharing the point get -1, which means no vertex of theirs is
					// exempt from the conflict test.
					currentMaterialShape.GetShapeSiblings(false).Where(shape => !sharePointShapes.Contains(shape)).ToList().ForEach(shape =>
					{
						_siblingShapesWithTheirAdjacentPoint.Add(new KeyValuePair<SktID, int>(shape.ID, -1));
					});
				}
				else if (_editHandle.HandleType == SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE)
				{
					// An edge is identified by its starting vertex index, so both of its endpoints
					// are looked up.
					var side = currentMaterialShape.Poly.GetSide(_editHandle.ID);
					_siblingShapesWithTheirAdjacentPoint.AddRange(currentMaterialShape.FindEquivalentAdjacentShapePoints(side.P0));
					_siblingShapesWithTheirAdjacentPoint.AddRange(currentMaterialShape.FindEquivalentAdjacentShapePoints(side.P1));

					var sharePointShapes = new List<MaterialShape>();
					_siblingShapesWithTheirAdjacentPoint.ForEach(pair =>
					{
						var shape = GetObjectByID<MaterialShape>(pair.Key);
						if (shape != null)
						{
							sharePointShapes.Add(shape);
						}
					});

					currentMaterialShape.GetShapeSiblings(false).Where(shape => !sharePointShapes.Contains(shape)).ToList().ForEach(shape =>
					{
						_siblingShapesWithTheirAdjacentPoint.Add(new KeyValuePair<SktID, int>(shape.ID, -1));
					});
				}
			}
		}

		/// <summary>
		/// Each step moves the handle from the previous ray to the current one, then stores the
		/// current ray for the next step. A null ray or null polygon leaves everything unchanged.
		/// </summary>
		public override void DragTo(View view, PointD ptScreen, bool snap)
		{
			base.DragTo(view, ptScreen, snap);
			if (_destObj == null || _editHandle == null || PolyManager == null) return;

			LineSeg to = GetViewRayInModel(ptScreen);
			if (to == null) return;
			Polygon poly = MoveEditHandle(PolyManager.Poly, StartDragLocation, to, _editHandle, snap);
			if (poly == null) return;

			PolyManager.SetInteriorPolygon(poly);
			// Clears cached rendering so the reshaped polygon is redrawn.
			_shape.ClearRenderList();
			StartDragLocation = to;

			GetMeasurements(view.Type == View.ViewType.Camera);
		}

		/// <summary>
		/// Applies the last move and then merges collinear sides on this shape and on every
		/// sibling, since the moves may have left redundant points on either. Returns false if the
		/// move fails or if this shape or any sibling fails `ValidatePosition`. Without an edit
		/// handle, it only checks for nulls.
		/// </summary>
		public bool EndDrag(View view, PointD ptScreen, bool snap)
		{
			if (_destObj == null || _shape == null || PolyManager == null) return false;

			if (_editHandle != null)
			{
				var to = GetViewRayInModel(ptScreen);
				var poly = MoveEditHandle(PolyManager.Poly, StartDragLocation, to, _editHandle, snap);
				if (poly == null) return false;

				poly.CoalesceColinearSides();
				PolyManager.SetInteriorPolygon(poly);
				_shape.ClearRenderList();

				var materialShape = PolyManager as MaterialShape;
				if (materialShape != null)
				{
					foreach (MaterialShape sibling in materialShape.GetShapeSiblings(false))
					{
						Shape shape = sibling;
						Polygon siblingPoly = shape.Poly;
						siblingPoly.CoalesceColinearSides();
						shape.SetInteriorPolygon(siblingPoly);
					}

					if (!materialShape.ValidatePosition()) return false;
					foreach (var shapeSibling in materialShape.GetShapeSiblings(false))
					{
						if (!shapeSibling.ValidatePosition()) return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Turns the break on the handle's edge into polygon vertices. A vertex break inserts one
		/// point at the lower parameter. Otherwise a notch is formed, offset by `v`, on the side of
		/// the break where the hotspot projects. For example, on a side from (0,0) to (100,0) with
		/// t from 0.3 to 0.6, the vertex case inserts (30,0) after the edge's start.
		/// </summary>
		public bool AddBreak()
		{
			if (Shape == null || PolyManager == null || _editHandle == null || _editHandle.BreakObj == null) return false;
			Break muon = _editHandle.BreakObj;
			int index = muon.GetEdgeIndex();

			// A negative edge index means the break is not on any side of this polygon.
			if (index < 0) return false;
			Polygon poly = PolyManager.Poly;
			LineSeg side = poly.GetSide(index);
			// The start and end parameters may be in either order, so they are normalized into
			// [tMin, tMax].
			double tMin = Min(muon.GetStartT(), muon.GetEndT());
			double tMax = Max(muon.GetStartT(), muon.GetEndT());

			if (muon.IsVertex())
			{
				PointD pt = side.GetPointByT(tMin);
				poly.InsertPoint(index + 1, pt);
				PolyManager.SetInteriorPolygon(poly);
				// The handle is retargeted to the inserted vertex so later drags move it.
				_editHandle.ID = index + 1;
				if (Shape.IsA(TypeID.MaterialShape))
				{
					(Shape as MaterialShape).AddVertexToAdjacentShape(side, pt);
				}
			}
			else
			{
				PointD curPoint = _editHandle.HotSpot;
				double t1 = side.SnapT(curPoint);
				PointD snapV = poly.GetSurfaceNormal();
				PointD lineVec = side.GetVector();
				// The cross product of the surface normal and the side direction lies in the
				// polygon's plane and is perpendicular to the edge. Scaled by 16, it gives the
				// notch depth vector `v`.
				PointD v = CrossProduct(snapV, lineVec) * 16.0;

				// Hotspot before the break: the edge's start vertex is shifted by `v`, then pt+v
				// and pt are inserted after it. The start vertex is shifted before the inserts so
				// that `index` still refers to it.
				if (t1 < tMin)
				{
					PointD pt = side.GetPointByT(tMin);
					if (Shape.IsA(TypeID.MaterialShape))
					{
						KeyValuePair<MaterialShape, int> materialShapeIndex = (Shape as MaterialShape).AddVertexToAdjacentShape(side, pt);

						// Other shapes sharing the start vertex move by `v` too; the adjacent
						// shape returned above is skipped here because it is edited explicitly
						// below.
						ModifyConnectedShapesByPoint(side.P0, v, materialShapeIndex);
						if (materialShapeIndex.Key != null)
						{
							var sibling1 = materialShapeIndex.Key.Poly;
							// On the neighbour, pt+v goes after its returned vertex and the vertex
							// following that (wrapped circularly) is shifted by `v`.
							sibling1.InsertPoint(materialShapeIndex.Value + 1, pt + v);
							sibling1.AddVectToPoint(sibling1.CircIndex(materialShapeIndex.Value + 2), v);
							materialShapeIndex.Key.SetInteriorPolygon(sibling1);
						}
					}

					poly.AddVectToPoint(index, v);
					poly.InsertPoint(index + 1, pt + v);
					poly.InsertPoint(index + 2, pt);
					PolyManager.SetInteriorPolygon(poly);
					_editHandle.ID = index;
				}
				else if (t1 > tMax)
				{
					PointD pt = side.GetPointByT(tMax);
					if (Shape.IsA(TypeID.MaterialShape))
					{
						KeyValuePair<MaterialShape, int> materialShapeIndex = (Shape as MaterialShape).AddVertexToAdjacentShape(side, pt);

						ModifyConnectedShapesByPoint(side.P1, v, materialShapeIndex);
						if (materialShapeIndex.Key != null)
						{
							var sibling = materialShapeIndex.Key.Poly;
							sibling.InsertPoint(materialShapeIndex.Value, pt + v);
							// The neighbour's vertex before the inserted point is shifted instead,
							// and `CircIndex` handles index 0.
							sibling.AddVectToPoint(sibling.CircIndex(materialShapeIndex.Value - 1), v);
							materialShapeIndex.Key.SetInteriorPolygon(sibling);
						}
					}

					poly.InsertPoint(index + 1, pt);
					poly.InsertPoint(index + 2, pt + v);
					poly.AddVectToPoint(poly.CircIndex(index + 3), v);
					PolyManager.SetInteriorPolygon(poly);
					_editHandle.ID = poly.CircIndex(index + 2);
				}
				else
				{
					PointD t0Pt = side.GetPointByT(tMin);
					PointD t1Pt = side.GetPointByT(tMax);

					if (Shape.IsA(TypeID.MaterialShape))
					{
						KeyValuePair<MaterialShape, int> materialShapeIndex = (Shape as MaterialShape).AddVertexToAdjacentShape(side, t0Pt);
						if (materialShapeIndex.Key != null)
						{
							var sibling = materialShapeIndex.Key.Poly;
							// Three inserts at the same index leave, reading forward, t1Pt, then
							// t1Pt+v, then t0Pt+v, followed by whatever was at that index.
							sibling.InsertPoint(materialShapeIndex.Value, t0Pt + v);
							sibling.InsertPoint(materialShapeIndex.Value, t1Pt + v);
							sibling.InsertPoint(materialShapeIndex.Value, t1Pt);
							materialShapeIndex.Key.SetInteriorPolygon(sibling);
						}
					}

					poly.InsertPoint(index + 1, t0Pt);
					poly.InsertPoint(index + 2, t0Pt + v);
					poly.InsertPoint(index + 3, t1Pt + v);
					poly.InsertPoint(index + 4, t1Pt);
					PolyManager.SetInteriorPolygon(poly);
					_editHandle.ID = poly.CircIndex(index + 2);
				}
			}

			return true;
		}

		/// <summary>
		/// Shifts the vertex equivalent to `point` by `offset` on every sibling that has one,
		/// except the shape in `shapeVertex`. When that key is null, no sibling is skipped. IDs
		/// that no longer resolve are ignored.
		/// </summary>
		private void ModifyConnectedShapesByPoint(PointD point, PointD offset, KeyValuePair<MaterialShape, int> shapeVertex)
		{
			var impactedSiblings = (Shape as MaterialShape).FindEquivalentAdjacentShapePoints(point);
			foreach (var sibling in impactedSiblings)
			{
				if (shapeVertex.Key == null || sibling.Key != shapeVertex.Key.ID)
				{
					var materialShape = _shape.GetByID<MaterialShape>(sibling.Key);
					if (materialShape != null)
					{
                        var poly = materialShape.Poly;
                        poly.AddVectToPoint(sibling.Value, offset);
                        materialShape.SetInteriorPolygon(poly);
					}
				}
			}
		}

		/// <summary>
		/// Only with an edit handle and a `MaterialShape` target is multi-move data stored; any
		/// other case leaves `IsMultiMove` false.
		/// </summary>
		public void SetupMultiMove(Base obj)
		{
			if (_editHandle != null)
			{
				MaterialShape target = obj as MaterialShape;
				if (target != null)
				{
					_multiMoveData = target.GetMultiMoveData(_editHandle.ID);
				}
			}
		}

		/// <summary>
		/// In creation mode, measures only in the Rectangle or Polygon states. In edit mode,
		/// measures only for invalid, point-move or edge-move handles. Any other state or handle
		/// type yields false and no measurements.
		/// </summary>
		public bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
		{
			if (_shape == null) { return false; }

			if (_shapeOpData != null)
			{
				ShapeOpState state = _shapeOpData.State;
				switch (state)
				{
					case ShapeOpState.Rectangle:
					case ShapeOpState.Polygon:
						break;
					default:
						return false;
				}

				return _shape.GetMeasurements(mmts, sets, is3D);
			}
			else
			{
				Shape shape = _shape;
				if (shape == null) { return false; }
				SKT_EH_TYPE_ID htype = _editHandle.HandleType;
				switch (htype)
				{
					case SKT_EH_TYPE_ID.SKT_EHT_INVALID:
					case SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE:
					case SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE:
						break;
					default:
						return false;
				}

				return shape.GetMeasurements(mmts, sets, is3D);
			}
		}

		/// <summary>
		/// Measurement IDs encode two ranges. IDs 0 to Count-1 are the polygon's own sides. IDs
		/// Count to 2*Count-1 are outside measurements of side ID-Count taken against the source
		/// surface. For example, with 4 sides, ID 5 is the outside measurement of side 1, and ID 8
		/// is rejected.
		/// </summary>
		public bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
		{
			pt0 = pt1 = Origin;
			if (mmt == null) { return false; }
			if (_shape == null) { return false; }
			if (_editHandle.HandleType != SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE && _editHandle.HandleType != SKT_EH_TYPE_ID.SKT_EHT_INVALID) { return false; }

			Shape shape = _shape;

			Polygon poly = shape.GetPolygon();
			PointD surfaceNormal = poly.GetSurfaceNormal();

			int id = (int)mmt.GetID();
			if (id < poly.Count)
			{
				LineSeg side = poly.GetSide(id);
				pt0 = side.P0;
				pt1 = side.P1;
				if (mmt.Is3D)
				{
					// In 3D, the line is offset along the surface normal and along the direction
					// from the side's midpoint to the polygon centre.
					mmt.Container3D.Add(new LMC_OffsetAlongVec(surfaceNormal, 0, true, true));
					PointD center = poly.GetCenterPoint() - side.GetMidPoint();
					mmt.Container3D.Add(new LMC_OffsetAlongVec(center, false, true, false));
				}

				return true;
			}

			// Rebase into the outside range.
			id -= poly.Count;
			if (id >= poly.Count) { return false; }
			if (mmt.Is3D)
			{
				var wallBase = shape.GetSourceSurface();
				if (wallBase != null)
				{
					// In 3D, the endpoints come from surface 0 of the source surface when one
					// exists; otherwise they stay at the origin.
					Polygons surfacePolys = HelperGetSurfacePolys(wallBase, 0);
					MeasurableHelper.GetOutside3DMeasurementPoints(poly, surfacePolys, id, out pt0, out pt1);
				}

				mmt.Container3D.Add(new LMC_OffsetAlongVec(surfaceNormal, 0, true, true));
			}

			return true;
		}

		/// <summary>
		/// Angular measurements are not offered: both outputs are the origin and the result is
		/// always false.
		/// </summary>
		public bool GetAngularMeasurement(MSR_TYPE id, out PointD pt, out PointD vec)
		{
			pt = vec = Origin;
			return false;
		}

		/// <summary>
		/// Arc measurements are not offered; the references are left untouched.
		/// </summary>
		public bool GetLinearArcMeasurement(MSR_TYPE id, ref Arc arcInfo, ref uint dispFlags)
		{
			return false;
		}

		/// <summary>
		/// Refills the shared collection from scratch. `Update` runs only on success, so a failed
		/// query leaves it empty and `ShouldDisplayMeasurements` false.
		/// </summary>
		public void GetMeasurements(bool is3d)
		{
			_measurements.Clear();
			if (GetMeasurements(_measurements, 0, is3d))
			{
				_measurements.Update();
			}
		}

		public Measurements GetCurrMeasurements3d()
		{
			return _measurements;
		}

		public bool ShouldDisplayMeasurements()
		{
			return _measurements.Count > 0;
		}

		/// <summary>
		/// Picks the polygons of a host. `IHasPolygon` is checked first and wins even for a wall or
		/// roof. Walls give their surface polygons for `side`, roofs give the selected face, and
		/// anything else gives an empty set.
		/// </summary>
		public static Polygons HelperGetSurfacePolys(Dimensioned wallBase, int side)
		{
			Polygons polys = new Polygons();
			IHasPolygon hasPolygon = wallBase as IHasPolygon;
			if (hasPolygon != null)
			{
				polys.Add(hasPolygon.GetPolygon());
			}
			else if (wallBase.IsA(TypeID.WallBase))
			{
				polys = ((WallBase)wallBase).GetSurfacePolys(side);
			}
			else if (wallBase.IsA(TypeID.Roof2))
			{
				Roof2 roof = (Roof2)wallBase;
				polys.Add(roof.GetPolygon(roof.GetSelectedFace()));
			}
			return polys;
		}

		/// <summary>
		/// Only point-move and edge-move handles reshape the polygon; other handle types return it
		/// unchanged.
		/// </summary>
		private Polygon MoveEditHandle(Polygon poly, LineSeg from, LineSeg to, EditHandle editHandle, bool snap)
		{
			if (poly == null) return poly;

			switch (editHandle.HandleType)
			{
				case SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE: return MoveEditHandlePoint(poly, from, to, editHandle.ID, snap);
				case SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE: return MoveEditHandleEdge(poly, from, to, editHandle.ID, snap);
			}
			return poly;
		}

		/// <summary>
		/// The new vertex is where the current view ray meets the polygon's plane, so the point
		/// stays in that plane. Adjacent shapes are given the new location before this vertex is
		/// overwritten.
		/// </summary>
		private Polygon MoveEditHandlePoint(Polygon poly, LineSeg from, LineSeg to, int index, bool snap)
		{
            var plane = poly.CalcPlaneEquation();
            plane.LineIntersect(to.GetVector(), to.P0, out PointD point);

            if (snap)
			{
                point = FindBestSnapPoint(poly, index, point);
			}

            (Shape as MaterialShape).SetAdjacentShapesPoint(index, point);
            poly[index] = point;

			return poly;
		}

		/// <summary>
		/// Tries three snap sources in fixed priority. First are intersections of guide lines and
		/// host edges, then the nearest guide or host line, then the nearest host edge. The first
		/// candidate within range that does not land on an existing vertex wins; otherwise the
		/// unsnapped point is returned.
		/// </summary>
		private PointD FindBestSnapPoint(Polygon poly, int index, PointD point)
		{
			var bestSnapToAddInPerpendicularsResult = FindPointSnapToMakeHorizontalOrVerticalResultsIntersections(point);
			// A null key means no candidate was within `SNAP_EPSILON`.
			if (bestSnapToAddInPerpendicularsResult.Key != null)
			{
				PointD snapPoint = bestSnapToAddInPerpendicularsResult.Value;
				if (PointDoesNotConflictWithExistingShapes(poly, index, snapPoint))
				{
					return snapPoint;
				}
			}

			var bestSnapPerpendicularToMakeHorizontalOrVerticalResults = FindPointSnapToMakeHorizontalOrVerticalResults(point);
			if (bestSnapPerpendicularToMakeHorizontalOrVerticalResults.Key != null)
			{
				PointD snapPoint = bestSnapPerpendicularToMakeHorizontalOrVerticalResults.Value;
				if (PointDoesNotConflictWithExistingShapes(poly, index, snapPoint))
				{
					return snapPoint;
				}
			}

			var bestSnapPerpendicular = FindPointSnapEdge(point);
			if (bestSnapPerpendicular.Key != null)
			{
				PointD snapPoint = bestSnapPerpendicular.Value;
				if (PointDoesNotConflictWithExistingShapes(poly, index, snapPoint))
				{
					return snapPoint;
				}
			}

			return point;
		}

		/// <summary>
		/// A snap conflicts when it would land on a vertex of this polygon other than the dragged
		/// one, or on a vertex of any recorded sibling other than its shared one.
		/// </summary>
		private bool PointDoesNotConflictWithExistingShapes(Polygon poly, int index, PointD snapPoint)
		{
			return !(IsPointAPolyPoint(poly, snapPoint, index) ||
							IsAnyPointAPolyPoint(_siblingShapesWithTheirAdjacentPoint, snapPoint));
		}

		private bool IsAnyPointAPolyPoint(IList<KeyValuePair<SktID, int>> shapePoints, PointD snapPoint)
		{
			for (int shapeIndex = 0; shapeIndex < shapePoints.Count; shapeIndex++)
			{
				var shapePoint = shapePoints[shapeIndex];
				MaterialShape sharedShape = this.GetObjectByID<MaterialShape>(shapePoint.Key);
				if (sharedShape != null)
				{
					if (IsPointAPolyPoint(sharedShape.Poly, snapPoint, shapePoint.Value))
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Treats the point as a vertex when it lies on a side's line with parameter about 0
		/// (vertex i) or about 1 (vertex i+1, wrapped). The vertex at `ignoreIndex` is exempt. For
		/// example, with `ignoreIndex` 2 and the point equal to vertex 2, both side 2 at t=0 and
		/// side 1 at t=1 are skipped, giving false; with -1 it gives true.
		/// </summary>
		private bool IsPointAPolyPoint(Polygon poly, PointD point, int ignoreIndex)
		{
			for (int i = 0; i < poly.Count; i++)
			{
				var side = poly.GetSide(i);
				if (Sketch.Interface.Extras.SktMathExt.EQ0(side.PerpendicularDistanceSquared(point)))
				{
					var t = side.SnapT(point);
					if (Sketch.Interface.Extras.SktMathExt.EQ0(t) &&
							(i != ignoreIndex))
					{
						return true;
					}
					else if (Sketch.Interface.Extras.SktMathExt.EQ1(t) &&
										(poly.CircIndex(i + 1) != ignoreIndex))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Tests every unordered pair of lines once and keeps each distinct intersection point, so
		/// n lines cost n(n-1)/2 tests.
		/// </summary>
		private PointDs CreateIntersectingPointsFromLineSeg(LineSegs lineSegs)
		{
			var perpendicularPoints = new PointDs();

			for (int i = 0; i < lineSegs.Count; i++)
			{
				for (int j = i + 1; j < lineSegs.Count; j++)
				{
					var intersectionPoint = new PointD();
					if (lineSegs[i].Intersects(lineSegs[j], out intersectionPoint, false) && !perpendicularPoints.Contains(intersectionPoint))
					{
						perpendicularPoints.Add(intersectionPoint);
					}
				}
			}


			return perpendicularPoints;
		}

		/// <summary>
		/// Picks the point nearest by squared distance; on ties the strict comparison keeps the
		/// earliest. The result is false only for an empty list.
		/// </summary>
		public bool SnapToClosestPoint(PointD point, out PointD snapPoint, PointDs points)
		{
			snapPoint = Origin;
			int index = -1;

			double distanceToClosestPoint = double.MaxValue;
			for (int i = 0; i < points.Count; i++)
			{
				var pt = points[i];
				var distance = point.DistanceSquared(pt);
				if (distance < distanceToClosestPoint)
				{
					distanceToClosestPoint = distance;
					index = i;
					snapPoint = pt;
				}
			}
			return (index != -1);
		}

		/// <summary>
		/// Finds the line with the smallest perpendicular distance and projects the point onto it;
		/// the result is false only for an empty list.
		/// </summary>
		public bool SnapToClosestPerpendicularEdge(PointD point, out PointD snapPoint, LineSegs lineSegs)
		{
			snapPoint = Origin;
			int index = -1;
			double distanceToClosestPoint = double.MaxValue;
			for (int i = 0; i < lineSegs.Count; i++)
			{
				var distance = lineSegs[i].PerpendicularDistanceSquared(point);
				if (distance < distanceToClosestPoint)
				{
					distanceToClosestPoint = distance;
					index = i;
				}
			}
			if (index != -1)
			{
				lineSegs[index].SnapPoint(point, out snapPoint);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Builds two guide lines through each neighbour point. One runs along the up vector. The
		/// other runs along up × normal, which is horizontal and lies in the surface plane because
		/// it is perpendicular to both.
		/// </summary>
		private LineSegs CreateLineSegsForSnappingHorizontallyAndVertically(PointDs neighborPoints, PointD normal)
		{
			var lineSegs = new LineSegs();
			PointD up = new Sketch.Sys.PointD(0, 0, 1524);
			PointD perpendicular = PointD.CrossProduct(up, normal);

			foreach (var p in neighborPoints)
			{
				lineSegs.Add(new LineSeg(p, p + up));
				lineSegs.Add(new LineSeg(p, p + perpendicular));
			}

			return lineSegs;
		}

		private KeyValuePair<Base, PointD> FindPointSnapToMakeHorizontalOrVerticalResultsIntersections(PointD point)
		{
			var validSnapPoints = new List<KeyValuePair<Base, PointD>>();
            MaterialShape currentMaterialShape = Shape as MaterialShape;
			if (currentMaterialShape == null)
				return GetClosestValidSnapPoint(validSnapPoints, point);

            // The neighbour points are those connected to the dragged vertex.
            PointDs neighborPoints = currentMaterialShape.FindConnectingShapePoints(_editHandle.ID);
            LineSegs lineSegs = CreateLineSegsForSnappingHorizontallyAndVertically(neighborPoints,
                    currentMaterialShape.Poly.GetSurfaceNormal());

            Sketch.CoreEnumerations.SktID surfaceID = currentMaterialShape.SurfaceID;
            Base mphGeom = Shape.GetByID<Base>(surfaceID);
			// Without a resolvable host, the empty candidate list makes the result the unsnapped
			// point with a null key.
			if (mphGeom == null) return GetClosestValidSnapPoint(validSnapPoints, point);

            if (mphGeom is ICanHostShape host)
			{
                Polygon selectionPoly = PlaceCustomShape3D.GetSelectionPolygon(mphGeom, host);
                lineSegs.AddRange(selectionPoly.GetSides());
                // The host outline's sides join the guide lines so that corners between guides and
                // host edges also become candidates.
                PointDs intersectedPoints = CreateIntersectingPointsFromLineSeg(lineSegs);
                if (SnapToClosestPoint(point, out var snapPoint, intersectedPoints))
				{
					validSnapPoints.Add(new KeyValuePair<Base, PointD>(mphGeom, snapPoint));
				}
			}

			return GetClosestValidSnapPoint(validSnapPoints, point);
		}

		/// <summary>
		/// Same guide lines and host edges as above, but the point is projected onto the single
		/// nearest line rather than onto an intersection.
		/// </summary>
		private KeyValuePair<Base, PointD> FindPointSnapToMakeHorizontalOrVerticalResults(PointD point)
		{
			var validSnapPoints = new List<KeyValuePair<Base, PointD>>();
            MaterialShape currentMaterialShape = Shape as MaterialShape;
			if (currentMaterialShape == null) return GetClosestValidSnapPoint(validSnapPoints, point);

            Sketch.CoreEnumerations.SktID surfaceID = currentMaterialShape.SurfaceID;
            Base mphGeom = Shape.GetByID<Base>(surfaceID);
            PointDs neighborPoints = currentMaterialShape.FindConnectingShapePoints(_editHandle.ID);
            LineSegs lineSegs = CreateLineSegsForSnappingHorizontallyAndVertically(neighborPoints,
                currentMaterialShape.Poly.GetSurfaceNormal());

            if (mphGeom != null)
			{
				if (mphGeom is ICanHostShape host)
				{
					var selectionPoly = PlaceCustomShape3D.GetSelectionPolygon(mphGeom, host);
                    lineSegs.AddRange(selectionPoly.GetSides());
                    if (SnapToClosestPerpendicularEdge(point, out var snapPoint, lineSegs))
					{
						validSnapPoints.Add(new KeyValuePair<Base, PointD>(mphGeom, snapPoint));
					}
				}
			}

			return GetClosestValidSnapPoint(validSnapPoints, point);
		}

        /// <summary>
        /// The candidate is the point projected onto the nearest edge of the host's selection
        /// polygon, if the host can host shapes.
        /// </summary>
        private KeyValuePair<Base, PointD> FindPointSnapEdge(PointD point)
		{
			var validSnapPoints = new List<KeyValuePair<Base, PointD>>();
			Shape shape = Shape;
			PointD snapPoint = default(PointD);
			if (shape != null)
			{
				Sketch.CoreEnumerations.SktID sktID = shape.SurfaceID;
				Base geom;
				ICanHostShape host;

				geom = Shape.GetByID<Base>(sktID);
				if (geom != null)
				{
					host = geom as ICanHostShape;
					if (host != null && PlaceCustomShape3D.GetSelectionPolygon(geom, host).SnapToClosestPerpendicularEdge(point, out snapPoint))
					{
						validSnapPoints.Add(new KeyValuePair<Base, PointD>(geom, snapPoint));
					}
				}
			}

			return GetClosestValidSnapPoint(validSnapPoints, point);
		}

		/// <summary>
		/// The candidate is the nearest vertex of the host's selection polygon.
		/// </summary>
		private KeyValuePair<Base, PointD> FindPointSnapPoint(PointD point)
		{
			var validSnapPoints = new List<KeyValuePair<Base, PointD>>();
			Shape shape = Shape;
			PointD snapPoint = default(PointD);
			if (shape != null)
			{
				Sketch.CoreEnumerations.SktID sktID = shape.SurfaceID;
				Base geom;
				ICanHostShape host;

				geom = Shape.GetByID<Base>(sktID);
				if (geom != null)
				{
					host = geom as ICanHostShape;
					if (host != null && PlaceCustomShape3D.GetSelectionPolygon(geom, host).SnapToClosestPoint(point, out snapPoint))
					{
						validSnapPoints.Add(new KeyValuePair<Base, PointD>(geom, snapPoint));
					}
				}
			}

			return GetClosestValidSnapPoint(validSnapPoints, point);
		}

        /// <summary>
        /// The host-edge candidate used when dragging a whole edge.
        /// </summary>
        private KeyValuePair<Base, PointD> FindEdgeSnapPoint(PointD point)
		{
			var validSnapPoints = new List<KeyValuePair<Base, PointD>>();
			Shape shape = Shape;
			PointD snapPoint = default(PointD);
			if (shape != null)
			{
				Sketch.CoreEnumerations.SktID sktID = shape.SurfaceID;
				Base geom;
				ICanHostShape host;

				geom = Shape.GetByID<Base>(sktID);
				if (geom != null)
				{
					host = geom as ICanHostShape;
					if (host != null && PlaceCustomShape3D.GetSelectionPolygon(geom, host).SnapToClosestPerpendicularEdge(point, out snapPoint))
					{
						validSnapPoints.Add(new KeyValuePair<Base, PointD>(geom, snapPoint));
					}
				}
			}

			return GetClosestValidSnapPoint(validSnapPoints, point);
		}

		/// <summary>
		/// Returns the nearest candidate, or (null, point) when there are none or the nearest is
		/// out of range. An empty list leaves the distance at `MaxValue`, which fails the range
		/// check. For example, a candidate 800 away gives 640000, more than 580644, so it is
		/// rejected.
		/// </summary>
		private KeyValuePair<Base, PointD> GetClosestValidSnapPoint(List<KeyValuePair<Base, PointD>> validSnapPoints, PointD point)
		{
			var closestSnapPoint = new KeyValuePair<Base, PointD>(null, PointD.Max);

			var bestDistanceSquared = Double.MaxValue;
			foreach (var geomSnap in validSnapPoints)
			{
				PointD snapPoint = geomSnap.Value;
				var distanceSquared = point.DistanceSquared(snapPoint);
				if (distanceSquared < bestDistanceSquared)
				{
					bestDistanceSquared = distanceSquared;
					closestSnapPoint = geomSnap;
				}
			}

			if (bestDistanceSquared > SNAP_EPSILON_SQUARED) return new KeyValuePair<Base, PointD>(null, point);
			return closestSnapPoint;
		}

		/// <summary>
		/// Moves the edge so that it passes through the ray–plane point, or through a host-edge
		/// snap of it. `p0Point` and `p1Point` receive the new endpoints. An error in either leaves
		/// the polygon unchanged.
		/// </summary>
		private Polygon MoveEditHandleEdge(Polygon poly, LineSeg from, LineSeg to, int index, bool snap)
		{
			PlaneEq plane = poly.CalcPlaneEquation();
			plane.LineIntersect(to.GetVector(), to.P0, out PointD point);

			Polygon movedEdgePoly = null;
			PointD p0Point = Origin;
			PointD p1Point = Origin;
			if (snap)
			{
				var snapPoint = FindEdgeSnapPoint(point);

				if (snapPoint.Key != null)
				{
					movedEdgePoly = GetMovedEdgePolygon(poly, index, snapPoint.Value, out p0Point, out p1Point);
				}

				// Falls back to the raw point when no snap was found or the snapped result
				// collapses an edge to zero length.
				if (movedEdgePoly == null || movedEdgePoly.HasZeroLengthEdge())
				{
					movedEdgePoly = GetMovedEdgePolygon(poly, index, point, out p0Point, out p1Point);
				}

				if (snapPoint.Key != null)
				{
					// When snapped to an exterior surface side whose endpoint is already a vertex
					// of a recorded sibling, the snap is dropped in favour of the raw point.
					if (snapPoint.Key is ExteriorSurface exteriorSurface)
					{
						var surfacePoly = exteriorSurface.GetPolygon();
						var sideIndex = surfacePoly.FindClosestSide(snapPoint.Value);
						var surfaceSide = surfacePoly.GetSide(sideIndex);
						if (IsAnyPointAPolyPoint(_siblingShapesWithTheirAdjacentPoint, surfaceSide.P0) ||
							IsAnyPointAPolyPoint(_siblingShapesWithTheirAdjacentPoint, surfaceSide.P1))
						{
							movedEdgePoly = GetMovedEdgePolygon(poly, index, point, out p0Point, out p1Point);
						}
					}
				}
			}
			else
			{
				movedEdgePoly = GetMovedEdgePolygon(poly, index, point, out p0Point, out p1Point);
			}

			if (p0Point.IsError() || p1Point.IsError()) return poly;

			if (IsMultiMove && index < poly.Count)
			{
				// The vertical offset is the Z change of the edge's first endpoint, taken before
				// `poly.Set` overwrites it. For example, an old Z of 100 and a new Z of 160 give
				// 60.
				var zOffset = (p0Point - poly[index]).Z;
				DoMultiMove(zOffset);
			}

            poly.Set(movedEdgePoly);

            var materialShape = Shape as MaterialShape;
            if (materialShape != null)
            {
                // Both endpoints of the edge are pushed to adjacent shapes.
                materialShape.SetAdjacentShapesPoint(index, p0Point);
                materialShape.SetAdjacentShapesPoint(index + 1, p1Point);
            }

			return movedEdgePoly;
		}

		/// <summary>
		/// Raises both vertices of each recorded edge, at `Index` and the next index wrapped
		/// circularly, by `zOffset`. Null entries are skipped.
		/// </summary>
		private void DoMultiMove(double zOffset)
		{
			if (!IsMultiMove) return;
			foreach (var multiMoveDatum in _multiMoveData)
			{
				if (multiMoveDatum != null)
				{
					var poly = multiMoveDatum.MaterialShape.GetPolygon();
                    poly.AddZToPoint(multiMoveDatum.Index, zOffset);
					poly.AddZToPoint(poly.CircIndex(multiMoveDatum.Index + 1), zOffset);
					multiMoveDatum.MaterialShape.SetInteriorPolygon(poly);
				}
			}
		}
	}
}
