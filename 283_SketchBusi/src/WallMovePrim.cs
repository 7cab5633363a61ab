/*
 * Drags one wall, or a chain of segments held as a composite wall, along the wall's normal inside
 * a temporary copy of its level, and checks every step before accepting it. SetMoveWall builds the
 * temp document, the two end move vertices plus any extra vertices, the validation flags, the
 * neighbouring walls validation may dispose of, and the starting measurements. BeginDrag then
 * builds the allowed distance range, and each DragTo turns the pointer into a clamped, snapped
 * step, applies it to the temp vertices and moves them straight back if validation fails. EndDrag
 * pushes a last drag, commits through the move vertices and applies any recorded merge on the real
 * document. The state shared by these calls is the bit field _flags, the accepted-move sum
 * _currMvVect and the range _aRange; measurement edits reuse the same path by looping BeginDrag
 * and DragTo until the measured length matches the typed value.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;
using System.Diagnostics;
using Sketch;
using System.Collections.Generic;
using System.Linq;


namespace Sketch.Busi
{
    /// <summary>
    /// Edit primitive of the wall-move type; it holds the whole state of a wall move from
    /// SetMoveWall through BeginDrag, DragTo and EndDrag, and UpdateMeasurement drives that same
    /// sequence itself.
    /// </summary>
    [Serializable]
    public class WallMovePrim : EditPrimitive
	{
        /// <summary>
        /// Bits of _flags. VECTOR_VALID turns on range clamping in CalculateMoveVector and
        /// IsValidMoveVector. TRAVEL_NEGATIVE remembers which side the last clamp went to.
        /// ORIG_VALID and MOVE_VALID together decide ValidMove. PASTVERTEX marks a drag held at a
        /// range end after overshooting it. NO_DRAG drops the airspace and equipment checks. MERGED
        /// records that EndDrag ran a merge.
        /// </summary>
        private const uint FLAGS_VECTOR_VALID = 1u;
        private const uint FLAGS_TRAVEL_NEGATIVE = 2u;
        private const uint FLAGS_IS_ORIG_VALID = 4u;
        private const uint FLAGS_IS_MOVE_VALID = 8u;
        private const uint FLAGS_PASTVERTEX = 16u;
        private const uint FLAGS_NO_DRAG = 32u;
        private const uint FLAGS_MERGED = 64u;

        /// <summary>
        /// Bits handed to DistanceRange.IsSnapOnly to ask whether the positive or the negative end
        /// of the range may only be snapped to rather than clamped against.
        /// </summary>
        private const uint RANGE_SNAP_POSITIVE = 1u;
        private const uint RANGE_SNAP_NEGATIVE = 2u;

        /// <summary>
        /// SHOW_AS_2D is a view display flag that DisplayDrag switches on around a camera draw;
        /// DISP_FLAG_USE_TEMP_BUSI_DOC is OR-ed into the display parameters in measurement mode.
        /// </summary>
        private const uint SHOW_AS_2D = 128u;
        private const uint DISP_FLAG_USE_TEMP_BUSI_DOC = 1048576u;

        /// <summary>
        /// Raised by UpdateMeasurement on a trial run when the drag went past a vertex; it receives
        /// the requested value and the value reached. Without a subscriber that branch is skipped.
        /// </summary>
        public event Action<double, double> ResetEditPrim;
        /// <summary>
        /// _v1 and _v2 move the composite wall's end vertices 0 and 1, and _otherVs moves each
        /// extra vertex the composite lists; MoveVertices always moves all of them by the same
        /// vector.
        /// </summary>
        private readonly WallMoveVertex _v1;
		private readonly WallMoveVertex _v2;
		private readonly System.Collections.Generic.List<WallMoveVertex> _otherVs;
		private CompositeWall _compWall;

		/// <summary>
		/// Pointer position at BeginDrag. CalculateMoveVector measures every later pointer position
		/// from here, so its result is the whole move since the drag began, not a step.
		/// </summary>
		private PointD _currentPoint;
        /// <summary>
        /// First XY direction of a multi-op drag. Once a later drag direction differs from it,
        /// _initalVectHasFlipped stays true until MultiOpCopyPersistantDataDuringReset is called
        /// with restart.
        /// </summary>
        private PointD _initalVect;
        private bool _initalVectHasBeenSet;
        private bool _initalVectHasFlipped;
        /// <summary>
        /// Unit direction of the net move, set in EndDrag and passed to UpdateWallObjectsProcessor
        /// for each affected wall.
        /// </summary>
        private PointD _finalVect;
        /// <summary>
        /// Sum of every accepted step since BeginDrag. A rejected step is moved back and never
        /// added, so this always matches what the temp vertices have received.
        /// </summary>
        private PointD _currMvVect;
		/// <summary>
		/// Normal of the real move wall, set in SetMoveWall. Pointer offsets are projected onto it,
		/// so the wall only travels perpendicular to itself.
		/// </summary>
		private PointD _wallNormal;

		/// <summary>
		/// Temp container created by InitTempDoc; the temp level and the vertex setup use it.
		/// </summary>
		private SktID _tempCtr;

		/// <summary>
		/// The wall in RealDoc; _tempMoveWall is its copy in the temp document, and every drag step
		/// changes only the copy.
		/// </summary>
		private Wall _moveWall;

		/// <summary>SktID of the actual wall being edited</summary>
		private SktID _moveWallID;

		/// <summary>SktIDs of walls that are considered to be affected by this primitive.</summary>
		private readonly SktIDs _affectedWallIDs;

        private Wall _tempMoveWall;
		/// <summary>
		/// Bit field built from the FLAGS_ constants above; public access is through Flags,
		/// SetStatusFlag and ClrStatusFlag.
		/// </summary>
		private uint _flags;
		/// <summary>
		/// Signed distances along _wallNormal that the wall may reach. BeginDrag rebuilds it by
		/// restricting it with each segment's range from its level.
		/// </summary>
		private readonly DistanceRange _aRange;
		/// <summary>
		/// Progresses from not started to setup in SetMoveWall and to dragging in BeginDrag; DragTo
		/// and EndDrag return early before dragging.
		/// </summary>
		private WALL_MOVE_STATUS _moveStatus;
		/// <summary>
		/// How far a drag must overshoot a range end before PASTVERTEX is set; multi-op wall moves
		/// use 1 instead, see CalculateMoveVector.
		/// </summary>
		private double _minDragPastVert;

        /// <summary>
        /// Set while UpdateMeasurement loops so SnapToLevelSnapLine leaves the computed steps
        /// alone.
        /// </summary>
        private bool _bDisableSnapping;

        /// <summary>
        /// When set, RealDoc resolves to InterRealDoc instead of the primitive's own document.
        /// </summary>
        public bool IsMultiOp;
        public bool IsMultiOpPrimaryOp;
        public Document InterRealDoc;

        /// <summary>
        /// Latched once a step grows a room already below the minimum size. While set, the
        /// room-too-small validation is off and IsInvalidMove instead rejects non-expanding steps;
        /// it is released once the room reaches the minimum on both axes.
        /// </summary>
        private bool _expandingRoomThatsTooSmall;
        private Room _tooSmallRoom;
        private BoundingCube _origSectorBounds;
        /// <summary>
        /// Snap memory between steps. If a step that snapped was rejected while sitting at a range
        /// end, the same kind of target is skipped next time. _prevSnapPt is where the current snap
        /// began, PointD.Error when there is none.
        /// </summary>
        private bool _prevNonWallSnapVetoed;
        private TypeID _prevSnapType;
        private PointD _prevSnapPt;

        /// <summary>
        /// Wall given through SetNewWall; GetNewConnectedWall looks up its temp-level copy.
        /// </summary>
        private Wall _newWall;

        /// <summary>
        /// Starts with range clamping and original-position validity on, the overshoot distance
        /// from DimDefs and empty collections. SetMoveWall must succeed before any drag; BeginDrag
        /// reads _compWall and the temp document, which only SetMoveWall provides.
        /// </summary>
        public WallMovePrim(Document document)
			: base(SKT_EP_TYPE.SKT_EPT_WALL_MOVE, document)
		{
            _tempMoveWall = null;
            _moveWall = null;
			_flags = FLAGS_VECTOR_VALID | FLAGS_IS_ORIG_VALID;
			_minDragPastVert = DimDefs.MinDragPastVert;
            _compWall = null;
			_v1 = new WallMoveVertex(document);
			_v2 = new WallMoveVertex(document);
			_moveStatus = WALL_MOVE_STATUS.WMS_NOT_STARTED;
			_tempCtr = (SktID)0L;
			_moveWallID = (SktID)0L;
			_affectedWallIDs = new SktIDs(Array.Empty<SktID>());
			_aRange = new DistanceRange();
			_otherVs = new System.Collections.Generic.List<WallMoveVertex>();

            _bDisableSnapping = false;

            _prevNonWallSnapVetoed = false;
            _prevSnapType = TypeID.None;
            // PointD.Error here means no snap has started; DragTo tests for it with IsError.
            _prevSnapPt = PointD.Error;
        }

		/// <summary>
		/// Reads out the snap memory that SetPrevSnapInfo writes back, so a caller can carry it
		/// outside this instance.
		/// </summary>
		public void GetPrevSnapInfo(out bool prevNonWallSnapVetoed, out TypeID prevSnapType, out PointD prevSnapPt)
		{
			prevNonWallSnapVetoed = _prevNonWallSnapVetoed;
			prevSnapType = _prevSnapType;
            prevSnapPt = _prevSnapPt;
		}

		public void SetPrevSnapInfo(bool prevNonWallSnapVetoed, TypeID prevSnapType, PointD prevSnapPt)
		{
			_prevNonWallSnapVetoed = prevNonWallSnapVetoed;
			_prevSnapType = prevSnapType;
            _prevSnapPt = prevSnapPt;
        }

        /// <summary>
        /// Projects the pointer's offset from _currentPoint onto _wallNormal to get a signed
        /// distance, may snap it, then clamps it against _aRange and returns it; vector receives
        /// the normal scaled by that distance. With normal (0,1), start (0,0) and pointer (3,5) the
        /// raw distance is 5; with range ends -2 and 4 it becomes 4.
        /// </summary>
        private double CalculateMoveVector(out PointD vector, PointD point)
        {
            var initialVector = point - _currentPoint;
            var wVector = _wallNormal;
            var dist = wVector.DotProduct(initialVector);
            // Overshoot allowed before a range end gives way: 1 for multi-op wall moves, otherwise
            // the settable _minDragPastVert.
            var breakThrough = _ehType == SKT_EH_TYPE_ID.SKT_EH_MULTI_OP_WM ? 1d : _minDragPastVert;
            // Cleared on every call so PASTVERTEX describes only the current pointer position.
            SktMath.ClearFlag(ref _flags, FLAGS_PASTVERTEX);
            if (WallIssuesFlags.SnapMoveWallActive)
            {
                _aRange.SnapIfInRange(ref dist, 127);
            }

            // True when the distance lies outside _aRange, or, for multi-op wall moves, sits
            // exactly on one of its ends; only then is clamping applied below.
            var distInValidRange = !_aRange.InRange(dist) || (_ehType == SKT_EH_TYPE_ID.SKT_EH_MULTI_OP_WM &&
                (dist.EQ(_aRange.PositiveDistance) || dist.EQ(_aRange.NegativeDistance)));

            if (SktMath.IsFlagOn(_flags, FLAGS_VECTOR_VALID) && distInValidRange)
            {
                // if the distance is negative, then the drag is away from the wall (positive)
                if (dist.LT0())
                {
                    // if the distance overshoots the negative range, then constrain
                    if (Math.Abs(dist - _aRange.NegativeDistance).GE(breakThrough))
                    {
                        // Clamps unless this end is snap-only and the previous clamp went to the
                        // positive side. With ends -2 and 4 and an overshoot limit of 6, a
                        // distance of -9 on a normal end becomes -2 with PASTVERTEX set, while a
                        // snap-only end keeps -9 after positive travel.
                        if (!_aRange.IsSnapOnly(RANGE_SNAP_NEGATIVE) ||
                            (SktMath.IsFlagOn(_flags, FLAGS_TRAVEL_NEGATIVE) && _aRange.IsSnapOnly(RANGE_SNAP_NEGATIVE)))
                        {
                            SktMath.SetFlag(ref _flags, FLAGS_PASTVERTEX);
                            dist = _aRange.NegativeDistance;
                        }
                    }
                    else
                    {
                        // Within the overshoot limit the wall stops at the end with no PASTVERTEX:
                        // -5 with end -2 and limit 6 becomes -2.
                        dist = _aRange.NegativeDistance;
                    }

                    // Remembered for the next call and for BeginDrag, which passes it to
                    // SetDistRange.
                    SktMath.SetFlag(ref _flags, FLAGS_TRAVEL_NEGATIVE);
                }
                else if (dist.GT0())
                {
                    // if the distance overshoots the positive range, then constrain
                    if (Math.Abs(dist - _aRange.PositiveDistance).GE(breakThrough))
                    {
                        // Mirror of the negative case: a snap-only positive end is clamped only
                        // when the previous clamp did not go to the negative side.
                        if (!_aRange.IsSnapOnly(RANGE_SNAP_POSITIVE) ||
                            (!SktMath.IsFlagOn(_flags, FLAGS_TRAVEL_NEGATIVE) && _aRange.IsSnapOnly(RANGE_SNAP_POSITIVE)))
                        {
                            SktMath.SetFlag(ref _flags, FLAGS_PASTVERTEX);
                            dist = _aRange.PositiveDistance;
                        }
                    }
                    else
                    {
                        // Within the overshoot limit the wall stops at the positive end: 7 with
                        // end 4 and limit 6 becomes 4.
                        dist = _aRange.PositiveDistance;
                    }

                    SktMath.ClearFlag(ref _flags, FLAGS_TRAVEL_NEGATIVE);
                }
            }
            else if (SktMath.IsFlagOn(_flags, FLAGS_VECTOR_VALID))
            {
                // if we are within distance of the vertex and can only snap, then snap
                if (Math.Abs(dist - _aRange.NegativeDistance).LE(breakThrough) &&
                    _aRange.IsSnapOnly(RANGE_SNAP_NEGATIVE))
                {
                    // Inside the range, a distance within the overshoot limit of a snap-only end
                    // jumps onto that end, so such an end is either reached exactly or not
                    // approached at all.
                    dist = _aRange.NegativeDistance;
                }
                else if (Math.Abs(dist - _aRange.PositiveDistance).LE(breakThrough) &&
                    _aRange.IsSnapOnly(RANGE_SNAP_POSITIVE))
                {
                    dist = _aRange.PositiveDistance;
                }
            }

            // Full move from the drag start, not a step; DragTo subtracts _currMvVect to get the
            // step.
            vector = wVector * dist;
            return dist;
        }

		/// <summary>
		/// Checks whether adding a merge vector to the proposed step keeps the total offset inside
		/// _aRange. With clamping off every vector passes.
		/// </summary>
		private bool IsValidMoveVector(PointD mvVector, PointD currMv)
		{
			// if the vector is not to be constrained, then everything is valid
			if (!SktMath.IsFlagOn(_flags, FLAGS_VECTOR_VALID))
			{
				return true;
			}

			// test the new point against the wall and get the new distance
			var testPt = mvVector + currMv + _currMvVect;
			var newDist = testPt.DotProduct(_wallNormal);

			// OK move it if it is in range, otherwise fail
			return _aRange.InRange(newDist);
		}

		/// <summary>
		/// False for a null composite and as soon as any segment fails CanWallMoveProcessor on
		/// RealDoc; a composite with no segments passes.
		/// </summary>
		public bool CanMoveWall(CompositeWall compWall)
		{
            if (compWall == null)
                return false;

            for (var i = 0; i < compWall.WallCount; i++)
            {
                if (new CanWallMoveProcessor(compWall.GetWallSegID(i)).Process(RealDoc) != ResultCodes.RC_OK)
                {
                    return false;
                }
            }

            return true;
		}

        /// <summary>
        /// Document that holds the real walls: InterRealDoc for multi-op moves, otherwise the
        /// primitive's own document. Many lookups below go through it, so IsMultiOp and
        /// InterRealDoc must be set before SetMoveWall.
        /// </summary>
        private Document RealDoc => IsMultiOp ? InterRealDoc : _doc;

        /// <summary>
        /// Carries the multi-op link and the direction memory over from a previous primitive. With
        /// restart the memory starts fresh, so the next multi-op drag records a new first
        /// direction.
        /// </summary>
        public void MultiOpCopyPersistantDataDuringReset(WallMovePrim wmp, bool restart)
        {
            InterRealDoc = wmp.InterRealDoc;
            IsMultiOp = wmp.IsMultiOp;
            if (restart)
            {
                _initalVectHasBeenSet = false;
                _initalVectHasFlipped = false;
                return;
            }
            _initalVectHasBeenSet = wmp._initalVectHasBeenSet;
            _initalVectHasFlipped = wmp._initalVectHasFlipped;
        }

        /// <summary>
        /// Loads the end constraints into both end vertices and presets TRAVEL_NEGATIVE from
        /// initVect, then runs the main setup. Returns false when RealDoc or the wall is missing;
        /// the flag is not touched in that case.
        /// </summary>
        public bool SetMoveWall(SktID wallID, CompositeWall compWall, in ConstraintInfo cInfo0, in ConstraintInfo cInfoW,
                                in ConstraintInfo cInfo1, PointD initVect)
		{
            if (RealDoc == null)
            {
                return false;
            }

            var wall = RealDoc.GetByID<Wall>(wallID);
            if (wall == null)
            {
                return false;
            }

            _compWall = compWall;
            _v1.SetLines(cInfoW, cInfo0);
            _v2.SetLines(cInfoW, cInfo1);

            // set the initial flags
            var normal = wall.GetNormal();

            // figure out if the vector points in the initial direction of the
            // wall normal or not
            if (normal.DotProduct(initVect).LT0())
            {
                SktMath.ClearFlag(ref _flags, FLAGS_TRAVEL_NEGATIVE);
            }
            else
            {
                SktMath.SetFlag(ref _flags, FLAGS_TRAVEL_NEGATIVE);
            }

            return SetMoveWall(wallID, compWall);
        }

		/// <summary>
		/// Builds the temp document, sets up every move vertex, runs WallCheck, detaches a sector
		/// wall's copy, extends the affected area, collects neighbouring walls that validation may
		/// dispose of, and reads the first measurements. Any false return leaves _moveStatus below
		/// setup, so later drags do nothing.
		/// </summary>
		public bool SetMoveWall(SktID wID, CompositeWall compWall)
		{
			_compWall = compWall;

			// initialize the temp document
			_tempCtr = InitTempDoc();

            _v1.InterRealDoc = RealDoc;
            _v2.InterRealDoc = RealDoc;

			// set up the move vertices
			if (!_v1.SetMoveVertexWM(_tempDoc, _compWall, 0, _tempCtr, affectedRooms))
			{
				return false;
			}

			if (!_v2.SetMoveVertexWM(_tempDoc, _compWall, 1, _tempCtr, affectedRooms))
			{
				return false;
			}

			// set up other move vertices
			_otherVs.Clear();
            Document tempDoc;

            // Every extra vertex must belong to the composite in InterRealDoc; one that does not
            // aborts the setup.
            for (var i = 0; i < _compWall.OtherVertexCount; i++)
			{
				var vertID = _compWall.GetOtherVertexID(i);
                if (!_compWall.ContainsVertex(vertID, InterRealDoc))
                {
                    return false;
                }

                var wmv = new WallMoveVertex(RealDoc);
				wmv.SetMoveVertexCM(_tempDoc, vertID, _tempCtr, affectedRooms);
				_otherVs.Add(wmv);
			}

			// get the wall and set the flags
            _moveWall = RealDoc.GetByID<Wall>(wID);
            _wallNormal = _moveWall.GetNormal();

			// set up the temp level and get the temp doc walls
			SetTempLev(_tempCtr);

            // WallCheck passes _moveWallID to CanWallMoveProcessor, so the ID must be stored
            // before it runs.
            _moveWallID = _moveWall.ID;
            if (!WallCheck())
            {
                return false;
            }

            // The temp copy carries the real wall's ID, which is how the two are paired throughout
            // the drag.
            _tempMoveWall = _tempDoc.GetByID<Wall>(_moveWall.ID);
            if (_tempMoveWall.IsA(TypeID.SectorWall))
            {
                // Detach the sector wall for now
                _tempMoveWall.SetAttached(false);

                // We don't check sector wall thickness because we don't want the modified wall to be too thin
                for (var i = 0; i < 2; i++)
                {
                    // Detach the sector wall will delete the attribute for the other walls, resulting in free standing
                    // we need to reset the attribute to keep the original state
                    var vert = tempLev.GetByID<LevelVertex>(_tempMoveWall.GetVertexID(i));
                    // Picks the vertex's other wall: if slot 0 holds the move wall, the neighbour
                    // is in slot 1, otherwise in slot 0.
                    var wIdx = vert.GetWallID(0) == _tempMoveWall.ID ? 1 : 0;
                    var adjWall = tempLev.GetByID<Wall>(vert.GetWallID(wIdx));
                    var end = adjWall.GetEnd(vert.ID);
                    // The neighbour's end at this vertex is marked detached, then the temp wall's
                    // end i takes the neighbour's overall attached state.
                    adjWall.SetEndAttached(end, false);
                    _tempMoveWall.SetEndAttached(i, adjWall.IsAttached());
                }

                // Sector walls drop the sector-wall thickness check; other walls drop the plain
                // wall thickness check.
                ClearValidateFlags(EditPrimitive.ValidationFlags.CHECK_SECTOR_WALL_THICKNESS);
            }
            else
            {
                ClearValidateFlags(EditPrimitive.ValidationFlags.CHECK_WALL_THICKNESS);
            }

            if (_moveWall.IsRoof())
            {
                // Roof walls clear the whole TF_ALL set of validation flags.
                ClearValidateFlags(EditPrimitive.ValidationFlags.TF_ALL);
            }

			var origLevel = (Level)_moveWall.Parent;
            origLevel.ExtendAffected(_tempCtr, origLevel, _tempDoc, affectedRooms, false);

			// get the affected walls
			var affectedWalls = new SktIDs(Array.Empty<SktID>());
            // Outside multi-op, but inside a multi-op wall-move event, vertex IDs come from the
            // primitive's own document; otherwise from InterRealDoc.
            tempDoc = !IsMultiOp && _ehType == SKT_EH_TYPE_ID.SKT_EH_MULTI_OP_WM ? _doc : InterRealDoc;

            // Every wall meeting either end vertex that is not part of the composite is collected
            // once; these neighbours stretch or shrink as the wall moves.
            for (var i = 0; i < 2; i++)
            {
                var vid = _compWall.GetVertexID(i, tempDoc);
                var v = RealDoc.GetByID<LevelVertex>(vid);
                var count = v.Count;
                for (var j = 0; j < count; j++)
                {
                    var wid = v.GetWallID(j);
                    if (!_compWall.ContainsWall(wid))
                    {
                        affectedWalls.AppendUnique(wid);
                    }
                }
            }

            // Same collection for the composite's extra vertices.
            for (var i = 0; i < _compWall.OtherVertexCount; i++)
			{
				var vid = _compWall.GetOtherVertexID(i);
				var v = RealDoc.GetByID<LevelVertex>(vid);

                var count = v.Count;
				for (var j = 0; j < count; j++)
                {
					var wid = v.GetWallID(j);
					if (!_compWall.ContainsWall(wid))
					{
						affectedWalls.AppendUnique(wid);
					}
				}
			}

			// create the affected sector ids
			var affSectIds = new SktIDs(Array.Empty<SktID>());

			// add the sector ids for the affected walls and remove any sector walls along
			// the way - make sure to test each wall segment individually
			for (var i = 0; i < _compWall.WallCount; i++)
			{
				var wid = _compWall.GetWallSegID(i);
				var wall = origLevel.GetByID<Wall>(wid);

                // if the wall has a room 0 then remove any matching surrounded walls
                if (Sketch.CoreEnumerations.IDMethods.IsNone(wall.Room0))
                    origLevel.RemoveSameRoomWalls(affectedWalls, wall.Room1);
                else if (Sketch.CoreEnumerations.IDMethods.IsNone(wall.Room1))
                    origLevel.RemoveSameRoomWalls(affectedWalls, wall.Room0);

                if (wall.Room0.IsValid())
                {
                    affSectIds.Add(wall.Room0);
                }

                if (wall.Room1.IsValid())
                {
                    affSectIds.Add(wall.Room1);
                }
			}

			// With a single segment, rectangular-room walls of either room are also dropped from
			// the neighbour list.
			if (_compWall.WallCount == 1)
			{
				// if we are only moving one wall, then it is possible that one of the
				// former walls was a rect room wall connected in an earlier pass - we should
				// test each room and then remove any rect walls associated with it
				var r0 = _moveWall.Room0;
                if (r0.IsValid())
                {
                    origLevel.RemoveRectRoomWalls(affectedWalls, r0);
                }

                var r1 = _moveWall.Room1;
                if (r1.IsValid())
                {
                    origLevel.RemoveRectRoomWalls(affectedWalls, r1);
                }
			}

			// now get ready to validate - make sure to retain the disposable walls in the validation object
			var valInfo = _tempDoc.GetValidateInfo();
			valInfo.SetDisposableWalls(affectedWalls);

            ISORooms.CopyFrom(affSectIds);

            // get interior and exterior measurements
            _moveWall.IsPartOfDeck(out var isTop, out var isBottom);
            var ignoreMesrs = false;
            if (isTop)
            {
                ignoreMesrs = true;
            }

			GetMeasurements(ignoreMesrs, true, (SktID)0L);
			// Setup done: the original position counts as valid and no step has been accepted yet,
			// so ValidMove stays false until a drag succeeds.
			_moveStatus = WALL_MOVE_STATUS.WMS_SETUP;
			SktMath.SetFlag(ref _flags, FLAGS_IS_ORIG_VALID);
			SktMath.ClearFlag(ref _flags, FLAGS_IS_MOVE_VALID);
			return true;
		}

		/// <summary>
		/// True only after DragTo accepted a step, setting MOVE_VALID, and ORIG_VALID was cleared.
		/// Right after setup, or when every step was rejected, the result is false.
		/// </summary>
		public bool ValidMove()
		{
			var isMvValid = SktMath.IsFlagOn(_flags, FLAGS_IS_MOVE_VALID);
			var isOrigValid = SktMath.IsFlagOn(_flags, FLAGS_IS_ORIG_VALID);
			return isMvValid && !isOrigValid;
		}

        /// <summary>
        /// Whether a multi-op drag's XY direction ever differed from its first direction; only
        /// DragTo sets it.
        /// </summary>
        public bool DidFlipOccur()
        {
            return _initalVectHasFlipped;
        }

        /// <summary>
        /// Resets the accepted-move sum, rebuilds _aRange from each segment's level distance range
        /// and starts the drag on every move vertex. Segment ranges come from the real level, or
        /// from the temp level for multi-op wall moves.
        /// </summary>
        public override void BeginDrag(View view, ref PointD point)
		{
			// setup pos
			_expandingRoomThatsTooSmall = false;

			_currentPoint = point;
            // The accepted-move sum restarts, so UpdateMeasurement can call BeginDrag again to
            // begin a fresh series of steps.
            _currMvVect = PointD.Origin;

            var valInfo = _tempDoc.GetValidateInfo();
			// _aRange is reset and then restricted by each segment's range in turn, so the last
			// drag's range never carries over.
			_aRange.Init();
			var aRange1 = new DistanceRange();
            aRange1.Init();

            var constraints = new WallDistanceConstraints();

            // for the given wall segment we must set the start and end point constraints
            // if this is a new wall, then it is possible the walls that it connects to are
            // the ones that were originally connected when being edited since the new wall was
            // inserted after the selection of edit walls

            // determine if we are moving negative or not
            var hadNeg = false;
            // The last clamp direction is handed to SetDistRange for every segment.
            if(SktMath.IsFlagOn(_flags, FLAGS_TRAVEL_NEGATIVE))
                hadNeg = true;

            if(_moveWall is SectorWall sectWall)
            {
                var sector = sectWall.GetSector();
                _origSectorBounds = sector.InteriorPolygon.GetBoundingCube();
            }

			for (var i = 0; i < _compWall.WallCount; i++)
			{
				var wid = _compWall.GetWallSegID(i);
                if (_ehType != SKT_EH_TYPE_ID.SKT_EH_MULTI_OP_WM)
					RealDoc.GetByID<Wall>(wid).GetLevel().SetDistRange(wid, constraints, valInfo, aRange1, hadNeg);
                else
                    tempLev.SetDistRange(wid, constraints, valInfo, aRange1, hadNeg);

                _aRange.RestrictDist(aRange1);
			}

            // setup the move vertices
            var valWalls = new SktIDs(Array.Empty<SktID>());
            // Every segment ID goes to each move vertex's BeginDragWM.
            for (var i = 0; i < _compWall.WallCount; i++)
			{
				var wid = _compWall.GetWallSegID(i);
                valWalls.Add(wid);
			}

			// setup the move vertices
			_v1.BeginDragWM(view, valWalls);
			_v2.BeginDragWM(view, valWalls);
			foreach (var v in _otherVs)
			{
				v.BeginDragWM(view, valWalls);
			}

            // From here DragTo and EndDrag do their work.
            _moveStatus = WALL_MOVE_STATUS.WMS_DRAGGING;
		}


        /// <summary>
        /// Turns the pointer into a step: the clamped total from CalculateMoveVector minus what has
        /// been applied, then an optional grid snap and an optional snap to snap lines or surfaces.
        /// The step is applied to the temp vertices and validated, and a rejected step is moved
        /// straight back, so the temp document only ever holds accepted positions.
        /// </summary>
        public override void DragTo(View view, ref PointD point)
        {
            if (_moveStatus < WALL_MOVE_STATUS.WMS_DRAGGING || _tempMoveWall == null)
            {
                return;
            }

            // Any drag attempt marks the original position as no longer current, even if this step
            // is later rejected.
            SktMath.ClearFlag(ref _flags, FLAGS_IS_ORIG_VALID);
            PointD normMoveVec;
            var snapDist = CalculateMoveVector(out normMoveVec, point);

            var doWallMerge = false;
            // Step still to apply: with 4 units accepted so far and a clamped total of 6, the step
            // is 2.
            var newMove = normMoveVec - _currMvVect;
            var valInfo = _tempDoc.GetValidateInfo();
            if (valInfo == null)
            {
                return;
            }

            // The grid snap is skipped when the distance sits on a range end, so a clamped end
            // position stays exact.
            if (!snapDist.EQ(_aRange.PositiveDistance) && !snapDist.EQ(_aRange.NegativeDistance))
            {
                if (IsOrthoConstrain())
                {
                    var docPrefs = RealDoc.DocPrefs;
                    var tempWall = _tempDoc.GetByID<Wall>(_tempMoveWall.ID);
                    tempWall.SnapVector(ref newMove, docPrefs.SnapGridSize);
                }
            }

            var moveVecNormal = normMoveVec.Normalize();
            // Pointer coordinates scaled axis by axis by the unit move direction; used only to
            // measure how far the pointer has travelled since a snap began.
            var actualMove = new PointD(point.X * moveVecNormal.X, point.Y * moveVecNormal.Y, point.Z * moveVecNormal.Z);
            var snapVec = newMove;
            // Snap reach is three selection distances of the view.
            var vertSnapDist = view.GetSelectionDistance() * 3;
            _prevSnapType = SnapToLevelSnapLine(view, _tempMoveWall.ID, ref snapVec, vertSnapDist);

            // With no snap target the snap start is forgotten. With one, the first snapping
            // position becomes the start, and the snapped step replaces the plain step only while
            // the pointer stays within reach of it, so pulling further away breaks out of the
            // snap.
            if (_prevSnapType == TypeID.None)
            {
                _prevSnapPt = PointD.Error;
            }
            else
            {
                if (_prevSnapPt.IsError())
                {
                    _prevSnapPt = actualMove;
                }

                var d = actualMove - _prevSnapPt;
                if (d.MagnitudeXY < vertSnapDist)
                {
                    newMove = snapVec;
                }
            }

            // The step is applied before validation because validation reads the temp document.
            MoveVertices(view, newMove);
            // Arc-test vertices are rebuilt on every step from the end vertices that currently
            // need one.
            valInfo.RemoveArcTestVertInfo();

            if (_v1.ArcTestNeeded())
            {
                valInfo.AddArcTestVert(_v1.VertexID);
                foreach (var vid in _v1.GetAdjArcVertsIDs())
                {
                    valInfo.AddArcTestVert(vid);
                }
            }

            if (_v2.ArcTestNeeded())
            {
                valInfo.AddArcTestVert(_v2.VertexID);
                foreach (var vid in _v2.GetAdjArcVertsIDs())
                {
                    valInfo.AddArcTestVert(vid);
                }
            }

            var newLevID = view.LevelID;
            var destLevel = GetSafeLevelFromID(newLevID);
            var bCanMergeWall = false;
            // A merge recorded by the previous step is taken out of the validation info. If its
            // candidate wall is now nearer the starting place than the moved wall, the drag has
            // passed it, the step is rejected and the merge is put back below.
            var mergeInfo = valInfo.GetFirstMergeInfo();
            if (mergeInfo != null)
            {
                doWallMerge = true;
                valInfo.RemoveCurrentMergeInfo(0);
                valInfo.RemoveAllMergeInfo();
                valInfo.RemoveMergeValidationInfo();
                bCanMergeWall = IsCandWallCloserThanTempWall(destLevel, mergeInfo);
            }

            // A passed merge candidate rejects the step without running validation; otherwise
            // IsInvalidMove may also grow newMove by a merge vector.
            bool bInvalidMove = bCanMergeWall || IsInvalidMove(view, ref valInfo, ref newMove, newLevID, destLevel);

            // Remembered only when the rejected step sat on a range end; SnapToLevelSnapLine then
            // skips the snap type used last time.
            _prevNonWallSnapVetoed = bInvalidMove && (snapDist.EQ(_aRange.PositiveDistance) || 
                                                      snapDist.EQ(_aRange.NegativeDistance));

            // Records the first direction of a multi-op drag and flags any later step whose XY
            // direction differs from it.
            if (IsMultiOp)
            {
                if (!_initalVectHasBeenSet)
                {
                    _initalVectHasBeenSet = true;
                    _initalVect = normMoveVec.NormalizeXY();
                }
                else if (!_initalVectHasFlipped)
                {
                    if (!normMoveVec.NormalizeXY().IsEqualByDistanceXY(_initalVect))
                    {
                        _initalVectHasFlipped = true;
                    }
                }
            }

            // if the move is invalid, then move the vertices back to the original position
            if (bInvalidMove)
            {
                // Moves back by the negated step, including any merge vector IsInvalidMove added,
                // with revert set; merge info added during validation is dropped and the earlier
                // merge restored.
                MoveVertices(view, -newMove, true);

                valInfo.RemoveAllMergeInfo();

                if (doWallMerge)
                {
                    valInfo.AddMergeInfo(mergeInfo);
                }

                return;
            }


            // Only accepted steps reach here, so _currMvVect keeps matching the temp vertices.
            _currMvVect += newMove;

            SktMath.SetFlag(ref _flags, FLAGS_IS_MOVE_VALID);

            // With NO_DRAG cleared, later validations include the airspace and equipment checks.
            SktMath.ClearFlag(ref _flags, FLAGS_NO_DRAG);


            _measurements.Update();
        }

        /// <summary>
        /// True when the step must be rejected. A single-segment move first looks for a merge
        /// candidate on the real level; when one is found and the merge keeps the total within
        /// range, the temp wall is moved onto it and the merge is recorded. The validation flags
        /// are then set for this view and room state and DoValidation runs. A too-small room can
        /// also force a rejection.
        /// </summary>
        private bool IsInvalidMove(View view, ref ValidateInfo valInfo, ref PointD actualMove, SktID destLevID, Level destLevel)
        {
            if (valInfo == null)
            {
                return true;
            }

            var validateResult = false;

            // Only a single wall can snap onto a merge candidate.
            if (_compWall.WallCount <= 1)
            {
                var mergeInfo = new MergeInfo();
                var level = RealDoc.GetByID<Base>(_moveWallID).GetLevel();
                mergeInfo.candContainerID = level.ID;
                mergeInfo.modWall = _tempMoveWall;
                // Merge grid size is 0 when merge snapping is off.
                mergeInfo.mergeGridSize = RealDoc.DocPrefs.MergeSnap ? RealDoc.DocPrefs.MergeSnapDist : 0.0;

                var proc = new WallMergeCandidateProcessor(mergeInfo, null, true);
                validateResult = proc.Process(level) == ResultCodes.RC_OK;
                var mergeVector = proc.MergeVector;

                // The merge vector must keep the total offset inside the range, checked through
                // IsValidMoveVector.
                if (validateResult && IsValidMoveVector(mergeVector, actualMove))
                {
                    // free walls in rooms don't merge if it creates more than 4 rows and columns
                    if (!_tempMoveWall.IsA(TypeID.SectorWall) && IsFreeWallMerge(mergeInfo))
                    {
                        return true;
                    }

                    // actualMove is passed by reference, so DragTo's step grows by the merge
                    // vector; both the later add to _currMvVect and a later revert include it.
                    actualMove = actualMove + mergeVector;
                    MoveVertices(view, mergeVector);

                    // for non-sector walls that are merging, we need to updated the original intersect of the
                    // candidate and this wall - we only do it for the first candidate and this wall
                    // we also cannot use this code for the new validation, because it checks for easement, which
                    // could be set up at this point
                    if (!_tempMoveWall.IsA(TypeID.SectorWall))
                    {
						// Uses the intersection the merge search found. When none is valid, the
						// temp wall's end is snapped onto the candidate wall, and the end vertices
						// are then moved exactly there.
						PointD P0Int = mergeInfo.e0IntersectID.IsValid() ? mergeInfo.e0Intersect 
                                    : GetIntersectOfCandWallAndTempWall(mergeInfo.candidates[0].candWall, 0);

						PointD P1Int = mergeInfo.e1IntersectID.IsValid() ? mergeInfo.e1Intersect 
                                    : GetIntersectOfCandWallAndTempWall(mergeInfo.candidates[0].candWall, 1);
                        
                        CleanUpVerts(view, P0Int, P1Int);

					}

                    // The old merge record is replaced by this one.
                    valInfo.RemoveMergeValidationInfo();
                    valInfo.RemoveAllMergeInfo();

                    valInfo.AddMergeInfo(mergeInfo);
                    valInfo.AddMergeValidationInfo();
                }
                else
                {
                    // No candidate, or one out of range: any merge record is dropped.
                    valInfo.RemoveAllMergeInfo();
                    validateResult = false;
                }
            }

            // validate the arcs, levels, etc
            if (validateResult)
            {
                // A merge clears PASTVERTEX, because the wall now rests on the candidate rather
                // than on a range end.
                SktMath.ClearFlag(ref _flags, FLAGS_PASTVERTEX);
            }

            var tempCtr = _tempCtr;
            // Cleared for every wall move. Plan views also drop the thickness, airspace,
            // equipment, constraint and tracking checks; other views drop the NES surface check.
            ClearValidateFlags(ValidationFlags.CHECK_SECTOR_SIZE);
            ClearValidateFlags(ValidationFlags.CHECK_WALL_LENGTH);
            ClearValidateFlags(ValidationFlags.CHECK_ZERO_LENGTH_WALLS);
            ClearValidateFlags(ValidationFlags.INVALID_INTERSECTION);
            ClearValidateFlags(ValidationFlags.CHECK_SELF_INTERSECTING);
            if(view.Type == View.ViewType.Plan)
            {
                ClearValidateFlags(ValidationFlags.CHECK_WALL_THICKNESS);
                ClearValidateFlags(ValidationFlags.CHECK_AIRSPACE_INTERSECTION);
                ClearValidateFlags(ValidationFlags.CHECK_EQUIPMENT_INTERSECTION);
                ClearValidateFlags(ValidationFlags.CHECK_CONSTRAINT);
                ClearValidateFlags(ValidationFlags.CHECK_RESTRACKING);
            }
            else
            {
                ClearValidateFlags(ValidationFlags.CHECK_NES_SURFACE);
            }

			// Unless NO_DRAG is set, airspace and equipment checks are turned back on, and
			// zero-thickness non-sector walls also get the self-intersection check.
			if (SktMath.IsFlagOn(_flags, FLAGS_NO_DRAG))
			{
				ClearValidateFlags(ValidationFlags.CHECK_AIRSPACE_INTERSECTION);
				ClearValidateFlags(ValidationFlags.CHECK_EQUIPMENT_INTERSECTION);
			}
			else
			{
				SetValidateFlags(ValidationFlags.CHECK_AIRSPACE_INTERSECTION);
				SetValidateFlags(ValidationFlags.CHECK_EQUIPMENT_INTERSECTION);
                if (_tempMoveWall.Thickness == 0.0 && !_tempMoveWall.IsA(TypeID.SectorWall))
                {
                    SetValidateFlags(ValidationFlags.CHECK_SELF_INTERSECTING);
                }
			}

			ClearValidateFlags(ValidationFlags.CHECK_ROOM_EXIST);

            // unit direction vector gives a sense of move direction
            var unitVec = actualMove.Normalize();
            // Measurement mode swaps the range, object, airspace and room-size checks for the
            // snap-only distance check.
            if (IsMsrMode)
            {
                ClearValidateFlags(ValidationFlags.CHECK_SNAP_ONLY_RANGE);
                ClearValidateFlags(ValidationFlags.CHECK_OBJECT_INTERSECTION);
                ClearValidateFlags(ValidationFlags.CHECK_AIRSPACE_INTERSECTION);
                ClearValidateFlags(ValidationFlags.TF_ROOM_TOO_SMALL);
                SetValidateFlags(ValidationFlags.CHECK_SNAP_ONLY_DISTANCES);
            } else
            {
                ClearValidateFlags(ValidationFlags.CHECK_SNAP_ONLY_DISTANCES);
            }

            var tempLevel = GetSafeLevelFromID(tempCtr);

            // If this step grows a room already below the minimum, the equipment check is skipped
            // for it and the too-small state latches. On a later non-expanding step the latch is
            // released once the room reaches the minimum on both axes.
            var isExpExpand = IsMoveExpandingRoomThatIsTooSmall(actualMove, tempLevel, destLevel);
            _expandingRoomThatsTooSmall |= isExpExpand;

            if (isExpExpand)
            {
                ClearValidateFlags(ValidationFlags.CHECK_EQUIPMENT_INTERSECTION);
            } 
            else
            {
                SetValidateFlags(ValidationFlags.CHECK_EQUIPMENT_INTERSECTION);

                if (_expandingRoomThatsTooSmall 
                    && !IsRoomTooSmallOnAxis(0, tempLevel, destLevel, -1) 
                    && !IsRoomTooSmallOnAxis(1, tempLevel, destLevel, -1))
                {
                    _expandingRoomThatsTooSmall = false;
                }
            }

            // While latched, the room-too-small validation and the minimum-area check are off, so
            // the undersized room does not by itself reject the expanding steps.
            if (_expandingRoomThatsTooSmall)
            {
                ClearValidateFlags(ValidationFlags.TF_ROOM_TOO_SMALL);
                _skipMinRoomAreaCheck = true;
            }
            else
            {
                SetValidateFlags(ValidationFlags.TF_ROOM_TOO_SMALL);
                _skipMinRoomAreaCheck = false;
            }

            // The argument after unitVec says whether the composite has more than one segment.
            var valResult = DoValidation(RealDoc, _tempDoc, tempCtr, destLevID, view, unitVec, _compWall.WallCount > 1, false);
            var axis = GetDragAxis(unitVec);
            // While latched and not expanding, the step is rejected when either side's room is too
            // small along the drag axis or any two non-sector walls are too close, so only
            // expanding steps pass.
            bool tootWallCheck = _expandingRoomThatsTooSmall
                                    && !isExpExpand
                                    && (IsRoomTooSmallOnAxis(0, tempLevel, destLevel, axis)
                                    || IsRoomTooSmallOnAxis(1, tempLevel, destLevel, axis)
                                    || TempIsWallTooCloseToOtherWall(tempLevel));

            return valResult || tootWallCheck;
        }

        /// <summary>
        /// True when the first merge candidate (the stored wall, else the wall with its ID on
        /// destLevel) lies nearer the moved wall's starting place than the temp wall does: the
        /// drag has passed over it, and MoveTo counts the step as invalid. False without a
        /// candidate.
        /// </summary>
        private bool IsCandWallCloserThanTempWall(Level destLevel, MergeInfo mergeInfo)
        {
            if (mergeInfo?.candidates == null || mergeInfo.candidates.Count == 0 ||
                _moveWall == null || _tempMoveWall == null)
            {
                return false;
            }

            MergeCandidate cand = mergeInfo.candidates[0];
            Wall candWall = cand.candWall ?? destLevel?.GetByID<Wall>(cand.candID);
            if (candWall == null)
            {
                return false;
            }

            // Both distances are taken from the real wall's midpoint, that is, its place before
            // the drag.
            PointD start = _moveWall.GetCenterLine().GetMidPoint();
            return candWall.GetCenterLine().DistanceXY(start) < _tempMoveWall.GetCenterLine().DistanceXY(start);
        }

        /// <summary>
        /// Snaps end ptIndex of the temp wall's center polygon onto the candidate wall; a null
        /// candidate gives the origin.
        /// </summary>
        private PointD GetIntersectOfCandWallAndTempWall(Wall candWall, int ptIndex)
        {
            if (candWall == null)
            {
                return PointD.Origin;
            }

			PointD pt0 = _tempMoveWall.CenterPoly.GetPoint(ptIndex);
            candWall.GetSnap(pt0, out var Int0);
            return Int0;
        }

        /// <summary>
        /// The box around the moved wall's copy in the temporary document, which WallMoveOp zooms to.
        /// Written from that one caller (no version held it); assumed to cover only the temp move wall.
        /// Empty before the drag made the temp wall.
        /// </summary>
        public BoundingCube GetTempWallsBoundingCube()
        {
            return _tempMoveWall == null ? BoundingCube.Empty : _tempMoveWall.CenterPoly.GetBoundingCube();
        }

        /// <summary>
        /// 0 for a mostly X move, 1 for mostly Y, -1 for an exact diagonal or a zero vector:
        /// (0.8,0.6) gives 0, (0.6,-0.8) gives 1 and (0.5,0.5) gives -1.
        /// </summary>
        private int GetDragAxis(PointD normMoveVec)
        {
            var xAbs = Math.Abs(normMoveVec.X);
            var yAbs = Math.Abs(normMoveVec.Y);
            if (xAbs > yAbs)
            {
                return 0; //X
            }

            if (yAbs > xAbs)
            {
                return 1; // Y
            }

            return -1; // Invalid axis
        }

        /// <summary>
        /// Checks the room on one side of the temp wall against DimDefs.MinRoomSize using its
        /// center polygon's bounding box: axis 0 tests width, 1 tests height, any other value
        /// either. A room without a usable polygon counts as too small; sectors, a missing room or
        /// a missing level do not.
        /// </summary>
        private bool IsRoomTooSmallOnAxis(int side, Level tempLevel, Level destLevel, int axis)
        {
            if (tempLevel == null || destLevel == null)
            {
                return false;
            }

            //determine what the actual given vector is
            var roomID = _tempMoveWall.GetRoomID(side);
            if (!roomID.IsValid())
            {
                return false;
            }

            //set up and determine the polygon for the room to be checked
            var compPoly = new Polygon();
            var tooSmallRoom = tempLevel.GetSafeChildByID<Room>(roomID, destLevel);
            if (tooSmallRoom != null && !tooSmallRoom.IsA(TypeID.Sector))
            {
                //get the room center polygon
                if (tempLevel.GetRoomCenterPolygon(roomID, destLevel, compPoly) && compPoly.Count > 1)
                {
					//make sure that the compPoly is good
					BoundingCube bCube = compPoly.GetBoundingCube();

					double height = bCube.DeltaY;
					double width = bCube.DeltaX;

                    // Example with a minimum of 5: a box 8 wide and 3 high passes on axis 0 but
                    // fails on axis 1 and on -1.
                    if (axis == 0) // X-Axis
                    {
                        return width < DimDefs.MinRoomSize;
                    }

                    if (axis == 1) // Y-Axis
                    {
                        return height < DimDefs.MinRoomSize;
                    }

                    return width < DimDefs.MinRoomSize || height < DimDefs.MinRoomSize;
                }
                
                return true;
            }

            return false;
        }

        /// <summary>
        /// Looks in the temp document first, then in RealDoc; null when neither has the level.
        /// </summary>
        private Level GetSafeLevelFromID(SktID id)
        {
            Level level = null;

            if (_tempDoc != null)
            {
                level = _tempDoc.GetByID<Level>(id);
            }

            if (level == null && RealDoc != null)
            {
                level = RealDoc.GetByID<Level>(id);
            }

            return level;
        }

        /// <summary>
        /// Checks side 0, then side 1. The first too-small room whose polygon this move grows
        /// returns true; _tooSmallRoom keeps only the first such room ever found.
        /// </summary>
        private bool IsMoveExpandingRoomThatIsTooSmall(PointD normMoveVec, Level tempLevel, Level destLevel)
        {
            if (_tempMoveWall == null || tempLevel == null || destLevel == null)
            {
                return false;
            }

            for (var side = 0; side < 2; side++)
            {
                if (IsDragRoomTooSmall(side, tempLevel, destLevel, out Room tooSmallRoom, out Polygon cp) &&
                    IsMoveExpandingPoly(cp, normMoveVec))
                {
                    if (_tooSmallRoom == null)
                    {
                        _tooSmallRoom = tooSmallRoom;
                    }

                    return true;
                }
            }

            return false;

        }

        /// <summary>
        /// Compares the offset from the room center to the wall line before and after shifting the
        /// line by moveVec. The move grows the room when that offset lengthens without changing
        /// sign in X or Y: center (0,0) and a wall on y=2 moved by (0,1) go from 2 to 3, so true; a
        /// move of (0,-1) gives 1, so false.
        /// </summary>
        private bool IsMoveExpandingPoly(Polygon centerPoly, PointD moveVec)
        {
            if (_tempMoveWall == null)
            {
                return false;
            }


            if (Polygon.NullOrEmpty(centerPoly, 2))
            {
                return false;
            }

            var ln = _tempMoveWall.GetCenterLine();
            var ctrPoint = centerPoly.GetCenterPoint();
            // The 1e-6 passed to SnapPointXY is a tolerance, applied to both lines alike.
            var ptOnLn =  ln.SnapPointXY(ctrPoint, 1e-6);

            var n = ptOnLn - ctrPoint;
            var nMag = n.MagnitudeXY;

            var p0 = ln.P0;
            var p1 = ln.P1;

            var p0Trans = p0 + moveVec;
            var p1Trans = p1 + moveVec;

            var lnTrans = new LineSeg(p0Trans, p1Trans);
            var ptOnTransLn = lnTrans.SnapPointXY(ctrPoint, 1e-6);

            var nTranslated = ptOnTransLn - ctrPoint;
            var nTMag = nTranslated.MagnitudeXY;


            if (nTMag.GT(nMag) &&
                (n.X > 0) == (nTranslated.X > 0) &&
                (n.Y > 0) == (nTranslated.Y > 0))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Too small when the non-sector room's center polygon has less area than the minimum size
        /// squared, or when BoundingCubeTooSmallHelper reports it. centerPoly is a fresh polygon
        /// whenever the room ID is valid, even if the result is false.
        /// </summary>
        private bool IsDragRoomTooSmall(int side, Level tempLevel, Level destLevel, out Room tooSmallRoom, out Polygon centerPoly)
        {
            centerPoly = null;
            tooSmallRoom = null;

            if (_tempMoveWall == null || tempLevel == null || destLevel == null)
            {
                return false;
            }

            //determine what the actual given vector is
            var roomID = _tempMoveWall.GetRoomID(side);
            if (roomID.IsValid())
            {
                //set up and determine the polygon for the room to be checked

                centerPoly = new Polygon();

                tooSmallRoom = tempLevel.GetSafeChildByID<Room>(roomID, destLevel);
                if (tooSmallRoom != null && !tooSmallRoom.IsA(TypeID.Sector) 
                    && tempLevel.GetRoomCenterPolygon(roomID, destLevel, centerPoly))
                {
                    // With a minimum of 5 the area limit is 25, so a 4 by 6 room of area 24 counts
                    // as too small.
                    if (centerPoly.AreaXY() < DimDefs.MinRoomSize * DimDefs.MinRoomSize)
                    {
                        return true;
                    }

                    if (BoundingCubeTooSmallHelper(centerPoly, TypeID.Room, false) != null)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Tests every unordered pair of non-sector walls on the temp level once and stops at the
        /// first pair Level.CheckWallTooCloseToOtherWall reports.
        /// </summary>
        private bool TempIsWallTooCloseToOtherWall(Level tempLevel)
        {
            if (tempLevel == null)
            {
                return false;
            }

            var walls = new Walls(tempLevel.GetWallsExceptSector());
            for (var i = 0; i < walls.Count; i++)
            {
                var wall1 = walls[i];
                var ln1 = wall1.GetCenterLine();
                var n1 = ln1.GetVector();
				for (var j = i + 1; j < walls.Count; j++)
                {
                    var wall2 = walls[j];
                    var ln2 = wall2.GetCenterLine();
                    var n2 = ln2.GetVector();
                    if (Level.CheckWallTooCloseToOtherWall(wall1, ln1, n1, wall2, ln2, n2))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

		/// <summary>
		/// Offset of the first end vertex from its original point; the other vertices are not
		/// consulted.
		/// </summary>
		public PointD GetFinalMove()
		{
			var pOrig = _v1.PointOrig;
			return _v1.Point - pOrig; // point - pOrig
		}

		/// <summary>
		/// A normal release always commits; the trial form below only validates.
		/// </summary>
		public override bool EndDrag(View view, ref PointD point)
		{
			return EndDrag(view, ref point, false);
		}

		/// <summary>
		/// Finishes the drag. A last DragTo runs when the pointer still implies a move; unless
		/// trial, every move vertex is committed, a sector wall's attachment is updated, the
		/// segments are recorded as affected and a recorded merge is applied to the real document.
		/// Returns false before dragging, or when the net move is zero outside multi-op wall moves.
		/// </summary>
		public bool EndDrag(View view, ref PointD point, bool trial)
		{
			// look out for a weird endpoint
			if (_moveStatus < WALL_MOVE_STATUS.WMS_DRAGGING)
			{
				return false;
			}

			// get the magnitude of the vector
			PointD vector;
			// Used only to decide whether a final drag is needed.
			CalculateMoveVector(out vector, point);

			// on true flicks, we need to push to a final drag
			if (!vector.X.EQ0() || !vector.Y.EQ0())
			{
				DragTo(view, ref point);
				SktMath.ClearFlag(ref _flags, FLAGS_IS_ORIG_VALID);
			}

			SktMath.ClearFlag(ref _flags, FLAGS_MERGED);
			var valInfo = _tempDoc.GetValidateInfo();
            // Zero when the first end vertex ended where it started.
            _finalVect = GetFinalMove().Normalize();

            // if no movement occurred and the firing EH is not sector moving, then there is no point in moving
            if (_finalVect.IsZero() && _ehType != SKT_EH_TYPE_ID.SKT_EH_MULTI_OP_WM)
            {
                return false;
            }

            if (!trial)
            {
                // Outside measurement mode the end vertices commit directly; in measurement mode
                // MultiOpEndDrag first undoes any vertex switch on the level.
                if (!IsMsrMode)
                {
                    _v1.EndDragWM(view);
                    _v2.EndDragWM(view);

                }
                else
                {
                    MultiOpEndDrag(view);
                }

                var count = _otherVs.Count;

				for (var i = 0; i < count; i++)
				{
					_otherVs[i].EndDragWM(view);
				}

				// if we are moving a sector wall, need to make sure to update the sector attachment
				if (_moveWall.IsA(TypeID.SectorWall) && !_moveWall.IsRoof())
				{
					var sids = new SktIDs(Array.Empty<SktID>());
					var sid = _moveWall.Room0;
					if (sid.IsNone())
					{
						sid = _moveWall.Room1;
					}

					sids.Add(sid);
                    new UpdateSectorAttachmentProcessor(sids, point).Process(RealDoc);
				}

                // Rebuilt on every commit; UpdateWallObjects later reads it.
                _affectedWallIDs.Clear();
                for (var i = 0; i < _compWall.WallCount; i++)
                {
                    var wid = _compWall.GetWallSegID(i);
                    _affectedWallIDs.AppendUnique(wid);
                }

                // perform any merging needed by moving the vertices
                if (valInfo != null)
                {
                    var mergeInfo = valInfo.GetFirstMergeInfo();
                    if (mergeInfo != null)
                    {
                        // The merge was recorded against the temp copy, so it is pointed at the
                        // real wall before merging.
                        mergeInfo.modWall = _moveWall;
                        new WallMergeProcessor(mergeInfo, null, _affectedWallIDs).Process(RealDoc);
                        SktMath.SetFlag(ref _flags, FLAGS_MERGED);
                    }
                }
			}

			return true;
		}

        /// <summary>
        /// Undoes a vertex switch recorded on the level before committing the ends. If the switched
        /// wall still uses the new vertex, it goes back to the original vertex. Otherwise, when the
        /// new vertex is one of the moved ends, only the other end is committed, the moved wall is
        /// put back on the original vertex at its point, and the new vertex and the wall still on
        /// it are deleted. With no such case both ends commit normally.
        /// </summary>
        private void MultiOpEndDrag(View view)
        {
            if (_moveWall == null || _moveWall.Parent == null)
            {
                return;
            }
            var wallLevelId = _moveWall.GetLevel().ID;
            var level = RealDoc.GetByID<Level>(wallLevelId);
            bool wallMoveDone = false;
            if (level != null && level.WallVertexSwitch != null)
            {
                var wall = level.GetByID<Wall>(level.WallVertexSwitch.WallID);
                var origVert = level.GetByID<LevelVertex>(level.WallVertexSwitch.OrigVertId);
                var newVert = level.GetByID<LevelVertex>(level.WallVertexSwitch.NewVertId);
                if (wall != null && origVert != null && newVert != null)
                {
                    // The switched wall still holds the new vertex: swap it back and move its wall
                    // link from the new vertex to the original one.
                    if (wall.HasVertexID(level.WallVertexSwitch.NewVertId))
                    {
                        wall.ReplaceVertexID(level.WallVertexSwitch.NewVertId, level.WallVertexSwitch.OrigVertId);
                        newVert.RemoveWallID(level.WallVertexSwitch.WallID);
                        origVert.AddWallID(level.WallVertexSwitch.WallID);
                    }
                    else
                    {
                        if (_v1.VertexID == level.WallVertexSwitch.NewVertId || _v2.VertexID == level.WallVertexSwitch.NewVertId)
                        {
                            if (_v1.VertexID == level.WallVertexSwitch.NewVertId)
                            {
                                _v2.EndDragWM(view);
                                _moveWall.ReplaceVertexID(_v1.VertexID, level.WallVertexSwitch.OrigVertId);
                            }
                            else if (_v2.VertexID == level.WallVertexSwitch.NewVertId)
                            {
                                _v1.EndDragWM(view);
                                _moveWall.ReplaceVertexID(_v2.VertexID, level.WallVertexSwitch.OrigVertId);
                            }

                            var ep = origVert.Point;
                            _moveWall.SetEnd(level.WallVertexSwitch.OrigVertId, ep);
                            _moveWall.Dirty = true;
                            origVert.AddWallID(_moveWall.ID);
                            newVert.RemoveWallID(_moveWall.ID);
                            // After the moved wall leaves, the wall still listed first on the new
                            // vertex is taken to be the one to delete along with the vertex.
                            var temWall = newVert.GetWall(0);
                            origVert.RemoveWallID(temWall.ID);
                            level.DeleteChild(temWall);
                            level.DeleteChild(newVert);
                            wallMoveDone = true;
                        }
                        // The switch record is cleared only on this branch; the branch above
                        // leaves it on the level.
                        level.WallVertexSwitch = null;
                    }
                }
            }

            if (!wallMoveDone)
            {
                _v1.EndDragWM(view);
                _v2.EndDragWM(view);
            }
        }

        /// <summary>
        /// Draws the temp document instead of the real one during the drag. Camera views turn the
        /// 2D display flag on for the call when it was off and turn it off again; measurement mode
        /// marks the plan display parameters to use the temp document.
        /// </summary>
        public override void DisplayDrag(DisplayParams dp)
		{
            if (_tempDoc != null)
			{
                if (dp.view.Type == View.ViewType.Camera)
				{
                    if (!dp.view.IsDisplayFlagOn(SHOW_AS_2D))
                    {
                        dp.view.SetDisplayFlag(SHOW_AS_2D, true);
                        _tempDoc.CameraDisplay(dp);
                        dp.view.SetDisplayFlag(SHOW_AS_2D, false);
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
                        var dispFlags = dp.dispFlags;
                        SktMath.SetFlag(ref dispFlags, DISP_FLAG_USE_TEMP_BUSI_DOC);
                        dp.dispFlags = dispFlags;
                    }

                    _tempDoc.PlanDisplay(dp);
                }
            }
        }

		/// <summary>
		/// Sets up every move vertex first, then the base primitive.
		/// </summary>
		public override void SetupMsrMode(SKT_EH_TYPE_ID ehType, Selections sels)
		{
			_v1.SetupMsrMode(ehType, sels);
			_v2.SetupMsrMode(ehType, sels);
			foreach (var v in _otherVs)
			{
				v.SetupMsrMode(ehType, sels);
			}

			base.SetupMsrMode(ehType, sels);
		}

		/// <summary>
		/// Null when there is no temp level.
		/// </summary>
		public Wall GetMsrWallOnTempLevel(SktID wallId)
		{
			if (tempLev != null)
			{
				return tempLev.GetByID<Wall>(wallId);
			}

			return null;
		}

		/// <summary>
		/// Rebuilds _measurements. In measurement mode it shows the two surface lengths of one
		/// temp-level wall, the first selected one when selectFirst is set, read-only. Otherwise it
		/// adds surface measurements for each temp wall outside the composite that touches one of
		/// its vertices. Returns before clearing without a temp document, and after clearing when
		/// nothing is selected.
		/// </summary>
		public void GetMeasurements(bool useExterior, bool selectFirst, SktID wallId)
		{
            if (_tempDoc == null)
            {
                return;
            }

			_measurements.Clear();

			if (IsMsrMode)
			{
                // NOTE: Multi-op does not use walls on temp level to generate measurements. Since walls on temp level
                // is the same as actual level (no temp changes); however, acquiring msr via temp wall id will not work.
                // Then again, walls on temp level are not used otherwise either.
                if (_moveWall != null && _moveWall.Parent != null && tempLev != null)
                {
                    var wID = wallId;
                    if (selectFirst)
                    {
                        var wall = GetFirstSelectedWall();
                        if (wall != null)
                        {
                            wID = wall.ID;
                        }
                        else
                        {
                            return;
                        }

                    }
					var tWall = tempLev.GetByID<Wall>(wID);
                    if (tWall != null)
                    {
                        var orientation = GetWallMsrOrientation(tWall);
                        var measurement = new LinearMeasurement(tWall, MSR_TYPE.MSR_SURFACE_0, tWall.Document);
                        measurement.SetOrientation(orientation);
                        _measurements.Add(measurement);
                        measurement.SetEditable(false);
                        // Each surface measurement is highlighted when HighlightedMsrID names its
                        // surface.
                        measurement.SetHighlighted(HighlightedMsrID == MSR_TYPE.MSR_SURFACE_0);

                        measurement = new LinearMeasurement(tWall, MSR_TYPE.MSR_SURFACE_1, tWall.Document);
                        measurement.SetOrientation(orientation);
                        _measurements.Add(measurement);
                        measurement.SetEditable(false);
                        measurement.SetHighlighted(HighlightedMsrID == MSR_TYPE.MSR_SURFACE_1);
                    }
                }
			}
			else
			{
				var walls = _tempDoc.GetAllWalls(true);
				foreach (var wall in walls)
				{
                    if (!_compWall.ContainsWall(wall.ID))
                    {
                        // -1 when the wall's V0 is shared with the composite and 1 when its V1 is;
                        // V1 wins when both are, and a wall touching neither gets no measurement.
                        var orient = 0;
                        if (_compWall.ContainsVertex(wall.V0, InterRealDoc))
                        {
                            orient = -1;
                        }

                        if (_compWall.ContainsVertex(wall.V1, InterRealDoc))
                        {
                            orient = 1;
                        }

						if (orient != 0)
                        {
							if (wall.Room0.IsValid())
							{
								AddMeasurementsHelper(wall, MSR_TYPE.MSR_SURFACE_1, wall.Document, orient);
								AddMeasurementsHelper(wall, MSR_TYPE.MSR_SURFACE_0, wall.Document, orient);
							}

							if (wall.Room1.IsValid())
							{
								AddMeasurementsHelper(wall, MSR_TYPE.MSR_SURFACE_1, wall.Document, orient);
								AddMeasurementsHelper(wall, MSR_TYPE.MSR_SURFACE_0, wall.Document, orient);
							}

                        }
                    }
                }

                // Multi-op walls turn every linear measurement read-only.
                if (IsMultiOp)
                {
                    // Multi-op is done live and wall joints do not move with drag, so measurements can't be singled out.
                    for (var i = 0; i < _measurements.Count; i++)
                    {
                        if (_measurements[i] is LinearMeasurement linMsr)
                        {
                            linMsr.SetEditable(false);
                        }
                    }
                }
                
            }

            _measurements.Update();

		}

        /// <summary>
        /// Same -1 or 1 rule as GetMeasurements, but it tries, in order, the composite's vertices
        /// in InterRealDoc, its own vertex list, then the level's multi-op vertex list, returning
        /// at the first match; 0 when none match.
        /// </summary>
        private int GetWallMsrOrientation(Wall pWall)
        {
            var orient = 0;
            if (_compWall.ContainsVertex(pWall.V0, InterRealDoc))
            {
                orient = -1;
                return orient;
            }

            if (_compWall.ContainsVertex(pWall.V1, InterRealDoc))
            {
                orient = 1;
                return orient;
            }

            if (_compWall.ContainsVertex(pWall.V0))
            {
                orient = -1;
                return orient;
            }

            if (_compWall.ContainsVertex(pWall.V1))
            {
                orient = 1;
                return orient;
            }

            var wallId = _compWall.GetWallSegID(0);
            var wallsLev = RealDoc.GetByID<Wall>(wallId).GetLevel();
            if (_compWall.ContainsVertex(pWall.V0, wallsLev.MultiOpWallVertexIds, InterRealDoc))
            {
                orient = -1;
                return orient;
            }

            if (_compWall.ContainsVertex(pWall.V1, wallsLev.MultiOpWallVertexIds, InterRealDoc))
            {
                orient = 1;
                return orient;
            }

            return orient;
        }

		/// <summary>
		/// Arced walls, degenerate ones included, get read-only measurements.
		/// </summary>
		public void AddMeasurementsHelper(Wall pWall, MSR_TYPE msr, Document pDoc, int orient)
        {
			LinearMeasurement measurement = new LinearMeasurement(pWall, msr, pDoc);
			measurement.SetOrientation(orient);
			measurement.SetEditable(!pWall.IsArcedWallIncludeDegenerate);
			_measurements.Add(measurement);
		}

		/// <summary>
		/// Returns the temp copy, not the real wall.
		/// </summary>
		public Wall GetMoveWall()
		{
			return _tempMoveWall;
		}

        /// <summary>
        /// Finds a wall sharing any vertex with msrWall: first the wall given to SetNewWall, looked
        /// up on the temp level, then the level's multi-op break walls, returning their temp-level
        /// copies. Null when none shares a vertex.
        /// </summary>
        public Wall GetNewConnectedWall(Level level, Wall msrWall)
        {
            var msrWallV0 = msrWall.V0;
            var msrWallV1 = msrWall.V1;
            if (_newWall != null)
            {
                var tmpNewWall = tempLev.GetByID<Wall>(_newWall.ID);
                if (tmpNewWall != null)
                {
                    var wallV0 = tmpNewWall.V0;
                    var wallV1 = tmpNewWall.V1;
                    if (msrWallV0 == wallV0 || msrWallV0 == wallV1 || msrWallV1 == wallV0 || msrWallV1 == wallV1)
                    {
                        return tmpNewWall;
                    }
                }
            }

            if (level?.MultiOpBreakNewWallIDs != null)
            {
                foreach (SktID newWId in level.MultiOpBreakNewWallIDs)
                {
                    var newWall = level.GetByID<Wall>(newWId);
                    if (newWall != null)
                    {
                        var wallV0 = newWall.V0;
                        var wallV1 = newWall.V1;
                        if (msrWallV0 == wallV0 || msrWallV0 == wallV1 || msrWallV1 == wallV0 || msrWallV1 == wallV1)
                        {
                            return tempLev.GetByID<Wall>(newWall.ID);
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Typed values are compared with this original measurement to decide whether a multi-op
        /// update increases or decreases.
        /// </summary>
        public double MultiOpOrigMsr { get; set; }

        /// <summary>
        /// Direction used when the typed value equals MultiOpOrigMsr.
        /// </summary>
        public bool IncreaseMsr { get; set; }

        /// <summary>
        /// Counts reset requests made by trial measurement updates.
        /// </summary>
        public int UpdateMsrLoops { get; set; }

        /// <summary>
        /// When set, UpdateMeasurementOrig accepts values above MaxMsrmentVal without moving
        /// anything.
        /// </summary>
        public bool ReachMaxMsrment { get; set; }

        public double MaxMsrmentVal { get; set; }

        public void SetNewWall(Wall wall)
        {
            _newWall = wall;
        }

        /// <summary>
        /// Measures a wall plus a new wall joined to it as one run: wall length plus new wall
        /// length plus the gap between their facing ends. overlap reports whether either new-wall
        /// end lies strictly inside the measured wall's span. A zero-length new wall returns only
        /// the measured wall's value.
        /// </summary>
        private double GetNewMeasrementValues(Wall msrWall, Wall newWall, MSR_TYPE side, out double msrWallLen,
                                             out double newWallLen, out double gap, out bool overlap)
        {
            overlap = false;
            msrWallLen = newWallLen = gap = 0;
            if (msrWall == null || newWall == null)
            {
                return 0;
            }

            var msr0 = new LinearMeasurement(msrWall, side, msrWall.Document);
            if (newWall.IsZeroLength())
            {
                msrWallLen = msr0.GetValue(false);
                return msrWallLen;
            }

            var msr1 = new LinearMeasurement(newWall, side, newWall.Document);
            msrWall.GetLinearMeasurement(msr0, out var p0, out var p1);
            newWall.GetLinearMeasurement(msr1, out var p2, out var p3);
            var l0 = new LineSeg(p0, p1);

            // If the new wall's first point is off the measured line, the new wall is measured on
            // its other surface instead.
            if (!l0.DistanceXY(p2).EQ0())
            {
                // Try findnig overalping wall lines from the other side.
                var altSide = side == MSR_TYPE.MSR_SURFACE_0
                                    ? MSR_TYPE.MSR_SURFACE_1
                                    : MSR_TYPE.MSR_SURFACE_0;
                msr1 = new LinearMeasurement(newWall, altSide, newWall.Document);
                newWall.GetLinearMeasurement(msr1, out p2, out p3);
                l0.DistanceXY(p2);
            }

            var d1 = p0.Distance2D(p2);
            var d2 = p1.Distance2D(p2);
            var d3 = p0.Distance2D(p3);
            var t0 = l0.SnapT(p2);
            var t1 = l0.SnapT(p3);
            overlap = (t0.GT0() && t0.LT1()) || (t1.GT0() && t1.LT1());
            msrWallLen = p0.Distance2D(p1);
            newWallLen = p2.Distance2D(p3);
            // Picks the measured wall's end nearer the new wall's first point and the new wall's
            // end nearer the measured wall's first point. With p0 (0,0), p1 (10,0), p2 (12,0) and
            // p3 (20,0) the ends are p1 and p2, the gap is 2 and the total is 10 + 8 + 2 = 20,
            // with no overlap.
            var msr2End = d1 > d2 ? p1 : p0;
            var msr3End = d1 > d3 ? p3 : p2;
            gap = msr2End.Distance2D(msr3End);

            return msrWallLen + newWallLen + gap;
        }

        /// <summary>
        /// True when the moving wall's midpoint is farther from the measured surface than from the
        /// wall's opposite surface, so the measured surface faces away from the moving wall.
        /// </summary>
        private bool IsMsrExterior(Measurement pMsr)
        {
            if (pMsr == null || _tempMoveWall == null)
            {
                return false;
            }

            var wall = pMsr.GetObj() as Wall;
            if (wall != null)
            {
                var idx0 = pMsr.GetID() == (uint)MSR_TYPE.MSR_SURFACE_0 ? 0 : 1;
                var idx1 = idx0 == 0 ? 1 : 0;
                var surface = wall.GetSurfaceLine(idx0);
                var surface2 = wall.GetSurfaceLine(idx1);
                var movingWallPt = _tempMoveWall.GetCenterLine().GetMidPoint();
                var distFromLn = surface.DistanceXY(movingWallPt);
                var distFromLn2 = surface2.DistanceXY(movingWallPt);
                return distFromLn > distFromLn2;
            }

            return false;
        }

        /// <summary>
        /// For multi-op it first copies InterRealDoc into the primitive's own document keeping IDs,
        /// then cleans the level, updates wall objects and flooring, and runs the algorithm and
        /// grouping updates when the dimension flag is on.
        /// </summary>
        public void ConfirmMeasurement(SktID levelId)
        {
            if (IsMultiOp && InterRealDoc != null)
            {
                _doc.CopyFromExcludeViewsKeepIDs(InterRealDoc);
            }

            var level = _doc.GetLevelByID(levelId);
            if (level != null)
            {
                level.Cleanup();
                UpdateWallObjects(level);
            }

            _doc.SetModified(true);
            _doc.UpdateFlooring();

            if (_updateDimFlag)
            {
                new UpdateAlgorithmProcessor().Process(_doc);
                new UpdateGroupingProcessor().Process(_doc);
                UIExchangeFromSketch();

            }
        }

        /// <summary>
        /// For multi-op wall moves it drives the drag by repeated DragTo calls until the
        /// measurement matches newValue, for at most 10 steps; other event types use
        /// UpdateMeasurementOrig. Each step moves along the measured wall's base line by the
        /// remaining difference: at 12 and asked for 15 it drags 3, re-measures, and stops once the
        /// value matches or a step is rejected.
        /// </summary>
        public override bool UpdateMeasurement(View view, Measurement pMsr, double newValue, bool is3D, bool trial)
        {
            if (_ehType != SKT_EH_TYPE_ID.SKT_EH_MULTI_OP_WM)
            {
                return UpdateMeasurementOrig(view, pMsr, newValue, is3D);
            }

            PointD movePoint = PointD.Origin;
            var prevMove = _currMvVect;

            // Only editable, non-static linear measurements of walls that are not free-standing
            // can drive a move.
            if (tempLev == null || pMsr.GetMsrType() != SKT_MSR_TYPE.MMT_LINEAR || pMsr.IsStatic() ||
                !pMsr.IsEditable() || pMsr.GetObj() == null || ((Wall)pMsr.GetObj()).IsFreeStanding())
            {
                return false;
            }


            var msrWall = tempLev.GetByID<Wall>(((Wall)pMsr.GetObj()).ID);
            if (msrWall == null)
            {
                return false;
            }

            var level = RealDoc.GetByID<Level>(view.LevelID);
            var newWall = GetNewConnectedWall(level, msrWall);
            var orig = ((LinearMeasurement)pMsr).GetOrientation();
            var msrType = (MSR_TYPE)pMsr.GetID();
            if (newWall != null)
            {
                new LinearMeasurement(newWall, msrType, _tempDoc).SetOrientation(orig);
            }

            var measure = new LinearMeasurement(msrWall, msrType, _tempDoc);
            measure.SetOrientation(orig);
            // Check if we need to increase or decrease the measuring point
            bool increase;
            // When the typed value equals the original, the direction kept in IncreaseMsr is
            // reused.
            if (!newValue.EQ(MultiOpOrigMsr))
            {
                increase = newValue > MultiOpOrigMsr;
            }
            else
            {
                increase = IncreaseMsr;
            }

            var wP0 = msrWall.GetBaseLineEndPoint(0);
            var wP1 = msrWall.GetBaseLineEndPoint(1);
            var wModVec = PointD.NormalizedVector(wP0, wP1);
            // A measurement with orientation -1 runs from the wall's far end, so the step
            // direction is reversed.
            if (measure.GetOrientation() == -1)
            {
                wModVec = -wModVec;
            }

            // Restarts the drag at _currentPoint; the range is rebuilt and the step sum restarts
            // for this update.
            BeginDrag(view, ref _currentPoint);

            // Because of added granularity of snap=0, we need to do a few drags.
            // Disable grid snapping and allow more retries
            var saveSnapGrid = RealDoc.DocPrefs.SnapGrid;
            RealDoc.DocPrefs.SnapGrid = false;
            _bDisableSnapping = true;
            // Measuring interior- or exterior-direction wall will have a half-thickness as a margin of error
            var wallThickness = DimDefs.DefaultWallThickness;
            if (_tempMoveWall != null)
            {
                wallThickness = _tempMoveWall.Thickness;
            }
            var wallHalfThickness = wallThickness * 0.5d;
            for (int i = 0; i < 10; i++)
            {
                PointD prevDrag = _currMvVect;
                // Get the amount of msr change
                double currMsrmt = 0;
                if (newWall == null)
                {
                    currMsrmt = measure.GetValue(false);
                }
                else
                {
                    // With a joined new wall, increasing uses the whole run, less the full wall
                    // thickness for an exterior measurement across an overlapping new wall;
                    // decreasing counts only the measured wall, less half the thickness in that
                    // case.
                    currMsrmt = GetNewMeasrementValues(msrWall, newWall, msrType, out var msrWallMsr, out var newWallMsr, out _, out _);
                    bool isOverlappingExteriorMsr = IsMultiOp && newWallMsr > 0 && IsMsrExterior(pMsr);
                    if (increase)
                    {
                        if (isOverlappingExteriorMsr)
                        {
                            currMsrmt -= wallThickness;
                        }
                    }
                    else
                    {
                        currMsrmt = msrWallMsr;
                        if (isOverlappingExteriorMsr)
                        {
                            currMsrmt -= wallHalfThickness;
                        }
                    }
                }

                // Remaining difference along the wall: asked for 15 at 12 gives a drag of 3 in
                // wModVec's direction.
                var newDrag = wModVec * (newValue - currMsrmt);
                movePoint = _currentPoint + _currMvVect + newDrag;
                DragTo(view, ref movePoint);

                // Get the new measurement
                if (newWall == null)
                {
                    currMsrmt = measure.GetValue(false);
                }
                else
                {
                    currMsrmt = GetNewMeasrementValues(msrWall, newWall, msrType, out var msrWallMsr, out var newWallMsr, out _, out _);
                    bool isOverlappingExteriorMsr = IsMultiOp && newWallMsr > 0 && IsMsrExterior(pMsr);
                    if (increase)
                    {
                        if (isOverlappingExteriorMsr)
                        {
                            currMsrmt -= wallThickness;
                        }
                    }
                    else
                    {
                        currMsrmt = msrWallMsr;
                        if (isOverlappingExteriorMsr)
                        {
                            currMsrmt -= wallHalfThickness;
                        }
                    }
                }
                // A trial that went past a vertex raises the counter and gives false once it
                // exceeds 5; otherwise the handler receives the requested and reached values, the
                // counter returns to zero and the update reports true.
                if (trial && IsPastVertex() && ResetEditPrim != null)
                {
                    UpdateMsrLoops++;
                    if (UpdateMsrLoops > 5) // If more than 5 loops have occured, then exit out. Do not rerun command
                    {
                        return false;
                    }
                    ResetEditPrim(newValue, currMsrmt);
                    UpdateMsrLoops = 0;
                    return true;
                }
                // Stops when a step was rejected, leaving _currMvVect unchanged, or when the value
                // is reached.
                if (_currMvVect == prevDrag || currMsrmt.EQ(newValue))
                {
                    break;
                }
            }

            // A trial ends here without touching the level.
            EndDrag(view, ref movePoint, trial);
            if (trial)
            {
                return true;
            }

            level.Cleanup();
            UpdateWallObjects(level);
            RealDoc.SetModified(true);
            RealDoc.UpdateFlooring();
            if (_updateDimFlag)
            {
                new UpdateAlgorithmProcessor().Process(RealDoc);
                new UpdateGroupingProcessor().Process(RealDoc);
                UIExchangeFromSketch();
            }
            RealDoc.DocPrefs.SnapGrid = saveSnapGrid;
            _bDisableSnapping = false;

            // True when the value was reached, or when the accumulated move ended equal to what it
            // was before the call.
            return _currMvVect == prevMove || measure.GetValue(false).EQ(newValue);
        }

        /// <summary>
        /// Same loop for other event types, stepping by newValue minus the current measured value.
        /// When an earlier update hit the maximum, values above MaxMsrmentVal return true with no
        /// move, and a smaller value clears that cap.
        /// </summary>
        private bool UpdateMeasurementOrig(View view, Measurement pMsr, double newValue, bool is3D)
        {
            PointD movePoint = PointD.Origin;
            var prevMove = _currMvVect;

            if (pMsr.GetMsrType() != SKT_MSR_TYPE.MMT_LINEAR || pMsr.IsStatic() || !pMsr.IsEditable() ||
                pMsr.GetObj() == null || tempLev == null || ((Wall)pMsr.GetObj()).IsFreeStanding())
            {
                return false;
            }

            var msrWall = tempLev.GetByID<Wall>(((Wall)pMsr.GetObj()).ID);
            if (msrWall == null)
            {
                return false;
            }

            if (ReachMaxMsrment)
            {
                if (newValue > MaxMsrmentVal)
                {
                    return true;
                }
                ReachMaxMsrment = false;
                MaxMsrmentVal = 0;
            }

            var measure = new LinearMeasurement(msrWall, (MSR_TYPE)pMsr.GetID(), _tempDoc);
            measure.SetOrientation(((LinearMeasurement)pMsr).GetOrientation());

            var wP0 = msrWall.GetBaseLineEndPoint(0);
            var wP1 = msrWall.GetBaseLineEndPoint(1);
            var wModVec = PointD.NormalizedVector(wP0, wP1);
            if (measure.GetOrientation() == -1)
            {
                wModVec = -wModVec;
            }

            BeginDrag(view, ref _currentPoint);

            // Because of added granularity of snap=0, we need to do a few drags.
            // Disable grid snapping and allow more retries
            var saveSnapGrid = RealDoc.DocPrefs.SnapGrid;
            RealDoc.DocPrefs.SnapGrid = false;
            _bDisableSnapping = true;
            for (int i = 0; i < 10; i++)
            {
                PointD prevDrag = _currMvVect;
                PointD newDrag = wModVec * (newValue - measure.GetValue(false));
                movePoint = _currentPoint + _currMvVect + newDrag;
                DragTo(view, ref movePoint);
                if (_currMvVect == prevDrag || measure.GetValue(false).EQ(newValue))
                {
                    break;
                }
            }
            EndDrag(view, ref movePoint);

            var level = RealDoc.GetByID<Level>(view.LevelID);
            level.Cleanup();
            UpdateWallObjects(level);

            RealDoc.SetModified(true);
            RealDoc.UpdateFlooring();
            if (_updateDimFlag)
            {
                new UpdateAlgorithmProcessor().Process(RealDoc);
                new UpdateGroupingProcessor().Process(_doc);
                UIExchangeFromSketch();
            }
            RealDoc.DocPrefs.SnapGrid = saveSnapGrid;
            _bDisableSnapping = false;
            return _currMvVect == prevMove || measure.GetValue(false).EQ(newValue);
        }

		/// <summary>
		/// Refuses the move when an end vertex is missing from the temp level, when an end joins
		/// exactly two distinct non-zero-length walls whose normals are parallel or opposite, or
		/// when CanWallMoveProcessor rejects the move wall.
		/// </summary>
		private bool WallCheck()
		{
			var level = TempLev;

			for (var i = 0; i < 2; i++)
			{
                var tempDoc = !IsMultiOp && _ehType == SKT_EH_TYPE_ID.SKT_EH_MULTI_OP_WM ? _doc : InterRealDoc;
                var vertId = _compWall.GetVertexID(i, tempDoc);
                var vert = level.GetByID<LevelVertex>(vertId);
                if (vert == null)
                {
                    return false;
                }

				if (vert.Count == 2)
				{
					var wall1 = level.GetByID<Wall>(vert.GetWallID(0));
					var wall2 = level.GetByID<Wall>(vert.GetWallID(1));
					var w1n = wall1.GetNormal();
					var w2n = wall2.GetNormal();
					var dp = w1n.DotProduct(w2n);
				    if (wall1 != wall2 && !wall1.IsZeroLength() && !wall2.IsZeroLength())
                    {
                        // A dot product of at least 0.99995 in absolute value counts as parallel
                        // or opposite normals.
                        if (dp >= 0.99995 || dp <= -0.99995)
                        {
                            return false;
                        }
                    }
				}
			}

            // check to see if any original vertices are locked, if so, then these walls cannot move
            if (new CanWallMoveProcessor(_moveWallID).Process(RealDoc) == ResultCodes.RC_OK)
            {
                return true;
            }

            return false;
		}


        private void MoveVertices(View view, PointD moveVec)
        {
            MoveVertices(view, moveVec, false);
        }

        /// <summary>
        /// Moves every vertex by the same vector, then refreshes wall surfaces in the temp document
        /// and the objects on each composite segment that still exists in RealDoc. revert passes
        /// through to the vertices when a rejected step is being undone.
        /// </summary>
        private void MoveVertices(View view, PointD moveVec, bool revert)
        {
            _v1.MoveWM(view, moveVec, revert);
            _v2.MoveWM(view, moveVec, revert);
			var count = _otherVs.Count;

			for (var i = 0; i < count; i++)
			{
				_otherVs[i].MoveWM(view, moveVec, revert);
			}

			// update the wall surfaces after the vertex movement
			new UpdateWallSurfacesProcessor(false).Process(_tempDoc);

			// update the wall geometry for all walls that were moved
			for (var i = 0; i < _compWall.WallCount; i++)
			{
				var wid = _compWall.GetWallSegID(i);
				var orgWall = RealDoc.GetByID<Wall>(wid);
				if (orgWall != null)
				{
					new UpdateWallObjectsProcessor(wid).Process(_tempDoc);
				}
			}
		}

        /// <summary>
        /// Moves each end vertex onto its merge intersection when it is off by more than 1e-6; the
        /// 1e-6 is the tolerance IsZero uses.
        /// </summary>
        private void CleanUpVerts(View view, PointD mergeIntersect1, PointD mergeIntersect2, bool revert = false)
        {
            //Compare the current vertices with the merge candidate's original endpoints- if they don't precisely match then move them.
            var v0Move = mergeIntersect1 - _v1.Point;
            if (!(v0Move).IsZero(1e-6))
            {
                _v1.MoveWM(view, v0Move, revert);
            }

            var v1Move = mergeIntersect2 - _v2.Point;
            if (!(v1Move).IsZero(1e-6))
            {
                _v2.MoveWM(view, v1Move, revert);
            }
        }

        /// <summary>
        /// Tries snap targets on the step and keeps the one whose snapped step is shortest,
        /// returning its type, or None with the step left unchanged. A target type is skipped when
        /// the last step that snapped to it was rejected on a range end. Returns None at once while
        /// snapping is disabled.
        /// </summary>
        TypeID SnapToLevelSnapLine(View view, SktID wallID, ref PointD actualMoveVec, double snapDist)
        {
            if (_bDisableSnapping)
            {
                return TypeID.None;
            }

			var wall = _tempDoc.GetByID<Wall>(wallID);

			StdRoof2s roofs = new StdRoof2s();
			Polygons underStructureUSPolys = new Polygons();
			ExteriorSurfaces exSurfaces = new ExteriorSurfaces();

            var isAxo = view.Type == View.ViewType.Camera;
			var retTyp = TypeID.None;
            // Smallest snapped step length so far; a later target replaces the current choice only
            // with a strictly shorter step.
            var minn = Double.MaxValue;
            var retMove = PointD.Error;

            if (!_prevNonWallSnapVetoed || _prevSnapType != TypeID.SnapLine) 
            {
                var snapLines = RealDoc.GetSnapLines();
                var temp = actualMoveVec;

                if (wall.SnapVectorToSnapLine(ref temp, snapLines, snapDist))
                {
                    var m = temp.Magnitude;
                    if (m < minn)
                    {
                        minn = m;
                        retMove = temp;
                        retTyp = TypeID.SnapLine;
                    }
                } 
            }

			if (roofs.Count > 0)
			{
                if (!_prevNonWallSnapVetoed || _prevSnapType != TypeID.StdRoof2) 
                {
                    foreach (var roof in roofs)
		    		{
		    			var underStructureUSPoly = new Polygon();
		    			roof.GetUSPoly(underStructureUSPoly);
		    			underStructureUSPolys.Add(underStructureUSPoly);
		    		}

		    		var temp = actualMoveVec;
		    		if (wall.SnapVectorToRoofUnderstructure(ref temp, underStructureUSPolys, snapDist))
		    		{
		    			var m = temp.Magnitude;
		    			if (m < minn)
		    			{
		    				minn = m;
		    				retMove = temp;
		    				retTyp = TypeID.StdRoof2;
		    			}
		    		}
                }
			}

            if (!_prevNonWallSnapVetoed || _prevSnapType != TypeID.Level) 
            {
                // Snapping to exterior surfaces next
                foreach (var lev in view.GetVisibleLevels())
                {
                    roofs.AddRange(lev.ChildrenOfType<StdRoof2>());

                    // Only exterior levels contribute exterior surfaces for the snap below.
                    if (lev.IsExteriorLevel)
                    {
                        exSurfaces.AddRange(lev.GetExteriorSurfaces());
                    }
                }

                if (exSurfaces.Count > 0)
                {
                    var temp = actualMoveVec;
                    if (wall.SnapVectorToExteriorSurfaces(ref temp, exSurfaces, snapDist, isAxo))
                    {
                        var m = temp.Magnitude;
                        if (m < minn)
                        {
                            minn = m;
                            retMove = temp;
                            retTyp = TypeID.Level;
                        }
                    }
                }
            }

            // Error means no target snapped.
            if (!retMove.IsError())
            {
                actualMoveVec = retMove;
            }

            return retTyp;
        }

		/// <summary>
		/// True when any candidate is a free-standing wall with a valid room on side 0.
		/// </summary>
		private static bool IsFreeWallMerge(MergeInfo pMergeInfo)
		{
			// free walls in rooms don't merge if it creates more than 4 rows and columns
			foreach (var mc in pMergeInfo.candidates)
			{
				if (mc.candWall.IsFreeStanding() && mc.candWall.Room0.IsValid())
				{
					return true;
				}
			}

			return false;
		}

        /// <summary>
        /// Runs UpdateWallObjectsProcessor on RealDoc for each wall ID that EndDrag recorded,
        /// passing the final move direction.
        /// </summary>
        public void UpdateWallObjects(Level pLevel)
        {
            foreach (var wallID in _affectedWallIDs)
            {
                new UpdateWallObjectsProcessor(wallID, null, _finalVect).Process(RealDoc);
            }
        }

		/// <summary>
		/// With grid snapping off there is never an orthogonal constraint; otherwise the base
		/// primitive decides.
		/// </summary>
		public override bool IsOrthoConstrain()
		{
            if (!RealDoc.DocPrefs.SnapGrid)
            {
                return false;
            }

			return base.IsOrthoConstrain();
		}


		/// <summary>
		/// True when the last CalculateMoveVector call held the wall at a range end after an
		/// overshoot, and no merge has cleared it since.
		/// </summary>
		public bool IsPastVertex()
		{
			return SktMath.IsFlagOn(_flags, FLAGS_PASTVERTEX);
		}


		/// <summary>
		/// Overshoot distance used by CalculateMoveVector outside multi-op wall moves.
		/// </summary>
		public double DragPastVertDist
		{
			get => _minDragPastVert;
		    set => _minDragPastVert = value;
		}


		/// <summary>
		/// Raw access to the FLAGS_ bit field; setting it replaces every bit at once.
		/// </summary>
		public uint Flags
		{
            get => _flags;
		    set => _flags = value;
		}

		public void SetStatusFlag(uint flag)
		{
			SktMath.SetFlag(ref _flags, flag);
		}

		public void ClrStatusFlag(uint flag)
		{
			SktMath.ClearFlag(ref _flags, flag);
		}

		/// <summary>
		/// Drag start point; CalculateMoveVector measures from it and UpdateMeasurement restarts
		/// the drag there.
		/// </summary>
		public PointD CurrentPoint
		{
            get => _currentPoint;
		    set => _currentPoint = value;
		}

		/// <summary>
		/// The temp document that the drag edits and DisplayDrag draws.
		/// </summary>
		public Document GetTempDoc()
		{
			return _tempDoc;
		}
	}
}
