/*
 * A code-and-description entry stored under the JobInfo tag instead of the default CODE_DESC,
 * serving as the element type of LangReplJobInfosDoc.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public class LangReplJobInfoDoc : LangReplCodeAndDescDoc
    {
        private static readonly XMLTag TAG_NAME    = XMLTagStrings.GetTag("JobInfo");

        public LangReplJobInfoDoc()
        : base (TAG_NAME) { }
    }
}
