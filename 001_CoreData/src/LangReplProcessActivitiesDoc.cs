/*
 * Container for PROCESS_ACTIVITY entries under the PROCESS_ACTIVITIES tag. It derives straight
 * from XactDocContainer, so it gets no EleTag override or BuildHashTables from the LangRepl bases.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplProcessActivitiesDoc : XactDocContainer<LangReplProcessActivityDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PROCESS_ACTIVITIES");

        public LangReplProcessActivitiesDoc ([NotNull] XactDoc parent)
        : base (parent, TAG_NAME) { }
    }
}
