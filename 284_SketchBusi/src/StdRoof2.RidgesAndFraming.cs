using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
#pragma warning disable 1591
namespace Sketch.Busi;
public partial class StdRoof2 : Roof2
{
#if false // repeats the fields StdRoof2.cs declares
  private uint _flags;
  private string _ridgeBeamMatID;
  private int _ridgeBeamCount;
  private string _hipRafterMatID;
  private int _hipRafterCount;
  private string _commonRafterMatID;
  private string _collarTieMatID;
  private CollarTiePosition _collarTiePos;
  private string _subfasciaMatID;
  private FramingCenterID _frameCenterID;
  private FramingCenterID _frameCenterStickID;
  private double _frameCustomCenters;
  private int _frameTrussPlies;
  private RoofConstruction _roofFramingType;
  private string _roofSheathing;
  private bool _extendRoofWalls;
  private bool _autoExtendWalls;
  private double _roofWallHeight;
  private bool _aerialCreated;
  private RidgeInfo[] _ridges;
  private List<PointD> _hipPoints;
#endif
  private double GetDefaultRidgeHeight(RoofType roofType)
  {
    var lowerEave = Math.Min(GetEaveHeight(Side.A), GetEaveHeight(Side.B));
    var higherEave = Math.Max(GetEaveHeight(Side.A), GetEaveHeight(Side.B));
    double ridgeHeight;
    var halfWidth = CalcWidth() / 2.0;
    var isProfileSolveLio = false;
    var document = Document;
    var profileCode = Manager.StateVars.ProfileCode;
    isProfileSolveLio = document.Host.IsProfileSolveLio(profileCode);
    // The checks run in priority order, and the first match decides. Note that the HalfHip test
    // reads the field _roofType, not the roofType parameter.
    if (roofType == RoofType.Barrel)
      ridgeHeight = halfWidth;
    else if (roofType == RoofType.Gambrel && SktMath.DoubleGT(halfWidth, lowerEave))
      ridgeHeight = halfWidth;
    else if ((_roofType == RoofType.HalfHip || roofType == RoofType.Shed) & isProfileSolveLio)
      ridgeHeight = 0.0;
    else if (roofType == RoofType.Turret)
      ridgeHeight = halfWidth;
    else if (_ridgeCount > 0 && SktMath.DoubleGT(GetMaxRidgeHeight(), lowerEave))
      ridgeHeight = GetMaxRidgeHeight();
    else if (!SktMathExt.EQ(lowerEave, higherEave))
      ridgeHeight = higherEave;
    else
      ridgeHeight = lowerEave + DimDefs.DefaultRidgeHeight;
    return ridgeHeight;
  }


  private void InitRidgeFaceEq(Polygon outerPoly)
  {
    var oriNormVec = -_orientation;
    var baseElev = BaseElev;
    var side = outerPoly.GetSide(1);
    var p0 = side.P0;
    // The loop runs _ridgeCount + 1 times and builds one face per span. The spans run from the
    // eave, across each ridge, to the far eave. With two ridges there are three faces: P0→ridge0,
    // ridge0→ridge1, ridge1→P1.
    for (var index = 0; index <= _ridgeCount; ++index)
    {
      PointD p1;
      if (index < _ridgeCount)
      {
        var height = _ridges[index].height;
        // A ridge position is a fraction (0..1) along side 1. Its height is measured up from the
        // base elevation.
        p1 = side.GetPointByT(_ridges[index].position);
        p1 = p1.SetZ(baseElev + height);
      }
      else
        p1 = side.P1;
      var seg = new LineSeg(p0, p1);
      SetFaceEq(index, seg, oriNormVec);
      p0 = p1;
    }
  }

