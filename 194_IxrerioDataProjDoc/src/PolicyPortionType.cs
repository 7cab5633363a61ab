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
		Other
    }
}
