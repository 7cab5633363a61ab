/*
 * Runs a repricing pass over one estimate behind a modal progress dialog. LaunchSingleEstReprice
 * creates the Progress form, attaches StartSingle to its RepriceStart event and shows it modally.
 * When that event fires, StartSingle runs a RepriceProcess whose events drive the dialog: the item
 * total, a decision per item, a tick per repriced item and closing at the end. After a successful
 * run a summary dialog is shown and the item count is stored for the launcher to return.
 */
using System;
using System.Windows.Forms;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.ProjReprice;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.EWD;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.Busi;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.EWD
{
    public class Reprice :IDisposable
    {
        private readonly RepriceParams _rprParams;
        private Progress _prog;
        private readonly EDPL _edpl;
        /// <summary>
        /// Item count of the last successful run's reprice document; it stays 0 on a fresh instance
        /// if the run fails.
        /// </summary>
        private int _count;

        public Reprice(EDPL edpl, RepriceParams rprParams)
        {
            _edpl = edpl;
            _rprParams = rprParams;
        }
        #region LaunchRepriceSingleEstimate

        public int LaunchSingleEstReprice(IWin32Window parent)
        {
            _prog = new Progress();
            using (_prog)
            {
                _prog.Initialize(_rprParams.Xm8State);
                // shrink the Progress Form if we don't need to prompt
                if ( !_rprParams.PausePriceDiffers && !_rprParams.PauseNotExist && !_rprParams.PauseDescDiffers )
                {
                    _prog.Shrink();
                }
                _prog.RepriceStart += StartSingle;
                _prog.ShowDialog(parent);
                // ShowDialog returns only after the form closes, so _count already holds whatever
                // StartSingle set.
                return _count;
            }
        }

        private void StartSingle()
        {
            RepriceProcess p = new RepriceProcess(_rprParams);
            p.NumberOfItemsToProcessCalculated += NumItemsToProcessCalculated_Event;
            p.ItemBeingProcessed += ItemProcess_Event;
            p.ProcessFinished += ProcessFinished_Event;
            p.ItemBeingRepriced += ItemBeingRepriced_Event;
            string reason;
            if (p.Go(out reason))
            {
                RepriceProjDoc repriceDoc = p.RepriceProjDoc;
                // show the summary form
                RepriceSummaryModel smodel = new RepriceSummaryModel(_edpl.ED, repriceDoc);
                var spres = new RepriceSummaryPresenter(smodel);
                var sum = new RepriceSummaryView();

                sum.ShowDialog(spres);
                // Set only after the summary dialog closes; when Go returns false, _count is left
                // unchanged.
                _count = repriceDoc.Items.Count;
            }
        }

        private void NumItemsToProcessCalculated_Event(int n)
        {
            _prog.SetNumItemsToProcess(n);
            string plc = _rprParams.PLCode;
            // A null or empty PLCode falls back to the estimate's own price list for the title.
            if ( string.IsNullOrEmpty(plc) )
            {
                plc = _rprParams.EdPL.ED.Prm.PriceList;
            }
            _prog.Text = RS.REPRICE_PROG_TITLE(plc);
        }

        /// <summary>
        /// The return value tells the process whether to reprice this item; setting abort stops the
        /// whole run. Pause blocks until a button is clicked: Abort stops, Reprice approves, any
        /// other button skips. AutoReprice approves without prompting, and every other action
        /// skips.
        /// </summary>
        private bool ItemProcess_Event(SumItemDoc sumItem, TransferItemDoc estTrItem, TransferItemDoc plTrItem, 
            RepriceReason reason, RepriceAction action, out bool abort)
        {
            abort = false;
            _prog.FillInfo(_edpl, sumItem.ID, _rprParams, estTrItem, plTrItem, reason, action);
            if ( action == RepriceAction.Pause )
            {
                _prog.WaitForButton();
                if ( _prog.AbortClicked )      // Abort RepriceItems process 
                {
                    abort = true;
                    return false;
                }
                if ( _prog.RepriceClicked )     // Reprice item
                {
                    // Copies from the dialog's TargetTrItem into plTrItem before approving, so the
                    // process reprices with the item the dialog holds.
                    plTrItem.CloneReferenceFrom(_prog.TargetTrItem);
                    return true;
                }
                return false;
            }
            if ( action == RepriceAction.AutoReprice ) 
            {
                return true;
            }
            return false;
        }

        private void ItemBeingRepriced_Event()
        {
            _prog.ItemRepriced();
        }

        private void ProcessFinished_Event()
        {
            _prog.Hide();
            // Closing the modal form ends the ShowDialog call in LaunchSingleEstReprice.
            _prog.Close();
        }


        #endregion

        #region Dispose Pattern
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if ( disposing )
            {
                // Setting _prog to null afterwards makes a second Dispose call skip it.
                if ( _prog != null )
                {
                    _prog.Dispose();
                    _prog = null;
                }
            }
        }



        #endregion
    }
}
