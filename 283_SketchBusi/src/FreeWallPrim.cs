using System;
using System.Collections.Generic;
using System.Linq;
using static Sketch.Busi.Snapping;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface.Extras;
using Sketch.Sys;
using static Sketch.Busi.WallIssuesFlags;
using Angle = Sketch.Sys.Angle;
using PointD = Sketch.Sys.PointD;

namespace Sketch.Busi
{
   using System.Diagnostics;
   ////////////////////////////////////////////////////////////////////////////////////

   [Serializable]
   public partial class FreeWallPrim : EditPrimitive
   {
      private const double MIN_FREE_DRAG = 762.0; // 2.5 feet
      protected const double FREE_VERT_SNAP = 1143.0; // 3.75 feet

      // Called the 5 degree rule.  Walls placement normally don't allow for angles below 5 degrees
      private const int MIN_ANGLE = 5;

      // Anything less than this length isn't valid for the creation of a free wall, so don't allow the
      // preview objects to appear.
      private const double MIN_WALL_LENGTH = 127.0; // 5 inches

      protected Level _pLevel;
      protected Wall _pWall;
      protected Wall _startWall;
      protected Wall _endWall;
      protected SktID _startVertID;
      protected SktID _endVertID;
      protected SktID _autocompleteVertID;
      protected bool _isDragging;
      protected bool _startWallset;
      protected bool _endWallset;
      protected Walls _intersectTestWalls;
      protected SktIDs _intersectExcludeWalls;
      protected SktID _intersectStartVertID;
      private bool _keyboardMove;
      private readonly bool _isFence;
      private bool _movingVert;
      private Base _freeFloatingContainer;

      public Sketch.Sys.PointD LastWallEndPointFromArrow { get; private set; }

      public bool UseLastWallEndPointFromArrow { get; set; }

      public bool ArrowKeyWasPressed { get; private set; }

      public bool DragToWasValid;

      private Snapping.SnappingData _snapData;
      private Snapping.SnapOptions _snapCurrentOptions;
      private WallBases _snappableWalls;
      private SnapLines _snappableLines;
      private Sketch.Sys.PointD _snapPt;
      private bool _snapped;
      private Base _snappedObj;
      private Action _undo;

      private AngleArcs AngleArcs = new AngleArcs();

      public bool CreatedRoom { get; private set; }

      public SktID AutoCompleteVertID
      {
         get => _autocompleteVertID;
         // A new value is stored only when the current or the new ID is invalid, so a valid ID
         // cannot be swapped straight for another valid ID.
         private set {  if (!_autocompleteVertID.IsValid() || !value.IsValid()) { _autocompleteVertID = value;
         } }
      }

      public FreeWallPrim(Document pDoc, SktID levelID, bool isFence, Action undo) : base(SKT_EP_TYPE.SKT_EPT_WALL_MOVE, pDoc)
      {
         _pLevel = _doc.GetByID<Level>(levelID);
         _isFence = isFence;
         _undo = undo;
         _autocompleteVertID = default(SktID);
         CreatedRoom = false;
         Initialize();
      }

      public virtual void Initialize()
      {
         UseSnapPoints = true;
         UseAngleSnaps = true;
         _isDragging = false;
         _startVertID = default(SktID);
         _endVertID = default(SktID);
         _pWall = null;
         _endWallset = false;
         _startWallset = false;
         _keyboardMove = false;
         _freeFloatingContainer = null;

         // create temporary walls for testing
         var cont = _pLevel.Manager.CreateTempContainer();
         _startWall = cont.CreateObject<Wall>(_isFence ? TypeID.Fence : TypeID.Wall);
         _endWall = cont.CreateObject<Wall>(_isFence ? TypeID.Fence : TypeID.Wall);

         InitializeSnappables();
      }

      public bool UseSnapPoints { get; set; }

      public bool UseAngleSnaps { get; set; }

      public bool IsDragging()
      {
         return _isDragging;
      }

      public Wall Wall
      {
         get
         {
            return _pWall;
         }
         // Setting the wall also removes it from the snap candidates, so the wall is never snapped
         // to itself.
         set { _pWall = value; RemoveDraggingWallFromSnapCandidates(); }
      }

      public bool IsFence => _isFence;

      public bool MovingVert { get => _movingVert; set => _movingVert = value; }

      public void SetStartWall(Wall pWall)
      {
         // Barrier walls are not copied into the start wall.
         if (!pWall.IsA(TypeID.Fence)) { _startWall.CopyFromKeepIDs(pWall); }
         // The flag is set even for a barrier wall, whose data is not copied.
         _startWallset = true;
      }

      public void SetEndWall(Wall pWall)
      {
         _endWall.CopyFromKeepIDs(pWall); _endWallset = true;
      }

      public void SetArrowKeyPressed()
      {
         // A second press makes the next measurement edit start from the end point of the previous
         // wall.
         if (ArrowKeyWasPressed) { UseLastWallEndPointFromArrow = true; }
         ArrowKeyWasPressed = true;
      }

      public SktID StartVertID
      {
         get
         {
            return _startVertID;
         }

         set
         {
            _startVertID = value;
         }
      }

      public SktID EndVertID
      {
         get
         {
            return _endVertID;
         }

         set
         {
            _endVertID = value;
         }
      }

      public Sketch.Sys.PointD GetStartPoint()
      {
         // The start point is the wall end that matches the start vertex, or Origin when there is
         // no wall.
         return _pWall?.GetBaseLineEndPoint(_pWall.GetEnd(_startVertID)) ?? Sketch.Sys.PointD.Origin;
      }

      public Sketch.Sys.PointD GetEndPoint()
      {
         return _pWall?.GetBaseLineEndPoint(_pWall.GetOtherEnd(_startVertID)) ?? Sketch.Sys.PointD.Origin;
      }

      public bool GetAutoCompletePoint(bool setSnap, out Sys.PointD pt)
      {
         // Get the auto complete point
         if (AutoCompleteVertID.IsValid() && _pLevel != null)
         {
            var vert = _pLevel.GetByID<LevelVertex>(AutoCompleteVertID);
            if (vert != null)
            {
               pt = vert.Point;
               if (setSnap) { _snapped = true; _snappedObj = vert; }

               return true;
            }
         }

         pt = Sys.PointD.Origin;
         return false;
      }

      public void SetKeyboardMove(bool keyboardMove)
      {
         _keyboardMove = keyboardMove;
      }

      protected LevelVertex DragFromVertex(Base pBase, SktID oldVertID, ref Sketch.Sys.PointD startPoint, ref double thickness)
      {
          LevelVertex v = (LevelVertex)pBase;
          // The vertex made for the start is deleted, and the wall starts from the existing
          // vertex.
          _pLevel.DeleteByID(oldVertID);
          startPoint = v.Point;
          _startVertID = v.ID;

          return v;
      }

      protected bool DragFromWall(Base pBase, LevelVertex vert, ref Sketch.Sys.PointD startPoint, ref double thickness)
      {
         // Do nothing if the vertex is not in a wall
         Wall pWall = pBase as Wall;
         if (pWall == null) { return false; }
         SetStartWall(pWall);

         // Update the location of the wall center to make sure it's at the plane
         pWall.GetSnap(startPoint, out startPoint);
         vert.Point = startPoint;
          
          // BreakWall can return false because it doesn't like the point chosen for the break.
          // The caller then removes the new objects.
         return BreakWall(pWall, vert, startPoint);
      }

      public bool DragTo_Old(ref Sketch.Sys.PointD currPoint)
      {
         return DragTo_Old(ref currPoint, true);
      }

      public virtual bool DragTo_Old(ref Sketch.Sys.PointD currPoint, bool doValidation)
      {
         // This method returns true if the dragging succeeds
         if (_pWall == null) return false;

         LevelVertex v = _pLevel.GetByID<LevelVertex>(_endVertID);
         if (v == null) { return false; }

         // We hit a fence through a room
         if (IsFence && IsFenceThroughRoom(currPoint)) { return false; }

         // We're still dragging
         _isDragging = true;

         // Constrain it if we need to
         if (IsOrthoConstrain()) { SnapToStdAngle(ref currPoint); }

         // Update the wall and vertex
         _pWall.SetEnd(_endVertID, currPoint);
         v.Point = currPoint;
         UpdateSurfaces(_pWall);

         // Do all alterations if we are supposed to
         if (doValidation && !(DoValidation_Old(ref currPoint, v))) { return false; }

         // Update measurements
         _measurements.Update();

         return true;
      }

      private void InitializeSnappables()
      {
         // Collect a list of elements to snap to
         var doc = _pLevel.Document;
         _snappableWalls = new WallBases(_pLevel.ChildrenOfType<WallBase>());
         _snappableLines = new SnapLines(doc.GetSnapLines());
         RemoveDraggingWallFromSnapCandidates();
      }

      private void RemoveDraggingWallFromSnapCandidates()
      {
         // Draggin wall should not be in the snap candidates
         if (_pWall == null || _snappableWalls == null) { return; }

         var id = _pWall.ID;
         for (var i = 0; i < _snappableWalls.Count; ++i)
         {
            var wall = _snappableWalls[i];
            if (id == wall.ID)
            {
               _snappableWalls.RemoveAt(i);
               break;
            }
         }
      }

      private bool DoValidation_Old(ref Sketch.Sys.PointD currPoint, LevelVertex endVert)
      {
         if (endVert == null) return false;

         // Determine if the current point will cause a wall overlap.  If it does the endpoint will
         // be moved to an acceptable point.
         // Get the dragging wall's info
         var endR = _pWall.GetEnd(_startVertID);
         var wallid = _pWall.ID;
         var partnerPt = _pWall.GetBaseLineEndPoint(endR);
         var boundaryPt1 = _pWall.GetBaseLineEndPoint(endR.Other());
         LineSeg v0 = _pWall.GetSurfaceLine(0);
         LineSeg v1 = _pWall.GetSurfaceLine(1);
         LineSeg baseSeg = new LineSeg(partnerPt, boundaryPt1);
         double seglen = partnerPt.Distance2D(boundaryPt1);
         // Compare the current point with all other walls on this level
         foreach (var aWall in _pLevel.GetWalls(true))
         {
            if (aWall.ID != wallid)
            {
               // A point snaps onto a straight wall when it is within FREE_VERT_SNAP, or the
               // wall's thickness if that is larger.
               var minDist = Math.Max(FREE_VERT_SNAP, aWall.Thickness);
               bool isArcedWall = WallOpening.HelperIsArcedWall(aWall);
               // Skip snapping to arc walls because they are not simple lines anymore.
               if (!isArcedWall)
               {
                  double t;
                  Sketch.Sys.Arc thisArc;
                  Sketch.Sys.PointD snappedPt;
                  if (aWall.IsArcedWall)
                  {
                     thisArc = aWall.GetArcInfo();
                     t = thisArc.SnapPoint(currPoint, out snappedPt);
                  }
                  else
                  {
                     t = aWall.GetCenterLine().SnapPointXY(currPoint, out snappedPt);
                  }

                  // Range check 0 to 1
                  if (t.Range0_1() && currPoint.Distance2D(snappedPt) <= minDist)
                  {
                      currPoint = snappedPt;
                  }
               }

               // Consider this only if aWll is not connected to our beginning vertex
               if (!aWall.IsConnectedToWall(wallid) || aWall.IsArcedWall)
               {
                  Sketch.Sys.PointD dum = Sketch.Sys.PointD.Origin;
                  // Test right and left surfaces of aWall
                  for (int side = 0; side < 2; ++side)
                  {
                     if (aWall.IsArcedWall)
                     {
                        Sketch.Sys.Arc arcSeg = aWall.GetArcInfo(side);
                        int result = arcSeg.IntersectLine(partnerPt, boundaryPt1, out Sketch.Sys.PointD onArc0, out Sketch.Sys.PointD onArc1);
                        if ((result > 0) && (partnerPt.Distance2D(onArc0) < seglen))
                        {
                           currPoint = onArc0;
                           // The segment is shortened to each crossing in turn, so the end settles
                           // on the crossing nearest the start.
                           seglen = partnerPt.Distance2D(currPoint);
                        }

                        continue;
                     }

                     LineSeg surfSeg = aWall.GetSurfaceLine(side);
                     uint segnum1;
                     bool end;
                     if (baseSeg.IntersectsXY(surfSeg, out segnum1, out end, out dum) && (partnerPt.Distance2D(dum) < seglen))
                     {
                        currPoint = dum;
                        seglen = partnerPt.Distance2D(currPoint);
                     }

                     if (isArcedWall)
                     {
                        LineSeg arcChordRight;
                        LineSeg arcChordLeft;
                        if ((v0.IntersectsXY(surfSeg, out segnum1, out end, out dum)) || v1.IntersectsXY(surfSeg, out segnum1, out end, out dum))
                        {
                           if (segnum1 == 0)
                           {
                              // Overlaps an arc wall
                              Polygons polygons0 = new Polygons();
                              _pWall.GetPlanPolys(polygons0);
                              Polygons polygons1 = new Polygons();
                              aWall.GetPlanPolys(polygons1);
                              polygons0.AddRange(polygons1);
                              ValidationErrorDisplayInfo.Add(_doc, ValidationErrorType.WallOverlapsSector, polygons0, RS.VALIDATION_ERROR_WALL_OVERLAPS_SECTOR);
                              return false;
                           }
                        }

                        // Arced walls don't do overlap tests so unless there is an obvious problem do nothing.
                        arcChordRight = v0;
                        arcChordLeft = v1;
                        Sketch.Sys.PointD midPntRight = arcChordRight.GetMidPoint();
                        Sketch.Sys.PointD midPntLeft = arcChordLeft.GetMidPoint();
                        double dist_xy_Mid_Right_toBase = surfSeg.DistanceXY(midPntRight);
                        double dist_xy_Mid_Left_toBase = surfSeg.DistanceXY(midPntLeft);
                        double wallThickness = _pWall.Thickness;

                        if ((dist_xy_Mid_Right_toBase < wallThickness && dist_xy_Mid_Right_toBase > 0.0d)
                                && (dist_xy_Mid_Left_toBase < wallThickness && dist_xy_Mid_Left_toBase > 0.0d))
                        {
                           // Convert vector to Z = 0
                           Sketch.Sys.PointD vecChordRight = arcChordRight.GetVectorXY();
                           Sketch.Sys.PointD vecChordInt = surfSeg.GetVectorXY();
                           // Step 1:  Test if the Chords are parrallel.  If the cross product is zero they are
                           // Caution:  If one chord is exactly doubled, will not work anymore because of the parrallel case
                           if (Sketch.Sys.PointD.CrossProductXY(vecChordRight, vecChordInt).EQ0())
                           {
                              // Step 2:  Testing the endpoints - if they are on the same line, then test all the possable cases.  If overlap exists return true.
                              Sketch.Sys.PointD aRightStart = surfSeg.P0;
                              Sketch.Sys.PointD aRightEnd = surfSeg.P1;
                              Sketch.Sys.PointD aLeftStart = arcChordRight.P0;
                              Sketch.Sys.PointD aLeftEnd = arcChordRight.P1;

                              // Interset same line
                              double sL_to_SI_T = surfSeg.SnapTXY(aLeftStart);
                              double sL_to_SI_E = surfSeg.SnapTXY(aLeftEnd);
                              double sR_to_SI_T = arcChordRight.SnapTXY(aRightStart);
                              double sR_to_SI_E = arcChordRight.SnapTXY(aRightEnd);

                              if ((sL_to_SI_T is > 0.0d and < 1.0d) || (sL_to_SI_E is > 0.0d and < 1.0d) || (sR_to_SI_T is > 0.0d and < 1.0d) || (sR_to_SI_E is > 0.0d and < 1.0d))
                              {
                                 // Determine direction vector overlap using dot product - IsThereOverlap
                                 Sketch.Sys.PointD intByMidRight = surfSeg.SnapPointXY(midPntRight);
                                 Sketch.Sys.PointD intByMidLeft = surfSeg.SnapPointXY(midPntLeft);

                                 Sketch.Sys.PointD rightToIntSeg = intByMidRight - midPntRight;
                                 Sketch.Sys.PointD leftToIntSeg = intByMidLeft - midPntLeft;

                                 if (rightToIntSeg.DotProduct(leftToIntSeg) < 0.0d)
                                 {
                                    Sketch.Sys.Polygons polygons0 = new Sketch.Sys.Polygons();
                                    _pWall.GetPlanPolys(polygons0);
                                    Sketch.Sys.Polygons polygons1 = new Sketch.Sys.Polygons();
                                    aWall.GetPlanPolys(polygons1);
                                    polygons0.AddRange(polygons1);
                                    ValidationErrorDisplayInfo.Add(_doc, ValidationErrorType.WallOverlapsSector, polygons0, RS.VALIDATION_ERROR_WALL_OVERLAPS_SECTOR);
                                    return false;
                                 }
                              }
                           }
                        }
                     }
                  }
               }

               
               // If we haven't moved the end point yet, try once more
               if (!isArcedWall)
               {
                 // A failed check puts the end at the adjusted point but returns false, so the
                 // drag still counts as refused.
                 if ((aWall.IsArcedWall ? ValidateArcWall_Old(_doc, baseSeg, aWall, currPoint) : ValidateWall_Old(_doc, baseSeg, aWall, currPoint)))
                 {
                    _pWall.SetEnd(_endVertID, currPoint);
                    LevelVertex endV = _pLevel.GetByID<LevelVertex>(_endVertID);
                    if (endV != null) endV.Point = currPoint;
                    UpdateSurfaces(_pWall);
                    return false;
                 }
               }
            }
         }

         // No intersections, do the move
         _pWall.SetEnd(_endVertID, currPoint);
         endVert.Point = currPoint;
         new Sketch.Busi.UpdateWallObjectsProcessor(endVert.ID).Process(endVert.Document);
         UpdateSurfaces(_pWall);
         return true;
      }

