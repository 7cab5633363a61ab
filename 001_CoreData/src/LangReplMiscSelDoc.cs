/*
 * A description-only entry stored under the MISC_SEL tag, serving as the element type of
 * LangReplMiscSelsDoc.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public class LangReplMiscSelDoc : LangReplDescOnlyDoc
    {
        private static readonly XMLTag TAG_NAME    = XMLTagStrings.GetTag("MISC_SEL");

        public LangReplMiscSelDoc()
        : base (TAG_NAME) { }
    }
}
