using Android.Content;
using Android.Graphics;
using Android.Opengl;
using Android.Util;
using Javax.Microedition.Khronos.Egl;
using Javax.Microedition.Khronos.Opengles;
using OpenTK.Graphics;
using OpenTK.Graphics.ES11;
using Sketch.Sys;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using SCI = Jalterel.SketchCam.Shared;
using Rect = Sketch.Sys.Rect;
using Point = Android.Graphics.Point;
using Color = System.Drawing.Color;

namespace EldeRex.Sketch.SketchCam
{
	/// <summary>
	/// GL renderer for the camera overlay. Nothing draws until OnSurfaceCreated has run with
	/// ViewSize already set, since that builds RenderOpengl and the lists.
	/// </summary>
	public class SketchCamRenderer : Java.Lang.Object, GLSurfaceView.IRenderer
	{
		private Rect _viewPort;
		private double _yaw;
		private double _pitch;
		private double _roll;
		private SCI.TexturedPolygon _previewFrame;

		private TextureManager _textureManager;
		private Context _context;

		private SCI.TexturedPolygon _hudFrame;

		private float rightAngle;
		private float leftAngle;
		
		private Mat4 _worldMatrix;
		private float[] _world = new float[16];

		public SketchCamRenderer(Context context)
		{
			_context = context;
		}

		#region GLSurfaceView.IRenderer Members

		public void OnDrawFrame(IGL10 gl)
		{
			// OnSurfaceCreated leaves RenderOpengl null when ViewSize was unset, so frames are
			// skipped rather than failing.
			if (RenderOpengl == null)
				return;

			GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);

			// The render list is rebuilt from RenderQueue every frame, so Undo and AddPoint show
			// up on the next frame.
			RenderOpengl.RenderObjects.Clear();
			foreach(SCI.RenderObject renderObject in RenderQueue)
				RenderOpengl.RenderObjects.Add(renderObject);

