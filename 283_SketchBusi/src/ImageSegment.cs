/*
 * Holds one traced region: ids, flat x,y boundary pairs and pixel count.
 */
using System.Collections.Generic;
using Sketch.Sys;

namespace Sketch.Busi
{
	public class ImageSegment
	{
		public int SegmentId;
		public int ColorSliceId;
		public List<int> Boundary;
		public int PixelCount;
		public Polygon SegmentPoly;
		public float[] AverageColor;
	}
}
