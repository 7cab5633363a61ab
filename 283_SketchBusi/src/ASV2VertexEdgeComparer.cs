using System.Collections.Generic;

namespace Sketch.Busi
{
    /// <summary>
    /// Helper class for HashSet that equates a vertex to another vertex only if the vertices have the same collection of edges.
    /// </summary>
    public class ASV2VertexEdgeComparer : EqualityComparer<ASV2Vertex>
    {
        /// <summary>
        /// There is a single shared instance, and the private constructor prevents creating others.
        /// </summary>
        private static ASV2VertexEdgeComparer _instance = new ASV2VertexEdgeComparer();

        private ASV2VertexEdgeComparer()
        {
        }

        /// <summary>
        /// Returns the singleton instance.
        /// </summary>
        public static ASV2VertexEdgeComparer Instance
        {
            get { return _instance; }
        }

        public override bool Equals(ASV2Vertex v0, ASV2Vertex v1)
        {
            // This throws when v0 is null.
            return v0.EqualsEdges(v1);
        }

        /// <summary>
        /// The constant hash puts every vertex in one bucket. This is required because equal edges
        /// must not depend on point hashes, but it makes lookups linear.
        /// </summary>
        public override int GetHashCode(ASV2Vertex vertex)
        {
            return 0;
        }
    }
}
