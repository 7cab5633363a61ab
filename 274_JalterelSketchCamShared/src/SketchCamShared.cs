/*
 * Turns measured room corners into wall geometry and draws scene objects with fixed-function
 * OpenGL ES 1.1. Corner records go to CornersToWalls.Process. It pairs consecutive corners into
 * walls, finds each wall's length by the law of cosines, and chains the walls by snapping the turn
 * between them to fixed steps. CornerManager tracks which corner of which wall is being captured
 * and raises StateChanged on each change. RenderObject caches tessellated triangles, which
 * RenderOpenGL.Render draws around each object's Location while PushPopCount counts matrix pushes
 * and pops. Initialize, Perspective, LookAt and ViewPort set the GL state that the later draw
 * calls rely on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Sketch.Sys;
using OpenTK.Graphics.ES11;
using Shared.Res;
using Color = System.Drawing.Color;

namespace Jalterel.SketchCam.Shared
{
	/// <summary>
	/// One measured corner. Yaw is in radians (YawDifference converts it with 180/π).
	/// MeasuredDistance is the distance from the user to the corner, and AdjustmentAngle is added
	/// onto the computed turn after this corner.
	/// </summary>
	public class Corner
	{
		public double Pitch {get; set;}
		public double MeasuredDistance {get; set;}
		public double Yaw {get; set;}
        public double AdjustmentAngle { get; set; }
	}

    /// <summary>
    /// A processed corner: UserOrientation is the unit vector (cos Yaw, sin Yaw, 0) and
    /// MeasuredDistance is copied from the Corner.
    /// </summary>
    public class PPCorner
    {
        public PointD UserOrientation { get; set; }
        public double MeasuredDistance { get; set; }
    }

    /// <summary>
    /// One wall built from a pair of corners. AngleToNextWall is in radians and is only set when
    /// another full corner pair follows, so the last wall keeps 0.
    /// </summary>
    public class PPWall
    {
        public PPCorner C0 { get; set; }
        public PPCorner C1 { get; set; }
        public double WallLengthFromSAS { get; set; }
        public double AngleToNextWall { get; set; }
        public PointD UserPosition { get; set; }
        public PointD WallVector { get; set; }
    }

	public class Point : RenderObject		// Not currently used, but for future use...
	{

	}
	
	// A Render object is a SketchCam screen or a wall
	public abstract class RenderObject
	{
		// These properties exist so you can change the look of your object (Optional)
		public Color	Color 			{ get; set; }
	    /// <summary>
	    /// Render applies this as a rotation in degrees about the X axis; _rotation starts at 0.0.
	    /// </summary>
	    public double Rotation {
            get
            {
                return _rotation;
            }
        }
		public string	Texture			{ get; set; }
		public int		TextureID		{ get; set; }
        /// <summary>
        /// Render divides Alpha by 255, so it is read on a 0..255 scale like the Color channels.
        /// </summary>
        public float Alpha { get; set; }

	    public double Pitch { get; set; }
	    public double Yaw { get; set; }
	    public double Roll { 
	        set
	        {
	            _roll = value;
	        }
	    }


		// The tess is a cache of data that allows our objects to be rendered more rapidly.
		PointD							_location;
		/// <summary>
		/// One float array per TessInfo holding x,y,z triples; GetTess rebuilds it when _dirty is
		/// set.
		/// </summary>
		readonly List<float[]>			_triangles;

		protected RenderObject ()
		{
			_tessInfos				= new List<TessInfo>();
			_triangles 				= new List<float[]>();
		    Scale = 1.0;
		}
		
		// GetTess will return the list of tesselated triangles for the object.
        // The tess is a cache of data that allows our objects to be rendered more rapidly.
        public List<float[]> GetTess()
        {
            // Rebuilds only when stale: each TessInfo's double coordinates are narrowed to float.
            // The same list instance is cleared and refilled, so callers holding the returned
            // reference see the new contents.
            if (_dirty)
            {
                _triangles.Clear();
                foreach (TessInfo t in _tessInfos)
                {
                    List<double> coords = t.GetCoords();
                    float[] tri = new float[coords.Count];
                    for (int i = 0; i < coords.Count; i++)
                    {
                        tri[i] = (float)coords[i];
                    }
                    _triangles.Add(tri);
                }

                _dirty = false;
            }
            return _triangles;
        }
		
		// AddTessInfo() can be called if the derived class plans to tessalate its geometry.
		// t.Tesselate(poly) can be called to process the polygon for displaying.
		readonly List<TessInfo>	_tessInfos;
		/// <summary>
		/// Does not set _dirty; because _dirty starts true, infos added before the first GetTess
		/// are still picked up.
		/// </summary>
		protected void AddTessInfo(TessInfo t)
        {
            _tessInfos.Add(t);
		}
		
		// Setting the Location will move the polygon and rembember to call _dirty=true after the poly has been moved.
		public PointD Location {
			set {
				// Each TessInfo is shifted back by the old location and then by the new one. For
				// example, moving from (1,0,0) to (3,0,0) translates by (-1,0,0) and then (3,0,0),
				// a net +2 in X.
				foreach ( TessInfo tessInfo in _tessInfos )
				{
					tessInfo.Translate(-_location);
					tessInfo.Translate(value);
				}
				_location = value;
				// Forces GetTess to re-read the moved coordinates on the next draw.
				_dirty = true;
			}
			get{
				return _location;
			}
		}

	    private double _rotation = 0.0;
	    private double _roll;

		private double _scale = 1.0;
		/// <summary>
		/// Reading Scale returns the stored scale, so every read gives the same value.
		/// </summary>
		public double Scale {
			set {
				_scale = value;
			}
			get {
				return _scale;
			}
		}
		
		// Dirty remembers when the location has been moved, that way, the Tesselation only happens once.
		bool			_dirty = true;
		
	}

	public class TexturedPolygon : RenderObject
	{
		/// <summary>
		/// Tessellates the polygon once at construction. TextureID stays 0 until it is set, so
		/// Render draws the polygon untextured until then.
		/// </summary>
		public TexturedPolygon(Polygon poly, string texture)
		{
			TessInfo ti = new TessInfo();
			ti.Tesselate(poly);
			this.AddTessInfo (ti);
			this.Texture = texture;
		}
	}

    /// <summary>
    /// Global count of matrix pushes minus pops made through the two helpers; a negative count
    /// prints a message.
    /// </summary>
    public static class PushPopCount
    {
        private static int _pushPopCount;
        public static int PushPop 
        {
            get { return _pushPopCount; }
            set
            {
                _pushPopCount = value;
                if (_pushPopCount < 0)
                {
                    Console.WriteLine("Trouble.");
                }
            }
        }

        public static void DEBUG_PUSH_MATRIX()
        {
            GL.PushMatrix();
            PushPop++;
        }
        public static void DEBUG_POP_MATRIX()
        {
            GL.PopMatrix();
            PushPop--;
        }
    }

	public class RenderOpenGL
	{
		/// <summary>
		/// Holds an ARGB value that Line and DashedLine unpack with Color.FromArgb.
		/// </summary>
		public int PenColor 				{ get; set; }
		public int LineWidth 				{ get; set; }
		public List<RenderObject> RenderObjects { get; set; }

		public RenderOpenGL()
		{
			RenderObjects = new List<RenderObject>();
		}

        public Rect ViewPortRect { get; private set; }
	    public float[] View = new float[16];
	    public void RenderFrame()
	    {
            Render(RenderObjects);
	    }

	    /// <summary>
	    /// Draws each object inside its own pushed matrix, so one object's transform never leaks
	    /// into the next. Vertex array state is enabled once around the whole loop.
	    /// </summary>
	    public static void Render(List<RenderObject> renderObjects)
	    {
            GL.EnableClientState(All.VertexArray);

            foreach (RenderObject renderObject in renderObjects)
            {
                PushPopCount.DEBUG_PUSH_MATRIX();

			    // Perform translation
		        PointD leftCenter = -renderObject.Location;
		        PointD rightCenter = renderObject.Location;
				GL.Translate((float)rightCenter.X,
			                 (float)rightCenter.Y,
				             (float)rightCenter.Z);
			
			    GL.Rotate((float)renderObject.Rotation, 1.0f, 0.0f, 0.0f);
				// Perform our scaling
                var scale = (float)1.2;  // Default.
			    // A Scale equal to 1.0 (within Single.Epsilon) is drawn at 1.2; any other value is
			    // used as is. So Scale 1.0 draws at 1.2, while 0.5 draws at 0.5.
			    if (Math.Abs(renderObject.Scale - 1.0) > Single.Epsilon)
			    {
			        scale = (float)renderObject.Scale;
			    }

				GL.Scale(scale, scale, scale);
				
                // Perform translation
				GL.Translate((float)leftCenter.X, 
				             (float)leftCenter.Y, 
				             (float)leftCenter.Z);

                // Six texture coordinate pairs make two triangles covering the unit square; they
                // are only bound when the object has a non-zero TextureID.
                if (renderObject.TextureID != 0)
			    {			
	                float[] coords = new float[] {	0, 0,  
				                              	0, 1,
				                              	1, 1,
				                              	1, 1,
				                              	1, 0,
				                              	0, 0	};
					GL.Enable(All.Texture2D);
					GL.EnableClientState(All.TextureCoordArray);
					GL.BindTexture(All.Texture2D, renderObject.TextureID);
					GL.TexCoordPointer(2, All.Float, 0, coords);
				}
	
			    // Color channels and Alpha are mapped from 0..255 to 0..1.
			    GL.Color4(
			        renderObject.Color.R / 255.0f, 
			        renderObject.Color.G / 255.0f, 
			        renderObject.Color.B / 255.0f,
			        renderObject.Alpha / 255.0f);

                // Each cached array is drawn as triangles with Length/3 vertices, since every
                // vertex takes three floats.
                foreach (float[] tri in renderObject.GetTess())
			    {
			        GL.VertexPointer(3, All.Float, 0, tri);
			        GL.DrawArrays(All.Triangles, 0, tri.Length / 3);
			    }	
				
				// Texture state is turned off after every object, so the next object without a
				// TextureID draws untextured.
				GL.DisableClientState(All.TextureCoordArray);
			    GL.Disable(All.Texture2D);
                PushPopCount.DEBUG_POP_MATRIX();
            }
		    GL.DisableClientState(All.VertexArray);
	    }

        /// <summary>
        /// Draws one segment in PenColor and LineWidth. It enables and disables the vertex array
        /// itself, so it does not depend on Render's state.
        /// </summary>
        public void Line(PointD startPt, PointD endPt)
        {
            float[] linePoints = new float[]
			                     {
			                         (float)startPt.X, (float)startPt.Y, (float)startPt.Z,
			                         (float)endPt.X, (float)endPt.Y, (float)endPt.Z
			                     };
            Color linecolor = Color.FromArgb(PenColor);
            GL.Color4(linecolor.R / 255.0f,
                              linecolor.G / 255.0f,
                              linecolor.B / 255.0f,
                              linecolor.A / 255.0f);

            GL.LineWidth(LineWidth);
            GL.EnableClientState(All.VertexArray);

            GL.VertexPointer(3, All.Float, 0, linePoints);
            GL.DrawArrays(All.LineStrip, 0, 2);
            GL.DisableClientState(All.VertexArray);
        }


        /// <summary>
        /// Walks from start to end along the unit direction, adding a start/end point pair per dash
        /// and then skipping a gap of one dash length. The last dash is clipped at the end point.
        /// For example, with length 8 and dashLen 3 the dashes run 0–3 and 6–8.
        /// </summary>
        public void DashedLine(PointD startPt, PointD endPt, float dashLen)
        {
            var dashListSet = new List<PointD>();
            // Dash the corner to corner lines
            var vector = endPt.Subtract(startPt).Normalize();
            var magnitude = (float)startPt.Distance(endPt);
            float accumLength = 0;
            var new_start = new PointD(startPt.X, startPt.Y, startPt.Z); ;

            while (accumLength < magnitude)
            {
                dashListSet.Add(new_start);
                float tmpDashLen = dashLen;
                PointD startPtSubDash = vector.Multiply(tmpDashLen);
                PointD new_end = new_start.Add(startPtSubDash);

                float tempTotalLength = accumLength;
                // accumLength grows twice per pass, once for the dash and once for the gap after
                // it.
                accumLength += tmpDashLen;
                if (accumLength > magnitude)
                {
                    tmpDashLen = magnitude - tempTotalLength;
                    startPtSubDash = vector.Multiply(tmpDashLen);
                    new_end = new_start.Add(startPtSubDash);
                }

                dashListSet.Add(new_end);
                // past it by another dash length
                new_start = new_end.Add(startPtSubDash); ;
                accumLength += tmpDashLen;
            }

            // Points are flattened to xyz floats and drawn as GL Lines, so each consecutive pair
            // of points forms one dash.
            float[] dashes = new float[dashListSet.Count*3];
            int idx = 0;
            for (int j = 0; j < dashListSet.Count; j++)
            {
                dashes[idx++] = (float)dashListSet[j].X;
                dashes[idx++] = (float)dashListSet[j].Y;
                dashes[idx++] = (float)dashListSet[j].Z;
            }


            Color linecolor = Color.FromArgb(PenColor);
            GL.Color4(linecolor.R / 255.0f,
                              linecolor.G / 255.0f,
                              linecolor.B / 255.0f,
                              linecolor.A / 255.0f);

            GL.LineWidth(LineWidth);
            GL.EnableClientState(All.VertexArray);

            GL.VertexPointer(3, All.Float, 0, dashes);
            GL.DrawArrays(All.Lines, 0, dashListSet.Count);
            GL.DisableClientState(All.VertexArray);
            // Reads and so clears any pending GL error flag; the value is discarded.
            GL.GetError();
        }

        /// <summary>
        /// Sets depth testing with LEQUAL against a cleared depth of 1.0, clockwise front faces,
        /// and standard alpha blending (source alpha, one minus source alpha).
        /// </summary>
        public void Initialize(int screenWidth, int screenHeight)
        {
            GL.ClearDepth(1.0f);

            GL.Enable(All.DepthTest);
            GL.DepthFunc(All.Lequal);

            GL.Hint(All.PerspectiveCorrectionHint, All.Nicest);

            GL.FrontFace(All.Cw);


            GL.Enable(All.Blend);
            GL.BlendFunc(All.SrcAlpha, All.OneMinusSrcAlpha);
        }

        /// <summary>
        /// Builds a look-at matrix with Mat4 and copies its three axis columns and translation
        /// column into a column-major 4x4, with 0 under each axis and 1 under the translation. This
        /// replaces the modelview matrix, so it must run before Render pushes per-object
        /// transforms.
        /// </summary>
        public void LookAt(double eyex, double eyey, double eyez, double centerx, double centery, double centerz, double upx, double upy, double upz)
        {
            PointD center = new PointD(centerx, centery, centerz);
            PointD eye = new PointD(eyex, eyey, eyez);
            PointD up = new PointD(upx, upy, upz);

            Mat4 lookat = new Mat4();
            lookat.SetLookAt(eye, center, up);

            PointD x, y, z, w;
            lookat.Get3x4Col(out x, out y, out z, out w);
            float[] man = new float[]	{	(float)x.X,(float)x.Y,(float)x.Z, 0,
							                (float)y.X,(float)y.Y,(float)y.Z, 0,
							                (float)z.X,(float)z.Y,(float)z.Z, 0,
							                (float)w.X,(float)w.Y,(float)w.Z, 1	};
                  
			GL.MatrixMode(All.Modelview);
            GL.LoadIdentity();
			GL.MultMatrix(man);
        }

        public void Perspective(double field, double aspect, double nearPl, double farPl)
        {
			// field is in degrees and field/360·π is half of it in radians; the near-plane
			// half-height is the sine of that times nearPl. For example, field 90 and near 1 give
			// fH ≈ 0.707, and aspect 1.5 then gives fW ≈ 1.06.
			float fH = (float)Math.Sin((float)field / 360.0f * (float)Math.PI) * (float)nearPl;
			float fW = (float)aspect * fH;
			
			// Replaces the projection matrix rather than multiplying onto it.
			GL.MatrixMode(All.Projection);
			GL.LoadIdentity();
			GL.Frustum(-fW, fW, -fH, fH, (float)nearPl, (float)farPl);
        }

        public void ViewPort(ref Rect newRect)
        {
            // Stores a copy of the rect and applies it as the GL viewport, truncating each value
            // to an int.
            ViewPortRect = new Rect(newRect.X, newRect.Y, newRect.Width, newRect.Height);
            GL.Viewport((int)ViewPortRect.X, (int)ViewPortRect.Y, (int)ViewPortRect.Width, (int)ViewPortRect.Height);
        }

	}
	
	/// <summary>
	/// State machine for corner capture. It starts at wall 1, corner 1; AddCorner moves Corner1 to
	/// Corner2, and from Corner2 advances to the next wall at Corner1. Every change calls
	/// StateChanged.
	/// </summary>
	public class CornerManager
	{
		// Keeps track of wall lengths
		public int WallCounter { get; private set; }
        public CornerIndicator CurrentState { get; set; }

        public string Message
        {
            get
            {
                // Any state other than Corner1 yields the second-corner text.
                switch (CurrentState)
                {
                    case CornerIndicator.Corner1: return RS.FIRST_CORNER(WallCounter);
                    default: return RS.SECOND_CORNER(WallCounter);
                }
            }
        }

		public CornerManager()
		{
			Clear();
		}
		
		/// <summary>
		/// A public delegate field that is null-checked before each call. The constructor's Clear
		/// runs before any handler can be attached, so that first notification goes unseen.
		/// </summary>
		public Action StateChanged;
		
		public void AddCorner()
		{
			if (CurrentState == CornerIndicator.Corner1)
			{
				CurrentState = CornerIndicator.Corner2;
				CallStateChanged();
				return;
			}
			
			WallCounter++;
			
			CurrentState = CornerIndicator.Corner1;
			CallStateChanged();
		}

        public void Clear()
        {
            CurrentState = CornerIndicator.Corner1;
            WallCounter = 1;
            CallStateChanged();
        }
		
		public void UndoWall()
		{
			// Does nothing at the very first step. Otherwise it steps back one wall and returns to
			// Corner1, so wall 3 corner 2 becomes wall 2 corner 1.
			if (WallCounter == 1 && CurrentState == CornerIndicator.Corner1)
				return;
			
			WallCounter--;
			CurrentState = CornerIndicator.Corner1;
			CallStateChanged();
		}
		
		public void CallStateChanged()
		{
			if (StateChanged != null)
				this.StateChanged();
		}
	}

    public class PostProcessor
    {
        public enum RotationDirection
        {
            CW,
            CCW,
        }

        /// <summary>
        /// Converts both yaws to degrees and wraps their difference into [-180, 180]; the sign
        /// picks the direction and the magnitude is returned in radians. For example, 170° to -170°
        /// gives -340, wrapped to +20, so the result is CW with 20° in radians. A zero difference
        /// counts as CW.
        /// </summary>
        public static double YawDirection(double source, double target, out RotationDirection direction)
		{
			source = source * 180.0 / Math.PI;
			target = target * 180.0 / Math.PI;
            var angDiff = target - source;
            if (angDiff > 180.0)
                angDiff -= 360.0;
            else if (angDiff < -180.0)
                angDiff += 360.0;
            direction = angDiff < 0 ? RotationDirection.CCW : RotationDirection.CW;
			return Math.Abs(angDiff) * Math.PI / 180.0;
		}
    }

    public static class CornersToWalls
	{
		/// <summary>
		/// Fewer than two corners yields null. The sweep between the first two corners picks the
		/// first wall's direction: -X for CCW, +X for CW.
		/// </summary>
		public static List<PPWall> Process(List<Corner> corners)
		{
			var cc = corners.Count;
			if (cc < 2)
			    return null;

            var walls = new List<PPWall>();
		    PostProcessor.RotationDirection angleDirection;
		    PostProcessor.YawDirection(corners[0].Yaw, corners[1].Yaw, out angleDirection);
		    PointD startVector = angleDirection == PostProcessor.RotationDirection.CCW
					? new PointD(-1, 0, 0)
					: new PointD(1, 0, 0);
		    // With two or three corners only lengths and the start vector are filled; C0, C1 and
		    // UserPosition stay unset, and a third corner is ignored.
		    if (cc < 4)
		    {
		        for (int i = 0; i < cc; i += 2)
		        {
		            if (i + 1 < cc)
		            {
		                var wall = new PPWall();
		                wall.WallLengthFromSAS = DistanceBetweenCorners(corners, i, i + 1);
		                wall.WallVector = startVector;
		                walls.Add(wall);
		            }
		        }
		        return walls;
		    }
			
		    // Corners are taken in pairs (0,1), (2,3) and so on; an odd trailing corner forms no
		    // wall.
		    for (var i = 0; i < cc; i += 2)
		    {
		        var c0 = corners[i];
		        if (i + 1 < cc)
		        {
		            var c1 = corners[i + 1];
		            var wall = new PPWall();
		            wall.WallLengthFromSAS = DistanceBetweenCorners(corners, i, i + 1);
		            wall.C0 = new PPCorner { UserOrientation = new PointD(Math.Cos(c0.Yaw), Math.Sin(c0.Yaw), 0), MeasuredDistance = c0.MeasuredDistance };
		            wall.C1 = new PPCorner { UserOrientation = new PointD(Math.Cos(c1.Yaw), Math.Sin(c1.Yaw), 0), MeasuredDistance = c1.MeasuredDistance };

		            if (walls.Count == 0)
		            {
		                wall.WallVector = startVector;
		                wall.UserPosition = new PointD();
		            }
		            else
		            {
						// A later wall's direction is the previous direction turned by the
						// previous AngleToNextWall. Its user position is found by walking from the
						// previous user position to that wall's second corner, then back along
						// this wall's first corner orientation. This makes the two shared corners
						// coincide.
						var priorWall = walls[walls.Count - 1];
						var turn = Angle.ToTurnRadians(priorWall.AngleToNextWall);
						wall.WallVector = priorWall.WallVector.RotateXY(turn);
		                var c0Pos = priorWall.UserPosition;
		                var c1UserPos = c0Pos.Add(priorWall.C1.UserOrientation.Multiply(priorWall.C1.MeasuredDistance));
		                var negC0 = -wall.C0.UserOrientation;
		                var negC0Usr = negC0.Multiply(wall.C0.MeasuredDistance);
		                wall.UserPosition = c1UserPos.Add(negC0Usr);
                    }

		            
                    // Only when a full next pair exists; the last wall keeps AngleToNextWall at 0.
                    if (i + 2 < cc && i + 3 < cc) // Not last wall, get angle to next wall.
		            {
		                var c2 = corners[i + 2];
		                var c3 = corners[i + 3];
		                var dist0 = wall.WallLengthFromSAS;
		                var dist1 = DistanceBetweenCorners(corners, i + 2, i + 3);
		                var yaw0 = YawDifference(c0.Yaw, c1.Yaw);
		                var yaw1 = YawDifference(c2.Yaw, c3.Yaw);
		                double left0, right0;
		                // Solves each wall's user/corner/corner triangle. The far-side angle of
		                // this wall plus the near-side angle of the next gives the corner angle,
		                // from which the user's yaw change between the two pairs is removed.
		                Angles(c0.MeasuredDistance, c1.MeasuredDistance, dist0, yaw0, out left0, out right0);
		                double left1, right1;
		                Angles(c2.MeasuredDistance, c3.MeasuredDistance, dist1, yaw1, out left1, out right1);
		                right0 = right0*180.0/Math.PI;
		                left1 = left1*180.0/Math.PI;
                        var wallAngle = right0 + left1;
                        var yawChange = YawChange(c1.Yaw, c2.Yaw, angleDirection) * 180.0 / Math.PI;
		                wallAngle -= yawChange;
		                // Above 180, 180 is subtracted and the result is made negative. Values
		                // within 30° of 90 snap to -90, e.g. 265 → 85 → -90. Others round to a
		                // multiple of 22.5 with at least one step from 10° up, e.g. 200 → 20 →
		                // -22.5.
		                if (wallAngle > 180)
		                {
		                    wallAngle -= 180.0;
							if (Math.Abs(90.0 - Math.Abs(wallAngle)) < 30.0)
								wallAngle = -90.0;
							else
							{
								var sAngle = (int)Math.Round(wallAngle/22.5);
								sAngle = sAngle == 0 && wallAngle >= 10.0 ? 1 : sAngle;
								wallAngle = -(sAngle*22.5);
							}
		                } 
		                else
		                {
							// Values over 112.5 are mirrored (150 → 30 → 22.5). Values within 30°
							// of 90 snap to 90, e.g. 100 → 90. Values under 10° can round to 0,
							// e.g. 8 → 0.
							if (wallAngle > 112.5)
								wallAngle = 180.0 - wallAngle;

							if (Math.Abs(90.0 - Math.Abs(wallAngle)) < 30.0)
								wallAngle = 90.0;
							else
							{
								var sAngle = (int)Math.Round(wallAngle/22.5);
								sAngle = sAngle == 0 && wallAngle >= 10.0 ? 1 : sAngle;
								wallAngle = sAngle*22.5;
							}
		                }

		                // CW capture flips the sign. The result is converted to radians and the
		                // second corner's AdjustmentAngle is added.
		                if (angleDirection == PostProcessor.RotationDirection.CW)
							wallAngle *= -1.0;

		                wall.AngleToNextWall = wallAngle * Math.PI / 180.0 + corners[i + 1].AdjustmentAngle;
					}

		            walls.Add(wall);
		        }
		    }

		    return walls;
		}

		/// <summary>
		/// Builds unit vectors for both yaws, negates them, and measures the XY angle between them
		/// in the given direction. A result of 3π/2 or more has 2π subtracted, so 350° comes back
		/// as -10° in radians.
		/// </summary>
		public static double YawChange(double c1Yaw, double c2Yaw, PostProcessor.RotationDirection dir)
		{
            var Yaw1Dir = new PointD(Math.Cos(c1Yaw), Math.Sin(c1Yaw), 0);
            var Yaw2Dir = new PointD(Math.Cos(c2Yaw), Math.Sin(c2Yaw), 0);

            double cosAngle = 0.0;
		    var yaw1 = -Yaw1Dir.Normalize();
		    var yaw2 = -Yaw2Dir.Normalize();
		    var angle = yaw1.AngleBetweenXY(yaw2, dir == PostProcessor.RotationDirection.CW);
			if (angle >= 3 * Math.PI / 2)
                cosAngle = angle - 2 * Math.PI;
            else
                cosAngle = angle;
		    return cosAngle;
		}

        /// <summary>
        /// Treats dist0 and dist1 as sides from the user with included angle yaw, and length as the
        /// wall. The law of cosines finds the angle opposite the shorter side, and the third angle
        /// is π minus the other two. left is always the angle at corner 0 and right the angle at
        /// corner 1. Sides that cannot form a triangle make Math.Acos return NaN.
        /// </summary>
        public static void Angles(double dist0, double dist1, double length, double yaw, out double left, out double right)
        {
            double len0 = dist0, len1 = dist1, length1 = length, _yaw = yaw, rightVal = 0.0;
            if (len0 < len1)
            {
                rightVal = Math.Acos(((len1 * len1) + (length1 * length1) - (len0 * len0)) / (2 * len1 * length1));
            }
            else
            {
                rightVal = Math.Acos(((len0 * len0) + (length1 * length1) - (len1 * len1)) / (2 * len0 * length1));
            }
            var leftVal = Math.PI - _yaw - rightVal;
            left = len0 < len1 ? leftVal : rightVal;
            right = len0 < len1 ? rightVal : leftVal;
        }

        public static double YawDifference(double yaw0, double yaw1)
        {
            yaw0 = yaw0 * 180.0 / Math.PI;
            yaw1 = yaw1 * 180.0 / Math.PI;

            double result = 0.0;
            // Same-sign yaws take the plain difference. Mixed signs move the negative yaw up by
            // 360 and keep the smaller of the two arcs. For example, -170° and 170° give inside 20
            // and outside 340, so the result is 20° in radians.
            if ((yaw0 > 0.0 && yaw1 > 0.0) || (yaw0 < 0.0 && yaw1 < 0.0))
            {
                result = Math.Abs(yaw0 - yaw1);
            }
            else if (yaw0 < 0.0 && yaw1 > 0.0)
            {
                var temp = 360.0 + yaw0;
                var inside = temp - yaw1;
                var outside = yaw1 + (360.0 - temp);
                result = inside < outside ? inside : outside;
            }
            else
            {
                var temp = 360.0 + yaw1;
                var inside = temp - yaw0;
                var outside = yaw0 + (360.0 - temp);
                result = inside < outside ? inside : outside;
            }


            return result * Math.PI / 180.0;
        }

        /// <summary>
        /// An empty list gives 0. An index at or past the count wraps modulo the count, so index cc
        /// refers to corner 0.
        /// </summary>
        public static double DistanceBetweenCorners(List<Corner> dc, int idx0, int idx1)
        {
            int cc = dc.Count;
            if (cc == 0)
                return 0.0;

            idx0 = idx0 >= cc ? idx0 % cc : idx0;
            idx1 = idx1 >= cc ? idx1 % cc : idx1;

            var c0 = dc[idx0];
            var c1 = dc[idx1];
            return DistanceBetween(c0.Yaw, c0.MeasuredDistance, c1.Yaw, c1.MeasuredDistance);
        }

        /// <summary>
        /// Law of cosines for the distance between two corners seen from the user. For example,
        /// distances 3 and 4 at 90° apart give 5.
        /// </summary>
        public static double DistanceBetween(double yaw0, double distance0, double yaw1, double distance1)
        {
            var angleBetween = Math.Abs(YawDifference(yaw0, yaw1));
            double dist = distance0;
            double d2 = distance1;
            return Math.Sqrt((dist * dist) + (d2 * d2) - 2.0 * dist * d2 * Math.Cos(angleBetween));
        }
	}
}
