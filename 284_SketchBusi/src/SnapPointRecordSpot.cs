/*
 * Plain data holder pairing a snap point with its owner and side index.
 */
using Core.Sys;
using Sketch.Data;
using Sketch.Sys;

namespace Sketch.Busi
{
    public class SnapPointRecordSpot
    {
        public Base ObjPtr;
        public PointD Point;
        public int SideID;
    }
}
