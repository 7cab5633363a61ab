using System;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using Sketch.Interface.Extras;

// ReSharper disable InheritdocConsiderUsage

namespace Sketch.Busi
{
    #region WallMoveArc

    /// <summary>
    /// Edit that drags a curved wall's control point along the wall normal. Work happens on a
    /// temporary copy, and the result is written back to the real wall in EndDrag.
    /// </summary>
    [Serializable()]
    public class WallMoveArc : EditPrimitive
    {
        // The view display bit for machine (not sketchy) drawing that DisplayDrag turns on for the
        // preview. Its value stands nowhere in the tree: it takes the view word's bit that only the
        // preferences set and no other code reads (bit 30, DisplayFlags.cs).
        private const uint MACHINE_DISPLAY = 1u << 30;
        WALL_ARC_STATUS _arcStatus;

        /// <summary>
        /// This is the inital point where the user indicated to start editing.
        /// </summary>
        PointD _beginPoint;
        /// <summary>
        /// This is the current point of the edit in progress. It is where the cursor currently is.
        /// </summary>
        PointD _currentPoint;
        /// <summary>
        /// Vector Movement between DragTo calls.
        /// </summary>
        PointD _currMvVect;
        /// <summary>
        /// The ID for the temp document level.
        /// </summary>
        SktID _tempCtrID;

        SktID _moveWallID;
        Wall _tempMoveWall;
        PointD _wallNormal;
        PointD _finalVect;

        #region Constructor(s)

        public WallMoveArc(Document doc) : base(SKT_EP_TYPE.SKT_EPT_WALL_ARC, doc)
        {
            _arcStatus = WALL_ARC_STATUS.WAS_NOT_STARTED;
            _tempCtrID = SktID.None;
            _moveWallID = SktID.None;
        }

        #endregion

        #region Public Methods

        public override void BeginDrag(View view, ref PointD point)
        {
            _beginPoint = point;
            _currentPoint = point;
            _currMvVect = PointD.Origin;
            _tempDoc.GetValidateInfo();
            _arcStatus = WALL_ARC_STATUS.WAS_DRAGGING;
        }

        public override void DragTo(View view, ref PointD point)
        {
            // Nothing moves until BeginDrag has run and SetArcWall has supplied the temporary
            // wall.
            if(_arcStatus < WALL_ARC_STATUS.WAS_DRAGGING || _tempMoveWall == null)
                return;

            PointD mvVect = CalculateMoveVector(point);
            ValidateInfo vi = _tempDoc.GetValidateInfo();
            vi?.SetValidateFlags(ValidateInfo.VALIDATE_FLAGS.VAL_DO_EXTRA_ARCWALL_TEST);

            // We reload the wall based on its ID just in case a change made within the validation process caused it to be deleted or replaced.
            _tempMoveWall = _tempDoc.GetByID<Wall>(_tempMoveWall.ID);
            if(_tempMoveWall == null)
                return;
            SktID tempID = _tempCtrID;
            SktID levelID = view.LevelID;

            // Opening checks are cleared because the openings are moved along with the arc after
            // validation passes.
            ClearValidateFlags(ValidationFlags.ALL_OPENINGS);

            Arc origArc = new Arc();
            bool oldConcave = false;
            bool any = false;
            if(_tempMoveWall.IsArcedWall)
            {
                // The arc and concavity are captured before the move so MoveWallOpenings can map
                // openings from the old curve onto the new one.
                origArc = _tempMoveWall.GetArcInfo();
                oldConcave = _tempMoveWall.IsArcConcave();
                any = true;
            }
            
            PointD other;

            // If the wall is arced we dont want it in concave or convex arcs.
            // But we do want it if its concave or convex with an invisible circle.
            if(_tempMoveWall.IsArcedWallIncludeDegenerate)
            {
                Level currLevel = _doc.GetByID<Level>(levelID);
                // Arced walls on a deck cannot be dragged, and the move is abandoned before
                // anything changes.
                if(_tempMoveWall.IsArcWallOnDeck(currLevel))
                    return;
            }

            _currentPoint = _tempMoveWall.ArcCntrlPt + mvVect;
            _tempMoveWall.ArcCntrlPt = _currentPoint;
            // The snap offset is folded into mvVect, so a failed validation below undoes the snap
            // along with the drag.
            if(_doc.DocPrefs.SnapGrid && SnapToTangentWall(_tempMoveWall, out other))
            {
                mvVect += other;
                _currentPoint += other;
                _tempMoveWall.ArcCntrlPt = _currentPoint;
            }

            // After we have ran our math we then will run the validation process
            SetValidateFlags(ValidationFlags.CHECK_WALL_ARC_OFFSET);
            SetValidateFlags(ValidationFlags.CHECK_OBJECT_INTERSECTION);
            if(DoValidation(_doc, _tempDoc, tempID, levelID, view, mvVect, false))
            {
                // Validation failed, so the control point goes back to where it was before this
                // step and _currMvVect is left unchanged.
                _currentPoint -= mvVect;
                _tempMoveWall.ArcCntrlPt = _currentPoint;
                return;
            }

            // _currMvVect accumulates only the accepted moves, and EndDrag applies that total to
            // the real wall.
            _currMvVect += mvVect;
            if(any)
                WallBase.MoveWallOpenings(_tempMoveWall, ref origArc, oldConcave);
            _measurements.Update();
        }

