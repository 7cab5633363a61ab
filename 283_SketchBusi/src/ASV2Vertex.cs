using System;
using System.Collections.Generic;

namespace Sketch.Busi
{
    /// <summary>
    /// This class represents a vertex in an undirected graph.
    /// </summary>
    public class ASV2Vertex : IEquatable<ASV2Vertex>
    {
        /// <summary>
        /// This guards against re-entering Update while the vertex type is being recomputed.
        /// </summary>
        private bool _isUpdating;

        /// <summary>
        /// Constructs a vertex at the origin.
        /// </summary>
        public ASV2Vertex()
            : this(Sketch.Sys.PointD.Origin)
        {
        }

        /// <summary>
        /// Constructs a vertex using 'point'.
        /// </summary>
        /// <param name="point"></param>
        public ASV2Vertex(Sketch.Sys.PointD point)
        {
            Point = point;
            Edges = new List<ASV2Edge>();
            List<ASV2VertexType> possibleVertexTypes;
            // An empty edge list still gets a type from the tree, so a new vertex always has a
            // VertexType and a PossibleVertexTypes set.
            VertexType = ASV2VertexTypeTree.GetVertexType(Edges, out possibleVertexTypes);
            PossibleVertexTypes = possibleVertexTypes;
        }

        /// <summary>
        /// Makes a copy of the vertex without making a copy of the edges (edges are in a List).
        /// Also copies the vertex type and possibleVertexTypes.
        /// </summary>
        public ASV2Vertex ShallowCopy()
        {
            return ShallowCopy(VertexType, PossibleVertexTypes);
        }

        /// <summary>
        /// Makes a copy of the vertex without making a copy of the edges (edges are in a List).
        /// Also copies the vertex type and possibleVertexTypes.
        /// </summary>
        public ASV2Vertex ShallowCopy(ASV2VertexType vertexType, List<ASV2VertexType> possibleVertexTypes)
        {
            var v = new ASV2Vertex(Point);
            if (Edges == null)
            {
                v.Edges = new List<ASV2Edge>();
            }
            else
            {
                // The list is copied so that adding or removing edges on the copy leaves the
                // original vertex unchanged.
                v.Edges = new List<ASV2Edge>(Edges);
            }
            v.VertexType = vertexType;
            // This throws if possibleVertexTypes is null.
            v.PossibleVertexTypes = new List<ASV2VertexType>(possibleVertexTypes);
            return v;
        }

        /// <summary>
        /// Gets the point.
        /// </summary>
        public Sketch.Sys.PointD Point { get; }

        /// <summary>
        /// Gets the vertex type.
        /// </summary>
        public ASV2VertexType VertexType { get; private set; }

        /// <summary>
        /// Gets the possible vertex types (this is mutually exclusive).
        /// </summary>
        public List<ASV2VertexType> PossibleVertexTypes { get; private set; }

        /// <summary>
        /// Gets the edges.
        /// </summary>
        public List<ASV2Edge> Edges { get; private set; }

        /// <summary>
        /// Previews the line type that would be added to this type if 'edge' were added.
        /// </summary>
        /// <param name="edge"></param>
        /// <returns></returns>
        public RoofWireLineType PreviewLineType(ASV2Edge edge)
        {
            if (Edges == null)
            {
                return RoofWireLineType.None;
            }
            // Only a copy of the edge list is passed, so the preview never changes this vertex.
            return ASV2EdgeTypeTree.GetLineType(new List<ASV2Edge>(Edges), edge);
        }

        /// <summary>
        /// Previews the line type of 'edge' based on the current edges and 'edge'.
        /// </summary>
        /// <param name="edge"></param>
        /// <returns></returns>
        public RoofWireLineType PreviewLineType_UseAllLineTypes(ASV2Edge edge)
        {
            if (Edges == null || edge == null)
            {
                return RoofWireLineType.None;
            }
            var edges = new List<ASV2Edge>(Edges);
            // The edge is removed from the copy first, so an edge already attached is not counted
            // twice when it is classified.
            edges.Remove(edge);
            return ASV2EdgeTypeTree.GetLineType_UseAllLineTypes(edges, edge);
        }

