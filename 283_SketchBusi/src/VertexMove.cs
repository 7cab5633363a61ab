/*
 * Moves one level vertex interactively by working on a copy in a temporary document and then
 * applying the final displacement to the real document. SetMoveVertex copies the affected rooms
 * and prepares snap targets, angle arcs and editable measurements. BeginDrag, repeated DragTo
 * calls and EndDrag then move the copy and validate each step; a non-trial EndDrag moves the real
 * vertex and either refreshes its sector or merges its walls. UpdateMeasurement runs the same drag
 * cycle to reach a typed wall length. The CM and WM entry points reuse a caller's temporary
 * document: MoveWM steps the copy, and EndDragWM applies the net or accumulated vector to RealDoc.
 */
using System;
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
	/// <summary>
	/// Holds two handles for one vertex: _pVertex in the real document and _pVertexTemp in the
	/// temporary copy, which is the one moved during a drag.
	/// </summary>
	[System.Serializable]
	public class VertexMove : EditPrimitive
	{
		/// <summary>
		/// Radius used by SnapToNearestVertex, compared with the XY distance to an adjacent vertex;
		/// a cursor within it lands exactly on that vertex.
		/// </summary>
		public const double SNAP_DISTANCE = 127d;
		/// <summary>
		/// Tolerance for snapping a whole segment onto a line (ExteriorSurface's door lines); the
		/// same 1e-6 that LineSeg.SnapLine and the other callers use.
		/// </summary>
		public const double SNAP_COMPLETELY = 1e-6;
		/// <summary>
		/// Temporary document given by SetMoveVertexCM or SetMoveVertexWM; MoveWM and
		/// MoveWMAbsolute do nothing while it is null.
		/// </summary>
		private Document _pDocWM;
		/// <summary>
		/// Each setup path gives the copy the real vertex's ID, so _vIDTemp equals _vID after setup
		/// and only the document searched differs.
		/// </summary>
		private SktID _vID, _vIDTemp;
		private LevelVertex _pVertex, _pVertexTemp;
		/// <summary>
		/// Walls passed to BeginDragWM; they go to UpdateWallObjectsProcessor on WM moves, and
		/// GetAdjArcVertsIDs skips them.
		/// </summary>
		private readonly SktIDs _moveWallIDs;
		/// <summary>
		/// Set only while UpdateMeasurement drives the drag, so DragTo bypasses ortho constraints
		/// and snapping and moves exactly where the length solver asks.
		/// </summary>
		private bool _overrideConstrain;
		private readonly GeomD _snapPoints;
		private readonly LineSegs _snapLines;
		/// <summary>
		/// Far ends of the walls at the vertex, filled by SetupSnapPoints and used as targets by
		/// SnapToNearestVertex.
		/// </summary>
		private PointD[] _adjacentVertexPoints;
		private AngleArcs _angleArcs;
		/// <summary>
		/// _accumFinalVec sums trial EndDrag vectors in move mode and becomes the vector the final
		/// EndDrag applies. _accumMoveVecWM sums MoveWM steps in multi-op mode until EndDragWM
		/// applies and clears it.
		/// </summary>
		private PointD _accumFinalVec, _accumMoveVecWM;
		/// <summary>
		/// _origPoint is where the current drag started and _currPoint the last accepted position;
		/// DragTo measures moves against both.
		/// </summary>
		protected PointD _currPoint, _origPoint;

		public VertexMove(Document document)
			: base(SKT_EP_TYPE.SKT_EPT_VERTEX_MOVE, document)
		{
			_moveWallIDs = new SktIDs();
			_vID = SktID.None;
			_vIDTemp = SktID.None;
			_snapPoints = new GeomD();
			_snapLines = new LineSegs();
			_angleArcs = new AngleArcs();
			_currPoint = PointD.Origin;
			_origPoint = PointD.Origin;
			_accumFinalVec = PointD.Origin;
			_accumMoveVecWM = PointD.Origin;
		}

		/// <summary>
		/// If the vertex is not found in the real document, only the ID is recorded and any temp
		/// copy or measurements from an earlier call stay as they were.
		/// </summary>
		public void SetMoveVertex(SktID id)
		{
			_vID = id;
			_pVertex = _doc.GetByID<LevelVertex>(_vID);
			if (_pVertex == null)
			{
				return;
			}

			var vertIDPre = _vID;
			var currLevel = _pVertex.GetLevel();

			// InitTempDoc creates the temporary document; the affected rooms are copied into it
			// and then extended before the temp vertex is looked up by the same ID.
			SktID tempLevelID = InitTempDoc();
			new CopyAffectedProcessor(tempDoc: _tempDoc, tempID: tempLevelID, vertexID: _vID,
				affectedRooms: affectedRooms).Process(currLevel);
			currLevel.ExtendAffected(tempLevelID, currLevel, _tempDoc, affectedRooms, false);
			_vIDTemp = vertIDPre;
			_pVertexTemp = _tempDoc.GetByID<LevelVertex>(_vIDTemp);
			// Snap targets and arcs are taken from the real vertex's neighbours.
			SetupSnapPoints();
			tempLev = _pVertexTemp.GetLevel();
			// When the vertex touches a sector wall, every copied wall at the vertex is marked not
			// attached before any dragging.
			if (tempLev.IsConnectedToSectorWall(_pVertex))
			{
				foreach (Wall pWall in _pVertexTemp.GetWalls())
				{
					pWall.SetAttached(false);
				}
			}

			var modRIDs = new SktIDs();
			// Rooms found from the vertex in the temp level are recorded as the inside-out room
			// IDs.
			tempLev.GetISORoomIDsFromVertex(modRIDs, _pVertex.ID, tempLevelID);
			SetInsideOutRoomIDs(modRIDs);
			// _origPoint here keeps the vertex Z; BeginDrag later replaces it with the XY-only
			// point.
			_origPoint = _pVertex.Point;
			GetMeasurements();
		}

		protected void SetupSnapPoints()
		{
			// Each wall's end opposite the vertex gives a neighbour point; a wall with no vertex
			// there adds nothing, so the array can be shorter than the wall count. The lists are
			// cleared before refilling so a repeat call does not keep old targets.
			int count = _pVertex.Count;
			PointDs adjVertPts = new PointDs(count);
			for (var i = 0; i < count; i++)
			{
				WallBase pTempWall = _pVertex.GetWall(i);
				int otherEnd = pTempWall.GetEnd(_pVertex.ID).Other();
				LevelVertex pVertNext = pTempWall.GetVertex(otherEnd);
				if (pVertNext != null)
				{
					adjVertPts.Add(pVertNext.Point);
				}
			}

			_adjacentVertexPoints = adjVertPts.ToArray();
			Snapping.CollectSnapPoints2D(_adjacentVertexPoints, out LineSegs lineSegs, out PointDs points);
			_snapLines.Clear();
			_snapLines.AddRange(lineSegs);
			_snapPoints.Clear();
			_snapPoints.AddPoints(points);

			// Setup Angle and Arc Measurements
			AngleArcMeasurementsUpdate(_pVertex);
		}

		public void AngleArcMeasurementsDisplay(DisplayParams dp)
		{
			AngleArcs.DisplayAnglarMeasurements(dp, _angleArcs);
		}

		/// <summary>
		/// Replaces the list rather than emptying it, so no arcs are shown until the next update.
		/// </summary>
		public void AngleArcMeasurementsClear()
		{
			_angleArcs = new AngleArcs();
		}

		private void AngleArcMeasurementsUpdate(LevelVertex fromVertex)
		{
			// A null vertex, as when the temp vertex lookup fails in DragTo, just clears the arcs.
			if (fromVertex == null)
			{
				AngleArcMeasurementsClear();
				return;
			}

			int count = fromVertex.Count;
			PointDs adjVertPts = new PointDs(count);
			// Arc base height is the rise from the vertex Z to the highest surface-0 P2 Z of its
			// walls, never negative since heightMax starts at the vertex Z; e.g. vertex Z 0 with
			// walls reaching 2400 and 3000 gives 3000.
			double heightBase = fromVertex.Point.Z,
				heightMax = heightBase;
			for (var i = 0; i < count; i++)
			{
				WallBase pTempWall = fromVertex.GetWall(i);
				int otherEnd = pTempWall.GetEnd(fromVertex.ID).Other();
				LevelVertex pVertNext = pTempWall.GetVertex(otherEnd);
				double heightCurr = pTempWall.GetSurfacePolyNoCopy(0).P2.Z;
				if (heightCurr > heightMax)
				{
					heightMax = heightCurr;
				}

				if (pVertNext != null)
				{
					adjVertPts.Add(pVertNext.Point);
				}
			}

			AngleArcs.Collect(fromVertex.Point, adjVertPts, 180d, out var arcList);
			AngleArcs.DetermineHighlighting(DimDefs.StdAngleIncr, 0.05, arcList);
			AngleArcs.SetBaseHeightForall(heightMax - heightBase, arcList);
			_angleArcs = new AngleArcs(arcList);
		}

		/// <summary>
		/// Each wall is paired with the next one in order, and the last with the first, so the
		/// angles go all the way round the vertex; arced walls get no angle.
		/// </summary>
		/// <summary>
		/// The measurements shown while the vertex moves: the length of each straight wall at the
		/// moved vertex (its surface-0 line, as FreeWallPrim measures a wall), then the angles round
		/// the vertex. UpdateMeasurement edits the lengths.
		/// </summary>
		public void GetMeasurements()
		{
			_measurements.Clear();
			foreach (Wall wall in _pVertexTemp.GetWalls())
			{
				// Linear measurements are built against _tempDoc, so they report the moving copy's
				// walls rather than the real ones.
				if (!wall.IsArcedWallIncludeDegenerate)
					_measurements.Add(new LinearMeasurement(wall, MSR_TYPE.MSR_SURFACE_0, _tempDoc));
			}
			GetAngularMeasurements();
			_measurements.Update();
			_measurements.SetEditable(true);
		}

		/// <summary>
		/// Besides the angles at the moved vertex, adds for each straight wall the angles at its
		/// far vertex between that wall and the walls beside it there, since moving the vertex
		/// changes those angles too.
		/// </summary>
		protected void GetAngularMeasurements()
		{
			var ids = new Walls(_pVertexTemp.GetWalls());
			int count = ids.Count;
			// wall-to-wall
			for (int index0 = 0; index0 < count; index0++)
			{
				Wall pWall0 = (Wall)_pVertexTemp.GetWall(index0);
				if (pWall0 == null || pWall0.IsArcedWallIncludeDegenerate)
				{
					continue;
				}

				SktID fromWall, toWall;
				if (index0 < count - 1)
				{
					fromWall = ids[index0].ID;
					toWall = ids[index0 + 1].ID;
				}
				else
				{
					fromWall = ids[index0].ID;
					toWall = ids[0].ID;
				}

				// The next wall's straightness is checked through a lookup by ID from _pVertex,
				// and both walls must still be found at the temp vertex by index before the angle
				// is added; wall indices are passed as MSR_TYPE values.
				Wall pWall = _pVertex.GetByID<Wall>(toWall);
				if (pWall != null && !pWall.IsArcedWallIncludeDegenerate)
				{
					int index1 = _pVertexTemp.GetWallIndex(toWall);
					int index2 = _pVertexTemp.GetWallIndex(fromWall);
					if (index1 >= 0 && index2 >= 0)
					{
						var am = new AngularMeasurement(_pVertexTemp, _pVertexTemp, (MSR_TYPE)index1, (MSR_TYPE)index2);
						_measurements.Add(am);
					}
				}

				// The rest of the loop works on the far end of this wall, and it moves on if the
				// wall or that end is missing.
				Wall pWall1 = _pVertex.GetByID<Wall>(pWall0.ID);
				if (pWall1 == null)
				{
					continue;
				}

				LevelVertex pVertex = pWall1.GetVertex(0);
				if (pVertex == null)
				{
					continue;
				}

				// If end 0 is the moved vertex itself, end 1 is the far end.
				if (pVertex.ID == _pVertexTemp.ID)
				{
					pVertex = pWall1.GetVertex(1);
				}

				if (pVertex == null)
				{
					continue;
				}

				// The walls beside this one at the far vertex, on the false side and then the true
				// side, give two more angles. NegateVector is given the position at which
				// _pVertexTemp was passed: 0 in the first and 1 in the second.
				pVertex.GetAdjacentWallID(pWall1.ID, out fromWall, out _, false);
				pWall = _pVertex.GetByID<Wall>(fromWall);
				if (fromWall != SktID.None && pWall != null && !pWall.IsArcedWallIncludeDegenerate)
				{
					int index1 = pVertex.GetWallIndex(fromWall);
					if (index0 >= 0 && index1 >= 0)
					{
						var am = new AngularMeasurement(_pVertexTemp, pVertex, (MSR_TYPE)index0, (MSR_TYPE)index1);
						am.NegateVector(0);
						_measurements.Add(am);
					}
				}

				pVertex.GetAdjacentWallID(pWall1.ID, out toWall, out _, true);
				pWall = _pVertex.GetByID<Wall>(toWall);
				// Only this second check also requires the far vertex to contain the wall.
				if (toWall != SktID.None && pVertex.ContainsWall(toWall) && pWall != null && !pWall.IsArcedWallIncludeDegenerate)
				{
					int index1 = pVertex.GetWallIndex(toWall);
					if (index1 >= 0 && index0 >= 0)
					{
						var am = new AngularMeasurement(pVertex, _pVertexTemp, (MSR_TYPE)index1, (MSR_TYPE)index0);
						am.NegateVector(1);
						_measurements.Add(am);
					}
				}
			}
		}

		/// <summary>
		/// Only editable, non-static linear measurements with an object are handled; others return
		/// false. The wall is found by ID in the temp level, and a fresh measurement with the same
		/// type and orientation tracks its length while the vertex is dragged.
		/// </summary>
		public override bool UpdateMeasurement(View view, Measurement pMsr, double newValue, bool is3D, bool trial)
		{
			var point = PointD.Origin;
			if (pMsr == null || pMsr.GetMsrType() != SKT_MSR_TYPE.MMT_LINEAR || pMsr.IsStatic()
			    || pMsr.GetObj() == null || !pMsr.IsEditable())
			{
				return false;
			}

			Wall pWall = tempLev.GetByID<Wall>(((Wall)pMsr.GetObj()).ID);
			if (pWall == null)
			{
				return false;
			}

			var lm = new LinearMeasurement(pWall, (MSR_TYPE)pMsr.GetID(), _tempDoc);
			lm.SetOrientation(((LinearMeasurement)pMsr).GetOrientation());
			PointD pt0 = pWall.GetBaseLineEndPoint(0),
				pt1 = pWall.GetBaseLineEndPoint(1);
			var line0 = new LineSeg(pt0, pt1);
			// A positive orientation keeps end 0 fixed, otherwise end 1; the step direction is
			// taken from that fixed end toward the vertex.
			PointD stationaryPt = lm.GetOrientation() > 0 ? pt0 : pt1;
			LineSeg rel = line0;
			_overrideConstrain = true;

			// BeginDrag resets _currPoint and _origPoint to the real vertex's XY position, so
			// every call starts there, not where a previous trial left the copy.
			BeginDrag(view, ref _currPoint);
			// Up to 10 correction steps. Each moves along the wall vector by the remaining length
			// difference times the cosine between that vector and the fixed-end-to-vertex
			// direction, which flips the sign when the vertex lies the other way. For example,
			// with length 3000, target 3200 and angleCos 1, the step is relVec times 200. The loop
			// stops early when a step is not accepted (point unchanged) or the length matches.
			for (var iter = 0; iter < 10; iter++)
			{
				PointD pointPrev = _currPoint,
					cursor = PointD.NormalizedVectorXY(stationaryPt, _currPoint),
					relVec = rel.GetVector();
				double angleCos = cursor.DotProduct(relVec);
				cursor = relVec * (newValue - lm.GetValue(false)) * angleCos;
				point = _currPoint + cursor;

				DragTo(view, ref point);
				if (_currPoint == pointPrev || SktMathExt.EQ(lm.GetValue(false), newValue))
				{
					break;
				}
			}

			// A trial leaves the real document untouched and returns true; otherwise the level is
			// cleaned up, wall objects and flooring are updated, and the document is marked
			// modified.
			EndDrag(view, ref point, trial);
			_overrideConstrain = false;
			if (trial)
			{
				return true;
			}

			_doc.GetByID<Level>(view.LevelID).Cleanup();
			new UpdateWallObjectsProcessor(_vID).Process(_doc);
			_doc.SetModified(true);
			_doc.UpdateFlooring();
			// Algorithm and grouping passes run only when _updateDimFlag is set.
			if (_updateDimFlag)
			{
				new UpdateAlgorithmProcessor().Process(_doc);
				new UpdateGroupingProcessor().Process(_doc);
			}

			// Returns false when the final position equals the start, that is, nothing moved.
			return _currPoint != _origPoint;
		}

		public override void BeginDrag(View view, ref PointD pt)
		{
			// Both points drop Z, so the drag arithmetic in DragTo is XY-only; the pt argument is
			// not used.
			var v = _pVertex.Point.NoZ();
			_currPoint = v;
			_origPoint = v;
		}

		/// <summary>
		/// Turns the cursor into a step of the temp vertex relative to _currPoint, applies it, and
		/// takes it back if DoValidation reports a problem. With MoveVertexActive it snaps;
		/// otherwise it may ortho-constrain and builds the step from _origPoint.
		/// </summary>
		public override void DragTo(View view, ref PointD pt)
		{
			PointD vect, constrPt = pt;
			if (WallIssuesFlags.MoveVertexActive)
			{
				if (!DragToSnap(pt, out constrPt))
				{
					constrPt = pt;
				}

				vect = PointD.VectorXY(_currPoint, constrPt);
			}
			else
			{
				if (!_overrideConstrain && IsOrthoConstrain())
				{
					ConstrainToAngle(pt, out vect, out constrPt);
				}
				else
				{
					vect = PointD.VectorXY(_origPoint, pt);
					constrPt = _origPoint + vect;
				}

				// vect is first measured from _origPoint; adding _origPoint and subtracting
				// _currPoint turns it into the step from the last accepted point. E.g. orig (0,0),
				// current (100,0), cursor (150,0): (150,0) becomes (50,0).
				vect += _origPoint;
				vect -= _currPoint;
			}

			Level pTempLevel = _tempDoc.GetByID<Base>(_vIDTemp).GetLevel();
			// The step moves the copy only; its wall objects are refreshed and its wall polygons
			// are flagged to be reset and validated.
			pTempLevel.VMMoveVect(_vIDTemp, vect);
			new UpdateWallObjectsProcessor(_vIDTemp).Process(_tempDoc);
			ValidateInfo valInfo = _tempDoc.GetValidateInfo();
			if (valInfo != null)
			{
				valInfo.SetValidateFlags(ValidateInfo.VALIDATE_FLAGS.RESET_AND_VALIDATE_WALL_POLYS);
			}

			// Which validation flags are cleared or set before DoValidation depends on the view
			// type, on whether the vertex touches a sector wall, and on measurement mode.
			if (view.Type == View.ViewType.Plan)
			{
				ClearValidateFlags(ValidationFlags.INVALID_STAIR);
				ClearValidateFlags(ValidationFlags.INVALID_STAIRWAY);
				ClearValidateFlags(ValidationFlags.INVALID_POOL);
				ClearValidateFlags(ValidationFlags.INVALID_WALL);

				LevelVertex pTmp = _tempDoc.GetByID<LevelVertex>(_vIDTemp);
				if (pTempLevel.IsConnectedToSectorWall(pTmp))
				{
					ClearValidateFlags(ValidationFlags.INVALID_MASSING);
				}

				ClearValidateFlags(ValidationFlags.INVALID_ROOF);
			}
			else
			{
				ClearValidateFlags(ValidationFlags.INVALID_EXTRUSION);
				SetValidateFlags(ValidationFlags.INVALID_MASSING);
				SetValidateFlags(ValidationFlags.INVALID_ROOF);
			}

			ClearValidateFlags(ValidationFlags.INVALID_SLOPEDLID);
			ClearValidateFlags(ValidationFlags.INVALID_PEAKEDLID);
			ClearValidateFlags(ValidationFlags.INVALID_VERTEX);
			if (IsMsrMode)
			{
				ClearValidateFlags(ValidationFlags.INVALID_LEVEL);
				SetValidateFlags(ValidationFlags.INVALID_MEASUREMENT);
			}
			else
			{
				ClearValidateFlags(ValidationFlags.INVALID_MEASUREMENT);
			}

			// When DoValidation returns true, the step is undone by applying -vect and refreshing
			// wall objects, and _currPoint stays where it was; otherwise the constrained point
			// becomes current.
			if (DoValidation(_doc, _tempDoc, pTempLevel.ID, view.LevelID, view, vect, false))
			{
				pTempLevel.VMMoveVect(_vIDTemp, -vect, true);
				new UpdateWallObjectsProcessor(_vIDTemp).Process(_tempDoc);
			}
			else
			{
				_currPoint = constrPt;
			}

			// Measurements and angle arcs are refreshed from the copy after either outcome.
			_measurements.Update();
			LevelVertex pVert = _tempDoc.GetByID<LevelVertex>(_vIDTemp);
			AngleArcMeasurementsUpdate(pVert);
		}

		/// <summary>
		/// Order of preference: the raw point while _overrideConstrain is set, then the ortho
		/// constraint when ortho is on, then the nearest adjacent vertex. On false, constrPt equals
		/// pt.
		/// </summary>
		private bool DragToSnap(PointD pt, out PointD constrPt)
		{
			if (_overrideConstrain)
			{
				constrPt = pt;
				return false;
			}

			if (!_overrideConstrain && IsOrthoConstrain() && ConstrainToAngle_New(pt, out constrPt))
			{
				return true;
			}

			if (SnapToNearestVertex(pt, out constrPt))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Finds the closest neighbour by squared XY distance and snaps only if its real distance
		/// is within SNAP_DISTANCE; on a tie the earlier neighbour wins. E.g. with neighbours 100
		/// and 300 away, the first is chosen and, since 100 ≤ 127, pt becomes that point. With no
		/// neighbours ind stays -1 and there is no snap.
		/// </summary>
		private bool SnapToNearestVertex(PointD pt, out PointD snappedPt)
		{
			if (_adjacentVertexPoints == null)
			{
				snappedPt = pt;
				return false;
			}

			int ind = -1;
			double distMin = double.MaxValue;
			int vertPtCount = _adjacentVertexPoints.Length;
			for (var i = 0; i < vertPtCount; i++)
			{
				PointD advPt = _adjacentVertexPoints[i];
				double distSquared = pt.DistanceSquared2D(advPt);
				if (distSquared >= distMin)
				{
					continue;
				}

				distMin = distSquared;
				ind = i;
			}

			if (ind >= 0 && Math.Sqrt(distMin) <= SNAP_DISTANCE)
			{
				snappedPt = _adjacentVertexPoints[ind];
				return true;
			}

			snappedPt = pt;
			return false;
		}

		/// <summary>
		/// Rejects only a point equal to the drag start, except that zero for both counts as valid,
		/// which matches the constructor's starting values.
		/// </summary>
		public override bool IsValidPointForDrag(PointD point)
		{
			if (point.IsZero() && _origPoint.IsZero())
			{
				return true;
			}

			if (point == _origPoint)
			{
				return false;
			}

			return true;
		}

		public override bool EndDrag(View view, ref PointD pt)
		{
			return EndDrag(view, ref pt, false);
		}

		/// <summary>
		/// Makes one last DragTo and then takes the net XY move from _origPoint. In move mode a
		/// trial adds that move to _accumFinalVec, and the final call applies the sum instead of
		/// its own vector. The copy's wall surfaces are refreshed either way; only a non-trial call
		/// moves the real vertex.
		/// </summary>
		public bool EndDrag(View view, ref PointD pt, bool trial)
		{
			DragTo(view, ref pt);
			PointD vect = PointD.VectorXY(_origPoint, _currPoint);
			if (trial && _ehType == SKT_EH_TYPE_ID.SKT_EHT_MOVE)
			{
				_accumFinalVec += vect;
			}

			new UpdateWallSurfacesProcessor(false).Process(_tempDoc);
			if (!trial)
			{
				Level pLevel = _doc.GetByID<LevelVertex>(_vID).GetLevel();
				if (_ehType == SKT_EH_TYPE_ID.SKT_EHT_MOVE)
				{
					vect = _accumFinalVec;
				}

				pLevel.VMMoveVect(_vID, vect);
				// For a vertex on a sector wall, the sector is found through the first wall's
				// Room0, or Room1 when Room0 is none. Its attached flags are refreshed, and its
				// group is marked dirty when that group is a Group.
				if (tempLev.IsConnectedToSectorWall(_pVertexTemp))
				{
					Wall pWall = pLevel.GetByID<Wall>(_pVertex.GetWallID(0));
					SktID roomID = pWall.Room0;
					if (roomID.IsNone())
					{
						roomID = pWall.Room1;
					}

					Sector pSector = pLevel.GetByID<Sector>(roomID);
					pSector.UpdateAttachedFlags();
					if (pSector.GetGroup().IsA(TypeID.Group))
					{
						pSector.GetGroup().Dirty = true;
					}
				}
				else
				{
					// Otherwise the first two walls at the vertex are each offered for merging. A
					// missing wall or a result other than RC_OK skips it; after a merge the level
					// coalesces walls, updates surfaces and cleans up.
					for (var i = 0; i < 2; i++)
					{
						MergeInfo mi = new MergeInfo();
						Wall pWall = pLevel.GetByID<Wall>(_pVertex.GetWallID(i));
						if (pWall == null)
						{
							continue;
						}

						mi.candContainerID = pLevel.ID;
						mi.modWall = pWall;
						var result = new WallMergeCandidateProcessor(mi, null, true).Process(pLevel);
						if (result != ResultCodes.RC_OK)
						{
							continue;
						}

						new WallMergeProcessor(mi, null, null).Process(_doc);
						pLevel.CoalesceAndDeleteWalls();
						pLevel.UpdateSurfaces(false);
						pLevel.Cleanup();
					}
				}

				// Measurements and arcs are dropped only after a real move; trials keep them.
				_measurements.Clear();
				AngleArcMeasurementsClear();
			}
			
			return true;
		}

		/// <summary>
		/// Draws the temporary copy instead of the real document, after refreshing its wall
		/// surfaces. In a camera view, display flag 128 is forced on for the draw and switched back
		/// off if it was off. In other views, measurement mode adds bit 524288 to dp.dispFlags
		/// before drawing.
		/// </summary>
		public override void DisplayDrag(DisplayParams dp)
		{
			if (_tempDoc == null)
			{
				return;
			}

			new UpdateWallSurfacesProcessor(false).Process(_tempDoc);
			if (dp.view.Type == View.ViewType.Camera)
			{
				if (!dp.view.IsDisplayFlagOn(128u))
				{
					dp.view.SetDisplayFlag(128u, true);
					_tempDoc.CameraDisplay(dp);
					dp.view.SetDisplayFlag(128u, false);
				}
				else
				{
					_tempDoc.CameraDisplay(dp);
				}
			}
			else
			{
				if (IsMsrMode)
				{
					uint dispFlags = dp.dispFlags;
					SktMath.SetFlag(ref dispFlags, 524288u);
					dp.dispFlags = dispFlags;
				}

				_tempDoc.PlanDisplay(dp);
			}
		}

		protected bool ConstrainToAngle_New(PointD pt, out PointD constrPt)
		{
			return ConstrainToAngle(pt, out _, out constrPt);
		}

		/// <summary>
		/// With more than one wall, the vertex jumps to the nearest collected snap point and fails
		/// if NearestSnapPoint2D finds none. With one wall, the direction from that wall's other
		/// end to pt is rounded to a multiple of DimDefs.StdAngleIncr and the distance is kept.
		/// vect is measured from _origPoint.
		/// </summary>
		protected bool ConstrainToAngle(PointD pt, out PointD vect, out PointD constrPt)
		{
			vect = constrPt = PointD.Origin;
			if (_pVertex == null)
			{
				return false;
			}

			if (_pVertex.Count > 1)
			{
				if (Snapping.NearestSnapPoint2D(pt, _snapPoints, out PointD nearest, out double dist))
				{
					constrPt = nearest;
					vect = constrPt - _origPoint;
					return true;
				}

				return false;
			}

			WallBase rWall = _pVertex.GetWall(0);
			if (rWall == null)
			{
				return false;
			}

			int end = rWall.GetEnd(_pVertex.ID).Other();
			LevelVertex pVertRef = rWall.GetVertex(end);
			if (pVertRef == null)
			{
				return false;
			}

			PointD pt1 = pt;
			PointD orig = pVertRef.Point;
			var xAxis = new PointD(1, 0, 0);
			PointD theLook = PointD.NormalizedVectorXY(orig, pt1);
			// Acos gives 0 to 180 degrees, so a negative Y maps to 360 minus that for a full turn.
			// With an increment of 15: 37° gives 2.47, rounds to 2 and becomes 30°; -37° gives
			// 323°, then 21.53, rounds to 22 and becomes 330°.
			double toXAxis = Angle.RadToDeg(Math.Acos(xAxis.DotProduct(theLook)));
			double solveOuter = (theLook.Y < 0 ? 360.0 - toXAxis : toXAxis) / DimDefs.StdAngleIncr;
			double angInc = SktMath.RoundDoubleToInt(solveOuter) * DimDefs.StdAngleIncr;
			Angle.Turn angle = Angle.ToTurnDegrees(angInc);
			// The unit X axis is turned to the rounded angle and scaled by the cursor's XY
			// distance from the fixed end, so the dragged length is kept.
			xAxis = xAxis.RotateXY(angle) * orig.Distance2D(pt1);
			constrPt = orig + xAxis;
			vect = constrPt - _origPoint;
			return true;
		}

		/// <summary>
		/// Prepares a move in a caller-supplied temporary document by copying the affected rooms
		/// into it. It builds no snap targets, measurements or arcs, and sets _pDocWM so MoveWM
		/// works on that document.
		/// </summary>
		public void SetMoveVertexCM(Document tempDoc, SktID vertID, SktID tempID, SktIDs affRooms)
		{
			_vID = vertID;
			_pVertex = _doc.GetByID<LevelVertex>(_vID);
			if (_pVertex == null)
			{
				return;
			}

			var currLevel = _pVertex.GetLevel();
			new CopyAffectedProcessor(tempDoc: tempDoc, tempID: tempID, vertexID: _vID,
				affectedRooms: affRooms).Process(currLevel);
			_vIDTemp = _vID;
			_pVertexTemp = tempDoc.GetByID<LevelVertex>(_vIDTemp);
			_origPoint = _pVertex.Point;
			_pDocWM = tempDoc;
		}

		/// <summary>
		/// Lets WM moves read and update a document other than _doc; RealDoc falls back to _doc
		/// when this is null.
		/// </summary>
		public Document InterRealDoc { get; set; }
		private Document RealDoc => InterRealDoc ?? _doc;

		/// <summary>
		/// Takes the vertex at the given end of the composite wall, found in RealDoc, and copies
		/// the affected rooms into tempDoc. Returns false and leaves _pDocWM unchanged when the
		/// vertex is missing.
		/// </summary>
		public bool SetMoveVertexWM(Document tempDoc, CompositeWall compWall, uint end, SktID tempID, SktIDs affRooms)
		{
			_vID = compWall.GetVertexID((int)end, InterRealDoc);
			_pVertex = RealDoc.GetByID<LevelVertex>(_vID);
			if (_pVertex == null)
			{
				return false;
			}

			var currLevel = _pVertex.GetLevel();
			new CopyAffectedProcessor(tempDoc, tempID, _vID, affRooms).Process(currLevel);
			_vIDTemp = _vID;
			_pVertexTemp = tempDoc.GetByID<LevelVertex>(_vIDTemp);
			_origPoint = _pVertex.Point;
			_pDocWM = tempDoc;

			return true;
		}

		/// <summary>
		/// Unlike BeginDrag, the start position here keeps its Z.
		/// </summary>
		public void BeginDragWM(View view, SktIDs moveWallIDs)
		{
			_currPoint = _pVertex.Point;
			_origPoint = _pVertex.Point;
			_moveWallIDs.CopyFrom(moveWallIDs);
		}

		public void MoveWM(View view, PointD vector)
		{
			MoveWM(view, vector, false, new ConstraintInfo());
		}

		public virtual void MoveWM(View view, PointD vector, bool revert)
		{
			MoveWM(view, vector, revert, new ConstraintInfo());
		}

		/// <summary>
		/// Relative step: _currPoint and the copy both move by vector, and in multi-op mode the
		/// step is also added to _accumMoveVecWM for EndDragWM. The constraint info passes its
		/// arc-centre and concave options to VMMoveVect.
		/// </summary>
		public void MoveWM(View view, PointD vector, bool revert, in ConstraintInfo cInfo)
		{
			if (_pDocWM == null)
			{
				return;
			}

			_currPoint += vector;
			Level pLevel = _pDocWM.GetByID<LevelVertex>(_vIDTemp).GetLevel();
			pLevel.VMMoveVect(_vIDTemp, vector, revert, cInfo.MaintainArcCenter, cInfo.Concave);
			if (_ehType == SKT_EH_TYPE_ID.SKT_EH_MULTI_OP_WM)
			{
				_accumMoveVecWM += vector;
			}

			new UpdateWallObjectsProcessor(_vIDTemp, _moveWallIDs).Process(_pDocWM);
		}

		/// <summary>
		/// Absolute form: vector is the target position, and the copy moves by the target minus
		/// _currPoint; e.g. current (100,0) and target (130,20) give a move of (30,20). Unlike
		/// MoveWM, it does not add to _accumMoveVecWM.
		/// </summary>
		public void MoveWMAbsolute(View view, PointD vector)
		{
			if (_pDocWM == null)
			{
				return;
			}

			var orig = vector - _currPoint;
			_currPoint = vector;
			Level pLevel = _pDocWM.GetByID<Base>(_vIDTemp).GetLevel();
			pLevel.VMMoveVect(_vIDTemp, orig, false, true);
			new UpdateWallObjectsProcessor(_vIDTemp, _moveWallIDs).Process(_pDocWM);
		}

		public virtual void EndDragWM(View view)
		{
			EndDragWM(view, new ConstraintInfo());
		}

		/// <summary>
		/// Applies the whole drag to the real vertex in RealDoc: current minus original, or the
		/// accumulated steps in multi-op mode. E.g. MoveWM steps (10,0) and (5,0) give (15,0). The
		/// start point then becomes the current point and the accumulator is cleared, so a
		/// following drag starts fresh.
		/// </summary>
		public void EndDragWM(View view, in ConstraintInfo cInfo)
		{
			PointD vect = _currPoint - _origPoint;
			Level pLevel = RealDoc.GetByID<Base>(_vID).GetLevel();
			var vectUpdate = _ehType == SKT_EH_TYPE_ID.SKT_EH_MULTI_OP_WM ? _accumMoveVecWM : vect;
			pLevel.VMMoveVect(_vID, vectUpdate, false, cInfo.MaintainArcCenter, cInfo.Concave);
			new UpdateWallObjectsProcessor(_vID, _moveWallIDs).Process(RealDoc);
			_origPoint = _currPoint;
			_accumMoveVecWM = PointD.Origin;
		}

		/// <summary>
		/// Point is the last accepted position, PointOrig the drag start, and Vertex the vertex in
		/// the real document.
		/// </summary>
		public PointD Point => _currPoint;
		public PointD PointOrig => _origPoint;
		public LevelVertex Vertex => _pVertex;

		/// <summary>
		/// Collects the far-end vertex IDs of the arced walls at the temp vertex, leaving out walls
		/// in _moveWallIDs; straight walls add nothing.
		/// </summary>
		public SktIDs GetAdjArcVertsIDs()
		{
			var ret = new SktIDs();
			foreach (Wall pWall in _pVertexTemp.GetWalls())
			{
				if (!pWall.IsArcedWallIncludeDegenerate || _moveWallIDs.Contains(pWall.ID))
				{
					continue;
				}

				SktID vertFromWall = pWall.V0;
				if (vertFromWall == _pVertexTemp.ID)
				{
					vertFromWall = pWall.V1;
				}

				ret.Add(vertFromWall);
			}

			return ret;
		}

		public Document GetTempDoc()
		{
			return _tempDoc;
		}
	}
}
