namespace Jalterel.Core.Pricelist
{
	/// <summary>
	/// Uses to indicate how an undefined item should be treated when applying a taxable/non-taxable rule
	/// </summary>
    public enum TaxableDefault
	{
		/// <summary>
		/// Taxable is first, so an unset default counts as taxable.
		/// </summary>
		Taxable,
		NotTaxable
	}

	/// <summary>
	/// Describes how the order items should be taxed when the selector(s) are in, not in the list
	/// </summary>
	public enum SelectorsToTaxType
	{
		/// <summary>
		/// All ignores the selector list; InList and NotInList test each selector against
		/// SelectorsList.
		/// </summary>
		All = 0,
		InList = 1,
		NotInList = 2
	}

    /// <summary>
    /// Describes how the order items should be taxed when the selector(s) are in, not in the list, or tax task is in itemslist
    /// </summary>
    public enum ItemsToTaxType
    {
        /// <summary>
        /// Same values as SelectorsToTaxType, but applied to ISalesTaxDoc.ItemList.
        /// </summary>
        All = 0,
        InList = 1,
        NotInList = 2
    }

	/// <summary>
	/// TaxableOnlyIf makes taxing depend on the exception's other settings.
	/// </summary>
	public enum TaxableType
	{
		Taxable,
		NotTaxable,
		TaxableOnlyIf
	}

    /// <summary>
    /// With OnlyAmountInExcess, only the part above IExceptionDoc.Amount is taxed. Example: 500
    /// above a 200 threshold taxes 300.
    /// </summary>
    public enum PortionTaxableType
    {
       FullAmount = 0,
       OnlyAmountInExcess = 1      
    }

    /// <summary>
    /// Order of tax and O&amp;P: TaxOnOP taxes the O&amp;P, OPOnTax applies O&amp;P to the tax.
    /// </summary>
    public enum TaxOPType
    {
        Neither = 0,
        TaxOnOP = 1,
        OPOnTax = 2 
    }

    /// <summary>
    /// Which of the two job taxes a rule applies to; Both is 0 and so the default.
    /// </summary>
    public enum TaxJobType
    {
        Both = 0,
        Tax1 = 1,
        Tax2 = 2 
    }
}
