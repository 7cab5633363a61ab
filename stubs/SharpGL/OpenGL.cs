// Stand-in for SharpGL's OpenGL class (SharpGL is not served by a package registry), for this
// project: the calls and constants that Sketch.UI.SharpGLWPF's RenderSharpGL and SharpGLWPFControl
// make. Each call goes to the machine's OpenGL: opengl32.dll and glu32.dll, which SharpGL.dll.config
// maps to Mesa's libGL and libGLU under Mono. A context must be current, as with SharpGL.
using System;
using System.Runtime.InteropServices;

namespace SharpGL
{
    public class OpenGL
    {
        public const uint GL_AMBIENT = 0x1200;
        public const uint GL_AMBIENT_AND_DIFFUSE = 0x1602;
        public const uint GL_BACK = 0x0405;
        public const uint GL_BGRA = 0x80E1;
        public const uint GL_BGR_EXT = 0x80E0;
        public const uint GL_BLEND = 0x0BE2;
        public const uint GL_CLAMP_TO_EDGE = 0x812F;
        public const uint GL_COLOR_BUFFER_BIT = 0x00004000;
        public const uint GL_COLOR_MATERIAL = 0x0B57;
        public const uint GL_COMBINE = 0x8570;
        public const uint GL_COMBINE_RGB = 0x8571;
        public const uint GL_CULL_FACE = 0x0B44;
        public const uint GL_DECAL = 0x2101;
        public const uint GL_DEPTH_BUFFER_BIT = 0x00000100;
        public const uint GL_DEPTH_TEST = 0x0B71;
        public const uint GL_DIFFUSE = 0x1201;
        public const uint GL_DOT3_RGB_ARB = 0x86AE;
        public const uint GL_DST_COLOR = 0x0306;
        public const uint GL_EDGE_FLAG_ARRAY = 0x8079;
        public const uint GL_ENABLE_BIT = 0x00002000;
        public const uint GL_FILL = 0x1B02;
        public const uint GL_FLOAT = 0x1406;
        public const uint GL_FRONT = 0x0404;
        public const uint GL_FRONT_AND_BACK = 0x0408;
        public const uint GL_LEQUAL = 0x0203;
        public const uint GL_LIGHT0 = 0x4000;
        public const uint GL_LIGHTING = 0x0B50;
        public const uint GL_LIGHT_MODEL_AMBIENT = 0x0B53;
        public const uint GL_LIGHT_MODEL_LOCAL_VIEWER = 0x0B51;
        public const uint GL_LINE = 0x1B01;
        public const uint GL_LINEAR = 0x2601;
        public const uint GL_LINES = 0x0001;
        public const uint GL_LINE_STRIP = 0x0003;
        public const uint GL_LIST_BIT = 0x00020000;
        public const uint GL_LUMINANCE = 0x1909;
        public const uint GL_LUMINANCE_ALPHA = 0x190A;
        public const uint GL_MODELVIEW = 0x1700;
        public const uint GL_MODULATE = 0x2100;
        public const uint GL_NEAREST = 0x2600;
        public const uint GL_NICEST = 0x1102;
        public const uint GL_NORMAL_ARRAY = 0x8075;
        public const uint GL_ONE_MINUS_SRC_ALPHA = 0x0303;
        public const uint GL_PACK_ALIGNMENT = 0x0D05;
        public const uint GL_PACK_IMAGE_HEIGHT = 0x806C;
        public const uint GL_PACK_ROW_LENGTH = 0x0D02;
        public const uint GL_PACK_SKIP_PIXELS = 0x0D04;
        public const uint GL_PACK_SKIP_ROWS = 0x0D03;
        public const uint GL_PERSPECTIVE_CORRECTION_HINT = 0x0C50;
        public const uint GL_POLYGON = 0x0009;
        public const uint GL_POSITION = 0x1203;
        public const uint GL_PREVIOUS = 0x8578;
        public const uint GL_PROJECTION = 0x1701;
        public const uint GL_QUADS = 0x0007;
        public const uint GL_REPEAT = 0x2901;
        public const uint GL_REPLACE = 0x1E01;
        public const uint GL_RGB = 0x1907;
        public const uint GL_RGBA8 = 0x8058;
        public const uint GL_SHININESS = 0x1601;
        public const uint GL_SINGLE_COLOR = 0x81F9;
        public const uint GL_SOURCE0_RGB = 0x8580;
        public const uint GL_SOURCE1_RGB = 0x8581;
        public const uint GL_SPECULAR = 0x1202;
        public const uint GL_SPOT_DIRECTION = 0x1204;
        public const uint GL_SRC_ALPHA = 0x0302;
        public const uint GL_TEXTURE = 0x1702;
        public const uint GL_TEXTURE0 = 0x84C0;
        public const uint GL_TEXTURE1 = 0x84C1;
        public const uint GL_TEXTURE_2D = 0x0DE1;
        public const uint GL_TEXTURE_COORD_ARRAY = 0x8078;
        public const uint GL_TEXTURE_CUBE_MAP = 0x8513;
        public const uint GL_TEXTURE_CUBE_MAP_NEGATIVE_X = 0x8516;
        public const uint GL_TEXTURE_CUBE_MAP_NEGATIVE_Y = 0x8518;
        public const uint GL_TEXTURE_CUBE_MAP_NEGATIVE_Z = 0x851A;
        public const uint GL_TEXTURE_CUBE_MAP_POSITIVE_X = 0x8515;
        public const uint GL_TEXTURE_CUBE_MAP_POSITIVE_Y = 0x8517;
        public const uint GL_TEXTURE_CUBE_MAP_POSITIVE_Z = 0x8519;
        public const uint GL_TEXTURE_ENV = 0x2300;
        public const uint GL_TEXTURE_ENV_MODE = 0x2200;
        public const uint GL_TEXTURE_MAG_FILTER = 0x2800;
        public const uint GL_TEXTURE_MIN_FILTER = 0x2801;
        public const uint GL_TEXTURE_WRAP_S = 0x2802;
        public const uint GL_TEXTURE_WRAP_T = 0x2803;
        public const uint GL_TRANSFORM_BIT = 0x00001000;
        public const uint GL_TRIANGLES = 0x0004;
        public const uint GL_UNSIGNED_BYTE = 0x1401;
        public const uint GL_VERTEX_ARRAY = 0x8074;
        public const uint GL_VIEWPORT = 0x0BA2;
        public const uint GL_VIEWPORT_BIT = 0x00000800;
        public const uint GL_ZERO = 0;

