/*
 * Exposes an estimate's add-on settings (market-condition distribution, depreciation, and overhead
 * and profit) as flat properties for a presenter. The constructor takes the Prm document from the
 * estimate and builds a depreciation model and an overhead-and-profit model. Most properties read
 * or write through to one of these three. The Show and CanEdit flags query the estimate
 * operations' availability checks instead. Depreciation type and recoverability are also offered
 * as index and description pairs, backed by sorted lists that are rebuilt on every read, so a
 * given index maps to the same key each time.
 */
namespace Shared.Project
{
	using Shared.Interfaces;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading.Tasks;
	using Jalterel.Core.Pricelist;
	using Jalterel.Core.Project;
	using Ixrerio.Busi.EstimateData;
	using Ixrerio.Busi.Transfer;
	using Ixrerio.Data;
	using Ixrerio.Data.ProjDoc;
	using global::Xm8Operations;

	/// <summary>
	/// This class wraps the <see cref="PrmDoc"/> object to provide encapsulation
	/// for a subset of Busi and Ixrerio.UI.Shared functionality that is specific to AddOns.
	/// </summary>
	public class AddOnsModel
	{
		/// <summary>
		/// Answers the availability checks behind the Show, CanEdit and market-condition flags, and
		/// is also handed to both sub-models.
		/// </summary>
		private IXm8EstimateOperations _estimateOperations;
		/// <summary>
		/// Optional; when null, DistributeMarketConditionsOnAllItemsAsync has no items to reach.
		/// </summary>
		private IXm8ItemEntryOperations _itemEntryOperations;
		/// <summary>
		/// DistributeMarketConditions reads and writes this document's ApportionSoftCosts flag
		/// directly.
		/// </summary>
		private PrmDoc _prm;
		private DepreciationModel _depreciationModel;
		private OverheadAndProfitModel _overheadAndProfitModel;

		public AddOnsModel(IXm8EstimateOperations estimateOperations, EstData estData, IXm8ItemEntryOperations itemEntryOperations = null, bool isClaimReadOnly = false)
		{
			this._estimateOperations = estimateOperations;
			this._itemEntryOperations = itemEntryOperations;
			this.IsClaimReadOnly = isClaimReadOnly;
			// The cast throws InvalidCastException if the estimate document is not a ProjectDoc.
			// Prm is taken here, before the overhead-and-profit model is built, because that model
			// is given it.
			this._prm = ((ProjectDoc)estData.EstimateDoc).Prm;
			this._depreciationModel = new DepreciationModel(estData, estimateOperations);
			this._overheadAndProfitModel = new OverheadAndProfitModel(this._prm, estimateOperations);
		}

		/// <summary>
		/// Only the constructor sets this, so it stays fixed for the life of the instance.
		/// </summary>
		public bool IsClaimReadOnly { get; private set; }

		public void SetupDepreciationDefaults()
		{
			this._depreciationModel.SetupDepreciationDefaults();
		}

		/// <summary>
		/// The work runs on the thread pool, so updateProgress is called off the caller's thread.
		/// Progress is reported after each item as the fraction done: with 4 items the callback
		/// receives 0.25, 0.5, 0.75 and 1.0. An empty item list skips the loop, so no division by
		/// zero occurs and no progress is reported.
		/// </summary>
		public Task DistributeMarketConditionsOnAllItemsAsync(Action<float> updateProgress)
		{
			return Task.Run(() => 
			{
				// Without item-entry operations the task completes at once and reports no
				// progress.
				if (this._itemEntryOperations == null)
				{
					return;
				}

				List<TransferItemDoc> allEstimateItems = this._itemEntryOperations.GetAllEstimateItems();
				int count = allEstimateItems.Count;
				int index = 0;
				foreach (TransferItemDoc item in allEstimateItems)
				{
					this._itemEntryOperations.DistributeMarketConditionsForItem(item);
					index++;
					if (updateProgress != null)
						updateProgress((float)index / count);
				}
			});
		}

		#region Depreciation Type Selection

