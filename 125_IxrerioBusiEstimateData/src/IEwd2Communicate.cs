/*
 * Lets estimate code ask for the current price list, fill a transfer category document by code,
 * and test or refresh the item view filter.
 */
namespace Ixrerio.Busi.EstimateData
{
    public interface IEwd2Communicate
    {

        Sketch.Interface.IPriceList GetCurrentPriceList();

        Sketch.Interface.IPriceList GetCurrentPriceList(bool loadSharedDefault);

        bool GetTransferCatDoc(string catCode, Ixrerio.Busi.Transfer.TransferCategoryDoc trCatDoc);

        bool IsItemInViewFilter(Ixrerio.Busi.Transfer.TransferItemDoc trItem);

        void RefreshViewFilter();
    }
}
