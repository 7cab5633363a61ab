/*
 * Builds and holds one closed, wound loop of roof lines for a face or hole outline. The
 * constructor stores only the unordered line IDs. InitPolygonOrderedLines must be called before
 * the polygon or the ordered lines are used. It walks the lines head to tail through the shared
 * RoofTopo, using FindAdjacentLineToVertex to find each next line, and stores duplicated lines
 * plus their start points. FixPolygonAndLineWinding then flips both lists together when their
 * winding differs from WindingIsNormal.
 */
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using TopoID = Sketch.Busi.RoofTopo.TopoID;

namespace Sketch.Busi
{
	public class RoofTopoBaseFace
	{
		/// <summary>
		/// Unordered source line IDs of this outline; any order is accepted, since
		/// InitPolygonOrderedLines chains them by shared vertices.
		/// </summary>
		public List<TopoID> _lineIDs;
		/// <summary>
		/// Null until InitPolygonOrderedLines runs, and emptied if the loop does not close.
		/// </summary>
		public List<RoofTopoLine> _orderedLines;
		private Polygon _origPolygon;

		public TopoID TopoID
		{
			get;
		}

		public SktID SrcID
		{
			get;
		}

		public PlaneEq PlaneEquation
		{
			get;
		}

		public bool WindingIsNormal
		{
			get;
		}

		public Polygon GetPolygon => _origPolygon;

		public RoofTopoBaseFace(TopoID newId, SktID srcId, PlaneEq planeEq, List<TopoID> lineIds, bool wantNormalWinding)
		{
			TopoID = newId;
			SrcID = srcId;
			PlaneEquation = planeEq;
			WindingIsNormal = wantNormalWinding;
			_lineIDs = lineIds;
		}

		/// <summary>
		/// Requires at least one line ID. For lines A(v1,v2), B(v2,v3), C(v3,v4), D(v4,v1), the
		/// walk starts at v1, adds the copies v1→v2, v2→v3, v3→v4 and v4→v1 with points v1 to v4,
		/// and stops when the shared vertex is back in v1's ID set.
		/// </summary>
		public void InitPolygonOrderedLines(RoofTopo roofTopo)
		{
			_orderedLines = new List<RoofTopoLine>(_lineIDs.Count);
			_origPolygon = new Polygon(_lineIDs.Count);
			RoofTopoLine roofTopoLine = roofTopo.GetLine(_lineIDs[0]);
			RoofTopoVertex roofTopoVertex = roofTopo.FindOrCreateVertexInPlane(roofTopoLine.Vert0TopoID, PlaneEquation, 1.0);
			// All topo IDs that share the start vertex's source point, so the loop closes even if
			// it returns through a duplicate of v1.
			HashSet<TopoID> vertexIDSet = roofTopo.GetVertexIDSet(roofTopoVertex.SrcID);
			TopoID sharedVertexId;
			TopoID rotateTopoId = roofTopoLine.Vert1TopoID;
			RoofTopoVertex nextVertex = roofTopoVertex;
			do
			{
				RoofTopoVertex roofTopoVertex2 = roofTopo.FindOrCreateVertexInPlane(rotateTopoId, PlaneEquation, 1.0);
				// Each ordered line is a fresh copy with a new ID, running from the previous
				// in-plane vertex to this one, so the source lines in RoofTopo are never
				// reoriented.
				RoofTopoLine item = roofTopoLine.MakeDuplicate(roofTopo.NextID(roofTopoLine.SrcID), nextVertex.TopoID, roofTopoVertex2.TopoID);
				_orderedLines.Add(item);
				_origPolygon.AddPoint(nextVertex._pos);
				nextVertex = roofTopoVertex2;
				sharedVertexId = rotateTopoId;
				// Updates rotateTopoId to the far end of the next line, which drives the next
				// pass.
				roofTopoLine = FindAdjacentLineToVertex(roofTopo, roofTopoLine.TopoID, sharedVertexId, ref rotateTopoId);
			}
			while (roofTopoLine != null && !vertexIDSet.Contains(sharedVertexId));
			// No adjacent line means an open chain, so both lists are emptied and nothing partial
			// is kept.
			if (roofTopoLine == null)
			{
				_origPolygon.Clear();
				_orderedLines.Clear();
			}
			else
			{
				FixPolygonAndLineWinding(_origPolygon, _orderedLines, WindingIsNormal);
			}
		}

		/// <summary>
		/// Returns the first line in _lineIDs, other than curLineId, that touches any duplicate of
		/// the shared vertex, and writes that line's other endpoint into adjacentVertexId.
		/// </summary>
		public RoofTopoLine FindAdjacentLineToVertex(RoofTopo roofTopo, TopoID curLineId, TopoID sharedVertexId, ref TopoID adjacentVertexId)
		{
			RoofTopoVertex vertex = roofTopo.GetVertex(sharedVertexId);
			if (vertex == null)
			{
				return null;
			}
			HashSet<TopoID> vertexIDSet = roofTopo.GetVertexIDSet(vertex.SrcID);
			foreach (TopoID lineID in _lineIDs)
			{
				if (curLineId != lineID)
				{
					RoofTopoLine line = roofTopo.GetLine(lineID);
					if (line.ContainsVertex(vertexIDSet, ref adjacentVertexId))
					{
						return line;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Reverses the line order and swaps each line's endpoints, so the lines still chain head
		/// to tail, and also reverses the polygon to match.
		/// </summary>
		public void FixPolygonAndLineWinding(Polygon poly, List<RoofTopoLine> lines, bool wantNormalWinding)
		{
			if (IsWindingNormal(poly) != wantNormalWinding)
			{
				lines.Reverse();
				foreach (RoofTopoLine line in lines)
				{
					TopoID vert0Id = line.Vert0TopoID;
					line.Vert0TopoID = line.Vert1TopoID;
					line.Vert1TopoID = vert0Id;
				}
				poly.Reverse();
			}
		}

		/// <summary>
		/// Normal winding means poly.IsCWXY() returns true.
		/// </summary>
		public static bool IsWindingNormal(Polygon poly)
		{
			return poly.IsCWXY();
		}

		/// <summary>
		/// A line matches if it shares any flag with findTypes, so the Eave|Rake mask returns both
		/// kinds. Returns null before the ordered lines exist.
		/// </summary>
		public List<RoofTopoLine> FindLinesOfTypes(RoofTopoLine.LineTypeFlags findTypes)
		{
			if (_orderedLines == null)
			{
				return null;
			}
			List<RoofTopoLine> list = new List<RoofTopoLine>(_orderedLines.Count);
			foreach (RoofTopoLine orderedLine in _orderedLines)
			{
				if ((orderedLine.LineType & findTypes) != 0)
				{
					list.Add(orderedLine);
				}
			}
			return list;
		}

		/// <summary>
		/// Ordered lines keep the source ID of the line they were copied from, so this finds the
		/// copy of a given wire line.
		/// </summary>
		public virtual RoofTopoLine GetLineBySrcId(SktID lineSrcId)
		{
			foreach (RoofTopoLine orderedLine in _orderedLines)
			{
				if (orderedLine.SrcID == lineSrcId)
				{
					return orderedLine;
				}
			}
			return null;
		}
	}
}
