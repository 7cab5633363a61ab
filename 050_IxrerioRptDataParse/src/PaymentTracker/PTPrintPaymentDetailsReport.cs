/*
 * Wraps PTPrintWorksheetReport to produce the payment-details worksheet. The constructor builds
 * the worksheet from doc.Worksheet using the caller's note setting. GetSection copies the current
 * options onto it before asking for its section. When line item notes are shown, table lines are
 * turned off and full-length header descriptions are turned on.
 */
using Ixrerio.Busi.PL;
using Core.Rpt.Data;

namespace Ixrerio.Rpt.DataParse.PaymentTracker
{
   internal class PTPrintPaymentDetailsReport
    
    {
        #region Fields (2) 

        private readonly PTPrintWorksheetReport _wksheet;

        /// <summary>
        /// Defaults to true. It reaches the worksheet only when GetSection runs, so it must be set
        /// before that call.
        /// </summary>
        private bool _printRCBenefitsLabels =true;
        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// Report for the worksheet print
        /// </summary>

        internal PTPrintPaymentDetailsReport(PTReportPaymentData doc, Section baseSection, bool isBraveBex, bool showLineItemNotes,
                                        bool receiptARCIncludesAllACV,
										bool ptBenefitsWithinCoverage)
        {
            // Set first because the next line passes it to the worksheet constructor; GetSection
            // reads it again later.
            ShowLineItemNotes = showLineItemNotes;
            _wksheet = new PTPrintWorksheetReport(doc.Worksheet, baseSection, false, false, false, ShowLineItemNotes, false, isBraveBex, receiptARCIncludesAllACV, ptBenefitsWithinCoverage);
        }

        #endregion Constructors 

        #region Properties (1) 

        /// <summary>
        /// true to display the benefits to print on the RC line item notes line
        /// </summary>
        internal bool PrintRCBenefitsLabels
        {
            set { _printRCBenefitsLabels = value; }
            get { return _printRCBenefitsLabels; }

        }
        private bool ShowLineItemNotes { get; set; }
        #endregion Properties 

        #region Methods (1) 

        // Internal Methods (1) 

        internal Section GetSection()
        {
            // Options are copied onto the worksheet on every call, so a PrintRCBenefitsLabels
            // change made after construction still takes effect.
            _wksheet.PrintRCBenefitsLabels = _printRCBenefitsLabels;
            _wksheet.ShowLines = !ShowLineItemNotes;
            _wksheet.FullLengthHeaderDescription = ShowLineItemNotes ;
           
            Section worksheetSec = _wksheet.GetSection();
            return worksheetSec;
        }

        #endregion Methods 
    }
}
