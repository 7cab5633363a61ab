/*
 * Builds one long plain-text report of the amounts a ReportTotals instance has accumulated, for
 * reading while debugging. DumpValues runs through a fixed list of sections. Each section writes a
 * label with an overall figure, taken from a property or from a ByCov getter called with -1, and
 * most then write one line per entry of _covs by passing that entry's key to the matching ByCov
 * getter. Sales-tax sections nest a loop over _numTaxes, and three add-on sections loop over
 * _numAddonCat, passing raw indexes. The string is returned only after every section is written,
 * so a getter that throws yields no output at all.
 */
using System;
using System.Text;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Sketch.Interface;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.ProjAccum
{
	public partial class ReportTotals 
	{
		#region Routines for debugging
		/// <summary>
		/// Returns the whole dump as one string built in a single pass. Sections always come out in
		/// the order written below, so two dumps with the same coverage and tax counts can be
		/// compared line by line. Every line ends with a bare line feed rather than
		/// Environment.NewLine, so the text has the same shape on every platform.
		/// </summary>
		public string DumpValues()
		{
			// The coverage count is read once and bounds every coverage loop below. The label
			// printed for a coverage is its loop position, not its ID: with keys 7 and 12 the
			// lines read "Coverage 0" and "Coverage 1", even though the getters receive 7 and 12.
			// When _covs is empty, every section prints only its total line.
			int numCov = _covs.Count;
			// Used only by the three by-category add-on sections. At zero, those sections print
			// their header line and nothing else. The category index itself, not an ID looked up
			// from it, is both printed and passed to the getters.
			int numCat = _numAddonCat;
			// Every section appends into this one builder and nothing is written anywhere else, so
			// the caller decides where the finished text goes.
			StringBuilder dump = new StringBuilder();
			
			// The "C" format renders the value with the currency symbol, grouping and decimal
			// places of the current culture: 1234.5 prints as "$1,234.50" under en-US. Other
			// cultures change the symbol and separators, so dumps taken under different cultures
			// differ in text even when the values match.
			dump.Append("Item Total: " + this.ItemTotal.ToString("C") + "\n");
			// This is the per-coverage pattern reused by nearly every section. It walks positions
			// 0 to numCov-1, turns each position into a key, and asks the ByCov getter for that
			// key. With keys 3 and 9 whose getter returns 40 and 60, it prints "   Coverage 0:
			// $40.00" and then "   Coverage 1: $60.00" under en-US.
			for (int cov = 0; cov < numCov; cov++)
			{
				// Keys are read by position, so the coverage numbering is only consistent across
				// sections while the order of _covs stays fixed for the whole dump. If that order
				// changed between sections, "Coverage 0" would refer to different keys in
				// different places.
				int covID = _covs.Keys[cov];
				// Three leading spaces mark a breakdown line under the total just above it. The
				// by-category sections use six spaces for their deeper, per-coverage level.
				dump.Append("   Coverage " + (cov) + ": " + this.GetItemTotalByCov(covID).ToString("C") + "\n");
			}

			// Each section opens with two line feeds. Because the previous line already ended in
			// one, this leaves two empty lines between sections.
			dump.Append("\n\n");
			// When adding a section, pair a total property with the ByCov getter for the same
			// figure, as done here. Otherwise the headline and its coverage lines would describe
			// different amounts under one label.
			dump.Append("Labor Minimums Total: " + this.LaborMinimumsTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetLaborMinimumsByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// The PWI and No PWI variants of the item total are printed as consecutive sections,
			// so both readings of the same figure sit next to each other in the dump.
			dump.Append("Item Total PWI: " + this.ItemTotalPWI.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetItemTotalPWIByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// This section has the same layout as the PWI section above. The member names differ
			// only in the NoPWI part, which is the first thing to check when a breakdown line
			// looks wrong.
			dump.Append("Item Total No PWI: " + this.ItemTotalNoPWI.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetItemTotalNoPWIByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// The \' escapes in the literal produce plain apostrophes, so the printed label reads
			// 'O&P on Tax'. The value and its breakdown come from the AddonsOnTaxTaxesPwi members.
			dump.Append("Item Total with \'O&P on Tax\' Taxes, PWI: " + this.ItemTotalWithAddonsOnTaxTaxesPwi.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetItemTotalWithAddonsOnTaxTaxesPwiByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// This is the No PWI counterpart of the section above. With zero coverages it
			// contributes just its label line and the two-line gap that opens the next section.
			dump.Append("Item Total with \'O&P on Tax\' Taxes, No PWI: " + this.ItemTotalWithAddonsOnTaxTaxesNoPwi.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetItemTotalWithAddonsOnTaxTaxesNoPwiByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// The replacement-services item total is printed here on its own. Its taxed
			// counterpart is dumped much later, after the tax-base sections, so the two are not
			// adjacent.
			dump.Append("Item Total Replacement Services: " + this.ItemTotalReplServ.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetItemTotalReplServByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// Add-on amounts themselves are dumped separately, in the Addons 1 and Addons 2
			// sections further down.
			dump.Append("Item Total With Addons: " + this.ItemTotalWithAddons.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetItemTotalWithAddonsByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// The permit and fee figures on their own are printed later, in the sections near the
			// RCV totals.
			dump.Append("Item Total With Permits/Fees: " + this.ItemTotalWithPermitsAndFees.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetItemTotalWithPermitsAndFeesByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// This section combines the No PWI filter with permits/fees. The label and the member
			// names are kept in step so that a reader can trust the label when searching for the
			// value.
			dump.Append("Item Total, No PWI, With Permits/Fees: " + this.ItemTotalNoPwiWithPermitsAndFees.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetItemTotalNoPwiWithPermitsAndFeesByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// The \" escapes put double quotes around FEE inside the label. This and the next
			// seven labor, material, equipment and soft-cost figures have no per-coverage
			// breakdown, only a single total each.
			dump.Append("Labor Total (No \"FEE\" Category Items): " + this.LaborNoFees.ToString("C") + "\n\n\n");
			// Each of these eight lines ends with three line feeds instead of one. That produces
			// the same two empty lines the "\n\n" prefix gives the other sections.
			dump.Append("Labor Total (No \"FEE\", No PWI, Category Items): " + this.LaborNoFeesNoPwi.ToString("C") + "\n\n\n");
			dump.Append("Material Total (No \"FEE\" Category Items): " + this.MaterialNoFees.ToString("C") + "\n\n\n");
			dump.Append("Material Total (No \"FEE\", No PWI, Category Items): " + this.MaterialNoFeesNoPwi.ToString("C") + "\n\n\n");
			dump.Append("Equipment Total (No \"FEE\" Category Items): " + this.EquipmentNoFees.ToString("C") + "\n\n\n");
			dump.Append("Equipment Total (No \"FEE\", No PWI, Category Items): " + this.EquipmentNoFeesNoPwi.ToString("C") + "\n\n\n");
			// Soft costs close the run of single-total lines. The figures are printed in pairs,
			// with and without the No PWI filter, for labor, material, equipment and soft costs in
			// that order.
			dump.Append("Soft Costs Total (No \"FEE\" Category Items): " + this.SoftCostsNoFees.ToString("C") + "\n\n\n");
			dump.Append("Soft Costs Total (No \"FEE\", No PWI, Category Items): " + this.SoftCostsNoFeesNoPwi.ToString("C") + "\n\n\n");
			
			// No "\n\n" is appended before this section, because the line above already ended with
			// three line feeds. Adding one here would leave four empty lines instead of two.
			dump.Append("Non-contractor supplied material total (including tax): " + this.NonContSuppliedTotalWithTax.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetNonContSuppliedTotalWithTaxByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// The BSC totals start here. The PWI and addons-on-tax variants follow, each read
			// through its own property and ByCov getter.
			dump.Append("BSC Total: " + this.BSCTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetBSCByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// BSC PWI uses the BSCPWITotal property and the GetBSCPWIByCov getter. Both keep
			// upper-case acronyms, unlike the mixed-case Bsc members just after.
			dump.Append("BSC PWI Total: " + this.BSCPWITotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetBSCPWIByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// The label and the members both carry "NoPwi", and the PWI version follows
			// immediately, so the two sections differ only in that filter.
			dump.Append("BSC with Addons on Tax type Taxes Total (No PWI): " + this.BscWithAddonsOnTaxTaxNoPwiTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetBscWithAddonsOnTaxTaxNoPwiByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("BSC with Addons on Tax type Taxes Total (PWI): " + this.BscWithAddonsOnTaxTaxPwiTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetBscWithAddonsOnTaxTaxPwiByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// Unlike the two sections before it, this BSC figure carries no PWI qualifier in
			// either its label or its member names.
			dump.Append("BSC with Addons and Tax Total: " + this.BSCWithAddonsAndTaxTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetBSCWithAddonsAndTaxByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// The parenthetical in the label records the intended makeup, ItemTotal plus BSC. The
			// dump only prints the value; it never checks it against the two earlier sections.
			dump.Append("Subtotal (ItemTotal + BSC) Total: " + this.SubtotalTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetSubtotalByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Subtotal PWI (ItemTotalPWI + BSCPWI) Total: " + this.SubtotalPWITotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetSubtotalPWIByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// The PWI and No PWI subtotals are printed back to back, directly after the plain
			// subtotal, so the three can be read together.
			dump.Append("Subtotal No PWI (ItemTotalNoPWI + BSCNoPWI) Total: " + this.SubtotalNoPWITotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetSubtotalNoPWIByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Subtotal With Addons Total: " + this.SubtotalWithAddonsTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetSubtotalWithAddonsByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// This starts a trio of addons-on-tax-type-taxes subtotals, printed in the order
			// plain, No PWI, then PWI.
			dump.Append("Subtotal With Addons on Tax Type Taxes Total: " + this.SubtotalWithAddonsOnTaxTaxesTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetSubtotalWithAddonsOnTaxTaxesByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Subtotal With Addons on Tax Type Taxes (No PWI) Total: " + this.SubtotalWithAddonsOnTaxTaxesNoPWITotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetSubtotalWithAddonsOnTaxTaxesNoPWIByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Subtotal With Addons on Tax Type Taxes (PWI) Total: " + this.SubtotalWithAddonsOnTaxTaxesPWITotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetSubtotalWithAddonsOnTaxTaxesPWIByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// Sales-tax sections use two levels. Each coverage gets a "Coverage Total N" line
			// followed by one line per tax. With 2 coverages and 3 taxes, a section prints 1 + 2 ×
			// (1 + 3) = 9 lines after its opening gap.
			dump.Append("Sales Taxes Line Item Amount (Before BSC) Amount Total: " + this.SalesTaxLineItemAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				// The word "Total" separates this coverage-level sum from the per-tax lines
				// beneath it, which share the same three-space indent.
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxLineItemAmountByCov(covID).ToString("C") + "\n");
				// Tax positions run from 0 to _numTaxes-1 and are passed unchanged to the
				// ByCovByTax getter. Unlike numCov, _numTaxes is read directly on every pass. At
				// zero, only the coverage totals appear.
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					// Each per-tax line repeats the coverage position so that it can be read on
					// its own. For example, "   Coverage 1: Tax 2: $5.00" is coverage position 1,
					// tax index 2.
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxLineItemAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}
			}

			dump.Append("\n\n");
			// Replacement-services tax amounts use the same two-level layout, read through the
			// SalesTaxItemReplServAmount members.
			dump.Append("Sales Taxes Line Item Replacement Services Amount (Before BSC) Amount Total: " + this.SalesTaxItemReplServAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxItemReplServAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxItemReplServAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}
			}

			dump.Append("\n\n");
			// Tax amounts are dumped first and tax bases afterwards. The bases begin at the
			// line-item base section further down.
			dump.Append("Sales Taxes Subtotal (Before Addons) Amount Total: " + this.SalesTaxSubtotalAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxSubtotalAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxSubtotalAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}
			}

			dump.Append("\n\n");
			// This is the PWI variant of the subtotal tax amount. The per-tax lines pass the same
			// coverage key and tax index to the ByCovByTax getter as in every other tax section.
			dump.Append("Sales Taxes Subtotal PWI (Before Addons) Amount Total: " + this.SalesTaxSubtotalPWIAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxSubtotalPWIAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxSubtotalPWIAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}
			}

			dump.Append("\n\n");
			// The value comes from the NoPwiNoPf members, so search for it by that member name
			// rather than by the label text.
			dump.Append("Sales Taxes Subtotal (No PWI) (Before Addons) Amount Total: " + this.SalesTaxSubtotalNoPwiNoPfAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxSubtotalNoPwiNoPfAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxSubtotalNoPwiNoPfAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}
			}

			dump.Append("\n\n");
			// This is the overall sales-tax amount. The No PWI and PWI variants follow in that
			// order.
			dump.Append("Sales Taxes Amount Total: " + this.SalesTaxAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}
			}

			dump.Append("\n\n");
			dump.Append("Sales Taxes No PWI Amount Total: " + this.SalesTaxNoPwiAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxNoPwiAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxNoPwiAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}
			}

			dump.Append("\n\n");
			dump.Append("Sales Taxes PWI Amount Total: " + this.SalesTaxPWIAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxPWIAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxPWIAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}
			}

			dump.Append("\n\n");
			// The label mentions permits/fees, but the members are named NoPwiNoAddlCharges, so
			// that is the name to search for.
			dump.Append("Sales Taxes Amount Total (No PWI, No Permits/Fees): " + this.SalesTaxAmountNoPwiNoAddlChargesTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxAmountNoPwiNoAddlChargesByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxAmountNoPwiNoAddlChargesByCovByTax(covID, tax).ToString("C") + "\n");
				}
			}

			dump.Append("\n\n");
			// These are the members with non-recoverable depreciation subtracted. Their No PWI
			// counterpart follows immediately.
			dump.Append("Sales Taxes With Non-recoverable Depreciation Subtracted Amount Total: " + this.SalesTaxWNonRecDeprAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxWNonRecDeprAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxWNonRecDeprAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}
			}

			dump.Append("\n\n");
			// The label and the value are appended in two calls. The output is identical to a
			// single combined Append.
			dump.Append("Sales Taxes (No PWI )With Non-recoverable Depreciation Subtracted Amount Total: ");
			dump.Append(this.SalesTaxNoPWIWNonRecDeprAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxNoPWIWNonRecDeprAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxNoPWIWNonRecDeprAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}
			}

			dump.Append("\n\n");
			// This starts the material split: material, then non-material, then non-material on
			// add-ons, each with per-coverage and per-tax lines.
			dump.Append("Material Sales Taxes Amount Total: " + this.SalesTaxMaterialAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxMaterialAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxMaterialAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}
			}

			dump.Append("\n\n");
			dump.Append("Non-Material Sales Taxes Amount Total: " + this.SalesTaxNonMaterialAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxNonMaterialAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxNonMaterialAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}
			}

			dump.Append("\n\n");
			dump.Append("Non-Material Sales Taxes On Addons Amount Total: " + this.SalesTaxNonMaterialOnAddonsAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxNonMaterialOnAddonsAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxNonMaterialOnAddonsAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}
			}

			dump.Append("\n\n");
			// The contractor-supplied figures come as a trio: overall, DIV_MAT, and DIV_MAT on
			// add-ons. The non-contractor-supplied trio that follows repeats the same order.
			dump.Append("Contractor-Supplied Material Sales Taxes Amount Total: " + this.SalesTaxContSuppliedAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxContSuppliedAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxContSuppliedAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}
			}

			dump.Append("\n\n");
			// The CSDivMat members feed this section. The NCSDivMat members feed the matching
			// non-contractor-supplied section further down.
			dump.Append("Contractor-Supplied DIV_MAT Sales Taxes Amount Total: " + this.SalesTaxCSDivMatAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxCSDivMatAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxCSDivMatAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			dump.Append("Contractor-Supplied DIV_MAT Sales Taxes On Addons Amount Total: " + this.SalesTaxCSDivMatOnAddonsAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxCSDivMatOnAddonsAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxCSDivMatOnAddonsAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			// This section opens the non-contractor-supplied trio, read through the
			// SalesTaxNonContSupplied members.
			dump.Append("Non-Contractor-Supplied Material Sales Taxes Amount Total: " + this.SalesTaxNonContSuppliedAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxNonContSuppliedAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxNonContSuppliedAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			dump.Append("Non-Contractor-Supplied DIV_MAT Sales Taxes Amount Total: " + this.SalesTaxNCSDivMatAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxNCSDivMatAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxNCSDivMatAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			dump.Append("Non-Contractor-Supplied DIV_MAT Sales Taxes On Addons Amount Total: " + this.SalesTaxNCSDivMatOnAddonsAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxNCSDivMatOnAddonsAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxNCSDivMatOnAddonsAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			// This starts the sales-tax-on-add-ons group. Its No PWI,
			// minus-non-recoverable-depreciation, ACV, recoverable and non-recoverable variants
			// follow in that order.
			dump.Append("Sales Taxes Addons Amount Total: " + this.SalesTaxAddonsAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxAddonsAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxAddonsAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			dump.Append("Sales Taxes Addons Amount No PWI Total: " + this.SalesTaxAddonsAmountNoPWITotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxAddonsAmountNoPWIByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxAddonsAmountNoPWIByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			// This section is read through the SalesTaxAddonsMinusNRDepr members. The matching
			// base is dumped later through SalesTaxAddonsMinusNRDeprBase.
			dump.Append("Sales Tax on Addons Minus Non-recoverable Depr Amount Total: " + this.SalesTaxAddonsMinusNRDeprAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxAddonsMinusNRDeprAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxAddonsMinusNRDeprAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			dump.Append("Sales Taxes ACV Addons Amount Total: " + this.SalesTaxAddonsACVAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxAddonsACVAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxAddonsACVAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			dump.Append("Sales Taxes Addons on Recoverable Depreciation Amount Total: " + this.SalesTaxAddonsRecDeprAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxAddonsRecDeprAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxAddonsRecDeprAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			dump.Append("Sales Taxes Addons on Non-recoverable Depreciation Amount Total: " + this.SalesTaxAddonsNonRecDeprAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxAddonsNonRecDeprAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxAddonsNonRecDeprAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			// This starts the depreciation-related tax amounts: tax on add-ons on depreciation, on
			// add-ons on PWI, then on depreciation, recoverable and non-recoverable.
			dump.Append("Sales Taxes on Addons on Depreciation Amount Total: " + this.SalesTaxAddonsDeprAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxAddonsDeprAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxAddonsDeprAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			dump.Append("Sales Taxes on Addons on PWI Amount Total: " + this.SalesTaxOnAddonsOnPWIAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxOnAddonsOnPWIAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxOnAddonsOnPWIAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			dump.Append("Sales Taxes on Depreciation Amount Total: " + this.SalesTaxOnDeprAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxOnDeprAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxOnDeprAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			dump.Append("Sales Taxes on Recoverable Depreciation Amount Total: " + this.SalesTaxOnRecDeprAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxOnRecDeprAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxOnRecDeprAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			dump.Append("Sales Taxes on Non-recoverable Depreciation Amount Total: " + this.SalesTaxOnNonRecDeprAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxOnNonRecDeprAmountByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxOnNonRecDeprAmountByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			// This is the first of the tax-base sections. From here to the DIV_MAT-on-add-ons
			// base, the same nested layout prints bases instead of amounts.
			dump.Append("Sales Taxes on Line Items (Before Addons and BSC) Base Total: " + this.SalesTaxLineItemBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxLineItemBaseByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxLineItemBaseByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			dump.Append("Sales Taxes Subtotal (Before Addons) Base Total: " + this.SalesTaxSubtotalBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxSubtotalBaseByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxSubtotalBaseByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			dump.Append("Sales Taxes PWI Subtotal (Before Addons) Base Total: " + this.SalesTaxSubtotalPWIBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxSubtotalPWIBaseByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxSubtotalPWIBaseByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			// As with the amount section earlier, the "(No PWI)" label is backed by the NoPwiNoPf
			// base members.
			dump.Append("Sales Taxes (No PWI) Subtotal (Before Addons) Base Total: " + this.SalesTaxSubtotalNoPwiNoPfBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxSubtotalNoPwiNoPfBaseByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxSubtotalNoPwiNoPfBaseByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			dump.Append("Sales Taxes Base Total: " + this.SalesTaxBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxBaseByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxBaseByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			dump.Append("Sales Taxes, No PWI, Base Total: " + this.SalesTaxNoPwiBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxNoPwiBaseByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxNoPwiBaseByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			dump.Append("Sales Taxes PWI Base Total: " + this.SalesTaxPWIBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxPWIBaseByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxPWIBaseByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			// This is the base variant with both PWI and permits/fees excluded. The permits/fees
			// base on its own is printed next.
			dump.Append("Sales Taxes Base Total (No PWI, No Permits/Fees): " + this.SalesTaxBaseNoPwiNoPfTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxBaseNoPwiNoPfByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxBaseNoPwiNoPfByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			// The permits/fees base is read through the SalesTaxPfBase members, with the same
			// two-level layout as the other base sections.
			dump.Append("Sales Taxes Permits/Fees Base Total: " + this.SalesTaxPfBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxPfBaseByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxPfBaseByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			// These are the add-on base sections, which follow in the order plain, No PWI, minus
			// non-recoverable depreciation, and ACV.
			dump.Append("Sales Taxes Addons Base Total: " + this.SalesTaxAddonsBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxAddonsBaseByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxAddonsBaseByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			dump.Append("Sales Taxes Addons Base Total (No PWI): " + this.SalesTaxAddonsBaseNoPWITotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxAddonsBaseNoPWIByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxAddonsBaseNoPWIByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			dump.Append("Sales Taxe on Addons minus non-recoverable depr. Base Total: " + this.SalesTaxAddonsMinusNRDeprBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxAddonsMinusNRDeprBaseByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxAddonsMinusNRDeprBaseByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			dump.Append("Sales Taxes Addons ACV Base Total: " + this.SalesTaxAddonsACVBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxAddonsACVBaseByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxAddonsACVBaseByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			// The material base split follows the same order as the material amount split above:
			// material, then non-material, then non-material on add-ons.
			dump.Append("Material Sales Taxes Base Total: " + this.SalesTaxMaterialBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxMaterialBaseByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxMaterialBaseByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			dump.Append("Non-Material Sales Taxes Base Total: " + this.SalesTaxNonMaterialBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxNonMaterialBaseByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxNonMaterialBaseByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			dump.Append("Non-Material Sales Taxes on Addons Base Total: " + this.SalesTaxNonMaterialOnAddonsBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxNonMaterialOnAddonsBaseByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxNonMaterialOnAddonsBaseByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			// The contractor-supplied base trio mirrors the amount trio above, with the same three
			// getter families suffixed Base.
			dump.Append("Contractor Supplied Material Sales Taxes Base Total: " + this.SalesTaxContSuppliedBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxContSuppliedBaseByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxContSuppliedBaseByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			dump.Append("Contractor Supplied DIV_MAT Sales Taxes Base Total: " + this.SalesTaxCSDivMatBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxCSDivMatBaseByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxCSDivMatBaseByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			dump.Append("Contractor Supplied DIV_MAT Sales Taxes On Addons Base Total: " + this.SalesTaxCSDivMatOnAddonsBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxCSDivMatOnAddonsBaseByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxCSDivMatOnAddonsBaseByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			// This starts the non-contractor-supplied base trio, which ends the tax sections.
			// After it, the dump returns to the single-level layout.
			dump.Append("Non-Contractor Suuplied Material Sales Taxes Base Total: " + this.SalesTaxNonContSuppliedBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxNonContSuppliedBaseByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxNonContSuppliedBaseByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			dump.Append("Non-Contractor Suuplied DIV_MAT Sales Taxes Base Total: " + this.SalesTaxNCSDivMatBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxNCSDivMatBaseByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxNCSDivMatBaseByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			dump.Append("Non-Contractor Suuplied DIV_MAT Sales Taxes on Addons Base Total: " + this.SalesTaxNCSDivMatOnAddonsBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage Total " + (cov) + ": " + this.GetSalesTaxNCSDivMatOnAddonsBaseByCov(covID).ToString("C") + "\n");
				for (int tax = 0; tax < _numTaxes; tax++)
				{
					dump.Append("   Coverage " + (cov) + ": Tax " + (tax) + ": " + this.GetSalesTaxNCSDivMatOnAddonsBaseByCovByTax(covID, tax).ToString("C") + "\n");
				}				
			}

			dump.Append("\n\n");
			// This returns to the single-level layout, with one line per coverage and no per-tax
			// lines.
			dump.Append("Item Total with Taxes (Item Total + Taxes, before BSC): " + this.ItemTotalWithTaxes.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetItemTotalWithTaxesByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// Per its label, this figure covers only items marked to use the replacement service.
			// It is read through the ItemTotalReplServWithTaxes members.
			dump.Append("Item Total Replacement Service with Taxes (Item Total + Taxes, before BSC, only items marked to use the replacement service): " + this.ItemTotalReplServWithTaxes.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetItemTotalReplServWithTaxesByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// The RCV sections start here. This one's label spells out its intended parts, while
			// its members are named RCVNoTaxesNoAddons.
			dump.Append("RCV Subtotal (Item Total + BSC + Permit + Fees): " + this.RCVNoTaxesNoAddonsTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetRCVNoTaxesNoAddonsByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("RCV Subtotal No PWI (Item Total + BSC + Permit + Fees): " + this.RCVNoTaxesNoAddonsNoPwiTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetRCVNoTaxesNoAddonsNoPwiByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// This is the overall RCV total. The PWI and No PWI variants follow as separate
			// sections.
			dump.Append("RCV Total: " + this.RCVTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetRCVByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("RCV Total PWI: " + this.RCVTotalPWI.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetRCVPWIByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("RCV Total (No PWI): " + this.RCVTotalNoPWI.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetRCVNoPWIByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// The label says "RCV With Addons", but the members are named
			// RCVWithTaxesAndAddonsNoPF, so search by the member name.
			dump.Append("RCV With Addons Total: " + this.RCVWithTaxesAndAddonsNoPFTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetRCVWithTaxesAndAddonsNoPFByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("RCV Replacement Services With Addons Total: " + this.RCVReplServTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetRCVReplServByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// This property-based owed-by-insured figure comes directly before its counterpart
			// read from the holder object, so both appear together.
			dump.Append("RCV Replacement Services Owed by the Insured Total: " + this.RCVReplServOwedByInsuredTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetRCVReplServOwedByInsuredByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// This reads the _rcvReplServOwedByInsuredSF object directly, rather than going
			// through a property of this class. GetTotal supplies the headline.
			dump.Append("RCV Replacement Services Owed by the Insured Total (SolveLio Calculation): " + this._rcvReplServOwedByInsuredSF.GetTotal().ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				// GetAmountByID receives each coverage key in turn, following the same
				// key-by-position pattern as the ByCov getters.
				dump.Append("   Coverage " + (cov) + ": " + this._rcvReplServOwedByInsuredSF.GetAmountByID(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// This starts the RCV-with-add-ons group: no BSC, no BSC with PWI, No PWI, with
			// price-list fees and No PWI, then PWI.
			dump.Append("RCV With Addons, No BSC, Total: " + this.RCVWithAddonsNoBSCTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetRCVWithAddonsNoBSCByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("RCV With Addons and Taxes, No BSC, PWI Total: " + this.RCVWithAddonsNoBscPwiTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetRCVWithAddonsNoBscPwiByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("RCV With Addons (No PWI) Total: " + this.RCVWithAddonsNoPWITotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetRCVWithAddonsNoPWIByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("RCV With Addons and Price List Fees (No PWI) Total: " + this.RCVWithAddonsAndPriceListFeesNoPwiTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				// The getter spells NoPWI in capitals, while the property just above uses NoPwi.
				// Both must be used exactly as written.
				dump.Append("   Coverage " + (cov) + ": " + this.GetRCVWithAddonsAndPriceListFeesNoPWIByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("RCV With Addons (PWI) Total: " + this.RCVWithAddonsPWITotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetRCVWithAddonsPWIByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// The permit total before add-ons is followed by permits with add-ons and taxes, then
			// by price-list fees before and after tax and add-ons.
			dump.Append("Permit Total (Before Addons): " + this.PermitAndFeesTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetPermitAndFeesByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Permit with Addons and Taxes Total: " + this.PermitAndFeesWithAddonsAndTaxesTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetPermitAndFeesWithAddonsAndTaxesByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// Price-list fees are dumped in their own pair of sections, separate from the permit
			// figures just above.
			dump.Append("Price List Fees Total (Before Tax and Addons): " + this.PriceListFeesTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetPriceListFeesByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Price List Fees with Tax and Addons Total: " + this.PriceListFeesWithTaxAndAddonsTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetPriceListFeesWithTaxAndAddonsByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// These are the RCV-with-permit-and-fees sections. The No PWI variant follows
			// immediately.
			dump.Append("RCV with Permit and Fees Total: " + this.RCVWithPermitAndFeesTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetRCVWithPermitAndFeesByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("RCV with Permit and Fees, No PWI, Total: " + this.RCVWithPermitAndFeesNoPwiTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetRCVWithPermitAndFeesNoPwiByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// This starts the depreciation block. It runs through no-tax figures, figures with
			// depreciation on add-ons-on-tax taxes, plain figures, and figures with add-ons, each
			// as recoverable, non-recoverable and total.
			dump.Append("Total Depreciation (No Taxes) Total: " + this.TotalDeprecNoTaxesTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetTotalDeprecNoTaxesByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Recoverable Depreciation (No Taxes) Total: " + this.RecDeprecNoTaxesTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetRecDeprecNoTaxesByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Non-Recoverable Depreciation (No Taxes) Total: " + this.NonRecDeprecNoTaxesTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetNonRecDeprecNoTaxesByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// The label and the value are again split across two Append calls, with the same
			// result as one call.
			dump.Append("Recoverable Depreciation with Depreciation on O&P on Tax Type Taxes Total: ");
			dump.Append(this.RecDeprecWithAddonsOnTaxTaxesTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetRecDeprecWithAddonsOnTaxTaxesByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Non-Recoverable Depreciation with Depreciation on O&P on Tax Type Taxes Total: ");
			dump.Append(this.NonRecDeprecWithAddonsOnTaxTaxesTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetNonRecDeprecWithAddonsOnTaxTaxesByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Total Depreciation with Depreciation on O&P on Tax Type Taxes Total: " + this.TotalDeprecWithAddonsOnTaxTaxesTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetTotalDeprecWithAddonsOnTaxTaxesByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// The property names spell "Recovererable", while the getters spell "Recoverable".
			// Both must be used exactly as written.
			dump.Append("Recoverable Depreciation Total: " + this.RecovererableDeprecTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetRecoverableDeprecByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Non-Recoverable Depreciation Total: " + this.NonRecovererableDeprecTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetNonRecoverableDeprecByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Total Depreciation Total: " + this.TotalDeprecTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetTotalDeprecByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Recoverable Depreciation with Addons Total: " + this.RecovererableDeprecWithAddonsTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetRecoverableDeprecWithAddonsByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Non-Recoverable Depreciation with Addons Total: " + this.NonRecovererableDeprecWithAddonsTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetNonRecoverableDeprecWithAddonsByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Total Depreciation with Addons Total: " + this.TotalDeprecWithAddonsTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetTotalDeprecWithAddonsByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// No total property is used here. The ByCov getter itself is called with -1 for the
			// line labelled Total and with real keys for the breakdown. The same -1 call appears
			// in the price-list-fee and additional-charge sections of Addons 1 and Addons 2.
			dump.Append("SolveLio Summary Recoverable Depreciation Total: " + this.GetSolveLioSummaryRecDeprByCov(-1).ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetSolveLioSummaryRecDeprByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// This opens the Addons 1 block with its BSC base. The by-category sections follow.
			dump.Append("Addons 1 BSC Base Total: " + this.Addons1BSCBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1BSCBaseByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// This header line carries no value. Only the per-category lines that follow it print
			// amounts.
			dump.Append("Addons 1 Base By Category:\n");
			// This outer loop walks category indexes 0 to numCat-1, each followed by its coverage
			// breakdown. With 2 categories and 3 coverages, the section prints 1 header + 2 × (1 +
			// 3) = 9 lines.
			for (int cat = 0; cat < numCat; cat++)
			{
				// Categories are indented by three spaces and their coverage lines by six, so the
				// two nested levels stay distinguishable.
				dump.Append("   Category Idx " + (cat) + ": " + this.GetAddons1BaseByCategory(cat).ToString("C") + "\n");
				for (int cov = 0; cov < numCov; cov++)
				{
					int covID = _covs.Keys[cov];
					// The getter takes the category index first and the coverage key second.
					// Swapping them would silently query a different cell.
					dump.Append("      Coverage " + (cov) + ": " + this.GetAddons1BaseByCategoryByCov(cat, covID).ToString("C") + "\n");
				}
			}

			dump.Append("\n\n");
			// This second by-category section uses the BaseTotal getters, whose label says they
			// include add-ons on BSC and taxes.
			dump.Append("Addons 1 Base (Including addons on BSC & Taxes) By Category:\n");
			for (int cat = 0; cat < numCat; cat++)
			{
				dump.Append("   Category Idx " + (cat) + ": " + this.GetAddons1BaseTotalByCategory(cat).ToString("C") + "\n");
				for (int cov = 0; cov < numCov; cov++)
				{
					int covID = _covs.Keys[cov];
					dump.Append("      Coverage " + (cov) + ": " + this.GetAddons1BaseTotalByCategoryByCov(cat, covID).ToString("C") + "\n");
				}
			}

			dump.Append("\n\n");
			// The overall Addons 1 base comes from a property, and its per-coverage values from
			// GetAddons1BaseByCov, with no category split.
			dump.Append("Addons 1 Base Total: " + this.Addons1BaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1BaseByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// This is the Addons 1 amount on BSC. The by-category amount section follows, using
			// the same nested layout as the base ones.
			dump.Append("Addons 1 on BSC Amount Total: " + this.Addons1BSCAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1BSCAmountByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// This third by-category section prints amounts rather than bases, with the same loops
			// and indents.
			dump.Append("Addons 1 Amount By Category:\n");
			for (int cat = 0; cat < numCat; cat++)
			{
				dump.Append("   Category Idx " + (cat) + ": " + this.GetAddons1AmountByCategory(cat).ToString("C") + "\n");
				for (int cov = 0; cov < numCov; cov++)
				{
					int covID = _covs.Keys[cov];
					dump.Append("      Coverage " + (cov) + ": " + this.GetAddons1AmountByCategoryByCov(cat, covID).ToString("C") + "\n");
				}
			}

			dump.Append("\n\n");
			// The overall Addons 1 amount comes first, then its No PWI variant.
			dump.Append("Addons 1 Amount Total: " + this.Addons1AmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1AmountByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 1 Amount (No PWI) Total: " + this.Addons1NoPWIAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1NoPWIAmountByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// Each Addons 1 variant from here on is dumped as a Base section followed by an Amount
			// section, read through matching property and getter names.
			dump.Append("Addons 1 With Permit and Fees Base Total: " + this.Addons1WithPermitAndFeesBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1WithPermitAndFeesBaseByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 1 With Permit and Fees Amount Total: " + this.Addons1WithPermitAndFeesAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1WithPermitAndFeesAmountByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 1 With Permit and Fees, No PWI, Base Total: " + this.Addons1WithPermitAndFeesNoPwiBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1WithPermitAndFeesNoPwiBaseByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 1 With Permit and Fees, No PWI, Amount Total: " + this.Addons1WithPermitAndFeesNoPwiAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1WithPermitAndFeesNoPwiAmountByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// This starts the with-depreciation variants, plain and then No PWI, each as a base
			// and amount pair.
			dump.Append("Addons 1 With Depreciation Base Total: " + this.Addons1WithDeprecBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1WithDeprecBaseByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 1 With Depreciation Amount Total: " + this.Addons1WithDeprecAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1WithDeprecAmountByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 1 No PWI With Depreciation Base Total: " + this.Addons1NoPWIWithDeprecBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1NoPWIWithDeprecBaseByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 1 No PWI With Depreciation Amount Total: " + this.Addons1NoPWIWithDeprecAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1NoPWIWithDeprecAmountByCov(covID).ToString("C") + "\n");
			}

			//Recoverable Depreciation
			dump.Append("\n\n");
			// These add-on sections on recoverable depreciation use the Addons1Recoverable
			// members, again as a base and amount pair.
			dump.Append("Addons 1 on Recoverable Depreciation Base Total: " + this.Addons1RecoverableBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1RecoverableBaseByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 1 on Recoverable Depreciation Amount Total: " + this.Addons1RecoverableAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1RecoverableAmountByCov(covID).ToString("C") + "\n");
			}

			// Non-Recoverable Depreciation
			dump.Append("\n\n");
			// These are the non-recoverable counterparts, followed by the
			// with-non-recoverable-depreciation pairs, plain and No PWI.
			dump.Append("Addons 1 on Non-recoverable Depreciation Base Total: " + this.Addons1NonRecoverableBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1NonRecoverableBaseByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 1 on Non-recoverable Depreciation Amount Total: " + this.Addons1NonRecoverableAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1NonRecoverableAmountByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 1 With Non Recoverable Depreciation Base Total: " + this.Addons1WithNonRecoverableDeprecBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1WithNonRecoverableDeprecBaseByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 1 With Non Recoverable Depreciation Amount Total: " + this.Addons1WithNonRecoverableDeprecAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1WithNonRecoverableDeprecAmountByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 1 No PWI With Non Recoverable Depreciation Base Total: " + this.Addons1NoPWIWithNonRecoverableDeprecBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1NoPWIWithNonRecoverableDeprecBaseByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 1 No PWI With Non Recoverable Depreciation Amount Total: " + this.Addons1NoPWIWithNonRecoverableDeprecAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1NoPWIWithNonRecoverableDeprecAmountByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// The PWI pair is followed by the on-depreciation pair, then the permit-and-fees pair.
			dump.Append("Addons 1 on PWI Base Total: " + this.Addons1PWIBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1PWIBaseByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 1 on PWI Amount Total: " + this.Addons1PWIAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1PWIAmountByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 1 on Depreciation Base Total: " + this.Addons1OnDeprecBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1OnDeprecBaseByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 1 on Depreciation Amount Total: " + this.Addons1OnDeprecAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1OnDeprecAmountByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 1 on Permit and Fees Base Total: " + this.Addons1PermitAndFeesBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1PermitAndFeesBaseByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 1 on Permit and Fees Amount Total: " + this.Addons1PermitAndFeesAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1PermitAndFeesAmountByCov(covID).ToString("C") + "\n");
			}
			dump.Append("\n\n");
			// The headline uses the -1 call rather than a total property, and the breakdown uses
			// the real coverage keys.
			dump.Append("Addons 1 on Price List Fees Amount Total: " + this.GetAddons1PriceListFeesAmountByCov(-1).ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1PriceListFeesAmountByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// Per its label, this excludes price-list fees. It uses the same -1 headline call as
			// the section above.
			dump.Append("Addons 1 on Additional Charges (excludes Price List Fees) Amount Total: " + this.GetAddons1AdditionalChargesAmountByCov(-1).ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons1AdditionalChargesAmountByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// The Addons 2 block mirrors Addons 1 from here on. It has no by-category sections,
			// and its plain base and amount pair comes before the BSC pair.
			dump.Append("Addons 2 Base Total: " + this.Addons2BaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2BaseByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 2 Amount Total: " + this.Addons2AmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2AmountByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 2 on BSC Base Total: " + this.Addons2BSCBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2BSCBaseByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 2  on BSC Amount Total: " + this.Addons2BSCAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2BSCAmountByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 2 Amount No PWI Total: " + this.Addons2NoPWIAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2NoPWIAmountByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 2 With Permit and Fees Base Total: " + this.Addons2WithPermitAndFeesBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2WithPermitAndFeesBaseByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 2 With Permit and Fees Amount Total: " + this.Addons2WithPermitAndFeesAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2WithPermitAndFeesAmountByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 2 With Permit and Fees, No PWI, Base Total: " + this.Addons2WithPermitAndFeesNoPwiBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2WithPermitAndFeesNoPwiBaseByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 2 With Permit and Fees, No PWI, Amount Total: " + this.Addons2WithPermitAndFeesNoPwiAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2WithPermitAndFeesNoPwiAmountByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 2 With Depreciation Base Total: " + this.Addons2WithDeprecBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2WithDeprecBaseByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 2 With Depreciation Amount Total: " + this.Addons2WithDeprecAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2WithDeprecAmountByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 2 No PWI With Depreciation Base Total: " + this.Addons2NoPWIWithDeprecBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2NoPWIWithDeprecBaseByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 2 No PWI With Depreciation Amount Total: " + this.Addons2NoPWIWithDeprecAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2NoPWIWithDeprecAmountByCov(covID).ToString("C") + "\n");
			}

			//Recoverable Depreciation
			dump.Append("\n\n");
			// This is the Addons 2 recoverable-depreciation pair, laid out like its Addons 1
			// counterpart.
			dump.Append("Addons 2 on Recoverable Depreciation Base Total: " + this.Addons2RecoverableBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2RecoverableBaseByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 2 on Recoverable Depreciation Amount Total: " + this.Addons2RecoverableAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2RecoverableAmountByCov(covID).ToString("C") + "\n");
			}

			// Non-Recoverable Depreciation
			dump.Append("\n\n");
			dump.Append("Addons 2 on Non-recoverable Depreciation Base Total: " + this.Addons2NonRecoverableBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2NonRecoverableBaseByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 2 on Non-recoverable Depreciation Amount Total: " + this.Addons2NonRecoverableAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2NonRecoverableAmountByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 2 With Non Recoverable Depreciation Base Total: " + this.Addons2WithNonRecoverableDeprecBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2WithNonRecoverableDeprecBaseByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 2 With Non Recoverable Depreciation Amount Total: " + this.Addons2WithNonRecoverableDeprecAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2WithNonRecoverableDeprecAmountByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 2 No PWI With Non Recoverable Depreciation Base Total: " + this.Addons2NoPWIWithNonRecoverableDeprecBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2NoPWIWithNonRecoverableDeprecBaseByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 2 No PWI With Non Recoverable Depreciation Amount Total: " + this.Addons2NoPWIWithNonRecoverableDeprecAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2NoPWIWithNonRecoverableDeprecAmountByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 2 on PWI Base Total: " + this.Addons2PWIBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2PWIBaseByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 2 on PWI Amount Total: " + this.Addons2PWIAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2PWIAmountByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 2 on Depreciation Base Total: " + this.Addons2OnDeprecBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2OnDeprecBaseByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 2 on Depreciation Amount Total: " + this.Addons2OnDeprecAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2OnDeprecAmountByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 2 on Permit and Fees Base Total: " + this.Addons2PermitAndFeesBaseTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2PermitAndFeesBaseByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 2 on Permit and Fees Amount Total: " + this.Addons2PermitAndFeesAmountTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2PermitAndFeesAmountByCov(covID).ToString("C") + "\n");
			}
			dump.Append("\n\n");
			// The -1 headline call is repeated for Addons 2 price-list fees, with real keys for
			// the coverage lines.
			dump.Append("Addons 2 on Price List Fees Amount Total: " + this.GetAddons2PriceListFeesAmountByCov(-1).ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2PriceListFeesAmountByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Addons 2 on Additional Charges (excludes Price List Fees) Amount Total: " + this.GetAddons2AdditionalChargesAmountByCov(-1).ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddons2AdditionalChargesAmountByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// This is RCV with permit, fees and add-ons. The variant excluding PWI follows.
			dump.Append("RCV with Permit, Fees and Addons Total: " + this.RCVWithPFAndAddonsTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetRCVWithPFAndAddonsByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("RCV with Permit, Fees and Addons Total, excluding PWI: " + this.RCVWithPFAndAddonsNoPwiTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetRCVWithPFAndAddonsNoPwiByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// The label states the intended formula, RCV with no taxes or add-ons minus
			// depreciation. The dump prints the value without recomputing or checking it.
			dump.Append("ACV Total (RCV_NO_TAXES_NO_ADDONS - DEPRECIATION): " + this.ACVNoTaxesNoAddonsTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetACVNoTaxesNoAddonsByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("ACV Total No PWI (RCV_NO_TAXES_NO_ADDONS_NO_PWI - DEPRECIATION): " + this.ACVNoTaxesNoAddonsNoPwiTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetACVNoTaxesNoAddonsNoPwiByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// This property has no "Total" suffix, unlike its neighbours. Its getter is
			// GetACVNoBSCByCov.
			dump.Append("ACV (No Addons, no BSC): " + this.ACVNoBSC.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetACVNoBSCByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("ACV Subtotal: " + this.ACVSubtotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetACVSubtotalByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("ACV Subtotal (No PWI): " + this.ACVSubtotalNoPWI.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetACVSubtotalNoPWIByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// This is the overall ACV total. The minus-PWI variant follows, then the ACV figures
			// with only non-recoverable depreciation subtracted.
			dump.Append("ACV Total: " + this.ACVTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetACVByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("ACV Minus PWI Total: " + this.ACVNoPWITotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetACVNoPWIByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// These are the non-recoverable-only ACV figures with permits, fees and add-ons, plain
			// and No PWI. The figures with full depreciation subtracted follow.
			dump.Append("ACV (only non-recoverable depreciation subtracted) with Permit, Fees and Addons Total: " + this.ACVNonRecWithPFAndAddonsTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetACVNonRecWithPFAndAddonsByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("ACV (only non-recoverable depreciation subtracted) with Permit, Fees and Addons, No PWI, Total: " + this.ACVNonRecWithPFAndAddonsNoPwiTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetACVNonRecWithPFAndAddonsNoPwiByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("ACV with Permit, Fees and Addons Total: " + this.ACVWithPFAndAddonsTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetACVWithPFAndAddonsByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("ACV with Permit, Fees and Addons, No PWI, Total: " + this.ACVWithPFAndAddonsNoPwiTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetACVWithPFAndAddonsNoPwiByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// This starts the ACV-with-add-ons group: plain, no BSC, no BSC and no PWI, then No
			// PWI.
			dump.Append("ACV With Addons Total: " + this.ACVWithAddonsTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetACVWithAddonsByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("ACV With Addons, No BSC, Total: " + this.ACVWithAddonsNoBSCTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetACVWithAddonsNoBSCByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("ACV With Addons and Taxes, No BSC, No PWI Total: " + this.ACVWithAddonsNoBscNoPwiTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetACVWithAddonsNoBscNoPwiByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("ACV No PWI With Addons Total: " + this.ACVNoPWIWithAddonsTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetACVNoPWIWithAddonsByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// This opens the deductible block. The ACV-adjusted, full-residual and residual
			// figures follow, each with a per-coverage breakdown.
			dump.Append("Deduct Total: " + this.DeductTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetDeductByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// The label describes an adjustment that keeps the net claim at or above zero. The
			// dump only prints the stored result.
			dump.Append("Deduct Adjusted to keep Net Claim >= 0.00 Total: " + this.DeductACVAdjustedTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetDeductACVAdjustedByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Deduct Full Residual Total: " + this.DeductFullResidualTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetDeductFullResidualByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Deduct Residual Total: " + this.DeductResidualTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetDeductResidualByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// The salvage-retention figures follow the same shape as the deductible ones:
			// ACV-adjusted, RC-adjusted, full residual, then residual.
			dump.Append("Salvage Retention, adjusted to keep ACV Net Claim >= 0.00 Total: " + this.SalvRetACVAdjustedTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetSalvRetACVAdjustedByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Salvage Retention, adjusted to keep RC Net Claim >= 0.00 Total: " + this.SalvRetRCAdjustedTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetSalvRetRCAdjustedByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Salvage Retention Full Residual Total: " + this.SRFullResidualTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetSRFullResidualByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Salvage Retention Residual Total: " + this.SRResidualTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetSRResidualByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// The salvage figures by insured and by salvor are printed as two separate
			// single-level sections.
			dump.Append("Salvage Insured Total: " + this.SalvageInsuredTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetSalvageInsuredByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Salvage by Salvor Total: " + this.SalvageSalvorTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetSalvageSalvorByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// This starts the advance-payment sections: plain, ACV-adjusted, RC-adjusted,
			// residual, and residual-adjusted.
			dump.Append("Advance Payment(s) Total: " + this.AdvancePaymentsTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAdvancePaymentsByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Advance Payment(s) ACV Adjusted Total: " + this.AdvancePaymentsAcvAdjustedTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAdvancePaymentsAcvAdjustedByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Advance Payment(s) RC Adjusted Total: " + this.AdvancePaymentsRcAdjustedTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAdvancePaymentsRcAdjustedByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Advance Payment(s) Residual Total: " + this.AdvancePaymentsResidualTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAdvancePaymentsResidualByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Advance Payment(s) Residual Adjusted Total: " + this.AdvancePaymentsResidualAdjustedTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAdvancePaymentsResidualAdjustedByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// These labels end in a space instead of a colon, so the value follows the label text
			// directly after that space.
			dump.Append("ACV Settlement Total " + this.ACVSettlementTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetACVSettlementByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// The ACVT-prefixed members feed this section, separately from the ACVSettlement
			// members just above.
			dump.Append("ACV Settlement Total (Total) " + this.ACVTSettlementTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetACVTSettlementByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("PWI Total with Depreciation Total (used in SF Trade Summary section) " + this.PWITotalWithRecDeprTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetPWITotalWithRecDeprTotalByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("ACV No Salvage Total (used in BraveBex Final Draft) (Total) " + this.ACVTNoSalvTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetACVTNoSalvByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("ACV No PWI Total With Addons (used in SF PWI W/OP if Deduct+SR exceeds ACV) (Total) " + this.ACVTNoPWIWithAddonsTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetACVTNoPWIWithAddonsByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Net Actual Cash Value Payment No PWI With Addons (used in SF PWI W/OP) Total " + this.NACVPNoPWIWithAddonsTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetNACVPNoPWIWithAddonsByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// The factored total is followed by the factor deduction amount, each with a
			// per-coverage breakdown.
			dump.Append("Factored Total " + this.FactoredTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetFactoredTotalByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Factor Deduction Amount Total " + this.FactorDeductionTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetFactorDeductionByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// The net-claim figures come as a pair: plain, then with recoverable depreciation.
			dump.Append("Net Claim (used in contractor) Total " + this.NetClaimTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetNetClaimByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Net Claim With Recoverable Depreciation (used in contractor) Total " + this.NetClaimWithRecoverableTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetNetClaimWithRecoverableByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// The label and the value are appended in two calls, which gives the same text as one
			// call.
			dump.Append("Additional Amount (Recoverable Depeciation (with Addons) + Permit (before addons) : SF Style W/WO/OP)");
			dump.Append(this.AddlAmt.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddlAmtByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Additional Amount Subtotal No PWI With Addons " + this.AddlAmtSubtotalNoPWIWithAddons.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddlAmtSubtotalNoPWIWithAddonsByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// The Canadian-style additional amount is printed after the plain one and read through
			// the members with the Canadian suffix.
			dump.Append("Additional Amount Subtotal No PWI With Addons - Canadian style ");
			dump.Append(this.AddlAmtSubtotalNoPWIWithAddonsCanadian.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAddlAmtSubtotalNoPWIWithAddonsCanadianByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// The label is written as two joined literals. The printed text is the same as if it
			// were one.
			dump.Append("Total Maximum Additional Amount Available If Incurred PWI added back in with Addons (used in SF PWI W/OP) " + "Total " + this.TMAAAIIPWIWithAddonsTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetTMAAAIIPWIWithAddonsByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Total Maximum Additional Amount Available If Incurred PWI added back in with Addons " + "(used in SF Canadian) Total " + this.TMAAAIIPWIWithAddonsCanadianTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetTMAAAIIPWIWithAddonsCanadianByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// Per its label this figure can be negative. "C" then prints it in the culture's
			// negative currency pattern, which may use a minus sign or parentheses.
			dump.Append("Total Amount of Claim If Incurred, PWI taken out, then added back in. (used in SF with O&P - can be negative) Total " + this.TAOCIIPWINegTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetTAOCIIPWINegByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Total Amount of Claim If Incurred, PWI taken out, then added back in. (used in SF with O&P) Total " + this.TAOCIIPWITotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetTAOCIIPWIByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Total Amount of Claim If Incurred, PWI taken out, then added back in. (used in Canadian SF - can be negative) Total " + this.TAOCIIPWINegCanadianTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetTAOCIIPWINegCanadianByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Total Amount of Claim If Incurred, PWI taken out, then added back in. (used in Canadian SF) Total " + this.TAOCIIPWICanadianTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetTAOCIIPWICanadianByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// These contractor figures come as a pair: total contractor costs, then net contractor
			// payment.
			dump.Append("Total Contractor Costs Total " + this.TotalContractorCostsTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetTotalContractorCostsByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Net Contractor Payment Total " + this.NetContractorPaymentTotal.ToString("C") + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetNetContractorPaymentByCov(covID).ToString("C") + "\n");
			}

			dump.Append("\n\n");
			// This value has no "C" format. It is concatenated using its default string form under
			// the current culture, so a fractional value such as 12.5 prints as "12.5" in en-US
			// and "12,5" in de-DE. This total line ends in two line feeds, which leaves one empty
			// line before the coverage lines.
			dump.Append("Labor Burden Hours Total (Adjusted to match unit price) " + this.LaborHoursTotal + "\n\n");
			// The coverage loop is unchanged from the money sections. Only the formatting of the
			// values differs.
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetLaborHoursTotalByCov(covID) + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Labor Burden Hours PWI Total (Adjusted to match unit price) " + this.LaborHoursTotalPwi + "\n\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetLaborHoursTotalPwiByCov(covID) + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Labor Burden Hours Non-PWI Total (Adjusted to match unit price) " + this.LaborHoursTotalNoPwi + "\n\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetLaborHoursTotalNoPwiByCov(covID) + "\n");
			}

			dump.Append("\n\n");
			// The unadjusted labor-hour figures repeat the adjusted trio (total, PWI, Non-PWI)
			// using the UnAdj members.
			dump.Append("Labor Burden Hours Total (Unadjusted) " + this.UnAdjLaborHoursTotal + "\n\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetUnAdjLaborHoursTotalByCov(covID) + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Labor Burden Hours PWI Total (Unadjusted) " + this.UnAdjLaborHoursTotalPwi + "\n\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetUnAdjLaborHoursTotalPwiByCov(covID) + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Labor Burden Hours Non-PWI Total (Unadjusted) " + this.UnAdjLaborHoursTotalNoPwi + "\n\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetUnAdjLaborHoursTotalNoPwiByCov(covID) + "\n");
			}

			dump.Append("\n\n");
			// The labor-unit totals end with a single line feed, so their coverage lines follow
			// with no empty line between.
			dump.Append("Labor Units " + this.LaborUnitsTotal + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetLaborUnitsTotalByCov(covID) + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Labor Units PWI " + this.LaborUnitsTotalPwi + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetLaborUnitsTotalPwiByCov(covID) + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Labor Units Non-PWI " + this.LaborUnitsTotalNoPwi + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetLaborUnitsTotalNoPwiByCov(covID) + "\n");
			}

			dump.Append("\n\n");
			// The homeowner labor hours are also printed without currency formatting, read through
			// the HomeOwnerLaborHours members.
			dump.Append("Homeowner Labor Hours Total (Adjusted to match unit price) " + this.HomeOwnerLaborHoursTotal + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetHomeOwnerLaborHoursTotalByCov(covID) + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Homeowner Labor Hours PWI Total (Adjusted to match unit price) " + this.HomeOwnerLaborHoursTotalNoPwi + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetHomeOwnerLaborHoursTotalNoPwiByCov(covID) + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Homeowner Labor Hours Non-PWI Total (Adjusted to match unit price) " + this.HomeOwnerLaborHoursTotalNoPwi + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetHomeOwnerLaborHoursTotalNoPwiByCov(covID) + "\n");
			}

			dump.Append("\n\n");
			// From here to the end the figures are again printed without "C". These amounts
			// therefore show as plain numbers with no currency symbol or fixed decimal places.
			dump.Append("Advance Payments Residual PWI Total) " + this.AdvancePaymentsResidualPWITotal + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAdvancePaymentsResidualPWIByCov(covID) + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Advance Payments Residual PWI Adjusted Total) " + this.AdvancePaymentsResidualPWIAdjTotal + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAdvancePaymentsResidualPWIAdjByCov(covID) + "\n");
			}

			dump.Append("\n\n");
			// The coinsurance figures come as a pair, plain then adjusted, read through the
			// CoinsurancePWI members.
			dump.Append("Coinsurance RC PWI Total) " + this.CoinsurancePWITotal + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetCoinsurancePWIByCov(covID) + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Coinsurance RC Adjusted PWI Total) " + this.CoinsurancePWIAdjTotal + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetCoinsurancePWIAdjByCov(covID) + "\n");
			}

			dump.Append("\n\n");
			// The amount-over-limits residual figures follow, plain then adjusted, in the same
			// shape as the coinsurance ones.
			dump.Append("Amount Over Limits Residual PWI Total) " + this.AmountOverLimitsResidualPWITotal + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAmountOverLimitsResidualPWIByCov(covID) + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Amount Over Limits Residual Adjusted PWI Total) " + this.AmountOverLimitsResidualPWIAdjTotal + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetAmountOverLimitsResidualPWIAdjByCov(covID) + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Deductible Full Residual PWI Total) " + this.DeductFullResidualPWITotal + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetDeductResidualPWIByCov(covID) + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Deductible Residual PWI Adjusted Total) " + this.DeductResidualPWIAdjTotal + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetDeductResidualPWIAdjByCov(covID) + "\n");
			}

			dump.Append("\n\n");
			// The salvage-retention residual PWI figures come as a pair, plain then adjusted, read
			// through the SRResidualPWI members.
			dump.Append("Salvage Retention Full Residual PWI Total) " + this.SRResidualPWITotal + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetSRResidualPWIByCov(covID) + "\n");
			}

			dump.Append("\n\n");
			dump.Append("Salvage Retention Residual PWI Adjusted Total) " + this.SRResidualPWIAdjTotal + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetSRResidualPWIAdjByCov(covID) + "\n");
			}

			dump.Append("\n\n");
			// The available-PWI figure is read through ActualPWIAvailableTotal and
			// GetActualPWIAvailableByCov.
			dump.Append("Actual PWI Available Total) " + this.ActualPWIAvailableTotal + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetActualPWIAvailableByCov(covID) + "\n");
			}

			dump.Append("\n\n");
			// The last section pairs NetClaimWithPWITotal with GetNetClaimPWIByCov, so the
			// property and the getter are named differently.
			dump.Append("Net Claim with Recoverable Depreciation and PWI Total) " + this.NetClaimWithPWITotal + "\n");
			for (int cov = 0; cov < numCov; cov++)
			{
				int covID = _covs.Keys[cov];
				dump.Append("   Coverage " + (cov) + ": " + this.GetNetClaimPWIByCov(covID) + "\n");
			}


			// A closing gap of two line feeds follows the last section, matching the spacing every
			// other section uses before its label.
			dump.Append("\n\n");
			// The builder is turned into a string only here, once, after all sections have been
			// appended.
			return dump.ToString();
		}
		#endregion
	}
}
