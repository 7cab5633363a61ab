/*
 * Edits the sublimits and additional coverages of the coverage CoverageID in the current estimate.
 * The constructor starts loading macros and turns on macro mode. LoadData reads the stored
 * CoverageDoc into the option lists. SaveData writes them back: it drops stored sublimits that are
 * no longer listed, adds new ones, replaces changed ones under their existing ID, and rebuilds
 * every additional coverage attached to this coverage, then marks the estimate changed. Removing a
 * sublimit may first clear all payment tracker payments after a yes/no prompt and reassign items
 * that use it, while an additional coverage in use cannot be removed.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.Data.Res;

#endregion

namespace Ixrerio.MP.CovLoss.Presenter
{
	public class CovOptionsControlPresenter : CovOptionsControlPresenterBase
	{	
		#region Constructors

		public CovOptionsControlPresenter([NotNull]CovOptionsControlModel model) : base(model)
		{
			LoadMacrosAsync(null);
			IsMacroMode = true;
		}

		#endregion

		#region Public Methods
		
		public override void LoadData()
		{
			SublimitOptionsItems = new ObservableCollection<CovOptionItemPresenter>();
			CoverageDoc coverageDoc;
			EstimateData.Get(CoverageID, out coverageDoc);
			LoadSublimits(coverageDoc);
			if (AdditionalCoveragesAreAvailable)
				LoadAdditionalCoverages(EstimateData.Adm.CoverageLossInfo.Coverages);
		}

		public override void NotifyUIExchange()
		{
			if (EstimateData.UIExchange != null)
				EstimateData.UIExchange.CoverageListChanged();
		}

		public override void SaveData(Action<bool> onComplete)
		{
			var coverageDoc = default(CoverageDoc);
			EstimateData.Get(CoverageID, out coverageDoc);
			var subLimitsDoc = coverageDoc.SubLimits;
			
			//remove sublimits that were removed from the GUI
			var subLimitDoc = default(SubLimitDoc);
			// Walks the stored sublimits from last to first; one is kept only when a list entry
			// with a non-empty Feature matches both its Feature and its ID.
			if (subLimitsDoc.GetLast(out subLimitDoc)) { 
				do { 
					if (!SubLimitList.Any(subLimit => subLimit.Feature.Length > 0 && subLimitDoc.Feature == subLimit.Feature && subLimitDoc.ID == subLimit.ID))
						subLimitsDoc.Remove(subLimitDoc);
				} while (subLimitsDoc.GetPrev(ref subLimitDoc));
			}

			foreach (var item in SubLimitList)
			{
				// Blank rows, with an empty Feature, are never written.
				if (item.Feature.Length > 0)
				{
					var subLimit = default(SubLimitDoc);

					// If this sublimit doesn't exist yet, always create it.
					if ( !subLimitsDoc.GetByID( item.ID, out subLimit ) ) {
						var newSubLimitDoc = new SubLimitDoc(item);
						subLimitsDoc.Add(newSubLimitDoc);
					} else {
						// If any properties changed then replace the existing one
						if ( subLimit.Feature != item.Feature || subLimit.AggregateAmount != item.AggregateAmount || subLimit.SingleAmount != item.SingleAmount ) {
							var changedSubLimitDoc = new SubLimitDoc(item);
							subLimitsDoc.Remove( subLimit );
							subLimitsDoc.AddWithExistingID( changedSubLimitDoc );
						}
					}
				}
			}

			if (AdditionalCoveragesAreAvailable)
			{
				var covgsDoc = EstimateData.Adm.CoverageLossInfo.Coverages;
				var addlCoverageDoc = default(CoverageDoc);
				// Removes the coverage's additional coverages one at a time until none is found,
				// then adds back each list entry with a non-empty Name.
				while (covgsDoc.GetFirstAdditionalCoverage(CoverageID, out addlCoverageDoc))
					covgsDoc.Remove(addlCoverageDoc);

				foreach (var item in AddlCoverageList)
				{
					if (item.Name.Length > 0)
					{
						var newAddlCoverageDoc = new CoverageDoc(item);
						covgsDoc.AddCoverage(null, newAddlCoverageDoc, newAddlCoverageDoc.ID);
					}
				}
			}
			EstimateData.Changed = true;
			SysAction.RunAction(onComplete, true);
		}

		public override void OnRemoveClicked(CovOptionItemPresenter covOptionItemPresenter)
		{
			switch (covOptionItemPresenter.CovOptItemType) {
				case CovOptionItemType.SubLimit:
					var ptFirst = default(PTPaymentDoc);
					// The presence of any payment at all triggers the prompt; answering no leaves
					// both the payments and the sublimit untouched.
					if (EstimateData.PaymentTracker.Payments.GetFirst(out ptFirst)) {
						AskYesNoQuestion(RS.SUBLIMIT_DEL_PT_WARNING, (yesNoAnswer) => {
							if (!yesNoAnswer)
								return;
							// Clears every payment, not only those tied to this sublimit.
							EstimateData.PaymentTracker.Payments.RemoveAll();
							ContinueSublimitRemoval(covOptionItemPresenter);
						});
					} else {
						ContinueSublimitRemoval(covOptionItemPresenter);
					}
				break;
				case CovOptionItemType.AdditionalCoverage:
					var coveragesUsed = EstimateData.GetCoveragesUsed(true);
					if (coveragesUsed.Contains(covOptionItemPresenter.AddlCoverage.ID))
						ShowMessage(RS.COV_IN_USE(covOptionItemPresenter.AddlCoverage.Name)); 
					else
						RemoveItem(covOptionItemPresenter, AddlOptionsItems);
				break;
			}
			
			// reset the cov types
			covOptionItemPresenter.FillCovTypesComboBox();
			EstimateData.Changed = true;
		}

		#endregion

		/// <summary>
		/// When items use this sublimit, the user picks a replacement; the row is removed only if
		/// both returned indices are zero or more, so a negative index such as -1 keeps it.
		/// </summary>
		private void ContinueSublimitRemoval ([NotNull]CovOptionItemPresenter covOptionItemPresenter) {
			if (EstimateData.SubCoverageInUseByItems(CoverageID, covOptionItemPresenter.ID))
				ChooseNewSublimitForItems(EstimateData, CoverageID, covOptionItemPresenter.ID, (newCov, newSubCov) => {
					if (newCov >= 0 && newSubCov >= 0) {
						EstimateData.ReassignCoverageAndSubCoverage(CoverageID, newCov, covOptionItemPresenter.ID, newSubCov);
						RemoveItem(covOptionItemPresenter, SublimitOptionsItems);
						NotifyUIExchange();
					}
				});
			else {
				RemoveItem(covOptionItemPresenter, SublimitOptionsItems);
				NotifyUIExchange();
			}
		}
	}	
}
