/*
 * Bundles a line item's data with a price calculator and two observable collections for a
 * related-items list to bind to; IsReadOnly and EstDataPriceList are read through LineItemData on
 * each access rather than stored.
 */
using Core.Sys;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Sketch.Interface;
using Sketch.CoreInterface;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.MP.EWD.Model
{
    public class RelatedItemsListModel : IModel
    {
        #region Public Properties

        public bool IsReadOnly
        {
            get { return LineItemData.IsReadOnly; }
        }
        public LineItemData LineItemData { get; private set; }

        public EDPL EstDataPriceList { get { return LineItemData.EstDataPriceList; } }

        public List<ISketchTransferItemDoc> LoadedRelatedItems { get; set; }

        /// <summary>
        /// The current item collection
        /// </summary>
        public ObservableCollection<IQuickEntryRow> TransferItemCollection { get; private set; }

        /// <summary>
        /// The current Category collection
        /// </summary>
        public ObservableCollection<CategoryInfo> CategoryCollection { get; private set; }

        internal ProjExtendedPriceCalculator ExtendedPriceCalculator { get; private set; }
        #endregion

        /// <summary>
        /// Keeps the caller's category collection reference itself, so the caller's changes show
        /// here; the item collection starts empty, and the calculator is built once from the
        /// estimate data present at construction.
        /// </summary>
        public RelatedItemsListModel(LineItemData lineItemData, ObservableCollection<CategoryInfo> categoryCollection)
        {
            LineItemData = lineItemData;
            ExtendedPriceCalculator = new ProjExtendedPriceCalculator(LineItemData.EstDataPriceList.ED);
            CategoryCollection = categoryCollection;
            TransferItemCollection = new ObservableCollection<IQuickEntryRow>();
        }
    }
}
