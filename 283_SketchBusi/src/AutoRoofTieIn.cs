/*
 * Builds a roof tie-in piece that closes a diagonal lying between two neighbouring edges of a
 * parent roof. It records which edges to remove, replace and add, plus one unfinished ridge to be
 * continued elsewhere. The geometry comes from the bisectors at the diagonal's two endpoints.
 */
using Sketch.CoreEnumerations;
using Sketch.Sys;
using System.Collections.Generic;

namespace Sketch.Busi
{
  public class AutoRoofTieIn : AutoRoof 
  {
    public AutoRoofTieIn(AutoRoof parent, Polygon boundingPoly, List<ASV2Edge> edgesToAdd, List<ASV2Edge> edgesToRemove, List<ASV2Edge> edgesToReplace, List<ASV2Edge> unfinishedEdges, AutoRoofType type) : base(boundingPoly, null, type) 
    {
      Parent = parent;
      EdgesToAdd = edgesToAdd;
      EdgesToRemove = edgesToRemove;
      EdgesToReplace = edgesToReplace;
      UnfinishedEdges = unfinishedEdges;

      Type = type;
    }

    /// <summary>
    /// Returns null when either neighbour has no point opposite its shared vertex with the
    /// diagonal.
    /// </summary>
    public static AutoRoofTieIn SingleDiagonal(AutoRoof parent, ASV2Edge neighbor0, ASV2Edge diagonal, ASV2Edge neighbor1)
    {
      ASV2Vertex commonVertex0 = AutoRoofHelper.CommonVertex(neighbor0, diagonal);
      PointD cp0 = commonVertex0.Point;
      PointD? o0 = AutoRoofHelper.OtherPoint(neighbor0, commonVertex0);
      if (!o0.HasValue)
        return null;
      PointD opp0 = o0.Value;
      ASV2Vertex commonVertex1 = AutoRoofHelper.CommonVertex(neighbor1, diagonal);
      PointD cp1 = commonVertex1.Point;
      PointD? o1 = AutoRoofHelper.OtherPoint(neighbor1, commonVertex1);
      if (!o1.HasValue)
        return null;
      PointD opp1 = o1.Value;
      List<ASV2Edge> edgesToRemove = new List<ASV2Edge>() { diagonal };
      List<ASV2Edge> edgesToReplace = new List<ASV2Edge>() { neighbor0, neighbor1 };
      bool? convex = AutoRoofHelper.IsEdgeSetConvex(neighbor0, diagonal, parent.BoundingPoly);
      List<ASV2Edge> edgesToAdd = new List<ASV2Edge>();
      // d0 sums the unit vectors from cp0 toward opp0 and toward cp1, so it points along the
      // bisector of the corner at cp0. tp0 lies one unit along it, and the segment is stretched by
      // the parent's perimeter so it can reach across the polygon.
      PointD d0 = (opp0 - cp0).NormalizeXY() + ((cp1 - cp0).NormalizeXY()), tp0 = d0.NormalizeXY() + cp0;
      LineSeg tp0Extd = LineSeg.CreateExtended(cp0, tp0, parent.BoundingPoly.Perimeter());
      PointD d1 = (opp1 - cp1).NormalizeXY() + ((cp0 - cp1).NormalizeXY()), tp1 = d1.NormalizeXY() + cp1;
      LineSeg tp1Extd = LineSeg.CreateExtended(cp1, tp1, parent.BoundingPoly.Perimeter());


      // Only the crossing point of the two bisector lines is used; the return value and the other
      // outputs are discarded.
      tp0Extd.IntersectsXY(tp1Extd, out _, out _, out PointD pointOfIntersection);

      Polygon p = new Polygon();
      p.AddPoint(cp0);
      p.AddPoint(cp1);
      List<ASV2Edge> unfinishedEdges = new List<ASV2Edge>(1);
      // When convex, both endpoints connect to the bisector crossing, and the ridge starts there
      // along the bisector of the two new edges. When convexity is unknown, neither branch runs,
      // so the polygon keeps only cp0 and cp1 and no edges are added.
      if (convex.HasValue && convex.Value)
      {
        ASV2Edge n0 = new ASV2Edge(cp0, pointOfIntersection, RoofWireLineType.Edge);
        ASV2Edge n1 = new ASV2Edge(cp1, pointOfIntersection, RoofWireLineType.Edge);
        edgesToAdd.Add(n0);
        edgesToAdd.Add(n1);
        p.AddPoint(pointOfIntersection);
        PointD d = (pointOfIntersection - cp0).NormalizeXY() + ((pointOfIntersection - cp1).NormalizeXY()),
          tp2 = d.NormalizeXY() + pointOfIntersection;
        ASV2Edge ridge = new ASV2Edge(pointOfIntersection, tp2, RoofWireLineType.Ridge);
        unfinishedEdges.Add(ridge);
      } else if (convex.HasValue)
      {
        // The crossing is mirrored through the midpoint of cp0 and cp1. With cp0 (0,0), cp1 (4,0)
        // and a crossing at (2,2), the midpoint is (2,0) and newPoint is (2,-2).
        PointD midPoint = PointD.GetMidPoint(cp0, cp1),
          newPoint = midPoint + midPoint - pointOfIntersection;
        ASV2Edge n0 = new ASV2Edge(cp0, newPoint, RoofWireLineType.Ridge), n1 = new ASV2Edge(cp1, newPoint, RoofWireLineType.Ridge);
        edgesToAdd.Add(n0);
        edgesToAdd.Add(n1);
        p.AddPoint(newPoint);
        PointD d = (newPoint - cp0).NormalizeXY() + ((newPoint - cp1).NormalizeXY()),
          tp2 = d.NormalizeXY() + newPoint;
        ASV2Edge ridge = new ASV2Edge(newPoint, tp2, RoofWireLineType.Ridge);
        unfinishedEdges.Add(ridge);
      }

      AutoRoofTieIn tieIn = new AutoRoofTieIn(parent, p, edgesToAdd, edgesToRemove, edgesToReplace, unfinishedEdges, AutoRoofType.SingleDiagonal);
      // The piece is marked complete here even though its ridge is listed as unfinished.
      tieIn.State = AutoRoofState.Complete;


      return tieIn;
    }

    public List<ASV2Edge> EdgesToAdd { get; set; }
    public List<ASV2Edge> EdgesToRemove { get; set; }
    public List<ASV2Edge> EdgesToReplace { get; set; }
    public List<ASV2Edge> UnfinishedEdges { get; set; }
  }
}
