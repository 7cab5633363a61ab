/*
 * Models a wall that stands under a roof: its shape is a list of 3D polygons (_polys), and its
 * parent is normally a Roof2. The class draws the wall in plan as surface lines, in elevation as
 * filled cover polygons with framing, and in camera views from a render list. FillRenderList fills
 * that list lazily, cutting opening polygons out of each wall polygon first. The class also
 * handles selection, measurements whose IDs encode polygon and point indices, and properties whose
 * setters mark the parent roof dirty. It handles stream read/write and takeoff variables (LF, SF
 * and the like), whose definitions are cached in static fields shared by every instance. GetPolys
 * returns the wall's own list, so callers such as CombineWallPolys, GetBottomEdges and
 * DrawFramingPlates change the live geometry.
 */
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.CoreInterface;
using Sketch.Sys;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Sketch.Data.Res;

namespace Sketch.Busi
{
  /// <summary>
  /// A wall with zero thickness and no bearing whose geometry is held directly as polygons rather
  /// than derived from a base line. Most roof-related members reach the roof through Parent and
  /// return early or yield null when the parent is not a Roof2.
  /// </summary>
  [Serializable]
  public class RoofWall : WallBase, ICanHostShape, IHasGroup
  {
    /// <summary>
    /// Shared by all RoofWall instances. It records whether the previous GetVariableDefs call asked
    /// for non-line-item variables, so the call after such a request rebuilds the cache once more.
    /// </summary>
    static bool _lastVarDefRequestWasNonLineItem;
    /// <summary>
    /// The unit system that last filled _varDefs. A caller whose document uses the other system
    /// clears and refills the shared cache.
    /// </summary>
    static bool _lastVarDefWasMetric;

    /// <summary>
    /// Index of the side of the roof footprint polygon this wall belongs to. It starts at -1, is
    /// persisted, and is read by CanHaveRoofWallFace through FPIndex.
    /// </summary>
    int _fpIndex = -1;
    bool _usePlates = false;
    /// <summary>
    /// Sheathing code. The RoofWallsheathing setter turns null into "NONE_OPTION", but Read and
    /// SetProperty assign this field directly. Documents converted at version 123 or earlier may
    /// hold a numeric ID here until ConvertClientData runs.
    /// </summary>
    string _rwsheathing = string.Empty;
    /// <summary>
    /// Starts at -1.0. The property editor offers a range from 0 upward, and changing it through
    /// SetProperty marks the parent roof dirty.
    /// </summary>
    double _overhangOffset = -1.0;
    bool _ignore = false;
    /// <summary>
    /// When true, the EaveHeightSingle, EaveHeightHeader and Slope properties become valid in
    /// IsValidProperty.
    /// </summary>
    bool _hasRoofFace = false;
    /// <summary>
    /// The sign carries the above/below choice. A value of zero or more is shown with the "above"
    /// option, and a negative value is shown with "below" at its absolute size. For example, -300
    /// appears as 300 below.
    /// </summary>
    double _roofFaceEaveHeight = 0.0;
    /// <summary>
    /// Set by the user, or, when HasRoofFace is switched on through SetProperty, set to the
    /// smallest slope among the roof's current faces.
    /// </summary>
    double _roofFaceSlope = 0.0;

    /// <summary>
    /// Only one surface is kept; GetSurfaceTextureID returns this value for any side.
    /// </summary>
    int _surfaceTexture0;
    /// <summary>
    /// Stored as ARGB. Files with a version below 121 stored BGR and are converted in Read.
    /// </summary>
    int _surfaceColor0;
    /// <summary>
    /// The wall's geometry in untransformed coordinates. The reference never changes, and GetPolys
    /// hands out this same list, so CopyFrom and CombineWallPolys refill it in place instead of
    /// replacing it.
    /// </summary>
    readonly Polygons _polys = new Polygons();

    /// <summary>
    /// Can be null. Write then writes nothing for it, and GetProperty passes null through as the
    /// value.
    /// </summary>
    SktMaterialInfo _renderMaterialSurface;

    /// <summary>
    /// Fallback line used for drawing and selection when the wall has no polygons.
    /// </summary>
    public LineSeg DisplayLine { get; set; } = null;

    /// <summary>
    /// Extent measurement IDs are MSR_EXTENTS_ID_OFFSET*(polyIndex+1) plus 0 for height or 1 for
    /// width. For example, polygon 2 gives 3000 for height and 3001 for width. These IDs stay below
    /// the edge range while polyIndex is under 99.
    /// </summary>
    const int MSR_EXTENTS_ID_OFFSET = 1000;
    /// <summary>
    /// Edge measurement IDs are MSR_POLY_EDGE_ID_OFFSET*(polyIndex+1)+pointIndex. For example,
    /// polygon 2, point 5 gives 300005. Decoding assumes fewer than 100000 points per polygon.
    /// </summary>
    const int MSR_POLY_EDGE_ID_OFFSET = 100000;

    /// <summary>
    /// Shared cache of line-item variable definitions. GetVariableDefs guards it with a lock and
    /// hands out copies.
    /// </summary>
    static readonly VariableDefs _varDefs = new VariableDefs();


    /// <summary>
    /// Seeded from the culture of whichever thread first touches the class. GetVariableDefs
    /// compares it with the calling thread's UI culture name and rebuilds the cache when they
    /// differ.
    /// </summary>
    static string _lastVarDefLanguage = Thread.CurrentThread.CurrentCulture.Name;

    #region Type Management

    /// <summary>
    /// Built once when the type is initialised, and passed to the base constructor so IsA checks
    /// cover both WallBase's IDs and TypeID.RoofWall.
    /// </summary>
    static readonly TypeIDs _typeIDs = InitTypeIDs();

    /// <summary>
    /// The group that holds the parent roof, or null when the parent is not a Roof2.
    /// </summary>
    public Group GetLocalGroup()
    {
      return GetRoof()?.GetGroup();
    }

    /// <summary>
    /// The parent roof itself, as a Group, or null when the parent is not a Roof2.
    /// </summary>
    public Group GetContainedGroup()
    {
      return GetRoof();
    }

    /// <summary>
    /// Hides WallBase's static method. The base IDs are added first so the RoofWall list extends
    /// the wall list rather than replacing it.
    /// </summary>
    protected new static void AddToTypeIDs(TypeIDs typeIDs)
    {
      WallBase.AddToTypeIDs(typeIDs);
      typeIDs.Add(TypeID.RoofWall);
    }

    static TypeIDs InitTypeIDs()
    {
      TypeIDs typeIDs = new TypeIDs();
      AddToTypeIDs(typeIDs);
      return typeIDs;
    }

    #endregion

    /// <summary>
    /// Roof walls start with zero thickness, no bearing and the code "RW", and take their fill
    /// colour from the WALL draw properties. The name is set to the code only for newly created
    /// objects, not while the container is reading a file.
    /// </summary>
    public RoofWall(ObjectsContainer container, SktID objID) : base(container, TypeID.RoofWall, objID, _typeIDs)
    {
      _thickness = 0.0;
      _bearing = false;

      Code = "RW";
      _surfaceColor0 = DrawProps.GetDrawProp(DrawingProps.WALL).FillColor;
      if (!container.IsReading)
        Name = Code;
    }

    // Get the wall polygons and the opening polygons that should for rendering. A roof
    // wall is just a roof wall. A roof wall is the source of a roof surface which may itself
    // contain roof openings, but at the point where we are rendering the wall, it is just
    // a surface like any other wall (in fact, it says so in the name of this function). If
    // there are multiple roof surfaces that extend through this roof wall (for example, a
    // giant opening whose bounding box is the same as the wall), all wall openings belonging
    // to any of those surfaces will be included in the result.
    bool GetRoofWallPolygonsAndOpeningsForRendering(out Polygons wallPolys, out List<Polygons> allOpeningPolys)
    {
      // The output lists are built fresh each call. When the wall has no polygons the method
      // returns false with an empty opening list, which lets FillRenderList skip rendering
      // entirely.
      wallPolys = new Polygons(GetPolys());
      allOpeningPolys = new List<Polygons>();

      if (wallPolys.Count == 0)
      {
        return false;
      }
      else
      {
        // Each overlapping opening adds one Polygons entry to allOpeningPolys, holding its surface
        // polygons for this wall.
        foreach (WallOpening overlappingOpening in GetAllOverlappingWallOpenings())
        {
          allOpeningPolys.Add(overlappingOpening.GetSurfacePolys(this, 0));
        }

        return true;
      }
    }

    /// <summary>
    /// Fills the camera render list. For each wall polygon, tmp1 holds the pieces still left, in
    /// world space. Each opening polygon is moved into the wall's elevation plane and clipped
    /// against every piece in turn. Openings that lie wholly inside a piece become holes. The
    /// resulting pieces are tessellated and pushed as textured or plain polygons.
    /// </summary>
    private void FillRenderList(View view)
    {
      if (!GetRoofWallPolygonsAndOpeningsForRendering(out Polygons currentPolys, out List<Polygons> allOpeningPolys)) return;

      // One PolygonIntersect and its three output lists are reused for every cut, which is why
      // they are cleared after each intersecting result.
      PolygonIntersect pi = new PolygonIntersect();
      Polygons moresPolys = new Polygons();
      Polygons intmPlysA = new Polygons();
      Polygons intmPlysB = new Polygons();

      Transform normXfrm = new Transform();
      Transform normXfrmI = new Transform();
      // normXfrm maps world points into the wall's elevation plane, where the XY intersection
      // works, and normXfrmI maps them back.
      GetElevationTransforms(normXfrm, normXfrmI, 0);

      foreach (Polygon hostingRoofWallPoly in currentPolys)
      {
        Polygon hostingRoofWallPolyCopy = new Polygon(hostingRoofWallPoly);
        Polygons tmp1 = new Polygons();
        Polygons innerPolys = new Polygons();
        Polygons tmp2 = new Polygons();
        // The copy goes into tmp1 before it may be reversed. Since it is the same object, the
        // piece list also starts counter-clockwise in XY, and its normal becomes the reference
        // winding for holes and the tessellation.
        tmp1.Add(hostingRoofWallPolyCopy);

        if (!hostingRoofWallPolyCopy.IsCCWXY())
        {
          hostingRoofWallPolyCopy.Reverse();
        }
        PointD wallInnerPolyNormal = hostingRoofWallPolyCopy.GetSurfaceNormal();

        bool foundIntersect = false;

        foreach (Polygons polysOfOpenings in allOpeningPolys)
        {
          foreach (Polygon polyInsideOfOpenings in polysOfOpenings)
          {
            // Empty opening polygons are skipped and neither transformed nor used to rebuild tmp1.
            if (polyInsideOfOpenings.IsEmpty()) continue;

            // The opening polygon is transformed in place inside allOpeningPolys. The matching
            // inverse transform after the piece loop must stay paired with this call.
            polyInsideOfOpenings.Transform(normXfrm);
            // The opening's first point in plane space serves as the containment probe when the
            // opening and a piece do not cross.
            PointD polyInsideOfOpeningsPt0 = polyInsideOfOpenings.P0;
            tmp2.Clear();

            foreach (Polygon aPoly1 in tmp1)
            {
              // If tmp1 doesn't intersect with the opening, add tmp1 to the end result
              // unmodified. Otherwise, do computation.
              Polygon aPoly1Copy = new Polygon(aPoly1);
              aPoly1Copy.Transform(normXfrm);
              // False means the outlines do not cross. On true, moresPolys holds the remaining
              // pieces in plane space.
              if (!pi.IntersectXY(aPoly1Copy, polyInsideOfOpenings, moresPolys, intmPlysA, intmPlysB))
              {
                // No crossing but the opening's first point lies inside the piece means the
                // opening is wholly enclosed. It is kept as a hole in world space rather than as a
                // cut.
                if (aPoly1Copy.IsPtInside(polyInsideOfOpeningsPt0, true))
                {
                  Polygon polyOfFullySubsumedOpening = new Polygon(polyInsideOfOpenings);
                  polyOfFullySubsumedOpening.Transform(normXfrmI);
                  // A hole must wind opposite to the wall polygon for the tessellation, so it is
                  // reversed when its normal matches the wall's.
                  if (polyOfFullySubsumedOpening.GetSurfaceNormal() == wallInnerPolyNormal)
                    polyOfFullySubsumedOpening.Reverse();
                  innerPolys.Add(polyOfFullySubsumedOpening);
                }

                // The untransformed world-space piece is kept unchanged for the next opening.
                tmp2.Add(new Polygon(aPoly1));
              }
              else
              {
                // Pieces from the intersection are in plane space, so they are mapped back to
                // world space before being collected.
                foreach (Polygon moresPoly in moresPolys)
                {
                  Polygon moreIntm = new Polygon(moresPoly);
                  moreIntm.Transform(normXfrmI);
                  tmp2.Add(moreIntm);
                }
                // Clearing the shared outputs makes the next IntersectXY call start from empty
                // lists.
                moresPolys.Clear();
                intmPlysA.Clear();
                intmPlysB.Clear();

                foundIntersect = true;
              }
            }
            polyInsideOfOpenings.Transform(normXfrmI);

            // The pieces left after this opening polygon become the input for the next one. This way
            // the cuts add up across all the openings.
            tmp1.Clear();
            tmp1.AddRange(tmp2);
          }
        }

        // Holes are added only after every opening has cut the pieces, so later cuts do not clip
        // them.
        tmp1.AddRange(innerPolys);

        // reorder if necessary
        if (foundIntersect)
        {
          // After a cut the first piece's winding is aligned with the wall normal before
          // tessellation.
          Polygon bestReorderedPolygon = tmp1[0];

          if (bestReorderedPolygon.GetSurfaceNormal() != wallInnerPolyNormal)
          {
            bestReorderedPolygon.Reverse();
          }
        }

        TessInfo tess = new TessInfo();
        tess.Tesselate(tmp1, wallInnerPolyNormal);

        if (tmp1.Count > 0)
        {
          // A texture ID of 0 means no texture, and the tessellation is rendered as a plain
          // polygon instead.
          Texture texture = new Texture(view.GetTexture(_surfaceTexture0, DrawingProps.INSIDE_WALL_SURFACE), Host);
          int textureId = texture.GetID();
          if (textureId != 0)
          {
            GeomD texCoords = new GeomD();
            LineSeg surfaceLine = GetSurfaceLine(0);
            PointD vec = GetNormal();
            PointD baseLineVec = surfaceLine.GetVector();
            vec = PointD.CrossProduct(vec, baseLineVec);
            // Determine where to start the mapping
            PointD baseLineStart = surfaceLine.P0;
            texture.CalculateCoords(tess, baseLineStart, vec, texCoords);

            RenderList.TexturedPolygon(tess, texCoords.GetPoints(), textureId, 0);
          }
          else
          {
            RenderList.Polygon(tess, 0);
          }
        }
      }
    }