			// Width and Height are divided as the Rect type stores them; if they are integers a
			// 1080x1920 view gives aspect 0, not 0.5625.
			RenderOpengl.Perspective(Fov, ViewPort.Width / ViewPort.Height, Near, Far);
			RenderOpengl.ViewPort(ref _viewPort);
			RenderOpengl.LookAt(Eye.X, Eye.Y, Eye.Z, Center.X, Center.Y, Center.Z, Up.X, Up.Y, Up.Z);
			// _world is multiplied onto the camera view only for the guides and queued objects;
			// the pop restores the plain view before the corner marks.
			SCI.PushPopCount.DEBUG_PUSH_MATRIX();
			GL.MultMatrix(_world);
			if (DrawGuides)
				DrawGuideLines();
			RenderOpengl.RenderFrame();
			SCI.PushPopCount.DEBUG_POP_MATRIX();
			DrawCornerMarks();
			if (!RoomBuilder.CalibrationMode)
				DrawNewHud();
			GL.Finish();
		}
		public Rect HudRect
		{
			get;
			set;
		}
		private void LoadHudFrame()
		{
			if (_hudFrame == null)
			{
				Polygon poly = new Polygon();
				float size = 120;

				PointD lowerLeft = new PointD(-size, -size, 0);
				PointD lowerRight = new PointD(size, -size, 0);
				PointD upperRight = new PointD(size, size, 0);
				PointD upperLeft = new PointD(-size, size, 0);

				poly.AddPoint(lowerLeft);
				poly.AddPoint(lowerRight);
				poly.AddPoint(upperRight);
				poly.AddPoint(upperLeft);

				_hudFrame = new SCI.TexturedPolygon(poly, "Images/Project/Sketch/InteriorSensing/preview.png");
				_hudFrame.Alpha = 255;
				_hudFrame.Color = Color.White;
				_hudFrame.TextureID = _textureManager.LoadTexture(_hudFrame.Texture);
			}
		}
		/// <summary>
		/// Draws the floor-plan preview inside PreviewRect, inset by half of hudWidth on every
		/// side: a 400x400 rect at (0,0) becomes 360x360 at (20,20).
		/// </summary>
		private void DrawNewHud()
		{
			List<SCI.RenderObject> vbos = new List<SCI.RenderObject>();
			int hudWidth = 40;
			Rect hudRect = new Rect(PreviewRect.X + hudWidth/2, PreviewRect.Y + hudWidth/2, PreviewRect.Width - hudWidth, PreviewRect.Height - hudWidth);

			SCI.PushPopCount.DEBUG_PUSH_MATRIX();
			GL.LoadIdentity();

			RenderOpengl.Perspective(Fov, hudRect.Width / hudRect.Height, Near, Far);
			GL.Viewport((int)hudRect.X, (int)hudRect.Y, (int)hudRect.Width, (int)hudRect.Height);

			Polygon currPoly = RoomBuilder.GetPolygonForScene();
			if (currPoly != null)
			{
				BoundingCube cube = currPoly.GetBoundingCube();
				PointD lo = cube.Lo, hi = cube.Hi;

				// Margin added to the plan extent before fitting, wider when Prexiso is set.
				float extra = Prexiso ? 40 : 10;

				float halfWidth = (float)(System.Math.Abs(hi.X - lo.X) + extra) / 2;
				float halfHeight = (float)(System.Math.Abs(hi.Y - lo.Y) + extra) / 2;
				// The larger half-extent is fitted so the whole plan stays inside a square view.
				float maxHalf = halfHeight > halfWidth ? halfHeight : halfWidth;

				//Find out how far back the eye needs to be for the scene to be in view.
				float angle = (Fov / 2) * (float)System.Math.PI / 180;
				// With a 60 degree Fov and maxHalf 10, the eye sits 10 / tan(30 degrees), about
				// 17.3 units back.
				float distance = maxHalf / (float)System.Math.Tan(angle);

				RenderOpengl.LookAt(0, 0, distance, 0, 0, 0, 0, 1, 0);

				// Shift by minus the bounding-box midpoint to centre the plan on the origin: lo
				// (0,0) and hi (10,4) move by (-5,-2).
				PointD trans = new PointD(lo.X,lo.Y, 0);
				trans = trans.Add(new PointD(hi.X,hi.Y,0));
				trans = trans.Multiply(-0.5);

				currPoly.Translate(trans);

				SCI.TexturedPolygon point = GenTexturedPolygon(0.3f, "");
				SCI.TexturedPolygon oldPoint = GenTexturedPolygon(0.3f, "");

				// Sides are drawn per pair of corners, so 5 corners give 2 sides and fewer than 2
				// corners draw nothing.
				double wallCount = System.Math.Floor((double)RoomBuilder.Corners.Count / 2);
				for (int i = 0; i < wallCount; i++)
				{
					LineSeg line = currPoly.GetSide(i);
					PointD p1 = line.GetPoint(0), p2 = line.GetPoint(1);

					RenderOpengl.LineWidth = 16;

					RenderOpengl.PenColor = Color.White.ToArgb();

					RenderOpengl.Line(p1, p2);

					vbos.Clear();

					point.Location = p1;
					oldPoint.Location = p2;

					vbos.Add(point);
					vbos.Add(oldPoint);

					SCI.RenderOpenGL.Render(vbos);
				}
			}

			SCI.PushPopCount.DEBUG_POP_MATRIX();
		}
		/// <summary>
		/// Stores the size before OnSurfaceCreated reads it; also resets the viewport whenever the
		/// renderer already exists.
		/// </summary>
		public void OnSurfaceChanged(IGL10 gl, int width, int height)
		{
			ViewSize = new Point(width, height);
			Rect rect = new Rect(0, 0, width, height);
			if (RenderOpengl != null)
				ViewPort = rect;
		}