  private void InitHipFaceEq(Polygon outerPoly)
  {
    var baseElev = BaseElev;
    // Hip-end faces come right after the ridge faces. End 0 uses side 3 and eave C, and end 1 uses
    // side 1 and eave D, with its normal flipped.
    var index = _ridgeCount + 1;
    if (RoofType == RoofType.PartialHip && _hipWidth != -1.0)
      SetPartialHipEndHeight(_hipWidth);
    for (var end = 0; end < 2; ++end)
      if (IsHipEnd(end))
      {
        var side = outerPoly.GetSide(end == 0 ? 3 : 1);
        side = side.SetZs(baseElev + GetEaveHeight(end == 0 ? Side.HipC : Side.HipD));
        var oriNormVec = _orientation;
        if (end == 1)
          oriNormVec = -oriNormVec;
        // The hip slope is divided by 1524.0 and used as the Z of the face normal, so a steeper
        // hip tilts the normal further up. With a slope of 762 the Z before normalizing is 0.5.
        oriNormVec = oriNormVec.SetZ(GetHipSlope(end) / 1524.0);
        oriNormVec = oriNormVec.Normalize();
        SetFaceEq(index++, side, oriNormVec);
      }
  }

  private void InitTurretFaceEq()
  {
    var baseElev = BaseElev;
    if (RoofType != RoofType.Turret)
      return;
    var fpPoly = GetFPPoly();
    fpPoly.SetZs(baseElev + GetEaveHeight(Side.A));
    var centerPoint = fpPoly.GetCenterPoint();
    // The turret apex sits over the footprint's center point at the first ridge's height. Each
    // segment face is the plane through one footprint side and that apex.
    centerPoint = centerPoint.SetZ(baseElev + _ridges[0].height);
    for (var index = 0; index < _segmCount; ++index)
    {
      var face = _faces[index];
      fpPoly.GetSide(index, out var i0, out var i1);
      face.eq = PlaneEq.CreateFrom3Points(i0, i1, centerPoint);
    }
  }

  private void InitRoofWallHasFaceEq()
  {
    // Face index order is ridge faces first (0.._ridgeCount), then one face per hip end, then one
    // per roof wall. A mansard starts at 0 instead. Any change to the face list has to keep this
    // numbering in step with InitRidgeFaceEq and InitHipFaceEq.
    var index1 = RoofType == RoofType.Mansard ? 0 : _ridgeCount + 1;
    for (var end = 0; end < 2; ++end)
      if (IsHipEnd(end))
        ++index1;
    var fpPoly = GetFPPoly();

    foreach (var wall in GetWalls())
    {
      if (wall.HasRoofFace && wall.FPIndex <= fpPoly.Count)
      {
        var seg = fpPoly.GetSide(wall.FPIndex);
        seg = seg.SetZs(BaseElev + wall.RoofFaceEaveHeight);
        var vec = seg.GetVector();
        vec = vec.RotateXYMinus90();
        // Wall faces use the same slope scaling as hip ends: RoofFaceSlope / 1524.0 becomes the
        // normal's Z. The normal points at right angles to the footprint side in XY.
        vec = vec.SetZ(wall.RoofFaceSlope / 1524.0);
        vec = vec.Normalize();
        SetFaceEq(index1++, seg, vec);
        // Copies the wall's eave height and IDs to the face only when index1 - 1 is a valid face.
        // SetFaceEq also skips out-of-range indexes without any error.
        if (_faces.Count >= index1 && index1 > 0)
        {
          _faces[index1 - 1].EaveHeight = wall.RoofFaceEaveHeight;
          _faces[index1 - 1].RoofWallID = wall.ID;
          _faces[index1 - 1].RoofWallFPIndex = wall.FPIndex;
        }
      }
    }
  }

  private void SetFaceEq(int f, LineSeg seg, PointD vec)
  {
    if (f < 0 || f >= _faces.Count)
      return;
    var face = _faces[f];
    if (face == null)
      return;
    var p0 = seg.P0;
    var vec1 = seg.P1 - p0;
    face.eq = new PlaneEq(p0, vec1, vec);
  }

  private static int CompareRidgePos(RoofRidge p1, RoofRidge p2)
  {
    return SktMath.Fsign(p1._ridgeInfo.position - p2._ridgeInfo.position, 0.0);
  }