      private static bool ValidateWall_Old(Document validationDoc, LineSeg freeWallseg, Wall pWall, Sketch.Sys.PointD currPoint)
      {
         bool isInFreeSeg = false;
         bool end;
         double angle0;
         double angle1;
         Sketch.Sys.PointD unknownIntPt;

         // Other wall's line
         LineSeg otherWallCenterline = pWall.GetCenterLine();
         LineSeg v = new LineSeg(freeWallseg.P0, currPoint);
         v.IntersectsXY(otherWallCenterline, out uint segnum, out end, out unknownIntPt);
         Sketch.Sys.PointD vecA = v.GetVector();
         Sketch.Sys.PointD vecOtherWall = otherWallCenterline.GetVector();

         // Test each direction of the other wall against the motion of the free standing wall
         var nonNormalAngle = vecA.Angle;
         // The difference is folded into 0 to 180 degrees, so directions near 0 and 360 degrees
         // count as close.
         angle0 = Math.Abs(nonNormalAngle - vecOtherWall.Angle);
         if (angle0 > 180.0d) { angle0 = 360.0d - angle0; }
         vecOtherWall = -vecOtherWall;
         angle1 = Math.Abs(nonNormalAngle - vecOtherWall.Angle);
         if (angle1 > 180.0d) { angle1 = 360.0d - angle1; }

         // Check for intersection within the seg
         if (angle0 < MIN_ANGLE || angle1 < MIN_ANGLE || end)
         {
            double minDist = Math.Max(FREE_VERT_SNAP, pWall.Thickness);

            // Check the distance to vertices  V of straight line segment to end points
            Sketch.Sys.PointD pt0 = freeWallseg.P0;
            Sketch.Sys.PointD pt1 = freeWallseg.P1;
            double t0 = otherWallCenterline.SnapPointXY(pt0, out Sketch.Sys.PointD snapPt0);
            double t1 = otherWallCenterline.SnapPointXY(pt1, out Sketch.Sys.PointD snapPt1);

            // Check wall suface collisions
            if (pt0.Distance2D(snapPt0) <= minDist || pt1.Distance2D(snapPt1) <= minDist)
            {
               isInFreeSeg |= t0.GT0() && t0.LT1();
               isInFreeSeg |= t1.GT0() && t1.LT1();
               isInFreeSeg |= t0.EQ0() && t1.EQ1() || t0.EQ1() && t1.EQ0();
               // Put up an error if the wall overlaps
               if (isInFreeSeg)
               {
                  var polys = new Polygons();
                  pWall.GetPlanPolys(polys);
                  ValidationErrorDisplayInfo.Add(validationDoc, ValidationErrorType.WallsOverlap, polys, new LineSegs { freeWallseg }, RS.VALIDATION_ERROR_WALLS_OVERLAP);
               }
            }

            // Check the distance to vertices V of the wall segment to end points
            pt0 = otherWallCenterline.P0;         
            pt1 = otherWallCenterline.P1;
            t0 = freeWallseg.SnapPointXY(pt0, out snapPt0);
            t1 = freeWallseg.SnapPointXY(pt1, out snapPt1);

            // Check wall suface collisions
            if (pt0.Distance2D(snapPt0) <= minDist || pt1.Distance2D(snapPt1) <= minDist)
            {
               isInFreeSeg |= t0.GT0() && t0.LT1();
               isInFreeSeg |= t1.GT0() && t1.LT1();
               isInFreeSeg |= t0.EQ0() && t1.EQ1() || t0.EQ1() && t1.EQ0();
            }

            // Put up an error if the wall overlaps
            if (isInFreeSeg)
            {
               var polys = new Polygons();
               pWall.GetPlanPolys(polys);
               ValidationErrorDisplayInfo.Add(validationDoc, ValidationErrorType.WallsOverlap, polys, new LineSegs { freeWallseg }, RS.VALIDATION_ERROR_WALLS_OVERLAP);
            }
         }

         return isInFreeSeg;
      }

      private static bool ValidateArcWall_Old(Document validationDoc, LineSeg freeWallseg, Wall pWall, Sketch.Sys.PointD currPoint)
      {
         // Determine if there is a vertex overlap and return the dragged back wall if it exists.
         // With the start and end of both segments test each one for a start and end snap.
         Sketch.Sys.PointD[] freeWallSegPts = new Sketch.Sys.PointD[2];
         freeWallSegPts[0] = freeWallseg.P0;
         freeWallSegPts[1] = freeWallseg.P1;
         Sketch.Sys.PointD[] otherWallCenterSeg = new PointD[2];
         // Other wall's line
         LineSeg otherWallCenterline = pWall.GetCenterLine();
         otherWallCenterSeg[0] = otherWallCenterline.P0;
         otherWallCenterSeg[1] = otherWallCenterline.P1;
         // Check for vertex overlap
         for (int ptNumFreewall = 0; ptNumFreewall < 2; ptNumFreewall++)
         {
            for (int ptNumOwallCr = 0; ptNumOwallCr < 2; ptNumOwallCr++)
            {
               if (freeWallSegPts[ptNumFreewall] == otherWallCenterSeg[ptNumOwallCr])
               {
                  double snapToPtDist = freeWallSegPts[ptNumFreewall.Other()].Distance(otherWallCenterSeg[ptNumOwallCr.Other()]);
                  if (snapToPtDist < FREE_VERT_SNAP)
                  {
                     ValidationErrorDisplayInfo.Add(validationDoc, ValidationErrorType.InvalidWallPlacement, (Polygons)null,
                        new LineSegs { freeWallseg, otherWallCenterline },
                        new PointDs { freeWallSegPts[ptNumFreewall.Other()], otherWallCenterSeg[ptNumOwallCr.Other()] },
                        RS.VALIDATION_ERROR_INVALID_WALL_PLACEMENT);
                     return true;
                  }
               }
            }
         }

         // Compare the current point to the arc wall for too close collision
         bool isInFreeSeg = false;
         Sketch.Sys.Arc currWallArcInfo = pWall.GetArcInfo();
         double t = currWallArcInfo.SnapPoint(currPoint, out Sketch.Sys.PointD snapPt);

         // Check range and distance
         if (t is > 0.0d and < 1.0d && snapPt.Distance2D(currPoint) < pWall.Thickness)
         {
            // Don't allow it if the splitted chord midpoints are too close
            LineSeg checkWallCenter = new LineSeg(freeWallseg.P0, snapPt);
            Sketch.Sys.PointD checkCenter_midPoint = checkWallCenter.GetMidPoint();
            Sketch.Sys.PointD checkCenter_startPoint = checkWallCenter.P0;
            Sketch.Sys.Arc splitArc_SnapPt_build = currWallArcInfo.GetArcSplitOnPoints(checkCenter_startPoint, snapPt);
            double zDistSquared = checkCenter_midPoint.Distance2D(splitArc_SnapPt_build.MidPoint);
            if (zDistSquared < pWall.Thickness)
            {
               Sketch.Sys.Polygons polygons = new Sketch.Sys.Polygons();
               pWall.GetPlanPolys(polygons);
               ValidationErrorDisplayInfo.Add(validationDoc, ValidationErrorType.InvalidWallPlacement, polygons,
                  new LineSegs { checkWallCenter },
                  new PointDs { checkCenter_midPoint, splitArc_SnapPt_build.MidPoint },
                  RS.VALIDATION_ERROR_FREE_WALL_TOO_CLOSE_TO_ARC_WALL);
               isInFreeSeg = true;
            }
        }

         return isInFreeSeg;
      }

      public bool EndDrag_Old(Base pBase)
      {
         bool ret = true;
         _pWall.SetTempDisplay(false);

         // Stop dragging
         _isDragging = false;

         if (_pWall.GetLength() < MIN_FREE_DRAG)
         {
            ret = false;
         }

         else
         {
            // If you snapped to a vertex, union the two
            LevelVertex v = _pLevel.GetByID<LevelVertex>(_endVertID);

            if (pBase != null && pBase.IsA(TypeID.LevelVertex))
            {
                v = (LevelVertex)pBase;
                _pLevel.DeleteByID(_endVertID);
                int endR = _pWall.GetEnd(_endVertID);
                _endVertID = v.ID;
                _pWall.SetVertexID(endR, _endVertID);
                v.AddWallID(_pWall.ID);
                Sketch.Sys.PointD curP = v.Point;
                _pWall.SetEnd(v.ID, curP);
                
                if (!DoValidation_Old(ref curP, v))
                {
                   _undo?.Invoke();
                   return false;
                }
            }
            else if (pBase != null && (pBase.IsA(TypeID.Wall) || pBase.IsA(TypeID.Fence)))
            {
                _endVertID = default(SktID);
                SetEndWall((Wall)pBase);
                Sketch.Sys.PointD startPoint;
                Sketch.Sys.PointD curPt = v.Point;
                ((Wall)pBase).GetSnap(curPt, out startPoint);
                curPt = startPoint;
                BreakWall((Wall)pBase, v, curPt);
                v.Point = curPt;
                _pWall.SetEnd(v.ID, curPt);
            }
            else
            {
               _endVertID = default(SktID);
            }

            _pLevel.InsertLevelIntoGrouping();

            // Assume failure
            ResultCodes result = ResultCodes.RC_ERROR;
            if (_pWall.IsA(TypeID.Wall, false) && SetupCreateRooms(_pWall) == ResultCodes.RC_OK)
            {
               SktID breakID = RoomBreakNeeded(_pWall);
               result = CreateRooms(_doc, _pLevel, _pWall, breakID, v.ID, out _tooSmallRooms);

               // Do ISOTest
               if (result == ResultCodes.RC_OBJ_NOT_FOUND)
               {
                  View pView = _doc.GetView("--Internal Working View--");
                  if (pView != null)
                  {
                     SktID tempID = default(SktID);
                     SktID levelID = pView.LevelID;
                     if (_tempDoc == null)
                     {
                        tempID = InitTempDoc();
                     }

                     if (levelID.IsValid() && tempID.IsValid())
                     {
                        var r0 = _pWall.Room0;
                        var r1 = _pWall.Room1;
                        if (r0.IsValid()) { ISORooms.Add(r0); }
                        if (r1.IsValid()) { ISORooms.Add(r1); }

                        // No Invalid Walls contained within walls for room.
                        if (DoValidation(_doc, _tempDoc, tempID, levelID, pView, null, false, false))
                        {
                           _undo?.Invoke();
                           return false;
                        }
                     }
                  }
               }
            }

            if (result == ResultCodes.RC_NAMED_OBJ_EXISTS)
            {
               _undo?.Invoke();
               return false;
            }

            else if (result == ResultCodes.RC_ERROR)
            {
               UpdateWall(_pWall);
            }

            _pLevel.FixWalls();
         }

         if (!ret) _undo?.Invoke();
         return ret;
      }

      public virtual void Display(DisplayParams dp)
      {
         if (_pWall != null)
         {
            var save = dp.dispFlags;
            SktMath.SetFlag(ref dp.dispFlags, (uint)DisplayFlags.CREATING);
            _pWall.PlanDisplay(dp);
            _measurements.Display(dp);
            dp.dispFlags = save;
         }

         AngleArcs.DisplayAnglarMeasurements(dp, AngleArcs);

         // Display the snapping feedback circles
         _snapCurrentOptions?.PlanView(dp);
         _snapData?.PlanView(dp);
      }

