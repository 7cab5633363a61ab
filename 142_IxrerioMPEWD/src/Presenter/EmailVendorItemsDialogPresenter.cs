/*
 * Drives a dialog that emails an estimate's vendor links. On construction, the address, subject,
 * message and copy-to-me fields are loaded from saved settings, with the client's and claim rep's
 * addresses and a subject built from the project code as fallbacks; each address setter validates
 * its value and toggles the send command. Sending scales the company header image through
 * ScaleImageBytes, snapshots the fields into an argument object and runs CreateAndSendEmail on a
 * BackgroundWorker, which puts a company header table before the link HTML and posts it.
 * OnEmailWorkerFinished reports the outcome through SendMessageWithCallback and closes the window.
 */
namespace Ixrerio.MP.EWD.Presenter
{
    using Core.Sys;
    using Ixrerio.Busi;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.Res;
    using Ixrerio.Data.SystemDoc;
    using Ixrerio.MP.EWD.Model;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Input;
    using System;

    /// <summary>
    /// Handles sending email from the Email window based on which profile the user selects to use.
    /// </summary>
    public class EmailVendorItemsDialogPresenter : PresenterDialog<EmailVendorItemsModel>
    {
        /// <summary>
        /// Target size handed to the ScaleImageBytes handler; the HTML header then displays the
        /// image at 150px wide.
        /// </summary>
        private const int SCALED_IMAGE_WIDTH = 200;
        private const int SCALED_IMAGE_HEIGHT = 100;

        /// <summary>
        /// Receives the text to show, whether it is a warning, and the action to run once the user
        /// has seen it; OnEmailWorkerFinished passes CloseWindow as that action.
        /// </summary>
        public delegate void SendMessageWithCallbackDelegate([NotNull] String message, bool isWarning, [NotNull] Action OnComplete);
        /// <summary>
        /// The handler takes the image bytes plus the target width and height and returns the
        /// scaled bytes; with no handler attached, the email goes out without a header image.
        /// </summary>
        [Core.Sys.NoRes.CanBeNull]
        public event Func<byte[], int, int, byte[]> ScaleImageBytes = null;

        [Core.Sys.NoRes.CanBeNull]
        public event SendMessageWithCallbackDelegate SendMessageWithCallback = null;

        /// <summary>
        /// Property names used both for change notification and as keys for SetErrors and
        /// ClearErrors.
        /// </summary>
        private const string PROPERTY_FROM_ADDRESS = "FromEmailAddress";
        private const string PROPERTY_TO_ADDRESS = "ToEmailAddress";
        [CanBeNull]
        private string _fromEmailAddress;
        [CanBeNull]
        private string _toEmailAddress;
        [CanBeNull]
        private string _subject;
        [CanBeNull]
        private string _message;
        private bool _copySender;        
        private bool _isBusy;

        EstData _estData;
        CompanyHeaderDoc _compHeader;

        /// <summary>
        /// Validation errors for each address: null means valid, and a one-message list means
        /// invalid (see GetEmailAddressErrors).
        /// </summary>
        List<String> _fromEmailErrors;
        List<String> _toEmailErrors;

        /// <summary>
        /// Initializes a new instance of the <see cref="EmailVendorItemsDialogPresenter" /> class.
        /// </summary>
        /// <param name="model">The model.</param>
        public EmailVendorItemsDialogPresenter([NotNull] EmailVendorItemsModel model) : base(model)
        {
            CancelCommand = new RelayCommand(CloseWindow);
            SendCommand = new RelayCommand(SendCommandHandler);
            // _estData and _compHeader must be set before InitializeFields, which reads the saved
            // settings from the estimate.
            _estData = model.EstimateData;
            _compHeader = _estData.Prm.CompanyHeader;
            
            InitializeFields();

            // Runs after InitializeFields, whose address setters have already called SetErrors;
            // the private error lists are not touched, so Send stays disabled if an initial
            // address is invalid.
            ClearErrors(PROPERTY_FROM_ADDRESS);
            ClearErrors(PROPERTY_TO_ADDRESS);
        }

