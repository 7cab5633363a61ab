/*
 * Links an owning object to a polygon that serves as a snap plane.
 */
using Sketch.Sys;

namespace Sketch.Busi
{
  public class SnapPlaneRecord
  {
    public Base ObjPtr;
    public Polygon Poly;
  }
}
