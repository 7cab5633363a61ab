/*
 * Numbered reasons from Unknown = 0 through NotReplaced = 12; Unknown is the default value.
 */
namespace Ixrerio.Data.ProjDoc
{
	public enum LANNERAReasonEnum
	{
		Unknown = 0,
		TooSmall = 1,
		DoesntTest = 2,
		UnableToPrice = 3,
		Removed = 4,
		Contaminated = 5,
		Refused = 6,
		Waived = 7,
		Receipt = 8,
		Loss = 9,
		Courtesy = 10,
		Other = 11,
		NotReplaced = 12
    }
}