        public override bool EndDrag(View view, ref PointD point)
        {
            if(_arcStatus < WALL_ARC_STATUS.WAS_DRAGGING)
                return false;

            PointD mvVect = CalculateMoveVector(point);
            // A last non-zero movement is applied first, so the released point is taken into
            // account.
            if(!mvVect.X.EQ0() || !mvVect.Y.EQ0())
                DragTo(view, ref point);

            // Recalculate the final vector.
            _finalVect = PointD.NormalizedVector(_beginPoint, _currentPoint);
            // A net movement of zero leaves the document untouched.
            if(_finalVect.IsZero())
                return false;

            // Update moveWall with the new value.
            Wall modWall = _doc.GetByID<Wall>(_moveWallID); // Grab the wall so that we dont dirty the old one.
            // The real wall is offset by the accepted total. Its openings are replaced by fresh-ID
            // clones of the temporary wall's openings.
            PointD finalwallVect = modWall.ArcCntrlPt + _currMvVect;
            modWall.ArcCntrlPt = finalwallVect;
            modWall.DeleteOpenings();
            foreach(WallOpening open in _tempMoveWall.GetWallOpenings())
            {
                WallOpening newOp = open.CloneWithNewIDs<WallOpening>();
                newOp.MoveUnder(modWall);
            }

            modWall.Dirty = true;
            return true;
        }

        public override bool UpdateMeasurement(View view, Measurement pMsr, double newValue, bool is3D, bool trial)
        {
            PointD finalVect = PointD.Origin;
            // The total before the edit is kept so the method can tell whether the measurement
            // change moved anything.
            PointD origTotalVect = _currMvVect;

            if(pMsr.GetMsrType() != SKT_MSR_TYPE.MMT_LINEAR ||
                pMsr.IsStatic() ||
                !pMsr.IsEditable() ||
                pMsr.GetObj() == null)
                return false;

            Wall inWall = tempLev.GetByID<Wall>(((Wall)pMsr.GetObj()).ID);
            if(inWall == null)
                return false;

            // Make a copy of the original measurement, so that we can adjust
            // it to our needs.
            LinearMeasurement wallMsr = new LinearMeasurement(inWall, (MSR_TYPE)(int)pMsr.GetID(), _tempDoc);
            wallMsr.SetOrientation(((LinearMeasurement)pMsr).GetOrientation());
            PointD wallNormal;

            // If the walls height is non zero it's a curved wall.
            // If its a curved wall we calculate its normal different.
            if(SktMath.DoubleGT(inWall.ArcHeight, 0))
            {
                PointD A = inWall.GetBaseLineEndPoint(0);
                PointD B = inWall.GetBaseLineEndPoint(1);
                PointD mp = PointD.GetMidPointXY(A, B);
                PointD ctrlMp = inWall.ArcCntrlPt;
                wallNormal = PointD.NormalizedVector(mp, ctrlMp);
            }
            else
            {
                // A straight wall's normal is negated so that a positive measurement change bends
                // it the same way a curved wall's arc does.
                wallNormal = -inWall.GetNormal();
            }

            BeginDrag(view, ref _currentPoint);

            // Snapping causes an infinte loop so we need to turn it off for the loop and make sure we turn it back on.
            bool old = _doc.DocPrefs.SnapGrid;
            _doc.DocPrefs.SnapGrid = false;

            // The method iterates because validation or rejection can stop the wall from reaching
            // the typed value. It stops after 10 tries, when nothing moved, or once the value
            // matches.
            for(int i = 0; i < 10; i++)
            {
                PointD oldMvVect = _currMvVect;

                // For example, a measured 30 with a typed 36 moves the point 6 units along the
                // normal.
                PointD msrTotalVect = wallNormal * (newValue - wallMsr.GetValue(is3D));
                finalVect = _currentPoint + msrTotalVect;
                DragTo(view, ref finalVect);
                if(_currMvVect == oldMvVect || wallMsr.GetValue(is3D).EQ(newValue))
                    break;
            }

            EndDrag(view, ref finalVect);
            _doc.GetByID<Level>(view.LevelID).Cleanup();
            _doc.SetModified(true);
            _doc.UpdateFlooring();
            if(_updateDimFlag)
            {
                (new UpdateAlgorithmProcessor()).Process(_doc);
                (new UpdateGroupingProcessor(null)).Process(_doc);
                UIExchangeFromSketch();
            }
            // Snapping is restored only here, so an exception inside the loop would leave it
            // switched off.
            _doc.DocPrefs.SnapGrid = old;
            if(_currMvVect != origTotalVect)
                return true;
            return false;
        }

