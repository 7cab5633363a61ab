/*
 * Runs one interactive edit of a shape on a host surface: drawing a new outline vertex by vertex,
 * or dragging a vertex or edge of an existing shape. Mouse events are turned into snapped cursor
 * positions and view rays and passed to a CustomShapePrim, while `_state` moves from INITIAL to
 * CREATING_VERTICES or MOVE_VERTEX. LButtonDown must accept a destination object and record an
 * undo point before anything is edited. On release after an edit-handle drag, two adjacent
 * material shapes that meet at the moved points get shared, nearly redundant vertices removed in
 * pairs. Abort rolls the undo back, except while creating, where it finishes the vertices instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Busi;
using Sketch.Busi.Data;
using Sketch.Sys;
using Sketch.Interface;
using Sketch.Interface.Extras;

namespace Sketch.UI.Logic
{
	[Serializable]
	class CustomShapeOp : EditOp, ICustomShapePrimHelper
	{
		/// <summary>
		/// Same instance as the base-class `_prim`, so both names drive one primitive.
		/// </summary>
		private CustomShapePrim _shapePrim;
		private StateMachine _state;
		/// <summary>
		/// True only when an edit handle was passed in; the first click then goes straight to
		/// MOVE_VERTEX instead of hit-testing vertices.
		/// </summary>
		private bool _editingExistingShape;
		/// <summary>
		/// Set once LButtonDown records an undo point, so that Abort undoes at most once.
		/// </summary>
		private bool _addedUndo;
		private Base _objPtr;
		/// <summary>
		/// Result of AddBreak; when true, `_objPtr` is reselected on button up.
		/// </summary>
		private bool _isBreak;
		private EditHandle _edithHandle;
		/// <summary>
		/// Tolerance used for vertex hover tests and for snapping to vertices and sides of the
		/// destination screen polygon.
		/// </summary>
		private const double VERTEX_EPSILON = 400;
		/// <summary>
		/// Distance along the polygon's surface normal by which multi-move guide lines are drawn.
		/// </summary>
		private const double MULTI_MOVE_LINE_OFFSET = 127.0;
		/// <summary>
		/// `objPtr` must be non-null. When it is a Shape, the shape is attached and its source
		/// surface becomes the destination.
		/// </summary>
		public CustomShapeOp (IWorkspaceController wc, EditHandle editHandle, TypeID typeOfShape, Base objPtr)
			: base (SKT_OP_ID.OP_MATERIAL_SHAPE, wc)
		{
			_objPtr = objPtr;
			_prim = _shapePrim = new CustomShapePrim (this, wc.SktDoc, editHandle, typeOfShape, wc.IsCopyMode);
			_edithHandle = editHandle;
			if(objPtr.IsA(TypeID.Shape))
			{
				Shape shape = (Shape)objPtr;
				_shapePrim.Shape = shape;
				_shapePrim.SetDestinationObject(shape.GetSourceSurface());
			}

			_state = StateMachine.INITIAL;
			_editingExistingShape = editHandle != null;
		}

		/// <summary>
		/// Starts a new shape from a damage type. `_objPtr` and `_edithHandle` stay null, so
		/// CoalesceShapes does nothing for this op.
		/// </summary>
		public CustomShapeOp (IWorkspaceController wc, DamageTypes damageType, TypeID typeOfShape)
			: base (SKT_OP_ID.OP_MATERIAL_SHAPE, wc)
		{
			_prim = _shapePrim = new CustomShapePrim (this, wc.SktDoc, damageType, typeOfShape);
			_state = StateMachine.INITIAL;
			_editingExistingShape = false;
		}

		/// <summary>
		/// Maps a model point to the screen in two steps. The face level's image transform gives a
		/// normalized pixel point, and the current level's inspection rectangle transform then maps
		/// that point. If the face, level or either transform is missing, the result is the origin.
		/// </summary>
		public PointD ImageInspection_ModelToScreen (PointD pt, RoofWireFace face)
		{
			if (face == null)
			{
				return PointD.Origin;
			}

			Level level = _wc.GetCurrentLevel();
			if(level == null)
			{
				return PointD.Origin;
			}

			Mat4.Mat2x3 tran = level.GetInspectionAnnoRectTransform();
			if (tran == null)
			{
				return PointD.Origin;
			}

			GeoSketchTransform gst = face.GetLevel().GetImageTransformByCurrentGlobalImageId();
			if (gst == null)
			{
				return PointD.Origin;
			}

			PointD offUnitPxPt = gst.TransformSketchToPixelNorm(pt);
			PointD rslt = tran.Transform(offUnitPxPt);
			return rslt;
		}

		/// <summary>
		/// InspectionTransform rewrites the point in place and returns the hit object; `face` is
		/// null when that object is not a RoofWireFace.
		/// </summary>
		public PointD ImageInspection_ScreenToModel (PointD screenPt, out RoofWireFace face)
		{
			face = null;
			PointD rslt = screenPt;
			face = InspectionTransform(ref rslt) as RoofWireFace;
			return rslt;
		}

		#region -- Handle Events --

		public override UiCore.EDIT_OP_RET LButtonDown (UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			PointD mousePosition = GetMousePosition(info);

			switch(_state)
			{
			case StateMachine.INITIAL:
				// For an existing shape, the destination is reassigned to the shape itself unless
				// the destination is already the shape's own surface. A failed assignment leaves
				// the state at INITIAL, but the drag below still begins.
				if(_shapePrim.Shape != null)
				{
					bool couldnAssignDest = true;
					if (_shapePrim.Shape.IsA(TypeID.Shape) && 
						(_shapePrim.DestObj.ID == ((Shape)_shapePrim.Shape).SurfaceID))
					{
						couldnAssignDest = false;
					}
					if(couldnAssignDest && !_shapePrim.SetDestinationObject(_shapePrim.Shape))
					{
						break;
					}
				}
				else
				{
					Base candidate = GetObjectUnderCursor(info, usePtAs);
					if(!_shapePrim.SetDestinationObject(candidate))
					{
						break;
					}
				}

				// The undo point is recorded only after a destination has been accepted.
				_wc.AddUndo();
				_addedUndo = true;

				DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
				if (_editingExistingShape)
				{
					_state = StateMachine.MOVE_VERTEX;
					_isBreak = _shapePrim.AddBreak();
				}
				else if (_shapePrim.IsMouseOverExistingVertex(dp, mousePosition, VERTEX_EPSILON))
				{
					if (_shapePrim.BeginMovingVertex(dp, mousePosition, VERTEX_EPSILON))
					{
						_state = StateMachine.MOVE_VERTEX;
					}
				}
				else if(!_editingExistingShape && _shapePrim.BeginCreatingVertices())
				{
					_state = StateMachine.CREATING_VERTICES;
				}

				break;
			}

			// Both drags start in every state, so a failed click still produces matching DragTo
			// and EndDrag calls.
			_prim.BeginDrag(_wc.GetView(), ref mousePosition);
			_shapePrim.BeginDrag(_wc.GetView(), GetViewRayInModel(info.PosWin));
			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		public override UiCore.EDIT_OP_RET LButtonUp (UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			UiCore.EDIT_OP_RET rslt = UiCore.EDIT_OP_RET.OPR_SUCCESS;

			PointD mousePosition = GetMousePosition(info);

			View view = _wc.GetView ();
			// Candidates are refreshed before EndDrag so the primitive sees the objects currently
			// under the cursor.
			TryPopulateMoveToCandidates(info, usePtAs);

			// If the base drag refuses to end, the op stays active.
			if (!_prim.EndDrag (view, ref mousePosition))
				return UiCore.EDIT_OP_RET.OPR_SUCCESS;
			// A rejected shape drag rolls back to the undo point and ends the op.
			if (!_shapePrim.EndDrag (view, GetViewRayInModel (info.PosWin), usePtAs == UiCore.PT_USE_TYPE.PT_NORMAL))
			{
				_wc.Undo (false);
				return UiCore.EDIT_OP_RET.OPR_DONE;
			}

			// Coalescing runs before the state switch, so it also applies to a MOVE_VERTEX
			// release.
			CoalesceShapes(mousePosition);

			switch(_state)
			{
			case StateMachine.CREATING_VERTICES:
				// Creation ends when the primitive reports the shape finished, or when the release
				// lands on an existing vertex.
				if(_shapePrim.ShapeFinished)
				{
					FinishVertices();
					rslt = UiCore.EDIT_OP_RET.OPR_DONE;
				}
				else
				{
					DisplayParams dp = new DisplayParams(0, view, _wc.Engine);
					if(_shapePrim.IsMouseOverExistingVertex(dp, mousePosition, VERTEX_EPSILON))
					{
						FinishVertices();
						rslt = UiCore.EDIT_OP_RET.OPR_DONE;
					}
				}
				if(rslt == UiCore.EDIT_OP_RET.OPR_DONE)
				{
					_wc.GetDoc().SetModified(true);
				}
				break;
			// A move lasts a single drag and always ends the op on release.
			case StateMachine.MOVE_VERTEX:
				if(_isBreak)
				{
					_wc.SelectObj(_objPtr);
				}
				rslt = UiCore.EDIT_OP_RET.OPR_DONE;
				break;
			}

			return rslt;
		}

		public override UiCore.EDIT_OP_RET MouseMove (UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			PointD mousePosition = GetMousePosition(info);

			TryPopulateMoveToCandidates(info, usePtAs);

			_prim.DragTo (_wc.GetView (), ref mousePosition);
			_shapePrim.DragTo (_wc.GetView (), GetViewRayInModel (info.PosWin), usePtAs == UiCore.PT_USE_TYPE.PT_NORMAL);

			DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
			// The hover highlight uses the snapped position, not the raw cursor.
			_shapePrim.HighlightVertexIfHoveringOver(dp, mousePosition, VERTEX_EPSILON);

			_wc.SendUINotification(UINotification.INVALIDATE);

			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		#endregion

		public override UiCore.EDIT_OP_RET Paint (UIInfo info)
		{
			DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);

			// The shape is validated before display is planned; measurements and multi-move lines
			// are drawn after the shape, on top of it.
			_shapePrim.ValidateShape();
			_shapePrim.PlanDisplay(dp);
			DisplayMeasurements(dp);
			PaintMultiMove(dp);

			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		private void PaintMultiMove (DisplayParams dp)
		{
			if (_shapePrim.IsMultiMove)
			{
				// Each non-null segment is drawn in white, three wide, shifted along its polygon's
				// normal; a normal of (0,0,1) moves both ends up by 127 in Z.
				dp.engine.SetPenColor (SysCore.STDCOLOR_WHITE);
				dp.engine.SetLineWidth (3);
				foreach(MultiMoveData m in _shapePrim.MultiMoveData)
				{
					if (m != null)
					{
						PointD normal = m.Polygon.GetSurfaceNormal();
						PointD offset = normal * MULTI_MOVE_LINE_OFFSET;
						dp.engine.Line(m.LineSeg.P0.Add(offset), m.LineSeg.P1.Add(offset));
					}
				}
			}
		}

		public override void Finish ()
		{
			CheckThresholdAndNotifyImageInspection (_shapePrim.Shape, null);

			MaterialShape ms = _shapePrim.Shape as MaterialShape;
			if (ms != null)
			{
				// After the edit, the surface hosting the material shape is selected if it can be
				// found.
				Base parentSurface = ms.Parent?.GetByID<Base>(ms.SurfaceID);
				if (parentSurface != null)
				{
					_wc.SelectObj(parentSurface);
				}
			}

			_wc.SendUINotification(UINotification.INVALIDATE);
		}

		/// <summary>
		/// A right click while creating completes the shape. In any other state it aborts the edit
		/// but returns success.
		/// </summary>
		public override UiCore.EDIT_OP_RET RButtonDown (UIInfo info)
		{
			switch(_state)
			{
			case StateMachine.CREATING_VERTICES:
				FinishVertices();
				return UiCore.EDIT_OP_RET.OPR_DONE;
			default:
				Abort();
				return UiCore.EDIT_OP_RET.OPR_SUCCESS;
			}
		}

		public override void Abort ()
		{
			switch(_state)
			{
			// While creating, aborting keeps the vertices drawn so far by finishing them instead
			// of undoing.
			case StateMachine.CREATING_VERTICES:
				FinishVertices();
				break;
			default:
				_shapePrim.Abort();
				if(_addedUndo)
				{
					_wc.Undo();
					_addedUndo = false;
				}
				_state = StateMachine.INITIAL;
				break;
			}
			base.Abort();
		}

		public override void DisplayMeasurements (DisplayParams dp)
		{
			if (_prim == null)
			{
				return;
			}

			// `_prim` holds the same CustomShapePrim as `_shapePrim`, so this cast succeeds.
			CustomShapePrim customPrim = _prim as CustomShapePrim;
			if (customPrim.ShouldDisplayMeasurements())
			{
				Measurements m = customPrim.GetCurrMeasurements3d();
				m.Display(dp);
			}
		}

		/// <summary>
		/// Applies only to a material shape moved by an edit handle. A point handle queries one
		/// vertex and an edge handle queries both ends of its side. Exactly two matching shapes are
		/// required, and their polygons are edited in place and written back only if a vertex was
		/// removed.
		/// </summary>
		private void CoalesceShapes (PointD pt)
		{
			MaterialShape moveShape = _shapePrim.Shape as MaterialShape;
			if(moveShape == null || _edithHandle == null)
			{
				return;
			}

			List<PointD> ptsToQuery = new List<PointD>();
			if(_edithHandle.HandleType == SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE)
			{
				ptsToQuery.Add(moveShape.Poly[_edithHandle.ID]);
			}
			else if(_edithHandle.HandleType == SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE)
			{
				LineSeg seg = moveShape.Poly.GetSide(_edithHandle.ID);
				ptsToQuery.Add(seg.P0);
				ptsToQuery.Add(seg.P1);
			}
			else
			{
				return;
			}

			var shapesAndPolys = moveShape.FindEquivalentAdjacentShapePointsWithPolygons(ptsToQuery, true);
			if(shapesAndPolys.Count != 2)
			{
				return;
			}

			MaterialShape shape1 = shapesAndPolys[0].Item1;
			MaterialShape shape2 = shapesAndPolys[1].Item1;
			Polygon poly1 = shapesAndPolys[0].Item2;
			Polygon poly2 = shapesAndPolys[1].Item2;

			bool set = CoalescePointsIteratively(poly1, poly2);
			if(set)
			{

				shape1.SetInteriorPolygon(poly1);
				shape2.SetInteriorPolygon(poly2);
			}
		}

		/// <summary>
		/// Requires at least 4 vertices in each polygon and at least 3 shared points. After the two
		/// ends of the shared run are dropped, the best remaining shared vertex of poly0 is
		/// removed, together with its match in poly1 (tolerance 0.001). This repeats until no
		/// candidate is good enough. Returns true if any pair was removed.
		/// </summary>
		private static bool CoalescePointsIteratively (Polygon poly0, Polygon poly1)
		{
			// Wouldn't want nasty index errors
			if(poly0 == null || poly1 == null || poly0.Count < 4 || poly1.Count < 4)
			{
				return false;
			}

			// Grab shared points, sort them, loop through them and see if consecutive
			HashSet<IndexPoint> set0 = CreateIndexPointSetFromPoly(poly0);
			// Membership is by coordinates only, and IntersectWith keeps set0's elements, so the
			// kept indices refer to poly0.
			set0.IntersectWith(CreateIndexPointSetFromPoly(poly1));

			if(set0.Count < 3)
				return false;

			HashSet<PointD> set = FilterEndsOfIntersectionPoints(set0, poly0.Count);

			if(set == null)
				return false;

			bool shouldContinue = true;
			bool forRealReturn = false;

			while(shouldContinue)
			{
				shouldContinue = false;
				IndexPoint curPoint = ShouldCoalesce(poly0, set);
				if(curPoint == null)
				{
					return forRealReturn;
				}

				int poly1Index = poly1.FindPoint(curPoint.Point, 0.001);
				if(poly1Index < 0)
				{
					return forRealReturn;
				}

				poly0.RemovePoint(curPoint.Index);
				poly1.RemovePoint(poly1Index);
				forRealReturn = true;
				shouldContinue = true;
			}

			return forRealReturn;
		}

		/// <summary>
		/// Scores every vertex found in the shared set against its circular neighbours; removed
		/// vertices are simply no longer present in the polygon.
		/// </summary>
		private static IndexPoint ShouldCoalesce (Polygon poly, HashSet<PointD> sharedVertices)
		{
			List<Tuple<IndexPoint, CoalescingPointData>> pointsToConsiderCoalescing = new List<Tuple<IndexPoint, CoalescingPointData>>();

			for(int i = 0; i < poly.Count; i++)
			{
				PointD p2 = poly[i];
				if(sharedVertices.Contains(p2))
				{
					var p1 = poly.CircGetPoint(i-1);
					var p3 = poly.CircGetPoint(i+1);
					pointsToConsiderCoalescing.Add(Tuple.Create(new IndexPoint(i, poly.GetPoint(i)), CalculateCoalescingData(p1,p2,p3)));
				}
			}

			return FindBestCandidateToRemove(pointsToConsiderCoalescing);
		}

		/// <summary>
		/// Picks the lowest score, keeping the first one on ties. Returns null when the list is
		/// empty or the best score fails IsGoodEnough.
		/// </summary>
		private static IndexPoint FindBestCandidateToRemove (List<Tuple<IndexPoint, CoalescingPointData>> calcs)
		{
			Tuple<IndexPoint, CoalescingPointData> best = null;
			foreach (var c in calcs)
			{
				if (best == null)
				{
					best = c;
				}
				else
				{
					if (c.Item2.CompareTo(best.Item2) < 0)
					{
						best = c;
					}
				}
			}

			return best != null && best.Item2.IsGoodEnough() ? best.Item1 : null;
		}

		/// <summary>
		/// Scores vertex p2 using the squared lengths p1→p2, p2→p3 and p1→p3, plus the projection
		/// measure of p1→p2 against p1→p3. If p1 equals p2 or p3, the measure becomes MaxValue and
		/// only the lengths count. For p1(0,0), p2(5,1), p3(10,0) the squared lengths are 26, 26
		/// and 100.
		/// </summary>
		private static CoalescingPointData CalculateCoalescingData (PointD p1, PointD p2, PointD p3)
		{
			var p_1_2 = p2 - p1;
			var p_2_3 = p3 - p2;
			var p_1_3 = p3 - p1;

			double p_1_2m2 = p_1_2.MagnitudeSquared;
			double p_2_3m2 = p_2_3.MagnitudeSquared;
			double p_1_3m2 = p_1_3.MagnitudeSquared;

			double lineAmount = p_1_2m2.EQ(0, 0) || p_1_3m2.EQ(0, 0) ? double.MaxValue : PointD.ProjectAontoBPerpMagnitudeSquared(p_1_2, p_1_3);

			return new CoalescingPointData(lineAmount, p_1_2m2, p_2_3m2, p_1_3m2);
		}

		/// <summary>
		/// Sorts the shared points by index and drops the start and end of their run. A start has a
		/// polygon predecessor (index−1 mod n) that is not the previous shared entry; an end has a
		/// successor that is not the next entry. With n=6 and shared indices {1,2,3}, 1 is the
		/// start and 3 the end, so {2} is returned. Returns null when no start or no end exists, or
		/// when both are the same entry.
		/// </summary>
		private static HashSet<PointD> FilterEndsOfIntersectionPoints (HashSet<IndexPoint> indexPoints, int numVerticies)
		{
			var currentPointsList = new List<IndexPoint>(indexPoints);
			currentPointsList.Sort();

			int end0 = -1;
			int end1 = -1;

			for(int i = 0; i < currentPointsList.Count; i++)
			{
				int i_plus = SketchMath.Modulo(i - 1, currentPointsList.Count);
				int i_minus = SketchMath.Modulo(i + 1, currentPointsList.Count);

				int c_index = currentPointsList[i].Index;
				int p_index = currentPointsList[i_plus].Index;
				int n_index = currentPointsList[i_minus].Index;

				int c_index_plus = SketchMath.Modulo(c_index - 1, numVerticies);
				int c_index_minus = SketchMath.Modulo(c_index + 1, numVerticies);

				if(c_index_plus != p_index)
				{
					end0 = i;
				}
				if(c_index_minus != n_index)
				{
					end1 = i;
				}
			}

			if(end0 < 0 || end1 < 0 || end0 == end1)
			{
				return null;
			}

			// The larger position is removed first so the smaller one still points at the right
			// element.
			if(end0 > end1)
			{
				currentPointsList.RemoveAt(end0);
				currentPointsList.RemoveAt(end1);
			}
			else
			{
				currentPointsList.RemoveAt(end1);
				currentPointsList.RemoveAt(end0);
			}

			var rslt = new HashSet<PointD>();
			foreach(var ip in currentPointsList)
			{
				rslt.Add(ip.Point);
			}

			return rslt;
		}

		/// <summary>
		/// Duplicate coordinates keep only their first index, because equality ignores the index.
		/// </summary>
		private static HashSet<IndexPoint> CreateIndexPointSetFromPoly (Polygon poly)
		{
			HashSet<IndexPoint> rslt = new HashSet<IndexPoint> ();

			for(int i = 0; i < poly.Count; i++)
			{
				rslt.Add(new IndexPoint(i, poly[i]));
			}

			return rslt;
		}

		/// <summary>
		/// Runs a selection at the cursor limited to the primitive's valid types and hands every
		/// hit to it as a move-to candidate.
		/// </summary>
		private void TryPopulateMoveToCandidates (UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
			dp.view.ConfigureRenderEngine(dp.engine);

			UnProjectData upd;
			upd = this.ConvertPoint(info, usePtAs);
			_wc.SelectPrim.Select(dp, ref upd, _shapePrim.GetValidTypes(), true);

			Bases candidates = new Bases();
			_wc.SelectPrim.GetAllCandidates(candidates);
			_shapePrim.MoveToCandidates = candidates;
		}

		/// <summary>
		/// Always reads the PT_NORMAL cursor. Snapping to a vertex wins over snapping to a side,
		/// and the snapped point keeps the cursor's Z.
		/// </summary>
		private PointD GetMousePosition (UIInfo info)
		{
			PointD cursorPos;
			cursorPos = info.GetCursorPos(UiCore.PT_USE_TYPE.PT_NORMAL);

			DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
			PointD snapPt;
			if (SnapToVertex(dp, cursorPos, out snapPt))
			{
				snapPt = snapPt.SetZ(cursorPos.Z);
				return snapPt;
			}
			if (SnapToDestPoly(dp, cursorPos, out snapPt))
			{
				snapPt = snapPt.SetZ(cursorPos.Z);
				return snapPt;
			}

			return cursorPos;
		}

		private Base GetObjectUnderCursor (UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			TypeIDs validTypes = _shapePrim.GetValidTypes();
			if (validTypes == null)
			{
				return null;
			}

			View view = _wc.GetView();
			// With this extended display flag on, picking goes through the image-inspection
			// mapping, and the face hit (possibly null) is returned.
			if (view != null && view.IsExtDisplayFlagOn(0x100000u))
			{
				RoofWireFace face;
				PointD mousePosition = GetMousePosition(info);
				ImageInspection_ScreenToModel(mousePosition, out face);
				return face;
			}

			DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
			UnProjectData upd;
			upd = this.ConvertPoint(info, usePtAs);
			_wc.SelectPrim.Select(dp, ref upd, validTypes);

			Bases candidates = new Bases();
			_wc.SelectPrim.GetAllCandidates(candidates);

			// Otherwise the first candidate passing IsFlat is used, falling back to the current
			// level.
			Base rslt = candidates.FirstOrDefault(IsFlat);
			if (rslt == null)
			{
				if (view == null)
				{
					return null;
				}
				rslt = view.GetCurrentLevel();
			}

			return rslt;
		}

		/// <summary>
		/// True only for a host whose selection polygon has a normal with nonzero Z; non-hosts and
		/// normals with zero Z return false.
		/// </summary>
		private static bool IsFlat (Base baseObj)
		{
			ICanHostShape host = baseObj as ICanHostShape;
			if (host != null)
			{
				Polygon selPoly = PlaceCustomShape3D.GetSelectionPolygon(baseObj, host);
				if (!selPoly.GetSurfaceNormal().Z.EQ(0))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Needs at least 3 screen vertices. The first vertex within VERTEX_EPSILON in polygon
		/// order is returned, which is not necessarily the nearest.
		/// </summary>
		private bool SnapToVertex (DisplayParams dp, PointD mousePt, out PointD snapPt)
		{
			Polygon destPoly = _shapePrim.GetDestScreenPoly(dp);
			if (destPoly == null || destPoly.Count < 3)
			{
				snapPt = mousePt;
				return false;
			}

			for (int i = 0; i < destPoly.Count; i++)
			{
				PointD vertex = destPoly.GetPoint(i);
				if (vertex.IsEqualByDistance(mousePt, VERTEX_EPSILON))
				{
					snapPt = vertex;
					return true;
				}
			}

			snapPt = mousePt;
			return false;
		}

		private bool SnapToDestPoly (DisplayParams dp, PointD mousePt, out PointD snapPt)
		{
			Polygon destPoly = _shapePrim.GetDestScreenPoly(dp);
			if (destPoly == null)
			{
				snapPt = mousePt;
				return false;
			}

			PointD snapped = default(PointD);
			for (int i = 0; i < destPoly.Count; i++)
			{
				LineSeg side = destPoly.GetSide(i);
				double dist = Math.Sqrt(side.PerpendicularDistanceSquared(mousePt));
				if (dist < VERTEX_EPSILON)
				{
					// The parameter must lie in [0,1], so only a point within the segment itself
					// counts, not one on its extension.
					double param = side.SnapPoint(mousePt, out snapped);
					if (param.GE(0) && param.LE(1))
					{
						snapPt = snapped;
						return true;
					}
				}
			}

			snapPt = mousePt;
			return false;
		}

		private void FinishVertices ()
		{
			// The state is reset before the primitive finishes.
			_state = StateMachine.INITIAL;
			_shapePrim.FinishVertices(_wc.GetView());
		}

		/// <summary>
		/// Ordering uses Index, while equality and hashing use only Point, so hash sets match
		/// entries by coordinates.
		/// </summary>
		private class IndexPoint : IEquatable<IndexPoint>, IComparable<IndexPoint>
		{
			public int Index{ get; private set; }
			public PointD Point{ get; private set; }

			public IndexPoint (int index, PointD point)
			{
				Index = index;
				Point = point;
			}

			public int CompareTo (IndexPoint other)
			{
				return Index.CompareTo(other.Index);
			}

			public bool Equals (IndexPoint other)
			{
				return Point.Equals(other.Point);
			}

			public override int GetHashCode ()
			{
				return Point.GetHashCode();
			}
		}

		private class CoalescingPointData : IComparable<CoalescingPointData>
		{
			public double StraightLineAmount{ get; private set; }
			public double P1P2Amount{ get; private set; }
			public double P2P3Amount{ get; private set; }
			public double P1P3Amount{ get; private set; }

			public CoalescingPointData (double lineAmount, double p1P2, double p2P3, double p1P3)
			{
				StraightLineAmount = lineAmount;
				P1P2Amount = p1P2;
				P2P3Amount = p2P3;
				P1P3Amount = p1P3;
			}

			#region IComparable implementation

			/// <summary>
			/// Compares the smallest of the four values on each side.
			/// </summary>
			public int CompareTo (CoalescingPointData other)
			{
				var mine = Min(StraightLineAmount, P1P2Amount, P2P3Amount, P1P3Amount);
				var theirs = Min(other.StraightLineAmount, other.P1P2Amount, other.P2P3Amount, other.P1P3Amount);
				return mine.CompareTo(theirs);
			}

			private double Min (params double[] values)
			{
				var min = values[0];
				for (int i = 1; i < values.Length; i++)
				{
					min = Math.Min(min, values[i]);
				}
				return min;
			}

			#endregion

			/// <summary>
			/// A vertex qualifies when any of its four values is within 16129 of zero: a small
			/// straight-line measure or a short distance between the points.
			/// </summary>
			public bool IsGoodEnough ()
			{
				var min = Min(StraightLineAmount, P1P2Amount, P2P3Amount, P1P3Amount);
				return min.EQ(0, 16129.0);
			}
		}
	}
}