  public bool IsPtInFaceLabel(DisplayParams dp, PointD pt, out SktFaceID faceID)
  {
    faceID = default;
    var isCameraView = dp.view.Type == View.ViewType.Camera;
    var half = false;
    var roofType = RoofType;
    var isHalfHip = IsHalfHip;
    for (var index = 0; index < _faces.Count; ++index)
    {
      var face = _faces[index];
      if (isCameraView)
      {
        if (!GetFaceLabelPoly(face, dp).IsPtOnPlaneInside(pt))
          continue;
        faceID = face.GetFaceSharedID();
        break;
      }
      GetFaceLabelText(face, index, isHalfHip, ref half, roofType, out var labelFaceLength, out var txtFaceLength);
      var stringSize = $"{labelFaceLength}{(string.IsNullOrEmpty(txtFaceLength) ? "" : " ")}{txtFaceLength}";
      dp.engine.GetTextSize(stringSize, out var Width, out var Height);
      // Converts the text size from pixels to model units, at 127 units per inch. Height also uses
      // PixelsPerInchX.
      Width = Width / dp.view.PixelsPerInchX * 127.0;
      Height = Height / dp.view.PixelsPerInchX * 127.0;
      // A label with no second text is right-aligned to labelPos. Otherwise the label is centered
      // on it horizontally.
      var r8 = string.IsNullOrEmpty(txtFaceLength)
        ? new Rect(face.labelPos.X - Width, face.labelPos.Y, Width, Height)
        : new Rect(face.labelPos.X - Width / 2.0, face.labelPos.Y, Width, Height);
      if (r8.PointIn(pt))
      {
        faceID = face.GetFaceSharedID();
        break;
      }
    }
    return faceID.IsValid();
  }

  public override bool GetRidgeLine(out LineSeg ridgeLine, int ridgePosIndex, bool adjusted)
  {
    if (RidgeCount <= 0)
    {
      ridgeLine = LineSeg.Empty;
      return false;
    }
    var success = true;
    if (!GetRidgePt(1, out var end, ridgePosIndex, adjusted))
      success = false;
    if (!GetRidgePt(3, out var end1, ridgePosIndex, adjusted))
      success = false;
    ridgeLine = new LineSeg(end, end1);
    return success;
  }

  public override void GetAllDimensioned(Dimensioneds dimObjs)
  {
    base.GetAllDimensioned(dimObjs);
    var sectors = new Sectors();
    GetFaceSectors(sectors);
    foreach (var sector in sectors)
      dimObjs.Add(sector);
    var dimObjs1 = new List<Shape>();
    ShapeIterator.GetFaceShapes(this, dimObjs1);
    foreach (var shape in dimObjs1)
      dimObjs.Add(shape);
  }

  public void GetFaceSectors(Sectors sectors)
  {
    foreach (var face in _faces)
      GetAttachedSectors(face.GetFaceSharedID(), sectors);
  }

  public void GetWallSectors(Sectors sectors)
  {
    var walls = GetWalls();
    if (!walls.Any())
      return;
    var sectors1 = new Sectors(GetLevel().GetSectors());
    var count = sectors1.Count;
    if (count == 0)
      return;

    foreach (var roofWall in walls)
      for (var index = 0; index < count; ++index)
      {
        var sector = sectors1[index];
        if (sector.ContainWallID == roofWall.ID && !sectors.Contains(sector))
          sectors.Add(sector);
      }
  }

  public void GetWallShapes(List<Shape> shapes)
  {
    var level = GetLevel();
    var walls = GetWalls();
    var shapes1 = new List<Shape>(level.GetShapes());
    if (!shapes1.Any())
      return;
    foreach (var roofWall in walls)
      foreach (var shape in shapes1)
        if (shape.ContainWallID == roofWall.ID && !shapes.Contains(shape))
          shapes.Add(shape);
  }

  public IEnumerable<WallOpening> GetWallOpenings()
  {
    foreach (var roofWall in GetWalls())
    {
      foreach (var wallOpening in roofWall.GetWallOpenings())
        yield return wallOpening;
    }
  }

