/*
 * Writes a 3D drawing out as a VRML 2.0 text file. Start opens the output file and resets per-file
 * state. The drawing calls then append one Shape node per line strip or polygon to an in-memory
 * buffer. Each distinct point goes into a shared coordinate list and each distinct pen or fill
 * color into a color table, and only indices into those tables are written. Finish puts the
 * buffered shapes behind a header, viewpoints, a fitting transform, lights and the DEF nodes for
 * the coordinates and colors, because VRML needs a DEF ahead of every USE; it then writes the text
 * as UTF-8 and closes the file.
 */
using System;

namespace Sketch.Sys
{
    /// <summary>
    /// Encapsulates rendering agent for 3d objects.
    /// </summary>
    public partial class RendVrml : RenderBase3d, IDisposable
    {
        /// <summary>
        /// Creates the color and coordinate tables empty and fills the fixed light and viewpoint
        /// tables; no output buffer exists until Start, so every drawing call must come after
        /// Start.
        /// </summary>
        public RendVrml()
        {
            // Every distinct point used by any shape, kept in first-use order; a point's position
            // in this list is the index written into coordIndex lists and into the AllCoords node.
            _coords = new System.Collections.Generic.List<PointD>();
            _lineColors = new System.Collections.Generic.List<int>();
            _fillColors = new System.Collections.Generic.List<int>();
            _indent = 0;
            _lineColorIndex = -1;
            _fillColorIndex = -1;

            // Create and load the table of lights.
            _lightDefs = new LIGHTDEF[4];
            // Only the light directions come from the shared table here; the intensities are
            // filled in by SetShading at the end of the constructor.
            for (int i = 0; i < 4; i++)
            {
                RenderBase3d.LIGHT_DEF lightDef = RenderBase3d.gbl3DLightDef[i];
                _lightDefs[i].direction = new PointD(lightDef.x, lightDef.y, lightDef.z);
            }
            // Create and load the table of viewpoints.
            viewpoints = new VIEWPOINTDEF[5];
            // Each entry is a position 50 units out along one axis, a description, and a VRML
            // axis-angle orientation (axis x y z, then angle in radians); 1.5707 and 3.1416 are a
            // quarter turn and a half turn.
            viewpoints[0] = new VIEWPOINTDEF(0, 50, 0, "Top", 1, 0, 0, -1.5707);
            viewpoints[1] = new VIEWPOINTDEF(0, 0, 50, "Front", 0, 1, 0, 0);
            viewpoints[2] = new VIEWPOINTDEF(0, 0, -50, "Back", 0, 1, 0, 3.1416);
            viewpoints[3] = new VIEWPOINTDEF(-50, 0, 0, "Left", 0, 1, 0, -1.5707);
            viewpoints[4] = new VIEWPOINTDEF(50, 0, 0, "Right", 0, 1, 0, 1.5707);

            // Must run after _lightDefs is allocated; the default of 0.2 gives light 0 an ambient
            // intensity of 0.8.
            SetShading(0.2);
        }

        /// <summary>
        /// Returns 0 when no pen color has been set since construction or the last Start.
        /// </summary>
        public override int GetPenColor()
        {
            if (_lineColorIndex == -1)
                return 0;
            return _lineColors[_lineColorIndex];
        }
        /// <summary>
        /// Look in our collection of line colors.  If not present,
        /// add a new entry to the collection.
        /// </summary>
        public override void SetPenColor(int color)
        {
            // Reuses the slot of an equal color, so each color is stored once and its index
            // matches the LineColorN appearance written by WriteColors; setting red, green, red
            // gives indices 0, 1, 0 and two table entries.
            _lineColorIndex = _lineColors.IndexOf(color);
            if (_lineColorIndex == -1)
            {
                _lineColorIndex = _lineColors.Count;
                _lineColors.Add(color);
            }
        }

        /// <summary>
        /// Always reports a width of one; no line width is written to the file.
        /// </summary>
        public override double GetLineWidth()
        {
            return 1.0;

		}

        /// <summary>
        /// Returns 0 when no fill color is current.
        /// </summary>
        public override int GetFillColor()
        {
            if (_fillColorIndex == -1)
                return 0;
            return _fillColors[_fillColorIndex];
        }