		public void OnSurfaceCreated(IGL10 gl, EGLConfig config)
		{
			GL.Disable(All.Dither);
			GL.Hint(All.PerspectiveCorrectionHint, All.Nicest);
			GL.ClearColor(0, 0, 0, 0);
			GL.Enable(All.CullFace);
			GL.FrontFace(All.Ccw);
			GL.ShadeModel(All.Smooth);
			GL.Disable(All.DepthTest);
			GL.Enable(All.Blend);
			GL.BlendFunc(All.SrcAlpha, All.OneMinusSrcAlpha);
			// Everything below depends on ViewSize; without it the renderer stays uninitialised
			// and OnDrawFrame returns early.
			if (ViewSize != null)
			{
				RenderOpengl = new SCI.RenderOpenGL();
				RenderOpengl.Initialize(ViewSize.X, ViewSize.Y);

				_textureManager = new TextureManager(_context);
				Polygons = new Polygons();
				RenderQueue = new List<SCI.RenderObject>();

				// Column-major identity, so the world transform has no effect until SetRotation is
				// called.
				_world[0] = 1;
				_world[1] = 0;
				_world[2] = 0;
				_world[3] = 0;

				_world[4] = 0;
				_world[5] = 1;
				_world[6] = 0;
				_world[7] = 0;

				_world[8] = 0;
				_world[9] = 0;
				_world[10] = 1;
				_world[11] = 0;

				_world[12] = 0;
				_world[13] = 0;
				_world[14] = 0;
				_world[15] = 1;

				_worldMatrix = new Mat4();
				RightAngle = 45;
				LeftAngle = -45;

				CornerMarks = new List<SCI.RenderObject>();
				// WallLine always holds exactly two slots; null marks an unset end, and
				// DrawWallLine needs both to be set.
				WallLine = new List<SCI.RenderObject>(2);
				WallLine.Add(null);
				WallLine.Add(null);

				ViewPort = new Rect(0, 0, ViewSize.X, ViewSize.Y);
			}
		}

		#endregion

		public Rect ViewPort
		{
			get
			{
				return _viewPort;
			}
			// The setter pushes the rect into RenderOpengl, so it must not be set before
			// RenderOpengl exists.
			set
			{
				_viewPort = value;

				RenderOpengl.ViewPort(ref _viewPort);
			}
		}
		public Point ViewSize
		{
			get;
			set;
		}

		public SCI.RenderOpenGL RenderOpengl
		{
			get;
			set;
		}

		public float Fov
		{
			get;
			set;
		}

		public float Near
		{
			get;
			set;
		}

		public float Far
		{
			get;
			set;
		}

		public Polygons Polygons
		{
			get;
			private set;
		}

		public PointD CurrentMeasuredLocation
		{
			get;
			set;
		}

		/// <summary>
		/// Clamped to 5..175 degrees: anything at 176 or above becomes 175, and anything at 4 or
		/// below becomes 5.
		/// </summary>
		public float RightAngle
		{
			get
			{
				return rightAngle;
			}
			set
			{
				if (value >= 176)
				{
					rightAngle = 175f;
					return;
				}
				else if (value <= 4)
				{
					rightAngle = 5f;
					return;
				}

				rightAngle = value;
			}
		}
		/// <summary>
		/// Mirror of RightAngle: clamped to -175..-5, so -180 becomes -175 and 0 becomes -5.
		/// </summary>
		public float LeftAngle
		{
			get
			{
				return leftAngle;
			}
			set
			{
				if (value <= -176)
				{
					leftAngle = -175f;
					return;
				}
				else if (value >= -4)
				{
					leftAngle = -5f;
					return;
				}

				leftAngle = value;
			}
		}
		public List<SCI.RenderObject> RenderQueue
		{
			get;
			private set;
		}

		public List<SCI.RenderObject> CornerMarks
		{
			get;
			private set;
		}

		public List<SCI.RenderObject> WallLine
		{
			get;
			private set;
		}

		public PointD Eye
		{
			get;
			set;
		}

