/*
 * Collects drawing calls as 3D primitives that carry the current pen and fill state, then exports
 * them as Wavefront OBJ geometry with a matching MTL material list. The IRender overrides append
 * to _prims. Finish moves everything so the lowest Z sits at zero, applies a fixed uniform scale,
 * and stores the results in _primready, which GetOBJ and GetMTL read. The expected order is Clear,
 * then drawing calls, then Finish, then the exports. Materials are named by their integer color
 * value, so each usemtl line in the OBJ refers to the newmtl entry with the same number.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Sketch.Sys
{
	public class RenderOBJ : RenderBase3d
	{
		/// <summary>
		/// Primitives in drawing coordinates, appended by the IRender overrides and emptied only by
		/// Clear.
		/// </summary>
		private readonly List<Primitive3d> _prims = new List<Primitive3d>();

		/// <summary>
		/// Scaled copies built by Finish; the OBJ and MTL writers read only this list. Only Clear
		/// empties it, so a second Finish without Clear appends another copy of every primitive.
		/// </summary>
		private readonly List<Primitive3d> _primready = new List<Primitive3d>();

		/// <summary>
		/// Computes the extents over every point in _prims, builds one transform, and stores a
		/// transformed copy of each primitive that has points.
		/// </summary>
		private void ProcessPrimitives()
		{
			BoundingCube _extentsWorld = GetBoundingCubeOfGeometry(_prims);

			PointD size = (_extentsWorld.Hi + _extentsWorld.Lo) * 0.5;

			// Only Z is offset, so X and Y keep their positions. A model whose lowest point is at
			// Z = 5 ends with that point at Z = 0 before scaling.
			PointD zero = new PointD(0, 0, (_extentsWorld.Lo.Z));

			Mat4 matCenter = new Mat4();
			matCenter.Translate(-zero);

			Mat4 matScale = new Mat4();
			// The same factor is used on all three axes, so proportions are kept.
			double dscale = 0.0006561679790026247;
			matScale.Scale(new PointD(dscale, dscale, dscale));
			// Both steps go into one matrix so each point is transformed once.
			Mat4 matXform = matScale * matCenter;

			List<Primitive3d> prims = new List<Primitive3d>(_prims.Count);

			foreach (var prim in _prims)
			{
				var newpoints = TransformSimple(prim.points, matXform);

				// TransformSimple returns null for null or empty point arrays, so those primitives
				// are left out of _primready.
				if (newpoints != null)
				{
					Primitive3d p = new Primitive3d(prim, newpoints);
					prims.Add(p);
				}
			}
			// store entire thing as vertexData.
			_primready.AddRange(prims);
		}

		/// <summary>
		/// Writes the results to a new array and leaves the input untouched.
		/// </summary>
		static PointD[] TransformSimple(PointD[] world, Mat4 transform)
		{
			if (world == null || world.Length < 1)
			{
				return null;
			}

			PointD[] pout = new PointD[world.Length];

			for (int i = 0; i < pout.Length; i++)
			{
				pout[i] = transform.Transform(world[i]);
			}

			return pout;
		}

		/// <summary>
		/// Starts from BoundingCube.Empty and grows it by each point; with no primitives the empty
		/// cube is returned.
		/// </summary>
		private BoundingCube GetBoundingCubeOfGeometry(List<Primitive3d> data)
		{
			BoundingCube bb = BoundingCube.Empty;

			foreach (var v in data)
			{
				foreach (var p in v.points)
				{
					bb = bb + p;
				}
			}
			return bb;
		}

		private void ClearLists()
		{
			_prims.Clear();
			_primready.Clear();
		}

		/// <summary>
		/// Snapshots the current object id, colors, alpha, pen width and line style at the time of
		/// the drawing call, so later state changes leave recorded primitives alone. The caller
		/// fills in the points and, for polygons, the fill type.
		/// </summary>
		private Primitive3d GetPrim3dProps(Primitive.PrimitiveType typein)
		{
			Primitive3d prim = new Primitive3d
				{
					ObjectId = _currentObjectId,
					type = typein,
					FillAlpha = _fillAlpha,
					FillColor = _fillColor,
					PenColor = _penColor,
					PenWidth = (float)_lineWidthPts,
					LineStyle = _lineStyle,
				};

			return prim;
		}

		private void PolygonByCoords(TessInfo tess, RenderFillType type)
		{
			if (tess == null || type == RenderFillType.RFT_NONE)
			{
				return;
			}

			// Coords are flat x,y,z triples; dividing Count by 3 drops any trailing partial
			// triple.
			var coords = tess.GetCoords();
			PointD[] points = new PointD[coords.Count / 3];

			for (int i = 0; i < points.Length; i++)
			{
				int k = i * 3;
				points[i] = new PointD(coords[k], coords[k + 1], coords[k + 2]);
			}

			if (type == RenderFillType.RFT_FILL || type == RenderFillType.RFT_BOTH)
			{
				// write points of the polygon as triangles
				for (int i = 0; i < points.Length; i += 3)
				{
					GeomD g = new GeomD(3);
					g.AddPoint(points[i]);
					g.AddPoint(points[i + 1]);
					g.AddPoint(points[i + 2]);

					Polygon((GeomD)g, RenderFillType.RFT_FILL);
				}
			}

			if (type == RenderFillType.RFT_OUTLINE || type == RenderFillType.RFT_BOTH)
			{
				// When the original outlines are available they are drawn instead of triangle
				// edges, so internal tessellation edges don't appear.
				if (tess._originalpolys != null)
				{
					foreach (var ply in tess._originalpolys)
					{
						Polygon((GeomD)ply, RenderFillType.RFT_OUTLINE);
					}
				}
				else
				{
					var flags = tess.GetEdgeFlags();
					// MUST be same size
					int count = flags.Count;

					int ce = count - 1;

					// flags[k] controls the edge from point k to k+1, and the last flag closes
					// back to point 0. For example, three points with flags true,false,true give
					// the lines p0–p1 and p2–p0.
					for (int k = 0; k < ce; k++)
					{
						if (flags[k])
						{
							Line(points[k], points[k + 1]);
						}
					}

					if (flags[ce])
					{
						Line(points[ce], points[0]);
					}
				}
			}
		}

		private Mat4 GetViewMatrixInvertY()
		{
			Mat4 mat = new Mat4();
			// Y+Height is passed before Y, the reverse of the ascending X pair, and that is what
			// flips the viewport's Y axis.
			mat.SetViewPort(_vpRect.X, _vpRect.X + _vpRect.Width, _vpRect.Y + _vpRect.Height,
				_vpRect.Y);
			return mat;
		}

		private PointD ViewPortToNDCInvertY(PointD winPoint)
		{
			Mat4 matView = GetViewMatrixInvertY();
			Mat4 matViewInv;
			// The inverse maps window coordinates back to NDC.
			matView.Inverse4x4(out matViewInv);

			var Point = matViewInv.Transform(winPoint);

			return Point;
		}

		#region specific functions for this class

		public void LookAt(Mat4 look)
		{
			// Replaces the stored matrix outright; nothing is combined with the previous value.
			_model = look;
		}

		public void Projection(Mat4 proj)
		{
			_projection = proj;
		}

		public void ViewPort(Mat4 vi)
		{
			_view = vi;
		}

		#endregion specific functions for this class

		protected Mat4 _view;

		/// <summary>
		/// Set by SetInvertYOnUnProject and false by default, so UnProject defers to the base class
		/// unless this is turned on.
		/// </summary>
		private bool _invertYUnProject;

		/// <summary>
		/// Controls whether the constructed points need NDC flipped in Y the most common
		/// usage will be to output a flipped
		/// </summary>
		/// <param name="invertY"></param>
		public void SetInvertYOnUnProject(bool invertY)
		{
			_invertYUnProject = invertY;
		}

		public override PointD UnProject(PointD winPoint, double winz)
		{
			PointD pt;
			// no need to invert view yet need to not invert NDC
			if (_invertYUnProject)
			{
				PointD dc = winPoint.SetZ(winz);
				var ndc = ViewPortToNDCInvertY(dc);
				UnProjectToWorld(ndc, out pt);
			}
			else
			{
				pt = base.UnProject(winPoint, winz);
			}
			return pt;
		}

		#region IRender

		public override void Clear(int clearColor)
		{
			// Recorded and processed primitives are dropped before the base clear, so a new frame
			// starts from empty lists.
			ClearLists();
			base.Clear(clearColor);
		}

		public override void Line(PointD end1, PointD end2)
		{
			Primitive3d prim = GetPrim3dProps(Primitive.PrimitiveType.Line);
			prim.points = new[] { end1, end2 };
			_prims.Add(prim);
		}

		public override void LineStrip(double[] ends3iv)
		{
			if (ends3iv == null) { return; }

			// Flat x,y,z triples: a length of 7 gives a count of 2, and the last value is ignored.
			int count = ends3iv.Length / 3;

			if (count < 2)
			{
				// nothing to draw
				return;
			}

			PointD[] points = new PointD[count];

			// make an array of points from the coord array
			for (int i = 0; i < count; i++)
			{
				int temp = 3 * i;
				points[i] = new PointD(ends3iv[temp], ends3iv[temp + 1], ends3iv[temp + 2]);
			}

			Primitive3d prim = GetPrim3dProps(Primitive.PrimitiveType.LineStrip);
			prim.points = points;
			_prims.Add(prim);
		}

		public override void Polygon(TessInfo tess, RenderFillType type)
		{
			// A single original polygon goes in as one polygon. Zero or several originals, or none
			// recorded, go through the tessellated coordinates.
			if (tess._originalpolys == null || tess._originalpolys.Count != 1)
			{
				PolygonByCoords(tess, type);
				return;
			}

			Polygon((GeomD)tess._originalpolys[0], type);
		}

		public override void Polygon(GeomD geomD, PointD normal, RenderFillType type)
		{
			int count = geomD.Count;

			// Fewer than three points can't form a face, so nothing is recorded.
			if (count < 3)
			{
				// nothing to draw
				return;
			}

			PointD[] points = new PointD[count];

			// make an array of points from the coord array
			for (int i = 0; i < count; i++)
			{
				points[i] = geomD.GetPoint(i);
			}

			Primitive3d prim = GetPrim3dProps(Primitive.PrimitiveType.Polygon);
			// The fill type is kept so AddPolygon can skip RFT_NONE and write faces only for
			// filled polygons.
			prim.RenderFillType = type;
			prim.points = points;

			_prims.Add(prim);
		}

		public override void Text(string text, PointD point3i, out double width, out double height, SK_TEXT_JUSTIFY justify)
		{
			// Text is not recorded and reports a zero size.
			width = height = 0;
		}

		public override void TexturedPolygon(TessInfo tess, double[] texCoords3dv, int textureID)
		{
			// Drawn as a plain filled polygon; the texture coordinates and texture ID play no part
			// in it.
			Polygon(tess, RenderFillType.RFT_FILL);
		}

		public override void DrawQuad(PointD p1, PointD p2, PointD p3, PointD p4,
			int id, RenderFillType type,
			double texWidth, double texHeight)
		{
			// The four corners, in argument order, become one polygon handed to the GeomD Polygon
			// overload with the caller's fill type.
			var p = new Polygon(4);
			p.AddPoint(p1);
			p.AddPoint(p2);
			p.AddPoint(p3);
			p.AddPoint(p4);
			Polygon((GeomD)p, type);
		}

		public override void ImageRectangle(BoxedImage image, Polygon quad)
		{
			int count = quad.Count;

			// Only quads of exactly four points are recorded; any other count is ignored without
			// an error.
			if (count != 4)
				return;

			PointD[] points = new PointD[count];

			for (int i = 0; i < count; i++)
			{
				points[i] = quad.GetPoint(i);
			}

			Primitive3d prim = GetPrim3dProps(Primitive.PrimitiveType.Polygon);
			prim.RenderFillType = RenderFillType.RFT_FILL;
			prim.points = points;
			// The image stays on the primitive, but AddPolygon writes only vertices and a face, so
			// the OBJ output carries no texture.
			prim.textureimage = image;
			_prims.Add(prim);
		}

		public override void Finish()
		{
			// Must run before GetOBJ or GetMTL, since both read only _primready.
			ProcessPrimitives();
		}

		#endregion IRender

		public string GetOBJ(string MTLfilename = "testMTL.mtl")
		{
			// A fresh context for each call, so vertex numbering restarts at 1 for every export.
			ObjDumpContext objcontext = new ObjDumpContext();

			Header(objcontext, MTLfilename);

			foreach (var prim3d in _primready)
			{
				AddPrim(objcontext, prim3d);
			}

			Footer(objcontext);

			return objcontext.ToString();
		}

		/// <summary>
		/// Accumulates OBJ text; ToString places the geometry text before the ending text.
		/// </summary>
		class ObjDumpContext
		{
			public override string ToString()
			{
				return sbGeometry.ToString() + sbEnding.ToString();
			}

			public StringBuilder sbGeometry = new StringBuilder();
			public StringBuilder sbEnding = new StringBuilder();
			/// <summary>
			/// OBJ vertex numbers are 1-based; vIndex is advanced by the number of vertices each
			/// element writes.
			/// </summary>
			public int vIndex = 1;
			public int vtIndex = 1;
			public int faceIndex = 1;
		}

		private void Header(ObjDumpContext context, string MTLfilename)
		{
			// The mtllib line names the file that should hold GetMTL's output; GetOBJ does not
			// write that file.
			context.sbGeometry.AppendLine($"mtllib {MTLfilename}");
			context.sbGeometry.AppendLine($"# Faces and Lines");
		}

		private void Footer(ObjDumpContext context)
		{
		}

		private void AddPrim(ObjDumpContext context, Primitive3d prim)
		{
			// Types with no OBJ output write nothing, and any value not listed throws
			// ArgumentOutOfRangeException.
			switch (prim.type)
			{
				case Primitive.PrimitiveType.Text:
					AddText(context, prim);
					break;
				case Primitive.PrimitiveType.None:
					break;
				case Primitive.PrimitiveType.Line:
					AddLine(context, prim);
					break;
				case Primitive.PrimitiveType.LineStrip:
					AddLineStrip(context, prim);
					break;
				case Primitive.PrimitiveType.Arc:
					break;
				case Primitive.PrimitiveType.Ellipse:
					break;
				case Primitive.PrimitiveType.Curve:
					break;
				case Primitive.PrimitiveType.Polygon:
					AddPolygon(context, prim);
					break;
				case Primitive.PrimitiveType.Path:
					AddPath(context, prim);
					break;
				case Primitive.PrimitiveType.Image:
					break;
				case Primitive.PrimitiveType.NamedImage:
					break;
				case Primitive.PrimitiveType.ImagePolygon:
					break;
				case Primitive.PrimitiveType.Lock:
					break;
				case Primitive.PrimitiveType.Angle:
					break;
				case Primitive.PrimitiveType.TexturedQuad:
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private void AddText(ObjDumpContext context, Primitive3d prim)
		{
		}

		private void AddLine(ObjDumpContext context, Primitive3d prim)
		{
			WriteObjectId(context.sbGeometry, prim);

			WriteMaterialId(context.sbGeometry, prim.PenColor);

			var p1 = prim.points[0];
			var p2 = prim.points[1];

			// Both vertices are counted before they are written; the element line uses relative
			// indices, so this order doesn't change the output.
			context.vIndex += 2;

			WriteVertexAndNewLine(context.sbGeometry, p1);
			WriteVertexAndNewLine(context.sbGeometry, p2);

			// Produces "l -2 -1", joining the two vertices just written.
			context.sbGeometry.Append("l ");
			WriteNegativeVertexIndexes(context.sbGeometry, 2);
			context.sbGeometry.AppendLine();
		}

		private void AddLineStrip(ObjDumpContext context, Primitive3d prim)
		{
			WriteObjectId(context.sbGeometry, prim);

			WriteMaterialId(context.sbGeometry, prim.PenColor);

			int count = prim.points.Length;

			for (int i = 0; i < count; i++)
			{
				WriteVertexAndNewLine(context.sbGeometry, prim.points[i]);
			}

			context.vIndex += count;

			context.sbGeometry.Append("l ");
			// A polyline through every vertex of the strip; four points give "l -4 -3 -2 -1".
			WriteNegativeVertexIndexes(context.sbGeometry, count);
			context.sbGeometry.AppendLine();
		}

		private void AddPolygon(ObjDumpContext context, Primitive3d prim)
		{
			if (prim.RenderFillType == RenderFillType.RFT_NONE)
			{
				return;
			}

			// The object and material lines are written for RFT_OUTLINE too, but only filled
			// polygons get vertices and a face line.
			WriteObjectId(context.sbGeometry, prim);

			WriteMaterialId(context.sbGeometry, prim.FillColor);

			if (prim.RenderFillType == RenderFillType.RFT_FILL || prim.RenderFillType == RenderFillType.RFT_BOTH)
			{
				int count = prim.points.Length;

				for (int i = 0; i < count; i++)
				{
					WriteVertexAndNewLine(context.sbGeometry, prim.points[i]);
				}

				context.vIndex += count;

				context.sbGeometry.Append("f ");
				WriteNegativeVertexIndexes(context.sbGeometry, count);
				context.sbGeometry.AppendLine();
			}
		}

		private void AddPath(ObjDumpContext context, Primitive3d prim)
		{
		}

		public string GetMTL()
		{
			// Each primitive adds both its pen and fill colors, so every usemtl number GetOBJ
			// writes (pen for lines, fill for polygons) has an entry, and each entry is written
			// once.
			HashSet<int> colorKeys = new HashSet<int>();

			StringBuilder sb = new StringBuilder();

			foreach (var prim in _primready)
			{
				var colorKey = prim.PenColor;
				if (!colorKeys.Contains(colorKey))
				{
					var material = GetMaterial(colorKey);
					colorKeys.Add(colorKey);
					material.AddToString(sb);
				}

				colorKey = prim.FillColor;
				if (!colorKeys.Contains(colorKey))
				{
					var material = GetMaterial(colorKey);
					colorKeys.Add(colorKey);
					material.AddToString(sb);
				}
			}

			return sb.ToString();
		}

		private MTLMaterial GetMaterial(Primitive3d prim)
		{
			// Picks the color GetOBJ would use for this primitive: fill for polygons, pen
			// otherwise.
			if (prim.type == Primitive.PrimitiveType.Polygon)
			{
				return GetMaterial(prim.FillColor);
			}
			else
			{
				return GetMaterial(prim.PenColor);
			}
		}

		class MTLMaterial
		{
			public int ColorKey;
			public float R;
			public float G;
			public float B;

			public MTLMaterial(int key, float r, float g, float b)
			{
				ColorKey = key;
				R = r; G = g; B = b;
			}

			public void AddToString(StringBuilder sb)
			{
				// The material is named by the color integer, and Kd sets its diffuse RGB.
				sb.AppendLine($"newmtl {ColorKey}");
				sb.AppendLine($"Kd {R} {G} {B}");
			}
		}

		private MTLMaterial GetMaterial(int color)
		{
			byte r, g, b, a;
			Color.GetArgbFromColor(color, out a, out r, out g, out b);
			// Alpha is dropped, and dividing by 256 maps 255 to 0.99609375 and 0 to 0.
			return new MTLMaterial(color, r / 256f, g / 256f, b / 256f);
		}

		private void WriteObjectId(StringBuilder sb, Primitive3d prim)
		{
			sb.AppendLine($"o {prim.ObjectId}");
		}

		private void WriteMaterialId(StringBuilder sb, int color)
		{
			sb.AppendLine($"usemtl {color}");
		}

		private void WriteVertexAndNewLine(StringBuilder sb, PointD p)
		{
			// Fixed to three decimals, so coordinates are rounded to 0.001 after the scale step.
			sb.AppendLine(String.Format("v {0:F3} {1:F3} {2:F3}", p.X, p.Y, p.Z));
		}

		/// <summary>
		/// OBJ negative indices count back from the most recently written vertex, so a count of 3
		/// gives "-3 -2 -1", and zero or a negative count writes nothing. Every element writes its
		/// own vertices just before its element line, so no absolute numbering is needed.
		/// </summary>
		private void WriteNegativeVertexIndexes(StringBuilder sb, int count)
		{
			if (count <= 0)
				return;

			count = -count;

			sb.Append(count);
			count++;

			for (; count < 0; count++)
				sb.Append(String.Format(" {0}", count));
		}
	}
}
