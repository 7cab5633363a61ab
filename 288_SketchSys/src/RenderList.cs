using System;
using System.Collections.Generic;
using Sketch.Interface.Extras;
using Sketch.CoreInterface;

namespace Sketch.Sys
{
	/// <summary>
	/// RenderList allows a list of triangle meshes and scalars
	/// to be cached for quick drawing on a RenderEngine
	/// </summary>
	[Serializable]
	public partial class RenderList
	{
		[Serializable]
		private class GEOM_INFO:IDumpableObject
		{
			/// <summary>
			/// Groups entries so Render, Clear and IsEmpty can act on one set.
			/// </summary>
			public long    setID;
			public int     textureID;
            public string  textureIDcustom;
			public TessInfo geom;
			public GeomD tex;
			/// <summary>
			/// Set by Render; RayIntersects skips entries that were not drawn.
			/// </summary>
			public bool    wasRendered;
			public GEOM_INFO()
			{
				geom		= new TessInfo();
				tex			= new GeomD();
				textureID	= 0;
			}
		};
		private List<GEOM_INFO>	_geomInfos;
		public bool _hasResetAllRenderFlags;

		public RenderList()
		{
			_geomInfos		= new System.Collections.Generic.List<GEOM_INFO>();
		}

		public bool IsEmpty()
		{
			return _geomInfos.Count == 0;
		}

		/// <summary>
		/// True when no entry has this set ID, including when the list is empty.
		/// </summary>
		public bool IsEmpty(long setID)
		{
            return PredicateHelper.TrueForAllSketch(_geomInfos, delegate(GEOM_INFO geom)
            {
                return geom.setID != setID;
            });
		}

		public void Clear()
		{
			_geomInfos.Clear();
		}
		
		public void Clear(long setID)
		{
			_geomInfos.RemoveAll(delegate(GEOM_INFO geomInfo) { return geomInfo.setID == setID; });
		}

		public void Render(long setID, RenderEngine engine, uint displayFlags,
							RenderFillType fillType)
		{
			// Null for engines not derived from RenderBase3d; string texture IDs then fall back to
			// the integer ID.
			RenderBase3d engine3d = engine as RenderBase3d;
			for (int i = 0; i < _geomInfos.Count; ++i)
			{
				GEOM_INFO geomInfos = _geomInfos[i];
				if (geomInfos.setID == setID)
				{
					bool hasTextureID = geomInfos.textureID != 0;
					bool hasTextureIDcustom = !string.IsNullOrEmpty(geomInfos.textureIDcustom);
					bool textured = false;

					// see if we want the textures and
					// animation as well
					if (SktMath.IsFlagOn(displayFlags, 2048u) ||
						SktMath.IsFlagOn(displayFlags, 67108864u))
					{
						// coord is zero if none specified:
						if ((!geomInfos.tex.IsEmpty()) && (hasTextureID || hasTextureIDcustom) &&
							fillType != RenderFillType.RFT_OUTLINE)
						{
							// The string texture ID wins over the integer one when both exist and
							// the engine supports it.
							if (hasTextureIDcustom && engine3d != null)
							{
								engine3d.TexturedPolygonNew(geomInfos.geom,
									geomInfos.tex.GetPoints(),
									geomInfos.textureIDcustom);

							}
							else if (hasTextureID)
							{
								engine.TexturedPolygon(geomInfos.geom,
									geomInfos.tex.GetPoints(),
									geomInfos.textureID);
							}
							// Marked textured even if neither branch drew, so no plain polygon is
							// drawn then either.
							textured = true;
						}
					}

					// default
					if (!textured)
						engine.Polygon(geomInfos.geom, fillType);
					geomInfos.wasRendered = true;
				}
			}
		}

		public void Polygon(Polygon poly, long setID)
		{
			GEOM_INFO geomInfo = new GEOM_INFO();
			geomInfo.setID = setID;
			geomInfo.geom.Tesselate(poly);
			_geomInfos.Add(geomInfo);
		}
		public void Polygon(TessInfo tess, long setID)
		{
			GEOM_INFO geomInfo = new GEOM_INFO();
			geomInfo.setID = setID;
			geomInfo.geom.Set(tess);
			_geomInfos.Add(geomInfo);
		}

		public void TexturedPolygon(TessInfo tess, double[] texCoords3dv,
									int textureID, long setID)
		{
			// Needs x,y,z per point; short or missing coordinates drop the polygon without adding
			// anything.
			if (texCoords3dv == null) return;
			if (texCoords3dv.Length < tess.PointCount * 3) return;

			GEOM_INFO geomInfo	= new GEOM_INFO();
			geomInfo.setID		= setID;
			geomInfo.textureID	= textureID;
			geomInfo.geom.Set(tess);
			for (int i=0; i < tess.PointCount; i++)
			{
				PointD pt = new PointD(texCoords3dv[i * 3], texCoords3dv[i * 3 + 1], texCoords3dv[i * 3 + 2]);
				geomInfo.tex.SetPoint(i, pt);
			}
			_geomInfos.Add(geomInfo);
		}