		/// <summary>
		/// Built anew on every read. A SortedList orders by key, so positions follow the DeprecType
		/// sort order rather than the order of the Add calls. DepreciationTypeIndex and
		/// AvailableDepreciationTypes both depend on this same ordering.
		/// </summary>
		private SortedList<DeprecType, string> DepreciateBySortedList
		{
			get
			{
				SortedList<DeprecType, string> depreciateBy = new SortedList<DeprecType, string>();
				depreciateBy.Add(DeprecType.deprecTypePercent, Shared.Res.RS.DEPRECIATE_BY_PERCENT);
				depreciateBy.Add(DeprecType.deprecTypeAmount, Res.RS.DEPRECIATE_BY_AMOUNT);
				depreciateBy.Add(DeprecType.deprecTypeAge, Res.RS.DEPRECIATE_BY_AGE);
				return depreciateBy;
			}
		}

		/// <summary>
		/// Booleans sort false before true, so index 0 is the non-recoverable entry and index 1 the
		/// recoverable one.
		/// </summary>
		private SortedList<bool, string> RecoverableSortedList
		{
			get
			{
				SortedList<bool, string> recoverable = new SortedList<bool, string>();
				recoverable.Add(true, Res.RS.RECOVERABLE);
				recoverable.Add(false, Res.RS.NON_RECOVERABLE);
				return recoverable;
			}
		}
		#endregion

		#region AddOnsPresenter Support

		/// <summary>
		/// Reads and writes the Prm's ApportionSoftCosts flag directly rather than going through a
		/// sub-model.
		/// </summary>
		public bool DistributeMarketConditions
		{
			get
			{
				return this._prm.ApportionSoftCosts;
			}
			set
			{
				this._prm.ApportionSoftCosts = value;
			}
		}

		public bool DepreciateMaterial
		{
			get
			{
				return this._depreciationModel.DepreciateMaterial;
			}
			set
			{
				// Writes to the depreciation model only when the value differs. The other
				// depreciation setters and CumulativeOandP use the same guard.
				if (this._depreciationModel.DepreciateMaterial != value)
				{
					this._depreciationModel.DepreciateMaterial = value;
				}
			}
		}

		public bool DepreciateNonMaterial
		{
			get
			{
				return this._depreciationModel.DepreciateNonMaterial;
			}
			set
			{
				if (this._depreciationModel.DepreciateNonMaterial != value)
				{
					this._depreciationModel.DepreciateNonMaterial = value;
				}
			}
		}

		public bool DepreciateRemoval
		{
			get
			{
				return this._depreciationModel.DepreciateRemoval;
			}
			set
			{
				if (this._depreciationModel.DepreciateRemoval != value)
				{
					this._depreciationModel.DepreciateRemoval = value;
				}
			}
		}

		public bool DepreciateOandP
		{
			get
			{
				return this._depreciationModel.DepreciateOandP;
			}
			set
			{
				if (this._depreciationModel.DepreciateOandP != value)
				{
					this._depreciationModel.DepreciateOandP = value;
				}
			}
		}

		public bool DepreciateSalesTax
		{
			get
			{
				return this._depreciationModel.DepreciateSalesTax;
			}
			set
			{
				if (this._depreciationModel.DepreciateSalesTax != value)
				{
					this._depreciationModel.DepreciateSalesTax = value;
				}
			}
		}

		/// <summary>
		/// The maximum and ignore-below values pass straight through with no range check at this
		/// level.
		/// </summary>
		public double MaxDepreciation
		{
			get
			{
				return this._depreciationModel.MaxDepreciation;
			}
			set
			{
				this._depreciationModel.MaxDepreciation = value;
			}
		}

		public double IgnoreDeprLessThan
		{
			get
			{
				return this._depreciationModel.IgnoreDeprLessThan;
			}
			set
			{
				this._depreciationModel.IgnoreDeprLessThan = value;
			}
		}

