/*
 * Snapshot posted by ItemPricingViewModel: a nullable Taxable value and a multiple-tax-job-types
 * flag.
 */
namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public class TaxData : ITaxData
    {
        public bool? Taxable { get; set; }
        public bool ContainsMultipleTaxJobTypes { get; set; }
    }
}
