/*
 * Draws the program's 3D scenes through a SharpGL context, using the fixed-function OpenGL
 * pipeline. InitializeEngine creates the context on a device-context handle and sets up depth
 * testing, colour material, the lights and the normalisation cube map once. Each frame a caller
 * makes the context current, sets a projection and LookAt, issues drawing calls, and ends with
 * Finish, which blits to the screen unless drawing goes to memory. Coordinates are shrunk by
 * SCALE_FACTOR in both the projection and the modelview. GL texture names are cached in three
 * places: an array for integer texture IDs, a dictionary for string IDs, and an array of image
 * slots; Deconstruct deletes all three.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Sketch.Interface;
using SharpGL;
using Sketch.Data.Res;
using Sketch.Sys;
using SharpGL.Version;

namespace Opengl
{
    /// <summary>
    /// Wraps one SharpGL context and the texture names it creates. Most members dereference gl,
    /// which is null until InitializeEngine is given a nonzero device-context handle.
    /// </summary>
    public class RENDER_3D: RenderBase3d
    {
        /// <summary>
        /// Device-context handle passed to InitializeEngine. Zero means no context exists, and both
        /// textured-polygon methods return early in that case. SetLineWidth also builds a Graphics
        /// object from this handle to read the horizontal DPI.
        /// </summary>
        private int _hDC;
        private uint _hRC;

        /// <summary>
        /// Reset to false by InitializeEngine. When true, TexturedPolygon and TexturedPolygonNew
        /// skip texturing and draw a plain filled polygon.
        /// </summary>
        private bool _indexMode;
        /// <summary>
        /// When true, SetupEngine sets SharpGL to draw to a bitmap, the normalisation cube map is
        /// not built, and Finish skips its flush and blit.
        /// </summary>
        private bool _memoryDisplay;
        private byte[] _pImageBuffer ;
        /// <summary>
        /// Set on every MakeCurrent call. It chooses between a specular, smooth-shaded material and
        /// a flat one. DoPoly also requires it before taking the bump-mapped path.
        /// </summary>
        private bool _isSuperDetail;
        /// <summary>
        /// A one-element array because GenTextures fills an array of names. It holds the cube map
        /// that BumpMap binds to the second texture unit.
        /// </summary>
        private uint[] _normalisationCubeMap = new uint[1];

        /// <summary>
        /// GL names for integer texture IDs, stored in pairs. The colour map of ID n sits at index
        /// 2n and its normal map at 2n+1, and zero means not loaded yet. For example, ID 3 uses
        /// slots 6 and 7.
        /// </summary>
        private uint[] _textureArray;
        /// <summary>
        /// Tracked length of _textureArray. GrowTextureArray keeps it equal to the real array
        /// length.
        /// </summary>
        private int _textureArraySize;
        /// <summary>
        /// Slot index of the colour map chosen by the most recent SetupTexture(int) call. BumpMap
        /// reads it later to rebind that texture for its second pass.
        /// </summary>
        private int _textureMapID;
        /// <summary>
        /// Always one above _textureMapID. DoPoly and BumpMap read it, so they depend on which
        /// integer texture SetupTexture selected last.
        /// </summary>
        private int _normalMapID;
        /// <summary>
        /// GL names for image slots chosen through SetImageID or GetFreeImageID. A slot stays zero
        /// until an image is first drawn into it.
        /// </summary>
        private uint[] _imageIDArray;
        private int _imageArraySize;
        /// <summary>
        /// Last width applied by SetLineWidth. It is seeded with -9999 in InitializeEngine so the
        /// first real width never matches and always reaches GL.
        /// </summary>
        private double _CurrentLineWidth;
        /// <summary>
        /// Counts string-keyed textures that SetupTexture(string) tried to load since the last
        /// Finish. Once the count passes four, further new textures are refused until Finish resets
        /// it.
        /// </summary>
        private int _textureLoadCount;

        private const int BACK_ID = 0;
        private const int FRONT_ID = 1;
        private const int TOP_ID = 2;
        private const int BOTTOM_ID = 3;
        private const int LEFT_ID = 4;
        private const int RIGHT_ID = 5;
        private const int STUCCO1_ID = 6;
        private const int STUCCO2_ID = 7;
        private const int DECAL_ID = 8;
        private const int NORMAL_ID = 9;
        /// <summary>
        /// Smallest step by which GrowTextureArray enlarges the texture table. InitializeEngine
        /// starts with this many slots, which is room for IDs 0 to 9 because each ID takes two
        /// slots.
        /// </summary>
        private const int TEXTURE_INCREMENT = 20;
        /// <summary>
        /// World coordinates are multiplied by this before GL sees them. The projection bounds, the
        /// eye and the centre are scaled directly, and LookAt then scales the whole modelview. For
        /// example, 200 world units become 10 GL units. Up vectors are left unscaled because only
        /// their direction matters.
        /// </summary>
        private const double SCALE_FACTOR = 0.05;
        /// <summary>
        /// Shading level applied once during initialisation. Through SetShading it gives an ambient
        /// grey of 0.8 and each light a diffuse value of 0.2 times its relative intensity.
        /// </summary>
        private const double DEFAULT_3D_SHADING = 0.2;
        /// <summary>
        /// Used with the screen DPI to convert a line width in points to pixels.
        /// </summary>
        private const int PTS_PER_INCH = 72;
        private const int SKT_POINT_DIM = 3;

        /// <summary>
        /// Set to true when the GL context cannot be created. Nothing in this class sets it back to
        /// false.
        /// </summary>
        public bool IsError { get; private set; }

        /// <summary>
        /// Appended to when context creation fails, and overwritten when a texture mode is invalid
        /// or an image ID is out of range. Drawing continues in every one of these cases.
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Six texture names, one per sky-box face, bound by DrawSkyBox at indexes 0 to 5. This
        /// class never writes to the array.
        /// </summary>
        private uint[] g_Texture = new uint[6];
        /// <summary>
        /// Image slot that Image and ImageRectangle draw into; -1 means none has been chosen. Image
        /// then draws nothing, while ImageRectangle falls back to slot 4.
        /// </summary>
        private int _currentImageID;
        /// <summary>
        /// Eye position from LookAt, already multiplied by SCALE_FACTOR. BumpMap uses it to build a
        /// vector from each vertex towards the eye.
        /// </summary>
        private PointD _eyePosition;
        private IHost _iHost;
        /// <summary>
        /// Created only in SetupEngine, and only when the device-context handle is nonzero.
        /// </summary>
        private OpenGL gl;

        public RENDER_3D()
        {
            
        }

        /// <summary>
        /// Ignores the disposing flag and always runs Deconstruct, so the GL textures and the
        /// context are released on either path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Deconstruct();
        }

        /// <summary>
        /// Deletes texture names in three groups (integer-ID slots, image slots and the
        /// string-keyed dictionary), then destroys the context. Unused zero entries in the arrays
        /// are passed along as well, and glDeleteTextures ignores zero names.
        /// </summary>
        public void Deconstruct()
        {
            var curContext = _hRC;
            gl.MakeNothingCurrent();
            //now destroy all textures
            gl.DeleteTextures(_textureArraySize, _textureArray);
            gl.DeleteTextures(_imageArraySize, _imageIDArray);

            // DeleteTextures takes an array and a count, so the dictionary's values are copied
            // into a plain array first.
            var texIds = new uint[_newTextureList.Count];
            _newTextureList.Values.CopyTo(texIds, 0);
            gl.DeleteTextures(texIds.Length, texIds);
            gl.Destroy();
            //free rendering context
        }

        /// <summary>
        /// The order of steps matters here. _textureArray gets a zero-length array before
        /// GrowTextureArray copies from it, and SetupEngine needs the inits above because its
        /// InitializeOpenGL calls SetShading through gl. The image array is allocated only after
        /// SetupEngine, with the 50-slot capacity set earlier.
        /// </summary>
        public override void InitializeEngine(int compatibleDisplay, bool memoryDisplay, IHost iHost)
        {
            //set inits
            _fillColor = Color.Black.ToArgb();
            _lineWidthPts = 1.0;
            _textureMode = RenderTextureMode.Modulate;
            _indexMode = false;
            _memoryDisplay = memoryDisplay;
            _pImageBuffer = null;
            _hRC = 0; //this will be set up later
            _isSuperDetail = false;
            _textureArraySize = 0;
            // A zero-length array gives GrowTextureArray a valid copy source. After the call
            // below, the table has 20 slots.
            _textureArray = new uint[_textureArraySize];
            _currentImageID = -1;
            _imageArraySize = 50;

            _iHost = iHost;
            GrowTextureArray(TEXTURE_INCREMENT);
            SetupEngine(compatibleDisplay);

            _imageIDArray = new uint[_imageArraySize];
            // Sentinel value that no real width equals, so SetLineWidth cannot skip its first
            // call.
            _CurrentLineWidth = -9999;
            _textureLoadCount = 0;
        }

        /// <summary>
        /// Splits a packed colour into four 0..1 floats. Alpha comes from _fillAlpha, not from the
        /// colour's own alpha byte. For example, 0x00FF8000 with _fillAlpha 255 gives 1.0, about
        /// 0.502, 0.0 and 1.0. The rgba array needs at least four elements.
        /// </summary>
        private void RGBtoRGBAf(int rgb, float[] rgba)
        {
            var color = Color.FromArgb(rgb);
            rgba[0] = color.R / 255.0f;
            rgba[1] = color.G / 255.0f;
            rgba[2] = color.B / 255.0f;
            rgba[3] = _fillAlpha / 255.0f;
        }

        /// <summary>
        /// Reports this renderer as a non-software one.
        /// </summary>
        public override bool IsSoftware()
        {
            return false;
        }

        /// <summary>
        /// Does nothing for a zero handle, which leaves gl null. Otherwise it creates a 1×1, 32-bit
        /// context on the handle. InitializeOpenGL runs even when Create fails; the failure is
        /// recorded only in IsError and ErrorMessage.
        /// </summary>
        private void SetupEngine(int hDC)
        {
            if (hDC == 0)
                return;

            //set hdc
            _hDC = hDC;
            gl = new OpenGL();

            // Set before Create, so the context is made with the chosen target (bitmap or window).
            gl.DrawToBitmap = _memoryDisplay;

            IntPtr handle = new IntPtr(_hDC);

            if (!gl.Create(OpenGLVersion.OpenGL1_4, RenderContextType.Sketch, 1, 1, 32, handle))
            {
                ErrorMessage += "- Could Not Init OpenGL";
                IsError = true;
            }

            //perform one time initialization
            InitializeOpenGL();

        }

        /// <summary>
        /// One-time fixed-function setup: depth clearing and testing, line smoothing, lighting with
        /// colour material, the lights, the default shading and, for on-screen displays, the cube
        /// map used by bump mapping. Light parameters 4608 and 4610 are zeroed here. SetShading
        /// later writes parameter 4609 and LookAt writes 4611 for the same lights.
        /// </summary>
        private void InitializeOpenGL()
        {
            //base init
            gl.ClearDepth(1.0); //depth buffer setup

            gl.DepthFunc(515);
            gl.Enable(2929); //enable depth testing

            // We want lines and fills to look nice
            gl.Enable(2977);
            gl.Hint(3152, 4354);

            // Light model
            gl.Enable(2896);
            gl.LightModel(2897, 1);
            // Four zeros, reused for both light parameters zeroed in the loop below.
            float[] zeroLight = new float[4];

            gl.Enable(2903);

            //enable color material- this allows us to set all polygons to the
            //current color rather than specifying it in each and every polygon
            gl.ColorMaterial(1032, 5634);

            //eigth lights in opengl (as of version 1.3)
            for (uint li = 0; li < (uint)gbl3DLightDef.Length; li++)
            {
                gl.Enable(16384 + li);
                gl.Light(16384 + li, 4608, zeroLight);
                gl.Light(16384 + li, 4610, zeroLight);
                DecodeError();
            }

            //set shading mode
            SetShading(DEFAULT_3D_SHADING);

            //setup texture stuff if display is not memory display
            if (!_memoryDisplay)
            {
                // Only on-screen displays get the cube map. BumpMap binds it, and DoPoly reaches
                // BumpMap only when a normal map has been loaded.
                gl.GenTextures(1, _normalisationCubeMap);
                gl.BindTexture(34067, _normalisationCubeMap[0]);
                // Uploads six faces into whichever cube map is bound, so the BindTexture call
                // above must come first.
                GenerateNormalisationCubeMap();
                gl.TexParameter(34067, 10240, 9729f);
                gl.TexParameter(34067, 10241, 9729f);
                gl.TexParameter(34067, 10242, 33071f);
                gl.TexParameter(34067, 10243, 33071f);
                gl.TexParameter(34067, 32882, 33071f);
            }

            DecodeError();
        }


        /// <summary>
        /// Makes the context current and sets material state for the detail level. Super detail
        /// gives a white specular colour, a shininess of 100 and shade model 7425. Otherwise the
        /// specular colour is black with shininess 0 and shade model 7424, which removes
        /// highlights. The state applies to the current context, so this call belongs before
        /// drawing.
        /// </summary>
        public override void MakeCurrent(bool superDetail)
        {
            gl.MakeCurrent();
            _isSuperDetail = superDetail;
            if (_isSuperDetail)
            {
                float[] specularColor = new float[] { 1.0f, 1.0f, 1.0f, 1.0f };
                gl.Material(1032, 4610, specularColor);
                gl.Material(1032, 5633, 100.0f);
                gl.ShadeModel(7425);
            }
            else
            {
                gl.ShadeModel(7424);
                float[] specularColor = new float[4]; //default to black
                gl.Material(1032, 4610, specularColor);
                gl.Material(1032, 5633, 0.0f);
            }

            DecodeError();
        }

        /// <summary>
        /// Releases the context from the calling thread. MakeCurrent must be called again before
        /// further drawing.
        /// </summary>
        public override void FlushCurrent()
        {
            gl.MakeNothingCurrent();
        }

        /// <summary>
        /// Passes the rectangle to the base class first, because GetViewMatrix later reads _vpRect.
        /// GL receives the values truncated to integers, so 10.7 becomes 10.
        /// </summary>
        public override void ViewPort(Rect newRect)
        {
            base.ViewPort(newRect);

            gl.Viewport((int)newRect.X, (int)newRect.Y, (int)newRect.Width, (int)newRect.Height);
        }


        /// <summary>
        /// The base class keeps the unscaled bounds, while GL gets all six multiplied by
        /// SCALE_FACTOR. For example, a left of -400 and a right of 400 become -20 and 20, which
        /// matches the scaled modelview from LookAt.
        /// </summary>
        public override void OrthoProjection(double left, double right, double bottom, double top, double nearPl, double farPl)
        {
            base.OrthoProjection(left, right, bottom, top, nearPl, farPl);

            //set projection
            left *= SCALE_FACTOR;
            right *= SCALE_FACTOR;
            bottom *= SCALE_FACTOR;
            top *= SCALE_FACTOR;
            nearPl *= SCALE_FACTOR;
            farPl *= SCALE_FACTOR;

            gl.MatrixMode(5889);
            gl.LoadIdentity();
            gl.Ortho(left, right, bottom, top, nearPl, farPl);
        }

        /// <summary>
        /// Field of view and aspect are angles and ratios, so only the near and far distances are
        /// scaled. For example, near 10 and far 10000 become 0.5 and 500.
        /// </summary>
        public override void Perspective(double field, double aspect, double nearPl, double farPl)
        {
            base.Perspective(field, aspect, nearPl, farPl);

            nearPl *= SCALE_FACTOR;
            farPl *= SCALE_FACTOR;

            //set projection
            gl.MatrixMode(5889);
            gl.LoadIdentity();
            gl.Perspective(field, aspect, nearPl, farPl);

            DecodeError();
        }

        /// <summary>
        /// Unlike OrthoProjection and Perspective, this does not pass the values to the base class.
        /// It scales all six bounds and replaces the projection matrix.
        /// </summary>
        public override void Frustum(double left, double right, double bottom, double top, double nearPl, double farPl)
        {
            left *= SCALE_FACTOR;
            right *= SCALE_FACTOR;
            bottom *= SCALE_FACTOR;
            top *= SCALE_FACTOR;
            nearPl *= SCALE_FACTOR;
            farPl *= SCALE_FACTOR;

            //set projection
            gl.MatrixMode(5889);
            gl.LoadIdentity();
            gl.Frustum(left, right, bottom, top, nearPl, farPl);
            DecodeError();
        }

        /// <summary>
        /// Resets the modelview, places the camera with a scaled eye and centre, and then scales
        /// the matrix by SCALE_FACTOR. Later vertices can therefore be given in world units. Light
        /// positions are set after that, so they pass through the same view and scale.
        /// </summary>
        public override void LookAt(double eyex, double eyey, double eyez,
            double centerx, double centery, double centerz,
            double upx, double upy, double upz)
        {
            base.LookAt(eyex, eyey, eyez, centerx, centery, centerz, upx, upy, upz);

            //store eye position for 3D mapping
            _eyePosition = new PointD(eyex, eyey, eyez) * SCALE_FACTOR;

            //set modelview 
            gl.MatrixMode(5888);
            gl.LoadIdentity();

            //set lookat
            gl.LookAt(_eyePosition.X, _eyePosition.Y, _eyePosition.Z, centerx * SCALE_FACTOR, centery * SCALE_FACTOR, centerz * SCALE_FACTOR, upx, upy, upz);

            //adjust for scaling factor
            gl.Scale(SCALE_FACTOR, SCALE_FACTOR, SCALE_FACTOR);

            // GL transforms a light position by the modelview current at the time of the call.
            // Re-sending the positions here makes them follow each new camera. A w of zero gives a
            // directional light and a nonzero w a positional one.
            for (uint li = 0; li < (uint)gbl3DLightDef.Length; li++)
            {
                float[] pos = new float[4];

                pos[0] = (float)gbl3DLightDef[li].x;
                pos[1] = (float)gbl3DLightDef[li].y;
                pos[2] = (float)gbl3DLightDef[li].z;
                pos[3] = (float)gbl3DLightDef[li].w;
                gl.Light(16384 + li, 4611, pos);
            }

            DecodeError();
        }

        /// <summary>
        /// Clears only depth, keeping colour. Geometry drawn next is therefore never hidden by what
        /// was drawn before.
        /// </summary>
        public override void ResetDepth()
        {
            gl.Clear(256); //clear depth only
        }

        /// <summary>
        /// Builds the matrix from the viewport alone. Bottom is passed as Y plus Height and top as
        /// Y. For example, a rect of (0, 0, 800, 600) passes 0, 800, 600 and 0.
        /// </summary>
        public override Mat4 GetViewMatrix()
        {
            var ret = new Mat4();
            ret.SetViewPort(_vpRect.X, _vpRect.X + _vpRect.Width, _vpRect.Y + _vpRect.Height, _vpRect.Y);
            return ret;
        }

        /// <summary>
        /// Each flag becomes 255 or 0. A false flag stops writes to that channel until the mask is
        /// changed again.
        /// </summary>
        public override void ColorMask(bool r, bool g, bool b, bool a)
        {
            gl.ColorMask((byte)(r ? 255 : 0), (byte)(g ? 255 : 0), (byte)(b ? 255 : 0), (byte)(a ? 255 : 0));
        }

        /// <summary>
        /// The base class records the pen colour, and GL's current colour changes right away. Alpha
        /// comes from _fillAlpha.
        /// </summary>
        public override void SetPenColor(int color)
        {
            base.SetPenColor(color);

            //set color
            var clr = new float[4];
            RGBtoRGBAf(color, clr);
            gl.Color(clr);

            DecodeError();
        }

        /// <summary>
        /// Returns early when the width is unchanged, which also skips the base update and the DPI
        /// lookup. Points are converted to pixels and rounded up to at least 1. For example, 1.5 pt
        /// at 96 DPI gives 2 px, and 0.5 pt gives 0.67, which rounds up to 1.
        /// </summary>
        public override void SetLineWidth(double points)
        {
            if (_CurrentLineWidth == points)
                return;

            _CurrentLineWidth = points;

            base.SetLineWidth(points);

            float linewidthpix = 0;

            //required to convert pts to pixels
            Graphics g = Graphics.FromHdc(new IntPtr(_hDC));
            // Pixels equal points divided by 72, times the DPI. A Graphics object is opened on the
            // device context only to read DpiX, then disposed.
            linewidthpix = (float)((_CurrentLineWidth / PTS_PER_INCH) * g.DpiX);
            g.Dispose();
            linewidthpix = (float)Math.Max(Math.Ceiling(linewidthpix), 1.0);
            gl.LineWidth(linewidthpix);
            DecodeError();
        }

        /// <summary>
        /// Like SetPenColor, this changes GL's current colour immediately, with alpha taken from
        /// _fillAlpha.
        /// </summary>
        public override void SetFillColor(int color)
        {
            base.SetFillColor(color);

            //set color
            var clr = new float[4];
            RGBtoRGBAf(color, clr);
            gl.Color(clr);

            DecodeError();
        }

        /// <summary>
        /// Uses the given opacity instead of _fillAlpha for alpha. For example, an opacity of 128
        /// gives 0.502. PolygonInternal calls this overload so one polygon can have its own
        /// transparency.
        /// </summary>
        public override void SetFillColor(int color, byte opacity)
        {
            base.SetFillColor(color, opacity);

            //set color
            var clr = new float[4];
            var myColor = Color.FromArgb(color);
            clr[0] = myColor.R / 255.0f;
            clr[1] = myColor.G / 255.0f;
            clr[2] = myColor.B / 255.0f;
            clr[3] = opacity / 255.0f;
            gl.Color(clr);

            DecodeError();
        }

        /// <summary>
        /// The clear colour's alpha comes from _fillAlpha. Both the colour and depth buffers are
        /// cleared.
        /// </summary>
        public override void Clear(int clearColor)
        {
            var clr = new float[4];
            RGBtoRGBAf(clearColor, clr);
            gl.ClearColor(clr[0], clr[1], clr[2], clr[3]);
            gl.Clear(16640); //clear color and depth buffers

            DecodeError();
        }

        /// <summary>
        /// Only sets the pen colour to gridColor; no grid lines are drawn.
        /// </summary>
        public override void Grid(int gridColor, double gridSize)
        {
            //pen color
            SetPenColor(gridColor);
            DecodeError();
        }

        /// <summary>
        /// For dotted and dashed styles, the attribute group 0x2000 is pushed before the stipple
        /// pattern is set and enabled, then popped after drawing. That restores the stipple state,
        /// so later lines draw solid. Styles other than Dot and Dash are pushed and popped without
        /// any stipple change.
        /// </summary>
        public override void Line(PointD end1, PointD end2)
        {
            if (_lineStyle != RenderLineStyle.Solid)
            {
                gl.PushAttrib(0x00002000);
                switch (_lineStyle)
                {
                    case RenderLineStyle.Dot:
                        // The pattern 0xAAAA alternates on and off bits, one pixel each at a
                        // factor of 1.
                        gl.LineStipple(1, 0xAAAA);
                        gl.Enable(0x0B24);
                        break;

                    case RenderLineStyle.Dash:
                        gl.LineStipple(2, 0x0C0F);
                        gl.Enable(0x0B24);
                        break;
                }
            }

            //draw line
            gl.Begin(1);
            gl.Vertex(end1.X, end1.Y, end1.Z);
            gl.Vertex(end2.X, end2.Y, end2.Z);
            gl.End();

            if (_lineStyle != RenderLineStyle.Solid)
            {
                gl.PopAttrib();
            }

            DecodeError();
        }

        /// <summary>
        /// Reads the array as consecutive x, y, z triples. A length of 9 gives three vertices, and
        /// a length that is not a multiple of 3 overruns the array.
        /// </summary>
        public override void LineStrip(double[] ends3iv)
        {
            gl.Begin(3);
            for (int i = 0; i < ends3iv.Length; i += 3)
                gl.Vertex(ends3iv[i], ends3iv[i + 1], ends3iv[i + 2]);
            gl.End();
            DecodeError();
        }

        //draw textured quad
        public override void DrawQuad(PointD p1, PointD p2, PointD p3, PointD p4,
            int id, RenderFillType type, double texWidth, double texHeight)
        {
            PointD normal, v1, v2;
            float uRepeats = 0.0f;
            float vRepeats = 0.0f;
            v1 = PointD.Vector(p1, p2);
            v2 = PointD.Vector(p2, p3);
            normal = PointD.CrossProduct(v1, v2);
            normal = normal.Normalize();
            bool textured = false;

            if (id != 0)
            {
                gl.Enable(3553); //turn on texturing
                textured = true;
            }

            if (textured)
            {
                SetupTexture(id);
                // Modulate and Blend re-apply the fill colour so the texture mixes with it; Decal
                // does not. An unknown mode only sets ErrorMessage, and drawing goes on.
                switch (_textureMode)
                {
                    case RenderTextureMode.Decal:
                        gl.TexEnv(8960, 8704, 8449.0f);
                        break;

                    case RenderTextureMode.Modulate:
                        gl.TexEnv(8960, 8704, 8448.0f);
                        SetFillColor(_fillColor);
                        break;

                    case RenderTextureMode.Blend:
                        gl.TexEnv(8960, 8704, 3042.0f);
                        SetFillColor(_fillColor);
                        break;

                    default:
                        ErrorMessage = "Invalid texture mode!";
                        break;
                }

                //calculate uv coordinates
                double l1 = p1.Distance(p2);
                double l2 = p2.Distance(p3);
                uRepeats = (texWidth == 0.0) ? 1.0f : (float)l1 / (float)texWidth;
                vRepeats = (texHeight == 0.0) ? 1.0f : (float)l2 / (float)texHeight;
            }


            //draw poly
            if (type == RenderFillType.Filled || type == RenderFillType.Both)
            {
                gl.PolygonMode(1032, 6914); //MODE_FILLED
            }
            else
            {
                gl.PolygonMode(1032, 6913); //MODE_WIREFRAME
            }

            gl.Begin(7); //POLY_QUAD
            gl.Normal(normal.X, normal.Y, normal.Z);
            if (textured)
                gl.TexCoord(0.0f, 0.0f);
            gl.Vertex(p1.X, p1.Y, p1.Z);

            if (textured)
                gl.TexCoord(uRepeats, 0.0f);
            gl.Vertex(p2.X, p2.Y, p2.Z);
            if (textured)
                gl.TexCoord(uRepeats, vRepeats);
            gl.Vertex(p3.X, p3.Y, p3.Z);
            if (textured)
                gl.TexCoord(0.0f, vRepeats);
            gl.Vertex(p4.X, p4.Y, p4.Z);
            gl.End();
            gl.Disable(3553); //disable texturing
        }

        /// <summary>
        /// Draws numQuads × 4 vertices from flat arrays: three doubles per vertex for positions,
        /// and three floats per vertex for normals and for texture coordinates. For example, 10
        /// quads need 40 vertices, which is 120 doubles.
        /// </summary>
        public override void DrawQuadBatch(int numQuads, double[] vertices, float[] normals, float[] texCoords, int texId, RenderFillType rfType)
        {
            PrepPrimitiveBatch(texId, rfType);
            DrawPrimitiveBatch(numQuads, 4, 7, vertices, normals, texCoords);
        }

        /// <summary>
        /// Same as DrawQuadBatch with three vertices per primitive, so numTris × 3 vertices are
        /// read.
        /// </summary>
        public override void DrawTriangleBatch(int numTris, double[] vertices, float[] normals, float[] texCoords, int texId, RenderFillType rfType)
        {
            PrepPrimitiveBatch(texId, rfType);
            DrawPrimitiveBatch(numTris, 3, 4, vertices, normals, texCoords);
        }

        /// <summary>
        /// Shares DrawQuad's texture and fill-mode setup. Texturing is left enabled when texId is
        /// nonzero; DrawPrimitiveBatch disables it after drawing.
        /// </summary>
        private void PrepPrimitiveBatch(int texId, RenderFillType rfType)
        {
            bool textured = false;

            if (texId != 0)
            {
                gl.Enable(3553); //turn on texturing
                textured = true;
            }

            if (textured)
            {
                SetupTexture(texId);
                switch (_textureMode)
                {
                    case RenderTextureMode.Decal:
                        gl.TexEnv(8960, 8704, 8449.0f);
                        break;
                    case RenderTextureMode.Modulate:
                        gl.TexEnv(8960, 8704, 8448.0f);
                        SetFillColor(_fillColor);
                        break;
                    case RenderTextureMode.Blend:
                        gl.TexEnv(8960, 8704, 3042.0f);
                        SetFillColor(_fillColor);
                        break;
                    default:
                        ErrorMessage = "Invalid texture mode!";
                        break;
                }
            }

            if (rfType == RenderFillType.Filled || rfType == RenderFillType.Both)
            {
                gl.PolygonMode(1032, 6914); //MODE_FILLED
            }
            else
            {
                gl.PolygonMode(1032, 6913); //MODE_WIREFRAME
            }

        }

        /// <summary>
        /// The fixed blocks pin the three arrays so the garbage collector cannot move them while
        /// DrawArrays reads them through pointers. The texture-coordinate array is enabled whether
        /// or not a texture was bound, so it is read for every vertex.
        /// </summary>
        private unsafe void DrawPrimitiveBatch(int numPrims, int vertsPerPrim, uint openGLPrimMode, 
            double[] vertices, float[] normals, float[] texCoords)
        {
            fixed (float* normalsPin = normals)
            {
                fixed (float* texCoordsPin = texCoords)
                {
                    fixed (double* verticesPin = vertices)
                    {
                        gl.EnableClientState(32884);
                        gl.EnableClientState(32885);
                        gl.EnableClientState(32888);
                        gl.VertexPointer(3, 0, vertices);
                        gl.NormalPointer(5126, 0, normals);
                        gl.TexCoordPointer(3, 5126, 0, texCoords);
                        gl.DrawArrays(openGLPrimMode, 0, numPrims * vertsPerPrim);
                        gl.DisableClientState(32884);
                        gl.DisableClientState(32885);
                        gl.DisableClientState(32888);
                        gl.Disable(3553); //disable texturing
                    }
                }
            }
        }

        /// <summary>
        /// Resets the per-frame texture-load counter. On-screen contexts are flushed and blitted to
        /// the provider's device context. Memory displays skip this, and GetImageBuffer reads the
        /// pixels instead.
        /// </summary>
        public override void Finish()
        {
            _textureLoadCount = 0;
            if (!_memoryDisplay)
            {
                gl.Flush();
                gl.Blit(gl.RenderContextProvider.DeviceContextHandle);
            }
        }

        /// <summary>
        /// Sets the ambient grey to 1 minus shading and each light's diffuse value to shading times
        /// its relative intensity. For example, a shading of 0.2 gives an ambient of 0.8, and a
        /// light with relative intensity 0.5 gets 0.1. The fourth element stays 1.0 from the first
        /// assignment.
        /// </summary>
        public override void SetShading(double shading)
        {
            var shad_color = new float[4];

            float color = (1.0f - (float)shading);
            shad_color[0] = color;
            shad_color[1] = color;
            shad_color[2] = color;
            shad_color[3] = 1.0f;

            gl.LightModel(2899, shad_color);

            //calc the light intensity
            float lightIntensity;
            for (uint li = 0; li < (uint)gbl3DLightDef.Length; li++)
            {
                lightIntensity = (float)(shading * gbl3DLightDef[li].relativeIntensity);
                shad_color[0] = lightIntensity;
                shad_color[1] = lightIntensity;
                shad_color[2] = lightIntensity;
                gl.Light((uint)(16384 + li), 4609, shad_color);
            }

            DecodeError();
        }

        /// <summary>
        /// Lets the base class start the frame and reports success every time.
        /// </summary>
        public override bool Start()
        {
            base.Start();
            return true;
        }

        /// <summary>
        /// Draws tessellated triangles from vertex arrays. With texture coordinates, super detail
        /// and a loaded normal map, BumpMap draws instead; it always returns true, so the array
        /// path is skipped. Normals are converted to floats and edge flags to ints, and tess.Count
        /// vertices are drawn.
        /// </summary>
        private unsafe void DoPoly(TessInfo tess, double[] texCoords3dv)
        {
            // The normal-map check uses _normalMapID from the last SetupTexture(int) call.
            // PolygonInternal passes null coordinates, so plain fills never take this path.
            if (texCoords3dv != null && _isSuperDetail && _textureArray[_normalMapID] != 0)
            {
                if (BumpMap(tess, texCoords3dv)) return;
            }

            if (tess.IsValidData)
            {
                //implement with arrays
                gl.EnableClientState(32884);
                gl.EnableClientState(32889);
                gl.EnableClientState(32885);

                // Null coordinates give a zero-length array. The texture-coordinate client state
                // is then never enabled, and the polygon takes the current colour alone.
                int texCount = (texCoords3dv == null) ? 0 : texCoords3dv.Length;
                List<Double> normals = tess.GetNormals();
                List<Boolean> edgeFlags = tess.GetEdgeFlags();

                var normalsArray = new float[normals.Count];
                var texCoords = new float[texCount];
                var edgeFlgArray = new int[edgeFlags.Count];
                var points = tess.GetCoords().ToArray();

                //pin managed objects in memory. see https://msdn.microsoft.com/en-us/library/f58wzh21.aspx
                fixed (float* normalsPin = normalsArray)
                {
                    fixed (float* texCoordsPin = texCoords)
                    {
                        fixed (int* edgeFlgPin = edgeFlgArray)
                        {
                            fixed (double* pointsPin = points)
                            {
                                for (int i = 0; i < normals.Count; i++)
                                    normalsArray[i] = (float)normals[i];

                                gl.NormalPointer(5126, 0, normalsArray);

                                if (texCount > 0)
                                {
                                    for (int i = 0; i < texCount; i++)
                                        texCoords[i] = (float)texCoords3dv[i];

                                    gl.EnableClientState(32888);
                                    gl.TexCoordPointer(3, 5126, 0, texCoords);
                                }

                                for (int i = 0; i < edgeFlags.Count; i++)
                                    edgeFlgArray[i] = (edgeFlags[i]) ? 1 : 0;

                                gl.EdgeFlagPointer(0, edgeFlgArray);
                                gl.VertexPointer(3, 0, points);
                                // Positions are read as three doubles per vertex, and tess.Count
                                // vertices are drawn. All four client states are then disabled so
                                // later immediate-mode drawing is unaffected.
                                gl.DrawArrays(4, 0, (tess.Count) );
                                gl.DisableClientState(32888);
                                gl.DisableClientState(32889);
                                gl.DisableClientState(32884);
                                gl.DisableClientState(32885);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the current fill alpha as the opacity.
        /// </summary>
        public override void Polygon(TessInfo tess, RenderFillType type)
        {
            PolygonInternal(tess, type, (byte)_fillAlpha);
        }

        public override void Polygon(TessInfo tess, RenderFillType type, byte opacity)
        {
            PolygonInternal(tess, type, opacity);
        }

        /// <summary>
        /// A fill enables blending, sets the fill colour at the given opacity and draws the
        /// tessellation. An outline redraws each original polygon edge by edge with Line, starting
        /// from the last point so the loop closes. For example, four points give edges 3→0, 0→1,
        /// 1→2 and 2→3. Only Both switches to the pen colour; Wireframe alone keeps the current
        /// colour.
        /// </summary>
        private void PolygonInternal(TessInfo tess, RenderFillType type, byte opacity)
        {

            if (type == RenderFillType.Both || type == RenderFillType.Filled)
            {
                gl.Enable(3042); //turn on blending

                //set blend func
                gl.BlendFunc(770, 771);

                //use selected color
                SetFillColor(_fillColor, opacity);
                gl.PolygonMode(1032, 6914);

                DoPoly(tess, null);

                //turn off blending
                gl.Disable(3042);
            }

            if (type == RenderFillType.Wireframe || type == RenderFillType.Both)
            {
                //use pen color
                if (type == RenderFillType.Both)
                {
                    SetPenColor(_penColor);
                }

                //draw the polys, but use lines
                if (tess._originalpolys != null)
                {
                    foreach (Polygon tempPoly in tess._originalpolys)
                    {
                        if (tempPoly.Count > 0)
                        {
                            var temp1 = tempPoly.GetPoint(tempPoly.Count - 1);
                            for (var i = 0; i < tempPoly.Count; i++)
                            {
                                var temp2 = tempPoly.GetPoint(i);
                                Line(temp1, temp2);
                                temp1 = temp2;
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Draws a 20×20 quadric sphere at the centre in the fill colour. The translation sits
        /// inside a push and pop of the modelview so the LookAt matrix is restored. A quadric is
        /// created and deleted on each call.
        /// </summary>
        public override void Sphere(PointD center, double radius)
        {
            var slice = 20;
            var stack = 20;

            var quadric = gl.NewQuadric();
            var clr = new float[4];
            RGBtoRGBAf(GetFillColor(), clr);
            // The float components go back to bytes by truncation, so 0.502 × 255 becomes 128.
            // Alpha is not passed.
            gl.Color((byte)(clr[0] * 255.0f), (byte)(clr[1] * 255.0f), (byte)(clr[2] * 255.0f));
            gl.MatrixMode(5888);
            gl.PushMatrix();
            gl.Translate(center.X, center.Y, center.Z);
            gl.Sphere(quadric, radius, slice, stack);
            gl.PopMatrix();
            gl.DeleteQuadric(quadric);

        }

        /// <summary>
        /// The cylinder runs along local z from the base centre with 30 slices and 30 stacks. The
        /// two disks close the ends, one at z = height and one back at z = 0.
        /// </summary>
        public override void Cylinder(PointD basecenter, double baseRadius, double topRadius, double height)
        {
            var slice = 30;
            var stack = 30;

            var quadric = gl.NewQuadric();
            var clr = new float[4];
            RGBtoRGBAf(GetFillColor(), clr);
            gl.Color((byte)(clr[0] * 255.0f), (byte)(clr[1] * 255.0f), (byte)(clr[2] * 255.0f));
            gl.MatrixMode(5888);
            gl.PushMatrix();
            gl.Translate(basecenter.X, basecenter.Y, basecenter.Z);
            gl.Cylinder(quadric, baseRadius, topRadius, height, slice, stack);
            // The caps are drawn at the top with the top radius, then back at the base with the
            // base radius.
            gl.Translate(0, 0, height);
            gl.Disk(quadric, 0, topRadius, slice, slice);
            gl.Translate(0, 0, -height);
            gl.Disk(quadric, 0, baseRadius, slice, slice);
            gl.PopMatrix();
            gl.DeleteQuadric(quadric);
        }

        /// <summary>
        /// Draws a capped cylinder from p1 to p2 by rotating local z onto the segment. When dz is
        /// 0, it turns z onto x and then tilts by theta from Acos(dx/height); a negative dy flips
        /// the sign. Otherwise it rotates about (-dy·dz, dx·dz, 0), which is perpendicular to both
        /// z and the segment. For example, p1 (0,0,0) and p2 (3,4,0) give a height of 5 and theta
        /// from Acos(0.6). Identical endpoints make this 0/0, a NaN angle.
        /// </summary>
        public override void Cylinder(uint baseRadius, PointD p1, PointD p2)
        {
            var dx = p2.X - p1.X;
            var dy = p2.Y - p1.Y;
            var dz = p2.Z - p1.Z;

            var height = Math.Sqrt(dx * dx + dy * dy + dz * dz);
            double theta;
            var x = -dy * dz;
            var y = dx * dz;
            var vert = (dz == 0);

            if (vert)
            {
                theta = 57.29577951308232 * Math.Acos(dx / height);
                if (dy < 0.0)
                    theta = -theta;
            }
            else
            {
                theta = 57.29577951308232 * Math.Acos(dz / height);
                if (dz < 0.0)
                    theta = -theta;
            }

            var slice = 30;
            var stack = 30;

            var quadric = gl.NewQuadric();
            var clr = new float[4];
            RGBtoRGBAf(GetFillColor(), clr);
            gl.Color((byte)(clr[0] * 255.0f), (byte)(clr[1] * 255.0f), (byte)(clr[2] * 255.0f));
            gl.MatrixMode(5888);
            gl.PushMatrix();
            gl.Translate(p1.X, p1.Y, p1.Z);
            if (vert)
            {
                gl.Rotate(90, 0, 1, 0);
                gl.Rotate(theta, -1, 0, 0);
            }
            else
            {
                gl.Rotate(theta, x, y, 0);
            }
            gl.Cylinder(quadric, baseRadius, baseRadius, height, slice, stack);
            gl.Translate(0, 0, height);
            gl.Disk(quadric, 0, baseRadius, slice, slice);
            gl.Translate(0, 0, -height);
            gl.Disk(quadric, 0, baseRadius, slice, slice);
            gl.PopMatrix();
            gl.DeleteQuadric(quadric);
        }


        /// <summary>
        /// Returns early with no context or an empty tessellation. In index mode, it draws a filled
        /// polygon instead. Otherwise it selects the integer texture and its mode, then lets DoPoly
        /// choose between bump mapping and the array path.
        /// </summary>
        public override void TexturedPolygon(TessInfo tess, double[] texCoords3dv, int textureID)
        {
            if (_hDC == 0 || tess.Count == 0)
                return;

            if (_indexMode)
            {
                //don't do the texture thing if running in index mode
                Polygon(tess, RenderFillType.Filled);
                return;
            }
            gl.Enable(3553); //turn on texturing
            gl.PolygonMode(1032, 6914);

            //select texture
            SetupTexture(textureID);

            //setup stuff
            switch (_textureMode)
            {
                case RenderTextureMode.Decal:
                    gl.TexEnv(8960, 8704, 8449.0f);
                    break;
                case RenderTextureMode.Modulate:
                    gl.TexEnv(8960, 8704, 8448.0f);
                    SetFillColor(_fillColor);
                    break;
                case RenderTextureMode.Blend:
                    gl.TexEnv(8960, 8704, 3042.0f);
                    SetFillColor(_fillColor);
                    break;
                default:
                    ErrorMessage = "Invalid texture mode!";
                    break;
            }

            DoPoly(tess, texCoords3dv);

            gl.Disable(3553); //turn off texturing
        }

        /// <summary>
        /// Maps texture ID n to slots 2n and 2n+1, grows the table when needed, and loads the
        /// colour map with mipmaps on first use. The normal map is loaded only if the colour map
        /// loaded. Each call rebinds the colour map and resets its wrap and filter parameters. When
        /// there is no image data the slot stays zero, so the next call tries again.
        /// </summary>
        private void SetupTexture(int textureID)
        {
            _textureMapID = textureID * 2;
            _normalMapID = _textureMapID + 1;

            //make sure we have enough room in the texture array
            if (_normalMapID > _textureArraySize - 1)
                GrowTextureArray(Math.Max(TEXTURE_INCREMENT, _normalMapID - (_textureArraySize - 1)));

            //create a new texture if need be
            if (_textureArray[_textureMapID] == 0) //texture element does not exist yet
            {
                var sketchTexture = new SketchTexture(textureID, _iHost, null);
                var tempData = sketchTexture.Texture;

                if (tempData != null)
                {
                    using (var ms = new MemoryStream(tempData))
                    using (var myBitmap = new Bitmap(ms))
                    {
                        var texId = new uint[1];
                        gl.GenTextures(1, texId);
                        _textureArray[_textureMapID] = texId[0];
                        // The new name must be bound before LoadTexture uploads, because the
                        // upload goes to whatever texture is bound.
                        gl.BindTexture(OpenGL.GL_TEXTURE_2D, _textureArray[_textureMapID]);
                        if (myBitmap != null)
                            if (LoadTexture(myBitmap, true))
                            {
                                //setup treatment of bump map as texture
                                gl.GenTextures(1, texId);
                                _textureArray[_normalMapID] = texId[0];
                                gl.BindTexture(OpenGL.GL_TEXTURE_2D, _textureArray[_normalMapID]);

                                //load bump map
                                var tempNormalData = sketchTexture.NormalMap;
                                if (tempNormalData != null)
                                {
                                    using (var nms = new MemoryStream(tempNormalData))
                                    using (var myNormalBitmap = new Bitmap(nms))
                                    {
                                        if (myNormalBitmap != null)
                                            LoadTexture(myNormalBitmap, true);
                                    }
                                }
                            }
                    }
                }

                DecodeError();
            }

            //apply texture
            gl.BindTexture(OpenGL.GL_TEXTURE_2D,
                _textureArray[_textureMapID]);

            //setup texture wrap mode
            gl.TexParameter(3553, 10242, 10497);
            gl.TexParameter(3553, 10243, 10497);

            //setup texture linear mode
            gl.TexParameter(3553, 10240, 9729);
            gl.TexParameter(3553, 10241, 9729);
        }

        /// <summary>
        /// Existing names are copied to the same indexes, and the new slots start at zero, meaning
        /// not loaded.
        /// </summary>
        private void GrowTextureArray(int increment)
        {
            //copy to temp array
            uint[] temp = new uint[_textureArraySize + increment];
            _textureArray.CopyTo(temp, 0);

            _textureArray = temp;


            _textureArraySize += increment;
        }

        /// <summary>
        /// Like TexturedPolygon, but keyed by a string and without bump mapping. It draws a plain
        /// filled polygon in index mode, when coordinates are missing, when their length differs
        /// from tess.ElementCount, or when the texture cannot be set up. That last case includes
        /// more than four new loads in one frame.
        /// </summary>
        public override unsafe void TexturedPolygonNew(TessInfo tess, double[] texCoords3dv, string texID)
        {
            if (!tess.IsValidData)
                return;

            if (_hDC == 0)
                return;

            if (_indexMode || texCoords3dv == null || texCoords3dv.Length != (tess.ElementCount))
            {
                //don't do the texture thing if running in index mode
                Polygon(tess, RenderFillType.Filled);
                return;
            }

            gl.Enable(3553); //turn on texturing
            gl.PolygonMode(1032, 6914);

            //select texture
            if (!SetupTexture(texID))
            {
                gl.Disable(3553);
                Polygon(tess, RenderFillType.Filled);
                return;
            }

            //setup stuff
            switch (_textureMode)
            {
                case RenderTextureMode.Decal:
                    gl.TexEnv(8960, 8704, 8449.0f);
                    break;
                case RenderTextureMode.Modulate:
                    gl.TexEnv(8960, 8704, 8448.0f);
                    SetFillColor(_fillColor);
                    break;
                case RenderTextureMode.Blend:
                    gl.TexEnv(8960, 8704, 3042.0f);
                    SetFillColor(_fillColor);
                    break;
                default:
                    ErrorMessage = "Invalid texture mode!";
                    break;
            }

            //implement with arrays
            gl.EnableClientState(32884);
            gl.EnableClientState(32889);
            gl.EnableClientState(32888);
            gl.EnableClientState(32885);

            var normals = tess.GetNormals();
            var edgeFlags = tess.GetEdgeFlags();
            var normalsArray = new float[normals.Count];
            var texCoords = new float[texCoords3dv.Length];
            var edgeFlgArray = new int[edgeFlags.Count];
            var points = tess.GetCoords().ToArray();

            fixed (float* normalsPin = normalsArray)
            {
                fixed (float* texCoordsPin = texCoords)
                {
                    fixed (int* edgeFlgPin = edgeFlgArray)
                    {
                        fixed (double* pointsPin = points)
                        {
                            for (int i = 0; i < normals.Count; i++)
                                normalsArray[i] = (float)normals[i];

                            for (int i = 0; i < texCoords3dv.Length; i++)
                                texCoords[i] = (float)texCoords3dv[i];

                            for (int i = 0; i < edgeFlags.Count; i++)
                                edgeFlgArray[i] = (edgeFlags[i]) ? 1 : 0;

                            gl.NormalPointer(5126, 0, normalsArray);
                            gl.TexCoordPointer(3, 5126, 0, texCoords);
                            gl.EdgeFlagPointer(0, edgeFlgArray);
                            gl.VertexPointer(3, 0, points);
                            gl.DrawArrays(4, 0, (tess.Count));
                            gl.DisableClientState(32888);
                            gl.DisableClientState(32889);
                            gl.DisableClientState(32884);
                            gl.DisableClientState(32885);

                            gl.Disable(3553); //turn off texturing
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the GL name in _newTextureList and loads it on a miss. The load counter rises
        /// before each attempt, so failed loads count toward the four allowed per frame. Images are
        /// scaled to half width and height before upload, without mipmaps and without a flip. For
        /// example, 1024×512 becomes 512×256. On success it rebinds the texture and sets its wrap
        /// and filter parameters.
        /// </summary>
        private bool SetupTexture(string textureID)
        {
            // lookup textureId in dictionary or create new texture
            uint textureMapID;
            if (!_newTextureList.TryGetValue(textureID, out textureMapID))
            {
                _textureLoadCount++;
                if (_textureLoadCount > 4)
                {
                    return false;
                }

                SketchTextureNew newTexture = new SketchTextureNew(textureID, _iHost);
                byte[] img = newTexture.GetData();
                if (img == null || img.Length == 0) 
                {
                    return false;
                }

                using (var ms = new MemoryStream(img))
                using (var myOrigBitmap = new Bitmap(ms))
                using (var myBitmap = new Bitmap(myOrigBitmap, myOrigBitmap.Width/2, myOrigBitmap.Height/2))
                {
                    var texId = new uint[1];
                    gl.GenTextures(1, texId);
                    textureMapID = texId[0];
                    gl.BindTexture(OpenGL.GL_TEXTURE_2D, textureMapID);

                    if (myBitmap != null && LoadTexture(myBitmap, false, false))
                    {
                        // Only successful uploads are cached; failures are retried on later calls,
                        // subject to the per-frame counter.
                        _newTextureList.Add(textureID, textureMapID);
                        SketchTextureNew.Remove(textureID);
                    }
                    else
                    {
                        return false;
                    }
                     
                }

                DecodeError();
            }

            //apply texture
            gl.BindTexture(OpenGL.GL_TEXTURE_2D, textureMapID);

            //setup texture wrap mode
            gl.TexParameter(3553, 10242, 10497);
            gl.TexParameter(3553, 10243, 10497);

            //setup texture linear mode
            gl.TexParameter(3553, 10240, 9729);
            gl.TexParameter(3553, 10241, 9729);

            return true;
        }

        /// <summary>
        /// Uploads the bitmap into the bound texture, optionally flipping it first. Rotate180FlipX
        /// flips the rows top to bottom. Bytes per pixel come from the pixel-format name, and the
        /// bitmap is disposed on every path after locking, so callers cannot use it afterwards.
        /// </summary>
        private bool LoadTexture(Bitmap bmp, bool useMipMaps, bool flipY = true)
        {
            if (bmp == null)
                return false;

            //rotate image to proper orientation
            if (flipY)
            {
                bmp.RotateFlip(RotateFlipType.Rotate180FlipX);
            }

            //get bmp data
            Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
            var pData1 = bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadOnly, 
                bmp.PixelFormat);

            //parse bmp data
            uint bmpFormat;
            int idx;

            //Image pixel format can come in as:
            //Format32bppArgb
            //Format24bppRgb
            //Format16bppRgb555
            //Format8bppIndexed

            uint bpp = 0;
            string pixFormatStr = bmp.PixelFormat.ToString();
            // Reads the two characters after "Format". For example, "Format24bppRgb" gives 24 and
            // 3 bytes, while "Format8bppIndexed" gives "8b", so only the 8 is parsed, giving 1
            // byte. A name without "Format" fails the upload.
            if ((idx = pixFormatStr.IndexOf("Format")) >= 0)
            {
                string bppToken = pixFormatStr.Substring(idx + 6, 2);
                if (Char.IsDigit(bppToken[1]))
                {
                    bpp = uint.Parse(bppToken);
                }
                else
                {
                    bpp = uint.Parse(bppToken[0].ToString());
                }
                bpp = bpp / 8;
            }
            else
            {
                bmp.UnlockBits(pData1);
                bmp.Dispose();
                return false;
            }

            // The byte count picks the channel layout named in the comments below. Any count other
            // than 1, 2 or 4 is treated as three-channel BGR. The same count is also passed as the
            // component count.
            switch (bpp)
            {
                case 1:
                    bmpFormat = 0x1909; //GL_LUMINANCE
                    break;
                case 2:
                    bmpFormat = 0x190A; //GL_LUMINANCE_ALPHA
                    break;
                case 4:
                    bmpFormat = 0x80E1; //GL_BGRA
                    break;
                default:
                    bmpFormat = 0x80E0; //GL_BGR
                    break;
            }

            //setup texture data
            if (useMipMaps)
                gl.Build2DMipmaps(
                    3553,
                    bpp,
                    bmp.Width,
                    bmp.Height,
                    bmpFormat,
                    5121,
                    pData1.Scan0);
            else
                gl.TexImage2D(
                    3553, 0, bpp, bmp.Width, bmp.Height, 0, bmpFormat, 5121, pData1.Scan0);

            bmp.UnlockBits(pData1);
            bmp.Dispose();

            return true;
        }

        /// <summary>
        /// Treats the third and fourth integers read from GL as width and height, and allocates
        /// three bytes per pixel. For example, 800×600 gives 1,440,000 bytes.
        /// </summary>
        public override void SetupMemoryDisplay()
        {
            int numComponents = 3;

            int[] atts = new int[4];
            gl.GetInteger(2978, atts);
            int iWidth = atts[2];
            int iHeight = atts[3];

            _pImageBuffer = new byte[iWidth * iHeight * (numComponents)];
        }

        /// <summary>
        /// Returns a fresh buffer of three bytes per pixel for each call. The pack settings make
        /// rows tightly packed, one row being exactly width × 3 bytes. ReadPixels starts at the
        /// lower-left corner, so the first row in the buffer is the bottom of the image.
        /// </summary>
        public override byte[] GetImageBuffer()
        {
            int numComponents = 3;

            int[] atts = new int[4];
            gl.GetInteger(2978, atts);
            int iWidth = atts[2];
            int iHeight = atts[3];
            var imgBuffer = new byte[iWidth * iHeight * (numComponents)];

            //incase there is any glitch in how images come over.
            gl.PixelStore(3333, 1); //GL_PACK_ALIGNMENT
            gl.PixelStore(3330, iWidth);
            gl.PixelStore(32876, iHeight);
            gl.PixelStore(3331, 0); // GL_PACK_SKIP_ROWS
            gl.PixelStore(3332, 0); // GL_PACK_SKIP_PIXELS

            gl.ReadBuffer(1028);
            gl.ReadPixels(0, 0, iWidth, iHeight, 32992, 5121, imgBuffer);
            return imgBuffer;


        }


        /// <summary>
        /// Draws six textured quads around a box with a white current colour, filling both front
        /// and back faces so it can be seen from inside. For example, x = 0 and width = 100 give a
        /// span from -50 to 50, while z = 0 and length = 100 give a span from -5 to 95. Texturing
        /// is disabled at the end.
        /// </summary>
        public override void DrawSkyBox(float x, float y, float z, float width, float height, float length)
        {
            //Center the Skybox around the given x,y,z position
            var tempX = x - width / 2;
            var tempY = y - height / 2;
            var tempZ = z - length / 20; //scale to factor in additional -/+ z translation performed in skyBoxPoints

            gl.Color(1.0f, 1.0f, 1.0f);
            gl.Enable(3553);
            gl.PolygonMode(1028, 6914);
            gl.PolygonMode(1029, 6914);

            //Plane 1 - Close plane
            gl.BindTexture(3553, g_Texture[3]);

            gl.TexParameter(3553, 10242, 33071);
            gl.TexParameter(3553, 10243, 33071);

            gl.Begin(OpenGL.GL_QUADS);

            gl.TexCoord(0.0f, 0.0f);
            gl.Vertex(tempX + width, tempY + height, tempZ);

            gl.TexCoord(0.0f, 1.0f);
            gl.Vertex(tempX, tempY + height, tempZ);

            gl.TexCoord(1.0f, 1.0f);
            gl.Vertex(tempX, tempY, tempZ);

            gl.TexCoord(1.0f, 0.0f);
            gl.Vertex(tempX + width, tempY, tempZ);


            gl.End();

            //Plane 2 - Far plane
            gl.BindTexture(3553, g_Texture[2]);

            gl.TexParameter(3553, 10242, 33071);
            gl.TexParameter(3553, 10243, 33071);

            gl.Begin(OpenGL.GL_QUADS);

            gl.TexCoord(1.0f, 0.0f);
            gl.Vertex(tempX, tempY, tempZ + length);

            gl.TexCoord(1.0f, 1.0f);
            gl.Vertex(tempX, tempY + height, tempZ + length);

            gl.TexCoord(0.0f, 1.0f);
            gl.Vertex(tempX + width, tempY + height, tempZ + length);


            gl.TexCoord(0.0f, 0.0f);
            gl.Vertex(tempX + width, tempY, tempZ + length);

            gl.End();

            //Plane 3 - Bottom
            gl.BindTexture(3553, g_Texture[1]);

            gl.TexParameter(3553, 10242, 33071);
            gl.TexParameter(3553, 10243, 33071);

            gl.Begin(OpenGL.GL_QUADS);

            gl.TexCoord(1.0f, 0.0f);
            gl.Vertex(tempX, tempY, tempZ);

            gl.TexCoord(1.0f, 1.0f);
            gl.Vertex(tempX, tempY, tempZ + length);


            gl.TexCoord(0.0f, 1.0f);
            gl.Vertex(tempX + width, tempY, tempZ + length);


            gl.TexCoord(0.0f, 0.0f);
            gl.Vertex(tempX + width, tempY, tempZ);


            gl.End();

            //Plane 4 - top
            gl.BindTexture(3553, g_Texture[0]);

            gl.TexParameter(3553, 10242, 33071);
            gl.TexParameter(3553, 10243, 33071);

            gl.Begin(OpenGL.GL_QUADS);

            gl.TexCoord(0.0f, 0.0f);
            gl.Vertex(tempX, tempY + height, tempZ);

            gl.TexCoord(1.0f, 0.0f);
            gl.Vertex(tempX + width, tempY + height, tempZ);


            gl.TexCoord(1.0f, 1.0f);
            gl.Vertex(tempX + width, tempY + height, tempZ + length);


            gl.TexCoord(0.0f, 1.0f);
            gl.Vertex(tempX, tempY + height, tempZ + length);


            gl.End();

            //Plane 5 - right
            gl.BindTexture(3553, g_Texture[4]);

            gl.TexParameter(3553, 10242, 33071);
            gl.TexParameter(3553, 10243, 33071);

            gl.Begin(OpenGL.GL_QUADS);

            gl.TexCoord(0.0f, 0.0f);
            gl.Vertex(tempX, tempY, tempZ);

            gl.TexCoord(1.0f, 0.0f);
            gl.Vertex(tempX, tempY + height, tempZ);

            gl.TexCoord(1.0f, 1.0f);
            gl.Vertex(tempX, tempY + height, tempZ + length);

            gl.TexCoord(0.0f, 1.0f);
            gl.Vertex(tempX, tempY, tempZ + length);

            gl.End();

            //Plane 6 - left
            gl.BindTexture(3553, g_Texture[5]);

            gl.TexParameter(3553, 10242, 33071);
            gl.TexParameter(3553, 10243, 33071);

            gl.Begin(OpenGL.GL_QUADS);

            gl.TexCoord(0.0f, 0.0f);
            gl.Vertex(tempX + width, tempY + height, tempZ);

            gl.TexCoord(1.0f, 0.0f);
            gl.Vertex(tempX + width, tempY, tempZ);


            gl.TexCoord(1.0f, 1.0f);
            gl.Vertex(tempX + width, tempY, tempZ + length);


            gl.TexCoord(0.0f, 1.0f);
            gl.Vertex(tempX + width, tempY + height, tempZ + length);

            gl.End();
            gl.Disable(3553);
        }

        /// <summary>
        /// Sets light 16384 with a white diffuse colour, a position at the eye with w = 1, and a
        /// normalised vector built from eye and center. The modelview is set to identity inside
        /// push and pop, so these values are taken in eye space, not through the LookAt matrix. A
        /// later LookAt overwrites this light's position.
        /// </summary>
        public override void SetupSpotlight(PointD center, PointD eye)
        {
            PointD point = eye;
            PointD centerPoint = center;
            PointD n = PointD.NormalizedVector(point, centerPoint);

            gl.MatrixMode(5888);
            gl.PushMatrix();
            gl.LoadIdentity();

            float[] pos = { (float)eye.X, (float)eye.Y, (float)eye.Z, 1 };

            float[] centerF = { (float)n.X, (float)n.Y, (float)n.Z, 1 };
            float[] diffuse = { 1, 1, 1, 1 };
            gl.Light(16384, 4610, diffuse);
            gl.Light(16384, 4611, pos);
            gl.Light(16384, 4612, centerF);
            gl.PopMatrix();
        }

        /// <summary>
        /// Turning culling on also selects face mode 1029 for culling. Turning it off leaves the
        /// cull-face mode as it was.
        /// </summary>
        public override void CullBackFaces(bool cull)
        {
            if (cull)
            {
                gl.Enable(2884);
                gl.CullFace(1029);
            }
            else
            {
                gl.Disable(2884);
            }
        }

        #region BumpMaps

        /// <summary>
        /// Draws in two passes. A tangent frame comes from the first three vertices and their
        /// texture coordinates. Each vertex's vector towards the eye, in that frame, goes to
        /// texture unit 1, where the cube map looks it up. The first pass combines the normal map
        /// on unit 0 with that lookup. The second pass blends the colour map over the same
        /// triangles. It needs at least three points and three texture coordinates per point, and
        /// always returns true.
        /// </summary>
        private bool BumpMap(TessInfo tess, double[] texCoords3dv)
        {
            int nPoints = tess.PointCount;
            PointD localEyePos = _eyePosition;
            List<PointD> lightVectors = new List<PointD>(nPoints);

            PointD v0 = tess.GetPoint(0);
            PointD v1 = tess.GetPoint(1);
            PointD v2 = tess.GetPoint(2);

            PointD v0TexCoords = new PointD(texCoords3dv[0], texCoords3dv[1], texCoords3dv[2]);
            PointD v1TexCoords = new PointD(texCoords3dv[3], texCoords3dv[4], texCoords3dv[5]);
            PointD v2TexCoords = new PointD(texCoords3dv[6], texCoords3dv[7], texCoords3dv[8]);

            CalculateTSB(v0, v0TexCoords, v1, v1TexCoords, v2, v2TexCoords, out var normal, out var sTangent, out var tTangent);

            // Each vector is projected onto the s tangent, the t tangent and the normal, so the
            // cube map receives it in surface-local coordinates.
            for (int i = 0; i < nPoints; i++)
            {
                PointD curv = tess.GetPoint(i);
                PointD vecLtoV = PointD.Vector(curv, localEyePos);
                PointD tempPoint = new PointD(sTangent.DotProduct(vecLtoV), tTangent.DotProduct(vecLtoV),
                                               normal.DotProduct(vecLtoV));
                lightVectors.Add(tempPoint);
            }

            // The normal map goes on unit 0 and the cube map on unit 1, with TexEnv values set so
            // the two units combine per pixel.
            gl.BindTexture(OpenGL.GL_TEXTURE_2D, _textureArray[_normalMapID]);

            //QUAD STAGE
            gl.Enable(3553);

            gl.ActiveTexture(OpenGL.GL_TEXTURE1);

            gl.BindTexture(OpenGL.GL_TEXTURE_CUBE_MAP, _normalisationCubeMap[0]);
            gl.Enable(34067);

            gl.ActiveTexture(OpenGL.GL_TEXTURE0);
            gl.TexEnv(8960, 8704, 34160.0f);
            gl.TexEnv(8960, 34176, 5890.0f);
            gl.TexEnv(8960, 34161, (float)7681);

            gl.ActiveTexture(OpenGL.GL_TEXTURE1);
            gl.TexEnv(8960, 8704, 34160.0f);
            gl.TexEnv(8960, 34176, 5890.0f);
            gl.TexEnv(8960, 34161, 34478.0f);
            gl.TexEnv(8960, 34177, 34168.0f);

            gl.Begin(OpenGL.GL_TRIANGLES);

            // lighting
            double[] within1 = { 0, 0, 0 };
            within1[0] = normal.X;
            within1[1] = normal.Y;
            within1[2] = normal.Z;
            gl.Normal(within1);

            // mapping
            double[] within2 = { 0, 0, 0 };
            for (int i = 0; i < nPoints; i++)
            {
                int j = i * 3;
                gl.MultiTexCoord3(OpenGL.GL_TEXTURE0, texCoords3dv[j], texCoords3dv[j + 1], texCoords3dv[j + 2]);
                gl.MultiTexCoord3(OpenGL.GL_TEXTURE1, lightVectors[i].X, lightVectors[i].Y, lightVectors[i].Z);
                PointD curv = tess.GetPoint(i);
                within2[0] = curv.X;
                within2[1] = curv.Y;
                within2[2] = curv.Z;
                gl.Vertex(within2);
            }

            gl.End();

            // Restores unit 0 as the active unit with the cube map off, so later single-texture
            // drawing is not combined with unit 1.
            gl.ActiveTexture(OpenGL.GL_TEXTURE1);
            gl.Disable(34067);

            gl.ActiveTexture(OpenGL.GL_TEXTURE0);

            gl.DisableClientState(32884);

            gl.ClientActiveTexture(OpenGL.GL_TEXTURE0);
            gl.DisableClientState((int)OpenGL.GL_TEXTURE_COORD_ARRAY);

            gl.ClientActiveTexture(OpenGL.GL_TEXTURE1);
            gl.DisableClientState((int)OpenGL.GL_TEXTURE_COORD_ARRAY);

            gl.Disable(3553);

            gl.ActiveTexture(OpenGL.GL_TEXTURE1);
            gl.Disable(34067);

            gl.ActiveTexture(OpenGL.GL_TEXTURE0);

            gl.ClientActiveTexture(OpenGL.GL_TEXTURE0);

            // The second pass switches to modulate mode with blending enabled, so the colour map
            // is blended with the first pass's result using the current blend function.
            gl.TexEnv(8960, 8704, 8448.0f);
            gl.Enable(3042);

            gl.BindTexture(OpenGL.GL_TEXTURE_2D, _textureArray[_textureMapID]);
            gl.Enable(3553);

            gl.Begin(OpenGL.GL_TRIANGLES);
            gl.Normal(within1);

            // glBegin TrianglePass
            {
                // feed in all the texture coords, and vertex data again.
                for (int i = 0; i < nPoints; i++)
                {
                    int j = i * 3;
                    gl.TexCoord(texCoords3dv[j], texCoords3dv[j + 1], texCoords3dv[j + 2]);
                    PointD curv = tess.GetPoint(i);
                    within2[0] = curv.X;
                    within2[1] = curv.Y;
                    within2[2] = curv.Z;
                    gl.Vertex(within2);
                }
            }

            gl.End(); // last ones.
            gl.Disable(3553);
            gl.Disable(3042);

            return true;
        }
        /// <summary>
        /// Computes the normal as the normalised cross of v1→v2 and v1→v0. The s tangent comes from
        /// edge vectors weighted by differences in texture Y, and the t tangent from differences in
        /// texture X. When the cross product of s and t points against the normal, both tangents
        /// are negated so the frame agrees with the normal.
        /// </summary>
        private void CalculateTSB(PointD v0, PointD v0TexCoords, PointD v1, PointD v1TexCoords, PointD v2, PointD v2TexCoords,
        out PointD normal, out PointD sTangent, out PointD tTangent)
        {
            PointD vecAC = PointD.Vector(v1, v0);
            PointD vecAB = PointD.Vector(v1, v2);

            //find the normal
            normal = PointD.CrossProduct(vecAB, vecAC).Normalize();

            double deltaY1 = v0TexCoords.Y - v1TexCoords.Y;
            double deltaY2 = v2TexCoords.Y - v1TexCoords.Y;
            PointD dACdYBmdYCdAB = vecAC * deltaY2;
            PointD dACdYCmdYBdAB = vecAB * deltaY1;
            sTangent = PointD.NormalizedVector(dACdYCmdYBdAB, dACdYBmdYCdAB);

            double deltaX1 = v0TexCoords.X - v1TexCoords.X;
            double deltaX2 = v2TexCoords.X - v1TexCoords.X;
            PointD dACdXBmdXCdAB = vecAC.Multiply(deltaX2);
            PointD dACdXCmdXBdAB = vecAB.Multiply(deltaX1);
            tTangent = PointD.NormalizedVector(dACdXCmdXBdAB, dACdXBmdXCdAB);

            PointD curveature = PointD.CrossProduct(sTangent, tTangent);

            if (curveature.DotProduct(normal) < 0)
            {
                sTangent = sTangent.Negate();
                tTangent = tTangent.Negate();
            }
        }

        /// <summary>
        /// Fills each face of the bound cube map with 32×32 texels. Each texel stores the direction
        /// from the cube centre through the texel centre, passed through PackTo01 and scaled to
        /// bytes. The face's own axis is fixed at ±16, and the other two axes run from -15.5 to
        /// 15.5. For example, the first texel of the first face gives (16, 15.5, 15.5). One buffer
        /// is reused, with index reset before each face.
        /// </summary>
        bool GenerateNormalisationCubeMap()
        {
            var texels = new byte[32 * 32 * 3]; //8-bit rgb components
            int size = 32;
            PointD s;
            float half = 0.5f;
            // Integer division gives 16, which is then stored as a float.
            float actSize = size / 2;

            int index = 0;
            for (int y = 0; y < size; y++)
            {
                for (int x = 0; x < size; x++)
                {
                    s = new PointD(actSize, -(y + half - actSize), -(x + half - actSize));
                    s = s.PackTo01();
                    texels[index] = (byte)(s.X * 255.0);
                    texels[index + 1] = (byte)(s.Y * 255.0);
                    texels[index + 2] = (byte)(s.Z * 255.0);
                    index += 3;
                }
            }

            gl.TexImage2D((uint)OpenGL.GL_TEXTURE_CUBE_MAP_POSITIVE_X, 0, 32856, 32, 32, 0, 6407, 5121, texels);

            index = 0;
            for (int y = 0; y < size; y++)
            {
                for (int x = 0; x < size; x++)
                {
                    s = new PointD(-actSize, -(y + half - actSize), (x + half - actSize));
                    s = s.PackTo01();
                    texels[index] = (byte)(s.X * 255.0);
                    texels[index + 1] = (byte)(s.Y * 255.0);
                    texels[index + 2] = (byte)(s.Z * 255.0);
                    index += 3;
                }
            }

            gl.TexImage2D((uint)OpenGL.GL_TEXTURE_CUBE_MAP_NEGATIVE_X, 0, 32856, 32, 32, 0, 6407, 5121, texels);

            index = 0;
            for (int y = 0; y < size; y++)
            {
                for (int x = 0; x < size; x++)
                {
                    s = new PointD(x + half - actSize, actSize, y + half - actSize);
                    s = s.PackTo01();
                    texels[index] = (byte)(s.X * 255.0);
                    texels[index + 1] = (byte)(s.Y * 255.0);
                    texels[index + 2] = (byte)(s.Z * 255.0);
                    index += 3;
                }
            }

            gl.TexImage2D((uint)OpenGL.GL_TEXTURE_CUBE_MAP_POSITIVE_Y, 0, 32856, 32, 32, 0, 6407, 5121, texels);

            index = 0;
            for (int y = 0; y < size; y++)
            {
                for (int x = 0; x < size; x++)
                {
                    s = new PointD(x + half - actSize, -actSize, -(y + half - actSize));
                    s = s.PackTo01();
                    texels[index] = (byte)(s.X * 255.0);
                    texels[index + 1] = (byte)(s.Y * 255.0);
                    texels[index + 2] = (byte)(s.Z * 255.0);
                    index += 3;
                }
            }

            gl.TexImage2D((uint)OpenGL.GL_TEXTURE_CUBE_MAP_NEGATIVE_Y, 0, 32856, 32, 32, 0, 6407, 5121, texels);

            index = 0;
            for (int y = 0; y < size; y++)
            {
                for (int x = 0; x < size; x++)
                {
                    s = new PointD(x + half - actSize, -(y + half - actSize), actSize);
                    s = s.PackTo01();
                    texels[index] = (byte)(s.X * 255.0);
                    texels[index + 1] = (byte)(s.Y * 255.0);
                    texels[index + 2] = (byte)(s.Z * 255.0);
                    index += 3;
                }
            }

            gl.TexImage2D((uint)OpenGL.GL_TEXTURE_CUBE_MAP_POSITIVE_Z, 0, 32856, 32, 32, 0, 6407, 5121, texels);

            index = 0;
            for (int y = 0; y < size; y++)
            {
                for (int x = 0; x < size; x++)
                {
                    s = new PointD(-(x + half - actSize), -(y + half - actSize), -actSize);
                    s = s.PackTo01();
                    texels[index] = (byte)(s.X * 255.0);
                    texels[index + 1] = (byte)(s.Y * 255.0);
                    texels[index + 2] = (byte)(s.Z * 255.0);
                    index += 3;
                }
            }

            gl.TexImage2D((uint)OpenGL.GL_TEXTURE_CUBE_MAP_NEGATIVE_Z, 0, 32856, 32, 32, 0, 6407, 5121, texels);
            return true;
        }
        #endregion //bump maps

        /// <summary>
        /// Accepts any id below the slot count, including negatives, which Image treats as no slot.
        /// An id that is too large only sets ErrorMessage and keeps the current slot.
        /// </summary>
        public override void SetImageID(int id)
        {
            if (id < _imageArraySize)
                _currentImageID = id;
            else
                ErrorMessage = "ImageID was larger than array size!";
        }

        /// <summary>
        /// Returns the next slot after the current one, so the first call after initialisation
        /// returns 0. When the slot count is reached, capacity doubles and existing names are kept.
        /// For example, going from 49 to 50 grows 50 slots to 100.
        /// </summary>
        public override int GetFreeImageID()
        {
            _currentImageID++;
            if (_currentImageID >= _imageArraySize) //grow
            {
                //copy to temp array
                uint[] temp = new uint[_imageArraySize * 2];
                _imageIDArray.CopyTo(temp, 0);
                _imageArraySize *= 2;
                _imageIDArray = temp;
            }
            return _currentImageID;
        }

        /// <summary>
        /// Loads the named image resource as Rgb24 and builds a rectangle centred on the anchor,
        /// rotated by angle. It draws the image through ImageRectangle in the current image slot,
        /// then disposes the resource.
        /// </summary>
        public override void Bitmap(string bitmapName, PointD anchorPoint, double width, double height, double angle)
        {
            var img = RC.GetImageResourceWin(bitmapName);
            var bimg = new BoxedImage(img, BoxedImageTypes.Rgb24);

            //given an anchor point, return a rectangle that is centered around that anchorPoint
            Polygon quad = GetCenteredRectangleForViewOpenGL(anchorPoint, width, height, angle, 1);

            ImageRectangle(bimg, quad);                    
            img.Dispose();
        }

        /// <summary>
        /// Draws the image in the current slot as a quad whose top-left corner is point, extending
        /// width to the right and height downward. The texture is uploaded with a flip on every
        /// call. The modelview is reset to identity and not restored, so the quad skips LookAt, and
        /// later 3D drawing needs LookAt to run again.
        /// </summary>
        public override void Image(BoxedImage image, PointD point, double width, double height, double rotationAngle,
            bool project)
        {
            if (_currentImageID < 0 || image == null)
            {
                rotationAngle = 0.0;
                project = false;
                return;
            }

            var tempBmp = (Bitmap)image.Image;

            gl.Color(1.0f, 1.0f, 1.0f, 1.0f);
            gl.PolygonMode(1028, 6914); //MODE_FRONT,MODE_FILL
            gl.PolygonMode(1029, 6914); //MODE_BACK

            //if this ID has never been created, generate one now
            if (_imageIDArray[_currentImageID] == 0)
            {
                var texId = new uint[1];
                gl.GenTextures(1, texId);
                _imageIDArray[_currentImageID] = texId[0];
            }
            //apply texture
            gl.BindTexture(OpenGL.GL_TEXTURE_2D,
                _imageIDArray[_currentImageID]);
            if (tempBmp != null)
            {
                if (LoadTexture(tempBmp, false))
                {
                    var topLeft = point;
                    var topRight = new PointD(point.X + width, point.Y, point.Z);
                    var bottomRight = new PointD(topRight.X, topRight.Y - height, topRight.Z);
                    var bottomLeft = new PointD(topLeft.X, topLeft.Y - height, topLeft.Z);

                    //set up texture things
                    gl.MatrixMode(5888);
                    gl.LoadIdentity();

                    gl.Enable(OpenGL.GL_TEXTURE_2D);
                    gl.Enable(OpenGL.GL_BLEND);
                    gl.BlendFunc(770, 771);
                    gl.TexEnv(8960, 8704, (float)7681);
                    gl.TexParameter(3553, 10240, 9728);
                    gl.TexParameter(3553, 10241, 9728);
                    gl.Begin(OpenGL.GL_QUADS);

                    gl.TexCoord(0.0f, 1.0f);
                    gl.Vertex(topLeft.X, topLeft.Y, topLeft.Z);

                    gl.TexCoord(1.0f, 1.0f);
                    gl.Vertex(topRight.X, topRight.Y, topRight.Z);

                    gl.TexCoord(1.0f, 0.0f);
                    gl.Vertex(bottomRight.X, bottomRight.Y, bottomRight.Z);

                    gl.TexCoord(0.0f, 0.0f);
                    gl.Vertex(bottomLeft.X, bottomLeft.Y, bottomLeft.Z);
                    gl.End();
                    gl.Disable(3042);
                    gl.Disable(3553);
                }
            }
        }

        /// <summary>
        /// Draws only Rgb24 images, over the four corners of quad in order, with a normal taken
        /// from the quad. With no slot chosen, it uses slot 4, and that stays the current slot
        /// afterwards. Corner texture coordinates run (0,1), (0,0), (1,0), (1,1), a different order
        /// from Image.
        /// </summary>
        public override void ImageRectangle(BoxedImage image, Polygon quad)
        {
            // escape if this is not an image (eg. clipArt)
            if (image.ImageType != BoxedImageTypes.Rgb24)
                return;

            if (_currentImageID < 0)
            {
                _currentImageID = 4; //use image 4 as the temporary image
            }

            var tempBmp = (Bitmap)image.Image;

            //if this ID has never been created, generate one now
            if (_imageIDArray[_currentImageID] == 0)
            {
                var texId = new uint[1];
                gl.GenTextures(1, texId);
                _imageIDArray[_currentImageID] = texId[0];
            }

            //apply texture
            gl.BindTexture(OpenGL.GL_TEXTURE_2D,
                _imageIDArray[_currentImageID]);
            if (tempBmp != null)
            {
                if (LoadTexture(tempBmp, false))
                {
                    //enable stuff
                    gl.Enable(3553); //enable texturing
                    gl.Enable(3042); //enable blending
                    gl.BlendFunc(770, 771);
                    gl.PolygonMode(1032, 6914); //MODE_FILLED

                    //setup texture things
                    gl.TexEnv(8960, 8704, 7681.0f); //REPLACE
                    gl.TexParameter(3553, 10240, 9729);
                    gl.TexParameter(3553, 10241, 9729);

                    gl.Begin(OpenGL.GL_QUADS);

                    // set normal
                    var normal = quad.GetSurfaceNormal();
                    gl.Normal(normal.X, normal.Y, normal.Z);

                    //get points
                    var topLeft = quad.GetPoint(0);
                    var topRight = quad.GetPoint(1);
                    var bottomRight = quad.GetPoint(2);
                    var bottomLeft = quad.GetPoint(3);

                    gl.TexCoord(0.0f, 1.0f);
                    gl.Vertex(topLeft.X, topLeft.Y, topLeft.Z);

                    gl.TexCoord(0.0f, 0.0f);
                    gl.Vertex(topRight.X, topRight.Y, topRight.Z);

                    gl.TexCoord(1.0f, 0.0f);
                    gl.Vertex(bottomRight.X, bottomRight.Y, bottomRight.Z);

                    gl.TexCoord(1.0f, 1.0f);
                    gl.Vertex(bottomLeft.X, bottomLeft.Y, bottomLeft.Z);

                    gl.End();
                    gl.Disable(3042);
                    gl.Disable(3553);
                }
            }
        }

        /// <summary>
        /// Same drawing as ImageRectangle, but with no image-type check and no fallback slot; it
        /// returns when no slot is chosen. A null image becomes a null bitmap and nothing is drawn,
        /// though a texture name is still created for the slot.
        /// </summary>
        public void Image(Image image, Polygon poly)
        {
            if (_currentImageID < 0)
            {
                return;
            }

            var tempBmp = (Bitmap)image;

            //if this ID has never been created, generate one now
            if (_imageIDArray[_currentImageID] == 0)
            {
                var texId = new uint[1];
                gl.GenTextures(1, texId);
                _imageIDArray[_currentImageID] = texId[0];
            }


            //apply texture
            gl.BindTexture(OpenGL.GL_TEXTURE_2D,
                _imageIDArray[_currentImageID]);
            if (tempBmp != null)
            {
                if (LoadTexture(tempBmp, false))
                {
                    //enable stuff
                    gl.Enable(3553); //enable texturing
                    gl.Enable(3042); //enable blending
                    gl.BlendFunc(770, 771);
                    gl.PolygonMode(1032, 6914); //MODE_FILLED

                    //setup texture things
                    gl.TexEnv(8960, 8704, 7681.0f); //REPLACE
                    gl.TexParameter(3553, 10240, 9729);
                    gl.TexParameter(3553, 10241, 9729);
                    gl.Begin(OpenGL.GL_QUADS);

                    // set normal
                    var normal = poly.GetSurfaceNormal();
                    gl.Normal(normal.X, normal.Y, normal.Z);

                    var topLeft = poly.GetPoint(0);
                    var topRight = poly.GetPoint(1);
                    var bottomRight = poly.GetPoint(2);
                    var bottomLeft = poly.GetPoint(3);

                    gl.TexCoord(0.0f, 1.0f);
                    gl.Vertex(topLeft.X, topLeft.Y, topLeft.Z);

                    // can set here if rendering found to be inverted                    
                    gl.TexCoord(0.0f, 0.0f);
                    gl.Vertex(topRight.X, topRight.Y, topRight.Z);

                    gl.TexCoord(1.0f, 0.0f);
                    gl.Vertex(bottomRight.X, bottomRight.Y, bottomRight.Z);

                    gl.TexCoord(1.0f, 1.0f);
                    gl.Vertex(bottomLeft.X, bottomLeft.Y, bottomLeft.Z);

                    gl.End();
                    gl.Disable(3042);
                    gl.Disable(3553);
                }
            }
        }

        /// <summary>
        /// Draws nothing and reports a width and height of zero.
        /// </summary>
        public override void Text(string text, PointD point3i, out double width, out double height,
            SK_TEXT_JUSTIFY justify)
        {
            width = 0;
            height = 0;
        }

        /// <summary>
        /// Sets the raster position to window coordinates (x, y), keeping sub-pixel precision.
        /// Identity matrices and a 2×2 viewport starting one pixel below and left of the integer
        /// point make device coordinate 0 fall on that point. The fractional part then offsets
        /// within it. For example, x = 100.25 gives a viewport from 99 to 101, and dx = 0.25 lands
        /// at 100.25. All pushed state is popped afterwards.
        /// </summary>
        private void SetRasterPosFromXY( double x, double y)
        {
            gl.PushAttrib(0x00001000 | 0x00000800);
            gl.MatrixMode(5889);
            gl.PushMatrix();
            gl.LoadIdentity();
            gl.MatrixMode(5888);
            gl.PushMatrix();
            gl.LoadIdentity();

            gl.DepthRange(0.0, 0.0);
            gl.Viewport((int)x - 1, (int)y - 1, 2, 2);

            var dx = x - (int)(x);
            var dy = y - (int)(y);

            gl.RasterPos(dx, dy, 0.0, 1.0);

            gl.PopMatrix();
            gl.MatrixMode(OpenGL.GL_PROJECTION);
            gl.PopMatrix();
            gl.PopAttrib();
        }

        /// <summary>
        /// Has an empty body, so the many calls to it do not check for errors.
        /// </summary>
        private void DecodeError()
        {
        }
    }
}
