namespace Shared.Project.ItemEntry
{
	/// <summary>
	/// An enumeration of the items that are on the detail screen. The
	/// order represents the normal ordering.
	/// </summary>
	public enum ItemDetailField
	{
		/// <summary>
		/// Values run 0 to 29 in screen order; keep them consecutive if you add fields.
		/// </summary>
		CatSel = 0,
		Calc = 1,
		Act = 2,
		ReplacePrice = 3,
		RemovePrice = 4,
		Quantity = 5,
		Unit = 6,
		Price = 7,
		ReplacementCostValue = 8,
		ActualCashValue = 9,
		LaborMinimum = 10,
		Coverage = 11,
		SubLimitCoverage = 12,
		ApplyFactorToggle = 13,
		ApplyFactorField = 14,
		AdvancedPreferences = 15,
		ApplyOP = 16,
		Taxable = 17,
		TaxJobType = 18,
		ContractorPrice = 19,
		CreditItem = 20,
		DepreciateBy = 21,
		DepreciationPercentage = 22,
		DepreciationAmount = 23,
		DepreciationAge = 24,
		Condition = 25,
		Depreciation = 26,
		TextNote = 27,
		VoiceNote = 28,
		Attribute = 29,
	}
}
