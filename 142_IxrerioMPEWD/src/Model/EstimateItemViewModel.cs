/*
 * Holds the state behind the estimate item view. That state is the price list wrapper, a
 * LineItemData prepared for inserting a new line, and one sub-model per tab, which are assigned
 * afterwards through their setters. The constructor makes price list changes raise
 * ReloadCategories and sets up the line item data from a fresh transfer item. EstData and State
 * read through EstDataPriceList, so they follow whatever estimate it holds.
 */
using System.Diagnostics.CodeAnalysis;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EWD.Model.Macro;

namespace Ixrerio.MP.EWD.Model
{
    using System;

    public class EstimateItemViewModel : IModel
    {
        /// <summary>
        /// Raised when the price list changes. It may be left null.
        /// </summary>
        public Action ReloadCategories;

        public LineItemData LineItemData { get; private set; }

        public EDPL EstDataPriceList { get; private set; }

        public EstData EstData => this.EstDataPriceList.ED;

        public IXm8State State => this.EstDataPriceList.ED.Xm8State;

        public bool IsReadOnly { get; internal set; }

        internal bool UseExpressView { get; private set; }

        private void OnReloadCategories()
        {
            if (this.ReloadCategories != null)
                this.ReloadCategories();
        }

        public EstimateItemViewModel(EDPL estDataPriceList, bool isReadOnly, bool useExpressView)
        {
            this.EstDataPriceList = estDataPriceList;
            // This assignment replaces any handler already set on the price list wrapper.
            this.EstDataPriceList.OnPriceListChanged = OnReloadCategories;
            // IsReadOnly comes from the estimate's status, not from the isReadOnly argument; that
            // argument only sets the READONLY flag on the line item data.
            this.IsReadOnly = estDataPriceList.ED.IsReadOnlyStatus();
            this.UseExpressView = useExpressView;

            var flags = isReadOnly ? LinFlags.READONLY : LinFlags.NONE;
            // The GroupMarks flag is added only when the estimate has more than one group mark;
            // with exactly one, it is not.
            var hasGroupMarks = estDataPriceList.ED.EstItemsGroupMarks.Count > 1;
            if (hasGroupMarks)
            {
                flags |= LinFlags.GroupMarks;
            }

            this.InitializeLineItemData(TransferItemDoc.Create(), flags);
        }

        /// <summary>
        /// The line item data starts in Insert mode. TransferItem is a Clone of the starting item,
        /// and the group marks are built from the estimate's item group marks.
        /// </summary>
        private void InitializeLineItemData(TransferItemDoc transferItemDoc, LinFlags flags)
        {
            this.LineItemData = new LineItemData(this.EstDataPriceList);
            this.LineItemData.Flags = flags;
            this.LineItemData.ItemEditMode = EditMode.Insert;
            this.LineItemData.StartingTransferItem = transferItemDoc;
            this.LineItemData.TransferItem = this.LineItemData.StartingTransferItem.Clone();
            this.LineItemData.GroupMarks = new GroupMarks(this.EstDataPriceList.ED.EstItemsGroupMarks);
        }

        public GroupingControlModel EstimateItemsGroupingControlModel { get; internal set; }

        public GroupingControlModel ComponentsGroupingControlModel { get; internal set; }

        [CanBeNull]
        public MacroSLModel LinPadMacroSLModel { get; internal set; }

        [CanBeNull]
        public MacroSLModel ComponentsMacroSLModel { get; internal set; }

        public EstimateSupportingEventListModel EstimateSupportingListModel { get; internal set; }

        public ComponentListModel ComponentListModel { get; internal set; }

        public LinPadContainerModel LinPadContainerItemModel { get; internal set; }

        public LinPadContainerModel LinPadContainerSummaryModel { get; internal set; }

        public EstimateBaseServiceChargeListModel EstimateBaseServiceChargeModel { get; internal set; }

        public QuickEntryModel QuickEntryModel { get; internal set; }

        public LaborMinimumsModel LaborMinimumsModel { get; set; }

        /// <summary>
        /// True only when the estimate's IsTAM is true.
        /// </summary>
        public bool IsCompontentsFiltersAvailable => this.EstData.IsTAM;

        public EstItemViewPage EstimateCurrentTabView { get; set; }

        /// <summary>
        /// Identifies which tab of the estimate item view is current.
        /// </summary>
        public enum EstItemViewPage
        {
            ITEMS_VIEW,
            COMPONENTS_VIEW,
            SUPPORTING_EVENTS_VIEW,
            BASE_SERVICE_CHARGE_VIEW,
            LABOR_SUMMARY_VIEW,
            PRICE_ADJUSTMENTS_VIEW
        }
    }
}