      public virtual void GetMeasurements()
      {
         if (_pWall != null)
         {
            _measurements.Clear();
            _measurements.Add(new LinearMeasurement(_pWall, MSR_TYPE.MSR_SURFACE_0, _pWall.Document));
            Polygon poly0 = _pWall.GetSurfacePolyNoCopy(0);
            Polygon poly1 = _pWall.GetSurfacePolyNoCopy(1);

            // Only add the second measurement if the polys don't match
            var cube0 = poly0.GetBoundingCube();
            var cube1 = poly1.GetBoundingCube();
            var bb0 = cube0.Hi - cube0.Lo;
            var bb1 = cube1.Hi - cube1.Lo;
            // A second length is shown only when the two faces differ in bounding-box size.
            if (bb0 != bb1)
            {
               _measurements.Add(new LinearMeasurement(_pWall, MSR_TYPE.MSR_SURFACE_1, _pWall.Document));
            }

            _measurements.Update();
            _measurements.SetEditable(true);
         }
      }

      protected virtual void SnapToStdAngle(ref Sketch.Sys.PointD pt)
      {
         LevelVertex startVert = _pLevel.GetByID<LevelVertex>(_startVertID);
         if (startVert != null) { SnapToAngle(startVert.Point, ref pt, DimDefs.StdAngleIncr); }
      }

      public bool BreakWall(Wall pWall, LevelVertex pVert, Sketch.Sys.PointD brkPoint)
      {
         // Take care of arc wall breaks.
         if (pWall.IsArcedWall)
         {
            _pLevel.BreakArcWall(pWall, brkPoint, pVert);
         }
         else // Takes care of non arc breaks
         {
            WallBreakPrim br = new WallBreakPrim();
            Break pBrk = new Break(_doc, _doc.GetView("--Internal Working View--"));
            SktID breakID = pWall.ID; // We need this to replace the wall due to being a point break.
            
            // Select the wall and point break it.
            if (FreeWallsActive)
            {
               if (!pBrk.SelectWall(pWall, brkPoint) || !pBrk.GetBreakPointByT(out brkPoint, pBrk.GetStartT()))
               {
                  return false;
               }
            }
            else
            {
               // Selects the wall for obtaining breaks.
               pBrk.SelectWall(pWall, brkPoint);
               pBrk.GetBreakPointByT(out brkPoint, pBrk.GetStartT()); // No return for compatibility with old code.
            }

            // Removes the wall and tries to put back two good ones.
            if (!_pLevel.BreakWall(br, breakID, brkPoint, false, pVert))
            {
               return false;
            }

            // If the wall that was broken wasn't parented to the level, 
            // then its ID has changed we will need to re-evaluate this.
            if (pWall.Parent == null) { InitializeSnappables(); }
         }

         return true;
      }

      private SktID GetRoomID(SktID r0, SktID r20, SktID r21, Sketch.Sys.PointD midPt1, Sketch.Sys.PointD midPt2, SktID r1)
      {
         bool TestRoomID(SktID roomID)
         {
            if (roomID.IsValid())
            {
               if (roomID == r20 || roomID == r21)
               {
                  Room r = _pLevel.GetByID<Room>(roomID);
                  if (r == null) { return false; }
                  Polygon p = r.InteriorPolygon;
                  if (p.IsPtInside(midPt1) || p.IsPtInside(midPt2)) 
                  { return true; }
               }
            }

            return false;
         }

         return
            TestRoomID(r0) ? r0 :
            TestRoomID(r1) ? r1 :
            default;
      }

      

      public SktID RoomBreakNeeded(Wall pWall)
      {
         Sketch.Sys.PointD t1 = pWall.GetSurfaceLine(0).GetMidPoint();
         Sketch.Sys.PointD t2 = pWall.GetSurfaceLine(1).GetMidPoint();

         if (_startWallset && _endWallset)
         {
            var st0 = _startWall.Room0;
            var st1 = _startWall.Room1;
            var ed0 = _endWall.Room0;
            var ed1 = _endWall.Room1;
            // Check all conditions between start and end walls.
            return GetRoomID(st0, ed0, ed1, t1, t2, st1);
         }

         // If either the start or end vertex is valid and we don't have a wall selection for it, use the verticies walls
         if (_startVertID.IsValid() && _endWallset || _endVertID.IsValid() && _startWallset)
         {
            LevelVertex v = _pLevel.GetByID<LevelVertex>(_startVertID.IsValid() ? _startVertID : _endVertID);
            SktID s0, s1;
            if (_startWallset)
            {
               s0 = _startWall.Room0;
               s1 = _startWall.Room1;
            }
            else
            {
               s0 = _endWall.Room0;
               s1 = _endWall.Room1;
            }

            foreach (Wall wl in v.GetWalls())
            {
               var e0 = wl.Room0;
               var e1 = wl.Room1;
               var ret = GetRoomID(s0, e0, e1, t1, t2, s1);
               if (ret.IsValid()) { return ret; }
            }
         }
         else if (_startVertID.IsValid() && _endVertID.IsValid())
         {
            var verts0 = new SktIDs();
            var verts1 = new SktIDs();

            // Get room ids for those walls 
            for (var i = 0; i < 2; ++i)
            {
               LevelVertex v = _pLevel.GetByID<LevelVertex>(i == 0 ? _startVertID : _endVertID);
               foreach (var wl in v.GetWalls())
               {
                  var r0 = wl.Room0;
                  var r1 = wl.Room1;
                  if (r0.IsValid()) { if (i == 0) verts0.Add(r0); else verts1.Add(r0); }
                  if (r1.IsValid()) { if (i == 0) verts0.Add(r1); else verts1.Add(r1); }
               }
            }

            foreach (var id in verts0)
            {
               if (verts1.Contains(id))
               {
                  // Validate against midpoints
                  Room r = _pLevel.GetByID<Room>(id);
                  if (r == null) { return default(SktID); }
                  Polygon p = r.InteriorPolygon;
                  if (p.IsPtInside(t1) || p.IsPtInside(t2)) { return id; }
               }
            }
         }

         return default(SktID);
      }

      public ResultCodes SetupCreateRooms(Wall pNewWall)
      {
         UpdateSurfaces(pNewWall);
         // A wall with a free end cannot close a room.
         if (pNewWall.GetVertex(0).Count == 1 || pNewWall.GetVertex(1).Count == 1) return ResultCodes.RC_ERROR;
         if (pNewWall.IsA(TypeID.Fence)) return ResultCodes.RC_ERROR;
         return ResultCodes.RC_OK;
      }

      public bool IsPointInsideDeck_Old(Sketch.Sys.PointD pt)
      {
         // See if it's on top of an existing deck
         SktID roomid = IsPointInRoom_Old(pt);
         if (_pLevel.GetByID<Deck>(roomid) != null) return true;
         return false;
      }

      protected void InitWall(LevelVertex pVert, LevelVertex pVert1, double thickness,
         Sketch.Sys.PointD initPoint, Sketch.Sys.PointD endPoint)
      {

         // Initialize walls, position them
         pVert.AddWallID(_pWall.ID);
         pVert1.AddWallID(_pWall.ID);
         pVert.Point = initPoint;
         pVert1.Point = endPoint;
         _pWall.SetVertexIDs(pVert.ID, pVert1.ID);
         _pWall.SetEnd(pVert.ID, initPoint);
         _pWall.SetEnd(pVert1.ID, endPoint);
         if (!_pWall.IsA(TypeID.Fence)) { _pWall.SetThickness(thickness, true); }
         _pWall.InitializeFromUserPrefs(_doc, false); // no height or thickness

         // See if it's in a room
         SktID roomid = IsPointInRoom(initPoint);
         _pWall.SetRoomID(0, roomid);
         _pWall.SetRoomID(1, roomid);
         if (roomid.IsValid())
         {
            _pLevel.GetByID<Room>(roomid).AddWallID(_pWall.ID);
         }

         // Set the Z values of the wall
         Sketch.Sys.GeomD centerPoly = _pWall.CenterPoly;
         centerPoly.SetZs(_pLevel.FloorElev);
         centerPoly.AddZToPoint(2, DimDefs.DefaultCeilingHeight);
         centerPoly.AddZToPoint(3, DimDefs.DefaultCeilingHeight);

         // Update the surfaces of the wall
         UpdateSurfaces(_pWall);
         _pWall.WallTypeEnum = WALL_TYPE.STANDARD;
      }

      public void UpdateWall(Wall pWall)
      {
         var used = new HashSet<SktID> {pWall.ID};
         if (AttachedToFreeStanding(pWall, out Sketch.Sys.PointD pt, used))
         {
            SktID roomid = IsPointInRoom(pt);
            pWall.SetRoomID(0, roomid);
            pWall.SetRoomID(1, roomid);
            UpdateSurfaces(pWall);
            if (roomid.IsValid())
            {
               var room = _pLevel.GetByID<Room>(roomid);
               room.AddWallID(pWall.ID);
               room.OrderWalls();
            }

            // A free end is capped only after the wall is found to be attached to a free-standing
            // wall.
            if (pWall.GetVertex(0).Count == 1)
            {
               pWall.CapEnd(0);
            }
            if (pWall.GetVertex(1).Count == 1)
            {
               pWall.CapEnd(1);
            }
         }
      }

      private bool AttachedToFreeStanding(Wall pWall, out Sketch.Sys.PointD pt, ICollection<SktID> usedWalls)
      {
         // Test to see if transitively connected to a free-standing wall
         pt = Sketch.Sys.PointD.Origin;

         // If one of the ends isn't connected to anything, then we are done
         LevelVertex v0 = pWall.GetVertex(0), v1 = pWall.GetVertex(1);
         // A wall with a free end counts as free-standing itself, and the free end supplies the
         // point.
         if (v0.Count == 1 || v1.Count == 1)
         {
            pt = v0.Count == 1 ? v0.Point : v1.Point;
            return true;
         }

         // Go through ends
         var ret = false;
         for (var i = 0; i < 2; i++)
         {
            var vert = _pLevel.GetByID<LevelVertex>(pWall.GetVertexID(i));
            var w0 = vert.GetWallID(0);
            var w1 = vert.GetWallID(1);
            WallBase pw0 = _pLevel.GetByID<WallBase>(w0);
            WallBase pw1 = _pLevel.GetByID<WallBase>(w1);
            if (vert.Count == 2 || pw0.IsFreeStanding() || pw1.IsFreeStanding())
            // A vertex connecting a width and height wall  or
            // If the dragging wall ends on or next to a free wall
            {
               // Get the wall connected at that vertex that's not us
               WallBase otherW = w0 == pWall.ID ? vert.GetWall(1) : vert.GetWall(0);

               // If we haven't tested it yet, do so
               if (!usedWalls.Contains(otherW.ID))
               {
                  usedWalls.Add(otherW.ID);
                  // Recursive base call
                  if (AttachedToFreeStanding((Wall)otherW, out Sketch.Sys.PointD otherPt, usedWalls))
                  {
                     pt = otherPt;
                     ret = true;
                  }
               }
            }
         }
         return ret;
      }

      public void UpdateSurfaces(Wall pWall)
      {
         pWall.Dirty = true;
         pWall.InitRawSurfaces();
         // Surfaces are rebuilt at every vertex on the level, not only at the wall's own vertices.
         foreach (LevelVertex v in _pLevel.GetVerts())
         {
            var surfaces = new Sketch.Busi.UpdateWallSurfaces(v.ID, v.GetWalls());
            surfaces.UpdateSurfaces();
         }
      }

      public override bool SelectMeasurements(DisplayParams dp, Sketch.Sys.PointD pt, Measurements mmts, out List<bool> selected3ds)
      {
         if (_keyboardMove)
         {
            mmts.AddRange(_measurements);
            selected3ds = null;
            return true;
         }

         return base.SelectMeasurements(dp, pt, mmts, out selected3ds);
      }

      public override bool UpdateMeasurement(View view, Measurement pMsr, double newValue, bool is3D, bool trial)
      {
         if (!pMsr.IsEditable() || _pWall == null) { return false; }
         // Lengths at or below the 762 minimum drag length are refused.
         if (newValue <= MIN_FREE_DRAG) { return false; }
         WallSurface ws = _pWall.GetSurface(0);
         if (pMsr.GetID() == (uint)MSR_TYPE.MSR_SURFACE_1) { ws = _pWall.GetSurface(1); }
         LineSeg ls = ws.GetSurfaceLine();
         // The offset turns the length of a face into a center-line length. For example a 3000
         // face with a 3100 center line gives 100 added to the entered value.
         double offset = _pWall.GetCenterLine().GetLengthXY() - ls.GetLengthXY();
         int endR = _pWall.GetEnd(_startVertID);
         Sketch.Sys.PointD norm = _pWall.GetVector(endR == 0);
         Sketch.Sys.PointD end = _pWall.GetBaseLineEndPoint(endR);
         if (UseLastWallEndPointFromArrow)
         {
            end = LastWallEndPointFromArrow;
         }

         norm *= (newValue + offset);
         end += norm;
         // The edited length is applied through the same drag and end-drag steps as a mouse drag,
         // so it passes the same validation.
         if (!DragTo(ref end, true)) { return false; }

         bool tmp;
         if (FreeWallsActive)
         {
            tmp = EndDrag_New();
         }
         else
         {
            tmp = EndDrag_Old(GetClosestObject_Old(view, end));
         }
         if (tmp)
         {     
            var processor = new Busi.UpdateWallSurfacesProcessor(true, default(SktID), true);
            processor.Process(_doc);
         }

         return tmp;
      }