        /// <summary>
        /// This constant is private here and is used only by CallLists, to tell GL that the list
        /// names are unsigned ints. SharpGL's OpenGL exposes it as a public constant, like the
        /// other constants.
        /// </summary>
        private const uint GL_UNSIGNED_INT = 0x1405;
        private const string GL = "opengl32.dll";
        private const string GLU = "glu32.dll";

        /// <summary>
        /// Calls glActiveTexture by binding it by name from the GL library's exports, as done for
        /// every call here. SharpGL's OpenGL instead resolves it as an extension function through
        /// the current render context.
        /// </summary>
        public void ActiveTexture(uint texture) { glActiveTexture(texture); }
        public void Begin(uint mode) { glBegin(mode); }
        public void BindTexture(uint target, uint texture) { glBindTexture(target, texture); }
        public void BlendFunc(uint sfactor, uint dfactor) { glBlendFunc(sfactor, dfactor); }
        public int Build2DMipmaps(uint target, uint internalFormat, int width, int height, uint format, uint type, IntPtr data) { return gluBuild2DMipmaps(target, (int)internalFormat, width, height, format, type, data); }
        public void CallLists(int n, uint[] lists) { glCallLists(n, GL_UNSIGNED_INT, lists); }
        public void Clear(uint mask) { glClear(mask); }
        public void ClearColor(float red, float green, float blue, float alpha) { glClearColor(red, green, blue, alpha); }
        public void ClearDepth(double depth) { glClearDepth(depth); }
        public void Color(byte red, byte green, byte blue) { glColor3ub(red, green, blue); }
        public void Color(float red, float green, float blue) { glColor3f(red, green, blue); }
        public void Color(float red, float green, float blue, float alpha) { glColor4f(red, green, blue, alpha); }
        public void Color(float[] v) { if (v.Length >= 4) glColor4fv(v); else glColor3fv(v); }
        public void ColorMaterial(uint face, uint mode) { glColorMaterial(face, mode); }
        public void CullFace(uint mode) { glCullFace(mode); }
        public void Cylinder(IntPtr qobj, double baseRadius, double topRadius, double height, int slices, int stacks) { gluCylinder(qobj, baseRadius, topRadius, height, slices, stacks); }
        public void DeleteQuadric(IntPtr state) { gluDeleteQuadric(state); }
        public void DeleteTextures(int n, uint[] textures) { glDeleteTextures(n, textures); }
        public void DepthFunc(uint func) { glDepthFunc(func); }
        public void DepthRange(double zNear, double zFar) { glDepthRange(zNear, zFar); }
        public void Disable(uint cap) { glDisable(cap); }
        public void DisableClientState(uint array) { glDisableClientState(array); }
        public void Disk(IntPtr qobj, double innerRadius, double outerRadius, int slices, int loops) { gluDisk(qobj, innerRadius, outerRadius, slices, loops); }
        public void DrawArrays(uint mode, int first, int count) { glDrawArrays(mode, first, count); }
        public void EdgeFlagPointer(int stride, int[] pointer) { glEdgeFlagPointer(stride, pointer); }
        public void Enable(uint cap) { glEnable(cap); }
        public void EnableClientState(uint array) { glEnableClientState(array); }
        public void End() { glEnd(); }
        public void Flush() { glFlush(); }
        public void GenTextures(int n, uint[] textures) { glGenTextures(n, textures); }
        public void GetInteger(uint pname, int[] parameters) { glGetIntegerv(pname, parameters); }
        public void Hint(uint target, uint mode) { glHint(target, mode); }
        public void Light(uint light, uint pname, float[] parameters) { glLightfv(light, pname, parameters); }
        public void LightModel(uint pname, float param) { glLightModelf(pname, param); }
        public void LightModel(uint pname, float[] parameters) { glLightModelfv(pname, parameters); }
        public void LineWidth(float width) { glLineWidth(width); }
        public void ListBase(uint listBase) { glListBase(listBase); }
        public void LoadIdentity() { glLoadIdentity(); }
        public void LookAt(double eyex, double eyey, double eyez, double centerx, double centery, double centerz, double upx, double upy, double upz) { gluLookAt(eyex, eyey, eyez, centerx, centery, centerz, upx, upy, upz); }
        public void Material(uint face, uint pname, float param) { glMaterialf(face, pname, param); }
        public void Material(uint face, uint pname, float[] parameters) { glMaterialfv(face, pname, parameters); }
        public void MatrixMode(uint mode) { glMatrixMode(mode); }
        public IntPtr NewQuadric() { return gluNewQuadric(); }
        public void Normal(double nx, double ny, double nz) { glNormal3d(nx, ny, nz); }
        public void Normal(float[] v) { glNormal3fv(v); }
        public void Normal(double[] v) { glNormal3dv(v); }
        public void NormalPointer(uint type, int stride, float[] pointer) { glNormalPointer(type, stride, pointer); }
        public void Ortho(double left, double right, double bottom, double top, double zNear, double zFar) { glOrtho(left, right, bottom, top, zNear, zFar); }
        public void Perspective(double fovy, double aspect, double zNear, double zFar) { gluPerspective(fovy, aspect, zNear, zFar); }
        public void PixelStore(uint pname, int param) { glPixelStorei(pname, param); }
        public void PolygonMode(uint face, uint mode) { glPolygonMode(face, mode); }
        public void PopAttrib() { glPopAttrib(); }
        public void PopMatrix() { glPopMatrix(); }
        public void PushAttrib(uint mask) { glPushAttrib(mask); }
        public void PushMatrix() { glPushMatrix(); }
        public void RasterPos(double x, double y, double z, double w) { glRasterPos4d(x, y, z, w); }
        public void ReadBuffer(uint mode) { glReadBuffer(mode); }
        public void ReadPixels(int x, int y, int width, int height, uint format, uint type, byte[] pixels) { glReadPixels(x, y, width, height, format, type, pixels); }
        public void Rotate(double angle, double x, double y, double z) { glRotated(angle, x, y, z); }
        public void Sphere(IntPtr qobj, double radius, int slices, int stacks) { gluSphere(qobj, radius, slices, stacks); }
        public void TexCoord(float s, float t) { glTexCoord2f(s, t); }
        public void TexCoordPointer(int size, uint type, int stride, float[] pointer) { glTexCoordPointer(size, type, stride, pointer); }
        public void TexEnv(uint target, uint pname, uint param) { glTexEnvi(target, pname, (int)param); }
        public void TexImage2D(uint target, int level, uint internalformat, int width, int height, int border, uint format, uint type, IntPtr pixels) { glTexImage2D(target, level, (int)internalformat, width, height, border, format, type, pixels); }
        public void TexImage2D(uint target, int level, uint internalformat, int width, int height, int border, uint format, uint type, byte[] pixels) { glTexImage2D(target, level, (int)internalformat, width, height, border, format, type, pixels); }
        public void TexParameter(uint target, uint pname, uint param) { glTexParameteri(target, pname, (int)param); }
        public void Translate(double x, double y, double z) { glTranslated(x, y, z); }
        public void Vertex(double x, double y, double z) { glVertex3d(x, y, z); }
        public void Vertex(double[] v) { if (v.Length == 2) glVertex2dv(v); else if (v.Length == 4) glVertex4dv(v); else glVertex3dv(v); }
        public void Vertex(float[] v) { if (v.Length == 2) glVertex2fv(v); else if (v.Length == 4) glVertex4fv(v); else glVertex3fv(v); }
        public void VertexPointer(int size, uint type, int stride, float[] pointer) { glVertexPointer(size, type, stride, pointer); }
        public void Viewport(int x, int y, int width, int height) { glViewport(x, y, width, height); }

