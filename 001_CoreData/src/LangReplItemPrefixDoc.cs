/*
 * A description-only entry stored under the ITEM_PREFIX tag, serving as the element type of
 * LangReplItemPrefixesDoc.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public class LangReplItemPrefixDoc : LangReplDescOnlyDoc
    {
        private static readonly XMLTag TAG_NAME    = XMLTagStrings.GetTag("ITEM_PREFIX");

        public LangReplItemPrefixDoc()
        : base (TAG_NAME) { }
    }
}
