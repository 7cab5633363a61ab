/*
 * A description-only entry stored under the DESC tag, used as the element type of both
 * LangReplDescsDoc and LangReplMiscStrsDoc. Reading origDesc and desc comes from
 * LangReplDescOnlyDoc.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public class LangReplDescDoc : LangReplDescOnlyDoc
    {
        private static readonly XMLTag TAG_NAME    = XMLTagStrings.GetTag("DESC");
        private static readonly XMLTag ATTR_DESC_REV_OBSOLETE = XMLTagStrings.GetTag("revObs");

        public LangReplDescDoc()
        : base (TAG_NAME) { }
    }
}