		public PointD Center
		{
			get;
			set;
		}

		public PointD Up
		{
			get;
			set;
		}

		public Mat4 WorldMatrix
		{
			get
			{
				return _worldMatrix;
			}
		}

		public SCI.RoomBuilder RoomBuilder
		{
			get;
			set;
		}

		public bool DrawGuides
		{
			get;
			set;
		}

		public Rect PreviewRect
		{
			get;
			set;
		}

		public bool Prexiso
		{
			get;
			set;
		}

		/// <summary>
		/// Angles are in radians and are stored for SetWallLinePoint. Rotations are composed yaw,
		/// then roll, then pitch, and only that quaternion reaches _world.
		/// </summary>
		public void SetRotation(double roll, double pitch, double yaw)
		{
			_yaw = yaw;
			_pitch = pitch;
			_roll = roll;

			SCI.Quaternion quaternion1 = new SCI.Quaternion(_pitch, 1, 0, 0);
			SCI.Quaternion quaternion2 = new SCI.Quaternion(_yaw, 0, 1, 0);
			SCI.Quaternion quaternion3 = new SCI.Quaternion(_roll, 0, 0, 1);

			SCI.Quaternion quat = quaternion2 * quaternion3 * quaternion1;
			
			_worldMatrix = quat.Matrix();

			global::Sketch.Sys.Mat4 r = new global::Sketch.Sys.Mat4();//This is a matrix for roll
			global::Sketch.Sys.Mat4 y = new global::Sketch.Sys.Mat4();//This is a matrix for yaw
			global::Sketch.Sys.Mat4 p = new global::Sketch.Sys.Mat4();//This is a matrix for pitch

			PointD yawAxis = new PointD(0, 1, 0);
			y.Rotate(Angle.ToTurnDegrees(Angle.RadToDeg(_yaw)), yawAxis);
			PointD pitchAxis = new PointD(1, 0, 0);
			p.Rotate(Angle.ToTurnDegrees(Angle.RadToDeg(_pitch)), pitchAxis);
			PointD rollAxis = new PointD(0, 0, 1);
			r.Rotate(Angle.ToTurnDegrees(Angle.RadToDeg(_roll)), rollAxis);
			global::Sketch.Sys.Mat4 yr = new global::Sketch.Sys.Mat4();
			global::Sketch.Sys.Mat4.Multiply(y, r, yr);

			SetWorldMatrix(_worldMatrix);
		}
		/// <summary>
		/// Copies row by row in the order GL.MultMatrix reads the array, so the index pattern must
		/// match the Mat4 layout.
		/// </summary>
		private void SetWorldMatrix(global::Sketch.Sys.Mat4 m)
		{
			_world[0] = (float)m[0,0];
			_world[1] = (float)m[0,1];
			_world[2] = (float)m[0,2];
			_world[3] = (float)m[0,3];

			_world[4] = (float)m[1,0];
			_world[5] = (float)m[1,1];
			_world[6] = (float)m[1,2];
			_world[7] = (float)m[1,3];

			_world[8] = (float)m[2,0];
			_world[9] = (float)m[2,1];
			_world[10] = (float)m[2,2];
			_world[11] = (float)m[2,3];

			_world[12] = (float)m[3,0];
			_world[13] = (float)m[3,1];
			_world[14] = (float)m[3,2];
			_world[15] = (float)m[3,3];
		}
		private void LoadPreviewFrame()
		{
			if (_previewFrame == null)
			{
				Polygon poly = new Polygon();
				float size = 120;

				PointD lowerLeft = new PointD(-size, -size, 0);
				PointD lowerRight = new PointD(size, -size, 0);
				PointD upperRight = new PointD(size, size, 0);
				PointD upperLeft = new PointD(-size, size, 0);

				poly.AddPoint(lowerLeft);
				poly.AddPoint(lowerRight);
				poly.AddPoint(upperRight);
				poly.AddPoint(upperLeft);

				_previewFrame = new SCI.TexturedPolygon(poly, System.Convert.ToString(2131165998));
				_previewFrame.Alpha = 255;
				_previewFrame.Color = Color.White;
				_previewFrame.TextureID = _textureManager.LoadTexture(_previewFrame.Texture);
			}
		}

