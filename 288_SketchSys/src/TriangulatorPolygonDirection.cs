namespace Sketch.Sys
{
    /// <summary>
    /// Polygon Direction Type.
    /// </summary>
    public enum TriangulatorPolygonDirection
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Clockwise.
        /// </summary>
        Clockwise = 1,

        /// <summary>
        /// Counterclockwise
        /// </summary>
        Count_Clockwise = 2
    }
}
