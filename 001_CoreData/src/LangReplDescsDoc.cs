/*
 * Container for DESC entries under the DESCS tag, building an origDesc to desc string table
 * through the inherited BuildHashTables.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public class LangReplDescsDoc : LangReplDescOnlyContainer<LangReplDescsDoc, LangReplDescDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DESCS");

        public LangReplDescsDoc ([NotNull] XactDoc parent)
        : base (parent, TAG_NAME) {}
    }
}
