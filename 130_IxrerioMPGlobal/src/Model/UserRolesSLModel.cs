/*
 * Shows user codes with the mobile-application roles of each user as a smart list. The constructor
 * builds two columns, trims and extends the buttons and menu items, sets empty list data, and
 * requests the user-role records asynchronously; OnUserRolesLoaded then refreshes the list with
 * one row per record. Deletion removes rows from the view at once and sends their codes to the
 * state. When the reply arrives, only the rows whose codes came back go to AgDeleteRows. _toDelete
 * holds the rows of the pending request and is null when no deletion is waiting.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using Core.Interface.ITables;

namespace Ixrerio.MP.Global.Model
{
    public class UserRolesSLModel : SmartListModel
    {
        #region Vars

        /// <summary>
        /// Decides in SetButtons whether a Close button is created.
        /// </summary>
        private bool _isDialog;
        private ContextMenuController _publishMni;
        private ButtonController _closeButton;
        /// <summary>
        /// Rows sent in the pending delete request. It is non-null from DeleteUserRoles until
        /// DeleteRowsComplete runs.
        /// </summary>
        private List<UserRoleRow> _toDelete;

        #endregion

        #region Properties

        public IXm8State State { get; private set; }
        public SmartListColumn CodeColumn { get; private set; }
        public SmartListColumn RolesColumn { get; private set; }
        /// <summary>
        /// The Close button calls this. In dialog mode it must be assigned before that button is
        /// clicked, or the call throws NullReferenceException.
        /// </summary>
        public Action CloseWindow { get; set; }

        [CanBeNull]
        public ContextMenuController PublishMni
        {
            get { return _publishMni; }
            set
            {
                _publishMni = value;
            }
        }

        #endregion

        #region Constructor

        public UserRolesSLModel([NotNull] IXm8State state, bool isDialog)
        {
            State = state;
            _isDialog = isDialog;

            // For marine companies, the code column is labelled with the XS_USER resource instead
            // of CODE_COLUMN.
            string codeCol = state.CompanyType == CompanyTypeEnum.MARINE ? RS.XS_USER : RS.CODE_COLUMN;

            CodeColumn = new SmartListColumn(UserRoleRow.CODE_COL, codeCol, typeof(string), true, true, false, true, true, true)
            {
                Width = 100
            };

            RolesColumn = new SmartListColumn(UserRoleRow.ROLES_COL, RS.ROLES_COLUMN, typeof(string), true, true, false, true, true, true)
                              {
                                  Width = 150
                              };

            ColumnsList.Add(CodeColumn);
            ColumnsList.Add(RolesColumn);

            ShowButtonsPanel = true;
            ShowGroupPanel = false;
            ShowSearchPanel = true;
            ShowRowIndicator = false;

            SetButtons();
            // This runs before the asynchronous request below, so the list data is set before
            // OnUserRolesLoaded can call RefreshList.
            SetListData(null);

            // The records arrive later in OnUserRolesLoaded, which replaces the list contents.
            State.CoreTables.UserRoles.GetSelectionItemsAsync(OnUserRolesLoaded);
        }

        #endregion

        #region Vars

        internal static string PUBLISH_MENU = "_publishMni";

        #endregion

        #region Methods

        private void SetButtons()
        {
            RemoveButtons(new List<ButtonController>
            {
                CancelButton,
                OkButton,
                OpenButton,
                ViewButton
            });
            RemoveOptions(new List<ContextMenuController>
            {
                CopyMni,
                CutMni,
                PasteMni,
                DuplicateMni,
            });

            // The publish item is added only when the state reports the PUBLISH_USER_ROLES feature
            // as available, and it is placed relative to SEND_TO_MENU.
            if (State.IsAvailable(AvailableEnum.PUBLISH_USER_ROLES))
            {
                InsertContextMenuItem(new ContextMenuController(PUBLISH_MENU, RS.PUBLISH, Publish), SEND_TO_MENU, true);
            }

            // The Close button exists only in dialog mode. It goes through OnClose and so needs
            // CloseWindow to be set.
            if (_isDialog)
            {
                _closeButton = new ButtonController(true, RS.CLOSE, OnClose);
                CreateButton(_closeButton);
            }
        }

        /// <summary>
        /// A null argument still reaches RefreshList with an empty list, so the list is emptied
        /// rather than left unchanged.
        /// </summary>
        private void OnUserRolesLoaded ([CanBeNull] IEnumerable<UserRolesRecord> userRoles)
        {
            List<UserRoleRow> list = new List<UserRoleRow>();

            if (userRoles != null)
            {
                foreach (var rec in userRoles)
                {
                    UserRoleRow row = new UserRoleRow(rec.User, RolesToDisplay(rec));
                    list.Add(row);
                }
            }

            RefreshList(list);
        }

        private void OnClose()
        {
            CloseWindow();
        }

        /// <summary>
        /// Joins the role codes of the mobile application with commas, for example "ADM,EST". Returns
        /// an empty string when the record is null, has no mobile document, or its roles are not in
        /// use.
        /// </summary>
        public static string RolesToDisplay([CanBeNull] UserRolesRecord rec)
        {
            List<string> list = new List<string>();

            ApplicationRoleDoc doc;
            if (rec != null && rec.Roles.GetApplicationDoc(ApplicationEnum.JalterelMobile, out doc, false) && doc.Roles.Use)
            {
                foreach (RoleDoc r in doc.Roles)
                {
                    list.Add(r.Code);
                }
            }
            // With no roles collected, joining an empty array gives an empty string. Three roles
            // give something like "A,B,C".
            return String.Join(",", list.ToArray());
        }

        /// <summary>
        /// Only a call made while no request is pending sends codes to the state. A later call
        /// before DeleteRowsComplete runs still removes its rows from ListData, but those rows are
        /// not added to _toDelete and no request is sent for them.
        /// </summary>
        internal void DeleteUserRoles([NotNull] List<SmartListRow> rows)
        {
            if (_toDelete == null)
            {
                _toDelete = new List<UserRoleRow>(rows.OfType<UserRoleRow>());
                ObservableCollection<string> toDeleteCodes = new ObservableCollection<string>(rows.OfType<UserRoleRow>().Select(r => r.Code));
                State.DeleteUserRolesAsync(toDeleteCodes, DeleteRowsComplete);
            }

            // The rows leave ListData immediately, whatever the server later reports.
            foreach (SmartListRow row in rows)
            {
                ListData.Remove(row);
            }
        }

        /// <summary>
        /// Keeps from _toDelete only the rows whose code appears in codesDeleted. For example, if
        /// A, B and C were sent and A and C came back, AgDeleteRows receives A and C. A null reply
        /// keeps no rows.
        /// </summary>
        private void DeleteRowsComplete([CanBeNull] ObservableCollection<string> codesDeleted)
        {
            // The loop walks a copy because it removes items from _toDelete; removing from a
            // List<T> while enumerating that same list throws InvalidOperationException.
            List<UserRoleRow> list = new List<UserRoleRow>(_toDelete);
            foreach (UserRoleRow r in list)
            {
                bool found = false;
                if (codesDeleted != null)
                {
                    foreach (string s in codesDeleted)
                    {
                        if (r.Code == s)
                        {
                            found = true;
                            break;
                        }
                    }
                }
                if (!found)
                {
                    _toDelete.Remove(r);
                }
            }

            AgDeleteRows(_toDelete);
            // Clearing the field lets the next DeleteUserRoles call send a new request.
            _toDelete = null;
        }

        private void Publish()
        {
            SmartObjectService b = new SmartObjectService(State);
            b.PublishUserRoles(null, true, OnPublishComplete);
        }

        private void OnPublishComplete(bool result, string reason)
        {
            // On success the PUBLISH_SUCCEEDED text is shown; on failure the reason returned by
            // the service is shown.
            DisplayInfoMessage(result ? RS.PUBLISH_SUCCEEDED : reason, string.Empty, string.Empty, null);
        }

        #endregion
    }
}
