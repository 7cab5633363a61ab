using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys.Extras;

namespace Sketch.Sys
{
	/// <summary>
	/// Derived engines inherit the matrix state, the geometry builders and the glyph cache. The
	/// empty Line, Polygon(TessInfo, type), TexturedPolygon and device hooks are where a concrete
	/// engine does its actual drawing.
	/// </summary>
	[Serializable]
	// ReSharper disable once ClassNeverInstantiated.Global
	public abstract class RenderBase3d : RenderEngine, IRenderBase3d
	{
		#region Protected Members

		/// <summary>
		/// View matrix written by LookAt. ProjectToNDC applies it to world points before
		/// _projection, and UnProjectToWorld inverts the product of the two.
		/// </summary>
		protected Mat4 _model = new Mat4();
		/// <summary>
		/// Overwritten by each OrthoProjection or Perspective call, so only the most recent
		/// projection is in effect.
		/// </summary>
		protected Mat4 _projection = new Mat4();
		/// <summary>
		/// Only recorded by Clear; nothing in this class reads it.
		/// </summary>
		protected int _clearColor;

		/// <summary>
		/// Set together by LookAt and returned by GetLookAt. ViewVolumePlanes uses _eye as the
		/// shared point of its four side planes, so LookAt must run before that call.
		/// </summary>
		protected PointD _eye;
		protected PointD _center;
		protected PointD _up;

		/// <summary>
		/// Raw arguments of the last Perspective call. OrthoProjection does not update them, so
		/// after an orthographic setup they still hold the earlier perspective values.
		/// </summary>
		protected double _field;
		protected double _aspect;
		protected double _nearPl;
		protected double _farPl;

		/// <summary>
		/// Outline glyph polygons indexed by character code. Null until the first Text3DOutline
		/// call fills it through LoadCharacters.
		/// </summary>
		protected Polygons[] _chars;


		#endregion Protected Members

		#region Private Members

		/// <summary>
		/// Per-character advance for outline text. The 0.55 must match the 0.55 per character used
		/// for justification in Text3DOutline, or centred and right-aligned text drifts.
		/// </summary>
		private PointD FONT_SPACING_VEC = new PointD(0.55, 0.0, 0.0);
		/// <summary>
		/// Uniform scale applied to every glyph polygon of outline text; 0.03125 is 1/32.
		/// </summary>
		private PointD OUTLINE_FONT_SCALE_VEC = new PointD(0.03125, 0.03125, 0.03125);
		/// <summary>
		/// Upward shifts for vertical justification of outline text: 0.5 for centre, 1.0 for
		/// bottom. Top uses no shift.
		/// </summary>
		private PointD VERT_CENTER_OFFSET = new PointD(0.0, 0.5, 0.0);
		private PointD VERT_BOTTOM_OFFSET = new PointD(0.0, 1.0, 0.0);

		#endregion Private Members
		#region Private Methods

		/// <summary>
		/// Builds six quads from two four-point rings: p0..p3 at one end and p4..p7 at the other,
		/// in matching order. The four side quads each join consecutive corners of both rings
		/// (p4,p5,p1,p0 and so on round to p7,p4,p0,p3). The two caps follow, so callers receive
		/// sides first and caps last. Callers read corners as P0..P3, so each polygon must stay at
		/// four points.
		/// </summary>
		private static void CreateCuboid(List<Polygon> polys, PointD p0, PointD p1, PointD p2, PointD p3, PointD p4, PointD p5, PointD p6, PointD p7)
		{
			Polygon p = new Polygon(p4, p5, p1, p0);
			polys.Add(p);
			Polygon p2a = new Polygon(p5, p6, p2, p1);
			polys.Add(p2a);
			Polygon p3a = new Polygon(p6, p7, p3, p2);
			polys.Add(p3a);
			Polygon p4a = new Polygon(p7, p4, p0, p3);
			polys.Add(p4a);
			// The two caps list their rings in opposite rotation (p1,p2,p3,p0 against
			// p6,p5,p4,p7), so their windings face away from each other.
			Polygon p5a = new Polygon(p1, p2, p3, p0);
			polys.Add(p5a);
			Polygon p6a = new Polygon(p6, p5, p4, p7);
			polys.Add(p6a);
		}


		#endregion Private Methods
		#region Public Methods

		/// <summary>
		/// Replaces the projection with an orthographic volume. _field, _aspect, _nearPl and _farPl
		/// are left untouched.
		/// </summary>
		public override void OrthoProjection(double left, double right, double bottom, double top, double nearPl, double farPl)
		{
			_projection.SetVolume(left, right, bottom, top, nearPl, farPl);
		}

		/// <summary>
		/// Stores the raw field value but passes it through ToTurnDegrees before SetPerspective.
		/// The stored _field and the matrix may therefore be in different units.
		/// </summary>
		public override void Perspective(double field, double aspect, double nearPl, double farPl)
		{
			_field = field;
			_aspect = aspect;
			_nearPl = nearPl;
			_farPl = farPl;
            _projection.SetPerspective(field.ToTurnDegrees(), aspect, nearPl, farPl);
        }

		/// <summary>
		/// Keeps copies of the three vectors for GetLookAt and ViewVolumePlanes, then rebuilds the
		/// model matrix from them.
		/// </summary>
		public override void LookAt(double eyex, double eyey, double eyez, double centerx, double centery, double centerz, double upx, double upy, double upz)
		{
			_eye = new PointD(eyex, eyey, eyez);
			_center = new PointD(centerx, centery, centerz);
			_up = new PointD(upx, upy, upz);
			_model.SetLookAt(_eye, _center, _up);
		}

		/// <summary>
		/// Moves a world point to NDC and then to window coordinates. When the clip-space w is
		/// exactly zero, the origin is returned, which cannot be told apart from a point that
		/// really projects there.
		/// </summary>
		public override PointD Project(PointD worldPt)
		{
			PointD NDCpt;
			if (!ProjectToNDC(worldPt, out NDCpt))
			{
				return PointD.Origin;
			}

			return NDCtoViewPort(NDCpt);
		}


		/// <summary>
		/// Puts winz in the window point's z, undoes the viewport matrix to reach NDC, then undoes
		/// projection times model. The success flag of UnProjectToWorld is dropped, so a singular
		/// matrix yields the origin.
		/// </summary>
		public override PointD UnProject(PointD winPoint, double winz)
		{
			PointD win = winPoint.SetZ(winz);
			PointD NDCpt = ViewPortToNDC(win);
			PointD worldPt;
			UnProjectToWorld(NDCpt, out worldPt);
			return worldPt;
		}

		public override void GetLookAt(out PointD eye, out PointD center, out PointD up)
		{
			eye = _eye;
			center = _center;
			up = _up;
		}

		/// <summary>
		/// No device setup happens here, so it always reports success.
		/// </summary>
		public override bool Start()
		{
			return true;
		}
		public override void Clear(int clearColor)
		{
			_clearColor = clearColor;
		}
		/// <summary>
		/// Does nothing in this class.
		/// </summary>
		public override void Grid(int gridColor, double gridSize)
		{
		}

		/// <summary>
		/// Draws two families of lines. The first family runs along basevec2 for length total2, one
		/// line per step of basevec1, while the counter dVal grows by |basevec1| up to total1. For
		/// example, with basevec1 = (2,0,0) and total1 = 5, lines are drawn at dVal 0, 2 and 4, and
		/// the loop ends with dVal = 6. The second family runs along basevec1, with its length
		/// taken from that leftover dVal rather than from total1, and steps by basevec2 up to
		/// total2.
		/// </summary>
		public override void Grid3D(PointD start, PointD basevec1, PointD basevec2, double total1, double total2, int color1, int color2)
		{
			PointD pt0 = start;
			PointD pt2 = start + (basevec2.Normalize()*total2);
			double val1 = basevec1.Magnitude;
			double dVal;

			// The lines stepped along basevec1 use color2; the second family below uses color1.
			SetPenColor(color2);
			for (dVal = 0.0; dVal <= total1; dVal += val1)
			{
				Line(pt0, pt2);
				pt0 += basevec1;
				pt2 += basevec1;
			}

			pt0 = start;
			pt2 = start + basevec1.ScaledVector(dVal);
			val1 = basevec2.Magnitude;

			SetPenColor(color1);
			for (dVal = 0.0; dVal <= total2; dVal += val1)
			{
				Line(pt0, pt2);
				pt0 += basevec2;
				pt2 += basevec2;
			}
		}

		/// <summary>
		/// Empty here. Grid3D and Text3DOutline send all their edges through this method, so a
		/// derived engine must override it for them to appear.
		/// </summary>
		public override void Line(PointD end1, PointD end2)
		{
		}

		public override void LineStrip(double[] ends3iv)
		{
		}


		/// <summary>
		/// Saves the current fill colour and alpha, fills the polygon translucently at alpha 127,
		/// then restores both. Without the restore, every later fill would inherit the window tint.
		/// The polygon's own surface normal guides the tessellation.
		/// </summary>
		public override void DrawWindow(Polygon poly)
		{
			int iOldClr = GetFillColor();
			int iOldAlpha = GetFillAlpha();

			SetFillColor(Color.GetColorFromArgb(127, 127, 155, 255));
			SetFillAlpha(127);

			PointD planeEq = poly.GetSurfaceNormal();
			Polygon(poly, planeEq, RenderFillType.RFT_FILL);

			SetFillColor(iOldClr);
			SetFillAlpha(iOldAlpha);
		}

		/// <summary>
		/// Copies the geometry into a Polygon, tessellates it against the given normal, and
		/// forwards it to the TessInfo overload. That overload is empty here, so output depends on
		/// a derived engine.
		/// </summary>
		public override void Polygon(GeomD geomD, PointD normal, RenderFillType type)
		{
			Polygon workPoly = new Polygon(geomD);

			TessInfo tess = new TessInfo();

			tess.Tesselate(workPoly, normal);

			Polygon(tess, type);
		}

		public override void Polygon(TessInfo tess, RenderFillType type)
		{
		}

		/// <summary>
		/// Unlike the overload above, this one tessellates without a normal and hands the result to
		/// the opacity-taking TessInfo overload.
		/// </summary>
		public override void Polygon(GeomD geomD, RenderFillType type, byte opacity)
		{
			Polygon workPoly = new Polygon(geomD);

			TessInfo tess = new TessInfo();

			tess.Tesselate(workPoly);
			Polygon(tess, type, opacity);
		}


        /// <summary>
        /// Draws nothing and reports a zero size.
        /// </summary>
        public override void Text(string text, PointD point3i, out double width, out double height, SK_TEXT_JUSTIFY justify)
		{
			width = height = 0.0;
           
		}

		/// <summary>
		/// Scale from the inherited _fontSize; for example, a _fontSize of 10 gives 914.4 * 10 / 10
		/// = 914.4. Text3D and GetTextSize both use it, so measured and drawn sizes agree.
		/// </summary>
		protected double GetText3DScale()
		{
			double val = 914.4 * _fontSize / 10.0;
			return val;
		}

