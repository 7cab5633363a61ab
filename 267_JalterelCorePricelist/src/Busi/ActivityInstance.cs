namespace Jalterel.Core.Pricelist.Busi
{
	/// <summary>
	/// In response to a query, pricelist.dll will, given an activity code that's part
	/// of an itm, return an ActivityInstance.
	/// </summary>
	public class ActivityInstance
	{
		/// <summary>
		/// These three values can only be set; nothing in this class reads them back.
		/// </summary>
		bool empty; public bool Empty { set { empty = value; } }

		bool unused; public bool Unused { set { unused = value; } }

		ActivityInfo info; public ActivityInfo Info { set { info = value; } }

		#region Properties

		public string Act { get; set; }

		public ItemActivityPrices Prices { get; set; }

		public IItemActivityDoc ItemActivity { get; set; }

		public AssemblyList AsmList { get; set;}

		#endregion

		public ActivityInstance() { }
	}
}
