using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Sketch.Sys {
	/// <summary>
	/// Renders 3d primitives by projecting them onto a 2d render engine
	/// </summary>
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	[Serializable]
	public class Render3dTo2d : RenderBase3d {
		/// <summary>
		/// Draw calls only record primitives in _prims. Finish transforms them, orders them into
		/// _primready, draws them through _engine2d and empties both lists.
		/// </summary>
		protected RenderBase2d _engine2d = new DummyRenderBase2d();

		/// <summary>The 2D engine the projected primitives are drawn through.</summary>
		public void SetRender2d(RenderBase2d engine2d) {
			_engine2d = engine2d;
		}
		readonly List<Primitive3d> _prims = new List<Primitive3d>();
		readonly List<Primitive3d> _primready = new List<Primitive3d>();
		protected bool _doclear;

		public bool _shade = true;

		protected Mat4 _view;

		/// <summary>
		/// A matrix set through ViewPort takes precedence over the base view matrix.
		/// </summary>
		public override Mat4 GetViewMatrix() {
			if (_view != null) {
				return _view;
			}
			
			// If we don't have a view matrix then use the base version
			return base.GetViewMatrix();
		}

		private void FlushReadyPrimsTo2d() {
			// Set2dProps applies the primitive's own style first. Each case then replaces the pen
			// alpha with the fill alpha stored in the primitive.
			foreach (Primitive3d p in _primready) {
				Set2dProps(p);
				switch (p.type) {
					case Primitive.PrimitiveType.Line:
						_engine2d.SetPenColor(SysCore.MakeArgbWithNewAlpha(p.FillAlpha, p.PenColor));
						_engine2d.SetLineWidth(p.PenWidth);
						_engine2d.Line(p.points[0], p.points[1]);
						break;
					case Primitive.PrimitiveType.LineStrip:
						// The 2d LineStrip takes flat x, y, z triples, so 3 points become 9
						// doubles.
						var vec = new double[p.points.Length * 3];
						for (var i = 0; i < p.points.Length; i++) {
							vec[i * 3] = p.points[i].X;
							vec[i * 3 + 1] = p.points[i].Y;
							vec[i * 3 + 2] = p.points[i].Z;
						}

						_engine2d.SetPenColor(SysCore.MakeArgbWithNewAlpha(p.FillAlpha, p.PenColor));
						_engine2d.SetLineWidth(p.PenWidth);
						_engine2d.LineStrip(vec);
						break;
					case Primitive.PrimitiveType.Polygon:
						var poly = new Polygon((IList<PointD>)p.points);
						_engine2d.SetFillStyle(p.FillStyle);
						_engine2d.SetFillColor(p.FillColor);
						_engine2d.SetPenColor(SysCore.MakeArgbWithNewAlpha(p.FillAlpha, p.PenColor));
						_engine2d.SetLineWidth(p.PenWidth);
						_engine2d.SetFillAlpha(p.FillAlpha);
						if (p.textureimage != null) {
							_engine2d.TexturedQuad3dTo2d(p.textureimage, poly);
						} else {
							_engine2d.Polygon(poly, p.RenderFillType);
						}

						break;
					default:
						return;
				}
			}
		}

		private void Set2dProps(Primitive3d p) {
			_engine2d.SetPenColor(p.PenColor);
			_engine2d.SetFillColor(p.FillColor);
			_engine2d.SetFillAlpha(p.FillAlpha);
			_engine2d.SetLineWidth(p.PenWidth);
			_engine2d.SetFillStyle(p.FillStyle);
			_engine2d.SetLineStyle(p.LineStyle);
			_engine2d.SetLineCap(p.LineCapStyle);
			_engine2d.SetDashCap(p.DashCapStyle);
		}

		/// <summary>
		/// Do Affine transformation of 3d
		/// </summary>
		void ProcessPrimitives() {
			// Flags to calculate sort here
			bool Fast = _detail > 0.1f && _detail <= 0.25f;
			// Detail up to 0.1 keeps call order. Above 0.1 up to 0.25 sorts by sampleZ, and above
			// 0.25 runs the pairwise sort. For example, 0.2 picks the fast sort.
			bool Slow = _detail > 0.25f;
			bool Sort = _detail > 0.25f;
			PointD? shadeLight = null;
			if (_shade) {
				// Light shading comes from the non rotated eye position
				PointD worldPt = new PointD((_vpRect.Left + _vpRect.Right) / 2, (_vpRect.Bottom + _vpRect.Top) / 2, 0);
				// Unprojecting the viewport centre onto the near (0) and far (1) planes gives two
				// points on the eye ray. Their normalized difference is the light direction.
				PointD shadeLoc3d = UnProject(worldPt, 0);
				PointD shadeLoc2d = UnProject(worldPt, 1);
				shadeLight = PointD.NormalizedVector(shadeLoc2d, shadeLoc3d);
			}

			// Uses the same view * projection * model order as ProjectVector in Render3dTo2dOrtho.
			Mat4 transform = GetViewMatrix()*_projection*_model;
			List<Primitive3d> temp = new List<Primitive3d>(_prims.Count);

			foreach (Primitive3d p in _prims) {
				PointD[] pTrans = TransformSimple(p.points, transform);
				// A primitive with no points, or with any vertex at w <= 0, is dropped whole
				// rather than clipped.
				if (pTrans != null) // Some out of bounds
				{
					Primitive3d pnew = new Primitive3d(p, pTrans, Fast, Slow, Sort, shadeLight);
					temp.Add(pnew);
				}
			}

			// If full depth sort is not selected then use a simple depth sort of polygons only
			if (Sort && Slow) {
				Primitive3dSorterSimple.GetSortedPaintersAlgorythm(temp, _primready, false);
			}else if (Fast) {
				Primitive3dSorterSimple.GetSortedPaintersAlgorythm(temp, _primready, true);
			} else {
				_primready.AddRange(temp);	
			}
		}

		static PointD[] TransformSimple(PointD[] world, Mat4 transform) {
			if (world == null || world.Length < 1) {
				return null;
			}
			PointD[] clip = new PointD[world.Length];
			for (int i = 0; i < clip.Length; i++) {
				if (!TransformSimple(world[i], out clip[i], transform)) {
					return null; // error out
				}
			}

			return clip;
		}

		static bool TransformSimple(PointD worldPt, out PointD Tpt, Mat4 transform) {
			PointD tvec;
			double w;
			transform.TransformAffine(worldPt, 1.0, out tvec, out w);
			// The division happens before the check. A zero w gives infinite coordinates, but the
			// false return makes the caller discard them.
			double winv = 1 / w;
			Tpt = tvec * winv;
			return w > 0; 
		}

		void ClearLists() {
			_prims.Clear();
			_primready.Clear();
		}

		Primitive3d GetPrim3dProps(Primitive.PrimitiveType typein) {
			return new Primitive3d
			{
				type = typein,
				FillAlpha = _fillAlpha,
				FillColor = _fillColor,
				PenColor = _penColor,
				PenWidth = (float)_lineWidthPts,
				LineStyle = _lineStyle
			};
		}

		private void PolygonByCoords(TessInfo tess, RenderFillType type) {
			// RenderFillType 0 draws nothing.
			if (tess == null || type == 0) {
				return;
			}

			List<double> vertices = tess.GetCoords();
			// Coordinates come as x, y, z triples, and a trailing partial triple is ignored.
			PointD[] pts = new PointD[vertices.Count / 3]; // X Y Z
			// Convert double [] to the correct format
			for (int i = 0; i < pts.Length; i++) {
				pts[i] = new PointD(vertices[i * 3], vertices[i * 3 + 1], vertices[i * 3 + 2]);
			}

			if (type == RenderFillType.RFT_FILL || type == RenderFillType.RFT_BOTH) {
				// Consecutive vertex triples are filled as triangles, so the vertex count is
				// expected to be a multiple of three.
				for (int i = 0; i < pts.Length; i += 3) {
					GeomD poly = new GeomD(3);
					poly.AddPoint(pts[i]);
					poly.AddPoint(pts[i + 1]);
					poly.AddPoint(pts[i + 2]);
					// Need to call the 'this' version otherwise we'll end up with triangles 
					// and produce erroneous edges
					this.Polygon(poly, RenderFillType.RFT_FILL);
				}
			}

			// Polygon outline - will always draw the outline true to the original polygons 
			// This stops criss cross lines appearing in the polygon edges as they are 
			// tessellated into triangles
			if (type == RenderFillType.RFT_OUTLINE || type == RenderFillType.RFT_BOTH) {
				if (tess._originalpolys != null) {
					// Faster under normal circumstances can override as it only draws outlines for the 
					// loops of the polygon
					foreach (Polygon poly in tess._originalpolys) {
						this.Polygon(poly, RenderFillType.RFT_OUTLINE);
					}
				} else {
					List<bool> edgeflags = tess.GetEdgeFlags();
					// The last flag marks the closing edge from the last vertex back to the first.
					int linestoend = edgeflags.Count - 1;
					// Draw all edges
					for (int i = 0; i < linestoend; i++) {
						if (edgeflags[i]) // All coordinates so select what we use 	
						{
							Line(pts[i], pts[i + 1]);
						}
					}

					if (edgeflags[linestoend]) {
						Line(pts[linestoend], pts[0]);
					}
				}
			}
		}

		/// <summary>
		/// Return the view matrix form the the global extents
		/// </summary>
		/// <returns></returns>
		private Mat4 GetViewMatrixInvertY() {
			Mat4 viewport = new Mat4();
			// The Y pair is passed high then low, the reverse of the X pair, which inverts Y.
			viewport.SetViewPort(_vpRect.X, _vpRect.X + _vpRect.Width, _vpRect.Y + _vpRect.Height, _vpRect.Y);
			return viewport;
		}

		private PointD ViewPortToNDCInvertY(PointD winPoint) {
			GetViewMatrixInvertY().Inverse4x4(out Mat4 minv);
			return minv.Transform(winPoint);
		}

		bool _invertYUnProject=false;

		#region MODEL_VIEW_PROJECTION

		public void LookAt(Mat4 look) {
			_model = look;
		}

		public void Projection(Mat4 proj) {
			_projection = proj;
		}

		public void ViewPort(Mat4 vi) {
			_view = vi;
		}

		/// <summary>
		/// Convert 2d window to 3d object point
		/// </summary>
		/// <param name="winPoint"> Client window coords with origin top left</param>
		/// <param name="winz">0 for near clipping plane, 1 for far</param>
		/// <returns></returns>
		public override PointD UnProject(PointD winPoint, double winz) {
			PointD it;
			if (_invertYUnProject) {
				PointD ndcIn = winPoint.SetZ(winz);
				PointD ndcOut = ViewPortToNDCInvertY(ndcIn);
				UnProjectToWorld(ndcOut, out it);
			} else {
				it = base.UnProject(winPoint, winz);
			}
			
			return it; // tobject3dSpace

		}

		#endregion

		#region RENDER_VIRTUALS
		public override void Clear(int clearColor) {
			base.Clear(clearColor);
			// The clear is deferred to Finish, where it runs on the 2d engine after its viewport
			// is set.
			_doclear = true;
		}

		public override void Line(PointD end1, PointD end2) {
			Primitive3d prim = GetPrim3dProps(Primitive.PrimitiveType.Line);
			prim.points = new PointD[] {end1, end2};
			_prims.Add(prim);
		}

		public override void LineStrip(double[] ends3iv) {
			if (ends3iv == null)
				return;
			// Integer division drops a trailing partial triple. Fewer than two points draw
			// nothing, and seven values give two points.
			int count = ends3iv.Length / 3;
			if (count < 2)
				return;
			PointD[] vertices = new PointD[count];
			for (int i = 0; i < count; i++) {
				int off = 3 * i;
				vertices[i] = new PointD(ends3iv[off], ends3iv[off + 1], ends3iv[off + 2]);
			}

			Primitive3d prim = GetPrim3dProps(Primitive.PrimitiveType.LineStrip);
			prim.points = vertices;
			_prims.Add(prim);
		}

		/// <summary>
		/// Polygon draw either from the actual polygon provided or tessellated verices
		/// </summary>
		/// <param name="tess"></param>
		/// <param name="type"></param>
		public override void Polygon(TessInfo tess, RenderFillType type) {
			// A single original loop is drawn as one polygon. Otherwise the tessellated triangles
			// are drawn.
			if (tess._originalpolys == null || tess._originalpolys.Count != 1) {
				PolygonByCoords(tess, type);
			} else {
				this.Polygon(tess._originalpolys[0], type);
			}
		}

		public override void Polygon(GeomD geomD, PointD normal, RenderFillType type) {
			int count = geomD.Count;
			// Fewer than three vertices are ignored.
			if (count < 3)
				return;
			PointD[] vertices = new PointD[count];
			for (int i = 0; i < count; i++) {
				vertices[i] = geomD[i];
			}

			Primitive3d prim = GetPrim3dProps(Primitive.PrimitiveType.Polygon);
			prim.RenderFillType = type;
			prim.points = vertices;
			_prims.Add(prim);
		}

		public override void Text(string text, PointD point3i, out double width, out double height, SK_TEXT_JUSTIFY justify) {
			// Text is not rendered here, and the reported size is always zero.
			width = height = 0;
		}

		/// <summary>
		/// Texture coordinates and ID are ignored, and the shape is filled plainly.
		/// </summary>
		public override void TexturedPolygon(TessInfo tess, double[] texCoords3dv, int textureID) {
			// Simulated with a plain filled polygon
			this.Polygon(tess, RenderFillType.RFT_FILL);
		}

		public override void DrawQuad(PointD p1, PointD p2, PointD p3, PointD p4, int id, RenderFillType type, double texWidth, double texHeight) {
			Polygon poly = new Polygon(p1, p2, p3, p4);
			this.Polygon(poly, type); // Overloaded

			return;
		}

		public override void Finish() {
			// Order matters: process and sort, set the viewport, run the optional clear, then
			// draw. The lists are emptied last so the next frame starts with nothing recorded.
			ProcessPrimitives(); // Also adds the light shading
			_engine2d.ViewPort(_vpRect);
			if (_doclear) {
				_engine2d.Clear(_clearColor);
				_doclear = false;
			}

			FlushReadyPrimsTo2d();
			_engine2d.Finish();
			ClearLists();
		}

		#endregion

	}
}
