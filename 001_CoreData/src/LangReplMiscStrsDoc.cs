/*
 * Container under the MISC_STRS tag whose children are DESC entries, the same LangReplDescDoc type
 * that LangReplDescsDoc holds. BuildHashTables maps their origDesc to desc.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public class LangReplMiscStrsDoc : LangReplDescOnlyContainer<LangReplMiscStrsDoc, LangReplDescDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("MISC_STRS");

        public LangReplMiscStrsDoc ([NotNull] XactDoc parent)
        : base (parent, TAG_NAME) {}
    }
}
