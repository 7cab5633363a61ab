namespace Sketch.Sys
{
    /// <summary>
    /// Triangulator Vertex Type.
    /// </summary>
    public enum TriangulatorVertexType
    {
        /// <summary>
        /// Point error.
        /// </summary>
        ErrorPoint = 0,

        /// <summary>
        /// Convex point.
        /// </summary>
        ConvexPoint = 1,

        /// <summary>
        /// Concave point.
        /// </summary>
        ConcavePoint = 2
    }
}
