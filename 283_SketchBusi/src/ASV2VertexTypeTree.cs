/*
 * Classifies the vertex where a set of roof wire edges meet, returning one ASV2VertexType and a
 * list of types that further edges could still turn it into. GetVertexType first drops null
 * entries. It then takes edges off the front of the list one at a time, switching on each LineType
 * into a method named for the line types gathered so far, with the arguments ordered perimeter,
 * flat ridge, hip ridge, valley. Once no edges remain, the pairwise AngleBetween results choose
 * the type. Vertices with two ridges, a hip and a valley are collected and passed to
 * GetVertexType_ValleyHipTop. Edges whose LineType is None go to GetVertexType_Unknown, which
 * tries each concrete line type on the edge in turn and merges the outcomes; the static
 * _recursionLevel, shared by every call, limits how deeply those trials nest.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Busi
{
    /// <summary>
    /// All members are static, and apart from _recursionLevel the methods keep no state between
    /// calls; the remaining edges are passed down as new sub-lists.
    /// </summary>
    public static class ASV2VertexTypeTree
    {
        /// <summary>
        /// Counts how many GetVertexType_Unknown trials are currently nested. GetVertexType raises
        /// it before such a trial and lowers it afterwards, and GetVertexType_Unknown stops at 3.
        /// Because it is static, one counter is shared by every caller of the class.
        /// </summary>
        private static int _recursionLevel;

        /// <summary>
        /// Returns one of three kinds of result: a definite type; Unknown, meaning still ambiguous,
        /// with the candidates in possibleVertexTypes; or Invalid, meaning no recognised
        /// combination, with an empty list. The caller's edges list is modified: null entries are
        /// removed from it, and while an edge of type None is being tried, its LineType is changed
        /// and later set back to None.
        /// </summary>
        public static ASV2VertexType GetVertexType(List<ASV2Edge> edges, out List<ASV2VertexType> possibleVertexTypes)
        {
            // With no edges nothing is ruled out, so every type the tree can name is offered as a
            // candidate and the result is Unknown. A null list is handled the same way as an empty
            // one.
            if (edges == null || edges.Count == 0)
            {
                possibleVertexTypes = new List<ASV2VertexType>
                {
                    ASV2VertexType.DutchHip, ASV2VertexType.GableCorner, ASV2VertexType.ValleyInsetCorner, ASV2VertexType.GableCornerInside, ASV2VertexType.GableTop, ASV2VertexType.GableValleyCorner, ASV2VertexType.HipCorner, ASV2VertexType.HipTop, ASV2VertexType.PerimeterCorner, ASV2VertexType.ValleyCorner, ASV2VertexType.ValleyInsetTop, ASV2VertexType.ValleyTopHipBottom, ASV2VertexType.HipUnderPerimeter, ASV2VertexType.BayPerimeter, ASV2VertexType.BayHip, ASV2VertexType.ValleyHipTop
                };
                return ASV2VertexType.Unknown;
            }
            // Removes null entries in place. Stepping i back after RemoveAt makes the loop re-read
            // the element that slid into the freed slot, so two nulls in a row are both dropped.
            for (int i = 0; i < edges.Count; i++)
            {
                if (edges[i] == null)
                {
                    edges.RemoveAt(i);
                    i--;
                }
            }
            // Any edge without a known line type sends the whole list to trial classification, so
            // the switch below runs only when every edge has a concrete LineType.
            bool anyUnknowns = edges.Any(e => e != null && e.LineType == RoofWireLineType.None);
            if (anyUnknowns)
            {
                // The counter is raised around the trial so that nested trials, caused by further
                // None edges, can tell how deep they are. It is lowered once the call returns.
                _recursionLevel++;
                ASV2VertexType vertexType = GetVertexType_Unknown(edges, out possibleVertexTypes);
                _recursionLevel--;
                return vertexType;
            }
            // The first edge picks the branch, and the rest of the list is passed on as a new list
            // from GetRange, so deeper methods can append to it without touching the caller's
            // list. For example, [Ridge, Edge, Edge] goes to GetVertexType_FlatRidge with [Edge,
            // Edge].
            switch (edges[0].LineType)
            {
                case RoofWireLineType.Edge:
                    return GetVertexType_Perimeter(edges[0], edges.GetRange(1, edges.Count - 1), out possibleVertexTypes);
                case RoofWireLineType.Ridge:
                    return GetVertexType_FlatRidge(edges[0], edges.GetRange(1, edges.Count - 1), out possibleVertexTypes);
                case RoofWireLineType.HipRidge:
                    return GetVertexType_HipRidge(edges[0], edges.GetRange(1, edges.Count - 1), out possibleVertexTypes);
                case RoofWireLineType.Valley:
                    return GetVertexType_Valley(edges[0], edges.GetRange(1, edges.Count - 1), out possibleVertexTypes);
                default:
                    // Only line types other than the four named above reach this case, because
                    // None was handled before the switch.
                    possibleVertexTypes = new List<ASV2VertexType>();
                    return ASV2VertexType.Invalid;
            }
        }

        /// <summary>
        /// Handles a vertex whose first edge is a perimeter. The next edge's type chooses the pair
        /// method, and the perimeter stays the first argument because perimeter comes first in the
        /// parameter order every pair method uses.
        /// </summary>
        private static ASV2VertexType GetVertexType_Perimeter(ASV2Edge perim, List<ASV2Edge> others, out List<ASV2VertexType> possibleVertexTypes)
        {
            if (others.Count > 0)
            {
                switch (others[0].LineType)
                {
                    case RoofWireLineType.Edge:
                        return GetVertexType_Perimeter_Perimeter(perim, others[0], others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    case RoofWireLineType.Ridge:
                        return GetVertexType_Perimeter_FlatRidge(perim, others[0], others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    case RoofWireLineType.HipRidge:
                        return GetVertexType_Perimeter_HipRidge(perim, others[0], others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    case RoofWireLineType.Valley:
                        return GetVertexType_Perimeter_Valley(perim, others[0], others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    default:
                        possibleVertexTypes = new List<ASV2VertexType>();
                        return ASV2VertexType.Invalid;
                }
            }
            // A single perimeter edge gives Unknown. The list leaves out HipTop, ValleyInsetTop,
            // ValleyTopHipBottom and ValleyHipTop, which the methods below reach only through
            // combinations with no perimeter edge.
            possibleVertexTypes = new List<ASV2VertexType> { ASV2VertexType.DutchHip, ASV2VertexType.GableCorner, ASV2VertexType.ValleyInsetCorner, ASV2VertexType.GableCornerInside, ASV2VertexType.GableTop, ASV2VertexType.GableValleyCorner, ASV2VertexType.HipCorner, ASV2VertexType.PerimeterCorner, ASV2VertexType.ValleyCorner, ASV2VertexType.HipUnderPerimeter, ASV2VertexType.BayPerimeter, ASV2VertexType.BayHip };
            return ASV2VertexType.Unknown;
        }

        /// <summary>
        /// Handles a flat ridge seen first. A following perimeter is moved in front, because
        /// GetVertexType_Perimeter_FlatRidge takes the perimeter first; another ridge, a hip or a
        /// valley keeps the ridge first.
        /// </summary>
        private static ASV2VertexType GetVertexType_FlatRidge(ASV2Edge flatRidge, List<ASV2Edge> others, out List<ASV2VertexType> possibleVertexTypes)
        {
            if (others.Count > 0)
            {
                switch (others[0].LineType)
                {
                    case RoofWireLineType.Edge:
                        return GetVertexType_Perimeter_FlatRidge(others[0], flatRidge, others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    case RoofWireLineType.Ridge:
                        return GetVertexType_FlatRidge_FlatRidge(flatRidge, others[0], others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    case RoofWireLineType.HipRidge:
                        return GetVertexType_FlatRidge_HipRidge(flatRidge, others[0], others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    case RoofWireLineType.Valley:
                        return GetVertexType_FlatRidge_Valley(flatRidge, others[0], others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    default:
                        possibleVertexTypes = new List<ASV2VertexType>();
                        return ASV2VertexType.Invalid;
                }
            }
            // A lone flat ridge gives Unknown with the six types whose matching methods below
            // involve a ridge edge.
            possibleVertexTypes = new List<ASV2VertexType> { ASV2VertexType.GableCornerInside, ASV2VertexType.GableTop, ASV2VertexType.HipTop, ASV2VertexType.ValleyInsetTop, ASV2VertexType.ValleyTopHipBottom, ASV2VertexType.ValleyHipTop };
            return ASV2VertexType.Unknown;
        }

        /// <summary>
        /// Handles a hip ridge seen first. A following perimeter or flat ridge is passed ahead of
        /// the hip to keep the perimeter, ridge, hip, valley order; a second hip or a valley comes
        /// after it.
        /// </summary>
        private static ASV2VertexType GetVertexType_HipRidge(ASV2Edge hipRidge, List<ASV2Edge> others, out List<ASV2VertexType> possibleVertexTypes)
        {
            if (others.Count > 0)
            {
                switch (others[0].LineType)
                {
                    case RoofWireLineType.Edge:
                        return GetVertexType_Perimeter_HipRidge(others[0], hipRidge, others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    case RoofWireLineType.Ridge:
                        return GetVertexType_FlatRidge_HipRidge(others[0], hipRidge, others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    case RoofWireLineType.HipRidge:
                        return GetVertexType_HipRidge_HipRidge(hipRidge, others[0], others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    case RoofWireLineType.Valley:
                        return GetVertexType_HipRidge_Valley(hipRidge, others[0], others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    default:
                        possibleVertexTypes = new List<ASV2VertexType>();
                        return ASV2VertexType.Invalid;
                }
            }
            // A lone hip ridge gives Unknown with the types whose matching methods below involve a
            // hip ridge.
            possibleVertexTypes = new List<ASV2VertexType> { ASV2VertexType.DutchHip, ASV2VertexType.HipCorner, ASV2VertexType.HipTop, ASV2VertexType.ValleyTopHipBottom, ASV2VertexType.HipUnderPerimeter, ASV2VertexType.BayHip, ASV2VertexType.ValleyHipTop };
            return ASV2VertexType.Unknown;
        }

        /// <summary>
        /// Handles a valley seen first. Every other line type ranks before valley in the parameter
        /// order, so a following perimeter, ridge or hip is passed first and the valley second.
        /// </summary>
        private static ASV2VertexType GetVertexType_Valley(ASV2Edge valley, List<ASV2Edge> others, out List<ASV2VertexType> possibleVertexTypes)
        {
            if (others.Count > 0)
            {
                switch (others[0].LineType)
                {
                    case RoofWireLineType.Edge:
                        return GetVertexType_Perimeter_Valley(others[0], valley, others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    case RoofWireLineType.Ridge:
                        return GetVertexType_FlatRidge_Valley(others[0], valley, others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    case RoofWireLineType.HipRidge:
                        return GetVertexType_HipRidge_Valley(others[0], valley, others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    case RoofWireLineType.Valley:
                        return GetVertexType_Valley_Valley(valley, others[0], others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    default:
                        possibleVertexTypes = new List<ASV2VertexType>();
                        return ASV2VertexType.Invalid;
                }
            }
            // A lone valley gives Unknown with the types whose matching methods below involve a
            // valley edge.
            possibleVertexTypes = new List<ASV2VertexType> { ASV2VertexType.ValleyInsetCorner, ASV2VertexType.GableValleyCorner, ASV2VertexType.ValleyCorner, ASV2VertexType.ValleyInsetTop, ASV2VertexType.ValleyTopHipBottom, ASV2VertexType.ValleyHipTop };
            return ASV2VertexType.Unknown;
        }

        /// <summary>
        /// Handles two perimeter edges. If more edges follow, the third one's type picks a
        /// three-edge method; with exactly two, their angle decides. Here and in the sibling
        /// methods, a null edge argument gives Invalid with an empty list.
        /// </summary>
        private static ASV2VertexType GetVertexType_Perimeter_Perimeter(ASV2Edge perim1, ASV2Edge perim2, List<ASV2Edge> others, out List<ASV2VertexType> possibleVertexTypes)
        {
            if (perim1 == null || perim2 == null)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            if (others.Count > 0)
            {
                switch (others[0].LineType)
                {
                    case RoofWireLineType.Ridge:
                        return GetVertexType_Perimeter_Perimeter_FlatRidge(perim1, perim2, others[0], others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    case RoofWireLineType.HipRidge:
                        return GetVertexType_Perimeter_Perimeter_HipRidge(perim1, perim2, others[0], others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    case RoofWireLineType.Edge:
                        return GetVertexType_Perimeter_Perimeter_Perimeter(perim1, perim2, others[0], others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    case RoofWireLineType.Valley:
                        return GetVertexType_Perimeter_Perimeter_Valley(perim1, perim2, others[0], others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    default:
                        possibleVertexTypes = new List<ASV2VertexType>();
                        return ASV2VertexType.Invalid;
                }
            }
            // With only two perimeters, a right angle is returned as GableCorner but still lists
            // the corner types a third edge could turn it into. OneEighty, FortyFive and
            // OneThirtyFive cannot be settled without more edges, so they give Unknown with their
            // candidates. Any other angle is Invalid.
            ASV2Angle angle = perim1.AngleBetween(perim2);
            if (angle == ASV2Angle.Ninety)
            {
                possibleVertexTypes = new List<ASV2VertexType> { ASV2VertexType.HipCorner, ASV2VertexType.PerimeterCorner, ASV2VertexType.ValleyCorner };
                return ASV2VertexType.GableCorner;
            }
            if (angle == ASV2Angle.OneEighty)
            {
                possibleVertexTypes = new List<ASV2VertexType> { ASV2VertexType.GableTop, ASV2VertexType.GableValleyCorner, ASV2VertexType.PerimeterCorner, ASV2VertexType.HipUnderPerimeter, ASV2VertexType.BayPerimeter };
                return ASV2VertexType.Unknown;
            }
            if (angle == ASV2Angle.FortyFive)
            {
                possibleVertexTypes = new List<ASV2VertexType> { ASV2VertexType.BayPerimeter };
                return ASV2VertexType.Unknown;
            }
            if (angle == ASV2Angle.OneThirtyFive)
            {
                possibleVertexTypes = new List<ASV2VertexType> { ASV2VertexType.BayPerimeter, ASV2VertexType.BayHip };
                return ASV2VertexType.Unknown;
            }
            possibleVertexTypes = new List<ASV2VertexType>();
            return ASV2VertexType.Invalid;
        }

        /// <summary>
        /// Handles a perimeter and a flat ridge. Only another perimeter is accepted as a third
        /// edge, and it is passed second so GetVertexType_Perimeter_Perimeter_FlatRidge receives
        /// both perimeters first. Any other third edge type is Invalid.
        /// </summary>
        private static ASV2VertexType GetVertexType_Perimeter_FlatRidge(ASV2Edge perim, ASV2Edge flatRidge, List<ASV2Edge> others, out List<ASV2VertexType> possibleVertexTypes)
        {
            if (perim == null || flatRidge == null)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            if (others.Count > 0)
            {
                if (others[0].LineType == RoofWireLineType.Edge)
                {
                    return GetVertexType_Perimeter_Perimeter_FlatRidge(perim, others[0], flatRidge, others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                }
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            // With just these two edges, Ninety is returned as GableCornerInside. GableTop stays
            // open because a second perimeter at OneEighty to the first, with the ridge at Ninety
            // to both, gives GableTop in GetVertexType_Perimeter_Perimeter_FlatRidge.
            ASV2Angle angle = perim.AngleBetween(flatRidge);
            if (angle == ASV2Angle.Ninety)
            {
                possibleVertexTypes = new List<ASV2VertexType> { ASV2VertexType.GableTop };
                return ASV2VertexType.GableCornerInside;
            }
            possibleVertexTypes = new List<ASV2VertexType>();
            return ASV2VertexType.Invalid;
        }

        /// <summary>
        /// Handles a perimeter and a hip ridge. As with the flat ridge, only a second perimeter may
        /// follow, and it is passed second.
        /// </summary>
        private static ASV2VertexType GetVertexType_Perimeter_HipRidge(ASV2Edge perim, ASV2Edge hipRidge, List<ASV2Edge> others, out List<ASV2VertexType> possibleVertexTypes)
        {
            if (perim == null || hipRidge == null)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            if (others.Count > 0)
            {
                if (others[0].LineType == RoofWireLineType.Edge)
                {
                    return GetVertexType_Perimeter_Perimeter_HipRidge(perim, others[0], hipRidge, others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                }
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            // Ninety leaves only BayHip. FortyFive leaves HipCorner, HipUnderPerimeter or BayHip.
            // OneThirtyFive is returned as DutchHip, with HipUnderPerimeter still open. Other
            // angles are Invalid. Each candidate has a pattern in
            // GetVertexType_Perimeter_Perimeter_HipRidge that contains this pair's angle.
            ASV2Angle angle = perim.AngleBetween(hipRidge);
            if (angle == ASV2Angle.Ninety)
            {
                possibleVertexTypes = new List<ASV2VertexType> { ASV2VertexType.BayHip };
                return ASV2VertexType.Unknown;
            }
            if (angle == ASV2Angle.FortyFive)
            {
                possibleVertexTypes = new List<ASV2VertexType> { ASV2VertexType.HipCorner, ASV2VertexType.HipUnderPerimeter, ASV2VertexType.BayHip };
                return ASV2VertexType.Unknown;
            }
            if (angle == ASV2Angle.OneThirtyFive)
            {
                possibleVertexTypes = new List<ASV2VertexType> { ASV2VertexType.HipUnderPerimeter };
                return ASV2VertexType.DutchHip;
            }
            possibleVertexTypes = new List<ASV2VertexType>();
            return ASV2VertexType.Invalid;
        }

        /// <summary>
        /// Handles a perimeter and a valley. Only a second perimeter is accepted as a third edge,
        /// and it is passed second.
        /// </summary>
        private static ASV2VertexType GetVertexType_Perimeter_Valley(ASV2Edge perim, ASV2Edge valley, List<ASV2Edge> others, out List<ASV2VertexType> possibleVertexTypes)
        {
            if (perim == null || valley == null)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            if (others.Count > 0)
            {
                if (others[0].LineType == RoofWireLineType.Edge)
                {
                    return GetVertexType_Perimeter_Perimeter_Valley(perim, others[0], valley, others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                }
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            // FortyFive can only become GableValleyCorner. OneThirtyFive is returned as
            // ValleyInsetCorner, with GableValleyCorner and ValleyCorner still open; those are the
            // two patterns in GetVertexType_Perimeter_Perimeter_Valley that contain a
            // OneThirtyFive perimeter-to-valley angle.
            ASV2Angle angle = perim.AngleBetween(valley);
            if (angle == ASV2Angle.FortyFive)
            {
                possibleVertexTypes = new List<ASV2VertexType> { ASV2VertexType.GableValleyCorner };
                return ASV2VertexType.Unknown;
            }
            if (angle == ASV2Angle.OneThirtyFive)
            {
                possibleVertexTypes = new List<ASV2VertexType> { ASV2VertexType.GableValleyCorner, ASV2VertexType.ValleyCorner };
                return ASV2VertexType.ValleyInsetCorner;
            }
            possibleVertexTypes = new List<ASV2VertexType>();
            return ASV2VertexType.Invalid;
        }

        /// <summary>
        /// Handles two flat ridges. A third edge may only be a hip or a valley, and each leads to a
        /// three-edge method that keeps the ridges first.
        /// </summary>
        private static ASV2VertexType GetVertexType_FlatRidge_FlatRidge(ASV2Edge flatRidge1, ASV2Edge flatRidge2, List<ASV2Edge> others, out List<ASV2VertexType> possibleVertexTypes)
        {
            if (flatRidge1 == null || flatRidge2 == null)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            if (others.Count > 0)
            {
                switch (others[0].LineType)
                {
                    case RoofWireLineType.HipRidge:
                        return GetVertexType_FlatRidge_FlatRidge_HipRidge(flatRidge1, flatRidge2, others[0], others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    case RoofWireLineType.Valley:
                        return GetVertexType_FlatRidge_FlatRidge_Valley(flatRidge1, flatRidge2, others[0], others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    default:
                        possibleVertexTypes = new List<ASV2VertexType>();
                        return ASV2VertexType.Invalid;
                }
            }
            // Two ridges at Ninety are part of a ValleyHipTop, which also needs a hip and a
            // valley. Any other angle is Invalid.
            if (flatRidge1.AngleBetween(flatRidge2) == ASV2Angle.Ninety)
            {
                possibleVertexTypes = new List<ASV2VertexType> { ASV2VertexType.ValleyHipTop };
                return ASV2VertexType.Unknown;
            }
            possibleVertexTypes = new List<ASV2VertexType>();
            return ASV2VertexType.Invalid;
        }

        /// <summary>
        /// Handles a flat ridge and a hip. A third edge that is a ridge is passed second so that
        /// the two ridges lead; a second hip or a valley is passed after this hip.
        /// </summary>
        private static ASV2VertexType GetVertexType_FlatRidge_HipRidge(ASV2Edge flatRidge, ASV2Edge hipRidge, List<ASV2Edge> others, out List<ASV2VertexType> possibleVertexTypes)
        {
            if (flatRidge == null || hipRidge == null)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            if (others.Count > 0)
            {
                switch (others[0].LineType)
                {
                    case RoofWireLineType.Ridge:
                        return GetVertexType_FlatRidge_FlatRidge_HipRidge(flatRidge, others[0], hipRidge, others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    case RoofWireLineType.HipRidge:
                        return GetVertexType_FlatRidge_HipRidge_HipRidge(flatRidge, hipRidge, others[0], others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    case RoofWireLineType.Valley:
                        return GetVertexType_FlatRidge_HipRidge_Valley(flatRidge, hipRidge, others[0], others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    default:
                        possibleVertexTypes = new List<ASV2VertexType>();
                        return ASV2VertexType.Invalid;
                }
            }
            // A OneThirtyFive ridge-to-hip angle fits HipTop, ValleyTopHipBottom and ValleyHipTop;
            // the pattern check for each of them requires a ridge-to-hip angle of OneThirtyFive.
            if (flatRidge.AngleBetween(hipRidge) == ASV2Angle.OneThirtyFive)
            {
                possibleVertexTypes = new List<ASV2VertexType> { ASV2VertexType.HipTop, ASV2VertexType.ValleyTopHipBottom, ASV2VertexType.ValleyHipTop };
                return ASV2VertexType.Unknown;
            }
            possibleVertexTypes = new List<ASV2VertexType>();
            return ASV2VertexType.Invalid;
        }

        /// <summary>
        /// Handles a flat ridge and a valley. A second ridge or a hip is passed before the valley;
        /// a second valley is passed after it.
        /// </summary>
        private static ASV2VertexType GetVertexType_FlatRidge_Valley(ASV2Edge flatRidge, ASV2Edge valley, List<ASV2Edge> others, out List<ASV2VertexType> possibleVertexTypes)
        {
            if (flatRidge == null || valley == null)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            if (others.Count > 0)
            {
                switch (others[0].LineType)
                {
                    case RoofWireLineType.Ridge:
                        return GetVertexType_FlatRidge_FlatRidge_Valley(flatRidge, others[0], valley, others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    case RoofWireLineType.HipRidge:
                        return GetVertexType_FlatRidge_HipRidge_Valley(flatRidge, others[0], valley, others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    case RoofWireLineType.Valley:
                        return GetVertexType_FlatRidge_Valley_Valley(flatRidge, valley, others[0], others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                    default:
                        possibleVertexTypes = new List<ASV2VertexType>();
                        return ASV2VertexType.Invalid;
                }
            }
            // A FortyFive ridge-to-valley angle fits ValleyInsetTop, ValleyTopHipBottom and
            // ValleyHipTop; the check for each of them below requires a ridge-to-valley angle of
            // FortyFive.
            if (flatRidge.AngleBetween(valley) == ASV2Angle.FortyFive)
            {
                possibleVertexTypes = new List<ASV2VertexType> { ASV2VertexType.ValleyInsetTop, ASV2VertexType.ValleyTopHipBottom, ASV2VertexType.ValleyHipTop };
                return ASV2VertexType.Unknown;
            }
            possibleVertexTypes = new List<ASV2VertexType>();
            return ASV2VertexType.Invalid;
        }

        /// <summary>
        /// Handles two hip ridges. Only a flat ridge may join them, and it is passed first to
        /// GetVertexType_FlatRidge_HipRidge_HipRidge.
        /// </summary>
        private static ASV2VertexType GetVertexType_HipRidge_HipRidge(ASV2Edge hipRidge1, ASV2Edge hipRidge2, List<ASV2Edge> others, out List<ASV2VertexType> possibleVertexTypes)
        {
            if (hipRidge1 == null || hipRidge2 == null)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            if (others.Count > 0)
            {
                if (others[0].LineType == RoofWireLineType.Ridge)
                {
                    return GetVertexType_FlatRidge_HipRidge_HipRidge(others[0], hipRidge1, hipRidge2, others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                }
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            // Two hips at Ninety leave HipTop, which also needs a ridge at OneThirtyFive to each
            // hip.
            if (hipRidge1.AngleBetween(hipRidge2) == ASV2Angle.Ninety)
            {
                possibleVertexTypes = new List<ASV2VertexType> { ASV2VertexType.HipTop };
                return ASV2VertexType.Unknown;
            }
            possibleVertexTypes = new List<ASV2VertexType>();
            return ASV2VertexType.Invalid;
        }

        /// <summary>
        /// Handles a hip ridge and a valley. Only a flat ridge may follow, and it is passed first.
        /// </summary>
        private static ASV2VertexType GetVertexType_HipRidge_Valley(ASV2Edge hipRidge, ASV2Edge valley, List<ASV2Edge> others, out List<ASV2VertexType> possibleVertexTypes)
        {
            if (hipRidge == null || valley == null)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            if (others.Count > 0)
            {
                if (others[0].LineType == RoofWireLineType.Ridge)
                {
                    return GetVertexType_FlatRidge_HipRidge_Valley(others[0], hipRidge, valley, others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                }
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            // Without a ridge the pair stays Unknown. With the hip and valley at OneEighty, only
            // ValleyHipTop fits; at Ninety, only ValleyTopHipBottom fits. Each matches the
            // hip-to-valley angle its own check requires.
            ASV2Angle angle = hipRidge.AngleBetween(valley);
            if (angle == ASV2Angle.OneEighty)
            {
                possibleVertexTypes = new List<ASV2VertexType> { ASV2VertexType.ValleyHipTop };
                return ASV2VertexType.Unknown;
            }
            if (angle == ASV2Angle.Ninety)
            {
                possibleVertexTypes = new List<ASV2VertexType> { ASV2VertexType.ValleyTopHipBottom };
                return ASV2VertexType.Unknown;
            }
            possibleVertexTypes = new List<ASV2VertexType>();
            return ASV2VertexType.Invalid;
        }

        /// <summary>
        /// Handles two valleys. Only a flat ridge may follow, and it is passed first.
        /// </summary>
        private static ASV2VertexType GetVertexType_Valley_Valley(ASV2Edge valley1, ASV2Edge valley2, List<ASV2Edge> others, out List<ASV2VertexType> possibleVertexTypes)
        {
            if (valley1 == null || valley2 == null)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            if (others.Count > 0)
            {
                if (others[0].LineType == RoofWireLineType.Ridge)
                {
                    return GetVertexType_FlatRidge_Valley_Valley(others[0], valley1, valley2, others.GetRange(1, others.Count - 1), out possibleVertexTypes);
                }
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            // Valleys at Ninety leave ValleyInsetTop, which also needs a ridge at FortyFive to
            // both.
            if (valley1.AngleBetween(valley2) == ASV2Angle.Ninety)
            {
                possibleVertexTypes = new List<ASV2VertexType> { ASV2VertexType.ValleyInsetTop };
                return ASV2VertexType.Unknown;
            }
            possibleVertexTypes = new List<ASV2VertexType>();
            return ASV2VertexType.Invalid;
        }

        /// <summary>
        /// Handles three perimeter edges; a fourth edge of any kind gives Invalid. The three
        /// pairwise angles are compared against every arrangement of the accepted patterns, because
        /// which edge is first, second or third depends on list order.
        /// </summary>
        private static ASV2VertexType GetVertexType_Perimeter_Perimeter_Perimeter(ASV2Edge perim1, ASV2Edge perim2, ASV2Edge perim3, List<ASV2Edge> others, out List<ASV2VertexType> possibleVertexTypes)
        {
            if (perim1 == null || perim2 == null || perim3 == null)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            if (others.Count > 0)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            ASV2Angle angle12 = perim1.AngleBetween(perim2);
            ASV2Angle angle13 = perim1.AngleBetween(perim3);
            ASV2Angle angle23 = perim2.AngleBetween(perim3);
            // PerimeterCorner requires two perimeters at OneEighty and the third at Ninety to
            // both, in any of the three positions. For example, angle12 = OneEighty with angle13 =
            // Ninety and angle23 = Ninety matches the first line.
            if ((angle12 == ASV2Angle.OneEighty && angle13 == ASV2Angle.Ninety && angle23 == ASV2Angle.Ninety)
                || (angle12 == ASV2Angle.Ninety && angle13 == ASV2Angle.OneEighty && angle23 == ASV2Angle.Ninety)
                || (angle12 == ASV2Angle.Ninety && angle13 == ASV2Angle.Ninety && angle23 == ASV2Angle.OneEighty))
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.PerimeterCorner;
            }
            // BayPerimeter requires one pair at OneEighty, one at OneThirtyFive and one at
            // FortyFive. All six orderings are listed: three positions for OneEighty, times two
            // orders for the other two angles.
            if ((angle12 == ASV2Angle.OneEighty && angle13 == ASV2Angle.OneThirtyFive && angle23 == ASV2Angle.FortyFive)
                || (angle12 == ASV2Angle.OneEighty && angle13 == ASV2Angle.FortyFive && angle23 == ASV2Angle.OneThirtyFive)
                || (angle12 == ASV2Angle.OneThirtyFive && angle13 == ASV2Angle.OneEighty && angle23 == ASV2Angle.FortyFive)
                || (angle12 == ASV2Angle.OneThirtyFive && angle13 == ASV2Angle.FortyFive && angle23 == ASV2Angle.OneEighty)
                || (angle12 == ASV2Angle.FortyFive && angle13 == ASV2Angle.OneThirtyFive && angle23 == ASV2Angle.OneEighty)
                || (angle12 == ASV2Angle.FortyFive && angle13 == ASV2Angle.OneEighty && angle23 == ASV2Angle.OneThirtyFive))
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.BayPerimeter;
            }
            possibleVertexTypes = new List<ASV2VertexType>();
            return ASV2VertexType.Invalid;
        }

        /// <summary>
        /// Handles two perimeters and a flat ridge; nothing more may join. Every call site passes
        /// the ridge third, so GableTop needs just one pattern: angle12 = OneEighty and angle13 =
        /// angle23 = Ninety.
        /// </summary>
        private static ASV2VertexType GetVertexType_Perimeter_Perimeter_FlatRidge(ASV2Edge perim1, ASV2Edge perim2, ASV2Edge flatRidge, List<ASV2Edge> others, out List<ASV2VertexType> possibleVertexTypes)
        {
            if (perim1 == null || perim2 == null || flatRidge == null)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            if (others.Count > 0)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            ASV2Angle angle12 = perim1.AngleBetween(perim2);
            ASV2Angle angle13 = perim1.AngleBetween(flatRidge);
            ASV2Angle angle23 = perim2.AngleBetween(flatRidge);
            if (angle12 == ASV2Angle.OneEighty && angle13 == ASV2Angle.Ninety && angle23 == ASV2Angle.Ninety)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.GableTop;
            }
            possibleVertexTypes = new List<ASV2VertexType>();
            return ASV2VertexType.Invalid;
        }

        /// <summary>
        /// Handles two perimeters and a hip ridge; nothing more may join. The hip is always the
        /// third argument, so only the two perimeters can swap, and each asymmetric pattern is
        /// listed both ways round.
        /// </summary>
        private static ASV2VertexType GetVertexType_Perimeter_Perimeter_HipRidge(ASV2Edge perim1, ASV2Edge perim2, ASV2Edge hipRidge, List<ASV2Edge> others, out List<ASV2VertexType> possibleVertexTypes)
        {
            if (perim1 == null || perim2 == null || hipRidge == null)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            if (others.Count > 0)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            ASV2Angle angle12 = perim1.AngleBetween(perim2);
            ASV2Angle angle13 = perim1.AngleBetween(hipRidge);
            ASV2Angle angle23 = perim2.AngleBetween(hipRidge);
            // HipCorner requires the perimeters at Ninety and the hip at FortyFive to each of
            // them.
            if (angle12 == ASV2Angle.Ninety && angle13 == ASV2Angle.FortyFive && angle23 == ASV2Angle.FortyFive)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.HipCorner;
            }
            // HipUnderPerimeter requires the perimeters at OneEighty, with the hip at
            // OneThirtyFive to one and FortyFive to the other, in either order.
            if (angle12 == ASV2Angle.OneEighty)
            {
                if ((angle13 == ASV2Angle.OneThirtyFive && angle23 == ASV2Angle.FortyFive)
                    || (angle13 == ASV2Angle.FortyFive && angle23 == ASV2Angle.OneThirtyFive))
                {
                    possibleVertexTypes = new List<ASV2VertexType>();
                    return ASV2VertexType.HipUnderPerimeter;
                }
            }
            // Perimeters at Ninety with the hip at FortyFive to one and OneThirtyFive to the other
            // give Unknown with an empty candidate list.
            if ((angle12 == ASV2Angle.Ninety && angle13 == ASV2Angle.FortyFive && angle23 == ASV2Angle.OneThirtyFive)
                || (angle12 == ASV2Angle.Ninety && angle13 == ASV2Angle.OneThirtyFive && angle23 == ASV2Angle.FortyFive))
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Unknown;
            }
            // BayHip requires the perimeters at OneThirtyFive, with the hip at Ninety to one and
            // FortyFive to the other, in either order.
            if ((angle12 == ASV2Angle.OneThirtyFive && angle13 == ASV2Angle.Ninety && angle23 == ASV2Angle.FortyFive)
                || (angle12 == ASV2Angle.OneThirtyFive && angle13 == ASV2Angle.FortyFive && angle23 == ASV2Angle.Ninety))
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.BayHip;
            }
            possibleVertexTypes = new List<ASV2VertexType>();
            return ASV2VertexType.Invalid;
        }

        /// <summary>
        /// Handles two perimeters and a valley, with the valley always third. GableValleyCorner
        /// requires the perimeters at OneEighty and the valley at OneThirtyFive and FortyFive.
        /// ValleyCorner requires the perimeters at Ninety and the valley at OneThirtyFive to both.
        /// </summary>
        private static ASV2VertexType GetVertexType_Perimeter_Perimeter_Valley(ASV2Edge perim1, ASV2Edge perim2, ASV2Edge valley, List<ASV2Edge> others, out List<ASV2VertexType> possibleVertexTypes)
        {
            if (perim1 == null || perim2 == null || valley == null)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            if (others.Count > 0)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            ASV2Angle angle12 = perim1.AngleBetween(perim2);
            ASV2Angle angle13 = perim1.AngleBetween(valley);
            ASV2Angle angle23 = perim2.AngleBetween(valley);
            if ((angle12 == ASV2Angle.OneEighty && angle13 == ASV2Angle.OneThirtyFive && angle23 == ASV2Angle.FortyFive)
                || (angle12 == ASV2Angle.OneEighty && angle13 == ASV2Angle.FortyFive && angle23 == ASV2Angle.OneThirtyFive))
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.GableValleyCorner;
            }
            if (angle12 == ASV2Angle.Ninety && angle13 == ASV2Angle.OneThirtyFive && angle23 == ASV2Angle.OneThirtyFive)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.ValleyCorner;
            }
            possibleVertexTypes = new List<ASV2VertexType>();
            return ASV2VertexType.Invalid;
        }

        /// <summary>
        /// Handles two ridges and a hip. If the next edge is a valley, the three known edges are
        /// appended to others, which is this call's own GetRange list, and the four-edge check
        /// takes over. GetVertexType_ValleyHipTop accepts exactly four edges only, so any fifth
        /// edge left in others gives Invalid.
        /// </summary>
        private static ASV2VertexType GetVertexType_FlatRidge_FlatRidge_HipRidge(ASV2Edge flatRidge1, ASV2Edge flatRidge2, ASV2Edge hipRidge, List<ASV2Edge> others, out List<ASV2VertexType> possibleVertexTypes)
        {
            if (flatRidge1 == null || flatRidge2 == null || hipRidge == null)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            if (others.Count > 0)
            {
                if (others[0].LineType == RoofWireLineType.Valley)
                {
                    others.Add(flatRidge1);
                    others.Add(flatRidge2);
                    others.Add(hipRidge);
                    return GetVertexType_ValleyHipTop(others, out possibleVertexTypes);
                }
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            // With only these three, ridges at Ninety and the hip at OneThirtyFive to each still
            // lack the valley that ValleyHipTop needs, so the result is Unknown with that single
            // candidate.
            ASV2Angle angle12 = flatRidge1.AngleBetween(flatRidge2);
            ASV2Angle angle13 = flatRidge1.AngleBetween(hipRidge);
            ASV2Angle angle23 = flatRidge2.AngleBetween(hipRidge);
            if (angle12 == ASV2Angle.Ninety && angle13 == ASV2Angle.OneThirtyFive && angle23 == ASV2Angle.OneThirtyFive)
            {
                possibleVertexTypes = new List<ASV2VertexType> { ASV2VertexType.ValleyHipTop };
                return ASV2VertexType.Unknown;
            }
            possibleVertexTypes = new List<ASV2VertexType>();
            return ASV2VertexType.Invalid;
        }

        /// <summary>
        /// Handles two ridges and a valley. A following hip leads to the same four-edge check as
        /// above.
        /// </summary>
        private static ASV2VertexType GetVertexType_FlatRidge_FlatRidge_Valley(ASV2Edge flatRidge1, ASV2Edge flatRidge2, ASV2Edge valley, List<ASV2Edge> others, out List<ASV2VertexType> possibleVertexTypes)
        {
            if (flatRidge1 == null || flatRidge2 == null || valley == null)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            if (others.Count > 0)
            {
                if (others[0].LineType == RoofWireLineType.HipRidge)
                {
                    others.Add(flatRidge1);
                    others.Add(flatRidge2);
                    others.Add(valley);
                    return GetVertexType_ValleyHipTop(others, out possibleVertexTypes);
                }
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            // Ridges at Ninety with the valley at FortyFive to each form a ValleyHipTop that still
            // lacks its hip.
            ASV2Angle angle12 = flatRidge1.AngleBetween(flatRidge2);
            ASV2Angle angle13 = flatRidge1.AngleBetween(valley);
            ASV2Angle angle23 = flatRidge2.AngleBetween(valley);
            if (angle12 == ASV2Angle.Ninety && angle13 == ASV2Angle.FortyFive && angle23 == ASV2Angle.FortyFive)
            {
                possibleVertexTypes = new List<ASV2VertexType> { ASV2VertexType.ValleyHipTop };
                return ASV2VertexType.Unknown;
            }
            possibleVertexTypes = new List<ASV2VertexType>();
            return ASV2VertexType.Invalid;
        }

        /// <summary>
        /// Handles a ridge and two hips; a fourth edge gives Invalid. HipTop requires the ridge at
        /// OneThirtyFive to each hip and the hips at Ninety to each other.
        /// </summary>
        private static ASV2VertexType GetVertexType_FlatRidge_HipRidge_HipRidge(ASV2Edge flatRidge, ASV2Edge hipRidge1, ASV2Edge hipRidge2, List<ASV2Edge> others, out List<ASV2VertexType> possibleVertexTypes)
        {
            if (flatRidge == null || hipRidge1 == null || hipRidge2 == null)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            if (others.Count > 0)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            ASV2Angle angle12 = flatRidge.AngleBetween(hipRidge1);
            ASV2Angle angle13 = flatRidge.AngleBetween(hipRidge2);
            ASV2Angle angle23 = hipRidge1.AngleBetween(hipRidge2);
            if (angle12 == ASV2Angle.OneThirtyFive && angle13 == ASV2Angle.OneThirtyFive && angle23 == ASV2Angle.Ninety)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.HipTop;
            }
            possibleVertexTypes = new List<ASV2VertexType>();
            return ASV2VertexType.Invalid;
        }

        /// <summary>
        /// Handles a ridge, a hip and a valley. A second ridge completes the four-edge ValleyHipTop
        /// case; the appended list then holds that ridge first, followed by these three.
        /// </summary>
        private static ASV2VertexType GetVertexType_FlatRidge_HipRidge_Valley(ASV2Edge flatRidge, ASV2Edge hipRidge, ASV2Edge valley, List<ASV2Edge> others, out List<ASV2VertexType> possibleVertexTypes)
        {
            if (flatRidge == null || hipRidge == null || valley == null)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            if (others.Count > 0)
            {
                if (others[0].LineType == RoofWireLineType.Ridge)
                {
                    others.Add(flatRidge);
                    others.Add(hipRidge);
                    others.Add(valley);
                    return GetVertexType_ValleyHipTop(others, out possibleVertexTypes);
                }
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            // ValleyTopHipBottom requires ridge-to-hip OneThirtyFive, ridge-to-valley FortyFive
            // and hip-to-valley Ninety. With hip and valley at OneEighty, either order of the two
            // ridge angles is accepted, and the vertex is Unknown until a second ridge arrives.
            ASV2Angle angle12 = flatRidge.AngleBetween(hipRidge);
            ASV2Angle angle13 = flatRidge.AngleBetween(valley);
            ASV2Angle angle23 = hipRidge.AngleBetween(valley);
            if (angle12 == ASV2Angle.OneThirtyFive && angle13 == ASV2Angle.FortyFive && angle23 == ASV2Angle.Ninety)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.ValleyTopHipBottom;
            }
            if ((angle12 == ASV2Angle.OneThirtyFive && angle13 == ASV2Angle.FortyFive && angle23 == ASV2Angle.OneEighty)
                || (angle12 == ASV2Angle.FortyFive && angle13 == ASV2Angle.OneThirtyFive && angle23 == ASV2Angle.OneEighty))
            {
                possibleVertexTypes = new List<ASV2VertexType> { ASV2VertexType.ValleyHipTop };
                return ASV2VertexType.Unknown;
            }
            possibleVertexTypes = new List<ASV2VertexType>();
            return ASV2VertexType.Invalid;
        }

        /// <summary>
        /// Handles a ridge and two valleys; a fourth edge gives Invalid. ValleyInsetTop requires
        /// the ridge at FortyFive to each valley and the valleys at Ninety to each other.
        /// </summary>
        private static ASV2VertexType GetVertexType_FlatRidge_Valley_Valley(ASV2Edge flatRidge, ASV2Edge valley1, ASV2Edge valley2, List<ASV2Edge> others, out List<ASV2VertexType> possibleVertexTypes)
        {
            if (flatRidge == null || valley1 == null || valley2 == null)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            if (others.Count > 0)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            ASV2Angle angle12 = flatRidge.AngleBetween(valley1);
            ASV2Angle angle13 = flatRidge.AngleBetween(valley2);
            ASV2Angle angle23 = valley1.AngleBetween(valley2);
            if (angle12 == ASV2Angle.FortyFive && angle13 == ASV2Angle.FortyFive && angle23 == ASV2Angle.Ninety)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.ValleyInsetTop;
            }
            possibleVertexTypes = new List<ASV2VertexType>();
            return ASV2VertexType.Invalid;
        }

        /// <summary>
        /// Final check for four-edge vertices made of two flat ridges, one hip ridge and one
        /// valley. The edges can arrive in any order, so each is first placed in a slot by line
        /// type. A third ridge, a second hip or valley, or any other line type gives Invalid.
        /// </summary>
        private static ASV2VertexType GetVertexType_ValleyHipTop(List<ASV2Edge> edges, out List<ASV2VertexType> possibleVertexTypes)
        {
            // Callers append three edges to whatever followed the fourth, so a count other than
            // four means extra edges were present.
            if (edges.Count != 4)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            ASV2Edge flatRidge1 = null;
            ASV2Edge flatRidge2 = null;
            ASV2Edge hipRidge = null;
            ASV2Edge valley = null;
            foreach (ASV2Edge edge in edges)
            {
                switch (edge.LineType)
                {
                    case RoofWireLineType.Ridge:
                        if (flatRidge1 == null)
                        {
                            flatRidge1 = edge;
                        }
                        else if (flatRidge2 == null)
                        {
                            flatRidge2 = edge;
                        }
                        else
                        {
                            possibleVertexTypes = new List<ASV2VertexType>();
                            return ASV2VertexType.Invalid;
                        }
                        break;
                    case RoofWireLineType.HipRidge:
                        if (hipRidge == null)
                        {
                            hipRidge = edge;
                        }
                        else
                        {
                            possibleVertexTypes = new List<ASV2VertexType>();
                            return ASV2VertexType.Invalid;
                        }
                        break;
                    case RoofWireLineType.Valley:
                        if (valley == null)
                        {
                            valley = edge;
                        }
                        else
                        {
                            possibleVertexTypes = new List<ASV2VertexType>();
                            return ASV2VertexType.Invalid;
                        }
                        break;
                    default:
                        possibleVertexTypes = new List<ASV2VertexType>();
                        return ASV2VertexType.Invalid;
                }
            }
            if (flatRidge1 == null || flatRidge2 == null || hipRidge == null || valley == null)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }
            // The six pairwise angles are compared against one fixed pattern; identify each
            // compared value by the edges passed to AngleBetween. The ridges must be at Ninety,
            // each ridge at OneThirtyFive to the hip and FortyFive to the valley, and the hip and
            // valley at OneEighty. Both ridges must meet the same conditions, so it does not
            // matter which ridge filled the first slot.
            ASV2Angle flatRidge1HipRidge = flatRidge1.AngleBetween(flatRidge2);
            ASV2Angle flatRidge1Valley = flatRidge1.AngleBetween(hipRidge);
            ASV2Angle flatRidge1Valley2 = flatRidge1.AngleBetween(valley);
            ASV2Angle flatRidge2HipRidge = flatRidge2.AngleBetween(hipRidge);
            ASV2Angle flatRidge2Valley = flatRidge2.AngleBetween(valley);
            ASV2Angle hipRidgeValley = hipRidge.AngleBetween(valley);
            if (flatRidge1HipRidge == ASV2Angle.Ninety &&
                flatRidge1Valley == ASV2Angle.OneThirtyFive &&
                flatRidge1Valley2 == ASV2Angle.FortyFive &&
                flatRidge2HipRidge == ASV2Angle.OneThirtyFive &&
                flatRidge2Valley == ASV2Angle.FortyFive &&
                hipRidgeValley == ASV2Angle.OneEighty)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.ValleyHipTop;
            }
            possibleVertexTypes = new List<ASV2VertexType>();
            return ASV2VertexType.Invalid;
        }

        /// <summary>
        /// Resolves the first edge whose LineType is None. The vertex is classified four times,
        /// with that edge set in turn to Ridge, HipRidge, Edge and Valley, and the outcomes that
        /// are not Invalid are merged. Any further None edges are handled by the nested
        /// GetVertexType calls, each of which adds a level.
        /// </summary>
        private static ASV2VertexType GetVertexType_Unknown(List<ASV2Edge> edges, out List<ASV2VertexType> possibleVertexTypes)
        {
            possibleVertexTypes = new List<ASV2VertexType>();
            // GetVertexType has already raised _recursionLevel before calling here, so the first
            // trial runs at level 1 and a second None edge at level 2. A third None edge reaches 3
            // and stops here with Unknown and no candidates; the level above counts that as a
            // result that is not Invalid.
            if (_recursionLevel >= 3)
            {
                return ASV2VertexType.Unknown;
            }
            // At least one such edge exists, because GetVertexType checked for one before calling.
            ASV2Edge unknownEdge = edges.First(e => e != null && e.LineType == RoofWireLineType.None);
            ASV2VertexType[] vertexTypes = new ASV2VertexType[4];
            var possibleVertexTypes2D = new List<ASV2VertexType>[4];
            // This edge object is the one in the caller's list, so each assignment changes what
            // the nested GetVertexType call sees. The final reset to None returns the edge to its
            // state on entry.
            unknownEdge.LineType = RoofWireLineType.Ridge;
            vertexTypes[0] = GetVertexType(edges, out possibleVertexTypes2D[0]);
            unknownEdge.LineType = RoofWireLineType.HipRidge;
            vertexTypes[1] = GetVertexType(edges, out possibleVertexTypes2D[1]);
            unknownEdge.LineType = RoofWireLineType.Edge;
            vertexTypes[2] = GetVertexType(edges, out possibleVertexTypes2D[2]);
            unknownEdge.LineType = RoofWireLineType.Valley;
            vertexTypes[3] = GetVertexType(edges, out possibleVertexTypes2D[3]);
            unknownEdge.LineType = RoofWireLineType.None;
            var possibleVertexTypesSet = new HashSet<ASV2VertexType>();
            var vertexTypesSet = new HashSet<ASV2VertexType>();
            // Invalid trials are skipped. Each other trial adds its returned type to
            // possibleVertexTypesSet and its candidate list to vertexTypesSet, so the first set
            // collects results and the second collects candidates.
            for (int i = 0; i < 4; i++)
            {
                if (vertexTypes[i] != ASV2VertexType.Invalid)
                {
                    foreach (ASV2VertexType vertexType in possibleVertexTypes2D[i])
                    {
                        vertexTypesSet.Add(vertexType);
                    }
                    possibleVertexTypesSet.Add(vertexTypes[i]);
                }
            }
            // No line type worked for the edge, so the whole vertex is Invalid with an empty
            // candidate list.
            if (possibleVertexTypesSet.Count == 0)
            {
                return ASV2VertexType.Invalid;
            }
            // All surviving trials returned the same result, which may itself be Unknown. That
            // result is returned with the union of their candidates, sorted by enum value.
            if (possibleVertexTypesSet.Count == 1)
            {
                possibleVertexTypes = vertexTypesSet.ToList();
                possibleVertexTypes.Sort();
                return possibleVertexTypesSet.First();
            }
            // The trials disagree, so the answer is Unknown and each definite result joins the
            // candidates. Example: take edges [Edge, None] with AngleBetween reporting Ninety in
            // every trial. Ridge gives GableCornerInside {GableTop}, HipRidge gives Unknown
            // {BayHip}, Edge gives GableCorner {HipCorner, PerimeterCorner, ValleyCorner}, and
            // Valley gives Invalid. The result is Unknown with those five candidates plus
            // GableCornerInside and GableCorner.
            foreach (ASV2VertexType vertexType in possibleVertexTypesSet.Where(vt => vt != ASV2VertexType.Unknown))
            {
                vertexTypesSet.Add(vertexType);
            }
            possibleVertexTypes = vertexTypesSet.ToList();
            possibleVertexTypes.Sort();
            return ASV2VertexType.Unknown;
        }
    }
}