		private SCI.TexturedPolygon GenTexturedPolygon(float size, string texture)
		{
			Polygon poly = new Polygon();

			PointD lowerLeft = new PointD(-size, -size, 0);
			PointD lowerRight = new PointD(size, -size, 0);
			PointD upperRight = new PointD(size, size, 0);
			PointD upperLeft = new PointD(-size, size, 0);

			poly.AddPoint(lowerLeft);
			poly.AddPoint(lowerRight);
			poly.AddPoint(upperRight);
			poly.AddPoint(upperLeft);

			SCI.TexturedPolygon p = new SCI.TexturedPolygon(poly, texture);
			p.Alpha = 255;
			p.Color = Color.White;
			p.TextureID = _textureManager.LoadTexture(p.Texture);

			return p;
		}
		/// <summary>
		/// Guide lines run 5 units from the measured spot, rotated about the vertical axis by
		/// RightAngle and LeftAngle from the direction to the eye projected onto Y=0. Eye and
		/// CurrentMeasuredLocation must be set.
		/// </summary>
		private void DrawGuideLines()
		{			
			RenderOpengl.LineWidth = 4;
			RenderOpengl.PenColor = Color.FromArgb(3, 124, 240).ToArgb();
			PointD toEye = Eye.Subtract(new PointD(CurrentMeasuredLocation.X,0,CurrentMeasuredLocation.Z));
			PointD unitVector = toEye.Normalize();

			PointD rightVector;
			PointD leftVector;

			Mat4 rot = new Mat4();
			rot.Identity();
			rot.Rotate(Angle.ToTurnDegrees(RightAngle), new PointD(0, 1, 0));
			rightVector = rot.Transform(unitVector);

			rot.Identity();
			rot.Rotate(Angle.ToTurnDegrees(LeftAngle), new PointD(0, 1, 0));
			leftVector = rot.Transform(unitVector);
			
			toEye = rightVector.Multiply(5);
			rightVector = toEye.Add(CurrentMeasuredLocation);
			toEye = leftVector.Multiply(5);
			leftVector = toEye.Add(CurrentMeasuredLocation);
			RenderOpengl.PenColor = Color.White.ToArgb();
			RenderOpengl.LineWidth = 2;
			RenderOpengl.Line(CurrentMeasuredLocation, rightVector);
			RenderOpengl.Line(CurrentMeasuredLocation, leftVector);
		}
		private void DrawNewPreview()
		{

		}
		private void DrawCornerMarks()
		{
			// Two triangles covering the unit square, which matches tessellations of six vertices
			// per quad.
			float[] textureCoordinates = { 
				0.0f, 0.0f, 
				0.0f, 1.0f, 
				1.0f, 1.0f, 
				1.0f, 1.0f,         
				1.0f, 0.0f,   
				0.0f, 0.0f 
			};

			GL.EnableClientState(All.VertexArray);
			SCI.PushPopCount.DEBUG_PUSH_MATRIX();
			GL.LoadIdentity();
			RenderOpengl.Perspective(Fov, ViewPort.Width / ViewPort.Height, Near, Far);
			RenderOpengl.ViewPort(ref _viewPort);
			RenderOpengl.LookAt(Eye.X, Eye.Y, Eye.Z, Center.X, Center.Y, Center.Z, Up.X, Up.Y, Up.Z);

			GL.Color4(1, 1, 1, 0.8f);
			foreach(SCI.RenderObject renderObject in CornerMarks)
			{
				// Every mark is drawn at (0,0,10) in eye space, so it stays fixed on screen
				// whatever its stored location.
				renderObject.Location = new PointD(0, 0, 10);
				renderObject.TextureID = _textureManager.LoadTexture(renderObject.Texture);
				SCI.PushPopCount.DEBUG_PUSH_MATRIX();
				PointD n = -renderObject.Location;
				PointD p = renderObject.Location;
				// Translate, rotate, scale, then translate back, so tilt and scale pivot about the
				// mark's location. A Scale of exactly 1 means the default of 1.2.
				GL.Translate((float)p.X, (float)p.Y, (float)p.Z);
				GL.Rotate(80, 1, 0, 0);
				float scale = 1.2f;
				if (renderObject.Scale != 1)
					scale = (float)renderObject.Scale;

				GL.Scale(scale, scale, scale);

				GL.Translate((float)n.X, (float)n.Y, (float)n.Z);
				GL.Enable(All.Texture2D);
		
				GL.EnableClientState(All.TextureCoordArray);

				GL.BindTexture(All.Texture2D, renderObject.TextureID);

				GL.TexCoordPointer(2, All.Float, 0, textureCoordinates);

				// Alpha drops by 8 each frame, so a mark at 255 fades in about 32 frames, and a
				// value driven negative is snapped to 0.
				if (renderObject.Alpha > 0)
					renderObject.Alpha -= 8;
				else
					renderObject.Alpha = 0;
				
				GL.Color4(renderObject.Color.R / 255.0f, renderObject.Color.G / 255.0f, renderObject.Color.B / 255.0f,renderObject.Alpha / 255.0f);

				foreach (float[] tri in renderObject.GetTess())
				{
					GL.VertexPointer(3, All.Float, 0, tri);

					GL.DrawArrays(All.Triangles, 0, tri.Length / 3);
				}

				GL.DisableClientState(All.TextureCoordArray);
				GL.Disable(All.Texture2D);
				SCI.PushPopCount.DEBUG_POP_MATRIX();
			}
			GL.DisableClientState(All.VertexArray);

			
			SCI.PushPopCount.DEBUG_PUSH_MATRIX();
			//Due to the precision of the floats, it seems that occasionally the walls will "twinkle". That is, they'll flicker on and off.
			//Occasionally, this will occur with the corner marks, but it really only happens when you're looking at the website mode.
			//To battle this, we translate the wall lines back a tad bit. This should be ok, the corner marks are offset away from the wallline.
			GL.Translate(0, 0, -0.5f);
			// Wall line uses the same world rotation as the guides, after the small depth offset
			// above.
			GL.MultMatrix(_world);

			if (!RoomBuilder.CalibrationMode)
				DrawWallLine();

			SCI.PushPopCount.DEBUG_POP_MATRIX();
			
			// Closes the push made before the corner-mark loop.
			SCI.PushPopCount.DEBUG_POP_MATRIX();

			// Walks backwards so RemoveAt does not skip entries; marks whose Scale passes 20 are
			// dropped.
			for (int i = CornerMarks.Count - 1; i >= 0; i--)
			{
				if (CornerMarks[i].Scale > 20)
				{
					CornerMarks.RemoveAt(i);
				}
			}
		}

