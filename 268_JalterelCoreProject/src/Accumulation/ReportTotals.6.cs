/*
 * Computes per-coverage report totals for replacement cost value, permits and fees, and
 * depreciation, storing each result under the coverage ID in keyed amount collections. Each method
 * walks _covs in key order and builds one ActBDCalcSumValues filter; when
 * CalcReportTotalsInCofSelection is set, it narrows that filter to the current coverage before
 * summing breakdowns. The filter's fields are switched for individual sums and put back
 * afterwards. CalculateRCV reads _pmtFees, _factoredPmtFees, _plFees and _pmtFeesWithAddonsAndTax,
 * which CalculatePermitFees writes, so those inputs are current only after CalculatePermitFees has
 * run.
 */
using System;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Sketch.CoreInterface;

namespace Jalterel.Core.Project.Accumulation
{
    /// <summary>
    /// Contains the calculated totals of all the report values associated with a project
    /// </summary>
    public partial class ReportTotals
    {
		// RCV
		void CalculateRCV(IProjectDoc projDoc)
		{
			// The collection capacity is 1 when totals are limited to the coverage selection,
			// because it then holds only the current coverage; otherwise it is sized for every
			// coverage.
			ActBDCalcSumValues calcValues = new ActBDCalcSumValues() { vType = ValueType.RCV, CoveragesAndSublimits = new CoverageAndSublimitCollection(CalcReportTotalsInCofSelection ? 1 : _covs.Count) };
			var count = _covs.Count;
			for (int cInternalIndex = 0; cInternalIndex < count; ++cInternalIndex)
			{
				int cID = _covs.Keys[cInternalIndex];
				// Each sum is rounded to cents, e.g. 100.004 + 25.003 = 125.007 gives 125.01.
				_itemTotalWithPermitFees.Set(cID, SysMath.Round(_itemTotal.GetAmountByID(cID) + _pmtFees.GetAmountByID(cID), 2));
				_itemTotalNoPwiWithPermitFees.Set(cID, SysMath.Round(_itemTotalNoPWI.GetAmountByID(cID) + _pmtFees.GetAmountByID(cID), 2));

				_subtotalWithAddonsOnTaxTaxes.Set(cID, SysMath.Round(_subtotal.GetAmountByID(cID) + GetSalesTaxAmountByCovByFilter(cID, "A"), 2));
				// The PWI share is removed from the subtotal, then price list fees and the "A"
				// filtered tax without PWI or additional charges are added back.
				_subtotalWithAddonsOnTaxTaxesNoPWI.Set(cID, SysMath.Round(_subtotal.GetAmountByID(cID) - _subtotalPWI.GetAmountByID(cID) + _plFees.GetAmountByID(cID) + GetSalesTaxAmountNoPwiNoAddlChargesByCovByFilter(cID, "A"), 2));
				_subtotalWithAddonsOnTaxTaxesPWI.Set(cID, SysMath.Round(_subtotalPWI.GetAmountByID(cID) + GetSalesTaxPWIAmountByCovByFilter(cID, "A"), 2));

				_itemTotalWithTaxes.Set(cID, SysMath.Round(_itemTotal.GetAmountByID(cID) + _salesTaxLineItemAmount.GetTotalByLeftID(cID), 2));
				_itemTotalReplServWithTaxes.Set(cID, SysMath.Round(_itemTotalReplServ.GetAmountByID(cID) + _salesTaxItemReplServAmount.GetTotalByLeftID(cID), 2));

				_rcvNoTaxesNoAddons.Set(cID, SysMath.Round(_subtotal.GetAmountByID(cID) + _pmtFees.GetAmountByID(cID), 2));
				_rcvNoTaxesNoAddonsNoPwi.Set(cID, SysMath.Round(_subtotalNoPWI.GetAmountByID(cID) + _pmtFees.GetAmountByID(cID), 2));
				_rcv.Set(cID, SysMath.Round(_subtotal.GetAmountByID(cID) + _salesTaxSubtotalAmount.GetTotalByLeftID(cID), 2));
				_rcvPWI.Set(cID, SysMath.Round(_subtotalPWI.GetAmountByID(cID) + _salesTaxSubtotalPWIAmount.GetTotalByLeftID(cID), 2));
				_rcvNoPWI.Set(cID, SysMath.Round(_subtotalNoPWI.GetAmountByID(cID) + _salesTaxSubtotalNoPwiNoPfAmount.GetTotalByLeftID(cID), 2));

				if (CalcReportTotalsInCofSelection)
				{
					// Replacing the collection's contents with cID restricts every breakdown sum
					// below to this coverage.
					calcValues.CoveragesAndSublimits.ClearThenAdd(cID);
				}

				// Stays 0 when line item replacement is unavailable, so _rcvReplServ always gets a
				// value for every coverage.
				double rcvReplServAmt = 0;
				if (_projAmts.GeneralDataProvider.IsAvailable(AvailableEnum.LineItemReplacement))  // has replacements
				{
					// ReplServ applies only to this one sum; resetting to Both keeps the following
					// sums in this and later iterations on the combined breakdown.
					calcValues.replServType = ReplServicesBreakdown.Type.ReplServ;
					rcvReplServAmt = SysMath.Round(GetTotalWithConstituentsRounded(calcValues, Totals, TaxNumbers) // Total
						, 2);
					calcValues.replServType = ReplServicesBreakdown.Type.Both;
				}
				_rcvReplServ.Set(cID, rcvReplServAmt);

				_rcvWithAddonsNoBSC.Set(cID, GetTotalWithConstituentsRounded(calcValues, Subtotals, TaxNumbers));
				calcValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
				_rcvWithAddonsNoBscPwi.Set(cID, GetTotalWithConstituentsRounded(calcValues, Subtotals, TaxNumbers));

				calcValues.piiType = PaidIfIncurredBreakdown.Type.All;
				// Only the subtotal difference is rounded; taxes and addons are added unrounded
				// and the result is not rounded again.
				_rcvWithAddonsNoPWI.Set(cID, SysMath.Round(_subtotal.GetAmountByID(cID) - _subtotalPWI.GetAmountByID(cID), 2) + _salesTaxAmountNoPwiNoPf.GetTotalByLeftID(cID) + _addons1NoPWIAmount.GetAmountByID(cID) + _addons2NoPWIAmount.GetAmountByID(cID));
				_rcvWithAddonsAndPlFeesNoPWI.Set(cID, SysMath.Round(_subtotal.GetAmountByID(cID) - _subtotalPWI.GetAmountByID(cID), 2) + _plFees.GetAmountByID(cID) + _salesTaxAmountNoPwiNoAddlCharges.GetTotalByLeftID(cID) + _addons1NoPwiWithPlFeesAmount.GetAmountByID(cID) + _addons2NoPwiWithPlFeesAmount.GetAmountByID(cID));

				_rcvWithAddonsPWI.Set(cID, SysMath.Round(_subtotalPWI.GetAmountByID(cID), 2) + _salesTaxPWIAmount.GetTotalByLeftID(cID) + SysMath.Round(_addons1PWIAmount.GetAmountByID(cID), 2) + SysMath.Round(_addons2PWIAmount.GetAmountByID(cID), 2));

				// tempTotal is reused later: add-to-RCV taxes are accumulated into it to produce
				// _rcvWithPermitAndFees.
				double tempTotal = SysMath.Round(_subtotal.GetAmountByID(cID), 2) // sub total
					+ _pmtFees.GetAmountByID(cID); // must add permit + fees to the total calc here
				double totalWithPermitFeesTax = tempTotal + SysMath.Round(_addons1WithPermitAndFeesAmount.GetAmountByID(cID), 2) + SysMath.Round(_addons2WithPermitAndFeesAmount.GetAmountByID(cID), 2) + _salesTaxAmount.GetTotalByLeftID(cID);
				_rcvWithPFAndAddons.Set(cID, SysMath.Round(totalWithPermitFeesTax, 2));

				double tempTotalNoPwi = SysMath.Round(_subtotalNoPWI.GetAmountByID(cID), 2) + _pmtFees.GetAmountByID(cID);
				double totalWithPermitFeesTaxNoPwi = tempTotalNoPwi + SysMath.Round(_addons1WithPermitAndFeesNoPwiAmount.GetAmountByID(cID), 2) + SysMath.Round(_addons2WithPermitAndFeesNoPwiAmount.GetAmountByID(cID), 2) + _salesTaxNoPwiAmount.GetTotalByLeftID(cID);
				_rcvWithPFAndAddonsNoPwi.Set(cID, SysMath.Round(totalWithPermitFeesTaxNoPwi, 2));

				double tempTotalFacorNoPwi = SysMath.Round(_factoredSubtotalNoPwi.GetAmountByID(cID) + _factoredPmtFees.GetAmountByID(cID), 2);
				double totalFactorWithPermitFeesTaxNoPwi = 0 + tempTotalFacorNoPwi + SysMath.Round(_factoredAddons1WithPermitAndFeesNoPwiAmount.GetAmountByID(cID), 2) + SysMath.Round(_factoredAddons2WithPermitAndFeesNoPwiAmount.GetAmountByID(cID), 2) + _factoredSalesTaxNoPwiAmount.GetTotalByLeftID(cID);
				_factoredRCVWithPFAndAddonsNoPwi.Set(cID, SysMath.Round(totalFactorWithPermitFeesTaxNoPwi, 2));

				// Subtracts the rounded permit-and-fee total with addons and tax from the rounded
				// RCV with permits, fees and addons.
				_rcvWithTaxesAndAddonsNoPF.Set(cID, SysMath.Round(this.GetRCVWithPFAndAddonsByCov(cID), 2) - SysMath.Round(_pmtFeesWithAddonsAndTax.GetAmountByID(cID), 2));

				// Taxes that are not added to RCV are gathered here and added only to the no-PWI
				// all-tax-types total.
				double salesTaxTotalNoPwiWithAllTaxTypes = 0;
				// Select pairs each tax with its position, which is the tax index passed to
				// GetAmountByID; a null entry is skipped but still uses up its index.
				foreach(Tuple<ISalesTaxDoc, int> x in projDoc.Prm.SalesTaxes.Items.Select((s, i) => Tuple.Create(s, i)))
                {
					ISalesTaxDoc s = x.Item1;
					int i = x.Item2;
					if(s != null)
                    {
						if(s.TaxOP == TaxOPType.AddToRCV)
                        {
							// With this flag each tax amount is rounded to cents before summing;
							// without it raw amounts are summed, e.g. 0.004 + 0.004 gives 0
							// rounded versus 0.008 raw.
							if (projDoc.UseFixedCodeForDefect(DefectFlags.Defect50982))
                            {
								tempTotal += SysMath.Round(_salesTaxAmount.GetAmountByID(cID, i), 2);
								tempTotalNoPwi += SysMath.Round(_salesTaxNoPwiAmount.GetAmountByID(cID, i), 2);
								tempTotalFacorNoPwi += SysMath.Round(_factoredSalesTaxNoPwiAmount.GetAmountByID(cID, i), 2);
                            }
                            else
                            {
								tempTotal += _salesTaxAmount.GetAmountByID(cID, i);
								tempTotalNoPwi += _salesTaxNoPwiAmount.GetAmountByID(cID, i);
								tempTotalFacorNoPwi += _factoredSalesTaxNoPwiAmount.GetAmountByID(cID, i);
                            }
                        }

                        else
                        {
							if (projDoc.UseFixedCodeForDefect(DefectFlags.Defect50982))
							{
								salesTaxTotalNoPwiWithAllTaxTypes += SysMath.Round(_salesTaxNoPwiAmount.GetAmountByID(cID, i), 2);
							}
							else
                            {
								salesTaxTotalNoPwiWithAllTaxTypes += _salesTaxNoPwiAmount.GetAmountByID(cID, i);
							}
						}
					}
                }

				// These accumulated totals are stored without a final rounding.
				_rcvWithPermitAndFees.Set(cID, tempTotal);
				_rcvWithPermitAndFeesNoPwi.Set(cID, tempTotalNoPwi);
				_rcvWithPermitAndFeesNoPwiWithAllTaxTypes.Set(cID, salesTaxTotalNoPwiWithAllTaxTypes + tempTotalNoPwi);
				_factoredRCVWithPermitAndFeesNoPwi.Set(cID, tempTotalFacorNoPwi);

				// Homeowner & Contractor totals
				calcValues.rbType = RepairedByBreakdown.Type.Homeowner;
				// The repaired-by filter is set to Homeowner, then Contractor, and reset to All so
				// the next coverage starts unfiltered.
				_homeownerTotal.Set(cID, GetTotalWithConstituentsRounded(calcValues, Totals, TaxNumbers));
				calcValues.rbType = RepairedByBreakdown.Type.Contractor;
				_contractorTotal.Set(cID, GetTotalWithConstituentsRounded(calcValues, Totals, TaxNumbers));
				calcValues.rbType = RepairedByBreakdown.Type.All;
			}
		}

