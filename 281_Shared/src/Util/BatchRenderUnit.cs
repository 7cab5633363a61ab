/*
 * Turns a flat array of double x, y, z corners of quads or triangles into a float vertex buffer
 * for glDrawArrays, either as triangles or as pairs of line endpoints tracing each edge. Each Set
 * call checks the primitive count against the array length, sizes the buffer, records DrawCount
 * and the drawing mode, then writes three floats per emitted vertex. The renderer sets Color after
 * the Set call and later reads Coords, DrawCount and Outline to choose between line and triangle
 * drawing.
 */
using System.Drawing;
using Color = System.Drawing.Color; // Sketch.Sys.Color is a static class of colour helpers
using Sketch.Sys;

namespace Shared.Util {
    /// <summary>
    /// Builds an array of coordinates to use in OpenGL. In the input, the coordinates for one quad
    /// are 12 values long. Filled quads are drawn as two triangles in the order 0, 1, 2; 0, 2, 3.
    /// Outlines are drawn as one line per edge.
    /// </summary>
    public class BatchRenderUnit {
        #region Constants

        /// <summary>
        /// Vertex counts per primitive. The Set methods multiply them to size DrawCount and the
        /// buffer, and VERTS_PER_TRI (3) also serves as the stride of one x, y, z triple in the
        /// input.
        /// </summary>
        private const int VERTS_PER_LINE = 2;
        private const int VERTS_PER_TRI = 3;
        private const int VERTS_PER_QUAD = 4;

        #endregion

        #region Fields

        /// <summary>
        /// Replaced by each Set call that finds at least one primitive; holds three floats per
        /// vertex in drawing order.
        /// </summary>
        private float[] _coords;
        private bool _outline;
        #endregion

        #region Properties

        /// <summary>
        /// Primitive count the last successful Set call actually used, which may differ from the
        /// count the caller passed.
        /// </summary>
        public int NumPrims { get; set; }
        /// <summary>
        /// Number of vertices, not floats, to draw; equals Coords.Length / 3, so 2 filled quads
        /// give 12 vertices and 36 floats.
        /// </summary>
        public int DrawCount { get; set; }
        public Color Color { get; set; }

        /// <summary>
        /// True when Coords holds line endpoint pairs rather than triangles; only the Set methods
        /// change it.
        /// </summary>
        public bool Outline {
            get {
                return _outline;
            }
        }

