/*
 * Defines an XML element tagged RECEIPTS_ENTRY that extends the request/response history entry
 * base and holds a cached receipts reference, which is cleared when its sub-elements are
 * destroyed.
 */
#region Using

using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Core.Data.SollaTro;
using Core.Data;

#endregion

namespace Core.Data.SollaTro {
   [ClassCertified(NoMonetaryCalculations = true)]
   public class ReceiptsHistoryEntryDoc : BaseRequestResponseHistoryEntryDoc {
      private ReceiptsDoc _receipts = null;
      private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("RECEIPTS_ENTRY");

      /// <summary>
      /// Passes the shared static tag to the base, so every instance is built with the same tag
      /// that EleTag later reports.
      /// </summary>
      public ReceiptsHistoryEntryDoc() : base(TAG_NAME) {
      }

      protected override XMLTag EleTag {
         get { return TAG_NAME; }
      }

      /// <summary>
      /// The base teardown runs first, and the cached receipts field is then reset to null along
      /// with the sub-elements.
      /// </summary>
      protected override void DestroySubElements() {
         base.DestroySubElements();
         _receipts = null;
      }
   }
}
