/*
 * Builds the trim geometry, selection tests and edit handles for an exterior surface. Trim
 * geometry starts from material-shape edges and is moved into a flipped space where XY polygon
 * operations apply. There, joints touched by several edges get rounded patches, free ends get
 * rectangular patches clipped to the surface, and wall openings are subtracted; the result is then
 * extruded and mapped back. Edit handles depend on the view type, and surface vertex handles and
 * manual-edit handles are filtered against each other by distance. Break operations take two
 * calls: BreakOpDetermineLine returns an ExSurfBreakOpData record, which GetEditHandleInfosBreakOp
 * later takes to place handles along that line.
 */
namespace Sketch.Busi;

#region - USING DIRECTIVES -

using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#endregion

public partial class ExteriorSurface : Dimensioned, Sketch.Sys.IDumpableObject, ICanHostShape, IHasPolygon, IHasGroup,
   IImageInspectable
{
   /// <summary>
   /// Returns side faces of extruded trim volumes in world space. The shared edges of all material
   /// shapes on this surface become 2D patches, which are extruded along the surface orientation
   /// and then undone from the flipped space.
   /// </summary>
   Polygons GetMaterialShapeTrimPolygons()
   {
      // Only edges that adjacent material shapes share take part, so an isolated shape with no
      // identical neighbour edge yields no trim at all.
      List<LineSeg> shapeEdges = MaterialShape.GetAdjacentIdenticalEdges(GetMaterialShapesOnMe().ToList());

      // modify geometry to work better for polygon intersection math algorithms
      Mat4 flipTransform, invFlipTransform;
      // The flop matrix and its inverse must be applied as a pair: everything below is built in
      // flipped space, and UnflopTrimPolygons applies the inverse at the end.
      ManualEditPoly.EditedPoly.GetFlopXYMatrix(out flipTransform, out invFlipTransform);
      // The edited polygon is copied before transforming, so the surface's own manual-edit polygon
      // keeps its world coordinates.
      Polygon extSurfPoly = new Polygon(ManualEditPoly.EditedPoly);
      extSurfPoly.Transform(flipTransform);

      // The orientation vector is read in world space; it is used both for the extrusion, after
      // being transformed below, and untransformed for the final shift in UnflopTrimPolygons.
      PointD wallOpeningOrientationVector = GetOrientationVector();
      // polygons used as intersection test
      List<Polygon> wallOpeningPolys =
         GetWallOpenings().Select(x => x.GetPolygon()).ToList();
      // Openings must be in the same flipped space as the trim patches, or the XY subtractions
      // below would compare unrelated coordinates.
      foreach ( Polygon poly in wallOpeningPolys )
      {
         poly.Transform(flipTransform);
      }
      // transform everything into the modified version of the world space
      List<LineSeg> shapeEdgesInModFlippedWorldSpace = new List<LineSeg>();
      foreach ( LineSeg edge in shapeEdges )
      {
         shapeEdgesInModFlippedWorldSpace.Add(edge.Transform(flipTransform));
      }
      // Assemble relevant geometry
      List<LineSegsTouchingPoint> lineSegsTouchingPoints =
         GetLineSegsTouchingPoints(shapeEdgesInModFlippedWorldSpace);


      // Endpoints shared by more than one edge get rounded patches; endpoints with exactly one
      // edge are handled by the next call. Together the two calls cover every gathered endpoint.
      Polygons trimPolygonsAroundTrimIntersections =
         GetTrimPolygonsAroundTrimIntersections(wallOpeningPolys, lineSegsTouchingPoints);
      Polygons trimPolygonsNearExSurfEdges =
         GetTrimPolygonsNearExSurfEdges(extSurfPoly, wallOpeningPolys, lineSegsTouchingPoints);

      Polygons trimPolygons = new Polygons();
      trimPolygons.AddRange(trimPolygonsAroundTrimIntersections);
      trimPolygons.AddRange(trimPolygonsNearExSurfEdges);

      // direction that will produce a trim volume that extends towards the positive Z world direction
      PointD flippedTrimVolumeVec = flipTransform.TransformVector(wallOpeningOrientationVector * MAT_SHAPE_TRIM_THICKNESS);
      // polygons that represent 3d volumes that need to be trimmed away
      Polygons volumeTrimPolygons = GetVolumeTrimPolys(trimPolygons, flippedTrimVolumeVec);

      // The results are mutated in place and then returned, so the caller receives world-space
      // polygons.
      UnflopTrimPolygons(volumeTrimPolygons, invFlipTransform, wallOpeningOrientationVector);
      return volumeTrimPolygons;
   }

   /// <summary>
   /// The inverse transform runs before the translation because the orientation vector is in world
   /// space. Shifting first would move the polygons along a flipped direction. Each polygon is
   /// moved by 76.2 units along the orientation vector.
   /// </summary>
   void UnflopTrimPolygons(Polygons polygons, Mat4 invMat, PointD orientationVector)
   {
      foreach ( Polygon polygon in polygons )
      {
         polygon.Transform(invMat);
         polygon.Translate(orientationVector * 76.2);
      }
   }

   /// <summary>
   /// Extrudes each flat trim polygon along volumeVec and collects the resulting faces. An empty
   /// input gives an empty result.
   /// </summary>
   Polygons GetVolumeTrimPolys(Polygons polygons, PointD volumeVec)
   {
      Polygons volumeTrimPolygons = new Polygons();
      foreach ( Polygon trimPoly in polygons )
      {
         Polygons polys = Polygon.GetVolumePolys(trimPoly, volumeVec);

         polys.RemoveAt(0); // remove the polygon that the function included as the first index
         volumeTrimPolygons.AddRange(polys);
      }
      return volumeTrimPolygons;
   }

   /// <summary>
   /// For each joint where two or more edges meet, builds one patch per touching edge, unions them,
   /// and subtracts every wall opening. This leaves a patch around the joint that stays clear of
   /// openings.
   /// </summary>
   Polygons GetTrimPolygonsAroundTrimIntersections(List<Polygon> wallOpeningPolys,
                                                   List<LineSegsTouchingPoint> lineSegsTouchingPoints)
   {

      Polygons trimPolygons = new Polygons();

      // The filter is lazy, so it is evaluated once, during the loop below.
      var touchingPointsWithFiter = lineSegsTouchingPoints.Where(tp => tp.TouchingLineSegs.Count > 1);

      // This local is never read in the method.
      PointD _orientationVector = GetOrientationVector();

      foreach ( LineSegsTouchingPoint touchingPoint in touchingPointsWithFiter )
      {
         Polygons circles = new Polygons();
         foreach ( TouchingLineSeg touchingLineSeg in touchingPoint.TouchingLineSegs )
         {
            LineSeg edge = touchingLineSeg.LineSeg;
            PointD edgeMidPoint = edge.GetMidPoint();
            // EndIndex says which end of the edge sits on the joint, so edgePoint is the joint and
            // halfEdge runs from the edge's midpoint toward it.
            PointD edgePoint = edge.GetPoint(touchingLineSeg.EndIndex);
            LineSeg halfEdge = new LineSeg(edgeMidPoint, edgePoint);
            PointD edgeVec = halfEdge.GetVector();
            // Crossing with world +Z gives a direction perpendicular to the edge in the XY plane;
            // this is why the geometry is first moved into flipped space.
            PointD offsetVec1 = PointD.CrossProduct(edgeVec, new PointD(0, 0, 1));
            LineSeg seg1a = halfEdge.Translate(offsetVec1 * 254d);
            LineSeg seg1b =
               halfEdge.Translate( -offsetVec1 * 254d );

            Polygon circlePoly = new Polygon();
            // The four corners form a band around the half-edge: the far corner on the -offset
            // side, then the midpoint on both sides, then the near corner on the +offset side. The
            // arc points that follow continue from that last corner.
            circlePoly.AddPoints( new List<PointD> {seg1b.P1,
                                                    seg1b.P0, seg1a.P0, seg1a.P1});
            PointD start = offsetVec1 * 254d;
            PointD end = edgeVec * 254d;
            // Adds seven points around the joint. Each is start scaled by QuickCos plus end scaled
            // by QuickSin, offset from edgePoint, so the band gets a curved end at the joint
            // rather than a square one.
            for ( int i = 1; i < 8; ++i )
            {
               double cosAngle = Angle.QuickCos(i * 2);
               double sinAngle = Angle.QuickSin(i * 2);
               PointD circlePoint = start * cosAngle + end * sinAngle;
               circlePoint = circlePoint + edgePoint;

               circlePoly.AddPoint(circlePoint);
            }
            circles.Add(circlePoly);
         }
         // Union merges the per-edge patches of one joint, so overlapping bands become one or more
         // combined outlines before openings are cut.
         Polygon.UnionPolysXY(ref circles);
         foreach ( Polygon wallOpeningPoly in wallOpeningPolys )
         {
            Polygons subtractPolygons = new Polygons();
            foreach ( var source in circles )
            {
               PolygonIntersect.PolyIntFlag flags;
               bool ret = source.SubtractXY(wallOpeningPoly, subtractPolygons, out flags);
               // When the subtraction reports false, the source is kept whole, unless the flag
               // says it lies inside the opening, in which case it is dropped. The loop's result
               // replaces circles, so each opening cuts what the previous ones left.
               if ( !ret && flags != PolygonIntersect.PolyIntFlag.PIF_A_INSIDE_B )
               {
                  subtractPolygons.Add(source);
               }
            }
            circles.Clear();
            circles.AddRange(subtractPolygons);
         }
         trimPolygons.AddRange(circles);
      }
      return trimPolygons;

   }
   /// <summary>
   /// Handles edge ends that touch no other edge. Each gets a square-ended band that is clipped to
   /// the surface outline and then has wall openings subtracted; no arc is added here.
   /// </summary>
   Polygons GetTrimPolygonsNearExSurfEdges(Polygon surfPoly, List<Polygon> wallOpeningPolys,
                                           List<LineSegsTouchingPoint> lineSegsTouchingPoints)
   {
      Polygons trimPolygons = new Polygons();
      var segsTouchingPointsWithFilter = lineSegsTouchingPoints.Where(tp => tp.TouchingLineSegs.Count == 1);
      foreach ( LineSegsTouchingPoint touchingPoint in segsTouchingPointsWithFilter )
      {
         TouchingLineSeg touchingLineSeg = touchingPoint.TouchingLineSegs[0];
         // The edge is extended at both ends before halving, so the band reaches
         // MAT_SHAPE_TRIM_EDGE_EXTEND past the free end. The later intersection with the surface
         // then trims any part outside it.
         LineSeg edge = touchingLineSeg.LineSeg.Extend(MAT_SHAPE_TRIM_EDGE_EXTEND, LineSeg.ExtendDirection.Both);
         PointD edgeMidPoint = edge.GetMidPoint();
         PointD edgePoint = edge.GetPoint(touchingLineSeg.EndIndex);
         LineSeg halfEdge = new LineSeg(edgeMidPoint, edgePoint);
         PointD edgeVec = halfEdge.GetVector();
         PointD offsetVec1 = PointD.CrossProduct(edgeVec, new PointD(0, 0, 1));
         LineSeg seg1a = halfEdge.Translate(offsetVec1 * 254d);
         LineSeg seg1b =
            halfEdge.Translate(- offsetVec1 * 254d);

         Polygon circlePoly = new Polygon();
         circlePoly.AddPoints(new List<PointD> { seg1b.P1,
                                                 seg1b.P0, seg1a.P0, seg1a.P1 });
         Polygons subtractPolygons = new Polygons();
         // Keeping only the part inside surfPoly confines the trim to the surface; if the band
         // misses the surface, the list stays empty and this endpoint adds nothing.
         circlePoly.IntersectXY(surfPoly, subtractPolygons);

         foreach ( Polygon wallOpeningPoly in wallOpeningPolys )
         {
            Polygons subtractPolygons1 = new Polygons();
            foreach ( var source in subtractPolygons )
            {
               // Unlike the joint case, no flag is checked: whenever SubtractXY returns false, the
               // piece is kept as it was.
               bool ret = source.SubtractXY(wallOpeningPoly, subtractPolygons1);
               if ( !ret )
               {
                  subtractPolygons1.Add(source);
               }
            }
            subtractPolygons.Clear();
            subtractPolygons.AddRange(subtractPolygons1);
         }
         trimPolygons.AddRange(subtractPolygons);
      }
      return trimPolygons;
   }

   /// <summary>
   /// Groups the edges by shared endpoint. Each distinct endpoint yields one entry that lists every
   /// edge starting or ending there. For example, edges A→B and B→C produce three entries; B has
   /// two touching edges, while A and C have one each. The cost grows with points times edges.
   /// </summary>
   List<LineSegsTouchingPoint> GetLineSegsTouchingPoints(List<LineSeg> edges)
   {
      // Endpoints are gathered in a set so each distinct point appears once; this relies on PointD
      // equality and hash, so points that differ only by rounding count as one joint.
      HashSet<PointD> points = new HashSet<PointD>();
      foreach ( LineSeg lineSeg in edges )
      {
         for ( int j = 0; j < 2; ++j )
         {
            points.Add(lineSeg.GetPoint(j));
         }
      }
      List<LineSegsTouchingPoint> lsTouchingPointList = new List<LineSegsTouchingPoint>();
      foreach ( var tp in points )
      {
         LineSegsTouchingPoint touchingPoint = new LineSegsTouchingPoint();
         touchingPoint.Point = tp;
         foreach ( var edge in edges )
         {
            // The else-if means an edge whose two ends are equal is recorded once, with EndIndex
            // 0.
            if ( edge.P0 == tp )
            {
               touchingPoint.TouchingLineSegs.Add(new TouchingLineSeg
               { LineSeg = edge, EndIndex = 0 });
            }
            else if ( edge.P1 == tp )
            {
               touchingPoint.TouchingLineSegs.Add(new TouchingLineSeg
               { LineSeg = edge, EndIndex = 1 });
            }
         }
         lsTouchingPointList.Add(touchingPoint);
      }
      return lsTouchingPointList;
   }


   /// <summary>
   /// In grouping mode, draws with the custom group's colour, or with GROUPING_MODE_DEFAULT_COLOR
   /// when CustomGroupId resolves to no group. The fill colour is replaced only when the object is
   /// neither selected nor highlighted, so selection colouring survives; the pen colour is always
   /// replaced.
   /// </summary>
   private void SetGroupingModeDrawProps(DisplayParams dp,
                                         ref int color,
                                         ref RenderFillType rft)
   {
      CustomReportGroup group = GetByID<CustomReportGroup>(CustomGroupId);
      if ( group != null )
      {
         if ( !dp.view.IsObjSelected(ID) && !dp.view.IsObjHighlighted(ID) )
         {
            color = group.Color;
         }
         dp.engine.SetPenColor(group.Color);
      }
      else
      {
         if ( !dp.view.IsObjSelected(ID) && !dp.view.IsObjHighlighted(ID) )
         {
            color = GROUPING_MODE_DEFAULT_COLOR;
         }
         dp.engine.SetPenColor(GROUPING_MODE_DEFAULT_COLOR);
      }
      dp.engine.SetLineWidth(3);
      // With no fill, only the thick outline shows the group colour.
      rft = RenderFillType.RFT_NONE;
   }

   //-----------------------------------------------------------
   // Selectable
   //-----------------------------------------------------------

   public override bool CanSelect( DisplayParams dp )
   {
      //if hidden, then showing in outline mode, either CanSelect or not will work.
      SelectiveViewMode type = GetSelectiveViewMode(
         _piElementType, _piElementClass, dp );

      // Hidden and outline modes are never selectable here, and neither is a view with EXT_UNSET
      // on; only the remaining cases defer to the base class.
      if ( type == SelectiveViewMode.HIDE ||
           type == SelectiveViewMode.OUTLINE ||
           dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET))
         return false;

      if ( dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET) )
         return false;

      return base.CanSelect( dp );
   }

   /// <summary>
   /// Returns 1 for a hit and 0 for a miss. Parapets are tested first and win outright; the
   /// surface's own 2D segment is tested only after that.
   /// </summary>
   public override int PlanSelect( DisplayParams dp, PointD pt,
                                   SelectionRecord record = null )
   {
      if ( !CanSelect( dp ) )
         return 0;

      // The tolerance is three times the view's selection distance; for example, a selection
      // distance of 2 gives a tolerance of 6.
      double tolerance = 3d * (dp.view.GetSelectionDistance());

      if ( _parapets != null )
         if ( _parapets.PlanSelect( this, dp, pt, tolerance ) )
            return 1;

      LineSeg ln = Get2DSegment();

      // pt must lie within the line segment
      if ( SktMathExt.Range0_1( ln.SnapT( pt ) ) == false )
         return 0;

      double d = ln.DistanceSquaredXY( pt );
      // Squared values are compared, so no square root is needed for misses. With tolerance 6, a
      // squared distance of 30 is a hit because 30 ≤ 36.
      if ( d > tolerance * tolerance )
         return 0;

      // Only hits pay for the square root; the record stores the true distance, for example √30 ≈
      // 5.48.
      record?.SetAsLinearDistance(Math.Sqrt(d), false);
      return 1;
   }

   /// <summary>
   /// Rectangle selection also checks parapets first, then tests only the 2D segment against the
   /// rectangle.
   /// </summary>
   public override int PlanSelect( DisplayParams dp, Rect rect )
   {
      if ( !CanSelect( dp ) )
         return 0;

      if ( _parapets != null )
         if ( _parapets.PlanSelect( this, dp, rect ) )
            return 1;

      /** overlap(rect) checks for pt inside rect only.
      * Intersecting with lines are disregarded by the rect selection mode.
      * Code originally tried: if (rect.overlap( GetRectangleExterior() )
      * but found it better to treat like Doors and Windows and
      * check with only the 2D segment.
      */
      if ( rect.Overlap( Get2DSegment() ) )
         return 1;

      return 0;
   }

   /// <summary>
   /// Camera picking is refused in hidden, outline and image-alignment modes, with origin and t = 0
   /// returned for the unused outputs.
   /// </summary>
   public override int CameraSelect( DisplayParams dp, PointD nearPt, PointD farPt,
                                     out PointD intersectPt, out double t )
   {
      SelectiveViewMode type = GetSelectiveViewMode(
         _piElementType, _piElementClass, dp);
      if (type == SelectiveViewMode.HIDE ||
          type == SelectiveViewMode.OUTLINE ||
          ImageAlignmentModeIsOn())
      {
         intersectPt = PointD.Origin;
         t = 0;
         return 0;
      }
      // The base ray test needs render geometry, so an empty render list is filled on demand and
      // marked as rendered before delegating.
      if (RenderListIsEmpty())
      {
         FillRenderList(dp.view);
         RenderList.SetWasRendered(true);
      }

      return base.CameraSelect(dp, nearPt, farPt, out intersectPt, out t);
   }

   /// <summary>
   /// Returns the handles from originalList that do not sit within epsilonToRemove of any handle in
   /// avoidList. When filterTypes is given, handles of other types pass through untested; when it
   /// is null, every handle is tested. If either list is null, the result is empty rather than a
   /// copy of the original list.
   /// </summary>
   public static EHInfos FilterOverlappingEditHandles(EHInfos originalList, EHInfos avoidList,
                                                      SKT_EH_TYPE_ID[] filterTypes, double epsilonToRemove)
   {
      if ( originalList == null || avoidList == null )
      {
         return new EHInfos();
      }
      EHInfos result = new EHInfos();
      int originalListCount = originalList.Count;
      int avoidListCount = avoidList.Count;
      for ( int i = 0; i < originalListCount; ++i )
      {
         EditHandleInfo originalListEHInfo = originalList[i];
         if ( filterTypes != null && !filterTypes.Contains(originalListEHInfo.ehType) )
         {
            result.Add(originalListEHInfo);
            continue;
         }
         // A zero point together with a rederive delegate is taken to mean the position has not
         // been computed yet. The delegate is run so the distance test compares real positions.
         if ( originalListEHInfo.point.IsZero() && originalListEHInfo.pRederive != null )
         {
            EditHandleRederiveInfo rederiveInfo =
               new EditHandleRederiveInfo() { HandleIndex = originalListEHInfo.ehID };
            originalListEHInfo.pRederive(rederiveInfo);
            originalListEHInfo.point = rederiveInfo.Position;
         }

         PointD originalEditHandlePosition = originalListEHInfo.point;

         bool overlaps = false;
         for ( int j = 0; j < avoidListCount; ++j )
         {
            EditHandleInfo avoidListEHInfo = avoidList[j];
            // Avoid-list handles get the same treatment, so both sides of the comparison use
            // derived positions.
            if ( avoidListEHInfo.point.IsZero() && avoidListEHInfo.pRederive != null )
            {
               EditHandleRederiveInfo rederiveInfo =
                  new EditHandleRederiveInfo() { HandleIndex = avoidListEHInfo.ehID };
               avoidListEHInfo.pRederive(rederiveInfo);
               avoidListEHInfo.point = rederiveInfo.Position;
            }
            PointD avoidEditHandlePosition = avoidListEHInfo.point;

            // One close neighbour is enough to drop the handle; the inner loop stops at the first
            // match.
            if ( avoidEditHandlePosition.IsEqualByDistance(originalEditHandlePosition, epsilonToRemove) )
            {
               overlaps = true;
               break;
            }
         }
         if ( !overlaps )
         {
            result.Add(originalListEHInfo);
         }
      }
      return result;
   }

   /// <summary>
   /// Returns false and adds nothing when EXT_UNSET is on. Otherwise, the move-surface handle
   /// always comes first. A camera view adds base-height, vertex, manual-edit and material-shape
   /// handles; any other view adds only vertices 1 and 3.
   /// </summary>
   public override bool GetEditHandleInfos( DisplayParams dp, EHInfos ehInfos )
   {
      if ( dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET) )
      {
         return false;
      }
      PointD staticNormal = GetFaceNormal();
      bool is3D = dp.view.Type == View.ViewType.Camera;
      // The delegate reads the centre each time it runs, so the handle follows the surface if it
      // moves; camera views use the best-centre point instead.
      EditHandleInfo.DerivePosition midPt = delegate ( EditHandleRederiveInfo rederiveInfo )
      {
            rederiveInfo.RotationNormal = staticNormal;
            rederiveInfo.Position = is3D ? GetPointCenterBestPoint() : GetPointCenter();
            return true;
      };
      ehInfos.Add(
         new EditHandleInfo(
        this, GetEditHandleType(ExtSurfEditOpType.MoveFullSurface),
        0, true, midPt
       )
      );
      if ( is3D )
      {
         EditHandleInfo.DerivePosition baseHeightChangePos = delegate ( EditHandleRederiveInfo rederiveInfo )
         {
            rederiveInfo.RotationNormal = staticNormal;
            PointD pointOffset;
            GetOffsetBaseHeightChange(out rederiveInfo.Position, out pointOffset);
            rederiveInfo.Position = rederiveInfo.Position + pointOffset;
            return true;
         };
         // ID 1000 keeps the base-height handle distinct from the small vertex IDs used in this
         // class.
         ehInfos.Add(
            new EditHandleInfo(
            this, GetEditHandleType(ExtSurfEditOpType.BaseHeightChange),
            1000, true, baseHeightChangePos
          )
         );
         EHInfos vertexHandles =
      new EHInfos {
        GetEditHandleVertex( 0, true),
        GetEditHandleVertex( 1, true),
        GetEditHandleVertex( 2, true),
        GetEditHandleVertex( 3, true),
        };
         EHInfos manualEditList = new EHInfos();
         ManualEditPoly.GetEditHandleInfos(dp, manualEditList, this, false);

         // Only manual-edit line handles are checked against the vertex handles; other manual-edit
         // handle types always pass the first filter.
         SKT_EH_TYPE_ID[] filter = { ManualEditPolygon.EditHandleTypeIDLine };
         // Manual Edit List of Edit Handles filters Exterior Surface Vertex Edit hanldes
         EHInfos finalManualEditList =
            FilterOverlappingEditHandles(manualEditList, vertexHandles, filter,
                                                 254d);

         // add filtered manual edit handles
         ehInfos.AddRange(finalManualEditList);

         // Filters Vertex Edit Handles within close threshold of any Manual Edit List Edit Hanldes
         EHInfos finalVertexHandles =
            FilterOverlappingEditHandles(vertexHandles, finalManualEditList, null,
                                                 254d);
         // add filtered vertex edit handles
         ehInfos.AddRange(finalVertexHandles);

         // Material-shape handles are added last, after dropping those that coincide with the
         // surface's own edges or vertices.
         EHInfos materialShapeEditHandles =
            FilterMaterialShapeEditHandles(GetMaterialShapeEditHandles(dp));
         ehInfos.AddRange(materialShapeEditHandles);

      }
      else
      {


         ehInfos.Add(GetEditHandleVertex(
             1, false));
         ehInfos.Add(GetEditHandleVertex(
             3, false));
      }
      return true;
   }

   /// <summary>
   /// Keeps edge-move handles that PointIsOnEdge rejects and point-move handles that
   /// PointIsOnVertex rejects. Handles of any other type are dropped.
   /// </summary>
   EHInfos FilterMaterialShapeEditHandles(EHInfos materialShapeEditHandles)
   {
      EHInfos result = new EHInfos();
      foreach ( var editHandleInfo in materialShapeEditHandles )
      {
         if ( editHandleInfo.ehType == SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE &&
           !PointIsOnEdge(editHandleInfo.point) )
         {
            result.Add(editHandleInfo);
         }
         if ( editHandleInfo.ehType == SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE &&
          !PointIsOnVertex(editHandleInfo.point) )
         {
            result.Add(editHandleInfo);
         }
      }
      return result;
   }
   bool PointIsOnVertex(PointD point)
   {
      // FindPoint returns -1 when no vertex of the surface polygon lies within 1e-06 of the point.
      int vertexIndex = GetPolygon().FindPoint(point, 1e-06);
      return vertexIndex != -1;
   }
   EHInfos GetMaterialShapeEditHandles(DisplayParams dp)
   {
      EHInfos materialEditHandles = new EHInfos();
      foreach ( var materialShape in GetMaterialShapesOnMe() )
      {
         EHInfos resultEditHandleInfos = new EHInfos();
         materialShape.GetEditHandlesForExteriorSurface(dp, resultEditHandleInfos);
         materialEditHandles.AddRange(resultEditHandleInfos);
      }
      return materialEditHandles;
   }
   /// <summary>
   /// Scans the parent's MaterialShape children and yields those whose SurfaceID equals this
   /// surface's ID. The sequence is lazy and is empty when there is no parent; each enumeration
   /// scans again.
   /// </summary>
   public IEnumerable<MaterialShape> GetMaterialShapesOnMe()
   {
      if ( Parent != null )
      {
         foreach ( var child in Parent.ChildrenOfType<MaterialShape>() )
         {
            if ( child.SurfaceID == ID )
            {
               yield return child;
            }
         }
      }
   }
   /// <summary>
   /// Places the base-height handle above the centre. point is the centre dropped to vertex 0's Z,
   /// and pointOffset lifts it back up past the centre. Example: vertex 0 at Z 0, centre at Z 1200
   /// and handle size 50 give a delta of 1377, so point plus offset lands at Z 1377.
   /// </summary>
   public void GetOffsetBaseHeightChange(out PointD point, out PointD pointOffset)
   {
      PointD point0 = GetPoint(0);
      PointD midPoint = GetPointCenterBestPoint();

      double delta = midPoint.Z - point0.Z +
              (EditHandle.EditHandleSize() + 127d);
      point = midPoint.SetZ(point0.Z);
      pointOffset = new PointD(0, 0, delta);
   }
   /// <summary>
   /// In 3D, indices 0 and 2 become single-edge height handles that rotate with the face normal,
   /// and 1 and 3 become vertex moves with a zero rotation normal. Any other 3D index leaves a null
   /// delegate and the plain move type. In 2D every index is a vertex move, flattened to Z 0.
   /// </summary>
   public EditHandleInfo GetEditHandleVertex(int handleIndex, bool is3D)
   {

      EditHandleInfo.DerivePosition dpos = null;
      SKT_EH_TYPE_ID ehType = SKT_EH_TYPE_ID.SKT_EHT_MOVE;

      if ( is3D )
      {
         switch ( handleIndex )
         {
            case 0:
            case 2:
               {


                  PointD staticNormal = GetFaceNormal();

                  dpos = delegate ( EditHandleRederiveInfo rederiveInfo )
                  {
                     rederiveInfo.RotationNormal = staticNormal;
                     // GetPoint is called inside the delegate, so the handle position is
                     // recomputed from current geometry on every rederive rather than fixed at
                     // creation.
                     rederiveInfo.Position = GetPoint(handleIndex);
                     return true;
                  };
                  ehType = GetEditHandleType(ExtSurfEditOpType.ExtentsMoveSingleEdgeHeight);

                  break;
               }
            case 1:
            case 3:
               {
                  dpos = delegate ( EditHandleRederiveInfo rederiveInfo )
                  {
                     rederiveInfo.RotationNormal = PointD.Origin;
                     rederiveInfo.Position = GetPoint(handleIndex);
                     return true;
                  };
                  ehType = GetEditHandleType(ExtSurfEditOpType.MoveVertex);
                  break;
               }
         }
      }
      else
      {
         dpos = delegate ( EditHandleRederiveInfo rederiveInfo )
         {
            rederiveInfo.RotationNormal = PointD.Origin;
            rederiveInfo.Position = GetPoint(handleIndex).SetZ(0);
            return true;
         };
         ehType = GetEditHandleType(ExtSurfEditOpType.MoveVertex);
      }
      return new EditHandleInfo(this, ehType,
                                handleIndex, true, dpos
      );
   }

   /// <summary>
   /// Dispatches on the record built by BreakOpDetermineLine. A null break, a record of any other
   /// type, or an unknown op type returns false. The break's start and end parameters are bundled
   /// with the record for the handle builders.
   /// </summary>
   public bool GetEditHandleInfosBreakOp(EHInfos ehInfos, DisplayParams dp, Break brk,
                                            object record)
   {
      ExSurfBreakOpData breakOpData = record as ExSurfBreakOpData;
      if (brk == null || breakOpData == null)
      {
         return false;
      }
      PreExSurfBreakOpData preBreakOpData = new PreExSurfBreakOpData(breakOpData,
                                                                    brk.GetStartT(), brk.GetEndT());

      switch (breakOpData.OpType)
      {
         case ExSurfBreakOpData.BreakRecordType.BreakSurfaceSegment:
            return GetEditHandleInfosBreak(ehInfos, preBreakOpData);
         case ExSurfBreakOpData.BreakRecordType.BreakSurfaceVertex:
            return GetEditHandleInfosBreakVertex(ehInfos, preBreakOpData);
         case ExSurfBreakOpData.BreakRecordType.BreakManualEditSegment:
            return ManualEditPreBreakEditHandles(ehInfos, preBreakOpData);
         case ExSurfBreakOpData.BreakRecordType.BreakManualEditVertex:
            return ManualEditPreVertexEditHandles(ehInfos, preBreakOpData);
      }
      return false;
   }
   /// <summary>
   /// Chooses the line that a break applies to. In a camera view, a nearby manual-edit line is
   /// preferred; otherwise the 2D segment is used. The out record is always a new
   /// ExSurfBreakOpData, even when the method returns false.
   /// </summary>
   public bool BreakOpDetermineLine(PointD pt, bool isVertex, bool is3D,
                               out bool isManualEditing, out LineSeg editLine, out object record)
   {
      ExSurfBreakOpData breakOpDataRef = new ExSurfBreakOpData();
      record = breakOpDataRef;
      // check if in manual edit
      LineSeg resultLine;
      double resultDistanceSqXY;
      int segIndex;
      if ( is3D && ManualEditPoly.GetNearestEditLineToPoint(pt, out resultLine,
                           out resultDistanceSqXY, out segIndex, false) )
      {

         // The default squared-distance limit applies to surfaces at least 3048 tall. Shorter
         // surfaces use a third of their height instead; for example, height 1500 gives 500 and a
         // limit of 250000.
         double distSq = 9.290304e+06;
         double height = GetHeight();
         if ( height < 3048d )
         {
            double thirdOfHeight = height / 3d;
            distSq = thirdOfHeight * thirdOfHeight;
         }

         if ( resultDistanceSqXY <= distSq )
         {
            breakOpDataRef.IsValid = true;
            breakOpDataRef.CopyOfLineSegment = resultLine;
            breakOpDataRef.SegmentId = segIndex;
            breakOpDataRef.OpType = isVertex
         ? ExSurfBreakOpData.BreakRecordType.BreakManualEditVertex
         : ExSurfBreakOpData.BreakRecordType.BreakManualEditSegment;

            editLine = resultLine;
            // If the manual-edit line is not a valid shape, control falls through, and the fields
            // set above are overwritten by the 2D-segment case.
            if(breakOpDataRef.LineIsValidShape())
            {
               isManualEditing = true;
               return true;
            }
         }
      }

      // if not in manual edit use 2d segment
      editLine = Get2DSegment();
      {
         breakOpDataRef.IsValid = true;
         breakOpDataRef.CopyOfLineSegment = editLine;
         breakOpDataRef.SegmentId = 0;
         breakOpDataRef.OpType = isVertex
         ? ExSurfBreakOpData.BreakRecordType.BreakSurfaceVertex
         : ExSurfBreakOpData.BreakRecordType.BreakSurfaceSegment;
         isManualEditing = false;
         // In the fallback, validity comes only from the segment's shape, and isManualEditing is
         // always false.
         return breakOpDataRef.LineIsValidShape();
      }
   }

   /// <summary>
   /// Adds three vertex-move handles with IDs 0, 2 and 5, at the line start, the break point T0 and
   /// the line end. All sit at the Z of side 1's midpoint. Each handle carries a copy of the break
   /// data tagged with its own ID.
   /// </summary>
   public bool GetEditHandleInfosBreakVertex(EHInfos ehInfos, PreExSurfBreakOpData preBreakDataRef)
   {
      if ( preBreakDataRef == null || preBreakDataRef.BreakOpDataReference == null )
      {
         return false;
      }
      LineSeg line = preBreakDataRef.BreakOpDataReference.CopyOfLineSegment;
      if ( line == null )
      {
         return false;
      }
      PointD pt0 = line.P0;
      PointD pt1 = line.P1;
      PointD staticFaceNormal = GetFaceNormal();
      double zHeight = GetSide(1).GetMidPoint().Z;
      PointD ptT = line.GetPointByT(preBreakDataRef.T0);

      EditHandleInfo.DerivePosition dpAtVertex = null;
      {
         var ehPt0 = pt0.SetZ(zHeight);
         // The position is captured once, so unlike the vertex handles above, this handle does not
         // follow later geometry changes.
         dpAtVertex = delegate ( EditHandleRederiveInfo rederiveInfo )
         {
            rederiveInfo.RotationNormal = staticFaceNormal;
            rederiveInfo.Position = ehPt0;
            return true;
         };
      }
      EditHandleInfo vertex0 =
   new EditHandleInfo(
      this, GetEditHandleType(ExtSurfEditOpType.MoveVertex),
      0, false, dpAtVertex
   );
      vertex0.DataReference = preBreakDataRef.GetCopy(0);
      ehInfos.Add(vertex0);

      {
         var ehPtT = ptT.SetZ(zHeight);
         dpAtVertex = delegate ( EditHandleRederiveInfo rederiveInfo )
         {
            rederiveInfo.RotationNormal = staticFaceNormal;
            rederiveInfo.Position = ehPtT;
            return true;
         };
      }
      EditHandleInfo vertexT =
         new EditHandleInfo(
            this, GetEditHandleType(ExtSurfEditOpType.MoveVertex),
            2, false, dpAtVertex
         );
      vertexT.DataReference = preBreakDataRef.GetCopy(2);
      ehInfos.Add(vertexT);

      {
         var ehPt1 = pt1.SetZ(zHeight);
         dpAtVertex = delegate ( EditHandleRederiveInfo rederiveInfo )
         {
            rederiveInfo.RotationNormal = staticFaceNormal;
            rederiveInfo.Position = ehPt1;
            return true;
         };
      }
      EditHandleInfo vertex1 =
   new EditHandleInfo(
      this, GetEditHandleType(ExtSurfEditOpType.MoveVertex),
      5, false, dpAtVertex
   );
      vertex1.DataReference = preBreakDataRef.GetCopy(5);
      ehInfos.Add(vertex1);


      return true;

   }

   /// <summary>
   /// Adds one break handle at the middle of each valid piece of the line split at T0 and T1, with
   /// IDs 1, 3 and 4. For T0 = 0.2 and T1 = 0.6, the handles sit at t = 0.1, 0.4 and 0.8. Invalid
   /// pieces get no handle, and the method still returns true.
   /// </summary>
   public bool GetEditHandleInfosBreak(EHInfos ehInfos, PreExSurfBreakOpData preBreakDataRef)
   {
      if ( preBreakDataRef == null || preBreakDataRef.BreakOpDataReference == null )
      {
         return false;
      }
      LineSeg line = preBreakDataRef.BreakOpDataReference.CopyOfLineSegment;
      if ( line == null )
      {
         return false;
      }
      double t0 = preBreakDataRef.T0;
      double t1 = preBreakDataRef.T1;
      bool segment0 = preBreakDataRef.Segment0Valid;
      bool segment1 = preBreakDataRef.Segment1Valid;
      bool segment2 = preBreakDataRef.Segment2Valid;
      double tMid = t0 + (0.5d * (t1 - t0));
      double tFirstHalf = 0 + (0.5d * t0);
      double tSecondHalf = t1 + (0.5d * (1 - t1));
      // All break handles share side 1's mid-height, so they line up at one level whatever the
      // line's own Z values are.
      double zHeight = GetSide(1).GetMidPoint().Z;
      PointD staticFaceNormal = GetFaceNormal();

      EditHandleInfo.DerivePosition dpBreakOpSeg;
      if ( segment0 )
      {
         PointD pt0 = line.GetPointByT(tFirstHalf);
         pt0 = pt0.SetZ(zHeight);
         dpBreakOpSeg = delegate ( EditHandleRederiveInfo rederiveInfo )
         {
            rederiveInfo.RotationNormal = staticFaceNormal;
            rederiveInfo.Position = pt0;
            return true;
         };
         EditHandleInfo breakOpSeg0 =
      new EditHandleInfo(
         this, GetEditHandleType(ExtSurfEditOpType.Break),
         1,
         false,
         dpBreakOpSeg
      );
         breakOpSeg0.DataReference = preBreakDataRef.GetCopy(1);
         ehInfos.Add(breakOpSeg0);
      }
      if ( segment1 )
      {
         PointD ptMidT = line.GetPointByT(tMid);
         ptMidT = ptMidT.SetZ(zHeight);
         dpBreakOpSeg = delegate ( EditHandleRederiveInfo rederiveInfo )
         {
            rederiveInfo.RotationNormal = staticFaceNormal;
            rederiveInfo.Position = ptMidT;
            return true;
         };
         EditHandleInfo breakOpSeg1 =
      new EditHandleInfo(
         this, GetEditHandleType(ExtSurfEditOpType.Break),
         3,
         false,
         dpBreakOpSeg
      );
         breakOpSeg1.DataReference = preBreakDataRef.GetCopy(3);
         ehInfos.Add(breakOpSeg1);
      }
      if ( segment2 )
      {
         PointD pt1 = line.GetPointByT(tSecondHalf);
         pt1 = pt1.SetZ(zHeight);
         dpBreakOpSeg = delegate ( EditHandleRederiveInfo rederiveInfo )
         {
            rederiveInfo.RotationNormal = staticFaceNormal;
            rederiveInfo.Position = pt1;
            return true;
         };
         EditHandleInfo breakOpSeg2 =
      new EditHandleInfo(
         this, GetEditHandleType(ExtSurfEditOpType.Break),
         4,
         false,
         dpBreakOpSeg
      );
         breakOpSeg2.DataReference = preBreakDataRef.GetCopy(4);
         ehInfos.Add(breakOpSeg2);
      }

      return true;
   }

   /// <summary>
   /// Always reports no position, so handle positions for this surface come from the rederive
   /// delegates set when the handles were created.
   /// </summary>
   public override bool GetEditHandlePt(DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID, out PointD pt)
   {
      pt = PointD.Origin;
      return false;
   }
}
