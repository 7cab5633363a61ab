/*
 * Pairs a parapet's polygon geometry with its topmost polygon; both are set at construction and
 * kept as public fields.
 */
using Sketch.Sys;

namespace Sketch.Busi
{
  public class ExteriorSurfaceParapet
  {
    public Polygons Geometry;
    public Polygon TopMostPolygon;

    public ExteriorSurfaceParapet(Polygons polys, Polygon topMostPolygon)
    {
      Geometry = polys;
      TopMostPolygon = topMostPolygon;
    }
  }
}
