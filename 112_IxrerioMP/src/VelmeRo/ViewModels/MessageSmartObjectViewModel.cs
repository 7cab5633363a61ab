/*
 * Runs the messages category of the list. The constructor creates a private paged data handler,
 * points it at the current filter, adds a From and a To subcategory, and creates the commands. A
 * filter change goes through OnSelectedFilterChanged into SetFilterOnPagedDataHandler, which sets
 * the handler's inbox flag and user filter. The handler fetches pages through the interface model
 * and turns each record into a MessageRow. Add, reply and view build a MessageDlgPresenter and
 * pass it to ShowMessageDlg subscribers, and closing the dialog refreshes the list. Cleanup
 * removes the two subscriptions the constructor adds.
 */
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.XactNet.InterfaceModel;
using Ixrerio.MP.VelmeRo.Model;
using Ixrerio.MP.VelmeRo.Presenter;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixrerio.MP.VelmeRo.ViewModels
{
    public class MessageSmartObjectViewModel : VelmeRoSmartObjectBaseViewModel<MessageRow>
    {
        #region Fields

            private const string MESSAGES_ICON = "XA-folder-plus-icon.png";
            /// <summary>
            /// Reply subjects are cut to this many characters after the "RE: " prefix is added.
            /// </summary>
            private const int MAX_LEN_SUBJECT = 58;

            private bool _isAddVisible;
            private bool _isReplyVisible;
            private bool _isResendVisible;
            private bool _isFromVisible;
            private bool _isToVisible;
            private MessagePagedDataHandler _pagedDataHandler;

        #endregion

        #region Events

            /// <summary>
            /// Receives each dialog presenter built by add, reply and view. Subscribers are
            /// expected to show it.
            /// </summary>
            public event Action<MessageDlgPresenter> ShowMessageDlg;

        #endregion

        #region Constructor

            public MessageSmartObjectViewModel(XactNetCommunicationsInterfaceModel interfaceModel, RelayCommand activateRegisterConnectCommand)
                : base(RS.XC_UI_SO_SL_ALL_MSGS, MESSAGES_ICON, LordeVexBoxType.Messages, activateRegisterConnectCommand, interfaceModel)
            {
                // With no interface model the constructor stops here. The handler, subcategories
                // and all commands are then left unset, and DataHandler returns null.
                if (_interfaceModel == null)
                {
                    return;
                }

                // Cleanup removes this subscription.
                ControlCenterSingleton.Instance.ResetTheActivateRegisterConnectButtonText += ResetTheActivateRegisterConnectButtonText;

                _pagedDataHandler = new MessagePagedDataHandler(_interfaceModel);
                _pagedDataHandler.GetPagedDataCompleted += HandleGetPagedDataCompleted;

                // Copies the current filter and user filter into the new handler. A Refresh is
                // requested only if the selected user filter differs from the handler's default.
                SetFilterOnPagedDataHandler();

                // SetCounts depends on this order: it writes the inbox count to index 0 and the
                // outbox count to index 1.
                BuildChildren();

                AddCommand = new RelayCommand(OnAdd);
                // Reply, resend and view start disabled. OnSelectedRowsChanged enables them once
                // at least one row is selected.
                ReplyCommand = new RelayCommand(OnReply) { IsEnabled = false };
                ResendCommand = new RelayCommand(OnResend) { IsEnabled = false };
                ViewCommand = new RelayCommand(OnView) { IsEnabled = false };
            }

        #endregion

        #region VelmeRoSmartObjectViewModel Overrides

            public override PagedSmartListDataHandler DataHandler { get { return _pagedDataHandler; } }

            /// <summary>
            /// Deletion is allowed as soon as any row is selected. Nothing else about the rows is
            /// checked.
            /// </summary>
            protected override bool AreAllSelectedItemsDeletable()
            {
                return SelectedRows != null && SelectedRows.Count > 0;
            }

            protected override void OnDelete()
            {
                VerifyDelete(answer =>
                {
                    if (answer)
                    {
                        // Maps each selected row's Name to its Inbox flag. Dictionary.Add throws
                        // ArgumentException if two selected rows share a Name.
                        var selectedNames = new Dictionary<string, bool>();
                        foreach (MessageRow row in SelectedRows)
                        {
                            selectedNames.Add(row.Name, row.Inbox);
                        }
                        // OnDeleteComplete receives the deleted names and refreshes only if that
                        // list is not empty.
                        _interfaceModel.DeleteMessages(selectedNames, OnDeleteComplete);
                    }
                });
            }

            protected override void OnSelectedFilterChanged()
            {
                base.OnSelectedFilterChanged();

                // Add shows whenever messages are allowed. Reply shows only under the From filter
                // and Resend only under the To filter. The From column is hidden under the To
                // filter, the To column under the From filter, and the All filter shows both.
                IsAddVisible = _interfaceModel.Xm8State.IsAvailable(AvailableEnum.AllowMessages);
                IsReplyVisible = SelectedFilter == LordeVexFilterType.From && _interfaceModel.Xm8State.IsAvailable(AvailableEnum.AllowMessages);
                IsResendVisible = SelectedFilter == LordeVexFilterType.To && _interfaceModel.Xm8State.IsAvailable(AvailableEnum.AllowMessages);
                IsFromVisible = SelectedFilter != LordeVexFilterType.To;
                IsToVisible = SelectedFilter != LordeVexFilterType.From;

                SetFilterOnPagedDataHandler();
            }

            protected void SetFilterOnPagedDataHandler()
            {
                var handler = DataHandler as MessagePagedDataHandler;
                if (handler != null)
                {
                    // Filter to inbox flag: All gives null (both boxes), From gives true, and any
                    // other filter gives false.
                    bool? inBox = null;
                    if (SelectedFilter != LordeVexFilterType.All)
                    {
                        inBox = SelectedFilter == LordeVexFilterType.From;
                    }

                    // Nullable comparison, so moving from All (null) to To (false) counts as a
                    // change.
                    bool boxChanged = inBox != handler.Inbox;
                    if (boxChanged)
                    {
                        handler.Inbox = inBox;
                    }

                    bool userChanged = handler.UserFilter != SelectedUserFilter;
                    if (userChanged)
                    {
                        handler.UserFilter = SelectedUserFilter;
                    }

                    // A Refresh is requested only when the user filter changed. A change to Inbox
                    // alone is stored on the handler without a Refresh call here.
                    if (userChanged) // yes... userFilter is not a typo
                    {
                        Refresh(RefreshPagedDataEventArgs.RefreshReason.SearchChanged);
                    }
            }
            }

            protected override void OnSelectedRowsChanged()
            {
                base.OnSelectedRowsChanged();

                // All three commands are enabled for any nonzero selection, but OnReply and OnView
                // act only on the first selected row.
                bool have_selectedRows = SelectedRows != null && SelectedRows.Count > 0;
                ReplyCommand.IsEnabled = have_selectedRows;
                ResendCommand.IsEnabled = have_selectedRows;
                ViewCommand.IsEnabled = have_selectedRows;
            }

            public override void UpdateCountInformation()
            {
            // Asks for counts for the current user only when that user filter is selected. The
            // callback passes the result dictionary to SetCounts.
            _interfaceModel.GetCounts(SelectedUserFilter == LordeVexUserFilterType.Current, "MESSAGES", results => { SetCounts(results); });
            }

            public void SetCounts([CanBeNull] Dictionary<string, int> counts)
            {
                // A null result sets the category and both subcategories to zero.
                if (counts == null)
                {
                    Count = 0;
                    SubCategories[0].Count = 0;
                    SubCategories[1].Count = 0;
                    return;
                }

                int intCount;
                // Each missing key reads as 0. For example, {"MESSAGES": 5, "MESSAGES\INBOX": 3}
                // sets Count to 5, index 0 to 3 and index 1 to 0.
                Count = counts.TryGetValue("MESSAGES", out intCount) ? intCount : 0;
                SubCategories[0].Count = counts.TryGetValue(@"MESSAGES\INBOX", out intCount) ? intCount : 0;
                SubCategories[1].Count = counts.TryGetValue(@"MESSAGES\OUTBOX", out intCount) ? intCount : 0;
            }

            private void OnDeleteComplete(System.Collections.ObjectModel.ObservableCollection<string> deleted)
            {
                // Refreshes only when at least one name came back as deleted.
                if (deleted.Count() > 0)
                {
                    Refresh(RefreshPagedDataEventArgs.RefreshReason.Delete);
                }
            }

        #endregion

        #region Public Properties

            /// <summary>
            /// Opens an empty, editable message dialog addressed from the registered company.
            /// </summary>
            public RelayCommand AddCommand { get; private set; }

            public bool IsAddVisible
            {
                get { return _isAddVisible; }
                private set
                {
                    _isAddVisible = value;
                    OnChanged("IsAddVisible");
                }
            }

            public bool IsReplyVisible
            {
                get { return _isReplyVisible; }
                private set
                {
                    _isReplyVisible = value;
                    OnChanged("IsReplyVisible");
                }
            }

            public bool IsResendVisible
            {
                get { return _isResendVisible; }
                private set
                {
                    _isResendVisible = value;
                    OnChanged("IsResendVisible");
                }
            }

            public bool IsFromVisible
            {
                get { return _isFromVisible; }
                set
                {
                    _isFromVisible = value;
                    OnChanged("IsFromVisible");
                }
            }

            public bool IsToVisible
            {
                get { return _isToVisible; }
                set
                {
                    _isToVisible = value;
                    OnChanged("IsToVisible");
                }
            }

            public RelayCommand ReplyCommand { get; private set; }

            public RelayCommand ResendCommand { get; private set; }

            public RelayCommand ViewCommand { get; private set; }

        #endregion

        #region Actions

            private void BuildChildren()
            {
                SubCategories.Add(new VelmeRoController(RS.XC_UI_MSG_SL_FROM_COMM, FOLDER_ICON, LordeVexBoxType.Messages, LordeVexFilterType.From));
                SubCategories.Add(new VelmeRoController(RS.XC_UI_MSG_SL_TO_COMM, FOLDER_ICON, LordeVexBoxType.Messages, LordeVexFilterType.To));
            }

            private void OnAdd()
            {
                string companyCode;
                // HasRegistered returns the company code through its out parameter. A false result
                // shows the not-registered warning instead of a dialog.
                var companyRegistered = _interfaceModel.HasRegistered(out companyCode);
                if (companyRegistered)
                {
                    // The model is editable, has no record, and its Address is the company code.
                    var model = new MessageDlgModel(false, _interfaceModel.Xm8State, null) { Address = companyCode };
                    var presenter = new MessageDlgPresenter(model);
                    // Closing the dialog always refreshes with reason Cancel, whatever happened
                    // inside it.
                    presenter.WindowClosedEvent += m => { Refresh(RefreshPagedDataEventArgs.RefreshReason.Cancel); };
                    SysAction.RunAction(ShowMessageDlg, presenter);
                }
                else
                {
                    SendWarning(RS.COMPANY_NOT_REGISTERED);
                }
            }

            private void OnReply()
            {
                string companyCode;
                var companyRegistered = _interfaceModel.HasRegistered(out companyCode);
            
                if (companyRegistered)
                {
                    // Only the first selected row is replied to. If nothing is selected, nothing
                    // happens.
                    var selectedMessage = SelectedRows.FirstOrDefault() as MessageRow;
                    if (selectedMessage != null)
                    {
                        var to = selectedMessage.From;
                        // The reply goes back to the original sender. With a 60-character subject,
                        // "RE: " plus the subject is 64 characters, which is cut to 58: the prefix
                        // and the first 54 characters. A null subject becomes "RE: ".
                        var sub = "RE: " + selectedMessage.Subject;
                        if (sub.Length > MAX_LEN_SUBJECT)
                            sub = sub.Substring(0, MAX_LEN_SUBJECT);
                        // The reply record is sent from the company code and keeps the original
                        // row's Name.
                        var rec = new MessageRecord { Subject = sub, To = to, From = companyCode, Name = selectedMessage.Name };

                        string errors;
                        var model = CreateMessageDlgModel(rec, false, out errors);
                        var presenter = new MessageDlgPresenter(model);
                        presenter.WindowClosedEvent += m => { Refresh(RefreshPagedDataEventArgs.RefreshReason.Cancel); };
                        SysAction.RunAction(ShowMessageDlg, presenter);
                        // Attachment errors from building the model are shown after the presenter
                        // has been passed on.
                        if (!string.IsNullOrEmpty(errors))
                        {
                            SendWarning(errors);
                        }
                    }
                }
                else
                {
                    SendWarning(RS.COMPANY_NOT_REGISTERED);
                }
            }

            private void OnResend()
            {
                // IsRegistered is checked here. The company code is not needed because the user
                // code from Xm8State is sent instead.
                if (!_interfaceModel.IsRegistered())
                {
                    SendWarning(RS.COMPANY_NOT_REGISTERED);
                    return;
                }

                // Collects the Name of every selected row, not only the first.
                var nameList = SelectedRows.Cast<MessageRow>().Select(row => row.Name).ToArray();
                if (nameList.Count() > 0)
                {
                    // ReSharper disable SuspiciousTypeConversion.Global
                    var service = (SmartObjectService)_interfaceModel.SmartObjectHelper;
                    // ReSharper restore SuspiciousTypeConversion.Global
                    var userCode = (_interfaceModel.Xm8State).UserCode;
                    // The callback refreshes whether or not the resend succeeded.
                    service.ResendMessagesAsync(userCode, nameList.ToArray(), success => { Refresh(RefreshPagedDataEventArgs.RefreshReason.Cancel); });
                }
            }

            private void OnView()
            {
                // Views only the first selected row. The full record, including body and
                // attachments, is fetched by user code, inbox flag and name.
                var selectedMessage = SelectedRows.FirstOrDefault() as MessageRow;
                if (selectedMessage != null)
                {
                    var me = _interfaceModel.Xm8State.Xm8Tables.Message;
                    var compCode = _interfaceModel.Xm8State.UserCode;
                    var flavor = selectedMessage.Inbox;
                    var name = selectedMessage.Name;
                    me.GetAsync(compCode, flavor, name,
                        (success, rec) =>
                            {
                                // On a failed fetch no dialog is shown and no warning is raised.
                                if (success)
                                {
                                    // They can't send to someone to which they are not registered!  So it is readonly.
                                    string errors;
                                    var model = CreateMessageDlgModel(rec, true, out errors);
                                    var presenter = new MessageDlgPresenter(model);
                                    // The title is the mail-from label followed by the sender from
                                    // the fetched record.
                                    presenter.Title = RS.XC_UI_MSG_SL_MAIL_FROM + rec.From;
                                    presenter.WindowClosedEvent += m =>
                                        {
                                            // Track the status so we can update the messages list (status changes on unopened
                                            // received messages)
                                            if (rec.Status != MessageStatus.Opened && rec.Inbox)
                                            {
                                                // The local record is marked Opened before the
                                                // update is sent. The list is refreshed only if the
                                                // update reports success.
                                                rec.Status = MessageStatus.Opened;
                                                _interfaceModel.Xm8State.Xm8Tables.Message.UpdateAsync(_interfaceModel.Xm8State.UserCode, rec.Inbox, rec.Name, rec, b => { if (b) { Refresh(RefreshPagedDataEventArgs.RefreshReason.Updated); } });
                                            }
                                        };
                                    SysAction.RunAction(ShowMessageDlg, presenter);
                                    if (!string.IsNullOrEmpty(errors))
                                    {
                                        SendWarning(errors);
                                    }
                                }
                            });
                }
            }

            [NotNull]
            private MessageDlgModel CreateMessageDlgModel([NotNull] MessageRecord rec, bool readOnly, out string errors)
            {
                // Starts empty. Each attachment error is appended on its own line, so two failures
                // "A" and "B" give "A\nB". An empty string means no errors.
                errors = "";
                var model = new MessageDlgModel(readOnly, _interfaceModel.Xm8State, rec) { Address = rec.From, SendTo = rec.To, Subject = rec.Subject, RtfText = rec.Message };
                // Attach holds zip bytes. A null or empty array skips attachment loading entirely.
                if (rec.Attach != null && rec.Attach.Length > 0)
                {
                    var zip = new XactZip();
                    string errMessage;
                    zip.Load(rec.Attach, out errMessage);
                    string fileName = null;
                    // Each zip entry is read in index order and added to the model with the file
                    // name stored in that entry.
                    for (int num = 0; num < zip.Count; num++)
                    {
                        var bytes = zip.ReadFile(num, out fileName);
                    
                        Attachment attachment;
                        string errMessage2;
                        model.AddAttachment(bytes, fileName, out attachment, out errMessage2);
                        if (!string.IsNullOrEmpty(errMessage2))
                        {
                            errors = string.IsNullOrEmpty(errors) ? errMessage2 : (errors + "\n" + errMessage2);
                        }
                    }
                }

                return model;
            }

        #endregion

        #region IDisposable Methods

            /// <summary>
            /// Null checks are needed because an early return in the constructor leaves the handler
            /// unset.
            /// </summary>
            public override void Cleanup()
            {
                if (ControlCenterSingleton.Instance != null)
                {
                    ControlCenterSingleton.Instance.ResetTheActivateRegisterConnectButtonText -= ResetTheActivateRegisterConnectButtonText;
                }

                if (_pagedDataHandler != null)
                {
                    _pagedDataHandler.GetPagedDataCompleted -= HandleGetPagedDataCompleted;
                }
            }

        #endregion

        #region MyPagedDataHandler

            /// <summary>
            /// Fetches message pages. Inbox null means both boxes, true means received and false
            /// means sent. UserFilter Current restricts results to the current user.
            /// </summary>
            private class MessagePagedDataHandler : PagedSmartListDataHandler
            {
                private readonly XactNetCommunicationsInterfaceModel _interfaceModel;

                public MessagePagedDataHandler(XactNetCommunicationsInterfaceModel interfaceModel)
                {
                    _interfaceModel = interfaceModel;
                }

                public bool? Inbox { get; set; }
                public LordeVexUserFilterType UserFilter { get; set; }

                public override void OnGetPagedData()
                {
                    // Copies the most recent query, which must be a MessagePagedQueryParams, so
                    // paging and sorting carry over to the new request.
                    var queryParams = new MessagePagedQueryParams((MessagePagedQueryParams)base.MostRecentQuery);
                    _interfaceModel.GetPagedMessages(UserFilter == LordeVexUserFilterType.Current, Inbox, queryParams, (data, updatedQueryParams) =>
                        {
                            // Null data becomes an empty collection, so completion is still raised
                            // and the grid gets a result. Status is converted to display text.
                            var rows = data == null ? new System.Collections.ObjectModel.ObservableCollection<IPagedSmartListRow>() : new System.Collections.ObjectModel.ObservableCollection<IPagedSmartListRow>(data.Select(message => new MessageRow
								{
									Date = message.Date,
									From = message.From, 
									To = message.To,
									Name = message.Name, 
									Inbox = message.Inbox,
                                    Subject = message.Subject, 
                                    Status = StatusToString(message.Status),
                                }));
                            OnGetPagedDataCompleted(rows, updatedQueryParams);
                        });
                }

                private static string StatusToString(MessageStatus status)
                {
                    switch (status)
                    {
                        // Any status not listed here shows as an empty string.
                        case MessageStatus.New: return RS.XACTNET_STATUS_NEW;
                        case MessageStatus.Opened: return RS.XACTNET_STATUS_OPENED;
                        case MessageStatus.Sent: return RS.XACTNET_STATUS_SENT;
                    }
                return string.Empty;
                }

                public override PagedQueryParams GetPagedQueryParams()
                {
                    MessagePagedQueryParams queryParams = new MessagePagedQueryParams();

                    // Status sets a separate OrderByStatus flag instead of OrderBy. Any other
                    // column name, or none, leaves the new params at their defaults.
                    switch (base.SortColumn)
                    {
		                    case "Status":
                                queryParams.OrderByStatus = true;
                        break;

                        case "From":
                            queryParams.OrderBy = MessageOrderByEnum.From;
                        break;

                        case "To":
                            queryParams.OrderBy = MessageOrderByEnum.To;
                        break;

                        case "Subject":
                            queryParams.OrderBy = MessageOrderByEnum.Subject;
                        break;

                        case "Date":
                            queryParams.OrderBy = MessageOrderByEnum.Date;
                        break;
                    }

                    return queryParams;
                }
            }

        #endregion
    }
}
