/*
 * Declares one sales tax entry: its type, base, rate and result, which items it taxes, an
 * exceptions document, and O&P and job-group settings.
 */
using System;

namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Interface to the Core C# 'SalesTaxDoc' object.
    /// </summary>
    public interface ISalesTaxDoc
    {
        string Type { get; set; }
        string Base { get; set; }
        double Rate { get; set; }
        string Result { get; set; }
        /// <summary>
        /// ItemsToTax says how ItemList applies: to all items, only to listed items, or to all but
        /// listed items.
        /// </summary>
        ItemsToTaxType ItemsToTax { get; set; }
        string ItemList { get; set; }
        string ExceptionsName { get; set; }
        string ItemListContents { get; set; }
        IExceptionsDoc Exceptions { get; }
        IExceptionsDoc CreateExceptionsDoc();
        string PLId { get; set; }
        TaxOPType TaxOP { get; set; }
        TaxJobType TaxJob { get; set; }
    }
}
