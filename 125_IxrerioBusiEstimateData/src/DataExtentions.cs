/*
 * Reads the price-list order document from global data and passes it to onComplete. When no bytes
 * arrive, the callback gets a newly constructed, unloaded document instead of null.
 */
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.Busi.EstimateData
{
    public static class DataExtentions
    {
        public static void GetPLOrderDoc(this IGlobalData globalData, System.Action<PLOrderDoc> onComplete)
        {
            globalData.GetAsync(GlobalDataType.PriceListOrderDoc, bytes =>
            {
                var doc = new PLOrderDoc();
                if (bytes != null)
                {
                    doc.Load(bytes, true);
                }
                onComplete.RunAction(doc);
            });
        }
    }
}
