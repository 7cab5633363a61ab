/*
 * Opens a local PDF file in an external viewer by turning the path into a FileProvider content URI
 * and sending a view intent that grants the viewer read access. If no activity can handle the
 * intent, a yes/no dialog offers to get a viewer. Choosing yes opens that viewer's store listing,
 * through a store app when one can take the market: link and through the web page otherwise. Any
 * other launch failure shows a short centered toast.
 */
namespace EldeRex.AndroidShared.Utilities
{
    using System;
    using Android.Content;
    using Android.Content.PM;
    using Android.Net;
    using Android.Support.V4.App;
    using Android.Support.V4.Content;
    using Android.Support.V7.App;
    using Android.Widget;
    using Dialogs;
    using Java.IO;
    using Shared.Res;

    public class PDFLauncher
    {
        private const string ViewerNotFoundDialogTag = "ViewerNotFoundDialog";

        /// <summary>
        /// Used to start activities and host the dialog. The context passed to Open is used only to
        /// build the content URI.
        /// </summary>
        private readonly AppCompatActivity _activity;

        private PDFLauncher()
        {
        }

        public PDFLauncher(AppCompatActivity activity)
        {
            _activity = activity;
        }

        public void Open(string filePath, Context context)
        {
            var file = new File(filePath);
            // GetUriForFile throws when the file lies outside the provider's configured paths.
            // This call comes before the try block, so that exception reaches the caller rather
            // than the toast.
            var uri = FileProvider.GetUriForFile(context, "com.fendanex.jalterel.fileprovider", file);
            var intent = new Intent(Intent.ActionView);
            // Without GrantReadUriPermission the receiving viewer could not open the content URI.
            intent.SetFlags(ActivityFlags.GrantReadUriPermission | ActivityFlags.ClearTop);
            intent.SetDataAndType(uri, "application/pdf");

            try
            {
                _activity.StartActivity(intent);
            }
            catch (ActivityNotFoundException)
            {
                ShowViewerNotFoundDialog(_activity.SupportFragmentManager);
            }
            catch (Exception)
            {
                UiDisplayUtil.MakeCenteredToast(_activity, RS.ERROR_HELP, ToastLength.Short).Show();
            }
        }

        private void ShowViewerNotFoundDialog(FragmentManager fm)
        {
            var dialog = XactMessageDialogFragment.CreateDismissing(null, RS.PDF_VIEWER_NOT_FOUND, RS.BTN_YES, RS.BTN_NO);
            dialog.OnPositiveButton = _ =>
            {
                HandleDownloadPdfViewer();
            };
            dialog.Show(fm, ViewerNotFoundDialogTag);
        }

        private void HandleDownloadPdfViewer()
        {
            var browseApp = new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=com.adobe.reader"));
            var marketApp = new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=com.adobe.reader"));

            // MatchDefaultOnly counts only activities that StartActivity could actually resolve. A
            // count of zero means no store app handles the market: link, so the web URL is used
            // instead.
            var info = _activity.PackageManager.QueryIntentActivities(marketApp, PackageInfoFlags.MatchDefaultOnly);
            if (info.Count == 0)
            {
                _activity.StartActivity(browseApp);
            }
            else
            {
                _activity.StartActivity(marketApp);
            }
        }
    }
}