		/// <summary>
		/// Draws text as outline edges. Each character's code indexes _chars, and each glyph
		/// polygon is copied, scaled by 1/32 and shifted by the running advance. The whole string
		/// is then justified, moved by the caller's transform, and emitted edge by edge through
		/// Line. Because only edges are drawn, nothing appears unless a derived engine implements
		/// Line.
		/// </summary>
		public override void Text3DOutline(string text, Mat4 transform, SK_TEXT_JUSTIFY horJustify = SK_TEXT_JUSTIFY.SK_TEXT_LEFT, SK_TEXT_JUSTIFY_VERTICAL verJustify = SK_TEXT_JUSTIFY_VERTICAL.SK_TEXT_TOP)
		{
			// The glyph set is loaded once, on first use, and kept for later calls.
			if (_chars == null)
			{
				LoadCharacters();
			}

			PointD spacingVector = PointD.Origin;

			Polygons outLine = new Polygons();

			foreach (char aChar in text)
			{
				Polygons charPolys = _chars[aChar];
				foreach (Polygon poly in charPolys)
				{
					// Works on a copy so the shared glyphs in _chars are not moved by this call's
					// transforms.
					Polygon transformed = new Polygon(poly);
					Mat4 xformMat = new Mat4();
					xformMat.Scale(OUTLINE_FONT_SCALE_VEC);
					xformMat.Translate(spacingVector);
					transformed.Transform(xformMat);
					outLine.Add(transformed);
				}
				spacingVector += FONT_SPACING_VEC;
			}

			// Do final Transform

			Mat4 finalXform = new Mat4();
            // Width in the same units as the advance; for example, "abcd" gives 4 * 0.55 = 2.2, so
            // centring shifts by -1.1 and right alignment by -2.2.
            double textWidthInEM = Convert.ToDouble(text.Length)*0.55;
			switch (horJustify)
			{
				case SK_TEXT_JUSTIFY.SK_TEXT_CENTER:
					finalXform.Translate(new PointD(-textWidthInEM/2.0, 0.0, 0.0));
					break;
				case SK_TEXT_JUSTIFY.SK_TEXT_RIGHT:
					finalXform.Translate(new PointD(-textWidthInEM, 0.0, 0.0));
					break;
			}

			// SK_TEXT_TOP falls through with no shift, which leaves the glyphs where they were
			// generated.
			switch (verJustify)
			{
				case SK_TEXT_JUSTIFY_VERTICAL.SK_TEXT_CENTER:
					finalXform.Translate(VERT_CENTER_OFFSET);
					break;
				case SK_TEXT_JUSTIFY_VERTICAL.SK_TEXT_BOTTOM:
					finalXform.Translate(VERT_BOTTOM_OFFSET);
					break;
			}

			// Justification is applied before the caller's transform, so the offsets are in glyph
			// units rather than in the caller's space.
			foreach (Polygon poly in outLine)
			{
				poly.Transform(finalXform);
				poly.Transform(transform);
				foreach (LineSeg side in poly.GetSides())
				{
					Line(side.P0, side.P1);
				}
			}
		}

		/// <summary>
		/// Deserializes the glyph array from an embedded byte resource. The `as` cast leaves _chars
		/// null if the stream holds some other type.
		/// </summary>
		private void LoadCharacters()
		{
			MemoryStream memStream = new MemoryStream(Fonts.Consolas32);

			BinaryFormatter binFormatter = new BinaryFormatter();

			_chars = binFormatter.Deserialize(memStream) as Polygons[];
		}

		/// <summary>
		/// Fills text as tessellated block glyphs. GetNormalizedText lays the letters out left to
		/// right at unit height, and the text is then justified and scaled by GetText3DScale. Next
		/// comes the optional caller transform, then a move to point, and each letter is filled
		/// through the TessInfo Polygon overload. Example: "12" gives a width of 2 * (0.49442719 +
		/// 0.05) = 1.0888544. Centring then shifts x by -0.5444272, and bottom alignment shifts y
		/// by +1.0.
		/// </summary>
		public override void Text3D(string text, PointD point, Mat4 transform, SK_TEXT_JUSTIFY horzJustify, SK_TEXT_JUSTIFY_VERTICAL vertJustify)
		{
            if (text.Length == 0)
            {
                return;
            }

			double scale = GetText3DScale();

			double width, height;
			TessInfo[] tessSet = GetNormalizedText(text, out width, out height);
            // GetNormalizedText returns null only for empty text, which was already rejected
            // above.
            if (tessSet == null)
            {
                return;
            }

		    // The shifts are in normalized glyph units because they are applied before the scale
		    // below.
		    double horzShift = horzJustify == SK_TEXT_JUSTIFY.SK_TEXT_RIGHT ? -width :
                horzJustify == SK_TEXT_JUSTIFY.SK_TEXT_CENTER ? -width * 0.5 : 0.0;
                
            double vertShift = vertJustify == SK_TEXT_JUSTIFY_VERTICAL.SK_TEXT_BOTTOM ? height :
        vertJustify == SK_TEXT_JUSTIFY_VERTICAL.SK_TEXT_CENTER ? height * 0.5 : 0.0;
                

			Mat4 xform = new Mat4();
            xform.Translate(new PointD(horzShift, vertShift, 0.0));
			xform.Scale(new PointD(scale, scale, scale));
			
            // A null transform is allowed; the text is then only shifted, scaled and moved to
            // point.
            if (transform != null)
			{
				xform = transform * xform;
			}
			xform.Translate(point);

            for (int iTess = 0; iTess < tessSet.Length; iTess++)
            {
                TessInfo tess = tessSet[iTess];
                tess.Transform(xform);
                Polygon(tess, RenderFillType.RFT_FILL);
            }
		}

		/// <summary>
		/// Measures text from the cached letters. The width is the sum of each letter's SpaceingX,
		/// which includes the 0.05 gap, and the height is the smallest SpaceingY; both are
		/// multiplied by GetText3DScale. For example, "1," has heights 1.0 and 1.1, so the height
		/// is 1.0, while a string of commas alone gives 1.1. Empty text returns 0 for both.
		/// </summary>
		public override void GetTextSize(string text, out double width, out double height)
		{
			height = width = 0.0;

			double scale = GetText3DScale();

			int textLen = text.Length;

			if (textLen == 0)
			{
				return;
			}
			// Starting at MaxValue lets the first letter always set the minimum.
			height = double.MaxValue;

			for (int iText = 0; iText < textLen; iText++)
			{
				Letter3D letter3D = GetRenderLetter3D(text[iText]);
				width += letter3D.SpaceingX;
				if (height > letter3D.SpaceingY)
				{
					height = letter3D.SpaceingY;
				}
			}

			width *= scale;
			height *= scale;
		}

		/// <summary>
		/// Produces one TessInfo per character, built from the cached letter and moved right by the
		/// total advance of the letters before it. The height is fixed at 1.0 rather than taken
		/// from the letters, so it can differ from GetTextSize for a string made only of commas.
		/// </summary>
		private TessInfo[] GetNormalizedText(string text, out double width, out double height)
		{
			height = width = 0.0;
			int textLen = text.Length;

			if (textLen == 0) return null;

			height = 1.0;  // Text is always normalized to one.

			double leftToRight = 0.0;
			TessInfo[] tessSet = new TessInfo[textLen];

			for (int iText = 0; iText < textLen; iText++)
			{
				Letter3D letter3D = GetRenderLetter3D(text[iText]);

				TessInfo tess = new TessInfo(letter3D.Tess);

				// The offset is the running sum of the previous letters' SpaceingX; for "12", the
				// second letter starts at 0.5444272.
				tess.Translate(new PointD(leftToRight, 0.0, 0.0));
				tessSet[iText] = tess;
				leftToRight += letter3D.SpaceingX;
			}

			width = leftToRight;
			return tessSet;
		}

	    public override void TexturedPolygon(TessInfo tess, double[] texCoords3dv, int textureID)
	    {
	    }

		/// <summary>
		/// Draws a filled axis-aligned cube of size radius around center rather than a curved
		/// surface, with texture id 0 and no texture tiling.
		/// </summary>
		public override void Sphere(PointD center, double radius)
		{
			PointD aVec = new PointD(radius, 0.0, 0.0);
			PointD bVec = new PointD(0.0, radius, 0.0);
			PointD cVec = new PointD(0.0, 0.0, radius);

			Cube(center, aVec, bVec, cVec, radius, radius, radius, 0, RenderFillType.RFT_FILL, 0.0, 0.0);
		}

        /// <summary>
        /// Stands in for a cylinder with a square frustum along +Z. The top square at basecenter.Z
        /// + height is built from topRadius and the bottom square at basecenter.Z from baseRadius.
        /// The six faces from CreateCuboid are filled through DrawQuad with id 0 and no texture
        /// size. The orientation never follows any axis other than Z.
        /// </summary>
        public override void Cylinder(PointD basecenter, double baseRadius, double topRadius, double height)
        {
            double zb = basecenter.Z;
            double zt = basecenter.Z + height;
            PointD topA = new PointD(basecenter.X + topRadius, basecenter.Y + topRadius, zt);
            PointD topB = new PointD(basecenter.X - topRadius, basecenter.Y + topRadius, zt);
            PointD topC = new PointD(basecenter.X - topRadius, basecenter.Y - topRadius, zt);
            PointD topD = new PointD(basecenter.X + topRadius, basecenter.Y - topRadius, zt);
            PointD botA = new PointD(basecenter.X + baseRadius, basecenter.Y + baseRadius, zb);
            PointD botB = new PointD(basecenter.X - baseRadius, basecenter.Y + baseRadius, zb);
            PointD botC = new PointD(basecenter.X - baseRadius, basecenter.Y - baseRadius, zb);
            PointD botD = new PointD(basecenter.X + baseRadius, basecenter.Y - baseRadius, zb);

            // Create quadralaterals from ends
            List<Polygon> cuboid = new List<Polygon>(6);
            CreateCuboid(cuboid, topA, topB, topC, topD, botA, botB, botC, botD);

            foreach (Polygon poly in cuboid)
            {
                PointD pnt0 = poly.P0;
                PointD pnt1 = poly.P1;
                PointD pnt2 = poly.P2;
                PointD pnt3 = poly.P3;
                DrawQuad(pnt0, pnt1, pnt2, pnt3, 0, RenderFillType.RFT_FILL, 0.0, 0.0);
            }
        }

	    /// <summary>
	    /// Builds a box from p1 to p2 around their midpoint. wVec is chosen perpendicular to the
	    /// axis by crossing with X, or with Z when the axis has no z part; lVec is wVec crossed
	    /// with the axis. Example: p1 = (0,0,0), p2 = (0,0,4) gives dif = (0,0,4), wVec = dif x
	    /// (1,0,0) = (0,4,0) and lVec = wVec x dif = (16,0,0). These vectors are not unit length,
	    /// so their final extents depend on Cube's ScaledVector calls. Equal endpoints draw
	    /// nothing.
	    /// </summary>
	    public override void Cylinder(uint baseRadius, PointD p1, PointD p2)
	    {
	        PointD center = PointD.GetMidPoint(p1, p2);
	        PointD lVec, wVec;
	        PointD dif = p2 - p1;
	        double height = dif.Magnitude;
	        // The zero tests are exact comparisons, so an axis with a tiny non-zero z still takes
	        // the cross-with-X path.
	        if (dif.Z == 0)
	        {
	            if (dif.Y == 0)
	            {
	                if (dif.X == 0)
	                {
	                    return;
	                }
	                wVec = new PointD(0, 1, 0);
	                lVec = new PointD(0, 0, 1);
	            }
	            else
	            {
	                wVec = PointD.CrossProduct(dif, new PointD(0, 0, 1));
	                lVec = PointD.CrossProduct(wVec, dif);
	            }
	        }
	        else
	        {
	            wVec = PointD.CrossProduct(dif, new PointD(1, 0, 0));
	            lVec = PointD.CrossProduct(wVec, dif);
	        }

	        Cube(center, lVec, wVec, dif, baseRadius, baseRadius, height, 0, RenderFillType.RFT_FILL, 0, 0);
	    }