        public override void DisplayDrag(DisplayParams dp)
        {
            if(_tempDoc != null)
            {
                if(dp.view.Type == View.ViewType.Camera)
                {
                    // Check if the display flag for machine is enabled:
                    if(!dp.view.IsDisplayFlagOn(MACHINE_DISPLAY))
                    {
                        // Reroute through a temporary Machine display
                        dp.view.SetDisplayFlag(MACHINE_DISPLAY, true);
                        _tempDoc.CameraDisplay(dp);
                        dp.view.SetDisplayFlag(MACHINE_DISPLAY, false);
                    }
                    else
                    {
                        _tempDoc.CameraDisplay(dp);
                    }
                }
                else
                {
                    _tempDoc.PlanDisplay(dp);
                }
            }
        }

        #endregion

        #region Setters and Getters

        /// <summary>
        /// Only the component of the cursor movement along the wall normal is kept. For example,
        /// with normal (0,1), a cursor move of (3,4) gives (0,4).
        /// </summary>
        public PointD CalculateMoveVector(PointD point)
        {
            PointD diff = point - _currentPoint;
            PointD normal = _wallNormal;
            double dp = normal.DotProduct(diff);
            return normal * dp;
        }

        public bool SetArcWall(SktID wallID, PointD initVect)
        {
            Wall modWall = _doc.GetByID<Wall>(wallID);
            if(modWall == null)
                return false;

            // The wall is cloned with its IDs kept, so the same ID finds the copy in _tempDoc and
            // the original in _doc.
            _tempCtrID = InitTempDoc();

            // Move the copied wall into our controller level
            Level tempLevel = _tempDoc.GetByID<Level>(_tempCtrID);
            Wall newWall = modWall.CloneKeepIDs<Wall>();
            newWall.MoveUnder(tempLevel);

            newWall.SetTempDisplay(true);

            // The drag direction is fixed to the straight wall normal taken at setup.
            _wallNormal = modWall.GetNormal();

            SetTempLev(_tempCtrID);

            _moveWallID = modWall.ID;
            _tempMoveWall = _tempDoc.GetByID<Wall>(modWall.ID);

            Level modLevel = modWall.GetLevel();
            // Rooms on either side are marked as affected so they are rebuilt and shown while
            // dragging.
            modLevel.ExtendAffected(_tempCtrID, modLevel, _tempDoc, affectedRooms, false);
            SktID side0ID = modWall.Room0;
            if(side0ID.IsValid())
            {
                affectedRooms.AppendUnique(side0ID);
                ISORooms.Add(side0ID);
            }

            SktID side1ID = modWall.Room1;
            if(side1ID.IsValid())
            {
                affectedRooms.AppendUnique(side1ID);
                ISORooms.Add(side1ID);
            }
            
            GetMeasurements();

            return true;
        }

