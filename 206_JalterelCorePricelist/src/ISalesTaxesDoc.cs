namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Interface to the Core C# 'SalesTaxDoc' object.
    /// </summary>
    public interface ISalesTaxesDoc : ICollectionDoc<ISalesTaxDoc>
    {
        /// <summary>
        /// When false, only the first label and code pair is expected to apply.
        /// </summary>
        bool MultipleTaxRates { get; set; }
        string TaxLabel1 { get; set; }
        string TaxLabel2 { get; set; }
        string TaxCode1 { get; set; }
        string TaxCode2 { get; set; }
    }
}
