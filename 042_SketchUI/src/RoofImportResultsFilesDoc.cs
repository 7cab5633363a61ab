/*
 * Container of per-file result entries, with lookup by path and CSV export. ToCSV optionally
 * writes the header line, then one newline-terminated row per entry.
 */
using System;
using System.Text;
using Core.Sys;

namespace Sketch.UI 
{
    public class RoofImportResultsFilesDoc : XactDocContainer<RoofImportResultsFileDoc>
    {
        internal static readonly XMLTag TAG_ID = Core.Sys.XMLTagStrings.GetTag("FILES"); 

        public RoofImportResultsFilesDoc()
            : base(TAG_ID) { }
        public RoofImportResultsFilesDoc(RoofImportResultsFilesDoc peer)
            : base(peer) { }

        public RoofImportResultsFilesDoc(XactDoc parent)
            : base(parent, TAG_ID) { }

        /// <summary>
        /// Linear scan from the first entry, comparing paths ignoring case under the current
        /// culture. Returns the first match, or null when nothing matches or the container is
        /// empty.
        /// </summary>
        public RoofImportResultsFileDoc FindFile(string fileName)
        {
            RoofImportResultsFileDoc doc = null;
            if (GetFirst(ref doc))
            {
                do
                {
                    if (doc.FileName.Equals(fileName, StringComparison.CurrentCultureIgnoreCase))
                        return doc;
                } 
                while (GetNext(ref doc));
            }
            return null; 
        }

        public void ToCSV(StringBuilder output, bool header)
        {
            // With header false the output holds only data rows, as used for the database import
            // file.
            if (header)
            {
                RoofImportResultsFileDoc.GetCSVHeader(output);
                output.Append("\n");
            }
            foreach (RoofImportResultsFileDoc fileDoc in this)
            {
                fileDoc.ToCSV(output);
                output.Append("\n"); 
            }
        }

    }
}
