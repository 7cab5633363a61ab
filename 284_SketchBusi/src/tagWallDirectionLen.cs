/*
 * Holds a wall's direction vector, its length and whether it has an opening.
 */
using Sketch.Sys;

namespace Sketch.Busi
{
	public struct tagWallDirectionLen
	{
		public PointD vector;
		public double wallLength;
		public bool hasWallOpening;
	}
}
