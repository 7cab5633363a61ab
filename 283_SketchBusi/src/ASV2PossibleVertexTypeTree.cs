/*
 * Proposes the roof-wireframe edges that may leave a vertex, based on the edges already attached
 * to it and the vertex types it might still be. GetPossibleEdges is the entry point. It drops null
 * edges and offers fixed angles around a bare endpoint. It sends a vertex that has an untyped
 * (None) edge through GetPossibleEdges_Unknown, and otherwise asks one helper per possible vertex
 * type. Every helper builds its candidates with GetEdgesAtAngle, which tests the eight unit steps
 * around the vertex against a reference edge; several helpers then keep only the directions two
 * edges agree on, using GetMergedEdges. Pooled results pass through RemoveDuplicates, which turns
 * conflicting line types into None, and a static counter shared by GetPossibleEdges and
 * GetPossibleEdges_Unknown caps how deep untyped edges are resolved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Sys;
using Sketch.Utils;
using Sketch.Busi; 

namespace Sketch.Busi
{
    /// <summary>
    /// All members are static, so callers use them without an instance. The only state kept between
    /// calls is _recursionLevel. Candidate edges are built with new in GetEdgesAtAngle on each
    /// call, so later changes to their LineType or StartVertex touch only these objects.
    /// </summary>
    public static class ASV2PossibleVertexTypeTree
    {
        /// <summary>
        /// Depth of nested GetPossibleEdges_Unknown calls. GetPossibleEdges raises it just before
        /// each such call and lowers it just after, and GetPossibleEdges_Unknown gives up with an
        /// empty list once it reads 3. Being static, it is one counter shared by every call, not
        /// one per vertex.
        /// </summary>
        private static int _recursionLevel; 

        /// <summary>
        /// Returns the candidate edges for vertex, each with StartVertex set to vertex. The three
        /// stages run in a fixed order: endpoint directions first, then the unknown-edge check,
        /// which returns early, and finally the per-type helpers.
        /// </summary>
        public static List<ASV2Edge> GetPossibleEdges(ASV2Vertex vertex)
        {
            // A null PossibleVertexTypes gives an empty list even for a bare endpoint, because
            // this check comes before the endpoint branch that does not use the types.
            if (vertex == null || vertex.PossibleVertexTypes == null)
            {
                return new List<ASV2Edge>();
            }

            // edges is the list object that vertex.Edges returned, not a copy made here, so the
            // null removal below changes that object in place.
            List<ASV2Edge> edges = vertex.Edges;
            // Don't count null edges.
            for (int i = 0; i < edges.Count; i++)
            {
                if (edges[i] == null)
                {
                    edges.RemoveAt(i);
                    // RemoveAt shifts the next element down into index i, and i-- makes the loop
                    // examine that index again. Without it, nulls at indexes 1 and 2 would leave
                    // the second one, now at index 1, in the list.
                    i--;
                }
            }


            // Pools the candidates from the endpoint branch and from the helper of each possible
            // vertex type, so that a single RemoveDuplicates pass can reconcile them.
            List<ASV2Edge> masterPossibleEdges = new List<ASV2Edge>();

            // If there are no edges (an endpoint), calculate vertices in the possible directions
            if (edges.Count == 0)
            {

                // Point to the right of the center.
                PointD edgeStart = vertex.Point;
                // With no attached edge there is nothing to measure angles against, so a unit edge
                // toward +X from the vertex gives the reference direction. For a vertex at (3, 4)
                // it runs to (4, 4). Only its direction is used; it is never returned.
                PointD edgeEnd = new PointD(vertex.Point.X + 1, vertex.Point.Y, 0);
                ASV2Edge tempEdge = new ASV2Edge(new LineSeg(edgeStart, edgeEnd), RoofWireLineType.None);
                
                // Add possible neighbor edges for an edge at 0, 45, 90, 135, and 180 degrees.
                masterPossibleEdges.AddRange(GetEdgesAtAngle(tempEdge, edgeStart, ASV2Angle.Zero, RoofWireLineType.None));
                masterPossibleEdges.AddRange(GetEdgesAtAngle(tempEdge, edgeStart, ASV2Angle.FortyFive, RoofWireLineType.None));
                masterPossibleEdges.AddRange(GetEdgesAtAngle(tempEdge, edgeStart, ASV2Angle.Ninety, RoofWireLineType.None));
                masterPossibleEdges.AddRange(GetEdgesAtAngle(tempEdge, edgeStart, ASV2Angle.OneThirtyFive, RoofWireLineType.None));
                // All five calls tag their candidates None, so an endpoint's proposals carry no
                // line type. The type loop below adds nothing for an endpoint, because every
                // helper returns an empty list when the vertex has zero edges.
                masterPossibleEdges.AddRange(GetEdgesAtAngle(tempEdge, edgeStart, ASV2Angle.OneEighty, RoofWireLineType.None));
            }

            foreach (ASV2Edge edge in edges)
            {
                if (edge.LineType == RoofWireLineType.None)
                {
                    // A single attached edge with LineType None sends the whole vertex to
                    // GetPossibleEdges_Unknown, which retries this method with that edge set to
                    // each concrete type. Raising the counter first lets the nested calls see how
                    // deep they are.
                    _recursionLevel++;
                    List<ASV2Edge> unknownEdges = GetPossibleEdges_Unknown(vertex);
                    _recursionLevel--;
                    // Returning here skips the type loop, RemoveDuplicates and the StartVertex
                    // pass below. GetPossibleEdges_Unknown runs its own dedupe and StartVertex
                    // pass over the combined result instead.
                    return unknownEdges; 
                }
            }

            // For each vertex type that we can determine
            foreach (ASV2VertexType type in vertex.PossibleVertexTypes)
            {
                List<ASV2Edge> temp = new List<ASV2Edge>();
                // Each case hands the vertex to the rule set for one type, and a type with no case
                // leaves temp empty. If PossibleVertexTypes names two types that propose the same
                // segment, for example both asking for an Edge at 180, both copies go into the
                // pool and RemoveDuplicates reconciles them.
                switch (type)
                {
                    case ASV2VertexType.DutchHip:
                        temp = GetPossibleEdges_DutchHip(vertex);
                        break;
                    case ASV2VertexType.GableCorner:
                        temp = GetPossibleEdges_GableCorner(vertex);
                        break;
                    case ASV2VertexType.ValleyInsetCorner:
                        temp = GetPossibleEdges_ValleyInsetCorner(vertex);
                        break;
                    case ASV2VertexType.GableCornerInside:
                        temp = GetPossibleEdges_GableCornerInside(vertex);
                        break;
                    case ASV2VertexType.GableTop:
                        temp = GetPossibleEdges_GableTop(vertex);
                        break;
                    case ASV2VertexType.GableValleyCorner:
                        temp = GetPossibleEdges_GableValleyCorner(vertex);
                        break;
                    case ASV2VertexType.HipCorner:
                        temp = GetPossibleEdges_HipCorner(vertex);
                        break;
                    case ASV2VertexType.HipTop:
                        temp = GetPossibleEdges_HipTop(vertex);
                        break;
                    case ASV2VertexType.PerimeterCorner:
                        temp = GetPossibleEdges_PerimeterCorner(vertex);
                        break;
                    case ASV2VertexType.ValleyCorner:
                        temp = GetPossibleEdges_ValleyCorner(vertex);
                        break;
                    case ASV2VertexType.ValleyInsetTop:
                        temp = GetPossibleEdges_ValleyInsetTop(vertex);
                        break;
                    case ASV2VertexType.ValleyTopHipBottom:
                        temp = GetPossibleEdges_ValleyTopHipBottom(vertex);
                        break;
                    case ASV2VertexType.HipUnderPerimeter:
                        temp = GetPossibleEdges_HipUnderPerimeter(vertex);
                        break;
                    case ASV2VertexType.BayPerimeter:
                        temp = GetPossibleEdges_BayPerimeter(vertex);
                        break;
                    case ASV2VertexType.BayHip:
                        temp = GetPossibleEdges_BayHip(vertex);
                        break;
                    case ASV2VertexType.ValleyHipTop:
                        temp = GetPossibleEdges_ValleyHipTop(vertex);
                        break;
                }
                if (temp != null)
                    masterPossibleEdges.AddRange(temp);
            }
            

            // Deduplication runs only after every type has contributed. A segment proposed as Edge
            // by one type and as Ridge by another therefore comes out once, typed None, while a
            // segment proposed twice with the same type keeps that type.
            RemoveDuplicates(masterPossibleEdges);
            foreach (ASV2Edge edge in masterPossibleEdges)
            {
                // The helpers build candidates without a StartVertex. Setting it here makes every
                // returned edge point back to the vertex it was generated for.
                edge.StartVertex = vertex;
            }

            return masterPossibleEdges; 
        }

        /// <summary>
        /// Removes any duplicates in the list of possible edges.  If the LineTypes of a pair of duplicates 
        /// don't match, the remaining edge gets the "Unknown" LineType. 
        /// </summary>
        /// <param name="possibleEdges"></param>
        private static void RemoveDuplicates(List<ASV2Edge> possibleEdges)
        {
            if (possibleEdges == null)
                return;

            // Pairwise scan: for each kept edge i, every later edge with an equal LineSeg is
            // removed. Only the first occurrence survives, keeping its object and position.
            // Example: [A Edge, B Ridge, C Edge] all on one segment. At j=1 the types differ, so A
            // becomes None and B is removed. C then moves to index 1; None differs from Edge, so C
            // is removed too, leaving [A None].
            for (int i = 0; i < possibleEdges.Count; i++)
            {
                for (int j = (i + 1); j < possibleEdges.Count; j++)
                {
                    // Matching uses LineSeg.Equals on the segments, not identity of the ASV2Edge
                    // objects, so separately built candidates for the same segment can match.
                    if (possibleEdges[i].LineSeg.Equals(possibleEdges[j].LineSeg))
                    {
                        if (possibleEdges[i].LineType != possibleEdges[j].LineType)
                        {
                            // This changes the LineType of the surviving object itself. Once it is
                            // None it stays None, because any later duplicate with a concrete type
                            // still differs from it.
                            possibleEdges[i].LineType = RoofWireLineType.None;
                        }

                        possibleEdges.RemoveAt(j);
                        // As in the null loop above, RemoveAt shifts the following element into
                        // index j, and j-- makes the loop compare it on the next pass.
                        j--;
                    }
                }
            }
        }

        /// <summary>
        /// Returns a list of possible edges at a given angle to the current edge, from the starting point.
        /// </summary>
        /// <param name="edge"></param>
        /// <param name="start"></param>
        /// <param name="angle"></param>
        /// <returns></returns>
        internal static List<ASV2Edge> GetEdgesAtAngle(ASV2Edge edge, PointD start, ASV2Angle angle, RoofWireLineType LineType)
        {
            // edge only supplies the direction that angles are measured against. Every candidate
            // starts at start, whatever edge's own endpoints are. LineType is copied onto each
            // candidate that is returned.
            if (edge == null)
            {
                return new List<ASV2Edge>();
            }

            // Point to the right of the center.
            PointD edgeEnd0 = new PointD(start.X + 1, start.Y, 0);
            // Point to the top right center.
            PointD edgeEnd1 = new PointD(start.X + 1, start.Y + 1, 0);
            // Point to top center.
            PointD edgeEnd2 = new PointD(start.X, start.Y + 1, 0);
            // Point to the top left center.
            PointD edgeEnd3 = new PointD(start.X - 1, start.Y + 1, 0);
            // Point to the left of the center.
            PointD edgeEnd4 = new PointD(start.X - 1, start.Y, 0);
            // Point to the bottom left of the center.
            PointD edgeEnd5 = new PointD(start.X - 1, start.Y - 1, 0);
            // Point to the bottom center.
            PointD edgeEnd6 = new PointD(start.X, start.Y - 1, 0);
            // Point to the bottom right of the center.
            PointD edgeEnd7 = new PointD(start.X + 1, start.Y - 1, 0);

            // The eight ends step through the compass in 45-degree increments, starting at +X and
            // turning toward +Y. For start (3, 4) they are (4,4), (4,5), (3,5), (2,5), (2,4),
            // (2,3), (3,3), (4,3). Diagonal candidates have length √2 and axis candidates length
            // 1, so the candidates differ in length as well as in direction.
            PointD[] edgeEnds = new PointD[] {
                edgeEnd0, edgeEnd1, edgeEnd2, edgeEnd3,
                edgeEnd4, edgeEnd5, edgeEnd6, edgeEnd7
            };

            ASV2Edge[] tempEdges = new ASV2Edge[8];
            for (int i = 0; i < edgeEnds.Length; i++)
            {
                // Each candidate is a new ASV2Edge that is not shared with any other call.
                // StartVertex is not set here; GetPossibleEdges or GetPossibleEdges_Unknown sets
                // it later.
                tempEdges[i] = new ASV2Edge(new LineSeg(start, edgeEnds[i]), LineType);
            }

            // Keeps each of the eight directions whose AngleBetween the reference edge equals
            // angle exactly. How many directions come back for a given angle depends on how
            // AngleBetween measures, so the result may hold zero, one or several candidates.
            return tempEdges.Where(e => e != null && e.AngleBetween(edge) == angle).ToList();
        }

        /// <summary>
        /// Returns a list of possible merged edges between two edges that overlap and are in the same line.
        /// </summary>
        /// <param name="edge0Poss"></param>
        /// <param name="edge1Poss"></param>
        /// <returns></returns>
        internal static List<ASV2Edge> GetMergedEdges(IEnumerable<ASV2Edge> edge0Poss, IEnumerable<ASV2Edge> edge1Poss)
        {
            List<ASV2Edge> edges = new List<ASV2Edge>();

            foreach (ASV2Edge edge0 in edge0Poss)
            {
                if (edge0 == null)
                    continue; 
                foreach (ASV2Edge edge1 in edge1Poss)
                {
                    if (edge1 == null)
                        continue; 
                    // Both members of every pair at angle Zero are added. An edge that pairs with
                    // several in the other list is added once per pair, and RemoveDuplicates
                    // collapses those copies. Taking AngleBetween as the angle between the two
                    // directions, only equal directions pair: if edge0Poss offers (1,1) and (1,-1)
                    // and edge1Poss offers (1,1) and (-1,1), only the (1,1) edge remains.
                    if (edge0.AngleBetween(edge1) == ASV2Angle.Zero)
                    {
                        edges.Add(edge0);
                        edges.Add(edge1);
                    }
                }
            }

            // Where a paired edge0 and edge1 carry different line types, the one that survives is
            // marked None. Every helper in this file passes two lists with the same type, so that
            // type is kept.
            RemoveDuplicates(edges);
            return edges;
        }



        /// <summary>
        /// Returns the possible edges for a DutchHip vertex (1 edge).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_DutchHip(ASV2Vertex vertex)
        {
            // Only a vertex with exactly one attached edge qualifies. Any other count, including 0
            // or 2, gives no candidates.
            if (vertex.Edges.Count != 1)
            {
                return new List<ASV2Edge>();
            }

            // The rule is symmetric: an Edge asks for a HipRidge at 135 degrees, and a HipRidge
            // asks for an Edge at 135. Either member of the pair can be the one already drawn. Any
            // other line type on the single edge falls through to the empty list below.
            if (vertex.Edges[0].LineType == RoofWireLineType.Edge)
            {
                return GetEdgesAtAngle(vertex.Edges[0], vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.HipRidge);
            }

            if (vertex.Edges[0].LineType == RoofWireLineType.HipRidge)
            {
                return GetEdgesAtAngle(vertex.Edges[0], vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.Edge);
            }

            // We shouldn't get down here.
            return new List<ASV2Edge>();
        }

        /// <summary>
        /// Returns the possible edges for a GableCorner vertex (1 edge).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_GableCorner(ASV2Vertex vertex)
        {
            if (vertex.Edges.Count != 1)
            {
                return new List<ASV2Edge>();
            }

            // Only an Edge has a rule here: the next Edge turns a right angle. A single Ridge,
            // Valley or HipRidge gives no candidates.
            if (vertex.Edges[0].LineType == RoofWireLineType.Edge)
            {
                return GetEdgesAtAngle(vertex.Edges[0], vertex.Point, ASV2Angle.Ninety, RoofWireLineType.Edge);
            }

            return new List<ASV2Edge>();
        }

        /// <summary>
        /// Returns the possible edges for a ValleyInsetCorner vertex (1 edge).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_ValleyInsetCorner(ASV2Vertex vertex)
        {
            if (vertex.Edges.Count != 1)
            {
                return new List<ASV2Edge>();
            }

            // Symmetric like DutchHip, but pairing Edge with Valley at 135 degrees, so either one
            // of the two may already be present.
            if (vertex.Edges[0].LineType == RoofWireLineType.Edge)
            {
                return GetEdgesAtAngle(vertex.Edges[0], vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.Valley);
            }

            if (vertex.Edges[0].LineType == RoofWireLineType.Valley)
            {
                return GetEdgesAtAngle(vertex.Edges[0], vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.Edge);
            }

            // We shouldn't get down here.
            return new List<ASV2Edge>();
        }

        /// <summary>
        /// Returns the possible edges for a GableCornerInside vertex (1 edge).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_GableCornerInside(ASV2Vertex vertex)
        {
            if (vertex.Edges.Count != 1)
            {
                return new List<ASV2Edge>();
            }

            // Symmetric pairing of Edge with Ridge at 90 degrees. Whichever of the two is
            // attached, the other is proposed perpendicular to it.
            if (vertex.Edges[0].LineType == RoofWireLineType.Edge)
            {
                return GetEdgesAtAngle(vertex.Edges[0], vertex.Point, ASV2Angle.Ninety, RoofWireLineType.Ridge);
            }

            if (vertex.Edges[0].LineType == RoofWireLineType.Ridge)
            {
                return GetEdgesAtAngle(vertex.Edges[0], vertex.Point, ASV2Angle.Ninety, RoofWireLineType.Edge);
            }

            return new List<ASV2Edge>();
        }

        /// <summary>
        /// Returns the possible edges for a GableTop vertex (1 or 2 edge).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_GableTop(ASV2Vertex vertex)
        {
            // 1 edge special case.
            if (vertex.Edges.Count == 1)
            {
                // The helpers from here on share this pattern: they dispatch on the attached edge
                // count to a one-edge or two-edge rule set, and any other count, including 0 or 3,
                // gives an empty list.
                return GetPossibleEdges_GableTop_1(vertex);
            }

            // 2 edge special case.
            if (vertex.Edges.Count == 2)
            {
                return GetPossibleEdges_GableTop_2(vertex);
            }

            return new List<ASV2Edge>();
        }

        /// <summary>
        /// Returns the possible edges for a GableTop vertex (1 edge).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_GableTop_1(ASV2Vertex vertex)
        {
            ASV2Edge edge0 = vertex.Edges[0];

            List<ASV2Edge> possibleEdges = new List<ASV2Edge>();

            if (edge0.LineType == RoofWireLineType.Edge)
            {
                // A lone Edge may continue straight through the vertex as another Edge, or meet a
                // Ridge at 90. A lone Ridge only asks for an Edge at 90. So the two branches are
                // not mirror images of each other.
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneEighty, RoofWireLineType.Edge));
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.Ninety, RoofWireLineType.Ridge));
                return possibleEdges;
            }

            if (edge0.LineType == RoofWireLineType.Ridge)
            {
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.Ninety, RoofWireLineType.Edge));
                return possibleEdges;
            }

            return possibleEdges;
        }

        /// <summary>
        /// Returns the possible edges for a GableTop vertex (2 edges).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_GableTop_2(ASV2Vertex vertex)
        {
            ASV2Edge edge0 = vertex.Edges[0];
            ASV2Edge edge1 = vertex.Edges[1];

            // Two Edges in a straight line leave only the Ridge to place. Measuring 90 degrees
            // from edge0 alone is enough, because edge1 lies on the same line.
            if (edge0.LineType == RoofWireLineType.Edge && edge1.LineType == RoofWireLineType.Edge &&
                edge0.AngleBetween(edge1) == ASV2Angle.OneEighty)
            {
                return GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.Ninety, RoofWireLineType.Ridge);
            }

            // With an Edge and a Ridge meeting at 90, the missing piece is the Edge that continues
            // the perimeter edge straight through the vertex. It is found at 180 degrees from
            // whichever member of the pair is the Edge.
            if (((edge0.LineType == RoofWireLineType.Edge &&
                    edge1.LineType == RoofWireLineType.Ridge) ||
                (edge0.LineType == RoofWireLineType.Ridge &&
                    edge1.LineType == RoofWireLineType.Edge)) &&
                    edge0.AngleBetween(edge1) == ASV2Angle.Ninety)
            {
                if (edge0.AngleBetween(edge1) == ASV2Angle.Ninety)
                {
                    // The condition above guarantees exactly one of the two edges is an Edge, so
                    // the conditional picks it regardless of list order.
                    ASV2Edge perimeterEdge = (edge0.LineType == RoofWireLineType.Edge ? edge0 : edge1);

                    return GetEdgesAtAngle(perimeterEdge, vertex.Point, ASV2Angle.OneEighty, RoofWireLineType.Edge);
                }
            }

            return new List<ASV2Edge>();
        }

        /// <summary>
        /// Returns the possible edges for a GableValleyCorner vertex (1 or 2 edges).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_GableValleyCorner(ASV2Vertex vertex)
        {
            // 1 edge special case.
            if (vertex.Edges.Count == 1)
            {
                return GetPossibleEdges_GableValleyCorner_1(vertex);
            }

            // 2 edge special case.
            if (vertex.Edges.Count == 2)
            {
                return GetPossibleEdges_GableValleyCorner_2(vertex);
            }

            return new List<ASV2Edge>();
        }

        /// <summary>
        /// Returns the possible edges for a GableValleyCorner vertex (1 edge).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_GableValleyCorner_1(ASV2Vertex vertex)
        {
            ASV2Edge edge0 = vertex.Edges[0];

            List<ASV2Edge> possibleEdges = new List<ASV2Edge>();

            if (edge0.LineType == RoofWireLineType.Edge)
            {
                // A lone Edge may continue straight as another Edge, or be joined by a Valley on
                // either diagonal (45 or 135). A lone Valley asks for an Edge at 45 or 135.
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneEighty, RoofWireLineType.Edge));
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.Valley));
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.Valley));
                return possibleEdges;
            }

            if (edge0.LineType == RoofWireLineType.Valley)
            {
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.Edge));
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.Edge));
                return possibleEdges;
            }

            return possibleEdges;
        }

        /// <summary>
        /// Returns the possible edges for a GableValleyCorner vertex (2 edges).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_GableValleyCorner_2(ASV2Vertex vertex)
        {
            ASV2Edge edge0 = vertex.Edges[0];
            ASV2Edge edge1 = vertex.Edges[1];
            // One of the ends of the edge may be null.
            if (edge0 == null)
            {
                // The null entry is removed from vertex.Edges itself before falling back to the
                // one-edge rule. After this call the vertex holds one edge. The other two-edge
                // helpers below repeat this fallback.
                vertex.Edges.RemoveAt(0);
                return GetPossibleEdges_GableValleyCorner_1(vertex);
            }
            else if (edge1 == null)
            {
                vertex.Edges.RemoveAt(1);
                return GetPossibleEdges_GableValleyCorner_1(vertex);
            }

            ASV2Angle betweenAngle = edge0.AngleBetween(edge1);
            List<ASV2Edge> possibleEdges = new List<ASV2Edge>();

            if (edge0.LineType == RoofWireLineType.Edge &&
                edge1.LineType == RoofWireLineType.Edge &&
                betweenAngle == ASV2Angle.OneEighty)
            {
                // Two collinear Edges can take a Valley on either diagonal. Both 45 and 135 are
                // measured from edge0 only, since edge1 lies on the same line.
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.Valley));
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.Valley));

                return possibleEdges;
            }

            if (((edge0.LineType == RoofWireLineType.Edge &&
                    edge1.LineType == RoofWireLineType.Valley) ||
                (edge0.LineType == RoofWireLineType.Valley &&
                    edge1.LineType == RoofWireLineType.Edge)) &&
                (betweenAngle == ASV2Angle.FortyFive ||
                betweenAngle == ASV2Angle.OneThirtyFive))
            {
                // With an Edge and a Valley on a diagonal, the only proposal is the Edge
                // continuing straight through the vertex at 180. Nothing further is derived from
                // the Valley.
                ASV2Edge perimeterEdge = (edge0.LineType == RoofWireLineType.Edge ? edge0 : edge1);

                possibleEdges.AddRange(GetEdgesAtAngle(perimeterEdge, vertex.Point, ASV2Angle.OneEighty, RoofWireLineType.Edge));

                return possibleEdges;
            }

            return possibleEdges;
        }

        /// <summary>
        /// Returns the possible edges for a HipCorner vertex (1 or 2 edges).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_HipCorner(ASV2Vertex vertex)
        {
            // 1 edge special case.
            if (vertex.Edges.Count == 1)
            {
                return GetPossibleEdges_HipCorner_1(vertex);
            }

            // 2 edge special case.
            if (vertex.Edges.Count == 2)
            {
                return GetPossibleEdges_HipCorner_2(vertex);
            }

            return new List<ASV2Edge>();
        }

        /// <summary>
        /// Returns the possible edges for a HipCorner vertex (1 edge).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_HipCorner_1(ASV2Vertex vertex)
        {
            ASV2Edge edge0 = vertex.Edges[0];

            List<ASV2Edge> possibleEdges = new List<ASV2Edge>();

            if (edge0.LineType == RoofWireLineType.Edge)
            {
                // A lone Edge may turn a right angle into another Edge, or be met by a HipRidge at
                // 45. A lone HipRidge asks for Edges at 45.
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.Ninety, RoofWireLineType.Edge));
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.HipRidge));
                return possibleEdges;
            }

            if (edge0.LineType == RoofWireLineType.HipRidge)
            {
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.Edge));
                return possibleEdges;
            }

            return possibleEdges;
        }

        /// <summary>
        /// Returns the possible edges for a HipCorner vertex (2 edges).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_HipCorner_2(ASV2Vertex vertex)
        {
            ASV2Edge edge0 = vertex.Edges[0];
            ASV2Edge edge1 = vertex.Edges[1];
            // One of the ends of the edge may be null.
            if (edge0 == null)
            {
                vertex.Edges.RemoveAt(0);
                return GetPossibleEdges_HipCorner_1(vertex);
            }
            else if (edge1 == null)
            {
                vertex.Edges.RemoveAt(1);
                return GetPossibleEdges_HipCorner_1(vertex);
            }

            ASV2Angle betweenAngle = edge0.AngleBetween(edge1);

            if (edge0.LineType == RoofWireLineType.Edge &&
                edge1.LineType == RoofWireLineType.Edge &&
                betweenAngle == ASV2Angle.Ninety)
            {
                // Two Edges at a right angle: the hip must be 45 degrees from both, so each edge's
                // 45-degree candidates are merged. Example, taking AngleBetween as the angle
                // between directions: edges toward (1,0) and (0,1) give {(1,1), (1,-1)} and
                // {(1,1), (-1,1)}, and only (1,1) is in both.
                List<ASV2Edge> edge0Poss = GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.HipRidge);
                List<ASV2Edge> edge1Poss = GetEdgesAtAngle(edge1, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.HipRidge);

                return GetMergedEdges(edge0Poss, edge1Poss);
            }

            if (((edge0.LineType == RoofWireLineType.Edge &&
                    edge1.LineType == RoofWireLineType.HipRidge) ||
                (edge0.LineType == RoofWireLineType.HipRidge &&
                    edge1.LineType == RoofWireLineType.Edge)) &&
                (betweenAngle == ASV2Angle.FortyFive))
            {
                ASV2Edge perimeterEdge = (edge0.LineType == RoofWireLineType.Edge ? edge0 : edge1);
                ASV2Edge hipEdge = (edge0.LineType == RoofWireLineType.Edge ? edge1 : edge0);

                // An Edge with a HipRidge at 45: the second Edge must be 90 degrees from the first
                // Edge and 45 from the hip. GetMergedEdges keeps only the directions that meet
                // both conditions.
                List<ASV2Edge> edge0Poss = GetEdgesAtAngle(perimeterEdge, vertex.Point, ASV2Angle.Ninety, RoofWireLineType.Edge);
                List<ASV2Edge> edge1Poss = GetEdgesAtAngle(hipEdge, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.Edge);

                return GetMergedEdges(edge0Poss, edge1Poss);
            }

            return new List<ASV2Edge>();
        }

        /// <summary>
        /// Returns the possible edges for a HipTop vertex (1 or 2 edges).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_HipTop(ASV2Vertex vertex)
        {
            // 1 edge special case.
            if (vertex.Edges.Count == 1)
            {
                return GetPossibleEdges_HipTop_1(vertex);
            }

            // 2 edge special case.
            if (vertex.Edges.Count == 2)
            {
                return GetPossibleEdges_HipTop_2(vertex);
            }

            return new List<ASV2Edge>();
        }

        /// <summary>
        /// Returns the possible edges for a HipTop vertex (1 edge).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_HipTop_1(ASV2Vertex vertex)
        {
            ASV2Edge edge0 = vertex.Edges[0];

            List<ASV2Edge> possibleEdges = new List<ASV2Edge>();

            if (edge0.LineType == RoofWireLineType.Ridge)
            {
                // A Ridge asks for a HipRidge at 135. A HipRidge asks for a Ridge at 135 or for a
                // second HipRidge at 90, so a hip-ended vertex gets both kinds of proposal.
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.HipRidge));
                return possibleEdges;
            }

            if (edge0.LineType == RoofWireLineType.HipRidge)
            {
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.Ridge));
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.Ninety, RoofWireLineType.HipRidge));
                return possibleEdges;
            }

            return possibleEdges;
        }

        /// <summary>
        /// Returns the possible edges for a HipTop vertex (2 edges).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_HipTop_2(ASV2Vertex vertex)
        {
            ASV2Edge edge0 = vertex.Edges[0];
            ASV2Edge edge1 = vertex.Edges[1];
            // One of the ends of the edge may be null.
            if (edge0 == null)
            {
                vertex.Edges.RemoveAt(0);
                return GetPossibleEdges_HipTop_1(vertex);
            }
            else if (edge1 == null)
            {
                vertex.Edges.RemoveAt(1);
                return GetPossibleEdges_HipTop_1(vertex);
            }

            ASV2Angle betweenAngle = edge0.AngleBetween(edge1);

            if (edge0.LineType == RoofWireLineType.HipRidge &&
                edge1.LineType == RoofWireLineType.HipRidge &&
                betweenAngle == ASV2Angle.Ninety)
            {
                // Two HipRidges at 90 need a Ridge 135 degrees from each. Example: hips toward
                // (1,1) and (-1,1) give {(-1,0), (0,-1)} and {(1,0), (0,-1)}, and the merge leaves
                // (0,-1).
                List<ASV2Edge> edge0Poss = GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.Ridge);
                List<ASV2Edge> edge1Poss = GetEdgesAtAngle(edge1, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.Ridge);

                return GetMergedEdges(edge0Poss, edge1Poss);
            }

            if (((edge0.LineType == RoofWireLineType.Ridge &&
                    edge1.LineType == RoofWireLineType.HipRidge) ||
                (edge0.LineType == RoofWireLineType.HipRidge &&
                    edge1.LineType == RoofWireLineType.Ridge)) &&
                (betweenAngle == ASV2Angle.OneThirtyFive))
            {
                ASV2Edge ridgeEdge = (edge0.LineType == RoofWireLineType.Ridge ? edge0 : edge1);
                ASV2Edge hipEdge = (edge0.LineType == RoofWireLineType.Ridge ? edge1 : edge0);

                // A Ridge with a HipRidge at 135 needs the other hip. It must be 135 degrees from
                // the ridge and 90 from the existing hip, and the merge keeps the direction that
                // meets both.
                List<ASV2Edge> edge0Poss = GetEdgesAtAngle(ridgeEdge, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.HipRidge);
                List<ASV2Edge> edge1Poss = GetEdgesAtAngle(hipEdge, vertex.Point, ASV2Angle.Ninety, RoofWireLineType.HipRidge);

                return GetMergedEdges(edge0Poss, edge1Poss);
            }

            return new List<ASV2Edge>();
        }

        /// <summary>
        /// Returns the possible edges for a PerimeterCorner vertex (1 or 2 edges).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_PerimeterCorner(ASV2Vertex vertex)
        {
            // 1 edge special case.
            if (vertex.Edges.Count == 1)
            {
                return GetPossibleEdges_PerimeterCorner_1(vertex);
            }

            // 2 edge special case.
            if (vertex.Edges.Count == 2)
            {
                return GetPossibleEdges_PerimeterCorner_2(vertex);
            }

            return new List<ASV2Edge>();
        }

        /// <summary>
        /// Returns the possible edges for a PerimeterCorner vertex (1 edge).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_PerimeterCorner_1(ASV2Vertex vertex)
        {
            ASV2Edge edge0 = vertex.Edges[0];

            List<ASV2Edge> possibleEdges = new List<ASV2Edge>();

            if (edge0.LineType == RoofWireLineType.Edge)
            {
                // A lone Edge may turn a right angle or continue straight. Any other line type on
                // the single edge gives no candidates.
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.Ninety, RoofWireLineType.Edge));
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneEighty, RoofWireLineType.Edge));
                return possibleEdges;
            }

            return possibleEdges;
        }

        /// <summary>
        /// Returns the possible edges for a PerimeterCorner vertex (2 edges).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_PerimeterCorner_2(ASV2Vertex vertex)
        {
            ASV2Edge edge0 = vertex.Edges[0];
            ASV2Edge edge1 = vertex.Edges[1];
            // One of the ends of the edge may be null.
            if (edge0 == null)
            {
                vertex.Edges.RemoveAt(0);
                return GetPossibleEdges_PerimeterCorner_1(vertex);
            }
            else if (edge1 == null)
            {
                vertex.Edges.RemoveAt(1);
                return GetPossibleEdges_PerimeterCorner_1(vertex);
            }

            ASV2Angle betweenAngle = edge0.AngleBetween(edge1);
            List<ASV2Edge> possibleEdges = new List<ASV2Edge>();

            if (edge0.LineType == RoofWireLineType.Edge &&
                edge1.LineType == RoofWireLineType.Edge &&
                betweenAngle == ASV2Angle.Ninety)
            {
                // Two Edges at a right angle may each continue straight through the vertex. These
                // are different directions, so both sets are added rather than merged.
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneEighty, RoofWireLineType.Edge));
                possibleEdges.AddRange(GetEdgesAtAngle(edge1, vertex.Point, ASV2Angle.OneEighty, RoofWireLineType.Edge));

                return possibleEdges;
            }

            if (edge0.LineType == RoofWireLineType.Edge &&
                edge1.LineType == RoofWireLineType.Edge &&
                betweenAngle == ASV2Angle.OneEighty)
            {
                // Two collinear Edges may be joined by a third Edge at 90, forming a T.
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.Ninety, RoofWireLineType.Edge));
                return possibleEdges;
            }

            return possibleEdges;
        }

        /// <summary>
        /// Returns the possible edges for a ValleyCorner vertex (1 or 2 edges).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_ValleyCorner(ASV2Vertex vertex)
        {
            // 1 edge special case.
            if (vertex.Edges.Count == 1)
            {
                return GetPossibleEdges_ValleyCorner_1(vertex);
            }

            // 2 edge special case.
            if (vertex.Edges.Count == 2)
            {
                return GetPossibleEdges_ValleyCorner_2(vertex);
            }

            return new List<ASV2Edge>();
        }

        /// <summary>
        /// Returns the possible edges for a ValleyCorner vertex (1 edge).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_ValleyCorner_1(ASV2Vertex vertex)
        {
            ASV2Edge edge0 = vertex.Edges[0];

            List<ASV2Edge> possibleEdges = new List<ASV2Edge>();

            if (edge0.LineType == RoofWireLineType.Edge)
            {
                // A lone Edge may turn a right angle into another Edge, or be met by a Valley at
                // 135. A lone Valley asks for an Edge at 135.
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.Ninety, RoofWireLineType.Edge));
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.Valley));
                return possibleEdges;
            }

            if (edge0.LineType == RoofWireLineType.Valley)
            {
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.Edge));
                return possibleEdges;
            }

            return possibleEdges;
        }

        /// <summary>
        /// Returns the possible edges for a ValleyCorner vertex (2 edges).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_ValleyCorner_2(ASV2Vertex vertex)
        {
            ASV2Edge edge0 = vertex.Edges[0];
            ASV2Edge edge1 = vertex.Edges[1];
            // One of the ends of the edge may be null.
            if (edge0 == null)
            {
                vertex.Edges.RemoveAt(0);
                return GetPossibleEdges_ValleyCorner_1(vertex);
            }
            else if (edge1 == null)
            {
                vertex.Edges.RemoveAt(1);
                return GetPossibleEdges_ValleyCorner_1(vertex);
            }

            ASV2Angle betweenAngle = edge0.AngleBetween(edge1);

            if (edge0.LineType == RoofWireLineType.Edge &&
                edge1.LineType == RoofWireLineType.Edge &&
                betweenAngle == ASV2Angle.Ninety)
            {
                // Two Edges at a right angle need a Valley 135 degrees from each. With the merge,
                // only directions that satisfy both edges remain. Compare HipCorner_2, which asks
                // for 45 degrees instead.
                List<ASV2Edge> edge0Poss = GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.Valley);
                List<ASV2Edge> edge1Poss = GetEdgesAtAngle(edge1, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.Valley);

                return GetMergedEdges(edge0Poss, edge1Poss);
            }

            if (((edge0.LineType == RoofWireLineType.Edge &&
                    edge1.LineType == RoofWireLineType.Valley) ||
                (edge0.LineType == RoofWireLineType.Valley &&
                    edge1.LineType == RoofWireLineType.Edge)) &&
                (betweenAngle == ASV2Angle.OneThirtyFive))
            {
                ASV2Edge perimeterEdge = (edge0.LineType == RoofWireLineType.Edge ? edge0 : edge1);
                ASV2Edge valleyEdge = (edge0.LineType == RoofWireLineType.Edge ? edge1 : edge0);

                // An Edge with a Valley at 135: the second Edge must be 90 from the first Edge and
                // 135 from the valley, and the merge picks out the direction that meets both.
                List<ASV2Edge> edge0Poss = GetEdgesAtAngle(perimeterEdge, vertex.Point, ASV2Angle.Ninety, RoofWireLineType.Edge);
                List<ASV2Edge> edge1Poss = GetEdgesAtAngle(valleyEdge, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.Edge);

                return GetMergedEdges(edge0Poss, edge1Poss);
            }

            return new List<ASV2Edge>();
        }

        /// <summary>
        /// Returns the possible edges for a ValleyInsetTop vertex (1 or 2 edges).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_ValleyInsetTop(ASV2Vertex vertex)
        {
            // 1 edge special case.
            if (vertex.Edges.Count == 1)
            {
                return GetPossibleEdges_ValleyInsetTop_1(vertex);
            }

            // 2 edge special case.
            if (vertex.Edges.Count == 2)
            {
                return GetPossibleEdges_ValleyInsetTop_2(vertex);
            }

            return new List<ASV2Edge>();
        }

        /// <summary>
        /// Returns the possible edges for a ValleyInsetTop vertex (1 edge).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_ValleyInsetTop_1(ASV2Vertex vertex)
        {
            ASV2Edge edge0 = vertex.Edges[0];

            List<ASV2Edge> possibleEdges = new List<ASV2Edge>();

            if (edge0.LineType == RoofWireLineType.Ridge)
            {
                // A Ridge asks for a Valley at 45. A Valley asks for a Ridge at 45, or for a
                // second Valley at 90.
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.Valley));
                return possibleEdges;
            }

            if (edge0.LineType == RoofWireLineType.Valley)
            {
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.Ridge));
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.Ninety, RoofWireLineType.Valley));
                return possibleEdges;
            }

            return possibleEdges;
        }

        /// <summary>
        /// Returns the possible edges for a ValleyInsetTop vertex (2 edges).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_ValleyInsetTop_2(ASV2Vertex vertex)
        {
            ASV2Edge edge0 = vertex.Edges[0];
            ASV2Edge edge1 = vertex.Edges[1];
            // One of the ends of the edge may be null.
            if (edge0 == null)
            {
                vertex.Edges.RemoveAt(0);
                return GetPossibleEdges_ValleyInsetTop_1(vertex);
            }
            else if (edge1 == null)
            {
                vertex.Edges.RemoveAt(1);
                return GetPossibleEdges_ValleyInsetTop_1(vertex);
            }

            ASV2Angle betweenAngle = edge0.AngleBetween(edge1);

            if (edge0.LineType == RoofWireLineType.Valley &&
                edge1.LineType == RoofWireLineType.Valley &&
                betweenAngle == ASV2Angle.Ninety)
            {
                // Two Valleys at 90 need a Ridge 45 degrees from each. Example: valleys toward
                // (1,0) and (0,1) give {(1,1), (1,-1)} and {(1,1), (-1,1)}, and the merge leaves
                // (1,1).
                List<ASV2Edge> edge0Poss = GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.Ridge);
                List<ASV2Edge> edge1Poss = GetEdgesAtAngle(edge1, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.Ridge);

                return GetMergedEdges(edge0Poss, edge1Poss);
            }

            if (((edge0.LineType == RoofWireLineType.Valley &&
                    edge1.LineType == RoofWireLineType.Ridge) ||
                (edge0.LineType == RoofWireLineType.Ridge &&
                    edge1.LineType == RoofWireLineType.Valley)) &&
                (betweenAngle == ASV2Angle.FortyFive))
            {
                ASV2Edge ridgeEdge = (edge0.LineType == RoofWireLineType.Ridge ? edge0 : edge1);
                ASV2Edge valleyEdge = (edge0.LineType == RoofWireLineType.Ridge ? edge1 : edge0);

                // A Ridge with a Valley at 45 needs the second Valley. It must be 45 from the
                // ridge and 90 from the existing valley.
                List<ASV2Edge> edge0Poss = GetEdgesAtAngle(ridgeEdge, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.Valley);
                List<ASV2Edge> edge1Poss = GetEdgesAtAngle(valleyEdge, vertex.Point, ASV2Angle.Ninety, RoofWireLineType.Valley);

                return GetMergedEdges(edge0Poss, edge1Poss);
            }

            return new List<ASV2Edge>();
        }

        /// <summary>
        /// Returns the possible edges for a ValleyTopHipBottom vertex (1 or 2 edges).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_ValleyTopHipBottom(ASV2Vertex vertex)
        {
            // 1 edge special case.
            if (vertex.Edges.Count == 1)
            {
                return GetPossibleEdges_ValleyTopHipBottom_1(vertex);
            }

            // 2 edge special case.
            if (vertex.Edges.Count == 2)
            {
                return GetPossibleEdges_ValleyTopHipBottom_2(vertex);
            }

            return new List<ASV2Edge>();
        }

        /// <summary>
        /// Returns the possible edges for a ValleyTopHipBottom vertex (1 edge).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_ValleyTopHipBottom_1(ASV2Vertex vertex)
        {
            ASV2Edge edge0 = vertex.Edges[0];

            List<ASV2Edge> possibleEdges = new List<ASV2Edge>();

            if (edge0.LineType == RoofWireLineType.Ridge)
            {
                // Each lone type asks for the other two: a Ridge wants a HipRidge at 135 or a
                // Valley at 45; a HipRidge wants a Ridge at 135 or a Valley at 90; a Valley wants
                // a Ridge at 45 or a HipRidge at 90.
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.HipRidge));
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.Valley));
                return possibleEdges;
            }

            if (edge0.LineType == RoofWireLineType.HipRidge)
            {
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.Ridge));
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.Ninety, RoofWireLineType.Valley));
                return possibleEdges;
            }

            if (edge0.LineType == RoofWireLineType.Valley)
            {
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.Ridge));
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.Ninety, RoofWireLineType.HipRidge));
                return possibleEdges;
            }

            return possibleEdges;
        }

        /// <summary>
        /// Returns the possible edges for a ValleyTopHipBottom vertex (2 edges).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_ValleyTopHipBottom_2(ASV2Vertex vertex)
        {
            ASV2Edge edge0 = vertex.Edges[0];
            ASV2Edge edge1 = vertex.Edges[1];
            // One of the ends of the edge may be null.
            if (edge0 == null)
            {
                vertex.Edges.RemoveAt(0);
                return GetPossibleEdges_ValleyTopHipBottom_1(vertex);
            }
            else if (edge1 == null)
            {
                vertex.Edges.RemoveAt(1);
                return GetPossibleEdges_ValleyTopHipBottom_1(vertex);
            }

            ASV2Angle betweenAngle = edge0.AngleBetween(edge1);

            if (((edge0.LineType == RoofWireLineType.Ridge &&
                    edge1.LineType == RoofWireLineType.HipRidge) ||
                (edge0.LineType == RoofWireLineType.HipRidge &&
                    edge1.LineType == RoofWireLineType.Ridge)) &&
                betweenAngle == ASV2Angle.OneThirtyFive)
            {
                ASV2Edge ridgeEdge = (edge0.LineType == RoofWireLineType.Ridge ? edge0 : edge1);
                ASV2Edge hipEdge = (edge0.LineType == RoofWireLineType.Ridge ? edge1 : edge0);

                // Each of the three branches has two of Ridge, HipRidge and Valley and merges
                // candidates for the third, using the same angles as the one-edge rules. Here a
                // Ridge and a HipRidge at 135 need a Valley 45 from the ridge and 90 from the hip.
                List<ASV2Edge> edge0Poss = GetEdgesAtAngle(ridgeEdge, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.Valley);
                List<ASV2Edge> edge1Poss = GetEdgesAtAngle(hipEdge, vertex.Point, ASV2Angle.Ninety, RoofWireLineType.Valley);

                return GetMergedEdges(edge0Poss, edge1Poss);
            }

            if (((edge0.LineType == RoofWireLineType.Ridge &&
                    edge1.LineType == RoofWireLineType.Valley) ||
                (edge0.LineType == RoofWireLineType.Valley &&
                    edge1.LineType == RoofWireLineType.Ridge)) &&
                    betweenAngle == ASV2Angle.FortyFive)

            {
                ASV2Edge ridgeEdge = (edge0.LineType == RoofWireLineType.Ridge ? edge0 : edge1);
                ASV2Edge valleyEdge = (edge0.LineType == RoofWireLineType.Ridge ? edge1 : edge0);

                // A Ridge and a Valley at 45 need a HipRidge 135 from the ridge and 90 from the
                // valley.
                List<ASV2Edge> edge0Poss = GetEdgesAtAngle(ridgeEdge, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.HipRidge);
                List<ASV2Edge> edge1Poss = GetEdgesAtAngle(valleyEdge, vertex.Point, ASV2Angle.Ninety, RoofWireLineType.HipRidge);

                return GetMergedEdges(edge0Poss, edge1Poss);
            }

            if (((edge0.LineType == RoofWireLineType.HipRidge &&
                    edge1.LineType == RoofWireLineType.Valley) ||
                (edge0.LineType == RoofWireLineType.Valley &&
                    edge1.LineType == RoofWireLineType.HipRidge)) &&
                    betweenAngle == ASV2Angle.Ninety)

            {
                ASV2Edge hipEdge = (edge0.LineType == RoofWireLineType.HipRidge ? edge0 : edge1);
                ASV2Edge valleyEdge = (edge0.LineType == RoofWireLineType.HipRidge ? edge1 : edge0);

                // A HipRidge and a Valley at 90 need a Ridge 135 from the hip and 45 from the
                // valley.
                List<ASV2Edge> edge0Poss = GetEdgesAtAngle(hipEdge, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.Ridge);
                List<ASV2Edge> edge1Poss = GetEdgesAtAngle(valleyEdge, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.Ridge);

                return GetMergedEdges(edge0Poss, edge1Poss);
            }

            return new List<ASV2Edge>();
        }

        /// <summary>
        /// Returns the possible edges for a HipUnderPerimeter vertex (1 or 2 edges).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_HipUnderPerimeter(ASV2Vertex vertex)
        {
            // 1 edge special case.
            if (vertex.Edges.Count == 1)
            {
                return GetPossibleEdges_HipUnderPerimeter_1(vertex);
            }

            // 2 edge special case.
            if (vertex.Edges.Count == 2)
            {
                return GetPossibleEdges_HipUnderPerimeter_2(vertex);
            }

            return new List<ASV2Edge>();
        }

        /// <summary>
        /// Returns the possible edges for a HipUnderPerimeter vertex (1 edge).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_HipUnderPerimeter_1(ASV2Vertex vertex)
        {
            ASV2Edge edge0 = vertex.Edges[0];

            List<ASV2Edge> possibleEdges = new List<ASV2Edge>();

            if (edge0.LineType == RoofWireLineType.Edge)
            {
                // A lone Edge may continue straight, or have a HipRidge drop away on either
                // diagonal (45 or 135). A lone HipRidge asks for an Edge on either diagonal.
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneEighty, RoofWireLineType.Edge));
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.HipRidge));
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.HipRidge));
                return possibleEdges;
            }

            if (edge0.LineType == RoofWireLineType.HipRidge)
            {
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.Edge));
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.Edge));
                return possibleEdges;
            }

            return possibleEdges;
        }

        /// <summary>
        /// Returns the possible edges for a HipUnderPerimeter vertex (2 edges).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_HipUnderPerimeter_2(ASV2Vertex vertex)
        {
            ASV2Edge edge0 = vertex.Edges[0];
            ASV2Edge edge1 = vertex.Edges[1];
            // One of the ends of the edge may be null.
            if (edge0 == null)
            {
                vertex.Edges.RemoveAt(0);
                return GetPossibleEdges_HipUnderPerimeter_1(vertex);
            }
            else if (edge1 == null)
            {
                vertex.Edges.RemoveAt(1);
                return GetPossibleEdges_HipUnderPerimeter_1(vertex);
            }

            ASV2Angle betweenAngle = edge0.AngleBetween(edge1);
            List<ASV2Edge> possibleEdges = new List<ASV2Edge>();

            if (edge0.LineType == RoofWireLineType.Edge &&
                edge1.LineType == RoofWireLineType.Edge &&
                betweenAngle == ASV2Angle.OneEighty)
            {
                // Two collinear Edges accept a HipRidge on either diagonal, measured from edge0
                // only, since edge1 lies on the same line.
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.HipRidge));
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.HipRidge));
                return possibleEdges;
            }

            if (((edge0.LineType == RoofWireLineType.Edge &&
                    edge1.LineType == RoofWireLineType.HipRidge) ||
                (edge0.LineType == RoofWireLineType.HipRidge &&
                    edge1.LineType == RoofWireLineType.Edge)) &&
                ((betweenAngle == ASV2Angle.FortyFive ||
                    betweenAngle == ASV2Angle.OneThirtyFive)))
            {
                ASV2Edge perimeterEdge = (edge0.LineType == RoofWireLineType.Edge ? edge0 : edge1);
                // An Edge with a HipRidge on a diagonal only needs the Edge continued straight
                // through the vertex. Nothing is derived from the hip.
                possibleEdges.AddRange(GetEdgesAtAngle(perimeterEdge, vertex.Point, ASV2Angle.OneEighty, RoofWireLineType.Edge));
                return possibleEdges;
            }

            return possibleEdges;
        }

        /// <summary>
        /// Returns the possible edges for a BayPerimeter vertex (1 or 2 edges).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_BayPerimeter(ASV2Vertex vertex)
        {
            // 1 edge special case.
            if (vertex.Edges.Count == 1)
            {
                return GetPossibleEdges_BayPerimeter_1(vertex);
            }

            // 2 edge special case.
            if (vertex.Edges.Count == 2)
            {
                return GetPossibleEdges_BayPerimeter_2(vertex);
            }

            return new List<ASV2Edge>();
        }

        /// <summary>
        /// Returns the possible edges for a BayPerimeter vertex (1 edge).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_BayPerimeter_1(ASV2Vertex vertex)
        {
            ASV2Edge edge0 = vertex.Edges[0];

            List<ASV2Edge> possibleEdges = new List<ASV2Edge>();

            if (edge0.LineType == RoofWireLineType.Edge)
            {
                // Only Edges take part: the wall may continue straight, or bend by 45 or 135.
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneEighty, RoofWireLineType.Edge));
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.Edge));
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.Edge));
                return possibleEdges;
            }

            return possibleEdges;
        }

        /// <summary>
        /// Returns the possible edges for a BayPerimeter vertex (2 edges).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_BayPerimeter_2(ASV2Vertex vertex)
        {
            ASV2Edge edge0 = vertex.Edges[0];
            ASV2Edge edge1 = vertex.Edges[1];
            // One of the ends of the edge may be null.
            if (edge0 == null)
            {
                vertex.Edges.RemoveAt(0);
                return GetPossibleEdges_BayPerimeter_1(vertex);
            }
            else if (edge1 == null)
            {
                vertex.Edges.RemoveAt(1);
                return GetPossibleEdges_BayPerimeter_1(vertex);
            }

            ASV2Angle betweenAngle = edge0.AngleBetween(edge1);
            List<ASV2Edge> possibleEdges = new List<ASV2Edge>();

            // A bay perimeter joint is made only of Edges, so any other line type on either edge
            // ends the search with no candidates.
            if (edge0.LineType != RoofWireLineType.Edge ||
                edge1.LineType != RoofWireLineType.Edge)
            {
                return possibleEdges;
            }

            if (betweenAngle == ASV2Angle.OneEighty)
            {
                // Two collinear Edges accept a bent wall on either side at 45 or 135, measured
                // from edge0.
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.Edge));
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.Edge));
                return possibleEdges;
            }
            else if (betweenAngle == ASV2Angle.OneThirtyFive)
            {
                // Two Edges at 135 form a bent wall, and each may continue straight. Both sets are
                // added without merging because they point different ways.
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneEighty, RoofWireLineType.Edge));
                possibleEdges.AddRange(GetEdgesAtAngle(edge1, vertex.Point, ASV2Angle.OneEighty, RoofWireLineType.Edge));
                return possibleEdges;
            }
            return possibleEdges;
        }

        /// <summary>
        /// Returns the possible edges for a BayHip vertex (1 or 2 edges).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_BayHip(ASV2Vertex vertex)
        {
            // 1 edge special case.
            if (vertex.Edges.Count == 1)
            {
                return GetPossibleEdges_BayHip_1(vertex);
            }

            // 2 edge special case.
            if (vertex.Edges.Count == 2)
            {
                return GetPossibleEdges_BayHip_2(vertex);
            }

            return new List<ASV2Edge>();
        }

        /// <summary>
        /// Returns the possible edges for a BayHip vertex (1 edge).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_BayHip_1(ASV2Vertex vertex)
        {
            ASV2Edge edge0 = vertex.Edges[0];

            List<ASV2Edge> possibleEdges = new List<ASV2Edge>();

            if (edge0.LineType == RoofWireLineType.Edge)
            {
                // A lone Edge may bend by 135 into another Edge, or be met by a HipRidge at 45 or
                // 90. A lone HipRidge asks for Edges at 45 or 90.
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.Edge));
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.Ninety, RoofWireLineType.HipRidge));
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.HipRidge));
                return possibleEdges;
            }

            if (edge0.LineType == RoofWireLineType.HipRidge)
            {
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.Ninety, RoofWireLineType.Edge));
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.Edge));
                return possibleEdges;
            }

            return possibleEdges;
        }

        /// <summary>
        /// Returns the possible edges for a BayHip vertex (2 edges).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_BayHip_2(ASV2Vertex vertex)
        {
            ASV2Edge edge0 = vertex.Edges[0];
            ASV2Edge edge1 = vertex.Edges[1];
            // One of the ends of the edge may be null.
            if (edge0 == null)
            {
                vertex.Edges.RemoveAt(0);
                return GetPossibleEdges_BayHip_1(vertex);
            }
            else if (edge1 == null)
            {
                vertex.Edges.RemoveAt(1);
                return GetPossibleEdges_BayHip_1(vertex);
            }

            ASV2Angle betweenAngle = edge0.AngleBetween(edge1);
            List<ASV2Edge> possibleEdges = new List<ASV2Edge>();

            if (edge0.LineType == RoofWireLineType.Edge &&
                edge1.LineType == RoofWireLineType.Edge &&
                betweenAngle == ASV2Angle.OneThirtyFive)
            {
                // Two Edges at 135: HipRidge candidates at 45 or 90 from edge0 are kept only if
                // they are also at 45 or 90 from edge1. This is a filter rather than
                // GetMergedEdges, so a candidate may sit at 45 to one edge and 90 to the other.
                // The list is not deduped here; GetPossibleEdges does that later.
                List<ASV2Edge> edge0Poss = GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.HipRidge);
                edge0Poss.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.Ninety, RoofWireLineType.HipRidge));
                foreach (ASV2Edge edge in edge0Poss)
                {
                    if (edge.AngleBetween(edge1) == ASV2Angle.FortyFive ||
                        edge.AngleBetween(edge1) == ASV2Angle.Ninety)
                    {
                        possibleEdges.Add(edge);
                    }
                }
                return possibleEdges;
            }

            if (((edge0.LineType == RoofWireLineType.Edge &&
                    edge1.LineType == RoofWireLineType.HipRidge) ||
                (edge0.LineType == RoofWireLineType.HipRidge &&
                    edge1.LineType == RoofWireLineType.Edge)) &&
                 (betweenAngle == ASV2Angle.FortyFive ||
                    betweenAngle == ASV2Angle.Ninety))
            {
                ASV2Edge perimeterEdge = (edge0.LineType == RoofWireLineType.Edge ? edge0 : edge1);
                // hipEdge is picked by testing for HipRidge while perimeterEdge is picked by
                // testing for Edge. The condition guarantees one of each, so the two always end up
                // as different edges.
                ASV2Edge hipEdge = (edge0.LineType == RoofWireLineType.HipRidge ? edge0 : edge1);

                // Edge candidates bent 135 from the perimeter edge are kept only when they sit at
                // 45 or 90 to the hip. This mirrors the filter above with the roles of Edge and
                // HipRidge swapped.
                foreach (ASV2Edge edge in GetEdgesAtAngle(perimeterEdge, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.Edge))
                {
                    if (edge.AngleBetween(hipEdge) == ASV2Angle.FortyFive ||
                        edge.AngleBetween(hipEdge) == ASV2Angle.Ninety)
                    {
                        possibleEdges.Add(edge);
                    }
                }

                return possibleEdges;
            }

            return possibleEdges;
        }

        /// <summary>
        /// Returns the possible edges for a ValleyHipTop vertex (1, 2, or 3 edges).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_ValleyHipTop(ASV2Vertex vertex)
        {
            // 1 edge special case.
            if (vertex.Edges.Count == 1)
            {
                return GetPossibleEdges_ValleyHipTop_1(vertex);
            }

            // 2 edge special case.
            if (vertex.Edges.Count == 2)
            {
                return GetPossibleEdges_ValleyHipTop_2(vertex);
            }

            // 3 edge special case.
            if (vertex.Edges.Count == 3)
            {
                // Only this vertex type has a three-edge rule set. A four-edge vertex gets an
                // empty list here, as it does from every other helper.
                return GetPossibleEdges_ValleyHipTop_3(vertex);
            }

            return new List<ASV2Edge>();
        }

        /// <summary>
        /// Returns the possible edges for a ValleyHipTop vertex (1 edge).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_ValleyHipTop_1(ASV2Vertex vertex)
        {
            ASV2Edge edge0 = vertex.Edges[0];

            List<ASV2Edge> possibleEdges = new List<ASV2Edge>();

            if (edge0.LineType == RoofWireLineType.Ridge)
            {
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.Valley));
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.Ninety, RoofWireLineType.Ridge));
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.HipRidge));
                // The three calls can yield overlapping segments, so they are deduped here before
                // the list is returned. GetPossibleEdges dedupes again after pooling all types.
                RemoveDuplicates(possibleEdges);
                return possibleEdges;
            }

            if (edge0.LineType == RoofWireLineType.HipRidge)
            {
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.Ridge));
                // A HipRidge and a Valley may meet in a straight line (180), which is why each
                // lone type proposes the other straight through the vertex.
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneEighty, RoofWireLineType.Valley));
                RemoveDuplicates(possibleEdges);
                return possibleEdges;
            }

            if (edge0.LineType == RoofWireLineType.Valley)
            {
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.Ridge));
                possibleEdges.AddRange(GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneEighty, RoofWireLineType.HipRidge));
                RemoveDuplicates(possibleEdges);
                return possibleEdges;
            }

            return possibleEdges;
        }

        /// <summary>
        /// Returns the possible edges for a ValleyHipTop vertex (2 edges).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_ValleyHipTop_2(ASV2Vertex vertex)
        {
            ASV2Edge edge0 = vertex.Edges[0];
            ASV2Edge edge1 = vertex.Edges[1];
            // One of the ends of the edge may be null.
            if (edge0 == null)
            {
                vertex.Edges.RemoveAt(0);
                return GetPossibleEdges_ValleyHipTop_1(vertex);
            }
            else if (edge1 == null)
            {
                vertex.Edges.RemoveAt(1);
                return GetPossibleEdges_ValleyHipTop_1(vertex);
            }

            ASV2Angle betweenAngle = edge0.AngleBetween(edge1);
            List<ASV2Edge> possibleEdges = new List<ASV2Edge>();

            if (edge0.LineType == RoofWireLineType.Ridge &&
                edge1.LineType == RoofWireLineType.Ridge &&
                betweenAngle == ASV2Angle.Ninety)
            {
                // Two Ridges at 90 may meet a Valley 45 from both or a HipRidge 135 from both. The
                // two merges are appended together, so both kinds are offered. Example: ridges
                // toward (1,0) and (0,1) yield a Valley toward (1,1) and a HipRidge toward
                // (-1,-1).
                List<ASV2Edge> edge0Poss = GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.Valley);
                List<ASV2Edge> edge1Poss = GetEdgesAtAngle(edge1, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.Valley);
                possibleEdges.AddRange(GetMergedEdges(edge0Poss, edge1Poss));

                edge0Poss = GetEdgesAtAngle(edge0, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.HipRidge);
                edge1Poss = GetEdgesAtAngle(edge1, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.HipRidge);
                possibleEdges.AddRange(GetMergedEdges(edge0Poss, edge1Poss));

                return possibleEdges;
            }

            if (((edge0.LineType == RoofWireLineType.Ridge &&
                    edge1.LineType == RoofWireLineType.HipRidge) ||
                (edge0.LineType == RoofWireLineType.HipRidge &&
                    edge1.LineType == RoofWireLineType.Ridge)) &&
                    betweenAngle == ASV2Angle.OneThirtyFive)
            {
                ASV2Edge ridgeEdge = (edge0.LineType == RoofWireLineType.Ridge ? edge0 : edge1);
                ASV2Edge hipEdge = (edge0.LineType == RoofWireLineType.HipRidge ? edge0 : edge1);
                // A Ridge and a HipRidge at 135: the Valley straight through the hip is added
                // directly. The second Ridge, which must be 90 from the ridge and 135 from the
                // hip, goes through the merge.
                foreach (ASV2Edge edge in GetEdgesAtAngle(hipEdge, vertex.Point, ASV2Angle.OneEighty, RoofWireLineType.Valley))
                {
                    possibleEdges.Add(edge);
                }

                List<ASV2Edge> ridgePoss = GetEdgesAtAngle(ridgeEdge, vertex.Point, ASV2Angle.Ninety, RoofWireLineType.Ridge);
                List<ASV2Edge> hipPoss = GetEdgesAtAngle(hipEdge, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.Ridge);
                possibleEdges.AddRange(GetMergedEdges(ridgePoss, hipPoss));

                return possibleEdges;
            }

            if (((edge0.LineType == RoofWireLineType.Ridge &&
                    edge1.LineType == RoofWireLineType.Valley) ||
                (edge0.LineType == RoofWireLineType.Valley &&
                    edge1.LineType == RoofWireLineType.Ridge)) &&
                    betweenAngle == ASV2Angle.FortyFive)
            {
                ASV2Edge ridgeEdge = (edge0.LineType == RoofWireLineType.Ridge ? edge0 : edge1);
                ASV2Edge valleyEdge = (edge0.LineType == RoofWireLineType.Ridge ? edge1 : edge0);

                // The same pattern as the branch above with the hip and valley roles swapped. The
                // HipRidge continues straight through the valley, and the second Ridge must be 90
                // from the ridge and 45 from the valley.
                foreach (ASV2Edge edge in GetEdgesAtAngle(valleyEdge, vertex.Point, ASV2Angle.OneEighty, RoofWireLineType.HipRidge))
                {
                    possibleEdges.Add(edge);
                }

                List<ASV2Edge> ridgePoss = GetEdgesAtAngle(ridgeEdge, vertex.Point, ASV2Angle.Ninety, RoofWireLineType.Ridge);
                List<ASV2Edge> valleyPoss = GetEdgesAtAngle(valleyEdge, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.Ridge);
                possibleEdges.AddRange(GetMergedEdges(ridgePoss, valleyPoss));

                return possibleEdges;
            }

            if (((edge0.LineType == RoofWireLineType.HipRidge &&
                    edge1.LineType == RoofWireLineType.Valley) ||
                (edge0.LineType == RoofWireLineType.Valley &&
                    edge1.LineType == RoofWireLineType.HipRidge)) &&
                    betweenAngle == ASV2Angle.OneEighty)
            {
                ASV2Edge hipEdge = (edge0.LineType == RoofWireLineType.HipRidge ? edge0 : edge1);

                // A HipRidge and a Valley in line only lack Ridges. No merge is done, so every
                // direction at 135 from the hip is offered.
                possibleEdges.AddRange(GetEdgesAtAngle(hipEdge, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.Ridge));

                return possibleEdges;
            }

            return possibleEdges;
        }

        /// <summary>
        /// Returns the possible edges for a ValleyHipTop vertex (3 edges).
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        private static List<ASV2Edge> GetPossibleEdges_ValleyHipTop_3(ASV2Vertex vertex)
        {
            List<ASV2Edge> possibleEdges = new List<ASV2Edge>();

            ASV2Edge ridgeEdge0 = null;
            ASV2Edge ridgeEdge1 = null;

            ASV2Edge hipEdge = null;

            ASV2Edge valleyEdge = null;

            // Sort edges by line type.
            foreach (ASV2Edge edge in vertex.Edges)
            {
                // Sorting accepts up to two Ridges, one HipRidge and one Valley. A third Ridge, a
                // second hip or valley, or any other line type such as Edge ends the search with
                // an empty list.
                if (edge.LineType == RoofWireLineType.Ridge)
                {
                    if (ridgeEdge0 == null)
                        ridgeEdge0 = edge;
                    else
                    {
                        if (ridgeEdge1 != null)
                        {
                            // 3 Ridges.  We shouldn't get here.
                            return possibleEdges;
                        }
                        else
                            ridgeEdge1 = edge;
                    }
                }
                else if (edge.LineType == RoofWireLineType.HipRidge)
                {
                    if (hipEdge != null)
                    {
                        // 2 Hips.  We shouldn't get here.
                        return possibleEdges;
                    }
                    hipEdge = edge;
                }
                else if (edge.LineType == RoofWireLineType.Valley)
                {
                    if (valleyEdge != null)
                    {
                        // 2 Valleys.  We shouldn't get here.
                        return possibleEdges;
                    }
                    valleyEdge = edge;
                }
                else
                {
                    return possibleEdges;
                }
            }

            if (ridgeEdge0 == null)
            {
                return possibleEdges;
            }

            if (ridgeEdge1 == null)
            {
                if (hipEdge == null ||
                    valleyEdge == null)
                {
                    return possibleEdges;
                }

                // With one Ridge, the angles must match exactly: ridge–hip 135, ridge–valley 45,
                // hip–valley 180. The fourth edge is then a Ridge 90 from the existing ridge and
                // 135 from the hip, found by merging.
                ASV2Angle angleRH = ridgeEdge0.AngleBetween(hipEdge);
                ASV2Angle angleRV = ridgeEdge0.AngleBetween(valleyEdge);
                ASV2Angle angleHV = hipEdge.AngleBetween(valleyEdge);

                if (angleRH != ASV2Angle.OneThirtyFive ||
                    angleRV != ASV2Angle.FortyFive ||
                    angleHV != ASV2Angle.OneEighty)
                {
                    return possibleEdges;
                }

                List<ASV2Edge> ridgePoss = GetEdgesAtAngle(ridgeEdge0, vertex.Point, ASV2Angle.Ninety, RoofWireLineType.Ridge);
                List<ASV2Edge> hipPoss = GetEdgesAtAngle(hipEdge, vertex.Point, ASV2Angle.OneThirtyFive, RoofWireLineType.Ridge);
                possibleEdges.AddRange(GetMergedEdges(ridgePoss, hipPoss));
                return possibleEdges;
            }

            if (hipEdge == null)
            {
                if (valleyEdge == null)
                {
                    return possibleEdges;
                }

                // Two Ridges and a Valley must be laid out with the ridges at 90 and the valley 45
                // from each. The missing HipRidge then continues straight on from the valley.
                ASV2Angle angleR0R1 = ridgeEdge0.AngleBetween(ridgeEdge1);
                ASV2Angle angleR0V = ridgeEdge0.AngleBetween(valleyEdge);
                ASV2Angle angleR1V = ridgeEdge1.AngleBetween(valleyEdge);

                if (angleR0R1 != ASV2Angle.Ninety ||
                    angleR0V != ASV2Angle.FortyFive ||
                    angleR1V != ASV2Angle.FortyFive)
                {
                    return possibleEdges;
                }

                possibleEdges.AddRange(GetEdgesAtAngle(valleyEdge, vertex.Point, ASV2Angle.OneEighty, RoofWireLineType.HipRidge));
                return possibleEdges;
            }

            if (valleyEdge == null)
            {
                // Two Ridges and a HipRidge must be laid out with the ridges at 90 and the hip 135
                // from each. The missing Valley then continues straight on from the hip.
                ASV2Angle angleR0R1 = ridgeEdge0.AngleBetween(ridgeEdge1);
                ASV2Angle angleR0H = ridgeEdge0.AngleBetween(hipEdge);
                ASV2Angle angleR1H = ridgeEdge1.AngleBetween(hipEdge);

                if (angleR0R1 != ASV2Angle.Ninety ||
                    angleR0H != ASV2Angle.OneThirtyFive ||
                    angleR1H != ASV2Angle.OneThirtyFive)
                {
                    return possibleEdges;
                }

                possibleEdges.AddRange(GetEdgesAtAngle(hipEdge, vertex.Point, ASV2Angle.OneEighty, RoofWireLineType.Valley));
                return possibleEdges;
            }

            return possibleEdges;
        }

        /// <summary>
        /// Resolves one untyped edge by trying it as Edge, HipRidge, Ridge and Valley in turn. It
        /// pools what GetPossibleEdges proposes for each trial, then restores None.
        /// </summary>
        private static List<ASV2Edge> GetPossibleEdges_Unknown(ASV2Vertex vertex)
        {
            if (vertex == null)
                return new List<ASV2Edge>(); 

            // The counter has already been raised by the calling GetPossibleEdges. With one None
            // edge the first check reads 1, and a second None edge met in a trial reads 2. A third
            // reads 3 and returns empty, so the trials for the second edge propose nothing while
            // the third stays None.
            if (_recursionLevel >= 3)
            {
                return new List<ASV2Edge>();
            }

            List<ASV2Edge> edges = vertex.Edges;
            if (edges == null)
                return new List<ASV2Edge>(); 

            // First throws if no edge matches. GetPossibleEdges calls this only after finding a
            // None edge among vertex.Edges.
            ASV2Edge unknownEdge = edges.First(e => e != null && e.LineType == RoofWireLineType.None);
            
            List<ASV2Edge> edgePossibilities = new List<ASV2Edge>();

            // The vertex's own edge is overwritten for each trial, so the recursive
            // GetPossibleEdges sees a typed edge and uses the ordinary per-type helpers. The order
            // of the four trials decides which duplicate object RemoveDuplicates keeps.
            unknownEdge.LineType = RoofWireLineType.Edge;
            edgePossibilities.AddRange(GetPossibleEdges(vertex));
            unknownEdge.LineType = RoofWireLineType.HipRidge;
            edgePossibilities.AddRange(GetPossibleEdges(vertex));
            unknownEdge.LineType = RoofWireLineType.Ridge;
            edgePossibilities.AddRange(GetPossibleEdges(vertex));
            unknownEdge.LineType = RoofWireLineType.Valley;
            edgePossibilities.AddRange(GetPossibleEdges(vertex));
         
            // Restoring None leaves the edge as it was found. If a recursive call throws, this
            // line is not reached and the edge keeps the type of the trial that was running.
            unknownEdge.LineType = RoofWireLineType.None; 

            // Deduplicating across the four trials merges them. A segment offered as Ridge in one
            // trial and as Valley in another comes back once, typed None, while a segment every
            // trial offers with the same type keeps that type.
            RemoveDuplicates(edgePossibilities); 

            foreach (ASV2Edge edge in edgePossibilities)
            {
                // The recursive calls already set StartVertex on their own results. This pass
                // covers the pooled list that goes back through GetPossibleEdges to its caller.
                edge.StartVertex = vertex; 
            }

            return edgePossibilities; 
        }
    }
}