        /// <summary>
        /// Initialize the fields for the dialog
        /// </summary>
        void InitializeFields()
        {
            // An empty saved To address falls back to the client's email; Length is read directly,
            // so the saved value must not be null.
            ToEmailAddress = _estData.Prm.VendorEmailTo;
            if (ToEmailAddress.Length == 0)
            {
                ToEmailAddress = _estData.Contacts.Client.ContactMethods.Email.Address;
            }
            // An empty saved From address falls back to the claim rep's email.
            FromEmailAddress = _estData.Prm.VendorEmailFrom;
            if (FromEmailAddress.Length == 0)
            {
                FromEmailAddress = _estData.Contacts.ClaimRep.ContactMethods.Email.Address;
            }
            Subject = _estData.Prm.VendorEmailSubject;
            if (Subject.Length == 0)
            {
                Subject = RS.VENDOR_LINKS_SUBJECT(_estData.Info.ProjCode);
            }
            Message = _estData.Prm.VendorEmailMessage;
            // Copy-to-me comes from the last-used profile, not from the estimate, and is written
            // back there on send.
            CopySender = _model.State.ProfileLastUsed.EmailVendorLinksSendCopyToMe;
            // Called explicitly at the end so the command matches the final addresses even when a
            // setter skipped its work because the value did not change.
            SetSendEnabled();
        }

        /// <summary>
        /// Send button clicked
        /// </summary>
        [NotNull]
        public RelayCommand SendCommand { [NotNull]get; [NotNull]private set; }

        /// <summary>
        /// Cancel button clicked
        /// </summary>
        [NotNull]
        public ICommand CancelCommand { [NotNull]get; [NotNull]private set; }

        /// <summary>
        /// Handler for the send command
        /// </summary>
        void SendCommandHandler()
        {
            // Returns without sending or saving anything while either address has a validation
            // error.
            if (EmailAddressErrorExists())
            {
                return;
            }

            // Cleared again in OnEmailWorkerFinished.
            IsBusy = true;

            byte[] headerBytes = null;

            // Copied to a local so the null test and the call use the same delegate.
            var handler = ScaleImageBytes;

            // resize the headerImage to fit within our email template
            if (_compHeader != null && _compHeader.Image != null && _compHeader.Image.Length > 0 && handler != null)
            {
                // Scaling runs on the calling thread before the worker starts; with no header, an
                // empty image or no handler, headerBytes stays null and the text-only header is
                // chosen later.
                headerBytes = handler(_compHeader.Image, SCALED_IMAGE_WIDTH, SCALED_IMAGE_HEIGHT);
            }

            // The strings and flag are captured now, so edits made in the dialog while the worker
            // runs do not change the email; EstimateData is the same object, not a copy.
            var bgwArg = new EmailWorkerArgument
            {
                FromAddress = FromEmailAddress,
                ToAddress = ToEmailAddress,
                Subject = Subject,
                Message = Message,
                HeaderImage = headerBytes,
                CopySender = CopySender,
                CompanyHeaderInfo = _compHeader == null ? string.Empty : _compHeader.Info,
                EstimateData = _estData,
                CompanyName = _compHeader == null ? string.Empty : _compHeader.Name
            };

            // A new worker is created for each send; OnEmailWorkerFinished disposes it.
            var bgw = new BackgroundWorker
            {
                WorkerSupportsCancellation = true,
                WorkerReportsProgress = false
            };

            bgw.DoWork += CreateAndSendEmail;
            bgw.RunWorkerCompleted += OnEmailWorkerFinished;

            _compHeader = _estData.Prm.CompanyHeader;

            // The worker starts before the settings below are saved, so the stored To, From,
            // Subject, Message and copy flag are the values just sent, and they are kept whether
            // or not the send later succeeds.
            bgw.RunWorkerAsync(bgwArg);

            _estData.Prm.VendorEmailTo = ToEmailAddress;
            _estData.Prm.VendorEmailFrom = FromEmailAddress;
            _estData.Prm.VendorEmailSubject = Subject;
            _estData.Prm.VendorEmailMessage = Message;
            _model.State.ProfileLastUsed.EmailVendorLinksSendCopyToMe = CopySender;
        }

        /// <summary>
        /// Everything the background send needs, so the worker does not touch the presenter's
        /// properties.
        /// </summary>
        private class EmailWorkerArgument
        {
            [CanBeNull]
            public String ToAddress { [CanBeNull]get; [CanBeNull]set; }
            [CanBeNull]
            public String FromAddress { [CanBeNull]get; [CanBeNull]set; }
            [CanBeNull]
            public String Subject { [CanBeNull]get; [CanBeNull]set; }
            [CanBeNull]
            public String Message { [CanBeNull]get; [CanBeNull]set; }
            [CanBeNull]
            public Byte[] HeaderImage { [CanBeNull]get; [CanBeNull]set; }
            public Boolean CopySender { [CanBeNull]get; [CanBeNull]set; }            
            [CanBeNull]
            public EstData EstimateData { [CanBeNull]get; [CanBeNull]set; }
            [CanBeNull]
            public String CompanyHeaderInfo { [CanBeNull]get; [CanBeNull]set; }
            [CanBeNull]
            public String CompanyName { [CanBeNull]get; [CanBeNull]set; }
        }