  private static ICollection<SktFaceID> GetFaceIDs(IEnumerable<StdRoof2> roofs,
    bool includeSharedFaces)
  {
    var sktFaceIdSet = new HashSet<SktFaceID>();
    if (roofs == null)
      return sktFaceIdSet;
    foreach (var pr in roofs)
    {
      if (pr._faces != null)
        foreach (var face in pr._faces)
        {
          if (face != null)
          {
            sktFaceIdSet.Add(face.GetUniqueID());
            if (includeSharedFaces)
              foreach (var sharedFaceInfo in face.GetSharedRoofInfo())
                sktFaceIdSet.Add(sharedFaceInfo._faceID);
          }
        }
    }
    return sktFaceIdSet;
  }

  public static double GetEdgeLength(bool getFlash, bool includeEave,
    bool includeRake, IEnumerable<StdRoof2> roofs, ICollection<SktFaceID> filterToFaces)
  {
    return GetEdgeLength(getFlash, false, includeEave, includeRake, roofs, filterToFaces);
  }

  public static double GetEdgeLength(bool getFlash, bool getStepFlash, bool includeEave, bool includeRake,
    IEnumerable<StdRoof2> roofs, ICollection<SktFaceID> filterToFaces)
  {
    double totalLength = 0;
    var edgeLines = GetEdgeLines(getFlash || getStepFlash, roofs, filterToFaces);
    foreach (var edgeInfo in edgeLines)
    {
      bool countsEdge;
      var isFlat = edgeInfo.IsFlat;
      // Flashing mode: with both flags set, every edge counts. With getFlash alone, only flat
      // edges count. With getStepFlash alone, only sloped edges count. Outside flashing mode, with
      // only one of eave or rake set, flat edges count as eaves and the rest as rakes.
      if ((getFlash || getStepFlash))
        countsEdge = getFlash && getStepFlash || (getFlash
          ? isFlat
          : !isFlat);
      else if (includeEave && includeRake)
        countsEdge = true;
      else
        countsEdge = includeEave == isFlat;
      if (countsEdge)
        totalLength += edgeInfo.Edge.GetLength();
    }
    return totalLength;
  }

  public static List<EdgeInfo> GetEdgeLines(bool getFlash,
    IEnumerable<StdRoof2> roofs, ICollection<SktFaceID> filterToFaces)
  {
    return GetEdgeLines(getFlash, roofs, false, filterToFaces);
  }

