using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using IItemDoc = Jalterel.Core.Project.ProjDoc.IItemDoc;
using IComponentDoc = Jalterel.Core.Project.ProjDoc.IComponentDoc;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project.Extensions;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Project.Busi
{
	public abstract partial class EstDataBase
	{
		#region BSC Methods

		/// <summary>
		/// Returns the IDs of all coverages that draw on the same policy limit as cov, together
		/// with that limit amount. It returns null when cov is additional and not subject to the
		/// primary limit, or when the referenced coverage cannot be found.
		/// </summary>
		public SharedPolicyLimitCovList GetCovsSharingPolicyLimitWith(ICoverageDoc cov)
		{
			var essentialCovID = cov.ID;
			SharedPolicyLimitCovList covList;
			if (cov.IsAdditionalCoverage())
			{
				var primaryCovID = cov.AssociatedCoverageID;
				if (!cov.AdditionalCoverageSubjectToPrimaryCoverageLimit ||
					!Estimate.Get(primaryCovID, out ICoverageDoc primaryCoverage))
				{
					return null;
				}

				covList = new SharedPolicyLimitCovList(Estimate.GetPolicyLimitAmount(primaryCoverage), primaryCovID) { primaryCovID };
				// The additional coverages list includes cov itself, so cov is removed before
				// merging. Otherwise its ID would appear twice.
				if (Estimate.Adm.CoverageLossInfo.Coverages.GetAdditionalCovsSubjectToPrimaryLimit(primaryCovID, out var additionalCovsList))
				{
					// ReSharper disable once PossibleNullReferenceException
					additionalCovsList.Remove(cov.ID);
					covList.AddRange(additionalCovsList);
				}
				return covList;
			}

			int covIDForList;
			// A zero SharedLimitRefID means cov owns its own limit. The list then starts empty and
			// cov is added by the loop below only if it shares with itself.
			if (0 == cov.SharedLimitRefID) // This coverage doesn't share it's limit with anyone, meaning no one else can share it's limit, don't bother checking just return list with one coverage
			{
				covIDForList = cov.ID;
				covList = new SharedPolicyLimitCovList(Estimate.GetPolicyLimitAmount(cov), covIDForList);
			}
			else
			{
				// Get the ID of the coverage that is sharing it's limit with this coverage
				covIDForList = cov.SharedLimitRefID;
				if (!Estimate.Get(covIDForList, out ICoverageDoc coverageSharingLimitWith))
				{
					// Should never happen, but if it does return null
					return null;
				}

				// Create new list with the coverage that has the policy limit amount
				covList = new SharedPolicyLimitCovList(Estimate.GetPolicyLimitAmount(coverageSharingLimitWith), covIDForList) { covIDForList };
			}

			// Get list of any additional coverages that are sharing the same policy limit amount
			if (Estimate.Adm.CoverageLossInfo.Coverages.GetAdditionalCovsSubjectToPrimaryLimit(covIDForList, out var additionalCoverages) && null != additionalCoverages)
			{
				covList.AddRange(additionalCoverages);
			}

			// Find all coverages that share the agreement
			foreach (var cv in Estimate.Adm.CoverageLossInfo.Coverages.GetList(false))
			{
				// Actively skip the coverage that started this method, no need to check it, it's already in the list
				// To add it again would be an error
				if (cv.SharedLimitRefID == covIDForList && cv.ID != essentialCovID)
				{
					covList.Add(cv.ID);
				}
			}

			return covList;
		}

		/// <summary>
		/// Returns true on the first summary item, unattached note or labor minimum that uses any
		/// of the coverage IDs. The checks are made in that order.
		/// </summary>
		public bool CoverageInUseByItems(List<int> covIDs, bool skipExcluded, bool includeUnattachedNotes, bool includeLaborMinimums, bool skipZeroValueLabMins)
		{
			foreach (var sm in Estimate.EmbeddedPL.SumItems.Items)
			{
				if (covIDs.Contains(sm.CoverageID))
				{
					if (!skipExcluded)
						return true;
					// With skipExcluded set, a matching summary item counts only if it is not
					// completely excluded. The loop keeps searching past excluded ones.
					if (!IsSummaryItemCompletelyExcluded(null, sm.ID))
						return true;
				}
			}

			// skipExcluded is inverted here because the notes lookup takes an include flag.
			if (includeUnattachedNotes && CoverageInUseByUnattachedNotes(covIDs, !skipExcluded))
				return true;

			return (includeLaborMinimums && CoveragesInUseByLaborMinimums(covIDs, skipZeroValueLabMins));
		}

		public bool CoverageInUseByItems(int covID, bool skipExcluded, bool includeUnattachedNotes, bool includeLaborMinimums, bool skipZeroValueLabMins)
		{
			var covIDs = new List<int>(1) { covID };
			return CoverageInUseByItems(covIDs, skipExcluded, includeUnattachedNotes, includeLaborMinimums, skipZeroValueLabMins);
		}

		public bool CoverageInUseByUnattachedNotes(List<int> covIDs, bool includeExcluded)
		{
			var noteIDs = GetItemNotes(false, includeExcluded);
			// ReSharper disable once LoopCanBeConvertedToQuery
			foreach (IItemNoteDoc note in noteIDs)
			{
				if (covIDs.Contains(note.CoverageID))
					return true;
			}

			return false;
		}

		public bool CoveragesInUseByLaborMinimums(List<int> covIDs, bool skipZeroValue)
		{
			foreach (IMinimumDoc mm in Estimate.EmbeddedPL.Minimums.Items)
			{
				if (covIDs.Contains(mm.CoverageID))
				{
					// When skipZeroValue is set, minimums whose amount is zero are ignored.
					if (!skipZeroValue || !SysMath.IsZero(mm.Amount))
						return true;
				}
			}
			return false;
		}

		public string GetCovNameFromID(int covID, bool translate = false)
		{
			// An unknown coverage ID yields an empty string, not null.
			var covName = string.Empty;
			if (Estimate.Get(covID, out ICoverageDoc coverage))
			{
				// CVVuMarkupUpdate_Svcs: Convert native coverage(s)/subcoverage(s)
				if (translate)
				{
					covName = GetGeneralDataProvider().GetTranslator().CoverageDescToDisplay(coverage.Name);
				}
				else
				{
					covName = coverage.Name;
				}
			}
			return covName;
		}

		public int GetSubCovID(int covID, string subCovName)
		{
			int retVal = 0;
			if (Estimate.Get(covID, out ICoverageDoc cov))
			{
				// The sub-limit name is trimmed before lookup. A null name throws here, but only
				// once the coverage is found.
				var sc = cov.SubLimits.Get(subCovName.Trim());
				if (sc != null)
					retVal = sc.ID;
			}
			return retVal;
		}
		
		public string GetSubCovName(int covID, int subCovID)
		{
			string retVal = "";
			if (Estimate.Get(covID, out ICoverageDoc cov))
			{
				ISubLimitDoc sc = cov.SubLimits.GetByID(subCovID);
				if (sc != null)
					retVal = sc.Feature;
			}
			return retVal;
		}

		public bool IsSubCovAdditionalAmountLimit(int covID, int subCovID)
		{
			bool retVal = false;
			if (Estimate.Get(covID, out ICoverageDoc cov))
			{
				ISubLimitDoc sc = cov.SubLimits.GetByID(subCovID);
				if (sc != null)
					retVal = sc.IsAdditionalAmountLimit;
			}
			return retVal;
		}

		public double GetSubCovSingleLimit(int covID, int subCovID)
		{
			return GetSubCovLimit(covID, subCovID, true);
		}

		/// <summary>
		/// Returns 0 when the coverage or sub-limit is missing. A zero result therefore cannot be
		/// told apart from a real zero limit.
		/// </summary>
		public double GetSubCovLimit(int covID, int subCovID, bool returnSingleAmt)
		{
			var limt = 0.0;
			if (Estimate.Get(covID, out ICoverageDoc cov))
			{
				var sc = cov.SubLimits.GetByID(subCovID);
				if (sc != null)
				{
					limt = returnSingleAmt ? sc.SingleAmount : sc.AggregateAmount;
				}
			}
			return limt;
		}

		public double GetSubCovAggregateLimit(int covID, int subCovID)
		{
			return GetSubCovLimit(covID, subCovID, false);
		}

		public CachedEstimateAmounts EstimateAmounts
		{
			get { return _estimateAmounts; }
			protected set { _estimateAmounts = value; }
		}

		#endregion

		#region Update time stamps

		public bool IsTempEstDataWithUpdatedPTInfo { get; set; }

		/// <summary>
		/// Most recent date when the data in this class was changed.  This property is supposed to be updated every time the data is changed.
		/// </summary>
		public System.DateTime WhenLastChanged { get; protected set; }

		/// <summary>
		/// Last date at which the data accummulated inside this object was calculated.  The property is used to check whether the accumulation needs to be updated or not.
		/// </summary>
		DateTime WhenLastAccumulated_IgnoreAllExceptCompQty { get; set; }
		DateTime WhenLastAccumulated_IgnoreAll { get; set; }
		DateTime WhenLastAccumulated_IgnoreNone { get; set; }
		DateTime WhenLastAccumulated_IgnoreCatTAM { get; set; }
		DateTime WhenLastAccumulated_IgnoreMILCatPhaseCatTAM { get; set; }
		DateTime WhenLastAccumulated_IgnorePhaseSumCatTAM { get; set; }

		// Last date the grand total was calculated.  The property is used to check whether the grand total needs to be updated.
		DateTime WhenGrandTotalLastCalculated { get; set; }

		/// <summary>
		// Property is used to check whether the accumulation needs to be recalculated or not.
		/// </summary>
		public bool UpdateWhenLastAccumulated_IgnoreAllExceptCompQty { get { return WhenLastChanged > WhenLastAccumulated_IgnoreAllExceptCompQty; } }

		// Property is used to check whether the accumulation needs to be recalculated or not.
		public bool UpdateWhenLastAccumulated_IgnoreAll { get { return WhenLastChanged > WhenLastAccumulated_IgnoreAll; } }

		// Property is used to check whether the accumulation needs to be recalculated or not.
		public bool UpdateWhenLastAccumulated_IgnoreNone { get { return WhenLastChanged > WhenLastAccumulated_IgnoreNone; } }

		// Property is used to check whether the accumulation needs to be recalculated or not.
		public bool UpdateWhenLastAccumulated_IgnoreCatTAM { get { return WhenLastChanged > WhenLastAccumulated_IgnoreCatTAM; } }

		// Property is used to check whether the accumulation needs to be recalculated or not.
		public bool UpdateWhenLastAccumulated_IgnoreMILCatPhaseCatTAM { get { return WhenLastChanged > WhenLastAccumulated_IgnoreMILCatPhaseCatTAM; } }

		// Property is used to check whether the accumulation needs to be recalculated or not.
		public bool UpdateWhenLastAccumulated_IgnorePhaseSumCatTAM { get { return WhenLastChanged > WhenLastAccumulated_IgnorePhaseSumCatTAM; } }

		// Property used to check whether the grand total needs to be updated.
		public bool UpdateGrandTotal { get { return WhenLastChanged > WhenGrandTotalLastCalculated; } }

		/// <summary>
		/// Reset the "When last calculated" logic
		/// </summary>
		public void ResetWhenLastAccumulated_IgnoreAllExceptCompQty() { WhenLastAccumulated_IgnoreAllExceptCompQty = WhenLastChanged; }
		/// <summary>
		/// Each reset marks the accumulation as current up to WhenLastChanged. It must be called
		/// after that accumulation completes, or later changes will be missed.
		/// </summary>
		public void ResetWhenLastAccumulated_IgnoreAll() { WhenLastAccumulated_IgnoreAll = WhenLastChanged; }
		public void ResetWhenLastAccumulated_IgnoreNone() { WhenLastAccumulated_IgnoreNone = WhenLastChanged; }
		public void ResetWhenLastAccumulated_IgnoreCatTAM() { WhenLastAccumulated_IgnoreCatTAM = WhenLastChanged; }
		public void ResetWhenLastAccumulated_IgnoreMILCatPhaseCatTAM() { WhenLastAccumulated_IgnoreMILCatPhaseCatTAM = WhenLastChanged; }
		public void ResetWhenLastAccumulated_IgnorePhaseSumCatTAM() { WhenLastAccumulated_IgnorePhaseSumCatTAM = WhenLastChanged; }

		/// <summary>
		/// Reset the "When last calculated" logic
		/// </summary>
		public void ResetWhenGrandTotalLastCalculated(bool useMinDate = false) { WhenGrandTotalLastCalculated = useMinDate ? DateTime.MinValue : WhenLastChanged; }

		#endregion

		#region CorrectInvalidCatDocs

		/// <summary>
		/// Runs only when a named price list is given and the defect fix is enabled. A category
		/// found in the price list is refilled from it. The user-defined category code is refilled
		/// as a MIL category.
		/// </summary>
		public async Task CorrectInvalidCatDocs(IPriceListBaseAsync pl)
		{
			if (pl != null && !string.IsNullOrEmpty(await pl.GetName()) && Estimate.UseFixedCodeForDefect(DefectFlags.Defect28BadCatDocs))
			{
				var changed = false;
				var trItem = CreateNewTransferContainerWithItem();
				var catDoc = trItem.Container.Categories.CreateItem();
				foreach (var cat in Estimate.EmbeddedPL.Categories.Items)
				{
					if (cat.IsInvalid())
					{
						var plCat = await pl.GetCategory(cat.Code);
						if (plCat != null)
						{
							catDoc.FillFromPLCat(plCat);
							catDoc.FillProjCat(cat);
							changed = true;
						}
						else if (cat.Code == GetGeneralDataProvider().GetTranslator().GetUserDefinedCategory(await pl.IsNonEnglishBased()))
						{
							// catDoc is replaced here. Later price-list matches then fill this MIL
							// document instead of the one created before the loop.
							catDoc = trItem.Container.Categories.GetMILCatDoc(cat.Code, MiscStrings.MILCategoryDesc);
							catDoc.FillProjCat(cat);
							changed = true;
						}
					}
				}
				// Line items are refreshed only when at least one category was rewritten.
				if (changed)
				{
					XCRefreshLineItems();
				}
			}
		}

		#endregion
		#region Misc
		public ICategoriesDoc GetCategoriesForSumIDs(List<int> sumIDs)
		{
			var categories = CreateNewCategoriesDoc();
			foreach (var id in sumIDs)
			{
				var catDoc = GetCategoryForSumID(id);
				// Categories are de-duplicated by code, and sum IDs with no category are skipped.
				var dup = categories.Items.FirstOrDefault(x => catDoc != null && x.Code == catDoc.Code);
				if (catDoc != null && dup == null)
				{
					categories.Items.Add(catDoc);
				}
			}
			return categories;
		}

		private ICategoryDoc GetCategoryForSumID(int id)
		{
			var trItem = CreateNewTransferContainerWithItem();
			trItem.Item.GetFromSum(trItem.Container, GetGeneralDataProvider().GetTranslator(), Estimate, id, null, ItemFlags.SumFill);
			return GetCategoryForTransferItem(trItem.Item);
		}

		protected ICategoryDoc GetCategoryForTransferItem(ITransferItemDoc item)
		{
			// A blank category code returns null without a lookup.
			if (item.Cat.Trim().Length > 0)
			{
				if (Estimate.EmbeddedPL.Categories.Get(item.Cat, out ICategoryDoc catDoc))
				{
					return catDoc;
				}
			}
			return null;
		}

		/// <summary>
		/// This is used for the laborminimum dialog.  It takes the sum ids that
		/// we might be rendering for, determines the lineitems which have those
		/// sumids and the passed in groupmarks.
		/// These are all sum items which have been changed/divided and thus revised
		/// which is why this is so complicated.  We first need to know the marked groups
		/// for the session.  Then look through each group to see if we should process that
		/// sum id.  We could find more than one line item per sum id.
		/// </summary>
		/// <returns>the matching lin ids found</returns>
		public IList<int> GetLINIdsForSumIDsInMarkedGrps(GroupMarks marks, List<int> sumIDs)
		{
			var linIDs = new List<int>();
	
			// Now check for the marked groupIDs.  We needed to call this outside so that
			//  we only do it once instead of every time through the loop below
			int[] markedGrps = marks.GetMarkedGrpIDs();
			// Marked groups that are no longer in the estimate are skipped. Every line item
			// matching a sum ID is returned, so one sum ID can yield several line item IDs.
			foreach (int grpID in markedGrps)
			{
				if (Estimate.Get(grpID, out IGroupingDoc grpDoc))
				{
					// Now we have the group doc.  get the items it contains
					IList<IItemDoc> items = grpDoc.Items.Items;
					foreach (IItemDoc item in items)
					{
						item.GetSummaryRef(out IItemSummaryRefDoc isr);
						if (null != isr)
						{
							int sumID = isr.SumRef;
							if (sumIDs.Contains(sumID))
							{
								linIDs.Add(item.ID);
							}
						}
					}
				}
			}
			return linIDs;
		}

		/// <summary>
		/// Used in the GroupTotal dialog to go find the lin line items based on a list of sum ids.
		/// also checks to be sure we don't add a repeated key, since we would
		/// just overwrite the values anyway
		/// </summary>
		/// <param name="grpID">group id</param>
		/// <param name="sumIDs">list of sum ids we're looking for for line items.</param>
		/// <returns>the found matching line itemsIDs</returns>
		public IList<int> GetLINIdsForSUMIDsInGrpNoRepeats(int grpID, List<int> sumIDs)
		{
			var linIDs = new List<int>();
			// this list is used to ensure that we don't add the LINItemID twice
			var lstSumIDsSeen = new List<int>();
			// The return value is ignored, and the null check below stands in for it.
			Estimate.Get(grpID, out IGroupingDoc grpDoc);
			if (null != grpDoc)
			{
				// Now we have the group doc.  get the items it contains
				IList<IItemDoc> items = grpDoc.Items.Items;
				foreach (IItemDoc item in items)
				{
					item.GetSummaryRef(out IItemSummaryRefDoc isr);
					if (null != isr)
					{
						int sumID = isr.SumRef;
						// Only the first line item for each sum ID in this group is taken. Later
						// ones with the same sum are skipped.
						if (sumIDs.Contains(sumID) && !lstSumIDsSeen.Contains(sumID))
						{
							// only add the LINItem if the sumid was not seen in this group.
							linIDs.Add(item.ID);
							lstSumIDsSeen.Add(sumID);
						}
					}
				}
			}

			return linIDs;
		}

		public bool GetCategoryDescription(string catCode, out string catDesc)
		{
			var catDoc = Estimate.EmbeddedPL.Categories.Items.FirstOrDefault(c => c.Code == catCode);
			if (catDoc != null)
			{
				catDesc = catDoc.Desc;
				return true;
			}

			// The removal category may not exist as a document, yet it still has a description.
			if (catCode == Estimate.EmbeddedPL.CategoryForRemove)
			{
				catDesc = RS.PRAB_GEN_DMO;
				return true;
			}

			catDesc = string.Empty;
			return false;
		}

		public void RemoveCategoryIfNotReferenced(string catCode)
		{
			if (string.IsNullOrEmpty(catCode))
				return;

			// Despite its name, removeCat is true when the category is still referenced, and then
			// nothing is removed.
			bool removeCat = Estimate.GetSumItems(catCode, null, null, null, SumType.All).Any();

			// If NO summary items use the cat, check to see if a labor minimum uses it.
			if (removeCat == false)
			{
				removeCat = LaborMinimumUsesCategory(catCode);
			}

			if (removeCat == true)
				return;

			//check to make sure catDoc exists
			var catDocs = Estimate.EmbeddedPL.Categories;
			// Nothing happens, and no event is raised, when the category document is absent.
			if (!catDocs.Get(catCode, out ICategoryDoc catDoc))
				return;

			//remove cat doc
			catDocs.Items.Remove(catDoc);

			//alert the person who cares
			CategoryRemoved?.Invoke(catCode);
		}

		private bool LaborMinimumUsesCategory(string catCode)
		{
			foreach (IMinimumDoc labMin in Estimate.EmbeddedPL.Minimums.Items)
			{
				if (catCode.Equals(labMin.Category))
					return true;
			}

			return false;
		}

		public bool SublimitsSupportedForCoverageType(int covID)
		{
			return Coverage.SublimitsSupportedForCoverageType(GetCoverageTypeFromID(covID));
		}

		/// <summary>
		/// CMP_DirectDel - Directly remove the component from the list
		/// </summary>
		/// <param name="compId">Index to the component list</param>
		/// <returns>True if success, false otherwise</returns>
		public bool CMP_DirectDel(int compId)
		{
			//  make sure the pricelist has the component
			if (!Estimate.EmbeddedPL.Components.Get(compId, out IComponentDoc cmpTableEntry))
			{
				return false;
			}

			// Save some data if applicable since it'll be overwritten when we free the memory
			bool cmp_autoApply_bsc = cmpTableEntry.BscAppliesUserAnswer && cmpTableEntry.BscApplies;

			// If bsc is checked, flag this component as not being an ideal one to apply it to
			bool restoreIdealBscJudgement = cmpTableEntry.BscApplies && cmpTableEntry.LaborEfficiency == LaborEfficienciesType.RSRWithBreakout;
			string cmp_pwf_cd = cmpTableEntry.Code;

			//  We can remove the component
			if (!Estimate.EmbeddedPL.Components.Remove(compId))
			{
				return false;
			}

			// Set the flag on the current best bsc component
			if (restoreIdealBscJudgement)
			{
				// Check if we should flag another component as the best choice for bsc
				SetIdealComponentToApplyBSC(cmp_pwf_cd, null, null, /*restore_chkBscAutoApply*/cmp_autoApply_bsc);
			}

			return true;
		}

		/// <summary>
		/// Indicate whether the labor component that was deleted is only hooked up to line items
		/// that do not have any value.
		/// If it is only hooked up to line items that have value (eg regular labor instead of bsc)
		/// then we will want to restore the IdealBSC flag so that we don't have to search all the line items
		///  for another component to act as the ideal one.
		/// </summary>
		private bool LaborComponentOnlyHookedToAllZeroItems(int cmpID)
		{
			// Get the sums that we care about
			int numSumLinks = QuickLookup.GetCmpNumSumLinks(cmpID);
			// Returns false on the first linked summary item that has BSC available. With no links
			// it returns true.
			for (int sumIndex = 0; sumIndex < numSumLinks; sumIndex++)
			{
				var sumID = QuickLookup.GetCmpNthSumLink(cmpID, sumIndex);
				if (Estimate.Get(sumID, out ISumItemDoc sumItemDoc) && SummaryItemBSCIsAvailable(sumItemDoc))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Gets the component ids to use in the bsc dialog box
		/// </summary>
		/// <param name="onlyIfApplied">
		///  If we are generating this list to help calculate the bsc value, we should only pull up
		///   the ones that apply.  the names of the components all end up null if we continue to use one
		///   that doesn't apply.  So the file output sucks.
		///  For the ewd2 file, we also only want the list of applied, if there is 1, we set it.  If there are none, we do nothing
		///  Otherwise don't only pull up the ones that apply since the person may want to alter them.
		/// </param>
		/// <returns>a list of the appropriate components
		/// </returns>
		public List<IComponentDoc> GetBSCList(bool onlyIfApplied)
		{
			var lstComponents = new List<IComponentDoc>();

			// This code was modified so we can export an empty cmp name for ewd2.

			// If we want it to  only be the ones that apply, check the labor efficiency
			if (onlyIfApplied && (Estimate.Prm.LaborEfficienciesTypeValue == LaborEfficienciesType.NewConstruction))
				return lstComponents;

			foreach (IContractorLabComponentDoc contractorLabor in Estimate.EmbeddedPL.Components.ContractorLabComponents.Items)
			{
				if (!onlyIfApplied || (contractorLabor.BscApplies && contractorLabor.LaborEfficiency == LaborEfficienciesType.RSRWithBreakout))
				{
					var cmpID = contractorLabor.ID;

					// Only include this labor component if it is hooked to a Line item (either directly, as the main labor cmp, or indirectly, as a sub-component)
					//  which has value
					// Get the sums that we care about
					int numSumLinks = GetCmpNumSumLinks(cmpID);
					// A component is listed at most once, because the loop breaks on the first
					// summary item that has BSC available.
					for (int sumIndex = 0; sumIndex < numSumLinks; sumIndex++)
					{
						var sumID = GetCmpNthSumLink(cmpID, sumIndex);

						if (Estimate.Get(sumID, out ISumItemDoc sumItemDoc) &&
							SummaryItemBSCIsAvailable(sumItemDoc, onlyIfApplied))
						{
							// Found one, add it to the list
							lstComponents.Add(contractorLabor);
							break;
						}
					}
				}
			}

			return lstComponents;
		}

		public BscApplyType GetBscApplyType(IComponentDoc laborCmp)
		{
			// Non-contractor labor, and the NewConstruction efficiency, make BSC not applicable,
			// whatever the component's flags.
			if (!laborCmp.IsContractorLabor() ||
				Estimate.Prm.LaborEfficienciesTypeValue == LaborEfficienciesType.NewConstruction)
				return BscApplyType.NotApplicable;

			if (!laborCmp.BscApplies)
				return BscApplyType.DoNotApply;

			// An applied component at RSRWithFactor efficiency has BSC factored into unit costs. Any
			// other efficiency means Yes.
			return laborCmp.LaborEfficiency == LaborEfficienciesType.RSRWithFactor ? BscApplyType.FactorIntoUnitCosts : BscApplyType.Yes;
		}

		public double GetBaseComponentQty(ITransferContainerWithItem trContainer, int cmpID, string act)
		{
			var item = trContainer.Item;
			var cont = trContainer.Container;

			var totalBaseCmpQty = 0.0;

			if (item.ItemActivities.Items.Any())
			{
				foreach (var itemAct in item.ItemActivities.Items)
				{
					// An empty or null act sums over every activity. Otherwise only the matching
					// activity is summed.
					if (!string.IsNullOrEmpty(act) && act != itemAct.Act)
						continue;

					foreach (var itemAsm in itemAct.ItemAssemblies.Items)
					{
						var itemComponent = cont.Components.GetByID(itemAsm.CmpID);
						// This matches on the component's RefID, not on its container ID, because
						// cmpID is an estimate component ID.
						if (cmpID == itemComponent.RefID)
						{
							totalBaseCmpQty += itemAsm.GetQty(cont, item.Qty);
						}
					}
				}
			}
			// Credit items return a negative quantity. For example, assemblies totalling 12 on a
			// credit item give -12.
			return item.CreditItem ? -totalBaseCmpQty : totalBaseCmpQty;
		}

		/// <summary>
		/// Get the HA-adjusted qty for the component underneath this labor category that is being used
		/// by the ProjAccum methods.  This ends up being complex because you cannot call a straight
		/// assembly qty calculation since the labor minimums can change that value.  Therefore, we must
		/// call the ProjAccum routine that determines what the final labor minimum applied ended up being.
		/// E.g. if you have a 400 sf qty, but the final unit amount is .009 for a floor covering cmp, you
		/// would have that final amount added to the component which drives this labor.  When not using ProjAccum
		/// but instead simply caculating what the final item price would come out to be, we'd stay with the integer
		/// quantity for the line item since labor minimizations are not applied.  Additionally, if someone changed to
		/// costtocompincludelm, we use the base qty since we expect the component cost to include the lms as part of the components qty
		/// requirements.
		/// Note that if you're using MIL (or a category otherwise synthesized by Jalterel) once you hit
		/// the first pass through the DEL line items, the code will switch over to simplified pricing (NO LMs)
		/// for the DEL category.  In this case, the minimum qty of ,03 for the temp labor cmps will be used.
		///
		/// There are TWO important additions to this function over and above the 
		/// GetTotalComponentQty() method that is used for liens.  First, the lien method just returns one value
		/// while this one sums the numbers for different activities.  THIS IS NEW.
		/// Second, THIS METHOD ONLY CONSIDERS ADDING THE VALUES IF THERE IS A GIVEN ACTIVITY.  THIS DOES NOT
		///  APPEAR FOR THE LIEN METHOD.
		///
		/// Also - grpMarks is optional for this since we don't have the marks dialog updating the username
		/// for multiple games closing/opening.  It is assumed the calcs are openRegion to the whole estimate.
		/// If the marks dialog were to be restored, the code would be updated so the values of optional
		/// params were visible.
		/// </summary>
		/// <returns>the sum of the possible locations
		/// </returns>
		public double GetTotalComponentQtyAsUsedInProjAccum(int sumID, int cmpID, string act, GroupMarks groupMarks, bool initialSettlementOnly)
		{
			var totalCmpQty = 0.0;
			int linLinksCnt = GetSumNumLinLinks(sumID);

			//	Create a line item document set up to receive our line items.	Create it here so
			//		we don't have to keep allocing-freeing it
			ITransferContainerWithItem trContainer = null;
			if (!Estimate.Get(cmpID, out IComponentDoc cmpDoc))
				return 0.0;

			// A zero unit price selects the base assembly quantity instead of the ProjAccum
			// quantity for every link.
			var usedForPricing = SysMath.IsZero(cmpDoc.GetComponentUnitPrice());

			// Iterate through every LinItem assigned to the sum item passed in, and grab data out
			for (int linkIndex = 0; linkIndex < linLinksCnt; linkIndex++)
			{
				QLLinItem qlLinItem = GetSumNthLinLink(sumID, linkIndex);
				// When initialSettlementOnly is set, links that do not accumulate in the initial
				// settlement are skipped. A null groupMarks means every group counts.
				if (!initialSettlementOnly || qlLinItem.ItemAccumulatesInInitialSettlement)
				{
					if (null == groupMarks || groupMarks.IsMarked(qlLinItem.GrpID))
					{
						// The container is loaded only once, from the first qualifying line item.
						// Later line items reuse it and change only Qty, so their other data is
						// taken from that first item.
						if (trContainer == null)
						{
							//  grab the line item data 
							trContainer = CreateNewTransferContainerWithItem();
							trContainer.Item.GetFromLinObj(trContainer.Container, GetGeneralDataProvider().GetTranslator(), Estimate, qlLinItem.LinID, null,
								  ItemFlags.Calculation | ItemFlags.Attributes | ItemFlags.DivPrices | ItemFlags.LaborBurden | ItemFlags.Assemblies | ItemFlags.Components);
						}
						else
						{
							//qty comes from quicklookup in the case of the repairTotalCost element
							trContainer.Item.Qty = qlLinItem.Qty;
						}

						totalCmpQty += usedForPricing ?
										GetBaseComponentQty(trContainer, cmpID, act) :
										GetTotalComponentQtyAsUsedInProjAccum(trContainer, cmpID, act);
					} // if (null == groupMarks || groupMarks.IsMarked(qlLinItem.GrpID))
				}
			}

			return totalCmpQty;
		}

		/// <summary>
		/// This is only used for the DEL line items where there is no activity.
		/// Results of this can be used to calculate the liens
		/// Also - grpMarks is optional for this since we don't have the marks dialog updating the username
		/// for multiple games closing/opening.  It is assumed the calcs are openRegion to the whole estimate.
		/// If the marks dialog were to be restored, the code would be updated so the values of optional
		/// params were visible.
		/// </summary>
		/// <returns></returns>
		public double GetTotalComponentQtyAsUsedInProjAccum(int cmpID, GroupMarks groupMarks, Dictionary<int, ITransferContainerWithItem> transferItemCache)
		{
			//  get the line item side
			double totalCmpQty = 0.0;

			//WARNING - Code lifted from list of cmps, not sure why this doesn't call straight GetTotalComponentQtyAsUsedInProjAccum
			int sumlinks = GetNumSumLinks(cmpID);
			for (int sumIndex = 0; sumIndex < sumlinks; sumIndex++)
			{
				var sumID = GetNthSumLink(cmpID, sumIndex);
				// A null activity is passed, so every activity of each linked sum item is counted.
				totalCmpQty += GetTotalComponentQtyAsUsedInProjAccum(sumID, cmpID, null, groupMarks, transferItemCache);
			}

			return totalCmpQty;
		}

		/// <summary>
		/// This version of GetTotalComponentQtyAsUsedInProjAccum() is similar to the one above, but instead of working on the main Summary Line Item,
		/// and all of the components/assemblies attached to it, it is working on the transfer items/containers for one specific activity.  When calculating
		/// the labour component unit amounts the below one is used for each activity.
		/// </summary>
		/// <returns></returns>
		public double GetTotalComponentQtyAsUsedInProjAccum(ITransferContainerWithItem trContainer, int cmpID, string act)
		{
			var transferItem = trContainer.Item;
			var transferItemActivities = transferItem.ItemActivities;
			var transferContainer = trContainer.Container;
			//  get the line item side
			var totalCmpQty = 0.0;

			// With an activity given, only that activity is counted, and a missing activity gives
			// 0. Without one, all activities are summed.
			if (!string.IsNullOrEmpty(act))
			{
				ITransferItemActivityDoc itemAct = transferItemActivities.GetByActivity(act);
				if (itemAct != null)
				{
					totalCmpQty += GetTotalComponentQtyAsUsedInProjAccum(itemAct, transferItemActivities, transferContainer, cmpID, transferItem.Qty, transferItem.Homeowner, transferItem.CreditItem);
				}
			}
			else
			{
				//  this is the loop where we walk through each Line1.item
				foreach (var itemAct in transferItemActivities.Items)
				{
					totalCmpQty += GetTotalComponentQtyAsUsedInProjAccum(itemAct, transferItemActivities, transferContainer, cmpID, transferItem.Qty, transferItem.Homeowner, transferItem.CreditItem);
				}
			}

			return totalCmpQty;
		}

		/// <summary>
		/// This version of GetTotalComponentQtyAsUsedInProjAccum() is called by other methods with a Summary Line Item ID.  It will find all of the
		/// Line Items in the Estimate that contain the given summary line item, and call the complicated set of methods above with all
		/// the proper info and add up the number of times the given component has been used.
		/// Also - grpMarks is optional for this since we don't have the marks dialog updating the username
		/// for multiple games closing/opening.  It is assumed the calcs are openRegion to the whole estimate.
		/// If the marks dialog were to be restored, the code would be updated so the values of optional
		/// params were visible.
		/// </summary>
		/// <returns></returns>
		public double GetTotalComponentQtyAsUsedInProjAccum(int sumID, int cmpID, string act, GroupMarks groupMarks, Dictionary<int, ITransferContainerWithItem> transferItemCache)
		{
			//  get the line item side
			var totalCmpQty = 0.0;
			int linLinksCnt = GetNumLinLinks(sumID);

			if (!Estimate.Get(cmpID, out IComponentDoc cmpDoc))
				return totalCmpQty;

			bool usedForPricing = SysMath.IsZero(cmpDoc.GetComponentUnitPrice());

			// Iterate through every LinItem assigned to the sum item passed in, and grab data out
			for (int linkIndex = 0; linkIndex < linLinksCnt; linkIndex++)
			{
				QLLinItem qlLinItem = GetNthLinLink(sumID, linkIndex);
				if (null != groupMarks && !groupMarks.IsMarked(qlLinItem.GrpID))
					continue;
				
				if (!Estimate.Get(qlLinItem.LinID, out IItemDoc linItem))
					continue;

				// Items that are excluded, or filtered out while the estimate filter is active,
				// contribute no quantity. The other overload that takes a sum ID does not apply
				// this check.
				if (linItem.Availability == ItemAvailabilityType.Excluded || (Estimate.EstFilter.Active && linItem.FilterExcluded))
					continue;

				ITransferContainerWithItem trContainer;
				// The cache is keyed by sum ID, not by line item ID. So after the first line item
				// of a sum is loaded, later line items of the same sum reuse that container. Only
				// the quantity is overwritten, a few lines below.
				if (transferItemCache == null || !transferItemCache.TryGetValue(sumID, out trContainer))
				{
					trContainer = CreateNewTransferContainerWithItem();

					//  grab the line item data 
					trContainer.Item.GetFromLinObj(trContainer.Container, GetGeneralDataProvider().GetTranslator(), Estimate, qlLinItem.LinID, null,
						  ItemFlags.Calculation | ItemFlags.UnitPrice | ItemFlags.Attributes | ItemFlags.DivPrices | ItemFlags.LaborBurden | ItemFlags.Assemblies | ItemFlags.Components);

					if (transferItemCache != null)
					{
						//When the gdp has value explicitly set, and the item is marked this way, skip it.
						if (!GetGeneralDataProvider().IsAvailable(AvailableEnum.PaidIfIncurred) && trContainer.Item.PaidIfIncurred)
							continue;

						transferItemCache.Add(sumID, trContainer);
					}
				}

				var item = trContainer.Item;
				IReadOnlySet<int> replaceItemLinIDs;
				ItemReplacedByType replaceByType;
				GetReplacedBy(qlLinItem.LinID, out replaceItemLinIDs, out replaceByType);
				var hideItemBecauseUpgraded = (replaceByType == ItemReplacedByType.UpgradedDoNotUseForSettlement);

				// Items with a price note, and items replaced by an upgrade that must not count
				// toward settlement, add nothing to the total.
				if (item.PriceNote.Length != 0 || hideItemBecauseUpgraded)
					continue;

				// The quantity comes from the quick lookup link, so a shared cached container
				// carries the right quantity for this line item.
				item.Qty = qlLinItem.Qty;

				//add in the total calculation after we've updated the item.
				totalCmpQty += usedForPricing ? 
								GetBaseComponentQty(trContainer, cmpID, act) :
								GetTotalComponentQtyAsUsedInProjAccum(trContainer, cmpID, act);
			}

			return totalCmpQty;
		}

		public string GetBscApplyTextForDisplay(IComponentDoc laborCmp)
		{
			switch (GetBscApplyType(laborCmp))
			{
				case BscApplyType.NotApplicable:
					return RS.EWD2_NOT_APPLICABLE;
				case BscApplyType.FactorIntoUnitCosts:
					return RS.BSC_FACTORED_IN;
				case BscApplyType.DoNotApply:
					return RS.EWD2_DONT_APPLY;
				case BscApplyType.Yes:
					return RS.EWD2_YES;
			}
			// Any apply type not handled above yields an empty string.
			return string.Empty;
		}
		#endregion
	}
}
