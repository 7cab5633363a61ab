/*
 * Draws 3D scenes with OpenGL into a Windows GDI device context, filling in the drawing operations
 * of RenderBase3d with immediate-mode GL calls. The constructor sizes the texture-slot table, then
 * SetupEngine sets the pixel format, creates the WGL context, makes it current and builds the font
 * display lists, and only then is the image-slot table allocated. Projections scale their depth
 * and frustum bounds by 0.05, and polygons, images and text draw into whatever context is current.
 * GL texture names sit in two unmanaged uint tables that grow on demand, with 0 marking a slot
 * that has no texture yet. Dispose(true) calls FreeResources, which deletes the context, textures
 * and font lists and frees both tables.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Core.Sys;
using Sketch.Sys;
using Sketch.Data.Res;
using Sketch.Interface;
using System.Runtime.InteropServices;
using static Opengl.GlNative;
using Bitmap = System.Drawing.Bitmap;
using Color = System.Drawing.Color;

namespace Opengl
{
    public class RENDER_3D : RenderBase3d, IDisposable
    {
        /// <summary>
        /// Handle passed to the constructor; SwapBuffers, the DPI lookup in SetLineWidth and the
        /// font display lists all use it.
        /// </summary>
        private int _hDC; // Private GDI Device Context
        /// <summary>
        /// Stays 0 unless SetupEngine created a context; FreeResources deletes it only when
        /// non-zero.
        /// </summary>
        private uint _hRC; // Permanent Rendering Context

        // Pixel Buffer Control
        private bool _indexMode; //  Colors set in color map fields
        /// <summary>
        /// Selects the bitmap pixel format in SetupPixelFormat and stops Finish from flushing and
        /// swapping.
        /// </summary>
        private bool _memoryDisplay;
        private unsafe int* _pImageBuffer;
        /// <summary>
        /// When true, Perspective triples the far plane distance.
        /// </summary>
        private bool _isSuperDetail;
        // 3D Texture Control
        private unsafe uint* _textureArray;
        private int _textureArraySize;
        /// <summary>
        /// Slot indexes of the last texture set up by SetupTexture, always an even index and the
        /// odd one after it.
        /// </summary>
        private int _textureMapID;
        private int _normalMapID;
        /// <summary>
        /// Unmanaged table of GL texture names indexed by image id; 0 means no name has been
        /// generated for that id yet.
        /// </summary>
        private unsafe uint* _imageIDArray;
        /// <summary>
        /// -1 means no image is selected, and Image draws nothing while this is negative.
        /// </summary>
        private int _currentImageID;

        private PointD _eyePosition;

        /// <summary>
        /// First of the 96 consecutive display lists built from the DC's font, one per character
        /// code from 32.
        /// </summary>
        private uint _base;
        /// <summary>
        /// Slot count of _imageIDArray: 50 at first, doubled by GetFreeImageID.
        /// </summary>
        private int _imageArraySize;
        /// <summary>
        /// Last width applied. The -9999 sentinel can never match a real width, so the first
        /// SetLineWidth call always reaches GL.
        /// </summary>
        private double _CurrentLineWidth;
        /// <summary>
        /// Handed to SketchTexture when SetupTexture loads a texture.
        /// </summary>
        private IHost _iHost;

        /// <summary>
        /// The order matters: the texture table exists before any texture can be set up, and
        /// SetupEngine must make the context current before InitializeOpenGL issues GL calls. When
        /// compatibleDisplay is 0, SetupEngine does nothing and no context is created.
        /// </summary>
        public unsafe RENDER_3D(int compatibleDisplay, [MarshalAs(UnmanagedType.U1)] bool memoryDisplay, IHost iHost)
        {
            _fillColor = Color.Black.ToArgb();
            _lineWidthPts = 1;
            _textureMode = RenderTextureMode.RTM_MODULATE;
            _indexMode = false;
            _memoryDisplay = memoryDisplay;
            _pImageBuffer = null;
            _hRC = 0;
            _isSuperDetail = false;
            _textureArraySize = 0;
            _currentImageID = -1;
            _base = 0;
            _imageArraySize = 50;
            _iHost = iHost;
            // Starting from a size of 0, this allocates 20 slots and zeroes them; its copy loops
            // do nothing.
            GrowTextureArray(20);
            SetupEngine(compatibleDisplay);
            GlNative.ContextReady = true;
            int imageSize = _imageArraySize;
            uint cbuffer;
            // Four bytes per uint slot; any count above 1073741823 would overflow the uint byte
            // count, so it is clamped to uint.MaxValue instead. With the starting 50 slots this is
            // 200 bytes.
            if (((uint)imageSize) <= 1073741823U)
                cbuffer = ((uint)imageSize) << 2;
            else
                cbuffer = 4294967295U;
            _imageIDArray = (uint*)Marshal.AllocHGlobal((IntPtr)(long)cbuffer);
            // AllocHGlobal memory is not zeroed, and Image treats a 0 slot as "generate a texture
            // name", so every slot must start at 0.
            for (int i = 0; i < _imageArraySize; i++)
                _imageIDArray[i] = 0;
            _CurrentLineWidth = -9999;
        }

        /// <summary>
        /// Releases everything the constructor and drawing calls created: the context, the image
        /// buffer, each non-zero texture slot, all image slots (glDeleteTextures ignores zero
        /// names), both unmanaged tables (their pointers are nulled) and the 96 font lists. Only
        /// Dispose(true) calls it.
        /// </summary>
        private unsafe void FreeResources()
        {
            int i;
            if (_hRC != 0)
                wglDeleteContext(_hRC);
            wglMakeCurrent(0, 0);
            if (_pImageBuffer != null)
                Marshal.FreeHGlobal((IntPtr)_pImageBuffer);
            _pImageBuffer = null;
            for (i = 0; i < _textureArraySize; i++)
            {
                if (_textureArray[i] != 0)
                    glDeleteTextures(1, &_textureArray[i]);
            }
            glDeleteTextures(_imageArraySize, _imageIDArray);
            Marshal.FreeHGlobal((IntPtr)_textureArray);
            _textureArray = null;
            Marshal.FreeHGlobal((IntPtr)_imageIDArray);
            _imageIDArray = null;
            glDeleteLists(_base, 96);
        }

        /// <summary>
        /// The base class records the rectangle, and GL gets it truncated to whole pixels.
        /// </summary>
        public override void ViewPort(Rect newRect)
        {
            base.ViewPort(newRect);
            glViewport((int)newRect.X, (int)newRect.Y, (int)newRect.Width, (int)newRect.Height);
        }

        /// <summary>
        /// Only the near and far planes are scaled by 0.05, the same factor Perspective and Frustum
        /// use. For example, near 10 and far 2000 become 0.5 and 100.
        /// </summary>
        public override void OrthoProjection(double left, double right, double bottom, double top, double nearPl, double farPl)
        {
            glMatrixMode(GL_PROJECTION);
            glLoadIdentity();
            glOrtho(left, right, bottom, top, nearPl * 0.05f, farPl * 0.05f);
        }

        /// <summary>
        /// The base class receives the unscaled planes; GL receives them scaled by 0.05.
        /// </summary>
        public override void Perspective(double fieldY, double aspectXY, double nearPl, double farPl)
        {
            base.Perspective(fieldY, aspectXY, nearPl, farPl);
            nearPl *= 0.05f;
            farPl *= 0.05f;
            Math.Sin(SysMath.DegToRad(fieldY * 0.5));
            glMatrixMode(GL_PROJECTION);
            glLoadIdentity();
            if (!_isSuperDetail)
            {
                gluPerspective(fieldY, aspectXY, nearPl, farPl);
            }
            else
            {
                // Super detail keeps the field of view but pushes the far plane out three times;
                // for example, far 1000 becomes 50 and then 150.
                gluPerspective(fieldY, aspectXY, nearPl, farPl * 3.0);
            }
        }

        /// <summary>
        /// All six bounds are scaled by the same 0.05. The ratios left/near and top/near stay the
        /// same, so the view angles are unchanged and only the depth range in GL units shrinks.
        /// </summary>
        public override void Frustum(double left, double right, double bottom, double top, double nearPl, double farPl)
        {
            glMatrixMode(GL_PROJECTION);
            glLoadIdentity();
            glFrustum(left * 0.05f, right * 0.05f, bottom * 0.05f, top * 0.05f, nearPl * 0.05f, farPl * 0.05f);
        }

        /// <summary>
        /// Clears depth only, so colour already drawn stays and anything drawn next is depth-tested
        /// afresh over it.
        /// </summary>
        public override void ResetDepth()
        {
            glClear(GL_DEPTH_BUFFER_BIT);
        }

        public override void ColorMask([MarshalAs(UnmanagedType.U1)] bool r, [MarshalAs(UnmanagedType.U1)] bool g, [MarshalAs(UnmanagedType.U1)] bool b, [MarshalAs(UnmanagedType.U1)] bool a)
        {
            glColorMask((byte)(r ? 1 : 0), (byte)(g ? 1 : 0), (byte)(b ? 1 : 0), (byte)(a ? 1 : 0));
        }

        /// <summary>
        /// Only changes GL state when the width differs from the last one applied. A width in
        /// points becomes pixels through the DC's horizontal DPI: at 96 DPI, 1.5 pt gives 2.0,
        /// which rounds to 2. A result below 1, such as 0.5 pt giving 0.67, is raised to 1.
        /// </summary>
        public override void SetLineWidth(double points)
        {
            if (_CurrentLineWidth != points)
            {
                _CurrentLineWidth = points;
                base.SetLineWidth(points);
                using Graphics g = Graphics.FromHdc((IntPtr)_hDC);
                float pix = (float)(g.DpiX * (points / 72d));
                int cwid = SysMath.RoundDoubleToInt(pix) > 1 ? SysMath.RoundDoubleToInt(pix) : 1;
                glLineWidth(cwid);
            }
        }

        /// <summary>
        /// Only sets the pen colour.
        /// </summary>
        public override void Grid(int gridColor, double gridSize)
        {
            SetPenColor(gridColor);
        }

        /// <summary>
        /// Draws into the currently selected image slot, so SetImageID or GetFreeImageID must have
        /// chosen one first, or Image draws nothing.
        /// </summary>
        public override void Bitmap(string bitmapName, PointD point3i, double imageWidth, double imageHeight, double angle)
        {
            Image img = RC.GetImageResourceWin(bitmapName);
            BoxedImage bImg = new(img, BoxedImageTypes.SystemImage);
            Image(bImg, point3i, imageWidth, imageHeight, angle, false);
            if (img != null) img.Dispose();
        }



        /// <summary>
        /// For RFT_BOTH the fill is drawn first, alpha-blended, and the outline is drawn over it.
        /// The outline passes the depth test because InitializeOpenGL uses GL_LEQUAL.
        /// </summary>
        public override void Polygon(TessInfo tess, RenderFillType type)
        {
            if (type == RenderFillType.RFT_FILL || type == RenderFillType.RFT_BOTH)
            {
                glEnable(GL_BLEND);
                glBlendFunc(GL_SRC_ALPHA, GL_ONE_MINUS_SRC_ALPHA);
                SetFillColor(_fillColor);                                //  SGI.dll has bug with gluTess so use 'last flat filled color'.
                glPolygonMode(GL_FRONT_AND_BACK, GL_FILL);
                DoPoly(tess, null); // _fillColor 'last flat filled color' sets color.
                glDisable(GL_BLEND);
            }
            if (type == RenderFillType.RFT_OUTLINE || type == RenderFillType.RFT_BOTH)
            {
                // Filling changed the current colour to the fill colour, so the pen colour is
                // restored before lines are drawn. An outline-only call uses whatever colour is
                // already current.
                if (type == RenderFillType.RFT_BOTH) SetPenColor(_penColor);
                if (tess.Count > 0)
                {
                    // Points are read in triangles of three. Each edge is drawn only when the edge
                    // flag at its starting vertex is set: v0 to v1 uses flag i-2, v1 to v2 uses
                    // i-1, and v2 to v0 uses i. With a Count of 6 the loop runs for i = 2 and 5,
                    // covering points 0 to 2 and 3 to 5.
                    for (int i = 2; i - 2 < tess.Count; i += 3)
                    {
                        PointD v0 = default, v1 = default, v2 = default;
                        v0 = tess.GetPoint(i - 2);
                        int v1ix = i - 1;
                        v1 = tess.GetPoint(v1ix);
                        v2 = tess.GetPoint(i);
                        if (tess.GetEdgeFlags()[i - 2]) Line(v0, v1);
                        if (tess.GetEdgeFlags()[v1ix]) Line(v1, v2);
                        if (tess.GetEdgeFlags()[i]) Line(v2, v0);
                    }
                }
            }
        }

        /// <summary>
        /// A null text draws nothing, and both sizes come back as 0.
        /// </summary>
        public override void Text(string text, PointD point3i, out double textWidth, out double textHeight, SK_TEXT_JUSTIFY justify)
        {
            // The bitmap font is not measured.
            textWidth = textHeight = 0;
            if (text != null)
            {
                // Puts the raster position at window pixel (x, y) without disturbing the caller's
                // matrices or viewport.
                SetRasterPosFromXY(point3i.X, point3i.Y);
                IntPtr hMem = Marshal.StringToHGlobalAnsi(text);
                unsafe
                {
                    sbyte* pR = (sbyte*)hMem.ToPointer();
                    // GL_LIST_BIT saves the current list base, so the glListBase change below is
                    // undone by glPopAttrib.
                    glPushAttrib(GL_LIST_BIT);
                    // The lists start at character 32, so the base is moved back by 32 and each
                    // byte c calls list _base + c - 32. For example, 'A' (65) calls _base + 33.
                    glListBase(_base - 32);
                    sbyte* p = pR;
                    // Counts the ANSI bytes up to the terminating zero, which gives glCallLists
                    // its list count.
                    while (*p != 0) { p += 1;}
                    glCallLists((int)(p - pR), GL_UNSIGNED_BYTE, pR);
                    glPopAttrib();
                    Marshal.FreeHGlobal((nint)pR);
                }
            }
        }

        /// <summary>
        /// Window displays are double-buffered, so the drawn back buffer only appears after
        /// SwapBuffers. Memory displays draw into a single-buffered bitmap and need neither step
        /// here.
        /// </summary>
        public override unsafe void Finish()
        {
            if (_memoryDisplay == false)
            {
                glFlush();
                SwapBuffers(_hDC);
            }
        }

        public override void CullBackFaces([MarshalAs(UnmanagedType.U1)] bool cull)
        {
            bool get = true;
            if (cull == get)
            {
                //  True means cull back faces.
                glEnable(GL_CULL_FACE);
                glCullFace(GL_BACK);
            }
            else
                glDisable(GL_CULL_FACE);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool IsSoftware()
        {
            return false;  // #True if is SOFTWARE only (not GLU.DLL) V3.36
        }

        /// <summary>
        /// Ids at or above the table size are ignored and the previous selection is kept. A
        /// negative id is stored, and Image then draws nothing.
        /// </summary>
        public override void SetImageID(int id)
        {
            if (id < _imageArraySize)
                _currentImageID = id;
        }

        /// <summary>
        /// Advances to the slot after the current one, makes it current and returns it. When it
        /// runs past the end, the table doubles: it is copied into a temporary buffer, reallocated
        /// at twice the size, copied back, and the new half is zeroed. From 50 slots, asking for id
        /// 50 grows the table to 100 and zeroes slots 50 to 99.
        /// </summary>
        public override unsafe int GetFreeImageID()
        {
            int i;
            uint newCbuffer;
            _currentImageID += 1;
            if (_currentImageID >= _imageArraySize)
            {
                int oldUbound = _imageArraySize;
                int cbuffer;
                // Same uint byte-count clamp as in the constructor, applied to the old slot count
                // for the temporary buffer.
                if (((uint)oldUbound) <= 1073741823U)
                    cbuffer = oldUbound << 2;
                else
                    cbuffer = -1;
                uint* largerArray = (uint*)Marshal.AllocHGlobal((IntPtr)(long)(uint)cbuffer);
                for (i = 0; i < _imageArraySize; i++)
                    largerArray[i] = _imageIDArray[i];
                Marshal.FreeHGlobal((IntPtr)_imageIDArray);
                int newUbound = _imageArraySize << 1;
                if (((uint)newUbound) <= 1073741823U)
                    newCbuffer = ((uint)newUbound) << 2;
                else
                    newCbuffer = 4294967295U;
                _imageIDArray = (uint*)Marshal.AllocHGlobal((IntPtr)(long)newCbuffer);
                for (i = 0; i < _imageArraySize; i++)
                    _imageIDArray[i] = largerArray[i];
                var s = _imageArraySize;
                int q = s;
                uint b = (uint)(s * 2); _imageArraySize = (int)b;
                int j = q;
                while (j < (int)b)
                    _imageIDArray[j++] = 0;
                Marshal.FreeHGlobal((IntPtr)largerArray);
            }
            return _currentImageID;
        }

        /// <summary>
        /// Releases the calling thread's current GL context; GL calls made after this have no
        /// current context until one is made current again.
        /// </summary>
        public override unsafe void FlushCurrent()
        {
            wglMakeCurrent(0, 0);
        }

        /// <summary>
        /// Draws the image as a textured quad whose upper-left corner is point3i, extending
        /// imageWidth to the right and imageHeight downward, using the current image slot. The
        /// texture is uploaded again on every call. LoadTexture flips the caller's bitmap and
        /// disposes it, so the same BoxedImage's bitmap cannot be drawn again.
        /// </summary>
        public override unsafe void Image(BoxedImage image, PointD point3i, double imageWidth, double imageHeight, double angle, [MarshalAs(UnmanagedType.U1)] bool project)
        {
            if (_currentImageID >= 0 && image != null)
            {
                Bitmap ourTexture = (Bitmap)image.Image;
                glColor4f(1, 1, 1, 1);
                glPolygonMode(GL_FRONT, GL_FILL);
                glPolygonMode(GL_BACK, GL_FILL);
                // Address of _imageIDArray[_currentImageID], so glGenTextures can write the new
                // name straight into the slot.
                uint* idRef = unchecked((uint*)(_currentImageID * 4 + (long)_imageIDArray));
                if (*idRef == 0)
                {
                    glGenTextures(1, idRef);
                }
                glBindTexture(GL_TEXTURE_2D, _imageIDArray[_currentImageID]);
                if (ourTexture != null && LoadTexture(ourTexture, false) == true)
                {
                    PointD upperLeft, lowerLeft, upperRight, lowerRight;
                    upperLeft = point3i;
                    upperRight = new PointD(point3i.X + imageWidth, point3i.Y, point3i.Z);
                    lowerRight = upperRight;
                    lowerRight = new PointD(lowerRight.X, lowerRight.Y - imageHeight, lowerRight.Z);
                    lowerLeft = new PointD(upperLeft.X, upperLeft.Y - imageHeight, upperLeft.Z);
                    // Identity model-view, so the corner coordinates go through the projection
                    // matrix alone.
                    glMatrixMode(GL_MODELVIEW);
                    glLoadIdentity();
                    //  // Do perspective/hardware accel - Texture Map
                    glEnable(GL_TEXTURE_2D);
                    glEnable(GL_BLEND);
                    glBlendFunc(GL_SRC_ALPHA, GL_ONE_MINUS_SRC_ALPHA);
                    // GL_REPLACE makes the texel colour replace the vertex colour, and blending
                    // keeps the bitmap's alpha transparency.
                    glTexEnvi(GL_TEXTURE_ENV, GL_TEXTURE_ENV_MODE, GL_REPLACE);
                    glTexParameteri(GL_TEXTURE_2D, GL_TEXTURE_MAG_FILTER, GL_NEAREST);
                    glTexParameteri(GL_TEXTURE_2D, GL_TEXTURE_MIN_FILTER, GL_NEAREST);


                    glBegin(GL_QUADS);
                    // LoadTexture flips the rows vertically, so the bitmap's bottom row is first
                    // in memory and sits at t = 0. The upper corners therefore take t = 1.
                    glTexCoord2f(0.0f, 1.0f); glVertex3f((float)upperLeft.X, (float)upperLeft.Y, (float)upperLeft.Z);
                    glTexCoord2f(1f, 1f); glVertex3f((float)upperRight.X, (float)upperRight.Y, (float)upperRight.Z);
                    glTexCoord2f(1f, 0f); glVertex3f((float)lowerRight.X, (float)lowerRight.Y, (float)lowerRight.Z);
                    glTexCoord2f(0f, 0f); glVertex3f((float)lowerLeft.X, (float)lowerLeft.Y, (float)lowerLeft.Z);
                    glEnd();

                    glDisable(GL_BLEND);
                    glDisable(GL_TEXTURE_2D);
                }
            }
        }

        /// <summary>
        /// A zero handle leaves _hDC and _hRC at 0 and nothing is initialised. The pixel format
        /// must be set before wglCreateContext, and the context must be current before
        /// InitializeOpenGL issues GL calls.
        /// </summary>
        private unsafe void SetupEngine(int hDC)
        {
            if (hDC != 0)
            {
                // Get the device context.
                _hDC = hDC;
                SetupPixelFormat(hDC);
                uint hContext = wglCreateContext(hDC);
                _hRC = hContext;
                wglMakeCurrent(hDC, hContext);
                InitializeOpenGL();
            }
        }

        /// <summary>
        /// Picks an RGBA, double-buffered OpenGL pixel format for the device context (drawing to a
        /// bitmap instead of a window for a memory display), with a 32-bit depth buffer.
        /// </summary>
        private void SetupPixelFormat(int hDC)
        {
            var pfd = new PIXELFORMATDESCRIPTOR
            {
                nSize = (ushort)Marshal.SizeOf(typeof(PIXELFORMATDESCRIPTOR)),
                nVersion = 1,
                dwFlags = PFD_SUPPORT_OPENGL | (_memoryDisplay ? PFD_DRAW_TO_BITMAP | PFD_SUPPORT_GDI : PFD_DRAW_TO_WINDOW | PFD_DOUBLEBUFFER),
                iPixelType = PFD_TYPE_RGBA,
                cColorBits = 32,
                cDepthBits = 32,
                iLayerType = PFD_MAIN_PLANE
            };
            int format = ChoosePixelFormat(hDC, ref pfd);
            SetPixelFormat(hDC, format, ref pfd);
        }

        /// <summary>
        /// One-time GL state of a new context: depth testing (nearer or equal wins, so outlines
        /// drawn over their fills show) and the 96 display lists of the DC's font for the printable
        /// characters from code 32, which Text calls and FreeResources deletes.
        /// </summary>
        private void InitializeOpenGL()
        {
            glClearDepth(1.0);
            glDepthFunc(GL_LEQUAL);
            glEnable(GL_DEPTH_TEST);
            _base = glGenLists(96);
            wglUseFontBitmaps(_hDC, 32, 96, _base);
        }

        /// <summary>
        /// Draws the tessellation's triangles filled in the current colour, with their normals
        /// and, when given, their texture coordinates (three per point, of which s and t are used).
        /// </summary>
        private void DoPoly(TessInfo tess, double[] texCoords3dv)
        {
            // GL_TRIANGLES takes every three consecutive points as one triangle, and GL ignores a
            // trailing one or two points.
            glBegin(GL_TRIANGLES);
            for (int i = 0; i < tess.PointCount; i++)
            {
                PointD n = tess.GetNormal(i);
                glNormal3f((float)n.X, (float)n.Y, (float)n.Z);
                if (texCoords3dv != null)
                    glTexCoord2f((float)texCoords3dv[i * 3], (float)texCoords3dv[i * 3 + 1]);
                PointD p = tess.GetPoint(i);
                glVertex3f((float)p.X, (float)p.Y, (float)p.Z);
            }
            glEnd();
        }

        /// <summary>
        /// Texture id n uses slots 2n and 2n+1, and the table grows by at least 20 slots whenever
        /// 2n+1 falls outside it. For id 12 with 20 slots, 25 - 20 + 1 = 6 more are needed, so the
        /// table grows by 20 to 40. A texture is decoded and uploaded only the first time its slot
        /// is 0; later calls just bind it and set parameters.
        /// </summary>
        private unsafe void SetupTexture(int textureID)
        {
            bool gottuff = true;

            _textureMapID = textureID * 2;
            _normalMapID = _textureMapID + 1;

            if (_normalMapID > (_textureArraySize - 1))
            {
                int tot = _normalMapID - _textureArraySize + 1;
                int inc = 20 < tot ? tot : 20;
                GrowTextureArray(inc);
            }

            if (_textureArray[_textureMapID] == 0)
            {
                //  Need to Create new one.
                SketchTexture texture = new(textureID, _iHost, null);
                byte[] textureBuffer = texture.Texture;
                // With no texture bytes the slot stays 0, so binding it below selects GL's default
                // texture and the load is tried again on the next call.
                if (textureBuffer is not null)
                {
                    MemoryStream textureStream = new(textureBuffer);
                    Bitmap bmp = new(textureStream);
                    glGenTextures(1, &_textureArray[_textureMapID]);
                    glBindTexture(GL_TEXTURE_2D, _textureArray[_textureMapID]);
                    if (bmp != null)
                    {
                        if (LoadTexture(bmp, true) == gottuff)
                        {
                            //  Had a texture so normal map is OK.
                            glGenTextures(1, &_textureArray[_normalMapID]);
                            glBindTexture(GL_TEXTURE_2D, _textureArray[_normalMapID]);
                            byte[] nBuffer = texture.NormalMap;
                            if (nBuffer is not null)
                            {
                                MemoryStream nStream = new(nBuffer);
                                using Bitmap nBmp = new(nStream);
                                if (nBmp != null) LoadTexture(nBmp, true);
                                nStream.Dispose();
                            }
                        }
                        bmp.Dispose();
                    }
                    textureStream.Dispose();
                }
            }
            // ***  THIS IS THE ENABLE OF THE TEXTURE ***
            glBindTexture(GL_TEXTURE_2D, _textureArray[_textureMapID]);

            // *** SET TEXTURE FILTERING PARAMS ***
            glTexParameteri(GL_TEXTURE_2D, GL_TEXTURE_WRAP_S, GL_REPEAT);
            glTexParameteri(GL_TEXTURE_2D, GL_TEXTURE_WRAP_T, GL_REPEAT);
            glTexParameteri(GL_TEXTURE_2D, GL_TEXTURE_MAG_FILTER, GL_LINEAR);
            glTexParameteri(GL_TEXTURE_2D, GL_TEXTURE_MIN_FILTER, GL_LINEAR);
        }

        /// <summary>
        /// Grows the texture table by increment slots by copying through a temporary buffer, and
        /// zeroes the new slots. From 20 slots with an increment of 20, the result is 40 slots,
        /// with 20 to 39 set to 0. On the first call the table pointer is null and the size is 0,
        /// so the copies do nothing.
        /// </summary>
        private unsafe void GrowTextureArray(int increment)
        {
            int i;
            int cbuffer;
            int oldUbound = _textureArraySize;
            if (((uint)oldUbound) <= 1073741823U)
                cbuffer = oldUbound << 2;
            else
                cbuffer = -1;
            uint* largerArray = (uint*)Marshal.AllocHGlobal((IntPtr)(long)(uint)cbuffer);
            for (i = 0; i < _textureArraySize; i++)
                largerArray[i] = _textureArray[i];
            Marshal.FreeHGlobal((IntPtr)_textureArray);
            uint newCbuffer;
            int newUbound = _textureArraySize + increment;
            if (((uint)newUbound) <= 1073741823U)
                newCbuffer = ((uint)newUbound) << 2;
            else
                newCbuffer = 4294967295U;
            _textureArray = (uint*)Marshal.AllocHGlobal((IntPtr)(long)newCbuffer);
            for (i = 0; i < _textureArraySize; i++)
                _textureArray[i] = largerArray[i];
            var s = _textureArraySize;
            int size = s;
            _textureArraySize = size + increment;
            int j = s;
            while (j < _textureArraySize)
                _textureArray[j++] = 0;
            Marshal.FreeHGlobal((IntPtr)largerArray);
        }

        /// <summary>
        /// The normal is the normalised cross product of the two edges from v1 (to v0 and to v2).
        /// The s tangent combines those edges weighted by the differences in texture-coordinate Y,
        /// and the t tangent uses the differences in texture-coordinate X, each passed through
        /// PointD.NormalizedVector. If s × t points against the normal, both tangents are negated
        /// so the frame's handedness matches the normal.
        /// </summary>
        private void CalculateTSB(ref PointD v0, ref PointD v0TexCoords, ref PointD v1, ref PointD v1TexCoords, ref PointD v2, ref PointD v2TexCoords, ref PointD normal, ref PointD sTangent, ref PointD tTangent)
        {
            PointD vector1, vector2, vector3, vector4, vector5, crossPr;
            double aa, bb;

            vector1 = PointD.Vector(v1, v0);
            vector2 = PointD.Vector(v1, v2);
            crossPr = PointD.CrossProduct(vector2, vector1);
            vector5 = crossPr.Normalize();
            normal = vector5;

            bb = v0TexCoords.Y - v1TexCoords.Y;
            vector3 = vector1;
            vector4 = vector2;
            vector3 = vector3.Multiply(v2TexCoords.Y - v1TexCoords.Y);
            vector4 = vector4.Multiply(bb);
            vector4 = PointD.NormalizedVector(vector4, vector3);
            sTangent = vector4;

            aa = v0TexCoords.X - v1TexCoords.X;
            vector3 = vector1;
            vector4 = vector2;
            vector3 = vector3.Multiply(v2TexCoords.X - v1TexCoords.X);
            vector4 = vector4.Multiply(aa);
            vector4 = PointD.NormalizedVector(vector4, vector3);
            tTangent = vector4;

            vector5 = PointD.CrossProduct(sTangent, tTangent);
            if (SysMath.DoubleLT(vector5.DotProduct(normal), 0.0, 0.0))
            {
                vector3 = sTangent.Negate();
                sTangent = vector3;
                vector2 = tTangent.Negate();
                tTangent = vector2;
            }
        }

        /// <summary>
        /// Fills six 32×32 RGB faces, one after another, in a single 3072-byte buffer. Each face is
        /// uploaded with glTexImage2D before the buffer is refilled for the next. Each texel holds
        /// the direction from the cube centre to that texel's centre, packed by PackTo01 and scaled
        /// to bytes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe bool GenerateNormalisationCubeMap()
        {
            byte* texFlatPtr;
            // #           Create 6 cube map faces
            byte* texturePtr = (byte*)Marshal.AllocHGlobal(32 * 32 * 3);
            if (texturePtr == null)
                return false;

            PointD tempVector;
            // Face 0
            texFlatPtr = texturePtr;
            for (int row = 0; row <= 31; row++)
            {
                for (int col = 0; col <= 31; col++)
                {
                    // Texel centres run from -15.5 to 15.5 across a face that lies at ±16. For row
                    // 0, col 0 this face stores the direction (16, 15.5, 15.5).
                    tempVector = new PointD(16.0, -((row + 0.5) - 16.0), -((col + 0.5) - 16.0));
                    tempVector = tempVector.PackTo01();
                    *((sbyte*)texFlatPtr) = unchecked((sbyte)((uint)(tempVector.X * 255.0) & 255));
                    *(sbyte*)((nint)texFlatPtr + 1) = unchecked((sbyte)((uint)(tempVector.Y * 255.0) & 255));
                    *(sbyte*)((nint)texFlatPtr + 2) = unchecked((sbyte)((uint)(tempVector.Z * 255.0) & 255));
                    texFlatPtr += 3;
                }
            }

            glTexImage2D(34069u, 0, 32856, 32, 32, 0, 6407u, 5121u, texturePtr);

            // Face 1
            texFlatPtr = texturePtr;
            for (int row = 0; row <= 31; row++)
            {
                for (int col = 0; col <= 31; col++)
                {
                    tempVector = new PointD(-16.0, -((row + 0.5) - 16.0), (col + 0.5) - 16.0);
                    tempVector = tempVector.PackTo01();
                    *((sbyte*)texFlatPtr) = unchecked((sbyte)((uint)(tempVector.X * 255.0) & 255));
                    *(sbyte*)((nint)texFlatPtr + 1) = unchecked((sbyte)((uint)(tempVector.Y * 255.0) & 255));
                    *(sbyte*)((nint)texFlatPtr + 2) = unchecked((sbyte)((uint)(tempVector.Z * 255.0) & 255));
                    texFlatPtr += 3;
                }
            }
            glTexImage2D(34070u, 0, 32856, 32, 32, 0, 6407u, 5121u, texturePtr);

            // Face 2
            texFlatPtr = texturePtr;
            for (int row = 0; row <= 31; row++)
            {
                for (int col = 0; col <= 31; col++)
                {
                    tempVector = new PointD((col + 0.5) - 16.0, 16.0, row + 0.5 - 16.0);
                    tempVector = tempVector.PackTo01();
                    *((sbyte*)texFlatPtr) = unchecked((sbyte)((uint)(tempVector.X * 255.0) & 255));
                    *(sbyte*)((nint)texFlatPtr + 1) = unchecked((sbyte)((uint)(tempVector.Y * 255.0) & 255));
                    *(sbyte*)((nint)texFlatPtr + 2) = unchecked((sbyte)((uint)(tempVector.Z * 255.0) & 255));
                    texFlatPtr += 3;
                }
            }
            glTexImage2D(34071u, 0, 32856, 32, 32, 0, 6407u, 5121u, texturePtr);

            // Face 3
            texFlatPtr = texturePtr;
            for (int row = 0; row <= 31; row++)
            {
                for (int col = 0; col <= 31; col++)
                {
                    tempVector = new PointD((float)col + 0.5 - 16.0, -16.0, -(row + 0.5 - 16.0));
                    tempVector = tempVector.PackTo01();
                    *((sbyte*)texFlatPtr) = unchecked((sbyte)((uint)(tempVector.X * 255.0) & 255));
                    *(sbyte*)((nint)texFlatPtr + 1) = unchecked((sbyte)((uint)(tempVector.Y * 255.0) & 255));
                    *(sbyte*)((nint)texFlatPtr + 2) = unchecked((sbyte)((uint)(tempVector.Z * 255.0) & 255));
                    texFlatPtr += 3;
                }
            }
            glTexImage2D(34072u, 0, 32856, 32, 32, 0, 6407u, 5121u, texturePtr);

            // Face 4
            texFlatPtr = texturePtr;
            for (int row = 0; row <= 31; row++)
            {
                for (int col = 0; col <= 31; col++)
                {
                    tempVector = new PointD((col + 0.5) - 16.0, -((row + 0.5) - 16.0), 16.0);
                    tempVector = tempVector.PackTo01();
                    *((sbyte*)texFlatPtr) = unchecked((sbyte)((uint)(tempVector.X * 255.0) & 255));
                    *(sbyte*)((nint)texFlatPtr + 1) = unchecked((sbyte)((uint)(tempVector.Y * 255.0) & 255));
                    *(sbyte*)((nint)texFlatPtr + 2) = unchecked((sbyte)((uint)(tempVector.Z * 255.0) & 255));
                    texFlatPtr += 3;
                }
            }
            glTexImage2D(34073u, 0, 32856, 32, 32, 0, 6407u, 5121u, texturePtr);

            // Face 5
            texFlatPtr = texturePtr;
            for (int row = 0; row <= 31; row++)
            {
                for (int col = 0; col <= 31; col++)
                {
                    tempVector = new PointD(-((col + 0.5) - 16.0), -((row + 0.5) - 16.0), -16.0);
                    tempVector = tempVector.PackTo01();
                    *((sbyte*)texFlatPtr) = unchecked((sbyte)((uint)(tempVector.X * 255.0) & 255));
                    *(sbyte*)((nint)texFlatPtr + 1) = unchecked((sbyte)((uint)(tempVector.Y * 255.0) & 255));
                    *(sbyte*)((nint)texFlatPtr + 2) = unchecked((sbyte)((uint)(tempVector.Z * 255.0) & 255));
                    texFlatPtr += 3;
                }
            }

            glTexImage2D(34074u, 0, 32856, 32, 32, 0, 6407u, 5121u, texturePtr);
            Marshal.FreeHGlobal((IntPtr)texturePtr);
            return true;
        }

        /// <summary>
        /// Flips the bitmap vertically in place (a 180° turn plus a horizontal flip) and locks it
        /// in its own pixel format. It uploads to the bound 2D texture, mipmapped or as a single
        /// level, then unlocks and disposes the bitmap, so the caller's bitmap is consumed. Returns
        /// false only for null or a format name without "Format".
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe bool LoadTexture(Bitmap bmp, [MarshalAs(UnmanagedType.U1)] bool useMipMaps)
        {
            if (bmp is null)
            {
                return false;
            }

            bmp.RotateFlip(RotateFlipType.Rotate180FlipX);
            int bytesPerPixel;
            uint pixelFormat;
            BitmapData bitmapData;
            Rectangle rect = new()
            {
                X = 0,
                Y = 0,
                Width = bmp.Width,
                Height = bmp.Height
            };
            bitmapData = bmp.LockBits(rect, ImageLockMode.ReadOnly, bmp.PixelFormat);
            unsafe
            {
                // The bit depth is read from the enum name: Format24bppRgb gives "24", which is 3
                // bytes, GL_BGR_EXT. Format32bppArgb gives 4 bytes, GL_BGRA_EXT. Format8bppIndexed
                // gives "8b", so the single digit 8 is taken, which is 1 byte, GL_LUMINANCE.
                string xt = bmp.PixelFormat.ToString();
                int loc = xt.IndexOf("Format");
                if (loc >= 0)
                {
                    string pb = xt.Substring(loc + 6, 2);
                    if (char.IsDigit(pb[1]))
                    {
                        bytesPerPixel = int.Parse(pb);
                    }
                    else
                    {
                        bytesPerPixel = int.Parse(char.ToString(pb[0]));
                    }

                    bytesPerPixel /= 8;
                    switch (bytesPerPixel)
                    {
                        case 1:
                            {
                                pixelFormat = GL_LUMINANCE;
                                break;
                            }

                        case 2:
                            {
                                pixelFormat = GL_LUMINANCE_ALPHA;
                                break;
                            }

                        default:
                            {
                                if (bytesPerPixel == 4)
                                {
                                    // GDI stores pixels blue first, so the BGR and BGRA orders
                                    // read them without swapping. GDI pads each row to 4 bytes,
                                    // which matches GL's default unpack alignment of 4.
                                    pixelFormat = GL_BGRA_EXT;
                                }
                                else
                                {
                                    pixelFormat = GL_BGR_EXT;
                                }

                                break;
                            }
                    }

                    if (useMipMaps == true)
                    {
                        {
                            var withBlock = bitmapData;
                            IntPtr pr = withBlock.Scan0;
                            // bytesPerPixel also serves as the internal format, which GL accepts
                            // as a component count from 1 to 4.
                            gluBuild2DMipmaps(GL_TEXTURE_2D, bytesPerPixel, bmp.Width, bmp.Height, pixelFormat, GL_UNSIGNED_BYTE, pr.ToPointer());
                        }
                    }
                    else
                    {
                        {
                            var withBlock = bitmapData;
                            IntPtr pr = withBlock.Scan0;
                            glTexImage2D(GL_TEXTURE_2D, 0, bytesPerPixel, bmp.Width, bmp.Height, 0, pixelFormat, GL_UNSIGNED_BYTE, pr.ToPointer());
                        }
                    }


                    bmp.UnlockBits(bitmapData);

                    bmp.Dispose();

                    return true;
                }
                else
                {
                    bmp.UnlockBits(bitmapData);
                    bmp.Dispose();
                    return false;
                }

            }
        }

        /// <summary>
        /// Temporarily sets identity matrices and a 2×2 viewport centred on the whole pixel (vx,
        /// vy). The fractional remainder, as a normalised coordinate, then lands exactly on (x, y).
        /// For x = 100.3 the viewport spans 99 to 101, and 0.3 maps to window x 100.3. A depth
        /// range of 0 to 0 puts the text at the nearest depth, so it passes the GL_LEQUAL test over
        /// geometry.
        /// </summary>
        private void SetRasterPosFromXY(double x, double y)
        {
            glPushAttrib(GL_VIEWPORT_BIT | GL_TRANSFORM_BIT);
            glMatrixMode(GL_PROJECTION);
            glPushMatrix();
            glLoadIdentity();
            glMatrixMode(GL_MODELVIEW);
            glPushMatrix();
            glLoadIdentity();
            glDepthRange(0, 0);
            int px = (int)y, vy = px, vx = (int)x;
            glViewport(vx - 1, vy - 1, 2, 2);
            glRasterPos4f((float)(x - vx), (float)(y - vy), 0, 1);
            // The raster position is fixed when glRasterPos is called, so restoring the matrices,
            // viewport and depth range afterwards leaves it in place.
            glPopMatrix();                      // V3.35 No copy out/RESTORE VIEWPORT/SCISSOR SETTINGS BY POP
            glMatrixMode(GL_PROJECTION);
            glPopMatrix();
            glPopAttrib();
        }

        /// <summary>
        /// Writes four floats to rgba, which must point to room for all four. RGB come from the
        /// colour's bytes divided by 255, while alpha comes from _fillAlpha rather than the
        /// colour's own alpha byte. For example, 0xFF8000 gives 1.0, 0.502, 0.0.
        /// </summary>
        private unsafe void RGBtoRGBAf(int rgb, float* rgba)
        {
            Color col = Color.FromArgb(rgb);
            *rgba = (float)((double)col.R / 255);
            *(float*)((long)rgba + 4L) = (float)((double)col.G / 255);
            *(float*)((long)rgba + 8L) = (float)((double)col.B / 255);
            *(float*)((long)rgba + 12L) = (float)((double)_fillAlpha / 255);
        }

        private void DecodeError()
        {
        }

        /// <summary>
        /// Only the disposing path frees anything; a call with disposing false leaves the unmanaged
        /// tables and GL objects alone.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Pointers
                FreeResources();
            }
        }
        /// <summary>
        /// Declared with new, so it runs only when called through a RENDER_3D-typed reference,
        /// while the override above still runs wherever Dispose(bool) is called.
        /// </summary>
        public new void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
