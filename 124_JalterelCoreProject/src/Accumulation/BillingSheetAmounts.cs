using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;

namespace Jalterel.Core.Project.Accumulation
{
	/// <summary>
	/// Flood-policy billing figures per coverage, keyed by coverage ID and rebuilt on each
	/// Accumulate call.
	/// </summary>
	public class BillingSheetAmounts
	{
		private Dictionary<int, BillingSheetAmountsForCoverage> _covAmounts;
		
		private IProjectDoc EstData { get; set; }
		private ProjAmounts ProjAmounts { get; set; }

		public BillingSheetAmounts(IProjectDoc estData, ProjAmounts projAmounts)
		{
			EstData = estData;
			ProjAmounts = projAmounts;
		}
		

		public Dictionary<int, BillingSheetAmountsForCoverage> CovsAmounts
		{
			get
			{
				if (_covAmounts == null)
				{
					_covAmounts = new Dictionary<int, BillingSheetAmountsForCoverage>();
				}

				return _covAmounts;
			}
		}

		/// <summary>
		/// Only FemaFlood projects are handled; for any other type the previous results are left
		/// untouched.
		/// </summary>
		public void Accumulate()
		{
			if (EstData.Info.ProjType != ProjectType.FemaFlood) return;
			
			CovsAmounts.Clear();
			
			ICoveragesDoc covsDoc = EstData.Adm.CoverageLossInfo.Coverages;

			BillingSheetAmountsForCoverage Structural = AddCoverage(covsDoc.GetFirstStructural());
			BillingSheetAmountsForCoverage BuildingRemoval = AddCoverage(covsDoc.GetBuildingRemoval());
			BillingSheetAmountsForCoverage BuildingProtection = AddCoverage(covsDoc.GetBuildingProtection());
			// Other Structures is optional: a missing coverage becomes an empty stand-alone entry
			// with zero amounts that is not added to CovsAmounts.
			BillingSheetAmountsForCoverage OtherStructures = AddCoverage(covsDoc.GetFirstOtherStructures()) ?? new BillingSheetAmountsForCoverage();
			BillingSheetAmountsForCoverage Contents = AddCoverage(covsDoc.GetFirstContents());
			BillingSheetAmountsForCoverage PersonalPropertyRemoval = AddCoverage(covsDoc.GetPersonalPropertyRemoval());

			// If any required coverage is missing, the entries already added stay in CovsAmounts
			// with no limits or overages worked out.
			if (Structural == null ||
				BuildingRemoval == null ||
				BuildingProtection == null ||
				OtherStructures == null ||
				Contents == null ||
				PersonalPropertyRemoval == null) return;

			


			BuildingProtection.Overage = GetOverage_NoDepreciation(BuildingProtection.CovDoc);
			if (SysMath.DoubleGT(BuildingProtection.Overage, 0))
			{
				//If there is an overage in the Building Protection Section (B) then we are out of all funds so they can get almost nothing back
				BuildingProtection.AvailableLimit = BuildingProtection.BillableAmount;
			}
			else
			{
				//there is no overage so Building Protection part (B) is allowed the max of what they can get back.
				BuildingProtection.AvailableLimit = Math.Min(BuildingProtection.PolicyLimit, Structural.PolicyLimit);
			}



			// Both removal overages must be known before either limit is set, since each limit
			// subtracts the other's billable amount.
			BuildingRemoval.Overage = GetOverage_NoDepreciation(BuildingRemoval.CovDoc);
			PersonalPropertyRemoval.Overage = GetOverage_NoDepreciation(PersonalPropertyRemoval.CovDoc);
			if (SysMath.DoubleGT(BuildingRemoval.Overage, 0))
			{
				//If there is an overage in the Building Removal section (C) then we are out of all funds so they can get almost nothing back
				BuildingRemoval.AvailableLimit = BuildingRemoval.BillableAmount;
			}
			else
			{
				//remove §E limit that is available to use first
				BuildingRemoval.AvailableLimit = Math.Min(BuildingRemoval.PolicyLimit - PersonalPropertyRemoval.BillableAmount, Structural.PolicyLimit);
			}

			if (SysMath.DoubleGT(PersonalPropertyRemoval.Overage, 0))
			{
				//If there is an overage in the Personal Property Section({ E} ) then we are out of all funds so they can get almost nothing back
				PersonalPropertyRemoval.AvailableLimit = PersonalPropertyRemoval.BillableAmount;
			}
			else
			{
				PersonalPropertyRemoval.AvailableLimit = Math.Min(PersonalPropertyRemoval.PolicyLimit - BuildingRemoval.BillableAmount, Contents.PolicyLimit);
			}


			
			// Contents, Other Structures and Structural run last because they subtract the
			// billable amounts settled above; overage is floored at 0.
			Contents.AvailableLimit = Contents.PolicyLimit - PersonalPropertyRemoval.BillableAmount;
			Contents.Overage = System.Math.Max(0, Contents.RCV - Contents.AvailableLimit);

			// Example: structural limit 10000, removal billable 500, protection billable 200 leave
			// at most 9300 for Other Structures.
			OtherStructures.AvailableLimit = Math.Min(OtherStructures.PolicyLimit, Structural.PolicyLimit - BuildingRemoval.BillableAmount - BuildingProtection.BillableAmount);
			OtherStructures.Overage = System.Math.Max(0, OtherStructures.RCV - OtherStructures.AvailableLimit);

			// Structural gets what remains after the other building parts, so Other Structures
			// must be finished first.
			Structural.AvailableLimit = Structural.PolicyLimit - BuildingRemoval.BillableAmount - BuildingProtection.BillableAmount - OtherStructures.BillableAmount;
			Structural.Overage = System.Math.Max(0, Structural.RCV - Structural.AvailableLimit);
		}




