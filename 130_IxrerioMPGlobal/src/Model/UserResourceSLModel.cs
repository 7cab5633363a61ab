using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.Interface.ITables;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.ContentsScope;

namespace Ixrerio.MP.Global.Model
{
    /// <summary>
    /// This list shows the users, optionally hiding administrators, and deletes the selected ones
    /// from the user table and from the content-search service.
    /// </summary>
    public class UserResourceSLModel : SmartListModel
    {
        private bool _isDialog;
        private bool _showAdmins;
        private ButtonController _closeButton;

        public IXm8State State { get; private set; }
        public SmartListColumn NameColumn { get; private set; }
        public SmartListColumn CodeColumn { get; private set; }
        public SmartListColumn FendanexIdColumn { get; private set; }
        public string XnAddress { get; private set; }
        public Action CloseWindow { get; set; }


        private void OnClose()
        {
            CloseWindow();
        }

        public UserResourceSLModel(IXm8State state, string xnAddress, bool isDialog, bool showAdmins)
            : base(SmartListIDEnum.UserResourceSL)
        {
            State = state;
            XnAddress = xnAddress;
            _isDialog = isDialog;
            _showAdmins = showAdmins;

            FendanexIdColumn = new SmartListColumn(UserRow.FENDANEXID_COL, "Fendanex ID", typeof(string), true, true, false, true, true, true) { Width = 150 };
            // The user code column is hidden only when this is the Ixrerio build.
            CodeColumn = new SmartListColumn(UserRow.CODE_COL, RS.XS_USER, typeof(string), true, true, false, true, !(BuildType.Product == BuildProductEnum.ixrerio), true) { Width = 100 };

            ColumnsList.Add(CodeColumn);
            ColumnsList.Add(FendanexIdColumn);

            ShowButtonsPanel = true;
            ShowGroupPanel = false;
            ShowSearchPanel = true;
            ShowRowIndicator = false;

            SetButtons();
            // we need to reset this (usually via a call to SetColumns()) to 
            // make sure UserRow is used as the way to access columns
            SetListData(null);
            // The list starts empty and is filled when this asynchronous load finishes.
            State.CoreTables.User.GetSelectionItemsAsync(OnUsersLoaded);
        }

        private void SetButtons()
        {
            RemoveButtons<ButtonController>(new List<ButtonController>
            {
                CancelButton, OkButton, OpenButton, ViewButton
            });

            RemoveOptions(new List<ContextMenuController>
            {
                CopyMni, CutMni, PasteMni, DuplicateMni
            });

            if (_isDialog)
            {
                _closeButton = new ButtonController(true, RS.CLOSE, OnClose);
                CreateButton(_closeButton);
            }
        }

        private void OnUsersLoaded(IEnumerable<UserSelectionItem> users)
        {
            List<UserRow> usersList = new List<UserRow>();
            UserRow user;
            foreach (UserSelectionItem u in users)
            {
                if (_showAdmins || !u.IsAdmin)
                {
                    user = new UserRow
                    {
                        Name = u.Name,
                        Code = u.Code,
                        DisplayCode = State.Translator.SecurityGrpCodeToDisplay(u.Code),
                        FendanexId = u.XidLogin
                    };
                    usersList.Add(user);
                }
            }

            RefreshList(usersList);
        }

        /// <summary>
        /// Every call starts its own server delete for its rows, and also removes them from the
        /// visible list.
        /// </summary>
        internal void DeleteUsers(List<SmartListRow> rows)
        {
            // We need to delete rows individually
            // first to delete from list because
            // UserSelectionItems do not have a code
            // linking it to the row.

            List<UserRow> batch = new List<UserRow>(rows.OfType<UserRow>());
            // The codes are captured here, so the callback gets exactly the rows and codes that
            // were sent.
            List<string> codes = batch.Select(r => r.Code).ToList();
            Core.Busi.UserAdmin userAdmin = new Core.Busi.UserAdmin(State);
            userAdmin.RemoveUsersAsync(codes, (s) =>
            {
                DeleteRowsComplete(batch, codes);
            });

            foreach (SmartListRow row in rows)
            {
                ListData.Remove(row);
            }
        }

