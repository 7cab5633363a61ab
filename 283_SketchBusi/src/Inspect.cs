/*
 * Checks a level's rooms and walls for sketch problems and records each one as an issue text, a
 * suggested solution and the offending object's ID. InspectLevel clears the shared issue list and
 * sends each child to the room or wall checks by its type. It returns true only when nothing was
 * recorded. Callers then read results with GetIssueCount and GetIssue by index, so results from
 * one InspectLevel call are replaced by the next. Texts come from resource keys, and one object
 * can collect several issues because every check appends on its own.
 */
using System;
using System.Collections.Generic;
using Sketch.Sys;


namespace Sketch.Busi
{
   public class Inspect
   {
      public Inspect()
      {
         _issues = new List<InspectionIssue>();
      }

      public int GetIssueCount
      {
         get {return _issues.Count;}
      }

      /// <summary>
      /// idx must lie in 0..GetIssueCount-1 because the list is indexed directly; the object's ID
      /// is handed back converted to long.
      /// </summary>
      public bool GetIssue(int idx, out string issue, out string solution, out long id)
      {
         InspectionIssue inspectionIssue  = _issues[idx];
         if (inspectionIssue != null)
         {
            issue    = inspectionIssue._issue;
            solution = inspectionIssue._solution;
            id       = (long)inspectionIssue._obj;
            return true;
         }
         issue    = "";
         solution = "";
         id       = -1;
         return false;
      }

      /// <summary>
      /// Children other than rooms and walls are skipped. The result is true only when no check
      /// added an issue.
      /// </summary>
      public bool InspectLevel(Level level)
      {
         _issues.Clear();

         foreach (Base b in level.AllChildren())
         {
            switch(b.SketchType)
            {
               case TypeID.Room:
                  InspectRoom((Room)b);
                  break;
               case TypeID.Wall:
                  InspectWall((Wall)b);
                  break;
               default:
                  break;
            }
         }

         return _issues.Count == 0;
      }
      #region Private area
      /// <summary>
      /// One entry per detected problem; _obj is the room or wall the issue belongs to.
      /// </summary>
      private class InspectionIssue
      {
         public CoreEnumerations.SktID  _obj;
         public string  _issue;
         public string  _solution;
      }

      private readonly List<InspectionIssue>   _issues;

      /// <summary>
      /// Reads the room's "F" variable as an area and flags it when LT1 holds, unless the ceiling
      /// is WC_ON_FRAMING, or when it exceeds 1000. It then scans the walls for the two flags
      /// described below.
      /// </summary>
      private void InspectRoom(Room room)
      {
         double area;
         room.GetVariable("F", out area, null, false);

         if (Sketch.Interface.Extras.SktMathExt.LT1(area))
         {
            if (room.CeilingType != Sketch.Sys.CeilingTypeID.WC_ON_FRAMING)
            {
               InspectionIssue issue = new InspectionIssue();
               issue._issue    = Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTROOM_ISSUE1");
               issue._solution = Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTROOM_SOLUTION1");
               issue._obj      = room.ID;
               _issues.Add(issue);
            }
         }
         else if (Interface.Extras.SktMath.DoubleGT(area, 1000))
         {
            InspectionIssue issue = new InspectionIssue();
            issue._issue    = Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTROOM_ISSUE2");
            issue._solution = Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTROOM_SOLUTION2");
            issue._obj      = room.ID;
            _issues.Add(issue);
         }

         // hasMissing becomes true on any missing wall, or on a door or standard opening in a
         // non-missing wall. hasAnyConnecting stays true only if every wall is missing or the room
         // has no walls. Example: four solid walls with only a window give issue 3 and not issue
         // 4.
         bool hasMissing       = false;
         bool hasAnyConnecting = true;

         Walls walls           = new Walls(room.GetWalls());

         foreach (Wall wall in walls)
         {
            if (wall.IsMissing())
               hasMissing = true;
            else
            {
               hasAnyConnecting = false;
               if (wall.HasOpenings() == true)
               {
                  WallOpenings wallOpenings = new WallOpenings(wall.GetAllOverlappingWallOpenings());

                  foreach (WallOpening wallOpening in wallOpenings)
                  {
                     if ((wallOpening.OpeningType == CoreEnumerations.WOPTypeID.SKT_WOP_DOOR) ||
                         (wallOpening.OpeningType == CoreEnumerations.WOPTypeID.SKT_WOP_STANDARD))
                     {
                        hasMissing = true;
                        // This break leaves only the opening loop of this wall; the wall loop
                        // keeps going.
                        break;
                     }
                  }
               }
            }
         }

         if (!hasMissing)
         {
            InspectionIssue issue = new InspectionIssue();
            issue._issue    = Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTROOM_ISSUE3");
            issue._solution = Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTROOM_SOLUTION3");
            issue._obj      = room.ID;
            _issues.Add(issue);
         }

         // A room with zero walls also lands here, because the flag starts true.
         if (hasAnyConnecting)
         {
            InspectionIssue issue = new InspectionIssue();
            issue._issue = Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTROOM_ISSUE4");
            issue._solution = Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTROOM_SOLUTION4");
            issue._obj = room.ID;
            _issues.Add(issue);
         }
      }

