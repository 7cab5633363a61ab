/*
 * A type test by ID plus access to the object's polygon.
 */
using Sketch.Sys;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    public interface IHasPolygon
    {
        bool IsA(TypeID typeId);
        Polygon GetPolygon();
    }
}
