/*
 * Keeps roof wire points tied to oblique images, and picks and draws the roof in those images and
 * in plan. Each correspondence is found by image ID, and its correspondence points are children of
 * the roof wire points. ResetCorrespondence and UpdateCorrespondence rebuild those points and set
 * the affine transform, either from a heading-based rotation or from the correspondence's affine
 * points. Per-face cached lines in _cachedLines feed the hidden-line helpers, which split each
 * line against the other faces' polygons, and EaveHandleSelect, which rebuilds the cache when it
 * has been cleared. Selection and drawing depend on the selective view mode, and Draw layers
 * underlay, labels, contours, overhangs and edge lines at set z-orders.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;

using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;

#endregion

namespace Sketch.Busi
{
  #region RoofWireFrame Class

  public partial class RoofWireFrame : Base
  {
    /// <summary>
    /// Overhang entries by key; CopyCache copies them entry by entry.
    /// </summary>
    private readonly Dictionary<SktID, Overhang> _lowerOverhangs = new Dictionary<SktID, Overhang>();
    private readonly Dictionary<SktID, Dictionary<SktID, double>> _upperOverhangs = new Dictionary<SktID, Dictionary<SktID, double>>();
    private readonly Dictionary<SktID, List<LineCache>> _contourLines = new Dictionary<SktID, List<LineCache>>();
    /// <summary>
    /// Cached lines grouped by face ID. They are cleared whenever a correspondence is rebuilt and
    /// refilled by EaveHandleSelect when empty, and GetFacesByCorrespondencePoints derives face
    /// outlines from them.
    /// </summary>
    private readonly Dictionary<SktID, List<LineCache>> _cachedLines = new Dictionary<SktID, List<LineCache>>();
    private List<KeyValuePair<SktID, List<RoofWireFace>>> _allConnectedFaces = new List<KeyValuePair<SktID, List<RoofWireFace>>>();
    private List<KeyValuePair<SktID, RoofWireFaces>> _facesOnEdge = new List<KeyValuePair<SktID, RoofWireFaces>>();

    private Dictionary<SktID, RoofWireLines> _faceEdges = new Dictionary<SktID, RoofWireLines>();
    private RoofWireLines _linesCache = new RoofWireLines();

    /// <summary>
    /// Each flag switches one drawing layer: RenderFaces gates the base face rendering in
    /// CameraDisplay, and the other three gate contours, overhangs and edge lines in Draw.
    /// </summary>
    public bool RenderFaces = true;
    public bool RenderContourLines = true;
    public bool RenderOverhang = true;
    public bool RenderEdgeLines = true;

    //-----------------------------------------------------------------------//

    #region UpdateLineBehindState_3d
    private static void UpdateLineBehindState_3d(RoofWireFrame roofWireFrame, LineCache Lcache, Dictionary<SktID, Polygon> obliquePolygons)
    {
      // Visibility is rebuilt from scratch as one visible interval over the whole range 0..1.
      // Every early return below leaves the line fully visible, for example when an endpoint has
      // no XY position on this face.
      Lcache.piecewiseVisible = new TIntervals();
      Lcache.piecewiseVisible.AddAndCombine(new TInterval(true, 0.0, 1.0));
      var corrpt0 = Lcache.corrPt0;
      var corrpt1 = Lcache.corrPt1;
      var faceID = Lcache.faceid;
      if (!corrpt0.PointXYFace.TryGetValue(faceID, out var corrInfo0))
        return;
      if (!corrpt1.PointXYFace.TryGetValue(faceID, out var corrInfo1))
        return;
      var face_to_skip = roofWireFrame.GetFace(faceID);
      if (face_to_skip == null)
        return;
      // The test segment runs in the face's own image positions, so t=0 is corrPt0 and t=1 is
      // corrPt1.
      var testSeg = new LineSeg(corrInfo0.PointXY, corrInfo1.PointXY);
      foreach (var kvp in obliquePolygons)
      {
        // A line is never tested against the face it belongs to.
        if (faceID == kvp.Key)
          continue;
        var poly = kvp.Value;
        if(poly == null)
          continue;
        // The sorted crossing parameters, padded with 0 and 1, split the segment into pieces that
        // each lie wholly inside or outside the polygon in XY. With crossings at 0.3 and 0.7 the
        // pieces are 0..0.3, 0.3..0.7 and 0.7..1, and only their midpoints 0.15, 0.5 and 0.85 are
        // tested.
        var tIntersections = GetTIntersectionsOfLineSegWithPolygon(testSeg, poly);
        tIntersections.Add(1.0);
        tIntersections.Insert(0,0.0);
        for (var t = 1; t < tIntersections.Count; t++)
        {
          var ti0 = tIntersections[t - 1];
          var ti1 = tIntersections[t];
          var middle = (ti0 + ti1) / 2.0;
          if (IsPointHidden_3d(testSeg.GetPointByT(middle), poly))
          {
            // Hidden pieces are merged into the visibility intervals; once nothing is left
            // visible, no further faces need testing.
            Lcache.piecewiseVisible.AddAndCombine(new TInterval(false, ti0, ti1));
            if (Lcache.piecewiseVisible.IsAllOff())
              return;
          }
        }
      }
    }

    #endregion UpdateLineBehindState_3d

    #region GetTIntersectionsOfLineSegWithPolygon
    private static List<double> GetTIntersectionsOfLineSegWithPolygon(LineSeg seg, Polygon poly)
    {
      var result = new List<double>();
      for (var i = 0; i < poly.Count; i++)
      {
        var testLine = poly.GetSide(i);
        uint segIndex;
        bool crossesZero;
        PointD ptIntersection;
        if (seg.IntersectsXY(testLine, out segIndex, out crossesZero, out ptIntersection))
        {
          // The crossing point is turned back into a parameter along seg, so results use the same
          // 0..1 terms as the visibility intervals.
          var t = seg.SnapTXY(ptIntersection);
          result.Add(t);
        }
      }
      // Sorting is required because the caller pairs consecutive values as interval bounds.
      result.Sort();
      return result;
    }
    #endregion

    #region GetFacesByCorrespondencePoints
    private static Dictionary<SktID, RoofWireCorrespondencePoints> GetFacesByCorrespondencePoints(
      RoofWireFrame roofWireFrame)
    {
      var result = new Dictionary<SktID, RoofWireCorrespondencePoints>();
      // Only the first endpoint of each cached line is taken, so a face gets one point per line,
      // in cached-line order. Lines without a corrPt0 are left out.
      foreach (var kvp in roofWireFrame._cachedLines)
      {
        var faceID = kvp.Key;
        var corrPts = new RoofWireCorrespondencePoints();
        foreach (var line in kvp.Value)
        {
          var corrPt = line.corrPt0;
          if (corrPt != null)
            corrPts.Add(corrPt);
        }
        result[faceID] = corrPts;
      }
      return result;
    }
    #endregion

    #region GetObliqueFacePolygons
    private static Dictionary<SktID, Polygon> GetObliqueFacePolygons(RoofWireFrame roofWireFrame,
      Dictionary<SktID, RoofWireCorrespondencePoints> facesByCorrPts)
    {
      var result = new Dictionary<SktID, Polygon>();
      foreach (var kvp in facesByCorrPts)
      {
        // Faces that no longer exist get no polygon.
        if (roofWireFrame.GetFace(kvp.Key) == null)
          continue;
        var poly = new Polygon();
        foreach (var corrPt in kvp.Value)
        {
          // The point's face-specific position is preferred, because a shared point may sit at
          // different image positions on different faces. Otherwise the point's general XY is
          // used.
          if (corrPt.PointXYFace.ContainsKey(kvp.Key))
            poly.AddPoint(corrPt.PointXYFace[kvp.Key].PointXY);
          else
            poly.AddPoint(corrPt.PointXY);
        }
        result[kvp.Key] = poly;
      }

      return result;
    }
    #endregion

    #region IsPointHidden_3d
    /// <summary>
    /// Before this is called a check is run that the point in question can be projected.
    /// If a point can't be, it's an odd case and this algorithm doesn't have the flexibility
    /// to answer this properly.
    /// </summary>
    /// <param name="obliquePtpos"></param>
    /// <param name="obliqueface"></param>
    /// <returns></returns>
    private static bool IsPointHidden_3d(PointD obliquePtpos, Polygon obliqueface)
    {
      // A point is hidden only if it lies within the polygon in XY and below the polygon's plane
      // there. Points outside the outline are never hidden by it.
      if (obliqueface.IsPtInside(obliquePtpos, true))
      {
        var obliquePlaneEq = obliqueface.CalcPlaneEquation();
        if (IsPointUnderPolygon_3d(obliquePtpos, obliquePlaneEq))
          return true;
      }
      return false;
    }
    #endregion

    #region IsPointUnderPolygon_3d
    private static bool IsPointUnderPolygon_3d(PointD ptPos, PlaneEq eq)
    {
      // The point is dropped vertically onto the plane. It is under the polygon when its own Z is
      // less than the plane's Z at the same XY.
      var projPt = ptPos.ProjectZToPlane(ref eq);
      return ptPos.Z.LT(projPt.Z);
    }
    #endregion

    //-----------------------------------------------------------------------//

    #region GetCorrespondencePoint
    public RoofWireCorrespondencePoint GetCorrespondencePoint(SktID id)
    {
      // Linear search over every correspondence point of every roof wire point; returns the first
      // match, or null.
      foreach (var rwp in ChildrenOfType<RoofWirePoint>())
        foreach (var child in rwp.ChildrenOfType<RoofWireCorrespondencePoint>())
        {
          if (child.ID == id)
            return child;
        }

      return null;
    }

    public RoofWireCorrespondencePoint GetCorrespondencePoint(SktID rwpID, SktID corrID)
    {
      // Looks only under the given roof wire point and returns its first point belonging to
      // corrID, or null.
      var rwp = GetByID<RoofWirePoint>(rwpID);
      if (rwp != null)
      {
        var points = new RoofWireCorrespondencePoints(rwp.ChildrenOfType<RoofWireCorrespondencePoint>());
        points = points.GetPointsByCorrespondence(corrID);
        if (points.Count > 0)
          return points[0];
      }
      return null;
    }

    public RoofWireCorrespondence GetCorrespondence(SktID id)
    { return GetByID<RoofWireCorrespondence>(id); }

    public RoofWireCorrespondence GetCorrespondenceByImageID(long imageID)
    {
      // The first correspondence with that image ID wins; returns null when there is none.
      foreach (var corr in ChildrenOfType<RoofWireCorrespondence>())
        if (corr.ImageID == imageID)
          return corr;

      return null;
    }

    public RoofWireCorrespondencePoints GetCorrespondencePoints(SktID corrID)
    {
      var corrPts = new RoofWireCorrespondencePoints();
      // Collects from all roof wire points; the result is empty when nothing belongs to corrID.
      foreach (var rwp in ChildrenOfType<RoofWirePoint>())
        foreach (var corrPt in rwp.ChildrenOfType<RoofWireCorrespondencePoint>())
        {
          if (corrPt.CorrespondenceID == corrID)
            corrPts.Add(corrPt);
        }

      return corrPts;
    }

    public void RemoveCorrespondenceByImageID(long imageID)
    {
      var corr = GetCorrespondenceByImageID(imageID);
      if (corr == null)
        return;

      // Points are found by the correspondence ID, so they must be detached before the
      // correspondence itself is deleted.
      foreach (var corrPt in GetCorrespondencePoints(corr.ID))
        corrPt.DisconnectFromParent();

      DeleteByID(corr.ID);
    }

    public void ResetCorrespondence(long imageID)
    {
      // createPoints is passed as true here, and as false when an existing correspondence is only
      // refreshed.
      const bool createPoints = true;
      var corr = GetCorrespondenceByImageID(imageID);
      // An existing correspondence is cleared and refilled rather than replaced, so its ID stays
      // the same.
      if (corr != null)
        corr.ClearAll();
      else
        corr = AddCorrespondence(imageID);

      foreach (var rwPt in ChildrenOfType<RoofWirePoint>())
        AddCorrespondencePointXY(rwPt.PointXY, corr.ID, rwPt.ID, createPoints);

      corr.UpdateCorrespondencePointLabels(this);
      // Emptying the line cache makes EaveHandleSelect rebuild it against the new points.
      _cachedLines.Clear();

      corr.FindCoordinateAxis(this);
    }

    public void UpdateCorrespondence(long imageID, double heading, double aRectRotation)
    {
      const bool createPoints = false;
      // There are three paths. An existing correspondence without affine points gets the
      // heading-based rotation. One with affine points gets a transform solved from them, falling
      // back to a full reset when that result is null or invalid. A missing one is created as in
      // ResetCorrespondence and then rotated.
      var corr = GetCorrespondenceByImageID(imageID);
      if (corr != null)
      {
        foreach (var rwPt in ChildrenOfType<RoofWirePoint>())
          AddCorrespondencePointXY(rwPt.PointXY, corr.ID, rwPt.ID, createPoints);
        corr.UpdateCorrespondencePointLabels(this);
        // With no affine points there is nothing to solve from, so the heading-based rotation is
        // used.
        if (corr.AffinePointIDs.Count == 0)
        {
          corr.AffineImageTransform = CalculateInitialCorrespondenceRotation(heading, aRectRotation, corr);
          AffineTransformCorrespondencePoints(corr);
        }
        else
        {
          var computedAffineTransform = corr.CalculateAffineTransformUsingAffinePts(this);
          if (computedAffineTransform != null && Mat4.IsMat4Valid(computedAffineTransform))
            AffineTransformCorrespondencePoints(corr);
          else
            ResetCorrespondence(imageID);
        }

        UpdateCorrDrawing(corr);
      }
      else
      {
        // Same steps as ResetCorrespondence, followed by the initial rotation.
        const bool resetCorrPts = true;
        corr = AddCorrespondence(imageID);
        foreach (var rwPt in ChildrenOfType<RoofWirePoint>())
          AddCorrespondencePointXY(rwPt.PointXY, corr.ID, rwPt.ID, resetCorrPts);

        corr.UpdateCorrespondencePointLabels(this);
        _cachedLines.Clear();

        corr.FindCoordinateAxis(this);
        corr.AffineImageTransform = CalculateInitialCorrespondenceRotation(heading, aRectRotation, corr);
        AffineTransformCorrespondencePoints(corr);
      }
    }

    private void UpdateCorrDrawing(RoofWireCorrespondence corr)
    {
      // ID 0 is passed to UpdateCorrespondenceDrawing. Nothing is drawn when the roof has no
      // faces.
      const SktID id = 0;
      var faces = new RoofWireFaces(GetFaces());
      const bool offsetByFloorElev = true;
      if (!faces.Any())
        return;

      var lines = new RoofWireLines(ChildrenOfType<RoofWireLine>());
      UpdateCorrespondenceDrawing(faces, lines, corr, id, offsetByFloorElev);
    }

    #region CalculateInitialRotation

    /// <summary>
    /// Using the blue arrow heading angle for the given roof, this computes proper rotation angle to use
    /// the correspondence transformation matrix. It will take the heading and apply to the proper
    /// system used to solve the match between the real world view and the oblique
    /// image.
    /// </summary>
    /// <param name="heading"></param>
    /// <param name="aRectRotation"> </param>
    /// <param name="corr"></param>
    /// <returns></returns>
    public Mat4 CalculateInitialCorrespondenceRotation(double heading, double aRectRotation, RoofWireCorrespondence corr)
    {
      var xform = new Mat4();
      // Without a valid origin, the correspondence gets the newly constructed matrix.
      if (corr.OriginID.IsValid())
      {
        var cPt = GetCorrespondencePoint(corr.OriginID);
        if (cPt == null)
        {
          // An origin ID with no matching point clears the correspondence and returns before
          // AffineImageTransform is assigned.
          corr.ClearAll();
          return xform;
        }
        // The pivot is the origin point's roof wire position. A correspondence point whose parent
        // is not a roof wire point pivots at PointD.Origin.
        var ptPos = cPt.Parent.IsA(TypeID.RoofWirePoint)
          ? ((RoofWirePoint) cPt.Parent).PointXY
          : PointD.Origin;

        // The rotation turns about the pivot: move it to the origin, rotate, then move it back.
        // With heading 90 and aRectRotation 15, PreRotation is 105, which is converted by
        // Angle.ToTurnDegrees before RotateXY.
        corr.PreRotation = heading + aRectRotation;
        xform.Translate(-ptPos);
        xform.RotateXY(Angle.ToTurnDegrees(corr.PreRotation));
        xform.Translate(ptPos);
      }
      corr.AffineImageTransform = xform;
      return xform;
    }

    #endregion
    #endregion

    #region EaveHandleSelect
    /// <summary>
    /// Given a mouse click coord, take all active eave segments and project
    /// them to the oblique image. This is the only way to "hit" the eaves.
    /// </summary>
    /// <param name="dp"></param>
    /// <param name="point">Mouse coord.</param>
    /// <returns></returns>
    public SktID EaveHandleSelect(DisplayParams dp, PointD point)
    {
      // The floor elevation is subtracted from each line endpoint before projection.
      var elev = GetLevel().FloorElev;
      RoofWireCorrespondence corr = null;
      // Only the correspondence of the image in the current view is used; no match returns 0,
      // meaning nothing was hit.
      foreach (var rwc in ChildrenOfType<RoofWireCorrespondence>())
      {
        if (dp.view.CurrentObliqueImageID == rwc.ImageID)
        {
          corr = rwc;
          break;
        }
      }

      if (corr == null)
        return 0;

      var projTransform = corr.ProjectedTransform;
      // legacy check
      if (projTransform == null)
      {
        // When no projected transform is stored, Rz is recalculated. If that yields one, the
        // points are reprojected; otherwise an affine transform is solved from the affine points
        // if none exists yet.
        corr.RecalculateRz(this);
        if (corr.ProjectedTransform != null)
          ProjectCorrespondencePoints(corr, SktID.None, false);
        else 
        if (corr.AffineImageTransform == null)
          corr.AffineImageTransform = corr.CalculateAffineTransformUsingAffinePts(this);

        // The fallback order is projected, then affine, then a new matrix. An invalid result ends
        // the hit test with 0.
        projTransform = corr.ProjectedTransform ?? corr.AffineImageTransform ?? new Mat4();
        if (!Mat4.IsMat4Valid(projTransform))
          return 0;
      }

      // The cache is empty after a correspondence reset, so lines and their behind states are
      // rebuilt here before testing.
      if (_cachedLines.Count == 0)
      {
        var faces = GetFaces();
        if (faces.Any())
        {
          var roofWireFaces = new RoofWireFaces(faces);
          var roofWireLines = new RoofWireLines(ChildrenOfType<RoofWireLine>());
          CacheLines(roofWireFaces, roofWireLines, corr.ID);
          UpdatePointsBehindStates(this, corr.ID, true);
        }
      }
      foreach (var kvp in _cachedLines)
      {
        var currentFace = GetFace(kvp.Key);
        foreach (var lc in kvp.Value)
        {
          // Lines the correspondence does not treat as active for this face can never be hit.
          if (!corr.IsActive(lc.Line, lc.LineType, currentFace))
            continue;
          var seg = lc.Line;
          var p0 = seg.P0;
          var p1 = seg.P1;
          var pt0 = p0.AddZ(-elev);
          var pt1 = p1.AddZ(-elev);
          pt0 = projTransform.Transform(pt0);
          pt1 = projTransform.Transform(pt1);

          // The hit area is the roof wire point bounding cube centred on the projected midpoint of
          // the line, with no leeway. The first hit returns its face ID, which is the dictionary
          // key, not a line ID.
          var cacheMidPoint = PointD.GetMidPoint(pt0, pt1);
          var rect = RoofWirePoint.GetRoofWirePointBoundingCube(dp, cacheMidPoint);

          const double leeway = 0.0;
          if (rect.IsPtInsideXY(point, leeway))
            return kvp.Key;
        }
      }
      return 0;
    }

#endregion

    #region AddToTypeIDs
    protected static void AddToTypeIDs(TypeIDs typeIDs)
    {
      typeIDs.Add(TypeID.RoofWireFrame);
    }
    #endregion

    #region InitTypeIDs
    private static TypeIDs InitTypeIDs()
    {
      // Builds the type list used when constructing a RoofWireFrame; it holds
      // TypeID.RoofWireFrame.
      TypeIDs typeIDs = new TypeIDs();
      AddToTypeIDs(typeIDs);
      return typeIDs;
    }
    #endregion

    /// <summary>
    /// Declares the four child kinds a roof wire frame may contain, each zero or more times.
    /// </summary>
    [SktSketchSchemaElement(ClassName = "Sketch.Busi.RoofWireCorrespondence", IsContainedChoice = true,
       Recurrance = SktRecurrance.ZeroToMany)]
    [SktSketchSchemaElement(ClassName = "Sketch.Busi.RoofWirePoint", IsContainedChoice = true,
       Recurrance = SktRecurrance.ZeroToMany)]
    [SktSketchSchemaElement(ClassName = "Sketch.Busi.RoofWireLine", IsContainedChoice = true,
       Recurrance = SktRecurrance.ZeroToMany)]
    [SktSketchSchemaElement(ClassName = "Sketch.Busi.RoofWireFace", IsContainedChoice = true,
       Recurrance = SktRecurrance.ZeroToMany)]
    public RoofWireFrame(ObjectsContainer container, SktID objID)
      : base(container, TypeID.RoofWireFrame, objID, _typeIDs)
    {
    }

    /// <summary>
    /// Lets a derived type pass its own type ID and type list.
    /// </summary>
    protected RoofWireFrame(ObjectsContainer container, TypeID objType, SktID objID, TypeIDs typeIDs)
      : base(container, objType, objID, typeIDs)
    {
    }

    protected override bool CopyFrom(Base srcObj, Fixup<SktID> pFixup, SktIDPath pPath)
    {
      var src = (RoofWireFrame)srcObj;
      // The caches are copied before the base copy runs.
      CopyCache(src);
      return base.CopyFrom(srcObj, pFixup, pPath);
    }

    /// <summary>
    /// Does a deep cached copy.
    /// </summary>
    /// <param name="src"></param>
    public void CopyCache(RoofWireFrame src)
    {
      // The target's caches are cleared first so no stale face entries survive. Each face gets a
      // new list, so adding or removing lines in one frame does not change the other frame's list.
      ClearCache();
      foreach (var kvp in src._cachedLines)
      {
        var list = new List<LineCache>();
        list.AddRange(kvp.Value);
        _cachedLines[kvp.Key] = list;
      }

      foreach (var kvp in src._contourLines)
      {
        var list = new List<LineCache>();
        list.AddRange(kvp.Value);
        _contourLines[kvp.Key] = list;
      }

      foreach (var kvp in src._lowerOverhangs)
        _lowerOverhangs[kvp.Key] = kvp.Value;

      foreach (var kvp in src._upperOverhangs)
        _upperOverhangs[kvp.Key] = kvp.Value;

      // The slope state map is copied only when the source has one.
      if (src._cachedSlopeState != null)
      {
        _cachedSlopeState = new Dictionary<SktID, SlopeState>();
        foreach (var kvp in src._cachedSlopeState)
          _cachedSlopeState[kvp.Key] = kvp.Value;
      }
    }

    /// <summary>
    /// Roofs use the roof hide and roof outline selective view flags.
    /// </summary>
    protected override bool GetSelectiveViewFlags(out SelectiveViewFlags hide, out SelectiveViewFlags outline)
    {
      hide = SelectiveViewFlags.ROOFS_HIDE;
      outline = SelectiveViewFlags.ROOFS_OUTLINE;
      return true;
    }

    public override bool CanSelect(DisplayParams dp)
    {
      return CanSelect(dp, false);
    }

    public override bool CanSelect(DisplayParams dp, bool lblDisplay)
    {
      const string projectView = null;
      const string level = null;
      var mode = GetSelectiveViewMode(projectView, level, dp, lblDisplay);
      // Roofs that are hidden or shown only as an outline can't be selected.
      if (mode == SelectiveViewMode.HIDE || mode == SelectiveViewMode.OUTLINE)
        return false;
      return base.CanSelect(dp);
    }

    public override int CameraSelect(DisplayParams dp, PointD nearPt, PointD farPt, out PointD intersectPt, out double t)
    {
      const bool lblDisplay = false;
      const string projectView = null;
      const string level = null;
      var mode = GetSelectiveViewMode(projectView, level, dp, lblDisplay);
      // A hidden or outlined roof reports no hit, with intersectPt at the origin and t set to
      // zero.
      if (mode == SelectiveViewMode.HIDE || mode == SelectiveViewMode.OUTLINE)
      {
        intersectPt = PointD.Origin;
        t = 0;
        return 0;
      }
      return base.CameraSelect(dp, nearPt, farPt, out intersectPt, out t);
    }

    public override int PlanSelect(DisplayParams dp, Rect rect)
    {
      // Plan selection defers to CanSelect, so the same hide and outline rule applies.
      if (!CanSelect(dp))
        return 0;
      return base.PlanSelect(dp, rect);
    }

    public override int PlanSelect(DisplayParams dp, PointD pt, SelectionRecord record = null)
    {
      if (!CanSelect(dp))
        return 0;
      return base.PlanSelect(dp, pt, record);
    }

    public override void CameraDisplay(DisplayParams dp)
    {
      const bool camera = true;
      const bool wiremode = false;
      Draw(dp, camera, wiremode);
      // Draw always runs; the base face rendering runs only when RenderFaces is set.
      if (RenderFaces)
        base.CameraDisplay(dp);
    }

    public override void SkyNetDisplay(DisplayParams dp)
    {
      const bool camera = false;
      const bool wiremode = false;
      Draw(dp, camera, wiremode);
      // Here the base content is drawn regardless of RenderFaces.
      base.SkyNetDisplay(dp);
    }

    protected void Draw(DisplayParams dp, bool camera, bool wiremode)
    {
      const bool lblDisplay = false;
      const string projectView = null;
      const string level = null;
      var mode = GetSelectiveViewMode(projectView, level, dp, lblDisplay);
      // A hidden roof draws nothing.
      if (mode == SelectiveViewMode.HIDE)
        return;
      if (!wiremode)
      {
        if (dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET) == false
            || dp.view.IsView3D2D
            || dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET))
          return;
      }

      // The underlay is drawn only when the roof is not outlined and the view is not limited to
      // the current roof. In plan it goes one step above normal z-order.
      if (_roofUnderlay != null
          && mode != SelectiveViewMode.OUTLINE
          && !dp.view.IsDisplayFlagOn(ViewDisplayFlags.ONLY_CURRENT_ROOF)
          && dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET))
      {
        if (!camera)
        {
          dp.engine.SetZOrder(Sketch.Sys.SysCore.ZORDER_NORM + 1);
          _roofUnderlay.PlanDisplay(dp);
        }
        else
        {
          _roofUnderlay.CameraDisplay(dp);
        }
      }

      var childLines = ChildrenOfType<RoofWireLine>();
      dp.engine.SetZOrder(SysCore.ZORDER_NORM);
      var roofWireLines = new RoofWireLines(childLines);

      RoofWireFaces roofWireFaces = null;
      IEnumerable<WireArea> wireAreas = null;
      // A positive wire area ID draws wire areas instead of faces, and roofWireFaces then stays
      // null for the contour, overhang and line steps.
      if (dp.view.WireAreaID > 0)
      {
        wireAreas = GetWireAreas();
      }
      else
      {
        roofWireFaces = new RoofWireFaces(GetFaces());
        // Correspondence display draws only correspondence lines and slopes, and skips contours,
        // overhangs and edge lines.
        if (dp.view.IsExtDisplayFlagOn((uint)SysCore.DisplayFlagsExt.Correspondence))
        {
          dp.engine.SetZOrder(Sketch.Sys.SysCore.ZORDER_NORM);
          DrawCorrespondenceLines(dp, roofWireFaces, roofWireLines, camera);
          if (roofWireFaces.Any())
            DrawCorrespondenceSlopes(dp, roofWireFaces, camera);
          return;
        }

        if (roofWireFaces.Any())
        {
          // Slope states are cached on first use; DrawFaceLabel reads them.
          if (_cachedSlopeState == null)
            CacheSlopeState(roofWireFaces);
          if (!dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET) &&
              mode != SelectiveViewMode.OUTLINE &&
              !dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET))
            foreach (var face in roofWireFaces)
              DrawFaceLabel(dp, face, null, true, camera);
        }
      }

      // Contours are drawn one step below normal z-order, beneath the lines.
      dp.engine.SetZOrder(Sketch.Sys.SysCore.ZORDER_NORM - 1);
      if (RenderContourLines
          && !dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET))
      {
        if (!(dp.dispFlags.IsFlagOn(DisplayFlags.DRAW_UNSET)
              || dp.view.IsDisplayFlagOn(ViewDisplayFlags.WIRE)
              || mode == SelectiveViewMode.OUTLINE))
        {
          // Faces and wire areas are gathered into one list, so a single DrawContour call covers
          // either mode.
          var wireList = new List<WireArea>();
          if (roofWireFaces != null)
            wireList.AddRange(roofWireFaces.ToArray());
          if (wireAreas != null)
            wireList.AddRange(wireAreas);
          DrawContour(dp, wireList);
        }
      }

      if (RenderOverhang)
      {
        // The IsA check limits overhang drawing to objects of the roof wire frame type.
        var isRoofWireFrame = IsA(TypeID.RoofWireFrame);
        if (isRoofWireFrame)
          DrawOverhangs(dp, roofWireFaces);
      }

      if (RenderEdgeLines)
        DrawLines(dp, roofWireFaces, roofWireLines, camera, wiremode);
    }

    protected void DrawFaceLabel(DisplayParams dp, RoofWireFace face, Mat4 transform, bool drawOrientation, bool camera)
    {
      const bool lblDisplay = false;
      const string projectView = null;
      const string level = null;
      var mode = GetSelectiveViewMode(projectView, level, dp, lblDisplay);

      // Labels are skipped in camera view, in wire view, in outline or hide modes, and when
      // DRAW_UNSET is on.
      if ((dp.dispFlags.IsFlagOn(DisplayFlags.DRAW_UNSET)
           || dp.view.IsDisplayFlagOn(ViewDisplayFlags.WIRE)
           || mode == SelectiveViewMode.OUTLINE || camera)
          || mode == SelectiveViewMode.HIDE)
        return;

      var damageColor = SysCore.MakeArgb(210, 210, 210);
      var poly = GetPolygon(face);
      // A face whose polygon has no points gets no label.
      if (poly.Count == 0)
        return;
      if (transform != null)
        poly.Transform(transform);
      SlopeState slopeState;
      // Faces without a cached slope state are treated as unlocked.
      if (!_cachedSlopeState.TryGetValue(face.ID, out slopeState))
        slopeState = SlopeState.None;
      string label;


      PlaneEq planeEq = face.FacePlaneEq;
      // Faces in wire mode show a name. Other faces show the slope with two decimals, from
      // GetSlopeInches in imperial units or GetSlopeDegrees in metric, so a slope of 6 becomes
      // "6.00".
      var wireMode = RoofWireFrame2.IsWireMode(face);
      if (wireMode)
      {
        if (dp.view.IsExtDisplayFlagOn((uint)SysCore.DisplayFlagsExt.ShowFaceNames))
          label = face.Name;
        else
          label = face.FaceID.ToFaceName();
      }
      else
      {
        if (!GetIsMetric())
          label = planeEq.GetSlopeInches().ToString("F2");
        else
          label = planeEq.GetSlopeDegrees().ToString("F2");
      }

      var font = "Arial";
      RenderFontStyle fontStyle = 0;
      // Both lock states italicise the label.
      if (slopeState == SlopeState.UserLock || slopeState == SlopeState.AlgorithmLock)
        fontStyle = RenderFontStyle.ITALIC;

      dp.engine.SetFont(font, dp.view.GetFontPoints(SKT_FONT_SIZE.SKT_NORMAL_FONT, false), fontStyle, 0);
      double textWidth, textHeight;
      dp.engine.GetTextSize(label, out textWidth, out textHeight);

      var fl = new FindLabelPosition();
      var center = fl.Find(poly, 0.5);

      // Faces with any error get a red label.
      if (face.FaceError == FaceErrorType.None)
        dp.engine.SetPenColor(SysCore.STDCOLOR_BLACK);
      else
        dp.engine.SetPenColor(SysCore.STDCOLOR_RED);

      // The text is centred on the label point by shifting it half its width left and half its
      // height up.
      var renderPoint = center + new PointD(-textWidth / 2, textHeight / 2, 0);

      var rectWidth = textWidth;
      var rectHeight = textHeight;
      var pointForRect = renderPoint;

      // A user lock widens the box by one text height and shifts the text half that height left,
      // which leaves room for the lock icon at the right. The box also grows by 20% of the text
      // height and is offset 10% in Y.
      if (slopeState == SlopeState.UserLock)
      {
        rectWidth += textHeight;
        rectHeight += textHeight * 0.2;
        renderPoint += new PointD(-textHeight / 2, 0, 0);
        pointForRect = renderPoint + new PointD(0, textHeight * 0.1, 0);
      }

      if (wireMode)
      {
        var roof = face.Parent as RoofWireFrame2;
        // A wire-mode roof with a single face moves its label 1000 units down in Y.
        if (roof != null && roof.GetFaces().Count() == 1)
        {
          renderPoint = new PointD(renderPoint.X, renderPoint.Y - 1000, renderPoint.Z);
          pointForRect = new PointD(pointForRect.X, pointForRect.Y - 1000, pointForRect.Z);
        }
      }

      // LabelPos records the right end of the text, at the box's Y and Z.
      face.LabelPos = new PointD(pointForRect.X + textWidth, pointForRect.Y, pointForRect.Z);

      var labelRect = new Rect(pointForRect.X, pointForRect.Y, rectWidth, rectHeight);

      dp.engine.SetFillColor(SysCore.STDCOLOR_WHITE);
      var alpha = dp.engine.GetFillAlpha();
      // The box is filled at alpha 150 and the previous alpha is restored, so later fills are
      // unaffected.
      dp.engine.SetFillAlpha(150);
      var rotationPoint = PointD.Origin;
      dp.engine.RoundedRect(labelRect, textHeight * 0.3, rotationPoint, RenderFillType.RFT_FILL);
      dp.engine.SetFillAlpha(alpha);

      if (slopeState == SlopeState.UserLock)
      {
        // The lock icon sits one text height in from the box's right edge and is 0.9 text height
        // square.
        var lockWidth = labelRect.Right - textHeight;
        var lockHeight = labelRect.Top - textHeight * 0.1;
        var lockIconPoint = new PointD(lockWidth, lockHeight, 0);
        dp.engine.Bitmap("_16.lock_locked_dark.png", lockIconPoint, textHeight * 0.9, textHeight * 0.9, 0);
      }

      dp.engine.Text(label, renderPoint, textWidth, SK_TEXT_JUSTIFY.SK_TEXT_CENTER);

      if (drawOrientation)
      {
        // The arrow starts just outside the label box along the face orientation. The distance is
        // the larger of the box's half extents projected on that direction, plus 20% of the box
        // height. At angle 0 this is half the box width plus 0.2 of its height.
        var angle = Angle.DegToRad(face.Orientation.Angle);
        var x = Math.Abs(Math.Cos(angle) * rectWidth / 2);
        var y = Math.Abs(Math.Sin(angle) * rectHeight / 2);
        var maxVector = x;
        if (y > x)
          maxVector = y;
        maxVector += rectHeight * 0.2;

        // z orthogonal
        var zUnitVector = face.Orientation;
        var desiredOrientation = center.Translate(zUnitVector, maxVector);

        // The shaft runs 1524 along the orientation from its start. The two head lines run from
        // the tip back to points 1016 along and 508 to each side.
        var point3 = desiredOrientation.Translate(zUnitVector, 1524);
        var point1 = desiredOrientation.Translate(zUnitVector, 1016);
        point1 = point1.Translate(zUnitVector.RotateXY90(), 508);

        var point2 = desiredOrientation.Translate(zUnitVector, 1016);
        point2 = point2.Translate(zUnitVector.RotateXYMinus90(), 508);

        // All arrow points are dropped onto the face plane so the arrow lies on the roof slope.
        desiredOrientation = desiredOrientation.ProjectZToPlane(ref planeEq);
        point3 = point3.ProjectZToPlane(ref planeEq);
        point1 = point1.ProjectZToPlane(ref planeEq);
        point2 = point2.ProjectZToPlane(ref planeEq);

        dp.engine.SetPenColor(damageColor);
        dp.engine.Line(desiredOrientation, point3);
        dp.engine.Line(point3, point1);
        dp.engine.Line(point3, point2);
      }
    }
  }

  #endregion
}
