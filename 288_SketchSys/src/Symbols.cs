using System.Collections.Generic;
using Sketch.Interface;

namespace Sketch.Sys
{
    /// <summary>
    /// The sketch symbol library (Sketch.Sys.Symbols, as Sketch.Busi names it), which the tree
    /// lacks. Of it this part holds the parsed symbol (Symbol) and the SVG primitives of its render
    /// list as Sketch.Busi's SvgDraw reads them, and the drawn path that a symbol hands to
    /// RenderEngine.RawPath: its pen width and its primitives in drawing order.
    /// </summary>
    public static partial class Symbols
    {
        /// <summary>
        /// The kind of an SVG primitive; SvgDraw casts a RenderBase to the class of its kind.
        /// </summary>
        public enum PrimitiveType
        {
            LINE,
            POLYLINE,
            POLYGON,
            RECT,
            CIRCLE,
            ELLIPSE,
            TEXT,
            PATH
        }

        /// <summary>
        /// One drawn SVG element: its kind, pen and fill, and the element's own transform (when
        /// hasTransform), applied to its points before the symbol placement.
        /// </summary>
        public abstract class RenderBase
        {
            public PrimitiveType type;
            public double penWidth;
            public int penColor = SysCore.STDCOLOR_BLACK;
            public int fillColor = SysCore.STDCOLOR_TRANSPARENT;
            public RenderLineStyle lineStyle = RenderLineStyle.RLS_SOLID;
            public bool hasTransform;
            public Mat4 Transform;

            protected RenderBase(PrimitiveType type)
            {
                this.type = type;
            }
        }

        public class Line : RenderBase
        {
            public double x1, y1, x2, y2;
            public Line() : base(PrimitiveType.LINE) { }
        }

        public class PolyLine : RenderBase
        {
            public List<PointD> points = new List<PointD>();
            public PolyLine() : base(PrimitiveType.POLYLINE) { }
        }

        public class Polygon : RenderBase
        {
            public List<PointD> points = new List<PointD>();
            public Polygon() : base(PrimitiveType.POLYGON) { }
        }

        /// <summary>
        /// x, y is the corner the rectangle hangs from: SvgDraw runs it width in x and height
        /// down in y.
        /// </summary>
        public class Rectangle : RenderBase
        {
            public double x, y, width, height;
            public Rectangle() : base(PrimitiveType.RECT) { }
        }

        public class Circle : RenderBase
        {
            public double cx, cy, r;
            public Circle() : base(PrimitiveType.CIRCLE) { }
        }

        public class Ellipse : RenderBase
        {
            public double cx, cy, rx, ry;
            public Ellipse() : base(PrimitiveType.ELLIPSE) { }
        }

        public class Text : RenderBase
        {
            public double x, y;
            public string text = "";
            public Text() : base(PrimitiveType.TEXT) { }
        }

        public class Path : RenderBase
        {
            public enum PathPrimitiveType
            {
                Move,
                LineTo,
                CubicCurve,
                EllipticalArcCurve,
                ClosePath
            }

            /// <summary>
            /// One path command; Params holds its coordinates as x,y pairs.
            /// </summary>
            public class Primitive
            {
                public PathPrimitiveType TypeID;
                public List<double> Params = new List<double>();
            }

            public List<Primitive> Prims = new List<Primitive>();

            public Path() : base(PrimitiveType.PATH) { }
        }

        /// <summary>
        /// A symbol: its place and size in symbol units, its scale, and its primitives in drawing
        /// order.
        /// </summary>
        public class Symbol : ISymbolBase
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public double X { get; set; }
            public double Y { get; set; }
            public double Width { get; set; }
            public double Height { get; set; }
            public double Scale { get; set; } = 1.0;
            public double ScaleX { get; set; } = 1.0;
            public double ScaleY { get; set; } = 1.0;
            public bool IsSymbol { get; set; } = true;
            public bool IsPoint { get; set; }
            public bool HideMeasure { get; set; }

            public List<RenderBase> renderList = new List<RenderBase>();
        }
    }
}
