/*
 * Declares the native OpenGL 1.x, GLU, WGL and GDI functions and the enum and flag values passed
 * to them, so callers can use these names directly. Numeric OpenGL arguments cross as uint, int,
 * float or double, matching the C types GLenum, GLint, GLfloat and GLdouble. Pointer arguments
 * need an unsafe context, with pinned or stack memory. Drawing works only after a pixel format is
 * set on the device context and a context from wglCreateContext is made current with
 * wglMakeCurrent.
 */
using System.Runtime.InteropServices;

namespace Opengl
{
    /// <summary>
    /// The OpenGL, GLU, WGL and GDI entry points that RENDER_3D calls (it imports them with
    /// `using static Opengl.GlNative`), declared on the Windows libraries by name: opengl32.dll,
    /// glu32.dll, gdi32.dll. Under Mono off Windows, Sketch.Busi.Render3D.dll.config maps
    /// opengl32.dll and glu32.dll to the machine's libGL and libGLU (Mesa). The constants are
    /// OpenGL's values.
    /// </summary>
    internal static unsafe class GlNative
    {
        /// <summary>
        /// Each import takes its library name from these constants, so one change here retargets
        /// every import from that library.
        /// </summary>
        private const string OpenGL32 = "opengl32.dll";
        private const string Glu32 = "glu32.dll";
        private const string Gdi32 = "gdi32.dll";

        /// <summary>
        /// Set once a RENDER_3D has set up its device context.
        /// </summary>
        public static bool ContextReady;

        /// <summary>
        /// The *_BIT values are single bits that can be ORed into one mask for glClear or
        /// glPushAttrib, e.g. GL_VIEWPORT_BIT | GL_TRANSFORM_BIT gives 0x1800.
        /// </summary>
        public const uint GL_DEPTH_BUFFER_BIT = 0x00000100;
        public const uint GL_VIEWPORT_BIT = 0x00000800;
        public const uint GL_TRANSFORM_BIT = 0x00001000;
        public const uint GL_LIST_BIT = 0x00020000;
        public const uint GL_TRIANGLES = 0x0004;
        public const uint GL_QUADS = 0x0007;
        public const uint GL_LEQUAL = 0x0203;
        public const uint GL_SRC_ALPHA = 0x0302;
        public const uint GL_ONE_MINUS_SRC_ALPHA = 0x0303;
        public const uint GL_FRONT = 0x0404;
        public const uint GL_BACK = 0x0405;
        public const uint GL_FRONT_AND_BACK = 0x0408;
        public const uint GL_CULL_FACE = 0x0B44;
        public const uint GL_DEPTH_TEST = 0x0B71;
        public const uint GL_BLEND = 0x0BE2;
        public const uint GL_TEXTURE_2D = 0x0DE1;
        public const uint GL_UNSIGNED_BYTE = 0x1401;
        public const uint GL_MODELVIEW = 0x1700;
        public const uint GL_PROJECTION = 0x1701;
        public const uint GL_LUMINANCE = 0x1909;
        public const uint GL_LUMINANCE_ALPHA = 0x190A;
        public const uint GL_FILL = 0x1B02;
        public const uint GL_REPLACE = 0x1E01;
        public const uint GL_TEXTURE_ENV_MODE = 0x2200;
        public const uint GL_TEXTURE_ENV = 0x2300;
        public const uint GL_NEAREST = 0x2600;
        public const uint GL_LINEAR = 0x2601;
        public const uint GL_TEXTURE_MAG_FILTER = 0x2800;
        public const uint GL_TEXTURE_MIN_FILTER = 0x2801;
        public const uint GL_TEXTURE_WRAP_S = 0x2802;
        public const uint GL_TEXTURE_WRAP_T = 0x2803;
        public const uint GL_REPEAT = 0x2901;
        /// <summary>
        /// These formats read pixels blue first, the byte order of GDI bitmaps, so such pixel data
        /// can be uploaded without swapping channels.
        /// </summary>
        public const uint GL_BGR_EXT = 0x80E0;
        public const uint GL_BGRA_EXT = 0x80E1;

