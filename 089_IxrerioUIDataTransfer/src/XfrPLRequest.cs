namespace Ixrerio.UI.DataTransfer
{
    using System.Windows.Forms;

    using System.Threading;

    using Core.Sys;
    using Core.UI;

    using Ixrerio.Busi.DataTransfer;

    using System.Collections.Generic;

    using DF = Ixrerio.Data.Res.RS;
    using IT = Ixrerio.Interface.ITables;

    /// <summary>
    /// Drives downloading and accepting price lists, reporting the outcome to the user through
    /// message boxes.
    /// </summary>
    public class XfrPLRequest
    {
        #region Methods (1)

        // Internal Methods (1) 

        /// <summary>
        /// Downloads all price lists with matching file stamps.
        /// </summary>
        /// <param name="stamps">A list of file stamps.</param>
        /// <param name="xm8State">An initialized object implementing the ixrerio state interface.</param>
        /// <param name="owner">An owner to be used in displaying messages and dialogs.</param>
        /// <param name="xfrDelegates">An instance of the delegates to be used during the operation.</param>
        internal static void DownloadPriceLists(List<string> stamps, IT.IXm8State xm8State, IWin32Window owner, XfrDelegates xfrDelegates)
        {
            // The download runs before any progress dialog opens, so an empty result needs no
            // progress teardown.
            var smartObjectLists = XfrEngine.AutoDownload(stamps, xm8State, owner, xfrDelegates);

            // If nothing was received, the user is informed and nothing is accepted.
            if (smartObjectLists.Received.Count == 0)
            {
                MessageBoxOld.Info(owner, DF.PLS_NOT_DOWNLOADED);
                return;
            }

            // Without delegates there is no progress dialog, and a null dialog is passed on to the
            // accept step.
            var progressDialog = xfrDelegates == null ? null : xfrDelegates.DynamicProgressDelegates.OnOpenDynamicProgress();

            try
            {
                System.Collections.ObjectModel.ObservableCollection<string> smartObjectsNeeded;

                // The completion message appears only when the accept step reports success. The
                // list of needed smart objects is not used here.
                if (XfrEngine.AcceptSmartObjects(smartObjectLists.Received, xm8State, progressDialog, owner, xfrDelegates, out smartObjectsNeeded))
                {
                    MessageBoxOld.Info(owner, DF.OPERATION_COMPLETED);
                }
            }
            finally
            {
                // The progress dialog is closed even when accepting throws, but only when
                // delegates exist to close it.
                if (xfrDelegates != null)
                {
                    // Yields the rest of the time slice before closing the progress dialog.
                    Thread.Sleep(0);
                    xfrDelegates.DynamicProgressDelegates.OnCloseDynamicProgress(progressDialog);
                }
            }
        }

        #endregion Methods 
    }
}
