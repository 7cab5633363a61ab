/*
 * Computes, for each coverage key in _covs, the second set of add-on bases and amounts, the first
 * set of add-ons split by category, and the ACV figures, and stores each result in a per-coverage
 * breakdown field. Each method narrows one reused ActBDCalcSumValues filter to a single coverage,
 * then sums activity breakdowns while switching its value, extended-price and paid-if-incurred
 * settings between calls. CalculateAddons2 calls CalculateAddonsOnPermit to split out the
 * permit-and-fee share of its amounts. CalculateACV reads the with-depreciation amounts that
 * CalculateAddons2 writes, so it sees current add-on values only when CalculateAddons2 has run
 * before it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.Busi.Transfer;
using SE = Sketch.CoreEnumerations;
using Jalterel.Core.Pricelist.Calculations;
using Calcs = Jalterel.Core.Calculations;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
	public partial class ReportTotals
	{
		// Used to calculate the second set of addons by coverage
		[SuppressMessage( "Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity" )]
		private void CalculateAddons2( ActivityBreakdown totals, ProjAmounts projAmounts, IProjectDoc projDoc )
		{
			// When true, every second-set base is the first-set base plus the first-set amount for
			// the same coverage, so the second add-ons compound on the first; when false, each
			// base is summed from the breakdowns. The amounts further down are computed the same
			// way in both modes.
			bool isCumulativeOnPlusGrouping = projDoc.Prm.CumulativeOP;

			// The filter is shared by every sum in the loop and is changed in place, so each
			// CalculateSum depends on the field assignments that come before it; the capacity of 1
			// matches the single coverage it holds at a time.
			ActBDCalcSumValues vals = new ActBDCalcSumValues { CoveragesAndSublimits = new CoverageAndSublimitCollection ( 1 ) };

			ActivityBreakdown permitsFeesABD = projAmounts.PermitsAndFees;

			int covCount = _covs.Count;
			for ( int i = 0; i < covCount; i++ )
			{
				int coverageID = _covs.Keys [i];
				// Replaces the previous coverage, so each sum below covers only this coverage.
				vals.CoveragesAndSublimits.ClearThenAdd ( coverageID );

				// These resets are needed because the previous iteration left the filter at
				// NonRecoverableDeprec, Profit and All.
				vals.vType = ValueType.RCV;
				vals.epType = ExtPriceType.ProfitBase;
				vals.piiType = PaidIfIncurredBreakdown.Type.All;
				if ( isCumulativeOnPlusGrouping )
				{
					// Example: a first-set base of 1000 with a first-set amount of 100 gives a
					// second-set base of 1100.
					_addons2WithPermitAndFeesBase.Set ( coverageID, _addons1WithPermitAndFeesBase.GetAmountByID ( coverageID )
					                                                + _addons1WithPermitAndFeesAmount.GetAmountByID ( coverageID ) );
				}
				else
				{
					// The RCV profit base across all paid-if-incurred types is stored unrounded;
					// the two rounding places set below apply when totals are taken.
					_addons2WithPermitAndFeesBase.Set ( coverageID, totals.CalculateSum ( vals ) );
				}
				_addons2WithPermitAndFeesBase.RoundingPlacesForTotals = 2;

				if ( isCumulativeOnPlusGrouping )
				{
					_addons2PermitAndFeesBase.Set ( coverageID, _addons1PermitAndFeesBase.GetAmountByID ( coverageID )
					                                            + _addons1PermitAndFeesAmount.GetAmountByID ( coverageID ) );
				}
				else
				{
					_addons2PermitAndFeesBase.Set ( coverageID, Calcs.SysMath.Round( permitsFeesABD.CalculateSum ( vals ), 2 ) );
				}

				if ( isCumulativeOnPlusGrouping )
				{
					_addons2WithPermitAndFeesNoPwiBase.Set ( coverageID, _addons1WithPermitAndFeesNoPwiBase.GetAmountByID ( coverageID )
					                                                     + _addons1WithPermitAndFeesNoPwiAmount.GetAmountByID ( coverageID ) );
				}
				else
				{
					// In this mode the later else branches each set the paid-if-incurred type they
					// need, so changing the order of these blocks changes which filter each sum
					// uses.
					vals.piiType = PaidIfIncurredBreakdown.Type.No;
					_addons2WithPermitAndFeesNoPwiBase.Set ( coverageID, totals.CalculateSum ( vals ) );
				}
				_addons2WithPermitAndFeesNoPwiBase.RoundingPlacesForTotals = 2;

				if ( isCumulativeOnPlusGrouping )
				{
					_addons2PWIBase.Set ( coverageID, _addons1PWIBase.GetAmountByID ( coverageID ) + _addons1PWIAmount.GetAmountByID ( coverageID ) );
				}
				else
				{
					vals.piiType = PaidIfIncurredBreakdown.Type.Yes;
					_addons2PWIBase.Set ( coverageID, Calcs.SysMath.Round( totals.CalculateSum ( vals ), 2 ) );
				}

				if ( isCumulativeOnPlusGrouping )
				{
					_addons2BSCBase.Set ( coverageID, _addons1BSCBase.GetAmountByID ( coverageID ) + _addons1BSCAmount.GetAmountByID ( coverageID ) );
				}
				else
				{
					vals.piiType = PaidIfIncurredBreakdown.Type.All;
					_addons2BSCBase.Set ( coverageID, Calcs.SysMath.Round( projAmounts.BSC.CalculateSum ( vals ), 2 ) );
				}

				if ( isCumulativeOnPlusGrouping )
				{
					_addons2Base.Set ( coverageID, _addons1Base.GetAmountByID ( coverageID ) + _addons1Amount.GetAmountByID ( coverageID ) );
				}
				else
				{
					// The with-permit base is rounded before the permit base is subtracted, e.g.
					// 1234.567 becomes 1234.57, and subtracting 34.57 leaves 1200.00.
					_addons2Base.Set ( coverageID, 
					                  Calcs.SysMath.Round ( _addons2WithPermitAndFeesBase.GetAmountByID ( coverageID ), 2 ) 
					                  - _addons2PermitAndFeesBase.GetAmountByID ( coverageID ) );
				}

				if ( isCumulativeOnPlusGrouping )
				{
					_addons2NoPWIWithDeprecBase.Set ( coverageID, _addons1NoPWIWithDeprecBase.GetAmountByID ( coverageID )
					                                            + _addons1NoPWIWithDeprecAmount.GetAmountByID ( coverageID ) );
				}
				else
				{
					// Depreciation is summed with paid-if-incurred items excluded, and it is
					// subtracted along with permits and PWI, e.g. 1000 − 50 − 100 − 200 = 650.
					vals.piiType = PaidIfIncurredBreakdown.Type.No;
					vals.vType = ValueType.Deprec;
					double addons2DeprecBase = totals.CalculateSum ( vals );
					_addons2NoPWIWithDeprecBase.Set ( coverageID, 
					                                 Calcs.SysMath.Round (
					                                                      _addons2WithPermitAndFeesBase.GetAmountByID ( coverageID )
					                                                      - _addons2PermitAndFeesBase.GetAmountByID ( coverageID )
					                                                      - _addons2PWIBase.GetAmountByID ( coverageID )
					                                                      - addons2DeprecBase, 2 ) );
				}

				// Recoverable and non-recoverable depreciation bases are summed across all
				// paid-if-incurred types.
				if ( isCumulativeOnPlusGrouping )
				{
					_addons2RecoverableBase.Set ( coverageID, _addons1RecoverableBase.GetAmountByID ( coverageID ) 
					                                         + _addons1RecoverableAmount.GetAmountByID ( coverageID ) );
				}
				else
				{
					vals.piiType = PaidIfIncurredBreakdown.Type.All;
					vals.vType = ValueType.RecoverableDeprec;
					_addons2RecoverableBase.Set ( coverageID, Calcs.SysMath.Round ( totals.CalculateSum ( vals ), 2 ) );
				}

				if ( isCumulativeOnPlusGrouping )
				{
					_addons2NonRecoverableBase.Set ( coverageID, _addons1NonRecoverableBase.GetAmountByID ( coverageID ) 
					                                            + _addons1NonRecoverableAmount.GetAmountByID ( coverageID ) );
				}
				else
				{
					vals.piiType = PaidIfIncurredBreakdown.Type.All;
					vals.vType = ValueType.NonRecoverableDeprec;
					_addons2NonRecoverableBase.Set ( coverageID, Calcs.SysMath.Round ( totals.CalculateSum ( vals ), 2 ) );
				}

				if ( isCumulativeOnPlusGrouping )
				{
					_addons2WithNonRecoverableDeprecBase.Set ( coverageID, _addons1WithNonRecoverableDeprecBase.GetAmountByID ( coverageID ) 
					                                                       + _addons1WithNonRecoverableDeprecAmount.GetAmountByID ( coverageID ) );
				}
				else
				{
					// Depends on _addons2Base and _addons2NonRecoverableBase having been set
					// earlier in this same iteration.
					_addons2WithNonRecoverableDeprecBase.Set ( coverageID, 
					                                          _addons2Base.GetAmountByID ( coverageID )
					                                          - _addons2NonRecoverableBase.GetAmountByID ( coverageID ) );
				}

				if ( isCumulativeOnPlusGrouping )
				{
					_addons2NoPWIWithNonRecoverableDeprecBase.Set ( coverageID, _addons1NoPWIWithNonRecoverableDeprecBase.GetAmountByID ( coverageID ) 
					                                                           + _addons1NoPWIWithNonRecoverableDeprecAmount.GetAmountByID ( coverageID ) );
				}
				else
				{
					_addons2NoPWIWithNonRecoverableDeprecBase.Set ( coverageID,
					                                               _addons2WithNonRecoverableDeprecBase.GetAmountByID ( coverageID )
					                                               - _addons2PWIBase.GetAmountByID ( coverageID ) );
				}

				if ( isCumulativeOnPlusGrouping )
				{
					_addons2OnDeprecBase.Set ( coverageID, _addons1OnDeprecBase.GetAmountByID ( coverageID ) 
					                                      + _addons1OnDeprecAmount.GetAmountByID ( coverageID ) );
				}
				else
				{
					// The depreciation base on add-ons is recoverable plus non-recoverable, e.g.
					// 30 + 20 = 50.
					_addons2OnDeprecBase.Set ( coverageID, 
					                          _addons2RecoverableBase.GetAmountByID ( coverageID )
					                          + _addons2NonRecoverableBase.GetAmountByID ( coverageID ) );
				}

				if ( isCumulativeOnPlusGrouping )
				{
					_addons2WithDeprecBase.Set ( coverageID, _addons1WithDeprecBase.GetAmountByID ( coverageID ) 
					                                        + _addons1WithDeprecAmount.GetAmountByID ( coverageID ) );
				}
				else
				{
					// With-depreciation base = rounded with-permit base − depreciation base −
					// permit base, e.g. 1100.00 − 50 − 100 = 950.
					_addons2WithDeprecBase.Set ( coverageID, 
					                            Calcs.SysMath.Round ( _addons2WithPermitAndFeesBase.GetAmountByID ( coverageID ), 2 ) 
					                            - _addons2OnDeprecBase.GetAmountByID ( coverageID ) 
					                            - _addons2PermitAndFeesBase.GetAmountByID ( coverageID ) );
				}

				// Amounts
				vals.vType = ValueType.RCV;
				// From here on the values are computed whatever the cumulative flag is, starting
				// again from RCV.
				vals.piiType = PaidIfIncurredBreakdown.Type.No;
				// Only this amount uses the factored profit price type, and only with
				// paid-if-incurred items excluded.
				vals.epType = ExtPriceType.FactoredProfit;
				_factoredAddons2WithPermitAndFeesNoPwiAmount.Set ( coverageID, totals.CalculateSum ( vals ) );

				// Profit stays the price type for every sum that follows in this iteration.
				vals.epType = ExtPriceType.Profit;
				vals.piiType = PaidIfIncurredBreakdown.Type.All;
				_addons2WithPermitAndFeesAmount.Set ( coverageID, totals.CalculateSum ( vals ) );

				// Uses the with-permit amount set on the line above, and the filter is still at
				// All when it is passed in.
				_addons2PermitAndFeesAmount.Set ( coverageID, CalculateAddonsOnPermit ( _addons2WithPermitAndFeesAmount, permitsFeesABD, vals, coverageID ) );

				_addons2PlFeesAmount.Set ( coverageID, Calcs.SysMath.Round ( projAmounts.PriceListFees.CalculateSum ( vals ), 2 ) );

				vals.piiType = PaidIfIncurredBreakdown.Type.No;
				// The rounded no-PWI total minus the permit share, where the permit share was
				// computed under the All filter.
				_addons2NoPWIAmount.Set ( coverageID,
				                         Calcs.SysMath.Round ( totals.CalculateSum ( vals ), 2 ) - _addons2PermitAndFeesAmount.GetAmountByID ( coverageID ) );

				// Both the no-PWI amount and the sum are rounded to two places.
				_addons2NoPwiWithPlFeesAmount.Set ( coverageID,
				                                   Calcs.SysMath.Round (
				                                                         Calcs.SysMath.Round ( _addons2NoPWIAmount.GetAmountByID ( coverageID ), 2 )
				                                                         + _addons2PlFeesAmount.GetAmountByID ( coverageID ), 2 ) );

				// Each of the three sums is rounded before the subtraction, so the result can
				// differ by a cent from rounding the difference once.
				_addons2NoPwiNoPfNoBscAmount.Set ( coverageID,
				                                  Calcs.SysMath.Round ( totals.CalculateSum ( vals ), 2 ) -
				                                  Calcs.SysMath.Round ( projAmounts.PermitsAndFees.CalculateSum ( vals ), 2 ) -
				                                  Calcs.SysMath.Round ( projAmounts.BSC.CalculateSum ( vals ), 2 ) );
				_addons2NoPwiNoPfNoBscAmount.RoundingPlacesForTotals = 2;

				vals.piiType = PaidIfIncurredBreakdown.Type.Yes;
				// The PWI amount is summed with only paid-if-incurred items and is stored
				// unrounded.
				_addons2PWIAmount.Set ( coverageID, totals.CalculateSum ( vals ) );

				// PWI is subtracted from the with-permit amount computed under All.
				_addons2WithPermitAndFeesNoPwiAmount.Set ( coverageID, 
				                                          _addons2WithPermitAndFeesAmount.GetAmountByID ( coverageID ) 
				                                          - _addons2PWIAmount.GetAmountByID ( coverageID ) );

				_addons2Amount.Set ( coverageID, _addons2WithPermitAndFeesAmount.GetAmountByID ( coverageID )
				                                - _addons2PermitAndFeesAmount.GetAmountByID ( coverageID ) );

				// The same three-way subtraction as the no-PWI version, but with the filter set to
				// Yes.
				_addons2PwiOnlyNoPfNoBscAmount.Set ( coverageID, 
				                                    Calcs.SysMath.Round ( totals.CalculateSum ( vals ), 2 ) 
				                                    - Calcs.SysMath.Round ( projAmounts.PermitsAndFees.CalculateSum ( vals ), 2 )
				                                    - Calcs.SysMath.Round ( projAmounts.BSC.CalculateSum ( vals ), 2 ) );
				_addons2PwiOnlyNoPfNoBscAmount.RoundingPlacesForTotals = 2;

				vals.piiType = PaidIfIncurredBreakdown.Type.All;
				// BSC and the no-permit, no-BSC amount are taken across all paid-if-incurred
				// types.
				_addons2BSCAmount.Set ( coverageID, Calcs.SysMath.Round ( projAmounts.BSC.CalculateSum ( vals ), 2 ) );
				_addons2NoPfNoBscAmount.Set ( coverageID, 
				                             Calcs.SysMath.Round ( totals.CalculateSum ( vals ), 2 ) 
				                             - Calcs.SysMath.Round ( projAmounts.PermitsAndFees.CalculateSum ( vals ), 2 ) 
				                             - Calcs.SysMath.Round ( projAmounts.BSC.CalculateSum ( vals ), 2 ) );
				_addons2NoPfNoBscAmount.RoundingPlacesForTotals = 2;

				vals.piiType = PaidIfIncurredBreakdown.Type.No;
				vals.vType = ValueType.Deprec;
				// The depreciation sum excludes paid-if-incurred items, matching the PWI amount
				// that is subtracted separately below.
				double addons2DeprecAmount = totals.CalculateSum ( vals );
				_addons2NoPWIWithDeprecAmount.Set ( coverageID, 
				                                   Calcs.SysMath.Round ( 
				                                                         _addons2WithPermitAndFeesAmount.GetAmountByID ( coverageID )
				                                                         - _addons2PermitAndFeesAmount.GetAmountByID ( coverageID )
				                                                         - _addons2PWIAmount.GetAmountByID ( coverageID )
				                                                         - addons2DeprecAmount, 2 ) );
				// The vType setting that follows stays in place for the non-recoverable sum as
				// well.
				vals.piiType = PaidIfIncurredBreakdown.Type.All;
				vals.vType = ValueType.RecoverableDeprec;
				_addons2RecoverableAmount.Set ( coverageID, Calcs.SysMath.Round ( totals.CalculateSum ( vals ), 2 ) );

				vals.vType = ValueType.NonRecoverableDeprec;
				_addons2NonRecoverableAmount.Set ( coverageID, Calcs.SysMath.Round ( totals.CalculateSum ( vals ), 2 ) );

				// Uses _addons2Amount, which is the with-permit amount minus the permit share, set
				// earlier in this iteration.
				_addons2WithNonRecoverableDeprecAmount.Set ( coverageID, 
				                                            _addons2Amount.GetAmountByID ( coverageID )
				                                            - _addons2NonRecoverableAmount.GetAmountByID ( coverageID ) );

				_addons2NoPWIWithNonRecoverableDeprecAmount.Set ( coverageID, 
				                                                 _addons2WithNonRecoverableDeprecAmount.GetAmountByID ( coverageID )
				                                                 - _addons2PWIAmount.GetAmountByID ( coverageID ) );

				// The depreciation amount on add-ons feeds the with-depreciation amount below and
				// the ACV deductions in CalculateACV.
				_addons2OnDeprecAmount.Set ( coverageID, 
				                            _addons2RecoverableAmount.GetAmountByID ( coverageID ) 
				                            + _addons2NonRecoverableAmount.GetAmountByID ( coverageID ) );

				_addons2WithDeprecAmount.Set ( coverageID, 
				                              _addons2WithPermitAndFeesAmount.GetAmountByID ( coverageID ) 
				                              - _addons2OnDeprecAmount.GetAmountByID ( coverageID ) 
				                              - _addons2PermitAndFeesAmount.GetAmountByID ( coverageID ) );
			}
		}

		/// <summary>
		/// Returns the permit-and-fee share of an add-on amount for one coverage. With the
		/// permit-rounding flag set, the share is found as the with-permit amount minus the rounded
		/// no-permit amount, so the two parts add back to the rounded whole: for 1000.004 and
		/// 50.006, the no-permit part is 950.00 and the share is 50.00. Without the flag, the raw
		/// sum is simply rounded, giving 50.01.
		/// </summary>
		private double CalculateAddonsOnPermit ( BreakdownByIdDoubleVal addonsWithPermitAndFeesAmt, 
		                                        ActivityBreakdown permitsFeesBD,
		                                        ActBDCalcSumValues cValues, int covID )
		{
		    double permits = permitsFeesBD.CalculateSum(cValues);

			if ( _projAmts.EstData.Estimate.UseFixedCodeForDefect ( DefectFlags.IsPermitRoundingErrorFlagSet ) )
			{

			    bool isZero = Calcs.SysMath.IsZero(permits);

			    // Both flags are evaluated; zero permits return 0 only when the reprice flag is
			    // also set.
			    if( _projAmts.EstData.Estimate.UseFixedCodeForDefect ( DefectFlags.Defect27ResetReprice ) & isZero )
			    {
			        return 0;
			    }

			    // When permits are zero, rounding the with-permit amount first stops its unrounded
			    // fraction from reappearing as a leftover in the difference.
			    double withPermitsAndFees = isZero ? 
                    Calcs.SysMath.Round(addonsWithPermitAndFeesAmt.GetAmountByID(covID), 2) : addonsWithPermitAndFeesAmt.GetAmountByID(covID);

				// get addons without permit and fee
				double noPmtFee = Calcs.SysMath.Round ( withPermitsAndFees
				                                      - permits, 2 );

				// The share is taken back out of the rounded no-permit amount rather than rounded
				// on its own.
				permits = Calcs.SysMath.Round ( withPermitsAndFees - noPmtFee, 2 );
			}
			else
			{
				permits = Calcs.SysMath.Round ( permits, 2 );
			}
			return permits;
		}
        
		/// <summary>
		/// For each coverage, sums the extended-price data and records each first-set add-on base
		/// and amount under its position in that data. The position is used as the category index.
		/// includeBSCAndTaxes chooses the Total price type and the pair of Total tables; otherwise
		/// epType keeps the default value of the filter.
		/// </summary>
		private void CalculateAddons1ByCategory ( ActivityBreakdown actBD, bool includeBSCAndTaxes )
		{
			ActBDCalcSumValues vals = new ActBDCalcSumValues
				{
					vType = ValueType.RCV,
					CoveragesAndSublimits = new CoverageAndSublimitCollection ( 1 )
				};
			if ( includeBSCAndTaxes )
			{
				vals.epType = ExtPriceType.Total;
			}

			int covCount = _covs.Count;
			for ( int i = 0; i < covCount; i++ )
			{
				int coverageID = _covs.Keys [i];
				vals.CoveragesAndSublimits.ClearThenAdd ( coverageID );

				// One summed extended-price record per coverage supplies all add-on positions for
				// that coverage.
				ExtendedPriceData epd = actBD.GetSummedEPD ( vals );

				int addonsCount = epd.AddonsCount;
				for ( int j = 0; j < addonsCount; j++ )
				{
					double val;
					// val is reused: the base is read into it and stored, and then it is
					// overwritten with the amount.
					epd.GetNthAddonBase1 ( j, out val );
					if ( includeBSCAndTaxes )
					{
						_addons1BaseTotalByCovAndCat.Set ( coverageID, j, val );
					}
					else
					{
						_addons1BaseByCovAndCat.Set ( coverageID, j, val );
					}

					epd.GetNthAddon1 ( j, out val );
					if ( includeBSCAndTaxes )
					{
						_addons1AmountTotalByCovAndCat.Set ( coverageID, j, val );
					}
					else
					{
						_addons1AmountByCovAndCat.Set ( coverageID, j, val );
					}
				}
			}
		}

		/// <summary>
		/// For each coverage, derives ACV variants by subtracting depreciation figures from the
		/// matching RCV and subtotal fields, then computes the factored total and the factor
		/// deduction. It also computes versions that include the first and second add-on sets,
		/// sales-tax add-ons and price-list fees.
		/// </summary>
		private void CalculateACV ( ActivityBreakdown subtotals )
		{
			ActBDCalcSumValues vals = new ActBDCalcSumValues { CoveragesAndSublimits = new CoverageAndSublimitCollection ( 1 ) };

			int covCount = _covs.Count;
			for ( int i = 0; i < covCount; i++ )
			{
				int coverageID = _covs.Keys [i];
				vals.CoveragesAndSublimits.ClearThenAdd ( coverageID );

				_acvNoBSC.Set ( coverageID, _itemTotalWithTaxes.GetAmountByID ( coverageID ) - _totalDeprec.GetAmountByID ( coverageID ) );
				_acvSubtotal.Set ( coverageID, _subtotal.GetAmountByID ( coverageID ) - _totalDeprecNoTaxes.GetAmountByID ( coverageID ) );
				_acvSubtotalNoPWI.Set ( coverageID, _acvSubtotal.GetAmountByID ( coverageID ) - _subtotalPWI.GetAmountByID ( coverageID ) );
				// The non-recoverable ACV variants subtract only the non-recoverable depreciation
				// with add-ons taken from the manual adjustments.
				_acvNRWithPFAndAddons.Set ( coverageID, GetRCVWithPFAndAddonsByCov ( coverageID ) - _rtManualAdj.GetNonRecDeprecWithAddons ( coverageID ) );
				_acvNRWithPFAndAddonsNoPwi.Set ( coverageID, GetRCVWithPFAndAddonsNoPwiByCov ( coverageID ) - _rtManualAdj.GetNonRecDeprecWithAddons ( coverageID ) );
				_acvWithPFAndAddons.Set(coverageID, GetRCVWithPFAndAddonsByCov(coverageID) - _totalDeprecWithAddons.GetAmountByID(coverageID));
				_acvWithPFAndAddonsNoPwi.Set(coverageID, GetRCVWithPFAndAddonsNoPwiByCov(coverageID) - _totalDeprecWithAddons.GetAmountByID(coverageID));
				_factoredACVWithPFAndAddonsNoPwi.Set(coverageID, GetFactoredRCVWithPFAndAddonsNoPwiByCov(coverageID) - _totalFactoredDeprecWithAddons.GetAmountByID(coverageID));

				// Rounded once here and used by both factoring paths and the deduction.
				double acvWithPfAddonsNoPwi = Calcs.SysMath.Round ( _acvWithPFAndAddonsNoPwi.GetAmountByID ( coverageID ), 2 );
				double factoredTotal;
				// With factored items, the factored ACV was already built from factored RCV and
				// factored depreciation; otherwise the coverage factor is applied to the rounded
				// ACV.
				if ( _isFactorItems )
				{
					factoredTotal = Calcs.SysMath.Round ( _factoredACVWithPFAndAddonsNoPwi.GetAmountByID ( coverageID ), 2 );
				}
				else
				{
					// 100 is used whenever the coverage is not in FactoredCoverages or cannot be
					// found in the estimate.
					int factor = 100;
					ICoverageDoc currentCoverage;
					if ( _projAmts.FactoredCoverages.Contains ( coverageID ) && _projAmts.EstData.Estimate.Get ( coverageID, out currentCoverage ) )
					{
						factor = currentCoverage.Factor;
					}

					factoredTotal = Calculate.CoverageFactoredTotal ( acvWithPfAddonsNoPwi, factor );
				}

				_factoredTotal.Set ( coverageID, factoredTotal );
				// The deduction is derived from the same rounded unfactored ACV that produced
				// factoredTotal.
				_factorDeduction.Set ( coverageID, Calculate.CoverageFactorDeduction ( acvWithPfAddonsNoPwi, factoredTotal ) );

				_acvNoTaxesNoAddons.Set ( coverageID, Calcs.SysMath.Round ( _rcvNoTaxesNoAddons.GetAmountByID ( coverageID )
				                                                            - _totalDeprecNoTaxes.GetAmountByID ( coverageID ), 2 ) );

				_acvNoTaxesNoAddonsNoPwi.Set ( coverageID, Calcs.SysMath.Round ( _rcvNoTaxesNoAddonsNoPwi.GetAmountByID ( coverageID )
				                                                                 - _totalDeprecNoTaxes.GetAmountByID ( coverageID ), 2 ) );

				_acv.Set ( coverageID, _rcv.GetAmountByID ( coverageID ) - _totalDeprec.GetAmountByID ( coverageID ) );

				_acvNoPWI.Set ( coverageID, _rcv.GetAmountByID ( coverageID ) - _rcvPWI.GetAmountByID ( coverageID )
				               - _totalDeprec.GetAmountByID ( coverageID ) );

				// Each term is rounded to two places except the sales-tax add-on ACV total, which
				// is added as returned.
				_acvWithAddons.Set ( coverageID, Calcs.SysMath.Round ( _acv.GetAmountByID ( coverageID ), 2 ) +
				                                 Calcs.SysMath.Round ( _addons1WithDeprecAmount.GetAmountByID ( coverageID ), 2 ) +
				                                 Calcs.SysMath.Round ( _addons2WithDeprecAmount.GetAmountByID ( coverageID ), 2 ) +
				                                 _salesTaxAddonsACVAmount.GetTotalByLeftID ( coverageID ) );

				vals.vType = ValueType.RecoverableDeprec;
				// Both depreciation sums use the filter that holds the current coverage; only
				// vType changes between them.
				double recoverableDeprecWithPorC = GetTotalWithConstituentsRounded ( vals, subtotals, TaxNumbers );

				vals.vType = ValueType.NonRecoverableDeprec;
				double nonRecoverableDeprecWithPorC = GetTotalWithConstituentsRounded( vals, subtotals, TaxNumbers );

				// The ACV excludes BSC and subtracts both kinds of depreciation, each including
				// its constituents.
				_acvWithAddonsNoBSC.Set ( coverageID, _rcvWithAddonsNoBSC.GetAmountByID ( coverageID ) - recoverableDeprecWithPorC
				                                      - nonRecoverableDeprecWithPorC );

				_acvWithAddonsNoBscNoPwi.Set ( coverageID, _acvWithAddonsNoBSC.GetAmountByID ( coverageID )
				                                           - _rcvWithAddonsNoBscPwi.GetAmountByID ( coverageID ) );

				// The two no-PWI add-on depreciation amounts are added unrounded, while the base
				// ACV is rounded.
				_acvNoPWIWithAddons.Set ( coverageID, Calcs.SysMath.Round ( _acvNoPWI.GetAmountByID ( coverageID ), 2 ) +
				                                      _addons1NoPWIWithDeprecAmount.GetAmountByID ( coverageID ) +
				                                      _addons2NoPWIWithDeprecAmount.GetAmountByID ( coverageID ) +
				                                      GetSalesTaxAddonsACVAmountByCovByFilter ( coverageID, "T" ) );

				// The Canada branch subtracts depreciation that includes add-ons on tax taxes and
				// an unrounded sales-tax term under filter "TN". The other branch subtracts total
				// depreciation and a rounded sales-tax add-on term under filter "T".
				if ( _isCanada )
				{
					double val = Calcs.SysMath.Round ( _rcvWithAddonsAndPlFeesNoPWI.GetAmountByID ( coverageID ), 2 )
					             - Calcs.SysMath.Round ( GetTotalDeprecWithAddonsOnTaxTaxesByCov ( coverageID ), 2 )
					             - Calcs.SysMath.Round ( _addons1OnDeprecAmount.GetAmountByID ( coverageID ) +
					                                     _addons2OnDeprecAmount.GetAmountByID ( coverageID ) , 2 )
					             - GetSalesTaxOnDeprAmountByCovByFilter ( coverageID, "TN" );

					_acvNoPWIWithAddonsNoDedNoSR.Set ( coverageID, val );
				}
				else
				{
					double val = Calcs.SysMath.Round ( _rcvWithAddonsAndPlFeesNoPWI.GetAmountByID ( coverageID ), 2 )
					             - Calcs.SysMath.Round ( _totalDeprec.GetAmountByID ( coverageID ), 2 )
					             - Calcs.SysMath.Round ( _addons1OnDeprecAmount.GetAmountByID ( coverageID ) +
					                                     _addons2OnDeprecAmount.GetAmountByID ( coverageID ), 2 ) -
					             Calcs.SysMath.Round ( GetSalesTaxAddonsDeprAmountByCovByFilter ( coverageID, "T" ), 2 );

					_acvNoPWIWithAddonsNoDedNoSR.Set ( coverageID, val );
				}
			}
		}
	}
}
