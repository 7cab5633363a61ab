/*
 * Describes one imported input file in the results: its path and the version read from it as
 * attributes, plus two lazily built children, the report values and the list of test results from
 * each run. ToCSV writes one row in the order GetCSVHeader names the columns: file name,
 * timestamp, version, report values, then every stored result appended on the same row. The
 * timestamp column comes from RoofImportTests.NowDate, the current run's start, not from anything
 * stored in the entry.
 */
using System;
using System.Text;
using Sketch.Sys;
using System.Windows.Forms;
using Core.Sys;

namespace Sketch.UI 
{
    public class RoofImportResultsFileDoc : XactDocContained
    {
        internal static readonly XMLTag TAG_ID = Core.Sys.XMLTagStrings.GetTag("FILE"); 
        internal static readonly XMLTag TAG_FILE_NAME_ATTR = Core.Sys.XMLTagStrings.GetTag("fileName"); 
        internal static readonly XMLTag TAG_VERSION_ATTR = Core.Sys.XMLTagStrings.GetTag("version"); 
        private RoofImportResultsFileResultsDoc _fileResults; 
        private RoofImportResultReportVars _reportVars; 

        public RoofImportResultsFileDoc()
            : base(TAG_ID)
        {

        }
        /// <summary>
        /// zero or more test results for this file
        /// </summary>
        public RoofImportResultsFileResultsDoc FileResults
        {
            get
            {
                if (_fileResults == null)
                    _fileResults = new RoofImportResultsFileResultsDoc(this);
                return _fileResults;
            }
            // Copies the given results into the existing container instead of swapping the object.
            set { FileResults.Assign(value); }
        }

        public RoofImportResultReportVars ReportVars
        {
            get
            {
                if (_reportVars == null)
                    _reportVars = new RoofImportResultReportVars(this);
                return _reportVars;
            }
            set { ReportVars.Assign(value);  }
        }
        /// <summary>
        /// Drops both cached children so their getters rebuild them on next access.
        /// </summary>
        protected override void DestroySubElements()
        {
            _fileResults = null;
            _reportVars = null; 
        }

        /// <summary>
        /// Holds the full path; FindFile matches entries on it, ignoring case.
        /// </summary>
        public string FileName
        {
            get { return ReadString(TAG_FILE_NAME_ATTR); }
            set { Write(TAG_FILE_NAME_ATTR, value); }
        }

        /// <summary>
        /// Overwritten each time the file is processed, so it shows the version from the latest
        /// run.
        /// </summary>
        public string Version
        {
            get { return ReadString(TAG_VERSION_ATTR); }
            set { Write(TAG_VERSION_ATTR, value); }
        }

        public void ToCSV(StringBuilder output)
        {
            output.Append(FileName + ",");
            // Every row of one export carries the same value; NowDate is null until a run is set
            // up, and concatenating null leaves this column empty.
            output.Append(RoofImportTests.NowDate + ",");
            output.Append(Version + ","); 
            ReportVars.ToCSV(output);
            FileResults.ToCSV(output);
        }

        public static void GetCSVHeader(StringBuilder header)
        {
            header.Append("FileName,");
            header.Append("Timestamp,");
            header.Append("Version,"); 
            RoofImportResultReportVars.GetCSVHeader(header);
            RoofImportResultsFileResultsDoc.GetCSVHeader(header);
        }
    }
}
