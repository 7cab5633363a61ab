/*
 * Drives a dialog that sends an estimate's collaboration request. The request is either an
 * additional-information request built from a list of item notes and a general note, or a receipt
 * request that uploads packaged reports; both can carry insured and adjuster e-mail fields. Nearly
 * every bound property reads and writes an ICollaborationModel through the reflection-based
 * SetProperty helpers at the bottom, which change the model only when the value differs and then
 * raise the view model's own change notice. The view is reached only through the estimate's
 * Messenger, with each dialog message tagged by this instance's MessengerToken. Send validates the
 * e-mails, copies them into the estimate's project info, starts an asynchronous request and
 * marshals its callback back to the dispatcher captured at the start, ending in CloseWindow. Note
 * editing follows Backup, then Commit or Revert, with CurrentNoteItem driving the note overlay.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Core.Busi.XactNet;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using Core.Data;
using Core.Data.SollaTro;
using Ixrerio.Busi.Collaboration;
using Core.Data.Res;
using Ixrerio.Data.Res;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Rpt.DataReports;
using Ixrerio.Busi.EDPL;
using Ixrerio.Rpt.DataParse;
using Ixrerio.Busi.PL;
using Ixrerio.MP.EWD.Model.XactContents.Collaboration;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.Dim;
using Ixrerio.Busi.PaymentTracker;
using RelayCommand = GalaSoft.MvvmLight.Command.RelayCommand;
using RS = Ixrerio.Data.Res.RS;
using ProjectDoc = Ixrerio.Data.ProjDoc.ProjectDoc;


namespace Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration
{
    public class CollaborationViewModel : PresenterDialog<ICollaborationModel>
    {
        #region MVVM setup stuff
        /// <summary>
        /// Starting height while the additional-info section is shown; the constructor copies it
        /// into _userHeight, which DialogHeight then returns and the view may change by resizing.
        /// </summary>
        private const int ADDITIONAL_INFO_HEIGHT = 780;
        /// <summary>
        /// Fixed heights used by NoAdditionalInfoHeight when the additional-info section is hidden:
        /// the first with the e-mail section collapsed, the second with it expanded.
        /// </summary>
        private const int NO_ADDITIONAL_INFO_EMAIL_COLLAPSED_HEIGHT = 180;
        private const int NO_ADDITIONAL_INFO_EMAIL_EXPANDED_HEIGHT = 400;
                
        /// <summary>
        /// Creation event
        /// </summary>
        public CollaborationViewModel()
            : base(null)
        {
            // Used without a model, so only the design-time setup and the messenger token run
            // here; no commands, editors or list handler are created on this path.
            SetUpDesignTimeData();
            PerformCommonInitialization();
        }

        /// <summary>
        /// Sets the design time data.  If you dont need to recreate any descendant stuff  
        /// move the content of this method to the constructor here
        /// </summary>
        private void SetUpDesignTimeData()
        {
            // Labels are filled only inside a designer; at run time this constructor leaves them
            // unset.
            if (IsInDesignMode)
            {
                InitializeLocalizedUITextProperties();
            }
        }
        #endregion

        /// <summary>
        /// Creation event
        /// </summary>
        /// <param name="model"></param>
        public CollaborationViewModel([NotNull] ICollaborationModel model)
            : base(model)
        {
            // The window opens at the full additional-info height; DialogHeight ignores this value
            // whenever the additional-info section is hidden.
            _userHeight = ADDITIONAL_INFO_HEIGHT;
            ResendLinkClickCommand = new RelayCommand(ExecuteResendLinkClickCommand);
            DeleteSelectedItemsCommand = new RelayCommand(ExecuteDeleteSelectedItemsCommand);
            KeyF9Command = new RelayCommand(ExecuteKeyF9Command);
            NoteClickCommand = new GalaSoft.MvvmLight.Command.RelayCommand<CollaborationItemViewModel>(ExecuteNoteClickCommand);
            NoteOkCommand = new RelayCommand(ExecuteNoteOkCommand);
            NoteCancelCommand = new RelayCommand(ExecuteNoteCancelCommand);
            // Import is offered only while the estimate has at least one line item.
            ImportAllItemsCommand = new RelayCommand(ExecuteImportAllItemsCommand, () => _model.EDPL.ED.GetNumberOfLineItems() > 0);
            // Editing the general note needs a non-empty item list; because the list changes
            // through the model, OnModelItemsListCollectionChanged raises CanExecuteChanged so
            // this check is made again.
            EditGeneralNoteCommand = new RelayCommand(ExecuteEditGeneralNoteCommand, () => ItemsList.Any());
            CancelCommand = new RelayCommand(ExecuteCancelCommand);
            SendCommand = new RelayCommand(ExecuteSendCommand);
            PreviewCommand = new RelayCommand(ExecutePreviewCommand);
            KeyDownCommand = new GalaSoft.MvvmLight.Command.RelayCommand<KeyEventArgs>(ExecuteKeyDownCommand);
            TrashIconClickCommand = new GalaSoft.MvvmLight.Command.RelayCommand<MouseButtonEventArgs>(ExecuteTrashIconClickCommand);
            ProvideCommandForKeyCommand = new GalaSoft.MvvmLight.Command.RelayCommand<ProvideCommandForKeyCommandArg>(ExecuteProvideCommandForKeyCommand);
            RtfEditorViewModel = new RtfEditorPresenter(_model.RtfEditorModel);
            NoteEditorViewModel = new RtfEditorPresenter(_model.NoteEditorModel);
            // Subscribed here and removed only in OnClosing, after the user agrees to discard
            // notes.
            _model.ItemsList.CollectionChanged += OnModelItemsListCollectionChanged;           
            PerformCommonInitialization();
            // Runs last because it writes labels and headers into _model through SetProperty, so
            // it needs the model-based setup above.
            InitializeLocalizedUITextProperties();
        }
        #region Temp code to support adding collaboration support to the WOEL
        private void PerformCommonInitialization()
        {
            // Set once per instance; a Send with this token reaches only view handlers registered
            // with the same value.
            MessengerToken = Guid.NewGuid().ToString();
        }
        #endregion

        private void InitializeLocalizedUITextProperties()
        {            
            // IsInDesignMode is tested first so that a designer instance, which has no model,
            // never reaches the estimate's profile code; only the code "5M" picks the alternate
            // insured label.
            if (!IsInDesignMode && _model.EDPL.ED.Xm8State.ProfileCode == "5M")
            {                
                InsuredEmailLabel = RS.XCC_CREATE_INSURED_EMAIL_GARDERA;
            }
            else 
            {                
                InsuredEmailLabel = RS.XCC_CREATE_INSURED_EMAIL;                         
            }
            // These three labels and the e-mail header are fixed strings, unlike the
            // resource-backed text around them.
            AdjusterEmailLabel = "Adjuster E-mail:";
            CCAdjusterLabel = "Send copy to me";
            EmailRtfHeader = "E-mail Text";
            // Header and text are chosen once, here, from IsAssignmentComplete: a complete
            // assignment shows the receipt wording, any other the additional-info wording.
            MessageHeader = IsAssignmentComplete ? RS.XCC_RECEIPT_HEADER : RS.XCC_ADDITIONAL_INFO_HEADER;
            MessageText = IsAssignmentComplete ? RS.XCC_RECEIPT_TEXT : RS.XCC_ADDITIONAL_INFO_TEXT;
            PreviewButtonText = RS.XCC_PREVIEW;
            SendButtonText = RS.GLOBAL_SEND;
            CancelButtonText = RS.CANCEL;
            ImportAllItemsLinkText = RS.XCC_IMPORT_ALL_ITEMS;
        }
        public RtfEditorPresenter NoteEditorViewModel { get; private set; }
        public RtfEditorPresenter RtfEditorViewModel  { get; private set; }

        #region Commands
        [NotNull]
        public RelayCommand ResendLinkClickCommand { get; private set; }

        [NotNull]
        public RelayCommand DeleteSelectedItemsCommand { get; private set; }

        [NotNull]
        public RelayCommand KeyF9Command { get; private set; }

        [NotNull]
        public GalaSoft.MvvmLight.Command.RelayCommand<CollaborationItemViewModel> NoteClickCommand { get; private set; }

        [NotNull]
        public RelayCommand NoteOkCommand { get; private set; }

        [NotNull]
        public RelayCommand NoteCancelCommand { get; private set; }

        [NotNull]
        public RelayCommand ImportAllItemsCommand { get; private set; }

        [NotNull]
        public RelayCommand EditGeneralNoteCommand { get; private set; }

        [NotNull]
        public RelayCommand CancelCommand { get; private set; }

        [NotNull]
        public RelayCommand SendCommand { get; private set; }

        [NotNull]
        public RelayCommand PreviewCommand { get; private set; }

        [NotNull]
        public GalaSoft.MvvmLight.Command.RelayCommand<KeyEventArgs> KeyDownCommand { get; private set; }

        [NotNull]
        public GalaSoft.MvvmLight.Command.RelayCommand<MouseButtonEventArgs> TrashIconClickCommand { get; private set; }

        [NotNull]
        public GalaSoft.MvvmLight.Command.RelayCommand<ProvideCommandForKeyCommandArg> ProvideCommandForKeyCommand { get; private set; }

        [NotNull]
        public RelayCommand PreviewEmailSectionCollapsedCommand { get; private set; }
        #endregion

        public IXm8State Xm8State
        {
            get
            {
                return _model.EDPL.ED.Xm8State;
            }
        }

        public bool IsAssignmentComplete
        {
            get
            {
                return _model.IsAssignmentComplete;
            }
        }

        /// <summary>
        /// This messenger token is provided and used by the messenger to identify the messages
        /// belonging to this specific instance.  This is necessary because this view model may be
        /// used by more than one view and windows.
        /// </summary>
        public string MessengerToken { get; private set; }

        /// <summary>
        /// Retrieves the common messenger from the estimate
        /// </summary>
        public Messenger Messenger
        {
            get
            {
                // Looked up from the estimate on every access rather than stored on this instance.
                return Ixrerio.Busi.EstimateData.EstimateMessenger.GetMessenger(_model.EDPL.ED);
            }
        }

        [NotNull]
        public ObservableCollection<CollaborationItemViewModel> ItemsList
        {
            get
            {
                // The model owns this collection; removals made by the delete commands go straight
                // into it and raise the CollectionChanged event hooked in the constructor.
                return _model.ItemsList;
            }
        }

        public string GeneralNote
        {
            get
            {
                return _model.GeneralNote;
            }
            set
            {
                // As with the other SetProperty-based setters, a value equal to the current one is
                // a no-op: no model write and no PropertyChanged.
                SetProperty<string>(
                    modelPropertyExpression: () => _model.GeneralNote,
                    newValue: value,
                    propertyExpression: () => GeneralNote);
            }
        }

        public bool EmailSectionVisible
        {
            get
            {
                return _model.EmailSectionVisible;
            }
            set
            {
                SetProperty<bool>(
                    modelPropertyExpression: () => _model.EmailSectionVisible,
                    newValue: value,
                    propertyExpression: () => EmailSectionVisible);
                // Both flags are recomputed on every set, even when SetProperty found no change.
                // Hiding the e-mail section makes this a receipt request for a complete estimate,
                // otherwise an additional-info request; showing it clears both. Example: hidden
                // with a complete estimate gives IsReceiptsRequest true and
                // IsAdditionalInformationRequest false.
                IsAdditionalInformationRequest = (!_model.EmailSectionVisible) && (!_model.EDPL.ED.IsCompleteStatus());
                IsReceiptsRequest = (!_model.EmailSectionVisible) && (_model.EDPL.ED.IsCompleteStatus());
                // DialogHeight depends on EmailSectionVisible through NoAdditionalInfoHeight, so
                // its binding must be told to read it again.
                OnChange("DialogHeight");
                OnChange(() => PreviewButtonVisible);
            }
        }

        public bool AdditionalInfoSectionVisible
        {
            get
            {
                return _model.AdditionalInfoSectionVisible;
            }
        }

        public string InsuredEmail
        {
            get
            {
                return _model.InsuredEmail;
            }
            set
            {
                SetProperty<string>(
                    modelPropertyExpression: () => _model.InsuredEmail,
                    newValue: value,
                    propertyExpression: () => InsuredEmail);
            }
        }

        public string InsuredEmailLabel
        {
            get
            {
                return _model.InsuredEmailLabel;
            }
            set
            {
                SetProperty<string>(
                    modelPropertyExpression: () => _model.InsuredEmailLabel,
                    newValue: value,
                    propertyExpression: () => InsuredEmailLabel);
            }
        }

        public bool InsuredEmailVisible
        {
            get
            {
                return _model.InsuredEmailVisible;
            }
        }

        public string AdjusterEmail
        {
            get
            {
                return _model.AdjusterEmail;
            }
            set
            {
                SetProperty<string>(
                    modelPropertyExpression: () => _model.AdjusterEmail,
                    newValue: value,
                    propertyExpression: () => AdjusterEmail);
            }
        }

        public string AdjusterEmailLabel
        {
            get
            {
                return _model.AdjusterEmailLabel;
            }
            set
            {
                SetProperty<string>(
                   modelPropertyExpression: () => _model.AdjusterEmailLabel,
                   newValue: value,
                   propertyExpression: () => AdjusterEmailLabel);
            }
        }

        public bool AdjusterEmailVisible
        {
            get
            {
                return _model.AdjusterEmailVisible;
            }
        }

        public bool CCAdjuster
        {
            get
            {
                return _model.CCAdjuster;
            }
            set
            {
                SetProperty<bool>(
                   modelPropertyExpression: () => _model.CCAdjuster,
                   newValue: value,
                   propertyExpression: () => CCAdjuster);
            }
        }

        public string CCAdjusterLabel
        {
            get
            {
                return _model.CCAdjusterLabel;
            }
            set
            {
                SetProperty<string>(
                   modelPropertyExpression: () => _model.CCAdjusterLabel,
                   newValue: value,
                   propertyExpression: () => CCAdjusterLabel);
            }
        }

        /// <summary>
        /// Property holds RTF string of input fields
        /// </summary>
        public string EmailRtf
        {
            get { return _model.EmailRtf; }
            set 
            {
                SetProperty<string>(
                   modelPropertyExpression: () => _model.EmailRtf,
                   newValue: value,
                   propertyExpression: () => EmailRtf);
            }
        }

        public string EmailRtfHeader { get { return _model.EmailRtfHeader; } 
            set 
            {
                SetProperty<string>(
                    modelPropertyExpression: () => _model.EmailRtfHeader,
                    newValue: value,
                    propertyExpression: () => EmailRtfHeader);
            }
        }

        public bool EmailRtfVisible
        {
            get 
            {
                return _model.EmailRtfVisible;
            }
        }

        public bool ResendLinkVisible 
        {
            get 
            {
                return _model.ResendLinkVisible;
            }
            set 
            {
                SetProperty<bool>(
                      modelPropertyExpression: () => _model.ResendLinkVisible,
                      newValue: value,
                      propertyExpression: () => ResendLinkVisible);
            }
        }

        public string MessageHeader { get { return _model.MessageHeader; } 
            set 
            {
                SetProperty<string>(
                    modelPropertyExpression: () => _model.MessageHeader,
                    newValue: value,
                    propertyExpression: () => MessageHeader);
            }
        }
        #region EWD#769

        private bool _isBusy;
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                // Raised on every set, even when the value is unchanged.
                _isBusy = value;
                OnChange("IsBusy");
            }
        }
        #endregion
        public string MessageText { get { return _model.MessageText; } 
            set 
             {
                 SetProperty<string>(
                     modelPropertyExpression: () => _model.MessageText,
                     newValue: value,
                     propertyExpression: () => MessageText);
            }
        }

        public ICollaborationNoteViewModel CurrentNoteItem
        {
            get
            {
                return _model.CurrentNoteItem;
            }
            set
            {
                // ReferenceEquals is used so that setting a different note object always counts as
                // a change, whatever that object's Equals does.
                SetProperty<ICollaborationNoteViewModel>(
                    modelPropertyExpression: () => _model.CurrentNoteItem,
                    newValue: value,
                    comparor: ReferenceEquals,
                    propertyExpression: () => CurrentNoteItem);
                // The overlay follows the item: non-null opens it, null closes it; this line runs
                // even when the reference did not change.
                ShowNoteOverlay = (_model.CurrentNoteItem != null);
            }
        }

        public string NoteEditorOkLabel
        {
            get
            {
                return RS.GENERIC_OK_BUTTON;
            }
        }

        public string NoteEditorCancelLabel
        {
            get
            {
                return RS.CANCEL;
            }
        }

        public bool ShowNoteOverlay
        {
            get
            {
                return _model.ShowNoteOverlay;
            }
            set
            {
                SetProperty<bool>(
                    modelPropertyExpression: () => _model.ShowNoteOverlay,
                    newValue:value,
                    propertyExpression: () => ShowNoteOverlay);
                // Sent on every set, whether the overlay opens, closes or stays the same.
                Messenger.Send(new FocusNoteMessage(), MessengerToken);
            }
        }

        public string ImportAllItemsLinkText
        {
            get
            {
                return _model.ImportAllItemsLinkText;
            }
            set
            {
                SetProperty<string>(
                     modelPropertyExpression: () => _model.ImportAllItemsLinkText,
                     newValue: value,
                     propertyExpression: () => ImportAllItemsLinkText);
            }
        }

        public bool Sent
        {
            get
            {
                // Set by the send callbacks; OnClosing reads the model's value to skip the discard
                // prompt once a request has gone out.
                return _model.Sent;
            }
        }
        public string PreviewButtonText
        {
            get
            {
                return _model.PreviewButtonText;
            }
            set
            {
                SetProperty<string>(
                     modelPropertyExpression: () => _model.PreviewButtonText,
                     newValue: value,
                     propertyExpression: () => PreviewButtonText);
            }
        }

        // Hiding the Preview button when the email content is not visible
        public bool PreviewButtonVisible
        {
            get
            {
                return EmailSectionVisible;
            }
            
        }

        public string PreviewHtml
        {
            get
            {
                // Built anew on each read from the estimate, the current e-mail RTF, the adjuster
                // e-mail and the last-used language; nothing is cached.
                return CollabUtils.GetCollaborationPreviewHTML(_model.EDPL.ED, EmailRtf, AdjusterEmail, Language.GetLastLanguage());
            }
        }

        public string SendButtonText
        {
            get
            {
                return _model.SendButtonText;
            }
            set
            {
                SetProperty<string>(
                     modelPropertyExpression: () => _model.SendButtonText,
                     newValue: value,
                     propertyExpression: () => SendButtonText);
            }
        }

        public string CancelButtonText
        {
            get
            {
                return _model.CancelButtonText;
            }
            set
            {
                SetProperty<string>(
                     modelPropertyExpression: () => _model.CancelButtonText,
                     newValue: value,
                     propertyExpression: () => CancelButtonText);
            }
        }

        public string GeneralNoteButtonText
        {
            get
            {
                return _model.GeneralNoteButtonText;
            }
        }

        public string ResendCollaborationLinkText
        {
            get
            {
                // The wording flips with IsAdditionalInformationRequest, which is why that setter
                // raises a change for this property.
                return IsAdditionalInformationRequest ? RS.RESEND_COLLABORATION : RS.CANCEL_RESEND;
            }
        }

        public bool IsAdditionalInformationRequest
        {
            get
            {
                return _model.IsAdditionalInformationRequest;
            }
            set
            {
                // After a real change it also refreshes the resend text and the preview button's
                // visibility, both of which bindings read separately.
                SetProperty<bool>(
                   modelPropertyExpression: () => _model.IsAdditionalInformationRequest,
                   newValue: value,
                   propertyExpression: () => IsAdditionalInformationRequest,
                   afterOnChangeFiredAction: () => { OnChange(() => ResendCollaborationLinkText); OnChange(() => PreviewButtonVisible); });
            }
        }

        public bool IsReceiptsRequest
        {
            get
            {
                return _model.IsReceiptsRequest;
            }
            set
            {
                SetProperty<bool>(
                   modelPropertyExpression: () => _model.IsReceiptsRequest,
                   newValue: value,
                   propertyExpression: () => IsReceiptsRequest);
            }
        }

        private int NoAdditionalInfoHeight
        {
            get
            {
                // Example: with the e-mail section hidden the dialog is 180 high, with it shown
                // 400.
                return !EmailSectionVisible ? NO_ADDITIONAL_INFO_EMAIL_COLLAPSED_HEIGHT : NO_ADDITIONAL_INFO_EMAIL_EXPANDED_HEIGHT;
            }
        }

        private int _userHeight;
        public int DialogHeight
        {
            get
            {
                // While additional info is shown the height is the user's, starting at 780;
                // otherwise it is one of the fixed heights, chosen by the e-mail section.
                return AdditionalInfoSectionVisible ? _userHeight : NoAdditionalInfoHeight;
            }
            set
            {
                // Resizing is remembered only in the additional-info layout; in the other layout a
                // set from the view is dropped, so the fixed height keeps applying.
                if (AdditionalInfoSectionVisible)
                {
                    _userHeight = value;
                }
            }
        }
        #region ICommand handling
        private void ExecuteResendLinkClickCommand()
        {
            // The resend link only toggles the e-mail section; that setter then recomputes the
            // request kind, the dialog height and the preview button.
            EmailSectionVisible = !EmailSectionVisible;
        }

        private void ExecuteDeleteSelectedItemsCommand()
        {
            // Confirmation comes first; after a yes the selection is requested from the view,
            // which answers through the callback with the selected items.
            AskYesNoQuestion(RS.XCC_ADJUST_REMOVE_ITEM, result =>
            {
                if (result)
                {
                    Messenger.Send(new GetSelectedItemsMessage()
                    {
                        Callback = items =>
                        {
                            // Nulls in the returned selection are skipped; each other item is
                            // removed from the model's list, firing CollectionChanged once per
                            // item.
                            items.Where(item => item != null).ForEach(item => ItemsList.Remove(item));
                        }
                    }, MessengerToken);
                }
            });
           
        }

        private void ExecuteTrashIconClickCommand(MouseButtonEventArgs eventArgs)
        {
            if (eventArgs != null)
            {
                // The clicked trash icon carries its row's item as DataContext; the item is read
                // before the question, so a yes removes that row.
                var element = eventArgs.Source as FrameworkElement;
                var item = element.DataContext as CollaborationItemViewModel;
                AskYesNoQuestion(RS.XCC_ADJUST_REMOVE_ITEM,result=>{
                    if (result)
                    {
                        ItemsList.Remove(item);
                    }
                 });              
            }
        }

        private void ExecuteKeyF9Command()
        {
            // The view reports the current selection; only its first item is opened, and an empty
            // or null selection does nothing.
            Messenger.Send(new GetSelectedItemsMessage(){
                    Callback = items =>
                    {
                        if (items != null && items.Count > 0)
                        {
                            OnNoteOpened(items[0]);
                        }
                    }
                }, MessengerToken);
        }

        private void ExecuteNoteClickCommand(CollaborationItemViewModel item)
        {
            if (item != null)
            {
                OnNoteOpened(item);                
                // Opening through CurrentNoteItem already sends a focus message via
                // ShowNoteOverlay, so a click sends a second one.
                Messenger.Send(new FocusNoteMessage(), MessengerToken);
            }
        }

        private void OnNoteOpened(CollaborationItemViewModel item)
        {
            if (item != null)
            {
                // The snapshot must be taken before the item becomes current, so that Cancel can
                // restore the text as it was when the note opened.
                item.Backup();
                CurrentNoteItem = item;
            }
        }

        private void ExecuteNoteOkCommand()
        {
            // Commit keeps the edits; clearing CurrentNoteItem then closes the overlay through its
            // setter.
            CurrentNoteItem.Commit();
            CurrentNoteItem = null;
        }

        private void ExecuteNoteCancelCommand()
        {
            // Revert restores the snapshot from OnNoteOpened before the overlay closes.
            CurrentNoteItem.Revert();
            CurrentNoteItem = null;
        }

        /// <summary>
        /// Adapts the model's general note to the same note interface as the items, so the overlay
        /// and its OK and Cancel commands edit it the same way. It edits a copy: Note is read from
        /// the model when built and written back only in Commit, so Revert, or leaving without OK,
        /// leaves the model untouched.
        /// </summary>
        public class GeneralNoteModelImpl : ICollaborationNoteViewModel
        {
            [NotNull]
            private readonly ICollaborationModel _model;

            public GeneralNoteModelImpl([NotNull] ICollaborationModel model)
            {
                _model = model;
                Note = model.GeneralNote;
                Description = RS.GENERAL_NOTE;
            }

            public string Description { get; set; }

            public string Note { get; set; }
           
            private GeneralNoteModelImpl _backup;

            public void Backup()
            {
                // The snapshot is another instance on the same model; its constructor reads the
                // model, then both fields are overwritten with the current values.
                _backup = new GeneralNoteModelImpl(_model);
                _backup.Description = Description;
                _backup.Note = Note;
            }

            public void Commit()
            {
                _backup = null;
                // Only here does the edited text reach the model; the snapshot is dropped first.
                _model.GeneralNote = Note;
            }

            public void Revert()
            {
                // Without a prior Backup, as when the general-note command opens it, there is
                // nothing to restore and the call does nothing.
                if (_backup != null)
                {
                    Description = _backup.Description;
                    Note = _backup.Note;
                    _backup = null;
                }
            }
        }

        /// <summary>
        /// Named by 197's contents-collaboration tools pane, which calls it each time the pane is entered: the bound
        /// values are read again from the model (OnChange with no name, as 142's other view models refresh).
        /// </summary>
        public void Refresh()
        {
            OnChange(string.Empty);
        }

        private void ExecuteImportAllItemsCommand()
        {
            // Existing notes trigger a disclaimer before the import; with none, the import starts
            // at once. Either way it runs through the model with a null callback.
            if (HasNote())
            {
                AskYesNoQuestion(RS.XCC_IMPORT_ALL_DISCLAIMER, result =>
                {
                    if (result)
                    {
                        _model.GetAllItemsListAsync(null);
                    }
                });
            }
            else
            {
                _model.GetAllItemsListAsync(null);
            }
            
        }

        private void ExecuteEditGeneralNoteCommand()
        {
            // A new wrapper is made each time, holding the model's current general note; Backup is
            // not called, so Cancel only drops the copy.
            CurrentNoteItem = new GeneralNoteModelImpl(_model);
        }

        private void OnModelItemsListCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Keeps EditGeneralNoteCommand's enabled state in step with whether ItemsList has
            // entries.
            EditGeneralNoteCommand.RaiseCanExecuteChanged();
        }

        private void ExecuteCancelCommand()
        {
            // OnClosing may ask the user; the window closes only when it returns true.
            if (OnClosing())
            {
                CloseWindow();
            }
        }
        public override void CloseWindow()
        {
            // Closed is set before the base close, so any OnClosing check that follows lets the
            // window go without asking again; the message lets the view close itself.
            _model.Closed = true;
            Messenger.Send(new CloseWindowMessage(), MessengerToken);  
            base.CloseWindow();
        }

        /// <summary>
        /// Base shapes for messages that hand a callback to the view; the view runs Callback to
        /// return its answer.
        /// </summary>
        public abstract class MessageWithCallback
        {         
            public Action Callback;
        }

        public abstract class MessageWithCallbackParameter<ParameterType>
        {
            public Action<ParameterType> Callback;
        }

        public class ShowPreviewMessage
        {
            public CollaborationPreviewViewModel ViewModel;
        }

        /// <summary>
        /// Answered by the view with its currently selected items; used by Delete and F9.
        /// </summary>
        public class GetSelectedItemsMessage : MessageWithCallbackParameter<ObservableCollection<CollaborationItemViewModel>>
        {
        }

        /// <summary>
        /// Sent after a successful additional-info request; the receiver connects with Xm8State and
        /// reports the outcome through OnAfterConnect.
        /// </summary>
        public class ConnectToXactNetMessage
        {
            public IXm8State Xm8State;
            public Action<bool> OnAfterConnect;
        }

        public class CloseWindowMessage
        {
        }

        public class FocusNoteMessage
        {
        }

        public class ShowMessageMessage
        {
            public string Message;
        }

        public override bool OnClosing()
        {
            // No prompt once the dialog is marked closed or the request was sent, nor when no item
            // has a note; each of those cases returns true.
            if (!_model.Closed && !_model.Sent)
            {
                if (HasNote())
                {
                    bool retVal = false;
                    // On yes the list handler is unhooked and Closed is set, so the later
                    // CloseWindow and any repeated OnClosing check pass without a second question.
                    AskYesNoQuestion(RS.XCC_ADJUST_CLOSE_DISCLAIMER, result =>
                    {
                        retVal = result;
                        if (result)
                        {
                            _model.ItemsList.CollectionChanged -= OnModelItemsListCollectionChanged;
                            _model.Closed = true;
                        }
                    });
                    // retVal starts false and is changed only by the callback; if the callback has
                    // not run by this return, the caller keeps the window open.
                    return retVal;
                }
                                        
            }

            return true;
        }
        #region EWD#699
        private void ExecuteSendCommand()
        {
            // Sent is cleared first, so OnClosing prompts again if this attempt fails or stops at
            // validation.
            _model.Sent = false;
            // Captured on the calling UI thread so the asynchronous callbacks below can send their
            // UI work back through Invoke.
            var dispatcher = Dispatcher.CurrentDispatcher;
            #region Validate the email (if visible) and Additional info

            // Validation of Additional Info                    
            if (EmailSectionVisible)
            {
                InsuredEmail = InsuredEmail.Trim().ToLowerInvariant();
                AdjusterEmail = AdjusterEmail.Trim().ToLowerInvariant();
                // Order of checks: a visible empty field first, then the format of the insured
                // address, then the adjuster's; each failure shows one message and stops the send.
                if ((InsuredEmailVisible && string.IsNullOrEmpty(InsuredEmail))
                    || (AdjusterEmailVisible && string.IsNullOrEmpty(AdjusterEmail)))
                {
                    Messenger.Send(new ShowMessageMessage() { Message = RS.XCC_ADJUST_AND_INSURED_EMAILS_REQUIRED }, MessengerToken);
                    return;
                }

                if (!Mail.IsEmailValid(InsuredEmail) && InsuredEmailVisible)
                {
                    Messenger.Send(new ShowMessageMessage() { Message = RS.XCC_INSURED_EMAIL_INVALID }, MessengerToken);
                    return;
                }

                if (!Mail.IsEmailValid(AdjusterEmail) && AdjusterEmailVisible)
                {
                    Messenger.Send(new ShowMessageMessage() { Message = RS.XCC_ADJUSTER_EMAIL_INVALID }, MessengerToken);
                    return;
                }                
            }

            #endregion Validate the email (if visible) and Additional info

            // RunValidation is the base dialog's check; a false result ends the send here without
            // a message from this method.
            if (RunValidation())
            {
                // An additional-info request needs at least one item; a receipt request does not.
                if (IsAdditionalInformationRequest && ItemsList.Count == 0)
                {
                    Messenger.Send(new ShowMessageMessage() { Message = RS.XCC_ADJUST_NO_ITEMS }, MessengerToken);
                    return;
                }

                IsBusy = true;
                var edpl = _model.EDPL;
                var xm8State = edpl.ED.Xm8State;
                var service = new SmartObjectService(xm8State);
                // Read before PopulateProjectInfoDocEmailContent; only the receipt request uses
                // it, to say whether the estimate has no collaboration project yet.
                bool isSessionCreation = !((ProjectDoc)edpl.ED).HasCollabProject;
                // E-mail fields are copied into the estimate's project info before either request
                // starts.
                PopulateProjectInfoDocEmailContent();
                if (IsReceiptsRequest)
                {
                    string zipFile;
                    List<ReportFileInfo> files;
                    // Reports are packaged into a zip, whose path and file list come back through
                    // the out parameters.
                    PackageEstimate pe = new PackageEstimate(edpl.ED, (PriceList)null);
                    pe.PackageSollaTroReportsToZip(out zipFile, out files);

                    // send the reports zip to xc collab
                    CollabUtils.SendReportsToSollaTroorationAsync(service, zipFile, files, edpl.ED, Language.GetLastLanguage(), true, success =>
                    {
                        if (success)
                        {
                            // On a successful upload the zip's whole folder is deleted on the UI
                            // thread; on failure it stays on disk.
                            Invoke(dispatcher, () =>
                            {
                                //delete the zip folder
                                Directory.Delete(Path.GetDirectoryName(zipFile), true);
                            });
                        }
                    }
                    );

                    // send the request to run XCC
                    CollabUtils.CreateCollaborationReceiptRequestAsync(service, edpl.ED, Language.GetLastLanguage(), true, isSessionCreation,
                        (success, reason) =>
                        {
                            // Sent is set on whatever thread runs the callback, before the UI work
                            // is queued.
                            _model.Sent = success;
                            if (success)
                            {
                                // Success and failure both show a message and close the window;
                                // only the text differs, a fixed resource on success and the
                                // returned reason on failure.
                                Invoke(dispatcher, () =>
                                {
                                    base.ShowInfoWithNoParent(RS.XCC_CLOSE_AND_CONNECT);
                                    CloseWindow();
                                });
                            }
                            else
                            {
                                Invoke(dispatcher, () =>
                                {
                                    base.ShowInfoWithNoParent(reason);
                                    CloseWindow();
                                });
                            }
                        });
                }
                else
                {
                    // Notes are keyed by item ID, with a null item mapped to key -1 and an empty
                    // note; ToDictionary throws if two entries yield the same key, so IDs must be
                    // unique and at most one null may appear.
                    var notes = ItemsList.ToDictionary(
                        item =>
                        {
                            return (item == null) ? -1 : item.ID;
                        }, item =>
                        {
                            return (item == null) ? string.Empty : item.Note;
                        });

                    // The request carries the per-item notes, the general note, the request-kind
                    // flag, a new XWDateTime(true) and the last-used language.
                    CollabUtils.CreateSollaTroorationRequestAsync(service, edpl, notes, GeneralNote, IsAdditionalInformationRequest, new XWDateTime(true), Language.GetLastLanguage(),
                          success =>
                          {
                              _model.Sent = success;
                              // Sent without MessengerToken, unlike this dialog's own messages.
                              Messenger.Send(new XCRefreshMessage(true, null));
                              if (!success)
                              {
                                  // Failure skips the connect step and goes to
                                  // OnAfterConnect(false), which clears IsBusy, reports the
                                  // failure and closes.
                                  Invoke(dispatcher, () => OnAfterConnect(false));
                                  return;
                              }

                              // On success the view is asked to connect; it passes the outcome to
                              // OnAfterConnect, which ends the busy state and closes the dialog.
                              Invoke(dispatcher, () =>
                              { Messenger.Send(new ConnectToXactNetMessage() { Xm8State = xm8State, OnAfterConnect = OnAfterConnect }, MessengerToken); });
                          });

                }
            }
        }
        #endregion
        /// <summary>
        /// Runs action on the dispatcher's thread: at once when already on it, queued with
        /// BeginInvoke otherwise. With no dispatcher the action runs on the current thread; with a
        /// dispatcher but no action nothing happens.
        /// </summary>
        private static void Invoke(Dispatcher dispatcher, Action action)
        {
            if (dispatcher != null)
            {
                if (action != null)
                {
                    if (dispatcher.CheckAccess())
                    {
                        SysAction.RunAction(action);
                    }
                    else
                    {
                        dispatcher.BeginInvoke(action);
                    }
                }
            }
            else
            {
                SysAction.RunAction(action);
            }
        }

        private void PopulateProjectInfoDocEmailContent()
        {
            // Copies the validated e-mail fields into the estimate's collaboration project info.
            // Each field is written only when it differs, and only then is the estimate flagged
            // Changed; for example, with only the RTF body new, Changed is set once, for the body.
            EstData ed = _model.EDPL.ED;
            ProjectInfoDoc projectInfoDoc = ((ProjectDoc)ed).CollabProject.ProjectInfo;

            if (!InsuredEmailVisible)
            {
                // A hidden insured field is cleared on the view model itself, so the field and the
                // model become empty too.
                InsuredEmail = string.Empty;
            }
            if (projectInfoDoc.InsuredEmail != InsuredEmail)
            {
                projectInfoDoc.InsuredEmail = InsuredEmail;
                ed.Changed = true;
            }

            // A hidden adjuster field is stored as empty, but unlike the insured field the view
            // model's value is kept.
            string newAdjusterEmail = AdjusterEmailVisible ? AdjusterEmail : string.Empty;
            if (projectInfoDoc.ClaimRepDoc.Email != newAdjusterEmail)
            {
                projectInfoDoc.ClaimRepDoc.Email = newAdjusterEmail;
                ed.Changed = true;
            }

            if (projectInfoDoc.EmailContent != EmailRtf)
            {
                projectInfoDoc.EmailContent = EmailRtf;
                ed.Changed = true;
            }

            if (projectInfoDoc.CCAdjuster != CCAdjuster)
            {
                projectInfoDoc.CCAdjuster = CCAdjuster;
                ed.Changed = true;
            }
        }

        private void ExecutePreviewCommand()
        {
            // A DummyModel backs the preview view model; the HTML is generated at this moment and
            // handed over in the message for the view to display.
            Messenger.Send(new ShowPreviewMessage()
            {
                ViewModel = new CollaborationPreviewViewModel(new DummyModel())
                {
                    PreviewHtml = PreviewHtml
                }
            }, MessengerToken);
        }

        private void ExecuteKeyDownCommand(KeyEventArgs e)
        {
            if (e != null)
            {
                // The key goes through the same lookup as ProvideCommandForKeyCommand, with a
                // handler that executes each returned command with a null parameter;
                // OriginalSource is passed as Target so the Delete rule can see which control had
                // focus.
                ExecuteProvideCommandForKeyCommand(new ProvideCommandForKeyCommandArg()
                {
                    Key = e.Key,
                    CommandsHandler = providedCommands=>
                    {
                        if (providedCommands != null)
                        {
                            foreach (var command in providedCommands)
                            {
                             command.Execute(null);
                            }
                        }
                    },
                    Target = e.OriginalSource
                });
            }
        }

        private void ExecuteProvideCommandForKeyCommand(ProvideCommandForKeyCommandArg arg)
        {
            if (arg != null)
            {
                // Collects the commands for a key and always hands the list to CommandsHandler,
                // empty for keys not listed here.
                var commands = new List<ICommand>();
                switch (arg.Key)
                {
                    case Key.Escape:
                        // Escape closes the note overlay if it is open, otherwise it asks to
                        // cancel the whole dialog.
                        commands.Add(ShowNoteOverlay ? (ICommand)NoteCancelCommand : CancelCommand);
                        break;
                    case Key.Delete:
                        // Delete removes items only when the key did not come from a text box or
                        // check box, so those controls keep their own Delete behaviour; a null
                        // target yields nothing.
                        if (arg.Target != null && !(arg.Target is TextBox) && !(arg.Target is CheckBox))
                        {
                            commands.Add(DeleteSelectedItemsCommand);
                        }
                        break;
                    case Key.F9:
                        // F9 opens the note of the first selected item.
                        commands.Add(KeyF9Command);
                        break;
                }
                arg.CommandsHandler(commands);
            }
        }
        #region EWD#699
        private void OnAfterConnect(bool results)
        {
            // Busy ends and the window closes on every outcome; a failure first shows the not-sent
            // message.
            IsBusy = false;
            if (!results)
            {
                Messenger.Send(new ShowMessageMessage() { Message = RS.XCC_REQUEST_NOT_SENT }, MessengerToken);
            }
            CloseWindow();
        }
        #endregion
        #endregion

        private bool HasNote()
        {
            // True when any non-null item has a note; OnClosing and the import command use it to
            // decide whether to warn.
            return ItemsList.Any(item => item != null && item.HasNote);
        }

        #region PresenterDialogCommonFunctions
        /// <summary>
        /// Override - typically for lookups, used to initialize the model.
        /// </summary>
        public override void Initialized()
        {
        }
        #endregion

        #region SetProperty extensions

        /// <summary>
        /// Updates the model and fires the Onchange event.  
        /// 1. Updates by calling the Model's setter.  
        /// 2. Fires the onchange event.  Note that you could have specified fire twice or none at all, but this little function
        ///    performs both to make implementation easier, and you can always fire the onchange event again afterward manually.
        ///  
        /// </summary>
        /// <remarks>
        /// Uses equality comparison to determine whether to change the model value.  If no change then its a no operation.
        /// </remarks>
        /// <typeparam name="PropertyType"></typeparam>
        /// <param name="modelPropertyExpression">A lambda expression to the model's property -- for updating hte model.  e.g.: () => _model.Amount</param>
        /// <param name="newValue">The new value</param>
        /// <param name="propertyExpression">A lambda expression to the viewmodel's property -- for Onchange calls.  e.g.: () => Amount</param>
        protected void SetProperty<PropertyType>(
            [NotNull]Expression<Func<PropertyType>> modelPropertyExpression,
            PropertyType newValue,
            [NotNull]Expression<Func<PropertyType>> propertyExpression,
            Action afterOnChangeFiredAction = null)
        {
            // The default comparer: value types use Equals; for reference types a null current
            // value matches only a null new value, otherwise Equals decides. Example: current "a"
            // and new "a" give true, so nothing is written or raised.
            SetProperty(
                modelPropertyExpression,
                newValue,
                (first, second) =>
                {
                    if (typeof(PropertyType).IsValueType)
                    {
                        return first.Equals(second);
                    }
                    if (first != null)
                    {
                        return first.Equals(second);
                    }
                    return (second == null);
                },
                propertyExpression,
                afterOnChangeFiredAction);
        }

        protected void SetProperty<PropertyType>(
            [NotNull]Expression<Func<PropertyType>> modelPropertyExpression,
            PropertyType newValue,
            [NotNull]Func<PropertyType, PropertyType, bool> comparor,
            [NotNull]Expression<Func<PropertyType>> propertyExpression,
            Action afterOnChangeFiredAction = null)
        {
            // The current value is read through the view model's getter named by
            // propertyExpression, which for these properties reads the model; both expressions
            // must be plain property accesses, or the casts throw.
            var propInfo = (PropertyInfo)((MemberExpression)propertyExpression.Body).Member;
            object currentValueObject = propInfo.GetGetMethod().Invoke(this, null);
            PropertyType currentValue = (PropertyType)currentValueObject;
            // Only on a difference: the setter of the property named by modelPropertyExpression is
            // invoked on _model, then the view model's change is raised, then the optional
            // follow-up runs.
            if (!comparor(currentValue, newValue))
            {
                ((PropertyInfo)((MemberExpression)modelPropertyExpression.Body).Member).GetSetMethod().Invoke(_model, new object[] { newValue });
                OnChange(propertyExpression);
                SysAction.RunAction(afterOnChangeFiredAction);
            }
        }
        #endregion
    }
}
