/*
 * Stores a rectangle linked to an RSTopic and code, and tests whether a point lies strictly inside
 * it.
 */
namespace Shared.RefSearch
{
	public class HotSpot
	{
		public long Id { get; set; }
		public RSTopic Topic { get; set; }
		public int Height { get; set; }
		public int Left { get; set; }
		public int Top { get; set; }
		public int Width { get; set; }
		public string Code { get; set; }

		public bool Contains(int x, int y)
		{
			// Edges don't count: with Left 10 and Width 5, only x from 11 to 14 passes.
			if ((x > Left) && (x < (Left + Width)) && (y > Top) && (y < (Top + Height)))
			{
				return true;
			}
			return false;
		}
	}
}
