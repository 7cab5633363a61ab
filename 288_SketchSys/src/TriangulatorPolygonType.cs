/*
 * Polygon shape classes for the triangulator, with Unknown as the zero default.
 */
namespace Sketch.Sys
{
    public enum TriangulatorPolygonType
    {
        Unknown = 0,
        Convex,
        Concave,
    }

}