    /// <summary>
    /// Bounds of the polygons as stored, without _trans applied. Elevation transforms, surface base
    /// and height are all derived from it.
    /// </summary>
    BoundingCube GetRoofWallOnlyBoundingCubeNotTransformed()
    {
      return new BoundingCube(GetPolys());
    }

    /// <summary>
    /// Decides whether this wall may carry its own roof face. The parent must be a Roof2, and hip
    /// roofs are always refused. Unless the debug import setting is on, a concave corner at this
    /// footprint side also refuses it. So does any other face whose XY direction matches this
    /// side's perpendicular.
    /// </summary>
    public bool CanHaveRoofWallFace()
    {
      if (!Parent.IsA(TypeID.Roof2)) return false;

      Roof2 roof = Parent as Roof2;
      if (roof == null) return false;

      Polygon roofPoly = roof.GetFPPoly();
      PointD sideRoof = roofPoly.GetSideVectorXY(FPIndex);
      // The footprint side vector at FPIndex, rotated by -90 degrees, is the direction a face
      // belonging to this side would have in plan.
      sideRoof = sideRoof.RotateXYMinus90();

      if (!HostSettings.Debug_AllowRoofImport)
      {
        if (StdRoof2.DoesRoofWallHaveConcaveCorner(FPIndex, roofPoly) || roof.RoofType == RoofType.Hip)
        {
          return false;
        }

        List<Roof2.Face> faces = roof.GetFaces();

        foreach (Roof2.Face face in faces)
        {
          // Can't allow another roof wall face with the same normal
          if (face.RoofWallID != ID)
          {
            double ang = face.eq.GetVectorXY().SubtractAngle(sideRoof);
            // An angle difference within tolerance of zero means another face already faces the
            // same way.
            if (SktMathExt.EQ0(ang))
            {
              return false;
            }
          }
        }
      }

      if (roof.RoofType == RoofType.Hip)
      {
        return false;
      }

      return true;
    }

    public bool UsePlates
    {
      get { return _usePlates; }
      set { _usePlates = value; }
    }

    /// <summary>
    /// Assigning null stores "NONE_OPTION". InitializeFromOpts goes through this setter, while Read
    /// and SetProperty write the field directly.
    /// </summary>
    public string RoofWallsheathing
    {
      get { return _rwsheathing; }
      set
      {
        _rwsheathing = value ?? "NONE_OPTION";
      }
    }

    /// <summary>
    /// A direct set changes only the field. SetProperty also marks the wall and its roof dirty and
    /// raises update flags.
    /// </summary>
    public double OverhangOffset
    {
      set { _overhangOffset = value; }
      get { return _overhangOffset; }
    }

    public bool Ignore
    {
      set { _ignore = value; }
      get { return _ignore; }
    }

    /// <summary>
    /// A direct set does not recompute the slope or clear the roof's faces; only SetProperty does
    /// that.
    /// </summary>
    public bool HasRoofFace
    {
      set { _hasRoofFace = value; }
      get { return _hasRoofFace; }
    }

    public double RoofFaceSlope
    {
      set { _roofFaceSlope = value; }
      get { return _roofFaceSlope; }
    }

    public double RoofFaceEaveHeight
    {
      set { _roofFaceEaveHeight = value; }
      get { return _roofFaceEaveHeight; }
    }

    /// <summary>
    /// Returns false when the document does not allow measurements here. In elevation it first adds
    /// the measurements of every overlapping opening. In 3D it adds one edge measurement per
    /// polygon vertex plus a height and a width extent per polygon. For example, two quads give
    /// 2*(4+2)=12 measurements.
    /// </summary>
    public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
    {
      Document doc = Document;

      if (!Measurable.AllowMeasurements(doc, this))
        return false;

      if (ViewedInElevation)
      {
        var overlappingWallOpenings = GetAllOverlappingWallOpenings();
        foreach (WallOpening wallOpening in overlappingWallOpenings)
        {
          wallOpening.GetMeasurements(mmts, sets, is3D);
        }
      }

      if (is3D)
      {
        Polygons polys = _polys;

        for (int polyIndex = 0; polyIndex < polys.Count; polyIndex++)
        {
          Polygon poly = polys[polyIndex];
          // A null polygon gets no edge measurements, but its two extent measurements are still
          // added below.
          if (poly != null)
          {
            for (int pointIndex = 0; pointIndex < poly.Count; pointIndex++)
            {
              // The ID carries both indices so GetLinearMeasurement can find the side again
              // without other state.
              uint msrId = GetEdgeIDFromIndicies(polyIndex, pointIndex);
              mmts.Add(new LinearMeasurement(this, (MSR_TYPE)msrId, true, doc));
            }
          }

          mmts.Add(new LinearMeasurement(this, (MSR_TYPE)GetExtentIDFromIndex(polyIndex, true), true, doc));
          mmts.Add(new LinearMeasurement(this, (MSR_TYPE)GetExtentIDFromIndex(polyIndex, false), true, doc));
        }
      }

      return true;
    }

    /// <summary>
    /// Example: polyIndex 0, pointIndex 3 gives 100003.
    /// </summary>
    uint GetEdgeIDFromIndicies(int polyIndex, int pointIndex)
    {
      return (uint)(MSR_POLY_EDGE_ID_OFFSET * (polyIndex + 1) + pointIndex);
    }

    uint GetExtentIDFromIndex(int polyIndex, bool isVertical)
    {
      return (uint)(MSR_EXTENTS_ID_OFFSET * (polyIndex + 1) + (isVertical ? 0 : 1));
    }

    /// <summary>
    /// Reverses GetEdgeIDFromIndicies. For example, 300005 gives polyIndex 2 and pointIndex 5.
    /// </summary>
    void GetEdgeIndiciesFromId(int id, out int polyIndex, out int pointIndex)
    {
      polyIndex = (id / MSR_POLY_EDGE_ID_OFFSET) - 1;
      pointIndex = id - ((polyIndex + 1) * MSR_POLY_EDGE_ID_OFFSET);
    }

    /// <summary>
    /// Example: 3001/1000-1 gives polyIndex 2.
    /// </summary>
    int GetExtentsIndexFromId(int id)
    {
      return (id / MSR_EXTENTS_ID_OFFSET) - 1;
    }

    /// <summary>
    /// Extent IDs end in 0 for height and 1 for width, so 3000 is a height and 3001 is a width.
    /// </summary>
    bool IsHeightMeasurementID(int id)
    {
      return (id % MSR_EXTENTS_ID_OFFSET) == 0;
    }