		/// <summary>
		/// Builds the six faces through the polygon overload and draws each as a quad. id, type and
		/// the texture sizes are passed through unchanged. A box rejected as degenerate draws
		/// nothing.
		/// </summary>
		public override void Cube(PointD center, PointD lVec, PointD wVec, PointD hVec, double length, double width, double height, int id, RenderFillType type, double texWidth, double texHeight)
		{
			List<Polygon> polys = new List<Polygon>();
			Cube(center, lVec, wVec, hVec, length, width, height, polys);

			foreach (Polygon poly in polys)
			{
				PointD pnt0 = poly.P0;
				PointD pnt1 = poly.P1;
				PointD pnt2 = poly.P2;
				PointD pnt3 = poly.P3;
				DrawQuad(pnt0, pnt1, pnt2, pnt3, id, type, texWidth, texHeight);
			}
		}

		/// <summary>
		/// Appends the corner points of the six faces in face order. A valid box adds 24 points (6
		/// faces of 4), and a degenerate box adds none. Existing list contents are kept.
		/// </summary>
		public override void Cube(PointD center, PointD lVec, PointD wVec, PointD hVec, double length, double width, double height, List<PointD> pts)
		{
			List<Polygon> polys = new List<Polygon>();
			Cube(center, lVec, wVec, hVec, length, width, height, polys);

			foreach (var poly in polys)
			{
				pts.AddRange(poly);
			}
		}

		/// <summary>
		/// Skips the box when more than one of length, width and height is zero or negative; a
		/// single flat dimension still yields six, partly flat, faces. Half-extent vectors come
		/// from ScaledVector(dimension * 0.5) and are combined into eight corners around center.
		/// The top ring runs +l-w, +l+w, -l+w, -l-w (the bottom ring the same), which gives
		/// CreateCuboid the matching ring order it needs.
		/// </summary>
		public override void Cube(PointD center, PointD lVec, PointD wVec, PointD hVec, double length, double width, double height, List<Polygon> polys)
		{
			int numDegenerate = 0;
			if (length <= 0.0)
			{
				numDegenerate++;
			}
			if (width <= 0.0)
			{
				numDegenerate++;
			}
			if (height <= 0.0)
			{
				numDegenerate++;
			}
			if (numDegenerate > 1)
			{
				return;
			}

			PointD lSubVec = lVec.ScaledVector(length * 0.5);
			PointD wSubVec = wVec.ScaledVector(width * 0.5);
			PointD hSubVec = hVec.ScaledVector(height * 0.5);

			PointD topCenter = center + hSubVec;
			PointD botCenter = center - hSubVec;
			// The two "wings" are the corner offsets in the l-w plane; adding or subtracting them
			// from the top or bottom centre gives all four corners of each ring.
			PointD lRightWing = lSubVec + wSubVec;
			PointD lLeftWing = lSubVec - wSubVec;
			PointD tLeftRear = topCenter + lLeftWing;
			PointD tRightRear = topCenter + lRightWing;
			PointD tLeftFore = topCenter - lLeftWing;
			PointD tRightFore = topCenter - lRightWing;
			PointD bLeftRear = botCenter + lLeftWing;
			PointD bRightRear = botCenter + lRightWing;
			PointD bLeftFore = botCenter - lLeftWing;
			PointD bRightFore = botCenter - lRightWing;

		    CreateCuboid(polys, tLeftRear, tRightRear, tLeftFore, tRightFore, bLeftRear, bRightRear, bLeftFore, bRightFore);
		}

