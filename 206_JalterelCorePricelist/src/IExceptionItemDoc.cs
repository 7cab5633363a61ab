/*
 * Exception item naming a category, how its selectors are taxed, and a selector list.
 */
namespace Jalterel.Core.Pricelist
{
    public interface IExceptionItemDoc
    {
        string PLId { get; set; }
        string Category { get; set; }
        SelectorsToTaxType SelectorsToTax { get; set; }
        string SelectorsList { get; set; }
    }
}
