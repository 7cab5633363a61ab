/*
 * Queues 3D drawing calls from the RenderBase3d interface and replays them with fixed-function
 * OpenGL ES 1.1 client vertex arrays. Polygon and TexturedPolygon queue RenderUnit entries, lines
 * and single quads become polygons handed to the base Polygon overload, and quad and triangle
 * batches become BatchRenderUnit buffers; nothing is drawn until RenderFrame walks both lists.
 * Camera and viewport calls go to the base class first and then set the GL matrix or viewport at
 * once. Initialize sets GL state once, and Clear empties the queues, so the calls made after it
 * and before RenderFrame make up the frame.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using OpenTK.Graphics.ES11;
using Sketch.Sys;
using RenderFillType=Sketch.Sys.RenderFillType;
using Color = System.Drawing.Color;

namespace Shared.Util {
	public class RenderOpengl:RenderBase3d {
        #region Constants

        // Scale applied when projecting coordinates.
        private const float SCALE_FACTOR = 0.05f;
        #endregion

        #region Fields

        /// <summary>
        /// The properties return these same lists, so units a caller adds directly are drawn too;
        /// only Clear empties them.
        /// </summary>
        private readonly List<RenderUnit> _renderUnits = new List<RenderUnit>();
        private readonly List<BatchRenderUnit> _batchRenderUnits = new List<BatchRenderUnit>();

        #endregion

        #region Constructor
        /// <summary>
        /// Empty Constructor
        /// </summary>
        public RenderOpengl() {
            
        }
	    #endregion

        #region Properties
        /// <summary>
        /// Background colour as a packed ARGB int, decoded with Color.FromArgb at the start of
        /// RenderFrame.
        /// </summary>
        public int ClearColor { get; set; }

        public List<RenderUnit> RenderUnits {
            get { return _renderUnits;}}

        public List<BatchRenderUnit> BatchRenderUnits {
            get { return _batchRenderUnits; }
        }

        public Rect ViewPortRect { get; private set; }
        #endregion

        #region Methods

        /// <summary>
        /// Clears colour and depth, then draws every RenderUnit followed by every BatchRenderUnit
        /// from client-side arrays of three floats per vertex. Each unit's alpha is replaced with
        /// 150, about 59% opacity, so with the blending set in Initialize all geometry is
        /// translucent whatever alpha the unit holds.
        /// </summary>
        public void RenderFrame() {
            OpenTK.Graphics.ES20.GL.ClearColor(Color.FromArgb(ClearColor));
            OpenTK.Graphics.ES20.GL.Clear(OpenTK.Graphics.ES20.ClearBufferMask.DepthBufferBit | OpenTK.Graphics.ES20.ClearBufferMask.ColorBufferBit);

            GL.EnableClientState(All.VertexArray);
            GL.FrontFace(All.Ccw);
            foreach (var ru in RenderUnits) {
                GL.Color4(ru.Color.R, ru.Color.G, ru.Color.B, (byte)150);
                GL.VertexPointer(3, All.Float, 0, ru.Coords.ToArray());

                // RFT_BOTH draws the same vertices twice, triangles then lines over them; RFT_FILL
                // and any other type take the default path.
                switch (ru.FillType) {
                    case RenderFillType.RFT_OUTLINE:
                        GL.DrawArrays(All.Lines, 0, ru.TessInfo.Count);
                        break;
                    case RenderFillType.RFT_BOTH:
                        GL.DrawArrays(All.Triangles,0,ru.TessInfo.Count);
                        GL.DrawArrays(All.Lines, 0, ru.TessInfo.Count);
                        break;
                    default:
                        GL.DrawArrays(All.Triangles, 0, ru.TessInfo.Count);
                        break;
                }
            }
            foreach ( var ru in BatchRenderUnits ) {
                GL.Color4( ru.Color.R, ru.Color.G, ru.Color.B, (byte)150 );
                GL.VertexPointer(3, All.Float, 0, ru.Coords );
                // DrawCount counts vertices, not floats, and the unit's Outline flag picks lines
                // or triangles.
                if ( ru.Outline ) {
                    GL.DrawArrays( All.Lines, 0, ru.DrawCount );
                } else {
                    GL.DrawArrays( All.Triangles, 0, ru.DrawCount );                 
                }
            }
            GL.DisableClientState(All.VertexArray);
        }

        /// <summary>
        /// Depth clears to the far value 1.0, and LEQUAL lets a fragment pass at the same depth as
        /// an earlier one, as when RFT_BOTH lines cover their own triangles. SrcAlpha /
        /// OneMinusSrcAlpha blending mixes each unit with what lies behind it in proportion to its
        /// alpha.
        /// </summary>
        public void Initialize() {
            GL.ClearDepth(1.0f);                
            GL.Enable(All.DepthTest);
            GL.DepthFunc(All.Lequal);
            GL.Hint(All.PerspectiveCorrectionHint, All.Nicest);
            GL.Hint(All.LineSmoothHint, All.Nicest);
            GL.Enable(All.Blend);
            GL.BlendFunc(All.SrcAlpha, All.OneMinusSrcAlpha);
        }

        /// <summary>
        /// Drops every queued unit so the next RenderFrame shows only later calls, and keeps
        /// clearColor for its GL clear.
        /// </summary>
        public override void Clear(int clearColor) {
            base.Clear(clearColor);
            ClearColor = clearColor;
            _renderUnits.Clear();
            _batchRenderUnits.Clear();
        }

        public override void LookAt(double eyex, double eyey, double eyez, double centerx, 
            double centery, double centerz, double upx, double upy, double upz) {
            base.LookAt(eyex, eyey, eyez, centerx, centery, centerz, upx, upy, upz);
            PointD center = new PointD(centerx, centery, centerz);
            PointD eye = new PointD(eyex, eyey, eyez);
            PointD up = new PointD(upx, upy, upz);

            Mat4 tempMat = new Mat4();
            tempMat.SetLookAt(eye,center,up);

            PointD x,y,z,w;
            tempMat.Get3x4Col(out x, out y, out z, out w);
            // MultMatrix reads 16 floats in column-major order, so x, y and z become the first
            // three columns and w the fourth, translation column, with a bottom row of 0, 0, 0, 1.
            float[] newMat ={
                (float)x.X, (float)x.Y, (float)x.Z, 0f,
                (float)y.X, (float)y.Y, (float)y.Z, 0f,
                (float)z.X, (float)z.Y, (float)z.Z, 0f,
                (float)w.X, (float)w.Y, (float)w.Z,  1f,
            };
            
            GL.MatrixMode(All.Modelview);
            // Loading the identity first makes MultMatrix replace any earlier model-view matrix
            // rather than compose with it.
            GL.LoadIdentity();
            GL.MultMatrix(newMat);
        }

        public override void OrthoProjection( double left, double right, double bottom, double top,
			double nearPl, double farPl) {
            base.OrthoProjection(left, right, bottom, top, nearPl, farPl);
            
            GL.MatrixMode(All.Projection);
            // Ortho and Perspective both load the identity first, so each call replaces the
            // previous projection.
            GL.LoadIdentity();

            GL.Ortho((float)left, (float)right, (float)bottom, (float)top, (float)nearPl, (float)farPl);
		}

		/// <summary>
		/// The half-height at the near plane is tan(field/2) times near, and the half-width is that
		/// times aspect. For example, field 90, near 1 and aspect 1.5 give rad 1 and wd 1.5.
		/// </summary>
		public override void Perspective(double field, double aspect, double nearPl, double farPl) {
			base.Perspective(field, aspect, nearPl, farPl);
            // field is in degrees; half of it is converted to radians with PI / 180 before the
            // tangent.
            float rad = ( float )Math.Tan( ( float )field * 0.5f * ( float )Math.PI * ( 1f / 180f ) ) * ( float )nearPl;
            float wd  = ( float )aspect * rad;

            GL.MatrixMode( All.Projection );
            GL.LoadIdentity();

            GL.Frustum( -wd, wd, -rad, rad, ( float )nearPl, ( float )farPl );
		}

		public override void ViewPort(Rect newRect) {
            base.ViewPort(newRect);
            ViewPortRect = new Rect(newRect.X, newRect.Y, newRect.Width, newRect.Height);

            // Values are truncated to int, so a rectangle at X 10.7 starts at pixel 10.
            GL.Viewport((int)ViewPortRect.X, (int)ViewPortRect.Y,
                (int)ViewPortRect.Width, (int)ViewPortRect.Height);
        }

		/// <summary>
		/// Queues the tessellation for RenderFrame without drawing it. Outlines take the pen colour
		/// and every other fill type the fill colour, both with GetFillAlpha as alpha, which
		/// RenderFrame later replaces with 150.
		/// </summary>
		public override void Polygon(TessInfo tess, RenderFillType type) {
            //Get the pen color
            Color penColor = Color.FromArgb(GetFillColor());
            if (type == RenderFillType.RFT_OUTLINE) {
                penColor = Color.FromArgb(GetPenColor());
            }
          
            //Affix the color
            RenderUnits.Add(new RenderUnit()
            {
                FillType =  type,
                TessInfo = tess,
                Color = Color.FromArgb(GetFillAlpha(), penColor.R, penColor.G, penColor.B)
            });
		}

        public override Mat4 GetViewMatrix() {
            Mat4 tempMat = new Mat4();
            // y is passed as Y + Height first and then Y, the reverse of the x pair's order; a
            // rectangle of 0, 0, 800, 600 gives 0, 800, 600, 0.
            tempMat.SetViewPort(_vpRect.X, _vpRect.X + _vpRect.Width,
                _vpRect.Y + _vpRect.Height, _vpRect.Y);
            return tempMat;
        }

        /// <summary>
        /// Renders a line as a filled box around the input segment.
        /// </summary>
        /// <param name="line">Input line.</param>
		public override void Line(LineSeg line) {
            double zOffset = 127;
            // Get the center of the line
            PointD center = line.GetMidPoint();
            center = new PointD(center.X, center.Y, center.Z + zOffset);
            PointD lineVec = line.GetVector();
            PointD zAxis = new PointD(0, 0, 1);
            PointD xAxis = lineVec;
			
            // The cross product with the z axis lies in the x-y plane at right angles to the
            // segment; it is passed to Cube with lineVec and zAxis, around a centre lifted 127
            // above the midpoint in z.
            xAxis = PointD.CrossProduct(xAxis, zAxis);
			
            Polygons polys = new Polygons();
            Cube(center, lineVec, xAxis, zAxis, line.GetLength(), 127, 127, polys);
			
			// Every face Cube added to polys is queued as a filled polygon with its own surface
			// normal.
			foreach (Polygon poly in polys) {
			    PointD xLine = poly.GetSurfaceNormal();
			    this.Polygon(poly, xLine, RenderFillType.RFT_FILL);
			}
		}
        
        public override void LineStrip(double[] ends3iv) {
            // ends3iv holds x, y, z triples and point k is joined to point k + 1, so 9 values give
            // two segments (i = 0 and 3), and fewer than two points give none.
            for (int i = 0; i < ends3iv.Length - 3; i += 3) {
                checked {
                    PointD end1 = new PointD(ends3iv[i], ends3iv[i + 1], ends3iv[i + 2]);
                    PointD end2 = new PointD(ends3iv[i + 3], ends3iv[i + 4], ends3iv[i + 5]);

                    Line(end1, end2);
                }
			}
        }
        
        public override void Line(PointD end1, PointD end2) {
            LineSeg line = new LineSeg(end1, end2);

            Line(line);
        }

        /// <summary>
        /// id, texWidth and texHeight are not used; the four corners become one polygon in the
        /// order given, with the normal it computes.
        /// </summary>
        public override void DrawQuad(PointD p1, PointD p2, PointD p3, PointD p4, int id, RenderFillType type, double texWidth, double texHeight) {
            Polygon poly3d = new Polygon();
			
            poly3d.AddPoint(p1);
            poly3d.AddPoint(p2);
            poly3d.AddPoint(p3);
            poly3d.AddPoint(p4);
			
            PointD normal = poly3d.GetSurfaceNormal();

            Polygon(poly3d, normal, type);
        }

        /// <summary>
        /// Only RFT_OUTLINE gives outlines in the pen colour; RFT_BOTH and other types give filled
        /// triangles only. normals, texCoords and texId are not used, and the colour is set on the
        /// unit after SetQuads.
        /// </summary>
        public override void DrawQuadBatch( int numQuads, double[] vertices, float[] normals,
                                            float[] texCoords, int texId, RenderFillType rfType ) {
            bool outline = false;
            Color penColor = Color.FromArgb( GetFillColor() );
            if ( rfType == RenderFillType.RFT_OUTLINE ) {
                outline = true;
                penColor = Color.FromArgb( GetPenColor());
            }

            BatchRenderUnit unit = new BatchRenderUnit();
            unit.SetQuads( numQuads, vertices, outline );
            unit.Color = penColor;
            _batchRenderUnits.Add( unit );
        }

        public override void DrawTriangleBatch( int numTris, double[] vertices, float[] normals,
                                            float[] texCoords, int texId, RenderFillType rfType ) {
            bool outline = false;
            Color penColor = Color.FromArgb( GetFillColor() );
            if ( rfType == RenderFillType.RFT_OUTLINE ) {
                outline = true;
                penColor = Color.FromArgb( GetPenColor());
            }

            BatchRenderUnit unit = new BatchRenderUnit();
            unit.SetTriangles( numTris, vertices, outline );
            unit.Color = penColor;
            _batchRenderUnits.Add( unit );
        }

        /// <summary>
        /// Projects the 3-dimensional coordinates.
        /// </summary>
        /// <param name="ends3dv">Ends3dv.</param>
        /// <param name="newEnds3dv">New ends3dv.</param>
        private static void Project3d(PointD ends3dv, float[] newEnds3dv) {
            // All Project3d overloads multiply by SCALE_FACTOR, so 40 becomes 2; the array needs
            // at least three slots.
            newEnds3dv[0] = (float)(ends3dv.X * SCALE_FACTOR);
            newEnds3dv[1] = (float)(ends3dv.Y * SCALE_FACTOR);
            newEnds3dv[2] = (float)(ends3dv.Z * SCALE_FACTOR);
        }

        private static void Project3d(double x, double y, double z, double[] newEnds3dv) {
            newEnds3dv[0] = (x * SCALE_FACTOR);
            newEnds3dv[1] = (y * SCALE_FACTOR);
            newEnds3dv[2] = (z * SCALE_FACTOR);
        }

        private static void Project3d( double orgdbl, ref double newdbl ) {
            newdbl = (orgdbl * SCALE_FACTOR);
        }
        /// <summary>
        /// Same thing as Project3d, but for only one int.
        /// </summary>
        /// <param name="orgS32">OrgS32.</param>
        /// <param name="newS32">NewS32.</param>
		private void Project3d(int orgS32, ref int newS32) {
            // The product is a float and the cast truncates toward zero, so 30 gives 1.5 and then
            // 1; checked makes an out-of-range result throw OverflowException instead of wrapping.
            checked { newS32 = (int)(orgS32 * SCALE_FACTOR); }
        }

        private static float Project3d(float orgfloat) {
            return (float)(orgfloat * SCALE_FACTOR);
        }

        /// <summary>
        /// textureID and texCoords3dv are not used: the polygon is queued as a plain fill in the
        /// current fill colour.
        /// </summary>
        public override void TexturedPolygon(TessInfo tess, double[] texCoords3dv, int textureID) {
            Polygon(tess, RenderFillType.RFT_FILL);
        }
        #endregion
    }
}
