namespace Core.Data
{
	/// <summary>
	/// Aerial is 1, so a zero value matches no member.
	/// </summary>
	public enum TransactionType
	{
		Aerial = 1,
		EstimateAdd,
		EstimateDuplicate,
		EstimateDelete,
		Report,
		UserAdd,
		UserDelete,
		// Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
		Address = 8,
		ImageService = 9,
	};
}
