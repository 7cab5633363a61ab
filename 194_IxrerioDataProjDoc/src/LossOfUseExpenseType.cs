/*
 * Implicit numbering, Rent = 0 to Other = 11; insertion renumbers later members.
 */
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	public enum LossOfUseExpenseType
	{
		Rent,
		Motel,
		Gas,
		Electric,
		Phone,
		Cable,
		Laundry,
		Kennel,
		Parking,
		PublicTransportation,
		Food,
		Other
    }
}