        public void GetMeasurements()
        {
            if(_tempDoc == null || _tempMoveWall == null)
                return; //No Data to Work With!

            _measurements.Clear();

            Wall modWall = _tempDoc.GetByID<Wall>(_tempMoveWall.ID);
            LinearMeasurement msr = new LinearMeasurement(modWall, MSR_TYPE.MSR_ARC_HEIGHT, modWall.Document);
            // Only the arc-offset measurement is offered, and it is editable so it can be typed
            // into through UpdateMeasurement.
            msr.SetOrientation(0);
            _measurements.Add(msr);
            _measurements.Update();
            _measurements.SetEditable(true);
        }

        /// <summary>
        ///  This method snaps the walls control point in line with a tangent wall if applicable.
        /// </summary>
        public bool SnapToTangentWall(Wall wall, out PointD snapDiffVec)
        {
            snapDiffVec = PointD.Origin;
            PointD bl0 = wall.GetBaseLineEndPoint(0);
            PointD bl1 = wall.GetBaseLineEndPoint(1);
            // get wall tangent vect for end points. 
            PointD tan0 = -wall.GetWallVertexTangentVec(0); // negate because its point backward down the wall.
            PointD tan1 = -wall.GetWallVertexTangentVec(1);
            PointD tangentVec;
            int w0or1;
            foreach(Level lvl in _tempDoc.GetAllLevels())
            {
                foreach(Wall ww in lvl.GetWalls(true))
                {
                    if(wall.ID == ww.ID)
                        continue;
                    // skip this wallw.
                    tangentVec = PointD.Origin;
                    w0or1 = -1;
                    PointD wwbl0 = ww.GetBaseLineEndPoint(0);
                    PointD wwbl1 = ww.GetBaseLineEndPoint(1);
                    // Each shared endpoint is tested in turn, so when several match, the last
                    // match decides which end and tangent are used.
                    if(bl0.IsEqualByDistanceXY(wwbl0))
                    {
                        w0or1 = 0;
                        tangentVec = tan0;
                    }

                    if(bl0.IsEqualByDistanceXY(wwbl1))
                    {
                        w0or1 = 1;
                        tangentVec = tan0;
                    }

                    if(bl1.IsEqualByDistanceXY(wwbl0))
                    {
                        w0or1 = 0;
                        tangentVec = tan1;
                    }

                    if(bl1.IsEqualByDistanceXY(wwbl1))
                    {
                        w0or1 = 1;
                        tangentVec = tan1;
                    }

                    if(w0or1 == -1)
                        continue;
                    // check tangentVec against wwTangVec. 
                    PointD ww0w1tan = ww.GetWallVertexTangentVec(w0or1);
                    // The snap happens only when the neighbour's tangent at the shared point
                    // nearly matches this wall's tangent (within 0.2), which means the two join
                    // smoothly.
                    if(!tangentVec.IsEqualByDistanceXY(ww0w1tan, 0.2))
                        continue;
                    // make a linear equation. 
                    ww0w1tan = ww0w1tan.RotateXY90() * (wall.GetArcRadius() * 2);
                    PointD ww0w1 = w0or1 == 0 ? wwbl0 : wwbl1;
                    PointD temp = ww0w1 + ww0w1tan;
                    LineSeg tempLine = LineSeg.CreateExtended(ww0w1, temp, wall.GetArcRadius() * 2, 0);
                    PointD wallArcCent = wall.GetArcCenter();
                    PointD wallArcCntrlPt = wall.ArcCntrlPt;
                    LineSeg wallRadSeg = LineSeg.CreateExtended(wallArcCent, wallArcCntrlPt, wall.GetArcRadius() * 2, 0);
                    if(tempLine.IntersectsXY(wallRadSeg, out uint _, out bool _, out PointD sectPt))
                    {
                        double dist0OrDist1 = ww0w1.Distance2D(sectPt); // get distace
                        PointD tanToMove = wallRadSeg.GetVector() * dist0OrDist1;
                        // The snap vector moves the control point onto that intersection, pushed
                        // further along the radius by the distance from the shared point.
                        snapDiffVec = (sectPt + tanToMove) - wallArcCntrlPt; // apply to deltaVec
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

        public PointD CurrentPoint { get => _currentPoint; set => _currentPoint = value; }
    }
    #endregion
}
