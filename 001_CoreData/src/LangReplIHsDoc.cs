/*
 * Container for IH entries under the IHS tag. The inherited BuildHashTables maps each entry's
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
    public class LangReplIHsDoc : LangReplDescOnlyContainer<LangReplIHsDoc, LangReplIHDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IHS");

        public LangReplIHsDoc ([NotNull] XactDoc parent)
        : base (parent, TAG_NAME) {}

    }
}
