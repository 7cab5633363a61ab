/*
 * Represents one added line in a contents comparison as an element under the ADD tag, keeping a
 * line number and a description that the properties read and write directly as the lineNum and
 * desc values of that element.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ProjDoc.ContentsComparison
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class AddDoc : XactDocContained
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ADD");
        internal static readonly XMLTag TAG_LINE_NUMBER = XMLTagStrings.GetTag("lineNum");
        internal static readonly XMLTag TAG_DESCRIPTION = XMLTagStrings.GetTag("desc");

        public AddDoc() : base(TAG_NAME) { }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public int LineNumber
        {
            get { return ReadInt(TAG_LINE_NUMBER); }
            set { Write(TAG_LINE_NUMBER, value); }
        }

        public string Description
        {
            get { return ReadString(TAG_DESCRIPTION); }
            set { Write(TAG_DESCRIPTION, value); }
        }
    }
}