        /// <summary>
        /// Between glBegin and glEnd, only per-vertex calls such as glVertex3f, glNormal3f,
        /// glTexCoord2f and glColor4f are valid. Other GL calls there raise GL_INVALID_OPERATION.
        /// </summary>
        [DllImport(OpenGL32)] public static extern void glBegin(uint mode);
        [DllImport(OpenGL32)] public static extern void glBindTexture(uint target, uint texture);
        [DllImport(OpenGL32)] public static extern void glBlendFunc(uint sfactor, uint dfactor);
        /// <summary>
        /// lists points to n entries whose element type is given by type. glListBase's value is
        /// added to each entry to form the display list name.
        /// </summary>
        [DllImport(OpenGL32)] public static extern void glCallLists(int n, uint type, void* lists);
        [DllImport(OpenGL32)] public static extern void glClear(uint mask);
        [DllImport(OpenGL32)] public static extern void glClearDepth(double depth);
        [DllImport(OpenGL32)] public static extern void glColor4f(float red, float green, float blue, float alpha);
        /// <summary>
        /// Each byte is a GLboolean, 0 for false or 1 for true.
        /// </summary>
        [DllImport(OpenGL32)] public static extern void glColorMask(byte red, byte green, byte blue, byte alpha);
        [DllImport(OpenGL32)] public static extern void glCullFace(uint mode);
        [DllImport(OpenGL32)] public static extern void glDeleteLists(uint list, int range);
        /// <summary>
        /// textures must point to at least n uint slots. glGenTextures fills them and
        /// glDeleteTextures reads them.
        /// </summary>
        [DllImport(OpenGL32)] public static extern void glDeleteTextures(int n, uint* textures);
        [DllImport(OpenGL32)] public static extern void glDepthFunc(uint func);
        [DllImport(OpenGL32)] public static extern void glDepthRange(double zNear, double zFar);
        [DllImport(OpenGL32)] public static extern void glDisable(uint cap);
        [DllImport(OpenGL32)] public static extern void glEnable(uint cap);
        [DllImport(OpenGL32)] public static extern void glEnd();
        [DllImport(OpenGL32)] public static extern void glFlush();
        [DllImport(OpenGL32)] public static extern void glFrustum(double left, double right, double bottom, double top, double zNear, double zFar);
        /// <summary>
        /// Reserves range consecutive display list names and returns the first one, or 0 on
        /// failure.
        /// </summary>
        [DllImport(OpenGL32)] public static extern uint glGenLists(int range);
        [DllImport(OpenGL32)] public static extern void glGenTextures(int n, uint* textures);
        [DllImport(OpenGL32)] public static extern void glLineWidth(float width);
        [DllImport(OpenGL32)] public static extern void glListBase(uint listBase);
        [DllImport(OpenGL32)] public static extern void glLoadIdentity();
        [DllImport(OpenGL32)] public static extern void glMatrixMode(uint mode);
        [DllImport(OpenGL32)] public static extern void glNormal3f(float nx, float ny, float nz);
        [DllImport(OpenGL32)] public static extern void glOrtho(double left, double right, double bottom, double top, double zNear, double zFar);
        [DllImport(OpenGL32)] public static extern void glPolygonMode(uint face, uint mode);
        [DllImport(OpenGL32)] public static extern void glPopAttrib();
        [DllImport(OpenGL32)] public static extern void glPopMatrix();
        [DllImport(OpenGL32)] public static extern void glPushAttrib(uint mask);
        [DllImport(OpenGL32)] public static extern void glPushMatrix();
        [DllImport(OpenGL32)] public static extern void glRasterPos4f(float x, float y, float z, float w);
        [DllImport(OpenGL32)] public static extern void glTexCoord2f(float s, float t);
        [DllImport(OpenGL32)] public static extern void glTexEnvi(uint target, uint pname, uint param);
        /// <summary>
        /// pixels is read during the call, so the buffer only has to stay pinned until the call
        /// returns.
        /// </summary>
        [DllImport(OpenGL32)] public static extern void glTexImage2D(uint target, int level, int internalformat, int width, int height, int border, uint format, uint type, void* pixels);
        [DllImport(OpenGL32)] public static extern void glTexParameteri(uint target, uint pname, uint param);
        [DllImport(OpenGL32)] public static extern void glVertex3f(float x, float y, float z);
        [DllImport(OpenGL32)] public static extern void glViewport(int x, int y, int width, int height);

