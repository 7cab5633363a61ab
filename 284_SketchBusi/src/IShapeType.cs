/*
 * Shape with a polygon, a settable interior polygon, a face ID, a highlighted vertex index and a
 * vertex display flag.
 */
using Sketch.Sys;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    public interface IShapeType
    {
        Polygon Poly { get; }
        void SetInteriorPolygon(Polygon poly);
        int HighlightedVertex { get; set; }
        SktFaceID FaceID { get; set; }
        bool DisplayVertices { get; set; }
    }
}
