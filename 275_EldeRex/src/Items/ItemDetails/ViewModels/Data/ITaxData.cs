/*
 * Taxable is nullable, so callers must handle null as well as true and false.
 */
namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public interface ITaxData
    {
        bool? Taxable { get; }
        bool ContainsMultipleTaxJobTypes { get; }
    }
}
