using System.Collections.Generic;

namespace Sketch.Sys
{
    /// <summary>
    /// The sketch symbol library (Sketch.Sys.Symbols, as Sketch.Busi names it), which the tree
    /// lacks. Of it this part holds only the drawn path that a symbol hands to
    /// RenderEngine.RawPath: its pen width and its primitives in drawing order.
    /// </summary>
    public static partial class Symbols
    {
        public class Path
        {
            public enum PathPrimitiveType
            {
                Move,
                LineTo,
                CubicCurve,
                EllipticalArcCurve,
                ClosePath
            }

            public class Primitive
            {
                public PathPrimitiveType TypeID;
            }

            public double penWidth;

            public List<Primitive> Prims = new List<Primitive>();
        }
    }
}