      public static ResultCodes CreateRooms(Document validationDoc, Level level, Wall pNewWall, SktID roomID, SktID endVertID, out SktIDs roomIDs)
      {
         // The caller's room ID is always the first entry of the output list, even when it is the
         // default value.
         var roomIDs_build = new SktIDs {roomID};
         roomIDs = roomIDs_build;
         var retFlag = false;
         bool exists = false;

         if (GetAdjacentWallIDActive)
         {
            if (level == null || pNewWall == null || pNewWall.IsZeroLength())
            {
               return ResultCodes.RC_ERROR;
            }
         }

         bool addNewWalls = false;
         // Two passes are made, one for each side of the new wall, and each pass tries to trace
         // and add one room.
         for (int d = 0; d < 2; d++)
         {
            // This class saves and undo state if the layout is found to be invalid (WALL SIDE Changed, OldRoomID)
            WallChangeRecords wcr = new WallChangeRecords();

            // Beginning vertex
            // We have to do the test differently if ISOTest is active because
            // we will remove the room if we reach a failure.
            bool bUseOldRoomForD0 = roomID.IsValid() && d == 0;
            // After the existing room had to be restored on the first pass, the second pass also
            // reuses it.
            if (GetAdjacentWallIDActive & addNewWalls)
            {
               bUseOldRoomForD0 = true;
            }

            // Second test needed for free-standing walls because they manipulate the room walls themselves and
            // do the calculations on the resulting end points.
            bool checkSide0 = (pNewWall.GetSideFromEnd(endVertID, true) == d);

            // Opposite end from before
            SktID vertID = pNewWall.GetVertexID(pNewWall.GetOtherEnd(endVertID));
            LevelVertex pVert = level.GetByID<LevelVertex>(vertID);
            // A missing vertex or wall at any step is reported as AlreadyExists, which callers
            // treat as failure and undo.
            if (pVert == null) { return ResultCodes.RC_NAMED_OBJ_EXISTS; }

            // Start the polygon
            SktID wallID;
            SktIDs usedWalls = null;
            if (GetAdjacentWallIDActive)
            {
               if (bUseOldRoomForD0)
               {
                  Room r = level.GetByID<Room>(roomID);
                  if (r != null)
                  {
                     usedWalls = new SktIDs();
                     r.GetWallIDs(usedWalls);
                     // The new wall is added to the room's own wall set so that the adjacent-wall
                     // search may step onto it.
                     usedWalls.Add(pNewWall.ID); // Need this included in the set
                  }
               }

               pVert.GetAdjacentWallID(pNewWall.ID, out wallID, out vertID, !checkSide0, usedWalls);

            }
            else
            {
               // WARNING
               // The second test "checkSide0" was added to assist in the test
               // and we need it here because GetAdjacentWallID is the old version and returns
               // the "wrong" wall per-say.  It thinks that d is the index of the room.
               // GetAdjacentWallID - return true if side0 false if side1
               // Hack here due to the current setup.
               pVert.GetAdjacentWallID(pNewWall.ID, out wallID, out vertID, !checkSide0);
            }


            Wall pWall = level.GetByID<Wall>(wallID);
            if (pWall == null) { return ResultCodes.RC_NAMED_OBJ_EXISTS; }

            int roomEnd = pWall.GetSideFromEnd(vertID, checkSide0);
            int vertEnd = pWall.GetOtherEnd(vertID);
            vertID = pWall.GetVertexID(vertEnd);
            // We use this to determine when we have looped around.
            int endSide = roomEnd;
            SktID endWallID = pWall.ID;

            // Create a fallback polygon if validation with ISO fails
            var oldWallIDs = new SktIDs();
            Sketch.Sys.Polygon firstPoly = new Sketch.Sys.Polygon();
            Room pRoomOrig = null;
            if (bUseOldRoomForD0)
            {
               pRoomOrig = level.GetByID<Room>(roomID);
               if (pRoomOrig == null) { return ResultCodes.RC_NAMED_OBJ_EXISTS; }
               firstPoly = pRoomOrig.InteriorPolygon;

               // Put all the wallids into the list
               pRoomOrig.GetWallIDs(oldWallIDs);

               // Clear the IDs to reset the room work
               pRoomOrig.ClearWallIDs();
            }
            else
            {
               if (roomID.IsValid())
               {
                  exists = true;
                  Room pRoomForCopy = level.GetByID<Room>(roomID);
                  if (pRoomForCopy == null) { return ResultCodes.RC_NAMED_OBJ_EXISTS; }
                  // A copy with new IDs is made, so the existing room is left unchanged while the
                  // new one is tried.
                  pRoomOrig = pRoomForCopy.CloneWithNewIDs<Room>(null);
                  pRoomOrig.ClearWallIDs();

                  // Adjust the abbreviation number as well
                  if (pRoomForCopy.IsSubGroup())
                  {
                     int newAbb = pRoomForCopy.GetMainGroup().GetUniqueNumber(TypeID.Dimensioned, pRoomOrig.ID);
                     pRoomOrig.AbbrevNum = newAbb;
                  }
               }
               else
               {
                  pRoomOrig = level.Manager.CreateTempObject<Room>();
                  pRoomOrig.ShowLabel = true;
                  pRoomOrig.InitializeFromUserPrefs(level.Document, false);
               }

               pRoomOrig.MoveUnder(level);
               pRoomOrig.Name = "Room";
               pRoomOrig.Code = Dimensioned.GetValidCodeFromName(pRoomOrig.Host, "Room");
               pRoomOrig.GrpID = 0;
            }

            SktID id = pRoomOrig.ID;
            // Add testing in for multiple rooms at end
            roomIDs.AppendUnique(id);
            Room pRoom = pRoomOrig;

            // Collect all walls surrounding room and bounding it
            var poly = new Polygon();
            bool closedLoop = false;

            // If we check the breakroom first, then the space that makes up the new rooms isn't clean.
            do
            {
               // Save room ID for undo purpose
               if (!RevertToGoodIdsActive) { pWall.SetLastGoodRoomID(roomEnd, pWall.GetRoomID(roomEnd)); }
               // Roll forward
               wcr.AddOn(pWall, roomEnd, id);
               // we check for this earlier, not redundant or useless.
               pWall.SetRoomID(roomEnd, id);
               pRoom.AddWallID(wallID);

               if (pWall.IsArcedWall)
               {
                  bool isConcave = pWall.IsArcConcave();
                  var wallSurfPolys = pWall.GetSurface(roomEnd).GetArcedSurfacePolys();
                  // If the wall is left to right (L --> R)
                  if ((isConcave && vertEnd == 0) || (!isConcave && vertEnd == 1))
                  {
                     for (int i = 0; i < wallSurfPolys.Count; i++)
                     {
                        Polygon wallSegP = wallSurfPolys[i];
                        poly.AddPoint(wallSegP.P0);
                        if (i == wallSurfPolys.Count - 1) { poly.AddPoint(wallSegP.P1); }
                     }
                  }
                  else // we are from R--> L
                  {
                     for (int i = wallSurfPolys.Count - 1; i >= 0; i--)
                     {
                        Polygon wallSegP = wallSurfPolys[i];
                        poly.AddPoint(wallSegP.P1);
                        if (i == 0) { poly.AddPoint(wallSegP.P0); }
                     }
                  }
               }
               else
               {
                  // Wall side
                  poly.AddPoint(pWall.GetSurfacePt(roomEnd, vertEnd.Other()));
                  poly.AddPoint(pWall.GetSurfacePt(roomEnd, vertEnd));
               }

               // Non arc for beginning vertex
               pVert = level.GetByID<LevelVertex>(vertID);
               // Put down start surface
               if (pVert != null && pVert.Count == 1)
               {
                  if (pWall.IsArcedWall)
                  {
                     Polygon wallSegP;
                     var wallSurfPolys = pWall.GetSurfacePolys(roomEnd.Other());
                     // If the wall is left to right (L --> R)
                     if (vertEnd.Other() == 0)
                     {
                        for (int i = 0; i < wallSurfPolys.Count; i++)
                        {
                           wallSegP = wallSurfPolys[i];
                           poly.AddPoint(wallSegP.P0);
                           if (i == wallSurfPolys.Count - 1) { poly.AddPoint(wallSegP.P1); }
                        }
                     }
                     else // we are from R--> L
                     {
                        for (int i = wallSurfPolys.Count - 1; i >= 0; i--)
                        {
                           wallSegP = wallSurfPolys[i];
                           poly.AddPoint(wallSegP.P1);
                           if (i == 0) { poly.AddPoint(wallSegP.P0); }
                        }
                     }
                  }
                  else
                  {
                     // Wall side
                     poly.AddPoint(pWall.GetSurfacePt(roomEnd.Other(), vertEnd));
                     poly.AddPoint(pWall.GetSurfacePt(roomEnd.Other(), vertEnd.Other()));
                  }

                  // Go around the free end onto the other side of the same wall
                  roomEnd = roomEnd.Other();
                  vertEnd = vertEnd.Other();
                  poly.AddPoint(pWall.GetSurfacePt(roomEnd, vertEnd));
                  vertID = pWall.GetVertexID(vertEnd);

                  // Save room ID for undo purpose
                  if (!RevertToGoodIdsActive) { pWall.SetLastGoodRoomID(roomEnd, pWall.GetRoomID(roomEnd)); }

                  // roll forward
                  wcr.AddOn(pWall, roomEnd, id);
                  pWall.SetRoomID(roomEnd, id);
                  pVert = level.GetByID<LevelVertex>(vertID);
               }

               // Move on to the next wall around the room
               if (pVert != null)
               {
                  if (GetAdjacentWallIDActive)
                  {
                     pVert.GetAdjacentWallID(pWall.ID, out wallID, out vertID, !checkSide0, usedWalls);
                  }
                  else
                  {
                     pVert.GetAdjacentWallID(pWall.ID, out wallID, out vertID, !checkSide0);
                  }
               }
               
               // WallID set in the line above
               if (!wallID.IsValid()) { return ResultCodes.RC_NAMED_OBJ_EXISTS; }
               pWall = level.GetByID<Wall>(wallID);
               if (pWall == null) { return ResultCodes.RC_NAMED_OBJ_EXISTS; }
               roomEnd = pWall.GetSideFromEnd(vertID, checkSide0);
               vertEnd = pWall.GetOtherEnd(vertID);
               vertID = pWall.GetVertexID(vertEnd);
               // The loop closes only when the same wall is reached on the same side; passing the
               // same wall on its other side does not close it.
               if (wallID == endWallID && roomEnd == endSide) { closedLoop = true; break; } // went in full circle
            } while (poly.Count <= 10000);

            if (!closedLoop) { return ResultCodes.RC_NAMED_OBJ_EXISTS; }

            // Check if the new room can be successfully created
            poly.CoalesceColinearSides();
            poly.RemoveDuplicatePointsXY();

            // Remove useless tails, because otherwise we'll 
            // get a bitty self intersection, and that's no good
            poly.TrimTails(MIN_WALL_LENGTH * MIN_WALL_LENGTH, true);
            // A traced outline that falls within the old outline would only rebuild the existing
            // room, so it is refused.
            if (bUseOldRoomForD0 && firstPoly.IsPolyInsidePoly(poly, 0.001, true))
            {
               // In that case, we end up trying to add a room that's not different from what there was before
               return ResultCodes.RC_NAMED_OBJ_EXISTS;
            }

            // Do this here before further validation takes place for ISOValidation
            if (RevertToGoodIdsActive && AllowKevinsDangerousChangeActive) { wcr.UpdateFreeWallsToStandardWalls(); }

            // At this point we have a valid polygon that won't go 
            // inside out.  So set it for our room.
            pRoom.SetInteriorPolygon(poly);
            

            // Attempt to add the room
            var addRoomValid = AddRoom(validationDoc, level, pRoom, !bUseOldRoomForD0, checkSide0, !retFlag && d > 0);
            // When a copy of an existing room cannot be added, the whole operation stops instead
            // of trying the other side.
            if (!addRoomValid && exists)
            {
               return ResultCodes.RC_NAMED_OBJ_EXISTS;
            }

            // Changes to IsoTest described below
            if (RevertToGoodIdsActive)
            {
               if (AllowKevinsDangerousChangeActive)
               {
                  // This should never fail.  It will only fail if the walls were removed
                  // from the doc
                  if (addRoomValid && !wcr.ValidateChanges(level))
                  {
                     addRoomValid = false;
                  }
               }
               else if (!wcr.ValidateChanges(level))
               {
                  addRoomValid = false;
               }

               // Clean up here because of AddRoom - the sectors can be added
               // even if the rooms are not for new rooms.
               if (!addRoomValid)
               {
                 if (!bUseOldRoomForD0)
                 {
                    level.DeleteByID(pRoom.ID);
                 }
                 // The records are reverted newest first, so a side changed twice returns to the
                 // value it had before either change.
                 wcr.RevertChanges();
               }
            }

            // Do this step to prevent a doublely undo-able option
            if (!addRoomValid && bUseOldRoomForD0)
            {
               // However if we do the check each other time
               // by doing ISOTest then the old room is in an invalid
               // state, so we have to revert back to its original
               // condition instead of cleaning it up.
               pRoom.SetInteriorPolygon(firstPoly);
               pRoom.SetWallIDs(oldWallIDs);
               if (GetAdjacentWallIDActive)
               {
                  addNewWalls = true;
               }
            }

            retFlag |= addRoomValid;

         }


         // When a room ID was given, the new wall must border that room on one side after both
         // passes.
         if (GetAdjacentWallIDActive && (long)roomID > 0L && !pNewWall.ContainsRoomID(roomID))
         {
            return ResultCodes.RC_NAMED_OBJ_EXISTS;
         }

         if (!retFlag)
         {
            // Assume failure
            return ResultCodes.RC_ERROR;
         }

         // DoesNotExist is the success result and means at least one new room was added.
         return ResultCodes.RC_OBJ_NOT_FOUND;
      }

      static bool AddRoom(Document validationDoc, Level level, Room pRoom, bool deleteRoom, bool ccw, bool reportValidationFailures)
      {
         if (level == null || pRoom == null)
         {
            return false;
         }

         Sketch.Sys.Polygon poly;

         // Remove the room if it is
         poly = pRoom.InteriorPolygon;
         // An outline with fewer than 3 points has no area and cannot be a room.
         if (poly.Count < 3)
         {
            RemoveRoom(level, pRoom, deleteRoom);
            return false;
         }
         // Check typical room type validation
         if (ISOTest(validationDoc, pRoom, poly, ccw, reportValidationFailures))
         {
            RemoveRoom(level, pRoom, deleteRoom);
            return false;
         }
         // Check for vertical overlap
         if (OverlapTest(validationDoc, level, pRoom, poly, reportValidationFailures))
         {
            RemoveRoom(level, pRoom, deleteRoom);
            return false;
         }

         Sketch.Sys.Polygon noCopy = new Sketch.Sys.Polygon();
         // When the level gives no center-line polygon for the room, the self-intersection test
         // falls back to the interior outline.
         if (!level.GetRoomCenterPolygon(pRoom.ID, level, noCopy))
         {
            noCopy = new Sketch.Sys.Polygon(poly);
         }
         
         // Check for the polygon's self-intersection, and if self-intersection is detected,
         // remove the room.
         if (noCopy.SelfIntersect())
         {
            RemoveRoom(level, pRoom, deleteRoom);
            if (reportValidationFailures)
            {
               // draw the intersections
               var polys = new Sketch.Sys.Polygons { noCopy };
               ValidationErrorDisplayInfo.Add(validationDoc, ValidationErrorType.WallsIntersect, polys, RS.VALIDATION_ERROR_WALLS_INTERSECT);
            }

            return false;
         }

         // Don't allow if free-standing or barrier walls
         if (InvaidWallTypes(validationDoc, pRoom, reportValidationFailures))
         {
            RemoveRoom(level, pRoom, deleteRoom);
            return false;
         }

         // Move any sectors which are entirely within the new room to be within the room
         MoveSectors(level, pRoom);

         // Get a unique name setup, or generate one
         if (deleteRoom)
         {
            var gNamespace = new Namespace();
            var cNamespace = new Namespace();
            level.GetDimensionedNamesAndCodes(gNamespace, cNamespace, null);
            if (pRoom.IsA(TypeID.Room)) level.MakeNamesUnique(gNamespace, cNamespace, pRoom);
         }

         // Put it in a grouping if it isn't already in one
         if (pRoom.GrpID == 0)
         {
            level.InsertGroupingElement(pRoom);
         }

         return true;
      }

      
      static bool InvaidWallTypes(Document validationDoc, Room pRoom, bool reportValidationFailures)
      {
         foreach (Wall wl in pRoom.GetWalls())
         {
            if (wl.IsA(TypeID.Fence) || wl.IsA(TypeID.Fence))
            {
               if (reportValidationFailures)
               {
                  var p = new Polygons();
                  wl.GetPlanPolys(p);
                  ValidationErrorDisplayInfo.Add(validationDoc, ValidationErrorType.InvalidWallPlacement, p, RS.VALIDATION_ERROR_INVALID_WALL_PLACEMENT);
               }
               return true;
            }
         }

         return false;
      }

