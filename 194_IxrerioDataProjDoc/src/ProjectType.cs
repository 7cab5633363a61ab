namespace Ixrerio.Data.ProjDoc
{
	public enum ProjectType
	{
		/// <summary>
		/// Unknown is -1, so a default value is Standard. WorkOrder = 2 onward are implicit.
		/// </summary>
		Unknown							= -1,
		Standard						= 0,
		Valuation						= 1,
		WorkOrder,
		XactInfo,
		PricingTask,
		Valuation360,
		FemaFlood
	}
}
