/*
 * Holds a room's polygon and bounding cube; the cube starts collapsed at the origin.
 */
using Sketch.Sys;

namespace Sketch.Busi
{
    public class ROOM_BOUNDS
    {
        public BoundingCube rect;
        public Polygon poly;

        public ROOM_BOUNDS()
        {
            poly = new Polygon();
            rect = new BoundingCube(PointD.Origin, PointD.Origin);
        }
    }
}
