/*
 * Reconciles the shared edges of adjacent roof faces so their outlines meet along the line where
 * the two face planes intersect. CleanupIntersections goes through every face and each of its
 * adjacent faces. For each pair it uses GetNearestLine to find the side of each outline nearest
 * that intersection line and splits both outlines along it. Small cut-off slivers go to the
 * neighbour by XY union, and heights are re-projected onto each face's plane. JigglyJiggly2 works
 * on one pair with a known common line and moves that side's end vertices to where the
 * plane-intersection line crosses the neighbouring sides. A static table of symmetric face-pair
 * marks is written by MarkIntersected, read by FacesIntersected and cleared at the start of
 * CleanupIntersections.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;

namespace Sketch.Busi
{
  // ===========================================================================
  public static class RoofImportJiggle
  // ===========================================================================
  {
    // -------------------------------------------------------------------------
    private static Dictionary<string, List<string>> intersectedFaces = new Dictionary<string, List<string>>();
    // -------------------------------------------------------------------------

    // ===========================================================================
    internal static List<string> FindCommonLines( List<string> lines1, List<string> lines2 )
    // ===========================================================================
    {
      // Keeps the order of lines1. An entry repeated in lines1 and present in lines2 appears once
      // per repetition. Each Contains is a linear scan of lines2.
      List<string> retVal = new List<string>();
      foreach ( string l in lines1 )
      {
        if ( lines2.Contains( l ) )
          retVal.Add( l );
      }
      return retVal;
    }
    // ===========================================================================
    static bool FindBestPlaneEq( Polygons polys, out PlaneEq planeEq )
    // ===========================================================================
    {
      int count = polys.Count;
      List<PlaneEq> peqList = new List<PlaneEq>();
      for ( int i = 0; i < count; i++ )
      {
        PlaneEq peq = polys[i].CalcPlaneEquation();

        peqList.Add( peq );
      }

      planeEq = new PlaneEq();
      return false;
    }
    // ===========================================================================
    static LineSeg FindStartLine( Polygons polys )
    // ===========================================================================
    {
      // Tests polygon by polygon and side by side, and returns the first side whose outward test
      // segment misses one of the other polygons. Returns null when no side qualifies, which
      // includes an empty collection or a single polygon, since the inner loop then tests nothing.
      for ( int i = 0; i < polys.Count; i++ )
      {
        Polygon p = polys[i];
        for ( int j = 0; j < p.Count; j++ )
        {
          LineSeg sideij = p.GetSide( j );
          PointD midPt = sideij.GetMidPoint();
          // Perpendicular to the side in XY; which way it points depends on the side's direction,
          // so the next two lines decide its orientation by probing.
          PointD normal = sideij.GetVectorXY().RotateXY90();
          PointD ptPlusTolerance = midPt.Translate( normal, 7.9375 );
          // If a point 7.9375 along the normal lies inside this polygon, the normal faces inward
          // and is flipped, so testVect points away from the interior at this side.
          PointD testVect = p.IsPtInside( ptPlusTolerance ) ? -normal : normal;
          // A very long segment from the midpoint outward, used as a ray against each other
          // polygon.
          PointD testEndPt = midPt.Translate( testVect, 1524000.0 );
          LineSeg testLine = new LineSeg( midPt, testEndPt );

          Polygons intersectPolys = new Polygons();
          Polygons remainderPolys = new Polygons();
          foreach ( Polygon ply in polys )
          {
            if ( !Object.ReferenceEquals( ply, p ) )
            {
              // Returns as soon as one other polygon reports no intersection with the test
              // segment. The output collections are cleared after each polygon so results do not
              // build up.
              if ( !ply.LineSegIntersectXY( testLine, intersectPolys, remainderPolys, false ) )
              {
                return sideij;
              }
              intersectPolys.Clear();
              remainderPolys.Clear();
            }
          }
        }
      }
      return null;
    }
    // ===========================================================================
    static double GetTotalAreaXY( Polygons polys )
    // ===========================================================================
    {
      // Sum of XY areas; 0 for an empty collection.
      double totalArea = 0;
      for ( int i = 0; i < polys.Count; i++ )
        totalArea += polys[i].AreaXY();
      return totalArea;
    }
    // ===========================================================================
    public static bool FacesIntersected( string f1, string f2 )
    // ===========================================================================
    {
      List<string> list;
      // Only f1's list is consulted. Argument order does not matter because MarkIntersected
      // records both directions. A face that was never marked gives false.
      if ( !intersectedFaces.TryGetValue( f1, out list ) )
        return false;

      return list.Contains( f2 );
    }
    // ===========================================================================
    public static void MarkIntersected( string f1, string f2 )
    // ===========================================================================
    {
      List<string> list;
      // Records the pair in both directions, creating lists on first use and skipping duplicates,
      // so repeated calls change nothing. When f1 equals f2, both steps hit the same list and f1
      // is stored once.
      if ( !intersectedFaces.TryGetValue( f1, out list ) )
      {
        list = new List<string>();
        intersectedFaces.Add( f1, list );
      }
      if ( !list.Contains( f2 ) )
      {
        list.Add( f2 );
      }

      if ( !intersectedFaces.TryGetValue( f2, out list ) )
      {
        list = new List<string>();
        intersectedFaces.Add( f2, list );
      }

      if ( !list.Contains( f1 ) )
        list.Add( f1 );
    }

    // ===========================================================================
    public static void JigglyJiggly2( RIFace face0, RIFace face1, PlaneEq eq0, PlaneEq eq1, LineSeg commonLine,
                                     bool multipleCommonLines )
    // ===========================================================================
    {
      Polygon poly = face0.Poly;
      Polygon poly2 = face1.Poly;

      // Working copies receive all edits. The original polygons stay unchanged for the inside
      // tests and vertex lookups below until Set copies the results back at the end.
      Polygon oldPoly0 = new Polygon( face0.Poly );
      Polygon oldPoly1 = new Polygon( face1.Poly );

      int index0;
      // Finds the index of the side of each polygon that lies on commonLine. Without a matching
      // side in both polygons, nothing changes.
      LineSeg l1 = FindLine2( poly, commonLine, out index0 );

      int index1;
      LineSeg l2 = FindLine2( poly2, commonLine, out index1 );

      if ( l1 == null || l2 == null )
        return;

      PointD ptA, ptB;
      // Intersection of the two face planes. The line is then built through ptB toward ptB + ptA,
      // so ptA serves as its direction.
      eq0.CalcIntersection( eq1, out ptA, out ptB );

      PointD ptB2 = ptB + ptA;

      LineSeg lineSeg = new LineSeg( ptB, ptB2, 152400.0 );

      // The sides after and before the common side in each polygon, wrapping around through
      // CircIndex; the plane-intersection line is crossed with each.
      LineSeg sideF = poly.GetSide( poly.CircIndex( index0 + 1 ) );
      LineSeg sideB = poly.GetSide( poly.CircIndex( index0 - 1 ) );

      LineSeg sideF2 = poly2.GetSide( poly2.CircIndex( index1 + 1 ) );
      LineSeg sideB0 = poly2.GetSide( poly2.CircIndex( index1 - 1 ) );

      PointD ptInt;
      lineSeg.Intersects( sideF, out ptInt, false );

      PointD ptInt2;
      lineSeg.Intersects( sideB, out ptInt2, false );

      PointD ptInt3;
      lineSeg.Intersects( sideF2, out ptInt3, false );

      PointD ptInt4;
      lineSeg.Intersects( sideB0, out ptInt4, false );

      // When the crossing with the side after the common side lies inside face0, face0's end
      // vertex of that side moves to the crossing. The same point is inserted into face1 right
      // after the vertex matching the old end, so both outlines gain a vertex there. The next
      // three blocks do the same for face0's start vertex and for face1's end and start vertices.
      if ( poly.IsPtInside( ptInt, false ) )
      {
        PointD ptEnd = poly.CircGetPoint( index0 + 1 );
        oldPoly0.ReplacePointXY( ptEnd, ptInt );

        int matchIndex = poly2.FindPointXY( ptEnd, 0.001 );
        oldPoly1.InsertPoint( matchIndex + 1, ptInt );
      }

      if ( poly.IsPtInside( ptInt2, false ) )
      {
        PointD ptStart = poly.GetPoint( index0 );
        oldPoly0.ReplacePointXY( ptStart, ptInt2 );

        int matchIndex = poly2.FindPointXY( ptStart, 0.001 );
        oldPoly1.InsertPoint( matchIndex + 1, ptInt2 );
      }

      if ( poly2.IsPtInside( ptInt3, false ) )
      {
        PointD ptEnd = poly2.CircGetPoint( index1 + 1 );
        oldPoly1.ReplacePointXY( ptEnd, ptInt3 );

        int matchIndex = poly.FindPointXY( ptEnd, 0.001 );
        oldPoly0.InsertPoint( matchIndex + 1, ptInt3 );
      }

      if ( poly2.IsPtInside( ptInt4, false ) )
      {
        PointD ptStart = poly2.GetPoint( index1 );
        oldPoly1.ReplacePointXY( ptStart, ptInt4 );

        int matchIndex = poly.FindPointXY( ptStart, 0.001 );
        oldPoly0.InsertPoint( matchIndex + 1, ptInt4 );
      }

      // Results are copied back and collinear sides created by the edits are merged. Z is then
      // recomputed from each face's own plane so moved vertices stay on it.
      poly.Set( oldPoly0 );
      poly2.Set( oldPoly1 );

      poly.CoalesceColinearSidesXY();
      poly2.CoalesceColinearSidesXY();
      poly.ProjectZToPlane( eq0 );
      poly2.ProjectZToPlane( eq1 );
    }

    // ===========================================================================
    static LineSeg FindLine2( Polygon poly0, LineSeg commonLine, out int index )
    // ===========================================================================
    {
      // Returns the first side whose two endpoints both lie within 0.001 of commonLine in XY,
      // together with its index; otherwise returns null with index 0.
      for ( int i = 0; i <= poly0.Count; i++ )
      {
        poly0.GetSide( i, out PointD p0, out PointD p1 );
        if ( commonLine.IsPtOnLineXY( p0, 0.001 ) && commonLine.IsPtOnLineXY( p1, 0.001 ) )
        {
          index = i;
          return poly0.GetSide( i );
        }
      }
      index = 0;
      return null;
    }

    // ===========================================================================
    static bool GetNearestLine(
      Polygon poly, LineSeg intersectionLine,
      out PointD ptInFrontOfPlane, out PointD ptInBackOfPlane,
      out LineSeg sharedLine, out PointD normal )
    // ===========================================================================
    {
      // Outputs start at Origin or null. Callers must check the return value, because sharedLine
      // is assigned even when the final endpoint check fails and false is returned.
      ptInFrontOfPlane = PointD.Origin;
      ptInBackOfPlane = PointD.Origin;
      normal = PointD.Origin;
      sharedLine = null;

      PointD intersectionLineVector = intersectionLine.GetVectorXY();
      double lowestDistance = Double.MaxValue;
      int index = -1;

      for ( int i = 0; i < poly.Count; i++ )
      {
        PointD intLineVector = poly.GetSide( i ).GetVectorXY();
        double intersectionLineAngle = intersectionLineVector.Angle;
        double intLineAngle = intLineVector.Angle;

        double diff1 = Math.Abs( intLineAngle - intersectionLineAngle );
        intLineVector = -intLineVector;
        intLineAngle = intLineVector.Angle;

        double diff2 = Math.Abs( intLineAngle - intersectionLineAngle );

        // Only sides roughly parallel to the intersection line, in either direction, are
        // candidates. A side is skipped when its angle differs from the line's by more than 10
        // both as-is and reversed.
        if ( diff1 > 10.0 && diff2 > 10.0 )
          continue;

        poly.GetSide( i, out PointD p0, out PointD p1 );

        PointD ptStart0 = intersectionLine.SnapPoint( p0, 0.000001 );
        PointD ptStart1 = intersectionLine.SnapPoint( p1, 0.000001 );

        // XY distance from each endpoint to its snapped position on the line; the side with the
        // closest single endpoint wins.
        double startD0 = p0.Distance2D( ptStart0 );
        double startD1 = p1.Distance2D( ptStart1 );

        if ( startD0.LT( lowestDistance ) || startD1.LT( lowestDistance ) )
        {
          lowestDistance = ( startD0 < startD1 ) ? startD0 : startD1;
          index = i;
        }
      }

      // With no candidate side, lowestDistance stays at Double.MaxValue, so this also returns
      // false before index -1 could be used.
      if ( lowestDistance.GT( 1016 ) )
        return false;

      sharedLine = poly.GetSide( index );

      PointD l0p0 = sharedLine.P0;
      PointD l0p1 = sharedLine.P1;

      PointD l1p0 = intersectionLine.SnapPoint( l0p0, 0.000001 );
      PointD l1p1 = intersectionLine.SnapPoint( l0p1, 0.000001 );

      double dist00 = l0p0.Distance2D( l1p0 );
      double dist11 = l0p1.Distance2D( l1p1 );

      // Both endpoints, not only the nearest one, must lie within 1016 of the line for the side to
      // count as shared.
      if ( dist00.LT( 1016 ) && dist11.LT( 1016 ) )
      {
        normal = sharedLine.GetVectorXY();
        // The side direction is rotated by -90 for a clockwise polygon and +90 otherwise. The two
        // probe points lie 152400 times that normal on either side of the side's midpoint.
        normal = normal.RotateXY( poly.IsCWXY() ? Angle.Turn.Neg90_0 : Angle.Turn.Deg90_0 );
        PointD vec100 = normal * 152400.0;
        PointD pm = sharedLine.GetMidPoint();
        ptInFrontOfPlane = pm + vec100;
        ptInBackOfPlane = pm - vec100;
        return true;
      }

      return false;
    }
    // ===========================================================================
    public static void CleanupIntersections( List<RIFace> faces )
    // ===========================================================================
    {
      // Pair marks from an earlier run are discarded before processing.
      intersectedFaces.Clear();

      // Each face is processed against each entry of its AdjacentFaces. Planes are recalculated
      // from the current outlines, so a pair sees any reshaping already written back by earlier
      // iterations.
      foreach ( RIFace shadeCoverFace in faces )
      {
        foreach ( RIFace adjacentFace in shadeCoverFace.AdjacentFaces )
        {
          Polygon poly1 = shadeCoverFace.Poly;
          Polygon poly2 = adjacentFace.Poly;

          PlaneEq eq1 = poly1.CalcPlaneEquation();
          PlaneEq eq2 = poly2.CalcPlaneEquation();

          PointD ptStart, ptEnd;
          eq1.CalcIntersection( eq2, out ptStart, out ptEnd );

          // Here ptStart is added to ptEnd to get the second point, so the line through ptEnd runs
          // along ptStart; it is extended by 152400 at both ends.
          PointD ptEnd2 = ptEnd + ptStart;

          LineSeg intersectionLine = LineSeg.CreateExtended( ptEnd, ptEnd2, 152400.0, LineSeg.ExtendDirection.Both );

          GetNearestLine( poly1,
            intersectionLine,
            out PointD ptInFrontOfPlane1,
            out PointD ptInBackOfPlane1,
            out LineSeg sharedLine1,
            out PointD normal1 );

          // If no side of poly1 qualifies, the intersection line itself is the cut. When
          // GetNearestLine rejects the side only at its endpoint check, sharedLine1 is still set
          // but ptInFrontOfPlane1 is Origin, and that point drives f1CCW.
          if ( sharedLine1 == null )
          {
            sharedLine1 = intersectionLine;
          }

          // Tells which side of the cut line the front probe point lies on. That choice decides
          // which LineIntersectXY output is treated as the piece to remove.
          bool f1CCW = sharedLine1.CCW( ptInFrontOfPlane1 );

          sharedLine1 = sharedLine1.ExtendLarge();

          Polygons p1 = new Polygons();
          Polygons p2 = new Polygons();
          Polygons remainder1 = new Polygons();

          Polygon poly1_Final = new Polygon( poly1 );
          // The split fills p2 and remainder1, and the pieces on the side chosen by f1CCW go to
          // p1. Only a single such piece with XY area below 9290304.0 is cut away, leaving the
          // first piece from the other side as poly1's new outline. Otherwise p1 is emptied and
          // poly1 keeps its shape.
          if ( poly1.LineIntersectXY( sharedLine1, p2, remainder1 ) )
          {
            p1.AddRange( ( f1CCW ? remainder1 : p2 ) );
            if ( p1.Count == 1 && p1[0].AreaXY() < 9290304.0 )
            {
              poly1_Final = f1CCW ? p2[0] : remainder1[0];
            }
            else
            {
              p1.Clear();
            }
          }

          Polygons result5 = new Polygons();
          GetNearestLine( poly2,
            intersectionLine,
            out ptInFrontOfPlane1,
            out ptInBackOfPlane1,
            out sharedLine1,
            out normal1 );

          if ( sharedLine1 == null )
          {
            sharedLine1 = intersectionLine;
          }

          bool f2CCW = sharedLine1.CCW( ptInFrontOfPlane1 );

          sharedLine1 = sharedLine1.ExtendLarge();

          // p2 and remainder1 are reused for poly2's split, so they are cleared first. result5
          // plays the same role for poly2 that p1 plays for poly1.
          p2.Clear();
          remainder1.Clear();
          Polygon poly2_Final = new Polygon( poly2 );
          if ( poly2.LineIntersectXY( sharedLine1, p2, remainder1 ) )
          {
            result5.AddRange( ( f2CCW ? remainder1 : p2 ) );
            if ( result5.Count == 1 && result5[0].AreaXY() < 9290304.0 )
            {
              poly2_Final = f2CCW ? p2[0] : remainder1[0];
            }
            else
            {
              result5.Clear();
            }
          }

          // A sliver cut from poly1 is merged into poly2 only when it neither crosses nor lies
          // inside poly2's new outline and the union succeeds. Merged entries are removed and i is
          // stepped back so the next entry is not skipped.
          for ( int i = 0; i < p1.Count; i++ )
          {
            Polygon pTest = new Polygon();
            // check for intersections
            if ( !poly2_Final.IntersectXY( p1[i] ) &&
                 !poly2_Final.IsPolyInsidePoly( p1[i], 0.001, false ) &&
                 poly2_Final.UnionXY( p1[i], pTest ) )
            {
              poly2_Final.Set( pTest );
              p1.RemoveAt( i );
              i--;
            }
          }

          for ( int i = 0; i < result5.Count; i++ )
          {
            Polygon pTest = new Polygon();

            if ( !poly1_Final.IntersectXY( result5[i] ) &&
                 !poly1_Final.IsPolyInsidePoly( result5[i], 0.001, false ) &&
                 poly1_Final.UnionXY( result5[i], pTest ) )
            {
              poly1_Final.Set( pTest );
              result5.RemoveAt( i );
              i--;
            }
          }

          // Slivers that could not move to the neighbour are unioned back into their own face, so
          // area is dropped only when this union also fails.
          for ( int i = 0; i < p1.Count; i++ )
          {
            Polygon pTest = new Polygon();

            if ( poly1_Final.UnionXY( p1[i], pTest ) )
            {
              poly1_Final.Set( pTest );
              p1.RemoveAt( i );
              i--;
            }
          }

          for ( int i = 0; i < result5.Count; i++ )
          {
            Polygon pTest = new Polygon();
            if ( poly2_Final.UnionXY( result5[i], pTest ) )
            {
              poly2_Final.Set( pTest );
              result5.RemoveAt( i );
              i--;
            }
          }

          // Heights are recomputed on each face's original plane. The results are then written
          // with Set onto the Poly objects the faces hold.
          poly1_Final.ProjectZToPlane( eq1 );
          poly2_Final.ProjectZToPlane( eq2 );
          poly1.Set( poly1_Final );
          poly2.Set( poly2_Final );
        }
      }
    }
  }
}
