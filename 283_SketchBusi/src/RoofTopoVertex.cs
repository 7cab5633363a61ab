/*
 * A roof point with its own topo ID, the ID of the sketch point it came from, and its position.
 */
using Sketch.CoreEnumerations;
using Sketch.Sys;
using TopoID = Sketch.Busi.RoofTopo.TopoID;

namespace Sketch.Busi
{
	public class RoofTopoVertex
	{
		public PointD _pos;

		public TopoID TopoID
		{
			get;
		}

		public SktID SrcID
		{
			get;
		}

		public RoofTopoVertex(TopoID newId, SktID srcPtId, PointD pos)
		{
			TopoID = newId;
			SrcID = srcPtId;
			_pos = pos;
		}
	}
}
