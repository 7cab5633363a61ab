namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// BOTH is its own value, not RCV combined with ACV, so test for it directly.
	/// </summary>
	public enum CovApplyTo : int
	{
		RCV = 0,
		ACV = 1,
		BOTH = 2
	}

}