        public override void SetFillColor(int color)
        {
            // Same lookup-or-append scheme as SetPenColor, in a separate table whose entries
            // become FillColorN appearances.
            _fillColorIndex = _fillColors.IndexOf(color);
            if (_fillColorIndex == -1)
            {
                _fillColorIndex = _fillColors.Count;
                _fillColors.Add(color);
            }
        }

        /// <summary>
        /// Set the light sources in proportion to the global shading value (0-1)
        /// </summary>
        public override void SetShading(double shading)
        {
            // Every light's direct intensity is its relative share from the global table times the
            // shading, and only light 0 contributes ambient light; with shading 0.2, light 0 gets
            // ambient 0.8 and each light gets 0.2 times its relative intensity.
            for (int i = 0; i < 4; i++)
            {
                _lightDefs[i].ambientIntensity = 0.0;
                _lightDefs[i].intensity = shading * RenderBase3d.gbl3DLightDef[i].relativeIntensity;
            }
            _lightDefs[0].ambientIntensity = 1.0 - shading;
        }

        /// <summary>
        /// Packs the two endpoints into the flat x, y, z layout that LineStrip reads, giving a
        /// two-point strip.
        /// </summary>
        public override void Line(PointD end1, PointD end2)
        {
            double[] pts = { end1.X, end1.Y, end1.Z, end2.X, end2.Y, end2.Z };
            LineStrip(pts);
        }

        /// <summary>
        /// ends3iv holds consecutive x, y, z triples; each triple becomes one coordinate index, and
        /// the list ends with -1 and the bracket that closes the coordIndex opened by PreShape.
        /// </summary>
        public override void LineStrip(double[] ends3iv)
        {
            PreShape(ShapeType.LINE);
            for (int i = 0; i < ends3iv.Length; i += 3)
            {
                WritePoint(ends3iv[i], ends3iv[i + 1], ends3iv[i + 2]);
                Write(", ");
            }

            Write("-1]");
            PostShape(ShapeType.LINE);
        }

        /// <summary>
        /// Each face is written twice, once in the given vertex order and once reversed, so it has
        /// a front on both sides; for points a, b, c, d the indices read a, b, c, d, -1, d, c, b,
        /// a, -1.
        /// </summary>
        public override void Polygon(GeomD geomD, PointD normal, RenderFillType type)
        {
            PreShape(ShapeType.POLYGON);

            // Write coordinates in right-hand screen/OpenGl sense.
            int n = geomD.Count;
            for (int i = 0; i < n; i++)
            {
                PointD p = geomD[i];
                WritePoint(p.X, p.Y, p.Z);
                Write(", ");
            }

            // The -1 ends the first face, and the comma keeps the index list open for the reversed
            // copy.
            Write("-1,");
            WriteNewLine();

            // Write coordinates in left-hand Sketch sense.
            for (int i = n - 1; i >= 0; i--)
            {
                PointD p = geomD[i];
                WritePoint(p.X, p.Y, p.Z);
                Write(", ");
            }

            Write("-1]");
            PostShape(ShapeType.POLYGON);
        }

        /// <summary>
        /// Reads the tessellation as consecutive triangles of three points, writing each triangle
        /// forward and then all of them reversed; for six points p0..p5 the list becomes p0 p1 p2
        /// -1, p3 p4 p5 -1, p5 p4 p3 -1, p2 p1 p0 -1].
        /// </summary>
        public override void Polygon(TessInfo tess, RenderFillType type)
        {
            // An empty tessellation writes no Shape node at all.
            if (tess.PointCount == 0)
                return;

            PreShape(ShapeType.POLYGON);

            // Write coordinates in right-hand screen/OpenGl sense.
            int n = tess.PointCount;
            for (int i = 0; i < n; i++)
            {
                PointD p = tess.GetPoint(i);
                WritePoint(p.X, p.Y, p.Z);
                Write(", ");
                // In the forward pass positions 2, 5, 8 and so on end a triangle.
                if (i % 3 == 2)
                {
                    Write("-1,");
                    WriteNewLine();
                }
            }

            // Write coordinates in left-hand Sketch sense.
            for (int i = n - 1; i >= 0; i--)
            {
                PointD p = tess.GetPoint(i);
                WritePoint(p.X, p.Y, p.Z);
                Write(", ");
                // Walking backward, positions 0, 3, 6 and so on end a triangle; position 0 comes
                // last, so it closes the coordIndex with a bracket instead of a comma.
                if (i % 3 == 0)
                {
                    if (i == 0)
                    {
                        Write("-1]");
                    }
                    else
                    {
                        Write("-1,");
                        WriteNewLine();
                    }
                }
            }
            PostShape(ShapeType.POLYGON);
        }