        [DllImport(GL)] private static extern void glActiveTexture(uint texture);
        [DllImport(GL)] private static extern void glBegin(uint mode);
        [DllImport(GL)] private static extern void glBindTexture(uint target, uint texture);
        [DllImport(GL)] private static extern void glBlendFunc(uint sfactor, uint dfactor);
        [DllImport(GL)] private static extern void glCallLists(int n, uint type, uint[] lists);
        [DllImport(GL)] private static extern void glClear(uint mask);
        [DllImport(GL)] private static extern void glClearColor(float red, float green, float blue, float alpha);
        [DllImport(GL)] private static extern void glClearDepth(double depth);
        [DllImport(GL)] private static extern void glColor3ub(byte red, byte green, byte blue);
        [DllImport(GL)] private static extern void glColor3f(float red, float green, float blue);
        [DllImport(GL)] private static extern void glColor4f(float red, float green, float blue, float alpha);
        [DllImport(GL)] private static extern void glColor3fv(float[] v);
        [DllImport(GL)] private static extern void glColor4fv(float[] v);
        [DllImport(GL)] private static extern void glColorMaterial(uint face, uint mode);
        [DllImport(GL)] private static extern void glCullFace(uint mode);
        [DllImport(GL)] private static extern void glDeleteTextures(int n, uint[] textures);
        [DllImport(GL)] private static extern void glDepthFunc(uint func);
        [DllImport(GL)] private static extern void glDepthRange(double zNear, double zFar);
        [DllImport(GL)] private static extern void glDisable(uint cap);
        [DllImport(GL)] private static extern void glDisableClientState(uint array);
        [DllImport(GL)] private static extern void glDrawArrays(uint mode, int first, int count);
        [DllImport(GL)] private static extern void glEdgeFlagPointer(int stride, int[] pointer);
        [DllImport(GL)] private static extern void glEnable(uint cap);
        [DllImport(GL)] private static extern void glEnableClientState(uint array);
        [DllImport(GL)] private static extern void glEnd();
        [DllImport(GL)] private static extern void glFlush();
        [DllImport(GL)] private static extern void glGenTextures(int n, uint[] textures);
        [DllImport(GL)] private static extern void glGetIntegerv(uint pname, int[] parameters);
        [DllImport(GL)] private static extern void glHint(uint target, uint mode);
        [DllImport(GL)] private static extern void glLightfv(uint light, uint pname, float[] parameters);
        [DllImport(GL)] private static extern void glLightModelf(uint pname, float param);
        [DllImport(GL)] private static extern void glLightModelfv(uint pname, float[] parameters);
        [DllImport(GL)] private static extern void glLineWidth(float width);
        [DllImport(GL)] private static extern void glListBase(uint listBase);
        [DllImport(GL)] private static extern void glLoadIdentity();
        [DllImport(GL)] private static extern void glMaterialf(uint face, uint pname, float param);
        [DllImport(GL)] private static extern void glMaterialfv(uint face, uint pname, float[] parameters);
        [DllImport(GL)] private static extern void glMatrixMode(uint mode);
        [DllImport(GL)] private static extern void glNormal3d(double nx, double ny, double nz);
        [DllImport(GL)] private static extern void glNormal3fv(float[] v);
        [DllImport(GL)] private static extern void glNormal3dv(double[] v);
        [DllImport(GL)] private static extern void glNormalPointer(uint type, int stride, float[] pointer);
        [DllImport(GL)] private static extern void glOrtho(double left, double right, double bottom, double top, double zNear, double zFar);
        [DllImport(GL)] private static extern void glPixelStorei(uint pname, int param);
        [DllImport(GL)] private static extern void glPolygonMode(uint face, uint mode);
        [DllImport(GL)] private static extern void glPopAttrib();
        [DllImport(GL)] private static extern void glPopMatrix();
        [DllImport(GL)] private static extern void glPushAttrib(uint mask);
        [DllImport(GL)] private static extern void glPushMatrix();
        [DllImport(GL)] private static extern void glRasterPos4d(double x, double y, double z, double w);
        [DllImport(GL)] private static extern void glReadBuffer(uint mode);
        [DllImport(GL)] private static extern void glReadPixels(int x, int y, int width, int height, uint format, uint type, byte[] pixels);
        [DllImport(GL)] private static extern void glRotated(double angle, double x, double y, double z);
        [DllImport(GL)] private static extern void glTexCoord2f(float s, float t);
        [DllImport(GL)] private static extern void glTexCoordPointer(int size, uint type, int stride, float[] pointer);
        [DllImport(GL)] private static extern void glTexEnvi(uint target, uint pname, int param);
        [DllImport(GL)] private static extern void glTexImage2D(uint target, int level, int internalformat, int width, int height, int border, uint format, uint type, IntPtr pixels);
        [DllImport(GL)] private static extern void glTexImage2D(uint target, int level, int internalformat, int width, int height, int border, uint format, uint type, byte[] pixels);
        [DllImport(GL)] private static extern void glTexParameteri(uint target, uint pname, int param);
        [DllImport(GL)] private static extern void glTranslated(double x, double y, double z);
        [DllImport(GL)] private static extern void glVertex2dv(double[] v);
        [DllImport(GL)] private static extern void glVertex3d(double x, double y, double z);
        [DllImport(GL)] private static extern void glVertex3dv(double[] v);
        [DllImport(GL)] private static extern void glVertex4dv(double[] v);
        [DllImport(GL)] private static extern void glVertex2fv(float[] v);
        [DllImport(GL)] private static extern void glVertex3fv(float[] v);
        [DllImport(GL)] private static extern void glVertex4fv(float[] v);
        [DllImport(GL)] private static extern void glVertexPointer(int size, uint type, int stride, float[] pointer);
        [DllImport(GL)] private static extern void glViewport(int x, int y, int width, int height);

        [DllImport(GLU)] private static extern int gluBuild2DMipmaps(uint target, int components, int width, int height, uint format, uint type, IntPtr data);
        [DllImport(GLU)] private static extern void gluCylinder(IntPtr qobj, double baseRadius, double topRadius, double height, int slices, int stacks);
        [DllImport(GLU)] private static extern void gluDeleteQuadric(IntPtr state);
        [DllImport(GLU)] private static extern void gluDisk(IntPtr qobj, double innerRadius, double outerRadius, int slices, int loops);
        [DllImport(GLU)] private static extern void gluLookAt(double eyex, double eyey, double eyez, double centerx, double centery, double centerz, double upx, double upy, double upz);
        [DllImport(GLU)] private static extern IntPtr gluNewQuadric();
        [DllImport(GLU)] private static extern void gluPerspective(double fovy, double aspect, double zNear, double zFar);
        [DllImport(GLU)] private static extern void gluSphere(IntPtr qobj, double radius, int slices, int stacks);
    }
}
