namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Advanced = 0 is the default payment type.
	/// </summary>
	public enum PTPaymentType
	{
		Advanced = 0,
		ACV_RCDeferred = 1,
		LossOfUse = 2
	}
}
