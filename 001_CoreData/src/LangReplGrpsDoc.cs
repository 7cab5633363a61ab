/*
 * Container for GRP entries under the GRPS tag. The inherited BuildHashTables maps each entry's
 * origDesc to its desc.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public class LangReplGrpsDoc : LangReplDescOnlyContainer<LangReplGrpsDoc, LangReplGrpDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("GRPS");

        public LangReplGrpsDoc ([NotNull] XactDoc parent)
        : base (parent, TAG_NAME) {}
    }
}
