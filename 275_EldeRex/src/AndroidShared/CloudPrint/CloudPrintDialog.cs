/*
 * A dialog fragment that sends a file to a cloud print service. It lists the printers for the
 * user's e-mail account, lets the user pick one and submits the file as a PDF job in the
 * background. AsyncCloudPrinterRetriever fetches the printers and hands them to UpdatePrinters.
 * UpdatePrinters fills the spinner and broadcasts that printers were updated, and that broadcast
 * is what lets CheckDialogDone close the progress dialog. The fragment is retained across
 * configuration changes, so Initialize can show the fetched printers again without a new fetch.
 * The Settings row asks for contacts permission first and opens the settings screen only when the
 * permission result arrives as a local broadcast.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Shared.CloudPrint;

using Android.Accounts;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;

using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Permissions;
using EldeRex.AndroidShared.Services;
using EldeRex.AndroidShared.Utilities;
using EldeRex.UserSettings.CloudPrint;
using Shared.Logging;

namespace EldeRex.AndroidShared.CloudPrint
{
    public class CloudPrintDialog : XactDialogFragment, VelroFenSpinnerListener, VelroFenTextViewListener, VelroFenBroadcastReceiverListener
    {
        private const string Key_JobTitle = "JobTitle";
        private const string SelectedPrinterKey = "SelectedPrinterKey";
        
        private const string ViewID = ".CloudPrintDialog";
        private const string ShowingKey = ViewID + ".Showing";
        private const string SettingsShowingKey = ViewID + ".SettingsShowing";
        private const string PrinterNamesKey = ViewID + ".PrinterNames";
        private const string PasswordKey = ViewID + ".Password";
        private const string RetrievingPrintersDialogTag = ViewID + "RetrievingPrintersDialog";
        private const string PrintingDialogTag = ViewID + "PrintingDialog";

        private const int DocRowValueTextId = 1000001;
        private const int AccountRowValueTextId = 1000002;

        /// <summary>
        /// Child indices of the ViewSwitcher: 0 shows the no-printer message and 1 shows the
        /// printer spinner.
        /// </summary>
        private const int ViewSwitchIdPrinterNotFound = 0;
        private const int ViewSwitchIdCloudPrinters = 1;

        /// <summary>
        /// Ties the ReadContacts request made from the Settings row to the result checked in
        /// OnReceive.
        /// </summary>
        private const int PermissionRequestCode = 1;

        private BroadcastReceiverDelegator _printersUpdatedReceiver;
        private XactTextView _docRow;
        private XactSpinner _printerNames;
        private ViewSwitcher _viewSwitcher;
        private XactTextView _printerNotFound;
        private XactTextView _printSettings;
        
        private string _filePath;
        private string _jobTitle;
        /// <summary>
        /// The preferred printer captured when the view is initialized, used by the negative button
        /// to put it back.
        /// </summary>
        private string _origCloudPrintPrinter;
        private CloudPrinters _cldPrinters;
        private CloudPrintService _cldPrtService;
        private AsyncCloudPrinterRetriever _printerRetriever;
        private XactProgressDialogFragment _printingDlg;
        /// <summary>
        /// Stops RetrievePrinters from starting a second fetch while one is running. UpdatePrinters
        /// clears it.
        /// </summary>
        private bool _updatingPrinters;
        private List<string> _printerList;
        /// <summary>
        /// The spinner position from saved state, or -1 when there is none. It takes precedence
        /// over the stored preferred printer.
        /// </summary>
        private int _selectedPrinter;
        private IPermissionGranter _permissionGranter;
        private XactBroadcastReceiver _receiver;

        public Action<bool, string> OnPrintJobFinished { get; set; }
        public CloudPrintDialog() : base(Resource.Layout.dialog_cloudprint, Shared.Res.RS.LBL_SETTINGS_CLOUDPRINT, Shared.Res.RS.LBL_PRINT, Shared.Res.RS.CANCEL, null)
        { 
        }

        /// <summary>
        /// Use this instead of the constructor, because the file path and job title are set only
        /// here. The file path is not written to the saved state, so it lasts only as long as the
        /// retained instance.
        /// </summary>
        public static CloudPrintDialog Create(string filePath, string jobTitle)
        {
            CloudPrintDialog dlg = new CloudPrintDialog();

            dlg._filePath = filePath;
            dlg._jobTitle = jobTitle;

            return dlg;
        }
        
        public override void Initialize(Bundle savedInstanceState, View view)
        {
            // Captures the preferred printer before this dialog can change it, so the negative
            // button can restore it.
            SavePreferenceSettings();

            _printSettings = view.FindViewById<XactTextView>(Resource.Id.tvSettings);
            _printSettings.Text = Shared.Res.RS.LBL_SETTINGS;
            _printSettings.SetListener(this);

            _docRow = view.FindViewById<XactTextView>(Resource.Id.xtvDocument);
            _docRow.Title = Shared.Res.RS.LBL_FIELD_DOCUMENT;
            _docRow.Text = _jobTitle;

            _viewSwitcher = view.FindViewById<ViewSwitcher>(Resource.Id.viewSwitcher);

            _printerNotFound = view.FindViewById<XactTextView>(Resource.Id.tvNoPrinterFound);
            _printerNotFound.Title = Shared.Res.RS.LBL_FIELD_PRINTER;
            _printerNotFound.Text = Shared.Res.RS.MSG_NO_PRINTER_SELECTED;

            _printerNames = view.FindViewById<XactSpinner>(Resource.Id.sPrinterNames);
            _printerNames.Title = Shared.Res.RS.LBL_FIELD_PRINTER;
            _printerNames.SetListener(this);

            // A stored -1 means nothing was selected, and UpdateAvailablePrintersDisplay then
            // falls back to the preferred printer name.
            _selectedPrinter = savedInstanceState != null ? savedInstanceState.GetInt(SelectedPrinterKey, -1) : -1;

            // The retained instance keeps the same service object across view re-creation.
            if (_cldPrtService == null)
            {
                _cldPrtService = new CloudPrintService();
            }

            RegisterReceivers();
            // Printers are fetched only when no list is held yet. After a rotation, the retained
            // list is shown again directly.
            Update();
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutString(Key_JobTitle, _docRow.Text);
            // Stores -1 when the spinner does not exist yet, which Initialize treats as no
            // selection.
            outState.PutInt(SelectedPrinterKey, _printerNames?.GetSelectedItemPosition() ?? -1);
        }

        private void UpdateData(BaseBundle bundle)
        {
            _docRow.Text = bundle.GetString(Key_JobTitle);
        }
        
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Keeps this fragment object, with its printer list and file path, across
            // configuration changes such as rotation.
            RetainInstance = true;
        }
        
        public override void OnResume()
        {
            base.OnResume();
            // Buttons are handled only while the dialog is resumed. OnPause can remove the handler
            // because delegates to the same method on the same instance compare equal.
            OnXactDialogButton += new XactDialogButtonDelegate(OnClick);
        }
        
        public override void OnPause()
        {
            OnXactDialogButton -= new XactDialogButtonDelegate(OnClick);
            base.OnPause();
        }
        
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            DeregisterReceivers();
        }
        
        override public void OnAttach(Context context)
        {
            base.OnAttach(context);

            _receiver = new XactBroadcastReceiver();
            _receiver.SetListener(this);
            // Listens for permission results on the local broadcast bus for as long as the
            // fragment is attached. OnDetach unregisters it.
            LocalBroadcastManager.GetInstance(Activity).RegisterReceiver(_receiver, new IntentFilter(XactPermissionResults.PermissionResultAction));

            IPermissionHost permissionHost = context as IPermissionHost;
            // Without a permission host no granter is created, and the Settings click then does
            // nothing.
            if (permissionHost != null)
            {
                _permissionGranter = new XactPermissionGranter();
                _permissionGranter.AttachPermissionHost(permissionHost);
            }
        }
        
        public override void OnDetach()
        {
            base.OnDetach();

            _permissionGranter = null;

            LocalBroadcastManager.GetInstance(Activity).UnregisterReceiver(_receiver);
            _receiver = null;
        }

        void VelroFenSpinnerListener.OnItemSelected(XactSpinner view, string value, int position)
        {
        }

        void VelroFenSpinnerListener.OnDeselected(XactSpinner view)
        {
        }

        void VelroFenTextViewListener.OnClick(XactTextView view)
        {
            if (view == _printSettings)
            {
                _permissionGranter?.RequestPermission(Android.Manifest.Permission.ReadContacts, PermissionRequestCode);
            }
        }
        
        private void RegisterReceivers()
        {
            // Initialize runs for every new view, so the null check keeps the printers-updated
            // receiver from being registered twice. OnDestroyView removes it.
            if (_printersUpdatedReceiver == null)
            {
                _printersUpdatedReceiver = new BroadcastReceiverDelegator(CheckDialogDone, true);
                Activity.RegisterReceiver(_printersUpdatedReceiver, BroadcastUtil.CreatePrintersUpdatedFilter());
            }
        }
        
        private void DeregisterReceivers()
        {
            if (_printersUpdatedReceiver != null)
            {
                BroadcastUtil.ClearReceiver(Activity, ref _printersUpdatedReceiver);
            }
        }
        
        /// <summary>
        /// Handles the printers-updated broadcast that UpdatePrinters sends after each fetch. This
        /// is how the retrieving dialog gets closed.
        /// </summary>
        private void CheckDialogDone(Intent intent)
        {
            XactProgressDialogFragment dlg = RetrievingPrintersDlg;
            if (dlg != null && dlg.IsAdded)
            {
                dlg.Dismiss();
            }
        }
        
        private void PrintSettingsClickHandler()
        {
            Intent intent = new Intent(Activity, typeof(CloudPrintSettingsActivity));
            StartActivity(intent);
        }

        private void Update()
        {
            if (_printerList == null || _cldPrinters == null)
            {
                RetrievePrinters();
            }
            else
            {
                UpdateAvailablePrintersDisplay();
            }
        }

        private void ShowRetrievingPrintersDialog()
        {
            XactProgressDialogFragment dlg = XactProgressDialogFragment.Create(XactProgressDialogFragment.ProgressStyle.IndeterminateWheel, Shared.Res.RS.LBL_RETRIEVING_PRINTERS, 0, false);
            dlg.Show(FragmentManager, RetrievingPrintersDialogTag);
        }

        private void ShowPrintingDialog()
        {
            _printingDlg = XactProgressDialogFragment.Create(XactProgressDialogFragment.ProgressStyle.IndeterminateWheel, Shared.Res.RS.LBL_PRINTING, 0, false);
            _printingDlg.Show(FragmentManager, PrintingDialogTag);
        }
        
        private void RetrievePrinters()
        {
            // A fetch already running is not restarted, and its result still reaches
            // UpdatePrinters.
            if (_updatingPrinters)
            {
                return;
            }

            _updatingPrinters = true;

            // Looked up by tag so that an existing progress dialog with this tag is kept instead
            // of a second one being shown.
            if (RetrievingPrintersDlg == null)
            {
                ShowRetrievingPrintersDialog();
            }
            // Retrieve printers from the service
            _cldPrtService.Email = Preferences.Instance.CloudPrintEmail;
            // The stored e-mail takes priority. Without it, the account found by
            // GetDefaultServiceEmail is used, and that fallback is not written back to the
            // preferences.
            if (string.IsNullOrEmpty(_cldPrtService.Email))
            {
                _cldPrtService.Email = GetDefaultServiceEmail();
            }
            _printerRetriever = new AsyncCloudPrinterRetriever(Activity, _cldPrtService);
            _printerRetriever.OnUpdatePrinters = UpdatePrinters;
            _printerRetriever.Execute();
        }

        /// <summary>
        /// Returns the name of the first account of type com.google that has a non-empty name, or
        /// an empty string when there is none.
        /// </summary>
        private string GetDefaultServiceEmail()
        {
            var result = string.Empty;

            var accountManager = Activity.GetSystemService(Context.AccountService) as AccountManager;
            var accounts = accountManager.GetAccountsByType("com.google");
            foreach (var account in accounts.Where(a => !string.IsNullOrEmpty(a.Name)))
            {
                result = account.Name;
                break;
            }

            return result;
        }

        private void UpdatePrinters(CloudPrinters printers)
        {
            // A null result keeps any earlier list on screen. The busy flag is still cleared and
            // the broadcast still sent, so the progress dialog closes.
            if (printers != null)
            {
                _cldPrinters = printers;

                _printerList = GetPrinterNames();

                UpdateAvailablePrintersDisplay();
            }
            _updatingPrinters = false;

            BroadcastUtil.SendPrintersUpdatedBroadcast();
        }

        private List<string> GetPrinterNames()
        {
            var printerNames = new List<string>();

            if (_cldPrinters == null)
            {
                return printerNames;
            }

            // Names keep the order of _cldPrinters, so spinner positions match printer indices.
            for (var i = 0; i < _cldPrinters.Count; ++i)
            {
                printerNames.Add(_cldPrinters[i].DisplayName);
            }

            return printerNames;
        }

        private void UpdateAvailablePrintersDisplay()
        {
            var curChild = _viewSwitcher.DisplayedChild;
            // Empty printer list?
            if ((_printerList == null) || (_printerList.Count == 0))
            {
                // Shows a toast and, if the spinner page is showing, steps back to the no-printer
                // page.
                HandleEmptyPrinterName();
                if (curChild == ViewSwitchIdCloudPrinters)
                {
                    _viewSwitcher.ShowPrevious();
                }
            }
            else
            {
                _printerNames.SetOptions(_printerList);
                // A saved spinner position wins first, then the preferred printer name. For
                // example, with no saved position and a stored preference, the spinner is selected
                // by that name.
                if (_selectedPrinter != -1)
                {
                    _printerNames.SetSelection(_selectedPrinter);
                }
                else if (!string.IsNullOrEmpty(Preferences.Instance.CloudPrintPrinter))
                {
                    _printerNames.SetSelection(Preferences.Instance.CloudPrintPrinter);
                }

                // ShowNext moves from page 0 to page 1 and runs only when page 1 is not already
                // displayed.
                if (curChild != ViewSwitchIdCloudPrinters)
                {
                    _viewSwitcher.ShowNext();
                }
            }
        }
        
        // An empty printer list is not necessarily an error. Report a
        // missing e-mail preference; otherwise report the missing setup.
        private void HandleEmptyPrinterName()
        {
            if (string.IsNullOrEmpty(Preferences.Instance.CloudPrintEmail))
            {
                UiDisplayUtil.MakeCenteredToast(Activity, Shared.Res.RS.CLOUD_PRINT_ERROR_MISSING_EMAIL, ToastLength.Short).Show();
            }
            else
            {
                UiDisplayUtil.MakeCenteredToast(Activity, Shared.Res.RS.CLOUD_PRINT_ERROR_MISSING_SETUP, ToastLength.Long).Show();
            }
        }
        
        private void PrintDocument()
        {
            // The spinner holds display names, so the printer id is looked up by name. If two
            // printers share a name, the first one's id is used.
            string friendlyName = _printerNames.GetSelectedItem();
            string printerId = GetPrinterId(friendlyName);
            if (string.IsNullOrEmpty(printerId))
            {
                UiDisplayUtil.MakeCenteredToast(Activity, Shared.Res.RS.MSG_NO_PRINTER_SELECTED, ToastLength.Short).Show();
                return;
            }

            DocumentsLogger.CloudPrintUsed();

            // The chosen printer becomes the preference before the job runs, so it is kept
            // whatever the job's outcome.
            Preferences.Instance.CloudPrintPrinter = friendlyName;

            if (PrintingDlg == null)
            {
                ShowPrintingDialog();
            }

            // Printing runs as a background task, and PrintJobFinished receives the outcome.
            var reportPrinter = new AsyncReportPrinter(_cldPrtService, printerId, _filePath, _jobTitle);
            reportPrinter.OnPrintJobFinished = PrintJobFinished;
            reportPrinter.Execute();
        }

        private void PrintJobFinished(bool success, string statusMsg)
        {
            // Closes the progress dialog, reports to the caller and then dismisses this dialog, on
            // success and failure alike.
            if (_printingDlg != null)
            {
                _printingDlg.Dismiss();
                _printingDlg = null;
            }
            OnPrintJobFinished?.Invoke(success, statusMsg);
            Dismiss();
        }

        private string GetPrinterId(string printerName)
        {
            if ((_cldPrinters == null) || (string.IsNullOrEmpty(printerName)))
            {
                return null;
            }

            var count = _cldPrinters.Count;
            for (var i = 0; i < count; ++i)
            {
                var printer = _cldPrinters[i];

                if (printer.DisplayName == printerName)
                {
                    return printer.Id;
                }
            }

            return null;
        }

        public void OnClick(XactDialogFragment dlg, int btnPressed)
        {
            // The neutral button refreshes the printer list, the positive button prints, and the
            // negative button restores the preferred printer from when the view was initialized.
            if (btnPressed == DialogEventNeutralButton)
            {
                _cldPrtService.Email = Preferences.Instance.CloudPrintEmail;
                RetrievePrinters();
            }
            else if (btnPressed == DialogEventPositiveButton)
            {
                PrintDocument();
            }
            else if (btnPressed == DialogEventNegativeButton)
            {
                RestorePreferenceSettings();
            }
        }

        private void SavePreferenceSettings()
        {
            // The no-printer message text serves as a marker meaning no preference was set.
            _origCloudPrintPrinter = Shared.Res.RS.MSG_NO_PRINTER_SELECTED;
            if (!string.IsNullOrEmpty(Preferences.Instance.CloudPrintPrinter))
            {
                _origCloudPrintPrinter = Preferences.Instance.CloudPrintPrinter;
            }
        }

        private void RestorePreferenceSettings()
        {
            string noPrinterSelected = Shared.Res.RS.MSG_NO_PRINTER_SELECTED;
            // Restores only when a printer was set at the start. Otherwise the preference is left
            // as it is.
            if (!_origCloudPrintPrinter.Equals(noPrinterSelected))
            {
                Preferences.Instance.CloudPrintPrinter = _origCloudPrintPrinter;
            }
        }
        
        /// <summary>
        /// Found through the fragment manager by tag, so a progress dialog shown before re-creation
        /// is still detected.
        /// </summary>
        private XactProgressDialogFragment PrintingDlg => FragmentManager.FindFragmentByTag(PrintingDialogTag) as XactProgressDialogFragment;
    
        private XactProgressDialogFragment RetrievingPrintersDlg => FragmentManager.FindFragmentByTag(RetrievingPrintersDialogTag) as XactProgressDialogFragment;

        public void OnReceive(Context context, Intent intent)
        {
            if (intent.Action == XactPermissionResults.PermissionResultAction)
            {
                var results = (XactPermissionResults) intent.GetParcelableExtra(XactPermissionResults.PermissionResultsKey);
                // Only results for this dialog's request code are handled. Others arriving on the
                // same action are ignored.
                if (results.RequestCode == PermissionRequestCode)
                {
                    foreach (var result in results)
                    {
                        // Don't need a switch here because there's only one permission requested
                        if (result.Permission == Android.Manifest.Permission.ReadContacts)
                        {
                            PrintSettingsClickHandler();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A background task that submits the file to the chosen printer and reports the outcome
        /// when it completes.
        /// </summary>
        public class AsyncReportPrinter : XactAsyncTaskOld
        {
            private CloudPrintService _cloudPrtService;
            private string _fileName;
            private string _printerId;
            private string _jobTitle;

            public PrintJobFinishedDelegate OnPrintJobFinished { get; set; }
            private bool _success;
            private string _statusMsg = "";

            public AsyncReportPrinter(CloudPrintService service, string printerId, string fileName, string jobTitle)
            {
                _cloudPrtService = service;
                _printerId = printerId;
                _fileName = fileName;
                _jobTitle = jobTitle;
            }

            protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] parameters)
            {
                base.DoInBackground(parameters);

                // The job is always sent with the PDF MIME type, and the status message comes back
                // through the out parameter.
                _success = _cloudPrtService.Print(_printerId, _jobTitle, _fileName,
                                                 "application/pdf",
                                                 out _statusMsg);
                return null;
            }

            protected override void OnPostExecute(Java.Lang.Object result)
            {
                base.OnPostExecute(result);
                // Runs after the background work and passes the stored outcome to the dialog's
                // PrintJobFinished.
                OnPrintJobFinished?.Invoke(_success, _statusMsg);
            }
        }        
    }
}