		/// <summary>
		/// Writes a box as flat vertex, normal and texture arrays, using the same rule for
		/// degenerate dimensions. The axes are normalized first, so only length, width and height
		/// set the size, whatever the input vectors' magnitudes. Six faces of four vertices each
		/// add 72 doubles to pts, 72 floats to normals and 72 floats to texCoords, with three
		/// components per vertex throughout.
		/// </summary>
		public override void Cube(PointD center, PointD lVec, PointD wVec, PointD hVec, double length, double width, double height, List<double> pts, List<float> normals, List<float> texCoords, double texWidth, double texHeight)
		{
			int numDegenerate = 0;
			if (length <= 0.0)
			{
				numDegenerate++;
			}
			if (width <= 0.0)
			{
				numDegenerate++;
			}
			if (height <= 0.0)
			{
				numDegenerate++;
			}
			if (numDegenerate > 1)
			{
				return;
			}

			// Normalizing here means a caller may pass direction vectors of any non-zero length.
			PointD lNormalized = lVec.Normalize();
			PointD wNormalized = wVec.Normalize();
			PointD hNormalized = hVec.Normalize();

			PointD lSubVec = lNormalized*(length*0.5);
			PointD wSubVec = wNormalized*(width*0.5);
			PointD hSubVec = hNormalized*(height*0.5);

			PointD topCenter = center + hSubVec;
			PointD botCenter = center - hSubVec;
			PointD lRightWing = lSubVec + wSubVec;
			PointD lLeftWing = lSubVec - wSubVec;
			PointD tLeftRear = topCenter + lLeftWing;
			PointD tRightRear = topCenter + lRightWing;
			PointD tLeftFore = topCenter - lLeftWing;
			PointD tRightFore = topCenter - lRightWing;
			PointD bLeftRear = botCenter + lLeftWing;
			PointD bRightRear = botCenter + lRightWing;
			PointD bLeftFore = botCenter - lLeftWing;
			PointD bRightFore = botCenter - lRightWing;

			// Each face uses one axis, with a sign, as the normal for all four of its vertices:
			// +l, +w, -l, -w, then +h for the top and -h for the bottom.
			float fLnormX = Convert.ToSingle(lNormalized.X);
			float fLnormY = Convert.ToSingle(lNormalized.Y);
			float fLnormZ = Convert.ToSingle(lNormalized.Z);

			float fWnormX = Convert.ToSingle(wNormalized.X);
			float fWnormY = Convert.ToSingle(wNormalized.Y);
			float fWnormZ = Convert.ToSingle(wNormalized.Z);

			float fHnormX = Convert.ToSingle(hNormalized.X); // Top
			float fHnormY = Convert.ToSingle(hNormalized.Y); // Top
			float fHnormZ = Convert.ToSingle(hNormalized.Z); // Top

			// First face
			pts.Add(bLeftRear.X);
			// Every vertex in this face lies on the +l side, which is why it is paired with the +l
			// normal.
			pts.Add(bLeftRear.Y);
			pts.Add(bLeftRear.Z);
			pts.Add(bRightRear.X);
			pts.Add(bRightRear.Y);
			pts.Add(bRightRear.Z);
			pts.Add(tRightRear.X);
			pts.Add(tRightRear.Y);
			pts.Add(tRightRear.Z);
			pts.Add(tLeftRear.X);
			pts.Add(tLeftRear.Y);
			pts.Add(tLeftRear.Z);

			normals.Add(fLnormX);
			normals.Add(fLnormY);
			normals.Add(fLnormZ);
			normals.Add(fLnormX);
			normals.Add(fLnormY);
			normals.Add(fLnormZ);
			normals.Add(fLnormX);
			normals.Add(fLnormY);
			normals.Add(fLnormZ);
			normals.Add(fLnormX);
			normals.Add(fLnormY);
			normals.Add(fLnormZ);

			// Second face
			pts.Add(bRightRear.X);
			pts.Add(bRightRear.Y);
			pts.Add(bRightRear.Z);
			pts.Add(bLeftFore.X);
			pts.Add(bLeftFore.Y);
			pts.Add(bLeftFore.Z);
			pts.Add(tLeftFore.X);
			pts.Add(tLeftFore.Y);
			pts.Add(tLeftFore.Z);
			pts.Add(tRightRear.X);
			pts.Add(tRightRear.Y);
			pts.Add(tRightRear.Z);

			normals.Add(fWnormX);
			normals.Add(fWnormY);
			normals.Add(fWnormZ);
			normals.Add(fWnormX);
			normals.Add(fWnormY);
			normals.Add(fWnormZ);
			normals.Add(fWnormX);
			normals.Add(fWnormY);
			normals.Add(fWnormZ);
			normals.Add(fWnormX);
			normals.Add(fWnormY);
			normals.Add(fWnormZ);

			// Third face
			pts.Add(bLeftFore.X);
			pts.Add(bLeftFore.Y);
			pts.Add(bLeftFore.Z);
			pts.Add(bRightFore.X);
			pts.Add(bRightFore.Y);
			pts.Add(bRightFore.Z);
			pts.Add(tRightFore.X);
			pts.Add(tRightFore.Y);
			pts.Add(tRightFore.Z);
			pts.Add(tLeftFore.X);
			pts.Add(tLeftFore.Y);
			pts.Add(tLeftFore.Z);

			normals.Add(-fLnormX);
			normals.Add(-fLnormY);
			normals.Add(-fLnormZ);
			normals.Add(-fLnormX);
			normals.Add(-fLnormY);
			normals.Add(-fLnormZ);
			normals.Add(-fLnormX);
			normals.Add(-fLnormY);
			normals.Add(-fLnormZ);
			normals.Add(-fLnormX);
			normals.Add(-fLnormY);
			normals.Add(-fLnormZ);

			// Fourth face
			pts.Add(bRightFore.X);
			pts.Add(bRightFore.Y);
			pts.Add(bRightFore.Z);
			pts.Add(bLeftRear.X);
			pts.Add(bLeftRear.Y);
			pts.Add(bLeftRear.Z);
			pts.Add(tLeftRear.X);
			pts.Add(tLeftRear.Y);
			pts.Add(tLeftRear.Z);
			pts.Add(tRightFore.X);
			pts.Add(tRightFore.Y);
			pts.Add(tRightFore.Z);

			normals.Add(-fWnormX);
			normals.Add(-fWnormY);
			normals.Add(-fWnormZ);
			normals.Add(-fWnormX);
			normals.Add(-fWnormY);
			normals.Add(-fWnormZ);
			normals.Add(-fWnormX);
			normals.Add(-fWnormY);
			normals.Add(-fWnormZ);
			normals.Add(-fWnormX);
			normals.Add(-fWnormY);
			normals.Add(-fWnormZ);

			// Top face
			pts.Add(tRightRear.X);
			pts.Add(tRightRear.Y);
			pts.Add(tRightRear.Z);
			pts.Add(tLeftFore.X);
			pts.Add(tLeftFore.Y);
			pts.Add(tLeftFore.Z);
			pts.Add(tRightFore.X);
			pts.Add(tRightFore.Y);
			pts.Add(tRightFore.Z);
			pts.Add(tLeftRear.X);
			pts.Add(tLeftRear.Y);
			pts.Add(tLeftRear.Z);

			normals.Add(fHnormX);
			normals.Add(fHnormY);
			normals.Add(fHnormZ);
			normals.Add(fHnormX);
			normals.Add(fHnormY);
			normals.Add(fHnormZ);
			normals.Add(fHnormX);
			normals.Add(fHnormY);
			normals.Add(fHnormZ);
			normals.Add(fHnormX);
			normals.Add(fHnormY);
			normals.Add(fHnormZ);

			// Bottom face
			pts.Add(bLeftFore.X);
			pts.Add(bLeftFore.Y);
			pts.Add(bLeftFore.Z);
			pts.Add(bRightRear.X);
			pts.Add(bRightRear.Y);
			pts.Add(bRightRear.Z);
			pts.Add(bLeftRear.X);
			pts.Add(bLeftRear.Y);
			pts.Add(bLeftRear.Z);
			pts.Add(bRightFore.X);
			pts.Add(bRightFore.Y);
			pts.Add(bRightFore.Z);

			normals.Add(-fHnormX);
			normals.Add(-fHnormY);
			normals.Add(-fHnormZ);
			normals.Add(-fHnormX);
			normals.Add(-fHnormY);
			normals.Add(-fHnormZ);
			normals.Add(-fHnormX);
			normals.Add(-fHnormY);
			normals.Add(-fHnormZ);
			normals.Add(-fHnormX);
			normals.Add(-fHnormY);
			normals.Add(-fHnormZ);

			// With no texture size, all 72 texture values are zero, which keeps the three arrays
			// the same length.
			if ((texWidth.EQ0()) || (texHeight.EQ0()))
			{
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);

				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);

				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);

				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);

				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);

				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);
				texCoords.Add(0.0f);

				return;
			}
			// Otherwise, each face's coordinates span (0,0), (x,0), (x,y), (0,y), where x and y
			// are edge lengths divided by the texture size. The texture therefore repeats once per
			// texWidth or texHeight of world distance. For example, an edge of 10 with texWidth 4
			// gives x = 2.5, so the image repeats two and a half times across that face.
			double iLength = bLeftRear.Distance(bRightRear);
			double iWidth = bRightRear.Distance(tRightRear);

			float x = Convert.ToSingle(iLength/texWidth);
			float y = Convert.ToSingle(iWidth/texHeight);

			// First face
			texCoords.Add(0.0f);
			texCoords.Add(0.0f);
			texCoords.Add(0.0f);
			texCoords.Add(x);
			texCoords.Add(0.0f);
			texCoords.Add(0.0f);
			texCoords.Add(x);
			texCoords.Add(y);
			texCoords.Add(0.0f);
			texCoords.Add(0.0f);
			texCoords.Add(y);
			texCoords.Add(0.0f);

			iLength = bRightRear.Distance(bLeftFore);
			iWidth = bLeftFore.Distance(tLeftFore);

			x = Convert.ToSingle(iLength/texWidth);
			y = Convert.ToSingle(iWidth/texHeight);

			// Second face
			texCoords.Add(0.0f);
			texCoords.Add(0.0f);
			texCoords.Add(0.0f);
			texCoords.Add(x);
			texCoords.Add(0.0f);
			texCoords.Add(0.0f);
			texCoords.Add(x);
			texCoords.Add(y);
			texCoords.Add(0.0f);
			texCoords.Add(0.0f);
			texCoords.Add(y);
			texCoords.Add(0.0f);

			iLength = bLeftFore.Distance(bRightFore);
			iWidth = bRightFore.Distance(tRightFore);

			x = Convert.ToSingle(iLength/texWidth);
			y = Convert.ToSingle(iWidth/texHeight);

			// Third face
			texCoords.Add(0.0f);
			texCoords.Add(0.0f);
			texCoords.Add(0.0f);
			texCoords.Add(x);
			texCoords.Add(0.0f);
			texCoords.Add(0.0f);
			texCoords.Add(x);
			texCoords.Add(y);
			texCoords.Add(0.0f);
			texCoords.Add(0.0f);
			texCoords.Add(y);
			texCoords.Add(0.0f);

			iLength = bRightFore.Distance(bLeftRear);
			iWidth = bLeftRear.Distance(tLeftRear);

			x = Convert.ToSingle(iLength/texWidth);
			y = Convert.ToSingle(iWidth/texHeight);

			// Fourth face
			texCoords.Add(0.0f);
			texCoords.Add(0.0f);
			texCoords.Add(0.0f);
			texCoords.Add(x);
			texCoords.Add(0.0f);
			texCoords.Add(0.0f);
			texCoords.Add(x);
			texCoords.Add(y);
			texCoords.Add(0.0f);
			texCoords.Add(0.0f);
			texCoords.Add(y);
			texCoords.Add(0.0f);

			iLength = tRightRear.Distance(tLeftFore);
			iWidth = tLeftFore.Distance(tRightFore);

			x = Convert.ToSingle(iLength/texWidth);
			y = Convert.ToSingle(iWidth/texHeight);

			// Top face
			texCoords.Add(0.0f);
			texCoords.Add(0.0f);
			texCoords.Add(0.0f);
			texCoords.Add(x);
			texCoords.Add(0.0f);
			texCoords.Add(0.0f);
			texCoords.Add(x);
			texCoords.Add(y);
			texCoords.Add(0.0f);
			texCoords.Add(0.0f);
			texCoords.Add(y);
			texCoords.Add(0.0f);

			iLength = bLeftFore.Distance(bRightRear);
			iWidth = bRightRear.Distance(bLeftRear);

			x = Convert.ToSingle(iLength/texWidth);
			y = Convert.ToSingle(iWidth/texHeight);

			// Bottom face
			texCoords.Add(0.0f);
			texCoords.Add(0.0f);
			texCoords.Add(0.0f);
			texCoords.Add(x);
			texCoords.Add(0.0f);
			texCoords.Add(0.0f);
			texCoords.Add(x);
			texCoords.Add(y);
			texCoords.Add(0.0f);
			texCoords.Add(0.0f);
			texCoords.Add(y);
			texCoords.Add(0.0f);
		}

		/// <summary>
		/// Rebuilt on every call from the inherited _vpRect, so viewport changes take effect at
		/// once. It maps NDC x to the range X..X+Width and y to Y..Y+Height.
		/// </summary>
		public virtual Mat4 GetViewMatrix()
		{
			Mat4 viewMatrix = new Mat4();
			viewMatrix.SetViewPort(_vpRect.X, _vpRect.X + _vpRect.Width, _vpRect.Y, _vpRect.Y + _vpRect.Height);
			return viewMatrix;
		}

		/// <summary>
		/// This is a special function that could possibly return a bool in addition to a point.
		/// </summary>
		/// <param name="worldPt"></param>
		/// <param name="NDCpt"></param>
		/// <returns></returns>
		protected bool ProjectToNDC(PointD worldPt, out PointD NDCpt)
		{
			// Applies the model matrix and then the projection, carrying w through both, and
			// divides by the final w. Example: clip point (2,4,1) with w = 2 gives NDC (1,2,0.5).
			// It returns false only when w is exactly zero, with the origin as output.
			PointD viewPt;
			double viewW;
			_model.TransformAffine(worldPt, 1.0, out viewPt, out viewW);

			PointD clipPt;
			double clipW;
			_projection.TransformAffine(viewPt, viewW, out clipPt, out clipW);

			if (clipW == 0.0)
			{
				NDCpt = PointD.Origin;
				return false;
			}

			double wInv = 1.0/clipW;

			NDCpt = clipPt*wInv;

			return true;
		}

		/// <summary>
		/// Applies the viewport matrix directly, so it is the exact counterpart of ViewPortToNDC as
		/// long as _vpRect does not change between the two calls.
		/// </summary>
		protected PointD NDCtoViewPort(PointD NDCpt)
		{
		    Mat4 tr = GetViewMatrix();
			return tr.Transform(NDCpt);
		}

		/// <summary>
		/// The success flag from Inverse4x4 is ignored, so a zero-sized viewport leaves mat4I as
		/// returned by a failed inversion.
		/// </summary>
		protected virtual PointD ViewPortToNDC(PointD winPoint)
		{
			Mat4 mat4I;
			GetViewMatrix().Inverse4x4(out mat4I);
			return mat4I.Transform(winPoint);
		}


		/// <summary>
		/// Special method in that a point is returned and a bool.
		/// </summary>
		/// <param name="NDCpt"></param>
		/// <param name="worldPt"></param>
		protected bool UnProjectToWorld(PointD NDCpt, out PointD worldPt)
		{
			// Inverts projection times model, the same order ProjectToNDC applies them. It
			// transforms the NDC point with w = 1 and divides by the resulting w. A singular
			// matrix or a zero w both give the origin and false; in the zero-w case, multiplying
			// by the 0.0 inverse is what produces the origin.
			Mat4 mvp = new Mat4();
			Mat4.Multiply(_projection, _model, mvp);
			Mat4 mat4I;
			if (!mvp.Inverse4x4(out mat4I))
			{
				worldPt = PointD.Origin;
				return false;
			}
			PointD objectPt;
			double objectW;
			mat4I.TransformAffine(NDCpt, 1.0, out objectPt, out objectW);
			double objectWInv = objectW == 0.0 ? 0.0 : 1.0 / objectW;
			worldPt = objectPt * objectWInv;
			return !(objectW == 0.0);
		}

		/// <summary>
		/// Unprojects the eight NDC cube corners. Indices 0-3 have z = +1 and 4-7 have z = -1. The
		/// four side planes each pass through _eye and two z = +1 corners. The plane labelled Far
		/// uses corners 7, 5 and 6, and the plane labelled Near uses corners 3, 2 and 1. It returns
		/// null if any corner cannot be unprojected.
		/// </summary>
		public virtual PlaneEq[] ViewVolumePlanes()
		{
			PointD[] NDCpts =
			{
				new PointD(1.0, 1.0, 1.0),
				new PointD(-1.0, 1.0, 1.0),
				new PointD(1.0, -1.0, 1.0),
				new PointD(-1.0, -1.0, 1.0),
				new PointD(1.0, 1.0, -1.0),
				new PointD(-1.0, 1.0, -1.0),
				new PointD(1.0, -1.0, -1.0),
				new PointD(-1.0, -1.0, -1.0),
			};

			PointD[] worldPt = new PointD[NDCpts.Length];
			for (int i = 0; i < worldPt.Length; i++)
			{
				PointD wpt;
				if (!UnProjectToWorld(NDCpts[i], out wpt))
				{
					return null;
				}
				worldPt[i] = wpt;
			}

			PointD boxOrigin = _eye;

			PointD pt0 = worldPt[0];
			PointD pt1 = worldPt[1];
			PointD pt2 = worldPt[2];
			PointD pt3 = worldPt[3];
			PointD pt5 = worldPt[5];
			PointD pt6 = worldPt[6];
			PointD pt7 = worldPt[7];

			// Top
			PlaneEq p0 = new PlaneEq(boxOrigin, pt1 - boxOrigin, pt0 - boxOrigin);
			// Right
			PlaneEq p1 = new PlaneEq(boxOrigin, pt0 - boxOrigin, pt2 - boxOrigin);
			// Bottom
			PlaneEq p2 = new PlaneEq(boxOrigin, pt2 - boxOrigin, pt3 - boxOrigin);
			// Left
			PlaneEq p3 = new PlaneEq(boxOrigin, pt3 - boxOrigin, pt1 - boxOrigin);
			// Far
			PlaneEq p4 = new PlaneEq(pt7, pt5 - pt7, pt6 - pt7);
			// Near
			PlaneEq p5 = new PlaneEq(pt3, pt2 - pt3, pt1 - pt3);

			// Callers receive the planes in the order left, right, top, bottom, then the far and
			// near planes as labelled above, so any code indexing the result depends on this
			// order.
			return new PlaneEq[] { p3, p1, p0, p2, p4, p5 };
		}

		#endregion Public Methods

	    /// <summary>
	    /// Builds the rectangle in window space, lifts it into the world at the given layer depth,
	    /// and fills it at full opacity (255).
	    /// </summary>
	    public override void Rectangle(object owner, PointD center, double width, double height, double angle, uint layersAwayFromCamera)
	    {
            Polygon poly = GetCenteredRectangleForViewOpenGL(center, width, height, angle, layersAwayFromCamera);
            this.Polygon(poly, RenderFillType.RFT_FILL, 255);
        }

	    /// <summary>
	    /// Rotates the unit square's corners, scaled by width and height, by angle, and offsets
	    /// them to center. The trick is to put center.X and center.Y in the third component, which
	    /// dots with the corner's third component of 1. Example: angle 0, width 10, height 4,
	    /// center (100,50): corner (-0.5,-0.5,1) gives x = 10 * -0.5 + 100 = 95 and y = 4 * -0.5 +
	    /// 50 = 48. Each corner is then unprojected at depth layers * 1/1024.
	    /// </summary>
	    public Polygon GetCenteredRectangleForViewOpenGL(PointD center, double width, double height, double angle, uint layersAwayFromCamera = 1)
	    {
            double cos = angle == 0.0 ? 1.0 : Math.Cos(angle);
            double sin = angle == 0.0 ? 0.0 : Math.Sin(angle);
            // Layer 0 is raised to 1, so the depth is never exactly 0; layer 3, for example, gives
            // 3/1024.
            layersAwayFromCamera = Math.Max(1U, layersAwayFromCamera);

            PointD xPt = new PointD((width*cos), -(height*sin), center.X);
            PointD yPt = new PointD((width*sin), (height*cos), center.Y);
            PointD[] modelPts1 = new PointD[] { new PointD(-0.5, -0.5, 1.0), new PointD(-0.5, 0.5, 1.0), new PointD(0.5, 0.5, 1.0), new PointD(0.5, -0.5, 1.0) };
            Polygon polyTWorld = new Polygon(4);
            for (int kInd = 0; kInd < 4; kInd++)
            {
                PointD pt = new PointD(xPt.DotProduct(modelPts1[kInd]), yPt.DotProduct(modelPts1[kInd]), 0.0);
                PointD tmpPt = UnProject(pt, 0.0009765625 * (layersAwayFromCamera));
                polyTWorld.AddPoint(tmpPt);
            }
	        return polyTWorld;
	    }

		/// <summary>
		/// Fallback glyph for unmapped characters: a solid rectangle 0.61803398875 wide, from y = 0
		/// down to y = -1. Every glyph here hangs from y = 0 downward and uses 1.0 as its nominal
		/// height.
		/// </summary>
		public Polygons Render3DBlock(out double widthX, out double heightY)
		{
			widthX = 0.61803398875;
			heightY = 1.0;

			PointD A = PointD.Origin;
			PointD B = new PointD(0.0 + 0.61803398875, 0.0, 0.0);
			PointD C = new PointD(0.0 + 0.61803398875, 0.0 - 1.0, 0.0);
			PointD D = new PointD(0.0, 0.0 - 1.0, 0.0);

			Polygon polygon = new Polygon(A, B, C, D);

			Polygons polygons = new Polygons(1) { polygon };

			return polygons;
		}

		/// <summary>
		/// The top band of a glyph frame: the full width, from y = 0 down to -thickness.
		/// </summary>
		private Polygon GetTopSegment(double widthX, double thickness)
		{
			PointD A = PointD.Origin;
			PointD B = new PointD(widthX, 0.0, 0.0);

			PointD C = new PointD(widthX, -thickness, 0.0);
			PointD D = new PointD(0.0, -thickness, 0.0);

			Polygon polygon = new Polygon(A, B, C, D);
			return polygon;
		}

		/// <summary>
		/// The right band of the frame, fitted between the top and bottom bands so the pieces tile
		/// without overlapping.
		/// </summary>
		private Polygon GetRightSegment(double widthX, double heightY, double thickness)
		{
			PointD A = new PointD(widthX - thickness, -thickness, 0.0);
			PointD B = new PointD(widthX, -thickness, 0.0);

			PointD C = new PointD(widthX, -(heightY - thickness), 0.0);
			PointD D = new PointD(widthX - thickness, -(heightY - thickness), 0.0);

			Polygon polygon = new Polygon(A, B, C, D);
			return polygon;
		}

		/// <summary>
		/// The bottom band of the frame: the full width, from -(heightY - thickness) down to
		/// -heightY.
		/// </summary>
		private Polygon GetBottomSegment(double widthX, double heightY, double thickness)
		{
			PointD A = new PointD(0.0, -(heightY - thickness), 0.0);
			PointD B = new PointD(widthX, -(heightY - thickness), 0.0);

			PointD C = new PointD(widthX, -heightY, 0.0);
			PointD D = new PointD(0, -heightY, 0.0);

			Polygon polygon = new Polygon(A, B, C, D);
			return polygon;
		}

		/// <summary>
		/// The left band, spanning the same vertical range as the right band.
		/// </summary>
		private Polygon GetLeftSegment(double heightY, double thickness)
		{
			PointD A = new PointD(0.0, -thickness, 0.0);
			PointD B = new PointD(thickness, -thickness, 0.0);

			PointD C = new PointD(thickness, -(heightY - thickness), 0.0);
			PointD D = new PointD(0.0, -(heightY - thickness), 0.0);

			Polygon polygon = new Polygon(A, B, C, D);
			return polygon;
		}

		/// <summary>
		/// Digit zero is the full four-band frame, with thickness 1/6 and width 0.61803398875.
		/// </summary>
		public Polygons Render3DNumberBlock0(out double widthX, out double heightY)
		{
			Polygons polygons = new Polygons(4);

			Polygon top = GetTopSegment(0.61803398875, 0.16666666666666666);
			polygons.Add(top);

			Polygon right = GetRightSegment(0.61803398875, 1.0, 0.16666666666666666);
			polygons.Add(right);

			Polygon bottom = GetBottomSegment(0.61803398875, 1.0, 0.16666666666666666);
			polygons.Add(bottom);

			Polygon left = GetLeftSegment(1.0, 0.16666666666666666);
			polygons.Add(left);

			widthX = 0.61803398875;
			heightY = 1.0;
			return polygons;
		}

		/// <summary>
		/// Digit one uses the narrower 0.49442719 width. Its bottom bar meets a stem 1/6 wide:
		/// 0.16388026 is half of (0.49442719 - 1/6), which centres the stem. A slanted quad from
		/// the stem's top-left corner forms the flag.
		/// </summary>
		public Polygons Render3DNumberBlock1(out double widthX, out double heightY)
		{
			Polygons polygons = new Polygons(4);

			Polygon bottom = GetBottomSegment(0.49442719100000004, 1.0, 0.16666666666666666);
			polygons.Add(bottom);

			PointD A = new PointD(0.16388026216666668, 0.0, 0.0);
			PointD B = new PointD(0.33054692883333336, 0.0, 0.0);

			PointD C = new PointD(0.33054692883333336, -0.8333333333333334, 0.0);
			PointD D = new PointD(0.16388026216666668, -0.8333333333333334, 0.0);

			Polygon p2 = new Polygon(A, B, C, D);
			polygons.Add(p2);

			PointD A1 = new PointD(0.16388026216666668, 0.0, 0.0);
			PointD B1 = new PointD(0.16388026216666668, -0.16666666666666666, 0.0);

			PointD C1 = new PointD(0.0, -0.33054692883333336, 0.0);
			PointD D1 = new PointD(0.0, -0.16388026216666668, 0.0);

			Polygon p3 = new Polygon(A1, B1, C1, D1);
			polygons.Add(p3);

			widthX = 0.49442719100000004;
			heightY = 1.0;
			return polygons;
		}

		/// <summary>
		/// Digit two, from top to bottom: the top band, a right stub from -1/6 to -5/12, a full
		/// middle bar, a left stub from -7/12 to -5/6, and the bottom band. 0.32776052 is the width
		/// minus 1/6, so the right stub is exactly one thickness wide.
		/// </summary>
		public Polygons Render3DNumberBlock2(out double widthX, out double heightY)
		{
			Polygons polygons = new Polygons(5);

			Polygon top = GetTopSegment(0.49442719100000004, 0.16666666666666666);
			polygons.Add(top);

			Polygon bottom = GetBottomSegment(0.49442719100000004, 1.0, 0.16666666666666666);
			polygons.Add(bottom);

			PointD A1 = new PointD(0.32776052433333336, -0.16666666666666666, 0.0);
			PointD B1 = new PointD(0.49442719100000004, -0.16666666666666666, 0.0);
			PointD C1 = new PointD(0.49442719100000004, -0.4166666666666667, 0.0);
			PointD D1 = new PointD(0.32776052433333336, -0.4166666666666667, 0.0);
			Polygon p1 = new Polygon(A1, B1, C1, D1);
			polygons.Add(p1);

			PointD A2 = new PointD(0.0, -0.4166666666666667, 0.0);
			PointD B2 = new PointD(0.49442719100000004, -0.4166666666666667, 0.0);
			PointD C2 = new PointD(0.49442719100000004, -0.5833333333333334, 0.0);
			PointD D2 = new PointD(0.0, -0.5833333333333334, 0.0);
			Polygon p2 = new Polygon(A2, B2, C2, D2);
			polygons.Add(p2);

			PointD A3 = new PointD(0.0, -0.5833333333333334, 0.0);
			PointD B3 = new PointD(0.16666666666666666, -0.5833333333333334, 0.0);
			PointD C3 = new PointD(0.16666666666666666, -0.8333333333333334, 0.0);
			PointD D3 = new PointD(0.0, -0.8333333333333334, 0.0);
			Polygon p3 = new Polygon(A3, B3, C3, D3);
			polygons.Add(p3);

			widthX = 0.49442719100000004;
			heightY = 1.0;
			return polygons;
		}

		/// <summary>
		/// Digit three: the top, right and bottom bands, plus a middle bar that ends at the right
		/// band's inner edge (0.32776052) so the two do not overlap.
		/// </summary>
		public Polygons Render3DNumberBlock3(out double widthX, out double heightY)
		{
			Polygons polygons = new Polygons(4);

			Polygon top = GetTopSegment(0.49442719100000004, 0.16666666666666666);
			polygons.Add(top);

			Polygon right = GetRightSegment(0.49442719100000004, 1.0, 0.16666666666666666);
			polygons.Add(right);

			Polygon bottom = GetBottomSegment(0.49442719100000004, 1.0, 0.16666666666666666);
			polygons.Add(bottom);

			PointD A1 = new PointD(0.0, -0.4166666666666667, 0.0);
			PointD B1 = new PointD(0.32776052433333336, -0.4166666666666667, 0.0);
			PointD C1 = new PointD(0.32776052433333336, -0.5833333333333334, 0.0);
			PointD D1 = new PointD(0.0, -0.5833333333333334, 0.0);
			Polygon p1 = new Polygon(A1, B1, C1, D1);
			polygons.Add(p1);

			widthX = 0.49442719100000004;
			heightY = 1.0;
			return polygons;
		}

		/// <summary>
		/// Digit four: a full-height stem 1/6 wide, a diagonal from the stem's top down to
		/// (0,-2/3), a crossbar left of the stem, and a short stub right of it reaching 0.53470066.
		/// The reported width is 0.61803398875, which is wider than the drawn extent, so the next
		/// letter sits further away.
		/// </summary>
		public Polygons Render3DNumberBlock4(out double widthX, out double heightY)
		{
			Polygons polygons = new Polygons(4);

			PointD A1 = new PointD(0.2847006554166668, 0.0, 0.0);
			PointD B1 = new PointD(0.4513673220833334, 0.0, 0.0);
			PointD C1 = new PointD(0.4513673220833334, -1.0, 0.0);
			PointD D1 = new PointD(0.2847006554166668, -1.0, 0.0);
			Polygon p0 = new Polygon(A1, B1, C1, D1);
			polygons.Add(p0);

			PointD A2 = new PointD(0.2847006554166668, 0.0, 0.0);
			PointD B2 = new PointD(0.2847006554166668, -0.3333333333333333, 0.0);
			PointD C2 = new PointD(0.16666666666666666, -0.6666666666666667, 0.0);
			PointD D2 = new PointD(0.0, -0.6666666666666667, 0.0);
			Polygon p1 = new Polygon(A2, B2, C2, D2);
			polygons.Add(p1);

			PointD A3 = new PointD(0.0, -0.6666666666666667, 0.0);
			PointD B3 = new PointD(0.2847006554166668, -0.6666666666666667, 0.0);
			PointD C3 = new PointD(0.2847006554166668, -0.8333333333333334, 0.0);
			PointD D3 = new PointD(0.0, -0.8333333333333334, 0.0);
			Polygon p2 = new Polygon(A3, B3, C3, D3);
			polygons.Add(p2);

			PointD A4 = new PointD(0.4513673220833334, -0.6666666666666667, 0.0);
			PointD B4 = new PointD(0.5347006554166667, -0.6666666666666667, 0.0);
			PointD C4 = new PointD(0.5347006554166667, -0.8333333333333334, 0.0);
			PointD D4 = new PointD(0.4513673220833334, -0.8333333333333334, 0.0);
			Polygon p3 = new Polygon(A4, B4, C4, D4);
			polygons.Add(p3);

			widthX = 0.61803398875;
			heightY = 1.0;

			return polygons;
		}

		/// <summary>
		/// Digit five mirrors two: a left upper stub, a full middle bar and a right lower stub
		/// between the top and bottom bands.
		/// </summary>
		public Polygons Render3DNumberBlock5(out double widthX, out double heightY)
		{
			Polygons polygons = new Polygons(4);

			Polygon top = GetTopSegment(0.49442719100000004, 0.16666666666666666);
			polygons.Add(top);

			Polygon bottom = GetBottomSegment(0.49442719100000004, 1.0, 0.16666666666666666);
			polygons.Add(bottom);

			PointD A1 = new PointD(0.0, -0.16666666666666666, 0.0);
			PointD B1 = new PointD(0.16666666666666666, -0.16666666666666666, 0.0);
			PointD C1 = new PointD(0.16666666666666666, -0.4166666666666667, 0.0);
			PointD D1 = new PointD(0.0, -0.4166666666666667, 0.0);
			Polygon p1 = new Polygon(A1, B1, C1, D1);
			polygons.Add(p1);

			PointD A2 = new PointD(0.0, -0.4166666666666667, 0.0);
			PointD B2 = new PointD(0.49442719100000004, -0.4166666666666667, 0.0);
			PointD C2 = new PointD(0.49442719100000004, -0.5833333333333334, 0.0);
			PointD D2 = new PointD(0.0, -0.5833333333333334, 0.0);
			Polygon p2 = new Polygon(A2, B2, C2, D2);
			polygons.Add(p2);

			PointD A3 = new PointD(0.32776052433333336, -0.5833333333333334, 0.0);
			PointD B3 = new PointD(0.49442719100000004, -0.5833333333333334, 0.0);
			PointD C3 = new PointD(0.49442719100000004, -0.8333333333333334, 0.0);
			PointD D3 = new PointD(0.32776052433333336, -0.8333333333333334, 0.0);
			Polygon p3 = new Polygon(A3, B3, C3, D3);
			polygons.Add(p3);

			widthX = 0.49442719100000004;
			heightY = 1.0;
			return polygons;
		}

		/// <summary>
		/// Digit six: the top, left and bottom bands, a right lower stub, and a middle bar starting
		/// at the left band's inner edge (1/6).
		/// </summary>
		public Polygons Render3DNumberBlock6(out double widthX, out double heightY)
		{
			Polygons polygons = new Polygons(5);

			Polygon top = GetTopSegment(0.49442719100000004, 0.16666666666666666);
			polygons.Add(top);

			Polygon left = GetLeftSegment(1.0, 0.16666666666666666);
			polygons.Add(left);

			Polygon bottom = GetBottomSegment(0.49442719100000004, 1.0, 0.16666666666666666);
			polygons.Add(bottom);

			PointD A1 = new PointD(0.32776052433333336, -0.5833333333333334, 0.0);
			PointD B1 = new PointD(0.49442719100000004, -0.5833333333333334, 0.0);
			PointD C1 = new PointD(0.49442719100000004, -0.8333333333333334, 0.0);
			PointD D1 = new PointD(0.32776052433333336, -0.8333333333333334, 0.0);
			Polygon p1 = new Polygon(A1, B1, C1, D1);
			polygons.Add(p1);

			PointD A2 = new PointD(0.16666666666666666, -0.4166666666666667, 0.0);
			PointD B2 = new PointD(0.49442719100000004, -0.4166666666666667, 0.0);
			PointD C2 = new PointD(0.49442719100000004, -0.5833333333333334, 0.0);
			PointD D2 = new PointD(0.16666666666666666, -0.5833333333333334, 0.0);
			Polygon p2 = new Polygon(A2, B2, C2, D2);
			polygons.Add(p2);

			widthX = 0.49442719100000004;
			heightY = 1.0;
			return polygons;
		}

		/// <summary>
		/// Digit seven: the top band and one slanted quad from just under the top band's right end
		/// down to the baseline between x = 1/6 and 1/3.
		/// </summary>
		public Polygons Render3DNumberBlock7(out double widthX, out double heightY)
		{
			Polygons polygons = new Polygons(2);

			Polygon top = GetTopSegment(0.49442719100000004, 0.16666666666666666);
			polygons.Add(top);

			PointD A1 = new PointD(0.32776052433333336, -0.16666666666666666, 0.0);
			PointD B1 = new PointD(0.49442719100000004, -0.16666666666666666, 0.0);
			PointD C1 = new PointD(0.3333333333333333, -1.0, 0.0);
			PointD D1 = new PointD(0.16666666666666666, -1.0, 0.0);
			Polygon p1 = new Polygon(A1, B1, C1, D1);
			polygons.Add(p1);

			widthX = 0.49442719100000004;
			heightY = 1.0;
			return polygons;
		}

		/// <summary>
		/// Digit eight is the full frame plus a middle bar between the inner edges of the side
		/// bands: 1/6 to 0.61803399 - 1/6 = 0.45136732.
		/// </summary>
		public Polygons Render3DNumberBlock8(out double widthX, out double heightY)
		{
			Polygons polygons = new Polygons(5);

			Polygon right = GetRightSegment(0.61803398875, 1.0, 0.16666666666666666);
			polygons.Add(right);

			Polygon left = GetLeftSegment(1.0, 0.16666666666666666);
			polygons.Add(left);

			Polygon top = GetTopSegment(0.61803398875, 0.16666666666666666);
			polygons.Add(top);

			Polygon bottom = GetBottomSegment(0.61803398875, 1.0, 0.16666666666666666);
			polygons.Add(bottom);

			PointD A3 = new PointD(0.16666666666666666, -0.4166666666666667, 0.0);
			PointD B3 = new PointD(0.4513673220833334, -0.4166666666666667, 0.0);
			PointD C3 = new PointD(0.4513673220833334, -0.5833333333333334, 0.0);
			PointD D3 = new PointD(0.16666666666666666, -0.5833333333333334, 0.0);
			Polygon p3 = new Polygon(A3, B3, C3, D3);
			polygons.Add(p3);

			widthX = 0.61803398875;
			heightY = 1.0;
			return polygons;
		}

		/// <summary>
		/// Digit nine: the right, top and bottom bands, a left stub down to -7/12, and the middle
		/// bar.
		/// </summary>
		public Polygons Render3DNumberBlock9(out double widthX, out double heightY)
		{
			Polygons polygons = new Polygons(5);

			Polygon rightSegment = GetRightSegment(0.61803398875, 1.0, 0.16666666666666666);
			polygons.Add(rightSegment);

			Polygon top = GetTopSegment(0.61803398875, 0.16666666666666666);
			polygons.Add(top);

			Polygon bottom = GetBottomSegment(0.61803398875, 1.0, 0.16666666666666666);
			polygons.Add(bottom);

			PointD A1 = new PointD(0.0, -0.16666666666666666, 0.0);
			PointD B1 = new PointD(0.16666666666666666, -0.16666666666666666, 0.0);
			PointD C1 = new PointD(0.16666666666666666, -0.5833333333333334, 0.0);
			PointD D1 = new PointD(0.0, -0.5833333333333334, 0.0);
			Polygon p1 = new Polygon(A1, B1, C1, D1);
			polygons.Add(p1);

			PointD A3 = new PointD(0.16666666666666666, -0.4166666666666667, 0.0);
			PointD B3 = new PointD(0.4513673220833334, -0.4166666666666667, 0.0);
			PointD C3 = new PointD(0.4513673220833334, -0.5833333333333334, 0.0);
			PointD D3 = new PointD(0.16666666666666666, -0.5833333333333334, 0.0);
			Polygon p3 = new Polygon(A3, B3, C3, D3);
			polygons.Add(p3);

			widthX = 0.61803398875;
			heightY = 1.0;
			return polygons;
		}

		/// <summary>
		/// A downward-narrowing trapezoid at the top. Here a = 0.61803399 / 4 = 0.15450850, the
		/// taper is a * 0.2 = 0.03090170 per side, and the depth j = a * 1.61803399 = 0.25. The
		/// reported width shrinks to a, so the following letter sits close.
		/// </summary>
		public Polygons Render3DCharacterBlockQuote(out double widthX, out double heightY)
		{
			widthX = 0.61803398875;
			heightY = 1.0;
			double a = widthX*0.25;
			double numOfChars = a*0.2;
			double j = a*1.61803398875;

			Polygons polygons = new Polygons(1);
			PointD a1 = PointD.Origin;
			PointD b1 = new PointD(0.0 + a, 0.0, 0.0);
			PointD c1 = new PointD(0.0 + a - numOfChars, 0.0 - j, 0.0);
			PointD d1 = new PointD(numOfChars, 0.0 - j, 0.0);
			Polygon e = new Polygon(a1, b1, c1, d1);
			polygons.Add(e);

			widthX = a;
			return polygons;
		}

		/// <summary>
		/// Two of the single-quote trapezoids, the second starting a + 0.01 to the right. The
		/// reported width is 2a + 0.01 = 0.31901699.
		/// </summary>
		public Polygons Render3DCharacterBlockDoubleQuote(out double widthX, out double heightY)
		{
			widthX = 0.61803398875;
			heightY = 1.0;
			double a = widthX*0.25;
			double numOfChars = a*0.2;
			double j = a*1.61803398875;

			Polygons polygons = new Polygons(4);
			PointD a1 = PointD.Origin;
			PointD b1 = new PointD(0.0 + a, 0.0, 0.0);
			PointD c1 = new PointD(0.0 + a - numOfChars, 0.0 - j, 0.0);
			PointD d1 = new PointD(numOfChars, 0.0 - j, 0.0);
			Polygon par = new Polygon(a1, b1, c1, d1);
			polygons.Add(par);

			// k is where the second mark begins: the first mark's width plus a 0.01 gap.
			double k = a + 0.01;

			PointD a2 = new PointD(k, 0.0, 0.0);
			PointD b2 = new PointD(k + a, 0.0, 0.0);
			PointD c2 = new PointD(k + a - numOfChars, 0.0 - j, 0.0);
			PointD d2 = new PointD(k + numOfChars, 0.0 - j, 0.0);

			Polygon par2 = new Polygon(a2, b2, c2, d2);
			polygons.Add(par2);

			widthX = 2.0*a + 0.01;
			return polygons;
		}

		/// <summary>
		/// A solid block a = 0.15450850 wide and j = 0.25 tall, resting on the baseline from y =
		/// -0.75 to -1.
		/// </summary>
		public Polygons Render3DCharacterPeriod(out double widthX, out double heightY)
		{
			widthX = 0.61803398875;
			heightY = 1.0;
			double a = widthX*0.25;
			double j = a*1.61803398875;

			Polygons polygons = new Polygons(1);
			PointD a1 = new PointD(0.0, -(heightY - j), 0.0);
			PointD b1 = new PointD(0.0 + a, -(heightY - j), 0.0);
			PointD c1 = new PointD(0.0 + a, -heightY, 0.0);
			PointD d1 = new PointD(0.0, -heightY, 0.0);
			Polygon parallelogram = new Polygon(a1, b1, c1, d1);
			polygons.Add(parallelogram);

			widthX = a;
			return polygons;
		}

		/// <summary>
		/// Like the period but taller, with j = 0.25 + 0.15 = 0.4. heightY is 1.1, so the block
		/// runs from -0.7 to -1.1, hanging 0.1 below the baseline the other glyphs use.
		/// GetTextSize's minimum-height rule keeps this extra depth out of mixed strings.
		/// </summary>
		public Polygons Render3DCharacterComma(out double widthX, out double heightY)
		{
			widthX = 0.61803398875;
			heightY = 1.1;
			double a = widthX*0.25;
			double numOfChars = 0.15;
			double j = a*1.61803398875 + numOfChars;

			Polygons polygons = new Polygons(1);
			PointD a1 = new PointD(0.0, -(heightY - j), 0.0);
			PointD b1 = new PointD(0.0 + a, -(heightY - j), 0.0);
			PointD c1 = new PointD(0.0 + a, -heightY, 0.0);
			PointD d1 = new PointD(0.0, -heightY, 0.0);
			Polygon par = new Polygon(a1, b1, c1, d1);
			polygons.Add(par);

			widthX = a;
			return polygons;
		}

		/// <summary>
		/// A slanted band 1.0 tall: its bottom spans x = 0..a/3 and its top spans 2a/3..a, so it
		/// leans up to the right. GetRenderLetter3D uses it for '/'.
		/// </summary>
		public Polygons Render3DCharacterBackSlash(out double widthX, out double heightY)
		{
			widthX = 0.61803398875;
			heightY = 1.0;
			double a = widthX;
			double j = a*1.61803398875;

			Polygons polygons = new Polygons(1);
			PointD a1 = new PointD(a/3.0, -j, 0.0);
			PointD b1 = new PointD(0.0, -j, 0.0);
			PointD c1 = new PointD(2.0*a/3.0, 0.0, 0.0);
			PointD d1 = new PointD(a, 0.0, 0.0);
			Polygon parallelogram = new Polygon(a1, b1, c1, d1);
			polygons.Add(parallelogram);

			widthX = a;
			return polygons;
		}

		/// <summary>
		/// The mirror of the band above: its top spans x = 0..a/3 and its bottom spans 2a/3..a, so
		/// it leans down to the right. GetRenderLetter3D uses it for '\\'.
		/// </summary>
		public Polygons Render3DCharacterForwardSlash(out double widthX, out double heightY)
		{
			widthX = 0.61803398875;
			heightY = 1.0;
			double a = widthX;
			double j = a*1.61803398875;

			Polygons polygons = new Polygons(1);
			PointD a1 = new PointD(a/3.0, 0.0, 0.0);
			PointD b1 = PointD.Origin;
			PointD c1 = new PointD(2.0*a/3.0, -j, 0.0);
			PointD d1 = new PointD(a, -j, 0.0);
			Polygon parallelogram = new Polygon(a1, b1, c1, d1);
			polygons.Add(parallelogram);

			widthX = a;
			return polygons;
		}

		/// <summary>
		/// A short M starting at 0.55 of the height, with a stroke of 1/8. A top bar runs from x =
		/// a to the full width, between -0.55 and -0.675. The left leg starts half a stroke higher
		/// (-0.4875) so the corner is covered. A centred middle leg and a right leg drop from the
		/// bar's underside to -1. Both 'M' and 'm' use it.
		/// </summary>
		public Polygons Render3DCharacterBlockMetersM(out double widthX, out double heightY)
		{
			heightY = 1.0;
			widthX = 0.61803398875;
			double k = 0.55*heightY;
			double a = heightY/8.0;

			Polygons polygons = new Polygons(4);

			Polygon M;

			double b = -k;
			double c = -(k + a);

			PointD a1 = new PointD(a, b, 0.0);
			PointD b1 = new PointD(widthX, b, 0.0);
			PointD c1 = new PointD(widthX, c, 0.0);
			PointD d1 = new PointD(a, c, 0.0);
			M = new Polygon(a1, b1, c1, d1);

			polygons.Add(M);

			// Starting the left leg at -(k - a/2) makes it overlap the bar, so the outer corner is
			// not left with a notch.
			double d = -(k - 0.5*a);

			PointD a2 = new PointD(0.0, d, 0.0);
			PointD b2 = new PointD(a, d, 0.0);
			PointD c2 = new PointD(a, -heightY, 0.0);
			PointD d2 = new PointD(0.0, -heightY, 0.0);
			M = new Polygon(a2, b2, c2, d2);

			polygons.Add(M);

			PointD a3 = new PointD(0.5*(widthX - a), c, 0.0);
			PointD b3 = new PointD(0.5*(widthX + a), c, 0.0);
			PointD c3 = new PointD(0.5*(widthX + a), -heightY, 0.0);
			PointD d3 = new PointD(0.5*(widthX - a), -heightY, 0.0);
			M = new Polygon(a3, b3, c3, d3);

			polygons.Add(M);

			PointD a4 = new PointD(widthX - a, c, 0.0);
			PointD b4 = new PointD(widthX, c, 0.0);
			PointD c4 = new PointD(widthX, -heightY, 0.0);
			PointD d4 = new PointD(widthX - a, -heightY, 0.0);
			M = new Polygon(a4, b4, c4, d4);

			polygons.Add(M);

			return polygons;
		}

		#region Public Static Methods

		/// <summary>
		/// The gap GetRenderLetter3D adds after every tessellated glyph. The blank space letter
		/// does not receive it.
		/// </summary>
		public static double LetterSpaceingNormalized()
		{
			double spacing = 0.05;
			return spacing;
		}

		/// <summary>
		/// Returns the cached letter for a character code, or builds and caches it. Unlisted
		/// characters get the solid block. Every glyph except space is tessellated against +Z, and
		/// its advance is its width plus the 0.05 gap; for example, '1' gives 0.49442719 + 0.05 =
		/// 0.54442719. The cache belongs to the instance, so each engine fills its own.
		/// </summary>
		public Letter3D GetRenderLetter3D(int letter)
		{
			Letter3D letter3D;
			if (_letter3DList.TryGetValue(letter, out letter3D))
			{
				// Cache hit
				return letter3D;
			}
			double helperDouble;
			double scalingY;
			Polygons polygons;
			switch (letter)
			{
				case '0':
					polygons = Render3DNumberBlock0(out helperDouble, out scalingY);
					break;
				case '1':
					polygons = Render3DNumberBlock1(out helperDouble, out scalingY);
					break;
				case '2':
					polygons = Render3DNumberBlock2(out helperDouble, out scalingY);
					break;
				case '3':
					polygons = Render3DNumberBlock3(out helperDouble, out scalingY);
					break;
				case '4':
					polygons = Render3DNumberBlock4(out helperDouble, out scalingY);
					break;
				case '5':
					polygons = Render3DNumberBlock5(out helperDouble, out scalingY);
					break;
				case '6':
					polygons = Render3DNumberBlock6(out helperDouble, out scalingY);
					break;
				case '7':
					polygons = Render3DNumberBlock7(out helperDouble, out scalingY);
					break;
				case '8':
					polygons = Render3DNumberBlock8(out helperDouble, out scalingY);
					break;
				case '9':
					polygons = Render3DNumberBlock9(out helperDouble, out scalingY);
					break;
				case '\'':
					polygons = Render3DCharacterBlockQuote(out helperDouble, out scalingY);
					break;
				case '\"':
					polygons = Render3DCharacterBlockDoubleQuote(out helperDouble, out scalingY);
					break;
				case 'M':
				case 'm':
					polygons = Render3DCharacterBlockMetersM(out helperDouble, out scalingY);
					break;
				case '.':
					polygons = Render3DCharacterPeriod(out helperDouble, out scalingY);
					break;
				case ',':
					polygons = Render3DCharacterComma(out helperDouble, out scalingY);
					break;
				// Space gets an empty tessellation with an advance of 0.30901699, half the
				// standard glyph width, and no extra gap. It returns early because there is
				// nothing to tessellate.
				case ' ':
					Letter3D spaceLetter = new Letter3D();
					spaceLetter.Tess = new TessInfo();
					spaceLetter.SpaceingX = 0.309016994375;
					spaceLetter.SpaceingY = 1.0;
					_letter3DList.Add(letter, spaceLetter);
					return spaceLetter;
				case '/':
					polygons = Render3DCharacterBackSlash(out helperDouble, out scalingY);
					break;
				case '\\':
					polygons = Render3DCharacterForwardSlash(out helperDouble, out scalingY);
					break;
				default:
					polygons = Render3DBlock(out helperDouble, out scalingY);
					break;
			}

			// Glyph polygons all lie in the z = 0 plane, so +Z is their common normal for
			// tessellation.
			PointD upVec = new PointD(0, 0, 1);

			TessInfo tess = new TessInfo();
			tess.Tesselate(polygons, upVec);

			Letter3D letter3DRet = new Letter3D
			{
				Tess = tess,
				SpaceingX = helperDouble + LetterSpaceingNormalized(),
				SpaceingY = scalingY
			};

			// This is reached only after TryGetValue missed at the start of this call, so the key
			// is not yet present when Add runs.
			_letter3DList.Add(letter, letter3DRet);

			return letter3DRet;
		}

		#endregion Public Static Methods

		/// <summary>
		/// Letter cache keyed by character code, filled on demand by GetRenderLetter3D and never
		/// cleared, so it grows by one entry per distinct character drawn or measured.
		/// </summary>
		private readonly System.Collections.Generic.Dictionary<int, Letter3D> _letter3DList = new System.Collections.Generic.Dictionary<int, Letter3D>(32);

		/// <summary>
		/// A no-op here; a derived engine with a device supplies the real behaviour.
		/// </summary>
		public virtual void MakeCurrent(bool superDetail)
		{

		}

		// What the sketch pad's stereo view and the print and viewport code ask of a 3D engine
		// (Opengl's RENDER_3D does them in GL); an engine without a device keeps nothing for them.
		public virtual void FlushCurrent()
		{
		}

		public virtual void ResetDepth()
		{
		}

		public virtual void ColorMask(bool r, bool g, bool b, bool a)
		{
		}

		/// <summary>
		/// Not read or written anywhere in this class; it is available to derived engines as a
		/// name-to-number texture table.
		/// </summary>
		protected Dictionary<string, uint> _newTextureList = new System.Collections.Generic.Dictionary<string, uint>();

        /// <summary>
        /// Empty here; drawing textured polygons by string id is left to derived engines.
        /// </summary>
        public virtual void TexturedPolygonNew(TessInfo tess, double[] texCoords3dv, string texID)
        {

        }

		/// <summary>
		/// Protected so that only derived engines can construct it.
		/// </summary>
		protected RenderBase3d()
		{ }

		/// <summary>
		/// One static array shared by every engine instance, holding four light definitions. All
		/// four have w = 0, and the last one is dimmer (0.5). Changing an element affects all
		/// engines.
		/// </summary>
		public static LIGHT_DEF[] gbl3DLightDef = new LIGHT_DEF[]
		{
			new LIGHT_DEF(5, 1, 2, 0, 0.75),
			new LIGHT_DEF(-3, 4, 2, 0, 0.75),
			new LIGHT_DEF(-2, -4, 2, 0, 0.75),
			new LIGHT_DEF(1, 2, -5, 0, 0.5),
		};

		/// <summary>
		/// A value type, so reading an element out of gbl3DLightDef gives an independent copy;
		/// changing that copy does not alter the shared array.
		/// </summary>
		[Serializable]
		public struct LIGHT_DEF
		{
			public double x;
			public double y;
			public double z;
			public double w;
			public double relativeIntensity;

			public LIGHT_DEF(double X, double Y, double Z, double W, double ri)
			{
				x = X;
				y = Y;
				z = Z;
				w = W;
				relativeIntensity = ri;
			}
		}

		/// <summary>
		/// A cached glyph: its tessellation in normalized units, the horizontal advance including
		/// any gap, and the height that GetTextSize takes the minimum of.
		/// </summary>
		[Serializable]
		public class Letter3D
		{
			public TessInfo Tess;
			public double SpaceingX;
			public double SpaceingY;
		}

		/// <summary>
		/// Appends an octahedron's eight triangles to polys without clearing the collection. The
		/// six vertices sit on the axes at size * SIN_45_DEGREES from the origin. The four upper
		/// triangles share the +Z vertex and the four lower ones the -Z vertex. The lower triangles
		/// list their base points in reverse, so the two halves wind in opposite directions.
		/// </summary>
		public static void GetOctahedron(double size, Polygons polys)
		{
			size *= Sys.Angle.SIN_45_DEGREES;
			PointD pt1 = new PointD(size, 0, 0);
			PointD pt2 = new PointD(0, size, 0);
			PointD pt4 = new PointD(0, 0, size);

			PointD pt5 = new PointD(-size, 0, 0);
			PointD pt6 = new PointD(0, -size, 0);
			PointD pt8 = new PointD(0, 0, -size);

			Polygon poly1 = new Polygon(pt4, pt1, pt2); // top
			Polygon poly2 = new Polygon(pt4, pt2, pt5);
			Polygon poly3 = new Polygon(pt4, pt5, pt6);
			Polygon poly4 = new Polygon(pt4, pt6, pt1);
			Polygon poly5 = new Polygon(pt8, pt2, pt1);
			Polygon poly6 = new Polygon(pt8, pt5, pt2);
			Polygon poly7 = new Polygon(pt8, pt6, pt5);
			Polygon poly8 = new Polygon(pt8, pt1, pt6);

			polys.Add(poly1);
			polys.Add(poly2);
			polys.Add(poly3);
			polys.Add(poly4);
			polys.Add(poly5);
			polys.Add(poly6);
			polys.Add(poly7);
			polys.Add(poly8);
		}

		#region Texture stuff

		/// <summary>
		/// Assigns texture coordinates to model points from matching Verts and TexCoords lists. The
		/// order of preference is the optional transform, then an exact vertex match, then an
		/// affine interpolation built from the first three vertices; if none applies, a (-1,-1)
		/// marker is returned.
		/// </summary>
		[Serializable]
		public class CustomTexStuff
		{
			[Serializable]
			private struct TriangleIndeces
			{
				public readonly int I;
				public readonly int J;
				public readonly int K;

				/// <summary>
				/// Formats the three indices as "( I J K )".
				/// </summary>
				public override string ToString()
				{
					return "( " + I + " " + J + " " + K + " )";
				}
			}

			public CustomTexStuff()
			{

			}

			/// <summary>
			/// Set by SetupBasis and never cleared. While it is false, unmatched points get the
			/// (-1,-1) marker instead of an interpolated coordinate.
			/// </summary>
			private bool basis;

			private List<Tuple<TriangleIndeces, Mat4, double>> metrics = new List<Tuple<TriangleIndeces, Mat4, double>>();

			/// <summary>
			/// The three vertex indices of the interpolation triangle; SetupBasis always fixes them
			/// at 0, 1 and 2.
			/// </summary>
			private int i;
			private int j;
			private int k;

			/// <summary>
			/// Keeps the caller's list objects themselves, so later changes to them are seen by
			/// lookups. _goodIntegrity, however, reflects the lists only as they were at
			/// construction.
			/// </summary>
			public CustomTexStuff(string imageIDinput, List<PointD> vertsInput, List<PointD> texCoordsInput)
			{
				ImageID = imageIDinput;
				Verts = vertsInput;
				TexCoords = texCoordsInput;
				_goodIntegrity = IsGoodIntegrity();
			}

			private bool _goodIntegrity;

			/// <summary>
			/// If the vertex outline self-intersects, it returns true at once without examining the
			/// texture outline. Otherwise, the texture outline is scaled so its larger bounding
			/// extent becomes 30000 before its own self-intersection test; for example, coordinates
			/// spanning 0..1 are multiplied by 30000. A zero-size outline is tested unscaled.
			/// </summary>
			private bool IsGoodIntegrity()
			{
				Polygon verts = new Polygon(Verts);
				if (verts.SelfIntersect())
				{
					return true;
				}


				Polygon textCoords = new Polygon(TexCoords);

				BoundingCube bc = textCoords.GetBoundingCube();
				double size = Math.Max(bc.DeltaX, bc.DeltaY);

				if (size > 0)
				{
					double scaleSize = 30000.0 / size;

					Mat4 scaleTrans = new Mat4();
					scaleTrans.Scale(new PointD(scaleSize, scaleSize, scaleSize));

					textCoords.Transform(scaleTrans);
				}

				if (textCoords.SelfIntersect())
				{
					return false;
				}

				return true;
			}

			/// <summary>
			/// True when both lists exist, are non-empty and have equal counts. It does not require
			/// the three vertices SetupBasis needs.
			/// </summary>
			public bool IsSelfValid()
			{
				return (Verts != null) && (TexCoords != null) && (Verts.Count > 0) && (Verts.Count == TexCoords.Count);
			}

			/// <summary>
			/// A null tessellation yields an empty array. Otherwise SetupBasis runs first, so
			/// interpolation is available for points with no matching vertex. One coordinate is
			/// produced per tessellation point, in point order.
			/// </summary>
			public double[] GenerateTextureCoordinatesPlease(TessInfo tess)
			{
				if (tess == null)
				{
					return new double[0];
				}
				SetupBasis();
				GeomD texCooedsOut = new GeomD();
				int ptCount = tess.PointCount;
				for (int i = 0; i < ptCount; i++)
				{
					PointD pt = tess.GetPoint(i);
					PointD texIn = GetTextureCoordinateMatchOrIntorpolated(pt);
					texCooedsOut.AddPoint(texIn);
				}
				return texCooedsOut.GetPoints();
			}

			/// <summary>
			/// Idempotent once it succeeds. With fewer than three vertices it returns false and
			/// leaves basis unset, so lookups fall back to the (-1,-1) marker.
			/// </summary>
			public bool SetupBasis()
			{
				if (basis)
				{
					return true;
				}

				if (Verts.Count < 3)
				{
					return false;
				}

				i = 0;
				j = 1;
				k = 2;

				basis = true;
				return true;

			}

			/// <summary>
			/// Optional. When it is set and its transform call reports success, that result takes
			/// priority over every list-based lookup.
			/// </summary>
			public GeoSketchTransform transform;

			public string ImageID;
			public List<PointD> Verts;
			public List<PointD> TexCoords;
			/// <summary>
			/// Tries the transform first. Next it takes the first vertex within a distance of 1.0
			/// of vert and returns its paired coordinate; for example, a vertex at (10,0,0) matches
			/// a query at (10.5,0,0). Next it interpolates if the basis is set. Otherwise it
			/// returns (-1,-1,0).
			/// </summary>
			public PointD GetTextureCoordinateMatchOrIntorpolated(PointD vert)
			{
			    PointD texCoordFromTransform;
			    if (transform != null && transform.TransformSketchToPixelNormWithBehindCheck(vert, out texCoordFromTransform))
			    {
			        return texCoordFromTransform;
			    }

				int count = Verts.Count;
				for (int i = 0; i < count; i++)
				{
					if (Verts[i].IsEqualByDistance(vert, 1.0))
					{
						return TexCoords[i];
					}
				}

				if (basis)
				{
					return GetTextureCoordinateIntorpolated(vert);
				}
				return new PointD(-1, -1, 0);
			}

			/// <summary>
			/// Rebuilds the interpolation matrix on every call. It returns the origin when the
			/// model triangle yields no inverse, for example when vertices 0, 1 and 2 are
			/// collinear.
			/// </summary>
			private PointD GetTextureCoordinateIntorpolated(PointD vert)
			{
				Mat4 transform = GetModelToTextureInteropolationTransform(i, j, k);
				if (transform == null)
				{
					return PointD.Origin;
				}
				return transform.Transform(vert);
			}

			private Mat4 GetModelToTextureInteropolationTransform(int iBasis, int jBasis, int kBasis)
			{
				PointD modelI = Verts[iBasis];
				PointD modelJ = Verts[jBasis] - modelI;
				PointD modelK = Verts[kBasis] - modelI;

				// The third axis is what lets a planar triangle produce an invertible 4x4 matrix.
				// A zero cross product, from collinear vertices, makes the inversion below fail.
				PointD zVecSized = (PointD.CrossProduct(modelJ,modelK)).ScaledVector(0.5 * (modelJ.Magnitude + modelK.Magnitude));
				
				Mat4 modelTransform = new Mat4();
				modelTransform.Set3x4Col(modelJ, modelK, zVecSized, modelI);

				Mat4 modelTransformInv; 
				if (!modelTransform.Inverse4x4(out modelTransformInv))
				{
					return null;
				}


				PointD textI = TexCoords[iBasis];
				PointD textJ = TexCoords[jBasis] - textI;
				PointD textK = TexCoords[kBasis] - textI;

				PointD textVecSized = (PointD.CrossProduct(textJ, textK)).ScaledVector(0.5 * (textJ.Magnitude + textK.Magnitude));

				Mat4 textTransform = new Mat4();
				textTransform.Set3x4Col(textJ, textK, textVecSized, textI);

				return textTransform * modelTransformInv;
			}
		}
        #endregion Texture stuff
    }
}
