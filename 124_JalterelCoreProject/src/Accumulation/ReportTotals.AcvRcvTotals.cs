/*
 * Builds per-coverage settlement totals for a report by reading amounts already stored in the
 * class's per-coverage collections and writing the derived totals back into other collections
 * keyed by coverage ID. CalculateACVAndRCVTotals derives net claim ACV/RC, recoverable and PWI
 * totals. CalculateSolveLioTotalsThatRelyOnApplyTo picks an ACV or RC path per coverage. Its
 * per-coverage overload fills the additional-amount, TMAAAII and TAOCII totals via
 * CalculateSfAcvTotal, CalculateEBRCBRecDepreciationByCov and CalculateSolveLioSummaryRecDepr.
 * CalculateContractorCosts sums contractor cost components. Later steps read values written
 * earlier in the same pass, so the order of Set and Get calls inside each loop matters.
 */
using System;
using System.Linq;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Collections;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Accumulation
{
	public partial class ReportTotals
	{
		#region Private Methods

		private void CalculateACVAndRCVTotals()
		{
			// The coverage count is read once into i, and coverages are visited by index through
			// _covs.Keys.
			for (int i = _covs.Count, z = 0; z < i; z++)
			{
				int coverageID = _covs.Keys[z];
				// Recoverable depreciation with add-ons minus each residual adjustment, with every
				// term rounded to cents before subtracting; e.g. 1000 - 100 - 250 - 0 - 0 - 50
				// gives 600.
				double actualRecDeprecWithAddons = SysMath.Round(_rtManualAdj.GetRecDeprecWithAddons(coverageID), 2)
				                                                - SysMath.Round(_coinsRCAdj.GetAmountByID(coverageID), 2)
				                                                - SysMath.Round(_deductResidual.GetAmountByID(coverageID), 2)
				                                                - SysMath.Round(_amtOverLimitsResAdj.GetAmountByID(coverageID), 2)
				                                                - SysMath.Round(_srResidual.GetAmountByID(coverageID), 2)
				                                                - SysMath.Round(_advancePmtsResidualAdj.GetAmountByID(coverageID), 2);

				_actualRecDeprecWithAddons.Set(coverageID, SysMath.Round(actualRecDeprecWithAddons, 2));

				// PWI subtotal plus its sales tax and both add-on PWI amounts; the result is only
				// used in the Set below, where recoverable depreciation is added.
				double totalWithRecDeprecPwi = _subtotalPWI.GetAmountByID(coverageID)
				                                           + _salesTaxPWIAmount.GetTotalByLeftID(coverageID)
				                                           + _addons1PWIAmount.GetAmountByID(coverageID)
				                                           + _addons2PWIAmount.GetAmountByID(coverageID);
				_pwiTotalWithRecDeprTotal.Set(coverageID, SysMath.Round(totalWithRecDeprecPwi + _rtManualAdj.GetRecDeprecWithAddons(coverageID), 2));

				//Claim summary section - Net Claim ACV
				_acvSettlement.Set(coverageID, SysMath.Round(_acvWithAddonsNoBSC.GetAmountByID(coverageID) - _salvageInsured.GetAmountByID(coverageID), 2));

				// ACV settlement set just above, plus BSC and permit fees, less the adjusted
				// deductible; e.g. 800 + 50 + 20 - 1000 = -130, which the next line stores as 0.
				double acvtSettlement = _acvSettlement.GetAmountByID(coverageID)
				                        + _bscWithAddonsAndTax.GetAmountByID(coverageID)
				                        + _pmtFeesWithAddonsAndTax.GetAmountByID(coverageID)
				                        - _rtManualAdj.GetDeductAdjusted(coverageID);

				_acvtSettlement.Set(coverageID, SysMath.AtLeastZero(acvtSettlement));

				// Same as acvtSettlement but built from _acvWithAddons, so salvage is not removed
				// and BSC is not added separately; it is rounded, then clamped at zero.
				double acvtNoSalv = SysMath.Round(_acvWithAddons.GetAmountByID(coverageID)
				                                  + _pmtFeesWithAddonsAndTax.GetAmountByID(coverageID)
				                                  - _rtManualAdj.GetDeductAdjusted(coverageID), 2);

				_acvtNoSalv.Set(coverageID, SysMath.AtLeastZero(acvtNoSalv));

				// Net claim ACV is rounded but not clamped, so it can go negative when the
				// adjustments exceed the factored total.
				_netClaimACV.Set(coverageID, SysMath.Round(_factoredTotal.GetAmountByID(coverageID)
				                                           - _rcvReplServ.GetAmountByID(coverageID)
				                                           + _rcvReplServOwedByInsured.GetAmountByID(coverageID)
				                                           - _coinsACVAdj.GetAmountByID(coverageID)
				                                           - _deductAdjACV.GetAmountByID(coverageID)
				                                           - _amtOverLimitsACVAdj.GetAmountByID(coverageID)
				                                           - _srAdjACV.GetAmountByID(coverageID)
				                                           - _advancePmtsAdjACV.GetAmountByID(coverageID), 2));

				//Claim summary section - Net Claim RC
				_netClaimRC.Set(coverageID, SysMath.Round(_factoredTotal.GetAmountByID(coverageID)
				                                           - _rcvReplServ.GetAmountByID(coverageID)
				                                           + _rcvReplServOwedByInsured.GetAmountByID(coverageID)
				                                           - _deductAdjRC.GetAmountByID(coverageID)
				                                           - _amtOverLimitsRCAdj.GetAmountByID(coverageID)
				                                           - _srAdjRC.GetAmountByID(coverageID)
				                                           - _advancePmtsAdjRC.GetAmountByID(coverageID), 2));

				// Reads _netClaimRC written just above, so the RC Set must stay before this one;
				// adds back recoverable depreciation less the same residual adjustments used for
				// actualRecDeprecWithAddons.
				_netClaimWithRecoverable.Set(coverageID, SysMath.Round(_netClaimRC.GetAmountByID(coverageID)
				                                                       + _rtManualAdj.GetRecDeprecWithAddons(coverageID)
				                                                       - _coinsRCAdj.GetAmountByID(coverageID)
				                                                       - _deductResidual.GetAmountByID(coverageID)
				                                                       - _amtOverLimitsResAdj.GetAmountByID(coverageID)
				                                                       - _srResidual.GetAmountByID(coverageID)
				                                                       - _advancePmtsResidualAdj.GetAmountByID(coverageID), 2));

				// Built from the ACV-no-PWI amount rather than the factored total, subtracting
				// coinsurance, deductible, RC over-limits, salvage and advance payments; only the
				// clamped value is stored.
				double netClaimRcValue = SysMath.Round(_acvNRWithPFAndAddonsNoPwi.GetAmountByID(coverageID)
				                                       - _factorDeduction.GetAmountByID(coverageID)
				                                       - _rcvReplServ.GetAmountByID(coverageID)
				                                       + _rcvReplServOwedByInsured.GetAmountByID(coverageID)
				                                       - _coinsRC.GetAmountByID(coverageID)
				                                       - _rtManualAdj.GetDeductAdjusted(coverageID)
				                                       - _rtManualAdj.GetAmtOverLimitsRC(coverageID)
				                                       - _salvageInsured.GetAmountByID(coverageID)
				                                       - _advancePmts.GetAmountByID(coverageID), 2);

				//Set Net Claim RC for Sustainable Files
				_netClaimRCSOL.Set(coverageID, SysMath.AtLeastZero(netClaimRcValue));


				//Set Actual PWI available - RCV PWI - ACV PWI
				//And Set Net Claim With Residual with PWI
				if (GetCoverageApplyTo(coverageID) == CovApplyTo.ACV)
				{
					// ACV coverages use the ACV-side PWI adjustments, and the PWI total is added
					// to net claim ACV; available PWI is clamped at zero after rounding.
					_actualPWIAvailable.Set(coverageID,
						SysMath.AtLeastZero(SysMath.Round(_rcvWithAddonsPWI.GetAmountByID(coverageID)
						                                  - _coinsACVAdjPWI.GetAmountByID(coverageID)
						                                  - _deductResidualACVPWIAdj.GetAmountByID(coverageID)
						                                  - _amtOverLimitsResACVPWIAdj.GetAmountByID(coverageID)
						                                  - _srResidualACVPWIAdj.GetAmountByID(coverageID)
						                                  - _advancePmtsResidualACVPWIAdj.GetAmountByID(coverageID), 2)));

					_netClaimWithRecoverableAndPWI.Set(coverageID,
						SysMath.Round(_netClaimACV.GetAmountByID(coverageID)
						              + _actualPWIAvailable.GetAmountByID(coverageID), 2));
				}
				else
				{
					// Non-ACV coverages use the RC-side PWI adjustments, and the PWI total is
					// added to the net claim with recoverable depreciation.
					_actualPWIAvailable.Set(coverageID,
						SysMath.AtLeastZero(SysMath.Round(_rcvWithAddonsPWI.GetAmountByID(coverageID)
						                                  - _coinsRCAdjPWI.GetAmountByID(coverageID)
						                                  - _deductResidualRCPWIAdj.GetAmountByID(coverageID)
						                                  - _amtOverLimitsResRCPWIAdj.GetAmountByID(coverageID)
						                                  - _srResidualRCPWIAdj.GetAmountByID(coverageID)
						                                  - _advancePmtsResidualRCPWIAdj.GetAmountByID(coverageID), 2)));

					_netClaimWithRecoverableAndPWI.Set(coverageID,
						SysMath.Round(_netClaimWithRecoverable.GetAmountByID(coverageID)
						              + _actualPWIAvailable.GetAmountByID(coverageID), 2));
				}
			}
		}

		private void CalculateSolveLioTotalsThatRelyOnApplyTo()
		{
			int covCount = _covs.Count;
			// Coverage documents are looked up by ID to find each coverage's apply-to setting.
			ICoveragesDoc coveragesDoc = _projAmts.EstData.Estimate.Adm.CoverageLossInfo.Coverages;

			for (int z = 0; z < covCount; z++)
			{
				int coverageID = _covs.Keys[z];
				// A coverage ID with no coverage document is treated as BOTH.
				CovApplyTo applyTo = CovApplyTo.BOTH;
				ICoverageDoc coverage = coveragesDoc.GetByID(coverageID);
				if (coverage != null)
				{
					applyTo = coveragesDoc.GetApplyTo(coverage);
				}

				// For BOTH, the ACV path runs first and its nacvp value is kept, then the RC path
				// runs and its TAOCII is read. Each call overwrites the same shared collections,
				// so the last call decides what is stored.
				if (applyTo == CovApplyTo.BOTH)
				{
					//Compare both (nacvpNoPWIWithAddons and taociiPWI) and assign the larger value.
					CalculateSolveLioTotalsThatRelyOnApplyTo(coverageID, true);
					// Read now, before the RC-path call below overwrites _nacvpNoPWIWithAddons for
					// this coverage.
					double nacvpNoPWIWithAddonsAcvApplyTo = _nacvpNoPWIWithAddons.GetAmountByID(coverageID);

					CalculateSolveLioTotalsThatRelyOnApplyTo(coverageID, false);
					// The Canadian TAOCII is compared when _isCanada is set; otherwise the US one
					// is.
					double taociiPWICompare = _isCanada
						? _taociiPWICanadian.GetAmountByID(coverageID)
						: _taociiPWI.GetAmountByID(coverageID);

					// If the ACV result is larger, e.g. 500 against 450, the ACV path is rerun so
					// its values replace the RC ones. On a tie or smaller value the RC results
					// from the second call stay.
					if (SysMath.CompareDoubles(nacvpNoPWIWithAddonsAcvApplyTo, taociiPWICompare) > 0)
					{
						CalculateSolveLioTotalsThatRelyOnApplyTo(coverageID, true);
					}
				}
				else
				{
					// ACV coverages take the ACV path; every other apply-to value takes the RC
					// path.
					CalculateSolveLioTotalsThatRelyOnApplyTo(coverageID, applyTo == CovApplyTo.ACV);
				}
			}
		}

		/// <summary>
		/// Fills one coverage's totals for the chosen path. asSum starts from the ACV-no-PWI amount
		/// less the deductible and salvage. The ACV path also removes ACV coinsurance and ACV
		/// over-limits; the RC path removes RC over-limits only.
		/// </summary>
		private void CalculateSolveLioTotalsThatRelyOnApplyTo(int covID, bool isApplyToACV)
		{
			//Set Additional Amt at ACV
			double asSumWithBsc = SysMath.Round(_acvNoPWIWithAddonsNoDedNoSR.GetAmountByID(covID), 2)
			                                    - _rtManualAdj.GetDeductAdjusted(covID)
			                                    - _salvageInsured.GetAmountByID(covID);

			//Depending on whether ACV or RC - deduct corresponding Rcv AmtOverLimit and Coinsurance (BI function)
			double asSum = isApplyToACV
				? SysMath.Round(asSumWithBsc
				                - _coinsACV.GetAmountByID(covID)
				                - _rtManualAdj.GetAmtOverLimitsACV(covID), 2)
				: SysMath.Round(asSumWithBsc - _amtOverLimitsRC.GetAmountByID(covID), 2);

			// Both totals use the same asSum; the first subtracts advance payments and the second
			// keeps them. E.g. asSum 1000, replacement services 200, advance payments 300 gives
			// 500 and 800.
			double doubleAdjTotalSoFar = CalculateSfAcvTotal(covID, asSum, false);
			double doubleAdjTotalSoFarToApplyPWI = CalculateSfAcvTotal(covID, asSum, true);

			// The unclamped total is kept in _acvtNoPWIWithAddons, and the clamped copy in
			// _nacvpNoPWIWithAddons is what the BOTH comparison reads.
			_acvtNoPWIWithAddons.Set(covID, doubleAdjTotalSoFar);
			_nacvpNoPWIWithAddons.Set(covID, SysMath.AtLeastZero(doubleAdjTotalSoFar));

			//Determine the value for Additional Amount field.
			_addlAmt.Set(covID, SysMath.Round(_rtManualAdj.GetRecDeprecWithAddons(covID)
			                                  + _subtotalPWI.GetAmountByID(covID)
			                                  + GetAdditionalChargesByCov(covID), 2));

			// These locals feed the TAOCII sums at the end; both branches below assign them.
			double tmaaaiiPWI;
			double tmaaaiiPWICanadian;

			// CompareDoubles(...) != 1 means the additional amount is zero or negative. In that
			// case, or on the ACV path, every additional-amount and TMAAAII value is zeroed, so
			// TAOCII reduces to the clamped total, and the extended recoverable depreciation step
			// is skipped.
			if (isApplyToACV || SysMath.CompareDoubles(_addlAmt.GetAmountByID(covID), 0) != 1)
			{
				_addlAmt.Set(covID, 0);

				_addlAmtSubtotalNoPWIWithAddons.Set(covID, 0);
				_addlAmtSubtotalNoPWIWithAddonsCanadian.Set(covID, 0);
				_tmaaaiiPWIWithAddons.Set(covID, 0);
				tmaaaiiPWI = 0;
				_tmaaaiiPWIWithAddonsCanadian.Set(covID, 0);
				tmaaaiiPWICanadian = 0;
			}
			else
			{
				// Recoverable depreciation plus the total only when that total is negative; e.g.
				// 400 with -150 gives 250, while 400 with +150 stays 400.
				double addlAmtSubtotalNoPwiWithAddonsUs = _recoverableDeprec.GetAmountByID(covID)
				                                          + (SysMath.CompareDoubles(doubleAdjTotalSoFar, 0) < 0
					                                          ? doubleAdjTotalSoFar
					                                          : 0);

				// Same as the value above, but taken from the total that keeps advance payments;
				// it feeds tmaaaiiPWI and is not stored.
				double addlAmtSubtotalNoPwiWithAddonsMissouri = SysMath.Round(_recoverableDeprec.GetAmountByID(covID)
				                                                              + (SysMath.CompareDoubles(doubleAdjTotalSoFarToApplyPWI, 0) < 0
					                                                              ? doubleAdjTotalSoFarToApplyPWI
					                                                              : 0), 2);

				_addlAmtSubtotalNoPWIWithAddons.Set(covID,
					SysMath.Round(addlAmtSubtotalNoPwiWithAddonsUs, 2));

				double addlAmtSubtotalWithAddonsMo =
					SysMath.Round(addlAmtSubtotalNoPwiWithAddonsMissouri, 2);

				// This first value is total less non-recoverable depreciation on taxes and is used
				// only by the two Canadian subtotals below. The variable is then reassigned, so
				// those lines must stay before the reassignment.
				double totalRecoverableDeprec = SysMath.Round(_totalDeprecWithAddonsOnTaxTaxes.GetAmountByID(covID), 2)
				                         - _nonRecDeprecWithAddonsOnTaxTaxes.GetAmountByID(covID);

				_addlAmtSubtotalNoPWIWithAddonsCanadian.Set(covID,
					SysMath.Round(totalRecoverableDeprec
					              + (SysMath.CompareDoubles(doubleAdjTotalSoFar, 0) < 0
						              ? doubleAdjTotalSoFar
						              : 0), 2));

				double addlAmtSubtotalWithAddonsCanada = SysMath.Round(totalRecoverableDeprec
				                                                       + (SysMath.CompareDoubles(doubleAdjTotalSoFarToApplyPWI, 0) < 0
					                                                       ? doubleAdjTotalSoFarToApplyPWI
					                                                       : 0), 2);

				// Reassigned to add-on recoverable and PWI amounts plus additional charges, less
				// RC coinsurance and the over-limits difference. Both the US and Canadian TMAAAII
				// sums add this value.
				totalRecoverableDeprec = SysMath.Round(_addons1RecoverableAmount.GetAmountByID(covID), 2)
				                         + _addons2RecoverableAmount.GetAmountByID(covID)
				                         + SysMath.Round(_addons1PWIAmount.GetAmountByID(covID), 2)
				                         + SysMath.Round(_addons2PWIAmount.GetAmountByID(covID), 2)
				                         + GetAdditionalChargesByCov(covID)
				                         + GetAddons1AdditionalChargesAmountByCov(covID)
				                         + GetAddons2AdditionalChargesAmountByCov(covID)
				                         - _coinsRC.GetAmountByID(covID)
				                         - _amtOverLimitsRCDiff.GetAmountByID(covID);

				//Calculate TMAAAII
				double tmaaaiiCAmt = SysMath.Round(_salesTaxAddonsRecDeprAmount.GetTotalByLeftID(covID), 2)
				                     + SysMath.Round(_rcvPWI.GetAmountByID(covID), 2)
				                     + SysMath.Round(_salesTaxOnAddonsOnPWIAmount.GetTotalByLeftID(covID), 2)
				                     + totalRecoverableDeprec;

				// Stored TMAAAII uses the subtotal that subtracts advance payments; the local
				// tmaaaiiPWI below uses the one that keeps them. Both are clamped at zero.
				_tmaaaiiPWIWithAddons.Set(covID,
					SysMath.AtLeastZero(SysMath.Round(_addlAmtSubtotalNoPWIWithAddons.GetAmountByID(covID)
					                                  + tmaaaiiCAmt, 2)));

				tmaaaiiPWI = SysMath.AtLeastZero(SysMath.Round(addlAmtSubtotalWithAddonsMo
				                                               + tmaaaiiCAmt, 2));

				//Calculate TMAAAII Canadian
				tmaaaiiCAmt = GetSalesTaxOnRecDeprAmountByCovByFilter(covID, "TN") //Only use TN
				              + SysMath.Round(_subtotalPWI.GetAmountByID(covID), 2)
				              + GetSalesTaxPWIAmountByCov(covID)
				              + totalRecoverableDeprec;

				// Canadian TMAAAII uses the TN-filtered tax on recoverable depreciation and the
				// PWI subtotal with its tax, in place of the US add-on tax terms.
				_tmaaaiiPWIWithAddonsCanadian.Set(covID,
					SysMath.AtLeastZero(SysMath.Round(_addlAmtSubtotalNoPWIWithAddonsCanadian.GetAmountByID(covID)
					                                  + tmaaaiiCAmt, 2)));

				// Canadian counterpart of tmaaaiiPWI; it feeds the Canadian TAOCII below.
				tmaaaiiPWICanadian = SysMath.AtLeastZero(SysMath.Round(addlAmtSubtotalWithAddonsCanada
				                                                       + tmaaaiiCAmt, 2));

				//Set Extended Recoverable Depr Amt
				CalculateEBRCBRecDepreciationByCov(covID);
			}

			//Calculate SolveLio Summary
			CalculateSolveLioSummaryRecDepr(covID);

			//Calculate TAOCIIPWI
			double taociiTempAmt = SysMath.AtLeastZero(doubleAdjTotalSoFarToApplyPWI);

			// TAOCII is the clamped advance-payment-keeping total plus TMAAAII. The Neg field
			// keeps the sum before the final clamp.
			double taociiCalc = SysMath.Round(taociiTempAmt + tmaaaiiPWI, 2);
			_taociiPWINeg.Set(covID, taociiCalc);
			_taociiPWI.Set(covID, SysMath.AtLeastZero(taociiCalc));

			// Canadian TAOCII reuses the same clamped total with the Canadian TMAAAII.
			taociiCalc = SysMath.Round(taociiTempAmt + tmaaaiiPWICanadian, 2);
			_taociiPWINegCanadian.Set(covID, taociiCalc);
			_taociiPWICanadian.Set(covID, SysMath.AtLeastZero(taociiCalc));
		}

		/// <summary>
		/// Removes replacement-services RCV from the running total and adds back the part owed by
		/// the insured. Advance payments are removed unless ignoreAdvancePayments is set.
		/// </summary>
		private double CalculateSfAcvTotal(int covID, double totalSoFar, bool ignoreAdvancePayments)
		{
			double rcvReplServ = _rcvReplServ.GetAmountByID(covID);
			// Without _useNew28Calc, nothing is added back and the full replacement-services
			// amount is removed.
			double rcvReplServOwedByInsured = 0;
			if (_useNew28Calc)
			{
				// The adjustment receives the running total clamped at zero; the rounded result is
				// also stored per coverage in _rcvReplServOwedByInsuredSF.
				GetAdjustedAmount(rcvReplServ, SysMath.AtLeastZero(totalSoFar), out rcvReplServOwedByInsured);
				rcvReplServOwedByInsured = SysMath.Round(rcvReplServOwedByInsured, 2);
				_rcvReplServOwedByInsuredSF.Set(covID, rcvReplServOwedByInsured);
			}
			double acvTotal = totalSoFar - rcvReplServ + rcvReplServOwedByInsured;

			//Determines if advance payments should be included in this calculation or not
			if (!ignoreAdvancePayments)
			{
				//subtract out any advance payments
				acvTotal -= _advancePmts.GetAmountByID(covID);
			}

			return SysMath.Round(acvTotal, 2);
		}

		private void CalculateEBRCBRecDepreciationByCov(int covID)
		{
			// The coverage may be missing; the apply-to check below tests for null first.
			ICoverageDoc coverage = _projAmts.EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetByID(covID);

			//App 52107 - ACV Coverage never have any Extended Recoverable Depreciation
			if ((coverage != null) && (_projAmts.EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetApplyTo(coverage) == CovApplyTo.ACV))
			{
				_ebrcbRecDepr.Set(covID, 0);
			}

			double ebrcbRecDepr;

			// Canadian coverages use the Canadian additional-amount subtotal and TN-filtered tax;
			// others use the US subtotal and T-filtered add-on tax.
			if (_isCanada)
			{
				double ebrAmountCanada = SysMath.Round(GetAddlAmtSubtotalNoPWIWithAddonsCanadianByCov(covID), 2)
				                         + SysMath.Round((GetAddons1RecoverableAmountByCov(covID) + GetAddons2RecoverableAmountByCov(covID)), 2)
				                         + SysMath.Round(
					                         GetSalesTaxOnRecDeprAmountByCovByFilter(covID, "TN"),
					                         2);

				// When the estimate reports Defect27_2ResetReprice, the amount is capped by
				// Canadian TMAAAII; e.g. 700 against 600 gives 600. Otherwise coinsurance and the
				// RC over-limits difference are subtracted.
				if (_projAmts.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27_2ResetReprice))
				{
					ebrcbRecDepr = Math.Min(ebrAmountCanada, _tmaaaiiPWIWithAddonsCanadian.GetAmountByID(covID));
				}
				else
				{
					ebrcbRecDepr = ebrAmountCanada
					                          - SysMath.Round(GetCoinsuranceByCov(covID), 2)
					                          - SysMath.Round(GetAmountOverLimitsRCDifferenceByCov(covID), 2);
				}
			}
			else
			{
				double ebrAmount =
					SysMath.Round(GetAddlAmtSubtotalNoPWIWithAddonsByCov(covID), 2)
					+ SysMath.Round((GetAddons1RecoverableAmountByCov(covID) + GetAddons2RecoverableAmountByCov(covID)), 2)
					+ SysMath.Round(GetSalesTaxAddonsRecDeprAmountByCovByFilter(covID, "T"), 2);

				// The same choice as the Canadian branch, capped by US TMAAAII instead.
				if (_projAmts.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27_2ResetReprice))
				{
					ebrcbRecDepr = Math.Min(ebrAmount, _tmaaaiiPWIWithAddons.GetAmountByID(covID));
				}
				else
				{
					ebrcbRecDepr = ebrAmount
					               - SysMath.Round(GetCoinsuranceByCov(covID), 2)
					               - SysMath.Round(GetAmountOverLimitsRCDifferenceByCov(covID), 2);
				}
			}
			// A negative result is stored as 0; otherwise it is stored rounded to cents.
			_ebrcbRecDepr.Set(covID,
				SysMath.CompareDoubles(ebrcbRecDepr, 0) == -1
					? 0
					: SysMath.Round(ebrcbRecDepr, 2));
		}

		/// <summary>
		/// Summary recoverable depreciation is the region's additional-amount subtotal plus add-on
		/// recoverable amounts plus sales tax on recoverable depreciation. Each part is rounded,
		/// and the sum is neither clamped nor rounded again.
		/// </summary>
		private void CalculateSolveLioSummaryRecDepr(int covID)
		{
			double sfRecDep;
			double salesTaxRecDep;
			if (_isCanada)
			{
				sfRecDep = SysMath.Round(GetAddlAmtSubtotalNoPWIWithAddonsCanadianByCov(covID), 2);
				salesTaxRecDep = SysMath.Round(GetSalesTaxOnRecDeprAmountByCov(covID), 2);
			}
			else
			{
				sfRecDep = SysMath.Round(GetAddlAmtSubtotalNoPWIWithAddonsByCov(covID), 2);
				salesTaxRecDep = SysMath.Round(GetSalesTaxAddonsRecDeprAmountByCov(covID), 2);
			}

			// recoverable deprec
			double recoverableDepr = SysMath.Round(GetAddons1RecoverableAmountByCov(covID) + GetAddons2RecoverableAmountByCov(covID), 2);

			// add up the total
			_sfSummaryRecDeprec.Set(covID, sfRecDep + recoverableDepr + salesTaxRecDep);
		}

		/// <summary>
		/// One RCV sum descriptor is reused for every coverage; ClearThenAdd narrows it to the
		/// current coverage before each CalculateSum.
		/// </summary>
		private void CalculateContractorCosts(ActivityBreakdown subtotals, IProjectDoc projDoc)
		{
			//labor and soft costs minus soft cost deductions, sales tax,
			//material and contents cost, sales tax for material only
			ActBDCalcSumValues sumVals = new ActBDCalcSumValues()
			{
				vType = ValueType.RCV,
				CoveragesAndSublimits = new CoverageAndSublimitCollection(1)
			};

			int covCount = _covs.Count;
			for (int z = 0; z < covCount; z++)
			{
				int covID = _covs.Keys[z];
				sumVals.CoveragesAndSublimits.ClearThenAdd(covID);

				// Contractor cost is labor with soft costs, BSC, material/contents supply and
				// equipment, plus the material-division sales taxes.
				double totalContractorCosts = 0.0;
				sumVals.epType = ExtPriceType.LabWithSoftCosts;
				totalContractorCosts += subtotals.CalculateSum(sumVals);
				totalContractorCosts += _bsc.GetAmountByID(covID);

				sumVals.epType = ExtPriceType.MatContSupply;
				totalContractorCosts += subtotals.CalculateSum(sumVals);

				sumVals.epType = ExtPriceType.Equipment;
				totalContractorCosts += subtotals.CalculateSum(sumVals);

				totalContractorCosts += _salesTaxCSDivMatAmount.GetTotalByLeftID(covID);
				totalContractorCosts += _salesTaxCSDivMatOnAddonsAmount.GetTotalByLeftID(covID);
				totalContractorCosts += _salesTaxNCSDivMatOnAddonsAmount.GetTotalByLeftID(covID);

				// Taxes past the end of the list come back null from ElementAtOrDefault and are
				// skipped, as are material-only taxes; each remaining tax adds its amount less the
				// non-contractor-supplied part.
				for (int taxNum = 0; taxNum < _numTaxes; taxNum++)
				{
					ISalesTaxDoc tax = projDoc.Prm.SalesTaxes.Items.ElementAtOrDefault(taxNum);
					if ((tax != null) && (!tax.IsMaterialOnlyTax()))
					{
						// When the Defect50982 flag check is true, both tax amounts are rounded to
						// cents before adding; otherwise the raw values are used.
						if (projDoc.UseFixedCodeForDefect(DefectFlags.Defect50982))
						{
							totalContractorCosts += SysMath.Round(_salesTaxAmount.GetAmountByID(covID, taxNum), 2);
							totalContractorCosts -= SysMath.Round(_salesTaxNonContSuppliedAmount.GetAmountByID(covID, taxNum), 2);
						}
						else
						{
							totalContractorCosts += _salesTaxAmount.GetAmountByID(covID, taxNum);
							totalContractorCosts -= _salesTaxNonContSuppliedAmount.GetAmountByID(covID, taxNum);
						}
					}
				}

				//Add Permit and Fees Amount
				totalContractorCosts += _addons1WithPermitAndFeesAmount.GetAmountByID(covID);
				// Add-on permit and fee amounts and permit fees complete the cost before it is
				// rounded and stored.
				totalContractorCosts += _addons2WithPermitAndFeesAmount.GetAmountByID(covID);
				totalContractorCosts += _pmtFees.GetAmountByID(covID);

				_totalContractorCosts.Set(covID, SysMath.Round(totalContractorCosts, 2));

				double rcManualAdjDeduct = 0.0;
				// z == 0 is the first key in _covs, so every later coverage uses a deductible of
				// 0.
				if (z == 0)
				{
					//Deductible Manual Adjustment should only be reflected for the first coverage.
					rcManualAdjDeduct = _rtManualAdj.GetDeductAdjusted(covID);
				}
				
				// Net payment is the stored rounded cost less that deductible and non-recoverable
				// depreciation.
				double netContractorPayment = _totalContractorCosts.GetAmountByID(covID)
				                              - rcManualAdjDeduct
				                              - _nonRecoverableDeprec.GetAmountByID(covID);

				_netContractorPayment.Set(covID, SysMath.Round(netContractorPayment, 2));
			}

			// When the Defect52442 flag check is true, both contractor collections receive a total
			// adjustment from CalculateTotalContractorAmounts after all coverages have been set.
			if (projDoc.UseFixedCodeForDefect(DefectFlags.Defect52442))
			{
				CalculateTotalContractorAmounts(subtotals, projDoc, out double contractorCostAdjTotal, out double contractorPaymentAdjTotal);
				_totalContractorCosts.AdjustTotal(contractorCostAdjTotal);
				_netContractorPayment.AdjustTotal(contractorPaymentAdjTotal);
			}
		}
		#endregion
	}
}