		/// <summary>
		/// Each Show and CanEdit flag asks the estimate operations about one availability flag on
		/// every read; nothing is cached.
		/// </summary>
		public bool ShouldShowOverhead
		{
			get
			{
				return _estimateOperations.IsAvailable(AvailableEnum._AVL_DISPLAY_OVERHEAD);
			}
		}

		public bool ShouldShowProfit
		{
			get
			{
				return _estimateOperations.IsAvailable(AvailableEnum._AVL_DISPLAY_PROFIT);
			}
		}

		public bool ShouldShowCumulativeOP
		{
			get
			{
				return _estimateOperations.IsAvailable(AvailableEnum._AVL_CUMULATIVE_OP_DISPLAY);
			}
		}

		public bool CanEditOverhead
		{
			get
			{
				return _estimateOperations.IsAvailable(AvailableEnum._AVL_ENABLE_OVERHEAD);
			}
		}

		public bool CanEditProfit
		{
			get
			{
				return _estimateOperations.IsAvailable(AvailableEnum._AVL_ENABLE_PROFIT);
			}
		}

		public bool CanEditCumulativeOP
		{
			get
			{
				return _estimateOperations.IsAvailable(AvailableEnum._AVL_CUMULATIVE_OP_ENABLE);
			}
		}

		public bool CumulativeOandP
		{
			get
			{
				return this._overheadAndProfitModel.CumulativeOandP;
			}
			set
			{
				if (this._overheadAndProfitModel.CumulativeOandP != value)
				{
					this._overheadAndProfitModel.CumulativeOandP = value;
				}
			}
		}

		public double Overhead
		{
			get
			{
				return this._overheadAndProfitModel.Overhead;
			}
			set
			{
				this._overheadAndProfitModel.Overhead = value;
			}
		}

		public double Profit
		{
			get
			{
				return this._overheadAndProfitModel.Profit;
			}
			set
			{
				this._overheadAndProfitModel.Profit = value;
			}
		}

		/// <summary>
		/// Represents a particular <see cref="Jalterel.Core.Pricelist.DeprecType"/> used by the 
		/// depreciation configuration.
		/// </summary>
		public DeprecType DepreciationType
		{
			get
			{
				return this._depreciationModel.DepreciationType;
			}
			set
			{
				if (this._depreciationModel.DepreciationType != value)
				{
					this._depreciationModel.DepreciationType = value;
				}
			}
		}

		/// <summary>
		/// Deptype selected by the user, @returns and index to <see cref="DepreciateBySortedList"/>
		/// </summary>
		public int DepreciationTypeIndex
		{
			get
			{
				// A type missing from the list (IndexOfKey gives -1) is reported as index 0, the
				// first entry in sorted order.
				int index = this.DepreciateBySortedList.IndexOfKey(DepreciationType);
				if (index != -1)
				{
					return index;
				}

				return 0; // just default value
			}
			set
			{
				// Indexes outside 0 to Count-1 are ignored and leave the type unchanged. A valid
				// index becomes the key at that sorted position and is routed through
				// DepreciationType.
				if (value >= 0 && value < DepreciateBySortedList.Count)
				{
					DepreciationType = DepreciateBySortedList.Keys[value];
				}
			}
		}

		/// <summary>
		/// Text description of the selected depreciation type.
		/// </summary>
		public string DepreciationTypeDescription
		{
			get
			{
				string value;
				// Null when the current type is none of the three listed entries.
				if (DepreciateBySortedList.TryGetValue(DepreciationType, out value))
				{
					return value;
				}
				return null;
			}
		}

		public string[] AvailableDepreciationTypes
		{
			get
			{
				// Values come out in key-sorted order, which matches the indexes used by
				// DepreciationTypeIndex.
				return DepreciateBySortedList.Values.ToArray();
			}
		}

		/// <summary>
		/// Represents whether the depreciation type is Recoverable.
		/// </summary>
		public bool DepreciationRecoverable
		{
			get
			{
				return this._depreciationModel.DepreciationRecoverable;
			}
			set
			{
				if (this._depreciationModel.DepreciationRecoverable != value)
				{
					this._depreciationModel.DepreciationRecoverable = value;
				}
			}
		}

