/*
 * Prints a price-list audit report. It compares a price list with its stored original copy, or
 * with a copy of its current document when no original exists. The comparison is printed through
 * PrintLibUI.GenerateReport with the PL_AUDIT template. The instance method always previews, using
 * the state given to the constructor.
 */
using Core.Rpt.Data;
using Ixrerio.Busi;
using Ixrerio.Busi.PL;
using Ixrerio.Data.PLDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.PrintLib;
using Ixrerio.Rpt.PLAB;
using System.Windows.Forms;

namespace Ixrerio.UI.PrintLib
{
    public class PrintServices : IPrintServices 
    {
        private IXm8State _xm8State;

        public PrintServices(IXm8State xm8State)
        {
            _xm8State = xm8State;
        }

        #region IPrintServices

        public static bool DisplayPLAuditReport(PriceList pl, PrintFormat format, string fileName, IXm8State xm8State, IWin32Window owner)
        {
            if (pl == null)
            {
                return false;
            }

            PLDoc orig_plDoc = null;

            // Without a stored original, the list is compared against a copy of its own current
            // document.
            if (!pl.PLDoc.PLInfo.GetOriginalCopy(out orig_plDoc) || orig_plDoc == null)
            {
                orig_plDoc = new PLDoc(pl.PLDoc);
            }

            // Every auto-merge and update flag is turned off.
            var pcmi = new PLCompareMergeInfo()
            {
                Source = new PriceList(orig_plDoc), //Note: this is a doc class
                Target = pl, //Note: this is a busi class
                AutoMergeBurden = false,
                AutoMergeComponents = false,
                AutoMergeItems = false,
                AutoMergeSupportingEvents = false,
                MergeBurdenUpdateLaborRates = false,
                MergeComponentUpdateUnitPrices = false,
                MergeSupportingEventsUpdateUnitPrices = false
            };

            var plcompareAB = new PLCompareAB(pcmi, xm8State.Translator);
            // Called with the progress form on, the price-list flag off and a null UI culture.
            return PrintLibUI.GenerateReport(xm8State, "PL_AUDIT", plcompareAB, format,
                owner, fileName, true, false, null);
        }

        public void DisplayPLAuditReport(object parentWin, PriceList pl)
        {
            // parentWin is cast directly, so it must be an IWin32Window or null.
            PrintServices.DisplayPLAuditReport(pl, PrintFormat.Preview, string.Empty, _xm8State, (IWin32Window) parentWin);
        }
        #endregion
    }
}