      private void InspectWall(Wall wall)
      {
         // Flags walls whose direction is not a multiple of 22.5 degrees. The angle is scaled by
         // 10 and rounded, so 45 becomes 450, and 450 % 225 == 0 passes. 30 becomes 300, which
         // leaves 75 and is flagged. 89.9999999 rounds to 900 and passes.
         double angle = wall.GetVector().Angle;
         // round the angle to a whole number in order to include the value
         // that may not be equall to even degree e.g. 89,9999999999999986
         int intAngle = Sketch.Interface.Extras.SktMath.RoundDoubleToInt(angle * 10);

         if ( intAngle % 225 != 0 )
         {
            InspectionIssue issue = new InspectionIssue();
            issue._issue    = Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTWALL_ISSUE");
            issue._solution = Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTWALL_SOLUTION");
            issue._obj      = wall.ID;
            _issues.Add(issue);
         }

         // The short-wall and opening checks run for every wall; the construction check is skipped
         // in OnSiteMode.
         InspectShortWall(wall);
         InspectWallOpenings(wall);

         if (((Base)wall).Host.SkMode != Interface.SketchMode.OnSiteMode)
         {
            InspectWallConstruction(wall);
         }
      }

      private void InspectShortWall(Wall wall)
      {
         LevelVertex start = wall.GetVertex(0);
         LevelVertex end   = wall.GetVertex(1);

         PointD a          = start.Point;
         PointD b          = end.Point;

         // The limit grows with thickness. Example: thickness 100 gives a limit of 508 + 50 = 558,
         // so endpoints 500 apart are flagged.
         if (b.Distance2D(a) < 508 + wall.Thickness/2)
         {
            InspectionIssue issue = new InspectionIssue();
            issue._issue    = Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTSHORTWALL_ISSUE");
            issue._solution = Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTSHORTWALL_SOLUTION");
            issue._obj      = wall.ID;
            _issues.Add(issue);
         }
      }

      /// <summary>
      /// These run in this order. The first two add at most one issue each per wall, and the size
      /// check can add one per opening surface polygon.
      /// </summary>
      private void InspectWallOpenings(Wall wall)
      {
         InspectWallWopOverlap(wall);
         InspectWopWopOverlap(wall);
         InspectWopSize(wall);
      }

