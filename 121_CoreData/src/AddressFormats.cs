namespace Core.Data {
	/// <summary>
	/// Selects which address layout is used.
	/// </summary>
	public enum AddressFormats {
		NorthAmerica,
		UK,
		CanadaFormat,
		// Named by 063, which no version of the enum held; added at the end, no number moved.
		Government,
		// Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
		International,
	}
}
