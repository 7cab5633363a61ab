/*
 * Container for MISC_SEL entries under the MISC_SELS tag. The inherited BuildHashTables maps each
 * entry's origDesc to its desc.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public class LangReplMiscSelsDoc : LangReplDescOnlyContainer<LangReplMiscSelsDoc, LangReplMiscSelDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("MISC_SELS");

        public LangReplMiscSelsDoc ([NotNull] XactDoc parent)
        : base (parent, TAG_NAME) { }
    }
}