        /// <summary>
        /// Method that does the work to assemble and send the email
        /// </summary>
        static void CreateAndSendEmail([NotNull] Object sender, [NotNull] DoWorkEventArgs e)
        {
            // If either cast gives null, nothing is generated or sent, and Result ends up false.
            var bgw = sender as BackgroundWorker;

            bool emailSent = false;

            var bgwArg = e.Argument as EmailWorkerArgument;
            
            if(bgwArg != null && bgw != null)
            {
                var linksGenerator = new VendorLinkHTMLGenerator(bgwArg.EstimateData, bgwArg.Message);

                // Complete is polled every 50 ms after GenerateVendorLinkHtml returns; if
                // cancellation is requested meanwhile, the generator is cancelled, the result is
                // cleared and the worker is marked cancelled.
                linksGenerator.GenerateVendorLinkHtml();

                while (!linksGenerator.Complete)
                {
                    // just 50ms is not noticible to the user
                    System.Threading.Thread.Sleep(50);
                    if (bgw.CancellationPending)
                    {
                        linksGenerator.Cancel();
                        e.Result = null;
                        e.Cancel = true;
                        return;
                    }
                }

                string queryString;

                // A header image selects the header whose left cell references the embedded image
                // (cid:title); otherwise a text-only header is used. Either way, the generator's
                // HTML follows the header.
                if (bgwArg.HeaderImage != null)
                {
                    var companyInfo = ReplaceEndLineWithBreak(bgwArg.CompanyHeaderInfo);
                    
                    queryString = CreateImageEmailHeader(bgwArg.CompanyName, companyInfo) + linksGenerator.Result;

                }
                else
                {
                    queryString = CreateEmailHeader(bgwArg.CompanyName, ReplaceEndLineWithBreak(bgwArg.CompanyHeaderInfo)) + linksGenerator.Result;
                }

                // Only this first post decides success; the copy is posted with the From address
                // as recipient, and its result is not checked.
                emailSent = Core.Data.Web.PostHtmlDocumentToWeb("/collector/email.aspx", bgwArg.ToAddress, bgwArg.FromAddress, bgwArg.Subject, queryString, bgwArg.HeaderImage);

                // Send another email to the sender of the email if they chose so.
                if (bgwArg.CopySender)
                {
                    Core.Data.Web.PostHtmlDocumentToWeb("/collector/email.aspx", bgwArg.FromAddress, "donotreply@mailer.example", bgwArg.Subject, queryString, bgwArg.HeaderImage);
                }
            }
            e.Result = emailSent;
        }

        /// <summary>
        /// Creates the HTML for the Email Header if there is an image.
        /// </summary>
        [NotNull]
        static string CreateImageEmailHeader([NotNull]String name, [NotNull]String info)
        {
            // info is expected to contain <br /> in place of line breaks already, as
            // CreateAndSendEmail passes it through ReplaceEndLineWithBreak.
            return String.Format("<table><tr><td rowspan='2'><img style='width:150px' alt=\"image alternate text\" src=\"cid:title\" /></td><td style='width:100%;vertical-align:top;font-size:larger;text-decoration:underline;font-weight:bold'>{0}</td></tr><tr vertical-align:top><td>{1}</td></tr></table><br /><br />", name, info);
        }

        /// <summary>
        /// Creates the HTML for the Email Header if there is no image.
        /// </summary>
        [NotNull]
        static string CreateEmailHeader([NotNull]String name, [NotNull]String info)
        {
            return String.Format("<table><tr><td style='width:100%;vertical-align:top;font-size:larger;text-decoration:underline;font-weight:bold'>{0}</td></tr><tr vertical-align:top><td>{1}</td></tr></table><br /><br />", name, info);
        }

        /// <summary>
        /// Replaces the end of line with break.
        /// </summary>
        [NotNull]
        public static string ReplaceEndLineWithBreak([NotNull]string txt)
        {
            // Only the CRLF pair is replaced, and a lone newline is kept, e.g. "a\r\nb\nc" becomes
            // "a<br />b\nc"; txt must not be null.
            return txt.Replace("\r\n", "<br />");
        }