        /// <summary>
        /// toDelete is the batch of rows sent for deletion, and the codes passed in are the ones
        /// requested for deletion; the callback's success flag is ignored, because RemoveUsers
        /// reports false only when a user it deleted got no billing transaction. Rows whose code
        /// is not in that list are removed from toDelete and stay out of the final row delete.
        /// </summary>
        private void DeleteRowsComplete(List<UserRow> toDelete, List<string> codesDeleted)
        {
            // Only remove the rows for selection items
            // that were removed
            List<UserRow> toDeleteCopy = new List<UserRow>(toDelete);

            bool found;
            foreach (UserRow item in toDeleteCopy)
            {
                found = false;
                foreach (string cd in codesDeleted)
                {
                    if (item.Code == cd)
                    {
                        found = true;
                        break;
                    }
                }

                if (found == false)
                {
                    toDelete.Remove(item);
                }
            }

            // Delete the content scope users as well if CS in on. 
            DeleteContentsScopeUsers(codesDeleted);

            AgDeleteRows(toDelete);
        }

        /// <summary>
        /// Remove users from FileManager and user directory, these are both users that our application has talked with, among all of them may be some already
        /// deleted users. This code will throw no errors for attempts to delete users that don't exist
        /// </summary>
        private void DeleteContentsScopeUsers(IEnumerable<string> userCodes)
        {
            // Content-search registrations are removed only when that service is available. The
            // host address is resolved asynchronously, so the call finishes after the row
            // deletion.
            if (ContentsScopeUtil.IsContentsScopeAvailable(State))
            {
                MILUtils.GetXactContentsQueryHostAsync(url =>
                {
                    var registrationService = new RegistrationService(url);
                    registrationService.DeleteUsers(userCodes.ToArray(), State, null);
                });
            }
        }
    }

    public class UserRow : SmartListRow
    {
        public const string NAME_COL = "Name";
        public const string FENDANEXID_COL = "FendanexId";
        /// <summary>
        /// The code column shows the translated display code. Both Code and DisplayCode raise a
        /// change event for this column.
        /// </summary>
        public const string CODE_COL = "DisplayCode";
        public const string EMAIL_COL = "Email";
        public const string ALTERNATENAME_COL = "SSO Username";

        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case NAME_COL:
                    return Name;
                case FENDANEXID_COL:
                    return FendanexId;
                case CODE_COL:
                    return DisplayCode;
                case EMAIL_COL:
                    return Email;
                case ALTERNATENAME_COL:
                    return AlternateName;
            }
            // An unknown column name raises an exception rather than returning null, so column
            // keys must match these constants.
            throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
        }

        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }

        private static readonly string[] _keyColumns = { CODE_COL, FENDANEXID_COL, NAME_COL, EMAIL_COL, ALTERNATENAME_COL };

        public UserRow()
        {

        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                if (value != _name)
                {
                    _name = value;
                    OnChange(NAME_COL);
                }
            }
        }

        private string _fendanexId;
        public string FendanexId
        {
            get { return _fendanexId; }
            set
            {
                if (value != _fendanexId)
                {
                    _fendanexId = value;
                    OnChange(FENDANEXID_COL);
                }
            }
        }

        private string _code;
        public string Code
        {
            get { return _code; }
            set
            {
                if (value != _code)
                {
                    _code = value;
                    OnChange(CODE_COL);
                }
            }
        }

        private string _displayCode;
        public string DisplayCode
        {
            get { return _displayCode; }
            set
            {
                if (value != _displayCode)
                {
                    _displayCode = value;
                    OnChange(CODE_COL);
                }
            }
        }

        private string _email;
        public string Email
        {
            get { return _email; }
            set
            {
                if (value != _email)
                {
                    _email = value;
                    OnChange(EMAIL_COL);
                }
            }
        }

        private string _alternateName;
        public string AlternateName
        {
            get { return _alternateName; }
            set
            {
                if (value != _alternateName)
                {
                    _alternateName = value;
                    OnChange(ALTERNATENAME_COL);
                }
            }
        }

        public override string ToString()
        {
            // A row with no display code shows as an empty string rather than null.
            return DisplayCode ?? string.Empty;
        }

    }
}
