/*
 * Holds one pool row's ID, square footage and type tag, edited in place by its pool item control.
 */
using Core.Sys;

namespace XV.UI.Residential
{
	public class PoolItemData
	{
		/// <summary>
		/// An ID of -1 marks a new row, returned for adding only with footage above zero and a type
		/// tag.
		/// </summary>
		public int ID { get; private set; }
		public int SquareFootage { get; set; }

		[NotNull]
		public string TypeTag { get; set; }

		public PoolItemData(int id, int squareFootage, [NotNull] string typeTag)
		{
			ID = id;
			SquareFootage = squareFootage;
			TypeTag = typeTag;
		}
	}
}
