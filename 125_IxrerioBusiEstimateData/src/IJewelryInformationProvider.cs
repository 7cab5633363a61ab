/*
 * Supplies jewelry-quote code with the estimate state it needs: the jewelry data and quote
 * documents, the root grouping ID, grouping paths and the grouping that owns a line item. It also
 * hands out the import item list and sends or saves log and admin information for a quote, with an
 * async save variant that reports through onComplete.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.EstimateData
{
  public interface IJewelryInformationProvider
  {
    JewelryDataDoc GetJewelryDataDoc();

    bool JewelryQuoteDocExists();

    IXm8State Xm8State { get; }

    int RootGrpID { get; }

    JewelryQuoteDoc JewelryQuote
    {
      get;
      set;
    }

    void SetJewelryQuoteDocToNull();

    List<OldJewelryImportItem> FillJewelryImportItemList();

    /// <summary>
    /// Both lists are passed by ref, so the implementation can fill them in place or replace the
    /// caller's instances.
    /// </summary>
    void GetGroupingPaths(int groupID, ref List<JewelryReferralResultItemComboBoxData> groupings, ref GroupMarks marks);
    
    int GetGroupingIDForItem(int lineItemID);

    /// <summary>
    /// The caller supplies sendAction, which takes eight strings, and the implementation calls it
    /// with the quote's log values.
    /// </summary>
    void SendJewelryLogInfo(JewelryQuoteDoc jrq, Action<string, string, string, string, string, string, string, string> sendAction);

    void SaveJewelryAdminInfoAsync(JewelryQuoteDoc jrqDoc, string companyName, Action onComplete);

    void SaveJewelryAdminInfo(JewelryQuoteDoc jrqDoc, string companyName);
  }
}