		public void TexturedPolygonNew(TessInfo tess, double[] texCoords3dv, string textureID, long setID)
		{
			if (texCoords3dv == null) return;
			if (texCoords3dv.Length < tess.PointCount * 3) return;

			GEOM_INFO geomInfo = new GEOM_INFO();
			geomInfo.setID = setID;
			geomInfo.textureIDcustom = textureID;
			geomInfo.geom.Set(tess);
			for (int i=0; i < tess.PointCount; i++)
			{
				int offset = i * 3; // offsets for each axis
				// Only x and y are kept; the third value of each triple is read past and replaced
				// by 0.
				PointD pt = new PointD(texCoords3dv[offset], texCoords3dv[offset + 1], 0); 
				geomInfo.tex.SetPoint(i, pt);
			}
			_geomInfos.Add(geomInfo);
		}
		
		/// <summary>
		/// The bounds of every entry's points.
		/// </summary>
		public BoundingCube GetBoundingCube()
		{
			BoundingCube bc = BoundingCube.Empty;
			foreach (GEOM_INFO geomInfo in _geomInfos)
			{
				for (int i = 0; i < geomInfo.geom.PointCount; i++)
				{
					bc = bc + geomInfo.geom.GetPoint(i);
				}
			}
			return bc;
		}

		public bool RayIntersectsBounds(PointD nearPt, PointD farPt )
		{
			if (_geomInfos.Count == 0)
				return false;

			BoundingCube boundingCube = GetBoundingCube();
			PointD bounceCenter = boundingCube.CenterPoint;
			// Radius is the distance from the centre to a corner, a sphere enclosing the whole
			// box.
			double radiusSq = bounceCenter.DistanceSquared(boundingCube.Lo);

			// Normalize the vector, since we only care about the direction
			PointD normal = PointD.NormalizedVector(nearPt, farPt);

			// How far away is the bounce center from our near point (unlimited ray)
			PointD vec = PointD.Vector(bounceCenter, nearPt);

			// Ray-sphere test: b is the projection of the offset on the unit direction and c the
			// squared offset less the squared radius.
			double b = vec.DotProduct(normal);
			double c = vec.DotProduct(vec) - radiusSq;

			// The near point lies outside the sphere and the ray points away from it, so it cannot
			// hit.
			if (c > 0d && b > 0d)
				return false;

			// A negative discriminant means the line misses the sphere.
			double t = b * b - c;
			if (t < 0d)
				return false;

			return true;

		}

		/// <summary>
		/// Returns true if the ray defined by farPt - nearPt intersects this RenderList
		/// and sets intersectPt to the first point of intersection, and sets t to the scalar
		/// value necessary to multiply our vector by to reach the point (t is in [0...1]).
		/// </summary>
		/// <param name="nearPt"></param>
		/// <param name="farPt"></param>
		/// <param name="intersectPt"></param>
		/// <returns></returns>
		public bool RayIntersects(PointD nearPt, PointD farPt, out PointD intersectPt, out double t)
		{
			intersectPt = PointD.Origin;
			// 2 marks "no hit"; any real hit has t in [0, 1], which the final test relies on.
			t = 2d;

			if (!RayIntersectsBounds(nearPt, farPt))
				return false;

			PointD direction = PointD.Vector(nearPt, farPt);

			foreach (GEOM_INFO geomInfo in _geomInfos)
			{
				if (!geomInfo.wasRendered)
					continue;

				TessInfo verts = geomInfo.geom;
				if (verts._originalpolys == null) continue;
				if (verts._originalpolys.Count == 0) continue;
				
				// Only the first original polygon supplies the normal used for the inside test.
				Polygon face = verts._originalpolys[0];
				PointD faceNormal = face.GetSurfaceNormal();


				if (faceNormal.IsZero()) continue;
				
				// The direction is not normalized, so tt = 1 lands exactly on farPt.
				double tt = verts.RayIntersectT(nearPt, direction);
				if (tt < t && tt >= 0 && tt <= 1) // reset to closest point, parallel lines could blow these up
				{
					// We want an infinite ray
					PointD ttPt = nearPt + direction * tt;

					// Now go through the triangles and see if any of them actually contain our intersection point!
					for (int i = 0, c = verts.TriangleCount; i < c; ++i)
					{
						Polygon tri;
						verts.GetTriangle(i, out tri);
						if (tri.IsPtInsideConvex(ttPt, faceNormal))
						{
							t = tt;
							intersectPt = ttPt;
							break;
						}
					}
				}
			}

			// The closest hit across all entries is kept, because a later one must beat the
			// current t.
			return t < 2;
		}

		public bool ResetWasRenderedAlreadyCalled()
		{
			return _hasResetAllRenderFlags;
		}
		public void ResetWasRenderedResetFlag()
		{
			_hasResetAllRenderFlags = false;
		}
		/// <summary>
		/// Also records that a reset happened, until ResetWasRenderedResetFlag clears it.
		/// </summary>
		public void ResetWasRendered()
		{
			foreach (GEOM_INFO geomInfo in _geomInfos)
			{
				geomInfo.wasRendered = false;
			}
			_hasResetAllRenderFlags = true;
		}
		public void SetWasRendered(bool rendered)
		{
			foreach ( GEOM_INFO geomInfo in _geomInfos)
			{
				geomInfo.wasRendered = rendered;
			}
		}

		public void SetWasRendered(bool rendered, long setID)
		{
			foreach (GEOM_INFO geomInfo in _geomInfos)
			{
				if (geomInfo.setID == setID)
					geomInfo.wasRendered = rendered;
			}
		}
	}
}
