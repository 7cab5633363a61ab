/*
 * Container for PHASE entries under the PHASES tag. The inherited BuildHashTables maps origDesc to
 * desc and does not use the phase ID.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public class LangReplPhasesDoc : LangReplDescOnlyContainer<LangReplPhasesDoc, LangReplPhaseDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PHASES");

        public LangReplPhasesDoc ([NotNull] XactDoc parent)
        : base (parent, TAG_NAME) { }
    }
}