		private void DrawWallLine()
		{
			if (WallLine[0] != null && WallLine[1] != null)
			{
				RenderOpengl.LineWidth = 5;
				RenderOpengl.PenColor = Color.White.ToArgb();
				SCI.RenderObject c1 = WallLine[0], c2 = WallLine[1];
				PointD p1 = c1.Location, p2 = c2.Location;

				SCI.PostProcessor.RotationDirection dir = default(SCI.PostProcessor.RotationDirection);
				SCI.PostProcessor.YawDirection(c1.Yaw, c2.Yaw, out dir);

				// The offset grows with the yaw gap: a pi/2 difference gives 0.35 units.
				double extrude = System.Math.Abs((SCI.CornersToWalls.YawDifference(c1.Yaw, c2.Yaw) / System.Math.PI) * 0.7);
				PointD pp = new PointD();

				// The first end is pushed along its dominant horizontal axis, outward for CW
				// rotation and inward otherwise.
				if (dir == SCI.PostProcessor.RotationDirection.CW)
				{
					if (System.Math.Abs(p1.Z) > System.Math.Abs(p1.X))
					{
						extrude = p1.Z > 0 ? extrude : -extrude;
						pp = new PointD(0, 0, extrude);
					}
					else
					{
						extrude = p1.X > 0 ? extrude : -extrude;
						pp = new PointD(extrude, 0, 0);
					}

				}
				else
				{
					if (System.Math.Abs(p1.Z) > System.Math.Abs(p1.X))
					{
						extrude = p1.Z > 0 ? -extrude : extrude;
						pp = new PointD(0, 0, extrude);
					}
					else
					{
						extrude = p1.X > 0 ? -extrude : extrude;
						pp = new PointD(extrude, 0, 0);
					}
				}

				p1 = p1.Add(pp);
				RenderOpengl.DashedLine(p1, p2, 0.2f);
			}
		}
#if false // No caller; Jalterel.SketchCam.Shared holds no Cube.
		public void AddPoint(SCI.Cube cube)
		{
			RenderQueue.Add(cube);
		}
#endif

