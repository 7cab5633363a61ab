using Sketch.Sys;

namespace Sketch.Busi
{
    public class BoundaryCell
    {
        public CellCornerType Type;
        public IntPoint Min;
        public IntPoint Max;
        public IntPoint CenterPoint;
        public IntPoint MinimumPerimeterVertex;

        /// <summary>
        /// This is the boundary cell used for scanning through the image. It consists of four points [all of type int], forming the shape of a 
        /// square.The center pixel value is used as the pixel type in conjunction with neighbors to produce the CellCornerType.
        /// </summary>
        public BoundaryCell(IntPoint min, IntPoint max, IntPoint center)
        {
            Min = min;
            Max = max;
            CenterPoint = center;
        }
    }
}
