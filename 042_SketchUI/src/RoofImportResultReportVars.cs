/*
 * Stores the roof measurements taken from an import report (rake, eave, step flashing and
 * parapets) plus a flag for conflicting readings, as attributes of one XML element built on
 * TotalVars, which carries the remaining totals. Each property reads and writes its attribute
 * through the base accessors, so there are no backing fields. ToCSV writes the flag, then the four
 * values here, then the base columns, in the same order GetCSVHeader names them, so the two must
 * change together.
 */
using System.Text;
using Sketch.Busi.RoofImport;
using Core.Sys;

namespace Sketch.UI 
{
    public class RoofImportResultReportVars : TotalVars
    {
        /// <summary>
        /// Element name under which these values are stored when built new or under a parent
        /// document.
        /// </summary>
        internal static readonly XMLTag TAG_ID = Core.Sys.XMLTagStrings.GetTag("REPORT_VARS"); 
        internal static readonly XMLTag TAG_RAKE_ATTR = Core.Sys.XMLTagStrings.GetTag("rake"); 
        internal static readonly XMLTag TAG_EAVE_ATTR = Core.Sys.XMLTagStrings.GetTag("eave"); 
        internal static readonly XMLTag TAG_STEP_FLASH_ATTR = Core.Sys.XMLTagStrings.GetTag("stepFlash"); 
        /// <summary>
        /// Despite its name, this tag maps the parapets attribute that Parapets reads and writes.
        /// </summary>
        internal static readonly XMLTag TAG_STEP_PARAPETS = Core.Sys.XMLTagStrings.GetTag("parapets"); 
        internal static readonly XMLTag TAG_NON_MATCHING_ATTR = Core.Sys.XMLTagStrings.GetTag("foundMultiNonMatchingVars");

        public RoofImportResultReportVars()
            : base(TAG_ID)
        {
        }
        public RoofImportResultReportVars(RoofImportResultReportVars peer)
            : base(peer) { }

        public RoofImportResultReportVars(XactDoc parent)
            : base(parent, TAG_ID) { }


        public double Rake
        {
            get { return ReadDouble(TAG_RAKE_ATTR); }
            set { Write(TAG_RAKE_ATTR, value); }
        }
        public double Eave
        {
            get { return ReadDouble(TAG_EAVE_ATTR); }
            set { Write(TAG_EAVE_ATTR, value); }
        }
        public double StepFlash
        {
            get { return ReadDouble(TAG_STEP_FLASH_ATTR); }
            set { Write(TAG_STEP_FLASH_ATTR, value); }
        }
        public double Parapets
        {
            get { return ReadDouble(TAG_STEP_PARAPETS); }
            set { Write(TAG_STEP_PARAPETS, value); }
        }

        public bool FoundMultiNonMatchingVars
        {
            get { return ReadBool(TAG_NON_MATCHING_ATTR);}
            set { Write(TAG_NON_MATCHING_ATTR, value); }
        }

        /// <summary>
        /// Assigns all values from <paramref name="vars"/> to this. 
        /// </summary>
        /// <param name="vars"></param>
        public void Set(RoofImportResultReportVars vars)
        {
            // Copies the four measurements declared in this class, then lets the base copy the
            // totals it owns.
            Rake = vars.Rake;
            Eave = vars.Eave;
            StepFlash = vars.StepFlash;
            Parapets = vars.Parapets;
            base.Set(vars); 
        }

        /// <summary>
        /// Zeroes the four measurements held here before the base clears its own totals.
        /// </summary>
        public override void Clear()
        {
            Rake = 0;
            Eave = 0; 
            StepFlash = 0;
            Parapets = 0;
            base.Clear(); 
        }

        public override void ToCSV(StringBuilder output)
        {
            // The flag column comes first, as bool text (True or False), ahead of the four values.
            output.Append(FoundMultiNonMatchingVars.ToString() + ",");

            FormatCSVVar(output, Rake);
            FormatCSVVar(output, Eave);
            FormatCSVVar(output, StepFlash);
            FormatCSVVar(output, Parapets);

            base.ToCSV(output);
        }

        /// <summary>
        /// Names the columns in the order ToCSV fills them; the base is given the prefix Report for
        /// its own column names.
        /// </summary>
        public static void GetCSVHeader(StringBuilder header)
        {
            header.Append("HadNonMatchingVar,");
            header.Append("Report Rake,");
            header.Append("Report Eave,");
            header.Append("Report StepFlash,");
            header.Append("Report Parapets,");

            TotalVars.GetCSVHeader("Report", header);
        }
    }
}
