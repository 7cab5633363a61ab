/*
 * Declares a contained element tagged cdataStringTranslation, with tag handles for an lcid
 * attribute and a value attribute. The constructor and EleTag both report the same static tag.
 */
#region Using

using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Core.Data;

#endregion

namespace Core.Data.SollaTro {
   public class StringTranslationDoc : XactDocContained {
      private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("cdataStringTranslation");
      private static readonly XMLTag ATTR_LANG = XMLTagStrings.GetTag("lcid");
      private static readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag("value");

      public StringTranslationDoc() : base(TAG_NAME) {

      }

      /// <summary>
      /// Returns the tag that was passed to the base constructor, so the element's reported tag
      /// always matches the tag it was built with.
      /// </summary>
      protected override XMLTag EleTag {
         get { return TAG_NAME; }
      }

   }
}
