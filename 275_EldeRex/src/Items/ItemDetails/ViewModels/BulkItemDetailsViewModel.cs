/*
 * Holds the bulk-edit item and publishes its sublimit list and the selected sublimit as live data.
 * UpdateItemModel must run before any index update, because those updates write straight to the
 * stored item. Coverage and sublimit changes republish, but activity changes do not.
 */
using Shared.Project.ItemEntry;
using EldeRex.AndroidShared.LiveData;
using EldeRex.Items.ItemDetails.ViewModels.Data;

namespace EldeRex.Items.ItemDetails.ViewModels
{
    /// <summary>
    /// Contains only Sublimits.
    /// </summary>
    public class BulkItemDetailsViewModel
    {
        private readonly MutableLiveData<ISublimitsData> _sublimits = new MutableLiveData<ISublimitsData>();
        public ILiveData<ISublimitsData> Sublimits => _sublimits;


        /// <summary>
        /// Null until UpdateItemModel is called; the index setters dereference it.
        /// </summary>
        private BulkEditItemDetailModel _bulkItem;

        public void UpdateItemModel(BulkEditItemDetailModel bulkItem)
        {
            _bulkItem = bulkItem;
            PostSublimits();
        }

        public void UpdateActivityIndex(int position)
        {
            _bulkItem.SelectedActivityIndex = position;
        }

        public void UpdateCoverageIndex(int position)
        {
            _bulkItem.SelectedCoverageIndex = position;
            PostSublimits();
        }
        public void UpdateSublimitIndex(int position)
        {
            _bulkItem.SelectedSubLimitCoverageIndex = position;
            PostSublimits();
        }

        /// <summary>
        /// Each call posts a new snapshot built from the item's current sublimits and selected
        /// sublimit description.
        /// </summary>
        private void PostSublimits()
        {
            _sublimits.PostValue(new SublimitsData 
            { 
                SublimitNames = _bulkItem.Sublimits,
                SelectedSublimitName = _bulkItem.SelectedSubLimitCoverageDescription
            });
        }
    }
}
