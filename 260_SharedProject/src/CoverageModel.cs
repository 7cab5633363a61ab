/*
 * Wraps one coverage document of an estimate and exposes its deductible, reserve, factor, type and
 * sublimits for editing. Factor changes go through SaveFactor, which checks that coverage factors
 * are available and updates the document. It also resets the factors on the summary items tied to
 * this coverage and marks the estimate as changed. The three item-factor modes are read from the
 * operations object once, at construction, and they decide which summary items and activities are
 * flagged or reset. Setting FactorValue also copies the new factor to every coverage that shares
 * this coverage's limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Res;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Xm8Operations;
using AuditType = Ixrerio.Data.ProjDoc.AuditType;
// The coverage types and data the coverage documents and EstData hand (Ixrerio.Data's), the summary links of
// EstData's QuickLookup, and the activity helper that knows removes.
using CovBaseType = Ixrerio.Data.CovBaseType;
using CoverageData = Ixrerio.Data.CoverageData;
using QLLinItem = Ixrerio.Busi.EstimateData.QLLinItem;
using Activity = Jalterel.Core.Calculations.Activity;
using DeprecType = Core.Data.Estimation.DeprecType;

namespace Shared.Project
{
	public sealed class CoverageModel : BaseCoverageModel
	{
		/// <summary>
		/// When activity factors are reset along the default path, activities that are neither
		/// replace nor remove get this value.
		/// </summary>
		public const int DefaultCoverageFactor = 100;

		private readonly CoverageDoc _coverageDoc;
		/// <summary>
		/// Holds the factor last written to the audit trail. It starts at the document's factor and
		/// becomes the "from" value of the next audit entry.
		/// </summary>
		private int _lastAuditFactor;
		/// <summary>
		/// These three mode flags are read only once, in the constructor, so later changes to
		/// availability have no effect on this instance.
		/// </summary>
		private readonly bool _isFactorItems;
		private readonly bool _isFactorOnlyReplaceItems;
		private readonly bool _isFactorAllExceptRemoveItems;

		protected override BaseCoverageDoc CoverageBase
		{
			get { return _coverageDoc; }
		}

		public CoverageModel(EstData estData, IXm8EstimateOperations xm8Operations, CoverageDoc coverageDoc, bool isXactContentsInstance) : base(estData, xm8Operations, isXactContentsInstance)
		{
			_coverageDoc = coverageDoc;
			_lastAuditFactor = coverageDoc.Factor;
			_isFactorItems = _xm8Operations.IsAvailable(AvailableEnum.FactorItems);
			_isFactorOnlyReplaceItems = _xm8Operations.IsAvailable(AvailableEnum.FactorOnlyReplaceItems);
			_isFactorAllExceptRemoveItems = _xm8Operations.IsAvailable(AvailableEnum.FactorAllExceptRemoveItems);
			// Any estimate that has a parent is opened read-only.
			IsReadOnly = _estData.EstimateDoc.Info.HasParent;
		}

		public CoverageData CoverageData
		{
			// Each read builds a new CoverageData from the translated name and the current type.
			get { return new CoverageData(TranslatedName, _coverageDoc.Type); }
		}

		public CovBaseType CoverageType
		{
			get { return _coverageDoc.Type; }
			set { _coverageDoc.Type = value; }
		}

		public override double Deductible
		{
			get { return _coverageDoc.Deductible; }
			set { _coverageDoc.Deductible = Math.Max(value, 0); } // User cannot enter negative numbers for deductible. Always zero or greater.
		}

		public double PolicyDeductible
		{
			get { return _coverageDoc.PolicyDeductible; }
			set
			{
				_coverageDoc.PolicyDeductible = value;
				// The deductible is derived from the policy deductible minus the credit. For
				// example, a policy of 1000 with a credit of 250 gives 750, and a credit of 1200
				// is clamped to 0 by the Deductible setter.
				Deductible = PolicyDeductible - DeductibleCredit;
			}
		}

		public double DeductibleCredit
		{
			get { return _coverageDoc.DeductibleCredit; }
			set
			{
				_coverageDoc.DeductibleCredit = value;
				Deductible = PolicyDeductible - DeductibleCredit;
			}
		}

		public double AvailableDeductibleCredit
		{
			get { return _coverageDoc.AvailableDeductibleCredit; }
		}

		public bool ShowAvailableDeductibleCreditInUI
		{
			get { return _coverageDoc.ShowAvailableDeductibleCreditInUI; }
		}
		
		public bool NewCoverageMode { get; set; }

		public bool CoverageFactorIsAvailable
		{
			get { return _xm8Operations.IsAvailable(AvailableEnum.CoverageFactor); }
		}

		public bool ApplyFactorIsAvailable
		{
			get { return _xm8Operations.IsAvailable(AvailableEnum.ApplyFactor); }
		}

		public bool ApplyFactor
		{
			get { return _coverageDoc.ApplyFactor; }
		}

		/// <summary>
		/// The setter writes no audit entry. SaveFactor returns true only when coverage factors are
		/// available and the value differs, and only then are the items flagged, the estimate
		/// marked changed and the shared-limit coverages updated.
		/// </summary>
		public int FactorValue
		{
			get { return _coverageDoc.Factor; }
			set
			{
				if (SaveFactor(value, false))
				{
					if (_coverageDoc.ApplyFactor)
					{
						SetApplyFactorToTrueInAllItems();
					}
					EstDataChanged(true);
					CoverageFactorChanged(_coverageDoc.ID, _coverageDoc.Factor);
				}
			}
		}

		public CoverageDoc CoverageDoc
		{
			get { return _coverageDoc; }
		}

		public override double ReserveAmount
		{
			get { return _coverageDoc.ReserveAmount; }
			set { _coverageDoc.ReserveAmount = value; }
		}

		public override bool IsReadOnly { get; set; }

		/// <summary>
		/// Since PL parts don't know if they are part of the estimate or included in a parts catalog, we need to
		/// look at the estimate and pull the sublimits from the coverage here, and populate the sublimit models.
		/// </summary>
		public List<SubLimitModel> SubLimits
		{
			get
			{
				int parentID = _coverageDoc.ID;
				// The list is rebuilt from the document on every access, so each read creates new
				// SubLimitModel instances tagged with this coverage's ID.
				return _coverageDoc.SubLimits.Items.Cast<SubLimitDoc>().Select(x => new SubLimitModel(parentID, x, _estData)).ToList();
			}
		}

		public SubLimitModel GetSubLimitById(int subLimitId)
		{
			return SubLimits.FirstOrDefault(subLimit => subLimit.Id == subLimitId);
		}

		public void AddOrUpdateSublimit(SubLimitModel model)
		{

			// An existing sublimit is matched by Id and has its name and both amounts overwritten.
			// Otherwise the model's own document is appended.
			if (SubLimits.Exists(x => x.Id == model.Id))
			{
				ISubLimitDoc sublimitDoc = _coverageDoc.SubLimits.Items.Single(sublimit => sublimit.ID == model.Id);
				if (sublimitDoc != null)
				{
					sublimitDoc.Feature = model.Name;
					sublimitDoc.SingleAmount = model.SingleAmount;
					sublimitDoc.AggregateAmount = model.AggregateAmount;
				}
			}
			else
			{
				_coverageDoc.SubLimits.Add(model.SubLimitDoc);
			}
		}

		public void RemoveSublimit(SubLimitModel model)
		{
			// Removal is keyed by the model's Name, not its Id.
			_coverageDoc.SubLimits.Remove(model.Name);
		}

		// Return true if coverage is Dwelling or Other Structures, else false.
		// The logic is repeated from GetStdCoverageStrings(...)
		public bool IsDwellingOrOtherStructure()
		{
			return EstData.CoverageIsDwellingOrOtherStructures(_coverageDoc);
		}

		public void SetApplyFactor(bool applyFactor, int factor)
		{
			// When the flag already has the requested value, nothing happens and the factor
			// argument is ignored.
			if (_coverageDoc.ApplyFactor != applyFactor)
			{
				_coverageDoc.ApplyFactor = applyFactor;
				if (_coverageDoc.ApplyFactor)
				{
					SetApplyFactorToTrueInAllItems();
					// Because the audit flag is passed, turning the factor on logs an audit entry
					// even when the factor is unchanged.
					SaveFactor(factor, true);
				}
				else
				{
					SetApplyFactorToFalseInAllItems();
					// Turning the factor off clears the item flags and then resets activity
					// factors according to the current mode flags.
					SetAllItemFactorsForCoverageToNull(_isFactorOnlyReplaceItems, _isFactorAllExceptRemoveItems);
				}
			}
		}

		public List<string> GetCoverageNamesAvailableToEstimate()
		{
			List<CoverageData> result = CoveragesAvailableToEstimate;

			string translatedName = Translator.CoverageDescToDisplay(CoverageData.Name);

			// The current coverage is added only when its translated name is non-empty and not
			// already listed.
			if (!string.IsNullOrEmpty(translatedName) && !result.Any(x => x.Name == translatedName))
			{
				result.Add(CoverageData);
			}

			// A placeholder entry for a new coverage always comes last, and every name is
			// translated for display.
			result.Add(new CoverageData(RS.MOBILE_NEW_COVERAGE, CovBaseType.PlaceHolder));

			return result.Select(x => Translator.CoverageDescToDisplay(x.Name)).ToList();
		}

		public void AddCoverage()
		{
			// The new coverage is passed along with the current last coverage in the list, or null
			// when there are none.
			ICoverageDoc lastCoverage = _estData.EstimateDoc.Adm.CoverageLossInfo.Coverages.GetList(false).LastOrDefault();
			_estData.EstimateDoc.Adm.CoverageLossInfo.Coverages.AddCoverage(lastCoverage, _coverageDoc);
		}

		private void SetApplyFactorToFalseInAllItems()
		{
			IList<ISumItemDoc> sumItemDocs = _estData.EstimateDoc.EmbeddedPL.SumItems.Items;
			int currentCoverageId = _coverageDoc.ID;

			foreach (SumItemDoc sumItemDoc in sumItemDocs)
			{
				if (ItemCovIdMatchesCurrentCoverageId(currentCoverageId, sumItemDoc.CoverageID))
				{
					sumItemDoc.ApplyFactor = false;
				}
			}
		}

		private void SetApplyFactorToTrueInAllItems()
		{
			IList<ISumItemDoc> sumItemDocs = _estData.EstimateDoc.EmbeddedPL.SumItems.Items;
			int currentCoverageId = _coverageDoc.ID;

			foreach (SumItemDoc sumItemDoc in sumItemDocs)
			{
				if (ItemCovIdMatchesCurrentCoverageId(currentCoverageId, sumItemDoc.CoverageID))
				{
					// The replace-only mode flags only "&" and "+" items and leaves the rest
					// unchanged. The all-except-remove mode clears "-" items and flags all others.
					// With neither mode, every matching item is flagged.
					if (_isFactorOnlyReplaceItems)
					{
						if (sumItemDoc.Act == "&" || sumItemDoc.Act == "+")
						{
							sumItemDoc.ApplyFactor = true;
						}
					}
					else if (_isFactorAllExceptRemoveItems)
					{
						if (sumItemDoc.Act == "-")
						{
							sumItemDoc.ApplyFactor = false;
						}
						else
						{
							sumItemDoc.ApplyFactor = true;
						}
					}
					else
					{
						sumItemDoc.ApplyFactor = true;
					}

					if (sumItemDoc.ApplyFactor)
					{
						// For each flagged item, every linked line item gets a depreciation amount
						// of zero, in both its summary reference and its link.
						int numItemLinLinks = _estData.QuickLookup.GetSumNumLinLinks(sumItemDoc.ID);
						for (int i = 0; i < numItemLinLinks; i++)
						{
							QLLinItem linItemBase = _estData.QuickLookup.GetSumNthLinLink(sumItemDoc.ID, i);
							ItemDoc itemDoc = null;
							ItemSummaryRefDoc summaryRefDoc = null;
							// Links whose line item cannot be found, or has no summary reference,
							// are skipped unchanged.
							if (_estData.EstimateDoc.Get(linItemBase.LinID, out itemDoc))
							{
								if (itemDoc.GetSummaryRef(out summaryRefDoc))
								{
									summaryRefDoc.DepreciationType = DeprecType.Amount;
									summaryRefDoc.Depreciation = 0D;
									linItemBase.DeprecType = DeprecType.Amount;
									linItemBase.Deprec = 0D;
								}
							}
						}
					}
				}
			}
		}

		private bool ItemCovIdMatchesCurrentCoverageId(int covId, int itemCovId)
		{
			return covId == itemCovId;
		}

		private bool IsReplace(string act)
		{
			return act == "&" || act == "+";
		}

		private void SetAllItemFactorsForCoverageToNull(bool replaceItemsOnly, bool allExceptRemoveItems)
		{
			IList<ISumItemDoc> sumItemDocs = _estData.EstimateDoc.EmbeddedPL.SumItems.Items;
			foreach (SumItemDoc sumItemDoc in sumItemDocs)
			{
				if (sumItemDoc.CoverageID == _coverageDoc.ID)
				{
					if (replaceItemsOnly)
					{
						SetItemFactorsForCoverageToNull(sumItemDoc.SumActivities);
					}
					else if (allExceptRemoveItems)
					{
						SetItemFactorsForCoverageToNull(sumItemDoc.SumActivities);
					}
					else
					{
						// With neither mode flag, replace and remove activities get a null factor
						// and every other activity gets DefaultCoverageFactor, for example an "R"
						// activity that is neither would get 100.
						SetReplaceOrExceptRemoveItemFactorsForCoverageToNull(sumItemDoc.SumActivities);
					}
				}
			}
		}

		private void SetItemFactorsForCoverageToNull(SumActivitiesDoc activities)
		{
			foreach (SumActivityDoc sumActivityDoc in activities)
			{
				sumActivityDoc.Factor = null;
			}
		}

		private void SetReplaceOrExceptRemoveItemFactorsForCoverageToNull(SumActivitiesDoc activities)
		{
			foreach (SumActivityDoc sumActivityDoc in activities)
			{
				if (IsReplace(sumActivityDoc.Act))
				{
					sumActivityDoc.Factor = null;
				}
				else if (Activity.HasRemove(sumActivityDoc.Act))
				{
					sumActivityDoc.Factor = null;
				}
				else
				{
					sumActivityDoc.Factor = DefaultCoverageFactor;
				}
			}
		}

		private bool SaveFactor(int factor, bool WriteToAuditTrail)
		{
			if (!CoverageFactorIsAvailable)
			{
				return false;
			}

			// An equal factor leaves the document and items alone, but an audit entry is still
			// written when one is requested.
			if (!_coverageDoc.Factor.Equals(factor))
			{
				if (WriteToAuditTrail)
				{
					_estData.ProjectAuditTrailFromTo(AuditType.CovFactor, _lastAuditFactor.ToString(), factor.ToString(), _coverageDoc.Name, "", "", "");
					_lastAuditFactor = factor;
				}

				_coverageDoc.Factor = factor;

				if (_isFactorItems)
				{
					// The FactorItems mode takes precedence and always uses the
					// default path, whatever the other two flags say.
					SetAllItemFactorsForCoverageToNull(false, false);
				}
				else if (_isFactorOnlyReplaceItems || _isFactorAllExceptRemoveItems)
				{
					// When none of the three modes is available, the activity factors are left
					// untouched.
					SetAllItemFactorsForCoverageToNull(_isFactorOnlyReplaceItems, _isFactorAllExceptRemoveItems);
				}

				EstDataChanged(true);
				return true;
			}
			else if (WriteToAuditTrail)
			{
				_estData.ProjectAuditTrailFromTo(AuditType.CovFactor, _lastAuditFactor.ToString(), factor.ToString(), _coverageDoc.Name, "", "", "");
				_lastAuditFactor = factor;
			}
			return false;
		}

		private void EstDataChanged(bool changed)
		{
			if (changed)
			{
				// This only ever sets the changed flag and never clears it.
				_estData.Changed = true;
			}
		}

		private void CoverageFactorChanged(int coverageID, int factor)
		{
			IList<ICoverageDoc> coverageDocs = _estData.EstimateDoc.Adm.CoverageLossInfo.Coverages.GetList(false);
			foreach (ICoverageDoc doc in coverageDocs)
			{
				// Coverages whose SharedLimitRefID points at this coverage take the same factor,
				// and this coverage itself is skipped.
				if (doc.ID != coverageID && doc.SharedLimitRefID == coverageID)
				{
					doc.Factor = factor;
				}
			}
		}
	}
}
