namespace Ixrerio.Interface.ITables
{
	/// <summary>
	/// Implements an object that serves merely to key records for selection
	/// </summary>
	public class PriceListKeyItem
	{
		#region Public members

		/// <summary>
		/// Sole key for price list selection.
		/// </summary>
		public string Name
		{
			get;
			set;
		}

		#endregion
	};
}
