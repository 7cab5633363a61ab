/*
 * Turns the SVG text held in the host's symbol cache into Symbol objects, and stores each parsed
 * Symbol back on its cache entry so that an id is read only once. GetSymbol drives the whole path.
 * ReadSvg takes the bounds from viewBox or from the x, y, width and height attributes, then
 * ReadChildren walks the element tree depth first. As it goes it composes transforms, takes stroke
 * and fill from the nearest group, and appends one RenderBase per drawn element in document order.
 * Numbers is the scanner behind every numeric attribute, point list, transform list and path, and
 * ParseTransform and ParsePath build on it. IsLegacy, GetRedirect and GetSymbolInfo answer from
 * fixed values and the cache alone.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Sketch.CoreInterface;
using Sketch.Interface;

namespace Sketch.Sys
{
    /// <summary>
    /// Finding a symbol: the host's symbol cache (SymbolCache) holds each symbol's SVG once
    /// fetched; the SVG is read here into a Symbol the first time it is asked for, and kept on the
    /// cache entry. A symbol whose SVG has not come yet is requested from the host and reads as
    /// missing (null) until it has.
    /// </summary>
    public static partial class Symbols
    {
        public static Symbol GetSymbol(int id, IHost host)
        {
            // A null entry and an entry whose SVG has not arrived both reach the host request
            // below; only a parsed Symbol on the entry returns at once.
            SymObject symObj = SymbolCache.GetSymbolFromCache(id);
            if (symObj?.symbol is Symbol symbol)
                return symbol;

            if (symObj?.Xml == null)
            {
                // The callback is empty because the fetched SVG lands in the cache itself, and a
                // later GetSymbol call parses it; with no host nothing is requested and the symbol
                // stays missing.
                if (host != null)
                    SymbolCache.GetSymbolByIdAsync(id, host, delegate (SymObject o) { });
                return null;
            }

            // Id and Name come from the call and the cache entry, not from the SVG; SetSymbol then
            // makes the next call return at the check above.
            symbol = ReadSvg(symObj.Xml);
            symbol.Id = id;
            symbol.Name = symObj.Name;
            SymbolCache.SetSymbol(id, symbol);
            return symbol;
        }

        /// <summary>
        /// Whether the id is one of the old symbol library's, which the newer library redirects.
        /// The table of those ids is not in the tree, so no id is taken as legacy.
        /// </summary>
        public static bool IsLegacy(int id)
        {
            return false;
        }

        /// <summary>
        /// The id that replaces a legacy id; with no table (see IsLegacy) the id itself.
        /// </summary>
        public static int GetRedirect(int id)
        {
            return id;
        }

        /// <summary>
        /// A symbol's plan sort order and whether its measurements are hidden (named by 289's
        /// PasteOp). The symbol table that held them is not in the tree (see IsLegacy): the order is
        /// 0, a sector's default, and the flag is the cached symbol's HideMeasure (false when the
        /// symbol is not loaded).
        /// </summary>
        public static void GetSymbolInfo(int id, out int order, out bool invisible)
        {
            order = 0;
            invisible = SymbolCache.GetSymbolFromCache(id)?.symbol is Symbol symbol && symbol.HideMeasure;
        }

        #region SVG reading

        private static Symbol ReadSvg(ISketchXMLElement svg)
        {
            var symbol = new Symbol();
            string viewBox = svg.GetAttributeValue("viewBox");
            // A viewBox gives all four values at once, e.g. "0 0 100 50" makes X 0, Y 0, Width
            // 100, Height 50; a viewBox that is empty or lacks exactly four numbers falls back to
            // the separate attributes.
            List<double> box = string.IsNullOrEmpty(viewBox) ? null : Numbers(viewBox);
            if (box != null && box.Count == 4)
            {
                symbol.X = box[0];
                symbol.Y = box[1];
                symbol.Width = box[2];
                symbol.Height = box[3];
            }
            else
            {
                // Each missing attribute reads as 0 (see Number).
                symbol.X = Number(svg, "x");
                symbol.Y = Number(svg, "y");
                symbol.Width = Number(svg, "width");
                symbol.Height = Number(svg, "height");
            }
            // Style starts as null, so the root element's own stroke and fill are never used as
            // defaults; only g elements pass theirs on.
            ReadChildren(svg, new Mat4(), null, symbol.renderList);
            return symbol;
        }

        /// <summary>
        /// Reads the drawn elements under parent; groups pass their transform and style on.
        /// </summary>
        private static void ReadChildren(ISketchXMLElement parent, Mat4 transform, ISketchXMLElement style, List<RenderBase> list)
        {
            // A null ChildNodes is read as no children.
            foreach (ISketchXMLElement e in parent.ChildNodes ?? new ISketchXMLElement[0])
            {
                // A child's own transform is multiplied on the right of its parent's, so for a g
                // with translate(5,0) holding a rect with scale(2), the rect's points are scaled
                // first and then moved by 5.
                Mat4 m = transform;
                string t = e.GetAttributeValue("transform");
                if (!string.IsNullOrEmpty(t))
                    m = transform * ParseTransform(t);

                RenderBase item = null;
                switch (e.LocalName)
                {
                    case "g":
                        // A group adds no primitive of its own: its children go into the same flat
                        // list at the group's place, and it becomes their style source, so
                        // attributes an inner g lacks are not taken from an outer g.
                        ReadChildren(e, m, e, list);
                        continue;
                    case "line":
                        item = new Line { x1 = Number(e, "x1"), y1 = Number(e, "y1"), x2 = Number(e, "x2"), y2 = Number(e, "y2") };
                        break;
                    case "polyline":
                        item = new PolyLine { points = Points(e.GetAttributeValue("points")) };
                        break;
                    case "polygon":
                        item = new Polygon { points = Points(e.GetAttributeValue("points")) };
                        break;
                    case "rect":
                        item = new Rectangle { x = Number(e, "x"), y = Number(e, "y"), width = Number(e, "width"), height = Number(e, "height") };
                        break;
                    case "circle":
                        item = new Circle { cx = Number(e, "cx"), cy = Number(e, "cy"), r = Number(e, "r") };
                        break;
                    case "ellipse":
                        item = new Ellipse { cx = Number(e, "cx"), cy = Number(e, "cy"), rx = Number(e, "rx"), ry = Number(e, "ry") };
                        break;
                    case "text":
                        item = new Text { x = Number(e, "x"), y = Number(e, "y"), text = e.Value ?? "" };
                        break;
                    case "path":
                        item = ParsePath(e.GetAttributeValue("d") ?? "");
                        break;
                }
                // An element of any other name is skipped together with all its children.
                if (item == null)
                    continue;

                string stroke = Attribute(e, style, "stroke");
                string fill = Attribute(e, style, "fill");
                string width = Attribute(e, style, "stroke-width");
                item.penColor = string.IsNullOrEmpty(stroke) || stroke == "none" ? SysCore.STDCOLOR_TRANSPARENT : SysCore.ParseColor(stroke);
                // SVG fills black when no fill is named; lines and polylines are not filled.
                item.fillColor = fill == "none" || item is Line || item is PolyLine ? SysCore.STDCOLOR_TRANSPARENT
                    : string.IsNullOrEmpty(fill) ? SysCore.STDCOLOR_BLACK : SysCore.ParseColor(fill);
                // Pen width follows only a real stroke: no stroke or "none" gives 0, and a stroke
                // with no stroke-width gives 1.0, so stroke="#000" alone draws a pen 1 wide.
                item.penWidth = string.IsNullOrEmpty(stroke) || stroke == "none" ? 0
                    : string.IsNullOrEmpty(width) ? 1.0 : double.Parse(width, CultureInfo.InvariantCulture);
                // IsIdentity compares exactly, so any entry off by rounding marks the element as
                // transformed.
                item.hasTransform = !IsIdentity(m);
                item.Transform = m;
                list.Add(item);
            }
        }

        private static bool IsIdentity(Mat4 m)
        {
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    if (m[r, c] != (r == c ? 1.0 : 0.0))
                        return false;
            return true;
        }

        private static string Attribute(ISketchXMLElement e, ISketchXMLElement group, string name)
        {
            // An empty attribute on the element counts as absent and the group's value is used;
            // only the nearest enclosing g is consulted.
            string value = e.GetAttributeValue(name);
            if (string.IsNullOrEmpty(value) && group != null)
                value = group.GetAttributeValue(name);
            return value;
        }

        private static double Number(ISketchXMLElement e, string name)
        {
            // Only the first number counts and units are ignored: "12.5px" gives 12.5, and a
            // missing or non-numeric attribute gives 0.
            List<double> values = Numbers(e.GetAttributeValue(name) ?? "");
            return values.Count > 0 ? values[0] : 0;
        }

        /// <summary>
        /// The numbers of an SVG list ("1,2 3-4" gives 1, 2, 3, -4); units such as px are dropped.
        /// </summary>
        private static List<double> Numbers(string text)
        {
            var values = new List<double>();
            int i = 0;
            while (i < text.Length)
            {
                char ch = text[i];
                // A number starts at a digit, sign or dot; every other character, including
                // commas, spaces and unit letters, is stepped over.
                if (char.IsDigit(ch) || ch == '-' || ch == '+' || ch == '.')
                {
                    int start = i++;
                    bool dot = ch == '.';
                    // A second dot ends the number, so "0.5.5" reads as 0.5 and .5; a sign
                    // continues a number only right after e or E, so "1e-3" stays one value,
                    // 0.001, while "3-4" splits into 3 and -4.
                    while (i < text.Length && (char.IsDigit(text[i]) || (text[i] == '.' && !dot) || text[i] == 'e' || text[i] == 'E'
                        || ((text[i] == '-' || text[i] == '+') && (text[i - 1] == 'e' || text[i - 1] == 'E'))))
                    {
                        dot |= text[i] == '.';
                        i++;
                    }
                    // Pieces that do not parse, such as a lone "-" or "2e", add no value.
                    if (double.TryParse(text.Substring(start, i - start), NumberStyles.Float, CultureInfo.InvariantCulture, out double v))
                        values.Add(v);
                }
                else
                {
                    i++;
                }
            }
            return values;
        }

        private static List<PointD> Points(string text)
        {
            var points = new List<PointD>();
            List<double> values = Numbers(text ?? "");
            // Values are taken as x,y pairs with Z 0, and an odd last value is dropped: "0,0 10,0
            // 10" gives two points.
            for (int i = 0; i + 1 < values.Count; i += 2)
                points.Add(new PointD(values[i], values[i + 1], 0));
            return points;
        }

        /// <summary>
        /// An SVG transform list (matrix, translate, scale, rotate) as one matrix.
        /// </summary>
        private static Mat4 ParseTransform(string text)
        {
            var result = new Mat4();
            int pos = 0;
            while (pos < text.Length)
            {
                // Entries are read as name(args) in turn; the loop stops when no complete bracket
                // pair follows, and any trailing text is ignored.
                int open = text.IndexOf('(', pos);
                int close = open < 0 ? -1 : text.IndexOf(')', open);
                if (close < 0)
                    break;
                // Spaces and commas between entries are trimmed from the name.
                string name = text.Substring(pos, open - pos).Trim(' ', ',');
                List<double> v = Numbers(text.Substring(open + 1, close - open - 1));
                pos = close + 1;

                // An unknown name or a wrong argument count, such as matrix with five values,
                // leaves m as a fresh Mat4 with no entries set.
                var m = new Mat4();
                switch (name)
                {
                    case "matrix" when v.Count == 6:
                        // matrix(a b c d e f) fills the 2D affine part with the translation in
                        // column 3, so points are treated as column vectors.
                        m[0, 0] = v[0]; m[1, 0] = v[1]; m[0, 1] = v[2]; m[1, 1] = v[3]; m[0, 3] = v[4]; m[1, 3] = v[5];
                        break;
                    case "translate" when v.Count >= 1:
                        // With one argument, translate moves in x only and scale scales both axes
                        // by that value.
                        m[0, 3] = v[0]; m[1, 3] = v.Count > 1 ? v[1] : 0;
                        break;
                    case "scale" when v.Count >= 1:
                        m[0, 0] = v[0]; m[1, 1] = v.Count > 1 ? v[1] : v[0];
                        break;
                    case "rotate" when v.Count >= 1:
                        // The angle is in degrees, and the centre is used only when both cx and cy
                        // are given. Example: rotate(90,10,0) gives a translation of (10,-10), so
                        // the point (10,0) maps to itself.
                        double a = v[0] * Math.PI / 180, cx = v.Count > 2 ? v[1] : 0, cy = v.Count > 2 ? v[2] : 0;
                        double cos = Math.Cos(a), sin = Math.Sin(a);
                        m[0, 0] = cos; m[0, 1] = -sin; m[1, 0] = sin; m[1, 1] = cos;
                        m[0, 3] = cx - cos * cx + sin * cy; m[1, 3] = cy - sin * cx - cos * cy;
                        break;
                }
                // Right-multiplying keeps the SVG order: in "translate(10) scale(2)" a point is
                // scaled first and then moved.
                result = result * m;
            }
            return result;
        }

        /// <summary>
        /// An SVG path's commands in absolute coordinates, as RenderEngine.RawPath and SvgDraw read
        /// them: a move holds its point, a line, arc or close its start and end, a cubic curve its
        /// start, two control points and end (quadratic curves are raised to cubic ones).
        /// </summary>
        private static Path ParsePath(string d)
        {
            var path = new Path();
            // x,y is the current point, startX,startY the start of the subpath that Z returns to,
            // and lastCx,lastCy the control point that S and T reflect.
            double x = 0, y = 0, startX = 0, startY = 0, lastCx = 0, lastCy = 0;
            char command = ' ';
            int i = 0;
            var args = new List<double>();

            void Add(Path.PathPrimitiveType type, params double[] values)
            {
                var prim = new Path.Primitive { TypeID = type };
                prim.Params.AddRange(values);
                path.Prims.Add(prim);
            }

            while (i < d.Length)
            {
                char ch = d[i];
                // Characters before the first command are skipped; e and E are never commands
                // because they belong to exponents.
                if (!char.IsLetter(ch) || ch == 'e' || ch == 'E')
                {
                    i++;
                    continue;
                }
                command = ch;
                int end = i + 1;
                // A command's arguments are all numbers up to the next command letter, so repeated
                // groups without a repeated letter are handled by the loops below.
                while (end < d.Length && (!char.IsLetter(d[end]) || d[end] == 'e' || d[end] == 'E'))
                    end++;
                args = Numbers(d.Substring(i + 1, end - i - 1));
                i = end;

                bool rel = char.IsLower(command);
                // ox and oy read x and y at call time, so in a relative run each pair is offset
                // from the point the previous pair reached: "l 1 0 1 0" ends two units right of
                // its start.
                double ox() => rel ? x : 0;
                double oy() => rel ? y : 0;
                int k = 0;
                switch (char.ToUpper(command))
                {
                    case 'M':
                        for (; k + 1 < args.Count; k += 2)
                        {
                            double nx = args[k] + ox(), ny = args[k + 1] + oy();
                            // Pairs after the first in a move become lines from the point just
                            // reached, so "M 0 0 5 0" gives a Move and one LineTo.
                            if (k == 0)
                            {
                                Add(Path.PathPrimitiveType.Move, nx, ny);
                                startX = nx; startY = ny;
                            }
                            else
                                Add(Path.PathPrimitiveType.LineTo, x, y, nx, ny);
                            x = nx; y = ny;
                        }
                        break;
                    case 'L':
                        for (; k + 1 < args.Count; k += 2)
                        {
                            double nx = args[k] + ox(), ny = args[k + 1] + oy();
                            Add(Path.PathPrimitiveType.LineTo, x, y, nx, ny);
                            x = nx; y = ny;
                        }
                        break;
                    case 'H':
                        for (; k < args.Count; k++)
                        {
                            double nx = args[k] + ox();
                            Add(Path.PathPrimitiveType.LineTo, x, y, nx, y);
                            x = nx;
                        }
                        break;
                    case 'V':
                        for (; k < args.Count; k++)
                        {
                            double ny = args[k] + oy();
                            Add(Path.PathPrimitiveType.LineTo, x, y, x, ny);
                            y = ny;
                        }
                        break;
                    case 'C':
                    case 'S':
                    case 'Q':
                    case 'T':
                        {
                            char c = char.ToUpper(command);
                            // Values left over short of a full group are ignored.
                            int n = c == 'C' ? 6 : c == 'T' ? 2 : 4;
                            for (; k + n - 1 < args.Count; k += n)
                            {
                                double c1x, c1y, c2x, c2y, nx, ny;
                                if (c == 'C')
                                {
                                    c1x = args[k] + ox(); c1y = args[k + 1] + oy();
                                    c2x = args[k + 2] + ox(); c2y = args[k + 3] + oy();
                                    nx = args[k + 4] + ox(); ny = args[k + 5] + oy();
                                }
                                else if (c == 'S')
                                {
                                    // The first control point reflects the previous one through
                                    // the current point: current (10,0) and last control (8,-2)
                                    // give (12,2).
                                    c1x = 2 * x - lastCx; c1y = 2 * y - lastCy;
                                    c2x = args[k] + ox(); c2y = args[k + 1] + oy();
                                    nx = args[k + 2] + ox(); ny = args[k + 3] + oy();
                                }
                                else
                                {
                                    double qx, qy;
                                    if (c == 'Q')
                                    {
                                        qx = args[k] + ox(); qy = args[k + 1] + oy();
                                        nx = args[k + 2] + ox(); ny = args[k + 3] + oy();
                                    }
                                    else
                                    {
                                        qx = 2 * x - lastCx; qy = 2 * y - lastCy;
                                        nx = args[k] + ox(); ny = args[k + 1] + oy();
                                    }
                                    // Each cubic control point lies two thirds of the way from an
                                    // end point to the quadratic one: from (0,0) through (3,3) to
                                    // (6,0), the controls are (2,2) and (4,2).
                                    c1x = x + 2.0 / 3 * (qx - x); c1y = y + 2.0 / 3 * (qy - y);
                                    c2x = nx + 2.0 / 3 * (qx - nx); c2y = ny + 2.0 / 3 * (qy - ny);
                                    // For a following T the quadratic control point is reflected.
                                    lastCx = qx; lastCy = qy;
                                    Add(Path.PathPrimitiveType.CubicCurve, x, y, c1x, c1y, c2x, c2y, nx, ny);
                                    x = nx; y = ny;
                                    // The continue skips the shared Add below, so that
                                    // lastCx,lastCy keep the quadratic point rather than the cubic
                                    // second control.
                                    continue;
                                }
                                Add(Path.PathPrimitiveType.CubicCurve, x, y, c1x, c1y, c2x, c2y, nx, ny);
                                lastCx = c2x; lastCy = c2y;
                                x = nx; y = ny;
                            }
                        }
                        break;
                    case 'A':
                        // Each arc takes seven values, and only the end point (the sixth and
                        // seventh) is kept; the radii, rotation and flags are dropped.
                        for (; k + 6 < args.Count; k += 7)
                        {
                            double nx = args[k + 5] + ox(), ny = args[k + 6] + oy();
                            Add(Path.PathPrimitiveType.EllipticalArcCurve, x, y, nx, ny);
                            x = nx; y = ny;
                        }
                        break;
                    case 'Z':
                        // Any numbers after Z are ignored.
                        Add(Path.PathPrimitiveType.ClosePath, x, y, startX, startY);
                        x = startX; y = startY;
                        break;
                }
                // After a command other than a curve, the reflection point becomes the current
                // point, so an S after "L 5 5" takes (5,5) as its first control.
                if ("CSQTcsqt".IndexOf(command) < 0)
                {
                    lastCx = x; lastCy = y;
                }
            }
            return path;
        }

        #endregion
    }
}
