/*
 * Container for ITEM_PREFIX entries under the ITEM_PREFIXES tag. The inherited BuildHashTables
 * maps each entry's origDesc to its desc.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public class LangReplItemPrefixesDoc : LangReplDescOnlyContainer<LangReplItemPrefixesDoc, LangReplItemPrefixDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEM_PREFIXES");

        public LangReplItemPrefixesDoc ([NotNull] XactDoc parent)
        : base (parent, TAG_NAME) {}
    }
}
