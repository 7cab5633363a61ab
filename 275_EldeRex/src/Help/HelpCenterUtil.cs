/*
 * Shows and updates a determinate progress dialog for a help-file download, saves the downloaded
 * PDF and opens it in an external viewer. Progress that arrives before any dialog exists is kept
 * in a field, and UpdateProgressDialogIfNeeded later creates the dialog and applies that value.
 * HelpDownloaded overwrites the local copy only when the response carries bytes, and in either
 * case launches a view intent for the file at that path. If no installed app can open it, a Yes/No
 * dialog offers to fetch a viewer through HandleDownloadPdfViewer. Every dialog is shown through
 * the fragment manager passed to the constructor, under a fixed tag.
 */
using System;
using Android.OS;
using Android.Content;
using Android.Net;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Widget;
using Shared.Res;
using EldeRex.AndroidShared.Dialogs;
using Ixrerio.Data.NetworkingModels;
using Shared.Networking.Errors;
using System.IO;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Help.ViewModels;

namespace EldeRex.Help
{
    public class HelpCenterUtil
    {
        private const string DownloadProgressDialogTag = "DownloadProgressDialog";
        private const string NoPDFViewerDialogTag = "NoPdfViewerDialog";
        private const string NetworkErrorDialogTag = "NetworkErrorDialog";

        private readonly FragmentManager _fragmentManager;
        private readonly FragmentActivity _activity;

        /// <summary>
        /// Holds the most recently created dialog and stays null until the first one is made;
        /// dismissing it does not reset this field.
        /// </summary>
        private XactProgressDialogFragment _downloadProgressDialog;
        /// <summary>
        /// Progress fraction held while no dialog exists; 0 means nothing is pending.
        /// </summary>
        private float _progressPercentage;

        public HelpCenterUtil(FragmentManager fragmentManager, FragmentActivity activity)
        {
            _fragmentManager = fragmentManager;
            _activity = activity;
        }

        /// <summary>
        /// True creates a new cancelable dialog starting at 0 and shows it; false dismisses the
        /// last dialog created, if there is one.
        /// </summary>
        public void MakeOrDismissDownloadProgressDialog(bool makeDownloadProgressDialog)
        {
            if (makeDownloadProgressDialog)
            {
                var dialog = XactProgressDialogFragment.Create(XactProgressDialogFragment.ProgressStyle.DeterminateBar,
                    RS.CHECKING_UPDATED_HELP, 0, false);
                dialog.Cancelable = true;
                _downloadProgressDialog = dialog;
                dialog.Show(_fragmentManager, DownloadProgressDialogTag);
            }
            else
                _downloadProgressDialog?.Dismiss();
        }

        /// <summary>
        /// Allowing state loss lets the dismissal run even after the activity has saved its state;
        /// false leaves the dialog as it is.
        /// </summary>
        public void DismissAllowingStateLoss(bool requestingDownloadHelpDoc)
        {
            if (requestingDownloadHelpDoc)
                _downloadProgressDialog?.DismissAllowingStateLoss();
        }

        /// <summary>
        /// Applies held progress, e.g. 0.3 stored while no dialog existed: a dialog is created, set
        /// to 30, and the held value goes back to 0.
        /// </summary>
        public void UpdateProgressDialogIfNeeded()
        {
            if (_progressPercentage > 0)
            {
                if (_downloadProgressDialog == null)
                    MakeOrDismissDownloadProgressDialog(true);

                ProgressHandler(_progressPercentage);
                _progressPercentage = 0f;
            }
        }

        public void ProgressHandler(float percentage)
        {
            // NaN is dropped so it never reaches the integer cast below.
            if (float.IsNaN(percentage))
                return;

            // The incoming value is a fraction scaled to 0–100, e.g. 0.42 becomes 42; with no
            // dialog the raw fraction is held for UpdateProgressDialogIfNeeded.
            if (_downloadProgressDialog != null)
                _downloadProgressDialog.Progress = (int)(percentage * 100);
            else
                _progressPercentage = percentage;
        }

        public void HelpDownloaded(HelpFileResponse response, HelpFileDocs helpType)
        {
            var helpCenterViewModel = _activity.GetViewModel<HelpCenterViewModel>();
            var pdfPath = helpCenterViewModel.GetHelpFilePath(helpType);

            // When the bytes are null the existing file is left in place, and the copy already
            // saved at the same path is the one opened below.
            if (response.HelpFileBytes != null)
            {
                if(File.Exists(pdfPath))
                    File.Delete(pdfPath);

                File.WriteAllBytes(pdfPath, response.HelpFileBytes);
                _downloadProgressDialog?.Dismiss();
            }
            
            var file = new Java.IO.File(pdfPath);
            // The viewer gets a content URI from the app's file provider instead of a raw path,
            // and GrantReadUriPermission on the intent lets it read that URI.
            Android.Net.Uri fileUri = FileProvider.GetUriForFile(_activity, "com.fendanex.jalterel.fileprovider", file);

            var newIntent = new Intent(Intent.ActionView);
            newIntent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.GrantReadUriPermission);
            newIntent.SetDataAndType(fileUri, "application/pdf");

            try
            {
                _activity.StartActivity(newIntent);
            }
            catch (ActivityNotFoundException)
            {
                // Reached when no activity handles the PDF intent; the Yes button leads to
                // HandleDownloadPdfViewer.
                var dlg = XactMessageDialogFragment.CreateDismissing(null, RS.PDF_VIEWER_NOT_FOUND, RS.BTN_YES, RS.BTN_NO, null, null, true);
                dlg.OnPositiveButton = (bundle) => HandleDownloadPdfViewer();
                // Showing is posted to the UI thread because this method is called from a LiveData
                // observer.
                _activity.RunOnUiThread(() => dlg.Show(_fragmentManager, NoPDFViewerDialogTag));
            }
            catch (Exception)
            {
                // other exceptions can be thrown.  We are exception(ity) safe here.
                _activity.RunOnUiThread(() => UiDisplayUtil.MakeCenteredToast(_activity, RS.ERROR_HELP, ToastLength.Short).Show());
            }
        }

        public void ShowNetworkTaskExceptionErrorDialog(NetworkTaskException networkTaskException)
        {
            // A null exception shows nothing; otherwise its message becomes the body of an error
            // dialog with a single OK button.
            if (networkTaskException != null)
            {
                XactMessageDialogFragment
                    .CreateDismissing(RS.NETWORK_COMM_ERROR, networkTaskException.Message, RS.OK, null, null, null, true)
                    .Show(_fragmentManager, NetworkErrorDialogTag);
            }
        }

        private void HandleDownloadPdfViewer()
        {
            var marketUri = Android.Net.Uri.Parse("market://details?id=com.adobe.reader");
            var linkIntent = new Intent(Intent.ActionView, marketUri);

            // The store app's market scheme is tried first; when no activity resolves it, the same
            // listing is opened as a web link instead.
            if (_activity.PackageManager.QueryIntentActivities(linkIntent, Android.Content.PM.PackageInfoFlags.MatchDefaultOnly).Count == 0)
            {
                marketUri = Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=com.adobe.reader");
                linkIntent = new Intent(Intent.ActionView, marketUri);
                _activity.StartActivity(linkIntent);
            }
            else
                _activity.StartActivity(linkIntent);
        }
    }
}
