/*
 * Drives a list of users: the wrapped smart list raises add, edit, view, delete and selection
 * events, and this presenter turns them into user dialogs, row updates and deletions. Add fetches
 * the role groups and opens the editor from that one callback. Edit and view start two
 * asynchronous loads, the groups (only until they are cached) and the user record, and the dialog
 * opens from whichever callback completes the pair. The row being worked on is kept in _rowEditing
 * from selection or button press until the dialog closes. At that point AddEditClosed writes
 * accepted changes back to that row, or appends a new row after an add.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using CoreRS = Core.Data.Res.RS;

namespace Ixrerio.MP.Global.Presenter
{
    public class UserResourceSLPresenter : Core.Sys.Presenter<UserResourceSLModel>
    {
        /// <summary>
        /// The row the open dialog belongs to; null means the dialog adds a new user. Selection,
        /// Edit and View set it, and Add and every dialog close clear it.
        /// </summary>
        UserRow _rowEditing;
        /// <summary>
        /// Group codes cached by the first edit or view load, so later edits and views wait only
        /// for the user record.
        /// </summary>
        IEnumerable<string> _allGroups;
        /// <summary>
        /// A user record that arrived before the groups, held until both are present and cleared
        /// once the dialog opens.
        /// </summary>
        UserRecord _editUserRec;
        /// <summary>
        /// Serializes the two load callbacks, which can finish in either order, so the
        /// store-then-check in the Launch methods sees both halves consistently.
        /// </summary>
        object _editLaunchLockObj = new object();
        /// <summary>
        /// Close is reached a second time through CloseWindow, which includes Close itself, and
        /// this flag stops that inner call.
        /// </summary>
        bool _closing;

        /// <summary>
        /// Called without a null check, so the host must set it before any Add, Edit or View.
        /// </summary>
        public Action<UserInfoPresenter> OpenAddEditUser { get; set; }

        public Action CloseWindow { get; set; }

        public Core.MP.Presenter.SmartListPresenter SmartListPresenter { get; private set; }

        public Translator Translator
        {
            get { return _model.State.Translator; }
        }

        public UserResourceSLPresenter(UserResourceSLModel model)
            : base(model)
        {
            // Close is added before the delegate is handed to the model, so a close started by the
            // model also unhooks the list events; the model keeps the delegate as it is here and
            // does not see later additions to CloseWindow.
            CloseWindow += () => Close();
            model.CloseWindow = CloseWindow;

            SmartListPresenter = new Core.MP.Presenter.SmartListPresenter(model, false);
            SmartListPresenter.AddButtonClick += AddButtonClick;
            SmartListPresenter.EditButtonClick += EditButtonClick;
            SmartListPresenter.ViewButtonClick += ViewButtonClick;
            SmartListPresenter.DeleteButtonClick += DeleteButtonClick;
            SmartListPresenter.SelectionChanged += SmartListPresenter_SelectionChanged;
            SmartListPresenter.CancelButtonClick += (o, e) => Close();
        }

        void Close()
        {
            // CloseWindow below runs the Close lambda added in the constructor and re-enters this
            // method; the flag makes that call return at once, and it is reset afterwards.
            if (_closing)
                return;
            _closing = true;
            SmartListPresenter.AddButtonClick -= AddButtonClick;
            SmartListPresenter.EditButtonClick -= EditButtonClick;
            SmartListPresenter.ViewButtonClick -= ViewButtonClick;
            SmartListPresenter.DeleteButtonClick -= DeleteButtonClick;
            SmartListPresenter.SelectionChanged -= SmartListPresenter_SelectionChanged;
            CloseWindow();
            _closing = false;
        }

        void AddButtonClick(object sender, EventArgs e)
        {
            // A null row tells AddEditClosed that the dialog creates a user.
            _rowEditing = null;
            IXm8State state = _model.State;
            IRole roles = state.CoreTables.Role;
            ApplicationEnum application = state.Application;
            ObservableCollection<string> extraItems = new ObservableCollection<string>();
            extraItems.Add("--");

            roles.GetSelectionItemsAsync(application, extraItems, groupItems =>
            {
                // Add neither reads nor fills the _allGroups cache, so the groups are fetched on
                // every Add.
                IEnumerable<string> groups = groupItems.Select(grpItem => grpItem.Code);
                UserInfoModel userModel = new UserInfoModel(_model.State, _model.XnAddress, groups);
                UserInfoPresenter presenter = new UserInfoPresenter(userModel);
                presenter.WindowClosedEvent += AddEditClosed;
                OpenAddEditUser(presenter);
            });
        }

        void EditButtonClick(object sender, EventArgs e)
        {
            // Without a selected UserRow nothing is loaded.
            _rowEditing = SmartListPresenter.CurrentItem as UserRow;
            if (_rowEditing == null)
                return;

            IXm8State state = _model.State;
            // Each callback passes only its own half and null for the other, and the second one to
            // arrive opens the editor; with groups already cached only the record load runs, and
            // its callback opens the editor directly.
            if (_allGroups == null)
            {
                IRole roles = state.CoreTables.Role;
                ApplicationEnum application = state.Application;
                ObservableCollection<string> extraItems = new ObservableCollection<string>() { "--" };
                roles.GetSelectionItemsAsync(application, extraItems,
                    groupItems => LaunchEditUserWhenReady(null, groupItems.Select(grpItem => grpItem.Code)));
            }

            IUser users = state.CoreTables.User;
            users.GetAsync(_rowEditing.Code, (result, userRecord) => LaunchEditUserWhenReady(userRecord, null));
        }

        void ViewButtonClick(object sender, EventArgs e)
        {
            _rowEditing = SmartListPresenter.CurrentItem as UserRow;
            if (_rowEditing == null)
                return;

            IXm8State state = _model.State;
            // Same two-load pattern as Edit, but it completes in LaunchViewUserWhenReady, which
            // opens a view dialog.
            if (_allGroups == null)
            {
                IRole roles = state.CoreTables.Role;
                ApplicationEnum application = state.Application;
                ObservableCollection<string> extraItems = new ObservableCollection<string>() { "--" };
                roles.GetSelectionItemsAsync(application, extraItems,
                    groupItems => LaunchViewUserWhenReady(null, groupItems.Select(grpItem => grpItem.Code)));
            }

            IUser users = state.CoreTables.User;
            users.GetAsync(_rowEditing.Code, (result, userRecord) => LaunchViewUserWhenReady(userRecord, null));
        }

        void SmartListPresenter_SelectionChanged(object sender, EventArgs e)
        {
            _rowEditing = SmartListPresenter.CurrentItem as UserRow;
            // Edit rights come from EditUsers, or from EditOwnUser when the selected row carries
            // the signed-in user's own code; for example, a user without EditUsers who selects
            // their own row still gets Edit.
            bool canEdit = _model.State.IsAvailable(AvailableEnum.EditUsers);

            // users may edit their own record when allowed
            if (_rowEditing != null && !canEdit && _rowEditing.Code == _model.State.UserCode && _model.State.IsAvailable(AvailableEnum.EditOwnUser))
                canEdit = true;

            // Only one of Edit and View is swapped in at a time: the wanted button is inserted
            // next to the other one and the other is removed; if the wanted button is already
            // present, nothing changes.
            if (canEdit && !_model.ButtonList.Contains(_model.EditButton))
            {
                _model.InsertButton(_model.EditButton, _model.ViewButton, true);
                _model.ButtonList.RemoveButtons(new List<ButtonController>() { _model.ViewButton });
                return;
            }

            if (!canEdit && !_model.ButtonList.Contains(_model.ViewButton))
            {
                _model.InsertButton(_model.ViewButton, _model.EditButton, true);
                _model.ButtonList.RemoveButtons(new List<ButtonController>() { _model.EditButton });
            }
        }

        void DeleteButtonClick(object s, EventArgs e)
        {
            // Only events that carry the selected rows are acted on.
            SelectedRowEventArg args = e as SelectedRowEventArg;
            if (args == null)
                return;

            // A HashSet, so a reason shared by several rows is shown once.
            HashSet<string> errors = new HashSet<string>();
            List<SmartListRow> rowsToDelete = new List<SmartListRow>();

            foreach (SmartListRow row in args.Rows)
            {
                UserRow userRow = row as UserRow;
                if (userRow == null)
                    continue;

                string code = userRow.Code;
                string reason;
                // Each row is checked on its own, first against the fixed refusals in CanDelete,
                // then for being an active user, so one refused row does not stop the others from
                // being deleted.
                if (!CanDelete(code, out reason))
                    errors.Add(reason);
                else if (Security.CheckForActiveUser(code))
                    errors.Add(CoreRS.CANT_DELETE_ACTIVE_USER(code));
                else
                    rowsToDelete.Add(userRow);
            }

            // Called even when every row was refused and the list is empty.
            _model.DeleteUsers(rowsToDelete);

            if (errors.Count > 0)
            {
                StringBuilder b = new StringBuilder();
                foreach (string error in errors)
                {
                    b.AppendLine(error);
                }
                // All reasons are shown together, one per line, after the deletions have run.
                ShowError(b.ToString());
            }
        }

        bool CanDelete(string code, out string reason)
        {
            // Two codes are refused: the literal SUPER account and the signed-in user's own code.
            if (code == "SUPER")
            {
                reason = CoreRS.CANNOT_DELETE_SUPER_USER;
                return false;
            }

            if (code == _model.State.UserCode)
            {
                reason = CoreRS.CANNOT_DELETE_CURRENT_USER;
                return false;
            }

            reason = null;
            return true;
        }

        // opens the editor once both the user record and the groups have arrived
        void LaunchEditUserWhenReady(UserRecord loadedUserRec, IEnumerable<string> groups)
        {
            // Runs for both callbacks of one Edit: the first caller stores its half and leaves,
            // and the second finds both halves and opens the editor.
            lock (_editLaunchLockObj)
            {
                if (groups != null)
                    _allGroups = groups;

                if (loadedUserRec != null)
                    _editUserRec = loadedUserRec;

                if (_editUserRec != null && _allGroups != null)
                {
                    // Differs from the view variant only in the false flag and in the close
                    // handler hooked below.
                    UserInfoModel userModel = new UserInfoModel(_editUserRec, string.Empty, false, _model.State, _model.XnAddress, _allGroups);
                    UserInfoPresenter presenter = new UserInfoPresenter(userModel);
                    presenter.WindowClosedEvent += AddEditClosed;
                    OpenAddEditUser(presenter);
                    // Only the record is cleared; the groups stay cached for later opens.
                    _editUserRec = null;
                }
            }
        }

        // opens the read-only view once both the user record and the groups have arrived
        void LaunchViewUserWhenReady(UserRecord loadedUserRec, IEnumerable<string> groups)
        {
            lock (_editLaunchLockObj)
            {
                if (groups != null)
                    _allGroups = groups;

                if (loadedUserRec != null)
                    _editUserRec = loadedUserRec;

                if (_editUserRec != null && _allGroups != null)
                {
                    UserInfoModel userModel = new UserInfoModel(_editUserRec, string.Empty, true, _model.State, _model.XnAddress, _allGroups);
                    UserInfoPresenter presenter = new UserInfoPresenter(userModel);
                    // Closing a view only clears the row; nothing is written back.
                    presenter.WindowClosedEvent += ViewClosed;
                    OpenAddEditUser(presenter);
                    _editUserRec = null;
                }
            }
        }

        void AddEditClosed(UserInfoModel model)
        {
            // A non-null row means an edit: an accepted dialog overwrites that row in place, and a
            // cancelled one leaves it unchanged.
            if (_rowEditing != null)
            {
                if (model.DialogAccepted)
                {
                    _rowEditing.Name = model.UserName;
                    _rowEditing.Code = model.UserID;
                    _rowEditing.DisplayCode = ((Translator)model.State.Translator).SecurityGrpCodeToDisplay(model.UserID);
                    _rowEditing.FendanexId = model.XidLogin;
                }
            }
            else if (model.DialogAccepted && !string.IsNullOrEmpty(model.UserID))
            {
                // A row is appended only when the add was accepted and produced a user ID.
                SmartListPresenter.ListData.Add(new UserRow()
                {
                    Code = model.UserID,
                    DisplayCode = Translator.SecurityGrpDescToDisplay(model.UserID),
                    Name = model.UserName
                });
            }

            // Cleared in every case, so the next dialog does not start on a stale row.
            _rowEditing = null;
        }

        void ViewClosed(UserInfoModel model)
        {
            _rowEditing = null;
        }

        public override void Initialized()
        {
        }
    }
}
