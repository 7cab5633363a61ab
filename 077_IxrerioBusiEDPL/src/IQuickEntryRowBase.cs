/*
 * Gives a row its line item, transfer item document, EDPL and estimate data, plus SaveItem and
 * change notification.
 */
namespace  Ixrerio.Busi.EDPL {

  using System.ComponentModel;
  using Ixrerio.Busi.Transfer;
  using Ixrerio.Busi.EstimateData;

  public interface IQuickEntryRowBase : INotifyPropertyChanged {

    LineItemData LineItemData { get; }
    TransferItemDoc TransferItemDoc { get; }

    EDPL EstDataPriceList { get; }
    EstData EstData { get; }

    bool ShowItemPropertiesBtn { get; }

    void SaveItem();


  }
}