      /// <summary>
      /// Removes the possible new invalid room from the object database
      /// and sets all the room state back to the old room reference.
      /// </summary>
      static private void RemoveRoom(Level level, Room pRoom, bool deleteRoom)
      {
         // When RevertToGoodIdsActive is set, the caller undoes the changes through
         // WallChangeRecords, so this method leaves them alone.
         if (RevertToGoodIdsActive)
         {
            return;
         }

         // Set all rooms attached to this one to the old room
         SktID roomid = pRoom.ID;
         foreach (Wall wl in pRoom.GetWalls())
         {
            if (wl.Room0 == roomid)
            {
               // Each wall side goes back to the room ID saved as last good during the walk.
               wl.ReplaceRoomID(roomid, wl.GetLastGoodRoomID(0));
            }
            if (wl.Room1 == roomid)
            {
               wl.ReplaceRoomID(roomid, wl.GetLastGoodRoomID(1));
            }
         }

         // Remove this from the level's list of rooms
         if (deleteRoom)
         {
            level.DeleteByID(pRoom.ID);
         } 
      }

      static void MoveSectors(Level level, Room pRoom)
      {
         Sketch.Sys.Polygon poly = pRoom.InteriorPolygon;
         foreach (Sector sect in level.GetSectors())
         {
            Sketch.Sys.Polygon sPoly = sect.InteriorPolygon;
            // Only a sector whose outline lies fully inside the room is moved, within a tolerance
            // of 0.001.
            if (poly.IsPolyInsidePoly(sPoly, 0.001, false))
            {
               // Have to move it inside the room
               sect.ContainGroupID = pRoom.ID;
            }
         }
      }

      
      /// <summary>
      /// Tests if each side of the polygon is interior.
      /// </summary>
      /// <param name="ccw">Determines if the direction of the vector is clockwise to the side or counter-clockwise.</param>
      static private bool ISOTest(Document validationDoc, Room pRoom, Sketch.Sys.Polygon roomPoly, bool ccw, bool reportValidationFailures)
      {
         // Test if every side is interior, then the room is created
         var intersectionPoints = new List<PointD>();
         var numSides = roomPoly.Count;
         // The ray is as long as the whole perimeter, so it always reaches beyond the far side of
         // the polygon.
         var length = roomPoly.GetPerimeterLength();
         for (var currSide = 0; currSide < numSides; currSide++)
         {
            // Get mid point
            var tmpSeg = roomPoly.GetSide(currSide);
            var segMid = tmpSeg.GetMidPoint();
            
            PointD normalPerpLine;
            PointD vector0 = tmpSeg.GetVector();

            // Get a perpetual ray extending from the room
            normalPerpLine = vector0.RotateXY(ccw ?  Angle.Turn.Deg90_0 : Angle.Turn.Neg90_0) * length;
            normalPerpLine += segMid;
            // Construct segment
            LineSeg outsideClockwiseMidPoint = new LineSeg(segMid, normalPerpLine);

            // Test this generated ray against all the room's sides for intersections. (Only count unique collisions)
            for (int isOddOrpossibleEdge = 0; isOddOrpossibleEdge < 2; isOddOrpossibleEdge++)
            {
               int uniqueIntersectionCount = 0;
               intersectionPoints.Clear();
               for (int roomSides = 0; roomSides < numSides; roomSides++)
               {
                  // The side that the ray starts from is skipped, so the start point does not
                  // count as a crossing.
                  if (currSide != roomSides) // skip the middle side.
                  {
                     LineSeg segCandidateRoomSide = roomPoly.GetSide(roomSides);

                     // These are our output parameters in the function
                     uint tmpAnswerUint;
                     bool tmpAnswerBool;
                     PointD tmpAnswerPtD;

                     // This removes overlapping checks by skipping the given side during collision detection.
                     if (outsideClockwiseMidPoint.IntersectsXY(segCandidateRoomSide, out tmpAnswerUint, out tmpAnswerBool, out tmpAnswerPtD))
                     {
                        // Check for duplicates
                        if (!intersectionPoints.Contains(tmpAnswerPtD))
                        {
                           intersectionPoints.Add(tmpAnswerPtD);
                           ++uniqueIntersectionCount;
                        }
                     }
                  }
               }

               // An odd count means the ray is on the inside of that side. An even count gets a
               // second try with the ray moved along the side by ten times the side vector, to
               // avoid passing exactly through a corner.
               if (uniqueIntersectionCount % 2 == 0)
               {
                  if (isOddOrpossibleEdge == 0)
                  {
                     var extendRay = tmpSeg.GetVector() * 10;
                     normalPerpLine = normalPerpLine + extendRay;
                     segMid = segMid + extendRay;
                     outsideClockwiseMidPoint = new LineSeg(segMid, normalPerpLine);
                  }
                  else
                  {
                     // The side doesn't make any collisions with the other sides in the polygon creating a possible
                     // dangling line in the polygon.  Invalid construction.
                     if (reportValidationFailures)
                     {
                        Sketch.Sys.Polygons polys = new Sketch.Sys.Polygons { roomPoly };
                        ValidationErrorDisplayInfo.Add(validationDoc, ValidationErrorType.WallsIntersect, polys, RS.VALIDATION_ERROR_WALLS_INTERSECT);
                     }
                     return true;
                  }
               }
            }
         }

         // If all the sides pass the test, the room is interior to the containing walls & valid.
         return false;
      }


      /* POINT BASED */
      private bool IsFenceThroughRoom(Sketch.Sys.PointD curPoint)
      {
         // Test if the current point is inside a room we don't want to display this while we are dragging due to possible starting conditions.
         foreach (Room r in _pLevel.GetRooms(true))
         {
            var roomPoly = r.InteriorPolygon;

            // Basic test
            if (roomPoly.IsPtInside(curPoint))
            {
               ValidationErrorDisplayInfo.Add(_doc, ValidationErrorType.InvalidWallPlacement, new Polygons { roomPoly }, (LineSegs)null, new PointDs { curPoint }, RS.VALIDATION_ERROR_FENCE_INSIDE_ROOM);
               return true;
            }

            // Start validation for the current point 
            // Start point of the fence that exists
            Sketch.Sys.PointD freeStartPoint = _pLevel.GetByID<LevelVertex>(_startVertID).Point;
            // From the start of the current fence to the arbitrary indeterminate at the cursor
            LineSeg currentFenceCenter = new LineSeg(curPoint, freeStartPoint);

            // Test if the line crosses any of the rooms, 
            Polygons allInteriorPT = new Polygons();
            Polygons allInteriorFT = new Polygons();
            if (roomPoly.LineSegIntersectXY(currentFenceCenter, allInteriorPT, allInteriorFT, false))
            {
               ValidationErrorDisplayInfo.Add(_doc, ValidationErrorType.WallsIntersect, new Polygons { roomPoly }, new LineSegs { currentFenceCenter }, (PointDs)null, RS.VALIDATION_ERROR_FENCE_INSIDE_ROOM);
               return true;
            }
         }

         return false;
      }

      public virtual bool BeginDrag(Base pBase, ref Sketch.Sys.PointD click)
      {
         if (FreeWallsActive) { return BeginDrag_New(ref click); }
         return BeginDrag_Old(pBase, ref click);
      }

      public bool DragTo(ref Sketch.Sys.PointD currPoint, bool fromMeasurementEdit)
      {
         if (FreeWallsActive) { return DragTo_New(ref currPoint, fromMeasurementEdit); }
         return DragTo_Old(ref currPoint);
      }

      public bool EndDrag(Base pBase)
      {
         if (FreeWallsActive) { return EndDrag_New(); }
         return EndDrag_Old(pBase);
      }

      private SktID IsPointInRoom(Sketch.Sys.PointD pt)
      {
         if (FreeWallsActive) { return IsPointInRoom_New(pt, _pLevel.GetRooms(true)); }
         return IsPointInRoom_Old(pt);
      }

      // The old path's pieces that no version holds, written from the new path's equivalents
      // (the old path runs when the free-walls setting is off, see WallIssuesFlags).
      private SktID IsPointInRoom_Old(Sketch.Sys.PointD pt)
      {
         return IsPointInRoom_New(pt, _pLevel.GetRooms(true));
      }

      public bool BeginDrag_Old(Base pBase, ref Sketch.Sys.PointD click)
      {
         return BeginDrag_New(pBase, ref click);
      }

      /// <summary>
      /// The vertex or wall the point snaps to (EndDrag_Old joins the wall to it), or null. The
      /// view is not needed: the snap works in model coordinates.
      /// </summary>
      public Base GetClosestObject_Old(View view, Sketch.Sys.PointD pt)
      {
         GetClosestObject_New(pt, out var snapRecord, out _);
         return snapRecord?.SnappedToObject;
      }

      /// <summary>
      /// True when the room's polygon intrudes into another room of the level (a room over a
      /// room), measured as EditPrimitive.RegularDocRoomOverRoomTest does.
      /// </summary>
      static bool OverlapTest(Document validationDoc, Level level, Room pRoom, Sketch.Sys.Polygon poly, bool reportValidationFailures)
      {
         BoundingCube rb = poly.GetBoundingCube();
         foreach (Room other in level.GetRooms(true))
         {
            if (other == pRoom || RoomTypeToIgnore(other)) { continue; }
            Sketch.Sys.Polygon otherPoly = other.InteriorPolygon;
            BoundingCube ob = otherPoly.GetBoundingCube();
            if (!rb.OverlapsXY(ob) && !ob.OverlapsXY(rb)) { continue; }
            if (poly.GetLargestAmountOfIntrusionWithOtherPolyXY(otherPoly).GT(0.000001))
            {
               if (reportValidationFailures)
               {
                  var polys = new Sketch.Sys.Polygons { poly, otherPoly };
                  ValidationErrorDisplayInfo.Add(validationDoc, ValidationErrorType.RoomsOverlap, polys, RS.VALIDATION_ERROR_ROOMS_OVERLAP);
               }
               return true;
            }
         }
         return false;
      }

      public bool IsPointInsideDeck(Sketch.Sys.PointD pt)
      {
         return false;
      }

      public static bool WallTypeToIgnore(Wall wl)
      {
         return wl is not null && (WallOpening.HelperIsArcedWall(wl) || wl.IsA(TypeID.FloatingWall));
      }

      public static bool RoomTypeToIgnore(Base obj)
      {
         return obj is not null && (obj.IsA(TypeID.BounceRegion) || obj.IsA(TypeID.PlenumRoom));
      }

      // Things we may drag a wall from
      public static bool BaseTypesToMergeWith(Base obj)
      {
         if (obj is null || obj.IsA(TypeID.LevelVertex)) return true;
         if (obj.IsA(TypeID.Wall)) 
         {
            if (WallTypeToIgnore((Wall)obj)) { return false; }
            return true;
         }

         return false;
      }

      // This is essentially a test without recording which room the point is inside.
      public static SktID IsPointInRoom_New(Sketch.Sys.PointD pt, IEnumerable<Room> rooms)
      {
         foreach (Room r in rooms)
         {
            var roomPoly = r.GetRoomPolygon(false, false);
            if (roomPoly.IsPtInside(pt, false)) { return r.ID; }
         }

         return default(SktID);
      }

      public static IEnumerable<Room> WhatRoomsIsThisPtIn(Sketch.Sys.PointD pt, IEnumerable<Room> rms)
      {
         // Collect a list of rooms the cursor is inside.
         foreach (Room r in rms)
         {
            var p = r.InteriorPolygon;
            if (p.IsPtInside(pt, false)) { yield return r; }
         }
      }

      static bool IsPolyOverlapping(Document validationDoc, Sketch.Sys.Polygon vPoly, IEnumerable<Sector> sectors)
      {
         if (vPoly == null || sectors == null || !sectors.Any()) { return false; }
         foreach (var s in sectors)
         {
            var room = s.InteriorPolygon;

            // Is any point of the sector inside the room, or is a point of the new 
            // room inside the sector
            if (vPoly.IsAnyPointInsidePoly(room, false) || room.IsAnyPointInsidePoly(vPoly, false))
            {
               var polys = new Polygons { vPoly, room };
               ValidationErrorDisplayInfo.Add(validationDoc, ValidationErrorType.WallOverlapsSector, polys, RS.VALIDATION_ERROR_WALL_OVERLAPS_SECTOR);
               return true;
            }

            // Test if boundaries intersect or overlap eachother
            Polygons intersections = new Polygons();
            if (vPoly.IntersectXY(room, intersections))
            {
               var polys = new Polygons { vPoly, room };
               ValidationErrorDisplayInfo.Add(validationDoc, ValidationErrorType.WallOverlapsSector, polys, RS.VALIDATION_ERROR_WALL_OVERLAPS_SECTOR);
               return true;
            }
         }
         return false;
      }
      
      // Wall overlap test
      public static bool IsPolyOverlapping(Document validationDoc, Wall wall, Walls walls, SktIDs ignoreWalls)
      {
         if (wall == null || walls == null || !walls.Any()) { return false; }
         var validationPoly = wall.CreateValidationPoly();
         for (int count = walls.Count, i = 0; i < count; ++i)
         {
            Wall a = walls[i];
            if (ignoreWalls is not null && ignoreWalls.Contains(a.ID))
            {
               continue;
            }

            var testPoly = a.CreateValidationPoly();
            Polygons intersections = new Polygons();
            if (validationPoly.IntersectXY(testPoly, intersections) && !wall.IsNormalIntersection(a, 0.001))
            {
               var polys = new Polygons {validationPoly, testPoly};
               ValidationErrorDisplayInfo.Add(validationDoc, ValidationErrorType.WallsOverlap, polys, RS.VALIDATION_ERROR_WALLS_OVERLAP);
               return true;
            }
         }
         return false;
      }

