/*
 * Defines the REPORTS_ENTRY history element on top of the general history entry base. It holds a
 * cached ReportsDoc reference that is reset when its sub-elements are destroyed.
 */
#region Using

using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Core.Data;

#endregion

namespace Core.Data.SollaTro {
   public class ReportsHistoryEntryDoc : BaseHistoryEntryDoc {
      private ReportsDoc _reports = null;
      private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "REPORTS_ENTRY" );
      /// <summary>
      /// Like the element tag, this VISITED tag is looked up once when the type is initialized.
      /// </summary>
      private static readonly XMLTag VISITED = XMLTagStrings.GetTag( "VISITED" );

      public ReportsHistoryEntryDoc()
         : base( TAG_NAME ) {
      }

      protected override XMLTag EleTag {
         get { return TAG_NAME; }
      }

      /// <summary>
      /// The base teardown runs before the reports field is cleared, so the field is reset together
      /// with the destroyed children.
      /// </summary>
      protected override void DestroySubElements() {
         base.DestroySubElements();
         _reports = null;
      }
   }
}
