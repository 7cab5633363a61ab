// Methods for primitive operations on door/window/fitting/...(the objects that can have attached items.)
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
	// simple data structure that holds total for specific item caption
	public struct Total
    {
		/// <summary>
		/// Identifies the item caption that this total belongs to.
		/// </summary>
		public int itemDefID;
		public double total;
	}
}
