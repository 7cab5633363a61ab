/*
 * Pairs a name with a PointD and a CorniceEnds count, all stored as given.
 */
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.Busi {
    public class RIPoint {
        public string Name;
        public int CorniceEnds;
        public PointD Point;
        public RIPoint(string name, PointD point, int corniceEnds) {
            Name = name;
            Point = point;
            CorniceEnds = corniceEnds;
        }
        /// <summary>
        /// CorniceEnds is not set here, so it stays at the int default of zero.
        /// </summary>
        public RIPoint(string name, PointD point) {
            Name = name;
            Point = point;
        }
    }
}
