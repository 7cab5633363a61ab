/*
 * Container for ITEM entries under the ITEMS tag. It derives from LangReplContainer directly, so
 * unlike the description and code containers it offers no BuildHashTables.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public class LangReplItemsDoc : LangReplContainer<LangReplItemsDoc, LangReplItemDoc>
    {
        private static readonly XMLTag TAG_NAME     = XMLTagStrings.GetTag("ITEMS");
        private static readonly XMLTag ATTR_MISC_SEL    = XMLTagStrings.GetTag("miscSel");

        public LangReplItemsDoc ([NotNull] XactDoc parent)
        : base (parent, TAG_NAME) {}
    }
}
