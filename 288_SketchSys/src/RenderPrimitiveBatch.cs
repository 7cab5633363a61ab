using System;
using System.Collections.Generic;

namespace Sketch.Sys
{
	/// <summary>
	/// RenderPrimitiveBatch is meant to be a buffer of vertex information which is easily passed down
	/// to the RenderEngine's batch drawing functions.
	/// </summary>
	[Serializable]
	public class RenderPrimitiveBatch
	{
		// This points to our buffers.
		protected double[] _vertices;
		protected float[] _normals;
		protected float[] _texCoords;

		protected int vertsPerPrim; // Number of vertices per primitive

		/// <summary>
		/// One shared instance, cleared and refilled by each AddPolygon call, so these calls must
		/// not run concurrently.
		/// </summary>
		static protected TessInfo _tessInfo;
		// Use this when you need to get a raw vertex array for a whole BunchOfObjects
		// So you can combine lots of verts inside of it.
		public static TessInfo GetTessInfo()
		{
			if (_tessInfo == null)
				_tessInfo = new TessInfo();
			return _tessInfo;
		}

		public enum PrimType
		{
			Triangles = 1,
			Quads = 2,
		}

		public int TextureID { get; set; }
		public int NumPrims { get; }

		public PrimType PrimitiveType { get; }
		/// <summary>
		/// Reads from the Normalized Vertices and stores normal's and texturecoords in the proper
		/// buffer
		/// </summary>
		/// <param name="primType"></param>
		/// <param name="textureId"></param>
		/// <param name="srcVerts"></param>
		/// <param name="srcNormals"></param>
		/// <param name="srcTexCoords"></param>
		public RenderPrimitiveBatch(PrimType primType, int textureId, List<double> srcVerts, List<float> srcNormals, List<float> srcTexCoords)
		{
			PrimitiveType = primType;

			switch (primType)
			{
				case PrimType.Triangles:
					vertsPerPrim = 3;
					break;
				case PrimType.Quads:
					vertsPerPrim = 4;
					break;
			}

			// Three coordinates per vertex, so a quad takes 12 doubles.
			int vertsPerPrimLin = vertsPerPrim * 3;            // 3 for x,y,z
			TextureID = textureId;
			// A trailing partial primitive is dropped: 30 doubles of triangles give 3 primitives.
			NumPrims = srcVerts.Count / vertsPerPrimLin;    // 3 for x,y,z

			// The lists are copied into arrays, so later changes to them do not touch this batch.
			_vertices = srcVerts.ToArray();
			_normals = srcNormals.ToArray();
			_texCoords = srcTexCoords.ToArray();
		}


		/// <summary>
		/// Tessellates our Polygon and appends the data to the texCoords, normals and vers buffers
		/// </summary>
		/// <param name="newPoly"></param>
		/// <param name="texture"></param>
		/// <param name="textureVector"></param>
		/// <param name="verts"></param>
		/// <param name="normals"></param>
		/// <param name="texCoords"></param>
		public static void AddPolygon(Polygon newPoly, Texture texture, PointD textureVector, List<double> verts, List<float> normals, List<float> texCoords)
		{
			TessInfo tess = RenderPrimitiveBatch.GetTessInfo();
			tess.Clear();
			tess.Tesselate(newPoly);
			RenderPrimitiveBatch.AddTesselatedPolygonData(tess, texture, textureVector, verts, normals, texCoords);
		}

		public static void AddPolygonWithHoles(Polygons newPolys, Texture texture, PointD textureVector, List<double> verts, List<float> normals, List<float> texCoords)
		{
			TessInfo tess = GetTessInfo();
			tess.Clear();

			// One x,y,z normal per input polygon, in the same order as newPolys.
			List<double> normalList = new List<double>(newPolys.Count * 3);
			foreach (Polygon poly in newPolys)
			{
				PointD normal = poly.GetSurfaceNormal();
				normalList.Add(normal.X);
				normalList.Add(normal.Y);
				normalList.Add(normal.Z);
			}
			tess.Tesselate(newPolys, normalList);
			AddTesselatedPolygonData(tess, texture, textureVector, verts, normals, texCoords);
		}


		/// <summary>
		/// Adds Tesselated Polygon Data to the end of the PrimBatch normals, vertices and texCoord buffers
		/// </summary>
		/// <param name="tessInfo"></param>
		/// <param name="texture"></param>
		/// <param name="textureVector"></param>
		/// <param name="verts"></param>
		/// <param name="normals"></param>
		/// <param name="texCoords"></param>
		static void AddTesselatedPolygonData(TessInfo tessInfo, Texture texture, PointD textureVector, List<double> verts, List<float> normals, List<float> texCoords)
		{
			foreach(double vert in tessInfo.GetCoords())
				verts.Add(vert);	// Make double list for buildptrlist

			foreach(double normal in tessInfo.GetNormals())
				normals.Add((float)normal);

			// Texture coords
			GeomD tCoords = new GeomD(tessInfo.PointCount);
			// The first tessellated point anchors the texture mapping; this needs at least one
			// point.
			PointD firstPoint = tessInfo.GetPoint(0);
			if (texture.CalculateCoords(tessInfo, firstPoint, textureVector, tCoords))
			{
				for (int i = 0; i < tCoords.Count; i++)
				{
					PointD pt = tCoords[i];
					texCoords.Add((float)pt.X);
					texCoords.Add((float)pt.Y);
					texCoords.Add((float)pt.Z);
				}
			}
			else
			{
				// Zero coordinates keep the texture buffer the same length as the vertex buffer
				// when mapping fails.
				for (int i = 0; i < tessInfo.PointCount; i++)
				{
					texCoords.Add(0);
					texCoords.Add(0);
					texCoords.Add(0);
				}
			}
		}



		/// <summary>
		/// Renders our batches
		/// </summary>
		/// <param name="engine">Pen</param>
		/// <param name="fillType">Fill Type</param>
		/// <param name="textured">Texture On?</param>
		public void Render(RenderEngine engine, RenderFillType fillType, bool textured)
		{
			if (NumPrims <= 0)
				return;

			// Texture ID 0 asks the engine to draw untextured.
			int texId = textured ? TextureID : 0;

			switch (PrimitiveType)
			{
				case PrimType.Triangles:
					engine.DrawTriangleBatch(NumPrims, _vertices, _normals, _texCoords, texId, fillType);
					break;
				case PrimType.Quads:
					engine.DrawQuadBatch(NumPrims, _vertices, _normals, _texCoords, texId, fillType);
					break;
			}
				

		}

	}
}
