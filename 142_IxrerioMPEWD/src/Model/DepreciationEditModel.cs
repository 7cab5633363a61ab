/*
 * Backs the depreciation editor for one transfer item, keeping local copies of its recoverable
 * flag, depreciation type, use, amount and age. InitializePrivateMembers fills those copies from
 * the TransferItemDoc, both at construction and through RefreshData. Once
 * InitializeForLineItemEdit sets IsLineItem, each setter also writes straight through to the item.
 * Before that, edits stay local until SaveValuesFromQuickEntryEdit copies them back. The
 * visibility and enabled checks combine the estimate's availability state, coverage settings and
 * upgrade checks to decide what the editor may show and change.
 */
using System;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EWD.Model.XactContents;

namespace Ixrerio.MP.EWD.Model
{
    public class DepreciationEditModel : IModel
    {
        /// <summary>
        /// The item being edited. It is assigned only by the constructor and by RefreshData.
        /// </summary>
        private TransferItemDoc _transferItemDoc;
        /// <summary>
        /// Optional grid row. When it is present, the Depreciation getter caps its value against
        /// the row or against the project limit.
        /// </summary>
        private readonly InventoryGridRow _row;

        [CanBeNull]
        internal TransferItemDoc TransferItem
        {
            get
            {
                return _transferItemDoc;
            }
        }
        
        /// <summary>
        /// Assigned only by InitializeForLineItemEdit. IsAgeAvailable, the visibility and enabled
        /// checks, GetMaxAmount and GetMaxPercent all dereference it, so that call must come first.
        /// </summary>
        private EstData _estData;

        [CanBeNull]
        internal EstData EstData
        {
            get
            {
                return _estData;
            }
        }

        [CanBeNull]
        internal LinStates LinStates { get; private set; }

        internal bool IsLineItem { get; private set; }

        /// <summary>
        /// Copies the item's values at once. The model starts with IsLineItem false, so setters do
        /// not touch the item until InitializeForLineItemEdit runs.
        /// </summary>
        public DepreciationEditModel(TransferItemDoc transferItemDoc, InventoryGridRow row = null)
        {
            _transferItemDoc = transferItemDoc;
            _row = row;

            InitializePrivateMembers();
        }

        /// <summary>
        /// Switches to line-item editing, where every setter writes through to the item. Read-only
        /// is forced on when the estimate itself reports a read-only status, even if isReadOnly is
        /// false.
        /// </summary>
        public void InitializeForLineItemEdit([NotNull] EstData estData, [NotNull] LinStates linStates, bool isReadOnly, bool isSummary,
                                              bool isAllDeprSame, bool isAllAgeSame)
        {
            _estData = estData;
            LinStates = linStates;
            IsReadOnly = isReadOnly || estData.IsReadOnlyStatus();
            IsSummary = isSummary;
            IsAllDeprSame = isAllDeprSame;
            IsAllAgeSame = isAllAgeSame;
            IsLineItem = true;
        }

        /// <summary>
        /// Overwrites any unsaved local edits with the item's current values.
        /// </summary>
        internal void InitializePrivateMembers()
        {
            _isRecoverable = _transferItemDoc.Recoverable;
            _selectedType = _transferItemDoc.DeprecType;
            _selectedUse = _transferItemDoc.DeprecUse;
            _depreciation = _transferItemDoc.Deprec;
            _age = _transferItemDoc.Age;
        }
        
        private bool _isRecoverable;
        public bool IsRecoverable
        {
            get
            {
                return _isRecoverable;
            }
            set
            {
                _isRecoverable = value;

                // In line-item mode the change goes straight to the item. Otherwise it waits for
                // SaveValuesFromQuickEntryEdit; the other four setters follow the same rule.
                if (IsLineItem)
                {
                    _transferItemDoc.Recoverable = value;
                }
            }
        }

        private DeprecType _selectedType;
        public DeprecType SelectedType
        {
            get
            {
                return _selectedType;
            }
            set
            {
                _selectedType = value;

                if (IsLineItem)
                {
                    _transferItemDoc.DeprecType = value;
                }
            }
        }

        private DeprecUse _selectedUse;
        public DeprecUse SelectedUse
        {
            get
            {
                return _selectedUse;
            }
            set
            {
                _selectedUse = value;

                if (IsLineItem)
                {
                    _transferItemDoc.DeprecUse = value;
                }
            }
        }

        private double _depreciation;
        public double Depreciation
        {
            get
            {
                // For the Amount type the read value is capped at the row's depreciation total.
                // For example, a stored 150 with a total of 120 reads as 120, while _depreciation
                // itself keeps 150.
                if (_row != null && SelectedType == DeprecType.Amount)
                {
                    // Cap the Depreciation at the Extended Price of the line item for Amount
                    var max = _row.GetExtendedPriceData().GetDeprecTotal();
                    if (_depreciation > max)
                    {
                        return max;
                    }
                }
                else if (_row != null && SelectedType == DeprecType.Percent)
                {
                    // For the Percent type the cap is the project's MaxDepPercent. The row's
                    // EstData is expected to be a ProjectDoc here.
                    var prm = (_row.EstData as ProjectDoc).Prm;
                    var maxPercent = prm.MaxDepPercent;
                    if (_depreciation > maxPercent)
                    {
                        return maxPercent;
                    }
                }

                return _depreciation;
            }
            set
            {
                _depreciation = value;

                if (IsLineItem)
                {
                    _transferItemDoc.Deprec = _depreciation;
                }
            }
        }

        private double _age;
        public double Age
        {
            get
            {
                return _age;
            }
            set
            {
                _age = value;

                if (IsLineItem)
                {
                    _transferItemDoc.Age = value;
                }
            }
        }

