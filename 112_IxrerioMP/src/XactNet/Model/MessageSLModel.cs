/*
 * Drives a smart list of the current user's messages, with a combo box that switches between all
 * messages, received ones (From view) and sent ones (To view). GetData loads all messages into
 * _items and gives the grid only the rows for the current view; later view switches refilter
 * _items locally without reloading. Deletes, resends and status updates run asynchronously through
 * the message table or the shared ISmartObjectHelper. Processing and WaitingForData mark work in
 * progress, and completions call Refresh or the EventRefreshAll callback. MsgRow is the grid row
 * type and raises a change notice for a column whenever one of its property values changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Busi;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Res;
using Ixrerio.Busi.DataTransfer;

namespace Ixrerio.MP.XactNet.Model
{
    public class MessageSLModel : SmartListModel
    {
        #region Fields (1)

        /// <summary>
        /// Rows of the delete in progress; set in OnDelete and cleared in OnDeleteComplete.
        /// </summary>
        private List<MsgRow> _toDelete;
        /// <summary>
        /// All messages from the last load, whatever the view. It is null until the first GetData
        /// callback runs, and FilterComboBoxSelectionChanged does nothing while it is null.
        /// </summary>
        private List<MsgRow> _items;

        #endregion Fields

        /// <summary>
        /// Invoked after a successful resend, if set.
        /// </summary>
        public Action EventRefreshAll
        {
            get;
            set;
        }


        #region Constructors (1)

        /// <summary>
        /// Columns are created before Refresh so the visibility pass after loading finds them. View
        /// starts as All, which matches the combo entry that SetComboBox selects.
        /// </summary>
        public MessageSLModel(IXm8State state, IStorageHandler messageStorageHandler,ISmartObjectHelper smartObjectHelper)
        {
            State = state;
            View = ViewID.All;
            StorageHandler = messageStorageHandler;
            SmartObjectHelper = smartObjectHelper;

            ShowButtonsPanel = true;
            ShowGroupPanel = true;
            ShowSearchPanel = true;
            ShowRowIndicator = true;

            ShowComboBox = true;
            CreateColumnList();

            Refresh();

            SetComboBox();

            RemoveButtons();  
            SetOptions();
        }

        #endregion Constructors

        #region Methods (24)

        /// <summary>
        /// Each column key is a MsgRow column constant that GetColVal resolves; the caption comes
        /// from resource text.
        /// </summary>
        private void CreateColumnList()
        {
            ToColumn = new SmartListColumn(MsgRow.TO_COL, RcTo, typeof(string), true, false, false, true, true, true) {AutoWidth = true};
            StatusColumn = new SmartListColumn(MsgRow.STATUS_COL, RcStatus, typeof(string), true, false, false, true, true, true) { AutoWidth = true };
            FromColumn = new SmartListColumn(MsgRow.FROM_COL, RcFrom, typeof(string), true, false, false, true, true, true) { AutoWidth = true };
            SubjectColumn = new SmartListColumn(MsgRow.SUBJECT_COL, RcSubject, typeof(string), true, false, false, true, true, true) { AutoWidth = true };
            DateColumn = new SmartListColumn(MsgRow.DATE_COL, RcDate, typeof(string), true, false, false, true, true, true) { AutoWidth = true };

            ColumnsList.Add(ToColumn);
            ColumnsList.Add(StatusColumn);
            ColumnsList.Add(FromColumn);
            ColumnsList.Add(SubjectColumn);
            ColumnsList.Add(DateColumn);
        }

        public MessageDlgModel CreateMessageDlgModel()
        {
            var a = new MessageDlgModel(false, State);
            return a;
        }

        /// <summary>
        /// A null record yields an empty new-message model. Otherwise the fields are copied and
        /// each file in the record's zip is saved as an attachment. A file that fails to save is
        /// skipped, and error holds only the outcome of the last AddAttachment, because each call
        /// overwrites it.
        /// </summary>
        public MessageDlgModel CreateMessageDlgModel(MessageRecord rec, bool isReadOnly, out string error)
        {
            error = "";
            if (rec == null)
            {
                var a = CreateMessageDlgModel();
                a.ReadOnly = isReadOnly;
                return a;
            }
            var b = new MessageDlgModel(isReadOnly, State, rec) { Address = rec.From, SendTo = rec.To, Subject = rec.Subject, RtfText = rec.Message };
            if (rec.Attach != null && rec.Attach.Length > 0)
            {
                string s;
                var xactZip = new XactZip();
                xactZip.Load(rec.Attach, out s);
                for (var i = 0; i < xactZip.Count; i++)
                {
                    string filename = null;
                    byte[] data = xactZip.ReadFile(i, out filename);
                    Attachment attach;
                    b.AddAttachment(data, filename, out attach, out error);
                }
            }
            return b;
        }

        protected override void GetData(Action<IEnumerable<SmartListRow>> OnGetDataComplete)
        {
            // Stays true until the callback has delivered rows and updated column visibility.
            WaitingForData = true;

            State.Xm8Tables.Message.GetSelectionItemsAsync(State.UserCode, null, null, (messages, count) => {
                // rows holds the messages of the current view and is what the grid receives;
                // _items keeps every message.
                var rows = new List<MsgRow>();
                _items = new List<MsgRow>();

                if (messages != null)
                {
                    foreach (var msg in messages)
                    {
                        // Status shows the enum name in upper case. A null message name becomes
                        // empty, so MsgRow receives a non-null name.
                        var row = new MsgRow(msg.Name ?? string.Empty, msg.Inbox, StatusToString(msg.Status), msg.From, msg.To, msg.Subject, msg.Date);
                        _items.Add(row);

                        // To view keeps only sent messages, From view keeps only received ones,
                        // and All keeps both. For example, an inbox message is skipped in To view
                        // but kept in From and All.
                        if (msg.Inbox && View == ViewID.To)
                            continue;
                        if (!msg.Inbox && View == ViewID.From)
                            continue;

                        rows.Add(row);
                    }
                }
                
                // A later view change is filtered in FilterComboBoxSelectionChanged, which relies on _items
                // holding every message.
                OnGetDataComplete(rows.Cast<SmartListRow>());

                SetVisibility();

                WaitingForData = false;
            });
        }

        /// <summary>
        /// A null row is ignored, and onComplete is then never called.
        /// </summary>
        public void GetRow(MsgRow row, Action<bool, MessageRecord> onComplete)
        {
            if (row != null)
            {
                State.Xm8Tables.Message.GetAsync(State.UserCode, row.Inbox, row.Name, onComplete);
            }
        }

        /// <summary>
        /// Ignored while another operation is Processing. Rows are grouped by name into at most two
        /// delete requests; the second holds names that appeared again, so an inbox and a sent
        /// message that share a name are both deleted. The second request starts only after the
        /// first completes, and the names returned by both are merged for OnDeleteComplete.
        /// </summary>
        protected override void OnDelete(List<SmartListRow> toDelete)
        {
            if (!Processing && toDelete != null)
            {
                Processing = true;

                _toDelete = new List<MsgRow>(toDelete.OfType<MsgRow>());

                var names = new Dictionary<string, bool>();
                var others = new Dictionary<string, bool>();
                foreach (var msgRow in toDelete.OfType<MsgRow>())
                {
                    if (msgRow != null)
                    {
                        // A second row with the same name (one inbox, one sent) goes in a
                        // separate delete request.
                        if (names.ContainsKey(msgRow.Name))
                            others[msgRow.Name] = msgRow.Inbox;
                        else
                            names.Add(msgRow.Name, msgRow.Inbox);
                    }
                }

                State.Xm8Tables.Message.DeleteListAsync(State.UserCode, names, first =>
                {
                    if (others.Count == 0)
                    {
                        OnDeleteComplete(first);
                        return;
                    }
                    State.Xm8Tables.Message.DeleteListAsync(State.UserCode, others, second =>
                    {
                        // Either result may be null; a null result adds no names to the merge.
                        var all = first != null ? new ObservableCollection<string>(first) : new ObservableCollection<string>();
                        if (second != null)
                        {
                            foreach (var n in second)
                                all.Add(n);
                        }
                        OnDeleteComplete(all);
                    });
                });
            }
        }
        /// <summary>
        /// Filters _toDelete to the rows whose name came back from the delete. It then ends the
        /// operation and reloads from the table, so rows that were not deleted show up again.
        /// </summary>
        private void OnDeleteComplete(ObservableCollection<string> names)
        {
            if (_toDelete != null)
            {
                var copy = new List<MsgRow>(_toDelete); //make a copy to loop through, then remove any details that could
                foreach (var msgRow in copy)            //not be deleted from the list of things that we think were deleted
                {
                    bool success = false;
                    if (names != null)
                    {
                        foreach (var n in names)
                        {
                            if (msgRow.Name == n)
                            {
                                success = true;
                                break;
                            }
                        }
                    }
                    if (!success)
                    {
                        _toDelete.Remove(msgRow);
                    }
                }
            }

            Processing = false;
            _toDelete = null;
            Refresh();
        }

        /// <summary>
        /// EventRefreshAll fires only on success, but both busy flags are cleared either way.
        /// </summary>
        private void OnResendComplete(bool success)
        {
            if (success)
            {
                var h = EventRefreshAll;
                if (h != null)
                {
                    h();
                }
            }            
            Processing = false;
            WaitingForData = false;
        }


        /// <summary>
        /// Reloads from the table; RefreshList receives only the current view's rows.
        /// </summary>
        public void Refresh()
        {

            GetData(RefreshList);
        }

        /// <summary>
        /// Cancel, Edit, Open and Ok are not offered by this list.
        /// </summary>
        private void RemoveButtons()
        {
            var toRemove = new List<ButtonController> { CancelButton, EditButton, OpenButton, OkButton };
            RemoveButtons(toRemove);
        }

        /// <summary>
        /// Collects the names of the selected rows and resends them in one call; WaitingForData is
        /// later cleared by OnResendComplete. Each selected row must be a MsgRow, because the
        /// foreach casts it.
        /// </summary>
        public void ResendSelectedRows()
        {
            var getRowsHandler = GetSelectedRows;
            if (getRowsHandler != null)
            {
                var rows = getRowsHandler();
                var vals = new List<string>();
                foreach (MsgRow row in rows)
                {
                    vals.Add(row.Name);
                }
                if (vals.Count > 0)
                {
                    WaitingForData = true;
                    SmartObjectHelper.ResendMessagesAsync(State.UserCode, vals.ToArray(), OnResendComplete);
                }
            }
            Processing = false;
        }

        /// <summary>
        /// A first button other than AddButton is treated as the view button inserted earlier and
        /// removed. Reply (From view) or Resend (To view) is then inserted relative to AddButton;
        /// All adds none.
        /// </summary>
        private void ResetButtons()
        {
            if (ButtonList.ButtonList != null && ButtonList.ButtonList.First() != AddButton)
            {
                RemoveButtons(new[] { ButtonList.ButtonList.First() });
            }
            
            switch (View)
            {
                case ViewID.From:
                    InsertButton(ReplyButton, AddButton, true);
                    break;
                case ViewID.To:
                    InsertButton(ResendButton, AddButton, true);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// FilterComboBoxSelectionChanged compares the selected text with RcFrom and RcTo, so these
        /// display names must stay equal to those properties.
        /// </summary>
        private void SetComboBox()
        {
            FilteredViews = new List<ViewFilter>();
            var all = new ViewFilter {DisplayName = RcAll};
            FilteredViews.Add(all);
            FilteredViews.Add(new ViewFilter {DisplayName = RcFrom});
            FilteredViews.Add(new ViewFilter {DisplayName = RcTo});

            CurrentViewFilter = all;
        }

        private void SetOptions()
        {
            RemoveOptions(new List<ContextMenuController> { CopyMni, CutMni, PasteMni });
        }

        /// <summary>
        /// The To column is shown only in To view; Status and From are shown in every other view.
        /// </summary>
        private void SetVisibility()
        {
            if (ToColumn != null)
            {
                ToColumn.IsVisible = (View == ViewID.To);
            }
            if (StatusColumn != null)
            {
                StatusColumn.IsVisible = !(View == ViewID.To);
            }
            if (FromColumn != null)
            {
                FromColumn.IsVisible = !(View == ViewID.To);
            }
        }

        /// <summary>
        /// Maps the selected caption to a view, with any unknown text falling back to All, and
        /// swaps the view button. It then refilters the cached _items with the same rule as GetData
        /// instead of reloading.
        /// </summary>
        public override sealed void FilterComboBoxSelectionChanged(string addedStr, string removedStr)
        {
            if ( _items != null )
            {
                if (addedStr == RcFrom)
                {
                    View = ViewID.From;
                }
                else if( addedStr == RcTo )
                {
                    View = ViewID.To;
                }
                else
                {
                    View = ViewID.All;
                }
                
                ResetButtons();

                var rows = new List<MsgRow>();

                foreach (var msg in _items)
                {
                    if (msg.Inbox && View == ViewID.To)
                        continue;
                    if (!msg.Inbox && View == ViewID.From)
                        continue;

                    rows.Add(msg);
                }

                RefreshList(rows);

                SetVisibility();
            }
        }

        /// <summary>
        /// Uses the enum member name in upper case, so the text follows the enum's names rather
        /// than resource strings.
        /// </summary>
        private static string StatusToString(MessageStatus status)
        {
            return status.ToString().ToUpper();
        }

        /// <summary>
        /// Updates the stored record asynchronously. The grid row's status is refreshed only when
        /// the update reports success.
        /// </summary>
        public void UpdateRecord(MessageRecord rec)
        {
            if (rec != null)
            {
                State.Xm8Tables.Message.UpdateAsync(State.UserCode, rec.Inbox, rec.Name, rec, (success) =>
                                                                        {
                                                                            if (success)
                                                                            { //rec object was updated by async method, only update see changes
                                                                                UpdateRow(rec);
                                                                            }
                                                                        });
            }
        }

        /// <summary>
        /// Each row in ListData with the record's name gets the new status, so an inbox and a sent
        /// message sharing a name both change. ListData must hold only MsgRow items for the Cast to
        /// succeed.
        /// </summary>
        public void UpdateRow([NotNull]MessageRecord rec)
        {
            if (ListData != null)
            {
                foreach (var msgRow in ListData.Cast<MsgRow>().Where(row => row != null && row.Name == rec.Name))
                {
                    msgRow.Status = StatusToString(rec.Status);
                }
            }
        }

        #endregion Methods

        #region Properties (17)

        private SmartListColumn DateColumn { get; set; }

        private SmartListColumn FromColumn { get; set; }


        /// <summary>
        /// Caption of the current view, using the same texts as the combo box entries.
        /// </summary>
        public string Name
        {
            get
            {
                switch (View)
                {
                    case ViewID.To:
                        return RcTo;
                    case ViewID.From:
                        return RcFrom;
                    case ViewID.All:
                    default:
                        return RcAll; ;
                }
            }
        }

        /// <summary>
        /// Guards OnDelete against overlapping deletes; cleared in OnDeleteComplete,
        /// OnResendComplete and ResendSelectedRows.
        /// </summary>
        public bool Processing
        {
            get; set;
        }

        public ButtonController ReplyButton
        {
            get; set;
        }
        public ButtonController ResendButton
        {
            get; set;
        }

        public ISmartObjectHelper SmartObjectHelper
        {
            get;
            private set;
        }
        public IXm8State State { get; private set; }


        private SmartListColumn StatusColumn { get; set; }

        private SmartListColumn SubjectColumn { get; set; }

        public IStorageHandler StorageHandler { get; private set; }

        /// <summary>
        /// Reply in From view; Resend in All and To views.
        /// </summary>
        public string TextToReplaceOkButton
        {
            get
            {
                if (View == ViewID.From)
                {
                    return RcReply;
                }
                return RcResend;
            }
        }

        private SmartListColumn ToColumn { get; set; }


        public ViewID View { get; private set; }


        /// <summary>
        /// new hides a base-class RcAll. It is static, like RcFrom and RcTo, so SetComboBox and the
        /// filter handler use the same strings.
        /// </summary>
        public new static string RcAll
        {
            get
            {
                return RS.XC_UI_MSG_SL_ALL_MSG;
            }
        }

        public string RcDate
        {
            get
            {
                return RS.XC_UI_MSG_SL_DATE;
            }
        }

        public static string RcFrom
        {
            get
            {
                return RS.XC_UI_MSG_SL_FROM;
            }
        }

        public string RcFromComm
        {
            get
            {
                return RS.XC_UI_MSG_SL_FROM_COMM;
            }
        }
        public string RcInbox
        {
            get
            {
                return RS.XC_UI_MSG_SL_INBOX;
            }
        }

        public string RcName
        {
            get
            {
                return RS.XC_UI_MSG_SL_NAME;
            }

        }
        public string RcRegistrationError
        {
            get
            {
                return RS.XC_UI_MSG_SL_NOT_REGISTERED;
            }
        }

        public string RcReply
        {
            get
            {
                return RS.XC_UI_MSG_SL_REPLY;
            }
        }

        public string RcResend
        {
            get
            {
                return RS.XC_UI_MSG_SL_RESEND;
            }
        }
        public string RcStatus
        {
            get
            {
                return RS.XC_UI_MSG_SL_STATUS;
            }

        }

        public string RcSubject
        {
            get
            {
                return RS.XC_UI_MSG_SL_SUBJECT;
            }
        }

        public static string RcTo
        {
            get
            {
                return RS.XC_UI_MSG_SL_TO;
            }
        }

        public string RcToComm
        {
            get
            {
                return RS.XC_UI_MSG_SL_TO_COMM;
            }
        }



        #endregion Properties
    }

    public class MsgRow : SmartListRow
    {
        /// <summary>
        /// _hiddenInbox is a Y/N copy of _inbox used for sorting, set only when the Inbox setter
        /// changes the value. Rows built by the constructor keep it null until Inbox changes.
        /// </summary>
        private bool _inbox;
        private string _hiddenInbox;
        private string _name;
        private string _from;
        private string _to;
        private string _subject;
        private XWDateTime _date;
        private string _status;


        public const string NAME_COL = "Name",
            INBOX_COL = "Inbox",
            HIDDEN_INBOX_COL = "HiddenInbox",
            FROM_COL = "From",
            TO_COL = "To",
            SUBJECT_COL = "Subject",
            DATE_COL = "Date",
            STATUS_COL = "Status";

        /// <summary>
        /// The columns reported by ColumnKeys. HiddenInbox can be read through GetColVal but is not
        /// listed here.
        /// </summary>
        private static readonly string[] _keyColumns = new[] { NAME_COL, INBOX_COL, STATUS_COL, FROM_COL, TO_COL, SUBJECT_COL, DATE_COL};

        /// <summary>
        /// Assigns the fields directly, so construction raises no change notices.
        /// </summary>
        public MsgRow([NotNull] string name, bool inbox, string status, string from, string to, string subject, XWDateTime date)
        {
            _name = name;
            _inbox = inbox;
            _status = status;
            _from = from;
            _to = to;
            _subject = subject;
            _date = date;
        }
        public XWDateTime Date
        {
            get
            {
                return _date; 
            }
            set
            {
                if (value != _date)
                {
                    _date = value;
                    OnChange(DATE_COL);
                }
            }
        }
        public string From
        {
            get
            {
                return _from;
            }
            set
            {
                if (value != _from)
                {
                    _from = value;
                    OnChange(FROM_COL);
                }
            }
        }
        public bool Inbox
        {
            get
            {
                return _inbox;
            }
            set
            {
                if (value != _inbox)
                {
                    _inbox = value;
                    HiddenInbox = _inbox ? "Y" : "N"; //use the Y and N vals for proper sorting in listbox
                    OnChange(INBOX_COL);
                }
            }
        }


        public string HiddenInbox
        {
            get
            {
                return _hiddenInbox;
            }
            set
            {
                if (value!= _hiddenInbox)
                {
                    _hiddenInbox = value;
                    OnChange(HIDDEN_INBOX_COL);
                }
            }
        }

        /// <summary>
        /// A null or empty stored name reads as an empty string, so the getter never returns null.
        /// </summary>
        [NotNull]
        public string Name
        {
            get
            {
                if (!string.IsNullOrEmpty(_name))
                {
                    return _name;
                }
                return string.Empty;
            }
            set
            {
                if (value != _name)
                {
                    _name = value;
                    OnChange(NAME_COL);
                }
            }
        }



        public string Status
        {
            get
            {
                return _status; 
            }
            set
            {
                if (value != _status)
                {
                    _status = value;
                    OnChange(STATUS_COL);
                }
            }

        }

        public string Subject
        {
            get
            {
                return _subject; 
            }
            set
            {
                if (value != _subject)
                {
                    _subject = value;
                    OnChange(SUBJECT_COL);
                }
            }
        }


        public string To
        {
            get
            {
                return _to; 
            }
            set
            {
                if (value != _to)
                {
                    _to = value;
                    OnChange(TO_COL);
                }
            }
        }

        /// <summary>
        /// Maps a column key to its value for the grid. Any other name throws ArgumentException, so
        /// each new column needs a case here.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case NAME_COL:
                    return Name;
                case INBOX_COL:
                    return Inbox;
                case HIDDEN_INBOX_COL:
                    return _hiddenInbox;
                case STATUS_COL:
                    return Status;
                case FROM_COL:
                    return From;
                case TO_COL:
                    return To;
                case SUBJECT_COL:
                    return Subject;
                case DATE_COL:
                    return Date;
                default:
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }
    }
    
}