        /// <summary>
        /// Handles reporting the results of sending the email.
        /// </summary>
        void OnEmailWorkerFinished([NotNull] Object s, [NotNull] RunWorkerCompletedEventArgs e)
        {
            IsBusy = false;
            bool isWarning = false;
            string message = RS.VI_EMAILNOTSENT;
            // Success needs a run that was neither cancelled nor failed and that returned true;
            // anything else, including a missing result, reports the not-sent message.
            if (!e.Cancelled && e.Error == null && e.Result is bool && (bool)e.Result)
            {
                // Here isWarning marks success and is negated in the call below, so the handler
                // gets false for a sent email and true for a failure.
                isWarning = true;
                message = RS.VI_EMAILSENT;
            }

            var handler = SendMessageWithCallback;
            var bgw = s as BackgroundWorker;
            if (bgw != null)
            {
                bgw.Dispose();
            }

            // The handler is given CloseWindow to run when it completes; with no handler, the
            // window closes at once.
            if (handler != null)
            {
                handler(message, !isWarning, CloseWindow);
            }
            else
            {
                CloseWindow();
            }
        }

        /// <summary>
        /// Sets the CanExecute value of the SendCommand
        /// </summary>
        void SetSendEnabled()
        {
            // Disabled whenever either address list holds an error.
            SendCommand.IsEnabled = !EmailAddressErrorExists();
        }

        /// <summary>
        /// Determines if there are any email validation errors
        /// </summary>
        bool EmailAddressErrorExists()
        {
            // Null lists count as no error, so an address that has never been validated does not
            // block sending here.
            return (_toEmailErrors != null && _toEmailErrors.Count > 0) || (_fromEmailErrors != null && _fromEmailErrors.Count > 0);
        }

        // From email address for vendor emails.
        [CanBeNull]
        public String FromEmailAddress
        {
            [CanBeNull]get { return _fromEmailAddress; }

            [CanBeNull]set
            {
                // Validation and the Send update run only when the value actually changes: store,
                // validate, publish errors, refresh Send, then notify.
                if (value != _fromEmailAddress)
                {
                    _fromEmailAddress = value;

                    _fromEmailErrors = GetEmailAddressErrors(value);
                    SetErrors(PROPERTY_FROM_ADDRESS, _fromEmailErrors);
                    SetSendEnabled();

                    OnChange(PROPERTY_FROM_ADDRESS);
                }
            }
        }

        // To email address for vendor emails
        [CanBeNull]
        public String ToEmailAddress
        {
            [CanBeNull]get { return _toEmailAddress; }

            [CanBeNull]
            set
            {
                // Same sequence as FromEmailAddress, using the To error list and key.
                if (value != _toEmailAddress)
                {
                    _toEmailAddress = value;

                    _toEmailErrors = GetEmailAddressErrors(value);
                    SetErrors(PROPERTY_TO_ADDRESS, _toEmailErrors);
                    SetSendEnabled();

                    OnChange(PROPERTY_TO_ADDRESS);
                }
            }
        }

        /// <summary>
        /// Email subject
        /// </summary>
        [CanBeNull]
        public String Subject
        {
            [CanBeNull]get { return _subject; }

            [CanBeNull]
            set
            {
                if (value != _subject)
                {
                    _subject = value;
                    OnChange("Subject");
                }
            }
        }

        /// <summary>
        /// Email body message
        /// </summary>
        [CanBeNull]
        public String Message
        {
            [CanBeNull]get { return _message; }
            [CanBeNull]set
            {
                if (value != _message)
                {
                    _message = value;
                    OnChange("Message");
                }
            }
        }

        /// <summary>
        /// Whether to copy the sender in the email
        /// </summary>
        public bool CopySender
        {
            get
            {
                return _copySender;
            }

            set
            {
                if (value != _copySender)
                {
                    _copySender = value;
                    OnChange("CopySender");
                }
            }
        }      

        /// <summary>
        /// Whether the window is busy sending an email. When true the cursor is changed and further clicks are ignored
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                if(value != _isBusy)
                {
                    _isBusy = value;
                    OnChange("IsBusy");
                }                
            }
        }

        public override void Initialized()
        {
            TestEventList(new object[] { ScaleImageBytes, SendMessageWithCallback });
        }

        public override void DialogClosed()
        {
            // Clearing both events drops the view's handlers; a send that finishes after this
            // takes the no-handler branch in OnEmailWorkerFinished.
            ScaleImageBytes = null;
            SendMessageWithCallback = null;
            base.DialogClosed();
        }

        [CanBeNull]
        static List<String> GetEmailAddressErrors([CanBeNull] String emailAddress)
        {
            // What counts as valid, including null or empty input, is decided by
            // Mail.IsEmailValid; an invalid address yields a single-message list.
            if (Mail.IsEmailValid(emailAddress))
            {
                return null;
            }
            else
            {
                return new List<String> {RS.VENDOR_LINKS_INVALID_ADDR};
            }
        }
    }
}