      public static bool IsWallCenterSegmentValid(Document validationDoc, LineSeg originalCenterSeg, Walls validateWalls, PointD currentPt)
      {
         // See what the other wall's are doing (only testing against wall centers)
         foreach (Wall aWall in validateWalls)
         {
            if (aWall is not null)
            {
               bool isValid;
               LineSeg otherWallCenterline = aWall.GetCenterLine();
               double otherwallThickness = aWall.Thickness;

               // Validation test depending on wall curviture
               if (aWall.IsArcedWall)
               {
                  var otherWallArc = aWall.GetArcInfo();
                  isValid = ValidateArcWall_New(validationDoc, originalCenterSeg, otherWallCenterline, otherWallArc, otherwallThickness, currentPt);
               }
               else
               {
                  isValid = ValidateWall_New(validationDoc, originalCenterSeg, otherWallCenterline, otherwallThickness, currentPt);
               }

               if (isValid) { return false; }
            }
         }

         return true;
      }

      public bool IsPointInsideDeck_New(PointD pt)
      {
         // See if it's on top of an existing deck
         var decks = _pLevel.GetDecks();
         var roomid = IsPointInRoom_New(pt, decks);
         return roomid.IsValid();
      }

      public virtual bool BeginDrag_New(ref PointD click)
      {
         // Detect free-floating point
         GetClosestObject_New(click, out var snapRecord, out var containerObj);

         // Not something we snap to, we only snap one object away.
         if (snapRecord is not null && snapRecord.SnappedToObject is not null) { return BeginDrag_New(snapRecord.SnappedToObject, ref click); }

         // Skip containers we don't start from
         if (containerObj is not null)
         {
            // A drag may not start inside a sector or an ignored room type.
            if (RoomTypeToIgnore(containerObj)  || containerObj.IsA(TypeID.Sector)) { return false; }
            _freeFloatingContainer = containerObj; // Container of the free-floating start point.
         }
         return BeginDrag_New(null, ref click);
      }

      // Breaks walls, add points if needed, etc.
      private bool BeginDrag_New(Base pBase, ref PointD click)
      {
         if (!BaseTypesToMergeWith(pBase)) { return false; }

         // Make names unique
         Namespace cNamespace = new Namespace();
         Namespace gNamespace = new Namespace();
         _pLevel.GetDimensionedNamesAndCodes(gNamespace, cNamespace, null);

         // Create our default wall
         _pWall = _pLevel.AddChildObject<Wall>(_isFence ? TypeID.Fence : TypeID.Wall);
         // A fence always gets zero thickness.
         _pWall.SetThickness(_isFence ? 0.0 : _doc.DocPrefs.WallThickness, true);

         // Create the vertices
         LevelVertex v = _pLevel.AddChildObject<LevelVertex>();
         LevelVertex v1 = _pLevel.AddChildObject<LevelVertex>();

         // Initially the start and end of the wall
         PointD startPoint = click.SetZ(_pLevel.FloorElev);
         double thickness = _pWall.Thickness;

         // Ok, now check, did we mouse down on the vertex, or on the wall?
         if (pBase != null)
         {
            // vertex down
            if (pBase.IsA(TypeID.LevelVertex))
            {
                  // vertex down
                  LevelVertex nV = DragFromVertex(pBase, v.ID, ref startPoint, ref thickness);
                  // Any failure deletes the wall and both new vertices, so nothing partial is left
                  // behind.
                  if (nV == null) 
                  { 
                     // Cleanup
                     _pLevel.DeleteChild(_pWall);
                     _pLevel.DeleteChild(v);
                     _pLevel.DeleteChild(v1);
                     return false; 
                  }
                  v = nV;
            }
            // wall down
            else if (pBase.IsA(TypeID.Wall))
            {
               if (!DragFromWall(pBase, v, ref startPoint, ref thickness))
               {
                  // Cleanup .. unlucky.
                  _pLevel.DeleteChild(_pWall);
                  _pLevel.DeleteChild(v);
                  _pLevel.DeleteChild(v1);
                  return false;
               }
            }
         }

         // Final end point should be where the user went
         PointD endPoint = click.SetZ(_pLevel.FloorElev);
         InitWall(v, v1, thickness, startPoint, endPoint);
         _startVertID = v.ID;
         _endVertID = v1.ID;
         _pWall.SetTempDisplay(true);
         _pLevel.MakeNamesUnique(gNamespace, cNamespace, _pWall);
         return true;
      }

      public bool DragTo_New(ref PointD currPoint, bool fromMeasurementEdit)
      {
         // This is reset at every step, so only the latest drag step decides whether the final
         // EndDrag accepts the wall.
         DragToWasValid = true;
         if (_pWall == null || _pLevel == null) { return false; }

         LevelVertex v = _pLevel.GetByID<LevelVertex>(_endVertID);
         if (v == null) { return false; }

         // Remember where the end was so it can be put back on failure
         int startEnd = _pWall.GetEnd(_startVertID);
         PointD lastEndPoint = _pWall.GetVertex(startEnd.Other()).Point;
         bool moved = DragToContent_New(ref currPoint, true, true, fromMeasurementEdit);
         if (!moved)
         {
            _pWall.SetEnd(_endVertID, lastEndPoint);
            v.Point = lastEndPoint;
            UpdateSurfaces(_pWall);
         }

         return moved;
      }

      private void SnappingDataCollect()
      {
         // Set up the snapping engine for the wall being dragged
         _snapData = new Snapping.SnappingData();
         if (ArrowKeyWasPressed)
         {
            _snapData.ViewData = null;
         }
         else
         {
            _snapData.ViewData = _doc.GetView("--Internal Working View--");
         }

         _snapData.EpsilonSamePoint = 0.001;
         _snapData.EpsilonParallelAngleInDegrees = 1.0;
         _snapData.EpsilonSnappingDistance = FREE_VERT_SNAP;
         _snapData.GetLines = true;
         _snapData.GetPlanes = false;
         _snapData.SnapToExteriorSurfaceExtents = true;
         _snapData.SnapToExteriorSurfaceFinalPolys = false;
         _snapData.SnapToAerialSketchProjectedLines = true;
         _snapData.ProjLinesOmitParents.Add(TypeID.Wall);
         _snapData.SnapToIntersections = true;

         // Only consider what lies within the height of this level's walls
         _snapData.FilterHeightMinZ = _pLevel.FloorElev;
         _snapData.FilterHeightZMax = _pLevel.FloorElev + _pWall.GetMaxSurfaceHeight();
         _snapData.FilterHeightFlag = false;
         _snapData.SnapToAngle2D = UseAngleSnaps;
         _snapData.LimitAngleSnapToAxis2D = !UseSnapPoints;
         _snapData.FilterOutZData = true;
         _snapData.FeedbackDisplayHeightOffset = _snapData.FilterHeightMinZ;
         _snapData.UseSnapLinesEquations2D = true;

         if (UseSnapPoints)
         {
            _snapData.LineData.AddLines(_snappableWalls);
            _snapData.LineData.AddLines(_snappableLines);
         }

         _snapData.ApplyFilters();
         if (_doc.DocPrefs.SnapGrid)
         {
            _snapData.InitGridSnapping2D(_doc.DocPrefs.SnapGridSize);
         }

         _snapData.RemoveDuplicates();
      }

      private bool DoSnapping(LevelVertex startVert, PointD endPt, bool stopAtWallIntersectionNoOtherSnapping)
      {
         // The dragged wall may not pass through another wall
         endPt = StopWallDragAtWallIntersection(startVert, endPt, stopAtWallIntersectionNoOtherSnapping, out Base intersectedObj);
         // When called from a measurement edit, only the intersection stop and vertex merge apply,
         // and grid, angle and line snapping are skipped.
         if (stopAtWallIntersectionNoOtherSnapping)
         {
            _snappedObj = intersectedObj;
            _snapped = _snappedObj != null;
            _snapPt = endPt.SetZ(_pLevel.FloorElev);
            return _snapped;
         }

         _snappedObj = null;

         // Keep the current snap options while the point stays near them
         if (UseSnapPoints && !Snapping.SnapOptions.RequiresUpdate(ref _snapCurrentOptions, ref endPt, FREE_VERT_SNAP))
         {
            _snapPt = endPt.SetZ(_pLevel.FloorElev);
            _snapped = true;
            _snappedObj = _snapCurrentOptions.GetCurrentSelectionObject();
            // The dragged wall is never reported as the snap target, because snapping to it would
            // attach the wall to itself.
            if (_snappedObj != null && _snappedObj.ID == _pWall.ID) { _snappedObj = null; }
            AdjustSnapToVertexIfWithinRange();
            return _snapped;
         }

         SnappingDataCollect();
         if (UseAngleSnaps)
         {
            // Angles are measured from the start of the wall
            int startSide = _pWall.GetVertexID(0) == _startVertID ? 0 : 1;
            PointD anglePt = _pWall.GetVertex(startSide)?.Point ?? default(PointD);
            _snapData.SnapToAngle2D = true;
            _snapData.SnapToAngleOriginPt2D = anglePt;
         }
         else
         {
            _snapData.SnapToAngle2D = false;
         }

         _snapCurrentOptions = _snapData.UpdateSnapOptions(endPt);
         // Options that would make the wall cross another wall are removed before a selection is
         // taken from them.
         DiscardWallIntersectionSnapOptions(startVert, endPt);
         _snapped = _snapCurrentOptions.GetCurrentSelectionPoint(out endPt);
         _snapPt = endPt.SetZ(_pLevel.FloorElev);
         // If no snap option owns an object, the wall where the drag was stopped is used as the
         // snapped object.
         _snappedObj = _snapCurrentOptions.GetCurrentSelectionObject() ?? intersectedObj;
         if (_snappedObj != null && _snappedObj.ID == _pWall.ID) { _snappedObj = null; }

         AngleArcMeasurementsUpdate();
         // This runs last, so a snap onto a wall near one of its ends is turned into a snap onto
         // that end's vertex.
         AdjustSnapToVertexIfWithinRange();
         return _snapped;
      }

      private void DiscardWallIntersectionSnapOptions(LevelVertex startVert, PointD endPt)
      {
         // Drop snap options that would take the wall through another wall
         List<Snapping.NearestBase> options = _snapCurrentOptions.OptionList.ItemList;
         // The loop walks backwards so that RemoveAt does not shift the options still to be
         // visited.
         for (int i = options.Count - 1; i >= 0; i--)
         {
            Snapping.NearestBase option = options[i];
            PointD stopPt = StopWallDragAtWallIntersection(startVert, option.FinalPoint, false, out _);
            // An option survives only if the intersection stop leaves its final point where it
            // was, that is, the straight drag to it crosses no other wall.
            if (!stopPt.IsEqualByDistanceXY(option.FinalPoint))
            {
               options.RemoveAt(i);
            }
         }

         // Options were removed straight from the list, so the current selection is rechecked
         // after the removals.
         _snapCurrentOptions.Validate();
      }

      private void InitWallIntersectionTest(LevelVertex startVert)
      {
         // Only rebuild the wall list when dragging from a different vertex
         if (_intersectStartVertID != startVert.ID)
         {
            _intersectStartVertID = startVert.ID;
            _intersectExcludeWalls = startVert.GetWallIDs();
            _intersectTestWalls = new Walls(_pLevel.ChildrenOfType<Wall>());
         }
      }

      private void ClearWallIntersectionTest()
      {
         // Clearing the start vertex ID forces the next drag to rebuild the cached lists, even
         // when it starts from the same vertex.
         _intersectExcludeWalls = null;
         _intersectTestWalls = null;
         _intersectStartVertID = default(SktID);
      }

      private PointD StopWallDragAtWallIntersection(LevelVertex startVert, PointD endPt, bool snapToNearestVertexIfInRange, out Base snappedTo)
      {
         snappedTo = null;
         InitWallIntersectionTest(startVert);

         PointD stopPt = endPt;
         PointD startPt = startVert.Point;
         LineSeg dragSeg = new LineSeg(startPt, endPt);
         // Squared lengths are compared throughout, so no square root is taken per wall; only a
         // crossing nearer the start than the current end can replace the stop point.
         double closestDistSq = dragSeg.GetLengthSquaredXY();
         LevelVertex nearestVert = null;
         double nearestVertDistSq = double.MaxValue;

         foreach (Wall wl in _intersectTestWalls)
         {
            // Walls attached to the start vertex don't stop the drag
            if (_intersectExcludeWalls.Contains(wl.ID)) { continue; }

            // Stop at the closest crossing with another wall
            LineSeg wallLine = wl.Line();
            // Walls attached to the start vertex were skipped above, so touching the wall the drag
            // begins from never counts as a crossing.
            if (dragSeg.IntersectsXY(wallLine, out PointD crossPt, true, true))
            {
               double crossDistSq = new LineSeg(startPt, crossPt).GetLengthSquaredXY();
               if (crossDistSq < closestDistSq)
               {
                  stopPt = crossPt;
                  closestDistSq = crossDistSq;
                  snappedTo = wl;
               }
            }

            if (snapToNearestVertexIfInRange)
            {
               for (int end = 0; end < 2; end++)
               {
                  LevelVertex vert = wl.GetVertex(end);
                  double vertDistSq = (endPt - vert.Point).MagnitudeSquaredXY;
                  if (vertDistSq < nearestVertDistSq)
                  {
                     nearestVertDistSq = vertDistSq;
                     nearestVert = vert;
                  }
               }
            }
         }

         // Prefer a nearby vertex if it is within merging distance
         if (snapToNearestVertexIfInRange && nearestVert != null)
         {
            // The square root is taken once, after the loop, for the single nearest vertex. For
            // example a squared distance of 250000 gives 500, which merges only if MergeSnapDist
            // is above 500.
            double vertDist = Math.Sqrt(nearestVertDistSq);
            double mergeDist = _doc.DocPrefs.MergeSnapDist;
            // A vertex within merging distance wins over any wall crossing found above, and the
            // returned point is the vertex position rather than the crossing.
            if (vertDist < mergeDist)
            {
               snappedTo = nearestVert;
               return nearestVert.Point;
            }
         }

         return stopPt;
      }

      private void AdjustSnapToVertexIfWithinRange()
      {
         // A snap onto a wall close to one of its ends goes to that end's vertex instead
         if (!_snapped) { return; }

         // Only wall snaps are adjusted; a snap that already hit a vertex, or hit no object, is
         // left as it is.
         WallBase wall = _snappedObj as WallBase;
         if (wall == null) { return; }

         LevelVertex vert = GetVertexWithinSnapRangeOfPt(wall, _snapPt);
         if (vert != null)
         {
            _snapPt = vert.Point;
            _snappedObj = vert;
         }
      }

      private LevelVertex GetVertexWithinSnapRangeOfPt(WallBase wall, PointD pt)
      {
         LevelVertex vert = wall.GetVertex(0);
         // Vertex 0 is tested first, so on a wall shorter than twice FREE_VERT_SNAP a point within
         // range of both ends goes to vertex 0.
         if (vert != null && vert.Point.IsEqualByDistance(pt, FREE_VERT_SNAP))
         {
            return vert;
         }

         vert = wall.GetVertex(1);
         if (vert != null && vert.Point.IsEqualByDistance(pt, FREE_VERT_SNAP))
         {
            return vert;
         }

         return null;
      }

