using System;
using System.Collections.Generic;
using Claims.Services.FormBuilder.Data;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Project.Accumulation
{
	/// <summary>
	/// Totals for reports that use different values from estimate tabs
	/// </summary>
	public partial class ReportTotals
	{
		/// <summary>
		/// Gets the tax numbers for what taxes are applicable.
		/// </summary>
		/// <value>The tax numbers.</value>
		public List<int> TaxNumbers
		{
			get
			{
				// Computed on first access and cached. Later changes to the estimate's sales taxes
				// are not picked up by this instance.
				return _taxNums ?? ( _taxNums = _projAmts.EstData.Estimate.Prm.SalesTaxes.GetTaxNums() );
			}
		}

		/// <summary>
		/// Gets the tax numbers for the Addons On Tax taxes.
		/// </summary>
		/// <value>The addons on tax tax numbers.</value>
		public List<int> AddonsOnTaxTaxNumbers
		{
			get
			{
				// Cached on first access in the same way as TaxNumbers. These are the numbers
				// passed as TaxNumbers when the addons-on-tax subtotals are summed.
				return _addonsOnTaxTaxNums ?? ( _addonsOnTaxTaxNums = _projAmts.EstData.Estimate.Prm.SalesTaxes.GetAddonsOnTaxTypeTaxes() );
			}
		}

		/// <summary>
		/// Gets the group info.
		/// </summary>
		/// <value>The group info.</value>
		internal GroupInfo GrpInfo
		{
			get
			{
				// Looked up once per instance. A root group that is absent or null gets an empty
				// GroupInfo, so the subtotals come out as zero instead of failing.
				if ( _grpInfo == null )
				{
					IProjectDoc estimate = _projAmts.EstData.Estimate;

					//We'll look for the group info by the root group's id.
					//If that is not found we'll just make up some dummy info.
					if ( _projAmts.GroupList.ContainsKey( estimate.RootGroup.ID ) && _projAmts.GroupList[estimate.RootGroup.ID] != null )
					{
						_grpInfo = _projAmts.GroupList[estimate.RootGroup.ID];
					}
					else
					{
						_grpInfo = new GroupInfo( estimate.RootGroup.ID );
					}
				}

				return _grpInfo;
			}
		}

		/// <summary>
		/// Gets the total by subtotal.
		/// </summary>
		/// <value>The total by subtotal.</value>
		public ActivityBreakdown Subtotals
		{
			get
			{
				if ( _subtotals == null )
				{
					// The room totals and group totals are combined into a new breakdown, so
					// GrpInfo's own breakdowns are not modified by the Add calls.
					ActivityBreakdown tb = new ActivityBreakdown( GrpInfo.RoomTotals.RoomTotals );
					tb.Add( GrpInfo.GroupTotals.RoomTotals );
					_subtotals = tb;
				}

				return _subtotals;
			}
		}

		/// <summary>
		/// Gets the subtotals with price list fees.
		/// </summary>
		/// <value>The subtotals with price list fees.</value>
		public ActivityBreakdown SubtotalsWithPriceListFees
		{
			get
			{
				if ( _subtotalsWithPriceListFees == null )
				{
					// Builds on Subtotals and adds the price list fees in a separate breakdown, so
					// Subtotals itself stays without those fees.
					ActivityBreakdown tb = new ActivityBreakdown( Subtotals );
					tb.Add( _projAmts.PriceListFees );
					_subtotalsWithPriceListFees = tb;
				}

				return _subtotalsWithPriceListFees;
			}
		}

		/// <summary>
		/// Gets the total by entire estimate.
		/// </summary>
		/// <remarks>
		/// This is used for freeze report purposes.
		/// </remarks>
		/// <value>The total by entire estimate.</value>
		internal ActivityBreakdown Totals
		{
            get
			{
				// Cached from the project amounts on first read. Later reassignment of the
				// project's Totals is not seen here.
				return _totals ?? ( _totals = _projAmts.Totals );
			}
		}

		#region Base calcs

		/// <summary>
		/// Gets the bsc by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The bsc by coverage.</returns>
		public double GetBSCByCov( int covID )
		{
			return _bsc.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the bsc including pwi by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The bsc including pwi by coverage.</returns>
		public double GetBSCPWIByCov( int covID )
		{
			return _bscPWI.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the bsc not including pwi by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The bsc not including pwi by coverage.</returns>
		public double GetBSCNoPWIByCov( int covID )
		{
			// The no-PWI amount is found by subtraction rather than stored. For example, a BSC of
			// 500.00 with 120.00 PWI gives 380.00.
			return _bsc.GetAmountByID( covID ) - _bscPWI.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the sales tax amount by coverage by filter.
		/// </summary>
		/// <param name="filter">The filter.</param>
		/// <param name="covID">The coverage ID.</param>
		/// <param name="values">The values to use.</param>
		/// <returns>The sales tax amount by coverage by filter.</returns>
		public double GetSalesTaxValueByCovByFilter( string filter, int covID, BreakdownByTwoIDs values )
		{
			// A null filter selects no taxes and yields 0.
			if ( filter == null )
			{
				return 0;
			}

			double ret = 0;
			//We want the tax index here so we can pull the corresponding amount from the shared data
			int taxIndex = 0;
			// The tax index is each tax's position in the SalesTaxes list, not its tax number. The
			// breakdown passed in must therefore be keyed by that same position.
			foreach ( ISalesTaxDoc taxDoc in _projAmts.EstData.Estimate.Prm.SalesTaxes.Items )
			{
				var tot = taxDoc.TaxOP;
				// The filter is a set of letters: 'A' selects addons-type taxes, 'T' total-type
				// taxes and 'N' normal taxes. For example, "AN" sums the addons and normal taxes
				// and skips the total-type ones. An empty filter returns 0.
				if ( ( tot == TaxOPType.Addons && filter.IndexOf( 'A' ) > -1 ) ||
					 ( tot == TaxOPType.Total && filter.IndexOf( 'T' ) > -1 ) ||
					 ( tot == TaxOPType.Normal && filter.IndexOf( 'N' ) > -1 ) )
				{
					// A coverage ID of -1 means all coverages, so the amount is taken across every
					// coverage for this tax index.
					if ( covID == -1 )
					{
						ret += values.GetTotalByRightID( taxIndex, 2 );
					}
					else
					{
						// Each tax is rounded before it is added, and the sum is rounded again.
						// With taxes of 1.004 and 2.004 this gives 3.00 rather than 3.01.
						ret += SysMath.Round( values.GetAmountByID( covID, taxIndex ), 2 );
					}
				}

				taxIndex++;
			}

			return SysMath.Round( ret, 2 );
		}

		/// <summary>
		/// Gets the sales tax amount by coverage by filter.
		/// </summary>
		/// <param name="covID">The cov ID.</param>
		/// <param name="filter">The filter.</param>
		/// <returns>The sales tax amount by coverage by filter.</returns>
		public double GetSalesTaxAmountByCovByFilter( int covID, string filter )
		{
			return GetSalesTaxValueByCovByFilter( filter, covID, _salesTaxAmount );
		}

		/// <summary>
		/// Gets the sales tax pwi amount by coverage by filter.
		/// </summary>
		/// <param name="covID">The cov ID.</param>
		/// <param name="filter">The filter.</param>
		/// <returns>The sales tax pwi amount by coverage by filter.</returns>
		public double GetSalesTaxPWIAmountByCovByFilter( int covID, string filter )
		{
			return GetSalesTaxValueByCovByFilter( filter, covID, _salesTaxPWIAmount );
		}

		/// <summary>
		/// Gets the sales tax amount no PWI no add'l charges by coverage by filter.
		/// </summary>
		/// <param name="covID">The cov ID.</param>
		/// <param name="filter">The filter.</param>
		/// <returns>The sales tax amount no PWI no add'l charges by coverage by filter.</returns>
		public double GetSalesTaxAmountNoPwiNoAddlChargesByCovByFilter( int covID, string filter )
		{
			return GetSalesTaxValueByCovByFilter( filter, covID, _salesTaxAmountNoPwiNoAddlCharges );
		}

		/// <summary>
		/// Gets the sales tax amount by coverage.
		/// </summary>
		/// <param name="covID">The cov ID.</param>
		/// <returns>The sales tax amount by coverage.</returns>
		public double GetSalesTaxAmountByCov( int covID )
		{
			return _salesTaxAmount.GetTotalByLeftID( covID );
		}

		/// <summary>
		/// Gets the sales tax PWI amount by coverage.
		/// </summary>
		/// <param name="covID">The cov ID.</param>
		/// <returns>The sales tax PWI amount by coverage.</returns>
		public double GetSalesTaxPWIAmountByCov( int covID )
		{
			return _salesTaxPWIAmount.GetTotalByLeftID( covID );
		}

		/// <summary>
		/// Gets the sales tax amount no PWI no add'l charges by coverage.
		/// </summary>
		/// <param name="covID">The cov ID.</param>
		/// <returns>The sales tax amount no PWI no add'l charges by coverage.</returns>
		public double GetSalesTaxAmountNoPwiNoAddlChargesByCov( int covID )
		{
			return _salesTaxAmountNoPwiNoAddlCharges.GetTotalByLeftID( covID );
		}

		/// <summary>
		/// Gets the sales tax addons ACV amount by coverage by filter.
		/// </summary>
		/// <param name="covID">The cov ID.</param>
		/// <param name="filter">The filter.</param>
		/// <returns>The sales tax addons ACV amount by coverage by filter.</returns>
		public double GetSalesTaxAddonsACVAmountByCovByFilter( int covID, string filter )
		{
			return GetSalesTaxValueByCovByFilter( filter, covID, _salesTaxAddonsACVAmount );
		}

		/// <summary>
		/// Gets the sales tax addons rec depr amount by coverage by filter.
		/// </summary>
		/// <param name="covID">The cov ID.</param>
		/// <param name="filter">The filter.</param>
		/// <returns>The sales tax addons rec depr amount by coverage by filter.</returns>
		public double GetSalesTaxAddonsRecDeprAmountByCovByFilter( int covID, string filter )
		{
			return GetSalesTaxValueByCovByFilter( filter, covID, _salesTaxAddonsRecDeprAmount );
		}

		/// <summary>
		/// Gets the sales tax addons depr amount by coverage by filter.
		/// </summary>
		/// <param name="covID">The cov ID.</param>
		/// <param name="filter">The filter.</param>
		/// <returns>The sales tax addons depr amount by coverage by filter.</returns>
		public double GetSalesTaxAddonsDeprAmountByCovByFilter( int covID, string filter )
		{
			return GetSalesTaxValueByCovByFilter( filter, covID, _salesTaxAddonsDeprAmount );
		}

		/// <summary>
		/// Gets the sales tax on depr amount by coverage by filter.
		/// </summary>
		/// <param name="covID">The cov ID.</param>
		/// <param name="filter">The filter.</param>
		/// <returns>The sales tax on depr amount by coverage by filter.</returns>
		public double GetSalesTaxOnDeprAmountByCovByFilter( int covID, string filter )
		{
			return GetSalesTaxValueByCovByFilter( filter, covID, _salesTaxOnDeprAmount );
		}

		/// <summary>
		/// Gets the sales tax on rec depr amount by coverage by filter.
		/// </summary>
		/// <param name="covID">The cov ID.</param>
		/// <param name="filter">The filter.</param>
		/// <returns>The sales tax on rec depr amount by coverage by filter.</returns>
		public double GetSalesTaxOnRecDeprAmountByCovByFilter( int covID, string filter )
		{
			return GetSalesTaxValueByCovByFilter( filter, covID, _salesTaxOnRecDeprAmount );
		}

		/// <summary>
		/// Gets the sales tax addons rec depr amount by coverage.
		/// </summary>
		/// <param name="covID">The cov ID.</param>
		/// <returns>The sales tax addons rec depr amount by coverage.</returns>
		public double GetSalesTaxAddonsRecDeprAmountByCov( int covID )
		{
			return _salesTaxAddonsRecDeprAmount.GetTotalByLeftID( covID );
		}

		/// <summary>
		/// Gets the sales tax on rec depr amount by coverage.
		/// </summary>
		/// <param name="covID">The cov ID.</param>
		/// <returns>The sales tax on rec depr amount by coverage.</returns>
		public double GetSalesTaxOnRecDeprAmountByCov( int covID )
		{
			return _salesTaxOnRecDeprAmount.GetTotalByLeftID( covID );
		}

		/// <summary>
		/// Gets the rcv replacement services by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The rcv replacement services by coverage.</returns>
		public double GetRCVReplServByCov( int covID )
		{
			return _rcvReplServ.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the rcv replacement services owed by insured by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The rcv replacement services owed by insured by coverage.</returns>
		public double GetRCVReplServOwedByInsuredByCov( int covID )
		{
			// SF mode reads a separate owed-by-insured breakdown.
			if ( !_isSF )
			{
				return _rcvReplServOwedByInsured.GetAmountByID( covID );
			}

			return _rcvReplServOwedByInsuredSF.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the advance payments by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The advance payments by coverage.</returns>
		public double GetAdvancePaymentsByCov( int covID )
		{
			return _advancePmts.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the permit and fees by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The permit and fees by coverage.</returns>
		public double GetPermitAndFeesByCov( int covID )
		{
			return _pmtFees.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the price list fees by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The price list fees by coverage.</returns>
		public double GetPriceListFeesByCov( int covID )
		{
			return _plFees.GetAmountByID( covID );
		}
		/// <summary>
		/// Gets the additional charges by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The additional charges by coverage.</returns>
		public double GetAdditionalChargesByCov( int covID )
		{
			// Additional charges are the permit and fees less the price list fees, rounded to
			// cents. For example, fees of 250.00 with price list fees of 40.00 give additional
			// charges of 210.00.
			return SysMath.Round( ( SysMath.Round( this.GetPermitAndFeesByCov( covID ), 2 ) - this.GetPriceListFeesByCov( covID ) ), 2 );
		}

		/// <summary>
		/// Gets the total deprec with addons on tax taxes by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The total deprec with addons on tax taxes by coverage.</returns>
		public double GetTotalDeprecWithAddonsOnTaxTaxesByCov( int covID )
		{
			return _totalDeprecWithAddonsOnTaxTaxes.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the recoverable deprec with addons by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The recoverable deprec with addons by coverage.</returns>
		public double GetRecoverableDeprecWithAddonsByCov( int covID )
		{
			return _rtManualAdj.GetRecDeprecWithAddons( covID );
		}

		/// <summary>
		/// Gets the non recoverable deprec with addons by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The non recoverable deprec with addons by coverage.</returns>
		public double GetNonRecoverableDeprecWithAddonsByCov( int covID )
		{
			return _rtManualAdj.GetNonRecDeprecWithAddons( covID );
		}

		/// <summary>
		/// Gets the actual rec deprec with addons by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The actual rec deprec with addons by coverage.</returns>
		public double GetActualRecDeprecWithAddonsByCov( int covID )
		{
			return _actualRecDeprecWithAddons.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the addons1 with permit and fees amount by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The addons1 with permit and fees amount by coverage.</returns>
		public double GetAddons1WithPermitAndFeesAmountByCov( int covID )
		{
			return _addons1WithPermitAndFeesAmount.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the addons1 recoverable amount by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The addons1 recoverable amonut by coverage.</returns>
		public double GetAddons1RecoverableAmountByCov( int covID )
		{
			return _addons1RecoverableAmount.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the addons1 additional amount by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The addons1 additional amount by coverage.</returns>
		public double GetAddons1AdditionalChargesAmountByCov( int covID )
		{
			// Each operand is rounded to cents before the subtraction, so the difference cannot
			// carry a sub-cent remainder.
			return SysMath.Round( SysMath.Round( _addons1PermitAndFeesAmount.GetAmountByID( covID ), 2 ) - SysMath.Round( _addons1PlFeesAmount.GetAmountByID( covID ), 2 ), 2 );
		}

		/// <summary>
		/// Gets the addons1 PWI amount by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The addons1 PWI amount by coverage.</returns>
		public double GetAddons1PWIAmountByCov( int covID )
		{
			return _addons1PWIAmount.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the addons2 with permit and fees amount by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The addons2 with permit and fees amount by coverage.</returns>
		public double GetAddons2WithPermitAndFeesAmountByCov( int covID )
		{
			return _addons2WithPermitAndFeesAmount.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the addons2 recoverable amount by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The addons2 recoverable amonut by coverage.</returns>
		public double GetAddons2RecoverableAmountByCov( int covID )
		{
			return _addons2RecoverableAmount.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the addons2 additional amount by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The addons2 additional amount by coverage.</returns>
		public double GetAddons2AdditionalChargesAmountByCov( int covID )
		{
			return SysMath.Round( SysMath.Round( _addons2PermitAndFeesAmount.GetAmountByID( covID ), 2 ) - SysMath.Round( _addons2PlFeesAmount.GetAmountByID( covID ), 2 ), 2 );
		}

		/// <summary>
		/// Gets the addons2 PWI amount by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The addons2 PWI amount by coverage.</returns>
		public double GetAddons2PWIAmountByCov( int covID )
		{
			return _addons2PWIAmount.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the rcv with pf and addons by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The rcv with pf and addons by coverage.</returns>
		public double GetRCVWithPFAndAddonsByCov( int covID )
		{
			return _rcvWithPFAndAddons.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the rcv with pf and addons no pwi by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The rcv with pf and addons no pwi by coverage.</returns>
		public virtual double GetRCVWithPFAndAddonsNoPwiByCov( int covID )
		{
			return _rtManualAdj.GetRCVWithPFAndAddonsNoPwi( covID );
		}

		/// <summary>
		/// Gets the factored rcv with pf and addons no pwi by coverage.
		/// </summary>
		/// <param name="covID">The coverage ID.</param>
		/// <returns>The factored rcv with pf and addons no pwi by coverage.</returns>
		public double GetFactoredRCVWithPFAndAddonsNoPwiByCov( int covID )
		{
			return _factoredRCVWithPFAndAddonsNoPwi.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the acv nr with pf and addons no pwi by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The acv nr with pf and addons no pwi by coverage.</returns>
		public double GetACVNonRecWithPFAndAddonsNoPwiByCov( int covID )
		{
			return _acvNRWithPFAndAddonsNoPwi.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the acv with pf and addons no pwi by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The acv with pf and addons no pwi by coverage.</returns>
		public double GetACVWithPFAndAddonsNoPwiByCov( int covID )
		{
			return _acvWithPFAndAddonsNoPwi.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the rc amount based on apply to by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <param name="acvBD">The acv breakdown.</param>
		/// <param name="rcBD">The rc breakdown.</param>
		/// <returns>The rc amount based on apply to by coverage.</returns>
		internal double GetAmountBasedOnApplyToByCov( int covID, BreakdownByIdDoubleVal acvBD, BreakdownByIdDoubleVal rcBD )
		{
			ICoverageDoc theCov = _projAmts.EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetByID( covID );
			if ( theCov != null )
			{
				CovApplyTo applyTo = GetCoverageApplyTo( theCov );
				if ( applyTo == CovApplyTo.RCV )
				{
					return rcBD.GetAmountByID( covID );
				}

				if ( applyTo == CovApplyTo.ACV )
				{
					return acvBD.GetAmountByID( covID );
				}
			}

			// Returns zero when the coverage is not found, or when the apply-to is neither RCV nor
			// ACV. The ACV and RC breakdowns are then not read at all.
			return 0.0;
		}

		/// <summary>
		/// Gets the coverage apply to.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The coverage apply to.</returns>
		public CovApplyTo GetCoverageApplyTo( int covID )
		{
			bool wasSetToBoth;
			return GetCoverageApplyTo( covID, out wasSetToBoth );
		}

		/// <summary>
		/// Gets the coverage apply to.
		/// </summary>
		/// <param name="covID"></param>
		/// <param name="wasSetToBoth">if set to <c>true</c> [was set to both].</param>
		/// <returns>The coverage apply to.</returns>
		public CovApplyTo GetCoverageApplyTo( int covID, out bool wasSetToBoth )
		{
			ICoverageDoc theCov = _projAmts.EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetByID( covID );
			if ( theCov != null )
			{
				return GetCoverageApplyTo( theCov, out wasSetToBoth );
			}

			wasSetToBoth = false;
			// An unknown coverage ID falls back to RCV without raising an error, so callers cannot
			// tell a missing coverage from an RCV one.
			return CovApplyTo.RCV;
		}

		/// <summary>
		/// Gets the coverage apply to.
		/// </summary>
		/// <param name="covDoc">The cov doc.</param>
		/// <returns>The coverage apply to.</returns>
		public CovApplyTo GetCoverageApplyTo( ICoverageDoc covDoc )
		{
			bool wasSetToBoth;
			return GetCoverageApplyTo( covDoc, out wasSetToBoth );
		}

		/// <summary>
		/// Gets the coverage apply to.
		/// </summary>
		/// <param name="covDoc">The cov doc.</param>
		/// <param name="wasSetToBoth">if set to <c>true</c> [was set to both].</param>
		/// <returns>The coverage apply to.</returns>
		public CovApplyTo GetCoverageApplyTo( ICoverageDoc covDoc, out bool wasSetToBoth )
		{
			// When a coverage is set to Both, the choice is made here by comparing two amounts and
			// picking the smaller one. With ACV 800.00 and RC 950.00 it returns ACV, and with ACV
			// 950.00 and RC 950.00 it returns RCV, since a tie goes to RCV.
			CovApplyTo applyTo = _projAmts.EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetApplyTo( covDoc );

			//In SolveLio, if set to Both, the value set here will be what the net claim breakdown was set to.
			//This is the totals values before the factoring occurred.
			if ( applyTo != CovApplyTo.Both )
			{
				wasSetToBoth = false;
				return applyTo;
			}

			int covID = covDoc.ID;
			double acvVal;
			double rcVal;
			//If SolveLio, we need to use the 'Not Charged In Full, After Policy Limits, With Add'l Charges' value as the RC to compare.
			//For non-Canadian, this value will fluctuate between the RC value and ACV value as factoring gets applied.
			//For Canadian, this value will always apply to ACV because of the lower factor applied.
			if ( _isSF )
			{
				// In SF mode the ACV side is the no-PWI ACV with addons, and the RC side depends
				// on whether the estimate is Canadian. The comment above says the Canadian figure
				// always resolves to ACV.
				acvVal = _nacvpNoPWIWithAddons.GetAmountByID( covID );
				rcVal = _isCanada ? _taociiPWICanadian.GetAmountByID( covID ) : _taociiPWI.GetAmountByID( covID );
			}
			else
			{
				acvVal = _netClaimACV.GetAmountByID( covID );
				rcVal = _netClaimRCSOL.GetAmountByID( covID );
			}

			// This is set before the comparison, so it is true on both return paths for a Both
			// coverage.
			wasSetToBoth = true;
			if ( SysMath.CompareDoubles( acvVal, rcVal ) <= 0 )
			{
				return CovApplyTo.RCV;
			}

			return CovApplyTo.ACV;
		}

		/// <summary>
		/// Gets the coinsurance adjust by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The coinsurance by coverage.</returns>
		public double GetCoinsuranceByCov( int covID )
		{
			return GetAmountBasedOnApplyToByCov( covID, _coinsACV, _coinsRC );
		}

		/// <summary>
		/// Gets the coinsurance ACV by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The coinsurance ACV by coverage.</returns>
		public double GetCoinsuranceACVByCov( int covID )
		{
			return _coinsACV.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the coinsurance rc by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The coinsurance rc by coverage.</returns>
		public double GetCoinsuranceRCByCov( int covID )
		{
			return _coinsRC.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the amount over limits acv by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The amount over limits acv by coverage.</returns>
		public double GetAmountOverLimitsACVByCov( int covID )
		{
			return _rtManualAdj.GetAmtOverLimitsACV( covID );
		}

		/// <summary>
		/// Gets the amount over limits rc full by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The amount over limits rc full by coverage.</returns>
		public double GetAmountOverLimitsFullRCByCov( int covID )
		{
			return _rtManualAdj.GetAmtOverLimitsRC( covID );
		}

		/// <summary>
		/// Gets the amount over limits adjusted by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The amount over limits adjusted by coverage.</returns>
		public double GetAmountOverLimitsAdjByCov( int covID )
		{
			return GetAmountBasedOnApplyToByCov( covID, _amtOverLimitsACVAdj, _amtOverLimitsRCAdj );
		}

		/// <summary>
		/// Gets the amount over limits representing the difference between the
		/// adjusted amounts when amounts are over limits and the full amount of RC.
		/// </summary>
		/// <param name="covID">The cov ID.</param>
		/// <returns>The difference between the RC Total and the RC Over Limit amount</returns>
		public double GetAmountOverLimitsRCDifferenceByCov( int covID )
		{
			return _amtOverLimitsRCDiff.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the ded by coverage.
		/// </summary>
		/// <param name="covID">The cov ID.</param>
		/// <returns>The ded by coverage.</returns>
		public double GetDeductByCov( int covID )
		{
			return _rtManualAdj.GetDeductAdjusted( covID );
		}

		/// <summary>
		/// Gets the ded ACV adjusted by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The ded ACV adjusted by coverage.</returns>
		public double GetDeductACVAdjustedByCov( int covID )
		{
			return _deductAdjACV.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the adjusted ded by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The adjusted ded by coverage.</returns>
		public double GetDeductAdjustedByCov( int covID )
		{
			return GetAmountBasedOnApplyToByCov( covID, _deductAdjACV, _deductAdjRC );
		}

		/// <summary>
		/// Gets the ded residual by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The ded residual by coverage.</returns>
		public double GetDeductResidualByCov( int covID )
		{
			return _deductResidual.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the salvage insured by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The salvage insured by coverage.</returns>
		public double GetSalvageInsuredByCov( int covID )
		{
			return _salvageInsured.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the factor deduction by coverage.
		/// </summary>
		/// <param name="covID">The coverage ID.</param>
		/// <returns>The factor deduction amount.</returns>
		public double GetFactorDeductionByCov( int covID )
		{
			return _factorDeduction.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the net claim ACV by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The net claim ACV by coverage.</returns>
		public double GetNetClaimACVByCov( int covID )
		{
			return _netClaimACV.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the net claim ACV by coverages.
		/// </summary>
		/// <param name="covIDs">The coverage ids (locations).</param>
		/// <returns>The net claim ACV by coverages.</returns>
		public double GetNetClaimACV( IEnumerable<int> covIDs )
		{
			return _netClaimACV.GetTotal( covIDs );
		}

		/// <summary>
		/// Gets the net claim by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The net claim by coverage.</returns>
		public double GetNetClaimByCov( int covID )
		{
			return GetAmountBasedOnApplyToByCov( covID, _netClaimACV, _netClaimRC );
		}

		/// <summary>
		/// Gets the net claim with recoverable by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The net claim with recoverable by coverage.</returns>
		public double GetNetClaimWithRecoverableByCov( int covID )
		{
			return _netClaimWithRecoverable.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the net claim with recoverable by coverage.
		/// </summary>
		/// <param name="covIDs">The coverage ids (locations).</param>
		/// <returns>The net claim with recoverable by coverage.</returns>
		public double GetNetClaimWithRecoverable( IEnumerable<int> covIDs )
		{
			return _netClaimWithRecoverable.GetTotal( covIDs );
		}

		/// <summary>
		/// Gets the addl amt subtotal no PWI with addons by coverage.
		/// </summary>
		/// <param name="covID"></param>
		/// <returns>The addl amt subtotal no PWI with addons by coverage.</returns>
		public double GetAddlAmtSubtotalNoPWIWithAddonsByCov( int covID )
		{
			return _addlAmtSubtotalNoPWIWithAddons.GetAmountByID( covID );
		}

		/// <summary>
		/// Gets the addl amt subtotal no PWI with addons canadian by coverage.
		/// </summary>
		/// <param name="covID">The coverage ID.</param>
		/// <returns>The addl amt subtotal no PWI with addons canadian by coverage.</returns>
		public double GetAddlAmtSubtotalNoPWIWithAddonsCanadianByCov( int covID )
		{
			return _addlAmtSubtotalNoPWIWithAddonsCanadian.GetAmountByID( covID );
		}

		#endregion

		#region Sales tax totals

		/// <summary>
		/// Gets the sales tax amount no PWI total by filter.
		/// </summary>
		/// <param name="filter">The filter.</param>
		/// <returns>The sales tax amount no PWI total by filter.</returns>
		public double GetSalesTaxNoPwiAmountTotalByFilter( string filter )
		{
			return GetSalesTaxValueByFilter( filter, _salesTaxNoPwiAmount );
		}

		/// <summary>
		/// Gets the given sales tax value by filter.
		/// </summary>
		/// <param name="filter">The filter.</param>
		/// <param name="values">The values.</param>
		/// <returns>The given sales tax value by filter.</returns>
		public double GetSalesTaxValueByFilter( string filter, BreakdownByTwoIDs values )
		{
			return GetSalesTaxValueByCovByFilter( filter, -1, values );
		}

		/// <summary>
		/// Gets the sales tax non material amount total by tax.
		/// </summary>
		/// <param name="taxNum">The tax num.</param>
		/// <returns>The sales tax non material amount total by tax.</returns>
		public double GetSalesTaxNonMaterialAmountTotalByTax( int taxNum )
		{
			return _salesTaxNonMaterialAmount.GetTotalByRightID( taxNum );
		}

		/// <summary>
		/// Gets the sales tax cont supplied amount total by tax.
		/// </summary>
		/// <param name="taxNum">The tax num.</param>
		/// <returns>The sales tax cont supplies amount total by tax.</returns>
		public double GetSalesTaxContSuppliedAmountTotalByTax( int taxNum )
		{
			return _salesTaxContSuppliedAmount.GetTotalByRightID( taxNum );
		}

		/// <summary>
		/// Gets the sales tax cs div mat on addons amount total by filter.
		/// </summary>
		/// <param name="filter">The filter.</param>
		/// <returns>The sales tax cs div mat on addons amount total by filter.</returns>
		public double GetSalesTaxCSDivMatOnAddonsAmountTotalByFilter( string filter )
		{
			return GetSalesTaxValueByFilter( filter, _salesTaxCSDivMatOnAddonsAmount );
		}

		/// <summary>
		/// Gets the sales tax NCS div mat on addons amount total by filter.
		/// </summary>
		/// <param name="filter">The filter.</param>
		/// <returns>The sales tax NCS div mat on addons amount total by filter.</returns>
		public double GetSalesTaxNCSDivMatOnAddonsAmountTotalByFilter( string filter )
		{
			return GetSalesTaxValueByFilter( filter, _salesTaxNCSDivMatOnAddonsAmount );
		}

		/// <summary>
		/// Gets the sales tax addons amount total by tax.
		/// </summary>
		/// <param name="taxNum">The tax num.</param>
		/// <returns>The sales tax addons amount total by tax.</returns>
		public double GetSalesTaxAddonsAmountTotalByTax( int taxNum )
		{
			return _salesTaxAddonsAmount.GetTotalByRightID( taxNum );
		}

		#endregion

		#region Totals

		/// <summary>
		/// Gets the RCV total.
		/// </summary>
		/// <value>The RCV total.</value>
		public double RCVTotal
		{
			get { return _rcv.GetTotal(); }
		}

		/// <summary>
		/// Gets the total amount based on APPLY TO.
		/// </summary>
		/// <returns>The total amount based on APPLY TO.</returns>
		private double GetTotalAmountBasedOnApplyTo( BreakdownByIdDoubleVal acvBD, BreakdownByIdDoubleVal rcBD )
		{
			double ret = 0.0;
			int covCount = _covs.Count;

			// Walks every coverage in key order and sums each one's ACV or RC amount according to
			// its apply-to. Coverages that resolve to neither add zero.
			for ( int i = 0; i < covCount; i++ )
			{
				int theCovID = _covs.Keys[i];
				ret += GetAmountBasedOnApplyToByCov( theCovID, acvBD, rcBD );
			}

			return ret;
		}

		/// <summary>
		/// Gets the ded total.
		/// </summary>
		/// <value>The ded total.</value>
		public double DeductTotal
		{
			get { return _rtManualAdj.GetDeductAdjusted( -1 ); }
		}

		/// <summary>
		/// Gets the combined deductible.
		/// </summary>
		/// <value>The combined deductible.</value>
		public double DeductAdjustedTotal
		{
			get { return GetTotalAmountBasedOnApplyTo( _deductAdjACV, _deductAdjRC ); }
		}

		/// <summary>
		/// Gets the grand total.
		/// </summary>
		/// <value>The grand total.</value>
		public double GrandTotal
		{
			get
			{
				// Outside SF mode the RC side is the net claim with recoverable depreciation. In
				// SF mode it switches to the factored ACV against the Canadian or non-Canadian
				// figure.
				if ( !_isSF )
				{
					return GetTotalAmountBasedOnApplyTo( _netClaimACV, _netClaimWithRecoverable );
				}

				return GetTotalAmountBasedOnApplyTo( _factoredNacvpNoPwiWithAddons, ( _isCanada ? _taociiPWICanadian : _taociiPWI ) );
			}
		}

		/// <summary>
		/// Gets the rec'vable depreciation total.
		/// </summary>
		/// <value>The rec'vable depreciation total.</value>
		public double NetClaimWithRecoverableTotal
		{
			get { return _netClaimWithRecoverable.GetTotal(); }
		}

		/// <summary>
		/// Gets the labor no fees no pwi.
		/// </summary>
		/// <value>The labor no fees no pwi.</value>
		public double LaborNoFeesNoPwi
		{
			get { return _labNoFeesNoPwi; }
		}

		/// <summary>
		/// Gets the material no fees no pwi.
		/// </summary>
		/// <value>The material no fees no pwi.</value>
		public double MaterialNoFeesNoPwi
		{
			get { return _matNoFeesNoPwi; }
		}

		/// <summary>
		/// Gets the equipment no fees no pwi.
		/// </summary>
		/// <value>The equipment no fees no pwi.</value>
		public double EquipmentNoFeesNoPwi
		{
			get { return _eqpNoFeesNoPwi; }
		}

		/// <summary>
		/// Gets the SC no fees no pwi.
		/// </summary>
		/// <value>The SC no fees no pwi.</value>
		public double SoftCostsNoFeesNoPwi
		{
			get { return _softCostsNoFeesNoPwi; }
		}

		/// <summary>
		/// Gets the Manual Adjustment totals object that will contain values based upon what the user has entered for a manual adjustment
		/// (as well as the predefined coverage and applied totals values).
		/// </summary>
		public ReportTotalManualAdjustments ManualAdjustments
		{
			get { return _rtManualAdj; }
		}

		#endregion

		/// <summary>
		/// Accumulates this instance.
		/// </summary>
		internal void Accumulate()
		{
			// The order of these steps matters. Each Calculate step reads breakdowns that earlier
			// steps filled in, running from item totals through sales tax, addons, RCV,
			// depreciation and ACV, then deductibles, coinsurance and limits, and finally the net
			// totals.
			IProjectDoc estimate = _projAmts.EstData.Estimate;
			ActivityBreakdown labMins = _projAmts.GetLaborMinimums();

			CalculateItemTotals( labMins );

			CalculateComponentTotals( _projAmts.CategoryList );

			CalculateBSC( _projAmts.ComponentList, _projAmts.BSC, _projAmts.Settings );

			CalculateSalesTaxesByCov( estimate.Prm.SalesTaxes );

			CalculateSubtotals( _projAmts.BSC );

			// Addons are split by category twice: once on the room and group subtotals, and once
			// on the estimate-wide totals, with the flag marking that second pass.
			CalculateAddons1ByCategory( Subtotals, false );
			CalculateAddons1ByCategory( Totals, true );

			CalculateAddons1( _projAmts );

			CalculateAddons2( _projAmts, estimate );

			CalculatePermitFees( _projAmts );

			CalculateRCV( estimate );

			CalculateDepreciation( estimate.Prm.SalesTaxes );

			CalculateACV();

			CalculatePTDeds( estimate );

			CalculateFullSalvRetentionAndAdvancePayments(estimate, _projAmts.Totals);

			ICovLossInfoDoc covLossInfo = estimate.Adm.CoverageLossInfo;
			CalculateFullDeductibles( covLossInfo );

			CalculateCoinsurance( covLossInfo );

			CalculateAdjustedDeductibles();

			// The amounts over policy limits are only computed when the coverages apply limits.
			// Otherwise those breakdowns keep whatever the earlier steps left in them.
			if ( covLossInfo.Coverages.ApplyLimits )
			{
				CalculateAmtOverPolicyLimits( _projAmts );
			}

			CalculateAdjustedSalvRetention();

			// Relies on apply-to values from the steps above (net claim, deductibles, limits);
			// moving it earlier would decide Both coverages from incomplete amounts.
			if ( _useNew28Calc )
			{
				CalculateDirectReplacementOwedByInsured();
			}

			CalculateAdjustedAdvancePayments( estimate );

			CalculateACVAndRCVTotals();

			// This runs after the ACV and RCV totals, because apply-to for Both coverages compares
			// net claim values that are final only at this point.
			CalculateSolveLioTotalsThatRelyOnApplyTo();

			CalculateContractorCosts( estimate );

			CalculateLaborHours( estimate.EmbeddedPL.Components.ContractorLabComponents, estimate.EmbeddedPL.Components.HomeownerLabComponents, _projAmts );
			CalculateTradeSummaryTotals( _projAmts, labMins );
			CalculateCategoryTotals( _projAmts );
			CalculateRestoredMaterialTotals();

			// Cash settlement totals are accumulated only for this one profile code, and they run
			// last, after every other total is complete.
			if ( estimate.Info.ProfileCode == "9E" )
			{
				_MideViaTotals.Accumulate( _projAmts );
			}
		}

		/// <summary>
		/// Calculates the item totals.
		/// </summary>
		private void CalculateItemTotals( ActivityBreakdown labMins )
		{
			ActBDCalcSumValues cValues = new ActBDCalcSumValues();
			cValues.vType = ValueType.RCV;
			cValues.CoveragesAndSublimits = new CoverageAndSublimitCollection( 1 );
			int count = _covs.Count;
			for ( int i = 0; i < count; i++ )
			{
				int covId = _covs.Keys[i];

				// The one-slot collection is cleared and reused for each coverage, so every sum
				// below covers only the current coverage.
				cValues.CoveragesAndSublimits.ClearThenAdd( covId, null );
				//---------- Lab/Mat/Eqp/SC
				cValues.epType = ExtPriceType.Subtotal;
				cValues.piiType = PaidIfIncurredBreakdown.Type.All;
				_itemTotal.Set( covId, SysMath.Round( Subtotals.CalculateSum( cValues ), 2 ) );

				if ( labMins != null )
				{
					_labMins.Set( covId, SysMath.Round( labMins.CalculateSum( cValues ), 2 ) );
				}

				// cValues carries its settings forward from one sum to the next. Each block sets
				// only the fields it changes, so reordering these blocks changes the values that
				// the later sums use.
				cValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
				_itemTotalPWI.Set( covId, SysMath.Round( Subtotals.CalculateSum( cValues ), 2 ) );

				// The no-PWI item total is the all-items sum less the PWI sum, using values
				// already rounded to cents.
				_itemTotalNoPWI.Set( covId, _itemTotal.GetAmountByID( covId ) - _itemTotalPWI.GetAmountByID( covId ) );

				//----------
				cValues.epType = ExtPriceType.FactoredSubtotal;
				cValues.piiType = PaidIfIncurredBreakdown.Type.No;
				_factoredItemTotalNoPWI.Set( covId, SysMath.Round( Subtotals.CalculateSum( cValues ), 2 ) );

				cValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
				cValues.epType = ExtPriceType.SubtotalWithAddonsOnTaxTypeTax;
				cValues.TaxNumbers = AddonsOnTaxTaxNumbers;
				_itemTotalWithAddonsOnTaxTaxesPwi.Set( covId, SysMath.Round( Subtotals.CalculateSum( cValues ), 2 ) );

				cValues.piiType = PaidIfIncurredBreakdown.Type.All;
				double allItemTotal = SysMath.Round( Subtotals.CalculateSum( cValues ), 2 );
				// The no-PWI addons-on-tax total is derived by subtracting the PWI part from the
				// all-items sum.
				_itemTotalWithAddonsOnTaxTaxesNoPwi.Set( covId, SysMath.Round( allItemTotal - _itemTotalWithAddonsOnTaxTaxesPwi.GetAmountByID( covId ), 2 ) );

				//Set the TaxNumbers array to null for further values
				cValues.TaxNumbers = null;

				//----------
				cValues.epType = ExtPriceType.Subtotal;
				// Only the replacement services type is changed here; the PII type is still All
				// from the block above.
				cValues.replServType = ReplServicesBreakdown.Type.ReplServ;
				_itemTotalReplServ.Set( covId, SysMath.Round( Subtotals.CalculateSum( cValues ), 2 ) );

				//Get these next totals with replment services
				cValues.replServType = ReplServicesBreakdown.Type.Both;

				//Overhead
				cValues.epType = ExtPriceType.Overhead;
				double overheadTotal = SysMath.Round( Subtotals.CalculateSum( cValues ), 2 );

				//Profit
				cValues.epType = ExtPriceType.Profit;
				double profitTotal = SysMath.Round( Subtotals.CalculateSum( cValues ), 2 );

				// The total with addons is the item total plus overhead and profit, with the
				// overhead and profit sums including replacement services.
				_itemTotalWithAddons.Set( covId, _itemTotal.GetAmountByID( covId ) + overheadTotal + profitTotal );
			}
		}

		/// <summary>
		/// Calculates the component totals.
		/// </summary>
		private void CalculateComponentTotals( CategoryList catList )
		{
			ActBDCalcSumValues cValues = new ActBDCalcSumValues();
			cValues.vType = ValueType.RCV;

			//PWI
			CalculateComponentTotals( catList, cValues, out _labNoFees, out _matNoFees, out _eqpNoFees, out _softCostsNoFees );

			//no PWI
			cValues.piiType = PaidIfIncurredBreakdown.Type.No;
			CalculateComponentTotals( catList, cValues, out _labNoFeesNoPwi, out _matNoFeesNoPwi, out _eqpNoFeesNoPwi, out _softCostsNoFeesNoPwi );
		}

		private void CalculateComponentTotals( CategoryList catList, ActBDCalcSumValues cValues, out double labNoFees, out double matNoFees, out double eqpNoFees, out double softCostsNoFees )
		{
			cValues.epType = ExtPriceType.Labor;
			labNoFees = SysMath.Round( Subtotals.CalculateSum( cValues ), 2 );
			cValues.epType = ExtPriceType.Material;
			matNoFees = SysMath.Round( Subtotals.CalculateSum( cValues ), 2 );
			cValues.epType = ExtPriceType.Equipment;
			eqpNoFees = SysMath.Round( Subtotals.CalculateSum( cValues ), 2 );
			cValues.epType = ExtPriceType.SoftCosts;
			softCostsNoFees = SysMath.Round( Subtotals.CalculateSum( cValues ), 2 );

			CategoryInfo cInfo;
			// The fee category's amounts are taken out of each total so that fees are excluded. If
			// the fee category is missing or null, the totals keep the fees.
			if ( catList.TryGetValue( _projAmts.EstData.Estimate.EmbeddedPL.FeeCategory, out cInfo ) && cInfo != null )
			{
				cValues.epType = ExtPriceType.Labor;
				labNoFees -= SysMath.Round( cInfo.CatTotals.CalculateSum( cValues ), 2 );
				cValues.epType = ExtPriceType.Material;
				matNoFees -= SysMath.Round( cInfo.CatTotals.CalculateSum( cValues ), 2 );
				cValues.epType = ExtPriceType.Equipment;
				eqpNoFees -= SysMath.Round( cInfo.CatTotals.CalculateSum( cValues ), 2 );
				cValues.epType = ExtPriceType.SoftCosts;
				softCostsNoFees -= SysMath.Round( cInfo.CatTotals.CalculateSum( cValues ), 2 );
			}
		}
	}
}
