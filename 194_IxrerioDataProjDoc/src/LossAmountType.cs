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
		ProbableIncurred = 3
    }
}