        public float[] Coords {
            get {
                return _coords;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Reads 12 doubles per quad (four corners of x, y, z) and emits either 8 line vertices or
        /// 6 triangle vertices per quad. When the array length and numPrims disagree the length
        /// wins: 25 values give 25 / 12 = 2 quads and the last value is ignored.
        /// </summary>
        public void SetQuads( int numPrims, double[] vertices, bool outline ) {
            const int VERTS_PER_PRIM = 12;
            if ( vertices.Length != numPrims * VERTS_PER_PRIM ) {
                numPrims = vertices.Length / VERTS_PER_PRIM;
            }

            // Fewer than 12 values give zero quads, and returning here leaves Coords, DrawCount,
            // NumPrims and Outline as before, so a new unit keeps null Coords and DrawCount 0.
            if ( numPrims <= 0 ) {
                return;
            }

            int FLOATS_PER_VERT;
            if ( outline ) {
                // Outline: 4 edges of 2 vertices each, so 8 vertices per quad.
                DrawCount = numPrims * VERTS_PER_QUAD * VERTS_PER_LINE;
                FLOATS_PER_VERT = VERTS_PER_QUAD * VERTS_PER_LINE;
            } else {
                // Filled: two triangles of 3 vertices, so 6 vertices per quad.
                DrawCount = numPrims * 2 * VERTS_PER_TRI;
                FLOATS_PER_VERT = 2 * VERTS_PER_TRI;
            }
            NumPrims = numPrims;
            _outline = outline;

            // Three floats per vertex: one outlined quad takes 8 * 3 = 24 floats, one filled quad
            // 6 * 3 = 18.
            _coords = new float[numPrims * FLOATS_PER_VERT * VERTS_PER_TRI];

            int index = 0;
            int verticeIndex = 0;
            // index walks the output three floats at a time and verticeIndex walks the input three
            // doubles at a time; both only move forward, so quad i reads doubles 12i to 12i + 11.
            for ( int i = 0; i < numPrims; i++ ) {
                float p1X = (float)vertices[verticeIndex];
                float p1Y = (float)vertices[verticeIndex + 1];
                float p1Z = (float)vertices[verticeIndex + 2];
                verticeIndex = verticeIndex + VERTS_PER_TRI;
                float p2X = (float)vertices[verticeIndex];
                float p2Y = (float)vertices[verticeIndex + 1];
                float p2Z = (float)vertices[verticeIndex + 2];
                verticeIndex = verticeIndex + VERTS_PER_TRI;
                float p3X = (float)vertices[verticeIndex];
                float p3Y = (float)vertices[verticeIndex + 1];
                float p3Z = (float)vertices[verticeIndex + 2];
                verticeIndex = verticeIndex + VERTS_PER_TRI;
                float p4X = (float)vertices[verticeIndex];
                float p4Y = (float)vertices[verticeIndex + 1];
                float p4Z = (float)vertices[verticeIndex + 2];
                // With all four corners read, the outline branch emits the edges p1-p2, p2-p3,
                // p3-p4 and p4-p1 as separate vertex pairs, because GL line mode joins vertices
                // two by two and shares none; the filled branch keeps each triangle in the input's
                // corner order.
                verticeIndex = verticeIndex + VERTS_PER_TRI;
                //// Render the unit using the outline rendering method.
                if ( outline ) {
                    // Line 1 Vert 0
                    _coords[index] = p1X;      _coords[index + 1] = p1Y;      _coords[index + 2] = p1Z;
                    index = index + 3;
                    // Line 2 Vert 0
                    _coords[index] = p2X;      _coords[index + 1] = p2Y;      _coords[index + 2] = p2Z;
                    index = index + 3;

                    // Line 2 Vert 1
                    _coords[index] = p2X;      _coords[index + 1] = p2Y;      _coords[index + 2] = p2Z;
                    index = index + 3;
                    // Line 3 Vert 0
                    _coords[index] = p3X;      _coords[index + 1] = p3Y;      _coords[index + 2] = p3Z;
                    index = index + 3;

                    // Line 3 Vert 1
                    _coords[index] = p3X;      _coords[index + 1] = p3Y;      _coords[index + 2] = p3Z;
                    index = index + 3;
                    // Line 4 Vert 0
                    _coords[index] = p4X;      _coords[index + 1] = p4Y;      _coords[index + 2] = p4Z;
                    index = index + 3;

                    // Line 4 Vert 1
                    _coords[index] = p4X;      _coords[index + 1] = p4Y;      _coords[index + 2] = p4Z;
                    index = index + 3;
                    // Line 1 Vert 1
                    _coords[index] = p1X;      _coords[index + 1] = p1Y;      _coords[index + 2] = p1Z;
                    index = index + 3;
                } else {//// Render the unit using the triangle rendering method.
                    // Tri 1 Vert 0
                    _coords[index] = p1X;      _coords[index + 1] = p1Y;      _coords[index + 2] = p1Z;
                    index = index + 3;
                    // Tri 1 Vert 1
                    _coords[index] = p2X;      _coords[index + 1] = p2Y;      _coords[index + 2] = p2Z;
                    index = index + 3;
                    // Tri 1 Vert 2
                    _coords[index] = p3X;      _coords[index + 1] = p3Y;      _coords[index + 2] = p3Z;
                    index = index + 3;
                    // Tri 2 Vert 0
                    _coords[index] = p1X;      _coords[index + 1] = p1Y;      _coords[index + 2] = p1Z;
                    index = index + 3;
                    // Tri 2 Vert 1
                    _coords[index] = p3X;      _coords[index + 1] = p3Y;      _coords[index + 2] = p3Z;
                    index = index + 3;
                    // Tri 2 Vert 2
                    _coords[index] = p4X;      _coords[index + 1] = p4Y;      _coords[index + 2] = p4Z;
                    index = index + 3;
                }
            }
        }

        /// <summary>
        /// Same scheme as SetQuads with 9 doubles per triangle: outlines emit 6 vertices for the 3
        /// edges and fills copy the 3 corners once. For example numPrims 4 with 30 values falls
        /// back to 30 / 9 = 3 triangles.
        /// </summary>
        public void SetTriangles( int numPrims, double[] vertices, bool outline ) {
            const int VERTS_PER_PRIM = 9;
            if (vertices.Length != numPrims * VERTS_PER_PRIM) {
                numPrims = vertices.Length / VERTS_PER_PRIM;
            }

            // Fewer than 9 values stop here with the earlier state untouched.
            if ( numPrims <= 0 ) {
                return;
            }

            int FLOATS_PER_VERT;
            if ( outline ) {
                DrawCount = numPrims * VERTS_PER_TRI * VERTS_PER_LINE;
                FLOATS_PER_VERT = VERTS_PER_LINE * VERTS_PER_TRI;
            } else {
                DrawCount = numPrims * VERTS_PER_TRI;
                FLOATS_PER_VERT = VERTS_PER_TRI;
            }
            NumPrims = numPrims;
            _outline = outline;

            // One outlined triangle takes 6 * 3 = 18 floats, one filled triangle 3 * 3 = 9.
            _coords = new float[numPrims * FLOATS_PER_VERT * VERTS_PER_TRI];

            int index = 0;
            int verticeIndex = 0;
            for ( int i = 0; i < numPrims; i++ ) {
                float p1X = (float)vertices[verticeIndex];
                float p1Y = (float)vertices[verticeIndex + 1];
                float p1Z = (float)vertices[verticeIndex + 2];
                verticeIndex = verticeIndex + VERTS_PER_TRI;
                float p2X = (float)vertices[verticeIndex];
                float p2Y = (float)vertices[verticeIndex + 1];
                float p2Z = (float)vertices[verticeIndex + 2];
                verticeIndex = verticeIndex + VERTS_PER_TRI;
                float p3X = (float)vertices[verticeIndex];
                float p3Y = (float)vertices[verticeIndex + 1];
                float p3Z = (float)vertices[verticeIndex + 2];
                // The outline branch writes the edges p1-p2, p2-p3 and p3-p1; the filled branch
                // copies the corners once in input order.
                verticeIndex = verticeIndex + VERTS_PER_TRI;
                //// Render the unit using the outline rendering method.
                if ( outline ) {
                    // Line 1 Vert 0
                    _coords[index] = p1X;      _coords[index + 1] = p1Y;      _coords[index + 2] = p1Z;
                    index = index + 3;
                    // Line 2 Vert 0
                    _coords[index] = p2X;      _coords[index + 1] = p2Y;      _coords[index + 2] = p2Z;
                    index = index + 3;

                    // Line 2 Vert 1
                    _coords[index] = p2X;      _coords[index + 1] = p2Y;      _coords[index + 2] = p2Z;
                    index = index + 3;
                    // Line 3 Vert 0
                    _coords[index] = p3X;      _coords[index + 1] = p3Y;      _coords[index + 2] = p3Z;
                    index = index + 3;

                    // Line 3 Vert 1
                    _coords[index] = p3X;      _coords[index + 1] = p3Y;      _coords[index + 2] = p3Z;
                    index = index + 3;
                    // Line 1 Vert 1
                    _coords[index] = p1X;      _coords[index + 1] = p1Y;      _coords[index + 2] = p1Z;
                    index = index + 3;
                } else {//// Render the unit using the triangle rendering method.
                    // Tri 1 Vert 0
                    _coords[index] = p1X;      _coords[index + 1] = p1Y;      _coords[index + 2] = p1Z;
                    index = index + 3;
                    // Tri 1 Vert 1
                    _coords[index] = p2X;      _coords[index + 1] = p2Y;      _coords[index + 2] = p2Z;
                    index = index + 3;
                    // Tri 1 Vert 2
                    _coords[index] = p3X;      _coords[index + 1] = p3Y;      _coords[index + 2] = p3Z;
                    index = index + 3;
                }
            }
        }
        #endregion
    }
}