  public static List<EdgeInfo> GetEdgeLines(bool getFlash,
    IEnumerable<StdRoof2> roofs, bool outsideVec, ICollection<SktFaceID> filterToFaces)
  {
    var edgeInfoList1 = new List<EdgeInfo>();
    var edgeInfoList2 = new List<EdgeInfo>();
    var edgeInfoList3 = new List<EdgeInfo>();

    foreach (var prStdRoof2 in roofs)
    {
      foreach (var edgeLine in prStdRoof2.EdgeLines)
      {
        var edgeInfo1 = new EdgeInfo(edgeLine.Edge, edgeLine.Eq,
          edgeLine.NotUsedForSketchVars, edgeLine.IsTransition, edgeLine.FaceIds,
          edgeLine.SharedFaceIds);
        if (outsideVec)
        {
          var midPoint = edgeInfo1.Edge.GetMidPoint();
          var vectorXy = edgeInfo1.Edge.GetVectorXY();
          var vec = vectorXy.RotateXY90();
          // Probes 127 units off the edge midpoint, at right angles to it. If that point lands
          // inside the footprint, the outward vector is flipped to point the other way.
          var pPoint = midPoint + vec * 127.0;
          if (prStdRoof2.GetFPPoly().IsPtInside(pPoint))
            edgeInfo1.outside = -vec;
          else
            edgeInfo1.outside = vec;
        }
        edgeInfoList1.Add(edgeInfo1);
      }
      foreach (var flashingLine in prStdRoof2.FlashingLines)
        edgeInfoList2.Add(new EdgeInfo(flashingLine.Edge, flashingLine.Eq,
          flashingLine.NotUsedForSketchVars, flashingLine.IsTransition, flashingLine.FaceIds,
          flashingLine.SharedFaceIds));
      foreach (var valleyLine in prStdRoof2.ValleyLines)
        edgeInfoList3.Add(new EdgeInfo(valleyLine.Edge, valleyLine.Eq,
          valleyLine.NotUsedForSketchVars, valleyLine.IsTransition, valleyLine.FaceIds,
          valleyLine.SharedFaceIds));
      foreach (var ridgeLine in prStdRoof2.RidgeLines)
        edgeInfoList3.Add(new EdgeInfo(ridgeLine.Edge, ridgeLine.Eq,
          ridgeLine.NotUsedForSketchVars, ridgeLine.IsTransition, ridgeLine.FaceIds,
          ridgeLine.SharedFaceIds));
    }
    // In flashing mode, flashing segments that overlap valleys or ridges are handled by
    // RemoveOverlappingSegments. Otherwise, edges are checked against valleys, ridges and flashing
    // together. Either way, the list returned is the one that RemoveOverlappingSegments fills.
    if (getFlash)
    {
      edgeInfoList2 = FilterEdgeLines(edgeInfoList2, filterToFaces);
      CoalesceEdgeLines(edgeInfoList2);
      var edgesToRemove = new List<EdgeInfo>();
      UPDATE_SURFACES.RemoveOverlappingSegments(edgeInfoList2, edgeInfoList3, edgesToRemove);
      return edgesToRemove;
    }
    edgeInfoList1 = FilterEdgeLines(edgeInfoList1, filterToFaces);
    CoalesceEdgeLines(edgeInfoList1, outsideVec, true);
    var edgesToRemove1 = new List<EdgeInfo>();
    edgeInfoList3.AddRange(edgeInfoList2);
    UPDATE_SURFACES.RemoveOverlappingSegments(edgeInfoList1, edgeInfoList3, edgesToRemove1);
    return edgesToRemove1;
  }


  private static List<EdgeInfo> FilterEdgeLines(List<EdgeInfo> edges, ICollection<SktFaceID> faceIDs)
  {
    // A null filter means no filtering. An empty filter keeps no edges at all.
    if (faceIDs == null)
      return edges;
    var edgeInfoList = new List<EdgeInfo>();
    foreach (var edge in edges)
    {
      foreach (var faceId in faceIDs)
      {
        if (edge.FaceIds.Contains(faceId) || edge.SharedFaceIds.Contains(faceId))
        {
          edgeInfoList.Add(edge);
          break;
        }
      }
    }
    return edgeInfoList;
  }


  public override void InitializeFromUserPrefs(Document pDoc,
    bool limitPrefsForImport = false)
  {
    InitializeFromOpts(pDoc.Host.GetRoofConstructionDefaults());
    foreach (var wall in GetWalls())
      wall.InitializeFromUserPrefs(pDoc);
  }

  public void InitializeFromOpts(IRoofConstrOpts opts)
  {
    if (opts == null)
      return;
    RidgeBeamMatID = opts.RidgeBeam;
    RidgeBeamCount = opts.RidgeCount;
    CommonRafterMatID = opts.CommonRafters;
    HipRafterMatID = opts.HipRafters;
    HipRafterCount = opts.HipCount;
    SubfasciaMatID = opts.RoughFascia;
    CollarTieMatID = opts.CollarTies;
    CollarTiePosition = opts.CollarTiePos;
    FrameCenterID = opts.RoofCenters;
    FrameCenterStickID = opts.RoofCentersStick;
    RoofFramingType = opts.RoofConst;
    Sheathing = opts.RoofSheathing;
  }

  public override void FixupIDs(Fixup<SktID> fixup)
  {
    base.FixupIDs(fixup);
    if (_custRoomId.IsValid())
      fixup.FixupID(ref _custRoomId);
  }

  public override bool GetEditHandleInfos(DisplayParams dp, EHInfos infos)
  {
    // Roofs tied to a custom room show no edit handles.
    return !_custRoomId.IsValid() && base.GetEditHandleInfos(dp, infos);
  }

