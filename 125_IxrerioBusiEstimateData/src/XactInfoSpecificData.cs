/*
 * Declares CSEDPLExchange, the price-list side's operations for estimate data: resolving default
 * item variations, inserting line items, deferred summary deletion, price-list lookups and
 * building a miscellaneous item from web data. It also declares SEND_TO_ALTABEX_STATUS, a flag set
 * that collects several conditions into one value.
 */
using System;

using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.Transfer;

using Core.Data;
using Core.Sys;
using Core.Busi.SmartObjects;
using Core.Interface.ITables;
using Core.Trail;

namespace Ixrerio.Busi.EstimateData
{
  public interface CSEDPLExchange
  {
    #region USED IN TEST ED
    bool GetDefaultVariation(TransferItemDoc trItem, int grpID, string cat, string sel, int customItemID);

    /// <summary>
    /// Same as the overload above, with an explicit action code added.
    /// </summary>
    bool GetDefaultVariation(TransferItemDoc trItem, int grpID, string cat, string sel, string act, int customItemID);

    bool GetDefVariationActIfNotLoaded(TransferItemDoc trItem, string actCode);

    /// <summary>
    /// Deferred deletion takes two calls, SUM_DeferredDelete per summary and then
    /// SUM_FinishDeferredDelete.
    /// </summary>
    void SUM_DeferredDelete(int sumID, GroupMarks groupMarks);

    void SUM_FinishDeferredDelete();

    /// <summary>
    /// The new item follows preceedingItemID; its ID comes back in newItemID, and splitID is
    /// returned alongside it.
    /// </summary>
    bool LIN_InsertItem(TransferItemDoc trItem, int preceedingItemID, out int newItemID, int grpID, int createdByID, LinInsertSource insertSource, out int splitID);

    string GetPlItemDefaultAct(string cat, string sel);

    bool ItemExistsInPl(string cat, string sel);
    #endregion

    bool PLExists();

    Sketch.Interface.IPriceList GetCurrentPriceList();


    #region USED IN TEST ED
    /// <summary>
    /// Fills trItem from the web item values passed in and reports the outcome as an ErrorStatus
    /// rather than a bool.
    /// </summary>
    ErrorStatus GetFromWebItemDataForMisc(TransferItemDoc trItem,
                                          IXm8State xm8State,
                                                 ProjectDoc proj,
                                                 int grpID,
                                                 string itemDesc,
                                                 double unitPrice,
                                                 string webURL,
                                                 SearchResultItem.SourceEnum source,
                                                 string imageURL,
                                                 string vendor,
                                                 string category,
                                                 string selector,
                                                 string note,
                                                 string manufacturer,
                                                 string model,
                                                 XWDateTime priceDate);
    #endregion
  }

  /// <summary>
  /// SUCCESS is 0 and each other member is a distinct bit from 1 to 256, so conditions combine:
  /// CREDIT_ITEM | PRICE_NOTE = 384. Test members with &amp;, because HasFlag(SUCCESS) is true for
  /// every value.
  /// </summary>
  [Flags]
  public enum SEND_TO_ALTABEX_STATUS
  {
    SUCCESS = 0,
    CONTAINS_NON_SKETCH_ROOM_WITH_ITEM = 1,
    IMAGE_TYPE_ITEM = 2,
    UNATTACHED_NOTE = 4,
    NON_STANDARD_AVAIL = 8,
    CALC_XPERT = 16,
    CONTAINS_SUB_COVERAGE = 32,
    ADDITIONAL_COVERAGE = 64,
    PRICE_NOTE = 128,
    CREDIT_ITEM = 256,
  }
}