      public Base GetSnappedObject()
      {
         if (!_snapped) { return null; }
         return _snappedObj;
      }

      private bool DragToContent_New(ref PointD currPoint, bool doSnapping, bool doValidation, bool fromMeasurementEdit)
      {
         _isDragging = true;

         // The side whose vertex ID matches the start vertex is the fixed end, and the other side
         // is the end being dragged.
         int dragSide = _pWall.GetVertexID(0) == _startVertID ? 0 : 1;
         int endSide = dragSide.Other();
         LevelVertex v = _pWall.GetVertex(endSide);
         // The end position from before this drag step is kept to build the last-good segment that
         // is validated below.
         PointD tmpPt = v.Point;
         _pWall.SetEnd(_endVertID, currPoint);
         v.Point = currPoint;
         // The Z of the point is pinned to the floor elevation of the level.
         var lastGoodPoint = _pLevel.FloorElev;
         var goodPoint = currPoint.SetZ(lastGoodPoint);

         // If there is snapping, then go with that point instead
         LevelVertex startVert = _pWall.GetVertex(dragSide);
         // When the snap succeeds, the snapped point replaces the cursor point, both for
         // validation and for the final position.
         if (DoSnapping(startVert, v.Point, fromMeasurementEdit))
         {
            goodPoint = _snapPt;

            // Set wall's vertex location to that point
            v.Point = goodPoint;
            _pWall.SetEnd(_endVertID, goodPoint);
         }

         // Segments between the two points
         PointD tmpStART = _pWall.GetBaseLineEndPoint(dragSide);
         PointD tmpEND = _pWall.GetBaseLineEndPoint(endSide);
         var newWallSegment = new LineSeg(tmpStART, tmpEND);
         var newWallSegmentLastGoodPointSeg = new LineSeg(tmpStART, tmpPt);

         // End drag, validation
         if (doValidation)
         {
            // Don't attach back to same wall
            var otherIDs = new SktIDs();
            var wallids = startVert.GetWallIDs();
            if (_snappedObj is not null)
            {
               // If the snap target is a wall that already meets the start vertex, the new wall
               // would close back onto the wall it started from.
               if (wallids.Contains(_snappedObj.ID)) { DragToWasValid = false; }
               if (_snappedObj.IsA(TypeID.Wall))
               {
                  otherIDs.Add(_snappedObj.ID);
               }
               else if (_snappedObj.IsA(TypeID.LevelVertex))
               {
                  otherIDs = ((LevelVertex)_snappedObj).GetWallIDs();
                  // If the snap target is a vertex, it is rejected when any of its walls also
                  // meets the start vertex, since both ends would then touch the same wall.
                  foreach (var id in otherIDs) { if (wallids.Contains(id)) { DragToWasValid = false; } }
               }

               if (!DragToWasValid)
               {
                  var polys = new Polygons();
                  _pWall.GetPlanPolys(polys);
                  ValidationErrorDisplayInfo.Add(_doc, ValidationErrorType.InvalidWallPlacement, polys, (LineSegs)null, new PointDs { _snapPt }, RS.VALIDATION_ERROR_INVALID_SNAP_LOCATION);
               }
            }

            // Used below for collecting all the valid walls
            if (DragToWasValid)
            {
               Walls walls = null;

               if (_isFence)
               {
                  PointD mp = newWallSegment.GetMidPoint();
                  // Test all the rooms for surface overlapping
                  Level level = _pWall.GetLevel();
                  var curRooms = level.GetRooms(true);
                  SktID r = IsPointInRoom_New(mp, curRooms);
                  // A fence whose midpoint lies inside a room is rejected; only the midpoint is
                  // tested here.
                  if (r != 0)
                  {
                     DragToWasValid = false;
                     Sketch.Sys.Polygons posPolys = new Sketch.Sys.Polygons();
                     _pWall.GetPlanPolys(posPolys);
                     Room roomObj = level.GetByID<Room>(r);
                     if (roomObj != null) { posPolys.Add(roomObj.GetRoomPolygon(false, false)); }
                     ValidationErrorDisplayInfo.Add(_doc, ValidationErrorType.InvalidWallPlacement, posPolys, RS.VALIDATION_ERROR_FENCE_INSIDE_ROOM);
                  }
               }
               
               // Get all the walls, strip out the one we are currently dragging N^2, walls is small.
               // Walls is used again below
               walls = new Walls(_pLevel.ChildrenOfType<Wall>());
               for (int i = 0; i < walls.Count; ++i)
               {
                  if (walls[i].ID == _pWall.ID)
                  {
                     walls.RemoveAt(i);
                     break;
                  }
               }

               // Get up to date information about the wall being dragged.
               if (DragToWasValid && !IsWallCenterSegmentValid(_doc, newWallSegmentLastGoodPointSeg, walls, goodPoint))
               {
                  DragToWasValid = false;
               }
               else if (DragToWasValid) // Test for valid
               {
                  // Setup the last good point back onto the wall for this validation.
                  _pWall.SetEnd(_endVertID, goodPoint);

                  // Test for covering a sector.
                  if (DragToWasValid)
                  {
                     IEnumerable<Sector> allSectors = _pLevel.ChildrenOfType<Sector>();
                     if (IsPolyOverlapping(_doc, _pWall.CreateValidationPoly(), allSectors)) { DragToWasValid = false; }
                  }

                  if (DragToWasValid)
                  {
                     // Walls at the start vertex and walls at the snap target are expected to
                     // touch the new wall, so they are left out of the overlap test.
                     var ignoreWalls = new SktIDs(wallids); // passed in from above (startVert)
                     ignoreWalls.AddRange(otherIDs);
                     if (IsPolyOverlapping(_doc, _pWall, walls, ignoreWalls))
                     {
                        DragToWasValid = false;
                     }

                  }
               }
            }
         }

         // Update walls, etc.
         currPoint = goodPoint;
         _pWall.SetEnd(_endVertID, currPoint);
         v.Point = currPoint;
         // Update wall attached to the free-standing wall
         new Sketch.Busi.UpdateWallObjectsProcessor(v.ID).Process(v.Document);
         UpdateSurfaces(_pWall);

         _measurements.Update();
         return true;
      }

      public class WallChangeRecords
      {
         class Record
         {
            public Wall PtrWall;
            public int Side;
            public SktID OldRoomID;
            public SktID NewRoomID;
         }

         private readonly List<Record> _records;


         public WallChangeRecords()
         {
            _records = new List<Record>();
         }

         public void AddOn(Wall ptr, int side, SktID newRoomID)
         {
            if (ptr == null) { return; }
            Record r = new Record()
            {
               PtrWall = ptr,
               Side = side,
               OldRoomID = ptr.GetRoomID(side),
               NewRoomID = newRoomID
            };

            _records.Add(r);
         }

         public bool ValidateChanges(Level level)
         {
            // Test each room to see if it is valid, if it isn't we will need to revert the changes.
            if (level == null) { return false; }
            Rooms rms = new Rooms();
            SktIDs sIDs = new SktIDs();
            var walls = new Dictionary<SktID, Wall>();
            foreach (var c in _records)
            {
               var roomID = c.PtrWall.GetRoomID(c.Side);
               // Both rooms can be zero because we have a free-standing wall and no room
               if (!roomID.IsNone())
               {
                  Room r = level.GetByID<Room>(roomID);
                  if (r != null)
                  {
                     if (!walls.ContainsKey(c.PtrWall.ID))
                     {
                        walls.Add(c.PtrWall.ID, c.PtrWall);
                     }

                     rms.Add(r);
                     sIDs.Add(c.OldRoomID);
                     sIDs.Add(c.NewRoomID);

                     // Test to see if wall is attached to the room correctly.
                     if (!r.ContainsWall(c.PtrWall.ID)) { return false; }
                  }
               }
            }

            // Add rooms just to be safe
            var rt = new SktIDs(sIDs.Distinct());
            // The default ID is removed so that it is never looked up as a room.
            rt.Remove(default(SktID)); // Don't even try

            rms.AddRange(level.GetByIDs<Room>(rt));
            // Test all walls against their room.
            foreach (var r in rms.Distinct())
            {
               SktIDs w = new SktIDs();
               r.GetWallIDs(w);
               foreach (var id in w)
               {
                  // Only walls recorded here are checked against the rooms.
                  if (walls.TryGetValue(id, out var wl) && !wl.ContainsRoomID(r.ID))
                  {
                     // Validation failed, we need to cleanup.
                     return false;
                  }
               }
            }

            return true;
         }

         public void RevertChanges()
         {
            // Back-up to restore all changes
            for (int i = _records.Count - 1; i >= 0; i--)
            {
               Record r = _records[i];
               r.PtrWall.SetRoomID(r.Side, r.OldRoomID);
            }
         }

         public void UpdateFreeWallsToStandardWalls()
         {
            // Catch all free-standing walls and make them interior
            int c = _records.Count;
            Dictionary<SktID, Record> cachedFreeStandingWallRecords = new Dictionary<SktID, Record>();

            // Get all free-standing walls that need to be converted
            for (int i = 0; i < c; ++i)
            {
               Record r = _records[i];
               if (r.PtrWall.IsFreeStanding())
               {
                  var ID = r.PtrWall.ID;
                  if (cachedFreeStandingWallRecords.ContainsKey(ID))
                  {
                     // A wall that shows up twice is dropped, so only walls seen once are
                     // converted.
                     cachedFreeStandingWallRecords.Remove(ID); // Re-entrant wall, cache fix.
                  }
                  else
                  {
                     cachedFreeStandingWallRecords.Add(ID, r); // Add the first time.
                  }
               }
            }

            // Iterate from small to large. (instead of small --> large --> small)
            var toUpgrade = cachedFreeStandingWallRecords.Values.ToList();
            int lSz = toUpgrade.Count;
            for (int i = 0; i < lSz; ++i)
            {
               var r = toUpgrade[i];
               // Free-standing walls have an 'other' side marked actual side
               var sideA = r.Side.Other();
               AddOn(r.PtrWall, sideA, default(SktID));
               r.PtrWall.SetRoomID(sideA, default(SktID));
            }
         }
      }

      public class SnapRecord
      {
         public Base SnappedToObject;
         public PointD SnappedPt;

         public double Distance;

         public SnapRecord()
         {
            Distance = double.MaxValue;
         }
      }

      static SnapRecord SnapToBestLevelVertex_New(Sketch.Sys.PointD vxPoint, IEnumerable<LevelVertex> verts)
      {
         SnapRecord sr = new SnapRecord();
         if (verts == null) { return sr; }
         sr.Distance = FREE_VERT_SNAP;

         foreach (var v in verts)
         {
            var r = v.Point;
            // vertices are 1D so test the xy distance, 2D.
            var dt = vxPoint.Distance2D(r);

            // Smallest distance away
            if (dt > sr.Distance) { continue; }

            sr.SnappedPt = r;
            sr.Distance = dt;
            sr.SnappedToObject = v;
         }

         return sr;
      }

      public static SnapRecord SnapToBestWall_New(Sketch.Sys.PointD vxPoint, IEnumerable<Wall> walls, double minWallLength)
      {
         SnapRecord sr = new SnapRecord();
         if (walls == null) { return sr; }
         foreach (var wl in walls)
         {
            if (WallTypeToIgnore(wl) || wl.GetLength() < minWallLength) { continue; } // Ignore this wall

            Sketch.Sys.PointD aPt;
            double t;
            double dist = FREE_VERT_SNAP;
            if (wl.IsArcedWall)
            {
               Sketch.Sys.Arc arcWallC = wl.GetArcInfo();
               t = arcWallC.SnapPoint(vxPoint, out aPt);
            }
            else
            {
               // Project to 2D before snapping
               t = wl.GetCenterLine().ProjectXY().SnapPoint(vxPoint, out aPt);
            }

            // Snap point against the line
            if (t < 0.0d || t > 1.0d) { continue; } // Can't be on the other side of the wall
            double dt = aPt.Distance2D(vxPoint);

            // Minimum distance away
            if (dt > dist) { continue; } // Skip, we are too far away
            if (dt > sr.Distance) { continue; }
            sr.Distance = dt;
            sr.SnappedToObject = wl;
            sr.SnappedPt = aPt;
         }

         return sr;
      }


      public bool EndDrag_New()
      {
         var valid = EndDragContent_New();
         ClearWallIntersectionTest();
         return valid;
      }

      bool EndDragContent_New()
      {
         bool valid = true;
         _pWall.SetTempDisplay(false);

         // Stop dragging
         _isDragging = false;

         // Wasn't a good wall.  Whatever we had to draw of it should be
         // invisible so that the client shouldn't have to do anything.
         if (!DragToWasValid || _pWall.GetLength() < MIN_FREE_DRAG)
         {
            valid = false;
         }
         else
         {
            // If you snapped to a vertex, union the two
            var pBase = _snappedObj;

            var endSnap = PointD.Origin;
            if (_snapped && pBase != null)
            {
               endSnap = _snapPt;
               if (!BaseTypesToMergeWith(pBase)) { pBase = null; }
            }

            LevelVertex v = _pLevel.GetByID<LevelVertex>(_endVertID);
            ResultCodes result;
            PointD curP;
            if (pBase != null && pBase.IsA(TypeID.LevelVertex))
            {
               // Joining would delete the end vertex; that is refused when other walls are already
               // attached to it.
               if (v != null && v.Count != 1)
               {
                  // Will be redundant during free-standing wall end drag
                  var pts = new PointDs { v.Point };
                  ValidationErrorDisplayInfo.Add(_doc, ValidationErrorType.InvalidWallPlacement, pts, RS.VALIDATION_ERROR_POSSIBLY_REMOVING_VERTEX_ATTACHED_TO_OTHER_WALLS);
                  _undo?.Invoke();
                  return false;
               }

               v = (LevelVertex)pBase;
               _pLevel.DeleteByID(_endVertID);
               int endR = _pWall.GetEnd(_endVertID);
               _endVertID = v.ID; // saves vertex ID for undoing
               _pWall.SetVertexID(endR, _endVertID);
               v.AddWallID(_pWall.ID);
               curP = v.Point;
               _pWall.SetEnd(v.ID, curP);
            }
            else if (pBase != null && pBase.IsA(TypeID.Wall))
            {
               Wall w = (Wall)pBase;
               _endVertID = default(SktID);
               SetEndWall(w);
               curP = v.Point;
               // The break is made at the snapped point, and the end vertex is moved there too.
               BreakWall(w, v, endSnap);
               v.Point = curP = endSnap;
               _pWall.SetEnd(v.ID, curP);
            }
            else
            {
               _endVertID = default(SktID);
            }

            _pLevel.InsertLevelIntoGrouping();

            // Bail with failure result
            CreatedRoom = false;
            result = ResultCodes.RC_ERROR;
            if (_pWall.IsA(TypeID.Wall, false) && SetupCreateRooms(_pWall) == ResultCodes.RC_OK)
            {
               SktID breakID = RoomBreakNeeded(_pWall);
               result = CreateRooms(_doc, _pLevel, _pWall, breakID, v.ID, out _tooSmallRooms);

               // Do ISOTest
               if (result != ResultCodes.RC_NAMED_OBJ_EXISTS && result != ResultCodes.RC_ERROR)
               {
                  View pView = _doc.GetView("--Internal Working View--");
                  if (pView != null)
                  {
                     // Testing ISO  at this point
                     var r0 = _pWall.Room0;
                     var r1 = _pWall.Room1;
                     // Add help positions to the wall, because FreeWall creation can be tricky.
                     if (r0.IsValid()) { ISORooms.Add(r0); }
                     if (r1.IsValid()) { ISORooms.Add(r1); }

                     // No Invalid Walls contained within walls for room.
                     if (DoValidationRegularDoc(pView, _pLevel, null, false))
                     {
                        // Do not try again, put one up at a time.
                        _undo?.Invoke();
                        return false;
                     }
                  }
               }
            }

            if (result == ResultCodes.RC_NAMED_OBJ_EXISTS)
            {
               _undo?.Invoke();
               return false;
            }

            // No room was created, fix up the wall on its own
            if (result == ResultCodes.RC_ERROR)
            {
               UpdateWall(_pWall);
            }

            // Set up the wall display after everything is done.
            _pLevel.FixWalls();

            // If we are this far, save off values for auto creation
            curP = v.Point;
            LastWallEndPointFromArrow = curP;
            // The setter ignores this when an ID is already stored; closing a room clears it
            // below.
            AutoCompleteVertID = _startVertID;
            if (result == ResultCodes.RC_OBJ_NOT_FOUND)
            {
               CreatedRoom = true;
               AutoCompleteVertID = default(SktID);
            }
         }

         if (!valid) _undo?.Invoke();

         return valid;
      }

