/*
 * Describes one roof edge between two vertex topo IDs, with type flags, overhang, hole marking and
 * the faces that use it. It supports copying with new endpoints and matching by vertex ID.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using TopoID = Sketch.Busi.RoofTopo.TopoID;

namespace Sketch.Busi
{
	public class RoofTopoLine
	{
		[Flags]
		public enum LineTypeFlags : uint
		{
			None = 0u,
			Eave = 1u,
			Rake = 2u,
			Valley = 4u,
			TransitionValley = 8u,
			Ridge = 0x10u,
			HipRidge = 0x20u,
			TransitionRidge = 0x40u,
			Flash = 0x80u,
			StepFlash = 0x100u,
			ALL = 0x1FFu
		}

		/// <summary>
		/// IDs of faces using this line, held without duplicates by AddFace.
		/// </summary>
		public List<TopoID> _faceIds;

		public TopoID TopoID
		{
			get;
		}

		public SktID SrcID
		{
			get;
		}

		public LineTypeFlags LineType
		{
			get;
			set;
		}

		public double Overhang
		{
			get;
			set;
		}

		public TopoID Vert0TopoID
		{
			get;
			set;
		}

		public TopoID Vert1TopoID
		{
			get;
			set;
		}

		public bool IsHole
		{
			get;
			set;
		}

		public RoofTopoLine(TopoID newId, SktID srcId, TopoID vert0Id, TopoID vert1Id, LineTypeFlags lineType, double overhang)
		{
			TopoID = newId;
			SrcID = srcId;
			Vert0TopoID = vert0Id;
			Vert1TopoID = vert1Id;
			LineType = lineType;
			Overhang = overhang;
			_faceIds = new List<TopoID>(2);
		}

		/// <summary>
		/// Copies source ID, type, overhang, hole flag and face IDs, but gives the copy a new ID
		/// and new endpoints.
		/// </summary>
		public RoofTopoLine MakeDuplicate(TopoID newId, TopoID vert0Id, TopoID vert1Id)
		{
			RoofTopoLine roofTopoLine = new RoofTopoLine(newId, SrcID, vert0Id, vert1Id, LineType, Overhang);
			roofTopoLine._faceIds.AddRange(_faceIds);
			roofTopoLine.IsHole = IsHole;
			return roofTopoLine;
		}

		public void AddFace(TopoID faceId)
		{
			if (!_faceIds.Contains(faceId))
			{
				_faceIds.Add(faceId);
			}
		}

		/// <summary>
		/// Succeeds on the first duplicate ID found at either end of the line. otherVertexId
		/// changes only on a match.
		/// </summary>
		public bool ContainsVertex(HashSet<TopoID> duplicateVertexIds, ref TopoID otherVertexId)
		{
			foreach (TopoID duplicateVertexId in duplicateVertexIds)
			{
				if (ContainsVertex(duplicateVertexId, ref otherVertexId))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// On a match, otherVertexId receives the opposite endpoint.
		/// </summary>
		public bool ContainsVertex(TopoID vertexId, ref TopoID otherVertexId)
		{
			if (Vert0TopoID == vertexId)
			{
				otherVertexId = Vert1TopoID;
				return true;
			}
			if (Vert1TopoID == vertexId)
			{
				otherVertexId = Vert0TopoID;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Direction is from Vert0 to Vert1, so swapping the endpoints flips the vector.
		/// </summary>
		public PointD GetVector(RoofTopo roofTopo)
		{
			RoofTopoVertex vertex = roofTopo.GetVertex(Vert0TopoID);
			RoofTopoVertex vertex2 = roofTopo.GetVertex(Vert1TopoID);
			return PointD.Vector(vertex._pos, vertex2._pos);
		}
	}
}