      /// <summary>
      /// Moves each opening's surface polygons into the flat XY frame of wall surface 0. The
      /// bounding box then gives the width along its top edge (w) and the height down its left edge
      /// (h).
      /// </summary>
      private void InspectWopSize(Wall wall)
      {
         WallOpenings wallOpenings = new WallOpenings(wall.GetAllOverlappingWallOpenings());

         foreach (WallOpening wop in wallOpenings)
         {
            Transform inTransform = new Transform();
            Transform outTransform = new Transform();
            wall.GetSurfacePoly(0).DeprecatedGetFlopXYMatrix(inTransform.Matrix, outTransform.Matrix);

            Polygons surfacePolys = wop.GetSurfacePolys(wall, 0);

            foreach (Polygon surfacePoly in surfacePolys)
            {
               surfacePoly.Transform(inTransform);
               BoundingCube bc = surfacePoly.GetBoundingCube();

               LineSeg w = new LineSeg(bc.TopLeftXY, bc.TopRightXY);

               LineSeg h = new LineSeg(bc.TopLeftXY, bc.BottomLeftXY);
               // Windows are flagged when either side exceeds 15240. Doors narrower than 1524 get
               // issue 2. Doors at least 1524 wide get issue 3 only if they are single and at
               // least 12192 wide. Example: a 13000-wide single door gives issue 3, and the same
               // width as a double door gives nothing.
               if (wop.OpeningType == CoreEnumerations.WOPTypeID.SKT_WOP_WINDOW)
               {
                  if (w.GetLengthXY() > 15240 || h.GetLengthXY() > 15240)
                  {
                     InspectionIssue issue = new InspectionIssue();
                     issue._issue = Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTWOPSIZE_ISSUE1");
                     issue._solution = Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTWOPSIZE_SOLUTION1");
                     issue._obj = wall.ID;
                     _issues.Add(issue);
                  }
               }
               else if (wop.OpeningType == CoreEnumerations.WOPTypeID.SKT_WOP_DOOR)
               {
                  if (w.GetLengthXY() < 1524)
                  {
                     InspectionIssue issue = new InspectionIssue();
                     issue._issue = Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTWOPSIZE_ISSUE2");
                     issue._solution = Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTWOPSIZE_SOLUTION2");
                     issue._obj = wall.ID;
                     _issues.Add(issue);
                  }
                  else if (!wop.DoubleDoor && wop.DoorType != Interface.DoorTypeID.Double)
                  {
                     if (w.GetLengthXY() >= 12192)
                     {
                        InspectionIssue issue = new InspectionIssue();
                        issue._issue = Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTWOPSIZE_ISSUE3");
                        issue._solution = Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTWOPSIZE_SOLUTION3");
                        issue._obj = wall.ID;
                        _issues.Add(issue);
                     }
                  }
               }
            }
         }
      }

      //  Inspection for the Issue of a Wall Opening Extending Beyond the Wall
      private void InspectWallWopOverlap(Wall wall)
      {
         // Missing walls are skipped here.
         if ( wall.IsMissing())
            return;

         Transform inTransform     = new Transform();
         Transform outTransform    = new Transform();

         Polygon   wallSurfacePoly = wall.GetSurfacePoly(0);
         Polygon   bottomPoly      = wall.GetSurfacePoly(1);

         // The matrix comes from surface 0, and surface 1 is moved with the same transform, so all
         // polygons are compared in one frame.
         wallSurfacePoly.DeprecatedGetFlopXYMatrix(inTransform.Matrix, outTransform.Matrix);
         wallSurfacePoly.Transform(inTransform);
         bottomPoly.Transform(inTransform);

         WallOpenings overlappingWop = new WallOpenings(wall.GetAllOverlappingWallOpenings());

         foreach (WallOpening wallOpening in overlappingWop)
         {
            Polygon wopPoly            = wallOpening.GetShapePoly();
            wopPoly.Transform(inTransform);
            PolygonIntersect intersect = new PolygonIntersect();
            Polygons polyRes           = new Polygons();
            Polygons polyRes1          = new Polygons();
            Polygons polyRes2          = new Polygons();

            // Any polygon left in the third result list raises the issue. The method then returns,
            // so a wall gets at most one such issue, with solution 1 for surface 0 and solution 2
            // for surface 1.
            intersect.IntersectXY(wallSurfacePoly, wopPoly, polyRes, polyRes1, polyRes2);

            if (polyRes2.Count > 0)
            {
               var issue = new InspectionIssue();
               issue._issue = Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECT_WALLWOPOVERLAP_ISSUE");
               issue._solution = Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECT_WALLWOPOVERLAP_SOLUTION1");
               issue._obj = wall.ID;
               _issues.Add(issue);
               return;
            }

            // The result lists are cleared so the surface-1 test does not see polygons left from
            // the surface-0 test.
            polyRes.Clear();
            polyRes1.Clear();
            polyRes2.Clear();
            intersect.IntersectXY(bottomPoly, wopPoly, polyRes, polyRes1, polyRes2);

            if (polyRes2.Count > 0)
            {
               var issue = new InspectionIssue();
               issue._issue = Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECT_WALLWOPOVERLAP_ISSUE");
               issue._solution = Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECT_WALLWOPOVERLAP_SOLUTION2");
               issue._obj = wall.ID;
               _issues.Add(issue);
               return;
            }
         }

         return;
      }