        /// <summary>
        /// Initialize the object in preparation for writing a file.
        /// </summary>
        public override bool Start(string filename)
        {
            // Clears all per-file state so one instance can write several files in turn.
            _buffer = new System.Text.StringBuilder();
            _indent = 0;
            _coords.Clear();
            _lineColors.Clear(); _lineColorIndex = -1;
            _fillColors.Clear(); _fillColorIndex = -1;
            // The bounding cube grows in WritePoint as points are recorded and is used by
            // WriteTransform to center the scene.
            _bc = BoundingCube.Empty;


            // FileMode.Create replaces an existing file; a failure to open throws from here, so
            // the method only ever returns true.
            _pStream = new System.IO.FileStream(filename, System.IO.FileMode.Create);

            return true;
        }

        /// <summary>
        /// Complete the file.
        /// </summary>
        public override void Finish()
        {
            // The buffer so far holds only shape nodes; they are saved and the buffer is emptied
            // so the header and DEF nodes can be written ahead of them.
            string contents = _buffer.ToString();
            _buffer.Length = 0;
            _indent = 0;

            // Write the rest of the nodes at the end of the output above.
            WriteHeader();
            WriteBackground();
            WriteNavigationInfo();
            WriteViewpoints();
            // Leaves the Group and two Transform children lists open; the closing lines below
            // close them.
            WriteTransform();
            WriteLights();
            // Coordinates and colors are written only now, after every shape has registered its
            // points and colors.
            WriteCoords();
            WriteColors();

            // Write the polygon data from the temporary buffer.
            WriteNewLine();
            WriteNewLine();
            Write("# ----- Polygon data -----");
            // The shape nodes land inside the inner Transform, after the DEF nodes they USE.
            _buffer.Append(contents);

            // Write the closing brackets.
            WriteNewLine();
            WriteNewLine();
            // Closes the three children lists opened in WriteHeader and WriteTransform, innermost
            // first.
            Write("] } # close children and Transform (translate)");
            WriteNewLine();
            Write("] } # close children and Transform (scale/rotate)");
            WriteNewLine();
            Write("] } # close children and Group");
            WriteNewLine();
            WriteNewLine();
            Write("# Have a nice day");
            WriteNewLine();

            // UTF-8 matches the encoding named in the header line.
            Byte[] data = System.Text.UTF8Encoding.UTF8.GetBytes(_buffer.ToString());
            _pStream.Write(data, 0, data.Length);
            // With the stream set to null, Dispose has nothing left to close.
            _pStream.Close(); _pStream = null;
        }

        // -----------------------------------------------------------------------

        private void WriteHeader()
        {
            // The VRML 2.0 header must be the first line of the file.
            Write("#VRML V2.0 utf8");
            WriteNewLine();
            Write("#Created by Sketch(tm)");

            WriteNewLine();
            WriteNewLine();
            Write("# ----- Outer Group Node -----");
            WriteNewLine();
            Write("Group {");
            WriteNewLine();
            Write("children [");
            WriteNewLine();
        }

        /// <summary>
        /// Writes a fixed sky gradient and ground color that do not depend on the drawing.
        /// </summary>
        private void WriteBackground()
        {
            WriteNewLine();
            Write("Background {");
            WriteNewLine(1);
            // Two sky angles go with three sky colors, since VRML takes one angle fewer than
            // colors.
            Write("skyAngle [ 1.2 1.57]");
            WriteNewLine();
            Write("skyColor [0 0.8 0.9, 0 0.3 0.8, 0.9 0.9 0.9]");
            WriteNewLine();
            Write("groundColor [0.2 0.5 0]");
            WriteNewLine();
            WriteNewLine(-1);
            Write("}");
        }

        /// <summary>
        /// Keeps the browser's headlight on and allows any navigation type.
        /// </summary>
        private void WriteNavigationInfo()
        {
            WriteNewLine();
            Write("NavigationInfo {");
            WriteNewLine(1);
            Write("headlight TRUE");
            WriteNewLine();
            Write("type \"ANY\"");
            WriteNewLine(-1);
            Write("}");
        }