		/// <summary>
		/// Index must be 0 or 1, the two WallLine slots. The point comes from the current rotation
		/// set by SetRotation.
		/// </summary>
		public void SetWallLinePoint(int index)
		{
			PointD pt = GetPointLocation(_pitch);

            var point = new SCI.Point();
            point.Location = pt;
		    point.Yaw = _yaw;
		    point.Pitch = _pitch;
		    point.Roll = _roll;

		    WallLine[index] = point;
			
			Android.Util.Log.Debug("SketchCamRenderer", string.Format("{3} - Location: {0}, {1}, {2}", pt.X, pt.Y, pt.Z, index));
			Android.Util.Log.Debug("SketchCamRenderer", string.Format("{3} - RPY: {0}, {1}, {2}", _roll, _pitch, _yaw, index));
		}

		private PointD GetPointLocation(double pitch)
		{
			// Ray length to the floor is camera height over sin(pitch): height 1.5 at 30 degrees
			// gives 3. A zero pitch divides by zero.
			double height = System.Math.Abs(System.Math.Abs(RoomBuilder.CameraHeight) / System.Math.Sin(pitch));

			PointD test = new PointD(0, 0, 1);
			return WorldMatrix.TransformVector(test).Multiply(height);
		}

		private double DistanceFromWall()
		{
			double distance = 0;
			if (WallLine[0] != null && WallLine[1] != null)
			{
				SCI.RenderObject c1 = WallLine[0], c2 = WallLine[1];
				// Horizontal distance to each end is height over tan(pitch).
				double oppLen1 = System.Math.Abs(RoomBuilder.CameraHeight / System.Math.Tan(c1.Pitch));
				double oppLen2 = System.Math.Abs(RoomBuilder.CameraHeight / System.Math.Tan(c2.Pitch));

				double yawDelta = SCI.CornersToWalls.DistanceBetween(c1.Yaw, oppLen1, c2.Yaw, oppLen2);

				double yawDiff = SCI.CornersToWalls.YawDifference(c1.Yaw, c2.Yaw);


				double alpha, result;
				SCI.CornersToWalls.Angles(oppLen1, oppLen2, yawDelta, yawDiff, out alpha, out result);

				distance = System.Math.Sin(alpha) * oppLen1;
			}
			return distance;
		}

		/// <summary>
		/// Clears the wall line.
		/// </summary>
		public void ClearWallLine()
		{
			WallLine[0] = null;
			WallLine[1] = null;
		}
		
		/// <summary>
		/// Removes only the newest queued object; an empty queue is ignored.
		/// </summary>
		public void Undo()
		{
			if (RenderQueue.Count > 0)
				RenderQueue.RemoveAt(RenderQueue.Count - 1);
		}
	}
}
