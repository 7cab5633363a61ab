using System;

using static Sketch.Sys.Primitive;

namespace Sketch.Sys {
	/// <summary>
	/// A Primitve 3d shape, with an affine transformation, creted after inputting it to the renderer
	/// </summary>
	public class Primitive3d : IComparable<Primitive3d> {
		/// <summary>
		/// Orders by sampleZ descending, so the fast sort puts the largest sampleZ first and paints
		/// it first.
		/// </summary>
		public long ObjectId;
		public PrimitiveType type;
		public int PenColor = SysCore.STDCOLOR_BLACK;
		public int FillColor = SysCore.STDCOLOR_WHITE;
		public int FillAlpha = 255;
		public float PenWidth = 1.0f;
		public RenderFillStyle FillStyle = RenderFillStyle.RFS_SOLID;
		public RenderLineStyle LineStyle;
		public RenderFillType RenderFillType;
		public RenderLineCap LineCapStyle;
		public RenderDashCap DashCapStyle;
		public BoxedImage textureimage;

		public PointD[] points;

		public double sampleZ;
		public PointD normal;
		public BoundingCube bound;

		public Primitive3d() { }

		/// <summary>
		/// Copies id, type, style and texture and takes the new points. sampleZ, normal and bound
		/// keep their defaults.
		/// </summary>
		public Primitive3d(Primitive3d p, PointD[] pointsin) {
			this.ObjectId = p.ObjectId;
			this.type = p.type;
			PenColor = p.PenColor;
			FillColor = p.FillColor;
			FillAlpha = p.FillAlpha;
			PenWidth = p.PenWidth;
			FillStyle = p.FillStyle;
			LineStyle = p.LineStyle;
			RenderFillType = p.RenderFillType;
			LineCapStyle = p.LineCapStyle;
			DashCapStyle = p.DashCapStyle;
			this.points = pointsin;
			textureimage = p.textureimage;
		}

		/// <summary>
		/// The copy that Render3dTo2d makes after projecting the points (pointsin): for the fast
		/// sort it takes the mean Z of the points as sampleZ, for the full sort their bounds and
		/// plane normal. With a light direction (shadeLight, in world space) a polygon's fill
		/// colour is scaled by how squarely its original face meets the light: |normal . light|.
		/// </summary>
		public Primitive3d(Primitive3d p, PointD[] pointsin, bool fast, bool slow, bool sort, PointD? shadeLight)
			: this(p, pointsin) {
			if (fast && pointsin.Length > 0) {
				double z = 0;
				foreach (PointD pt in pointsin)
					z += pt.Z;
				sampleZ = z / pointsin.Length;
			}
			if (slow || sort) {
				bound = BoundingCube.Empty;
				foreach (PointD pt in pointsin)
					bound = bound + pt;
				normal = pointsin.Length >= 3 ? new Polygon(pointsin).GetSurfaceNormal() : PointD.Origin;
			}
			if (shadeLight.HasValue && type == PrimitiveType.Polygon && p.points.Length >= 3) {
				PointD worldNormal = new Polygon(p.points).GetSurfaceNormal().Normalize();
				FillColor = Color.GetScaledAndClamped(FillColor, Math.Abs(worldNormal.DotProduct(shadeLight.Value)));
			}
		}

		public override string ToString() {
			return type + " " + RenderFillType + " " + FillColor + " " + PenColor + " " + normal;
		}

		#region IComparable<Primitive3d> Members

		// Used by the sorted insertion of the fast sort
		int IComparable<Primitive3d>.CompareTo(Primitive3d other) {
			if (other == null)
				return 1;
			// The comparison is reversed so a larger sampleZ sorts earlier. Null sorts before any
			// instance.
			return other.sampleZ.CompareTo(this.sampleZ);
		}

		#endregion

		private static readonly PointD lessdir = new PointD(0, 0, -1); // look down -z
	}
}