      /*
       * If it is anything other than wall or vertex, snapping will be
       * turned off. If it is a wall or a vertex, snapping will be on.
       * No text boxes will come up either way.
       * */
      private void GetClosestObject_New(Sketch.Sys.PointD pt, out SnapRecord snappedToObject, out Base containerObject)
      {
         containerObject = null;

         // Collect all the walls
         IEnumerable<Wall> walls = _pLevel.GetWalls(true);


         SktIDs verts = new SktIDs();
         foreach (Wall wl in _pLevel.GetWalls(true))
         {
             if (!WallTypeToIgnore(wl))
             {
                 // Collect all the vertex ids from valid walls
                 SktID v0 = wl.V0;
                 verts.Add(v0);
                 SktID v1 = wl.V1;
                 verts.Add(v1);
             }
         }

         // Remove duplicates and zero
         SktIDs vIDs = new SktIDs(verts.Distinct());
         vIDs.Remove(default(SktID));
         IEnumerable<LevelVertex> vertices = _pLevel.GetByIDs<LevelVertex>(vIDs);

         // Set up for vertex/wall validation tests
         var currentPoint = pt;
         var levelVertexSnapRecord = SnapToBestLevelVertex_New(currentPoint, vertices);
         // A vertex within FREE_VERT_SNAP is preferred to any wall.
         if (levelVertexSnapRecord.SnappedToObject is not null) { snappedToObject = levelVertexSnapRecord; return; }

         // Test for a wall snap object where w/e else isn't valid.
         var snapToWalls = SnapToBestWall_New(currentPoint, walls, MIN_WALL_LENGTH);
         if (snapToWalls.SnappedToObject is not null) { snappedToObject = snapToWalls; return; }

         // Default is no snap identified 
         snappedToObject = null;
         var rooms = _pLevel.GetRooms(true);
         // If no snap object is found and it is in a room return the room
         // Use the default to level if the room isn't defined.
         IEnumerable<Room> allRoomsThatIAmIn = WhatRoomsIsThisPtIn(pt, rooms);
         Room valA = null;
         foreach (var rm in allRoomsThatIAmIn)
         {
            // Default found containing room
            if (valA == null) { valA = rm; }

            // This is a preferred mask
            if (!rm.IsA(TypeID.BounceRegion))
            {
               containerObject = rm;
               break;
            }
         }

         if (containerObject == null)
         {
            // Use the first room found, or the level
            Base pTmp = valA;
            if (valA == null) { pTmp = _pLevel; }
            containerObject = pTmp;
         }
      }
      #region NewValidation

      private static bool ValidateWall_New(Document validationDoc, LineSeg freeWallseg, LineSeg otherWallCenterline, double otherwallThickness, Sketch.Sys.PointD currPoint)
      {
         bool isInFreeSeg = false;
         double angle0; double angle1;
         Sketch.Sys.PointD unknownIntPt;

         LineSeg v = new LineSeg(freeWallseg.P0, currPoint);
         v.IntersectsXY(otherWallCenterline, out uint segnum, out bool end, out unknownIntPt);
         Sketch.Sys.PointD vecA = v.GetVector();
         Sketch.Sys.PointD vecOtherWall = otherWallCenterline.GetVector();

         // Test each direction of the other wall against the motion of the free standing wall
         var nonNormalAngle = vecA.Angle;
         angle0 = Math.Abs(nonNormalAngle - vecOtherWall.Angle);
         // The difference is folded into 0 to 180 degrees. For example 350 and 5 degrees differ by
         // 345, which folds to 15.
         if (angle0 > 180.0d) { angle0 = 360.0d - angle0; }
         vecOtherWall = -vecOtherWall;
         angle1 = Math.Abs(nonNormalAngle - vecOtherWall.Angle);
         if (angle1 > 180.0d) { angle1 = 360.0d - angle1; }

         // Check for intersection within the seg
         if (angle0 < MIN_ANGLE || angle1 < MIN_ANGLE || end)
         {
            double minDist = Math.Max(FREE_VERT_SNAP, otherwallThickness);

            // Check the distance to vertices  V of straight line segment to end points
            Sketch.Sys.PointD pt0 = freeWallseg.P0;
            Sketch.Sys.PointD pt1 = freeWallseg.P1;
            double t0 = otherWallCenterline.SnapPointXY(pt0, out Sketch.Sys.PointD snapPt0);
            double t1 = otherWallCenterline.SnapPointXY(pt1, out Sketch.Sys.PointD snapPt1);

            // Check wall suface collisions
            if (pt0.Distance2D(snapPt0) <= minDist || pt1.Distance2D(snapPt1) <= minDist)
            {
               isInFreeSeg |= t0.GT0() && t0.LT1();
               isInFreeSeg |= t1.GT0() && t1.LT1();
               // Matching end parameters in opposite order mean the two segments cover the same
               // span.
               isInFreeSeg |= t0.EQ0() && t1.EQ1() || t0.EQ1() && t1.EQ0();
               // Put up an error if the wall overlaps
               if (isInFreeSeg)
               {
                  ValidationErrorDisplayInfo.Add(validationDoc, ValidationErrorType.WallsOverlap, new LineSegs { freeWallseg, otherWallCenterline }, RS.VALIDATION_ERROR_WALLS_OVERLAP);
               }
            }

            // Check the distance to vertices V of the wall segment to end points
            pt0 = otherWallCenterline.P0;
            pt1 = otherWallCenterline.P1;
            t0 = freeWallseg.SnapPointXY(pt0, out snapPt0);
            t1 = freeWallseg.SnapPointXY(pt1, out snapPt1);

            // Check wall suface collisions
            if (pt0.Distance2D(snapPt0) <= minDist || pt1.Distance2D(snapPt1) <= minDist)
            {
               isInFreeSeg |= t0.GT0() && t0.LT1();
               isInFreeSeg |= t1.GT0() && t1.LT1();
               isInFreeSeg |= t0.EQ0() && t1.EQ1() || t0.EQ1() && t1.EQ0();
               // Put up an error if the wall overlaps
               if (isInFreeSeg)
               {
                  ValidationErrorDisplayInfo.Add(validationDoc, ValidationErrorType.WallsOverlap, new LineSegs { freeWallseg, otherWallCenterline }, RS.VALIDATION_ERROR_WALLS_OVERLAP);
               }
            }
         }

         return isInFreeSeg;
      }

      private static bool ValidateArcWall_New(Document validationDoc, LineSeg freeWallseg, LineSeg otherWallCenterline, in Sketch.Sys.Arc otherWallArc, double otherwallThickness, PointD currPoint)
      {

         // Test for vertex overlap
         PointD[] freeWallSegPts = new PointD[2];
         freeWallSegPts[0] = freeWallseg.P0;
         freeWallSegPts[1] = freeWallseg.P1;
         PointD[] otherWallCenterSeg = new PointD[2];
         // Other wall's center line
         otherWallCenterSeg[0] = otherWallCenterline.P0;
         otherWallCenterSeg[1] = otherWallCenterline.P1;

         // Check for vertex overlap
         for (int ptNumFreewall = 0; ptNumFreewall < 2; ptNumFreewall++)
         {
            for (int ptNumOwallCr = 0; ptNumOwallCr < 2; ptNumOwallCr++)
            {
               // Exact point equality is used, so ends that are only close are not detected here.
               if (freeWallSegPts[ptNumFreewall] == otherWallCenterSeg[ptNumOwallCr])
               {
                  double snapToPtDist = freeWallSegPts[ptNumFreewall.Other()].Distance(otherWallCenterSeg[ptNumOwallCr.Other()]);
                  if (snapToPtDist < FREE_VERT_SNAP)
                  {
                     ValidationErrorDisplayInfo.Add(validationDoc, ValidationErrorType.InvalidWallPlacement, (Polygons)null,
                        new LineSegs { freeWallseg, otherWallCenterline },
                        new PointDs { freeWallSegPts[ptNumFreewall], otherWallCenterSeg[ptNumOwallCr] },
                        RS.VALIDATION_ERROR_INVALID_WALL_PLACEMENT);
                     return true;
                  }
               }
            }
         }

         // Compare the current point to the arc wall for too close collision
         bool isInFreeSeg = false;
         Sketch.Sys.Arc currWallArcInfo = otherWallArc;
         double t = currWallArcInfo.SnapPoint(currPoint, out PointD snapPt);

         // Check range and distance
         if (t is > 0.0d and < 1.0d && snapPt.Distance2D(currPoint) < otherwallThickness)
         {
            // Don't allow it if the splitted chord midpoints are too close
            LineSeg checkWallCenter = new LineSeg(freeWallseg.P0, snapPt);
            PointD checkCenter_midPoint = checkWallCenter.GetMidPoint();
            PointD checkCenter_startPoint = checkWallCenter.P0;
            Sketch.Sys.Arc splitArc_SnapPt_build = currWallArcInfo.GetArcSplitOnPoints(checkCenter_startPoint, snapPt);
            // This is a plain distance, not a squared one, and it is compared with the thickness.
            double zDistSquared = checkCenter_midPoint.Distance2D(splitArc_SnapPt_build.MidPoint);
            if (zDistSquared < otherwallThickness)
            {
              ValidationErrorDisplayInfo.Add(validationDoc, ValidationErrorType.InvalidWallPlacement, (Polygons)null,
                 new LineSegs { freeWallseg, otherWallCenterline },
                 new PointDs { checkCenter_midPoint, splitArc_SnapPt_build.MidPoint },
                 RS.VALIDATION_ERROR_INVALID_WALL_PLACEMENT);
              isInFreeSeg = true;
            }
        }

         return isInFreeSeg;
      }
      #endregion

      #region WallAngleArc

      private void AngleArcMeasurementsUpdate()
      {
         // Nothing to measure without a wall
         if (_pWall == null)
         {
            AngleArcs = new AngleArcs();
            return;
         }

         PointDs pointsToFeedback = new PointDs();
         PointDs pointsToAngle = new PointDs();

         // make sure that the destination wall was set. 
         if (_pLevel.GetByID<LevelVertex>(_endVertID) is null)
         {
            return;
         }

         // Compute all the angle arc measurement info and update the display engine

         // Collect the new wall's center line's two end points. 
         LineSeg centerLine = _pWall.GetCenterLine();
         var startSide = _pWall.GetVertexID(0) == _startVertID ? 0 : 1;
         PointD pt0 = _snapPt;
         PointD pt1 = centerLine.GetPoint(startSide);
         pointsToFeedback.Add(pt0); // Positions up to two snapped to points.

         var nearWalls = FindNearWalls(_pWall, startSide);
         if (nearWalls.Any())
         {
            var nhpts = nearWalls.GetOppositePoints();
            pointsToAngle.AddRange(nhpts);
         }
         else
         {
            // With no neighbouring wall, the angle is measured from the positive X axis.
            pointsToAngle.Add(pt1 + new PointD(1.0, 0.0, 0.0));
         }

         // Result
         pointsToFeedback.AddRange(pointsToAngle);
         AngleArcs.Collect(pt1, pointsToFeedback, 180.0, out var ptCollection);
         AngleArcs.DetermineHighlighting(DimDefs.StdAngleIncr, 0.05, ptCollection);
         AngleArcs.SetBaseHeightForall(_pWall.GetMaxSurfaceHeight(), ptCollection);
         AngleArcs = new AngleArcs(ptCollection);
      }

      private Snapping.LineRecords FindNearWalls(WallBase nearWall, int side)
      {
         var walls = new Snapping.LineRecords();
         if (nearWall is null || (side != 0 && side != 1)) { return walls; }
         if (nearWall.GetVertex(side) is null) { return walls; }

         foreach (WallBase aWallCr in _snappableWalls)
         {
            // Skip our wall, along its line
            if (aWallCr.ID != _pWall.ID)
            {                                  // Wall is to the left (-1), the right (1), or not there (0)
               var side2 = nearWall.GetSharedEnd(aWallCr);
               if (side2 != -1) // side2 == 0 || side2 == 1, point is shared, else don't care.
               {
                  LevelVertex v0 = aWallCr.GetVertex(side2);
                  LevelVertex v1 = nearWall.GetVertex(side2);
                  var hasConnection = !ReferenceEquals(v0, v1); // Test if the walls are connected

                  var vector = aWallCr.GetCenterLine(); // Edge
                  var lr = new Snapping.LineRecord
                  {
                     Edge = vector,
                     ObjPtr = aWallCr,
                     SideID = hasConnection ? (side == 0 ? 1 : 0) : side
                  };
                  walls.Add(lr);
                  break;
               }
            }
         }
         // Add nearby wall
         return walls;
      }

      #endregion

   }
}