        /// <summary>
        /// Previews the <see cref="ASV2VertexType"/> that would be added to this type
        /// if 'edge' were added along with the list of <see cref="ASV2VertexType"/>.
        /// </summary>
        /// <param name="edge"></param>
        /// <param name="possibleVertexTypes"></param>
        /// <returns></returns>
        public ASV2VertexType PreviewVertexType(ASV2Edge edge, out List<ASV2VertexType> possibleVertexTypes)
        {
            if (Edges == null)
            {
                possibleVertexTypes = new List<ASV2VertexType>();
                return ASV2VertexType.Invalid;
            }

            var edges = new List<ASV2Edge>(Edges);
            edges.Add(edge);
            return ASV2VertexTypeTree.GetVertexType(edges, out possibleVertexTypes);
        }

        /// <summary>
        /// Adds the 'edge' to this vertex and sets the edge for this vertex.
        /// This updates the vertex type. If the <see cref="VertexType"/> is <see cref="ASV2VertexType.Invalid"/>
        /// returns <b>false</b> otherwise returns <b>true</b>.
        /// </summary>
        /// <param name="edge"></param>
        /// <returns></returns>
        public bool Add(ASV2Edge edge)
        {
            if (edge == null)
            {
                return false;
            }
            // The edge attaches at its start when its StartPoint equals this point, and otherwise
            // at its end, without checking that EndPoint matches. Adding an edge again to the same
            // vertex is skipped, because the vertex already equals the stored endpoint vertex.
            var isStartPoint = edge.StartPoint == Point;
            if (isStartPoint)
            {
                if (!Equals(edge.StartVertex))
                {
                    Edges.Add(edge);
                    edge.StartVertex = this;
                    Update();
                }
            }
            else
            {
                if (!Equals(edge.EndVertex))
                {
                    Edges.Add(edge);
                    edge.EndVertex = this;
                    Update();
                }
            }
            // This reports the vertex type even when the edge was already attached and nothing
            // changed.
            return VertexType != ASV2VertexType.Invalid;
        }

        /// <summary>
        /// Removes the 'edge' from this vertex.
        /// This updates the vertex type. If the <see cref="VertexType"/> is <see cref="ASV2VertexType.Invalid"/>
        /// returns <b>false</b> otherwise returns <b>true</b>.
        /// </summary>
        /// <param name="edge"></param>
        /// <returns></returns>
        public bool Remove(ASV2Edge edge)
        {
            // Removing the edge leaves its StartVertex and EndVertex references pointing at this
            // vertex.
            Edges.Remove(edge);
            Update();
            return VertexType != ASV2VertexType.Invalid;
        }

        /// <summary>
        /// Updates the <see cref="VertexType"/> and <see cref="PossibleVertexTypes"/> for this vertex.
        /// </summary>
        public void Update()
        {
            if (_isUpdating)
            {
                return;
            }
            _isUpdating = true;
            List<ASV2VertexType> possibleVertexTypes;
            VertexType = ASV2VertexTypeTree.GetVertexType(Edges, out possibleVertexTypes);
            PossibleVertexTypes = possibleVertexTypes;
            _isUpdating = false;
        }

        /// <summary>
        /// Returns <b>true</b> if all of the edges of 'other' are equals to the edges of this verex.
        /// Returns <b>false</b> otherwise.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool EqualsEdges(ASV2Vertex other)
        {
            // Edge matching is by count and membership, in any order, with direction-insensitive
            // edge equality. This runs in O(n²) time.
            if (!Equals(other))
            {
                return false;
            }
            int ec = Edges.Count;
            int oec = other.Edges.Count;
            if (ec != oec)
            {
                return false;
            }
            for (int i = 0; i < ec; i++)
            {
                var e = Edges[i];
                bool found = false;
                for (int j = 0; j < oec; j++)
                {
                    var oe = other.Edges[j];
                    if (e.Equals(oe))
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns <b>true</b> if 'other' is the same as this vertex and <b>false</b> otherwise.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(ASV2Vertex other)
        {
            if (other == null)
            {
                return false;
            }
            // Vertex identity is the point alone, so two vertices at the same location are equal
            // whatever their edges.
            return Point == other.Point;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ASV2Vertex);
        }

        public override int GetHashCode()
        {
            return Point.GetHashCode();
        }
    }
}