        /// <summary>
        /// Returns 0 on success or a GLU error code otherwise. It rescales the image when needed
        /// and uploads every mipmap level.
        /// </summary>
        [DllImport(Glu32)] public static extern int gluBuild2DMipmaps(uint target, int components, int width, int height, uint format, uint type, void* data);
        [DllImport(Glu32)] public static extern void gluPerspective(double fovy, double aspect, double zNear, double zFar);

        /// <summary>
        /// wglCreateContext returns 0 on failure. To release a context, call wglMakeCurrent with 0
        /// for both arguments before wglDeleteContext.
        /// </summary>
        [DllImport(OpenGL32)] public static extern uint wglCreateContext(int hdc);
        [DllImport(OpenGL32)] public static extern int wglDeleteContext(uint hglrc);
        [DllImport(OpenGL32)] public static extern int wglMakeCurrent(int hdc, uint hglrc);
        /// <summary>
        /// Binds the ANSI export. Lists listBase to listBase+count-1 receive glyphs first to
        /// first+count-1. With first 32 and listBase 1000, glListBase(968) makes byte 65 ('A') call
        /// list 1033.
        /// </summary>
        [DllImport(OpenGL32, EntryPoint = "wglUseFontBitmapsA")] public static extern int wglUseFontBitmaps(int hdc, uint first, uint count, uint listBase);

        /// <summary>
        /// The flags are ORed into dwFlags. For example, DRAW_TO_WINDOW | SUPPORT_OPENGL |
        /// DOUBLEBUFFER gives 0x25.
        /// </summary>
        public const uint PFD_DOUBLEBUFFER = 0x00000001;
        public const uint PFD_DRAW_TO_WINDOW = 0x00000004;
        public const uint PFD_DRAW_TO_BITMAP = 0x00000008;
        public const uint PFD_SUPPORT_GDI = 0x00000010;
        public const uint PFD_SUPPORT_OPENGL = 0x00000020;
        public const byte PFD_TYPE_RGBA = 0;
        public const byte PFD_MAIN_PLANE = 0;

        /// <summary>
        /// Fields follow the Win32 layout in order, 40 bytes in all. nSize must hold that size and
        /// nVersion must be 1, or the GDI calls reject the struct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct PIXELFORMATDESCRIPTOR
        {
            public ushort nSize;
            public ushort nVersion;
            public uint dwFlags;
            public byte iPixelType;
            public byte cColorBits;
            public byte cRedBits, cRedShift, cGreenBits, cGreenShift, cBlueBits, cBlueShift;
            public byte cAlphaBits, cAlphaShift;
            public byte cAccumBits, cAccumRedBits, cAccumGreenBits, cAccumBlueBits, cAccumAlphaBits;
            public byte cDepthBits;
            public byte cStencilBits;
            public byte cAuxBuffers;
            public byte iLayerType;
            public byte bReserved;
            public uint dwLayerMask;
            public uint dwVisibleMask;
            public uint dwDamageMask;
        }

        /// <summary>
        /// ChoosePixelFormat returns the 1-based index of the closest supported format, or 0 on
        /// failure. A window's pixel format can be set only once.
        /// </summary>
        [DllImport(Gdi32)] public static extern int ChoosePixelFormat(int hdc, ref PIXELFORMATDESCRIPTOR pfd);
        [DllImport(Gdi32)] public static extern int SetPixelFormat(int hdc, int format, ref PIXELFORMATDESCRIPTOR pfd);
        /// <summary>
        /// Presents the back buffer, which exists only with a PFD_DOUBLEBUFFER format. Returns 0 on
        /// failure.
        /// </summary>
        [DllImport(Gdi32)] public static extern int SwapBuffers(int hdc);
    }
}