        /// <summary>
        /// Writes the five fixed viewpoints from the constructor, each with a field of view of 0.9
        /// radians and jump FALSE.
        /// </summary>
        private void WriteViewpoints()
        {
            WriteNewLine();
            WriteNewLine();
            Write("# ----- Predefined Viewpoints -----");
            for (int i = 0; i < 5; i++)
            {
                WriteNewLine();
                Write("Viewpoint {");
                WriteNewLine(1);
                Write("fieldOfView ");
                WriteFloat(0.9);
                WriteNewLine();
                Write("position ");
                WriteFloats(viewpoints[i].position, 3);
                WriteNewLine();
                Write("jump FALSE");
                WriteNewLine();
                Write("description \"");
                Write(viewpoints[i].description);
                Write("\"");
                WriteNewLine();
                Write("orientation ");
                WriteFloats(viewpoints[i].orientation, 4);
                WriteNewLine(-1);
                Write("}");
            }
        }

        /// <summary>
        /// The outer Transform scales every axis by the fixed 0.00065 and turns a quarter turn
        /// about x; the inner one translates by minus the bounding-cube center. VRML applies the
        /// inner transform first, so points are centered on the origin before they are scaled and
        /// rotated. Both children lists stay open for Finish to close.
        /// </summary>
        private void WriteTransform()
        {
            // Compute scale factor to sort-of fit extent to sphere radius 1.
            double maxDim = 0.00065;
            double[] scales = new double[3] { maxDim, maxDim, maxDim };

            // Compute translation to sort-of center sphere at 0,0,0.
            PointD xlate = -_bc.CenterPoint;

            WriteNewLine();
            WriteNewLine();
            Write("# ----- Transform from Sketch coords -----");
            WriteNewLine();
            Write("Transform {");
            WriteNewLine();
            Write("scale ");
            WriteFloats(scales, 3);
            WriteNewLine();
            Write("rotation 1 0 0 -1.5707");
            WriteNewLine();
            Write("children [");
            WriteNewLine();
            Write("Transform {");
            WriteNewLine();
            Write("translation ");
            WriteFloats(xlate.X, xlate.Y, xlate.Z);
            WriteNewLine();
            Write("children [");
        }

        /// <summary>
        /// Writes four DirectionalLight nodes with the values from SetShading; because they sit
        /// inside both Transform nodes, their directions turn with the scene.
        /// </summary>
        private void WriteLights()
        {
            WriteNewLine();
            WriteNewLine();
            Write("# ----- Lights -----");
            for (int i = 0; i < 4; i++)
            {
                WriteNewLine();
                Write("DirectionalLight {");
                WriteNewLine(1);
                Write("ambientIntensity ");
                WriteFloat(_lightDefs[i].ambientIntensity);
                WriteNewLine();
                Write("intensity ");
                WriteFloat(_lightDefs[i].intensity);
                WriteNewLine();
                Write("color 1 1 1");
                WriteNewLine();
                Write("direction ");
                WriteFloats(_lightDefs[i].direction.X, _lightDefs[i].direction.Y, _lightDefs[i].direction.Z);
                WriteNewLine(-1);
                Write("}");
            }
        }

        /// <summary>
        /// Writes the one Coordinate node, DEF AllCoords, that every shape USEs; it sits in an
        /// IndexedFaceSet with no coordIndex, so it adds no faces of its own. Nothing is written
        /// when no point was recorded.
        /// </summary>
        private void WriteCoords()
        {
            int oldIndent;

            int n = _coords.Count;
            if (n == 0)
                return;

            WriteNewLine();
            WriteNewLine();
            Write("# ----- Coordinates used -----");
            WriteNewLine();
            Write("Shape {");
            WriteNewLine(1);
            Write("geometry IndexedFaceSet {");
            WriteNewLine(1);
            Write("coord DEF AllCoords Coordinate {");
            WriteNewLine(1);
            Write("point [");
            oldIndent = _indent;
            // Points are written at a fixed one-tab indent whatever the nesting; the saved indent
            // is restored afterward so the closing braces line up.
            _indent = 1;
            WriteNewLine();
            for (int i = 0; i < n; i++)
            {
                WriteFloats(_coords[i].X, _coords[i].Y, _coords[i].Z);
                if (i == n - 1)
                    Write("]");
                else
                {
                    Write(",");
                    WriteNewLine();
                    // After every tenth point a comment gives the running count, e.g. "# 10" after
                    // index 9, to help find an index by eye.
                    if (i % 10 == 9)
                    {
                        Write("# ");
                        WriteInt(i + 1);
                        WriteNewLine();
                    }
                }
            }
            _indent = oldIndent;
            WriteNewLine(-1);
            Write("}");
            WriteNewLine(-1);
            Write("}");
            WriteNewLine(-1);
            Write("}");
        }

