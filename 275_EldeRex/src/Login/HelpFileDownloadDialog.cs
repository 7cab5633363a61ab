/*
 * Runs a progress dialog that fetches one help document from the help API and writes it under the
 * help directory, prefixed with the culture code. It then hands the file path to the hosting
 * context when that context implements IHelpFileDownloadDialogListener. The document type travels
 * in the fragment arguments, so Create must be used to build it. A download starts only on first
 * creation; a recreated dialog dismisses itself instead. Once the download finishes or fails, the
 * dialog dismisses itself and may show an error message dialog.
 */
using Ixrerio.Data.NetworkingModels;
using Java.Lang;
using Android.Content;
using Android.OS;
using Android.Views;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Dialogs;
using Shared.Networking.Api;
using System.IO;
using Shared.Models;
using System;
using Shared.Managers;
using Shared.Networking.Errors;
using Shared.Res;

namespace EldeRex.Login
{
    public class HelpFileDownloadDialog : TransparentProgressDialog
    {
        const string HelpFileDocKey = "HelpFileDoc";
        HelpFileDocs _helpFileDoc;
        IHelpFileDownloadDialogListener _listener;

        /// <summary>
        /// The enum is stored as an int in the arguments bundle and cast back in OnCreate.
        /// </summary>
        public static HelpFileDownloadDialog Create(HelpFileDocs doc)
        {
            var fragment = new HelpFileDownloadDialog();
            var bundle = new Bundle();
            bundle.PutInt(HelpFileDocKey, (int)doc);

            fragment.Arguments = bundle;
            return fragment;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // Reads the Context property, which base.OnAttach has just set, and keeps it as
            // listener only if it implements the interface; otherwise no one is notified.
            var listener = Context as IHelpFileDownloadDialogListener;
            if(listener != null)
            {
                _listener = listener;
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // After recreation the download would not be restarted (OnCreateView only starts it on
            // a null bundle), so the dialog closes rather than spin forever.
            if (savedInstanceState != null)
            {
                Dismiss();
            }
            _helpFileDoc = (HelpFileDocs)(Arguments.GetInt(HelpFileDocKey));
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var progress = base.OnCreateView(inflater, container, savedInstanceState);
            if(savedInstanceState == null)
            {
                DownloadHelpFileAsync();
            }
            return progress;
        }

        async void DownloadHelpFileAsync()
        {
            var helpFile = GetHelpFilePath(_helpFileDoc);
            var mPrefs = Preferences.Instance;
            // With no file on disk, the stored timestamp is reset to 0 so the request does not
            // send the time of a file that no longer exists.
            if (!File.Exists(helpFile))
            {
                //delete any existing last updated timestamp
                Preferences.Instance.SetHelpFileTimestamp(_helpFileDoc, Preferences.Instance.CultureCode, 0);
            }
            try
            {
                var timestamp = mPrefs.GetHelpFileTimestamp(_helpFileDoc, mPrefs.CultureCode);
                const int version = 3;
                var result = await NetworkApi.Resolve<IHelpApi>().Execute(helpApi => helpApi.GetHelpFile(timestamp, version, (int)_helpFileDoc));
                // The await can outlive the fragment; without this check, Dismiss, View and
                // FragmentManager would be used on a detached fragment.
                if (!IsAdded)
                {
                    return;
                }
                HelpFileDownloaded(result);
            }
            catch (NetworkTaskException ex)
            {
                if (!IsAdded)
                {
                    return;
                }
                ShowMessageDialog(RS.NETWORK_COMM_ERROR, ex.Message);
                Dismiss();
            }
        }

        void HelpFileDownloaded(HelpFileResponse response)
        {
            if (response.Success)
            {
                var helpFile = GetHelpFilePath(_helpFileDoc);
                // Null bytes leave any existing file untouched, but the listener is still given
                // the path.
                if (response.HelpFileBytes != null)
                {
                    if (File.Exists(helpFile))
                        File.Delete(helpFile);
                    File.WriteAllBytes(helpFile, response.HelpFileBytes);
                }
                // notify listener that the file has been downloaded
                if(_listener != null)
                {
                    // Posting defers the callback to the UI thread's queue, after the current step
                    // finishes.
                    View.Post(() =>
                    {
                        _listener?.OnDownloadFinish(helpFile);
                    });
                }
            }
            else
            {
                this.ShowMessageDialog(RS.NETWORK_COMM_ERROR, response.Message);
            }
            Dismiss();
        }

        void ShowMessageDialog(string title, string message)
        {
            // Uses FragmentManager, so it may only run while the fragment is added.
            XactMessageDialogFragment.CreateDismissing(title, message, RS.OK).Show(FragmentManager, "HelpFileMessageDialog");
        }

        static string GetHelpFilePath(HelpFileDocs helpType)
        {
            var fileName = HelpFileModel.GetHelpFileNameByType(helpType);
            // The culture code is prepended to the file name, so culture "en" and name "guide.pdf"
            // give HelpDir/enguide.pdf.
            var helpPath = Path.Combine(Preferences.Instance.HelpDir, FactoryManager.PreferenceFactory.Create().CultureCode + fileName);
            return helpPath;
        }
    }
}
