using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjPLShared;


namespace Ixrerio.MP.EWD.Model
{
	/// <summary>
	/// Hosts the quick-entry and line-item pads, which share the same line-item data and category
	/// list.
	/// </summary>
	public class LinPadContainerModel : IModel
	{
        LineItemData _lineItemData;
        bool _isExpressView;
        public bool IsReadOnly { get { return _lineItemData.IsReadOnly; } }

        public EDPL EstDataPriceList { get { return _lineItemData.EstDataPriceList; } }

		public QuickEntryModel QuickEntryModel { get; private set; }

		public LineItemPadModel LineItemPadModel { get; private set; }

		//this is where the results from the sub-menus will be returned
		public TransferItemDoc ReturnTransferItem { get; internal set; }

		//this is a back door for the container. Note if the dialog is open by Quick Entry,
		//then the tranferItemRow (i.e. LineItemRow) will be in the list
		public int ItemID { get { return _lineItemData.ItemID; } }
	
		public bool IsSummary { get { return _lineItemData.IsSummary; } }

		public LinPadContainerModel(LineItemData lineItemData,
                                    BatchObservableCollection<IQuickEntryRow> transferItemCollection,
                                    ObservableCollection<CategoryInfo> categoryCollection,
                                    bool isExpressView)
		{
			_lineItemData = lineItemData;
			_isExpressView = isExpressView;
			InitializeModels(transferItemCollection, categoryCollection);
		}

		#region private subs
		void InitializeModels(BatchObservableCollection<IQuickEntryRow> transferItemCollection, ObservableCollection<CategoryInfo> categoryCollection)
		{
			// The line-item pad and quick-entry share categoryCollection, so a category change in
			// one shows in the other.
			LineItemPadModel = new LineItemPadModel(_lineItemData, categoryCollection, false);
			QuickEntryModel = new QuickEntryModel(_lineItemData, categoryCollection, transferItemCollection, _isExpressView); 
		}
		#endregion
	}
}
