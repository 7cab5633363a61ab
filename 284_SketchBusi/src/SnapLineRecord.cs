/*
 * Links an owning object to one edge line segment and a side number.
 */
using Sketch.Sys;

namespace Sketch.Busi
{
  public class SnapLineRecord
  {
    public Base ObjPtr;
    public LineSeg Edge;
    public int SideID;
  }
}
