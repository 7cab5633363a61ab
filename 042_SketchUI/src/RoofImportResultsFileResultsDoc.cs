/*
 * Container of RITestResult entries for one input file, with one added for each run that processed
 * the file. ToCSV appends each result's columns in container order with no separator between
 * results, while GetCSVHeader names the columns of a single result once.
 */
using System.Text;
using Sketch.Sys;
using System.Windows.Forms;
using Sketch.Busi.RoofImport;
using Core.Sys;

namespace Sketch.UI 
{
    public class RoofImportResultsFileResultsDoc : 
        XactDocContainer<RITestResult>
    {
        internal static readonly XMLTag TAG_ID =
            Core.Sys.XMLTagStrings.GetTag("FILE_RESULTS"); 

        public RoofImportResultsFileResultsDoc()
            : base(TAG_ID) { }
        public RoofImportResultsFileResultsDoc(RoofImportResultsFileResultsDoc peer)
            : base(peer) { }

        public RoofImportResultsFileResultsDoc(XactDoc parent)
            : base(parent, TAG_ID) { }

        public void ToCSV(StringBuilder output)
        {
            foreach (RITestResult result in this)
            {
                result.ToCSV(output); 
            }
        }

        public static void GetCSVHeader(StringBuilder header)
        {
            RITestResult.GetCSVHeader(header);
        }
    }
}
