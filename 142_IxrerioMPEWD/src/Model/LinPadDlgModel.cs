using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// Data of the add-line-item dialog: a line-item pad and the related-items list, sharing one
    /// line-item data and category list. SaveToEstimate false means the items are only priced and
    /// handed to the sketch workspace.
    /// </summary>
    public class LinPadDlgModel : IModel
    {
        public LinPadDlgModel(bool modify, [NotNull] EDPL estDataPriceList, ObservableCollection<CategoryInfo> categoryCollection, bool saveToEstimate = true)
        {
            Modify = modify;
            SaveToEstimate = saveToEstimate;
            EstDataPriceList = estDataPriceList;
            var lineItemData = new LineItemData(estDataPriceList);
            LineItemPadModel = new LineItemPadModel(lineItemData, categoryCollection, false);
            RelatedItemsListModel = new RelatedItemsListModel(lineItemData, categoryCollection);
        }

        public bool Modify { get; private set; }

        public bool SaveToEstimate { get; private set; }

        public EDPL EstDataPriceList { get; private set; }

        public LineItemPadModel LineItemPadModel { get; private set; }

        public RelatedItemsListModel RelatedItemsListModel { get; private set; }
    }
}
