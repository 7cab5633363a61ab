namespace Sketch.Sys {
	// A gdi type primitive to be drawn last and over everything as required
	public class Primitive {
		/// <summary>
		/// Render3dTo2d only ever records Line, LineStrip and Polygon kinds, and only those three
		/// are drawn by its flush.
		/// </summary>
		public enum PrimitiveType {
			None,
			Text,
			Line,
			LineStrip,
			Polygon,
			Arc,
			Ellipse,
			Curve,
			Image,
			NamedImage,
			ImagePolygon,
			Path,
			Lock,
			Angle,
			TexturedQuad
		}

		public long ObjectId;
		public string FontName = "Arial";
		public float FontSize = 6;
		public string Text = "";
		public RenderFontStyle TextStyle;
		/// <summary>
		/// RenderBase2d.Text has already moved Point to where left-justified text starts, so the
		/// text is replayed (Render2dTo3d) left-justified.
		/// </summary>
		public SK_TEXT_JUSTIFY TextJustify = SK_TEXT_JUSTIFY.SK_TEXT_LEFT;
		public string ImageName = "";
		public int PenColor = SysCore.STDCOLOR_BLACK;
		public int FillColor = SysCore.STDCOLOR_WHITE;
		public int FillAlpha = 255;
		public float PenWidth = 1.0f;
		public RenderFillStyle FillStyle = RenderFillStyle.RFS_SOLID;
		public RenderLineStyle LineStyle;
		public RenderFillType RenderFillType;
		public RenderLineCap LineCapStyle;
		public RenderDashCap DashCapStyle;
		public PointD Point;
		public int Width;
		public int Height;
		public double Scale;
		public double Angle;
		public bool Project = true;
		/// <summary>
		/// Transform and Path start as fresh instances rather than null, so a new primitive can use
		/// them before anything is assigned.
		/// </summary>
		public Mat4.Mat2x3 Transform = new Mat4.Mat2x3();
		public BoxedImage Image;
		public PathInfo Path = new PathInfo();
		public PointD[] _quadpoints;
		public PrimitiveType TypeID;
		/// <summary>A Lock primitive shows the open lock when set.</summary>
		public bool IsLockOpen;
		public int ZOrder;

		public Primitive(PrimitiveType type) {
			TypeID = type;
		}
	}
}