    /// <summary>
    /// Rebuilds the two end points of a measurement from its ID. Both points default to the origin,
    /// and the result is false when the ID is below 1000 or names a polygon or point that no longer
    /// exists.
    /// </summary>
    public override bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
    {
      pt1 = pt0 = PointD.Origin;
      int msrId = (int)mmt.GetID();
      // The larger edge range is tested first, because every edge ID is also at least
      // MSR_EXTENTS_ID_OFFSET.
      if (msrId >= MSR_POLY_EDGE_ID_OFFSET)
      {
        // Individual point to point offset
        GetEdgeIndiciesFromId(msrId, out int polyIndex, out int pointIndex);
        if (polyIndex < _polys.Count)
        {
          Polygon poly = _polys[polyIndex];
          if (pointIndex < poly.Count)
          {
            poly.GetSide(pointIndex, out pt0, out pt1);

            PointD polyNorm = poly.GetSurfaceNormal();
            mmt.Container3D.Add(new LMC_OffsetAlongVec(polyNorm, false, true, true));
            // Crossing the edge direction with the polygon normal gives an in-plane vector
            // perpendicular to the edge. The dimension is offset along it and along the normal.
            PointD p2 = PointD.CrossProduct(PointD.NormalizedVector(pt0, pt1), polyNorm);
            mmt.Container3D.Add(new LMC_OffsetAlongVec(p2, false, true, true));

            return true;
          }
        }
      }
      else if (msrId >= MSR_EXTENTS_ID_OFFSET)
      {
        // Extents for individual polygon
        int polyIndex = GetExtentsIndexFromId(msrId);
        if (polyIndex < _polys.Count)
        {
          Polygon poly = _polys[polyIndex];
          PointD polyNorm = poly.GetSurfaceNormal();

          if (IsHeightMeasurementID(msrId))
          {
            // Height
            PointD polyCenter = poly.GetBoundingCubeCenter();
            // The height is drawn vertically through the polygon's bounding-box centre, from its
            // lowest to its highest Z.
            double minZ = poly.GetMinZ();
            double maxZ = poly.GetMaxZ();
            pt0 = polyCenter.SetZ(minZ);
            pt1 = polyCenter.SetZ(maxZ);

            mmt.Container3D.Add(new LMC_OffsetAlongVec(polyNorm, false, true, true));

            return true;
          }
          else
          {
            // Extents
            BoundingCube cube = poly.GetBoundingCube();
            pt0 = cube.Hi;
            // The width runs from the box's high corner to its low corner at the high corner's Z,
            // so it is a horizontal line across the box.
            pt1 = cube.Lo.SetZ(pt0.Z);
            mmt.Container3D.Add(new LMC_OffsetAlongVec(polyNorm, false, true, true));
            mmt.Container3D.Add(new LMC_OffsetAlongVec(new PointD(0.0, 0.0, 1.0), false, true, false));

            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Decides which properties a roof wall exposes, and returns false for null. Roof-face
    /// properties depend on _hasRoofFace, framing properties depend on the construction type and
    /// host features, and metal-stud properties need the MetalStud feature.
    /// </summary>
    public override bool IsValidProperty(Property prop)
    {
      if (prop == null) return false;

      var result = false;
      switch (prop.ID)
      {
        case PropID.HasRoofFace:
        case PropID.OverhangOffset:
        case PropID.IgnoreRoofWall:
        case PropID.COLOR:
        case PropID.TEXTUREID:
        case PropID.RenderMaterial:
          result = true;
          break;
        case PropID.EaveHeightSingle:
        case PropID.EaveHeightHeader:
        case PropID.Slope:
          result = _hasRoofFace;
          break;
        case PropID.WallConstruction:
        case PropID.WallFramingCenters:
        case PropID.WallFramingStuds:
        case PropID.WallFramingTrimmers:
        case PropID.WallFramingPlates:
        case PropID.RoofWallSheathing:
          // Framing properties are hidden when the host has CF_RENDER_HOME_CONTINENTAL.
          result = !Host.HasFeature(ClientFeature.CF_RENDER_HOME_CONTINENTAL);
          if (prop.ID == PropID.WallFramingTrimmers)
          {
            // For trimmers this overrides the continental check. Combined with the framed test
            // below, trimmers end up valid exactly when the construction is WC_FRAMED: imperial
            // gives true and then the framed test; metric gives the framed test twice.
            result = !GetIsMetric()
                     || WallConstruction == WallConstructionID.WC_FRAMED;
          }
          // Every framing property other than WallConstruction itself also needs framed
          // construction.
          if (result && prop.ID != PropID.WallConstruction)
          {
            result = WallConstruction == WallConstructionID.WC_FRAMED;
          }
          break;
        case PropID.WallMetalStuds:
        case PropID.WallMetalHeadTrack:
        case PropID.WallMetalFloorTrack:
        case PropID.WallMetalStudCenters:
          IHost docHost = Host;
          result = !docHost.HasFeature(ClientFeature.CF_RENDER_HOME_CONTINENTAL)
                   && docHost.HasFeature(ClientFeature.MetalStud)
                   && _wallConstruction == WallConstructionID.WC_METAL_STUD;
          break;
        // Remainder are here to remind us that we need to examine individual properties when necessary.
        case PropID.Height: break;
        case PropID.BaseHeight: break;
        case PropID.Thickness: break;
        case PropID.Missing: break;
        case PropID.ToCeiling: break;
        case PropID.Bearing: break;
        case PropID.FootingConstruction: break;
        case PropID.FootingHeight: break;
        case PropID.FootingWidth: break;
        case PropID.RebarSize: break;
        case PropID.RebarNumber: break;
        case PropID.JBarType: break;
        case PropID.Spacing: break;
        case PropID.WallFramingHeaders: break;
        case PropID.WallFramingTopPlates: break;
        case PropID.WallFramingSheathing: break;
        case PropID.WallArced: break;
        case PropID.ArcHeight: break;
        case PropID.ConcreteWallRebarSize: break;
        case PropID.ConcreteWallRebarVert: break;
        case PropID.ConcreteWallRebarHorz: break;
        case PropID.BlockWallSize: break;
        case PropID.WallHeight: break;
        case PropID.EndBoardFraming: break;
        case PropID.FoundationSillPlate: break;
        case PropID.FoundationSillState: break;
        case PropID.DeductOpening: break;
        default:
          result = base.IsValidProperty(prop);
          break;
      }

      return result;
    }

    /// <summary>
    /// Runs after the base conversion, and returns false when that fails. For documents converted
    /// at version 123 or earlier, a sheathing stored as an integer ID is replaced by its material
    /// code, or an empty string when the ID has no code. Non-numeric values are left as they are.
    /// </summary>
    public override bool ConvertClientData()
    {
      if (!base.ConvertClientData()) return false;

      if (Document.ConvertedVersion <= 123 && Int32.TryParse(RoofWallsheathing, out int wallSheathingId))
      {
        string code = SheathingMaterial.GetCode((SheathingMaterialID)wallSheathingId) ?? "";
        RoofWallsheathing = code;
      }
      return true;
    }

    /// <summary>
    /// Reads fields in the same tag order that Write uses, after the base data, and returns false
    /// when the base read fails. It always ends by marking the object dirty.
    /// </summary>
    public override bool Read(InStream stream)
    {
      if (!base.Read(stream))
      {
        return false;
      }

      // Base
      stream.ReadField(SketchTag.ATTR_SKT_FN_INDEX, ref _fpIndex);
      stream.ReadField(SketchTag.ATTR_SKT_FN_TEXTURE_ID, ref _surfaceTexture0);
      stream.ReadField(SketchTag.ATTR_SKT_FN_COLOR, ref _surfaceColor0);
      _renderMaterialSurface = SktMaterialInfo.Read(stream, SketchTag.ATTR_SKT_RENDER_MTL_SURFACE);

      // Colours from files with a version below 121 were stored as BGR.
      if (Version < 121)
      { // convert 'old' color
        _surfaceColor0 = DrawProps.BgrToArgb(_surfaceColor0);
      }

      // One offs
      stream.ReadBool(SketchTag.ATTR_SKT_FN_ROOF_WALL_USE_PLATES, ref _usePlates);
      // The sheathing is read through a local into the field, bypassing the property setter, so a
      // stored value is kept as read.
      var roofWallsheathing = _rwsheathing;
      stream.ReadField(SketchTag.ATTR_SKT_FN_SHEATHING, ref roofWallsheathing);
      _rwsheathing = roofWallsheathing;
      stream.ReadField(SketchTag.ATTR_SKT_FN_OVERHANG_OFFSET, ref _overhangOffset);
      stream.ReadBool(SketchTag.ATTR_SKT_FN_IGNORE_ROOF_WALL, ref _ignore);
      stream.ReadBool(SketchTag.ATTR_SKT_FN_NO_ROOF_FACE, ref _hasRoofFace);
      stream.ReadField(SketchTag.ATTR_SKT_FN_EAVE_HEIGHTS, ref _roofFaceEaveHeight);
      stream.ReadField(SketchTag.ATTR_SKT_FN_SLOPE, ref _roofFaceSlope);

      Dirty = true;

      return true;
    }

    /// <summary>
    /// The tag order must match Read. The render material is written only when it is set.
    /// </summary>
    public override void Write(OutStream stream)
    {
      base.Write(stream);

      // Base
      stream.WriteField(SketchTag.ATTR_SKT_FN_INDEX, _fpIndex);
      stream.WriteField(SketchTag.ATTR_SKT_FN_TEXTURE_ID, _surfaceTexture0);
      stream.WriteField(SketchTag.ATTR_SKT_FN_COLOR, _surfaceColor0);
      _renderMaterialSurface?.Write(stream, SketchTag.ATTR_SKT_RENDER_MTL_SURFACE);

      // One offs
      stream.WriteBool(SketchTag.ATTR_SKT_FN_ROOF_WALL_USE_PLATES, _usePlates);
      stream.WriteField(SketchTag.ATTR_SKT_FN_SHEATHING, _rwsheathing);
      stream.WriteField(SketchTag.ATTR_SKT_FN_OVERHANG_OFFSET, _overhangOffset);
      stream.WriteBool(SketchTag.ATTR_SKT_FN_IGNORE_ROOF_WALL, _ignore);
      stream.WriteBool(SketchTag.ATTR_SKT_FN_NO_ROOF_FACE, _hasRoofFace);
      stream.WriteField(SketchTag.ATTR_SKT_FN_EAVE_HEIGHTS, _roofFaceEaveHeight);
      stream.WriteField(SketchTag.ATTR_SKT_FN_SLOPE, _roofFaceSlope);
    }

    /// <summary>
    /// Returns false when the base copy fails or the source is not a RoofWall. The render material
    /// and DisplayLine are assigned by reference. Polygons are passed one by one through new
    /// Polygon into this wall's own list rather than sharing the source list.
    /// </summary>
    protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
    {
      if (!base.CopyFrom(srcObj, fixup, pPath)) return false;
      if (!srcObj.IsA(TypeID.RoofWall)) return false;

      RoofWall src = (RoofWall)srcObj;

      _fpIndex = src._fpIndex;
      _surfaceTexture0 = src._surfaceTexture0;
      _surfaceColor0 = src._surfaceColor0;
      _renderMaterialSurface = src._renderMaterialSurface;
      _usePlates = src._usePlates;
      _rwsheathing = src._rwsheathing;
      _overhangOffset = src._overhangOffset;
      _ignore = src._ignore;
      _hasRoofFace = src._hasRoofFace;
      _roofFaceEaveHeight = src._roofFaceEaveHeight;
      _roofFaceSlope = src._roofFaceSlope;

      _polys.Clear();
      int count = src._polys.Count;
      for (int i = 0; i < count; i++)
      {
        Polygon copy = new Polygon(src._polys[i]);
        _polys.Add(copy);
      }
      DisplayLine = src.DisplayLine;

      Dirty = true;

      return true;
    }

    /// <summary>
    /// Applies the base preferences first, then the host's roof-wall construction defaults.
    /// </summary>
    public override void InitializeFromUserPrefs(Document pDoc, bool limitPrefsForImport = false)
    {
      base.InitializeFromUserPrefs(pDoc);
      InitializeFromOpts(pDoc.Host.GetRoofWallConstructionDefaults());
    }

    /// <summary>
    /// Returns 0 for no hit, 1 for a normal hit, or 2 (from IsSelectPtOnLine) for an edit hit, and
    /// returns 0 when the wall is hidden or outlined.
    /// </summary>
    public override int PlanSelect(DisplayParams dp, PointD pt, SelectionRecord record = null)
    {
      if (!CanSelect(dp))
      {
        return 0;
      }

      Polygons polys = GetPolys();
      var count = polys.Count;
      const int normal = 1;

      // If this wall is being viewed in an elevation, the polygon will be exactly on 
      // the plane of this wall. So use our polygon parsing to determine if the point 
      // click falls within the polygon.
      if (ViewedInElevation)
      {
        for (int polyIdx = 0; polyIdx < count; polyIdx++)
        {
          // The polygon is copied before _trans is applied, so the stored geometry is not moved.
          Polygon poly = new Polygon(polys[polyIdx]);
          if (_trans != null)
            poly.Transform(_trans.Matrix);
          if (poly.IsPtInside(pt))
            return normal;
        }
        return 0;
      }
      else
      {
        // Otherwise, if this wall is being seen in a different plane, we should assume that 
        // we only want to select our surface line.
        // Note: A base wall may have multiple surface polygons that share the same surface edge, 
        // If that is the case, select the wall when there is a click on any of the lines. 
        if (count > 0)
        {
          // Any polygon's surface line can select the wall, and the first one that hits decides
          // the result.
          for (int i = 0; i < count; i++)
          {
            LineSeg line = GetSurfaceLinePerPoly(polys[i]);
            int result;
            if (IsSelectPtOnLine(dp, pt, line, out result, record))
              return result;
          }
        }
        else if (DisplayLine != null)
        {
          if (IsSelectPtOnLine(dp, pt, DisplayLine, out int result, record))
            return result;
        }
        return 0;
      }
    }

    /// <summary>
    /// Hits only when the point projects inside the segment (parameter 0 to 1). An XY distance up
    /// to 3 times the view's selection distance gives 1, and under 5 times gives 2. For example,
    /// with a selection distance of 4, 10 gives 1, 18 gives 2, and 20 misses.
    /// </summary>
    static bool IsSelectPtOnLine(DisplayParams dp, PointD selectPt, LineSeg seg, out int selectIdx, SelectionRecord record = null)
    {
      selectIdx = 0;
      const int normal = 1;
      const int edit = 2;

      // Check the bounds
      if (seg.SnapT(selectPt).Range0_1())
      {
        const int precisionBump = 3;
        double distance = dp.view.GetSelectionDistance();
        var length = seg.DistanceXY(selectPt);

        // The distance is recorded whenever the projection lands on the segment, even if the point
        // then misses.
        record?.SetAsLinearDistance(length, false);

        if (length <= distance * precisionBump)
        {
          selectIdx = normal;
          return true;
        }
        else if (length < distance * 5)
        {
          selectIdx = edit;
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// A rectangle selects the wall when it overlaps any polygon's surface line, or DisplayLine
    /// when there are no polygons.
    /// </summary>
    public override int PlanSelect(DisplayParams dp, Rect rect)
    {
      if (!CanSelect(dp))
      {
        return 0;
      }

      Polygons polys = GetPolys();
      var count = polys.Count;
      const int normal = 1;
      if (count > 0)
      {
        for (int i = 0; i < count; i++)
        {
          LineSeg line = GetSurfaceLinePerPoly(polys[i]);
          if (rect.Overlap(line))
            return normal;
        }
      }
      else if (DisplayLine != null)
      {
        if (rect.Overlap(DisplayLine))
          return normal;
      }

      return 0; // No select
    }

    /// <summary>
    /// Adds every wall of the parent roof, this one included. For a top-level roof it also adds the
    /// walls of its Roof2 subgroups. Nothing is added when the parent is not a Roof2.
    /// </summary>
    public override void SelectBuddies(Bases buddies, DisplayParams dp, PointD pt)
    {
      Roof2 roof = Parent as Roof2;

      if (roof != null)
      {
        RoofWalls buds = new RoofWalls(roof.GetWalls());
        if (!roof.IsSubGroup())
        {
          var subGroups = new Groups();
          roof.GetSubGroups(subGroups);
          foreach (Roof2 r in subGroups.OfType<Roof2>())
          {
            buds.AddRange(r.GetWalls());
          }
        }
        buddies.AddRange(buds);
      }
    }

    protected override bool GetSelectiveViewFlags(out SelectiveViewFlags hide, out SelectiveViewFlags outline)
    {
      hide = SelectiveViewFlags.ROOFS_HIDE;
      outline = SelectiveViewFlags.ROOFS_OUTLINE;
      return true;
    }

    /// <summary>
    /// Hidden and outlined roof walls cannot be selected, whatever the base class would decide.
    /// </summary>
    public override bool CanSelect(DisplayParams dp)
    {
      SelectiveViewMode svMode = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
      if (svMode == SelectiveViewMode.HIDE || svMode == SelectiveViewMode.OUTLINE)
        return false;

      return base.CanSelect(dp);
    }

    /// <summary>
    /// Hidden or outlined walls return 0 with an origin hit point. Otherwise the render list is
    /// filled on demand and marked as rendered before the base hit test runs.
    /// </summary>
    public override int CameraSelect(DisplayParams dp, PointD nearPt, PointD farPt,
      out PointD intersectPt, out double t)
    {

      // check if visible
      SelectiveViewMode svMode = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
      if (svMode == SelectiveViewMode.HIDE || svMode == SelectiveViewMode.OUTLINE)
      {
        intersectPt = PointD.Origin;
        t = 0;
        return 0;
      }

      if (RenderListIsEmpty())
      {
        FillRenderList(dp.view);
        RenderList.SetWasRendered(true);
      }

      return base.CameraSelect(dp, nearPt, farPt, out intersectPt, out t);
    }

    /// <summary>
    /// Works only while the wall is viewed in elevation. Unless opening polygons are being drawn,
    /// it paints the wall polygons at the highest z order to cover objects behind them. With
    /// dimensioned framing on, it then draws this wall's framing from the level's wall framer. The
    /// base display always follows.
    /// </summary>
    public override void ElevationDisplay(DisplayParams dp)
    {
      if (!ViewedInElevation) return;

      if (!SktMath.IsFlagOn(dp.dispFlags, DisplayState.ELV_OPENINGS_POLYGONS))
      {
        // Draw white polygon to cover up other objects
        dp.engine.SetZOrder(DrawingEngine.ZO_EXTRA_HIGH);
        Polygons polys;
        PointD normal;
        int count;
        StandardSetDrawProps(dp, (int)DrawingProps.ROOF_WALL, out RenderFillType renderFill);
        polys = GetPolys();
        normal = GetNormal();
        count = polys.Count;
        for (int i = 0; i < count; i++)
        {
          // Copies are transformed by _trans so the stored polygons stay in place.
          Polygon poly = new Polygon(polys[i]);
          if (_trans != null)
            poly.Transform(_trans.Matrix);

          dp.engine.Polygon(poly, normal, RenderFillType.RFT_FILL);
        }

        // Draw framing..
        if (dp.view.IsDisplayFlagOn(DisplayState.VIEW_DIMENSIONED_FRAMING))
        {
          IWallFramer framer = GetLevel().WallFramer;
          dp.engine.SetPenColor(SysCore.STDCOLOR_BLACK);
          dp.engine.SetFillColor(SysCore.STDCOLOR_WOOD_PINE);

          PointD vec = new PointD(0, 0, 1);
          FramingItems sills = framer.GetSillPlates();
          // vec is passed by ref and left changed by DrawFraming. It is reset to the wall vector
          // before the headers, and the later groups reuse whatever the previous call left.
          DrawFraming(dp, sills, ref vec, true);

          FramingItems bottPlates = framer.GetBottomPlates();
          DrawFramingPlates(dp, bottPlates);

          FramingItems topPlates = framer.GetTopPlates();
          DrawFramingPlates(dp, topPlates);

          vec = GetVector();
          FramingItems headers = framer.GetHeaders();
          DrawFraming(dp, headers, ref vec, true);

          FramingItems studs = framer.GetStuds();
          DrawFraming(dp, studs, ref vec, true);

          FramingItems kings = framer.GetKingStuds();
          DrawFraming(dp, kings, ref vec, true);

          FramingItems trimmers = framer.GetTrimmers();
          DrawFraming(dp, trimmers, ref vec, true);

          FramingItems cripples = framer.GetCripples();
          DrawFraming(dp, cripples, ref vec, true);
        }
      }
      base.ElevationDisplay(dp);
    }

    /// <summary>
    /// Sky-net views use the plan drawing.
    /// </summary>
    public override void SkyNetDisplay(DisplayParams dp)
    {
      PlanDisplay(dp);
    }

    /// <summary>
    /// Reports a selective-view flag. With a view, the view's own flag setting is used. If the hide
    /// flag is not in effect there, the wall's filter state decides: a filtered-out wall answers
    /// true only for the hide flag. For example, asking for the outline flag on a filtered-out wall
    /// gives false.
    /// </summary>
    public override bool IsSelectiveViewFlagOn(uint flag, View view)
    {
      SelectiveViewFlags hide, outline;
      GetSelectiveViewFlags(out hide, out outline);

      bool ret;
      bool found;
      if (view != null)
      {
        ret = view.IsSelectiveViewFlagOn(flag);
        found = (ret && flag == ((uint)hide)) || view.IsSelectiveViewFlagOn((uint)hide);
      }
      else
      {
        ret = false;
        found = false;
      }

      bool filteredOut = false;
      if (!found)
      {
        filteredOut = FilterOut();
      }
      if (filteredOut)
      {
        ret = flag == (uint)hide;
      }

      return ret;
    }

    /// <summary>
    /// The wall is filtered only when it has a Roof2 parent and that roof is filtered out.
    /// </summary>
    protected override FilteredState DetermineFilteredState()
    {
      Roof2 roof = GetRoof();
      if (!(roof?.FilterOut() ?? false))
      {
        return FilteredState.FS_NOT_FILTERED;
      }
      return FilteredState.FS_FILTERED;
    }

    /// <summary>
    /// Draws the wall in plan as one surface line per polygon, or as DisplayLine when it has none.
    /// It skips drawing when hidden or disabled by the debug flag. Outline and no-fill modes use
    /// the base drawing unless the wall is highlighted. Nothing is drawn without a parent roof.
    /// </summary>
    public override void PlanDisplay(DisplayParams dp)
    {
      SelectiveViewMode svMode = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
      if (dp.view.IsDebugFlagOn(DEBUG_FLAGS.ROOF_WALL_DONT_DRAW) || svMode == SelectiveViewMode.HIDE) return;

      Polygons polys = GetPolys();
      int count = polys.Count;

      if (svMode == SelectiveViewMode.OUTLINE || (SktMath.IsFlagOn(dp.dispFlags, DisplayState.DSP_NO_FILLS) || SktMath.IsFlagOn(dp.dispFlags, DisplayState.DSP_OUTLINE_ONLY | DisplayState.DSP_EDITED_PROPERTIES)) && !dp.view.IsObjHighlighted(ID))
      {
        base.PlanDisplay(dp);
        return;
      }

      Roof2 roof = GetRoof();
      if (roof == null) return;

      bool isDrawTop = SktMath.IsFlagOn(dp.dispFlags, DisplayState.PDF_NO_SURFACES) || dp.view.IsDisplayFlagOn(DisplayState.VIEW_TOP_VIEW);
      // Top views and no-surface output place the lines at the hidden z order so other geometry
      // draws over them.
      dp.engine.SetZOrder(isDrawTop ? DrawingEngine.ZO_HIDDEN : DrawingEngine.ZO_SEMI_HIDDEN);

      // Standard Roof lines

      // Affects color:
      DrawingProps props = DrawingProps.ROOF_WALL;
      
      // && binds tighter than ||, so the face check applies only when HasRoofFace is set. The wall
      // counts as invalid when the roof's polygon self-intersects or leaves the footprint, or when
      // a requested face is not allowed.
      if (roof.USPolySelfIntersect || !roof.USPolyInsideFPPoly || HasRoofFace && !CanHaveRoofWallFace())
      {
        // Unusable
        props = DrawingProps.ROOF_WALL_INVALID;
      }
      else if (count == 0 && DisplayLine != null)
      {
        // No 'face'
        props = DrawingProps.ROOF_WALL_EMPTY;
      }

      // In roof reports, walls that would draw as empty are skipped, and all other walls are drawn
      // with the empty style.
      if (dp.roofReportParams != null)
      {
        if (props == DrawingProps.ROOF_WALL_EMPTY) return; // Don't draw NO BEARING in this state

        // Show NO BEARING where the BEARING should be
        props = DrawingProps.ROOF_WALL_EMPTY;
      }

      if (StandardSetDrawProps(dp, (int)props, out RenderFillType renderFill))
      {
        // draw missing stuff as line
        if (count == 0 && DisplayLine != null)
        {
          dp.engine.Line(DisplayLine);
        }
        else
        {
          for (int i = 0; i < count; i++)
          {
            LineSeg surfaceLine = GetSurfaceLinePerPoly(polys[i]);
            dp.engine.Line(surfaceLine);
          }
        }
      }

      // Framing
      if (!(SktMath.IsFlagOn(dp.dispFlags, DisplayState.ELV_OPENINGS_POLYGONS) || SktMath.IsFlagOn(dp.dispFlags, DisplayState.PDF_NO_SURFACES) || dp.view.IsDisplayFlagOn(DisplayState.VIEW_TOP_VIEW)))
      {
        dp.engine.SetZOrder(DrawingEngine.ZO_SIGNIFICANT);

        if (dp.view.IsDisplayFlagOn(DisplayState.VIEW_DIMENSIONED_FRAMING))
        {
          DisplayFraming(dp, false);
        }
      }

      base.PlanDisplay(dp);
    }

    /// <summary>
    /// Framed or metal-stud walls with dimensioned framing on (and not outlined) draw their
    /// framing. Otherwise the render list is filled on demand and rendered per polygon with a fill
    /// mode and colours chosen from the view and roof state. The base camera display always
    /// follows.
    /// </summary>
    public override void CameraDisplay(DisplayParams dp)
    {
      SelectiveViewMode svMode = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
      if (dp.view.IsDebugFlagOn(DEBUG_FLAGS.ROOF_WALL_DONT_DRAW) || svMode == SelectiveViewMode.HIDE) return;

      if ((_wallConstruction == WallConstructionID.WC_FRAMED ||
        _wallConstruction == WallConstructionID.WC_METAL_STUD) &&
        dp.view.IsDisplayFlagOn(DisplayState.VIEW_DIMENSIONED_FRAMING) &&
        svMode != SelectiveViewMode.OUTLINE)
      {
        // this will draw the base wall structure
        DisplayFraming(dp, true);
      }
      else
      {
        DrawProps.GetDrawProp(svMode == SelectiveViewMode.OUTLINE ? DrawingProps.WALL
          : DrawingProps.WALL).SetProps(dp.engine);


        if (RenderListIsEmpty())
        {
          FillRenderList(dp.view);
        }
        if (!RenderList.ResetWasRenderedAlreadyCalled())
        {
          RenderList.ResetWasRendered();
        }
        // 3D-2D views fill and other views outline. Forced fill-outline, dimensioned framing,
        // outline mode, and an exterior level shown with this wall snapped to it all switch to
        // both.
        RenderFillType useFill = dp.view.IsView3D2D ? RenderFillType.RFT_FILL : RenderFillType.RFT_OUTLINE;
        if (dp.view.IsDisplayFlagOn(DisplayState.DSP_FORCE_FILL_OUTLINE) ||
          dp.view.IsDisplayFlagOn(DisplayState.VIEW_DIMENSIONED_FRAMING) ||
          svMode == SelectiveViewMode.OUTLINE)
        {
          useFill = RenderFillType.RFT_BOTH;
        }
        if (IsExteriorAndMeDisplay(dp) && IsExteriorSnappedToMe())
        {
          useFill = RenderFillType.RFT_BOTH;
        }

        int customColor = _surfaceColor0;
        Roof2 hostingRoof = Parent != null && Parent.IsA(TypeID.Roof2) ? (Roof2)Parent : null;
        // A roof whose polygon is unusable without self-intersecting paints its walls red with
        // fill and outline.
        if (hostingRoof != null && !hostingRoof.USPolyUsable && !hostingRoof.USPolySelfIntersect)
        {
          customColor = SysCore.STDCOLOR_RED;
          useFill = RenderFillType.RFT_BOTH;
        }

        if (customColor != SysCore.InvalidColor)
        {
          dp.engine.SetFillColor(customColor);

          if (useFill == RenderFillType.RFT_BOTH)
          {
            dp.engine.SetPenColor(customColor);
          }
          else if (useFill == RenderFillType.RFT_FILL)
          {
            // In fill-only mode the pen takes a scaled version of the fill colour, so edges stay
            // visible against the fill.
            int slightlyLighterColor = Color.GetScaledAndClamped(customColor, 1.5);
            dp.engine.SetPenColor(slightlyLighterColor);
          }
        }

        int count = GetPolys().Count;
        for (int i = 0; i < count; i++)
        {
          // Highlighting can change the fill colour, so for fill-and-outline the pen is reset to
          // the fill after it.
          SetHighlightColorCamera(dp.engine, dp.view, ID);
          if (useFill == RenderFillType.RFT_BOTH)
          {
            int fillColor = dp.engine.GetFillColor();
            dp.engine.SetPenColor(fillColor);
          }
          RenderList.Render(i, dp.engine, dp.view.DisplayFlagsValue, useFill);

        }
      }

      base.CameraDisplay(dp);
    }

    /// <summary>
    /// Adds the roof-wall properties after the base ones. The metal-stud properties are listed only
    /// when the host has the MetalStud feature; IsValidProperty still filters every one of them.
    /// </summary>
    public override void GetProperties(Properties props)
    {
      base.GetProperties(props);

      AddProperty(PropID.WallFramingPlates, props);
      AddProperty(PropID.RoofWallSheathing, props);
      AddProperty(PropID.OverhangOffset, props);
      AddProperty(PropID.IgnoreRoofWall, props);
      AddProperty(PropID.HasRoofFace, props);
      AddProperty(PropID.EaveHeightHeader, props);
      AddProperty(PropID.EaveHeightSingle, props);
      AddProperty(PropID.Slope, props);

      if (Host.HasFeature(ClientFeature.MetalStud))
      {
        AddProperty(PropID.WallMetalStuds, props);
        AddProperty(PropID.WallMetalHeadTrack, props);
        AddProperty(PropID.WallMetalFloorTrack, props);
        AddProperty(PropID.WallMetalStudCenters, props);
      }
    }

    /// <summary>
    /// Fills a property from the roof-wall fields and returns true, and leaves any other ID to the
    /// base class.
    /// </summary>
    public override bool GetProperty(PropID id, Property prop)
    {
      switch (id)
      {
        case PropID.COLOR:
          prop.Value = _surfaceColor0;
          break;
        case PropID.TEXTUREID:
          prop.Value = _surfaceTexture0;
          break;
        case PropID.RenderMaterial:
          prop.Value = _renderMaterialSurface;
          prop.UIName = RS.SKPROPDEF_RENDER_MATERIAL_SURFACE;
          prop.Category = PROP_GROUP_ID.DISPLAY;
          break;
        case PropID.WallFramingPlates:
          prop.Value = UsePlates;
          prop.AddOption(WallConstructionID.WC_NONE, RC.GetStr("SKPROP_YESNO_NO"));
          break;
        case PropID.RoofWallSheathing:
          prop.LoadFromSKDDItems(Host, "SKDDRWSG", RoofWallsheathing, (long)ID, Name, GetLevel());
          break;
        case PropID.WallFramingCenters:
          bool metric = GetIsMetric();
          prop.AddOption(FramingCenterID.FRMC_TWELVE, RC.GetStr(FramingItem.FRMC_GetSketchResID(FramingCenterID.FRMC_TWELVE, metric)));
          prop.AddOption(FramingCenterID.FRMC_SIXTEEN, RC.GetStr(FramingItem.FRMC_GetSketchResID(FramingCenterID.FRMC_SIXTEEN, metric)));
          prop.AddOption(FramingCenterID.FRMC_TWENTIFOUR, RC.GetStr(FramingItem.FRMC_GetSketchResID(FramingCenterID.FRMC_TWENTIFOUR, metric)));
          prop.Value = StudCenter;
          break;
        case PropID.OverhangOffset:
          prop.Value = _overhangOffset;
          prop.SetDefaultUnits(SktDimensionUnit.Foot, GetIsMetric());
          prop.SetRange(0.0, DimDefs.MaxEaveOverhang, 127.0);
          break;
        case PropID.IgnoreRoofWall:
          prop.Value = _ignore;
          break;
        case PropID.HasRoofFace:
          prop.Value = _hasRoofFace;
          // Read-only only when the face is off and cannot be allowed, so a face that is on can
          // always be switched off.
          prop.ReadOnly = !HasRoofFace && !CanHaveRoofWallFace();
          break;
        case PropID.EaveHeightHeader:
          // A display-only header built from the "below" label; the value is not editable.
          MultiMeasureData data = new MultiMeasureData(true, RC.GetStr("SKPROPDEF_EAVE_BELOW"), false, GetIsMetric());
          prop.UIName = RC.GetStr("SKPROPDEF_EAVE_HEIGHT");
          prop.Value = data.ToString();
          prop.ReadOnly = true;
          prop.TextMask = "256c";
          prop.Category = PROP_GROUP_ID.GENERAL;
          prop.SortIndex = 99;
          break;
        case PropID.EaveHeightSingle:
          prop.AddOption(true, RC.GetStr("SKPROPDEF_EAVE_ABOVE"));
          prop.AddOption(false, RC.GetStr("SKPROPDEF_EAVE_BELOW"));
          prop.SetRange(0.0, 1.524e+06, 127.0);
          // The sign of the stored height picks the option. For example, -300 shows as 300 with
          // "below", and 0 shows as 0 with "above".
          prop.Value = new MeasureWithOpt(Math.Abs(_roofFaceEaveHeight), _roofFaceEaveHeight >= 0);
          prop.Category = PROP_GROUP_ID.GENERAL;
          prop.SubGroup = PropSubGroupID.EaveHeight;
          break;
        case PropID.Slope:
          prop.Value = _roofFaceSlope;
          prop.Category = PROP_GROUP_ID.GENERAL;
          prop.SubGroup = PropSubGroupID.Slope;
          prop.SortIndex = 100;
          prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxRoofSlope, 127.0);
          prop.SetDefaultUnits(SktDimensionUnit.Foot, GetIsMetric());
          break;
        case PropID.WallMetalHeadTrack:
          prop.LoadFromSKDDItems(Host, "SKDDRMSHT", _headTrack, (long)ID, Name, GetLevel());
          break;
        case PropID.WallMetalFloorTrack:
          prop.LoadFromSKDDItems(Host, "SKDDRMSFT", _floorTrack, (long)ID, Name, GetLevel());
          break;
        case PropID.WallMetalStuds:
          prop.LoadFromSKDDItems(Host, "SKDDRMS", _metalStudSize, (long)ID, Name, GetLevel());
          break;
        case PropID.WallConstruction:
          prop.Value = _wallConstruction;
          prop.AddOption(WallConstructionID.WC_NONE, RC.GetStr(WallConstructionID.WC_NONE.GetSketchResID()));
          // Metric documents offer timber-stud framing and, with the MetalStud feature, metal
          // stud. Imperial documents offer framed only.
          if (GetIsMetric())
          {
            prop.AddOption(WallConstructionID.WC_FRAMED, RC.GetStr("YES_TIMBER_STUD"));

            if (Host.HasFeature(ClientFeature.MetalStud))
            {
              prop.AddOption(WallConstructionID.WC_METAL_STUD, RC.GetStr(WallConstructionID.WC_METAL_STUD.GetSketchResID()));
            }
          }
          else
          {
            prop.AddOption(WallConstructionID.WC_FRAMED, RC.GetStr(WallConstructionID.WC_FRAMED.GetSketchResID()));
          }

          // The title-cased word for "wall" in the label is replaced with the roof-wall label,
          // unless that label is already present.
          if (!prop.UIName.Contains(RC.GetStr("ROOF_WALL")))
            prop.UIName = prop.UIName.Replace(SysCore.StringToTitle(RC.GetStr("SKWALL_WALL")),
              RC.GetStr("ROOF_WALL"));
          break;
        default:
          return base.GetProperty(id, prop);
      }

      return true;
    }

    /// <summary>
    /// Applies an edited property and returns the default Result for roof-wall IDs; other IDs go to
    /// the base class. Changes that reshape the roof also mark the parent Roof2 dirty and raise
    /// length-change and same-level update flags so dependent geometry is rebuilt.
    /// </summary>
    public override Result SetProperty(Property prop, ref UpdateType updateFlags, Properties dependentProps)
    {
      Result ret = new Result();

      switch (prop.ID)
      {
        case PropID.COLOR:
          _surfaceColor0 = (int)prop.Value;
          Dirty = true;
          break;
        case PropID.TEXTUREID:
          _surfaceTexture0 = (int)prop.Value;
          // Choosing a texture also replaces the stored colour with DefaultFillColorIfNoTexture's
          // result for that texture.
          _surfaceColor0 = DefaultFillColorIfNoTexture(DrawingProps.INSIDE_WALL_SURFACE, _surfaceTexture0);
          Dirty = true;
          break;
        case PropID.RenderMaterial:
          _renderMaterialSurface = (SktMaterialInfo)prop.Value;
          // Clearing the render list makes the next camera display or selection rebuild it with
          // the new material.
          RenderListClear();
          break;
        case PropID.WallFramingPlates:
          UsePlates = (bool)prop.Value;
          updateFlags |= UpdateType.LENGTH_CHANGE;
          updateFlags |= UpdateType.LENGTH_CHANGE;
          break;
        case PropID.RoofWallSheathing:
          _rwsheathing = ((SKDDItem)prop.Value).PersistName;
          updateFlags |= UpdateType.LENGTH_CHANGE;
          updateFlags |= UpdateType.LENGTH_CHANGE;
          break;
        case PropID.OverhangOffset:
          OverhangOffset = (double)prop.Value;
          updateFlags |= UpdateType.LENGTH_CHANGE;
          updateFlags |= UpdateType.LENGTH_CHANGE;
          updateFlags |= UpdateType.REMOVE_FROM_SAME_LEVEL;
          updateFlags |= UpdateType.WALL;
          Roof2 roof = Parent as Roof2;
          roof?.SetDirty();
          Dirty = true;
          break;
        case PropID.IgnoreRoofWall:
          Ignore = (bool)prop.Value;
          updateFlags |= UpdateType.LENGTH_CHANGE;
          updateFlags |= UpdateType.LENGTH_CHANGE;
          updateFlags |= UpdateType.REMOVE_FROM_SAME_LEVEL;
          roof = Parent as Roof2;
          roof?.SetDirty();
          Dirty = true;
          break;
        case PropID.HasRoofFace:
          HasRoofFace = (bool)prop.Value;
          roof = Parent as Roof2;
          if (roof != null)
          {
            // Turning the face on seeds the slope from the roof's current faces, taking the
            // smallest GetSlopeSKU value. For example, faces of 4, 6 and 3 give 3, and no faces
            // give 0.
            if (_hasRoofFace)
            {
              List<Roof2.Face> faces = roof.GetFaces();
              double slope = double.MaxValue;
              bool found = false;
              foreach (Roof2.Face f in faces)
              {
                var ns = f.eq.GetSlopeSKU();
                if (!(ns > slope))
                {
                  slope = ns;
                  found = true;
                }
              }
              _roofFaceSlope = found ? slope : 0;
            }
            // The faces are cleared in both directions, so the roof rebuilds them with or without
            // this wall's face.
            roof.ClearFaces();
            roof.SetDirty();
          }
          updateFlags |= UpdateType.LENGTH_CHANGE;
          updateFlags |= UpdateType.LENGTH_CHANGE;
          updateFlags |= UpdateType.REMOVE_FROM_SAME_LEVEL;
          break;
        case PropID.EaveHeightSingle:
          double val = ((MeasureWithOpt)prop.Value).Value;
          // The option is folded into the sign. For example, 300 with "below" stores -300.
          _roofFaceEaveHeight = (bool)((MeasureWithOpt)prop.Value).OptValue ? val : -val;
          updateFlags |= UpdateType.LENGTH_CHANGE;
          updateFlags |= UpdateType.LENGTH_CHANGE;
          updateFlags |= UpdateType.REMOVE_FROM_SAME_LEVEL;
          roof = Parent as Roof2;
          roof?.SetDirty();
          Dirty = true;
          break;
        case PropID.Slope:
          RoofFaceSlope = (double)prop.Value;
          updateFlags |= UpdateType.LENGTH_CHANGE;
          updateFlags |= UpdateType.LENGTH_CHANGE;
          updateFlags |= UpdateType.REMOVE_FROM_SAME_LEVEL;
          roof = Parent as Roof2;
          roof?.SetDirty();
          Dirty = true;
          break;
        default:
          ret = base.SetProperty(prop, ref updateFlags, dependentProps);
          break;
      }
      return ret;
    }

    /// <summary>
    /// Collects walls that belong with this one. In camera views these are wall surfaces and other
    /// roof walls lying in the same plane, searched on the roof's level or, with colour-coded
    /// levels, on every level; hidden or outlined ones are skipped. In other views they are all
    /// walls of the parent roof and its subgroups, except this one.
    /// </summary>
    public override void GetBuddies(Bases buddies, PointD pt, DisplayParams dp)
    {
      Roof2 roof = (Roof2)Parent;

      if (roof == null) return;
      if (dp.view.IsDisplayFlagOn(DisplayState.VIEW_CAMERA_VIEW) && dp.view.Type == View.ViewType.Camera)
      {
        Polygon polygon;
        Polygons polys = GetSurfacePolys(0);
        if (polys.Count > 0)
        {
          polygon = polys[0];
        }
        else
        {
          // Without a surface polygon there is no plane to compare, so nothing is added.
          return;
        }

        PlaneEq eq = polygon.CalcPlaneEquation();

        Level level = roof.GetLevel();
        Levels levels = new Levels();

        if (dp.view.IsDisplayFlagOn(DisplayState.VIEW_COLOR_CODED_LEVELS))
        {
          levels.AddRange(level.Document.GetAllLevels());
        }
        else
        {
          levels.Add(level);
        }

        foreach (Level lev in levels)
        {
          IEnumerable<Wall> walls = lev.GetWalls(true);
          foreach (Wall wall in walls)
          {
            // Exclude hidden walls
            SelectiveViewMode svMode = wall.GetSelectiveViewMode(_piElementType, _piElementClass, dp);
            if (svMode == SelectiveViewMode.HIDE || svMode == SelectiveViewMode.OUTLINE)
              continue;
            IEnumerable<WallSurface> wallSurface = wall.GetWallSurfaces();
            foreach (WallSurface ws in wallSurface)
            {
              // Don't add the orignal
              if (ws.ID != ID)
              {
                Polygon wpoly = ws.GetSurfacePolyNoCopy();
                // Degenerate surfaces with fewer than three points cannot define a plane.
                if (wpoly.Count < 3)
                  continue;

                // Project every point on wpoly into the plane of eq and see if they are coplanar
                PlaneEq peq = wpoly.CalcPlaneEquation();
                PointD pointOnPoly = wpoly.P0;
                double residual = eq.Eval(pointOnPoly);
                // Coplanar here means each plane coefficient matches in absolute value and the
                // other polygon's first point lies on this plane. For example, normals (0,1,0) and
                // (0,-1,0) still match.
                if (Math.Abs(eq.A).EQ(Math.Abs(peq.A)) && Math.Abs(eq.B).EQ(Math.Abs(peq.B)) && Math.Abs(eq.C).EQ(Math.Abs(peq.C)) && residual.EQ0())
                {
                  buddies.Add(ws);
                }
              }
            }
          }
        }

        // Add colinear roof walls into the search
        IEnumerable<RoofWall> roofWalls = Document.GetAllRoofWallsInLevels(levels);
        foreach (RoofWall rw in roofWalls)
        {
          // Don't add ourself in
          if (rw == this)
            continue;

          // Exclude hidden roof walls
          SelectiveViewMode svMode = rw.GetSelectiveViewMode(_piElementType, _piElementClass, dp);
          if (svMode == SelectiveViewMode.HIDE || svMode == SelectiveViewMode.OUTLINE)
            continue;

          Polygons rwPolys = rw.GetSurfacePolys(0);
          foreach (Polygon rwPoly in rwPolys)
          {
            if (rwPoly.Count < 3)
              continue;

            // Project every point on wpoly into the plane of eq and see if they are coplanar
            PlaneEq peq = rwPoly.CalcPlaneEquation();
            PointD pointOnPoly = rwPoly.P0;
            double residual = eq.Eval(pointOnPoly);
            if (Math.Abs(eq.A).EQ(Math.Abs(peq.A)) && Math.Abs(eq.B).EQ(Math.Abs(peq.B)) && Math.Abs(eq.C).EQ(Math.Abs(peq.C)) && residual.EQ0())
            {
              buddies.Add(rw);
              // One coplanar polygon is enough, so each roof wall is added at most once.
              break;
            }
          }
        }
      }
      else if (dp.view.Type != View.ViewType.Camera)
      {
        RoofWalls buds = new RoofWalls(roof.GetWalls());

        if (!roof.IsSubGroup())
        {
          var subGroups = new Groups();
          roof.GetSubGroups(subGroups);
          foreach (Roof2 r in subGroups)
          {
            buds.AddRange(r.GetWalls());
          }
        }

        // Ignore ourselves when adding...
        foreach (RoofWall bud in buds)
        {
          if (bud != this)
            buddies.Add(bud);
        }
      }
    }

    /// <summary>
    /// True when the view shows both an exterior level and this wall's own level.
    /// </summary>
    bool IsExteriorAndMeDisplay(DisplayParams dp)
    {
      Level level = GetLevel();
      IEnumerable<Level> visibleLevels = dp.view.GetVisibleLevels();

      bool isExteriorLevelPresent = false;
      bool isCurrentLevelPresent = false;
      foreach (Level visibleLevel in visibleLevels)
      {
        if (visibleLevel.IsExteriorLevel)
        {
          isExteriorLevelPresent = true;
        }

        if (visibleLevel == level)
        {
          isCurrentLevelPresent = true;
        }

        if (isExteriorLevelPresent && isCurrentLevelPresent)
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// True when any exterior surface snapped to this wall lists this wall's ID among its shared
    /// snap records.
    /// </summary>
    bool IsExteriorSnappedToMe()
    {
      IEnumerable<ExteriorSurface> allSnappedExteriorSurfaces = GetAllSnappedExteriorSurfaces();
      foreach (var snappedBase in allSnappedExteriorSurfaces)
      {
        if (snappedBase.SharedSnapRecordIDs.Contains(ID))
        {
          return true;
        }
      }
      return false;
    }

    public override string GetDefaultCode()
    {
      return "RW";
    }

    /// <summary>
    /// The cache holds only the unit-dependent length and area definitions, so every instance and
    /// document shares it. The lock covers the check, rebuild and copy, so concurrent callers never
    /// see a half-filled list.
    /// </summary>
    public override VariableDefs GetVariableDefs(bool inclSubgroups, bool includeNonLineItemVariables)
    {
      // RoofWall caches the variable defs based on the variable def request of the caller, returning
      // a copy of the previous creation. Caller can force non line item variables with a boolean. Once any
      // non line item variables are requested, they aren't going away.
      lock (_varDefs)
      {
        // If we either want non line item variables or we did last time, we need to recreate the
        // variables cache.
        if (includeNonLineItemVariables || _lastVarDefRequestWasNonLineItem || Thread.CurrentThread.CurrentUICulture.Name != _lastVarDefLanguage
            || GetIsMetric() != _lastVarDefWasMetric)
        {
          _varDefs.Clear();
          _lastVarDefLanguage = Thread.CurrentThread.CurrentUICulture.Name;
          _lastVarDefWasMetric = GetIsMetric();
        }
        // Recorded after the check, so the call that follows a non-line-item request still
        // rebuilds once.
        _lastVarDefRequestWasNonLineItem = includeNonLineItemVariables;

        // Our cache is for line item variable definitions, and the structure's only been allocated
        // once, so.
        if (_varDefs.Count == 0)
        {
          // The metric choice comes from the document that fills the cache; a document with the
          // other unit system clears it above.
          if (GetIsMetric())
          {
            _varDefs.Add(new VariableDef("LM", SKT_DIM_UNIT.SKT_DIM_METER, 1, RC.GetStr("LENGTH")));
            _varDefs.Add(new VariableDef("M2", SKT_DIM_UNIT.SKT_DIM_METER, 2, RC.GetStr("AREA")));
          }
          else
          {
            _varDefs.Add(new VariableDef("LF", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, RC.GetStr("LENGTH")));
            _varDefs.Add(new VariableDef("SF", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RC.GetStr("AREA")));
          }
        }
        // A copy is returned so callers cannot change the shared cache.
        return new VariableDefs(_varDefs);
      }
    }

    /// <summary>
    /// Resolves a takeoff variable by name, case-insensitively after UnformatVarName. It returns
    /// true with 0 for a wall without polygons or for the volume names, and false with 0 for
    /// unknown names.
    /// </summary>
    public override bool GetVariable(string variable, out double value, ISketchTransferItemDoc item, bool includeNonLineItemVariables)
    {
      string varName = variable;
      UnformatVarName(ref varName);
      value = 0.0;

      bool isMetric = GetIsMetric();
      string s = varName.ToUpper();
      if (s.Equals("LF") || s.Equals("LM"))
      {
        if (GetPolys().Count == 0)
        {
          value = 0;
          return true;
        }

        value = GetRoofWallLength();
        // The plan distance between the surface line ends, divided by 5000 in metric or ArcDivs
        // otherwise.
        value = value / (isMetric ? 5000.0 : ArcDivs);
        return true;
      }
      if (s.Equals("SF") || s.Equals("M2") || s.Equals("SY"))
      {
        Polygons polys = GetPolys();
        if (polys.Count == 0)
        {
          value = 0;
          return true;
        }

        foreach (Polygon poly in polys)
        {
          value += poly.Area();
        }

        // Documents with build 400 or later subtract openings under "WOSFD"; older ones pass the
        // requested name through.
        string wallOpeningVarName = (int)BuildNumber >= 400 ? "WOSFD" : variable;
        value -= GetWallOpeningContributions(wallOpeningVarName, true);

        // Example: an imperial net area of 4,645,152 divided by 2,322,576 gives 2, and "SY" then
        // divides by 9 for about 0.222.
        value = value / (isMetric ? 2.5e+07 : 2.322576e+06);

        if (s.Equals("SY"))
        {
          value = value / 9.0;
        }
        return true;
      }
      if (s.Equals("EWOSF") || s.Equals("EWOSFD") || s.Equals("EWOLF") || s.Equals("EWOP"))
      {
        value = GetOpeningVars(s, isMetric);
        return true;
      }
      if (s.Equals("CF") || s.Equals("V"))
      {
        value = 0;
        return true;
      }
      else if (s.Equals("CY"))
      {
        value = 0;
        return true;
      }
      return false;
    }

    /// <summary>
    /// Sums the opening contributions for strName. The "D" area names ask for remaining-side values
    /// to be subtracted. Area names are scaled with the area divisor and every other name with the
    /// length divisor, so "EWOP" is treated as a length.
    /// </summary>
    public double GetOpeningVars(string strName, bool isMetric)
    {
      bool doSubtractRemainingSideVariables = strName.Equals("WOSFD") || strName.Equals("EWOSFD");
      double value = GetWallOpeningContributions(strName, doSubtractRemainingSideVariables);

      if (strName.Equals("WOSF") || strName.Equals("WOSFD") || strName.Equals("EWOSF") || strName.Equals("EWOSFD"))
      {
        // Yes, m2 here is metric
        value = value / (isMetric ? 2.5e+07 : 2.322576e+06);
      }
      else
      {
        value = value / (isMetric ? 5000.0 : ArcDivs);
      }

      return value;
    }

    double GetRoofWallLength()
    {
      PointD vec = GetBaseLineEndPoint(0);
      PointD vec2 = GetBaseLineEndPoint(1);

      return vec.Distance2D(vec2);
    }

    /// <summary>
    /// Offers variables when only defaults are wanted, when called as a buddy, or when the point
    /// selects this wall. Imperial documents get SF, LF, SY, CF and CY, and metric documents get
    /// M2, LM and V.
    /// </summary>
    public override bool GetVariableCandidates(DisplayParams dp, PointD pt, VariableRefs variables, bool buddy, bool defaultsOnly)
    {
      if (defaultsOnly || PlanSelect(dp, pt) != 0 || buddy)
      {
        if (!GetIsMetric())
        {
          variables.Add(CreateVariableRef(FormatLongVarName("SF")));
          variables.Add(CreateVariableRef(FormatLongVarName("LF")));
          variables.Add(CreateVariableRef(FormatLongVarName("SY")));
          variables.Add(CreateVariableRef(FormatLongVarName("CF")));
          variables.Add(CreateVariableRef(FormatLongVarName("CY")));
        }
        else
        {
          variables.Add(CreateVariableRef(FormatLongVarName("M2")));
          variables.Add(CreateVariableRef(FormatLongVarName("LM")));
          variables.Add(CreateVariableRef(FormatLongVarName("V")));
        }

        return true;
      }
      return false;
    }

    protected override bool IsValidWallConstruction(object boxedEnum)
    {
      var result = false;

      WallConstructionID wallConstructionID = (WallConstructionID)boxedEnum;
      // Accepts every construction value up to WC_FRAMED in enum order, plus metal stud.
      if (wallConstructionID <= WallConstructionID.WC_FRAMED || wallConstructionID == WallConstructionID.WC_METAL_STUD)
      {
        result = true;
      }
      return result;
    }

    protected override bool IsValidStudCenter(object boxedEnum)
    {
      var result = false;

      FramingCenterID stud = (FramingCenterID)boxedEnum;
      if (stud == FramingCenterID.FRMC_SIXTEEN || stud == FramingCenterID.FRMC_TWENTIFOUR)
      {
        result = true;
      }
      return result;
    }

    /// <summary>
    /// Both versions ignore side. Documents with build 1700 or later use the extreme-point search,
    /// and older ones the sort-based line, so older files keep their stored results.
    /// </summary>
    public override LineSeg GetSurfaceLine(int side)
    {
      if (((int)BuildNumber) >= 1700)
      {
        return GetSurfaceLineNew(side);
      }
      else
      {
        return GetSurfaceLineOld(side);
      }
    }

    /// <summary>
    /// Finds the extreme points in X and in Y across all polygons, using the other coordinate to
    /// break ties. It keeps the pair along the longer span and orders them along the center line.
    /// For example, with points (0,0), (10,0), (10,5), (0,5) in that order, the X extremes become
    /// (0,5) and (10,5), and X wins because 10 &gt; 5.
    /// </summary>
    public LineSeg GetSurfaceLineNew(int side)
    {
      Polygons polys = GetPolys();
      if (polys.Count == 0)
      {
        return LineSeg.Empty;
      }

      double xMax = double.MinValue;
      double xMin = double.MaxValue;
      double yMax = double.MinValue;
      double yMin = double.MaxValue;
      double xMaxSecondary = double.MinValue;
      double xMinSecondary = double.MaxValue;
      double yMaxSecondary = double.MinValue;
      double yMinSecondary = double.MaxValue;

      int xMaxPolyIndex = -1;
      int xMaxPointIndex = -1;

      int xMinPolyIndex = -1;
      int xMinPointIndex = -1;

      int yMaxPolyIndex = -1;
      int yMaxPointIndex = -1;

      int yMinPolyIndex = -1;
      int yMinPointIndex = -1;

      for (int polyIndex = 0; polyIndex < polys.Count; polyIndex++)
      {
        Polygon poly = polys[polyIndex];
        for (int pointIndex = 0; pointIndex < poly.Count; pointIndex++)
        {
          PointD point = poly[pointIndex];
          if (point.X > xMax)
          {
            xMax = point.X;
            xMaxPolyIndex = polyIndex;
            xMaxPointIndex = pointIndex;

            // Reset the secondary max, we only want to use it when it's max X values are the same.
            yMaxSecondary = double.MinValue;
          }
          else if (point.X == xMax)
          {
            if (point.Y > yMaxSecondary)
            {
              yMaxSecondary = point.Y;

              xMaxPolyIndex = polyIndex;
              xMaxPointIndex = pointIndex;
            }
          }

          if (point.X < xMin)
          {
            xMin = point.X;
            xMinPolyIndex = polyIndex;
            xMinPointIndex = pointIndex;

            // Reset the secondary max, we only want to use it when it's max X values are the same.
            yMinSecondary = double.MaxValue;
          }
          else if (point.X == xMin)
          {
            if (point.Y < yMinSecondary)
            {
              yMinSecondary = point.Y;

              xMinPolyIndex = polyIndex;
              xMinPointIndex = pointIndex;
            }
          }

          if (point.Y > yMax)
          {
            yMax = point.Y;
            yMaxPolyIndex = polyIndex;
            yMaxPointIndex = pointIndex;

            // Reset the secondary max, we only want to use it when it's max Y values are the same.
            xMaxSecondary = double.MinValue;
          }
          else if (point.Y == yMax)
          {
            if (point.X > xMaxSecondary)
            {
              xMaxSecondary = point.X;
              yMaxPolyIndex = polyIndex;
              yMaxPointIndex = pointIndex;
            }
          }

          if (point.Y < yMin)
          {
            yMin = point.Y;
            yMinPolyIndex = polyIndex;
            yMinPointIndex = pointIndex;

            // Reset the secondary max, we only want to use it when it's max Y values are the same.
            xMinSecondary = double.MaxValue;
          }
          else if (point.Y == yMin)
          {
            if (point.X < xMinSecondary)
            {
              xMinSecondary = point.X;
              yMinPolyIndex = polyIndex;
              yMinPointIndex = pointIndex;
            }
          }
        }
      }

      PointD p0, p1;
      // When the spans are equal the Y pair is used.
      if (Math.Abs(xMax - xMin) > Math.Abs(yMax - yMin))
      {
        if (xMaxPolyIndex < 0 || xMaxPointIndex < 0 || xMinPolyIndex < 0 || xMinPointIndex < 0)
        {
          return LineSeg.Empty;
        }

        p0 = polys[xMinPolyIndex][xMinPointIndex];
        p1 = polys[xMaxPolyIndex][xMaxPointIndex];
      }
      else
      {
        if (yMinPolyIndex < 0 || yMinPointIndex < 0 || yMaxPolyIndex < 0 || yMaxPointIndex < 0)
        {
          return LineSeg.Empty;
        }

        p0 = polys[yMinPolyIndex][yMinPointIndex];
        p1 = polys[yMaxPolyIndex][yMaxPointIndex];
      }

      LineSeg centerLine = GetCenterLine();
      PointD points1, points2;
      // Without a usable center line the endpoints stay in min-to-max order.
      if (centerLine.IsZeroLength())
      {
        points1 = p0;
        points2 = p1;
      }
      else
      {
        Double p0snapT = centerLine.SnapTXY(p0);
        Double p1snapT = centerLine.SnapTXY(p1);
        // The point that projects earlier on the center line becomes the start, so the line runs
        // the same way as the wall.
        points1 = p0snapT < p1snapT ? p0 : p1;
        points2 = p0snapT < p1snapT ? p1 : p0;
      }
      return new LineSeg(points1, points2);
    }

    /// <summary>
    /// Puts every polygon point in one list, sorts it along the longer axis of the bounding box,
    /// and takes the first and last points. Those are then ordered along the center line. Returns
    /// an empty line when there are no polygons or an endpoint equals PointD.Min or PointD.Max.
    /// </summary>
    public LineSeg GetSurfaceLineOld(int side)
    {
      Polygons polys = GetPolys();
      if (polys.Count == 0)
      {
        return LineSeg.Empty;
      }
      BoundingCube cube = new BoundingCube(polys);
      GeomD points = new GeomD();
      foreach (Polygon poly in polys)
      {
        points.AddPoints(poly);
      }

      bool lengthIsX = cube.DeltaX > cube.DeltaY;
      points.Sort(lengthIsX ? PointDIndex.X : PointDIndex.Y, false);

      const int MIN = 0;
      const int MAX = 1;
      const int SIZE = 2;

      PointD[] maxMin = new PointD[SIZE];
      maxMin[MIN] = points.P0;
      maxMin[MAX] = points.LastPoint;

      if (maxMin[MIN] == PointD.Min || maxMin[MIN] == PointD.Max || maxMin[MAX] == PointD.Min || maxMin[MAX] == PointD.Max)
      {
        return LineSeg.Empty;
      }
      PointD p0;
      PointD p1;
      LineSeg centerLine = GetCenterLine();
      if (centerLine.IsZeroLength())
      {
        p0 = maxMin[MIN];
        p1 = maxMin[MAX];
      }
      else
      {
        Double minSnapT = centerLine.SnapTXY(maxMin[MIN]);
        Double maxSnapT = centerLine.SnapTXY(maxMin[MAX]);
        p0 = minSnapT < maxSnapT ? maxMin[MIN] : maxMin[MAX];
        p1 = minSnapT < maxSnapT ? maxMin[MAX] : maxMin[MIN];
      }
      return new LineSeg(p0, p1);
    }

    // The surface line of one of the wall's polygons, found as GetSurfaceLineOld finds it for all
    // of them: the polygon's extreme points along its longer plan axis, ordered along the center
    // line.
    public LineSeg GetSurfaceLinePerPoly(Polygon poly)
    {
      // Returns an empty line for a null or empty polygon.
      if (poly == null || poly.Count == 0)
      {
        return LineSeg.Empty;
      }
      BoundingCube cube = poly.GetBoundingCube();
      GeomD points = new GeomD();
      points.AddPoints(poly);
      points.Sort(cube.DeltaX > cube.DeltaY ? PointDIndex.X : PointDIndex.Y, false);
      PointD p0 = points.P0;
      PointD p1 = points.LastPoint;
      LineSeg centerLine = GetCenterLine();
      // A zero-length center line leaves the sorted order as it is.
      if (!centerLine.IsZeroLength() && centerLine.SnapTXY(p0) > centerLine.SnapTXY(p1))
      {
        PointD swap = p0;
        p0 = p1;
        p1 = swap;
      }
      return new LineSeg(p0, p1);
    }

    /// <summary>
    /// Derived from the first polygon's normal and the untransformed bounds, so every caller shares
    /// one elevation frame.
    /// </summary>
    public override void GetElevationTransforms(Transform trans, Transform revTrans, int surface)
    {
      PointD vector = GetNormal();
      BoundingCube cube = GetRoofWallOnlyBoundingCubeNotTransformed();
      GetElevationTransforms(trans, revTrans, vector, in cube);
    }

    /// <summary>
    /// Falls back to DisplayLine when the surface line has no points, and returns the origin when
    /// neither line exists.
    /// </summary>
    public override PointD GetBaseLinePoint(double t)
    {
      LineSeg line = GetSurfaceLine(0);
      PointD retVal = PointD.Origin;
      if (line.GetPoints().Length == 0)
      {
        line = DisplayLine;
      }
      if (line != null)
      {
        retVal = line.GetPointByT(t);
      }

      return retVal;
    }

    public override PointD GetBaseLineEndPoint(int index)
    {
      return GetSurfaceLine(0).GetPoint(index);
    }

    /// <summary>
    /// Arced walls get a fixed arc handle plus a re-derivable one. Camera views get corner-move and
    /// move handles whose positions are recomputed from the current geometry, turned against the
    /// wall normal. Other views get one move handle, or false when it has no position.
    /// </summary>
    public override bool GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos)
    {
      if (IsArcedWallIncludeDegenerate)
      {
        GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_WALL_ARC, 0, out PointD arcEHPoint);
        ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_WALL_ARC, 0, arcEHPoint, true));

        EditHandleInfo.DerivePosition rederiveArc = (EditHandleRederiveInfo rederiveInfo) =>
        {
          // The delegate runs later, so it checks IsValid before reading geometry that may have
          // changed.
          if (IsValid)
          {
            GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_WALL_ARC, 0, out rederiveInfo.Position);
            rederiveInfo.RotationNormal = -GetNormal();
            return true;
          }
          else
          {
            return false;
          }
        };
        ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_WALL_ARC, 0, true, rederiveArc));
      }
      else
      {
        // Camera edit handle for ceiling
        if (dp.view.Type == View.ViewType.Camera)
        {
          EditHandleInfo.DerivePosition rederiveCorner = (EditHandleRederiveInfo rederiveInfo) =>
          {
            if (IsValid && GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_CORNER_MOVE, 0, out rederiveInfo.Position))
            {
              rederiveInfo.RotationNormal = -GetNormal();
              return true;
            }
            return false;
          };
          ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_CORNER_MOVE, 0, true, rederiveCorner));

          EditHandleInfo.DerivePosition rederiveMove = (EditHandleRederiveInfo rederiveInfo) =>
          {
            if (IsValid && GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out rederiveInfo.Position))
            {
              rederiveInfo.RotationNormal = -GetNormal();
              return true;
            }
            return false;
          };
          ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, true, rederiveMove));
        }
        else
        {
          if (!GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out PointD mp))
          {
            return false;
          }
          ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, mp, true));
        }
      }

      return true;
    }

    /// <summary>
    /// Arced walls use the stored arc control point. Otherwise the handle sits at the surface
    /// line's midpoint, and the method returns false for a wall without polygons or with a
    /// degenerate line.
    /// </summary>
    public override bool GetEditHandlePt(DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID, out PointD pt)
    {
      if (IsArcedWallIncludeDegenerate)
      {
        // For Roof:
        // the ehType is SKT_EHT_WALL_ARC
        // the ehId is 0

        pt = _arcCntrlPt;
      }
      else
      {
        if (!IsVisible())
        {
          pt = PointD.Origin;
          return false;
        }
        PointD p0 = GetBaseLineEndPoint(0);
        PointD p1 = GetBaseLineEndPoint(1);
        if (p0 == p1)
        {
          pt = PointD.Origin;
          return false;
        }

        pt = PointD.GetMidPoint(p0, p1);

        // Camera edit handle for ceiling
        if (dp.view.Type == View.ViewType.Camera)
        {
          // In camera views the handle moves to the midpoint of the longest bottom edge in plan.
          // If there are no bottom edges it stays at the surface line midpoint.
          LineSegs bedges = GetBottomEdges();
          if (bedges.Count < 1)
            return true;

          int count = bedges.Count; //use count of vector not size of vector for speed impact
          int maxindex = 0;
          LineSeg largelseg = bedges[maxindex];
          double maxLength = bedges[maxindex].GetLengthXY();
          for (maxindex = 1; maxindex < count; maxindex++)
          {
            double templen = bedges[maxindex].GetLengthXY();
            if (templen > maxLength)
            {
              maxLength = templen;
              largelseg = bedges[maxindex];
            }
          }
          pt = largelseg.GetMidPoint();
          switch (ehType)
          {
            case SKT_EH_TYPE_ID.SKT_EHT_MOVE: break;
            case SKT_EH_TYPE_ID.SKT_EHT_CORNER_MOVE:
              BoundingCube bounds = GetBoundingCube(null);
              // The corner-move handle is raised by half the wall's height. For example, a
              // bounding height of 2400 lifts it by 1200.
              double offset = bounds.DeltaZ * 0.5;
              pt = pt.AddZ(offset);
              break;
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Returns, for each polygon, its lowest non-vertical side, chosen by side midpoint Z. Because
    /// GetPolys returns the live list, CoalesceColinearSides merges sides of the wall's own
    /// polygons.
    /// </summary>
    public LineSegs GetBottomEdges()
    {
      LineSegs linesegs = new LineSegs();
      Polygons polys = GetPolys();

      PointD vec = new PointD(0, 0, 1);
      foreach (Polygon poly in polys)
      {
        LineSeg minLine = null;
        double minZ = Double.MaxValue;
        poly.CoalesceColinearSides();
        for (int j = 0; j < poly.Count; j++)
        {
          LineSeg line = poly.GetSide(j);
          // Sides along +Z or -Z are skipped, so a vertical jamb never counts as a bottom edge.
          if (!line.GetVector().IsEqualOrOpposite(vec))
          {
            PointD mid = line.GetMidPoint();
            if (mid.Z.LT(minZ))
            {
              minZ = mid.Z;
              minLine = line;
            }
          }
        }
        if (minLine != null)
        {
          linesegs.Add(minLine);
        }
      }
      return linesegs;
    }

    /// <summary>
    /// The first polygon's normal stands for the whole wall. Without polygons the result is
    /// PointD.Error.
    /// </summary>
    public override PointD GetNormal()
    {
      if (_polys.Count > 0)
      {
        return _polys[0].GetSurfaceNormal();
      }
      return PointD.Error;
    }

    public override double GetSurfaceBase(int side)
    {
      return GetRoofWallOnlyBoundingCubeNotTransformed().Lo.Z;
    }

    /// <summary>
    /// Returns the wall's Z extent (DeltaZ) from GetMaxSurfaceHeight, not the Z of its top.
    /// </summary>
    public override double GetSurfaceHeight(int side)
    {
      return GetMaxSurfaceHeight();
    }

    public override int GetSurfaceTextureID(int side)
    {
      return _surfaceTexture0;
    }

    public override int GetSurfaceColor(int side)
    {
      return _surfaceColor0;
    }

    public override Group GetGroup(int side)
    {
      return GetGroup();
    }

    public override Group GetGroup()
    {
      return GetLevel();
    }

    /// <summary>
    /// Builds a fresh list through new Polygon for each polygon, unlike GetPolys, which hands out
    /// the wall's own list.
    /// </summary>
    public override Polygons GetSurfacePolys(int side)
    {
      Polygons polys = new Polygons();
      foreach (Polygon poly in GetPolys())
      {
        Polygon copy = new Polygon(poly);
        polys.Add(copy);
      }

      return polys;
    }

    /// <summary>
    /// A roof wall has length exactly when it has polygons.
    /// </summary>
    public override bool IsZeroLength()
    {
      if (GetPolys().Count > 0)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Sets surface 0 to a vertical quad spanning the bounding box's plan diagonal from its lowest
    /// to its highest Z, or to an empty polygon when there is no geometry. For example, Lo (0,0,0)
    /// and Hi (10,2,3) give (0,0,0), (10,2,0), (10,2,3), (0,0,3).
    /// </summary>
    public override void InitRawSurfaces(bool calculateArc)
    {
      BoundingCube cube = GetRoofWallOnlyBoundingCubeNotTransformed();
      WallSurface wallSurface = GetSurface(0);

      if (cube.IsEmpty())
      {
        wallSurface.SetSurfacePoly(new Polygon());
      }
      else
      {
        PointD min = cube.Lo;
        PointD max = cube.Hi;
        PointD pt0 = new PointD(min.X, min.Y, min.Z);
        PointD pt1 = new PointD(max.X, max.Y, min.Z);
        PointD pt2 = new PointD(max.X, max.Y, max.Z);
        PointD pt3 = new PointD(min.X, min.Y, max.Z);
        Polygon poly = new Polygon(pt0, pt1, pt2, pt3);

        wallSurface.SetSurfacePoly(poly);
      }
    }

    /// <summary>
    /// Sectors contained by this wall are moved under the parent roof, and their code and
    /// abbreviation are refreshed from the roof's group. The loop works over a new Sectors list
    /// built from the level's sectors.
    /// </summary>
    public override void UpdateSectors()
    {
      // Set the roofsector links
      Sectors sectors = new Sectors(GetLevel().GetSectors());
      foreach (Sector sect in sectors)
      {
        if (sect.ContainWallID == ID)
        {
          sect.ContainGroupID = GetRoof().ID;
          sect.SetCodeAndAbbrev(TypeID.Sector, sect.GetContainGroup()?.GetGroup());
          Dirty = true;
        }
      }
    }

    /// <summary>
    /// Shapes contained by this wall are moved under the parent roof and told their containing wall
    /// moved. Polygons they drop are gathered into polysRemoved, which stays null when there are
    /// none. Shapes that ask to be removed are deleted only after the loop.
    /// </summary>
    public override void UpdateShapes(out Polygons polysRemoved)
    {
      polysRemoved = null;

      SktIDs removedIDs = null;
      Shapes conts = new Shapes(ShapeIterator.GetShapesContainedByWall(this));
      foreach (Shape shape in conts)
      {
        shape.ContainGroupID = GetRoof().ID;
        shape.SetCodeAndAbbrev(TypeID.Shape, shape.GetContainGroup()?.GetGroup());
        Dirty = true;

        shape.ContainWallMoved(unchecked((SktID)0), null, TypeID.None, out bool removeSelf, out Polygons dPolys);
        if (dPolys != null)
        {
          if (polysRemoved == null)
          {
            polysRemoved = new Polygons();
          }
          polysRemoved.AddRange(dPolys);
        }

        if (removeSelf)
        {
          if (removedIDs == null)
          {
            removedIDs = new SktIDs();
          }
          removedIDs.Add(shape.ID);
        }
      }

      if (removedIDs != null)
      {
        DeleteByIDs(removedIDs);
      }
    }

    public override bool ConvertChildren()
    {
      if (!base.ConvertChildren())
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// A roof wall always counts as exterior, on side 0.
    /// </summary>
    public override bool IsExterior(out int extSide)
    {
      extSide = 0;
      return true;
    }

    /// <summary>
    /// Roof walls are never missing, so the flag is ignored.
    /// </summary>
    public override void SetIsMissing(bool value)
    {
    }

    public override bool IsMissing()
    {
      return false;
    }

    public override Room GetRoom(int side)
    {
      return null;
    }

    /// <summary>
    /// Thickness stays at zero; the call has no effect.
    /// </summary>
    public override void SetThickness(double thickness, bool recalcAutoStud)
    {
      return;
    }

    public override double GetMaxSurfaceHeight()
    {
      return GetRoofWallOnlyBoundingCubeNotTransformed().DeltaZ;
    }

    /// <summary>
    /// One sheathing serves every side.
    /// </summary>
    public override string GetSheathing(int side)
    {
      return _rwsheathing;
    }

    /// <summary>
    /// Clears this wall's render list and, when surface 0 exists, that surface's list too, so both
    /// are rebuilt on the next camera display.
    /// </summary>
    public override void ClearDrawingCache()
    {
      base.ClearDrawingCache();
      RenderListClear();
      WallSurface ws = GetSurface(0, false);
      if (ws != null)
      {
        ws.ClearRenderList();
      }
    }

    /// <summary>
    /// Openings may reach the full surface height.
    /// </summary>
    public override double GetMaxOpeningHeight()
    {
      return GetSurfaceHeight(0);
    }

    /// <summary>
    /// For each wall polygon, returns a list holding that polygon reversed followed by every
    /// opening polygon. The same openings are repeated in each list. Returns an empty list when the
    /// wall has no polygons.
    /// </summary>
    public List<Polygons> GetDisplayPolygons()
    {
      Polygons currentPolys;
      List<Polygons> allOpeningPolys;
      GetRoofWallPolygonsAndOpeningsForRendering(out currentPolys, out allOpeningPolys);
      List<Polygons> linePolys = new List<Polygons>();
      foreach (Polygon poly in currentPolys)
      {
        Polygons newPolyList = new Polygons();
        Polygon newPoly = new Polygon(poly);
        newPoly.Reverse();
        newPolyList.Add(newPoly);
        foreach (Polygons opPolys in allOpeningPolys)
        {
          newPolyList.AddRange(opPolys);
        }
        linePolys.Add(newPolyList);
      }
      return linePolys;
    }

    public SktMaterialInfo GetRenderMaterialSurface()
    {
      return _renderMaterialSurface;
    }

    public Roof2 GetRoof()
    {
      // Null when the parent is not a Roof2.
      if (!Parent.IsA(TypeID.Roof2)) return null;
      return (Roof2)Parent;
    }

    /// <summary>
    /// Copies the roof-wall construction defaults, and does nothing when opts is null. Sheathing
    /// goes through the setter, so a null default becomes "NONE_OPTION".
    /// </summary>
    public void InitializeFromOpts(IRoofWallConstrOpts opts)
    {
      if (opts != null)
      {
        WallConstruction = opts.RoofWallConst;

        StudCenter = opts.RoofFramingWallCenter;
        StudSize = opts.RoofWallFrameMat;
        TrimmerStyle = opts.RoofFramingWallTrimmerStyle;
        UsePlates = opts.RoofFramingUsePlates;
        RoofWallsheathing = opts.RoofFramingWallSheathing;

        MetalStudCenter = opts.RoofMetalStudCenter;
        MetalStudSize = opts.RoofMetalStudMaterial;
        HeadTrack = opts.RoofHeadTrack;
        FloorTrack = opts.RoofFloorTrack;
      }
    }

    /// <summary>
    /// For each framing item owned by this wall, builds a quad from its center line offset by half
    /// the item depth on both sides of vec. The quad is mapped with ElevationTrans and filled. vec
    /// is scaled and flipped by each item, and the caller sees the final value.
    /// </summary>
    public void DrawFraming(DisplayParams dp, FramingItems items, ref PointD vec, bool useDepth)
    {
      Transform trans = ElevationTrans;
      int count = items.Count;
      for (int i = 0; i < count; i++)
      {
        FramingItem framing = items[i];
        if (framing.ObjectID == ID)
        {
          vec = vec.ScaledVector(framing.GetActualDepth() / 2);
          LineSeg center = framing.CenterLine.Translate(vec);
          PointD pt0 = center.P0;
          PointD pt1 = center.P1;
          vec = vec * -2;
          LineSeg invCenter = center.Translate(vec);
          PointD pt2 = invCenter.P1;
          PointD pt3 = invCenter.P0;
          Polygon poly = new Polygon(pt0, pt1, pt2, pt3);
          poly.Transform(trans.Matrix);
          dp.engine.Polygon(poly, RenderFillType.RFT_FILL);
        }
      }
    }

    /// <summary>
    /// Takes the depth from the first plate owned by this wall. Each polygon side becomes a band:
    /// its neighbours are shifted by that depth and extended, and their intersections give the
    /// inner corners.
    /// </summary>
    public void DrawFramingPlates(DisplayParams dp, FramingItems items)
    {
      Transform trans = ElevationTrans;
      Transform revTrans = ElevationRevTrans;
      FramingItem fi = new FramingItem();
      bool found = false;
      foreach (FramingItem tfi in items)
      {
        fi = tfi;
        if (fi.ObjectID == ID)
        {
          found = true;
          break;
        }
      }

      if (found)
      {
        Polygons polys = GetPolys();
        int pCount = polys.Count;
        for (int i = 0; i < pCount; i++)
        {
          Polygon poly = polys[i];
          // The wall's own polygons are moved into elevation space in place and moved back after
          // drawing. These two transforms must stay paired.
          poly.Transform(trans.Matrix);
          int pointCount = poly.Count;
          for (int p = 0; p < pointCount; p++)
          {
            PointD pt0 = poly.CircGetPoint(p - 1);
            PointD pt1 = poly.CircGetPoint(p);
            PointD pt2 = poly.CircGetPoint(p + 1);
            PointD pt3 = poly.CircGetPoint(p + 2);
            LineSeg l0 = new LineSeg(pt0, pt1);
            LineSeg l1 = new LineSeg(pt1, pt2);
            LineSeg l2 = new LineSeg(pt2, pt3);

            PointD v0 = l0.GetVector();
            PointD v1 = l1.GetVector();
            PointD v2 = l2.GetVector();

            v0 = v0.RotateXYMinus90();
            v1 = v1.RotateXYMinus90();
            v2 = v2.RotateXYMinus90();
            v0 = v0 * fi.GetActualDepth();
            v1 = v1 * fi.GetActualDepth();
            v2 = v2 * fi.GetActualDepth();
            LineSeg l0Inv = l0.Translate(v0);
            l1 = l1.Translate(v1);
            l2 = l2.Translate(v2);
            LineSeg l0ExtInv = l0Inv.ExtendLarge();
            LineSeg l1Ext = l1.ExtendLarge();
            LineSeg l2Ext = l2.ExtendLarge();
            l0ExtInv.IntersectsXY(l1Ext, out uint numIntersections, out bool _, out PointD inter0);

            l1Ext.IntersectsXY(l2Ext, out numIntersections, out _, out PointD int1);

            // The band runs from the side's two points to the intersections of the shifted
            // neighbouring sides, so plates meet at mitred corners.
            Polygon newPoly = new Polygon(pt1, pt2, int1, inter0);
            dp.engine.Polygon(newPoly, RenderFillType.RFT_FILL);
          }
          poly.Transform(revTrans.Matrix);
        }
      }
    }

    /// <summary>
    /// Merges the wall's polygons in elevation space and replaces the contents of _polys in place,
    /// so every holder of GetPolys sees the merged result.
    /// </summary>
    public void CombineWallPolys()
    {
      Polygons firstWallPolys = GetPolys();
      Transform transIn = new Transform();
      Transform transOut = new Transform();
      GetElevationTransforms(transIn, transOut, 0);
      Polygons outPolys = new Polygons();
      CombinePolys.DoCombinePolys(firstWallPolys, outPolys, null, null, transIn, transOut);
      firstWallPolys.Clear();
      firstWallPolys.AddRange(outPolys);
    }

    #region Member Access

    public int FPIndex
    {
      get { return _fpIndex; }
      set { _fpIndex = value; }
    }
    /// <summary>
    /// Returns the live list; changes made by callers alter the wall itself.
    /// </summary>
    public Polygons GetPolys()
    {
      return _polys;
    }
    /// <summary>
    /// Visible means the wall has at least one polygon.
    /// </summary>
    public bool IsVisible()
    {
      return _polys.Count != 0;
    }
    #endregion
    /// <summary>
    /// True when both display lines are colinear within 0.001 perpendicular distance, or when the
    /// first polygons of both walls lie in coplanar planes within the given tolerances. Otherwise
    /// false, including when either wall has no polygons.
    /// </summary>
    public bool IsColinearBuddy(RoofWall otherWall)
    {
      if (DisplayLine != null && otherWall.DisplayLine != null &&
          DisplayLine.IsColinearPerpDistXY(otherWall.DisplayLine, 0.001))
        return true;

      Polygons ourPolys = GetPolys();
      Polygons theirPolys = otherWall.GetPolys();

      if (ourPolys.Count > 0 && theirPolys.Count > 0)
      {
        PlaneEq ourPlane = ourPolys[0].CalcPlaneEquation();
        PlaneEq theirPlane = theirPolys[0].CalcPlaneEquation();
        return PlaneEq.Coplanar(ourPlane, theirPlane, 0.01, 31.75, false);
      }

      return false;
    }
  }

  /// <summary>
  /// The draw orders RoofWall passes to RenderEngine.SetZOrder (primitives are kept per z order;
  /// the parts draw with plain numbers from 0 to 10). The numbers are assigned here: the tree holds
  /// them nowhere. Hidden lines go under everything, significant and extra-high ones above.
  /// </summary>
  internal static class DrawingEngine
  {
    public const int ZO_HIDDEN = 0;
    /// <summary>
    /// PlanDisplay draws surface lines here unless the view is a top view or has no surfaces.
    /// </summary>
    public const int ZO_SEMI_HIDDEN = 1;
    /// <summary>
    /// PlanDisplay raises framing to this order so it draws over the surface lines.
    /// </summary>
    public const int ZO_SIGNIFICANT = 5;
    /// <summary>
    /// ElevationDisplay paints its cover polygons at this order so they hide the objects behind the
    /// wall.
    /// </summary>
    public const int ZO_EXTRA_HIGH = 9;
  }
}
