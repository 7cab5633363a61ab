namespace Core.Data {
	/// <summary>
	/// Selects which address layout is used.
	/// </summary>
	public enum AddressFormats {
		NorthAmerica,
		UK,
		CanadaFormat
	}
}
