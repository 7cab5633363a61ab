/*
 * Converts the standard roofs on a level into a roof-import sketch XML document, and prepares a
 * new level to receive an imported third-party roof. GetRoofDocument walks each roof's faces,
 * skipping faces whose shared ID was already seen, and turns their subface outlines into polygon
 * containers with optional dormer holes. It registers polygon vertices in a shared point list,
 * builds lines through AddRoofLines, then clears both lists and rebuilds them with
 * CoalesceColinearLines so merged collinear segments and shared points are renumbered.
 * AddRoofElements serialises the final containers into faces, lines, points and primitive
 * elements. FindPoint and FindLine carry the tolerance-based deduplication that lets neighbouring
 * faces reference the same point and line containers.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SktDocument = Sketch.Interface.SketchXMLDocument;


namespace Sketch.Busi
{
   public static partial class RoofImport
   {
        /// <summary>
        /// Maps each point id of the polygon to the ID of its RoofWirePoint in the master
        /// dictionary, keeping the polygon's order. It returns null when the id list is null or has
        /// fewer than three entries. Any id missing from the dictionary makes the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        private static SktIDs GetIDPointListOfPolygon(RIPolygon p, Dictionary<string, RoofWirePoint> masterRoofWirePoints)
        {
            var lp = p.pointids;
            if (lp == null || lp.Count < 3) { return null; }

            SktIDs ltmp = new SktIDs();

            for (int u = 0; u < lp.Count; u++)
            {
                ltmp.Add(masterRoofWirePoints[lp[u]].ID);
            }

            return ltmp;
        }

      /// <summary>
      /// Appends a new Level under the document's structure, flags it as a third-party roof and
      /// names it. Its code is derived from the name so that it does not collide with the codes
      /// gathered from the structure's current levels.
      /// </summary>
      private static Level PrepareLevel(Document sketchDocument, string levelName)
      {
         Structure structure = sketchDocument.GetStructure();
         Level addedLevel = structure.AddChildObject<Level>();
         addedLevel.InitializeFromUserPrefs(sketchDocument, false);

         // Get all existing levels
         var allLevelNames = new Namespace();
         allLevelNames.SetValidation(false);
         var allLevelCodes = new Namespace();
         foreach (Level childLevel in structure.GetLevels())
         {
            allLevelNames.Add(childLevel.Name);
            allLevelCodes.Add(childLevel.Code);
         }

         addedLevel.ThirdPartyRoof = true;

         // A null or empty name falls back to the fixed default label, so the code derivation
         // below always gets a non-empty name.
         if (string.IsNullOrEmpty(levelName))
            levelName = "3rd Party Roof";
         addedLevel.Name = levelName;
         addedLevel.Code = Dimensioned.GetValidCodeFromName(sketchDocument.Host, levelName, allLevelCodes);

         return addedLevel;
      }

      /// <summary>
      /// Rebuilds poly so that every side also carries the intermediate points where known points
      /// or roof lines touch it. For each side, the candidates are its two ends, any point
      /// container that snaps onto the side's interior, and the ends of parallel ridge, valley,
      /// flashing and edge lines lying on the side. The candidates are sorted along the side and
      /// appended, and near-duplicate points are dropped at the end.
      /// </summary>
      private static Polygon GetExportPolygon(StdRoof2s roofs, List<PointContainer> pointContainers, PlaneEq eq, Polygon poly, double distepsilon)
      {
         Polygon completePolygon = new Polygon();
         for (int i = 0; i < poly.Count; i++)
         {
            LineSeg thisSide = poly.GetSide(i);
            PointD pt0 = thisSide.P0;
            PointD pt1 = thisSide.P1;
            GeomD sidePointList = new GeomD();
            sidePointList.AddPoint(pt0);
            sidePointList.AddPoint(pt1);

            foreach (var container in pointContainers)
            {
               // A container point is only taken if it is neither end of the side, its snap
               // parameter t passes GT0 and LT1 so it projects between the ends, and it lies
               // within LE1 of its snapped position.
               if (thisSide.SnapPoint(container.point, out PointD snapPt, 1e-6) is var t && container.point != pt0 && container.point != pt1 && t.GT0() && t.LT1() && container.point.Distance2D(snapPt).LE1())
                  sidePointList.AddPoint(snapPt);
            }

            foreach (StdRoof2 r in roofs)
            {
               // This wide tolerance lets ridge, valley and edge endpoints that are slightly off
               // the side still split it.
               var epsilon = 127.0; // THERE CAN BE SOME ERROR DURING THE CREATION OF ROOF
               PointD thisVector = thisSide.GetVectorXY();

               foreach (Roof2.EdgeInfo ri in r.RidgeLines)
               {
                  PointD vector = ri.Edge.GetVectorXY();
                  // Ridge lines only need to be parallel within one degree. Unlike valley,
                  // flashing and edge lines, they are not checked for coplanarity with eq.
                  if (thisVector.IsParallelXY(vector, Angle.Turn.Deg1_0))
                  {
                     LineSeg ridgeLine = ri.Edge;
                     PointD p1 = ridgeLine.P0;
                     PointD p2 = ridgeLine.P1;

                     if (thisSide.IsPtOnSegXY(p1, out PointD snapPt, epsilon, out double t))
                        sidePointList.AddPoint(snapPt);

                     if (thisSide.IsPtOnSegXY(p2, out snapPt, epsilon, out t))
                        sidePointList.AddPoint(snapPt);
                  }
               }

               foreach (Roof2.EdgeInfo pi in r.ValleyLines)
               {
                  PointD vector = pi.Edge.GetVectorXY();
                  if (thisVector.IsParallelXY(vector, Angle.Turn.Deg1_0) && PlaneEq.CoplanarRatioD(pi.Eq, eq, .01))
                  {
                     LineSeg primLine = pi.Edge;
                     PointD p1 = primLine.P0;
                     PointD p2 = primLine.P1;

                     if (thisSide.IsPtOnSegXY(p1, out PointD snapPt, epsilon, out double t))
                        sidePointList.AddPoint(snapPt);

                     if (thisSide.IsPtOnSegXY(p2, out snapPt, epsilon, out t))
                        sidePointList.AddPoint(snapPt);
                  }
               }

               foreach (Roof2.EdgeInfo fi in r.FlashingLines)
               {
                  PointD vector = fi.Edge.GetVectorXY();
                  if (thisVector.IsParallelXY(vector, Angle.Turn.Deg1_0) && PlaneEq.CoplanarRatioD(fi.Eq, eq, .01))
                  {
                     LineSeg flashLine = fi.Edge;
                     PointD p1 = flashLine.P0;
                     PointD p2 = flashLine.P1;
                     // Flashing endpoints use twice the ridge tolerance and go through the roof's
                     // own FlashIsPtOnSegXY test instead of IsPtOnSegXY.
                     double epsilonB = 254.0; // THERE CAN BE SOME ERROR DURING THE CREATION OF ROOF

                     if (r.FlashIsPtOnSegXY(thisSide, p1, out PointD snapPt, 1e-6, epsilonB))
                        sidePointList.AddPoint(snapPt);

                     if (r.FlashIsPtOnSegXY(thisSide, p2, out snapPt, 1e-6, epsilonB))
                        sidePointList.AddPoint(snapPt);
                  }
               }

               foreach (Roof2.EdgeInfo ei in r.EdgeLines)
               {
                  PointD vector = ei.Edge.GetVectorXY();
                  if (thisVector.IsParallelXY(vector, Angle.Turn.Deg1_0) && PlaneEq.CoplanarRatioD(ei.Eq, eq, .01))
                  {
                     LineSeg edgeLine = ei.Edge;
                     PointD p1 = edgeLine.P0;
                     PointD p2 = edgeLine.P1;

                     if (thisSide.IsPtOnSegXY(p1, out PointD snapPt, epsilon, out double t))
                        sidePointList.AddPoint(snapPt);

                     if (thisSide.IsPtOnSegXY(p2, out snapPt, epsilon, out t))
                        sidePointList.AddPoint(snapPt);
                  }
               }
            }

            // Sorting by the parameter along thisSide puts the collected points in walking order
            // from P0 to P1, so the appended points keep the polygon's winding.
            sidePointList.SortByTXY(thisSide);
            completePolygon.AddPoints(sidePointList);
         }

         // Each side's P1 is also the next side's P0, so this pass merges those repeats and any
         // inserted points within 6.0 of each other.
         completePolygon.RemoveDuplicatePoints(true, 6.0);

         return completePolygon;
      }

      /// <summary>
      /// Linear search returning the first container whose point equals pt within epsilon. If none
      /// matches and addifnotexist is true, it appends a new container; otherwise it returns null.
      /// </summary>
      private static PointContainer FindPoint(List<PointContainer> pointContainers, PointD pt, double epsilon, bool addifnotexist)
      {
         foreach (var container in pointContainers)
         {
            if (container.point.IsEqual(pt, epsilon))
               return container;
         }

         if (addifnotexist == false) { return null; }

         var newPtContainer = new PointContainer();
         // Ids follow the list length, so with three containers present the new one gets "C3".
         // They stay unique only while this method is the only thing that appends to the list.
         newPtContainer.id = "C" + pointContainers.Count;
         newPtContainer.point = pt;
         pointContainers.Add(newPtContainer);

         return newPtContainer;
      }

      private static LineContainer FindLine(List<LineContainer> lineContainers, PointContainer pt0, PointContainer pt1, double epsilon)
      {
         return FindLine(lineContainers, pt0.point, pt1.point, epsilon);
      }

      /// <summary>
      /// Matches a line by its two endpoints in either direction, so (A,B) finds a stored (B,A). It
      /// returns null when nothing matches.
      /// </summary>
      private static LineContainer FindLine(List<LineContainer> lineContainers, PointD pt0, PointD pt1, double epsilon)
      {
         foreach (var container in lineContainers)
         {
            PointD this0 = container.points[0].point;
            PointD this1 = container.points[1].point;

            if ((pt0.IsEqual(this0, epsilon) && pt1.IsEqual(this1, epsilon)) || (pt0.IsEqual(this1, epsilon) && pt1.IsEqual(this0, epsilon)))
               return container;
         }
         return null;
      }

      /// <summary>
      /// Works in two passes over one polygon's ring of lines, then recurses into its holes. The
      /// first pass merges adjacent lines that have the same non-empty type and subtype, are
      /// parallel, and meet at a point used by exactly two lines. The second pass re-registers each
      /// surviving line's endpoints in allPoints and reuses any matching line already in allLines,
      /// so faces that share an edge end up with one shared container.
      /// </summary>
      private static void CoalesceColinearLinesInPolyContainer(PolygonContainer polygonContainer, List<LineContainer> allLines, List<PointContainer> allPoints, double epsilon)
      {
         var newLines = new List<LineContainer>();

         var lines = polygonContainer.lines;
         for (int i = 0; i < lines.Count; i++)
         {
            var thisLine = lines[i];
            var nextLine = lines[SktMathExt.Next(i, lines.Count)];

            // No merge when both types are empty or when type or subtype differ; the line is kept
            // as it stands.
            if ((thisLine.type.Length == 0 && nextLine.type.Length == 0) || (thisLine.type != nextLine.type || thisLine.subtype != nextLine.subtype))
            {
               // See if the current container line is already represented by a line in the list.
               // Because of the way we create lines earlier on, we know that if the epsilon is met, both the points will
               // be the exact same instance (ie. same address)
               if (!newLines.Contains(thisLine))
               {
                  newLines.Add(thisLine);
               }
            }
            else
            {
               var thisVector = thisLine.Line.GetVector();
               var nextVector = nextLine.Line.GetVector();

               // Only check if adjacent two lines of the same type are parallel (disregard others).
               // if the end of this one is shared by the beginning of the next one, they can be connect
               if (thisVector.IsEqualOrOpposite(nextVector) && ((thisLine.points[1].point.IsEqual(nextLine.points[0].point, 0.01) && thisLine.points[1].LineIDs.Count == 2) || (thisLine.points[0].point.IsEqual(nextLine.points[1].point, 0.01) && thisLine.points[0].LineIDs.Count == 2)))
               {
                  // Example: A runs (0,0)-(10,0) and B runs (10,0)-(20,0) with the same type, and
                  // the point at (10,0) has two line IDs. A becomes (0,0)-(20,0) and B is dropped.
                  var p0 = thisLine.points[0];
                  var p2 = thisLine.points[1];
                  var p3 = nextLine.points[0];
                  var p4 = nextLine.points[1];

                  // The old endpoint containers were captured above, so clearing here does not
                  // lose them.
                  thisLine.points.Clear();

                  // Merged Line
                  if ((p2.point.IsEqual(p3.point, 0.01)))
                  {
                     // Here this line's end meets the next line's start, so the merged span runs
                     // from this start to the next end.
                     thisLine.Line = new LineSeg(p0.point, p4.point);

                     thisLine.points.Add(p0);
                     thisLine.points.Add(p4);
                  }
                  else
                  {
                     // Otherwise this line's start meets the next line's end, so the span runs
                     // from the next start to this end.
                     thisLine.Line = new LineSeg(p3.point, p2.point);

                     thisLine.points.Add(p3);
                     thisLine.points.Add(p2);
                  }

                  // Need to replace the reference of the next line in all the polygons we store 
                  foreach (var p in nextLine.polys)
                     p.lines.Remove(nextLine);

                  // Remove the old line that was replaced.
                  if (newLines.Contains(nextLine))
                  {
                     newLines.Remove(nextLine);
                  }

                  // add it back on
                  if (!newLines.Contains(thisLine))
                  {
                     newLines.Add(thisLine);
                  }

                  // Removing nextLine shortens the list, so stepping back re-tests the merged line
                  // against its new neighbour; a run of three collinear pieces collapses into one.
                  i--; // Consecutive lines...
               }
               else if (!newLines.Contains(thisLine))
               {
                  newLines.Add(thisLine);
               }
            }
         }

         // Add or find lines in all lines

         var finalLines = new List<LineContainer>();
         foreach (LineContainer thisLine in newLines)
         {
            // if this line's points are unique, we know its safe to add it.  if they are
            // not, they are reference the same points, so we need to match those points
            // up with the points that already exist
            PointD p0 = thisLine.points[0].point;
            PointD p1 = thisLine.points[1].point;
            // The original coordinates p0 and p1 are kept for the FindLine lookup below, because
            // the containers stored here may be different instances at slightly different
            // positions within epsilon.
            thisLine.points[0] = FindPoint(allPoints, p0, epsilon, true);
            thisLine.points[1] = FindPoint(allPoints, p1, epsilon, true);

            // Check if this line is already there
            LineContainer oldLine = FindLine(allLines, p0, p1, .01);
            if (oldLine == null)
            {
               // if its not there, just add it like normal
               allLines.Add(thisLine);
               finalLines.Add(thisLine);
            }
            else
            {
               // see if the old line is already in the final lines list.  This will happen if we've previously created a polygon
               // with this same line already, and we just did a second pass on the same container
               LineContainer oldFinalLine = null;
               // Checking by id keeps a shared line from being listed twice in one polygon's final
               // ring.
               foreach (LineContainer fLine in finalLines)
               {
                  if (fLine.id == oldLine.id)
                  {
                     oldFinalLine = fLine;
                     break;
                  }
               }

               if (oldFinalLine == null)
               {
                  finalLines.Add(oldLine);
               }
            }
         }

         // Make sure new changes to the lines gets reflected in the polygon container
         polygonContainer.lines.Clear();
         polygonContainer.lines.AddRange(finalLines);

         // Holes receive the same merge and registration against the shared lists, so hole edges
         // can also reuse lines from neighbouring faces.
         foreach (var p in polygonContainer.holes)
            CoalesceColinearLinesInPolyContainer(p, allLines, allPoints, epsilon);
      }

      /// <summary>
      /// Applies the per-polygon merge to every polygon of every face. All calls share one allLines
      /// and allPoints, so the result depends on roof and face order.
      /// </summary>
      private static void CoalesceColinearLines(List<RoofContainer> roofContainers, List<LineContainer> allLines, List<PointContainer> allPoints, double epsilon)
      {
         foreach (var roof in roofContainers)
         {
            foreach (var f in roof.faces)
            {
               foreach (var polygonContainer in f.polygons)
               {
                  CoalesceColinearLinesInPolyContainer(polygonContainer, allLines, allPoints, epsilon);
               }
            }
         }
      }

      /// <summary>
      /// Returns null when the level is null or has no StdRoof2 children. Otherwise it returns the
      /// roof-import document for all of the level's standard roofs. With isConvertStdRoofToRWF
      /// set, each extra polygon of a face becomes its own face, and faces carry the roof-default
      /// data attribute.
      /// </summary>
      public static ISketchXMLDocument GetRoofDocument(Level pLevel, bool isConvertStdRoofToRWF = false)
      {
         if (pLevel == null) { return null; }
         StdRoof2s stdRoof2s = new StdRoof2s(pLevel.ChildrenOfType<StdRoof2>()); 

         if (!stdRoof2s.Any()) { return null; }

         // Reset all val and containers
         var pts = new List<PointContainer>();
         var lines = new List<LineContainer>();
         var roofs = new List<RoofContainer>();

         int polyIndex = 0;
         int primitiveIndex = 0;
         // Holds face shared IDs already exported; a face shared by two roofs is only emitted
         // under the first roof that reaches it.
         var dictHoleLineDisjoint = new HashSet<SktFaceID>();
         var allFacesList = new List<Roof2.Face>();

         foreach (var sRoof in stdRoof2s)
         {
            // Faces of every roof are gathered first, because the dormer check compares each face
            // against all others.
            allFacesList.AddRange(sRoof.GetUniqueFaces());
         }

         var faceList = new List<FaceContainer>();
         var allFaces = new List<FaceContainer>();

         foreach (StdRoof2 roof in stdRoof2s)
         {
            PointD thisOrigin = roof.Orientation;

            var newContainer = new RoofContainer();
            newContainer.type = roof.RoofType;

            // Only these four roof types get a primitive id; other types keep the default id and
            // are not written as primitives.
            if (roof.RoofType == RoofType.Gambrel || roof.RoofType == RoofType.DutchHip || roof.RoofType == RoofType.Barrel || roof.RoofType == RoofType.Turret)
               newContainer.id = PRIM_PREFIX + ++primitiveIndex;
            roofs.Add(newContainer);

            foreach (var f in roof.GetFaces())
            {
               var id = f.GetFaceSharedID();
               if (dictHoleLineDisjoint.Contains(id)) { continue; }
               dictHoleLineDisjoint.Add(id);
               var subfaces = f.GetSharedSubfaces();
               // Faces with no shared subfaces get no container at all and do not reach the
               // primFaces or primEnds lists.
               if (subfaces.Count == 0) continue;

               var faceContainer = new FaceContainer();
               faceContainer.faceName = id.ToFaceName();
               faceContainer.Face = f;
               newContainer.faces.Add(faceContainer);
               allFaces.Add(faceContainer);

               var polys = new Polygons();
               foreach (var subface in subfaces)
                  polys.Add(new Polygon(subface.poly));
               // When the subfaces enclose holes covered by a higher face, facePolys returns each
               // outer outline with its holes. Otherwise the subfaces are unioned below and each
               // result is exported without holes.
               bool isDormerExist = DormerHoleCheckGetRoofDocument(polys, f, allFacesList, out List<Tuple<Polygon, Polygons>> facePolys);

               if (!isDormerExist)
               {
                  BusiCore.UnionPolys(polys, 6.0);
                  facePolys.Clear();

                  foreach (var p in polys)
                     facePolys.Add(Tuple.Create(p, new Polygons()));
               }
               int holeCheck = 0;
               foreach (var poly in facePolys)
               {
                  var p = poly.Item1;
                  bool excludeBBox = false;
                  var bbox = p.GetBoundingCube();
                  // Polygons whose bounding box is under 254 in both X and Y are skipped; an empty
                  // box never excludes.
                  if (!bbox.IsEmpty())
                     excludeBBox = bbox.DeltaX < 254 && bbox.DeltaY < 254;

                  if (!excludeBBox)
                  {
                     // Projecting onto the face plane after simplifying gives the polygon the
                     // plane's Z at every vertex, which later point export relies on.
                     p.CoalesceColinearSides();
                     p.ProjectZToPlane(f.eq);

                     var polygonContainer = new PolygonContainer();
                     polygonContainer.id = "P" + polyIndex;
                     polygonContainer.Polygon = p;

                     if (isDormerExist)
                     {
                        double totalArea = p.Area();
                        // holes
                        foreach (var hole in poly.Item2)
                        {
                           hole.ProjectZToPlane(f.eq);
                           totalArea -= hole.Area();

                           var h = new PolygonContainer();
                           // Holes take the next indices after their outer polygon, so P3 with two
                           // holes yields P4 and P5, and the next polygon starts at P6.
                           h.id = "P" + ++polyIndex;
                           h.Polygon = hole;
                           h.area = hole.Area();
                           polygonContainer.holes.Add(h);
                        }
                        // The stored area is net of holes and divided by a unit factor. For
                        // example, a metric net area of 5e7 gives 2.0, and an imperial area of
                        // 4.645152e6 also gives 2.0.
                        polygonContainer.area = totalArea / (pLevel.GetIsMetric() ? 2.5e7 : 2.322576e+6);
                     }
                     else
                        polygonContainer.area = p.Area() / (pLevel.GetIsMetric() ? 2.5e7 : 2.322576e+6);

                     // During conversion, the second and later kept polygons of a face each get
                     // their own face container. It is listed in faceList so a unique name can be
                     // assigned after all faces exist.
                     if (isConvertStdRoofToRWF && holeCheck > 0)
                     {
                        FaceContainer newFace = new FaceContainer();
                        newFace.faceName = id.ToFaceName();
                        newFace.Face = f;
                        newContainer.faces.Add(newFace);
                        newFace.polygons.Add(polygonContainer);

                        faceList.Add(newFace);
                        allFaces.Add(newFace);
                        var faceVector = f.eq.GetVectorXY();

                        if (roof.RoofType == RoofType.DutchHip && thisOrigin.IsEqualOrOpposite(faceVector)) { newContainer.primEnds.Add(newFace); }
                        else { newContainer.primFaces.Add(newFace); }
                     }
                     else
                        faceContainer.polygons.Add(polygonContainer);

                     // Vertices are registered with a 24.0 tolerance, so nearby corners of
                     // adjacent faces collapse into one point container.
                     foreach (var pt in p)
                        FindPoint(pts, pt, 24.0, true);

                     // polyIndex keeps counting across faces and roofs, so polygon ids stay unique
                     // in the document.
                     polyIndex++;
                     holeCheck++;
                  }
               }

               var vector = f.eq.GetVectorXY();
               // For Dutch hip roofs, a face whose plane XY vector is equal or opposite to the
               // roof orientation counts as an end; every other face is a main primitive face.
               if (roof.RoofType == RoofType.DutchHip && thisOrigin.IsEqualOrOpposite(vector)) { newContainer.primEnds.Add(faceContainer); }
               else { newContainer.primFaces.Add(faceContainer); }
            }
         }

         //Update Face name after collating exisiting face with split ones in case of roof conversion.
         foreach (FaceContainer f in faceList)
         {
            // Split faces start with their parent's name. Renaming them here runs after every face
            // exists, so the uniqueness check sees all names.
            UpdateFaceContainer(ref polyIndex, f, allFaces);
         }

         int lineIndex = 0;
         // lineIndex starts at zero and is passed by reference, so one counter is carried across
         // every polygon processed.
         AddRoofLines(stdRoof2s, roofs, pts, lines, ref lineIndex, 24.0);

         // Both lists are emptied so the coalescing pass rebuilds them with only the points and
         // lines the merged polygons still reference. Point ids therefore restart from "C0".
         pts.Clear();
         lines.Clear();
         CoalesceColinearLines(roofs, lines, pts, 24.0); // Iterate the lines one last time to find consecutive lines that are colinear.
         return AddRoofElements(roofs, pts, lines, pLevel.GetIsMetric(), isConvertStdRoofToRWF);
      }

      /// <summary>
      /// Advances polyIndex until "F" plus the index is not used by any face, then assigns that
      /// name. For example, with polyIndex 4 and F5 taken, the face becomes F6. The shared counter
      /// moves forward as a side effect.
      /// </summary>
      private static void UpdateFaceContainer(ref int polyIndex, FaceContainer toName, List<FaceContainer> allFaces)
      {
         do
         {
            polyIndex++;
         }
         while (IsValidFaceName("F" + polyIndex, allFaces) == false);
         toName.faceName = "F" + polyIndex;
      }

      /// <summary>
      /// Returns false as soon as any face already uses the name; an empty list accepts every name.
      /// </summary>
      private static bool IsValidFaceName(string name, List<FaceContainer> allFaces)
      {
         foreach (FaceContainer f in allFaces)
         {
            if (f.faceName == name)
               return false;
         }
         return true;
      }

      /// <summary>
      /// Returns true only when the face's polygons union into shapes with holes and every hole
      /// passes the dormer hole check. facePolysWithHoles is assigned an empty list first, so the
      /// out value is set on every return path.
      /// </summary>
      private static bool DormerHoleCheckGetRoofDocument(Polygons facePolys, Roof2.Face face, List<Roof2.Face> facesall, out List<Tuple<Polygon, Polygons>> facePolysWithHoles)
      {
         facePolysWithHoles = new List<Tuple<Polygon, Polygons>>();
         var holes = new Polygons();
         // A single polygon cannot enclose a hole through union, so fewer than two polygons means
         // no dormer.
         if (facePolys == null || facePolys.Count < 2)
            return false;

         // The union fills holes with the inner rings it finds, using a 6.0 tolerance.
         var unioned = PolygonsEpsilon.UnionAllPolysXY(facePolys, holes, 6.0);

         //Hole check within a face based on given area tolerance
         if (holes.Count == 0 || unioned.Count < 1)
            return false;

         foreach (var hole in holes)
         {
            // One hole not covered by a higher face makes the whole face fall back to plain union.
            if (!DormerCheckGetRoofDocumentHoleCheck(hole, face, facesall))
               return false;
         }
         // Matching happens only after every hole is confirmed, and it consumes the holes list.
         facePolysWithHoles = MatchHolesToUnionedPolys(unioned, holes);
         return true;
      }

      /// <summary>
      /// Assigns each hole to the first unioned polygon that contains the hole's first vertex,
      /// removing it from holes so it cannot go to a second polygon. Holes left unmatched are
      /// dropped from the result.
      /// </summary>
      private static List<Tuple<Polygon, Polygons>> MatchHolesToUnionedPolys(Polygons unioned, Polygons holes)
      {
         var facePolysWithHoles = new List<Tuple<Polygon, Polygons>>();

         foreach (var u in unioned)
         {
            var polyHoles = new Polygons();

            // Iterating backwards keeps RemoveAt from shifting entries that have not been checked
            // yet.
            for (int j = holes.Count - 1; j >= 0; j--)
            {
               var h = holes[j];

               if (u.IsPtInside(h[0], true))
               {
                  polyHoles.Add(h);
                  holes.RemoveAt(j);
               }
            }
            facePolysWithHoles.Add(Tuple.Create(u, polyHoles));
         }

            return facePolysWithHoles;
      }

      /// <summary>
      /// Returns true when any other face's footprint overlaps the hole in XY and, somewhere in the
      /// overlap, lies above this face. Overlap vertices are projected onto both planes and
      /// compared by index.
      /// </summary>
      private static bool DormerCheckGetRoofDocumentHoleCheck(Polygon hole, Roof2.Face face, List<Roof2.Face> facesall)
      {
         foreach (var faceall in facesall)
         {
            // Faces with the same unique ID are the face itself and are skipped.
            if (face.GetUniqueID() != faceall.GetUniqueID())
            {
               foreach (var polyHole in faceall.FPPolys)
               {
                  var polys = PolygonsEpsilon.IntersectAllPolysXY(hole, polyHole, 6.0);
                  foreach (var item in polys)
                  {
                     var p1 = new Polygon(item);
                     var p2 = new Polygon(item);
                     p1.ProjectZToPlane(face.eq);
                     p2.ProjectZToPlane(faceall.eq);
                     int iMin = Math.Min(p1.Count, p2.Count);
                     for (int i = 0; i < iMin; i++)
                     {
                        // Example: at one overlap vertex this face's plane gives Z 3000 and the
                        // other gives 3500, so the hole is covered and the check succeeds.
                        if (p2[i].Z > p1[i].Z)
                           return true;
                     }
                  }
               }
            }
         }
         return false;
      }

      /// <summary>
      /// Writes one polygon element with its line path and area under elem, plus a nested holes
      /// element. It returns false and writes nothing for polygons that are too small.
      /// </summary>
      private static bool AddPolygonElement(PolygonContainer polygonContainer, SktDocument doc, ISketchXMLElement elem)
      {
         // Polygons with fewer than three lines, or with an XY area below the fixed threshold, are
         // rejected before any element is created.
         if (polygonContainer.lines.Count < 3 || polygonContainer.Polygon.AreaXY() < 232257.6)
         {
            //Do not process polygons created of lines.. It may cause problems in rendering.
            //PS - You cannot export only line to SketchXML.
            return false;
         }
         var polyElem = doc.CreateElement(TAG_POLYGON);
         polyElem.SetAttributeValue(ATTR_ID, polygonContainer.id);
         elem.AppendChild(polyElem);

         // The path is the comma-separated line ids in ring order, for example "L1,L2,L3".
         var pathList = "";
         for (int i = 0; i < polygonContainer.lines.Count; i++)
         {
            var line = polygonContainer.lines[i];
            pathList += line.id;
            pathList += i < polygonContainer.lines.Count - 1 ? "," : "";
         }
         polyElem.SetAttributeValue(ATTR_PATH, pathList);
         polyElem.SetAttributeValue(ATTR_AREA, polygonContainer.area.ToString("f2"));
         // A holes element is only added when holes exist. A rejected hole is simply left out and
         // does not affect this polygon's return value.
         if (polygonContainer.holes.Count != 0)
         {
            var holeElem = doc.CreateElement(TAG_HOLES);

            foreach (var p in polygonContainer.holes)
            {
               AddPolygonElement(p, doc, holeElem);
            }
            polyElem.AppendChild(holeElem);
         }

         return true;
      }

      /// <summary>
      /// Builds the document as import, then structures, then a single roof with faces, lines,
      /// points and primitives children. It fills them from the containers in that order: roofs and
      /// their faces, then lines, then points. isMetric picks the divisor used for overhang and
      /// coordinate output.
      /// </summary>
      private static ISketchXMLDocument AddRoofElements(List<RoofContainer> roofContainers, List<PointContainer> pointContainers, List<LineContainer> lineContainers, bool isMetric, bool isConvertStdRoofToRWF = false)
      {
         var doc = new SktDocument();
         var import = doc.CreateElement(TAG_SKETCH_IMPORT);
         var structElem = doc.CreateElement(TAG_STRUCTURES); 

         doc.AppendChild(import);
         import.AppendChild(structElem);

         var roofElem = doc.CreateElement(TAG_ROOF);
         roofElem.SetAttributeValue(ATTR_ID, "ROOF0");
         structElem.AppendChild(roofElem);

         var linesElem = doc.CreateElement(TAG_LINES);
         var pointsElem = doc.CreateElement(TAG_POINTS);
         var facesElem = doc.CreateElement(TAG_FACES);
         var primsElem = doc.CreateElement(TAG_PRIMITIVES);
         roofElem.AppendChild(facesElem);
         roofElem.AppendChild(linesElem);
         roofElem.AppendChild(pointsElem);
         roofElem.AppendChild(primsElem);

         foreach (var roofContainer in roofContainers)
         {
            foreach (var faceContainer in roofContainer.faces)
            {
               var faceElem = doc.CreateElement(TAG_FACE);
               faceElem.SetAttributeValue(ATTR_ID, faceContainer.faceName);
               // Only conversion output tags faces with the roof default data.
               if (isConvertStdRoofToRWF)
                  faceElem.SetAttributeValue(ATTR_ADD_DATA, ADDTIONAL_DATA_ROOF_DEFAULTS);

               bool b = false;
               foreach (var p in faceContainer.polygons)
               {
                  // The OR collects whether at least one polygon of the face was written.
                  b |= AddPolygonElement(p, doc, faceElem);
               }

               if (b)    // we're only adding it to the XML if the faces are actually added, otherwise it creates unnecessary elements
                  facesElem.AppendChild(faceElem);
            }

            ISketchXMLElement tag = null;

            // Only the four primitive roof types produce a primitive element; other types fall
            // through with a null tag.
            switch (roofContainer.type)
            {
               case RoofType.DutchHip: tag = doc.CreateElement(TAG_DUTCH); break;
               case RoofType.Barrel: tag = doc.CreateElement(TAG_BARREL); break;
               case RoofType.Gambrel: tag = doc.CreateElement(TAG_GAMBREL); break;
               case RoofType.Turret: tag = doc.CreateElement(TAG_TURRET); break;
               default: break;
            }

            if (tag != null)
            {
               var faceList = "";
               tag.SetAttributeValue(ATTR_ID, roofContainer.id);

               // At this point, all the faces should be simple, export the id's and pack them into a list
               var faces = roofContainer.primFaces;
               // Face names are joined with commas in primFaces order.
               for (int i = 0; i < faces.Count; i++)
               {
                  faceList += faces[i].faceName;
                  faceList += i < faces.Count - 1 ? "," : "";
               }
               tag.SetAttributeValue(ATTR_FACES, faceList);

               if (roofContainer.type == RoofType.DutchHip)
               {
                  string endList = String.Empty;
                  var ends = roofContainer.primEnds;
                  for (int i = 0; i < ends.Count; i++)
                  {
                     endList += ends[i].faceName;
                     endList += i < ends.Count - 1 ? "," : "";
                  }

                  // The ends attribute is omitted when a Dutch hip has no end faces.
                  if (endList.Length != 0)
                     tag.SetAttributeValue(ATTR_ENDS, endList);
               }

               primsElem.AppendChild(tag);
            }
         }

         foreach (var lineCont in lineContainers)
         {
            var lineElem = doc.CreateElement(TAG_LINE);
            lineElem.SetAttributeValue(ATTR_ID, lineCont.id);
            lineElem.SetAttributeValue(ATTR_TYPE, lineCont.type);
            lineElem.SetAttributeValue(ATTR_SUBTYPE, lineCont.subtype);
            // Store overhang values in feet
            var overhang = "";
            // Zero or negative overhang is written as an empty attribute. Otherwise it is divided
            // by the unit factor, so an imperial 3048 becomes "2.00".
            if (lineCont.overhang > 0.0)
               overhang = (lineCont.overhang / (isMetric ? 5000.0 : 1524.0)).ToString("f2");
            lineElem.SetAttributeValue(ATTR_OVERHANG, overhang);

            var pathList = "";
            // A line path is its two point container ids, as in "C0,C1".
            pathList += lineCont.points[0].id;
            pathList += ",";
            pathList += lineCont.points[1].id;
            lineElem.SetAttributeValue(ATTR_PATH, pathList);

            linesElem.AppendChild(lineElem);
         }

         foreach (var ptCont in pointContainers)
         {
            var ptElem = doc.CreateElement(TAG_POINT);
            ptElem.SetAttributeValue(ATTR_ID, ptCont.id);

            //We have to store the roof data raw, we cant convert units here. It is converted on the client end.
            double x, y, z;
            // Coordinates are divided by the unit factor and Z is offset by a constant, with eight
            // decimals kept.
            if (isMetric == false)
            {
               x = ptCont.point.X / 1524.0;
               y = ptCont.point.Y / 1524.0;
               z = ptCont.point.Z / 1524.0 - ERROR_THRESHOLD_AREA_SF;
            }
            else
            {
               x = ptCont.point.X / 5000.0;
               y = ptCont.point.Y / 5000.0;
               z = ptCont.point.Z / 5000.0 - ERROR_THRESHOLD_LENGTH_LF;
            }
            ptElem.SetAttributeValue(ATTR_DATA, $"{x.ToString("f8")},{y.ToString("f8")},{z.ToString("f8")}");
            pointsElem.AppendChild(ptElem);
         }

         return doc;
      }

      /// <summary>
      /// Feeds every polygon of every face to ProcessPolygonContainer, sharing the point and line
      /// lists and the line counter across all calls.
      /// </summary>
      private static void AddRoofLines(StdRoof2s roofs, List<RoofContainer> roofContainers, List<PointContainer> pointContainers, List<LineContainer> lineContainers, ref int lineIndex, double epsilon)
      {
         foreach (var roofContainer in roofContainers)
         {
            foreach (var faceContainer in roofContainer.faces)
            {
               foreach (var poly in faceContainer.polygons)
               {
                  ProcessPolygonContainer(roofs, faceContainer, poly, pointContainers, lineContainers, ref lineIndex, epsilon);
               }
            }
         }
      }
   }
}
