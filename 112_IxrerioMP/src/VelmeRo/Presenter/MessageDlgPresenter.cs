/*
 * Drives a mail dialog that either composes and sends a message or, in read-only mode, shows a
 * received one and lets the user save its attachments. The values the view edits and the IsBusy
 * flag live in MessageDlgModel, and this presenter raises change notifications around them.
 * Attaching, saving and template dialogs go through the four public events, which the host must
 * wire before Initialized. Sending runs through the model's PreformSend, and OnSendComplete closes
 * the dialog with a true result. Buttons and commands are built once in the constructor from the
 * model's ReadOnly flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Core.Data;
using Core.MP.Presenter.UI.Extended;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.VelmeRo.Model;

namespace Ixrerio.MP.VelmeRo.Presenter
    {
    public class MessageDlgPresenter : PresenterDialog<MessageDlgModel>
        {
        /// <summary>
        /// The title is held here rather than in the model. The constructor sets it to the new-mail
        /// text, and MessageSLPresenter replaces it with the mail-from text when it opens a message
        /// for viewing.
        /// </summary>
        private string _title;

        #region Constructors

        public MessageDlgPresenter(MessageDlgModel model) : base(model)
            {
            
            // Runs on every close, whatever the dialog result, so the model's attachments
            // directory is cleared after both a send and a cancel. The bool that
            // ClearAttachmentsDirectory returns is ignored here.
            WindowClosedEvent += (m) => ClearAttachmentsDirectory();

            // ButtonList has to exist before SetupButtons runs, because SetupButtons clears this
            // list and then fills it.
            ButtonList = new ButtonListModel();
            this.Title = RcTitleNewMail;

            // SetupCommands and SetupButtons both read ReadOnly from the model once. The model's
            // read-only state must therefore be final when the presenter is constructed, since
            // nothing rebuilds the buttons or commands later.
            this.SetupCommands();
            this.SetupButtons();

            }

        #endregion

        #region StaticMethods

        /// <summary>
        /// Builds the HTTPS address for the page and hands it to App.LaunchAppForFile. The out
        /// message is discarded, so a failed launch is not shown to the user.
        /// </summary>
        private static void NavigateToWebPage(UrlEnum page)
            {
            string sLink = Urls.GetURL(page, UrlPrefixEnum.HTTPS);
            string message;

            App.LaunchAppForFile(sLink, out message);
            }

        /// <summary>
        /// Keeps the first '@' and removes every later one. For example, "a@b@c" gives afterFirstAt
        /// = 2, keeps "a@" and strips "b@c" to "bc", which yields "a@bc". Null, empty and '@'-free
        /// input is returned unchanged.
        /// </summary>
        private static string OnlyOneAtSign([CanBeNull] string input)
            {
            if (!string.IsNullOrEmpty(input) && input.Contains('@'))
                {
                int afterFirstAt = input.IndexOf('@') + 1;
                return input.Substring(0, afterFirstAt) + Regex.Replace(input.Substring(afterFirstAt), "@", string.Empty);
                }
            return input;
            }
        #endregion

        #region Properties

        public ButtonListModel ButtonList { get; set; }

        public string Address
            {
            get { return this._model.Address; }
            set { this._model.Address = value; }
            }

        public ObservableCollection<Attachment> Attachments
            {
            get { return this._model.Attachments; }
            set
                {
                this._model.Attachments = value;
                this.OnChange(() => this.Attachments);
                }
            }

        public bool IsBusy
            {
            get { return this._model.IsBusy; }
            set
                {
                this._model.IsBusy = value;
                this.OnChange(() => this.IsBusy);
                }
            }

        /// <summary>
        /// OneOrMoreSelected and OneSelected have no storage of their own. They are recomputed from
        /// SelectedAttachments on each read, and both the SelectedAttachments setter and
        /// SelectedAttachmentChanges raise their change notifications.
        /// </summary>
        public bool OneOrMoreSelected
            {
            get { return this.SelectedAttachments != null && this.SelectedAttachments.Count > 0; }
            }

        public bool OneSelected
            {
            get { return this.SelectedAttachments != null && this.SelectedAttachments.Count == 1; }
            }

        public string OpenOrSave
            {
            // Returns the same OPEN text regardless of the selection or the read-only state.
            get { return Core.Data.Res.RS.OPEN; }
            }

        public string RtfText
            {
            get { return this._model.RtfText; }
            set
                {
                this._model.RtfText = value;
                this.OnChange(() => this.RtfText);
                }
            }

        public bool ReadOnly
            {
            get { return this._model.ReadOnly; }
            }

        public ObservableCollection<Attachment> SelectedAttachments
            {
            get { return this._model.SelectedAttachments; }
            set
                {
                this._model.SelectedAttachments = value;
                this.OnChange(() => this.SelectedAttachments);
                this.OnChange(() => this.OneOrMoreSelected);
                this.OnChange(() => this.OneSelected);
                }
            }

        public int SelectedIndex
            {
            get { return this._model.SelectedIndex; }
            set
                {
                this._model.SelectedIndex = value;
                this.OnChange(() => this.SelectedIndex);
                }
            }

        public string SendTo
            {
            get { return this._model.SendTo; }
            set
                {
                // A null value is ignored completely: the model keeps its previous recipient and
                // no notification is raised.
                if (value != null)
                    {
                    this._model.SendTo = value;
                    // This needs SendButton to be non-null, which the constructor guarantees. In
                    // read-only mode SendButton is the Save As button, so any assignment here
                    // disables it until SelectedAttachmentChanges sets it again. In editable mode,
                    // "" disables Send and "x" enables it.
                    this.SendButton.IsEnabled = !ReadOnly
                                                && this._model.SendTo.Length > 0;
                    this.OnChange(() => this.SendTo);
                    }
                }
            }

        public string Subject
            {
            get { return this._model.Subject; }
            set
                {
                this._model.Subject = value;
                this.OnChange(() => this.Subject);
                }
            }

        public string Title
            {
            get { return this._title; }
            set
                {
                this._title = value;
                this.OnChange(() => this.Title);
                }
            }

        #endregion

        #region Command Properties

        public ButtonController SendButton { get; set; }
        public ButtonController CancelButton { get; set; }
        public ButtonController AttachButton { get; set; }
        public ButtonController DeleteButton { get; set; }

        public ICommand AttachCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public RelayCommand<UrlEnum> NavigateToURLCommand { get; private set; }
        public RelayCommand OpenCommand { get; private set; }
        public ICommand PrintCommand { get; private set; }
        public ICommand RetrieveCommand { get; private set; }
        public RelayCommand SaveCommand { get; private set; }
        public ICommand SaveTemplateCommand { get; private set; }

        #endregion

        #region Events

        public event Action<MessageTemplatePresenter> EventShowMessageTemplateDlg;
        public event Action<MessageTemplateSLPresenter> EventShowMessageTemplateSL;
        /// <summary>
        /// Receives RcFilters and true, and returns the chosen files. Null entries in the list are
        /// skipped by AttachFile.
        /// </summary>
        public event Func<string[], bool, List<FileInfo>> EventShowOpenFileDlg;
        /// <summary>
        /// Receives the all-files filter, the RTF filter and a default file name. SaveAttachments
        /// disposes the returned stream, and a null stream means nothing is saved.
        /// </summary>
        public event Func<string, string, string, Stream> EventShowSaveFileDlg;
        #endregion

        #region Methods

        /// <summary>
        /// Goes through OpenCommand, so an attachment is opened only when exactly one is selected.
        /// </summary>
        public void ActivateAttachment()
            {
            this.OpenCommand.Execute(null);
            }

        public bool AddAttachment(byte[] data, string fileName, out Attachment attach)
            {
            string message;
            // The model decides whether to accept the file. A warning appears only for a rejection
            // that carries a message, while AttachFile still counts silent rejections.
            bool success = this._model.AddAttachment(data, fileName, out attach, out message);
            if (!success && !string.IsNullOrEmpty(message))
                {
                this.SendWarning(message);
                }
            return success;
            }

        public void AttachFile()
            {
            // IsBusy is shared with SendMessage, so attaching is ignored while another attach or a
            // send is in progress.
            if (!this.IsBusy)
                {
                IsBusy = true;
                int droppedAttachments = 0;
                try
                {
                // A null list makes ForEach throw a NullReferenceException. The finally block
                // still resets IsBusy, and the exception propagates.
                List<FileInfo> infoList = this.EventShowOpenFileDlg(this.RcFilters, true);
                infoList.ForEach(info =>
                                    {
                                    if (info == null)
                                        {
                                        return;
                                        }
                                    // The whole file is read into memory.
                                    byte[] fileToAttach = File.ReadAllBytes(info.FullName);
                                    Attachment attach;
                                    if (!AddAttachment(fileToAttach, info.Name, out attach))
                                        {
                                        droppedAttachments++;
                                        }
                                    });
                }
                finally
                {
                // IsBusy is reset even when an exception occurs while reading a file.
                this.IsBusy = false;
                }
                // This check runs only if the loop completed. For example, three files of which
                // one is rejected produce "ERROR: 1 attachments were dropped."
                if (droppedAttachments > 0)
                    {
                    this.SendWarning("ERROR: " + droppedAttachments + " attachments were dropped.");
                    }
                }
            }

        /// <summary>
        /// Returns the model's result to direct callers; the close handler registered in the
        /// constructor discards it.
        /// </summary>
        public bool ClearAttachmentsDirectory()
            {
            return this._model.ClearAttachmentsDirectory();
            }

        public RtfEditorPresenter GetRtfEditorPresenter()
            {
            // The editor model is built on the same State that this dialog's model uses.
            var rtfEditorSL = new RtfEditorPresenter(new Core.MP.Model.UI.Extended.RtfEditorModel(this._model.State));
            return rtfEditorSL;
            }

        public void DeleteSelectedAttachments()
            {
            this._model.DeleteSelectedAttachments();
            }

        public void Exit(bool dialogResult)
            {
            // DialogResult is set before CloseWindow so that close handlers can read it.
            // MessageSLPresenter refreshes the list only when this value is true.
            this._model.DialogResult = dialogResult;
            this.CloseWindow();
            }

        public MessageTemplatePresenter GetMessageTemplatePresenter(bool isReadOnly, bool getTextFromMessageDlg)
            {
            // Builds a template presenter on this dialog's State with the requested read-only
            // flag. The current message text is copied in only when getTextFromMessageDlg is true.
            var messageTemplateSL = new MessageTemplatePresenter(new MessageTemplateModel(isReadOnly, this.State));
            if (getTextFromMessageDlg)
                {
                messageTemplateSL.RtfText = this.RtfText;
                }
            return messageTemplateSL;
            }

        private void OnSendComplete(bool success, string error)
            {
            // IsBusy is cleared before branching. On success the dialog exits with true; on
            // failure it stays open and shows the error.
            this.IsBusy = false;
            if (success)
                {
                this.Exit(true);
                }
            else
                {
                this.SendWarning(error);
                }
            }

        private void Print()
            {
            }

        private void RetrieveTemplate()
            {
            // Builds the template-list presenter on the model's State and hands it to
            // EventShowMessageTemplateSL through RunAction.
            var messageTemplateSL = new MessageTemplateSLPresenter(new MessageTemplateSLModel(this._model.State));
            this.EventShowMessageTemplateSL.RunAction(messageTemplateSL);
            }

        public void SaveAttachments()
            {
            // The suggested file name is the single selected attachment's name; with zero or
            // several selected it is empty.
            using(Stream st = EventShowSaveFileDlg(RcAllFilter, RcRTFFilter, this._model.SelectedAttachments.Count == 1 ? _model.SelectedAttachments[0].FileName : string.Empty))
                {
                string errorMessage;
                // A null stream skips Save. The using block disposes the stream after Save
                // returns, whether or not Save succeeded.
                if (st != null && 
                    !this._model.Save(st, out errorMessage))
                    {
                    this.SendWarning(errorMessage);
                    }
                }
            }

        private void SaveTemplate()
            {
            // Opens an editable template dialog (read-only false) prefilled with the current
            // message text. The actual saving happens in that presenter's OK handler.
            var presenter = new MessageTemplatePresenter(new MessageTemplateModel(false, this.State))
            {
                RtfText = this.RtfText
            };
            this.EventShowMessageTemplateDlg.RunAction(presenter);
            }

        public void SelectedAttachmentChanges(System.Collections.IList newItems)
            {
            // The existing collection is cleared and refilled in place rather than replaced. The
            // SelectedAttachments setter therefore does not run, which is why the change
            // notifications are raised by name at the end.
            this.SelectedAttachments.Clear();

            if (newItems != null)
            {
                // The foreach casts every item to Attachment, so any other item type throws an
                // InvalidCastException. Null items are skipped.
                foreach (Attachment soAttach in newItems)
                    {
                    if (soAttach != null)
                        {
                        this.SelectedAttachments.Add(soAttach);
                        }
                    }
                }

            // In read-only mode SendButton is the Save As button, which is enabled only for
            // exactly one selection. One selected enables it; two selected disables it.
            if (this.ReadOnly && this.SendButton != null)
                {
                this.SendButton.IsEnabled = this.OneSelected;
                }
            else if (this.SaveCommand != null && this.DeleteButton != null)
                {
                // In editable mode Delete needs at least one selection and Save needs exactly one.
                // The null checks cover calls made before the buttons and commands exist.
                this.DeleteButton.IsEnabled = this.OneOrMoreSelected;
                this.SaveCommand.IsEnabled = this.OneSelected;
                }

            this.OnChange("OneSelected");
            this.OnChange("OneOrMoreSelected");
            }

        public void SendMessage()
            {
            if (!this.IsBusy)
                {
                // IsBusy is set before PreformSend so that repeated Send or Attach clicks are
                // ignored while the send runs. OnSendComplete clears it afterwards.
                this.IsBusy = true;
                string errorMessage;
                // A false return means the send was not started. The error is shown here and
                // IsBusy is reset so the user can try again.
                if (!this._model.PreformSend(this.OnSendComplete, out errorMessage))
                    {
                    this.SendWarning(errorMessage);
                    this.IsBusy = false;
                    }
                }
            }

        private void SetupButtons()
            {
            this.ButtonList.ButtonList.Clear();

            // Read-only dialogs get Save As in place of Send. The second button reads Cancel in
            // read-only mode and Close in editable mode, and both exit with false.
            this.SendButton = this.ReadOnly
                        ? new ButtonController(true, RcSaveAs, this.SaveAttachments)
                        : new ButtonController(true, RcSend, this.SendMessage);
            this.CancelButton = new ButtonController(true, this.ReadOnly ? RcCancel : RcClose, () => this.Exit(false));

            this.ButtonList.CreateButton(SendButton);
            this.ButtonList.CreateButton(CancelButton);

            // Attach and Delete exist only in editable mode. In read-only mode AttachButton and
            // DeleteButton stay null, which SelectedAttachmentChanges tests for.
            if (!this.ReadOnly)
                {
                this.AttachButton = new ButtonController(true, RcAttach, this.AttachFile);
                this.DeleteButton = new ButtonController(true, RcDelete, this.DeleteSelectedAttachments);
                this.ButtonList.CreateButton(AttachButton);
                this.ButtonList.CreateButton(DeleteButton);
                }
            }

        public void SetupCommands()
            {
            this.AttachCommand = new RelayCommand(this.AttachFile);
            this.CancelCommand = new RelayCommand(() => this.Exit(false));
            // Delete is disabled from the start when the model is read-only.
            this.DeleteCommand = new RelayCommand(this.DeleteSelectedAttachments) {IsEnabled = !this.ReadOnly};
            this.NavigateToURLCommand = new RelayCommand<UrlEnum>(NavigateToWebPage);
            this.OpenCommand = new RelayCommand(this.OpenAttachment);
            this.PrintCommand = new RelayCommand(this.Print);
            this.RetrieveCommand = new RelayCommand(this.RetrieveTemplate);
            this.SaveCommand = new RelayCommand(this.SaveAttachments);
            this.SaveTemplateCommand = new RelayCommand(this.SaveTemplate);
            }

        private void OpenAttachment()
            {
            // Zero or several selected attachments do nothing; only a single selection is opened,
            // by its file name, through the model's storage handler.
            if (this._model.SelectedAttachments.Count == 1)
                {
                string message;
                if (!this._model.StorageHandler.ExecuteFile(this._model.SelectedAttachments.First().FileName, out message))
                    {
                    this.SendWarning(message);
                    }
                }
            }

        #endregion

        #region Resources

        public string RcAllFilter
            {
            get { return RS.XC_ALL_FILES_FILTER; }
            }

        public string RcAttach
            {
            get { return RS.XC_UI_MSG_D_ATTACH; }
            }

        public string RcCancel
            {
            get { return Core.Data.Res.RS.CANCEL; }
            }

        public string RcClose
            {
            get { return Core.Data.Res.RS.CLOSE; }
            }

        public string RcDelete
            {
            get { return Core.Data.Res.RS.DELETE_BUTTON; }
            }

        public string RcFileCopyFailed
            {
            get { return RS.FILE_COPY_FAILED; }
            }

        /// <summary>
        /// Builds a new array on every read. The order here is the order passed to the open-file
        /// dialog, and the all-files filter comes last.
        /// </summary>
        public string[] RcFilters
            {
            get
                {
                return new[] {RS.XC_XLS_FILTER,
                                RS.XC_HTM_FILTER,
                                RS.XC_HTML_FILTER,
                                RS.IMAGE_FILTER,
                                RS.XC_PDF_FILTER,
                                RS.XC_RTF_FILTER,
                                RS.XC_TIF_FILTER,
                                RS.XC_TIFF_FILTER,
                                RS.XC_TXT_FILTER,
                                RS.XC_DOC_FILTER,
                                RS.XC_XML_FILTER,
                                RS.XC_ZIP_FILTER,
                                RS.XC_ALL_FILTER};
                }
            }

        public string RcHelp
            {
            get { return Core.Data.Res.RS.HELP; }
            }

        public string RcHomePage
            {
            // Builds the HTTPS address afresh on every read.
            get { return Urls.GetURL(UrlEnum.LordeVex, UrlPrefixEnum.HTTPS); }
            }

        public string RcMustContainLetter
            {
            get { return RS.XC_UI_MSG_D_XN_ADDR_CONTAIN_ALPHANUM; }
            }

        /// <summary>
        /// Gets the rc RTF filter.
        /// </summary>
        public string RcRTFFilter
            {
            get { return RS.XC_RTF_FILTER; }
            }

        public string RcSaveAs
            {
            get { return RS.XC_UI_MSG_D_SAVE_AS; }
            }

        public string RcSend
            {
            get { return RS.XC_UI_MSG_D_SEND; }
            }

        public static string RcTitleFrom
            {
            get { return RS.XC_UI_MSG_SL_MAIL_FROM; }
            }

        public static string RcTitleNewMail
            {
            get { return RS.XC_UI_MSG_SL_NEW_MAIL; }
            }
        #endregion

        public override void Initialized()
            {
            // Passes the four dialog events to TestEventList. OnChange then receives an empty
            // name, which is the INotifyPropertyChanged convention for "all properties changed".
            this.TestEventList(this.EventShowMessageTemplateSL, this.EventShowMessageTemplateDlg, this.EventShowOpenFileDlg, this.EventShowSaveFileDlg);
            this.OnChange(string.Empty);
            }

        public bool PrintVisible
            {
            // Always returns true, in both read-only and editable mode.
            get { return true; }
            }
        
        public IXm8State State
            {
            get { return this._model.State; }
            }
        }
    }
