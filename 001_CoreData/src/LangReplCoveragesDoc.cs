/*
 * Container for COVERAGE entries under the COVERAGES tag. The BuildHashTables inherited from
 * LangReplDescOnlyContainer turns them into an origDesc to desc string table.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public class LangReplCoveragesDoc : LangReplDescOnlyContainer<LangReplCoveragesDoc, LangReplCoverageDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COVERAGES");

        public LangReplCoveragesDoc ([NotNull] XactDoc parent)
        : base (parent, TAG_NAME) {}
    }
}