		// Permit Fees
		void CalculatePermitFees(ProjAmounts projAmounts)
		{
			// A separate filter from CalculateRCV; epType is reset to None for each coverage
			// because the loop below may leave it at FactoredSubtotal or TaxTotal.
			var calcValues = new ActBDCalcSumValues() { vType = ValueType.RCV, CoveragesAndSublimits = new CoverageAndSublimitCollection(CalcReportTotalsInCofSelection ? 1 : _covs.Count) };
			// The flag chooses between summing each item's regular total inside the loop and
			// rebuilding the total from tax and addons after the loop.
			var estHasPermitRoundingErrorFlag = _projAmts.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.IsPermitRoundingErrorFlagSet);
			// Decides whether factored permit fees come from each item's breakdown or from the
			// coverage factor applied to the raw amount.
			var useNewWayToCalcPermitOrFeeFactored = _projAmts.UseNewWayToDetermineFactoredPermitOrFee;

			var count = _covs.Count;
			for (int cInternalIndex = 0; cInternalIndex < count; ++cInternalIndex)
			{
				int cID = _covs.Keys[cInternalIndex];
				if (CalcReportTotalsInCofSelection)
				{
					calcValues.CoveragesAndSublimits.ClearThenAdd(cID);
				}
				calcValues.epType = ExtPriceType.None; // Totals

				double pmtFeesArea = 0;
				double factoredPmtFeesArea = 0;
				double regPermitFeesTotal = 0;
				double plAmount = 0;
				foreach (PermitOrFeeInfo lineItem in projAmounts.PermitAndFeeList.Values)
				{
					// Null entries in the permit and fee list are ignored.
					if (lineItem == null)
						continue;
					// Raw extended amounts are summed unrounded, while price list fee amounts are
					// rounded per item.
					double amt = lineItem.GetExtendedAmountByCoverage(cID);
					pmtFeesArea += amt;

					if (useNewWayToCalcPermitOrFeeFactored)
					{
						calcValues.epType = ExtPriceType.FactoredSubtotal;
						factoredPmtFeesArea += SysMath.Round(lineItem.ExtendedAmountBD.CalculateSum(calcValues), 2);
					}

					if (!estHasPermitRoundingErrorFlag)
					{
						regPermitFeesTotal += GetTotalWithConstituentsRounded(calcValues, lineItem.ExtendedAmountBD, TaxNumbers);
					}

					if (lineItem.IsPriceListFee)
					{
						plAmount += SysMath.Round(amt, 2);
					}
				}

				// Tax on permits and fees is rebuilt from the coverage tax r2 and the
				// permit-and-fee tax r1. For example, with r2 = 10.00 and r1 = 1.234, roundErr is
				// 8.77 and permitFeesTax is 1.23. With the reset-reprice flag set and r1 zero, the
				// tax is forced to 0.
				if (estHasPermitRoundingErrorFlag)
				{
					calcValues.epType = ExtPriceType.TaxTotal;
					double r2 = GetSalesTaxAmountByCov(cID);
					double r1 = projAmounts.PermitsAndFees.CalculateSum(calcValues);
					double roundErr = SysMath.Round(r2 - r1, 2);
					double permitFeesTax = _projAmts.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27ResetReprice) && SysMath.IsZero(r1) ? 0
						: SysMath.Round(r2 - roundErr, 2);
					regPermitFeesTotal = pmtFeesArea // subtotal
						+ permitFeesTax
						+ _addons1PermitAndFeesAmount.GetAmountByID(cID)
						+ _addons2PermitAndFeesAmount.GetAmountByID(cID);
				}

