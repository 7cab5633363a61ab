/*
 * Bundles the values passed when opening an admin object, substituting an empty XnetConnectResults
 * when none is supplied.
 */
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.UI.DataTransfer {
    public class AdminObjParams {
      public readonly IXm8State Xm8State;
      public readonly EstimateDoc EstDoc;
      public readonly bool Connect;
      public readonly bool OpenAfter;
      public readonly XnetConnectResults XnetConnectResults;

      public AdminObjParams( IXm8State xm8State, EstimateDoc estDoc, bool connect, bool openAfter, XnetConnectResults xnetConnectResults ) {
         Xm8State = xm8State;
         EstDoc = estDoc;
         Connect = connect;
         OpenAfter = openAfter;
         // Null coalescing guarantees readers of XnetConnectResults never see null.
         XnetConnectResults = xnetConnectResults ?? new XnetConnectResults();
      }
   }
}
