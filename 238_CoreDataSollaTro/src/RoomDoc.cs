/*
 * Models a ROOM element that has name and ID attribute tags and cached references to its items and
 * images child documents. Teardown resets both child references to null after the base has
 * destroyed its sub-elements.
 */
#region Using

using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Core.Data;

#endregion

namespace Core.Data.SollaTro {
   [ClassCertified(NoMonetaryCalculations = true)]
   public class RoomDoc : XactDocContained {
      /// <summary>
      /// This tag is internal rather than private, so other types in the same assembly can use the
      /// ROOM tag directly.
      /// </summary>
      internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ROOM");
      private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
      private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("ID");

      /// <summary>
      /// Both child references start as null and are set back to null on teardown.
      /// </summary>
      private ItemsDoc _items = null;
      private ImagesDoc _images = null;

      public RoomDoc() : base(TAG_NAME) {
      }

      protected override XMLTag EleTag {
         get { return TAG_NAME; }
      }

      protected override void DestroySubElements() {
         base.DestroySubElements();
         _items = null;
         _images = null;
         _settings = null;
      }
   }
}