				_pmtFees.Set(cID, pmtFeesArea);
				if (useNewWayToCalcPermitOrFeeFactored)
				{
					_factoredPmtFees.Set(cID, factoredPmtFeesArea);
				}
				else
				{
					// Factor is a percentage: with Factor 80 and pmtFeesArea 123.45, the factor is
					// 0.8 and the stored amount is 98.76.
					Jalterel.Core.Project.ProjDoc.ICoverageDoc doc;
					_projAmts.EstData.Estimate.Get(cID, out doc);
					double factor = doc.Factor / 100d;
					_factoredPmtFees.Set(cID, SysMath.Round(factor * pmtFeesArea, 2));
				}
				_pmtFeesWithAddonsAndTax.Set(cID, regPermitFeesTotal);

				_plFees.Set(cID, SysMath.Round(plAmount, 2));
				// The loop may have left epType at FactoredSubtotal or TaxTotal, so it is reset to
				// None before summing price list fees.
				calcValues.epType = ExtPriceType.None; // Totals
				_plFeesWithTaxAndAddons.Set(cID, SysMath.Round(GetTotalWithConstituentsRounded(calcValues, projAmounts.PriceListFees, TaxNumbers), 2));
			}
		}

		void CalculateDepreciation(ISalesTaxesDoc taxes)
		{
			// No vType is set here; every sum below sets the value type it needs first.
			var calcValues = new ActBDCalcSumValues() { CoveragesAndSublimits = new CoverageAndSublimitCollection(CalcReportTotalsInCofSelection ? 1 : _covs.Count) };

			int count = _covs.Count;
			for (int cInternalIndex = 0; cInternalIndex < count; ++cInternalIndex)
			{
				int cID = _covs.Keys[cInternalIndex];
				if (CalcReportTotalsInCofSelection)
				{
					calcValues.CoveragesAndSublimits.ClearThenAdd(cID);
				}

				// No Taxes
				calcValues.epType = ExtPriceType.Subtotal;
				calcValues.vType = ValueType.RecoverableDeprec;
				// Recoverable depreciation before tax, from the subtotal part of the totals
				// breakdown.
				_recDeprecNoTaxes.Set(cID, Totals.CalculateSum(calcValues));

				calcValues.vType = ValueType.NonRecoverableDeprec;
				_nonRecDeprecNoTaxes.Set(cID, Totals.CalculateSum(calcValues));

				_totalDeprecNoTaxes.Set(cID, SysMath.Round(_recDeprecNoTaxes.GetAmountByID(cID) + _nonRecDeprecNoTaxes.GetAmountByID(cID), 2));

				// With Taxes
				calcValues.eptType = ExtPriceTaxType.Subtotal; // Tax Subtotals
				calcValues.vType = ValueType.RecoverableDeprec;

				double temp;
				// _useNew28Calc chooses between a constituent-rounded tax total and one rounded
				// sum over the Taxes price type with taxNum -1.
				if (_useNew28Calc)
				{
					temp = GetTaxTotalWithConstituentsRounded(calcValues, Totals, TaxNumbers, 2);
				}
				else
				{
					calcValues.epType = ExtPriceType.Taxes; // Taxes
					calcValues.taxNum = -1;
					temp = SysMath.Round(Totals.CalculateSum(calcValues), 2);
				}
				_recoverableDeprec.Set(cID, SysMath.Round(_recDeprecNoTaxes.GetAmountByID(cID) + temp, 2));

				calcValues.vType = ValueType.NonRecoverableDeprec;
				// In the older branch this reuses the Taxes price type and taxNum -1 set for the
				// recoverable sum.
				double temp2 = _useNew28Calc
					? GetTaxTotalWithConstituentsRounded(calcValues, Totals, TaxNumbers, 2)
					: SysMath.Round(Totals.CalculateSum(calcValues), 2);
				_nonRecoverableDeprec.Set(cID, SysMath.Round(_nonRecDeprecNoTaxes.GetAmountByID(cID) + temp2, 2));

				// Both parts are already rounded, so their sum is stored as is.
				_totalDeprec.Set(cID, _recoverableDeprec.GetAmountByID(cID) + _nonRecoverableDeprec.GetAmountByID(cID));

				double recDeprecTaxTypeNoEstimate = 0;
				double nonRecDeprecTaxTypeNoEstimate = 0;
				double deprecTaxTypeNoEstimate = 0;

				// Switches to per-tax totals; i counts every tax in order, so taxNum matches the
				// tax's position even when non-add-to-RCV taxes are skipped.
				calcValues.epType = ExtPriceType.Taxes; // Taxes
				calcValues.eptType = ExtPriceTaxType.Total; // Tax Totals
				int i = 0;
				foreach (ISalesTaxDoc tax in taxes.Items)
				{
					// Only add-to-RCV taxes contribute, and each per-tax sum is rounded to cents
					// before accumulating.
					if (tax.TaxOP == TaxOPType.AddToRCV)
					{
						calcValues.taxNum = i;
						calcValues.vType = ValueType.RecoverableDeprec;
						recDeprecTaxTypeNoEstimate += SysMath.Round(Totals.CalculateSum(calcValues), 2);

						calcValues.vType = ValueType.NonRecoverableDeprec;
						nonRecDeprecTaxTypeNoEstimate += SysMath.Round(Totals.CalculateSum(calcValues), 2);

						calcValues.vType = ValueType.Deprec;
						deprecTaxTypeNoEstimate += SysMath.Round(Totals.CalculateSum(calcValues), 2);
					}
					++i;
				}

				// The pre-tax depreciation is combined here with only the add-to-RCV tax parts.
				_recDeprecWithAddonsOnTaxTaxes.Set(cID, _recDeprecNoTaxes.GetAmountByID(cID) + recDeprecTaxTypeNoEstimate);
				_nonRecDeprecWithAddonsOnTaxTaxes.Set(cID, _nonRecDeprecNoTaxes.GetAmountByID(cID) + nonRecDeprecTaxTypeNoEstimate);
				_totalDeprecWithAddonsOnTaxTaxes.Set(cID, _recDeprecNoTaxes.GetAmountByID(cID) + _nonRecDeprecNoTaxes.GetAmountByID(cID) + deprecTaxTypeNoEstimate);
			}

			// With Addons and ManualAdjs
			for (int cInternalIndex = 0; cInternalIndex < count; ++cInternalIndex)
			{
				// This second pass starts with epType, eptType and taxNum as the first pass left
				// them.
				int cID = _covs.Keys[cInternalIndex];
				if (CalcReportTotalsInCofSelection)
				{
					calcValues.CoveragesAndSublimits.ClearThenAdd(cID);
				}
				calcValues.vType = ValueType.RecoverableDeprec;
				double o = GetTotalWithConstituentsRounded(calcValues, Totals, TaxNumbers);
				_recoverableDeprecWithAddons.Set(cID, o);

				calcValues.vType = ValueType.NonRecoverableDeprec;
				o = GetTotalWithConstituentsRounded(calcValues, Totals, TaxNumbers);
				_nonRecoverableDeprecWithAddons.Set(cID, o);

				calcValues.vType = ValueType.Deprec;
				calcValues.act = "-"; // Do not process Manual Adjs as Addons/Deductions
				o = GetTotalWithConstituentsRounded(calcValues, Totals, TaxNumbers);
				_removalDeprecWithAddons.Set(cID, o);

				calcValues.act = null; // Insert all BDs

				// The total comes from the manual adjustment totals, not from the two values
				// computed just above.
				_totalDeprecWithAddons.Set(cID, _rtManualAdj.GetRecDeprecWithAddons(cID) + _rtManualAdj.GetNonRecDeprecWithAddons(cID));
				// The factored sums switch the price type to FactoredSubtotal and use the factored
				// depreciation value types.
				calcValues.epType = ExtPriceType.FactoredSubtotal;
				calcValues.vType = ValueType.FactoredRecoverableDeprec;
				o = GetTotalWithConstituentsRounded(calcValues, Totals, TaxNumbers);
				_factoredRecoverableDeprecWithAddons.Set(cID, o);
				calcValues.vType = ValueType.FactoredNonRecoverableDeprec;
				o = GetTotalWithConstituentsRounded(calcValues, Totals, TaxNumbers);
				_factoredNonRecoverableDeprecWithAddons.Set(cID, o);

				// The two factored parts are added without a further rounding.
				_totalFactoredDeprecWithAddons.Set(cID, _factoredRecoverableDeprecWithAddons.GetAmountByID(cID) + _factoredNonRecoverableDeprecWithAddons.GetAmountByID(cID));
			}
		}
	}
}
