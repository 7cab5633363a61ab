/*
 * Lets a user place horizontal slice planes through a level and measures the height gaps between
 * them. The constructor collects the level's existing slices sorted by elevation, drops any that
 * cross no exterior surface or roof wall, and marks the lowest survivor as the base slice. During
 * a drag, a temporary slice under a temporary level follows the pointer in rounding steps above
 * the base, and its wall intersections are recomputed together with its neighbours. EndDrag either
 * moves it into the real level or makes its height the new base. _addedSlices is the shared list
 * that the query, delete and measurement methods index, with entry 0 the lowest after a sort.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;
using System.Collections.Generic;

namespace Sketch.Busi
{
  [Serializable]
  public class LevelSlicePrim : EditPrimitive, IMeasurable
  {
    /// <summary>
    /// Identifier returned by InitTempDoc; used to look up _tempLevel in _tempDoc.
    /// </summary>
    private readonly SktID _tempCtr;

    /// <summary>
    /// Level in the temporary document that holds the slice being dragged; DisplayDrag draws it and
    /// property updates go through it.
    /// </summary>
    private readonly Level _tempLevel;

    /// <summary>
    /// Real level that receives committed slices and supplies the surfaces and roof walls they are
    /// cut against.
    /// </summary>
    private readonly Level _level;

    /// <summary>
    /// Slices that belong to _level; linear measurement n reads entry n-1, so order matters.
    /// </summary>
    private readonly LevelSlices _addedSlices = new LevelSlices();

    /// <summary>
    /// Slice being placed by the current drag; null until BeginDrag runs.
    /// </summary>
    private LevelSlice _pSlice;

    /// <summary>
    /// Slice flagged IsBaseElevationSlice; drag heights are rounded relative to it. Null when the
    /// level has no slices.
    /// </summary>
    private LevelSlice _baseElevationSect;

    /// <summary>
    /// Set once a drag commits, so the next DragTo or SetCurrentSliceToTop creates a fresh
    /// temporary slice instead of moving the committed one.
    /// </summary>
    private bool _startNewSlice;

    public int SliceCount => _addedSlices.Count;

    public bool DisplayTempLevelSlice { get; set; }

    public bool IsActiveSliceAtTop { get; set; }

    public LevelSlicePrim(SKT_EP_TYPE type, Document document, Level level, View view)
      : base(type, document)
    {
      // InitTempDoc has to run first because _tempDoc is read on the next line.
      _tempCtr = InitTempDoc();
      _tempLevel = _tempDoc.GetByID<Level>(_tempCtr);
      _level = level;
      Polygon interiorSectorPolygon = GetInteriorSectorPolygon(view);
      _addedSlices.AddRange(_level.ChildrenOfType<LevelSlice>());
      // Sorting here makes entry 0 the lowest slice, which becomes the base below.
      SortLevelSlices();
      for (int index = 0; index < _addedSlices.Count; ++index)
      {
        LevelSlice addedSlice = _addedSlices[index];
        // All base flags are cleared so that only one is set again after the loop.
        addedSlice.IsBaseElevationSlice = false;
        ExteriorSurfaces surfaces = new ExteriorSurfaces(_level.GetExteriorSurfaces());
        RoofWalls roofs = new RoofWalls(_level.GetRoofWalls());
        addedSlice.UpdateIntersections(roofs, surfaces, 1.0);
        ExteriorSurfaces intersectedExtWalls = addedSlice.IntersectedExtWalls;
        RoofWalls intersectedWalls = addedSlice.IntersectedWalls;
        // A slice that crosses neither an exterior surface nor a roof wall is deleted from the
        // level and the list; index-- makes the loop revisit this position, which now holds the
        // next slice.
        if (intersectedExtWalls.Count == 0 && intersectedWalls.Count == 0)
        {
          _level.DeleteByID(((Base) addedSlice).ID);
          _addedSlices.RemoveAt(index--);
        }
        addedSlice.SetInteriorPolygon(interiorSectorPolygon);
      }
      if (_addedSlices.Count > 0)
      {
        // The lowest survivor becomes the base and is updated against empty surface and roof sets
        // instead of the level's.
        _addedSlices[0].IsBaseElevationSlice = true;
        _baseElevationSect = _addedSlices[0];
        ExteriorSurfaces surfaces = new ExteriorSurfaces();
        RoofWalls roofs = new RoofWalls();
        _addedSlices[0].UpdateIntersections(roofs, surfaces, 1.0);
      }
      else
      {
        _baseElevationSect = null;
      }
    }

    public override void BeginDrag(View view, ref PointD point)
    {
      // Each call makes a new temporary slice; its joist height comes from the document's
      // extend-down preference, or 0 when that is off.
      _pSlice = _doc.Manager.CreateTempObject<LevelSlice>();
      _pSlice.InitializeFromUserPrefs(_doc, false);
      _pSlice.JoistHeight = _doc.DocPrefs.ExtendSurfaceDown ? _doc.DocPrefs.ExtendSurfaceDownLength : 0.0;
      if (_tempLevel != null)
        _pSlice.MoveUnder(_tempLevel);
      Polygon interiorSectorPolygon = GetInteriorSectorPolygon(view);
      _pSlice.SetInteriorPolygon(interiorSectorPolygon);
      _startNewSlice = false;
    }

    public override void DragTo(View view, ref PointD point)
    {
      // After a commit, a new temporary slice is started before it is moved.
      if (_startNewSlice)
        BeginDrag(view, ref point);
      if (_pSlice == null)
      {
        // With no slice yet, the flag makes the next call retry BeginDrag.
        _startNewSlice = true;
      }
      else
      {
        IsActiveSliceAtTop = false;
        // The height is rounded relative to the base slice (or to zero when there is none), so every
        // slice stays a whole number of rounding steps above the base. For example, with base 100,
        // rounding 10 and Z 137: round(3.7) = 4, so the height is 100 + 40 = 140.
        double baseElevation = _baseElevationSect != null ? _baseElevationSect.Elevation : 0.0;
        double roundedElevation = Math.Round((point.Z - baseElevation) / view.MsrRounding) * view.MsrRounding + baseElevation;
        _pSlice.Elevation = roundedElevation;
        // Intersections, the temporary document and the measurements are refreshed in this order
        // on every move.
        UpdateIntersectWalls(_pSlice);
        Property.UpdateAfterSetProperty(_tempDoc, _tempLevel, _pSlice.UpdateFlag);
        GetMeasurements(view);
      }
    }

    /// <summary>
    /// Snaps a height to a nearby window base: gathers the openings of every wall the current slice
    /// crosses and returns the lowest window base lying strictly within 762 of the given Z, or Z
    /// unchanged when none does. For example, Z 1000 with window bases 1500 and 1900 gives the
    /// range 238 to 1762, so 1500 is returned.
    /// </summary>
    public double GetBestSnapHeight(PointD intersectPt)
    {
      if (_pSlice == null)
        return 0.0;
      double z = intersectPt.Z;
      ExteriorSurfaces intersectedExtWalls = _pSlice.IntersectedExtWalls;
      RoofWalls intersectedWalls = _pSlice.IntersectedWalls;
      WallOpenings wallOpenings = new WallOpenings();
      foreach (ExteriorSurface exteriorSurface in (List<ExteriorSurface>) intersectedExtWalls)
        wallOpenings.AddRange(exteriorSurface.GetWallOpenings());
      foreach (RoofWall roofWall in (List<RoofWall>) intersectedWalls)
        wallOpenings.AddRange(roofWall.GetWallOpenings());
      double searchRange = 762.0;
      // Starting at the upper edge of the range means any window in range replaces it.
      double lowestBase = intersectPt.Z + searchRange;
      bool foundWindow = false;
      foreach (WallOpening wallOpening in wallOpenings)
      {
        if (wallOpening.OpeningType == WOPTypeID.SKT_WOP_WINDOW)
        {
          double baseElevation = wallOpening.BaseElevation;
          if (baseElevation < intersectPt.Z + searchRange && baseElevation > intersectPt.Z - searchRange && lowestBase > baseElevation)
          {
            lowestBase = baseElevation;
            foundWindow = true;
          }
        }
      }
      if (foundWindow)
        z = lowestBase;
      return z;
    }

    /// <summary>
    /// Recomputes intersections for the given slice and every listed slice, walking up in elevation
    /// order and handling the given slice where it falls. Each offset is half the gap to the slice
    /// below; for example, with the base at 0, slices at 100 and 400 and the given slice at 200,
    /// the offsets are 50, 50 and 100. With a single listed slice every offset stays 0. A given
    /// slice above all others is handled after the loop.
    /// </summary>
    private void UpdateIntersectWalls(LevelSlice slice)
    {
      // The base slice is never recomputed here, and nothing happens without a base or a level.
      if (slice == null || slice.IsBaseElevationSlice || (_baseElevationSect == null || _level == null))
        return;
      SortLevelSlices();
      double prevElevation = _baseElevationSect.Elevation;
      RoofWalls roofs = new RoofWalls(_level.GetRoofWalls());
      ExteriorSurfaces surfaces = new ExteriorSurfaces(_level.GetExteriorSurfaces());
      double offset = 0.0;
      bool singleSlice = _addedSlices.Count == 1;
      bool sliceHandled = false;
      foreach (LevelSlice addedSlice in (List<LevelSlice>) _addedSlices)
      {
        if (addedSlice.Elevation > slice.Elevation && !sliceHandled)
        {
          if (!singleSlice)
            offset = 0.5 * (slice.Elevation - prevElevation);
          slice.UpdateIntersections(roofs, surfaces, offset);
          prevElevation = slice.Elevation;
          sliceHandled = true;
        }
        if (!singleSlice)
          offset = 0.5 * (addedSlice.Elevation - prevElevation);
        addedSlice.UpdateIntersections(roofs, surfaces, offset);
        prevElevation = addedSlice.Elevation;
      }
      if (sliceHandled)
        return;
      if (!singleSlice)
        offset = 0.5 * (slice.Elevation - prevElevation);
      slice.UpdateIntersections(roofs, surfaces, offset);
    }

    public override bool EndDrag(View view, ref PointD point)
    {
      if (_pSlice == null || _level == null)
        return false;
      // A slice that crosses nothing is not committed; _startNewSlice stays false, so the same
      // temporary slice keeps being dragged.
      if (_pSlice.IntersectedWalls.Count <= 0 && _pSlice.IntersectedExtWalls.Count <= 0)
        return true;
      LevelSlice pSlice = _pSlice;
      // Dropping at or below the base turns that height into the base through
      // AddBaseElevationSlice; the temporary slice itself is not added, and only its zero joist
      // height is refilled from the preference.
      if (_baseElevationSect != null && _pSlice.Elevation <= _baseElevationSect.Elevation)
      {
        AddBaseElevationSlice(view, _pSlice.Elevation);
        if (SktMathExt.EQ0(pSlice.JoistHeight))
          pSlice.JoistHeight = _doc.DocPrefs.ExtendSurfaceDown ? _doc.DocPrefs.ExtendSurfaceDownLength : 0.0;
      }
      else
      {
        // Otherwise the slice moves into the real level and is appended unsorted; the next
        // UpdateIntersectWalls sorts the list.
        pSlice.MoveUnder(_level);
        _addedSlices.Add(pSlice);
      }
      // This slice now belongs to the level, so the next drag must start a new one.
      _startNewSlice = true;
      return true;
    }

    /// <summary>
    /// Chooses or creates the base slice at or below the given elevation. It returns at once if the
    /// current base already sits there; otherwise it clears the old flag and tracks the lowest
    /// slice at or below the running value. For example, a request at 50 with slices at 0 and 80
    /// picks the slice at 0. When no slice qualifies, a new one is created in the level at the
    /// requested height with joist height 0.
    /// </summary>
    public void AddBaseElevationSlice(View view, double baseElevation)
    {
      if (_level == null)
        return;
      int baseSliceIndex = -1;
      for (int sliceIndex = 0; sliceIndex < _addedSlices.Count; ++sliceIndex)
      {
        LevelSlice addedSlice = _addedSlices[sliceIndex];
        if (addedSlice.IsBaseElevationSlice)
        {
          if (SktMathExt.EQ(addedSlice.Elevation, baseElevation))
            return;
          addedSlice.IsBaseElevationSlice = false;
        }
        if (SktMathExt.LE(addedSlice.Elevation, baseElevation))
        {
          baseElevation = addedSlice.Elevation;
          baseSliceIndex = sliceIndex;
        }
      }
      if (baseSliceIndex >= 0)
      {
        _baseElevationSect = _addedSlices[baseSliceIndex];
        _addedSlices[baseSliceIndex].IsBaseElevationSlice = true;
        // An existing slice made base is updated against empty sets with offset 0.
        ExteriorSurfaces surfaces = new ExteriorSurfaces();
        RoofWalls roofs = new RoofWalls();
        _addedSlices[baseSliceIndex].UpdateIntersections(roofs, surfaces, 0.0);
      }
      else
      {
        _baseElevationSect = _level.AddChildObject<LevelSlice>();
        _baseElevationSect.IsBaseElevationSlice = true;
        _baseElevationSect.InitializeFromUserPrefs(_doc, false);
        _baseElevationSect.Elevation = baseElevation;
        _baseElevationSect.JoistHeight = 0.0;
        _addedSlices.Add(_baseElevationSect);
      }
      // Either way the base gets a fresh interior polygon and the measurements are rebuilt.
      Polygon interiorSectorPolygon = GetInteriorSectorPolygon(view);
      _baseElevationSect.SetInteriorPolygon(interiorSectorPolygon);
      GetMeasurements(view);
    }

    /// <summary>
    /// Raises the current slice to the highest point of the level: the largest exterior surface
    /// height or roof wall polygon Z.
    /// </summary>
    public void SetCurrentSliceToTop(View view)
    {
      if (_startNewSlice)
      {
        // BeginDrag does not read the point, so the origin only fills the ref argument.
        PointD point = PointD.Origin;
        BeginDrag(view, ref point);
      }
      if (_pSlice == null)
      {
        _startNewSlice = true;
      }
      else
      {
        double maxHeight = double.MinValue;
        foreach (ExteriorSurface exteriorSurface in _level.GetExteriorSurfaces())
        {
          if (exteriorSurface.GetMaxHeight() > maxHeight)
            maxHeight = exteriorSurface.GetMaxHeight();
        }
        foreach (RoofWall roofWall in _level.GetRoofWalls())
        {
          foreach (Polygon poly in roofWall.GetPolys())
          {
            double maxZ = poly.GetMaxZ();
            if (maxZ > maxHeight)
              maxHeight = maxZ;
          }
        }
        _pSlice.Elevation = maxHeight;
        UpdateIntersectWalls(_pSlice);
        IsActiveSliceAtTop = true;
        Property.UpdateAfterSetProperty(_tempDoc, _tempLevel, _pSlice.UpdateFlag);
        GetMeasurements(view);
      }
    }

    /// <summary>
    /// Adds a slice straight into the real level. Intersections are computed before it is appended,
    /// so UpdateIntersectWalls treats it as the inserted slice, and they are skipped when there is
    /// no base yet.
    /// </summary>
    public void AddLevelSlice(View view, double baseElevation)
    {
      if (_level == null)
        return;
      LevelSlice lvlSlice = _level.AddChildObject<LevelSlice>();
      lvlSlice.InitializeFromUserPrefs(_doc, false);
      lvlSlice.Elevation = baseElevation;
      Polygon interiorSectorPolygon = GetInteriorSectorPolygon(view);
      lvlSlice.SetInteriorPolygon(interiorSectorPolygon);
      UpdateIntersectWalls(lvlSlice);
      _addedSlices.Add(lvlSlice);
    }

    /// <summary>
    /// The outline a slice spans: the plan box around the level's contents (its objects other
    /// than the slices), at the level's floor elevation, counter-clockwise so its plane faces up.
    /// Assumed, as no version holds it: view is not used; an empty level gives a 1 x 1 box at the
    /// origin so the slice still has a plane.
    /// </summary>
    private Polygon GetInteriorSectorPolygon(View view)
    {
      BoundingCube cube = BoundingCube.Empty;
      foreach (Base child in _level.AllChildren())
      {
        if (child is LevelSlice)
          continue;
        BoundingCube childCube = child.GetBoundingCube(null);
        if (!childCube.IsEmpty())
          cube = cube + childCube;
      }
      if (cube.IsEmpty())
        cube = new BoundingCube(PointD.Origin, new PointD(1.0, 1.0, 0.0));
      double z = _level.FloorElev;
      return new Polygon(new PointD(cube.Lo.X, cube.Lo.Y, z), new PointD(cube.Hi.X, cube.Lo.Y, z),
        new PointD(cube.Hi.X, cube.Hi.Y, z), new PointD(cube.Lo.X, cube.Hi.Y, z));
    }

    /// <summary>
    /// Removes a listed slice from the level and the list, and does nothing while there is no base.
    /// If the base is removed, the new first entry takes over the base flag.
    /// </summary>
    public void DeleteSlice(SktID sliceID)
    {
      int sliceIndex = GetSliceIndex(sliceID);
      if (sliceIndex < 0 || _level == null || _baseElevationSect == null)
        return;
      LevelSlice addedSlice = _addedSlices[sliceIndex];
      bool isBaseElevationSlice = addedSlice.IsBaseElevationSlice;
      SktID id = ((Base) addedSlice).ID;
      _level.DeleteByID(id);
      _addedSlices.RemoveAt(sliceIndex);
      if (isBaseElevationSlice && _addedSlices.Count > 0)
      {
        _addedSlices[0].IsBaseElevationSlice = true;
        _baseElevationSect = _addedSlices[0];
      }
      // The base reference still names the deleted slice only when it was the base and the list is
      // now empty, so it is cleared.
      if (_baseElevationSect == null || ((Base) _baseElevationSect).ID != id)
        return;
      _baseElevationSect = null;
    }

    /// <summary>
    /// Linear search by ID; returns -1 when absent.
    /// </summary>
    private int GetSliceIndex(SktID sliceID)
    {
      int sliceIndex = -1;
      for (int index = 0; index < _addedSlices.Count; ++index)
      {
        if (((Base) _addedSlices[index]).ID == sliceID)
        {
          sliceIndex = index;
          break;
        }
      }
      return sliceIndex;
    }

    /// <summary>
    /// Deletes every slice child of the level, but leaves _addedSlices and _baseElevationSect
    /// unchanged.
    /// </summary>
    public void CleanUpAllSlices()
    {
      if (_level == null)
        return;
      _level.DeleteChildrenByType(TypeID.LevelSlice);
    }

    public void SortLevelSlices()
    {
      // Ascending by elevation; List.Sort is not stable, so slices at equal elevation may swap
      // places.
      _addedSlices.Sort(new Comparison<LevelSlice>((LevelSlice sliceA, LevelSlice sliceB) => sliceA.Elevation.CompareTo(sliceB.Elevation)));
    }

    public LevelSlice GetBaseSlice()
    {
      return _baseElevationSect;
    }

    public LevelSlice GetSlice(SktID sliceID)
    {
      return GetSlice(GetSliceIndex(sliceID));
    }

    public LevelSlice GetSlice(int sIndex)
    {
      // Null for an out-of-range index or when there is no level.
      return sIndex < 0 || sIndex >= _addedSlices.Count || _level == null ? null : _addedSlices[sIndex];
    }

    /// <summary>
    /// The next-slice readers all read entry 0 and return false on an empty list.
    /// </summary>
    public bool GetNextLevelSliceElevation(out double sliceElevation)
    {
      sliceElevation = 0.0;
      if (_addedSlices.Count < 1)
        return false;
      sliceElevation = _addedSlices[0].Elevation;
      return true;
    }

    public bool GetNextLevelSliceJoistHeight(out double sliceJoistHeight)
    {
      sliceJoistHeight = 0.0;
      if (_addedSlices.Count < 1)
        return false;
      sliceJoistHeight = _addedSlices[0].JoistHeight;
      return true;
    }

    public bool GetBaseSliceElevation(out double baseElevation)
    {
      baseElevation = 0.0;
      if (_baseElevationSect == null)
        return false;
      baseElevation = _baseElevationSect.Elevation;
      return true;
    }

    public bool GetNextLevelSliceRoofs(out StdRoof2s roofs)
    {
      roofs = null;
      if (_addedSlices.Count < 1)
        return false;
      // Returns the distinct roofs that own the roof walls the first slice crosses, and false when
      // there are none.
      roofs = GetIntersectedRoofs(_addedSlices[0]);
      return roofs != null && roofs.Count > 0;
    }

    public bool GetNextLevelSliceExSurfs(out ExteriorSurfaces exSurfs)
    {
      exSurfs = null;
      if (_addedSlices.Count < 1)
        return false;
      exSurfs = _addedSlices[0].IntersectedExtWalls;
      return exSurfs != null && exSurfs.Count > 0;
    }

    /// <summary>
    /// Picks the interior polygon vertex nearest the camera, starting from the polygon box's high
    /// corner, which is also the result when there is no view; Z is set to the slice's elevation. A
    /// vertex replaces the current pick only when it is strictly nearer within the LT tolerance.
    /// </summary>
    public bool GetLevelSliceHotSpot(View view, int index, out PointD hotSpot)
    {
      if (_addedSlices.Count <= index || index < 0)
      {
        hotSpot = PointD.Origin;
        return false;
      }
      LevelSlice addedSlice = _addedSlices[index];
      Polygon interiorPolygon = addedSlice.InteriorPolygon;
      PointD nearestPoint = interiorPolygon.GetBoundingCube().Hi;
      if (view != null)
      {
        view.GetCamera(out PointD pos, out PointD _, out PointD _);
        double nearestDistance = pos.Distance(nearestPoint);
        foreach (PointD vertex in (GeomD) interiorPolygon)
        {
          double distance = pos.Distance(vertex);
          if (SktMathExt.LT(distance, nearestDistance))
          {
            nearestPoint = vertex;
            nearestDistance = distance;
          }
        }
      }
      hotSpot = nearestPoint.SetZ(addedSlice.Elevation);
      return true;
    }

    public BoundingCube GetCurrentSliceBounds()
    {
      return _pSlice == null ? BoundingCube.Empty : _pSlice.GetBoundingCube();
    }

    /// <summary>
    /// Removes the first list entry, the lowest after a sort, rather than _pSlice, and clears the
    /// base reference when that entry was the base.
    /// </summary>
    public void RemoveCurrentSlice()
    {
      if (_addedSlices.Count < 1 || _level == null)
        return;
      SktID id = ((Base) _addedSlices[0]).ID;
      _level.DeleteByID(id);
      _addedSlices.RemoveAt(0);
      if (_baseElevationSect == null || ((Base) _baseElevationSect).ID != id)
        return;
      _baseElevationSect = null;
    }

    private StdRoof2s GetIntersectedRoofs(LevelSlice slice)
    {
      StdRoof2s stdRoof2s = new StdRoof2s();
      foreach (RoofWall intersectedWall in (List<RoofWall>) slice.IntersectedWalls)
      {
        // Roof walls whose parent is not a StdRoof2 are skipped; Contains keeps each roof once.
        StdRoof2 stdRoof2 = ((Base) intersectedWall).Parent.IsA(TypeID.StdRoof2) ? (StdRoof2) ((Base) intersectedWall).Parent : (StdRoof2) null;
        if (stdRoof2 != null && !stdRoof2s.Contains(stdRoof2))
          stdRoof2s.Add(stdRoof2);
      }
      return stdRoof2s;
    }

    public override void DisplayDrag(DisplayParams dp)
    {
      // Drawn only in camera views, through the renderer when there is one and by direct camera
      // display otherwise.
      if (_tempLevel == null || dp.view.Type != View.ViewType.Camera)
        return;
      if (dp.renderer != null)
      {
        dp.renderer.Submit(_tempLevel, dp);
      }
      else
      {
        _tempLevel.CameraDisplay(dp);
      }
    }

    public void GetMeasurements(View view)
    {
      _measurements.Clear();
      // Update runs only when the overload below succeeds, which it always does.
      if (!GetMeasurements(_measurements, 0U, true))
        return;
      _measurements.Update();
    }

    public bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
    {
      // Only in 3D, with a non-base temporary slice and a base, are there measurements: one height
      // offset plus one per listed slice with IDs 1 to Count, which GetLinearMeasurement maps back
      // to list entries.
      if (is3D && _pSlice != null && (!_pSlice.IsBaseElevationSlice && _baseElevationSect != null))
      {
        mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_HEIGHT_OFFSET, true, _doc));
        for (int index = 1; index <= _addedSlices.Count; ++index)
          mmts.Add(new LinearMeasurement(this, (MSR_TYPE) index, true, _doc));
      }
      return true;
    }

    public bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
    {
      pt1 = pt0 = PointD.Origin;
      if (!mmt.Is3D)
        return false;
      int measurementID = (int) mmt.GetID();
      LevelSlice baseElevationSect = _baseElevationSect;
      LevelSlice pSlice = _pSlice;
      // ID 0 measures from the dragged slice down to the highest listed slice below it. If the
      // first slice not below it is the base, the dragged slice lies below the base and the two
      // are swapped.
      if (mmt.GetID() == 0U)
      {
        foreach (LevelSlice addedSlice in (List<LevelSlice>) _addedSlices)
        {
          if (addedSlice.Elevation < pSlice.Elevation)
          {
            baseElevationSect = addedSlice;
          }
          else
          {
            if (addedSlice.IsBaseElevationSlice)
            {
              pSlice = _baseElevationSect;
              baseElevationSect = _pSlice;
              break;
            }
            break;
          }
        }
        Polygon interiorPolygon = pSlice.InteriorPolygon;
        pt0 = interiorPolygon.GetCenterPoint();
        // The top point sits at the slice's elevation minus its joist height, over the polygon
        // centre; the bottom point is at the lower slice's elevation.
        pt0 = pt0.SetZ(pSlice.Elevation - pSlice.JoistHeight);
        pt1 = pt0.SetZ(baseElevationSect.Elevation);
        mmt.Container3D.Add((LinearMeasurementConstraint) new LMC_OffsetOnPolygonExtentsPerpSeg(interiorPolygon, 0.0, 1.0, CameraConstraint.None));
        return true;
      }
      // IDs outside 1 to Count give no measurement.
      if (measurementID <= 0 || measurementID > _addedSlices.Count)
        return false;
      pSlice = _addedSlices[(int) mmt.GetID() - 1];
      if (measurementID > 1)
        baseElevationSect = _addedSlices[(int) mmt.GetID() - 2];
      // If the dragged slice lies between entry n-1 and the one below it, the gap is measured to
      // the dragged slice instead. For example, with entries at 0 and 300 and a drag at 200, ID 2
      // measures 300 against 200.
      if (_pSlice.Elevation < pSlice.Elevation && _pSlice.Elevation > baseElevationSect.Elevation)
        baseElevationSect = _pSlice;
      Polygon slicePolygon = pSlice.InteriorPolygon;
      pt0 = slicePolygon.GetCenterPoint();
      pt0 = pt0.SetZ(pSlice.Elevation - pSlice.JoistHeight);
      pt1 = pt0.SetZ(baseElevationSect.Elevation);
      mmt.Container3D.Add((LinearMeasurementConstraint) new LMC_OffsetOnPolygonExtentsPerpSeg(slicePolygon, 0.0, 1.0, CameraConstraint.None));
      return true;
    }

    public bool GetAngularMeasurement(MSR_TYPE id, out PointD pt, out PointD vec)
    {
      // No angular measurements are offered.
      pt = vec = PointD.Origin;
      return false;
    }

    public bool GetLinearArcMeasurement(MSR_TYPE id, ref Arc arcInfo, ref uint dispFlags)
    {
      // No arc measurements are offered.
      return false;
    }
  }
}
