using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Implicit values: Building = 0 through Other = 4.
	/// </summary>
	public enum PolicyPortionType
	{
		Building,
		Contents,
		Use,
		Stock,
		Other,
		// Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
		OtherP = 5
    }
}