  public double GetRidgePosition(int index)
  {
    // A half-hip allows index >= _ridgeCount. That reads a stored slot past the active ridges.
    if (index < 0 || !IsHalfHip && index >= _ridgeCount)
      return 0.0;
    return _ridges[index].position;
  }

  public void SetRidgePosition(int index, double position)
  {
    // Positions must lie strictly inside (0, 1). Values at or past the ends are ignored without
    // any error.
    if (index < 0 || index >= _ridgeCount || (position <= 0.0 || position >= 1.0))
      return;
    _ridges[index].position = position;
    SetDirty();
  }

  public double GetRidgeHeight(int index)
  {
    if (index < 0 || index >= _ridgeCount)
      return 0.0;
    return _ridges[index].height;
  }

  private bool GetSameSlopes()
  {
    // Bit 16 of _flags marks same slopes. It never applies to flat roofs.
    return RoofType != RoofType.Flat && SktMath.IsFlagOn(_flags, 16u);
  }

  public void SetRidgeHeight(int index, double height)
  {
    if (index < 0 || index >= _ridgeCount)
      return;
    _ridges[index].height = height;
    SetDirty();
  }

  public void AddRidge(double position)
  {
    InsertRidge(_ridgeCount, position);
  }

  private void InsertRidge(int atIndex, double position)
  {
    // The insert is refused at or beyond DimDefs.MaxRidgeCount, so _ridges must hold at least that
    // many slots.
    if (atIndex < 0 || atIndex > _ridgeCount || atIndex >= DimDefs.MaxRidgeCount)
      return;
    // Shifts the later ridges up one slot. The new ridge's height is the average of its
    // neighbours. At either end, the eave height (A or B) stands in for the missing neighbour. If
    // eave A is 2400 and the next ridge is 3000, the new height is 2700.
    for (var index = _ridgeCount; index > atIndex; --index)
      _ridges[index] = _ridges[index - 1];
    _ridges[atIndex].position = position;
    ref var local = ref _ridges[atIndex];
    local.height = ((atIndex == 0
                        ? GetEaveHeight(Side.A)
                        : _ridges[atIndex - 1].height) + (atIndex == _ridgeCount
                                                            ? GetEaveHeight(Side.B)
                                                            : _ridges[atIndex + 1].height)) / 2.0;
    ++_ridgeCount;
  }

  public void RemoveRidge(int index)
  {
    if (index < 0 || index >= _ridgeCount)
      return;
    // Stale data stays in the last slot. Only _ridgeCount marks which ridges are active.
    for (var ridgeIndex = index; ridgeIndex < _ridgeCount - 1; ++ridgeIndex)
      _ridges[ridgeIndex] = _ridges[ridgeIndex + 1];
    --_ridgeCount;
  }

  public RoofType CycleRoofType()
  {
    // Dormers always cycle as if they were Flat. Custom is never returned; it becomes Gable.
    var nextRoofType = GetNextRoofType(IsDormer ? RoofType.Flat : _roofType);
    if (nextRoofType != RoofType.Custom)
      return nextRoofType;
    return RoofType.Gable;
  }

  private static RoofType GetNextRoofType(RoofType type)
  {
    // Custom is treated as Gable. A type that is not in ROOF_ORDER falls back to the first entry,
    // and the last entry wraps around to the first.
    type = type == RoofType.Custom ? RoofType.Gable : type;
    for (var index = 0; index < EnumMethods.ROOF_ORDER.Length; ++index)
    {
      if (EnumMethods.ROOF_ORDER[index] == type)
      {
        if (index + 1 == EnumMethods.ROOF_ORDER.Length)
          return EnumMethods.ROOF_ORDER[0];
        return EnumMethods.ROOF_ORDER[index + 1];
      }
    }
    return EnumMethods.ROOF_ORDER[0];
  }

  public static bool IsSingleRidgeType(RoofType rType)
  {
    return rType == RoofType.Gable || IsHipType(rType, false);
  }

  public static bool IsHipType(RoofType rType, bool includeHalfHip)
  {
    return rType == RoofType.Hip || rType == RoofType.Manx ||
           rType == RoofType.PartialHip || (includeHalfHip &&
                                            rType == RoofType.HalfHip);
  }

