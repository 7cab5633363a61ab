using Core.Sys;

namespace Ixrerio.Interface.ITables
{
	/// <summary>
	/// Implements an object that serves merely to key records for selection
	/// </summary>
	public class PriceListFilterKeyItem
	{
		/// <summary>
		/// Name is the only key for selecting a filter.
		/// </summary>
		[NotNull]
		public string Name { get; set; }
	};
}