		/// <summary>
		/// Returns null for a null coverage; otherwise records the entry under its ID, replacing
		/// any earlier one.
		/// </summary>
		private BillingSheetAmountsForCoverage AddCoverage(ICoverageDoc cov)
		{
			if (cov == null)
			{
				return null;
			}
			int covID = cov.ID;
			var covAmts = new BillingSheetAmountsForCoverage
			{
				CovDoc = cov,
				RCV = ProjAmounts.ReportTots.GetRCVWithPFAndAddonsNoPwiByCov(covID),
				PolicyLimit = EstData.GetPolicyLimitAmount(cov)
			};


			//If the coverage is a combinedcoverage
			if (cov.CombinedCoverageRefID != 0)
			{
				//get the coverage.CombinedCoverageRefID which is a ref to the combinedcoverage
				ICombinedCoverageDoc combCov;
				if (EstData.Get(cov.CombinedCoverageRefID, out combCov))
				{
					//this is a copy of the limit from the main coverage
					covAmts.PolicyLimit = combCov.PolicyLimit;
				}
				else
				{
					covAmts.PolicyLimit = 0;
				}
			}

			CovsAmounts[cov.ID] = covAmts;
			return covAmts;
		}

		/// <summary>
		/// Returns 0 when no limit info exists; partial replacement counts only when the coverage
		/// applies to RCV.
		/// </summary>
		private double GetOverage_NoDepreciation(ICoverageDoc cov)
		{
			var overage = 0.0;

			LimitInfo limitInfo;
			if (ProjAmounts.PolicyLimitExcessInfo.GetLimitInfoByCov(cov.ID, out limitInfo) && limitInfo != null)
			{
				bool includePartialRepl = (ProjAmounts.ReportTots.GetCoverageApplyTo(cov.ID) == CovApplyTo.RCV);
				overage = limitInfo.GetOverageAmount(includePartialRepl, true, null);
			}

			return overage;
		}
		
		public double TotalRCV
		{
			get
			{
				return CovsAmounts.Values.Sum(covAmts => covAmts.RCV);
			}
		}

		public double TotalOverage
		{
			get
			{
				return CovsAmounts.Values.Sum(covAmts => covAmts.Overage);
			}
		}

		public double TotalBillableAmount
		{
			get
			{
				return CovsAmounts.Values.Sum(covAmts => covAmts.BillableAmount);
			}
		}

	}

	public class BillingSheetAmountsForCoverage
	{
		public ICoverageDoc CovDoc { get; set; }
		public double RCV { get; set; }
		public double PolicyLimit { get; set; }
		public double AvailableLimit { get; set; }
		public double Overage { get; set; }

		/// <summary>
		/// Derived, not stored: example RCV 5000 with overage 1200 bills 3800.
		/// </summary>
		public double BillableAmount
		{
			get
			{
				return RCV - Overage;
			}
		}
	}
}
