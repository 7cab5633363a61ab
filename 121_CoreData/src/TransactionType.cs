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
		UserDelete
	};
}
