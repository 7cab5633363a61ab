namespace Sketch.Busi
{
  using System.Collections.Generic;
  using Sketch.Interface.Extras;
  using Sketch.Sys;

  /// <summary>
  /// Handles roof import construction.
  /// </summary>
  public static partial class RoofImport
  {
    /// <summary>
    /// Return a list of multiface prims.  Immediately remove faces that are part of these prims from
    /// the faces list.
    /// </summary>
    public static void FindMultiFacePrims(List<RIPrimData> primData, List<RIFace> faces, List<RIPrimMultiFace> multiFacePrims)
    {
      // Walks backwards because matching entries are removed from primData in place; a forward
      // index would skip the entry after each removal.
      for (int i = primData.Count - 1; i >= 0; --i)
      {
        var data = primData[i];
        if (RIPrimMultiFace.IsMultiFace(data))
        {
          var mf = new RIPrimMultiFace();
          // Faces claimed by a successful build are taken out of the shared faces list so later
          // gable and hip searches cannot reuse them.
          if (mf.BuildPrim(data, faces))
          {
            multiFacePrims.Add(mf);
            foreach (var ff in mf.Faces)
            {
              faces.Remove(ff);
            }
          }

          // Remove the primitive in any case.
          primData.RemoveAt(i);
        }
      }
    }

    /// <summary>
    /// Runs the whole grouping pipeline in a fixed order: find conns, mark dormers, sort by ridge
    /// height, split faces, drop conns that cannot form a base poly, work out overlaps, extend to
    /// bounds and finally combine contiguous gables.
    /// </summary>
    public static void FindPrimitives(List<RIPrimData> primData, List<RIFace> faces, RIPrimitives conns, bool dontFindOverlap, bool checkLineTypes)
    {
      // First, find all common ridge gable vertices
      FindGableConns(faces, conns, checkLineTypes);

      // Find all common hip conns
      FindHipConns(faces, conns, checkLineTypes);

      // Find all conns based on the primData info
      FindFromPrimData(faces, primData, conns, checkLineTypes);

      // Identify all dormers before splitting prims
      IdentifyDormers(conns, faces);

      // Sort all found primitives by max height.
      conns.Sort(CompareConnRidgeHeight);

      // Split faces where Primitives cut them
      var badConns = new RIPrimitives();
      List<RIFace> splitToAdd;
      // Higher conns come first after the sort, so their faces are split before lower conns that
      // cut into them are handled.
      RoofImport.SplitFacesForPrimitives(conns, badConns, out splitToAdd);

      // Split off the ridge/hip lines from faces that intersect
      List<RIFace> newFaces = new List<RIFace>();
      for (int i = 0; i < conns.Count; ++i)
      {
        var conn = conns[i];

        // Conns rejected during splitting, or unable to build a base union poly, are dropped here;
        // the index is stepped back so the next conn is not skipped after RemoveAt.
        if (badConns.Contains(conn) || !conn.CreateBaseUnionPoly(true))
        {
          // Faces of a dropped conn that were split off a parent are kept as free faces, so the
          // split geometry is not lost along with the conn.
          KeepSplitFacesFromBadConn(conn, newFaces);
          conns.RemoveAt(i);
          --i;
          continue;
        }

        // Outlier pieces split off the conn become free faces in the main list.
        var splitOffaces = conn.SplitOffOutLiers();
        faces.AddRange(splitOffaces);

        SplitOffHipOutliers(conn, newFaces);

        // The base union poly is rebuilt after the hip split because the conn's faces may have
        // changed; a conn that now fails is dropped the same way as above.
        if (!conn.CreateBaseUnionPoly(false))
        {
          KeepSplitFacesFromBadConn(conn, newFaces);
          conns.RemoveAt(i);
          --i;
          continue;
        }

        // Faces owned by a surviving conn leave the free face list so they are neither handled
        // twice nor counted as overlap against themselves.
        faces.Remove(conn.GableFaceA);
        faces.Remove(conn.GableFaceB);
        if (conn.HipEndC != null)
        {
          faces.Remove(conn.HipEndC);
        }

        if (conn.HipEndD != null)
        {
          faces.Remove(conn.HipEndD);
        }
      }

      // New faces are added only after the loop, so the list being looped over does not grow
      // during it.
      if (newFaces.Count > 0)
      {
        faces.AddRange(newFaces);
      }

      if (splitToAdd != null && splitToAdd.Count > 0)
      {
        faces.AddRange(splitToAdd);
      }

      // Figure out overlaps between all conns
      foreach (var face in faces)
      {
        // Face overlaps must be found before conn overlaps and before combine candidates, since
        // the later steps read them.
        face.FindOverlap(conns, faces, null, dontFindOverlap);
      }

      foreach (var conn in conns)
      {
        conn.FindOverlap(conns, faces, dontFindOverlap);
      }

      FindCombineCandidates(conns, badConns);

      // Merge polys are worked out for every conn before any are applied, so no conn sees a
      // neighbour that has already been extended.
      for (int i = 0; i < conns.Count; ++i)
      {
        conns[i].ExtendToBoundsCalcMergePolys(conns, faces);
      }

      for (int i = 0; i < conns.Count; ++i)
      {
        if (!dontFindOverlap)
        {
          // When overlap detection is turned off there is nothing to clean up, so only the apply
          // step runs.
          conns[i].CleanupOverlap();
        }

        conns[i].ExtendToBoundsApplyMergePolys();
      }

      // Combine gables that are contiguous
      CombineGables(conns);
    }

    /// <summary>
    /// HipEndC and HipEndD may be null; the per-face helper skips them.
    /// </summary>
    public static void KeepSplitFacesFromBadConn(RIPrimGableHip conn, List<RIFace> keepFaces)
    {
      KeepSplitFacesFromBadConnFace(conn.GableFaceA, keepFaces);
      KeepSplitFacesFromBadConnFace(conn.GableFaceB, keepFaces);
      KeepSplitFacesFromBadConnFace(conn.HipEndC, keepFaces);
      KeepSplitFacesFromBadConnFace(conn.HipEndD, keepFaces);
    }

    /// <summary>
    /// Only faces with a parent are results of a split; original faces are still in the main face
    /// list, so adding them would duplicate them.
    /// </summary>
    public static void KeepSplitFacesFromBadConnFace(RIFace face, List<RIFace> keepFaces)
    {
      if (face != null && face.ParentFace != null)
      {
        keepFaces.Add(face);
      }
    }

    /// <summary>
    /// Identify faces as dormers, if they are above other faces in the same model area.  Identify any
    /// faces as dormers if they are above other faces in the same model area.
    /// </summary>
    public static void IdentifyDormers(RIPrimitives conns, List<RIFace> faces)
    {
      // Records every face already tested as part of a structure, so the shed-dormer pass below
      // skips it.
      var connFaces = new List<RIFace>();

      // Identify dormers for connected / combined bases
      foreach (var conn in conns)
      {
        var test = true;
        if (conn.UnionPoly == null)
        {
          // Builds the union poly on demand; if the build fails, the conn is not tested.
          test = conn.CreateBaseUnionPoly(false);
        }

        if (test && conn.UnionPoly.Count >= 3)
        {
          var cFaces = conn.GetFaces();
          var connUnionPoly = GetUSPolyFromLineOffsets(cFaces, conn.UnionPoly);
          if (connUnionPoly != null)
          {
            // Find dormers in a connected structure
            foreach (var cFace in cFaces)
            {
              var facePoly = GetUSPolyFromLineOffsets(new List<RIFace> { cFace }, cFace.Poly);
              if (facePoly != null)
              {
                IdentifyDormers(cFace, faces, conn.UnionPoly, facePoly, connUnionPoly);
                connFaces.Add(cFace);
              }
            }
          }
        }
      }

      // Looking for a few other dormers, that are not part of a primitive structure (shed roof dormers)
      foreach (var face in faces)
      {
        if (!connFaces.Contains(face))
        {
          var facePoly = GetUSPolyFromLineOffsets(new List<RIFace> { face }, face.Poly);
          if (facePoly != null)
          {
            // A lone face serves as its own footprint and its own offset poly.
            IdentifyDormers(face, faces, face.Poly, facePoly, facePoly);
          }
        }
      }
    }

    /// <summary>
    /// Grows fpPoly outward, side by side, by the largest overlap offset found on that side, giving
    /// the footprint with the overhangs that could be built now. Returns null for fewer than three
    /// points, or when the offset poly intersects itself or the footprint is not left.
    /// </summary>
    private static Polygon GetUSPolyFromLineOffsets(List<RIFace> connFaces, Polygon fpPoly)
    {
      // This is the poly for the combined roofing
      if (Polygon.NullOrEmpty(fpPoly, 3))
      {
        return null;
      }

      var ois = new List<OverlapInfo>();

      // Create a US poly from what would be currently buildable overhangs
      var offsets = new double[fpPoly.Count];
      for (int i = 0; i < connFaces.Count; ++i)
      {
        // This is faster because it does not continually clean up overlap each time
        connFaces[i].GetOverlapsFromLineOffet(false, ois);

        // Get the max overlap distance on each side
        foreach (var ov in ois)
        {
          // Only overlap edges lying on a side of fpPoly count; the largest distance per side
          // wins.
          var sharedLine = Polygon.FindSharedLinesXY(fpPoly, ov.Edge.LineAB, 1.0, 127.0);
          if (sharedLine != null)
          {
            if (offsets[sharedLine.PolyASideIdx] < ov.OffsetDistance)
            {
              offsets[sharedLine.PolyASideIdx] = ov.OffsetDistance;
            }
          }
        }
      }

      // And based on this, figure out the offset union poly
      var offsetPoly = Polygon.CalcOffsetPoly(fpPoly, offsets, out var fpLeft);
      if (offsetPoly.SelfIntersect() || !fpLeft)
      {
        offsetPoly = null;
      }

      return offsetPoly;
    }

    /// <summary>
    /// Marks face as a dormer when some other face lies inside the footprint, or inside the offset
    /// footprint, and face sits above it. Stops at the first hit because one is enough.
    /// </summary>
    public static void IdentifyDormers(RIFace face, List<RIFace> faces, Polygon fpPoly, Polygon faceUSPoly, Polygon connUSPoly)
    {
      for (int fi = 0; fi < faces.Count; ++fi)
      {
        var testFace = faces[fi];
        if (testFace != face)
        {
          if (testFace.Poly.IsPolyInsidePoly(fpPoly, 0.001, 0.001, true, true) && DormerAboveTest(face.Poly, face, testFace))
          {
            face.Dormer = true;
            break;
          }

          if (testFace.Poly.IsPolyInsidePoly(connUSPoly, 0.001, 0.001, true, true) && DormerAboveTest(faceUSPoly, face, testFace))
          {
            face.Dormer = true;
            break;
          }
        }
      }
    }

    /// <summary>
    /// A direct above test is tried first; the plane split below is only a fallback for large
    /// faces.
    /// </summary>
    private static bool DormerAboveTest(Polygon facePoly, RIFace face, RIFace testFace)
    {
      if (RIPolygon.IsMergePolyAbove(facePoly, testFace, face, true))
      {
        // It is easy above
        return true;
      }

      // facePoly is the "outer" poly

      // Do a height split if it seems like it could be above, but it is not exactly above because of
      // a hip/valley line that extends past a dormer (as in shed roof demo)
      var minArea = 1.161288e+07;
      // Faces smaller than minArea are not given the split fallback.
      if (facePoly.AreaXY() < minArea)
      {
        return false;
      }

      // Cuts the face along the XY line where the two roof planes meet; the larger piece is then
      // tested on its own.
      if (SplitPolyAtIntersection(facePoly, testFace.PlaneEq, face.PlaneEq, out var polyLeft, out var polyRight))
      {
        // Find the larger of the two
        Polygon polyA;
        Polygon polyB;
        if (polyLeft.AreaXY() > polyRight.AreaXY())
        {
          polyA = polyLeft;
          polyB = polyRight;
        }
        else
        {
          polyA = polyRight;
          polyB = polyLeft;
        }

        // Get a small area to compare to
        if (polyB.AreaXY() > minArea / 5.0)
        {
          return false;
        }

        return RIPolygon.IsMergePolyAbove(polyA, testFace, face, true);
      }

      return false;
    }

    /// <summary>
    /// Succeeds only when the plane intersection cuts poly into exactly one left and one right
    /// piece whose areas add up to the original; anything else, including parallel planes, returns
    /// false with both outs null.
    /// </summary>
    public static bool SplitPolyAtIntersection(Polygon poly, PlaneEq pEq1, PlaneEq pEq2, out Polygon left, out Polygon right)
    {
      left = null;
      right = null;

      var lefts = new Polygons();
      var rights = new Polygons();

      if (pEq1.CalcIntersection(pEq2, out var pA, out var pB))
      {
        if (poly.LineIntersectXY(pB, pA, lefts, rights))
        {
          if (lefts.Count == 1 && rights.Count == 1 && SktMathExt.EQ(lefts[0].AreaXY() + rights[0].AreaXY(), poly.AreaXY()))
          {
            left = lefts[0];
            right = rights[0];
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Figure out if there are conns whose centerlines meet.  Generally, these should be combined into a single conn.  This must be calculated before each attachment, since types of structures and heights may change.
    /// </summary>
    public static void FindCombineCandidates(RIPrimitives conns, RIPrimitives badConns)
    {
      // All candidates are gathered first, then cleaned up in a second pass, so the cleanup sees
      // the complete symmetric sets.
      for (int i = 0; i < conns.Count; ++i)
      {
        FindCombineCandidates(conns[i], conns);
      }

      for (int i = 0; i < conns.Count; ++i)
      {
        conns[i].CleanUpCombineCandidates(badConns);
      }

    }

    /// <summary>
    /// Candidate links are added in both directions and never duplicated, so the candidate graph
    /// stays symmetric.
    /// </summary>
    public static void FindCombineCandidates(RIPrimGableHip conn, RIPrimitives conns)
    {
      foreach (var otherConn in conns)
      {
        if (otherConn != conn)
        {
          var combConns = new CombineConnections();
          if (combConns.Set(conn, otherConn, true))
          {
            // Needs both a valid combine pairing and collinear ridge lines in XY.
            if (otherConn.RidgeLine.IsColinearPerpDistXY(conn.RidgeLine, SktMath.DBL_EPSILON))
            {
              if (!conn.CombineCandidates.Contains(otherConn))
              {
                conn.CombineCandidates.Add(otherConn);
              }

              if (!otherConn.CombineCandidates.Contains(conn))
              {
                otherConn.CombineCandidates.Add(conn);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Combine conns into gables, if they are in the same position, and mostly overlapping.
    /// </summary>
    private static bool CombineGables(RIPrimitives conns)
    {
      // Never set, so this always returns false.
      bool somethingCombined = false;
      var doneWithConn = new RIPrimitives();
      var toRemove = new List<RIPrimGableHip>();
      for (int i = 0; i < conns.Count; ++i)
      {
        var conn = conns[i];
        if (!doneWithConn.Contains(conn))
        {
          var allconnections = new List<RIPrimGableHip>();
          // Each connected group of candidates is handled once; every member is marked done so
          // later conns in that group are skipped.
          conn.GetAllConnectedCombineCandidates(allconnections);
          doneWithConn.AddRange(allconnections);

          // Now combine any whose intersection area is small.
          CombineGables(allconnections, toRemove);
        }
      }

      // Now do the removal after evaluating all of the combinations
      for (int i = 0; i < toRemove.Count; ++i)
      {
        // Removal from conns waits until every group has been evaluated, so the index loop above
        // does not shift.
        conns.Remove(toRemove[i]);
      }

      return somethingCombined;
    }

    /// <summary>
    /// Merges pairs whose union succeeds and whose intersection area is at most the threshold.
    /// After each merge the scan restarts from the beginning, because the kept conn's union poly
    /// has grown and may now merge with pairs already passed.
    /// </summary>
    private static void CombineGables(List<RIPrimGableHip> candidates, List<RIPrimGableHip> toRemove)
    {
      for (int i = 0; i < candidates.Count; ++i)
      {
        var candidateA = candidates[i];

        for (int j = i + 1; j < candidates.Count; ++j)
        {
          var candidateB = candidates[j];
          var unionPoly = new Polygon();
          var intPolys = new Polygons();
          if (candidateA.UnionPoly.UnionXY(candidateB.UnionPoly, unionPoly, intPolys, 0.0001))
          {
            // See if the intersection is contiguous to larger polygon.  If it is disconnected, they may not be part of the union.  Test this by computing
            // the area from the intersection polys.
            var area = 0.0;
            foreach (var poly in intPolys)
            {
              area += poly.AreaXY();
            }

            // A union with no intersection polys still counts as combinable.
            if (intPolys.Count == 0 || area <= 1.161288e+06)
            {
              RIPrimGableHip keepConn, removeConn;
              // The conn with the larger face area survives; on a tie, candidateB is kept.
              if (candidateA.FaceArea > candidateB.FaceArea)
              {
                keepConn = candidateA;
                removeConn = candidateB;
              }
              else
              {
                keepConn = candidateB;
                removeConn = candidateA;
              }

              // Collinear sides closer than the tolerance are folded together, so the merged
              // outline does not keep the seam between the two unions.
              unionPoly.CoalesceColinearSidesXYDistanceMethod(true, 127.0);
              keepConn.UnionPoly.Set(unionPoly);

              // Combine the overlaps
              keepConn.GableFaceA.Overlaps.AddRange(removeConn.AllOverlaps);

              candidates.Remove(removeConn);
              toRemove.Add(removeConn);
              // Set to -1 so that ++i restarts at 0 after the break.
              i = -1;
              break;
            }
          }
        }
      }
    }


    /// <summary>
    /// Split any faces that intersect with primitives, so the face does not overlap, based
    /// on the primitive geometry.  However, first figure out which faces and primitvies actually
    /// define the simplified split.  We also need to allow for the fact that more than two faces
    /// may compose the split.  Of these faces, one of them is identified as belonging to the
    /// "parent" face, if it exists.
    /// </summary>
    public static void SplitFacesForPrimitives(RIPrimitives conns, RIPrimitives badConns, out List<RIFace> newUnattachedFaces)
    {
      // It is possible more than one face can end up split off at a time.
      newUnattachedFaces = new List<RIFace>();

      // There is already a split off of parent conns created when faces are intersected with the
      // primitives.  Sometimes this is not optimal, though.  Prefer to use a conn's entire
      // face extension, and allow the second conn's split creation to work off of the conn's
      // face, or off the original face (in the case of chimney intersections)
      for (int i = 0; i < conns.Count; ++i)
      {
        var conn = conns[i];
        // Other conns attached to each gable face; their ties must follow the split pieces.
        var connsForAFace = conns.FindConnsForFace(conn.GableFaceA, conn);
        var connsForBFace = conns.FindConnsForFace(conn.GableFaceB, conn);

        var eqA = conn.GableFaceA.PlaneEq;
        var eqB = conn.GableFaceB.PlaneEq;
        var vectorA = eqA.GetVectorXY();
        var vectorB = eqB.GetVectorXY();

        // The higher level faces were built first.  If it is intersected by any additional
        // conn, then these faces will also be adjusted after splitting.
        if (SplitFaceForGable(vectorA, conn, connsForAFace, true, out var keepPolyA, out var otherAPolys))
        {
          keepPolyA.ProjectZToPlane(eqA);

          // Project z in all of the otherPolys (should do inside the function that returns the polys)
          otherAPolys.ProjectZToPlane(eqA);
        }
        else if (connsForAFace.Count > 0)
        {
          // If split failed, see if we should mark the conn as bad.  The
          // only time there would be a problem with splitting the face and
          // the expectation of keep poly and othe polys is if there are
          // conns attached to the face, and the split failed.
          badConns.Add(conn);
          // A failed A-side split only rejects the conn when other conns hang off that face; with
          // none attached, there is nothing to keep consistent.
          continue;
        }

        if (SplitFaceForGable(vectorB, conn, connsForBFace, false, out var keepPolyB, out var otherBPolys))
        {
          keepPolyB.ProjectZToPlane(eqB);

          otherBPolys.ProjectZToPlane(eqB);
        }
        else if (connsForBFace.Count > 0)
        {
          badConns.Add(conn);
          continue;
        }

        // To fixup the connection data, we have to have some poly to reassign it to.
        var newFaces = new List<RIFace>();
        // With more than one other poly, a trial fixup runs first, so the conn can be rejected
        // before any face is replaced or parented.
        if (keepPolyA != null && otherAPolys.Count > 1)
        {
          var origFaceA = conn.GableFaceA;
          if (!RoofImport.FixupConnsAfterSplit(otherAPolys, origFaceA, connsForAFace, newFaces, true))
          {
            badConns.Add(conn);
            continue;
          }
        }

        if (keepPolyB != null && otherBPolys.Count > 1)
        {
          var origFaceB = conn.GableFaceB;
          if (!RoofImport.FixupConnsAfterSplit(otherBPolys, origFaceB, connsForBFace, newFaces, true))
          {
            badConns.Add(conn);
            continue;
          }
        }

        // Set the split off conn A poly if need be.
        if (keepPolyA != null)
        {
          // Always set the gable face poly.
          var oldGableFaceA = conn.GableFaceA;
          // The conn gets a new child face holding the keep poly, while the old face is kept with
          // the remaining geometry, so other conns still pointing at it stay valid.
          conn.GableFaceA = new RIFace(oldGableFaceA);
          RIFace.SetParentChild(oldGableFaceA, oldGableFaceA.Poly, conn.GableFaceA);
          conn.GableFaceA.Poly.CopyFrom(keepPolyA);

          if (otherAPolys.Count == 1)
          {
            // Set the face poly here if there is just one split off.  Otherwise, the old
            // poly will be set in the funciton call.
            oldGableFaceA.Poly.CopyFrom(otherAPolys[0]);
          }
          else
          {
            FixupConnsAfterSplit(otherAPolys, oldGableFaceA, connsForAFace, newFaces, false);
          }
        }

        // Set the conn B poly if need be.
        if (keepPolyB != null)
        {
          var oldGableFaceB = conn.GableFaceB;
          conn.GableFaceB = new RIFace(oldGableFaceB);
          RIFace.SetParentChild(oldGableFaceB, oldGableFaceB.Poly, conn.GableFaceB);
          conn.GableFaceB.Poly.CopyFrom(keepPolyB);

          if (otherBPolys.Count == 1)
          {
            oldGableFaceB.Poly.CopyFrom(otherBPolys[0]);
          }
          else
          {
            FixupConnsAfterSplit(otherBPolys, oldGableFaceB, connsForBFace, newFaces, false);
          }
        }

        newUnattachedFaces.AddRange(newFaces);
      }
    }

    /// <summary>
    /// Split a single hip outlier.  We use a split on hip instead of intersect, because attributions that are the same as the main structure may not work correctly in an intersection.
    /// </summary>
    public static bool SplitOffHipOutliers(RIPrimGableHip prim, List<RIFace> newFaces)
    {
      // Loop twice for the first
      for(int i = 0; i < 2; ++i)
      {
        // Do hip C first, then hip D.
        bool hipC = i == 0;

        var hip = hipC ? prim.HipEndC : prim.HipEndD;
        if (hip != null)
        {
          // We only process non-dutch hip outliers.
          if (!hipC || !prim.DutchHipC)
          {
            if (hipC || !prim.DutchHipD)
            {
              var hipLines = hipC ? prim.HipLinesAC : prim.HipLinesAD;
              var hipLinesB = hipC ? prim.HipLinesBC : prim.HipLinesBD;
              var poly = CreateHipPoly(hipLines, hipLinesB, out var ridgePt);
              // A missing hip poly aborts processing for both ends, including hip D when the
              // failure is on C.
              if (poly == null)
              {
                // Can't continue if we don't have a hip poly
                return false;
              }

              // For the hip face the inside of the hip poly is kept, while for the gable faces the
              // outside is kept; the swapped out-lists below do this.
              if (SplitOffHipOutliersSplit(poly, hip, true, out var newFace, newFaces) && newFace != null)
              {
                if (hipC)
                {
                  prim.HipEndC = newFace;
                }
                else
                {
                  prim.HipEndD = newFace;
                }
              }

              if (SplitOffHipOutliersSplit(poly, prim.GableFaceA, false, out newFace, newFaces))
              {
                prim.GableFaceA = newFace;
              }

              if (SplitOffHipOutliersSplit(poly, prim.GableFaceB, false, out newFace, newFaces))
              {
                prim.GableFaceB = newFace;
              }
            }
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Splot off hip outlier.  Note that we don't need to consider the effect of these splits on the other primitive ridges, which may intersect.
    /// They should have all been addressed when the outliers were split, because they were included within the hip poly.
    /// </summary>
    public static bool SplitOffHipOutliersSplit(Polygon hipIntersectPoly, RIFace primFace, bool primFaceIsHip, out RIFace newPrimFace, List<RIFace> newFaces)
    {
      var intE = new Polygons();
      var intoP = new Polygons();
      var intiP = new Polygons();

      // The hip flag decides which of the two result lists is the kept side and which is the
      // cut-off side.
      if (hipIntersectPoly.IntersectXY(primFace.Poly, intE, primFaceIsHip ? intoP : intiP, primFaceIsHip ? intiP : intoP))
      {
        // Goes ahead only when the cut-off side is a single piece and there is at least one piece
        // on the kept side.
        if (intoP.Count == 1 && intiP.Count > 0)
        {
          var eq = primFace.PlaneEq;
          var keepPoly = intiP[0];
          var keepArea = 0.0;
          // Clean up out list
          for (int i = intiP.Count - 1; i >= 0; --i)
          {
            var p = intiP[i];
            var area = p.Area(eq);
            // Pieces below the area threshold are removed as slivers, but a piece is still
            // measured as a keep candidate before it is removed.
            if (area < 1.161288e+06)
            {
              intiP.RemoveAt(i);
            }

            if (area > keepArea)
            {
              keepPoly = p;
              keepArea = area;
            }
          }

          // Anything left to do?
          if (intiP.Count > 0)
          {
            // The "hole" or clip polygon
            newPrimFace = new RIFace(primFace);
            RIFace.SetParentChild(primFace, primFace.Poly, newPrimFace);
            // The new face takes the single cut-off piece and replaces primFace inside the prim,
            // while primFace keeps the largest remaining piece.
            newPrimFace.Poly.Set(intoP[0]);
            newPrimFace.Poly.ProjectZToPlane(eq);

            // Keep polygon
            primFace.Poly.Set(keepPoly);
            primFace.Poly.ProjectZToPlane(eq);

            // Remove the keepPoly, otherwise there will be a duplicate
            intiP.Remove(keepPoly);

            // Other split off outliers
            foreach (var poly in intiP)
            {
              var newPrimFaceSplit = new RIFace(primFace);
              RIFace.SetParentChild(primFace, primFace.Poly, newPrimFaceSplit);
              poly.ProjectZToPlane(eq);
              newPrimFaceSplit.Poly.Set(poly);
              newFaces.Add(newPrimFaceSplit);
            }

            return true;
          }
        }
      }

      newPrimFace = null;
      return false;
    }

    /// <summary>
    /// Create a poly for the "hip" which is the area where one roof ends and another begins.  It is the union of two lines perpendicular
    /// to the overlapping conn ridge lines.
    /// </summary>
    public static Polygon CreateHipPoly(RILineSegs hipLinesA, RILineSegs hipLinesB, out PointD ridgePt)
    {
      var hipLineA = hipLinesA[0];
      var hipLineB = hipLinesB[0];
      // Both hip lines must intersect; the meeting point becomes the ridge point of the hip
      // triangle.
      if (!hipLineA.Intersects(hipLineB, out ridgePt, false))
      {
        return null;
      }

      var tSnapA = hipLineA.SnapT(ridgePt);
      var tSnapB = hipLineB.SnapT(ridgePt);
      // Each direction is turned so it points away from the ridge point, so the triangle reaches
      // out along both hip lines.
      var reverseA = !SktMathExt.LE0(tSnapA);
      var reverseB = !SktMathExt.LE0(tSnapB);
      var normA = reverseA ? -hipLineA.GetVector() : hipLineA.GetVector();
      var normB = reverseB ? -hipLineB.GetVector() : hipLineB.GetVector();

      // Both legs reach the fixed length from the ridge point, giving a triangle large enough to
      // cover the hip end.
      var hipPtA = ridgePt.Translate(normA, 762000.0);
      var hipPtB = ridgePt.Translate(normB, 762000.0);

      return new Polygon(ridgePt, hipPtA, hipPtB);
    }


    /// <summary>
    /// Puts the first other poly into origFace and makes new faces for the rest, then moves the
    /// conns onto the pieces. On a trial, or when it fails, origFace's poly is restored and no
    /// parent links are made. On success, pieces no conn took are handed back as unattached faces.
    /// </summary>
    public static bool FixupConnsAfterSplit(RIPolygons otherPolys, RIFace origFace, RIPrimitives conns, List<RIFace> newUnattachedFaces, bool trial)
    {
      // A null face or an empty poly list fails before anything changes.
      if (origFace == null || otherPolys.Count == 0)
      {
        return false;
      }

      // Need to store off orig face poly for "other" polys to do the comparison.
      var origFacePoly = new RIPolygon();
      origFacePoly.CopyFrom(origFace.Poly);

      // Set all of the conn faces to the other polys.
      var allReassignedConns = new List<RIFace>(otherPolys.Count);
      for (int i = 0; i < otherPolys.Count; ++i)
      {
        var otherPoly = otherPolys[i];
        if (i == 0)
        {
          // Always reuse the first polygon.
          origFace.Poly.Set(otherPoly);
          allReassignedConns.Add(origFace);
        }
        else
        {
          // Create new faces for all additional conns (if it is not a trial)
          var newFace = new RIFace(origFace);
          if (!trial)
          {
            // A parent link is only made on a real run, so a trial leaves the face tree as it was.
            RIFace.SetParentChild(origFace, origFacePoly, newFace);
          }

          newFace.Poly.Set(otherPoly);
          allReassignedConns.Add(newFace);
        }
      }

      var reassignedNewFaces = new List<RIFace>();

      // Fixup the conn data structures with the new split faces.
      var result = RoofImport.FixupConnsAfterSplit(allReassignedConns, reassignedNewFaces, origFace, conns, trial);

      if (!result || trial)
      {
        // Error or trial, reset to original poly
        origFace.Poly.Set(origFacePoly);
      }
      else
      {
        // All of the faces will be reattached, only used refuse the new ones.
        allReassignedConns.Remove(origFace);
        foreach (var face in reassignedNewFaces)
        {
          allReassignedConns.Remove(face);
        }

        // Some conns refused to be reattached, remove them, but save them in the list of
        // new unattached faces.
        if (allReassignedConns.Count > 0)
        {
          newUnattachedFaces.AddRange(allReassignedConns);
        }
      }

      return result;
    }

    /// <summary>
    /// Fixup connection data after faces have been split by a connection object.
    /// </summary>
    /// <param name="newFaces">The new faces that the conns must be attached to.</param>
    /// <param name="reassignedNewFaces">The faces we can reassign to a conn.  Some may not be re-attachable and are immediately
    /// added to the list.</param>
    /// <param name="origFace">The original face being split off.</param>
    private static bool FixupConnsAfterSplit(List<RIFace> newFaces, List<RIFace> reassignedNewFaces, RIFace origFace, RIPrimitives conns, bool trial)
    {
      foreach (var conn in conns)
      {
        if (conn.GableFaceA == origFace || conn.GableFaceB == origFace)
        {
          var pStart = conn.RidgeLine.P0;
          var pEnd = conn.RidgeLine.P1;

          // Find the new faces that include the gable link points
          RIFace connex = null;
          foreach (var newFace in newFaces)
          {
            if (newFace.Poly.FindPointXY(pStart, SktMath.DBL_EPSILON) >= 0 && newFace.Poly.FindPointXY(pEnd, SktMath.DBL_EPSILON) >= 0)
            {
              connex = newFace;
              break;
            }
          }

          // If no appropriate gable face found, we have to throw away this
          // connection information
          if (connex == null)
          {
            return false;
          }

          if (conn.GableFaceA == origFace)
          {
            if (!trial)
            {
              conn.GableFaceA = connex;
            }
          }
          else
          {
            if (!trial)
            {
              conn.GableFaceB = connex;
            }
          }

          if (!trial)
          {
            reassignedNewFaces.Add(connex);
          }
        }
        else
        {
          // A split of the face attaches the HipEnd follows
          bool hipC;
          if (conn.HipEndC == origFace)
          {
            hipC = true;
          }
          else if (conn.HipEndD == origFace)
          {
            hipC = false;
          }
          else
          {
            // A conn tied to the face neither as a gable nor as a hip end makes the fixup fail.
            return false;
          }

          var polyA = conn.GableFaceA.Poly;
          var polyB = conn.GableFaceB.Poly;

          // Find the new faces that include the triple link points.
          RIFace connex = null;
          foreach (var newFace in newFaces)
          {
            var line = Polygon.FindSharedSide(newFace.Poly, polyA);
            var line2 = Polygon.FindSharedSide(newFace.Poly, polyB);
            if (line != null && line2 != null)
            {
              connex = newFace;
              break;
            }
          }

          if (connex == null)
          {
            return false;
          }

          if (hipC)
          {
            if (!trial)
            {
              conn.HipEndC = connex;
            }
          }
          else
          {
            if (!trial)
            {
              conn.HipEndD = connex;
            }
          }

          if (!trial)
          {
            reassignedNewFaces.Add(connex);
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Based on the set of connections (which attach to faces) create a gable face polygon and a number of "other" polygons that represent
    /// the split up face, when it is processed for a gable.  The "other" polys are all new polygons produced by this function.
    /// </summary>
    public static bool SplitFaceForGable(PointD orient, RIPrimGableHip conn, RIPrimitives connsForThisFace, bool sideA, out RIPolygon keepPoly, out RIPolygons otherPolys)
    {
      var face = (sideA ? conn.GableFaceA : conn.GableFaceB);
      var poly = new RIPolygon(face.Poly);
      var line = (LineSeg)conn.RidgeLine;
      otherPolys = null;
      keepPoly = null;

      var ridgePtA = line.P0;
      var ridgePtB = line.P1;

      // Works on a copy of the face poly, so the face itself is not changed here.
      if (!FindSplitPoints(orient, conn, connsForThisFace, poly, ridgePtA, ridgePtB, out var splitPointSideA, out var splitPointSideB))
      {
        // Can't split Conn poly, because no split points could be found.
        return false;
      }

      otherPolys = new RIPolygons();

      // Split and adjust the poly according to plane eq.  If any of this fails, we have problems.
      if (splitPointSideA != null)
      {
        if (SplitPoly(orient, splitPointSideA.Value, poly, ridgePtA, ridgePtB, out keepPoly, otherPolys))
        {
          // Set polygon from keep poly, because it will now actually be adjusted in the list of relevant conns.
          poly.Set(keepPoly);
        }
        else
        {
          return false;
        }
      }

      // Split additional polys from the original (could be left or right side). The split points from conn A have to be taken into account here.
      // NOTE: Could also remove the potential that the split point A isn't still inside the poly.  However, don't think this is a problem yet, because
      // roof faces used for gables are tuned to not be self intersecting.
      if (splitPointSideB != null && !SplitPoly(orient, splitPointSideB.Value, poly, ridgePtA, ridgePtB, out keepPoly, otherPolys))
      {
        return false;
      }

      return true;
    }
  }
}