      //  Inspection for the Issue of a Wall Opening Overlapping with Other Wall Opening
      private void InspectWopWopOverlap(Wall wall)
      {
         // Each opening's matrix is taken from its own shape polygon and applied to every other
         // opening, so each ordered pair is tested in the first opening's frame. With n openings
         // that means up to n*(n-1) intersections.
         Polygon wopPoly;
         var inTransform = new Transform();
         var outTransform = new Transform();

         var overlappingWop = new WallOpenings(wall.GetAllOverlappingWallOpenings());

         foreach (WallOpening wallOpening in overlappingWop)
         {
            wopPoly = wallOpening.GetShapePoly();
            wopPoly.DeprecatedGetFlopXYMatrix(inTransform.Matrix, outTransform.Matrix);
            wopPoly.Transform(inTransform.Matrix);

            foreach (WallOpening wallOpeningToCompare in overlappingWop)
            {
               // ReferenceEquals keeps an opening from being compared with itself.
               if (ReferenceEquals(wallOpening, wallOpeningToCompare))
               {
                  continue;
               }

               Polygon wopPolyToCompare = wallOpeningToCompare.GetShapePoly();
               wopPolyToCompare.Transform(inTransform.Matrix);
               PolygonIntersect intersect = new PolygonIntersect();
               Polygons polyRes = new Polygons();
               Polygons polyRes1 = new Polygons();
               Polygons polyRes2 = new Polygons();
               // The first pair for which IntersectXY returns true adds a single issue and ends
               // the check for this wall.
               if (intersect.IntersectXY(wopPoly, wopPolyToCompare, polyRes, polyRes1, polyRes2))
               {
                  var issue = new InspectionIssue();
                  issue._issue = Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECT_WOPWOPOVERLAP_ISSUE");
                  issue._solution = Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECT_WOPWOPOVERLAP_SOLUTION");
                  issue._obj = wall.ID;
                  _issues.Add(issue);
                  return;
               }
            }

         }
         return;
      }

      /// <summary>
      /// Walls that are both missing and missing top to bottom are skipped. Otherwise the stud and
      /// block items are loaded by persist name from the "SKDDWS" and "SKDDWB" lists. Framed walls
      /// compare thickness with stud width, CMU walls compare it with block width, and the
      /// comparison uses tolerance DIF.
      /// </summary>
      private void InspectWallConstruction(Wall wall)
      {
         if (((WallBase)wall).IsMissing() && ((WallBase)wall).IsMissingTopToBottom())
            return;

         Interface.IHost host = ((Base)wall).Host;
         Interface.SKDDItem studSize =  host.LoadDDItemFromPersistName(
            "SKDDWS", wall.StudSize);

         const double DIF = 127; // If the thickness in dim is not what user expected, We give a warning.

         Interface.SKDDItem blockSize =  host.LoadDDItemFromPersistName(
            "SKDDWB", wall.BlockSize);

         bool inspect = true;
         string constructionType = "";
         // Because of the else-if, a framed wall with no stud item moves on to the CMU test, whose
         // construction check fails, so no issue is added.
         if (studSize != null &&
            wall.WallConstruction == CoreEnumerations.WallConstructionID.WC_FRAMED)
         {
            if (!Interface.Extras.SktMathExt.EQ(wall.Thickness, studSize.Width, DIF))
            {
               inspect = false;
            }
            if (!inspect)
            {
               constructionType = Sketch.Data.Res.RC.GetStr("SKINSPECT_FRAMING");
            }
         }
         else if (blockSize != null &&
                  wall.WallConstruction == CoreEnumerations.WallConstructionID.WC_CMU)
         {
            if (!Interface.Extras.SktMathExt.EQ(wall.Thickness, blockSize.Width, DIF))
            {
               inspect = false;
            }
            if (!inspect)
            {
               constructionType = Sketch.Data.Res.RC.GetStr("SKINSPECT_CMU_BLOCK_SIZE");
            }
         }
         if (!inspect)
         {
            InspectionIssue issue = new InspectionIssue();
            issue._issue = Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTWALLCONSTRUCTION_ISSUE");
            // "{0}" is replaced by plain text substitution rather than string.Format, so any other
            // braces in the resource text stay as they are.
            issue._issue = issue._issue.Replace("{0}", constructionType);

            issue._solution    = Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTWALLCONSTRUCTION_SOLUTION");
            issue._solution = issue._solution.Replace("{0}", constructionType);

            issue._obj      = wall.ID;
            _issues.Add(issue);
         }
      }
      #endregion
   }
}
