/*
 * A description-only entry stored under the GRP tag, serving as the element type of
 * LangReplGrpsDoc.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public class LangReplGrpDoc : LangReplDescOnlyDoc
    {
        private static readonly XMLTag TAG_NAME    = XMLTagStrings.GetTag("GRP");

        public LangReplGrpDoc()
        : base (TAG_NAME) { }
    }
}
