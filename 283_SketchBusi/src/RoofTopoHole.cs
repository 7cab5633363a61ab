/*
 * A hole outline inside a face, wound opposite to faces because it passes wantNormalWinding as
 * false.
 */
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using TopoID = Sketch.Busi.RoofTopo.TopoID;

namespace Sketch.Busi
{
	public class RoofTopoHole : RoofTopoBaseFace
	{
		public RoofTopoHole(TopoID newId, SktID srcId, PlaneEq planeEq, List<TopoID> lineIds)
			: base(newId, srcId, planeEq, lineIds, wantNormalWinding: false)
		{
		}
	}
}
