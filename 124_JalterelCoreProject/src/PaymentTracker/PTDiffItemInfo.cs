namespace Jalterel.Core.Project.PaymentTracker
{
	//*******************************************************************************************************
	/// <summary>
	/// Describes a line item that has changed between two estimates.
	/// </summary>
	//*******************************************************************************************************
	public class PTDiffItemInfo
	{
		#region Public Data

		/// <summary>
		/// The type of change that has occurred to the line item.
		/// </summary>
		public PTDiffType	Type;

		/// <summary>
		/// The header in which the item is located.
		/// </summary>
		public string		Header;

		/// <summary>
		/// The category code of the item.
		/// </summary>
		public string		Cat;

		/// <summary>
		/// The price list code of the item.
		/// </summary>
		public string		Sel;

		/// <summary>
		/// The activity code of the item.
		/// </summary>
		public string		Act;

		/// <summary>
		/// The description of the item.
		/// </summary>
		public string		Desc;

		/// <summary>
		/// The total amount of the item previously.
		/// </summary>
		public double		OldACVAmount;

		/// <summary>
		/// The new total amount of the item.
		/// </summary>
		public double		NewACVAmount;

		/// <summary>
		/// The total amount, including O&P, of the item previously.
		/// </summary>
		public double		OldRCVAmount;

		/// <summary>
		/// The new total amount, including O&P, of the item.
		/// </summary>
		public double		NewRCVAmount;

		/// <summary>
		/// The previous quantity of the item.
		/// </summary>
		public double		OldQty;

		/// <summary>
		/// The new quantity of the item.
		/// </summary>
		public double		NewQty;

		/// <summary>
		/// The unit of measure of the item.
		/// </summary>
		public string		Unit;

		/// <summary>
		/// The line number of the item in the estimate.
		/// </summary>
		public string		LinNum;

		/// <summary>
		/// If true, this item has only description changes, but no type, quantity, or amount changes.
		/// </summary>
		public bool			DescOnly;

		#endregion
	}
}