  public static bool IsShedType(RoofType rType)
  {
    return rType == RoofType.Shed || rType == RoofType.HalfHip;
  }

  public string CommonRafterMatID
  {
    get => _commonRafterMatID;
    set => _commonRafterMatID = value;
  }

  public string RidgeBeamMatID
  {
    get => _ridgeBeamMatID;
    set => _ridgeBeamMatID = value;
  }

  public int RidgeBeamCount
  {
    get => _ridgeBeamCount;
    set => _ridgeBeamCount = value;
  }

  public string HipRafterMatID
  {
    get => _hipRafterMatID;
    set => _hipRafterMatID = value;
  }

  public int HipRafterCount
  {
    get => _hipRafterCount;
    set => _hipRafterCount = value;
  }

  public string CollarTieMatID
  {
    get => _collarTieMatID;
    set => _collarTieMatID = value;
  }

  public CollarTiePosition CollarTiePosition
  {
    get => _collarTiePos;
    set => _collarTiePos = value;
  }

  public string SubfasciaMatID
  {
    get => _subfasciaMatID;
    set => _subfasciaMatID = value;
  }

  public FramingCenterID FrameCenterID
  {
    get => _frameCenterID;
    set => _frameCenterID = value;
  }

  public FramingCenterID FrameCenterStickID
  {
    get => _frameCenterStickID;
    set => _frameCenterStickID = value;
  }

  public double FrameCustomCenters
  {
    get => _frameCustomCenters;
    set => _frameCustomCenters = value;
  }

  public int FrameTrussPlies
  {
    get => _frameTrussPlies;
    set => _frameTrussPlies = value;
  }

  public RoofConstruction RoofFramingType
  {
    get
    {
      var roofType = _roofType;
      // For gambrel, barrel and turret roofs, a conventional framing setting reads back as None.
      // The stored value is kept as it was.
      if ((roofType == RoofType.Gambrel || roofType == RoofType.Barrel || roofType == RoofType.Turret) &&
          _roofFramingType == RoofConstruction.RFT_STICK_FRAME)
        return RoofConstruction.RFT_NONE;
      return _roofFramingType;
    }
    set => _roofFramingType = value;
  }

  public int Color
  {
    get => _color;
    set => _color = value;
  }

  public string Sheathing
  {
    get => _roofSheathing;
    set => _roofSheathing = value;
  }

  public bool ExtendRoofWalls
  {
    get => _extendRoofWalls;
    set => _extendRoofWalls = value;
  }

  public bool AutoExtendWalls
  {
    get => _autoExtendWalls;
    set => _autoExtendWalls = value;
  }

  public double RoofWallHeight
  {
    get => _roofWallHeight;
    set => _roofWallHeight = value;
  }

  public bool AerialCreated
  {
    get => _aerialCreated;
    set => _aerialCreated = value;
  }

  public List<PointD> GetHipPoints()
  {
    return _hipPoints;
  }

  public override bool HasPropertiesHotspot()
  {
    return true;
  }

  public override bool IsInvalidHip()
  {
    if (IsHipType(RoofType, false))
    {
      double totalHipOffset = 0;
      if (IsHipEnd(0))
        totalHipOffset += CalcHipEndOffset(0);
      if (IsHipEnd(1))
        totalHipOffset += CalcHipEndOffset(1);
      var length = CalcLength();
      // The hip is invalid when the combined hip-end offsets exceed the roof length by more than
      // the 7.9375 tolerance.
      if (SktMathExt.GT(totalHipOffset, length, 7.9375))
        return true;
    }
    return false;
  }

