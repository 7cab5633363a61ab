/*
 * Container for JobInfo entries under the JobInfos tag. The inherited BuildHashTables variants
 * turn them into code and description translation tables.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public class LangReplJobInfosDoc : LangReplCodeAndDescContainer<LangReplJobInfosDoc, LangReplJobInfoDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("JobInfos");

        public LangReplJobInfosDoc ([NotNull] XactDoc parent)
        : base (parent, TAG_NAME) { }
    }
}