        public bool IsCreditItem
        {
            get
            {
                return _transferItemDoc.CreditItem;
            }
        }

        public bool IsReadOnly { get; internal set; }

        public bool IsAllDeprSame { get; private set; }

        public bool IsAllAgeSame { get; private set; }

        public bool IsSummary { get; private set; }

        public bool IsDeprChanged { get; private set; }

        public bool HasSelector
        {
            get
            {
                // True when the item's Sel text is non-empty; Sel must be non-null.
                return _transferItemDoc.Sel.Length > 0;
            }
        }

        public bool IsAgeAvailable
        {
            get
            {
                return _estData.Xm8State.IsAvailable(AvailableEnum.Age);
            }
        }

        /// <summary>
        /// Writes all five local values back in one step. In line-item mode the setters have
        /// already written the same values.
        /// </summary>
        internal void SaveValuesFromQuickEntryEdit()
        {
            _transferItemDoc.Recoverable = _isRecoverable;
            _transferItemDoc.DeprecType = _selectedType;
            _transferItemDoc.DeprecUse = _selectedUse;
            _transferItemDoc.Deprec = _depreciation;
            _transferItemDoc.Age = _age;
        }
        
        /// <summary>
        /// A summary item is checked through its referenced summary item and the estimate's group
        /// marks, and a line item is checked directly.
        /// </summary>
        private bool IsUpgradedFromNonPWIItem()
        {
            if (IsSummary)
            {
                return _estData.SUM_IsUpgradedItemContainsItemWithoutPWI(_estData.EstItemsGroupMarks, _transferItemDoc.RefSumItemID);
            }
            else
            {
                return _estData.LIN_IsUpgradedItemContainingItemWithoutPWI(_transferItemDoc);
            }
        }

        /// <summary>
        /// Swaps in a new item when a different one is given, then reloads the local values either
        /// way, which discards unsaved quick-entry edits.
        /// </summary>
        internal void RefreshData([NotNull] TransferItemDoc transferItem)
        {
            if (_transferItemDoc != transferItem)
            {
                _transferItemDoc = transferItem;
            }

            InitializePrivateMembers();
        }

        /// <summary>
        /// Hidden when the estimate state does not offer depreciation, and for credit items. It is
        /// also hidden for a summary whose items do not share one depreciation value while
        /// IsDeprChanged is false.
        /// </summary>
        internal bool IsDepreciationVisible()
        {
            if (!_estData.Xm8State.IsAvailable(AvailableEnum.Depreciation) ||
                (_transferItemDoc.CreditItem) || // Credit items should not show depreciation
                (IsSummary && !IsAllDeprSame && !IsDeprChanged)
                )
            {
                return false;
            }

            // Non-Recoverable Depreciation Coverage
            CoverageDoc covDoc;
            // A known coverage with a Factor above zero also hides depreciation. If the coverage
            // lookup fails, depreciation stays visible.
            if (_estData.Get(_transferItemDoc.KnownCoverageID, out covDoc) && covDoc.Factor > 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Enabled requires all of these: depreciation is visible, the estimate does not disable
        /// the options for this item, the item's MaxDeprecPercent is nonzero, and the model is not
        /// read-only. The check whether the item was upgraded from a non-PWI item runs last.
        /// </summary>
        internal bool IsDepreciationEnabled()
        {
            if (!IsDepreciationVisible()
                || _estData.LIN_ShouldDisableDepreciationOptions(_transferItemDoc)
                || Core.Sys.SysMath.IsZero(_transferItemDoc.MaxDeprecPercent)
                || IsReadOnly
                )
            {
                return false;
            }

            if (IsUpgradedFromNonPWIItem())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds on IsDepreciationEnabled, so anything that disables depreciation also disables
        /// the recoverable choice. It is further blocked for upgraded optional summary items, for
        /// upgraded line items, and for FEMA flood estimates whose coverage defaults to
        /// non-recoverable.
        /// </summary>
        internal bool IsRecoverableEnabled()
        {
            if (!IsDepreciationEnabled())
            {
                return false;
            }

            if (IsReadOnly)
            {
                return false;
            }

            SumItemDoc sumDoc;
            if (IsSummary)
            {
                if (_estData.Get(_transferItemDoc.RefSumItemID, out sumDoc)
                    && _estData.IsSummaryItemUpgradedOrUpgrade(_estData.EstItemsGroupMarks, sumDoc.ID, false)
                    && _transferItemDoc.Availability == ItemAvailabilityType.Optional
                    )
                {
                    return false;
                }
            }
            else if (_estData.QuickLookup.IsUpgradedItem(_transferItemDoc.RefItemID))
            {
                return false;
            }

            CoverageDoc covDoc;
            if (_estData.Info.IsFemaFlood && _estData.Adm.CoverageLossInfo.Coverages.GetByID(_transferItemDoc.KnownCoverageID, out covDoc) && _estData.IsDefaultNonRecoverableForFemaFlood(covDoc))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the larger of the estimate's maximum and the item's current depreciation, so an
        /// existing value above the maximum still fits. For example, a maximum of 80 with a current
        /// 95 gives 95.
        /// </summary>
        internal double GetMaxAmount()
        {
            return Math.Max(_estData.GetMaxDeprec(_transferItemDoc), _transferItemDoc.Deprec);
        }

        /// <summary>
        /// Never exceeds 100. For example, a MaxDepPercent of 120 gives 100, and 60 gives 60.
        /// </summary>
        internal double GetMaxPercent()
        {
            return Math.Min(100, _estData.Prm.MaxDepPercent);
        }
    }
}
