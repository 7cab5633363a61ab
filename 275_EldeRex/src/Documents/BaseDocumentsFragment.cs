/*
 * Shows a project's stored documents and lets the user fetch new documents from a server list,
 * then open, print, delete or upload stored ones. The fragment handles screens and dialogs, and
 * DocumentsViewModel does the network work and reports back through observable values. Tapping the
 * floating button goes through a network check, an optional Wi-Fi bypass prompt and RunHandler,
 * then loads the available list, which replaces the stored list in the switcher. Choosing an entry
 * starts a download, and its completion arrives as a hub message that either refreshes the list or
 * sends the user to log in and retries on return. A row's popup saves its document in _moreArgs
 * until the popup closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Shared;
using Shared.Abstracts;
using Shared.Documents;
using Shared.IoC;
using Shared.Logging;
using Shared.Networking.Errors;
using Shared.Project.Documents;
using Shared.Res;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.CloudPrint;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.LiveData;
using EldeRex.AndroidShared.Networking;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Login;
using Ixrerio.Data.NetworkingModels;
using AnalyticsStrings = Shared.Logging.AnalyticsStrings;

namespace EldeRex.Documents
{
    /// <summary>
    /// Base screen for a project's documents. A subclass supplies the popup option titles and the
    /// DocumentsModel that every list, download, delete and upload works on.
    /// </summary>
    public abstract class BaseDocumentsFragment : BaseEditProjectFragment,
        IBackButtonListener,
        View.IOnClickListener,
        PopupMenu.IOnMenuItemClickListener,
        PopupMenu.IOnDismissListener
    {
        private const string FragmentTag = "EldeRex.documents.BaseDocumentsFragment";
        /// <summary>
        /// Tag used to find the "no PDF viewer" dialog again after recreation, so its install
        /// callback can be attached again.
        /// </summary>
        private const string PdfViewerDownloadKey = "EldeRex.documents.BaseDocumentsFragment.PdfViewerDownloadDialog";
        protected const string MessageDialogTag = "EldeRex.documents.BaseDocumentsFragment.MessageDialog";
        private const string CloudPrintDialogTag = "EldeRex.documents.BaseDocumentsFragment.CloudPrintDialog";
        protected const string ProgressFragmentTag = "EldeRex.documents.BaseDocumentsFragment.ProgressFragment";
        private const string ReportSubDir = "report";
        private const string PrintErrorDialogTag = "EldeRex.documents.BaseDocumentsFragment.PrintErrorDialog";

        private DocumentsViewModel _documentsViewModel;
        
        private DocumentsList _documentsList;
        private AvailableDocumentsList _availableDocumentsList;
        private EditSwitcher _switcher;
        private IMobileLogger _logger;
        /// <summary>
        /// The action the Wi-Fi bypass prompt should run once it is accepted. The prompt's callback
        /// carries no action of its own, so it is stored here.
        /// </summary>
        private WifiBypassHandler _handler;
        private IOnDocumentsWifiBypassActive _onWifiBypassActive;
        /// <summary>
        /// Whether the available documents list was showing when the fragment paused. OnResume
        /// shows it again from the model's cached list.
        /// </summary>
        private bool _availableDocumentsShown;
        private FloatingActionButton _fab;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // A retained instance keeps fields such as _availableDocChosen and
            // _retryDocumentDownload through configuration changes. This lets a pending download
            // retry outlive the activity being recreated.
            RetainInstance = true;
            HasOptionsMenu = true;

            _logger = IoCContainer.Instance.Resolve<IMobileLogger>();

            _documentsViewModel = this.GetViewModel<DocumentsViewModel>();
            // Observers are tied to this fragment's lifecycle. The two-callback overloads send a
            // success value to the first handler and an exception to the second.
            _documentsViewModel.IsDocumentDownloading.Observe(this, OnDocumentDownloadChange);
            _documentsViewModel.DocumentDownloadMessage.Observe(this, OnDocumentDownloadMessage);
            _documentsViewModel.IsAvailableDocumentsDownloading.Observe(this, OnAvailableDocumentsDownloadChange);
            _documentsViewModel.AvailableDocuments.Observe(this, ShowAvailableDocumentsList, OnAvailableDocumentsError);
            _documentsViewModel.IsDocumentUploading.Observe(this, OnDocumentUploadChange);
            _documentsViewModel.DocumentUploaded.Observe(this, OnDocumentUpload, OnDocumentUploadError);
        }
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return InflateAndBind(inflater, container);
        }

        private View InflateAndBind(LayoutInflater inflater, ViewGroup container)
        {
            // Inflated without attaching to the container, as OnCreateView requires. The fragment
            // manager adds the returned view.
            View v = inflater.Inflate(Resource.Layout.frag_page_document_content, container, false);
            _switcher = v.FindViewById<EditSwitcher>(Resource.Id.switchProjectContainer);
            _availableDocumentsList = v.FindViewById<AvailableDocumentsList>(Resource.Id.availableDocumentsList);
            _documentsList = v.FindViewById<DocumentsList>(Resource.Id.documentsList);
            _fab = v.FindViewById<FloatingActionButton>(Resource.Id.fabNewDocument);

            _fab.SetOnClickListener(this);

            // Must run after _switcher is found, because UpdateFab reads
            // IsAvailableDocumentsVisible from it.
            UpdateFab();

            return v;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            try
            {
                // Throws if the activity doesn't implement the interface. The catch logs it and
                // leaves the field null, and OnCheckBypassWifiHandler calls it with a null check.
                _onWifiBypassActive = (IOnDocumentsWifiBypassActive) context;
            }
            catch (Exception e)
            {
                // OnAttach runs before OnCreate, so the logger may not be resolved yet here.
                _logger = _logger ?? IoCContainer.Instance.Resolve<IMobileLogger>();
                _logger.Log(MessageLevel.Error, MessageSensitivity.None, "Activity doesn't implement IOnDocumentsWifiBypassActive interface");
                _logger.Log(MessageLevel.Error, MessageSensitivity.None, e.Message);
                _logger.Log(MessageLevel.Error, MessageSensitivity.None, e.StackTrace);
            }
        }

        public override void OnResume()
        {
            base.OnResume();

            // List callbacks are connected only while resumed and are cleared in OnPause. Taps
            // therefore never reach the fragment while it is paused.
            _availableDocumentsList.AvailableDocumentSelected = AvailableDocumentSelected;
            _documentsList.SelectDocumentDelegate = DocumentSelected;
            _documentsList.MoreDelegate = MoreClicked;

            if (_availableDocumentsShown)
            {
                // Uses the model's stored Documents instead of fetching again, so coming back
                // shows the same available list the user left.
                ShowAvailableDocumentsList(DocumentModel.AvailableDocuments.Documents);
            }

            // The dialog fragment is restored by the fragment manager, but its lambda is not.
            // Without this, its positive button would do nothing after recreation.
            if (FragmentManager.FindFragmentByTag(PdfViewerDownloadKey) is XactMessageDialogFragment dlg)
            {
                dlg.OnPositiveButton = bundle => OnDownloadAdobeAcrobat();
            }

            // A pending retry means the chosen document's download stopped on a login failure. Once the user
            // comes back from the login screen, the same download runs again. The field is cleared
            // afterwards so the retry happens only once.
            if (_retryDocumentDownload && _availableDocChosen != null)
            {
                _retryDocumentDownload = false;
                AvailableDocumentSelected(_availableDocChosen);
                _availableDocChosen = null;
            }
        }

        public override void OnPause()
        {
            // Captured before the delegates are cleared, so OnResume knows which list to show.
            _availableDocumentsShown = IsAvailableDocumentsVisible;
            
            _documentsList.SelectDocumentDelegate = null;
            _documentsList.MoreDelegate = null;
            _availableDocumentsList.AvailableDocumentSelected = null;

            base.OnPause();
        }

        protected override void LoadData()
        {
            UpdateDocumentsList();
        }

        public override void SaveData()
        {
        }

        private void UpdateFab()
        {
            // The floating button is hidden while the available list is showing, since it opens
            // that list.
            _fab.Visibility = IsAvailableDocumentsVisible ? ViewStates.Gone : ViewStates.Visible;

            // Posting defers the padding change until the views have been laid out. When the
            // available list shows, the padding is removed; otherwise the list is padded so the
            // button doesn't cover its last row.
            _documentsList.Post(() =>
            {
                if (IsAvailableDocumentsVisible)
                {
                    _documentsList.SetListPadding(0, 0, 0, 0);
                }
                else
                {
                    _fab.DontCoverBottomOfView(_documentsList);
                }
            });
        }

        /// <summary>
        /// The row whose popup is open, set in MoreClicked, read in OnMenuItemClick and cleared in
        /// OnDismiss.
        /// </summary>
        private MoreArgs _moreArgs;
        /// <summary>
        /// The upload target is kept apart from _moreArgs because the upload may wait on the Wi-Fi
        /// prompt after the popup has closed and cleared _moreArgs.
        /// </summary>
        private DocumentModel _uploadDocument;
        private void MoreClicked(DocumentModel document, View view, int position)
        {
            // Items are added by title only. OnMenuItemClick matches these titles against RS
            // strings, so a subclass's titles must use those exact strings to have any effect.
            var popupMenu = new PopupMenu(Context, view);
            foreach (var o in GetMenuOptions())
            {
                popupMenu.Menu.Add(o);
            }

            _moreArgs = new MoreArgs {Model = document, Position = position};
            popupMenu.SetOnMenuItemClickListener(this);
            popupMenu.SetOnDismissListener(this);
            popupMenu.Show();
        }

        private void DocumentSelected(DocumentModel document)
        {
            // Copies the document into a fixed file under the cache's report folder and opens it
            // with an external viewer through a content URI.
            var cachePath = Path.Combine(XactApplication.Instance.CacheDir.Path, ReportSubDir);
            if (!Directory.Exists(cachePath))
            {
                Directory.CreateDirectory(cachePath);
            }

            var destination = Path.Combine(cachePath, "JalterelReport.pdf");
            
            // The same destination name is reused on every open, so the previous copy is deleted
            // first. File.Copy without the overwrite flag throws if the target exists.
            if (File.Exists(destination))
            {
                File.Delete(destination);
            }

            // The document's URI is used as a local file path here.
            File.Copy(document.URI, destination);
            
            var file = new Java.IO.File(destination);
            var intent = new Intent(Intent.ActionView);
            // A content URI from the FileProvider, together with GrantReadUriPermission, lets the
            // viewer app read a file in this app's private cache.
            var uri = FileProvider.GetUriForFile( Activity, "com.fendanex.jalterel.fileprovider", file );
            intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.GrantReadUriPermission);
            intent.SetDataAndType(uri, "application/pdf");

            try
            {
                Activity.StartActivity(intent);
            }
            catch (ActivityNotFoundException)
            {
                // No app handles PDFs, so the user is offered a viewer install. Yes runs
                // OnDownloadAdobeAcrobat.
                var dlg = XactMessageDialogFragment.CreateDismissing("", RS.PDF_VIEWER_NOT_FOUND, RS.YES, RS.NO);
                dlg.OnPositiveButton = bundle => OnDownloadAdobeAcrobat();
                dlg.Show(FragmentManager, PdfViewerDownloadKey);
            }
            catch (Exception e)
            {
                _logger.Log(MessageLevel.Error, MessageSensitivity.None, e.Message);
                _logger.LogException(ExceptionLevel.Unhandled, e, new Dictionary<string, string> { { AnalyticsStrings.LoggingKey.Context, file.AbsolutePath } });
            }
        }

        private void DeleteDocument(int index)
        {
            // The popup position indexes the model's document list directly. The list is then
            // rebound so positions match again.
            DocumentModel.DeleteDocument(index);
            _documentsList.SetDocumentsList(DocumentModel.CurrentDocuments);
        }

        private class MoreArgs
        {
            public DocumentModel Model { get; set; }
            public int Position { get; set; }
        }

        private void PrintDocument(DocumentModel document)
        {
            // Printing needs a connection, so it stops early with a message when none is
            // available.
            if (!NetworkConnectionState.Instance.IsNetworkConnectivityAvailable)
            {
                ShowMessage(RS.ERROR_NO_NETWORK);
                return;
            }

            var printDlg = CloudPrintDialog.Create(document.URI, document.Description);
            printDlg.OnPrintJobFinished = (success, statusMsg) =>
            {
                // The print callback can arrive after the fragment has left its activity. In that
                // case there is nowhere to show the result, so it is dropped.
                if (Activity == null) return;
                if (success)
                {
                    UiDisplayUtil.MakeCenteredToast(Activity, statusMsg, ToastLength.Short).Show();
                }
                else
                {
                    var errorDlg = XactMessageDialogFragment.CreateDismissing(null, statusMsg, RS.OK);
                    errorDlg.Show(FragmentManager, PrintErrorDialogTag);
                }
            };
            printDlg.Show(FragmentManager, CloudPrintDialogTag);
        }

        /// <summary>
        /// Handle upload
        /// </summary>
        private void OnDocumentUploadChange(bool isUploading)
        {
            // One progress dialog is shared by uploads, downloads and the available list load.
            // ShowProgressDialog only updates its text if it is already open.
            if (isUploading)
            {
                ShowProgressDialog(RS.UPLOADING);
            }
            else
            {
                DismissProgressDialog();
            }
        }
        private void OnDocumentUpload(bool success)
        {
            // The flag is not checked. Only true is ever posted as a result, and failures arrive
            // through OnDocumentUploadError.
            UiDisplayUtil.MakeCenteredToast(Context, RS.REPORT_UPLOADED, ToastLength.Short).Show();            
        }
        private void OnDocumentUploadError(Exception exception)
        {
            // Network errors go to the shared handler, which may send the user to log in. Any
            // other failure shows a generic upload message.
            if (exception is NetworkTaskException te)
            {
                HandleNetworkTaskException(te);
                return;
            }

            ShowMessage(RS.UPLOAD_FAILED);
        }

        /// <summary>
        /// The available entry last requested. It is kept after an authorization failure so
        /// OnResume can download it again after login, and cleared on success or any other failure.
        /// </summary>
        private DocumentListElement _availableDocChosen;
        private bool _retryDocumentDownload;
        /// <summary>
        /// Download new document
        /// </summary>
        /// <param name="document">document to download</param>
        private void AvailableDocumentSelected(DocumentListElement document)
        {
            // Returns to the stored list before the download starts. The result then shows up
            // there through OnDocumentDownloadMessage.
            IsAvailableDocumentsVisible = false;
            _availableDocChosen = document;
            _documentsViewModel.DownloadDocument(DocumentModel, document, Preferences.Instance.ReportsCultureCode);
        }

        private void OnDocumentDownloadChange(bool isDownloading)
        {
            if (isDownloading)
            {
                ShowProgressDialog(RS.RETRIEVING);
            }
            else
            {
                DismissProgressDialog();
            }
        }

        /// <summary>
        /// Handles the completion message forwarded by the view model after a download started by
        /// AvailableDocumentSelected.
        /// </summary>
        private void OnDocumentDownloadMessage(DocumentDownloadMessage message)
        {
            if (message.Success)
            {
                // The model rescans its current documents, so the newly downloaded one appears in
                // the list.
                UpdateDocumentsList();
                _availableDocChosen = null;
            }
            else
            {
                // On NotAuthorized, the session is marked logged out and a retry is armed, keeping
                // _availableDocChosen, before the login screen opens. OnResume replays the
                // download when the user comes back.
                if(message.DocumentException is NetworkTaskException te && te.Error == NetworkTaskException.ErrorType.NotAuthorized)
                {
                    Preferences.Instance.IsLoggedIn = false;
                    _retryDocumentDownload = true;
                    UiDisplayUtil.MakeCenteredToast(Activity, RS.LOGIN_REQUIRED, ToastLength.Long).Show();
                    StartActivity(new Intent(Activity, typeof(LoginWizardActivity)));
                }
                else
                {
                    // Any other failure ends the attempt, so the chosen entry is dropped and no
                    // retry happens.
                    _availableDocChosen = null;
                    ShowMessage(RS.RETRIEVAL_FAILED);
                }
            }
        }

        private void UpdateDocumentsList()
        {            
            DocumentModel.UpdateCurrentDocuments();
            _documentsList.SetDocumentsList(DocumentModel.CurrentDocuments);

        }

        /// <summary>
        /// Callback from the Wi-Fi bypass prompt. When the user declines, nothing runs and _handler
        /// stays set until the next request replaces it.
        /// </summary>
        private void OnCheckBypassWifiHandler(bool okToContinue, Bundle callbackData = null)
        {
            if (okToContinue)
            {
                // Lets the activity know the bypass is now active before the stored action runs.
                _onWifiBypassActive?.DocumentResetWifiBypassOnStop();
                RunHandler(_handler);
            }
        }
        
        private void CheckNetworkWifi(WifiBypassHandler handlerName)
        {
            // With no internet at all, the request ends here with a message and _handler is left
            // unchanged.
            if (NetworkConnectionState.Instance.HasDataConnection == NetworkConnectionStateBase.ConnectionFailure.NoInternet)
            {
                ShowMessage(RS.ERROR_NO_NETWORK);
            }
            else
            {
                // Saved before any prompt, because the prompt's callback only reports whether to
                // continue.
                _handler = handlerName;
                if (NetworkConnectionState.Instance.WifiBypassNeeded())
                {
                    var projectDocModel = ModelManager.CurrentProjectModel;
                    // Shows a prompt; the chosen action runs later in OnCheckBypassWifiHandler if
                    // the user accepts.
                    NetworkConnectionState.Instance.PromptForWifiBypass(FragmentManager, OnCheckBypassWifiHandler);
                }
                else
                {
                    RunHandler(handlerName);
                }
            }
        }

        private enum WifiBypassHandler
        {
            LoadAvailableDocuments,
            UploadDocument
        }

        private void RunHandler(WifiBypassHandler handlerName)
        {
            switch (handlerName)
            {
                // Result and progress come back through the view model's observables, not from
                // this call.
                case WifiBypassHandler.LoadAvailableDocuments:
                    _documentsViewModel.DownloadAvailableDocuments(DocumentModel);
                    break;
                case WifiBypassHandler.UploadDocument:
                    // The upload reads the document stored when upload was picked from the popup.
                    _documentsViewModel.UploadDocument(DocumentModel, _uploadDocument);
                    break;
            }
        }

        private void OnAvailableDocumentsDownloadChange(bool isDownloading)
        {
            if (isDownloading)
            {
                // Progress text for loading the server's list of available documents.
                ShowProgressDialog(RS.MOBILE_LOADING);
            }
            else
            {
                DismissProgressDialog();
            }
        }

        private void OnAvailableDocumentsError(Exception exception)
        {
            // NetworkTaskException may lead to login, ProjectStatusException shows its own
            // message, and anything else shows a generic server error.
            switch (exception)
            {
                case NetworkTaskException nte:
                    HandleNetworkTaskException(nte);
                    break;
                case ProjectStatusException pse:
                    ShowMessage(pse.Message);
                    break;
                default:
                    ShowMessage(RS.SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR);
                    break;
            }
        }

        /*
        *
        * Generic dialog handling
        *
        */

        public void ShowProgressDialog(string str)
        {
            // Reuses an open dialog found by tag, so overlapping operations share one dialog. The
            // first operation to finish dismisses it for all of them.
            if (FragmentManager.FindFragmentByTag(ProgressFragmentTag) is XactProgressDialogFragment progDlg)
            {
                progDlg.UpdateStatus(str);
                return;
            }

            progDlg = XactProgressDialogFragment.Create(XactProgressDialogFragment.ProgressStyle.IndeterminateBar, str);
            progDlg.Cancelable = false;
            progDlg.Show(FragmentManager, ProgressFragmentTag);
            // Runs the show transaction at once so the dialog can be found by tag straight away. A
            // second call right after this one then updates it instead of adding another.
            FragmentManager.ExecutePendingTransactions();
        }

        private void DismissProgressDialog()
        {
            if (FragmentManager.FindFragmentByTag(ProgressFragmentTag) is XactProgressDialogFragment progDlg)
            {
                // Allowing state loss lets this run from observers after the activity has saved
                // its state, where a plain dismiss would throw.
                progDlg.DismissAllowingStateLoss();
            }
        }

        private void HandleNetworkTaskException(NetworkTaskException networkTaskException)
        {
            // A login failure marks the session logged out and opens the login wizard, with no
            // retry. Other errors show a message chosen by error type.
            if (networkTaskException.Error == NetworkTaskException.ErrorType.NotAuthorized)
            {
                Preferences.Instance.IsLoggedIn = false;
                UiDisplayUtil.MakeCenteredToast(Activity, RS.LOGIN_REQUIRED, ToastLength.Long).Show();
                StartActivity(new Intent(Activity, typeof(LoginWizardActivity)));
            }
            else
            {
                var str = NetworkTaskException.GetMessageForNetworkError(networkTaskException.Error);
                ShowMessage(str);
            }
        }

        private void ShowAvailableDocumentsList(IEnumerable<DocumentListElement> documentsModel)
        {
            // Fills the list, then switches to it. The property setter also rebuilds the options
            // menu and hides the floating button.
            _availableDocumentsList?.SetAvailableDocumentsList(documentsModel);
            IsAvailableDocumentsVisible = true;
        }
        
        private void ShowMessage(string message, string title = null)
        {
            // Messages can come from observers or print callbacks while the fragment is detached.
            // No dialog is shown then.
            if (IsAdded && Activity != null)
            {
                var dlg = XactMessageDialogFragment.CreateDismissing(title, message, RS.OK);
                dlg.Show(FragmentManager, MessageDialogTag);
            }
        }
        
        private void OnDownloadAdobeAcrobat()
        {
            // Tries the store app's market link first. If no activity can handle it, the same
            // listing opens as a web page instead.
            var market = new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=com.adobe.reader"));
            if (Activity.PackageManager.QueryIntentActivities(market, PackageInfoFlags.MatchDefaultOnly).Count == 0)
            {
                var browser = new Intent(Intent.ActionView,
                    Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=com.adobe.reader"));
                Activity.StartActivity(browser);
            }
            else
            {
                Activity.StartActivity(market);
            }
        }
        
        //
        // Options Menu
        //

        /// <summary>
        /// Override in subclasses to give the lists the correct menu options
        /// </summary>
        /// <returns>menu options</returns>
        protected abstract IEnumerable<string> GetMenuOptions();

        //
        // Available Documents List Managing
        //

        protected bool IsAvailableDocumentsVisible
        {
            get { return _switcher.EditMode; }
            set
            {
                _switcher.EditMode = value;
                (Activity as Activity)?.InvalidateOptionsMenu();
                UpdateFab();
            }
        }

        //
        // IBackButtonListener
        //

        public bool OnBackButton()
        {
            // Closes the available list if it is open. It returns false in every case, so the back
            // press is never reported as handled.
            if (IsAvailableDocumentsVisible)
            {
                IsAvailableDocumentsVisible = false;
            }

            return false;
        }

        public void OnClick(View v)
        {
            // Only the floating button is registered with this listener, so any click starts
            // loading the available documents.
            CheckNetworkWifi(WifiBypassHandler.LoadAvailableDocuments);
        }

        public bool OnMenuItemClick(IMenuItem item)
        {
            // Dispatch is by title text. A title that matches none of the three strings does
            // nothing, but the click is still reported as handled.
            var option = item.TitleFormatted.ToString();
            if (option == RS.PRINT)
            {
                // handle the core printing
                PrintDocument(_moreArgs.Model);
            }
            else if (option == RS.DELETE)
            {
                DeleteDocument(_moreArgs.Position);
            }
            else if (option == RS.UPLOAD_LBL)
            {
                _uploadDocument = _moreArgs.Model;
                CheckNetworkWifi(WifiBypassHandler.UploadDocument);
            }
            return true;
        }

        public void OnDismiss(PopupMenu menu)
        {
            // Runs when the popup closes, whether or not an item was chosen. The row reference is
            // dropped.
            _moreArgs = null;
        }

        public abstract DocumentsModel DocumentModel { get; }

        /// <summary>
        /// Implemented by the host activity. OnAttach casts it to this interface to tell the
        /// activity when a Wi-Fi bypass has been accepted.
        /// </summary>
        public  interface IOnDocumentsWifiBypassActive
        {
            void DocumentResetWifiBypassOnStop();
        }
    }
    
    /// <summary>
    /// Wraps a ListView of stored documents. A row tap calls SelectDocumentDelegate, and a click on
    /// a row's inner view calls MoreDelegate with that row's position.
    /// </summary>
    public class DocumentsList : FrameLayout, AdapterView.IOnItemClickListener, View.IOnClickListener
    {
        private XactAdapter<DocumentModel> _adapter;
        private ListView _listView;

        public Action<DocumentModel> SelectDocumentDelegate;
        public Action<DocumentModel, View, int> MoreDelegate;

        public DocumentsList(Context context) : base(context)
        {
        }

        public DocumentsList(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Constructor for wrapping an existing Java instance, used when the runtime recreates the
        /// managed object.
        /// </summary>
        protected DocumentsList(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The layout must contain lvDocuments and txtListEmpty, because both are looked up here
        /// once inflation ends.
        /// </summary>
        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();

            _listView = FindViewById<ListView>(Resource.Id.lvDocuments);
            _listView.OnItemClickListener = this;

            var empty = FindViewById<TextView>(Resource.Id.txtListEmpty);

            empty.Text = RS.PRESS_PLUS_TO_ADD;
            // The list view switches to this text by itself whenever the adapter has no items.
            _listView.EmptyView = empty;

            var inflater = new ReportsViewInflater(this);
            _adapter = new XactAdapter<DocumentModel>(Context, inflater);
            _listView.Adapter = _adapter;
        }

        public void SetListPadding(int left, int top, int right, int bottom)
        {
            _listView?.SetPadding(left, top, right, bottom);
        }

        public void SetDocumentsList(IEnumerable<DocumentModel> reports)
        {
            _adapter.SetData(new JavaList<DocumentModel>(reports), true);
        }

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            // The position is used directly as the adapter index, since the list adds no header
            // rows.
            SelectDocumentDelegate?.Invoke(_adapter[position]);
        }

        public void OnClick(View v)
        {
            // The clicked view's parent must carry an IPositionable tag to say which row it
            // belongs to. Without one, the click is ignored.
            if (((v.Parent as View)?.Tag as IPositionable) is IPositionable p)
            {
                MoreDelegate?.Invoke(_adapter[p.Position], v, p.Position);
            }
        }
    }

    /// <summary>
    /// Runs document work on background tasks and posts results to observable values. It lives
    /// longer than the fragment's views, so results posted during a rotation still reach the new
    /// observers.
    /// </summary>
    public class DocumentsViewModel : Android.Arch.Lifecycle.ViewModel
    {
        /// <summary>
        /// Result holders carry either a value or an exception, delivered to the two callbacks
        /// given to Observe.
        /// </summary>
        readonly SingleLiveResult<List<DocumentListElement>> _availableDocuments = new SingleLiveResult<List<DocumentListElement>>();
        public ILiveData<bool> IsAvailableDocumentsDownloading => _isAvailableDocumentsDownloading;
        readonly MutableLiveData<bool> _isAvailableDocumentsDownloading = new MutableLiveData<bool>();
        public ILiveData<bool> IsDocumentUploading => _isDocumentUploading;
        readonly SingleLiveResult<bool> _documentUploaded = new SingleLiveResult<bool>();
        public ILiveResult<bool> DocumentUploaded => _documentUploaded;
        readonly SingleLiveEvent<bool> _isDocumentUploading = new SingleLiveEvent<bool>();
        public ILiveData<bool> IsDocumentDownloading => _isDocumentDownloading;
        public ILiveData<DocumentDownloadMessage> DocumentDownloadMessage => documentDownloadMessage;
        readonly SingleLiveEvent<DocumentDownloadMessage> documentDownloadMessage = new SingleLiveEvent<DocumentDownloadMessage>();
        readonly SingleLiveEvent<bool> _isDocumentDownloading = new SingleLiveEvent<bool>();
        public ILiveResult<List<DocumentListElement>> AvailableDocuments => _availableDocuments;

        private TinyMessenger.TinyMessageSubscriptionToken _documentFinishedToken;
        private IMobileLogger _logger;

        public DocumentsViewModel()
        {
            _logger = IoCContainer.Instance.Resolve<IMobileLogger>();
            // Download completion does not come back from the download call. It arrives later as a
            // DocumentDownloadMessage on the shared messenger hub.
            var tinyMessengerHub = IoCContainer.Instance.Resolve<TinyMessenger.ITinyMessengerHub>();
            _documentFinishedToken =
                tinyMessengerHub.Subscribe<DocumentDownloadMessage>(OnDocumentDownloadMessage);
        }

        protected override void OnCleared()
        {
            base.OnCleared();
            // Disposing the token unsubscribes from the hub. Setting it to null makes the same
            // step in Dispose a no-op if both run.
            _documentFinishedToken?.Dispose();
            _documentFinishedToken = null;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _documentFinishedToken?.Dispose();
            _documentFinishedToken = null;
        }

        public void DownloadDocument(Shared.Project.Documents.DocumentsModel documentModel, DocumentListElement document, string reportsCultureCode)
        {
            // The progress flag is set here, and OnDocumentDownloadMessage clears it when the hub
            // reports the result.
            _isDocumentDownloading.PostValue(true);
            DocumentsLogger.ReportCreated(document.Code);
            documentModel.StartDocumentDownload(document, reportsCultureCode);
        }

        private void OnDocumentDownloadMessage(DocumentDownloadMessage message)
        {
            _logger.Log(MessageLevel.Info, MessageSensitivity.None,
                $"DocumentDownloadCompleted {(message.Success ? "Downloaded" : "Failure")}");
            // The flag is cleared and then the message is posted, so the fragment hides progress
            // and handles the outcome.
            _isDocumentDownloading.PostValue(false);
            documentDownloadMessage.PostValue(message);
        }

        public void DownloadAvailableDocuments(Shared.Project.Documents.DocumentsModel documentModel)
        {
            // Runs the fetch on a worker thread. PostValue hands each value to observers on the
            // main thread.
            Task.Run(async () =>
            {
                try
                {
                    _isAvailableDocumentsDownloading.PostValue(true);
                    await documentModel.AvailableDocuments.UpdateAvailableDocumentsAsync();
                    // Publishes the model's refreshed list. The fragment's success observer shows
                    // it.
                    _availableDocuments.PostResult(documentModel.AvailableDocuments.Documents);
                }
                catch (Exception e)
                {
                    _logger.Log(MessageLevel.Error, MessageSensitivity.None, e.Message);
                    _logger.LogException(ExceptionLevel.Unhandled, e);
                    _availableDocuments.PostException(e);
                }

                // Reached after both the success path and the catch path, so progress ends even
                // when the fetch fails.
                _isAvailableDocumentsDownloading.PostValue(false);
            });
        }

        public void UploadDocument(Shared.Project.Documents.DocumentsModel documentModel, DocumentModel document)
        {
            Task.Run(async () =>
            {
                // Set inside the task, so the progress dialog opens once the worker thread starts.
                _isDocumentUploading.PostValue(true);
                try
                {
                    await documentModel.UploadDocumentAsync(document);
                    _documentUploaded.PostResult(true);
                }
                catch (Exception e)
                {
                    _logger.Log(MessageLevel.Info, MessageSensitivity.None, e.Message);
                    _logger.LogException(ExceptionLevel.Unhandled, e);
                    // The exception is passed on unchanged, so the fragment can tell network
                    // errors, including login failures, from other failures.
                    _documentUploaded.PostException(e);
                }

                _isDocumentUploading.PostValue(false);
            });

        }
    }
}
