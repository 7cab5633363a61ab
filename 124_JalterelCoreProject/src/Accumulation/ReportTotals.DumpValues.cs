/*
 * Renders the figures held by a ReportTotals instance as one multi-line text, reading each total
 * property and its matching per-coverage getter into a single StringBuilder and returning the
 * result. Coverages are walked by position in _covs.Keys, and on each coverage line the key found
 * at that position is what the getter receives. Sales-tax blocks add an inner walk over positions
 * 0 to _numTaxes-1, and category blocks an outer walk over 0 to _numAddonCat-1. The method body
 * reads state and assigns no field. An exception from any getter ends the call before a string is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Forms;
using Jalterel.Core.Pricelist;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.ResourceStrings.Report;

namespace Jalterel.Core.Project.Accumulation
{
    public partial class ReportTotals
    {
        /// <summary>
        /// Builds a plain-text dump of every estimate total for diagnostics. Each block prints the
        /// overall figure first, then one line per coverage. Money values use the "C" format, so
        /// the currency symbol and separators follow the current culture. With no coverages only
        /// the overall lines appear; with no taxes or categories the nested lines are simply
        /// absent.
        /// </summary>
        public string DumpValues()
        {
            // Grab these values once to avoid calling the methods repeatedly.
            int numCovs = _covs.Count;
            // Category sections loop over this count by index, not by category id.
            int numCategories = _numAddonCat;

            // Every block appends to this one builder in turn, and the text becomes a string only
            // at the return. A block can therefore be moved by moving its Append calls without
            // touching any other block. Even with no coverages, taxes or categories, every header
            // and its gap are still written, so the result runs to hundreds of lines.
            var sb = new StringBuilder();

            // Every block follows the same shape: a header with the overall value, one indented
            // line per coverage, then two blank lines before the next header.
            sb.Append($"Item Total: {ItemTotal:C}\n");
            // Line breaks are the literal "\n", not Environment.NewLine, so the dump has LF
            // endings on every platform. When numCovs is zero this loop body is skipped, and the
            // block is just the header line followed by the gap.
            for (int i = 0; i < numCovs; ++i)
            {
                // Keys are read by position, so the label shows the position i while the lookup
                // uses the key at that position. "Coverage 0" is the first key, not the coverage
                // whose id is 0.
                int coverageId = _covs.Keys[i];
                // With the en-US culture a value of 1234.5 prints as "$1,234.50". The "C" format
                // rounds to the culture's currency decimal digits, which is two for en-US. So
                // 1.001 and 1.004 both print as "$1.00" even though they differ in memory.
                sb.Append($"   Coverage {i}: {GetItemTotalByCov(coverageId):C}\n");
            }
            // Two newlines after the last line of a block leave a blank gap before the next
            // header.
            sb.Append("\n\n");

            // Nothing here adds up the coverage lines to check them against the header. If a
            // header does not equal the sum of its lines, it is printed as is, and the reader has
            // to spot the difference.
            sb.Append($"Labor Minimums Total: {LaborMinimumsTotal:C}\n");
            // The loop variable serves both as the printed label and as the position in
            // _covs.Keys. If the loop were rewritten to iterate the keys directly, the "Coverage
            // n" labels would need a separate counter to keep their present numbering.
            for (int i = 0; i < numCovs; ++i)
            {
                // For keys [2, 11], the first pass reads key 2 and the second reads key 11, while
                // the printed labels stay 0 and 1.
                int coverageId = _covs.Keys[i];
                // No try/catch surrounds these calls. An exception from any getter aborts the
                // whole dump, and the caller gets no text at all, not a partial report.
                sb.Append($"   Coverage {i}: {GetLaborMinimumsByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The PWI and No PWI item blocks are printed one after another. This method neither
            // combines them nor compares them with Item Total, so any relation between the three
            // figures is left for the reader of the dump to check.
            sb.Append($"Item Total PWI: {ItemTotalPWI:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                // Each coverage line makes its own getter call. With n coverages this block reads
                // ItemTotalPWI once and calls GetItemTotalPWIByCov n times, and every later
                // per-coverage block repeats that pattern.
                sb.Append($"   Coverage {i}: {GetItemTotalPWIByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The label is the only thing in the output that tells a reader which figure a line
            // holds. A copied block must therefore have its label text, its total property and its
            // per-coverage getter changed together.
            sb.Append($"Item Total No PWI: {ItemTotalNoPWI:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetItemTotalNoPWIByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // Labels can contain an ampersand and single quotes. They are written literally,
            // because the output is plain text with no escaping for any markup format.
            sb.Append($"Item Total with 'O&P on Tax' Taxes, PWI: {ItemTotalWithAddonsOnTaxTaxesPwi:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetItemTotalWithAddonsOnTaxTaxesPwiByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The interpolated strings pass no format provider, so both the "C" figures and the
            // unformatted numbers follow CultureInfo.CurrentCulture on the calling thread. The
            // same estimate can therefore produce different text under two cultures, with a
            // different currency symbol and different separators.
            sb.Append($"Item Total with 'O&P on Tax' Taxes, No PWI: {ItemTotalWithAddonsOnTaxTaxesNoPwi:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetItemTotalWithAddonsOnTaxTaxesNoPwiByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // Replacement-services figures show up here before tax, and again further down with
            // taxes and as an RCV block. Each one is read from its own member, so the dump shows
            // them side by side rather than deriving one from another.
            sb.Append($"Item Total Replacement Services: {ItemTotalReplServ:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetItemTotalReplServByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // ItemTotalWithAddons is read directly like the other totals. This method adds no
            // addon amount to ItemTotal itself, so the gap between the two headers is for the
            // reader to work out.
            sb.Append($"Item Total With Addons: {ItemTotalWithAddons:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetItemTotalWithAddonsByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The permits-and-fees item blocks follow the same header-plus-coverage pattern. Their
            // figures come ready-made from ReportTotals, and nothing is added here.
            sb.Append($"Item Total With Permits/Fees: {ItemTotalWithPermitsAndFees:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetItemTotalWithPermitsAndFeesByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // This is the last per-coverage item block before the run of single-line labor,
            // material, equipment and soft-cost totals, which have no coverage lines at all.
            sb.Append($"Item Total, No PWI, With Permits/Fees: {ItemTotalNoPwiWithPermitsAndFees:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetItemTotalNoPwiWithPermitsAndFeesByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // These totals have no per-coverage breakdown. The three newlines give the same
            // spacing a block with coverage lines would end with.
            sb.Append($"Labor Total (No \"FEE\" Category Items): {LaborNoFees:C}\n\n\n");
            // Each single-line total carries its own trailing newlines. Any one of these lines can
            // be removed or reordered without disturbing the spacing of its neighbours.
            sb.Append($"Labor Total (No \"FEE\", No PWI, Category Items): {LaborNoFeesNoPwi:C}\n\n\n");
            sb.Append($"Material Total (No \"FEE\" Category Items): {MaterialNoFees:C}\n\n\n");
            // The escaped quotes in these labels come out as plain double quotes, for example
            // Material Total (No "FEE" Category Items): followed by the currency figure.
            sb.Append($"Material Total (No \"FEE\", No PWI, Category Items): {MaterialNoFeesNoPwi:C}\n\n\n");
            sb.Append($"Equipment Total (No \"FEE\" Category Items): {EquipmentNoFees:C}\n\n\n");
            sb.Append($"Equipment Total (No \"FEE\", No PWI, Category Items): {EquipmentNoFeesNoPwi:C}\n\n\n");
            sb.Append($"Soft Costs Total (No \"FEE\" Category Items): {SoftCostsNoFees:C}\n\n\n");
            // These eight lines come in pairs, each pair once with PWI and once without. No pair
            // is summed or differenced here.
            sb.Append($"Soft Costs Total (No \"FEE\", No PWI, Category Items): {SoftCostsNoFeesNoPwi:C}\n\n\n");

            // The label says the figure includes tax. This block reads that figure ready-made from
            // NonContSuppliedTotalWithTax and computes no tax itself.
            sb.Append($"Non-contractor supplied material total (including tax): {NonContSuppliedTotalWithTax:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetNonContSuppliedTotalWithTaxByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The BSC blocks start here and run through BSC with Addons and Tax. Each one pairs a
            // total property with a ByCov getter that takes a coverage key, the same shape as the
            // item blocks.
            sb.Append($"BSC Total: {BSCTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetBSCByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The BSC PWI header and lines come from BSCPWITotal and GetBSCPWIByCov, which are
            // independent of the plain BSC block above.
            sb.Append($"BSC PWI Total: {BSCPWITotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetBSCPWIByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The property and the getter here spell the prefix differently (Bsc versus BSC), and
            // C# names are case-sensitive. A copied block must keep each spelling exactly as it is
            // declared.
            sb.Append($"BSC with Addons on Tax type Taxes Total (No PWI): {BscWithAddonsOnTaxTaxNoPwiTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetBscWithAddonsOnTaxTaxNoPwiByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"BSC with Addons on Tax type Taxes Total (PWI): {BscWithAddonsOnTaxTaxPwiTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetBscWithAddonsOnTaxTaxPwiByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // This is the last BSC block. The subtotal blocks that follow combine items and BSC
            // according to their labels, but the combined values still come from ReportTotals
            // members, not from arithmetic in this method.
            sb.Append($"BSC with Addons and Tax Total: {BSCWithAddonsAndTaxTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetBSCWithAddonsAndTaxByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The formula in the label, ItemTotal + BSC, is only text. The printed value is
            // whatever SubtotalTotal returns, and this method does not add the two earlier headers
            // to check it.
            sb.Append($"Subtotal (ItemTotal + BSC) Total: {SubtotalTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetSubtotalByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The PWI subtotal label names its parts, ItemTotalPWI and BSCPWI. Those two parts
            // appear as separate blocks above, so a reader can add them by hand to compare with
            // this header.
            sb.Append($"Subtotal PWI (ItemTotalPWI + BSCPWI) Total: {SubtotalPWITotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetSubtotalPWIByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Subtotal No PWI (ItemTotalNoPWI + BSCNoPWI) Total: {SubtotalNoPWITotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetSubtotalNoPWIByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // Subtotal With Addons and the three addons-on-tax subtotals below are read
            // independently. Nothing in this method links any of them to Subtotal Total.
            sb.Append($"Subtotal With Addons Total: {SubtotalWithAddonsTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetSubtotalWithAddonsByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The addons-on-tax subtotal appears here once in full and then split into No PWI and
            // PWI in the next two blocks, each with its own property and getter.
            sb.Append($"Subtotal With Addons on Tax Type Taxes Total: {SubtotalWithAddonsOnTaxTaxesTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetSubtotalWithAddonsOnTaxTaxesByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Subtotal With Addons on Tax Type Taxes (No PWI) Total: {SubtotalWithAddonsOnTaxTaxesNoPWITotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetSubtotalWithAddonsOnTaxTaxesNoPWIByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Subtotal With Addons on Tax Type Taxes (PWI) Total: {SubtotalWithAddonsOnTaxTaxesPWITotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetSubtotalWithAddonsOnTaxTaxesPWIByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // Sales tax blocks nest one level deeper: a per-coverage total line, then one line per
            // tax for that coverage.
            sb.Append($"Sales Taxes Line Item Amount (Before BSC) Amount Total: {SalesTaxLineItemAmountTotal:C}\n");
            // Worked example: with keys [5, 9] and _numTaxes of 2, this block writes the header,
            // then "Coverage Total 0" with its "Tax 0" and "Tax 1" lines, then the same three
            // lines for coverage 1. That is seven lines before the gap.
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                // The "Coverage Total" wording is what lets a reader tell a coverage summary from
                // its tax lines, because both use the same three-space indent.
                sb.Append($"   Coverage Total {i}: {GetSalesTaxLineItemAmountByCov(coverageId):C}\n");

                // The tax is passed as its position 0.._numTaxes-1, unlike coverages, which are
                // passed as keys.
                for (int j = 0; j < _numTaxes; ++j)
                {
                    // Tax lines repeat the coverage index so each line reads on its own when the
                    // dump is searched or filtered.
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxLineItemAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            // The gap is appended once, after the whole nested loop, not after each coverage.
            // Coverages inside one sales-tax block therefore follow each other with no blank line
            // between them.
            sb.Append("\n\n");

            // The inner loop reads _numTaxes straight from the field on each outer pass, unlike
            // the coverage count, which was copied into a local at the start.
            sb.Append($"Sales Taxes Line Item Replacement Services Amount (Before BSC) Amount Total: {SalesTaxItemReplServAmountTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxItemReplServAmountByCov(coverageId):C}\n");

                // The tax call passes the coverage key first and the tax position second. Both
                // arguments are int here, so swapping them would still compile but would ask the
                // getter for a different figure.
                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxItemReplServAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // From here on, the sales-tax blocks share the header, Coverage Total and Tax layout.
            // Only the total property and the two getter names change from one block to the next.
            sb.Append($"Sales Taxes Subtotal (Before Addons) Amount Total: {SalesTaxSubtotalAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxSubtotalAmountByCov(coverageId):C}\n");

                // With _numTaxes of 3, this inner loop writes Tax 0, Tax 1 and Tax 2 under each
                // coverage. With _numTaxes of 0, each coverage shows only its Coverage Total line.
                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxSubtotalAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // The PWI subtotal tax block sits between the plain and the No PWI subtotal tax
            // blocks, and each of the three is read separately.
            sb.Append($"Sales Taxes Subtotal PWI (Before Addons) Amount Total: {SalesTaxSubtotalPWIAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxSubtotalPWIAmountByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxSubtotalPWIAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            sb.Append($"Sales Taxes Subtotal (No PWI) (Before Addons) Amount Total: {SalesTaxSubtotalNoPwiNoPfAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxSubtotalNoPwiNoPfAmountByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxSubtotalNoPwiNoPfAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // Sales Taxes Amount Total is followed by its No PWI and PWI splits. The three are
            // independent reads, so the dump can show whether the splits match the whole without
            // this method checking it.
            sb.Append($"Sales Taxes Amount Total: {SalesTaxAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxAmountByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // The No PWI amounts come from SalesTaxNoPwiAmountTotal and its two getters. They are
            // printed, not computed, here.
            sb.Append($"Sales Taxes No PWI Amount Total: {SalesTaxNoPwiAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxNoPwiAmountByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxNoPwiAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // This is the PWI counterpart of the block above, with the same nested layout and the
            // same key and tax-position arguments.
            sb.Append($"Sales Taxes PWI Amount Total: {SalesTaxPWIAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxPWIAmountByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxPWIAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // The label says No PWI, No Permits/Fees, while the member names say
            // NoPwiNoAddlCharges. When tracing a printed value back to its source, search for the
            // getter name rather than the label.
            sb.Append($"Sales Taxes Amount Total (No PWI, No Permits/Fees): {SalesTaxAmountNoPwiNoAddlChargesTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxAmountNoPwiNoAddlChargesByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxAmountNoPwiNoAddlChargesByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // The label describes non-recoverable depreciation as subtracted. The subtraction, if
            // any, happens inside the members called here, and this block only prints their
            // results.
            sb.Append($"Sales Taxes With Non-recoverable Depreciation Subtracted Amount Total: {SalesTaxWNonRecDeprAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxWNonRecDeprAmountByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxWNonRecDeprAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // The header is split over two Append calls only to keep the source line short; the
            // output is still one line.
            sb.Append("Sales Taxes (No PWI )With Non-recoverable Depreciation Subtracted Amount Total: ");
            sb.Append($"{SalesTaxNoPWIWNonRecDeprAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxNoPWIWNonRecDeprAmountByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxNoPWIWNonRecDeprAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // Material and Non-Material sales tax blocks are printed back to back. Nothing here
            // checks them against Sales Taxes Amount Total.
            sb.Append($"Material Sales Taxes Amount Total: {SalesTaxMaterialAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxMaterialAmountByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxMaterialAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // The Non-Material block reuses the nested coverage and tax layout. Its getters take
            // the coverage key and then the tax position, like every other tax getter in this
            // method.
            sb.Append($"Non-Material Sales Taxes Amount Total: {SalesTaxNonMaterialAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxNonMaterialAmountByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxNonMaterialAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // The "On Addons" variant has its own property and getters. It is not derived from the
            // Non-Material block printed just above.
            sb.Append($"Non-Material Sales Taxes On Addons Amount Total: {SalesTaxNonMaterialOnAddonsAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxNonMaterialOnAddonsAmountByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxNonMaterialOnAddonsAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // The contractor-supplied sales tax blocks start here, followed by their DIV_MAT
            // subsets and then the non-contractor-supplied set in the same order.
            sb.Append($"Contractor-Supplied Material Sales Taxes Amount Total: {SalesTaxContSuppliedAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxContSuppliedAmountByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxContSuppliedAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // Each DIV_MAT block sits next to its general contractor-supplied block so the two can
            // be read together. Their getters take the same key and tax-position arguments.
            sb.Append($"Contractor-Supplied DIV_MAT Sales Taxes Amount Total: {SalesTaxCSDivMatAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxCSDivMatAmountByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxCSDivMatAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // This is the last contractor-supplied block. The three non-contractor-supplied blocks
            // that follow mirror this group of three one to one.
            sb.Append($"Contractor-Supplied DIV_MAT Sales Taxes On Addons Amount Total: {SalesTaxCSDivMatOnAddonsAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxCSDivMatOnAddonsAmountByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxCSDivMatOnAddonsAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // The non-contractor-supplied group begins here. Its three blocks use the same labels
            // as the contractor-supplied group, with "Non-" in front.
            sb.Append($"Non-Contractor-Supplied Material Sales Taxes Amount Total: {SalesTaxNonContSuppliedAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxNonContSuppliedAmountByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxNonContSuppliedAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            sb.Append($"Non-Contractor-Supplied DIV_MAT Sales Taxes Amount Total: {SalesTaxNCSDivMatAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxNCSDivMatAmountByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxNCSDivMatAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            sb.Append($"Non-Contractor-Supplied DIV_MAT Sales Taxes On Addons Amount Total: {SalesTaxNCSDivMatOnAddonsAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxNCSDivMatOnAddonsAmountByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxNCSDivMatOnAddonsAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // The addon-related sales tax amount blocks run from here through Sales Taxes on
            // Addons on PWI. Each reads its own members, with no sums computed in this method.
            sb.Append($"Sales Taxes Addons Amount Total: {SalesTaxAddonsAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxAddonsAmountByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxAddonsAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            sb.Append($"Sales Taxes Addons Amount No PWI Total: {SalesTaxAddonsAmountNoPWITotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxAddonsAmountNoPWIByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxAddonsAmountNoPWIByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // The label's "Minus Non-recoverable Depr" describes the figure returned by
            // SalesTaxAddonsMinusNRDeprAmountTotal. This block does no subtraction.
            sb.Append($"Sales Tax on Addons Minus Non-recoverable Depr Amount Total: {SalesTaxAddonsMinusNRDeprAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxAddonsMinusNRDeprAmountByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxAddonsMinusNRDeprAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // The ACV addons tax block prints its own members, so its relation to the other addon
            // tax blocks has to be judged from the printed values.
            sb.Append($"Sales Taxes ACV Addons Amount Total: {SalesTaxAddonsACVAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxAddonsACVAmountByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxAddonsACVAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // Recoverable and non-recoverable depreciation addon tax blocks follow each other, and
            // the combined depreciation block comes two blocks later.
            sb.Append($"Sales Taxes Addons on Recoverable Depreciation Amount Total: {SalesTaxAddonsRecDeprAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxAddonsRecDeprAmountByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxAddonsRecDeprAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            sb.Append($"Sales Taxes Addons on Non-recoverable Depreciation Amount Total: {SalesTaxAddonsNonRecDeprAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxAddonsNonRecDeprAmountByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxAddonsNonRecDeprAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");


            // This combined depreciation block follows the recoverable and non-recoverable blocks
            // above it. Nothing here adds those two together to check it.
            sb.Append($"Sales Taxes on Addons on Depreciation Amount Total: {SalesTaxAddonsDeprAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxAddonsDeprAmountByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxAddonsDeprAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // The addons-on-PWI tax block closes the addon tax group. The depreciation tax blocks
            // that follow are not addon-specific by their labels.
            sb.Append($"Sales Taxes on Addons on PWI Amount Total: {SalesTaxOnAddonsOnPWIAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxOnAddonsOnPWIAmountByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxOnAddonsOnPWIAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // The three depreciation tax blocks run from the whole figure to the recoverable and
            // then the non-recoverable part, each read separately.
            sb.Append($"Sales Taxes on Depreciation Amount Total: {SalesTaxOnDeprAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxOnDeprAmountByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxOnDeprAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            sb.Append($"Sales Taxes on Recoverable Depreciation Amount Total: {SalesTaxOnRecDeprAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxOnRecDeprAmountByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxOnRecDeprAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            sb.Append($"Sales Taxes on Non-recoverable Depreciation Amount Total: {SalesTaxOnNonRecDeprAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxOnNonRecDeprAmountByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxOnNonRecDeprAmountByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // The blocks from here through the non-contractor-supplied DIV_MAT one print the
            // figures labelled Base, in the same nested coverage and tax layout as the amount
            // blocks. A reader can match a base block to its amount block by label.
            sb.Append($"Sales Taxes on Line Items (Before Addons and BSC) Base Total: {SalesTaxLineItemBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxLineItemBaseByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxLineItemBaseByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // The subtotal base block mirrors Sales Taxes Subtotal (Before Addons) Amount Total
            // further up. The two are printed far apart, so search by label to compare them.
            sb.Append($"Sales Taxes Subtotal (Before Addons) Base Total: {SalesTaxSubtotalBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxSubtotalBaseByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxSubtotalBaseByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // The PWI subtotal base uses its own property and getters, and they are not derived
            // here from the plain subtotal base.
            sb.Append($"Sales Taxes PWI Subtotal (Before Addons) Base Total: {SalesTaxSubtotalPWIBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxSubtotalPWIBaseByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxSubtotalPWIBaseByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // As with the amounts, the label says No PWI while the member names also carry NoPf.
            // The printed text does not show that extra qualifier.
            sb.Append($"Sales Taxes (No PWI) Subtotal (Before Addons) Base Total: {SalesTaxSubtotalNoPwiNoPfBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxSubtotalNoPwiNoPfBaseByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxSubtotalNoPwiNoPfBaseByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // The overall base block is followed by its No PWI and PWI splits, which mirrors how
            // the amount blocks are ordered.
            sb.Append($"Sales Taxes Base Total: {SalesTaxBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxBaseByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxBaseByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // The No PWI base comes from its own property and is not computed from the overall
            // base and the PWI base.
            sb.Append($"Sales Taxes, No PWI, Base Total: {SalesTaxNoPwiBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxNoPwiBaseByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxNoPwiBaseByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            sb.Append($"Sales Taxes PWI Base Total: {SalesTaxPWIBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxPWIBaseByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxPWIBaseByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // The "No PWI, No Permits/Fees" base is followed by a permits-and-fees-only base
            // block. The two are read independently.
            sb.Append($"Sales Taxes Base Total (No PWI, No Permits/Fees): {SalesTaxBaseNoPwiNoPfTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxBaseNoPwiNoPfByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxBaseNoPwiNoPfByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // The Permits/Fees base block uses the same nested layout. Its getters receive the
            // coverage key and the tax position as in every other tax block.
            sb.Append($"Sales Taxes Permits/Fees Base Total: {SalesTaxPfBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxPfBaseByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxPfBaseByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");


            // The addons base blocks run from here through the ACV addons base. Each is read
            // directly from its own ReportTotals members.
            sb.Append($"Sales Taxes Addons Base Total: {SalesTaxAddonsBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxAddonsBaseByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxAddonsBaseByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // This is the No PWI variant of the addons base, printed right after the full addons
            // base so the two can be read together.
            sb.Append($"Sales Taxes Addons Base Total (No PWI): {SalesTaxAddonsBaseNoPWITotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxAddonsBaseNoPWIByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxAddonsBaseNoPWIByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            sb.Append($"Sales Taxe on Addons minus non-recoverable depr. Base Total: {SalesTaxAddonsMinusNRDeprBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxAddonsMinusNRDeprBaseByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxAddonsMinusNRDeprBaseByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // This is the ACV addons base, which is the last of the addon base blocks before the
            // material and non-material bases.
            sb.Append($"Sales Taxes Addons ACV Base Total: {SalesTaxAddonsACVBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxAddonsACVBaseByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxAddonsACVBaseByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // The material and non-material base blocks mirror the amount blocks of the same
            // names. Each has its own property and getters.
            sb.Append($"Material Sales Taxes Base Total: {SalesTaxMaterialBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxMaterialBaseByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxMaterialBaseByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            sb.Append($"Non-Material Sales Taxes Base Total: {SalesTaxNonMaterialBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxNonMaterialBaseByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxNonMaterialBaseByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // The non-material on-addons base is read separately from the non-material base above
            // it.
            sb.Append($"Non-Material Sales Taxes on Addons Base Total: {SalesTaxNonMaterialOnAddonsBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxNonMaterialOnAddonsBaseByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxNonMaterialOnAddonsBaseByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // The contractor-supplied base group starts here: the general base, then DIV_MAT, then
            // DIV_MAT on addons, the same order as the amount group.
            sb.Append($"Contractor Supplied Material Sales Taxes Base Total: {SalesTaxContSuppliedBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxContSuppliedBaseByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxContSuppliedBaseByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // Each DIV_MAT base takes the same arguments as its amount counterpart, the coverage
            // key followed by the tax position.
            sb.Append($"Contractor Supplied DIV_MAT Sales Taxes Base Total: {SalesTaxCSDivMatBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxCSDivMatBaseByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxCSDivMatBaseByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            sb.Append($"Contractor Supplied DIV_MAT Sales Taxes On Addons Base Total: {SalesTaxCSDivMatOnAddonsBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxCSDivMatOnAddonsBaseByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxCSDivMatOnAddonsBaseByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            sb.Append($"Non-Contractor Suuplied Material Sales Taxes Base Total: {SalesTaxNonContSuppliedBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxNonContSuppliedBaseByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxNonContSuppliedBaseByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // This non-contractor-supplied DIV_MAT base is the second-to-last nested tax block.
            // After the on-addons variant below, the dump returns to flat coverage lines.
            sb.Append($"Non-Contractor Suuplied DIV_MAT Sales Taxes Base Total: {SalesTaxNCSDivMatBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxNCSDivMatBaseByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxNCSDivMatBaseByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            sb.Append($"Non-Contractor Suuplied DIV_MAT Sales Taxes on Addons Base Total: {SalesTaxNCSDivMatOnAddonsBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage Total {i}: {GetSalesTaxNCSDivMatOnAddonsBaseByCov(coverageId):C}\n");

                for (int j = 0; j < _numTaxes; ++j)
                {
                    sb.Append($"   Coverage {i}: Tax {j}: {GetSalesTaxNCSDivMatOnAddonsBaseByCovByTax(coverageId, j):C}\n");
                }
            }
            sb.Append("\n\n");

            // Item Total with Taxes goes back to the flat layout with no tax lines. The per-tax
            // breakdown is printed only in the sales tax blocks above.
            sb.Append($"Item Total with Taxes (Item Total + Taxes, before BSC): {ItemTotalWithTaxes:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetItemTotalWithTaxesByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // This label is the longest in the item group, but it is still one line: the header
            // text and the "C" figure share a single Append.
            sb.Append($"Item Total Replacement Service with Taxes (Item Total + Taxes, before BSC, only items marked to use the replacement service): {ItemTotalReplServWithTaxes:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetItemTotalReplServWithTaxesByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The RCV blocks start here. Their labels describe what each figure includes, but
            // every figure is read ready-made from a ReportTotals member.
            sb.Append($"RCV Subtotal (Item Total + BSC + Permit + Fees): {RCVNoTaxesNoAddonsTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetRCVNoTaxesNoAddonsByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"RCV Subtotal No PWI (Item Total + BSC + Permit + Fees): {RCVNoTaxesNoAddonsNoPwiTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetRCVNoTaxesNoAddonsNoPwiByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");


            // RCV Total and its PWI and No PWI variants follow one another. A reader can compare
            // them directly, since no blocks sit between them.
            sb.Append($"RCV Total: {RCVTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetRCVByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"RCV Total PWI: {RCVTotalPWI:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetRCVPWIByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"RCV Total (No PWI): {RCVTotalNoPWI:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetRCVNoPWIByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"RCV With Addons Total: {RCVWithTaxesAndAddonsNoPFTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetRCVWithTaxesAndAddonsNoPFByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");


            // The replacement-services RCV block is read from its own member, apart from the
            // replacement-services item totals printed earlier.
            sb.Append($"RCV Replacement Services With Addons Total: {RCVReplServTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetRCVReplServByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // This block and the next one report the amount owed by the insured from two sources:
            // a ReportTotals property here, and _rcvReplServOwedByInsuredSF in the next block.
            sb.Append($"RCV Replacement Services Owed by the Insured Total: {RCVReplServOwedByInsuredTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetRCVReplServOwedByInsuredByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // This block reads the stored figures directly from _rcvReplServOwedByInsuredSF
            // instead of going through a ReportTotals property, so it shows that object's own
            // total and per-id amounts.
            sb.Append($"RCV Replacement Services Owed by the Insured Total (SolveLio Calculation): {_rcvReplServOwedByInsuredSF.GetTotal():C}\n");

            // Coverage positions come from _covs here too. Any id that _rcvReplServOwedByInsuredSF
            // holds but _covs lacks is therefore never printed in this block.
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                // The coverage key serves as the id for GetAmountByID, the same key the other
                // per-coverage getters take.
                sb.Append($"   Coverage {i}: {_rcvReplServOwedByInsuredSF.GetAmountByID(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The RCV-with-addons blocks run from here through the PWI variant. Each pairs a
            // property with a ByCov getter, and the labels describe which parts are left out.
            sb.Append($"RCV With Addons, No BSC, Total: {RCVWithAddonsNoBSCTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetRCVWithAddonsNoBSCByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"RCV With Addons and Taxes, No BSC, PWI Total: {RCVWithAddonsNoBscPwiTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetRCVWithAddonsNoBscPwiByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"RCV With Addons (No PWI) Total: {RCVWithAddonsNoPWITotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetRCVWithAddonsNoPWIByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The price-list-fees variant is printed between the No PWI and PWI addons blocks, and
            // it is read from its own members.
            sb.Append($"RCV With Addons and Price List Fees (No PWI) Total: {RCVWithAddonsAndPriceListFeesNoPwiTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetRCVWithAddonsAndPriceListFeesNoPWIByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"RCV With Addons (PWI) Total: {RCVWithAddonsPWITotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetRCVWithAddonsPWIByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");


            // The permit and fee blocks start here. There is a before-addons total, then a version
            // with addons and taxes, and the price list fees follow as a separate pair.
            sb.Append($"Permit Total (Before Addons): {PermitAndFeesTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetPermitAndFeesByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Permit with Addons and Taxes Total: {PermitAndFeesWithAddonsAndTaxesTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetPermitAndFeesWithAddonsAndTaxesByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // Price list fees get their own before and after pair of blocks, separate from the
            // permit-and-fees pair above.
            sb.Append($"Price List Fees Total (Before Tax and Addons): {PriceListFeesTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetPriceListFeesByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Price List Fees with Tax and Addons Total: {PriceListFeesWithTaxAndAddonsTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetPriceListFeesWithTaxAndAddonsByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // RCV with permit and fees is followed by its No PWI variant, and both are read from
            // ReportTotals members.
            sb.Append($"RCV with Permit and Fees Total: {RCVWithPermitAndFeesTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetRCVWithPermitAndFeesByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"RCV with Permit and Fees, No PWI, Total: {RCVWithPermitAndFeesNoPwiTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetRCVWithPermitAndFeesNoPwiByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The depreciation section starts here. There are three groups (no taxes, with
            // depreciation on addons-on-tax taxes, and plain), each printing recoverable,
            // non-recoverable and total, though the first group starts with the total.
            sb.Append($"Total Depreciation (No Taxes) Total: {TotalDeprecNoTaxesTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetTotalDeprecNoTaxesByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The recoverable and non-recoverable no-tax figures are printed next to Total
            // Depreciation (No Taxes). This method does not add them up against it.
            sb.Append($"Recoverable Depreciation (No Taxes) Total: {RecDeprecNoTaxesTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetRecDeprecNoTaxesByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Non-Recoverable Depreciation (No Taxes) Total: {NonRecDeprecNoTaxesTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetNonRecDeprecNoTaxesByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The label and the value are appended separately but land on one line.
            sb.Append($"Recoverable Depreciation with Depreciation on O&P on Tax Type Taxes Total: ");
            sb.Append($"{RecDeprecWithAddonsOnTaxTaxesTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetRecDeprecWithAddonsOnTaxTaxesByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Non-Recoverable Depreciation with Depreciation on O&P on Tax Type Taxes Total: ");
            sb.Append($"{NonRecDeprecWithAddonsOnTaxTaxesTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetNonRecDeprecWithAddonsOnTaxTaxesByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Total Depreciation with Depreciation on O&P on Tax Type Taxes Total: ");
            sb.Append($"{TotalDeprecWithAddonsOnTaxTaxesTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetTotalDeprecWithAddonsOnTaxTaxesByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The plain depreciation group has recoverable, non-recoverable and total blocks, each
            // read separately.
            sb.Append($"Recoverable Depreciation Total: {RecoverableDeprecTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetRecoverableDeprecByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The property's spelling, NonRecovererableDeprecTotal, differs from the getter's,
            // GetNonRecoverableDeprecByCov. Each must be referred to exactly as it is declared.
            sb.Append($"Non-Recoverable Depreciation Total: {NonRecovererableDeprecTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetNonRecoverableDeprecByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The total depreciation block follows its two parts. The reader can add the two
            // headers by hand to compare with this one.
            sb.Append($"Total Depreciation Total: {TotalDeprecTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetTotalDeprecByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The with-addons depreciation group repeats the recoverable, non-recoverable and
            // total pattern, again with the property spelled Recovererable and the getter spelled
            // Recoverable.
            sb.Append($"Recoverable Depreciation with Addons Total: {RecovererableDeprecWithAddonsTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetRecoverableDeprecWithAddonsByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Non-Recoverable Depreciation with Addons Total: {NonRecovererableDeprecWithAddonsTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetNonRecoverableDeprecWithAddonsByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Total Depreciation with Addons Total: {TotalDeprecWithAddonsTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetTotalDeprecWithAddonsByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // -1 is passed where a coverage id would go, to get the figure for the header line.
            // The loop below passes real keys for the per-coverage lines.
            sb.Append($"SolveLio Summary Recoverable Depreciation Total: {GetSolveLioSummaryRecDeprByCov(-1):C}\n");

            // The header and these lines call the same getter. The only difference is the
            // argument: -1 for the header and a key from _covs for each line.
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetSolveLioSummaryRecDeprByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");


            // The Addons 1 section starts here and runs through the additional-charges block. It
            // is the only part of the dump with by-category breakdowns.
            sb.Append($"Addons 1 BSC Base Total: {Addons1BSCBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1BSCBaseByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // Category sections reverse the nesting used elsewhere: the outer loop is over
            // categories and the inner loop is over coverages, so coverage lines are indented one
            // level further.
            sb.Append("Addons 1 Base By Category:\n");
            // Worked example: with numCategories of 2 and keys [4, 8], this block writes the
            // header, "Category Idx 0", two six-space coverage lines for keys 4 and 8, then
            // "Category Idx 1" with the same two lines. That is seven lines before the gap.
            for (int i = 0; i < numCategories; ++i)
            {
                // GetAddons1BaseByCategory takes the category index i directly.
                sb.Append($"   Category Idx {i}: {GetAddons1BaseByCategory(i):C}\n");

                // The inner loop reuses numCovs and _covs.Keys, so each category shows exactly the
                // coverages the flat blocks show, in the same order.
                for (int j = 0; j < numCovs; ++j)
                {
                    int coverageId = _covs.Keys[j];
                    // The category index and the coverage key are passed together to get that
                    // category's share within one coverage.
                    sb.Append($"      Coverage {j}: {GetAddons1BaseByCategoryByCov(i, coverageId):C}\n");
                }
            }
            // With numCategories of zero, the category loop is skipped and only the value-less
            // header is followed by the gap.
            sb.Append("\n\n");

            // Same layout as the block above, but with the base that also includes addons on BSC
            // and taxes.
            sb.Append("Addons 1 Base (Including addons on BSC & Taxes) By Category:\n");
            // This header also has no value after its colon, so the per-category lines are the
            // only figures this block prints.
            for (int i = 0; i < numCategories; ++i)
            {
                sb.Append($"   Category Idx {i}: {GetAddons1BaseTotalByCategory(i):C}\n");

                for (int j = 0; j < numCovs; ++j)
                {
                    int coverageId = _covs.Keys[j];
                    sb.Append($"      Coverage {j}: {GetAddons1BaseTotalByCategoryByCov(i, coverageId):C}\n");
                }
            }
            sb.Append("\n\n");

            // The flat Addons 1 Base block follows the category views. Its per-coverage lines use
            // three spaces, not six.
            sb.Append($"Addons 1 Base Total: {Addons1BaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1BaseByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // Addons 1 on BSC is shown as an amount here, while its base was printed as the first
            // Addons 1 block above.
            sb.Append($"Addons 1 on BSC Amount Total: {Addons1BSCAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1BSCAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // Like the other by-category headers, this one ends in a colon and carries no figure.
            // The values are in the category and coverage lines below it.
            sb.Append("Addons 1 Amount By Category:\n");
            // The same category count bounds this loop as the two base-by-category loops above, so
            // the three category views list the same category indexes.
            for (int i = 0; i < numCategories; ++i)
            {
                sb.Append($"   Category Idx {i}: {GetAddons1AmountByCategory(i):C}\n");

                for (int j = 0; j < numCovs; ++j)
                {
                    int coverageId = _covs.Keys[j];
                    sb.Append($"      Coverage {j}: {GetAddons1AmountByCategoryByCov(i, coverageId):C}\n");
                }
            }
            sb.Append("\n\n");

            // The flat Addons 1 Amount block comes after its by-category view and is read from its
            // own property, not summed from the categories.
            sb.Append($"Addons 1 Amount Total: {Addons1AmountTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1AmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 1 Amount (No PWI) Total: {Addons1NoPWIAmountTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1NoPWIAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // From here on, the Addons 1 blocks come in base and amount pairs, and each base block
            // is printed directly before its amount block.
            sb.Append($"Addons 1 With Permit and Fees Base Total: {Addons1WithPermitAndFeesBaseTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1WithPermitAndFeesBaseByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 1 With Permit and Fees Amount Total: {Addons1WithPermitAndFeesAmountTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1WithPermitAndFeesAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 1 With Permit and Fees, No PWI, Base Total: {Addons1WithPermitAndFeesNoPwiBaseTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1WithPermitAndFeesNoPwiBaseByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 1 With Permit and Fees, No PWI, Amount Total: {Addons1WithPermitAndFeesNoPwiAmountTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1WithPermitAndFeesNoPwiAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The depreciation-related Addons 1 pairs follow: with depreciation, No PWI with
            // depreciation, recoverable, non-recoverable, and the two with-non-recoverable
            // variants.
            sb.Append($"Addons 1 With Depreciation Base Total: {Addons1WithDeprecBaseTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1WithDeprecBaseByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 1 With Depreciation Amount Total: {Addons1WithDeprecAmountTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1WithDeprecAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 1 No PWI With Depreciation Base Total: {Addons1NoPWIWithDeprecBaseTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1NoPWIWithDeprecBaseByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 1 No PWI With Depreciation Amount Total: {Addons1NoPWIWithDeprecAmountTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1NoPWIWithDeprecAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The recoverable-depreciation base and amount pair is read from its own members. It
            // is not split out of the with-depreciation pair above.
            sb.Append($"Addons 1 on Recoverable Depreciation Base Total: {Addons1RecoverableBaseTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1RecoverableBaseByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 1 on Recoverable Depreciation Amount Total: {Addons1RecoverableAmountTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1RecoverableAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 1 on Non-recoverable Depreciation Base Total: {Addons1NonRecoverableBaseTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1NonRecoverableBaseByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 1 on Non-recoverable Depreciation Amount Total: {Addons1NonRecoverableAmountTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1NonRecoverableAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The with-non-recoverable pair differs from the on-non-recoverable pair above. Each
            // reads its own members, so the labels are the only guide to the difference.
            sb.Append($"Addons 1 With Non Recoverable Depreciation Base Total: {Addons1WithNonRecoverableDeprecBaseTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1WithNonRecoverableDeprecBaseByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 1 With Non Recoverable Depreciation Amount Total: {Addons1WithNonRecoverableDeprecAmountTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1WithNonRecoverableDeprecAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 1 No PWI With Non Recoverable Depreciation Base Total: {Addons1NoPWIWithNonRecoverableDeprecBaseTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1NoPWIWithNonRecoverableDeprecBaseByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 1 No PWI With Non Recoverable Depreciation Amount Total: {Addons1NoPWIWithNonRecoverableDeprecAmountTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1NoPWIWithNonRecoverableDeprecAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The PWI pair, the on-depreciation pair and the permit-and-fees pair complete the
            // base and amount pairs for Addons 1.
            sb.Append($"Addons 1 on PWI Base Total: {Addons1PWIBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1PWIBaseByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 1 on PWI Amount Total: {Addons1PWIAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1PWIAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 1 on Depreciation Base Total: {Addons1OnDeprecBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1OnDeprecBaseByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 1 on Depreciation Amount Total: {Addons1OnDeprecAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1OnDeprecAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The permit-and-fees pair is the last one with a total property. The two blocks after
            // it take their header figure from a getter called with -1.
            sb.Append($"Addons 1 on Permit and Fees Base Total: {Addons1PermitAndFeesBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1PermitAndFeesBaseByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 1 on Permit and Fees Amount Total: {Addons1PermitAndFeesAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1PermitAndFeesAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // This total comes from the per-coverage getter called with -1, as there is no
            // separate total property in this block.
            sb.Append($"Addons 1 on Price List Fees Amount Total: {GetAddons1PriceListFeesAmountByCov(-1):C}\n");

            // The loop passes real coverage keys to the same getter the header called with -1.
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1PriceListFeesAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // -1 gives the overall line here too. Price list fees are kept out of this figure, as
            // the label states.
            sb.Append($"Addons 1 on Additional Charges (excludes Price List Fees) Amount Total: {GetAddons1AdditionalChargesAmountByCov(-1):C}\n");

            // Additional charges are printed after the price-list-fees block, and the label states
            // that the two do not overlap.
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons1AdditionalChargesAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The Addons 2 section has no by-category blocks. Every Addons 2 block uses the flat
            // header-plus-coverage layout, in roughly the same order as Addons 1.
            sb.Append($"Addons 2 Base Total: {Addons2BaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2BaseByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 2 Amount Total: {Addons2AmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2AmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // Here the Addons 2 BSC base is printed after the plain base and amount, whereas
            // Addons 1 put its BSC base first.
            sb.Append($"Addons 2 on BSC Base Total: {Addons2BSCBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2BSCBaseByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 2  on BSC Amount Total: {Addons2BSCAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2BSCAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 2 Amount No PWI Total: {Addons2NoPWIAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2NoPWIAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The Addons 2 permit-and-fees pairs, with and without PWI, follow the same
            // base-then-amount order as the Addons 1 pairs.
            sb.Append($"Addons 2 With Permit and Fees Base Total: {Addons2WithPermitAndFeesBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2WithPermitAndFeesBaseByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 2 With Permit and Fees Amount Total: {Addons2WithPermitAndFeesAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2WithPermitAndFeesAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 2 With Permit and Fees, No PWI, Base Total: {Addons2WithPermitAndFeesNoPwiBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2WithPermitAndFeesNoPwiBaseByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 2 With Permit and Fees, No PWI, Amount Total: {Addons2WithPermitAndFeesNoPwiAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2WithPermitAndFeesNoPwiAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The depreciation pairs for Addons 2 mirror the Addons 1 set one to one, each with
            // its own property and getter names.
            sb.Append($"Addons 2 With Depreciation Base Total: {Addons2WithDeprecBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2WithDeprecBaseByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 2 With Depreciation Amount Total: {Addons2WithDeprecAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2WithDeprecAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 2 No PWI With Depreciation Base Total: {Addons2NoPWIWithDeprecBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2NoPWIWithDeprecBaseByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 2 No PWI With Depreciation Amount Total: {Addons2NoPWIWithDeprecAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2NoPWIWithDeprecAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 2 on Recoverable Depreciation Base Total: {Addons2RecoverableBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2RecoverableBaseByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 2 on Recoverable Depreciation Amount Total: {Addons2RecoverableAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2RecoverableAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 2 on Non-recoverable Depreciation Base Total: {Addons2NonRecoverableBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2NonRecoverableBaseByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 2 on Non-recoverable Depreciation Amount Total: {Addons2NonRecoverableAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2NonRecoverableAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 2 With Non Recoverable Depreciation Base Total: {Addons2WithNonRecoverableDeprecBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2WithNonRecoverableDeprecBaseByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 2 With Non Recoverable Depreciation Amount Total: {Addons2WithNonRecoverableDeprecAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2WithNonRecoverableDeprecAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 2 No PWI With Non Recoverable Depreciation Base Total: {Addons2NoPWIWithNonRecoverableDeprecBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2NoPWIWithNonRecoverableDeprecBaseByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 2 No PWI With Non Recoverable Depreciation Amount Total: {Addons2NoPWIWithNonRecoverableDeprecAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2NoPWIWithNonRecoverableDeprecAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The PWI, on-depreciation and permit-and-fees pairs complete Addons 2 before its two
            // -1 header blocks.
            sb.Append($"Addons 2 on PWI Base Total: {Addons2PWIBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2PWIBaseByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 2 on PWI Amount Total: {Addons2PWIAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2PWIAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");


            sb.Append($"Addons 2 on Depreciation Base Total: {Addons2OnDeprecBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2OnDeprecBaseByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 2 on Depreciation Amount Total: {Addons2OnDeprecAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2OnDeprecAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 2 on Permit and Fees Base Total: {Addons2PermitAndFeesBaseTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2PermitAndFeesBaseByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 2 on Permit and Fees Amount Total: {Addons2PermitAndFeesAmountTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2PermitAndFeesAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // Same -1 convention as the matching Addons 1 block.
            sb.Append($"Addons 2 on Price List Fees Amount Total: {GetAddons2PriceListFeesAmountByCov(-1):C}\n");

            // Each coverage line here passes its key to the getter the header called with -1.
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2PriceListFeesAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Addons 2 on Additional Charges (excludes Price List Fees) Amount Total: {GetAddons2AdditionalChargesAmountByCov(-1):C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddons2AdditionalChargesAmountByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // After the addon sections, the RCV blocks that include permits, fees and addons are
            // printed, with and without PWI.
            sb.Append($"RCV with Permit, Fees and Addons Total: {RCVWithPFAndAddonsTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetRCVWithPFAndAddonsByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"RCV with Permit, Fees and Addons Total, excluding PWI: {RCVWithPFAndAddonsNoPwiTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetRCVWithPFAndAddonsNoPwiByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The formula in the label, RCV_NO_TAXES_NO_ADDONS - DEPRECIATION, is only text. The
            // printed figure comes from ACVNoTaxesNoAddonsTotal, and no subtraction happens here.
            sb.Append($"ACV Total (RCV_NO_TAXES_NO_ADDONS - DEPRECIATION): {ACVNoTaxesNoAddonsTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetACVNoTaxesNoAddonsByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"ACV Total No PWI (RCV_NO_TAXES_NO_ADDONS_NO_PWI - DEPRECIATION): {ACVNoTaxesNoAddonsNoPwiTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetACVNoTaxesNoAddonsNoPwiByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The ACV blocks from here through ACV No PWI With Addons each read a ready-made
            // property and a ByCov getter. None of them is built from the RCV or depreciation
            // blocks above.
            sb.Append($"ACV (No Addons, no BSC): {ACVNoBSC:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetACVNoBSCByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"ACV Subtotal: {ACVSubtotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetACVSubtotalByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"ACV Subtotal (No PWI): {ACVSubtotalNoPWI:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetACVSubtotalNoPWIByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // ACV Total is followed by its minus-PWI counterpart. The two are read separately, so
            // their difference is for the reader to check.
            sb.Append($"ACV Total: {ACVTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetACVByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"ACV Minus PWI Total: {ACVNoPWITotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetACVNoPWIByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The "only non-recoverable depreciation subtracted" pair sits before the plain ACV
            // with permit, fees and addons pair. Comparing the two shows how the recoverable
            // depreciation treatment affects the figure.
            sb.Append($"ACV (only non-recoverable depreciation subtracted) with Permit, Fees and Addons Total: {ACVNonRecWithPFAndAddonsTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetACVNonRecWithPFAndAddonsByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append("ACV (only non-recoverable depreciation subtracted) with Permit, Fees and Addons, No PWI, Total: ");
            sb.Append($"{ACVNonRecWithPFAndAddonsNoPwiTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetACVNonRecWithPFAndAddonsNoPwiByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"ACV with Permit, Fees and Addons Total: {ACVWithPFAndAddonsTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetACVWithPFAndAddonsByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"ACV with Permit, Fees and Addons, No PWI, Total: {ACVWithPFAndAddonsNoPwiTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetACVWithPFAndAddonsNoPwiByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The ACV with-addons blocks close the ACV group, ending with the No PWI variant.
            sb.Append($"ACV With Addons Total: {ACVWithAddonsTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetACVWithAddonsByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"ACV With Addons, No BSC, Total: {ACVWithAddonsNoBSCTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetACVWithAddonsNoBSCByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append("ACV With Addons and Taxes, No BSC, No PWI Total: ");
            sb.Append($"{ACVWithAddonsNoBscNoPwiTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetACVWithAddonsNoBscNoPwiByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"ACV No PWI With Addons Total: {ACVNoPWIWithAddonsTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetACVNoPWIWithAddonsByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The deductible blocks start here: the raw deductible, then a version adjusted
            // against the net claim, then the full residual and the residual.
            sb.Append($"Deduct Total: {DeductTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetDeductByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The label says the deductible is reduced so the net claim never drops below zero. A
            // value lower than Deduct Total means the cap was applied.
            sb.Append($"Deduct Adjusted to keep Net Claim >= 0.00 Total: {DeductACVAdjustedTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetDeductACVAdjustedByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The full residual and the residual are read from separate members. This method does
            // not derive either one from Deduct Total.
            sb.Append($"Deduct Full Residual Total: {DeductFullResidualTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetDeductFullResidualByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Deduct Residual Total: {DeductResidualTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetDeductResidualByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // Salvage retention is capped separately against the ACV and RC net claims, so the two
            // adjusted totals can differ.
            sb.Append($"Salvage Retention, adjusted to keep ACV Net Claim >= 0.00 Total: {SalvRetACVAdjustedTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetSalvRetACVAdjustedByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Salvage Retention, adjusted to keep RC Net Claim >= 0.00 Total: {SalvRetRCAdjustedTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetSalvRetRCAdjustedByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The salvage retention residual pair mirrors the deductible residual pair above,
            // again with full and plain variants.
            sb.Append($"Salvage Retention Full Residual Total: {SRFullResidualTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetSRFullResidualByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Salvage Retention Residual Total: {SRResidualTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetSRResidualByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The insured and salvor salvage totals are printed as two separate blocks after the
            // salvage retention figures.
            sb.Append($"Salvage Insured Total: {SalvageInsuredTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetSalvageInsuredByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");


            sb.Append($"Salvage by Salvor Total: {SalvageSalvorTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetSalvageSalvorByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The advance payment blocks start with the raw total, then the ACV-adjusted and
            // RC-adjusted versions, then the residual pair.
            sb.Append($"Advance Payment(s) Total: {AdvancePaymentsTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetAdvancePaymentsByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The ACV-adjusted and RC-adjusted advance payments are capped against different claim
            // figures, so they can differ from each other and from the raw total.
            sb.Append($"Advance Payment(s) ACV Adjusted Total: {AdvancePaymentsAcvAdjustedTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetAdvancePaymentsAcvAdjustedByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Advance Payment(s) RC Adjusted Total: {AdvancePaymentsRcAdjustedTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetAdvancePaymentsRcAdjustedByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // Residual and residual-adjusted advance payments are read separately, and nothing
            // here computes one from the other.
            sb.Append($"Advance Payment(s) Residual Total: {AdvancePaymentsResidualTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetAdvancePaymentsResidualByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Advance Payment(s) Residual Adjusted Total: {AdvancePaymentsResidualAdjustedTotal:C}\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetAdvancePaymentsResidualAdjustedByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The settlement and later blocks write the figure straight after the label text. Some
            // of these labels end without a colon, so the value follows the text with a single
            // space.
            sb.Append($"ACV Settlement Total {ACVSettlementTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetACVSettlementByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");


            // The second settlement block reads ACVTSettlementTotal and GetACVTSettlementByCov,
            // which are separate from the ACVSettlementTotal pair just above.
            sb.Append($"ACV Settlement Total (Total) {ACVTSettlementTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetACVTSettlementByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");


            // The label mentions a specific report section, but the method prints the figure
            // unconditionally, like every other block.
            sb.Append($"PWI Total with Depreciation Total (used in Carrier A Trade Summary section) {PWITotalWithRecDeprTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetPWITotalWithRecDeprTotalByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // This figure comes from ACVTNoSalvTotal and is listed apart from the settlement
            // figures, even though its label ties it to a specific output.
            sb.Append($"ACV No Salvage Total (used in BraveBex Final Draft) (Total) {ACVTNoSalvTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetACVTNoSalvByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The parenthesised condition in the label is only text. This block prints the figure
            // whether or not that condition holds.
            sb.Append($"ACV No PWI Total With Addons (used in Carrier A PWI W/OP if Deduct+SR exceeds ACV) (Total) {ACVTNoPWIWithAddonsTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetACVTNoPWIWithAddonsByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Net Actual Cash Value Payment No PWI With Addons (used in Carrier A PWI W/OP) Total {NACVPNoPWIWithAddonsTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetNACVPNoPWIWithAddonsByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");


            // Factored Total and Factor Deduction Amount Total are printed as a pair, and this
            // method applies no factor itself.
            sb.Append($"Factored Total {FactoredTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetFactoredTotalByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Factor Deduction Amount Total {FactorDeductionTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetFactorDeductionByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The two net claim blocks are read from separate properties, with and without
            // recoverable depreciation.
            sb.Append($"Net Claim (used in contractor) Total {NetClaimTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetNetClaimByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Net Claim With Recoverable Depreciation (used in contractor) Total {NetClaimWithRecoverableTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetNetClaimWithRecoverableByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // The two Append calls form a single header line. The second call continues the label
            // text and then writes the figure right after it.
            sb.Append("Additional Amount (Recoverable Depeciation (with Addons) + Permit (before addons) : ");
            sb.Append($"Carrier A Style W/WO/OP){AddlAmt:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddlAmtByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // This is the additional amount subtotal. Its Canadian-style counterpart follows as a
            // separate block with its own members.
            sb.Append($"Additional Amount Subtotal No PWI With Addons {AddlAmtSubtotalNoPWIWithAddons:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAddlAmtSubtotalNoPWIWithAddonsByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");


            sb.Append("Additional Amount Subtotal No PWI With Addons - Canadian style ");
            sb.Append($"{AddlAmtSubtotalNoPWIWithAddonsCanadian:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetAddlAmtSubtotalNoPWIWithAddonsCanadianByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // This header is also split across two Append calls. The value is written at the end
            // of the second call, so the whole header is still one line.
            sb.Append("Total Maximum Additional Amount Available If Incurred PWI added back in with Addons ");
            sb.Append($"(used in Carrier A PWI W/OP) Total {TMAAAIIPWIWithAddonsTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetTMAAAIIPWIWithAddonsByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append("Total Maximum Additional Amount Available If Incurred PWI added back in with Addons ");
            sb.Append($"(used in Carrier A Canadian) Total {TMAAAIIPWIWithAddonsCanadianTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetTMAAAIIPWIWithAddonsCanadianByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // Per its label, this figure can be negative; the block that follows shows the same
            // figure kept non-negative.
            sb.Append("Total Amount of Claim If Incurred, PWI taken out, then added back in. (used in Carrier A with O&P - can be negative) Total ");
            sb.Append($"{TAOCIIPWINegTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetTAOCIIPWINegByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // This block reads TAOCIIPWITotal, which is separate from TAOCIIPWINegTotal above.
            // Comparing the two shows whether a negative value was held back.
            sb.Append("Total Amount of Claim If Incurred, PWI taken out, then added back in. (used in Carrier A with O&P) Total ");
            sb.Append($"{TAOCIIPWITotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetTAOCIIPWIByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");


            // The Canadian pair repeats the same two-block pattern: first the figure that can be
            // negative, then its non-negative form.
            sb.Append("Total Amount of Claim If Incurred, PWI taken out, then added back in. (used in Canadian Carrier A - can be negative) Total ");
            sb.Append($"{TAOCIIPWINegCanadianTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetTAOCIIPWINegCanadianByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append("Total Amount of Claim If Incurred, PWI taken out, then added back in. (used in Canadian Carrier A) Total ");
            sb.Append($"{TAOCIIPWICanadianTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];

                sb.Append($"   Coverage {i}: {GetTAOCIIPWICanadianByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // Total Contractor Costs and Net Contractor Payment are the last currency-formatted
            // blocks before the hours and units.
            sb.Append($"Total Contractor Costs Total {TotalContractorCostsTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetTotalContractorCostsByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Net Contractor Payment Total {NetContractorPaymentTotal:C}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetNetContractorPaymentByCov(coverageId):C}\n");
            }
            sb.Append("\n\n");

            // Hours are counts, not money, so no currency format is used. The default ToString of
            // the value appears instead. The extra blank line after this header is part of the
            // existing layout.
            sb.Append($"Labor Burden Hours Total (Adjusted to match unit price) {LaborHoursTotal}\n\n");

            // Without the "C" format, a value of 7.25 prints as "7.25" under en-US but as "7,25"
            // under a culture that uses a comma as the decimal separator. No rounding to two
            // places is applied.
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetLaborHoursTotalByCov(coverageId)}\n");
            }
            sb.Append("\n\n");

            // The PWI and Non-PWI hours blocks also put "\n\n" after the header, so a blank line
            // sits between each of these headers and its coverage lines.
            sb.Append($"Labor Burden Hours PWI Total (Adjusted to match unit price) {LaborHoursTotalPwi}\n\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetLaborHoursTotalPwiByCov(coverageId)}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Labor Burden Hours Non-PWI Total (Adjusted to match unit price) {LaborHoursTotalNoPwi}\n\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetLaborHoursTotalNoPwiByCov(coverageId)}\n");
            }
            sb.Append("\n\n");

            // The unadjusted hours blocks repeat the adjusted set's layout, including the blank
            // line after each header.
            sb.Append($"Labor Burden Hours Total (Unadjusted) {UnAdjLaborHoursTotal}\n\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetUnAdjLaborHoursTotalByCov(coverageId)}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Labor Burden Hours PWI Total (Unadjusted) {UnAdjLaborHoursTotalPwi}\n\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetUnAdjLaborHoursTotalPwiByCov(coverageId)}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Labor Burden Hours Non-PWI Total (Unadjusted) {UnAdjLaborHoursTotalNoPwi}\n\n");
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetUnAdjLaborHoursTotalNoPwiByCov(coverageId)}\n");
            }
            sb.Append("\n\n");

            // Labor units are printed unformatted like hours, with a single newline after the
            // header.
            sb.Append($"Labor Units {LaborUnitsTotal}\n");

            // Labor units follow the usual layout without the blank line after the header. The
            // values are printed in their default text form.
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetLaborUnitsTotalByCov(coverageId)}\n");
            }
            sb.Append("\n\n");

            // The PWI and Non-PWI unit blocks read their own properties. This method does not add
            // them up against Labor Units.
            sb.Append($"Labor Units PWI {LaborUnitsTotalPwi}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetLaborUnitsTotalPwiByCov(coverageId)}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Labor Units Non-PWI {LaborUnitsTotalNoPwi}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetLaborUnitsTotalNoPwiByCov(coverageId)}\n");
            }
            sb.Append("\n\n");

            // The homeowner labor hours blocks use a single newline after the header, unlike the
            // labor burden hours blocks above.
            sb.Append($"Homeowner Labor Hours Total (Adjusted to match unit price) {HomeOwnerLaborHoursTotal}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetHomeOwnerLaborHoursTotalByCov(coverageId)}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Homeowner Labor Hours PWI Total (Adjusted to match unit price) {HomeOwnerLaborHoursTotalNoPwi}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetHomeOwnerLaborHoursTotalNoPwiByCov(coverageId)}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Homeowner Labor Hours Non-PWI Total (Adjusted to match unit price) {HomeOwnerLaborHoursTotalNoPwi}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetHomeOwnerLaborHoursTotalNoPwiByCov(coverageId)}\n");
            }
            sb.Append("\n\n");

            // From here to the end, values are printed without the currency format, even the money
            // amounts. They show in the type's default format, not as currency.
            sb.Append($"Advance Payments Residual PWI Total) {AdvancePaymentsResidualPWITotal}\n");

            // Because these figures carry no "C" format, they show every stored decimal digit and
            // no currency symbol. A residual of 12.5 prints as "12.5" here, where the same value
            // printed earlier as currency would read "$12.50" under en-US.
            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAdvancePaymentsResidualPWIByCov(coverageId)}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Advance Payments Residual PWI Adjusted Total) {AdvancePaymentsResidualPWIAdjTotal}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAdvancePaymentsResidualPWIAdjByCov(coverageId)}\n");
            }
            sb.Append("\n\n");

            // The coinsurance blocks, then the amount-over-limits blocks, each come as a plain and
            // an adjusted pair, read from separate members.
            sb.Append($"Coinsurance RC PWI Total) {CoinsurancePWITotal}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetCoinsurancePWIByCov(coverageId)}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Coinsurance RC Adjusted PWI Total) {CoinsurancePWIAdjTotal}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetCoinsurancePWIAdjByCov(coverageId)}\n");
            }
            sb.Append("\n\n");

            // Amount-over-limits residual and its adjusted form are printed one after the other so
            // their difference can be read off directly.
            sb.Append($"Amount Over Limits Residual PWI Total) {AmountOverLimitsResidualPWITotal}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAmountOverLimitsResidualPWIByCov(coverageId)}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Amount Over Limits Residual Adjusted PWI Total) {AmountOverLimitsResidualPWIAdjTotal}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetAmountOverLimitsResidualPWIAdjByCov(coverageId)}\n");
            }
            sb.Append("\n\n");


            sb.Append($"Deductible Full Residual PWI Total) {DeductFullResidualPWITotal}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetDeductResidualPWIByCov(coverageId)}\n");
            }
            sb.Append("\n\n");

            // The deductible residual adjusted block pairs DeductResidualPWIAdjTotal with
            // GetDeductResidualPWIAdjByCov. Like the rest of this tail section, it is printed
            // unformatted.
            sb.Append($"Deductible Residual PWI Adjusted Total) {DeductResidualPWIAdjTotal}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetDeductResidualPWIAdjByCov(coverageId)}\n");
            }
            sb.Append("\n\n");

            sb.Append($"Salvage Retention Full Residual PWI Total) {SRResidualPWITotal}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetSRResidualPWIByCov(coverageId)}\n");
            }
            sb.Append("\n\n");

            // The salvage retention adjusted residual is read from its own property and getter, in
            // the same unformatted style.
            sb.Append($"Salvage Retention Residual PWI Adjusted Total) {SRResidualPWIAdjTotal}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetSRResidualPWIAdjByCov(coverageId)}\n");
            }
            sb.Append("\n\n");

            // Actual PWI Available is printed just before the last block, and it is read directly
            // like every other figure.
            sb.Append($"Actual PWI Available Total) {ActualPWIAvailableTotal}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetActualPWIAvailableByCov(coverageId)}\n");
            }
            sb.Append("\n\n");

            // The final block reads NetClaimWithPWITotal and GetNetClaimPWIByCov. After its gap,
            // the builder holds the complete dump.
            sb.Append($"Net Claim with Recoverable Depreciation and PWI Total) {NetClaimWithPWITotal}\n");

            for (int i = 0; i < numCovs; ++i)
            {
                int coverageId = _covs.Keys[i];
                sb.Append($"   Coverage {i}: {GetNetClaimPWIByCov(coverageId)}\n");
            }
            sb.Append("\n\n");

            // Blocks are appended in a fixed order, so two dumps of the same estimate can be
            // compared line by line.
            return sb.ToString();
        }
    }
}