        /// <summary>
        /// Writes one appearance per table entry, numbered by its table position, so LineColor0,
        /// FillColor0 and so on match the indices that PostShape USEs.
        /// </summary>
        private void WriteColors()
        {
            WriteNewLine();
            WriteNewLine();
            Write("# ----- Colors used -----");


            // Write the line colors.
            int n = _lineColors.Count;
            for (int i = 0; i < n; i++)
                WriteColor(i, _lineColors[i], true);

            // Write the fill colors.
            n = _fillColors.Count;
            for (int i = 0; i < n; i++)
                WriteColor(i, _fillColors[i], false);
        }

        /// <summary>
        /// Defines an Appearance named LineColor or FillColor plus the index, in a Shape with no
        /// geometry. Channels are scaled from 0-255 to 0-1, so 255 becomes 1 and 51 becomes 0.2.
        /// Line colors go in emissiveColor because VRML line sets are not lit; fill colors go in
        /// diffuseColor with full ambient response so the scene lights shade them.
        /// </summary>
        private void WriteColor(int i, int rgb, bool isLineColor)
        {
            double[] colors = { SysCore.GetRed(rgb) / 255.0, SysCore.GetGreen(rgb) / 255.0, SysCore.GetBlue(rgb) / 255.0 };
            WriteNewLine();
            Write("Shape {");
            WriteNewLine(1);
            Write("appearance DEF ");

            Write(isLineColor ? "LineColor" : "FillColor");

            WriteInt(i);
            Write(" Appearance {");
            WriteNewLine(1);
            Write("material Material {");
            WriteNewLine(1);

            if (isLineColor)
            {
                Write("emissiveColor ");
            }
            else
            {
                Write("ambientIntensity 1");
                WriteNewLine();
                Write("diffuseColor ");
            }

            WriteFloats(colors, 3);
            WriteNewLine(-1);
            Write("}");
            WriteNewLine(-1);
            Write("}");
            WriteNewLine(-1);
            Write("}");
        }

        /// <summary>
        /// Opens a Shape and its line or face set, points it at the shared AllCoords and opens
        /// coordIndex; the caller writes the indices and the closing bracket, then calls PostShape.
        /// </summary>
        private void PreShape(ShapeType type)
        {
            WriteNewLine();
            Write("Shape {");
            WriteNewLine(1);
            Write("geometry ");
            Write(type == ShapeType.LINE ? "IndexedLineSet {" : "IndexedFaceSet {");
            WriteNewLine(1);
            Write("coord USE AllCoords");
            WriteNewLine();
            Write("coordIndex [");
            // The extra indent level is given back by the first WriteNewLine(-1) in PostShape.
            _indent++;
        }

        /// <summary>
        /// Closes the geometry with one color per face and, for faces, one normal per face, then
        /// attaches the appearance for whichever color index is current when the shape is drawn.
        /// </summary>
        private void PostShape(ShapeType type)
        {
            WriteNewLine(-1);
            Write("colorPerVertex FALSE");
            if (type == ShapeType.POLYGON)
            {
                WriteNewLine();
                Write("normalPerVertex FALSE");
            }
            WriteNewLine(-1);
            Write("}");
            WriteNewLine();
            Write("appearance USE ");
            if (type == ShapeType.LINE)
            {
                Write("LineColor");
                WriteInt(_lineColorIndex);
            }
            else
            {
                Write("FillColor");
                WriteInt(_fillColorIndex);
            }
            WriteNewLine(-1);
            Write("}");
        }


        // -------------------------------------------------------------------

        #region Formatted text writing

        private void WriteNewLine()
        {
            WriteNewLine(0);
        }

        /// <summary>
        /// Writes CRLF and applies the indent change before writing the tabs, never below zero, so
        /// WriteNewLine(-1) puts a closing brace at the outer level.
        /// </summary>
        private void WriteNewLine(int changeIndent)
        {
            Write("\r\n");
            _indent += changeIndent;
            _indent = System.Math.Max(0, _indent);
            for (int i = 0; i < _indent; i++)
                Write("\t");
        }

