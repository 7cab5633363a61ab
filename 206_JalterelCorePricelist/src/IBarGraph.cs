using System.IO;


namespace Jalterel.Core.Pricelist
{
	/// <summary>
	/// A bar graph.
	/// </summary>
	public interface IBarGraph
	{
		/// <summary>
		/// Sets the values for a bar.
		/// </summary>
		/// <param name="index">Bar index.</param>
		/// <param name="barName">Name of the bar.</param>
		/// <param name="barTotal">Total of the bar.</param>
		void SetBar(int index, string barName, double barTotal);

		/// <summary>
		/// Gets the image of the graph.
		/// </summary>
		/// <param name="width">Image width.</param>
		/// <param name="height">Image height.</param>
		/// <param name="showTotals">If set to <c>true</c> [show totals].</param>
		MemoryStream GetImage(int width, int height, bool showTotals);
	}
}
