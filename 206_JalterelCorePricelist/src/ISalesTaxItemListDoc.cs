namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Interface to the Core C# 'SalesTaxItemListDoc' object.
    /// </summary>
    public interface ISalesTaxItemListDoc
    {
        /// <summary>
        /// Name identifies the list that a sales tax refers to through its ItemList value.
        /// </summary>
        string Name { get; set; }
        string Contents { get; set; }
    }
}
