using System;
using System.Collections.Generic;

using Sketch.Sys;
using Sketch.Interface.Extras;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
  /// <summary>Conforms the Sector to the constraining polygon.</summary>
  /// <remarks>This has spot fixes for accuracy,
  /// but is fundamentally flawed with inaccuracy due to round off errors.</remarks>
  internal class SectorUpdate : ISectorUpdate
  {
    #region Private Method Variables
    private const int MAX_NUM_POINTS = 100;
    #endregion

    #region Private Data Members
    private Sector _sector;
    private Polygon _constrainPoly;
    private Polygon _oldPoly;
    private Polygon _newPoly;
    /// <summary>1 for attached, 0 for detached</summary>
    private List<int> _wallAttached;
    PointD? _pContainWallFPt;
    #endregion

    #region Ctor
    public SectorUpdate(Sector sector)
    {
      _sector = sector;
      _pContainWallFPt = null;
      _constrainPoly = new Polygon();
      _oldPoly = new Polygon();
      _newPoly = new Polygon();
      _wallAttached = new List<int>();
    }
    public SectorUpdate(Sector sector, PointD? containWallPt)
    {
      _sector = sector;
      _pContainWallFPt = containWallPt;
      _constrainPoly = new Polygon();
      _oldPoly = new Polygon();
      _newPoly = new Polygon();
      _wallAttached = new List<int>();
    }
    #endregion

    #region Public Methods
    /// <summary>Conforms the sector to the the constraining polygon.</summary>
    /// <remarks>Modifies walls and vertices.</remarks>
    public void UpdateShape()
    {
      // Clear the working multi-purpose Geoms.
      _oldPoly.Clear();
      _newPoly.Clear();
      _constrainPoly.Clear();
      _wallAttached.Clear();

      // The constraining outline must be read before the current outline, because CalcDirection
      // compares the signed areas of both.
      GetConstrainPoly();
      GetCurrentPoly();

      CalcNewPoly();
      // RearrangeWalls reads _wallAttached, which CalcNewPoly has just replaced with one flag per
      // point of _newPoly, so the two must run in this order.
      RearrangeWalls();

      _sector.SetInteriorPolygon(_newPoly);
    }

    /// <summary>Rebuild the attached flags.</summary>
    public void UpdateAttachedFlags()
    {
      // The attached flags are rebuilt by member function rather than maintained by the property system
      // because the attached state is rebuilt with every UpdateShape().

      Walls walls = new Walls();
      SectorWall sw;

      PointD[] pts = new PointD[2];
      int[] sides = new int[2];
      int i;

      {
        // A Sector on, say, a Round Box cannot be AutoStretched; its walls are pseudo-attached always.
        Base containerParent = _sector.GetGroup();
        if (containerParent != null && !_sector.IsVertical)
        {
          if (containerParent.IsA(TypeID.RoundBox) || containerParent.IsA(TypeID.AtticShape))
          { return; }
        }
      }

      // The constraining outline is read afresh here, because this method can be called without
      // UpdateShape.
      GetConstrainPoly();
      SktIDs ids = new SktIDs();
      _sector.GetWallIDs(ids);
      for (i = 0; i < ids.Count; i++)
      {
        sw = _sector.GetByID<SectorWall>(ids[i]);
        walls.Add((Wall)sw);
      }
      if (walls.Count == 0)
      { return; }

      for (i = 0; i < walls.Count; i++)
      {
        sw = (SectorWall)walls[i];
        // A missing wall stops the whole pass, so the walls after it keep their old flags.
        if (sw == null) return;

        if (!_sector.AutoStretch)
        {
          sw.SetAttached(false);
        }
        else
        {
          pts[0] = sw.GetBaseLineEndPoint(0);
          pts[1] = sw.GetBaseLineEndPoint(1);

          PointD segVector = PointD.NormalizedVector(pts[0], pts[1]);

          // -1 means no side found, so a wall is attached only when both ends resolve to the same
          // side of the constraining outline.
          sides[0] = sides[1] = -1;   // Default both ends to detached

          for (int k = 0; k < _constrainPoly.Count; k++)
          {
            PointD polyPoint = _constrainPoly[k];
            for (int j = 0; j < 2; j++)
            {
              if (pts[j].IsEqualByDistanceXY(polyPoint))
              {
                // If wall collinear with side, attach to that side.
                PointD sideVector = _constrainPoly.GetSideVectorXY(k);
                // A dot product of magnitude 1 means the wall runs parallel to side k, so the end
                // belongs to that side; otherwise the end belongs to side k-1, the side that also
                // ends at vertex k.
                if (System.Math.Abs(segVector.DotProduct(sideVector)).EQ1())
                { sides[j] = k; }
                else
                { sides[j] = _constrainPoly.CircIndex(k - 1); }
              }
            }
          }

          // If no vertex coincides with a polygon vertex, then check for being on a polygon segment.
          if (sides[0] == -1) { sides[0] = _constrainPoly.PointOnSide(pts[0]); }
          if (sides[1] == -1) { sides[1] = _constrainPoly.PointOnSide(pts[1]); }

          sw.SetAttached(sides[0] != -1 && sides[0] == sides[1]);
        }
      }

      // Correspond the type (origin/end) of the attachment with the way the wall points out along the operable edge.
      sw = (SectorWall)walls[walls.Count - 1];
      for (i = 0; i < walls.Count; i++)
      {
        SectorWall prevSW;
        SectorWall nextSW;
        bool isOrigin = false;
        {
          prevSW = sw;
          sw = (SectorWall)walls[i];
          nextSW = (SectorWall)walls[(i + 1) % walls.Count];
        }
        // If the previous wall shares this wall's V1, then end 1 faces the previous wall, so the
        // end flags are swapped to match.
        if (prevSW.HasVertexID(sw.V1)) { isOrigin = true; }
        sw.SetEndAttached(isOrigin ? 1 : 0, prevSW.IsAttached());
        sw.SetEndAttached(isOrigin ? 0 : 1, nextSW.IsAttached());
      }

    } // func UpdateAttachedFlags

    #endregion

    #region Private Methods

    /// <summary>Get Polygon of parent Floor or Ceiling.</summary>
    /// <remarks>Level is used instead of parent, to look in neighboring levels for Walls.
    /// _constrainPoly is Clear if no parent.</remarks>
    private void GetConstrainPoly()
    {
      if (!_sector.IsVertical)
      {
        Group containerParent = _sector.GetByID<Group>(_sector.ContainGroupID);
        if (containerParent == null)
        {
          _constrainPoly.Clear();
          return;
        }
        if (containerParent.IsA(TypeID.Room))
        {
          // This takes the room's polygon object itself, not a copy, unlike the roof branches,
          // which copy with Set.
          _constrainPoly = ((Room)containerParent).InteriorPolygon;
        }
        else if (containerParent.IsA(TypeID.Roof2))
        {
          Polygon tempPoly = new Polygon();
          ((Roof2)containerParent).GetFacePolygon(_sector.ContainRoofFace, tempPoly);
          _constrainPoly.Set(tempPoly);
        }
        else if (containerParent.IsA(TypeID.RoofWireFrameGroup))
        {
          RoofWireFace face = ((RoofWireFrameGroup)containerParent).RWF2.GetFaceByFaceID(_sector.ContainWireFace);
          if (face != null) { _constrainPoly.Set(face.GetPoly()); }
        }
        else if (containerParent.IsA(TypeID.RoofWireFace))
        {
          RoofWireFace face = ((RoofWireFace)containerParent).GetFaceByIDInFaceGroup(_sector.ContainWireFace);
          if (face != null) { _constrainPoly.Set(face.GetPoly()); }
        }
      }
      else
      {
        Polygon containWallPoly = new Polygon();
        SktID wallID = _sector.ContainWallID;
        WallBase cwall = _sector.GetByID<WallBase>(wallID);

        if (cwall == null)
        {
          // Wall may be in parent Level by Plan algorithm; since we don't have a prior anchor. Abide.
          Group containerParent = _sector.GetByID<Group>(_sector.ContainGroupID);
          if (containerParent != null)
          {
            cwall = containerParent.GetByID<WallBase>(wallID);
            if (cwall == null)
            {
              // Wall may be in parent Level by Parametric algorithm.
              Groups subGroups = new Groups();
              containerParent.GetSubGroups(subGroups);
              foreach (Group grp in subGroups)
              {
                cwall = grp.GetByID<WallBase>(wallID);
                if (cwall != null) { break; }
              }
            }
          }
          if (cwall == null)
          {
            _constrainPoly.Clear();
            return;
          }
        }

        int containWallSurface = cwall.ViewedSurface;
        Polygons wallPolys = cwall.GetSurfacePolys(containWallSurface);
        Transform elevationTransform = new Transform();
        cwall.GetElevationTransforms(elevationTransform, null, containWallSurface);

        if (_pContainWallFPt != null)
        {
          // Each surface polygon is moved into elevation space before the hit test. When several
          // contain the point, the last one wins; when none does, the outline stays empty.
          for (int i = 0; i < wallPolys.Count; ++i)
          {
            Polygon singleWallPoly = wallPolys[i];
            singleWallPoly.Transform(elevationTransform);
            PointD fp = _pContainWallFPt.Value; // Use FPts rather than hit point.
            if (singleWallPoly.IsPtInside(fp))
            {
              containWallPoly.Set(singleWallPoly);
            }
          }
        }
        else
        {
          // With no hit point given, the first surface polygon is used.
          containWallPoly.Set(wallPolys[0]);
          containWallPoly.Transform(elevationTransform);
        }
        _constrainPoly.Set(containWallPoly);
      }
    }

    /// <summary>Get polygon of our current walls.</summary>
    private void GetCurrentPoly()
    {
      SktIDs wallIDs = new SktIDs();

      _sector.GetWallIDs(wallIDs);
      if (wallIDs.Count == 0)
      { return; }

      // the Wall lookup rigmarole is necessary only because the wallIDs SktIDs functionality
      // was added after it was in use.
      SectorWall w = _sector.GetByID<SectorWall>(wallIDs.CircGetID(-1));
      if (w == null) { return; }

      for (int i = 0; i < wallIDs.Count; i++)
      {
        SectorWall pw = w;
        w = _sector.GetByID<SectorWall>(wallIDs[i]);
        if (w == null || pw == null) { return; }
        w = _sector.GetByID<SectorWall>(wallIDs[i]);
        if (w == null) { return; }
        PointD p;
        // The point kept is the end of w that it shares with the previous wall, so point i is the
        // corner before wall i, and _wallAttached[i] is the flag of the wall that starts there.
        if (pw.HasVertexID(w.V0))
        { p = w.GetBaseLineEndPoint(0); }
        else
        { p = w.GetBaseLineEndPoint(1); }
        _oldPoly.AddPoint(p);
        _wallAttached.Add(w.IsAttached() ? 1 : 0);
      }
    }

    /// <summary>The main engine.  Puts our shape, _newPoly, inside constrainPoly.</summary>
    /// <remarks>Relies on the areas of Polygons in Geom being positive for counter-clockwise points, 
    /// so if a polygon has points in clockwise order, the area is negative.</remarks>
    private void CalcNewPoly()
    {
      List<int> newAttached = new List<int>();
      int startSide = -1;
      bool forward;
      int i, j, endSide = -1, firstDetachedPt = -1;
      // forward is true when the old shape and the constraining outline wind the same way. That
      // sets which way the outline's corners are walked while filling.
      forward = CalcDirection();

      for (i = 0; i < _oldPoly.Count; i++)
      {
        PointD ppt = _oldPoly[i];
        int prevpt = SktMathExt.Prev(i, _wallAttached.Count);
        // Walls are read in pairs, previous and current. A detached-to-attached change starts a
        // run along the outline, and an attached-to-detached change ends it.
        if (_wallAttached[prevpt] == 0)
        {
          if (_wallAttached[i] == 0)
          {
            _newPoly.AddPoint(ppt);
            newAttached.Add(0);
          }
          else
          {
            // This index is later passed as the start point to StartEndIntersect.
            endSide = i;
            PointD pt;
            startSide = CalcAttachedPoint(endSide, true, out pt);
            _newPoly.AddPoint(pt);
            newAttached.Add(1);
          }
        }
        else if (_wallAttached[i] == 0 && startSide != -1)
        {
          ConnectStartToEnd(startSide, endSide, forward, i, newAttached);
          startSide = -1;
        }
        else if (_wallAttached[i] == 0 && startSide == -1)
        { firstDetachedPt = i; }
      }
      // When every wall is attached, no point is added, so the shape simply becomes the
      // constraining outline.
      if (_newPoly.Count == 0)
      {
        _newPoly.Set(_constrainPoly);
        newAttached.Clear();
        for (j = 0; j < _constrainPoly.Count; j++)
        {
          newAttached.Add(1);
        }
      }
      else if (startSide != -1)
      { ConnectStartToEnd(startSide, endSide, forward, firstDetachedPt, newAttached); }

      // Fewer than 3 points is not a polygon, so the old shape and flags are put back unchanged.
      if (_newPoly.Count < 3)
      {
        _newPoly.Set(_oldPoly);
        newAttached = new List<int>(_wallAttached);
      }
      _wallAttached = new List<int>(newAttached); // corresponds wall flags with new walls.
    }

    /// <summary>Finds endpoint of a detached/attached segment.</summary>
    /// <remarks>Truth be told (not that "truth" has anything to do with accuracy), 
    /// this is more messed up than a Rorschach test.</remarks>
    private int CalcAttachedPoint(int oldPolyIndex, bool isStart, out PointD newPt)
    {
      PointD spot = PointD.Origin, cSpot;
      int i, cIndex = 0;
      PointD cpt = _oldPoly.GetPoint(oldPolyIndex);
      // The segment runs from the neighbouring old point toward this point: backward for a run
      // start, forward for a run end.
      PointD cPrevPoint = _oldPoly.CircGetPoint(oldPolyIndex + (isStart ? -1 : 1));
      LineSeg cline = new LineSeg(cPrevPoint, cpt);
      bool haveIntersect = false;
      int side = -1;
      double minDistanceToSegView = double.MaxValue;
      double minDistanceToSegMemory = double.MaxValue;
      newPt = PointD.Origin;

      // Line crossing side of constrain poly is short showing it gives the memory point.
      bool oldPointIsInsideConstraintPoly = _constrainPoly.IsPtInside(cpt);
      for (i = 0; i < _constrainPoly.Count; i++)
      {
        PointD sp, ep;
        _constrainPoly.GetSide(i, out sp, out ep);
        LineSeg nline = new LineSeg(sp, ep);
        if (cline.Intersects(nline, out cSpot, true))
        {
          double snap;
          PointD snapped;
          // Only crossings that fall within the outline side are used; the 0.01 tolerance allows
          // for round-off at the side's ends.
          if (nline.SnapPoint(cSpot, out snapped).Range0_1(.01))
          {
            double isect = new LineSeg(cPrevPoint, cpt).SnapPoint(cSpot, out snapped);
            // isect is the position along the old segment, 0 at the neighbour and 1 at this point.
            // A crossing counts as short when it lies before this point if the point is inside, or
            // before the neighbour if it is outside.
            bool shortLine = oldPointIsInsideConstraintPoly ? isect.LT1() : isect.LE0();
            if (shortLine)
            {
              if (isect < minDistanceToSegMemory)
              {
                spot = snapped;
                cIndex = i;
                minDistanceToSegMemory = isect;
              }
            }
            else if ((snap = isect).LT(minDistanceToSegView))
            {
              // Distance snaps outside constraint Polygon.
              newPt = snapped;
              side = i;
              minDistanceToSegView = snap;
              haveIntersect = true;
            }
          }
        }
      }
      // A short crossing is used only when no other crossing was found. Returns -1 with newPt at
      // the origin when the segment crosses no side.
      if (!haveIntersect && minDistanceToSegMemory < double.MaxValue)
      {
        newPt = spot;
        side = cIndex;
      }
      return side;
    }

    /// <summary>Calculates direction of walls around flattened shape, clockwise or counter-clockwise.</summary>
    /// <returns>true for counter-clockwise</returns>
    /// <remarks>This is necessary because polygon orientation defies a priori calculation.
    /// Granted, one can have two point entities orientated relative to each other and the planar
    /// coordinate system, at one remove of college geometry in one's shaky brain, but
    /// the whole point of this algorithm is for dealing with those perspicacious folk who 
    /// cannot draw their polygons in one instance.</remarks>
    private bool CalcDirection()
    {
      double oldArea = _oldPoly.SignedAreaXY();
      double constrainArea = _constrainPoly.SignedAreaXY();
      // Comparing signs, not values, gives the result. For example, old area -12 and outline area
      // 30 give false, so the outline is walked backward.
      return SktMath.Fsign(oldArea) == SktMath.Fsign(constrainArea);
    }

    /// <summary>Adds non-duplicated points to walls newPoly starting at startSide and ending closest 
    /// to index in _oldPoly.</summary>
    /// <remarks>The ring, as it were, is not closed.</remarks>
    private void ConnectStartToEnd(int startSide, int startPtIndex, bool forward, int endPtIndex, List<int> newAttached)
    {
      int increm = forward ? 1 : -1;
      bool test = true;
      int index = _newPoly.CircIndex(-1);
      PointD fsPt = _newPoly[index];
      int j = CalcAttachedPoint(endPtIndex, false, out PointD position);
      // If the segments just before and just after the attached run cross each other, the run is
      // replaced by that single crossing point and no outline corners are added.
      if (StartEndIntersect(startPtIndex, endPtIndex, ref position))
      {
        _newPoly.SetPoint(index, position);
        newAttached[index] = 0;
        return;
      }

      if (startSide == j)
      {
        PointD sideVector = _constrainPoly.GetSideVector(startSide);
        if (!forward) { sideVector = -sideVector; }
        PointD diff = PointD.NormalizedVector(fsPt, position);
        // When both crossings are on the same side, and the end lies ahead of the start in the
        // walk direction, no corner lies between them, so none is added.
        if (sideVector.DotProduct(diff) > 0.0D) { test = false; }
      }
      if (test)
      {
        // Going forward, the first corner reached is the far end of the start side (startSide+1).
        // Going backward, it is the start side's own first corner.
        int endSide = forward ? startSide + increm : startSide;
        bool reachedEnd = false;
        do
        {
          PointD curPt = _constrainPoly.CircGetPoint(endSide);
          if (!curPt.IsEqualByDistanceXY(fsPt) && !curPt.IsEqualByDistanceXY(position))
          {
            _newPoly.AddPoint(curPt);
            newAttached.Add(1);
          }
          if (forward && _constrainPoly.CircIndex(endSide) == j) { reachedEnd = true; break; }
          endSide += increm;
          if (!forward && _constrainPoly.CircIndex(endSide) == j) { reachedEnd = true; break; }
        } while (_newPoly.Count < MAX_NUM_POINTS);
        if (!reachedEnd) { _newPoly.Set(_constrainPoly); }
      }

      _newPoly.AddPoint(position);
      newAttached.Add(0);
    }

    private bool StartEndIntersect(int startPtIndex, int endPtIndex, ref PointD endPt)
    {
      // Adds the point of intersect to wall if endPt/_oldPoly[endPtIndex] segment 
      // and previous point/startPt segment intersect; true if they do.
      PointD fsPt = _newPoly.LastPoint;
      PointD spot, ePt = _oldPoly.CircGetPoint(startPtIndex - 1);
      LineSeg view = new LineSeg(fsPt, ePt);
      LineSeg memory = new LineSeg(fsPt, ePt);
      ePt = _oldPoly.CircGetPoint(endPtIndex + 1);
      LineSeg view2 = new LineSeg(endPt, ePt);
      LineSeg memory2 = new LineSeg(endPt, ePt);
      if (view.Intersects(view2, out spot, true) == false)
      { return false; } // segs do not cross.
      else
      {
        double t1 = memory.SnapT(spot);
        double t2 = memory2.SnapT(spot);
        // Both crossing positions must fall within [0,1) on their own segments, or the crossing
        // does not count.
        if (t1.GE1() || t1.LT0() || t2.GE1() || t2.LT0()) { return false; }
      }
      endPt = spot; // return a modified endPt
      return true; // they intersect.
    }

    /// <summary>Move the walls into place.</summary>
    /// <remarks>This is the "payoff" for all the preceding engine work.</remarks>
    private void RearrangeWalls()
    {
      SktIDs idsToDelete = new SktIDs();
      SktIDs idsToRetain = new SktIDs();
      SectorWalls walls = new SectorWalls();
      LevelVerts vertices = new LevelVerts();
      SectorWall to = null;

      _sector.GetWallIDs(idsToDelete);
      for (int i = 0; i < idsToDelete.Count; i++)
      {
        to = _sector.GetByID<SectorWall>(idsToDelete[i]);
        if (to == null) { return; }
        walls.Add(to);
        // Each vertex id is kept only once, because two neighbouring walls share a vertex.
        idsToRetain.AppendUnique(to.V0);
        idsToRetain.AppendUnique(to.V1);
      }
      if (idsToRetain.Count == 0)
      { return; }

      SectorWall cTo = to;

      // Add New SectorWalls.
      for (int i = walls.Count; i < _newPoly.Count; i++)
      {
        // Extra walls are cloned from the last existing wall, so they copy its settings under new
        // ids.
        to = cTo.CloneWithNewIDs<SectorWall>(null);
        to.MoveUnder(_sector.Parent);
        walls.Add(to);
      }
      // Create new LevelVertices.
      for (int i = 0; i < idsToRetain.Count; i++)
      {
        var lv = _sector.GetByID<LevelVertex>(idsToRetain[i]);
        if (lv == null) { return; }
        vertices.Add(lv);
      }
      for (int i = vertices.Count; i < _newPoly.Count; i++)
      {
        LevelVertex lv = _sector.Parent.AddChildObject<LevelVertex>();
        vertices.Add(lv);
      }

      // All wall links are removed from the sector and its vertices first, then rebuilt below in
      // the new order.
      for (int i = 0; i < idsToDelete.Count; i++)
      {
        _sector.DeleteWallID(idsToDelete[i]);
      }
      for (int i = 0; i < vertices.Count; i++)
      {
        LevelVertex v = vertices[i];
        for (int j = v.Count - 1; j >= 0; j--)
        {
          v.RemoveWallID(v.GetWallID(j));
        }
      }

      bool isCounterClockwise = _newPoly.SignedAreaXY() > 0.0D;
      LevelVertex curV = vertices[0];
      PointD lastPt = _newPoly.P0;
      int i2;
      for (i2 = 0; i2 < _newPoly.Count; i2++)
      {
        to = walls[i2];
        LevelVertex prevV = curV;
        curV = vertices[(i2 + 1) % _newPoly.Count];
        PointD prevPt = lastPt;
        lastPt = _newPoly.CircGetPoint(i2 + 1);
        int prevIndex = SktMathExt.Prev(i2, _wallAttached.Count); // previous in _wallAttached, 
        int nextIndex = SktMathExt.Next(i2, _wallAttached.Count); // not same as former index.
        // Winding decides which side of each wall holds the sector: side 1 when counter-clockwise,
        // side 0 when clockwise. The other side is set to 0.
        to.SetRoomID(isCounterClockwise ? 0 : 1, 0);
        to.SetRoomID(isCounterClockwise ? 1 : 0, _sector.ID);
        to.SetVertexIDs(prevV.ID, curV.ID);
        to.SetEnd(prevV.ID, prevPt);
        to.SetEnd(curV.ID, lastPt);
        to.SetAttached(_wallAttached[i2] != 0);
        to.SetEndAttached(0, _wallAttached[prevIndex] != 0);
        to.SetEndAttached(1, _wallAttached[nextIndex] != 0);
        prevV.Point = prevPt;
        prevV.AddWallID(to.ID);
        curV.AddWallID(to.ID);
        _sector.AddWallID(to.ID);
      }

      Base group = _sector.Parent;
      // Walls and vertices beyond the new point count are surplus and are deleted from the parent
      // group.
      for (int j = i2; j < walls.Count; j++)
      {
        to = walls[j];
        group.DeleteByID(to.ID);
      }
      for (int j = i2; j < vertices.Count; j++)
      {
        LevelVertex v = vertices[j];
        group.DeleteByID(v.ID);
      }

      _sector.GetWallIDs(idsToDelete);
      int deletedCount = idsToDelete.Count;
      for (i2 = 0; i2 < deletedCount; i2++)
      {
        to = _sector.GetByID<SectorWall>(idsToDelete[i2]);
        if (to != null)
        {
          to.InitRawSurfaces();
        }
      }

    } // func RearrangeWalls
      #endregion
  } // class SectorUpdate
} // namespace
