/*
 * A description-only entry stored under the COVERAGE tag. Its parameterless constructor lets
 * LangReplCoveragesDoc use it as its element type.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public class LangReplCoverageDoc : LangReplDescOnlyDoc
    {
        private static readonly XMLTag TAG_NAME    = XMLTagStrings.GetTag("COVERAGE");

        public LangReplCoverageDoc()
        : base (TAG_NAME) { }
    }
}
