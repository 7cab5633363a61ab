/*
 * Plain list of roof wire points with the standard List constructors and no added behaviour.
 */
using System.Collections.Generic;
using Sketch.CoreEnumerations; 

namespace Sketch.Busi
{
	public class RoofWirePoints : List<RoofWirePoint>
	{
		public RoofWirePoints()
		{
		}
		public RoofWirePoints(int capacity) : base(capacity)
		{
		}
		public RoofWirePoints(IEnumerable<RoofWirePoint> collection) : base(collection){}
	}
}