  public StdRoof2 FindDormerParent()
  {
    StdRoof2 dormerParent = null;
    if (IsDormer)
    {
      var level = GetLevel();
      var boundingCube = GetFPPoly().GetBoundingCube();
      foreach (var child in level.ChildrenOfType<StdRoof2>())
      {
        if (child != this)
        {
          var cubeWithOutOverhang = child.GetBoundingCube();
          // The parent is the first other roof whose bounding cube holds this dormer's footprint
          // in XY. Z is not checked.
          if (cubeWithOutOverhang.Lo.X <= boundingCube.Lo.X && cubeWithOutOverhang.Hi.X >= boundingCube.Hi.X &&
              cubeWithOutOverhang.Lo.Y <= boundingCube.Lo.Y &&
              cubeWithOutOverhang.Hi.Y >= boundingCube.Hi.Y)
          {
            dormerParent = child;
            break;
          }
        }
      }
    }
    return dormerParent;
  }

  private void Create3rdPartyRoofSetup(string roofName, Polygon fpPoly)
  {
    // Collinear sides are merged before the control points are copied, so the footprint has one
    // control point per corner. It is placed at the level's floor elevation, with the overhangs on
    // both sides set to zero.
    fpPoly.CoalesceColinearSidesXY();
    Code = GetValidCodeFromName(roofName);
    Name = roofName;
    ShowLabel = true;
    var roof2FP = GetFP();
    roof2FP.ClearControlPoints();
    var floorElev = GetLevel().FloorElev;
    for (var index = 0; index < fpPoly.Count; ++index)
    {
      var pt = fpPoly[index].SetZ(floorElev);
      roof2FP.AddControlPoint(pt);
    }
    roof2FP.Dirty = true;
    roof2FP.ResetPhysicalSegLists();
    SetOverhangForAllWalls(0.0, true);
    SetOverhangForAllWalls(0.0, false);
  }

  public bool Create3rdPartyRoof(IRIPrimClass roofPrim, string roofName)
  {
    Create3rdPartyRoofSetup(roofName, roofPrim.FPPoly);
    var created = false;
    switch (roofPrim.PrimClass)
    {
      case PrimClassEnum.Face:
        created = Create3rdPartyRoof((RIFace) roofPrim);
        break;
      case PrimClassEnum.GableHip:
        created = Create3rdPartyRoof((RIPrimGableHip) roofPrim);
        break;
      case PrimClassEnum.MultiFace:
        created = Create3rdPartyRoof((RIPrimMultiFace) roofPrim);
        break;
    }
    // Dirty marking, face naming and label placement run only when the primitive was built. An
    // unsupported primitive class returns false.
    if (created)
    {
      SetDirty();
      GiveFacesUniqueNames();
      UpdateLabelPosition();
    }
    return created;
  }

  public bool Create3rdPartyRoof(RIPrimMultiFace multiFacePrim)
  {
    var oriNormVec = multiFacePrim.Orientation;
    if (oriNormVec.HasValue)
      Orientation = oriNormVec.Value.RotateXY90();
    var minZ = multiFacePrim.UnionPoly.GetMinZ();
    var created = false;
    switch (multiFacePrim.PrimData.PrimType)
    {
      case PrimTypeEnum.Turret:
        _roofType = RoofType.Turret;
        SetTurret(multiFacePrim.TurretSegCount, false);
        SetTurret_EaveHeightNoneLocked(minZ, false);
        SetTurret_SlopeNoneLocked(multiFacePrim.Slope, false);
        created = true;
        break;
      case PrimTypeEnum.Gambrel:
        var roofWidth = CalcWidth();
        _roofType = RoofType.Gambrel;
        // Ridges[0].position is a fraction of the width. It is multiplied by CalcWidth to get a
        // distance.
        var resultCode1 = SetGambrel_Ridge(multiFacePrim.Ridges[1].height, multiFacePrim.Ridges[0].height,
          multiFacePrim.Ridges[0].position * roofWidth, minZ, roofWidth, false);
        if (resultCode1.Code != ResultCodes.RC_OK)
          return false;
        created = true;
        break;
      case PrimTypeEnum.Barrel:
        _roofType = RoofType.Barrel;
        var resultCode2 = SetBarrelArch(CalcWidth(), minZ, multiFacePrim.Ridges[0].height, false);
        if (resultCode2.Code != ResultCodes.RC_OK)
          return false;
        created = true;
        break;
    }
    return created;
  }
}
#pragma warning restore 1591
