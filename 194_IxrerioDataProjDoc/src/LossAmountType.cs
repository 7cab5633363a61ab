namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Policy = 0, so an unset value reads as Policy.
	/// </summary>
	public enum LossAmountType
	{
		Policy = 0,
		Reserved = 1,
		Loss = 2,
		ProbableIncurred = 3,
		// Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
		LossPayment = 4
    }
}