		/// <summary>
		/// Recoverability status selected by the user, @returns and index to <see cref="RecoverableSortedList"/>
		/// </summary>
		public int DepreciationRecoverableIndex
		{
			get
			{
				// Both booleans are in the list, so the -1 fallback cannot occur here: false gives
				// 0 and true gives 1.
				int index = this.RecoverableSortedList.IndexOfKey(DepreciationRecoverable);
				if (index != -1)
				{
					return index;
				}

				return 0; // just default value
			}
			set
			{
				// For example, 1 selects true (recoverable) and 0 selects false; any other value
				// is ignored.
				if (value >= 0 && value < RecoverableSortedList.Count)
				{
					DepreciationRecoverable = RecoverableSortedList.Keys[value];
				}
			}
		}

		/// <summary>
		/// Text description of the selected recoverability status.
		/// </summary>
		public string DepreciationRecoverableDescription
		{
			get
			{
				string value;
				if (RecoverableSortedList.TryGetValue(DepreciationRecoverable, out value))
				{
					return value;
				}
				return null;
			}
		}

		public string[] AvailableDepreciationRecoverable
		{
			get
			{
				// Yields the non-recoverable text first, then the recoverable text.
				return RecoverableSortedList.Values.ToArray();
			}
		}

		public bool DepreciateMaterialEnabled
		{
			get
			{
				return this._depreciationModel.DepreciateMaterialEnabled;
			}
		}

		public bool DepreciateNonMaterialEnabled
		{
			get
			{
				return this._depreciationModel.DepreciateNonMaterialEnabled;
			}
		}

		public bool DepreciateRemovalEnabled
		{
			get
			{
				return this._depreciationModel.DepreciateRemovalEnabled;
			}
		}

		public bool DepreciateOPEnabled
		{
			get
			{
				return this._depreciationModel.DepreciateOPEnabled;
			}
		}

		public bool DepreciateSalesTaxEnabled
		{
			get
			{
				return this._depreciationModel.DepreciateSalesTaxEnabled;
			}
		}

		public bool DepreciationMaxEnabled
		{
			get
			{
				return this._depreciationModel.DepreciationMaxEnabled;
			}
		}

		public bool DepreciationIgnoreLessThanEnabled
		{
			get
			{
				return this._depreciationModel.DepreciationIgnoreLessThanEnabled;
			}
		}

		public bool DepreciationDefaultTypeEnabled
		{
			get
			{
				return this._depreciationModel.DepreciationDefaultTypeEnabled;
			}
		}

		public bool DepreciationTypeEnabled
		{
			get
			{
				return this._depreciationModel.DepreciationTypeEnabled;
			}
		}

		/// <summary>
		/// Unlike the other Enabled flags, this one comes from an availability check rather than
		/// from the depreciation model.
		/// </summary>
		public bool DistributeMarketConditionsEnabled
		{
			get
			{
				return this._estimateOperations.IsAvailable(AvailableEnum._AVL_APPORTION_ENABLE);
			}
		}

		public bool DepreciationVisible
		{
			get
			{
				// The section is hidden only when all nine depreciation controls are disabled; any
				// single enabled control makes it visible.
				if (!this.DepreciateMaterialEnabled &&
					!this.DepreciateNonMaterialEnabled &&
					!this.DepreciateRemovalEnabled &&
					!this.DepreciateOPEnabled &&
					!this.DepreciateSalesTaxEnabled &&
					!this.DepreciationMaxEnabled &&
					!this.DepreciationIgnoreLessThanEnabled &&
					!this.DepreciationDefaultTypeEnabled &&
					!this.DepreciationTypeEnabled)
				{
					return false;
				}
				return true;
			}
		}

		public bool AddonsVisible
		{
			get
			{
				// Comes only from the overhead-and-profit model and is independent of
				// DepreciationVisible.
				return this._overheadAndProfitModel.OverheadAndProfitVisible;
			}

		}
		#endregion
	}
}
