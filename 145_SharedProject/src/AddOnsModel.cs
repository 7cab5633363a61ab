namespace Shared.Project
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Shared.Project.Personnel;
    using Jalterel.Core.Pricelist;
    using Jalterel.Core.Project;
    using Jalterel.Core.Project.Extensions;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Busi.Transfer;
    using Ixrerio.Data.ProjDoc;
    using global::Xm8Operations;

    /// <summary>
    /// Add-ons tab.
    /// </summary>
    public class AddOnsModel
    {
        /// <summary>
        /// The estimate operations.
        /// </summary>
        private readonly IXm8EstimateOperations _estimateOperations;

        /// <summary>
        /// The estimate data operations.
        /// </summary>
        private readonly IXm8EstDataOperations _estDataOperations;

        /// <summary>
        /// Optional; when null, DistributeMarketConditionsOnAllItemsAsync completes without
        /// touching any item.
        /// </summary>
        private readonly IXm8ItemEntryOperations _itemEntryOperations;

        /// <summary>
        /// The PRM.
        /// </summary>
        private PrmDoc _prm;

        /// <summary>
        /// Depreciation settings are read and written through this model rather than on the PRM
        /// directly.
        /// </summary>
        private readonly DepreciationModel _depreciationModel;

        /// <summary>
        /// Built from the same PRM instance held in _prm, so overhead, profit and market-condition
        /// settings share one document.
        /// </summary>
        private readonly OverheadAndProfitModel _overheadAndProfitModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddOnsModel"/> class.
        /// </summary>
        /// <param name="estimateOperations">The estimate operations.</param>
        /// <param name="estDataOperations">The estimate data operations.</param>
        /// <param name="isClaimReadOnly">Is claim read only</param>
        /// <param name="itemEntryOperations">The item entry operations.</param>
        public AddOnsModel(IXm8EstimateOperations estimateOperations, IXm8EstDataOperations estDataOperations, IXm8ItemEntryOperations itemEntryOperations = null, bool isClaimReadOnly = false)
        {
            _estimateOperations = estimateOperations;
            _estDataOperations = estDataOperations;
            _itemEntryOperations = itemEntryOperations;
            IsClaimReadOnly = isClaimReadOnly;
            // The PRM is captured once here, so DistributeMarketConditions keeps reading the
            // document that was current at construction.
            _prm = _estDataOperations.PrmDoc;
            _depreciationModel = new DepreciationModel(estDataOperations, estimateOperations);
            _overheadAndProfitModel = new OverheadAndProfitModel(_prm, estimateOperations);
        }

        /// <summary>
        /// Gets the Is Claim In Read Only Mode.
        /// </summary>
        /// <value>The Is Claim In Read Only Mode.</value>
        public bool IsClaimReadOnly { get; private set; }

        /// <summary>
        /// Runs on a thread-pool thread, so updateProgress is invoked off the caller's thread and
        /// any UI work inside it must be marshalled back.
        /// </summary>
        public System.Threading.Tasks.Task DistributeMarketConditionsOnAllItemsAsync(Action<float> updateProgress)
        {
            return System.Threading.Tasks.Task.Run(() =>
            {
                // Returns without reporting any progress, so the callback never fires when no item
                // entry operations were supplied.
                if (_itemEntryOperations == null)
                {
                    return;
                }

                // The count is taken once up front; progress is the fraction of this snapshot
                // processed so far.
                var lineItems = _itemEntryOperations.GetAllEstimateItems();
                int totalCount = lineItems.Count;
                int progressCount = 0;

                foreach (TransferItemDoc item in lineItems)
                {
                    _itemEntryOperations.DistributeMarketConditionsForItem(item);
                    progressCount++;
                    // Reports a fraction in (0, 1]; with 4 items the callback receives 0.25, 0.5,
                    // 0.75 and 1.0. An empty list never reaches this line, so the division by zero
                    // cannot occur.
                    updateProgress?.Invoke((float)progressCount / totalCount);
                }
            });
        }

        /// <summary>
        /// Gets the depreciate by sorted list.
        /// </summary>
        /// <value>The depreciate by sorted list.</value>
        private SortedList<DeprecType, string> DepreciateBySortedList
        {
            get
            {
                // A new list is built on every access; it sorts by enum value, so positions follow
                // the DeprecType numeric order, not the order written here.
                return new SortedList<DeprecType, string>
                {
                    { DeprecType.Percent, Shared.Res.RS.DEPRECIATE_BY_PERCENT }, 
                    { DeprecType.Amount, Shared.Res.RS.DEPRECIATE_BY_AMOUNT }, 
                    { DeprecType.Age, Shared.Res.RS.DEPRECIATE_BY_AGE }
                };
            }
        }

        /// <summary>
        /// Gets the recoverable sorted list.
        /// </summary>
        /// <value>The recoverable sorted list.</value>
        private SortedList<bool, string> RecoverableSortedList
        {
            get
            {
                // Sorted by key, so false comes first (index 0) and true second (index 1),
                // whatever the written order.
                return new SortedList<bool, string>
                {
                    { true, Shared.Res.RS.RECOVERABLE }, 
                    { false, Shared.Res.RS.NON_RECOVERABLE }
                };
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether DistributeMarketConditions.
        /// </summary>
        /// <value>The DistributeMarketConditions.</value>        
        public bool DistributeMarketConditions
        {
            get
            {
                return _prm.ApportionSoftCosts;
            }

            set
            {
                _prm.ApportionSoftCosts = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether material is depreciated.
        /// </summary>
        /// <value>True if depreciate material,f else false.</value>
        public bool DepreciateMaterial
        {
            get
            {
                return _depreciationModel.DepreciateMaterial;
            }

            set
            {
                // Writes through only on a real change, so reassigning the same value leaves the
                // depreciation model untouched.
                if (_depreciationModel.DepreciateMaterial != value)
                {
                    _depreciationModel.DepreciateMaterial = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether non material is depreciated.
        /// </summary>
        /// <value>True if non material is depreciated, else false.</value>
        public bool DepreciateNonMaterial
        {
            get
            {
                return _depreciationModel.DepreciateNonMaterial;
            }

            set
            {
                if (_depreciationModel.DepreciateNonMaterial != value)
                {
                    _depreciationModel.DepreciateNonMaterial = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether removal is depreciated.
        /// </summary>
        /// <value>True if removal is depreciated, else false.</value>
        public bool DepreciateRemoval
        {
            get
            {
                return _depreciationModel.DepreciateRemoval;
            }

            set
            {
                if (_depreciationModel.DepreciateRemoval != value)
                {
                    _depreciationModel.DepreciateRemoval = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether OandP is depreciated.
        /// </summary>
        /// <value>True if OandP is depreciated, else false.</value>
        public bool DepreciateOandP
        {
            get
            {
                return _depreciationModel.DepreciateOandP;
            }

            set
            {
                if (_depreciationModel.DepreciateOandP != value)
                {
                    _depreciationModel.DepreciateOandP = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether sales tax is depreciated.
        /// </summary>
        /// <value>True if sales tax is depreciated, else false.</value>
        public bool DepreciateSalesTax
        {
            get
            {
                return _depreciationModel.DepreciateSalesTax;
            }

            set
            {
                if (_depreciationModel.DepreciateSalesTax != value)
                {
                    _depreciationModel.DepreciateSalesTax = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the max depreciation.
        /// </summary>
        /// <value>The max depreciation.</value>
        public double MaxDepreciation
        {
            get
            {
                return _depreciationModel.MaxDepreciation;
            }

            set
            {
                _depreciationModel.MaxDepreciation = value;
            }
        }

        /// <summary>
        /// Gets or sets the ignore depreciation less then value.
        /// </summary>
        /// <value>The ignore depreciation less then value.</value>
        public double IgnoreDeprLessThan
        {
            get
            {
                return _depreciationModel.IgnoreDeprLessThan;
            }

            set
            {
                _depreciationModel.IgnoreDeprLessThan = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether should show overhead.
        /// </summary>
        /// <value>True if should show overhead, else false.</value>
        public bool ShouldShowOverhead
        {
            get
            {
                return _estimateOperations.IsAvailable(AvailableEnum.LabelAndEntryField_Overhead_Available);
            }
        }

        /// <summary>
        /// Gets a value indicating whether should show profit.
        /// </summary>
        /// <value>True if should show profit, else false.</value>
        public bool ShouldShowProfit
        {
            get
            {
                return _estimateOperations.IsAvailable(AvailableEnum.LabelAndEntryField_Profit_Available);
            }
        }

        /// <summary>
        /// Gets a value indicating whether should show cumulative OandP.
        /// </summary>
        /// <value>True if should show cumulative OandP, else false.</value>
        public bool ShouldShowCumulativeOP
        {
            get
            {
                return _estimateOperations.IsAvailable(AvailableEnum.CheckBox_CumulativeOHandP_Available);
            }
        }

        /// <summary>
        /// Gets a value indicating whether can edit overhead.
        /// </summary>
        /// <value>True if can edit overhead, else false.</value>
        public bool CanEditOverhead
        {
            get
            {
                return _estimateOperations.IsAvailable(AvailableEnum.LabelAndEntryField_Overhead_Editable);
            }
        }

        /// <summary>
        /// Gets a value indicating whether can edit profit.
        /// </summary>
        /// <value>True if can edit profit, else false.</value>
        public bool CanEditProfit
        {
            get
            {
                return _estimateOperations.IsAvailable(AvailableEnum.LabelAndEntryField_Profit_Editable);
            }
        }

        /// <summary>
        /// Gets a value indicating whether can edit cumulative OandP.
        /// </summary>
        /// <value>True if can edit cumulative OandP, else false.</value>
        public bool CanEditCumulativeOP
        {
            get
            {
                return _estimateOperations.IsAvailable(AvailableEnum.CheckBox_CumulativeOHandP_Editable);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether cumulative OandP.
        /// </summary>
        /// <value>True if cumulative OandP, else false.</value>
        public bool CumulativeOandP
        {
            get
            {
                return _overheadAndProfitModel.CumulativeOandP;
            }

            set
            {
                if (_overheadAndProfitModel.CumulativeOandP != value)
                {
                    _overheadAndProfitModel.CumulativeOandP = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the overhead.
        /// </summary>
        /// <value>The overhead.</value>
        public double Overhead
        {
            get
            {
                return _overheadAndProfitModel.Overhead;
            }

            set
            {
                _overheadAndProfitModel.Overhead = value;
            }
        }

        /// <summary>
        /// Gets or sets the profit.
        /// </summary>
        /// <value>The profit.</value>
        public double Profit
        {
            get
            {
                return _overheadAndProfitModel.Profit;
            }

            set
            {
                _overheadAndProfitModel.Profit = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the depreciation.
        /// </summary>
        /// <value>The type of the depreciation.</value>
        public DeprecType DepreciationType
        {
            get
            {
                return _depreciationModel.DepreciationType;
            }

            set
            {
                if (_depreciationModel.DepreciationType != value)
                {
                    _depreciationModel.DepreciationType = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the index of the depreciation type.
        /// </summary>
        /// <value>The index of the depreciation type.</value>
        public int DepreciationTypeIndex
        {
            get
            {
                // Maps the current type to its position in the sorted list; an unknown type falls
                // back to index 0 rather than -1.
                int index = DepreciateBySortedList.IndexOfKey(DepreciationType);
                return index != -1 ? index : 0;
            }

            set
            {
                // Out-of-range indexes are ignored silently, leaving the current type unchanged.
                if (value < 0 || value >= DepreciateBySortedList.Count)
                {
                    return;
                }

                DepreciationType = DepreciateBySortedList.Keys[value];
            }
        }

        /// <summary>
        /// Gets the depreciation type description.
        /// </summary>
        /// <value>The depreciation type description.</value>
        public string DepreciationTypeDescription
        {
            get
            {
                string typeString;
                if (DepreciateBySortedList.TryGetValue(DepreciationType, out typeString))
                {
                    return typeString;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the available depreciation types.
        /// </summary>
        /// <value>The available depreciation types.</value>
        public string[] AvailableDepreciationTypes
        {
            get
            {
                return DepreciateBySortedList.Values.ToArray();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [depreciation recoverable].
        /// </summary>
        /// <value>True if [depreciation recoverable], else false.</value>
        public bool DepreciationRecoverable
        {
            get
            {
                return _depreciationModel.DepreciationRecoverable;
            }

            set
            {
                if (_depreciationModel.DepreciationRecoverable != value)
                {
                    _depreciationModel.DepreciationRecoverable = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the index of the depreciation recoverable.
        /// </summary>
        /// <value>The index of the depreciation recoverable.</value>
        public int DepreciationRecoverableIndex
        {
            get
            {
                // Index 0 means non-recoverable and 1 means recoverable, because the bool keys are
                // sorted.
                int index = RecoverableSortedList.IndexOfKey(DepreciationRecoverable);
                return index != -1 ? index : 0;
            }

            set
            {
                if (value < 0 || value >= RecoverableSortedList.Count)
                {
                    return;
                }

                // Writes through DepreciationRecoverable so the change-only guard there applies.
                DepreciationRecoverable = RecoverableSortedList.Keys[value];
            }
        }

        /// <summary>
        /// Gets the depreciation recoverable description.
        /// </summary>
        /// <value>The depreciation recoverable description.</value>
        public string DepreciationRecoverableDescription
        {
            get
            {
                string typeString;
                if (RecoverableSortedList.TryGetValue(DepreciationRecoverable, out typeString))
                {
                    return typeString;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the available depreciation recoverable.
        /// </summary>
        /// <value>The available depreciation recoverable.</value>
        public string[] AvailableDepreciationRecoverable
        {
            get
            {
                return RecoverableSortedList.Values.ToArray();
            }
        }

        /// <summary>
        /// Gets a value indicating whether DepreciateMaterial is Enabled.
        /// </summary>
        public bool DepreciateMaterialEnabled
        {
            get
            {
                return _depreciationModel.DepreciateMaterialEnabled;
            }
        }

        /// <summary>
        /// Gets a value indicating whether DepreciateNonMaterial is Enabled.
        /// </summary>
        public bool DepreciateNonMaterialEnabled
        {
            get
            {
                return _depreciationModel.DepreciateNonMaterialEnabled;
            }
        }

        /// <summary>
        /// Gets a value indicating whether DepreciateRemoval is Enabled.
        /// </summary>
        public bool DepreciateRemovalEnabled
        {
            get
            {
                return _depreciationModel.DepreciateRemovalEnabled;
            }
        }

        /// <summary>
        /// Gets a value indicating whether DepreciateOP is Enabled.
        /// </summary>
        public bool DepreciateOPEnabled
        {
            get
            {
                return _depreciationModel.DepreciateOPEnabled;
            }
        }

        /// <summary>
        /// Gets a value indicating whether DepreciateSalesTax is Enabled.
        /// </summary>
        public bool DepreciateSalesTaxEnabled
        {
            get
            {
                return _depreciationModel.DepreciateSalesTaxEnabled;
            }
        }

        /// <summary>
        /// Gets a value indicating whether DepreciationMax is Enabled.
        /// </summary>
        public bool DepreciationMaxEnabled
        {
            get
            {
                return _depreciationModel.DepreciationMaxEnabled;
            }
        }

        /// <summary>
        /// Gets a value indicating whether DepreciationIgnoreLessThan is Enabled.
        /// </summary>
        public bool DepreciationIgnoreLessThanEnabled
        {
            get
            {
                return _depreciationModel.DepreciationIgnoreLessThanEnabled;
            }
        }

        /// <summary>
        /// Gets a value indicating whether DepreciationDefaultType is Enabled.
        /// </summary>
        public bool DepreciationDefaultTypeEnabled
        {
            get
            {
                return _depreciationModel.DepreciationDefaultTypeEnabled;
            }
        }

        /// <summary>
        /// Gets a value indicating DepreciationType is Enabled.
        /// </summary>
        public bool DepreciationTypeEnabled
        {
            get
            {
                return _depreciationModel.DepreciationTypeEnabled;
            }
        }

        /// <summary>
        /// Gets a value indicating whether DistributeMarketConditions is Enabled.
        /// </summary>
        public bool DistributeMarketConditionsEnabled
        {
            get
            {
                return _estimateOperations.IsAvailable(AvailableEnum.CheckBox_DistributeMktCd_Editable);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [depreciation visible].
        /// </summary>
        /// <value>True if [depreciation visible], else false.</value>
        public bool DepreciationVisible
        {
            get
            {
                // The depreciation section is shown if any single depreciation control is enabled.
                return DepreciateMaterialEnabled ||
                       DepreciateNonMaterialEnabled ||
                       DepreciateRemovalEnabled ||
                       DepreciateOPEnabled ||
                       DepreciateSalesTaxEnabled ||
                       DepreciationMaxEnabled ||
                       DepreciationIgnoreLessThanEnabled ||
                       DepreciationDefaultTypeEnabled ||
                       DepreciationTypeEnabled;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [add ons visible].
        /// </summary>
        /// <value>True if [add ons visible], else false.</value>
        public bool AddonsVisible
        {
            get
            {
                return _overheadAndProfitModel.OverheadAndProfitVisible;
            }
        }
    }
}
