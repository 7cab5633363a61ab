/*
 * Renders sketch geometry through SharpGL's OpenGL wrapper by overriding the RenderBase3d drawing
 * calls with immediate-mode and vertex-array GL calls. Every model coordinate is multiplied by
 * SCALE_FACTOR (0.05) through the Project3d helpers before it reaches GL, and so are the clip
 * planes and the eye position, so geometry, camera and bump-map light share one scaled space.
 * Textures load lazily: SetupTexture maps a texture id to a colour slot and a normal-map slot in
 * _textureArray, and DoPoly or BumpMap then draws tessellated triangles with them. Image quads use
 * GL names in _imageIDArray, chosen by SetImageID or GetFreeImageID, and the draw handler hooked
 * by HookDraw deletes those names. Fill colour, alpha and texture mode are base-class state that
 * many draw calls read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

using Core.Sys;
using SharpGL;
using Sketch.Sys;
using Sketch.Interface;
using Sketch.Data.Res;

namespace Sketch.UI.SharpGLWPF
{
	public class RenderSharpGL : RenderBase3d
	{
		#region High Level Method

		/// <summary>
		/// Supplies, through its glControl, both the OpenGL context and the OpenGLDraw event that
		/// HookDraw subscribes to.
		/// </summary>
		private SharpGLWPFControl _sharpControl;
		/// <summary>
		/// Context that every call goes through; the constructor takes it from the control, and
		/// SetupEngine can replace it.
		/// </summary>
		private OpenGL _gl;
		/// <summary>
		/// When true, TexturedPolygon skips texturing and draws a plain filled polygon; the
		/// constructor sets it false.
		/// </summary>
		private bool _indexMode;
		/// <summary>
		/// When false, the draw handler flushes GL before it releases image textures.
		/// </summary>
		private bool _memoryDisplay;
		/// <summary>
		/// When true, Perspective triples the far clip distance, and DoPoly tries the bump-mapped
		/// path for textured polygons.
		/// </summary>
		private bool _isSuperDetail;
		/// <summary>
		/// Sized by SetupMemoryDisplay to the viewport at that time; GetImageBuffer reads pixels
		/// into it, so the viewport must still have that size when it is read.
		/// </summary>
		private byte[] _pImageBuffer;
		/// <summary>
		/// Colour slot in _textureArray chosen by the last SetupTexture call: texture id 3 gives
		/// slot 6 and normal slot 7. DoPoly and BumpMap read both slots, so SetupTexture must run
		/// before them.
		/// </summary>
		private int _textureMapID;
		private int _normalMapID;

		/// <summary>
		/// Index into _imageIDArray used by Bitmap and Image; -1 means no image is selected, and
		/// both methods return early in that case.
		/// </summary>
		private int _currentImageID;

		/// <summary>
		/// Eye position already multiplied by SCALE_FACTOR in LookAt; BumpMap uses it as the light
		/// position, in the same space as the scaled tessellation.
		/// </summary>
		private PointD _eyePosition;
		/// <summary>
		/// Passed to SketchTexture when SetupTexture loads texture data for an id.
		/// </summary>
		private IHost _iHost;

		/// <summary>
		/// Display-list base for Text: ListBase(_base - 32) makes character code c call list _base
		/// + c - 32.
		/// </summary>
		uint _base;

		/// <summary>
		/// Three bytes per pixel, matching the BGR unsigned-byte format that GetImageBuffer reads.
		/// </summary>
		const int bytesPerPixel = 3;
		/// <summary>
		/// Model-to-GL scale: a length of 200 model units becomes 10 GL units.
		/// </summary>
		const float SCALE_FACTOR = 0.05f;

		/// <summary>
		/// Face indices into g_Texture; the array is sized RIGHT_ID + 1, so only ids 0 to 5 index
		/// it.
		/// </summary>
		const int BACK_ID = 0;
		const int FRONT_ID = 1;
		const int TOP_ID = 2;
		const int BOTTOM_ID = 3;
		const int LEFT_ID = 4;
		const int RIGHT_ID = 5;
		const int STUCCO1_ID = 6;
		const int STUCCO2_ID = 7;
		const int DECAL_ID = 8;
		const int NORMAL_ID = 9;

		const int NUM_IMAGE_IDS = 2;
		const int TOOLTIP_ID = 0;
		const int PROPS_ICON_ID = 1;

		/// <summary>
		/// Minimum number of slots added when _textureArray grows; the constructor's first growth
		/// gives 20 slots, enough for texture ids 0 to 9.
		/// </summary>
		const int TEXTURE_INCREMENT = 20;

		/// <summary>
		/// GL texture names, with the colour map at index 2*id and the normal map at 2*id+1; 0
		/// means the name has not been created yet.
		/// </summary>
		private uint[] _textureArray = new uint[0];
		/// <summary>
		/// GL texture name for each image id; 0 means no name has been generated. GetFreeImageID
		/// doubles its size when an id reaches the end.
		/// </summary>
		private uint[] _imageIDArray = new uint[50];

		/// <summary>
		/// Static, so all renderer instances share it; it holds the six sky-box face textures that
		/// DrawSkyBox binds.
		/// </summary>
		private static uint[] g_Texture = new uint[RIGHT_ID + 1];

		/// <summary>
		/// Writes the scaled x, y, z into the caller's array. Line and DrawQuad reuse one array for
		/// successive vertices, passing each to Vertex before the next projection overwrites it.
		/// </summary>
		static void Project3d(PointD ends3dv, double[] newEnds3dv)
		{
			newEnds3dv[0] = ends3dv.X * SCALE_FACTOR;
			newEnds3dv[1] = ends3dv.Y * SCALE_FACTOR;
			newEnds3dv[2] = ends3dv.Z * SCALE_FACTOR;
		}

		/// <summary>
		/// Project three dimensional coordinates into the 3d space range.
		/// </summary>
		static void Project3d(double x, double y, double z, double[] newEnds3dv)
		{
			newEnds3dv[0] = x * SCALE_FACTOR;
			newEnds3dv[1] = y * SCALE_FACTOR;
			newEnds3dv[2] = z * SCALE_FACTOR;
		}

		/// <summary>
		/// Project double values into the 3d space range.
		/// </summary>
		static void Project3d(double orgdbl, ref Double newdbl)
		{
			newdbl = orgdbl * SCALE_FACTOR;
		}

		/// <summary>
		/// Project integers values into the 3d space range.
		/// </summary>
		void Project3d(int orgS32, ref int newS32)
		{
			newS32 = (int)(orgS32 * SCALE_FACTOR);
		}

		/// <summary>
		/// Returns the scaled value instead of writing it into an argument; DrawSkyBox uses this
		/// form for its float coordinates.
		/// </summary>
		static float Project3d(float orgfloat)
		{
			return (orgfloat * SCALE_FACTOR);
		}

		#endregion // High Level Method

		#region Constructors

		/// <summary>
		/// Construct a 3D render engine.
		/// </summary>
		public RenderSharpGL(SharpGLWPFControl sharpGLWPFControl, bool memoryDisplay, IHost iHost)
		{
			_sharpControl = sharpGLWPFControl;
			// Keeps the control's context at once, so GL calls work without SetupEngine being
			// called.
			_gl = sharpGLWPFControl.glControl.OpenGL;

			_fillColor = SysCore.STDCOLOR_BLACK;
			_lineWidthPts = 1;
			_textureMode = RenderTextureMode.RTM_MODULATE;
			_indexMode = false;
			_memoryDisplay = memoryDisplay;
			_isSuperDetail = false;
			_currentImageID = -1;
			_base = 0;
			// Every colour converted by RGBtoRGBAf takes this alpha: 150/255 ≈ 0.59, so blended
			// fills are partly transparent.
			_fillAlpha = 150;

			_iHost = iHost;

			// Grows the empty texture array to 20 zeroed slots, so the first SetupTexture calls
			// find their slots in range.
			GrowTextureArray(TEXTURE_INCREMENT);
		}

		#endregion // Constructors

		/// <summary>
		/// Adds or removes the draw handler. Removal works because a new delegate with the same
		/// target and method compares equal to the one that was added, and calling with true twice
		/// subscribes twice.
		/// </summary>
		public void HookDraw(bool add)
		{
			if (add)
			{
				this._sharpControl.glControl.OpenGLDraw += new SharpGL.SceneGraph.OpenGLEventHandler(OpenGLControl_OpenGLDraw_EH);
			}
			else
			{
				this._sharpControl.glControl.OpenGLDraw -= new SharpGL.SceneGraph.OpenGLEventHandler(OpenGLControl_OpenGLDraw_EH);
			}
		}

		private void OpenGLControl_OpenGLDraw_EH(object sender, SharpGL.SceneGraph.OpenGLEventArgs args)
		{
            // In memory-display mode the flush is skipped here.
            if (!_memoryDisplay)
			    _gl.Flush();

			// Frees every image texture name and zeroes the array, so the next Bitmap or Image
			// call for any id generates a new name; zero entries are ignored by DeleteTextures.
			_gl.DeleteTextures(_imageIDArray.Length, _imageIDArray);
			Array.Clear(_imageIDArray, 0, _imageIDArray.Length);
		}

		#region SetXXX Methods

		/// <summary>
		/// A null context leaves the current one in place; otherwise it is adopted and given the
		/// default depth, lighting and shading state.
		/// </summary>
		private void SetupEngine(OpenGL gl)
		{
            if(gl == null)
                return;

			this._gl = gl;

			// initialize OpenGL
			InitializeOpenGL();
		}

		/// <summary>
		/// Sets a depth test that passes equal depths (LEQUAL), so a second pass over the same
		/// surface, as in BumpMap, still draws. It also enables lighting with colour material, so
		/// each Color call sets ambient and diffuse reflectance.
		/// </summary>
		private void InitializeOpenGL()
		{
			_gl.ClearDepth(1.0f);
			_gl.DepthFunc(OpenGL.GL_LEQUAL);
			_gl.Enable(OpenGL.GL_DEPTH_TEST);
			_gl.Hint(OpenGL.GL_PERSPECTIVE_CORRECTION_HINT, OpenGL.GL_NICEST);

			_gl.Enable(OpenGL.GL_LIGHTING);
			_gl.LightModel(OpenGL.GL_LIGHT_MODEL_LOCAL_VIEWER, OpenGL.GL_SINGLE_COLOR);

			// All four components default to zero, so each light gets no ambient and no specular
			// term; SetShading supplies the diffuse part.
			float[] ambientLight = new float[4];

			_gl.Enable(OpenGL.GL_COLOR_MATERIAL);
			_gl.ColorMaterial(OpenGL.GL_FRONT_AND_BACK, OpenGL.GL_AMBIENT_AND_DIFFUSE);

			// Setup lights
			for (int i = 0; i < gbl3DLightDef.Length; i++)
			{
				// Light constants are consecutive, so entry i of gbl3DLightDef drives GL_LIGHT0 +
				// i.
				_gl.Enable((uint)(OpenGL.GL_LIGHT0 + i));

				_gl.Light((uint)(OpenGL.GL_LIGHT0 + i), OpenGL.GL_AMBIENT, ambientLight);
				_gl.Light((uint)(OpenGL.GL_LIGHT0 + i), OpenGL.GL_SPECULAR, ambientLight);
			}

			// A shading of 0.2 gives a global ambient of 0.8, and each light a diffuse of 0.2
			// times its relative intensity.
			SetShading(0.2);
		}

		private void SetupPixelFormat(int hDC)
		{
		}

		#endregion // SetXXX Methods

		#region Public override Functions

		/// <summary>
		/// Returns if a software-based system (Blue) is being used
		/// </summary>
		public override bool IsSoftware()
		{
			return false;
		}

		public override void ViewPort(Rect newRect)
		{
			base.ViewPort(newRect);

			// Fractional rectangle values are truncated to whole pixels.
			_gl.Viewport((int)newRect.X, (int)newRect.Y, (int)newRect.Width, (int)newRect.Height);
		}

		public override void OrthoProjection(double left, double right, double bottom, double top, double nearPl, double farPl)
		{
			// Only the depth planes are scaled; the left, right, bottom and top bounds go to Ortho
			// unchanged.
			nearPl *= SCALE_FACTOR;
			farPl *= SCALE_FACTOR;

			_gl.MatrixMode(OpenGL.GL_PROJECTION);					// Select The Projection Matrix
			_gl.LoadIdentity();									// Reset The Projection Matrix
			_gl.Ortho(left, right, bottom, top, nearPl, farPl);
		}

		/// <summary>
		/// The base class gets the unscaled values, and GL gets scaled depth planes: near 1 and far
		/// 1000 become 0.05 and 50, or 0.05 and 150 in super-detail mode.
		/// </summary>
		public override void Perspective(double field, double aspect, double nearPl, double farPl)
		{
			base.Perspective(field, aspect, nearPl, farPl);

			nearPl *= SCALE_FACTOR;
			farPl *= SCALE_FACTOR;

			_gl.MatrixMode(OpenGL.GL_PROJECTION);					// Select The Projection Matrix
			_gl.LoadIdentity();										// Reset The Projection Matrix

			// Calculate The Aspect Ratio Of The Window
			if (!_isSuperDetail)
				_gl.Perspective(field, aspect, nearPl, farPl);		// Calculate The Perspective
			else
				_gl.Perspective(field, aspect, nearPl, farPl * 3);	// Calculate The Perspective, perspective with longer clip
		}

		public override void LookAt(double eyex, double eyey, double eyez, double centerx, double centery, double centerz, double upx, double upy, double upz)
		{
			base.LookAt(eyex, eyey, eyez, centerx, centery, centerz, upx, upy, upz);

			// Eye and centre are scaled, but the up vector is not, because it is only a direction.
			_eyePosition = new PointD(eyex, eyey, eyez) * SCALE_FACTOR;

			_gl.MatrixMode(OpenGL.GL_MODELVIEW);
			_gl.LoadIdentity();
			_gl.LookAt(_eyePosition.X, _eyePosition.Y, _eyePosition.Z,
				centerx * SCALE_FACTOR, centery * SCALE_FACTOR, centerz * SCALE_FACTOR, upx, upy, upz);

			// Light positions are set after the view matrix is loaded, so GL transforms them by
			// that view; 0x4000 is the value of GL_LIGHT0.
			for (int v = 0; v < RenderBase3d.gbl3DLightDef.Length; v++)
			{
				float[] lightPos = new float[] {	(float)RenderBase3d.gbl3DLightDef[v].x,
													(float)RenderBase3d.gbl3DLightDef[v].y,
													(float)RenderBase3d.gbl3DLightDef[v].z,
													(float)RenderBase3d.gbl3DLightDef[v].w  };

				_gl.Light((uint)(0x4000 + v), OpenGL.GL_POSITION, lightPos);
			}
		}

		/// <summary>
		/// The base class records the colour, and GL's current colour becomes that RGB with
		/// _fillAlpha as alpha.
		/// </summary>
		public override void SetPenColor(int color)
		{
			base.SetPenColor(color);

			float[] rgba = new float[4];
			RGBtoRGBAf(color, rgba);

			_gl.Color(rgba);
		}

		public override void SetLineWidth(double points)
		{
			base.SetLineWidth(points);

			// Converts points to pixels at 96 per inch: 3 pt becomes 4 px. Widths that round to 0
			// are raised to 1.
			double pixels = (points / 72.0) * 96.0;
			float width = Math.Max(SysMath.RoundDoubleToInt(pixels), 1);

			_gl.LineWidth(width);
		}

		/// <summary>
		/// Sets the same GL current colour as SetPenColor, so whichever of the two runs last
		/// decides the colour of the next vertices.
		/// </summary>
		public override void SetFillColor(int color)
		{
			base.SetFillColor(color);

			float[] grgba = new float[4];
			RGBtoRGBAf(color, grgba);

			_gl.Color(grgba);
		}

		public override void Clear(int clearColor)
		{
			float[] rgba = new float[4];
			RGBtoRGBAf(clearColor, rgba);

			// The clear colour's alpha is _fillAlpha and not the alpha in clearColor.
			_gl.ClearColor(rgba[0], rgba[1], rgba[2], rgba[3]);
			_gl.Clear(OpenGL.GL_COLOR_BUFFER_BIT | OpenGL.GL_DEPTH_BUFFER_BIT);	// Clear The Screen And The Depth Buffer
		}

		/// <summary>
		/// Only sets the pen colour; no grid lines are drawn here.
		/// </summary>
		public override void Grid(int gridColor, double gridSize)
		{
			SetPenColor(gridColor);
		}

		public override void Line(PointD end1, PointD end2)
		{
			double[] pt = new double[3];

			_gl.Begin(OpenGL.GL_LINES);

			// First point
			Project3d(end1, pt);
			_gl.Vertex(pt);

			// Second point
			Project3d(end2, pt);
			_gl.Vertex(pt);

			_gl.End();
		}

		/// <summary>
		/// Reads the flat array as x, y, z triples, one vertex per triple, so its length must be a
		/// multiple of 3.
		/// </summary>
		public override void LineStrip(double[] ends3iv)
		{
			_gl.Begin(OpenGL.GL_LINE_STRIP);

			for (int i = 0; i < ends3iv.Length; i += 3)
			{
				double[] pt = new double[3];

				Project3d(ends3iv[i], ends3iv[i + 1], ends3iv[i + 2], pt);
				_gl.Vertex(pt);
			}

			_gl.End();
		}

		/// <summary>
		/// One normal serves the whole polygon. The fill pass draws in _fillColor and then restores
		/// the colour returned by GetFillColor; the outline pass draws the same vertices in line
		/// mode in the current colour.
		/// </summary>
		public override void Polygon(GeomD geomD, PointD normal, RenderFillType type)
		{
			double[] normalArray = new double[3];

			normalArray[0] = normal.X;
			normalArray[1] = normal.Y;
			normalArray[2] = normal.Z;

			int count = geomD.Count;

			// Fill polygon
			if (type == RenderFillType.RFT_FILL || type == RenderFillType.RFT_BOTH)
			{
				int fillTempColor = GetFillColor();
				SetFillColor(_fillColor);

				// Select polygon fill mode
				_gl.PolygonMode(OpenGL.GL_FRONT_AND_BACK, OpenGL.GL_FILL);
				_gl.Begin(OpenGL.GL_POLYGON);
				_gl.Normal(normalArray);

				for (int ind = 0; ind < count; ind++)
				{
					PointD pt = new PointD();
					pt = geomD.GetPoint(ind);

					double[] array = new double[3];
					Project3d(pt.X, pt.Y, pt.Z, array);

					_gl.Vertex(array);
				}

				_gl.End();
				SetFillColor(fillTempColor);
			}

			// Check if an edge is needed
			if (type == RenderFillType.RFT_OUTLINE || type == RenderFillType.RFT_BOTH)
			{
				// Select polygon line mode
				_gl.PolygonMode(OpenGL.GL_FRONT_AND_BACK, OpenGL.GL_LINE);
				_gl.Begin(OpenGL.GL_POLYGON);
				_gl.Normal(normalArray);

				for (int ind = 0; ind < count; ind++)
				{
					double[] array = new double[3];
					PointD pt = new PointD();
					pt = geomD.GetPoint(ind);

					Project3d(pt.X, pt.Y, pt.Z, array);

					_gl.Vertex(array);
				}

				_gl.End();
			}
		}

		/// <summary>
		/// The face normal is the normalized cross product of the pt1-pt2 and pt2-pt3 edges, so the
		/// points must be in winding order. An id of 0 draws the quad without a texture.
		/// </summary>
		public override void DrawQuad(PointD pt1, PointD pt2, PointD pt3, PointD pt4, int id, RenderFillType type, double texWidth, double texHeight)
		{
			PointD v1, v2;
			float texCoordX = 0;
			float texCoordY = 0;

			v1 = PointD.Vector(pt1, pt2);
			v2 = PointD.Vector(pt2, pt3);
			v1 = PointD.CrossProduct(v1, v2);
			v1 = v1.Normalize();

			bool textureEnabled = false;
			if (id != 0)
			{
				_gl.Enable(OpenGL.GL_TEXTURE_2D);
				textureEnabled = true;
			}

			// setup texture if needed
			if (textureEnabled)
			{
				SetupTexture(id);

				// set the texture mode (MODULATE, etc...)
				SelectTextureMode();

				// calculate the texture coordinates (if any scaling is taking place == textureWidth as 0)
				double width = pt1.Distance(pt2);
				double height = pt2.Distance(pt3);
				texCoordX = texWidth == 0 ? 1.0f : (float)width / (float)texWidth;
				texCoordY = texHeight == 0 ? 1.0f : (float)height / (float)texHeight;
			}

			// Select polygon fillmode
			if (type == RenderFillType.RFT_FILL || type == RenderFillType.RFT_BOTH)
			{
				_gl.PolygonMode(OpenGL.GL_FRONT_AND_BACK, OpenGL.GL_FILL);
			}
			else
			{
				_gl.PolygonMode(OpenGL.GL_FRONT_AND_BACK, OpenGL.GL_LINE);
			}

			_gl.Begin(OpenGL.GL_QUADS);
			_gl.Normal(v1.X, v1.Y, v1.Z);

			double[] array = new double[3];

			Project3d(pt1, array);
			if (textureEnabled) _gl.TexCoord(0.0f, 0.0f);
			_gl.Vertex(array);

			Project3d(pt2, array);
			if (textureEnabled) _gl.TexCoord(texCoordX, 0.0f);
			_gl.Vertex(array);

			Project3d(pt3, array);
			if (textureEnabled) _gl.TexCoord(texCoordX, texCoordY);
			_gl.Vertex(array);

			Project3d(pt4, array);
			if (textureEnabled) _gl.TexCoord(0.0f, texCoordY);
			_gl.Vertex(array);

			_gl.End();

			// Texturing is turned off even if it was never enabled, so later untextured draws are
			// not textured.
			_gl.Disable(OpenGL.GL_TEXTURE_2D);
		}

		public override void Finish()
		{
		}

		/// <summary>
		/// Splits lighting between the ambient and diffuse terms: shading 0.3 gives a global
		/// ambient of 0.7, and a light with relative intensity 0.5 gets a diffuse of 0.15.
		/// </summary>
		public override void SetShading(double shading)
		{
			float amb = (float)(1.0 - shading);

			// global ambient color
			float[] ambientColorArray =
			{
			amb, amb, amb, 1.0f
		};

			_gl.LightModel(OpenGL.GL_LIGHT_MODEL_AMBIENT, ambientColorArray);

			// for each light
			for (int lightNumber = 0; lightNumber < RenderBase3d.gbl3DLightDef.Length; lightNumber++)
			{
				// get intensity
				float intensity = (float)(shading * RenderBase3d.gbl3DLightDef[lightNumber].relativeIntensity);

				// set values
				ambientColorArray[0] = intensity;
				// Only RGB is overwritten, so the diffuse alpha stays 1.0.
				ambientColorArray[1] = intensity;
				ambientColorArray[2] = intensity;

				// set the diffuse
				_gl.Light((uint)(0x4000 + lightNumber), OpenGL.GL_DIFFUSE, ambientColorArray);
			}
		}

		/// <summary>
		/// Sizes the capture buffer from the current viewport: 800 by 600 gives 800*600*3 =
		/// 1,440,000 bytes.
		/// </summary>
		public override void SetupMemoryDisplay()
		{
			int[] viewport = new int[4];
			_gl.GetInteger(OpenGL.GL_VIEWPORT, viewport);

			int width = viewport[2];
			int height = viewport[3];

			_pImageBuffer = new byte[width * height * bytesPerPixel];
		}

		/// <summary>
		/// The fill pass blends with source alpha, so _fillAlpha makes the fill translucent. The
		/// outline pass walks the triangles three points at a time and draws only the edges whose
		/// edge flag is set, so edges added by tessellation are skipped.
		/// </summary>
		public override void Polygon(TessInfo tess, RenderFillType type)
		{
			if (type == RenderFillType.RFT_FILL || type == RenderFillType.RFT_BOTH)
			{
				_gl.Enable(OpenGL.GL_BLEND);
				_gl.BlendFunc(OpenGL.GL_SRC_ALPHA, OpenGL.GL_ONE_MINUS_SRC_ALPHA);
				SetFillColor(_fillColor);
				_gl.PolygonMode(OpenGL.GL_FRONT_AND_BACK, OpenGL.GL_FILL);

				DoPoly(tess, null);

				_gl.Disable(OpenGL.GL_BLEND);
			}

			if (type == RenderFillType.RFT_OUTLINE || type == RenderFillType.RFT_BOTH)
			{
				// These points stay unscaled, because Line applies SCALE_FACTOR itself.
				PointD pt0 = new PointD(),
					   pt1 = new PointD(),
					   pt2 = new PointD();

				for (int i = 0; i < tess.Count; i += 3)
				{
					pt0 = tess.GetPoint(i);
					pt1 = tess.GetPoint(i + 1);
					pt2 = tess.GetPoint(i + 2);

					if (tess.GetEdgeFlags()[i])
						Line(pt0, pt1);

					if (tess.GetEdgeFlags()[i + 1])
						Line(pt1, pt2);

					if (tess.GetEdgeFlags()[i + 2])
						Line(pt2, pt0);
				}
			}
		}

		/// <summary>
		/// Creates a quadric, draws a sphere with 20 stacks and slices at the scaled centre, and
		/// deletes the quadric. The matrix push and pop keep the translation from affecting later
		/// draws.
		/// </summary>
		public override void Sphere(PointD center, double radius)
		{
			const int lats = 20;
			const int longs = 20;

			var obj = _gl.NewQuadric();

			float[] rgba = new float[4];
			RGBtoRGBAf(GetFillColor(), rgba);

			// Three-component colour, so the fill alpha is not used: a channel of 0.5 becomes byte
			// 127.
			_gl.Color((byte)(rgba[0] * 255), (byte)(rgba[1] * 255), (byte)(rgba[2] * 255));

			// Save state
			_gl.MatrixMode(OpenGL.GL_MODELVIEW);
			_gl.PushMatrix();

			// Create sphere
			double[] pt = new double[3];
			Project3d(center, pt);
			_gl.Translate(pt[0], pt[1], pt[2]);

			double rad = 0;
			Project3d(radius, ref rad);
			_gl.Sphere(obj, rad, lats, longs);

			// Restore state
			_gl.PopMatrix();

			_gl.DeleteQuadric(obj);
		}

		/// <summary>
		/// The quadric cylinder runs along +z from the scaled centre; the top disk is drawn after
		/// moving up by the scaled height, and the bottom disk after moving back.
		/// </summary>
		public override void Cylinder(PointD center, double baseRadius, double topRadius, double height)
		{
			const int longs = 30;
			const int lats = 30;

			var obj = _gl.NewQuadric();

			float[] rgba = new float[4];
			RGBtoRGBAf(GetFillColor(), rgba);

			_gl.Color((byte)(rgba[0] * 255), (byte)(rgba[1] * 255), (byte)(rgba[2] * 255));

			// Save state
			_gl.MatrixMode(OpenGL.GL_MODELVIEW);
			_gl.PushMatrix();

			// Create cylinder
			double[] pt = new double[3];
			Project3d(center, pt);
			_gl.Translate(pt[0], pt[1], pt[2]);

			double base3d = 0, top3d = 0, height3d = 0;
			Project3d(baseRadius, ref base3d);
			Project3d(topRadius, ref top3d);
			Project3d(height, ref height3d);

			_gl.Cylinder(obj, base3d, top3d, height3d, longs, lats);

			// Create and display top
			_gl.Translate(0.0f, 0.0f, height3d);
			_gl.Disk(obj, 0.0f, top3d, longs, longs);

			// Create and display bottom
			_gl.Translate(0.0f, 0.0f, -height3d);
			_gl.Disk(obj, 0.0f, base3d, longs, longs);

			// Restore state
			_gl.PopMatrix();

			_gl.DeleteQuadric(obj);
		}

		/// <summary>
		/// Draws a capped tube from p1 to p2 by turning the quadric's +z axis toward d = p2 - p1.
		/// When d has no z part, rotating 90° about y turns z to x, and then a rotation about -x by
		/// angle leaves the axis at (cos a, sin a, 0): d = (0,5,0) gives angle 90. Otherwise the
		/// axis is along z × d = (-y, x, 0), scaled by z. When z is negative, both that axis and
		/// the angle change sign, which gives the same rotation.
		/// </summary>
		public override void Cylinder(uint baseRadius, PointD p1, PointD p2)
		{
			double x = p2.X - p1.X;
			double y = p2.Y - p1.Y;
			double z = p2.Z - p1.Z;
			double length = Math.Sqrt(x * x + y * y + z * z);
			double xrot = -1 * y * z;
			double yrot = x * z;
			bool xy = SysMath.DoubleEQ(z, 0); // easy default cases where command is rotate (90,0,1,0) or (90,1,0,0)
			double angle;

			if (xy)
			{
				angle = 180d / Math.PI * Math.Acos(x / length);
				if (y < 0)
				{
					angle = -angle;
				}
			}
			else
			{
				angle = 180d / Math.PI * Math.Acos(z / length);
				if (z < 0)
					angle = -angle;
			}

			int longs = 30;
			int lats = 30;
			var obj = _gl.NewQuadric();

			float[] rgba = new float[4];
			RGBtoRGBAf(GetFillColor(), rgba);
			_gl.Color((byte)(rgba[0] * 255), (byte)(rgba[1] * 255), (byte)(rgba[2] * 255));

			// Save state
			_gl.MatrixMode(OpenGL.GL_MODELVIEW);
			_gl.PushMatrix();

			// Create tube
			double[] pt = new double[3];
			Project3d(p1, pt);
			_gl.Translate(pt[0], pt[1], pt[2]);

			if (xy)
			{
				_gl.Rotate(90, 0, 1, 0);
				_gl.Rotate(angle, -1, 0, 0);
			}
			else
			{
				_gl.Rotate(angle, xrot, yrot, 0);
			}

			double baseR = 0, heightD = 0;
			// The uint radius converts implicitly to double for scaling: radius 10 becomes 0.5.
			Project3d(baseRadius, ref baseR);
			Project3d(length, ref heightD);

			_gl.Cylinder(obj, baseR, baseR, heightD, longs, lats);

			// Create and display top
			_gl.Translate(0, 0, heightD);
			_gl.Disk(obj, 0, baseR, longs, longs);

			// Create and display bottom
			_gl.Translate(0, 0, -heightD);
			_gl.Disk(obj, 0, baseR, longs, longs);

			// Restore state
			_gl.PopMatrix();

			_gl.DeleteQuadric(obj);
		}

		/// <summary>
		/// An empty tessellation draws nothing. Otherwise SetupTexture runs before DoPoly, because
		/// DoPoly reads the slot indices that SetupTexture stores.
		/// </summary>
		public override void TexturedPolygon(TessInfo tess, double[] texCoords3dv, int textureID)
		{
			if (tess.Count == 0)
				return;

			if (_indexMode)
			{
				Polygon(tess, RenderFillType.RFT_FILL);
				return;
			}

			_gl.Enable(OpenGL.GL_TEXTURE_2D);
			_gl.PolygonMode(OpenGL.GL_FRONT_AND_BACK, OpenGL.GL_FILL);

			SetupTexture(textureID);

			// Set texture mode
			SelectTextureMode();

			DoPoly(tess, texCoords3dv);
			_gl.Disable(OpenGL.GL_TEXTURE_2D);
		}

		/// <summary>
		/// Decal keeps the texel colour. Modulate and blend mix the texel with the current colour,
		/// so _fillColor is reapplied first; any other value only writes a console message.
		/// </summary>
		private void SelectTextureMode()
		{
			switch (_textureMode)
			{
				case RenderTextureMode.RTM_DECAL:
					_gl.TexEnv(OpenGL.GL_TEXTURE_ENV, OpenGL.GL_TEXTURE_ENV_MODE, OpenGL.GL_DECAL);
					break;

				case RenderTextureMode.RTM_MODULATE:
					_gl.TexEnv(OpenGL.GL_TEXTURE_ENV, OpenGL.GL_TEXTURE_ENV_MODE, OpenGL.GL_MODULATE);
					// Set fill color to bright color for texturing
					SetFillColor(_fillColor);
					break;

				case RenderTextureMode.RTM_BLEND:
					_gl.TexEnv(OpenGL.GL_TEXTURE_ENV, OpenGL.GL_TEXTURE_ENV_MODE, OpenGL.GL_BLEND);
					// Set fill color to bright color for texturing
					SetFillColor(_fillColor);
					break;

				default:
					Console.WriteLine("Invalid texture mode!");
					break;
			}
		}

		/// <summary>
		/// Reads the front buffer as BGR into _pImageBuffer and returns a copy, so later reads do
		/// not change the array a caller holds. A pack alignment of 1 leaves no row padding, so the
		/// data is exactly width*height*3 bytes, with rows ordered from the bottom of the viewport.
		/// </summary>
		public override byte[] GetImageBuffer()
		{
			int[] viewport = new int[4];
			_gl.GetInteger(OpenGL.GL_VIEWPORT, viewport);

			int width = viewport[2];
			int height = viewport[3];

			_gl.PixelStore(OpenGL.GL_PACK_ALIGNMENT, 1);
			_gl.PixelStore(OpenGL.GL_PACK_ROW_LENGTH, width);
			_gl.PixelStore(OpenGL.GL_PACK_IMAGE_HEIGHT, height);
			_gl.PixelStore(OpenGL.GL_PACK_SKIP_ROWS, 0);
			_gl.PixelStore(OpenGL.GL_PACK_SKIP_PIXELS, 0);
			_gl.ReadBuffer(OpenGL.GL_FRONT);
			_gl.ReadPixels(0, 0, width, height, OpenGL.GL_BGR_EXT, OpenGL.GL_UNSIGNED_BYTE, _pImageBuffer);

			byte[] buffer = new byte[width * height * bytesPerPixel];

			_pImageBuffer.CopyTo(buffer, 0);

			return buffer;
		}

		/// <summary>
		/// Display a sky box around the world (3D extrusion)
		/// </summary>
		public override void DrawSkyBox(float x, float y, float z, float width, float height, float length)
		{
			// scale
			x = Project3d(x);
			y = Project3d(y);
			z = Project3d(z);

			// center the sky box
			x -= width / 2.0f;
			// With x = 0 and width 100, the box spans -50 to 50 on x; z moves back by a twentieth
			// of length.
			y -= height / 2.0f;
			z -= length / 20.0f;

			// White, so modulate mode leaves the sky textures at full colour.
			_gl.Color(1.0f, 1.0f, 1.0f);

			_gl.Enable(OpenGL.GL_TEXTURE_2D);

			_gl.PolygonMode(OpenGL.GL_BACK, OpenGL.GL_FILL);
			_gl.PolygonMode(OpenGL.GL_FRONT, OpenGL.GL_FILL);

			// FRONT WALL
			_gl.BindTexture(OpenGL.GL_TEXTURE_2D, g_Texture[BOTTOM_ID]);
			_gl.TexParameter(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_WRAP_S, OpenGL.GL_CLAMP_TO_EDGE);
			_gl.TexParameter(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_WRAP_T, OpenGL.GL_CLAMP_TO_EDGE);

			_gl.Begin(OpenGL.GL_QUADS);
			_gl.TexCoord(0.0f, 0.0f); _gl.Vertex(x + width, y + height, z);
			_gl.TexCoord(0.0f, 1.0f); _gl.Vertex(x, y + height, z);
			_gl.TexCoord(1.0f, 1.0f); _gl.Vertex(x, y, z);
			_gl.TexCoord(1.0f, 0.0f); _gl.Vertex(x + width, y, z);
			_gl.End();

			//back
			_gl.BindTexture(OpenGL.GL_TEXTURE_2D, g_Texture[TOP_ID]);
			_gl.TexParameter(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_WRAP_S, OpenGL.GL_CLAMP_TO_EDGE);
			_gl.TexParameter(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_WRAP_T, OpenGL.GL_CLAMP_TO_EDGE);

			_gl.Begin(OpenGL.GL_QUADS);
			_gl.TexCoord(1.0f, 0.0f); _gl.Vertex(x, y, z + length);
			_gl.TexCoord(1.0f, 1.0f); _gl.Vertex(x, y + height, z + length);
			_gl.TexCoord(0.0f, 1.0f); _gl.Vertex(x + width, y + height, z + length);
			_gl.TexCoord(0.0f, 0.0f); _gl.Vertex(x + width, y, z + length);
			_gl.End();

			//top
			_gl.BindTexture(OpenGL.GL_TEXTURE_2D, g_Texture[FRONT_ID]);
			_gl.TexParameter(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_WRAP_S, OpenGL.GL_CLAMP_TO_EDGE);
			_gl.TexParameter(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_WRAP_T, OpenGL.GL_CLAMP_TO_EDGE);

			_gl.Begin(OpenGL.GL_QUADS);
			_gl.TexCoord(1.0f, 0.0f); _gl.Vertex(x, y, z);
			_gl.TexCoord(1.0f, 1.0f); _gl.Vertex(x, y, z + length);
			_gl.TexCoord(0.0f, 1.0f); _gl.Vertex(x + width, y, z + length);
			_gl.TexCoord(0.0f, 0.0f); _gl.Vertex(x + width, y, z);
			_gl.End();

			//bottom
			_gl.BindTexture(OpenGL.GL_TEXTURE_2D, g_Texture[BACK_ID]);
			_gl.TexParameter(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_WRAP_S, OpenGL.GL_CLAMP_TO_EDGE);
			_gl.TexParameter(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_WRAP_T, OpenGL.GL_CLAMP_TO_EDGE);

			_gl.Begin(OpenGL.GL_QUADS);
			_gl.TexCoord(0.0f, 0.0f); _gl.Vertex(x, y + height, z);
			_gl.TexCoord(1.0f, 0.0f); _gl.Vertex(x + width, y + height, z);
			_gl.TexCoord(1.0f, 1.0f); _gl.Vertex(x + width, y + height, z + length);
			_gl.TexCoord(0.0f, 1.0f); _gl.Vertex(x, y + height, z + length);
			_gl.End();

			// left
			_gl.BindTexture(OpenGL.GL_TEXTURE_2D, g_Texture[LEFT_ID]);
			_gl.TexParameter(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_WRAP_S, OpenGL.GL_CLAMP_TO_EDGE);
			_gl.TexParameter(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_WRAP_T, OpenGL.GL_CLAMP_TO_EDGE);

			_gl.Begin(OpenGL.GL_QUADS);
			_gl.TexCoord(0.0f, 0.0f); _gl.Vertex(x, y, z);
			_gl.TexCoord(1.0f, 0.0f); _gl.Vertex(x, y + height, z);
			_gl.TexCoord(1.0f, 1.0f); _gl.Vertex(x, y + height, z + length);
			_gl.TexCoord(0.0f, 1.0f); _gl.Vertex(x, y, z + length);
			_gl.End();

			//right
			_gl.BindTexture(OpenGL.GL_TEXTURE_2D, g_Texture[RIGHT_ID]);
			_gl.TexParameter(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_WRAP_S, OpenGL.GL_CLAMP_TO_EDGE);
			_gl.TexParameter(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_WRAP_T, OpenGL.GL_CLAMP_TO_EDGE);

			_gl.Begin(OpenGL.GL_QUADS);
			_gl.TexCoord(0.0f, 0.0f); _gl.Vertex(x + width, y + height, z);
			_gl.TexCoord(1.0f, 0.0f); _gl.Vertex(x + width, y, z);
			_gl.TexCoord(1.0f, 1.0f); _gl.Vertex(x + width, y, z + length);
			_gl.TexCoord(0.0f, 1.0f); _gl.Vertex(x + width, y + height, z + length);
			_gl.End();

			// Restore state
			_gl.Disable(OpenGL.GL_TEXTURE_2D);
		}

		/// <summary>
		/// The direction runs from the scaled eye toward the scaled centre. The modelview is reset
		/// to identity inside a push and pop, so GL_POSITION and GL_SPOT_DIRECTION are taken in eye
		/// coordinates instead of being moved by the view; w = 1 makes the light positional.
		/// </summary>
		public override void SetupSpotlight(PointD center, PointD eye)
		{
			double[] cArray = new double[3];
			double[] eArray = new double[3];

			// Project 3d pts
			Project3d(center, cArray);
			Project3d(eye, eArray);

			// Convert to PointD
			PointD e = new PointD(eArray[0], eArray[1], eArray[2]);
			PointD c = new PointD(cArray[0], cArray[1], cArray[2]);
			PointD direction = PointD.NormalizedVector(e, c);

			// Save state
			_gl.MatrixMode(OpenGL.GL_MODELVIEW);
			_gl.PushMatrix();
			_gl.LoadIdentity();

			float[] eyeVec = new float[] { (float)eye.X, (float)eye.Y, (float)eye.Z, 1.0f };
			float[] dirVec = new float[] { (float)direction.X, (float)direction.Y, (float)direction.Z, 1.0f };
			float[] black = new float[] { 1.0f, 1.0f, 1.0f, 1.0f };

			_gl.Light(OpenGL.GL_LIGHT0, OpenGL.GL_SPECULAR, black);
			_gl.Light(OpenGL.GL_LIGHT0, OpenGL.GL_POSITION, eyeVec);
			_gl.Light(OpenGL.GL_LIGHT0, OpenGL.GL_SPOT_DIRECTION, dirVec);

			// Restore state
			_gl.PopMatrix();
		}

		public override void CullBackFaces(bool cull)
		{
			if (cull)
			{
				_gl.Enable(OpenGL.GL_CULL_FACE);
				_gl.CullFace(OpenGL.GL_BACK);
			}
			else
			{
				_gl.Disable(OpenGL.GL_CULL_FACE);
			}
		}

		/// <summary>
		/// Draws the polygon's first four points as a translucent untextured quad with lighting off
		/// and alpha blending on. PushAttrib and PopAttrib restore the enable flags, but the
		/// material values set here are not saved by GL_ENABLE_BIT and stay in effect afterward.
		/// </summary>
		public override void DrawWindow(Polygon poly)
		{
			PointD pt1 = new PointD(), pt2 = new PointD(), pt3 = new PointD(), pt4 = new PointD();
			pt1 = poly.GetPoint(0);
			pt2 = poly.GetPoint(1);
			pt3 = poly.GetPoint(2);
			pt4 = poly.GetPoint(3);

			_gl.PushAttrib(OpenGL.GL_ENABLE_BIT);
			_gl.Color(1.0f, 1.0f, 1.0f);

			_gl.Disable(OpenGL.GL_LIGHTING);
			_gl.Enable(OpenGL.GL_BLEND);
			_gl.BlendFunc(OpenGL.GL_SRC_ALPHA, OpenGL.GL_ONE_MINUS_SRC_ALPHA);

			float[] diffuseMaterial = new float[] { 0.0f, 0.2f, 1.0f, 0.55f };
			float[] specularReflection = { 1.0f, 1.0f, 1.0f, 1.0f };
			float[] xx = { 100.0f };

			_gl.Material(OpenGL.GL_FRONT, OpenGL.GL_DIFFUSE, diffuseMaterial);
			_gl.Material(OpenGL.GL_FRONT, OpenGL.GL_SHININESS, xx);
			_gl.Material(OpenGL.GL_FRONT, OpenGL.GL_SPECULAR, specularReflection);

			DrawQuad(pt1, pt2, pt3, pt4, 0, RenderFillType.RFT_BOTH, 0, 0);

			_gl.Disable(OpenGL.GL_BLEND);
			_gl.Enable(OpenGL.GL_LIGHTING);
			_gl.PopAttrib();
		}

		#endregion /* Public override Functions */

		#region Protected Methods

		/// <summary>
		/// Grows the array when the normal slot is past its end: texture id 15 needs slot 31, so 20
		/// slots grow by max(20, 31 - 19) to 40. If the colour slot is still 0, the image is loaded
		/// from SketchTexture into a new GL name. A normal name is created once the colour load
		/// succeeds, even if no normal-map data exists. Every call rebinds the colour texture with
		/// repeat wrapping and linear filters.
		/// </summary>
		private void SetupTexture(int textureID)
		{
			_textureMapID = textureID * 2;
			_normalMapID = _textureMapID + 1;
			if (_normalMapID > _textureArray.Length - 1)
				GrowTextureArray(Math.Max(TEXTURE_INCREMENT, _normalMapID - (_textureArray.Length - 1)));

			if (_textureArray[_textureMapID] == 0)
			{
				// Generate a texture with the associativity to that texture's id
				SketchTexture textureClass = new SketchTexture(textureID, _iHost, (Action<SketchTexture>)null);
				// With no texture data the slot stays 0, so the default texture is bound and
				// loading is tried again on the next call.
				if (textureClass.Texture != null)
				{
					byte[] array = textureClass.Texture;
					MemoryStream dataStream = new MemoryStream(array);
					System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(dataStream);

					uint[] textureNames = new uint[1];
					_gl.GenTextures(1, textureNames);
					_textureArray[_textureMapID] = textureNames[0];

					_gl.BindTexture(OpenGL.GL_TEXTURE_2D, _textureArray[_textureMapID]);

					if (LoadTexture(bitmap, true))
					{
						uint[] normalNames = new uint[1];
						_gl.GenTextures(1, normalNames);
						_textureArray[_normalMapID] = normalNames[0];
						_gl.BindTexture(OpenGL.GL_TEXTURE_2D, _textureArray[_normalMapID]);

						array = textureClass.NormalMap;
						if (array != null)
						{
							MemoryStream normalDataStream = new MemoryStream(array);
							System.Drawing.Bitmap normalBitmap = new System.Drawing.Bitmap(normalDataStream);

							LoadTexture(normalBitmap, true);
						}
					}
				}
			}

			_gl.BindTexture(OpenGL.GL_TEXTURE_2D, _textureArray[_textureMapID]);
            _gl.TexParameter(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_WRAP_S, OpenGL.GL_REPEAT);
			_gl.TexParameter(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_WRAP_T, OpenGL.GL_REPEAT);

			// setup texture parameters
			_gl.TexParameter(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_MAG_FILTER, OpenGL.GL_LINEAR);
			_gl.TexParameter(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_MIN_FILTER, OpenGL.GL_LINEAR);
		}

		/// <summary>
		/// Builds a copy of the tessellation scaled by SCALE_FACTOR. The null check on texCoords3dv
		/// comes first, so untextured calls never read the normal slot. Normals come from the
		/// unscaled input, since they are directions. The arrays hold float copies, three texture
		/// coordinates per vertex, and 0 or 1 edge flags, and DrawArrays draws newTess.Count
		/// vertices as triangles.
		/// </summary>
		private void DoPoly(TessInfo tess, double[] texCoords3dv)
		{
			TessInfo newTess = new TessInfo(tess, SCALE_FACTOR);

			// Attempt to draw bump-mapped polygon
			if (texCoords3dv != null && _isSuperDetail && _textureArray[_normalMapID] != 0 && BumpMap(newTess, texCoords3dv))
				return;

			_gl.EnableClientState(OpenGL.GL_VERTEX_ARRAY);
			_gl.EnableClientState(OpenGL.GL_EDGE_FLAG_ARRAY);
			_gl.EnableClientState(OpenGL.GL_NORMAL_ARRAY);

			// Draw vertex array
			if (tess.Count > 0)
			{
				double[] normals = tess.GetNormals().ToArray();
				float[] normalsFloat = new float[normals.Length];
				for (int i = 0; i < normals.Length; i++)
					normalsFloat[i] = (float)normals[i];

				_gl.NormalPointer(OpenGL.GL_FLOAT, 0, normalsFloat);

				if (texCoords3dv != null && texCoords3dv.Length > 0)
				{
					double[] texCoords = texCoords3dv;
					_gl.EnableClientState(OpenGL.GL_TEXTURE_COORD_ARRAY);

					float[] floatCoords = new float[texCoords.Length];
					for (int i = 0; i < floatCoords.Length; i++)
						floatCoords[i] = (float)texCoords[i];

					_gl.TexCoordPointer(3, OpenGL.GL_FLOAT, 0, floatCoords);
				}

				bool[] edgeFlags = newTess.GetEdgeFlags().ToArray();
				int[] edgeFlagsInt = new int[edgeFlags.Length];
				for (int i = 0; i < edgeFlagsInt.Length; i++)
					edgeFlagsInt[i] = edgeFlags[i] ? 1 : 0;
				_gl.EdgeFlagPointer(0, edgeFlagsInt);

				double[] coords = newTess.GetCoords().ToArray();
				float[] coordsfloat = new float[coords.Length];
				for (int i = 0; i < coords.Length; i++)
					coordsfloat[i] = (float)coords[i];

				_gl.VertexPointer(3, OpenGL.GL_FLOAT, 0, coordsfloat);

				_gl.DrawArrays(OpenGL.GL_TRIANGLES, 0, newTess.Count);
			}

			// Client arrays are switched off after drawing, so later immediate-mode calls do not
			// pick up these arrays.
			_gl.DisableClientState(OpenGL.GL_TEXTURE_COORD_ARRAY);
			_gl.DisableClientState(OpenGL.GL_EDGE_FLAG_ARRAY);
			_gl.DisableClientState(OpenGL.GL_VERTEX_ARRAY);
			_gl.DisableClientState(OpenGL.GL_NORMAL_ARRAY);
		}

		/// <summary>
		/// New slots are zero, which SetupTexture reads as "not loaded", and existing names keep
		/// their indices.
		/// </summary>
		private void GrowTextureArray(int increment)
		{
			uint[] texturePtr = new uint[_textureArray.Length + increment];
			_textureArray.CopyTo(texturePtr, 0);
			_textureArray = texturePtr;
		}

		/// <summary>
		/// Uses bump mapping to draw a section of a polygon, given TessInfo
		/// </summary>
		/// <param name="tess">Polygon information</param>
		/// <param name="texCoords3dv">Texture coordinates</param>
		bool BumpMap(TessInfo tess, double[] texCoords3dv)
		{
			int i;
			PointD lightPosition = _eyePosition;

			// Get texture plane normal
			PointD staticNormal = new PointD();
			PointD tangent = new PointD();
			PointD binormal = new PointD();

			// Create list for light vectors
			List<PointD> lightVector = new List<PointD>(tess.Count);

			// Compute tangent space basis vector
			PointD v0 = new PointD();
			v0 = tess.GetPoint(0);
			PointD v1 = new PointD();
			v1 = tess.GetPoint(1);
			PointD v2 = new PointD();
			v2 = tess.GetPoint(2);
			PointD v0TexCoords = new PointD(texCoords3dv[0], texCoords3dv[1], texCoords3dv[2]);
			PointD v1TexCoords = new PointD(texCoords3dv[3], texCoords3dv[4], texCoords3dv[5]);
			PointD v2TexCoords = new PointD(texCoords3dv[6], texCoords3dv[7], texCoords3dv[8]);
			CalculateTSB(ref v0, ref v0TexCoords, ref v1, ref v1TexCoords, ref v2, ref v2TexCoords,
				ref staticNormal, ref tangent, ref binormal);

			for (i = 0; i < tess.Count; i++)
			{
				PointD pt = new PointD();
				pt = tess.GetPoint(i);
				PointD localSpaceLightVector = PointD.Vector(pt, lightPosition);

				lightVector.Add(new PointD(binormal.DotProduct(localSpaceLightVector),
					tangent.DotProduct(localSpaceLightVector),
					staticNormal.DotProduct(localSpaceLightVector)));
			}

			// Configure texture stage 0

			// Set the normal map texture stage 0
			_gl.BindTexture(OpenGL.GL_TEXTURE_2D, _textureArray[_normalMapID]);
			// Enable 2D texturing on texture unit 0
			_gl.Enable(OpenGL.GL_TEXTURE_2D);
			// Enable the cube map texture on texture unit 1
			_gl.ActiveTexture(OpenGL.GL_TEXTURE1);
			_gl.Enable(OpenGL.GL_TEXTURE_CUBE_MAP);
			// Switch back to 2D stage
			_gl.ActiveTexture(OpenGL.GL_TEXTURE0);
			// Pass the normal map texture through unchanged
			_gl.TexEnv(OpenGL.GL_TEXTURE_ENV, OpenGL.GL_TEXTURE_ENV_MODE, OpenGL.GL_COMBINE);
			_gl.TexEnv(OpenGL.GL_TEXTURE_ENV, OpenGL.GL_SOURCE0_RGB, OpenGL.GL_TEXTURE);
			_gl.TexEnv(OpenGL.GL_TEXTURE_ENV, OpenGL.GL_COMBINE_RGB, OpenGL.GL_REPLACE);

			// Configure texture stage 1

			// Select the cube map for texture unit 1
			_gl.ActiveTexture(OpenGL.GL_TEXTURE1);
			_gl.TexEnv(OpenGL.GL_TEXTURE_ENV, OpenGL.GL_TEXTURE_ENV_MODE, OpenGL.GL_COMBINE);
			_gl.TexEnv(OpenGL.GL_TEXTURE_ENV, OpenGL.GL_SOURCE0_RGB, OpenGL.GL_TEXTURE);
			// Set operation on texture unit 1 to be a "dot" operation with the previous stage's results
			_gl.TexEnv(OpenGL.GL_TEXTURE_ENV, OpenGL.GL_COMBINE_RGB, OpenGL.GL_DOT3_RGB_ARB);
			_gl.TexEnv(OpenGL.GL_TEXTURE_ENV, OpenGL.GL_SOURCE1_RGB, OpenGL.GL_PREVIOUS);

			// Draw the first pass
			_gl.Begin(OpenGL.GL_TRIANGLES);
			// All the normals for the bump-mapped surface are equal to the static normal
			double[] start = new double[3];
			start[0] = staticNormal.X;
			start[1] = staticNormal.Y;
			start[2] = staticNormal.Z;
			_gl.Normal(start);

			// draw polygon
			double[] xyz = new double[3];
			for (i = 0; i < tess.Count; i++)
			{
				PointD pt = new PointD();
				pt = tess.GetPoint(i);

				xyz[0] = pt.X;
				xyz[1] = pt.Y;
				xyz[2] = pt.Z;

				_gl.Vertex(xyz);
			}

			_gl.End();

			// RESET ARRAYS/CLIENT STATE, THEN DISABLE
			_gl.ActiveTexture(OpenGL.GL_TEXTURE1);
			_gl.Disable(OpenGL.GL_TEXTURE_CUBE_MAP);
			_gl.ActiveTexture(OpenGL.GL_TEXTURE0);
			_gl.DisableClientState(OpenGL.GL_VERTEX_ARRAY);
			_gl.DisableClientState(OpenGL.GL_TEXTURE_COORD_ARRAY);
			_gl.DisableClientState(OpenGL.GL_TEXTURE_COORD_ARRAY);
			_gl.Disable(OpenGL.GL_TEXTURE_2D);

			// SECOND PASS

			// Configure texture unit 0
			// Disable blending before updating state
			_gl.ActiveTexture(OpenGL.GL_TEXTURE1);
			_gl.Disable(OpenGL.GL_TEXTURE_CUBE_MAP);
			_gl.ActiveTexture(OpenGL.GL_TEXTURE0);
			_gl.TexEnv(OpenGL.GL_TEXTURE_ENV, OpenGL.GL_TEXTURE_ENV_MODE, OpenGL.GL_MODULATE);
			// DST_COLOR and ZERO give result = texture × existing pixel, so the colour map darkens
			// the lit result of the first pass.
			_gl.BlendFunc(OpenGL.GL_DST_COLOR, OpenGL.GL_ZERO);
			_gl.Enable(OpenGL.GL_BLEND);
			_gl.BindTexture(OpenGL.GL_TEXTURE_2D, _textureArray[_textureMapID]);
			_gl.Enable(OpenGL.GL_TEXTURE_2D);

			// Draw polygon
			_gl.Begin(OpenGL.GL_TRIANGLES);
			_gl.Normal(start);
			for (i = 0; i < tess.Count; i++)
			{
				PointD pt = new PointD();
				pt = tess.GetPoint(i);

				xyz[0] = pt.X;
				xyz[1] = pt.Y;
				xyz[2] = pt.Z;

				_gl.Vertex(xyz);
			}
			_gl.End();

			// RESET ARRAYS/CLIENT STATE, THEN DISABLE
			_gl.Disable(OpenGL.GL_TEXTURE_2D);
			_gl.Disable(OpenGL.GL_BLEND);

			return true;
		}

		/// <summary>
		/// Q and R are the edges from v1 to v0 and from v1 to v2, and their cross product R × Q,
		/// normalized, is the face normal. sTangent and tTangent are normalized differences of the
		/// edges weighted by the texture-coordinate deltas. If (s × t) · normal is negative, both
		/// tangents are flipped so the basis has the same handedness as the normal.
		/// </summary>
		private static void CalculateTSB(ref PointD v0, ref PointD v0TexCoords, ref PointD v1, ref PointD v1TexCoords, ref PointD v2,
			ref PointD v2TexCoords, ref PointD normal, ref PointD sTangent, ref PointD tTangent)
		{
			PointD PMinusQ;
			PointD ProdResult;
			PointD	Q      = PointD.Vector(v1, v0);
			PointD	R      = PointD.Vector(v1, v2);
			normal = PointD.CrossProduct(R, Q);
			normal = normal.Normalize();
			double	S01	   = v0TexCoords.Y - v1TexCoords.Y;
			double	S21    = v2TexCoords.Y - v1TexCoords.Y;
			PMinusQ        = Q; 
			ProdResult     = R;
			PMinusQ = PMinusQ.Multiply(S21); 
			ProdResult = ProdResult.Multiply(S01);
			sTangent       = PointD.NormalizedVector(ProdResult, PMinusQ);
			double  T01    = v0TexCoords.X - v1TexCoords.X;
			double  T21    = v2TexCoords.X - v1TexCoords.X;
			PMinusQ        = Q; 
			ProdResult     = R;
			PMinusQ = PMinusQ.Multiply(T21); 
			ProdResult = ProdResult.Multiply(T01);
			tTangent       = PointD.NormalizedVector(ProdResult, PMinusQ);

			PointD cCross = new PointD();
			cCross = PointD.CrossProduct(sTangent, tTangent);

			if (SysMath.DoubleLT(cCross.DotProduct(normal), 0))
			{
				sTangent = sTangent.Negate();
				tTangent = tTangent.Negate();
			}
		}

		/// <summary>
		/// Fills six 32 by 32 RGB faces whose texels store the direction from the cube centre to
		/// that texel, packed to 0..1 and scaled to bytes, and uploads them into the cube map that
		/// is bound. The caller must bind a cube-map texture first.
		/// </summary>
		bool GenerateNormalisationCubeMap()
		{
			const int NORM_MAP_SIZE = 32;

			PointD[] ptNormArray = new PointD[6];
			byte[][] data = new byte[6][];

			for (int i = 0; i < 6; i++)
			{
				data[i] = new byte[NORM_MAP_SIZE * NORM_MAP_SIZE * 3];
			}

			// write the pixels of each cube map face
			int index = 0;
			for (int y = 0; y < NORM_MAP_SIZE; y++)
			{
				// Centres the texel grid: y = 0 gives -15.5 and y = 31 gives 15.5, so each
				// direction points through a texel centre.
				float fY = (float)y - (((float)NORM_MAP_SIZE / 2.0f) - 0.5f);

				for (int x = 0; x < NORM_MAP_SIZE; x++)
				{
					float fX = (float)x - (((float)NORM_MAP_SIZE / 2.0f) - 0.5f);

					// positive x
					ptNormArray[0] = new PointD((NORM_MAP_SIZE / 2), -fY, -fX).PackTo01() * 255.0;

					// negative x
					ptNormArray[1] = new PointD(-(NORM_MAP_SIZE / 2), -fY, fX).PackTo01() * 255.0;

					// positive y
					ptNormArray[2] = new PointD(fX, (NORM_MAP_SIZE / 2), fY).PackTo01() * 255.0;

					// negative y
					ptNormArray[3] = new PointD(fX, -(NORM_MAP_SIZE / 2), -fY).PackTo01() * 255.0;

					// positive z
					ptNormArray[4] = new PointD(fX, -fY, (NORM_MAP_SIZE / 2)).PackTo01() * 255.0;

					// negative z
					ptNormArray[5] = new PointD(-fX, -fY, -(NORM_MAP_SIZE / 2)).PackTo01() * 255.0;

					// All six faces share one texel layout, so one running index fills each face's
					// R, G and B bytes.
					int g = index + 1;
					int b = index + 2;

					// set value in each map
					for (int i = 0; i < 6; i++)
					{
						data[i][index] = (byte)ptNormArray[i].X;
						data[i][g] = (byte)ptNormArray[i].Y;
						data[i][b] = (byte)ptNormArray[i].Z;
					}

					// next texel (3 bytes per texel)
					index += 3;
				}
			}

			// upload in each face
			_gl.TexImage2D(OpenGL.GL_TEXTURE_CUBE_MAP_POSITIVE_X, 0, OpenGL.GL_RGBA8, NORM_MAP_SIZE, NORM_MAP_SIZE, 0,
				OpenGL.GL_RGB, OpenGL.GL_UNSIGNED_BYTE, data[0]);
			_gl.TexImage2D(OpenGL.GL_TEXTURE_CUBE_MAP_NEGATIVE_X, 0, OpenGL.GL_RGBA8, NORM_MAP_SIZE, NORM_MAP_SIZE, 0,
				OpenGL.GL_RGB, OpenGL.GL_UNSIGNED_BYTE, data[1]);
			_gl.TexImage2D(OpenGL.GL_TEXTURE_CUBE_MAP_POSITIVE_Y, 0, OpenGL.GL_RGBA8, NORM_MAP_SIZE, NORM_MAP_SIZE, 0,
				OpenGL.GL_RGB, OpenGL.GL_UNSIGNED_BYTE, data[2]);
			_gl.TexImage2D(OpenGL.GL_TEXTURE_CUBE_MAP_NEGATIVE_Y, 0, OpenGL.GL_RGBA8, NORM_MAP_SIZE, NORM_MAP_SIZE, 0,
				OpenGL.GL_RGB, OpenGL.GL_UNSIGNED_BYTE, data[3]);
			_gl.TexImage2D(OpenGL.GL_TEXTURE_CUBE_MAP_POSITIVE_Z, 0, OpenGL.GL_RGBA8, NORM_MAP_SIZE, NORM_MAP_SIZE, 0,
				OpenGL.GL_RGB, OpenGL.GL_UNSIGNED_BYTE, data[4]);
			_gl.TexImage2D(OpenGL.GL_TEXTURE_CUBE_MAP_NEGATIVE_Z, 0, OpenGL.GL_RGBA8, NORM_MAP_SIZE, NORM_MAP_SIZE, 0,
				OpenGL.GL_RGB, OpenGL.GL_UNSIGNED_BYTE, data[5]);

			return true;
		}

		/// <summary>
		/// Uploads the bitmap into the texture already bound, with or without mipmaps. It first
		/// flips the caller's bitmap vertically (Rotate180FlipX), because GL stores the bottom row
		/// first.
		/// </summary>
		bool LoadTexture(System.Drawing.Bitmap bmp, bool useMipMaps)
		{
			if (bmp == null)
				return false;

			bmp.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);

			System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height);
			System.Drawing.Imaging.BitmapData bitmapData = bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadOnly, bmp.PixelFormat);

			uint pixelFormat;
			int components;

			// derive the bytes per pixel from the pixel format name (e.g. Format24bppRgb)
			string formatName = bmp.PixelFormat.ToString();
			int formatIndex = formatName.IndexOf("Format");
			if (formatIndex < 0)
			{
				bmp.UnlockBits(bitmapData);
				return false;
			}

			// Reads the bit count after "Format" in the pixel-format name: Format24bppRgb gives 24
			// and 3 bytes (BGR), Format32bppArgb gives 4 (BGRA), and Format8bppIndexed gives 1
			// (luminance). Format1bppIndexed reads "1b", parses 1, and 1/8 = 0 falls to the BGR
			// default.
			string bits = formatName.Substring(formatIndex + 6, 2);
			components = 0;
			int parsed;
			if (char.IsDigit(bits[1]))
			{
				if (int.TryParse(bits, out parsed))
					components = parsed;
			}
			else if (int.TryParse(bits[0].ToString(CultureInfo.InvariantCulture), out parsed))
			{
				components = parsed;
			}
			components /= 8;

			switch (components)
			{
				case 1:
					pixelFormat = OpenGL.GL_LUMINANCE;
					break;
				case 2:
					pixelFormat = OpenGL.GL_LUMINANCE_ALPHA;
					break;
				case 4:
					pixelFormat = OpenGL.GL_BGRA;
					break;
				default:
					pixelFormat = OpenGL.GL_BGR_EXT;
					break;
			}

			if (useMipMaps)
			{
				// The byte count doubles as GL's internal format, which accepts component counts 1
				// to 4.
				_gl.Build2DMipmaps(OpenGL.GL_TEXTURE_2D, (uint)components, bmp.Width, bmp.Height, pixelFormat, OpenGL.GL_UNSIGNED_BYTE, bitmapData.Scan0);
			}
			else
			{
				_gl.TexImage2D(OpenGL.GL_TEXTURE_2D, 0, (uint)components, bmp.Width, bmp.Height, 0, pixelFormat, OpenGL.GL_UNSIGNED_BYTE, bitmapData.Scan0);
			}

			bmp.UnlockBits(bitmapData);
			return true;
		}

		/// <summary>
		/// Sets the raster position to window pixel (x, y) without changing the visible matrices.
		/// Identity matrices and a 2 by 2 viewport centred on the whole pixel make one NDC unit
		/// equal one pixel: x = 100.25 gives a viewport starting at 99 and an NDC offset of 0.25,
		/// which is window x 99 + 1.25 = 100.25. DepthRange(0,0) puts it at the near plane, and
		/// PopAttrib restores the viewport, depth range and matrix mode.
		/// </summary>
		private void SetRasterPosFromXY(double x, double y)
		{
			// Store old matrices
			_gl.PushAttrib(OpenGL.GL_TRANSFORM_BIT | OpenGL.GL_VIEWPORT_BIT);

			// Set up viewport and projection
			_gl.MatrixMode(OpenGL.GL_PROJECTION);			// Select The Projection Matrix
			_gl.PushMatrix();								// Store The Projection Matrix
			_gl.LoadIdentity();								// Reset The Projection Matrix
			_gl.MatrixMode(OpenGL.GL_MODELVIEW);			// Select The Modelview Matrix
			_gl.PushMatrix();								// Store The Modelview Matrix
			_gl.LoadIdentity();								// Reset The Modelview Matrix

			_gl.DepthRange(0, 0);
			_gl.Viewport((int)x - 1, (int)y - 1, 2, 2);

			double xOffset = x - (int)x;
			double yOffset = y - (int)y;

			_gl.RasterPos(xOffset, yOffset, 0.0, 1.0);

			// Restore state
			_gl.PopMatrix();

			_gl.MatrixMode(OpenGL.GL_PROJECTION);			// Select The Projection Matrix
			_gl.PopMatrix();

			_gl.PopAttrib();
		}

		/// <summary>
		/// Takes RGB from the packed int but always uses _fillAlpha for alpha: 0x00FF8000 gives
		/// 1.0, 0.502, 0.0, 0.588.
		/// </summary>
		private void RGBtoRGBAf(int rgb, float[] rgba)
		{
			System.Drawing.Color color = System.Drawing.Color.FromArgb(rgb);
			rgba[0] = color.R / 255.0f;
			rgba[1] = color.G / 255.0f;
			rgba[2] = color.B / 255.0f;
			rgba[3] = _fillAlpha / 255.0f;
		}

		#endregion // Protected Methods

		#region Image Support

		/// <summary>
		/// Selects the active image for future Line, Polygon, and Text calls
		/// </summary>
		public override void SetImageID(int id)
		{
			// Sets the id without range checks; later Bitmap and Image calls index _imageIDArray
			// with it.
			_currentImageID = id;
		}

		/// <summary>
		/// Generates a free image ID, returns the id
		/// </summary>
		public override int GetFreeImageID()
		{
			// Ids are handed out in increasing order and are not reused. When the id reaches the
			// array length the array doubles, so id 50 grows 50 slots to 100.
			_currentImageID++;
			if (_currentImageID >= _imageIDArray.Length)
			{
				uint[] idArrayBak = new uint[_imageIDArray.Length * 2];
				_imageIDArray.CopyTo(idArrayBak, 0);
				_imageIDArray = idArrayBak;
			}
			return _currentImageID;
		}

		public override void Bitmap(String bitmapName, PointD point3i, Double imageWidth, Double imageHeight, double angle)
		{
			// Loads the named resource image and draws it at point3i with the given size.
			System.Drawing.Image image = RC.GetImageResourceWin(bitmapName);
			Bitmap(image, ref point3i, imageWidth, imageHeight);
		}

		/// <summary>
		/// Renders a bitmap on a quad (e.g. a texture)
		/// </summary>
		/// <param name="image">Image to render</param>
		/// <param name="point3i">Upper left corner</param>
		/// <param name="imageWidth">Width of the quad</param>
		/// <param name="imageHeight">Height of the quad</param>
		public void Bitmap(System.Drawing.Image image, ref PointD point3i, Double imageWidth, Double imageHeight)
		{
			if (_currentImageID < 0 || image == null)
				return;

			System.Drawing.Bitmap bitmap = (System.Drawing.Bitmap)image;

			_gl.Color(1.0f, 1.0f, 1.0f, 1.0f);

			_gl.PolygonMode(OpenGL.GL_BACK, OpenGL.GL_FILL);
			_gl.PolygonMode(OpenGL.GL_FRONT, OpenGL.GL_FILL);

			if (_imageIDArray[_currentImageID] == 0)
			{
				uint[] textureNames = new uint[1];
				_gl.GenTextures(1, textureNames);
				_imageIDArray[_currentImageID] = textureNames[0];
			}

			_gl.BindTexture(OpenGL.GL_TEXTURE_2D, _imageIDArray[_currentImageID]);

			if (LoadTexture(bitmap, false))
			{
				// Get points
				PointD ul = point3i;
				PointD ur = new PointD(point3i.X + imageWidth, point3i.Y, point3i.Z);
				PointD lr = new PointD(ur.X, ur.Y - imageHeight, ur.Z);
				PointD ll = new PointD(ul.X, ul.Y - imageHeight, ul.Z);

				// Setup texture
				_gl.MatrixMode(OpenGL.GL_MODELVIEW);
				_gl.LoadIdentity();
				_gl.Enable(OpenGL.GL_TEXTURE_2D);
				_gl.Enable(OpenGL.GL_BLEND);
				_gl.BlendFunc(OpenGL.GL_SRC_ALPHA, OpenGL.GL_ONE_MINUS_SRC_ALPHA);
				_gl.TexEnv(OpenGL.GL_TEXTURE_ENV, OpenGL.GL_TEXTURE_ENV_MODE, OpenGL.GL_REPLACE);
				_gl.TexParameter(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_MAG_FILTER, OpenGL.GL_NEAREST);
				_gl.TexParameter(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_MIN_FILTER, OpenGL.GL_NEAREST);

				_gl.Begin(OpenGL.GL_QUADS);
				_gl.TexCoord(0.0f, 1.0f); _gl.Vertex(ul.X, ul.Y, ul.Z);
				_gl.TexCoord(1.0f, 1.0f); _gl.Vertex(ur.X, ur.Y, ur.Z);
				_gl.TexCoord(1.0f, 0.0f); _gl.Vertex(lr.X, lr.Y, lr.Z);
				_gl.TexCoord(0.0f, 0.0f); _gl.Vertex(ll.X, ll.Y, ll.Z);
				_gl.End();

				// Restore state
				_gl.Disable(OpenGL.GL_BLEND);
				_gl.Disable(OpenGL.GL_TEXTURE_2D);
			}
		}

		/// <summary>
		/// Draws a solid rectangle. Users may texture map it by setting the current image
		/// </summary>
		public void Image(System.Drawing.Image image, Polygon poly)
		{
			if (_currentImageID < 0)
				return;

			System.Drawing.Bitmap bitmap = (System.Drawing.Bitmap)image;

			if (_imageIDArray[_currentImageID] == 0)
			{
				uint[] textureNames = new uint[1];
				_gl.GenTextures(1, textureNames);
				_imageIDArray[_currentImageID] = textureNames[0];
			}

			_gl.BindTexture(OpenGL.GL_TEXTURE_2D, _imageIDArray[_currentImageID]);

			if (bitmap != null && LoadTexture(bitmap, false))
			{
				_gl.Enable(OpenGL.GL_TEXTURE_2D);
				_gl.Enable(OpenGL.GL_BLEND);
				_gl.BlendFunc(OpenGL.GL_SRC_ALPHA, OpenGL.GL_ONE_MINUS_SRC_ALPHA);
				_gl.PolygonMode(OpenGL.GL_FRONT_AND_BACK, OpenGL.GL_FILL);

				_gl.TexEnv(OpenGL.GL_TEXTURE_ENV, OpenGL.GL_TEXTURE_ENV_MODE, OpenGL.GL_REPLACE);
				_gl.TexParameter(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_MAG_FILTER, OpenGL.GL_LINEAR);
				_gl.TexParameter(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_MIN_FILTER, OpenGL.GL_LINEAR);
				_gl.Begin(OpenGL.GL_QUADS);

				PointD normal = new PointD();
				normal = poly.GetSurfaceNormal();
				_gl.Normal(normal.X, normal.Y, normal.Z);

				// bound the rect with this size
				PointD ptA = new PointD();
				PointD ptB = new PointD();
				PointD ptC = new PointD();
				PointD ptD = new PointD();

				ptA = poly.GetPoint(0);
				ptB = poly.GetPoint(1);
				ptC = poly.GetPoint(2);
				ptD = poly.GetPoint(3);

				double[] array = new double[3];
				Project3d(ptA, array);
				_gl.TexCoord(0.0f, 1.0f);
				_gl.Vertex(array);

				Project3d(ptB, array);
				_gl.TexCoord(0.0f, 0.0f);
				_gl.Vertex(array);

				Project3d(ptC, array);
				_gl.TexCoord(1.0f, 0.0f);
				_gl.Vertex(array);

				Project3d(ptD, array);
				_gl.TexCoord(1.0f, 1.0f);
				_gl.Vertex(array);

				_gl.End();
				_gl.Disable(OpenGL.GL_BLEND);
				_gl.Disable(OpenGL.GL_TEXTURE_2D);
			}
		}

		#endregion // Image Support

		#region Text Support

		/// <summary>
		/// Places the raster position at the point's x and y as window pixels (z is not used) and
		/// calls one display list per character: 'A' (65) calls list _base + 33. The list base is
		/// restored through GL_LIST_BIT, and width and height are always returned as 0.
		/// </summary>
		public override void Text(String text, PointD point3i, out double width, out double height,
			SK_TEXT_JUSTIFY justify)
		{
			SetRasterPosFromXY(point3i.X, point3i.Y);

			Char[] charArray = text.ToCharArray();
			uint[] intArray = new uint[charArray.Length];

			for (int i = 0; i < charArray.Length; i++)
				intArray[i] = (uint)charArray[i];

			// draw text
			_gl.PushAttrib(OpenGL.GL_LIST_BIT);
			_gl.ListBase(_base - 32u);
			_gl.CallLists(intArray.Length, intArray);
			_gl.PopAttrib();

			width = height = 0;
		}

		#endregion // Text Support
	}
}