        /// <summary>
        /// Writes the index of the point in the shared coordinate list (AllCoords), adding the
        /// point there, and to the scene's bounds, the first time it is used.
        /// </summary>
        private void WritePoint(double x, double y, double z)
        {
            PointD p = new PointD(x, y, z);
            // A linear search on equality, so only identical points share an index; points are
            // shared across all shapes in the file.
            int index = _coords.IndexOf(p);
            if (index < 0)
            {
                index = _coords.Count;
                _coords.Add(p);
                _bc = _bc + p;
            }
            WriteInt(index);
        }

        private void WriteInt(int value)
        {
            _buffer.Append(value.ToString());
        }

        private void WriteFloat(double value)
        {
            // Invariant culture keeps '.' as the decimal separator, as VRML needs, whatever the
            // machine's locale.
            _buffer.Append(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        private void WriteFloats(double x, double y, double z)
        {
            WriteFloat(x);
            Write(" ");
            WriteFloat(y);
            Write(" ");
            WriteFloat(z);
        }

        /// <summary>
        /// Writes the first n values separated by single spaces, with no trailing space.
        /// </summary>
        private void WriteFloats(double[] values, int n)
        {
            for (int i = 0; i < n; i++)
            {
                WriteFloat(values[i]);
                if (i < n - 1)
                    Write(" ");
            }
        }

        private void Write(string str)
        {
            _buffer.Append(str);
        }
        #endregion

        /// <summary>
        /// Closes the file when Finish never ran; after Finish the stream is null and this does
        /// nothing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _pStream != null)
            {
                _pStream.Dispose();
                _pStream = null;
            }
        }

        // -------------------------------------------------------------------

        private System.Collections.Generic.List<PointD> _coords;
        private System.IO.FileStream _pStream;
        /// <summary>
        /// Holds all output text; between Start and Finish it contains only shape nodes.
        /// </summary>
        private System.Text.StringBuilder _buffer;
        /// <summary>
        /// Current tab depth written after each line break.
        /// </summary>
        private int _indent;

        // Look-up table for the colors of objects we need to render.
        // These tables are accessed like dictionaries,
        // but have a fixed correspondence between the keys (index)
        // and values.
        private System.Collections.Generic.List<int> _lineColors;
        /// <summary>
        /// Index into _lineColors of the current pen color, or -1 when none is set.
        /// </summary>
        private int _lineColorIndex;

        private System.Collections.Generic.List<int> _fillColors;
        /// <summary>
        /// Index into _fillColors of the current fill color, or -1 when none is set.
        /// </summary>
        private int _fillColorIndex;

        // Table of all the 3-space lights.
        #region

        private LIGHTDEF[] _lightDefs;

        // Store some info about the bounds of the scene.
        private BoundingCube _bc;

        // Bundle up the convenient viewpoint values.
        private struct VIEWPOINTDEF
        {
            /// <summary>
            /// position is a 3-vector and orientation a VRML axis-angle 4-vector; WriteViewpoints
            /// writes both as they are.
            /// </summary>
            public VIEWPOINTDEF(double p0, double p1, double p2, string d,
                double o0, double o1, double o2, double o3)
            {
                position = new double[3];
                orientation = new double[4];
                position[0] = p0;
                position[1] = p1;
                position[2] = p2;
                description = d;
                orientation[0] = o0;
                orientation[1] = o1;
                orientation[2] = o2;
                orientation[3] = o3;
            }
            public double[] position;
            public string description;
            public double[] orientation;
        };

        // Predefined viewpoints for the user to choose from.
        private VIEWPOINTDEF[] viewpoints;

        // Bundle up convenient VRML lighting values.
        private struct LIGHTDEF
        {
            /// <summary>
            /// Values written straight into one DirectionalLight node.
            /// </summary>
            public double ambientIntensity;
            public double intensity;
            public PointD direction;
        };

        /// <summary>
        /// Selects IndexedLineSet or IndexedFaceSet and which color table the shape's appearance
        /// comes from.
        /// </summary>
        private enum ShapeType { LINE, POLYGON };
        #endregion
    } // RendVrml

} // Sketch.Sys
