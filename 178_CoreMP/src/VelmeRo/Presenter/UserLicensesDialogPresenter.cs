/*
 * Lists users as check boxes so the application's user licenses can be assigned to them.
 * RefreshList builds the list from the user table, the license holders the model reports and the
 * logged-in users. While it builds, ProgramaticUpdate is set so that ItemCheck leaves values
 * alone. Each ListBoxCheckBox routes later changes through ItemCheck, which caps checked boxes at
 * the license total, and then through Update, which refreshes the counters. On OK, the assigned
 * count is validated first. Save then rewrites the license assignments in the config document, but
 * only when the proposed set differs from the stored one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.MP.ViewModel;
using Core.MP.VelmeRo.Model;
using Core.Sys;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using Core.Sys.ButtonControllers;
using Core.Busi;

namespace Core.MP.VelmeRo.Presenter
{
    public class UserLicensesDialogPresenter : PresenterDialog<UserLicensesDialogModel>
    {
        
        /// <summary>
        /// A list item whose first IsChecked assignment is stored as given; each later one, when
        /// ItemCheck is set, is filtered through ItemCheck and followed by Update via
        /// SysAction.RunAction.
        /// </summary>
        public class ListBoxCheckBox
        {
            private bool _initialized;
            [CanBeNull] private bool? _isChecked;
            [CanBeNull] public bool? IsChecked
            {
                get { return _isChecked; }
                [CanBeNull]
                set
                {
                    // In AddUserToList's initializer IsChecked is assigned before ItemCheck and
                    // Update, so the initial state is always taken by the else branch and only
                    // marks the item initialized.
                    if (_initialized && ItemCheck != null)
                    {
                        _isChecked = ItemCheck(_isChecked, value);    
                        SysAction.RunAction(Update);
                    }
                    else
                    {
                        _initialized = true;
                        _isChecked = value;
                    }
                }
            }

            [CanBeNull]
            public Action Update { get; [CanBeNull] set; }

            [CanBeNull]
            public Func<bool?, bool?, bool?> ItemCheck { get; [CanBeNull] set; }

            [NotNull]
            public string Content { get; [NotNull] set; }
        }

        /// <summary>
        /// Names the three states of a bool? check box; null is Indeterminate, which this dialog
        /// gives to users whose box may not change.
        /// </summary>
        static class CheckState
        {
            public static readonly bool? Checked = true;
            public static readonly bool? Unchecked = false;
            public static readonly bool? Indeterminate = null;
        }
        

        [NotNull]
        private ButtonListModel _buttonList;

        

        public UserLicensesDialogPresenter([NotNull] UserLicensesDialogModel model)
            : base(model)
        {
            CheckBoxList = new ObservableCollection<ListBoxCheckBox>();
            _buttonList = new ButtonListModel
            {
                ListOrientation = Orientation.Horizontal
            };

            _buttonList.CreateButton(new ButtonController(true, RS.OK, OKClick) {IsDefault = true});
            _buttonList.CreateButton(new ButtonController(true, RS.CANCEL, CancelClick) {IsCancel = true});
            OnChange("ButtonList");
           
            RefreshList();
        }

        public override void Initialized()
        {
        }

        [NotNull]
        public ButtonListModel ButtonList
        {
            get { return _buttonList; }
            [NotNull] set
            {
                _buttonList = value;
                OnChange("ButtonList");
            }
        }

        [NotNull] private ICoreState CoreState
        {
            get { return _model.CoreState; }
        }

        public bool ChangesSaved
        {
            get { return _model.ChangesSaved; }
            set { _model.ChangesSaved = value; }
        }

        public bool ProgramaticUpdate
        {
            get { return _model.ProgramaticUpdate; }
            set { _model.ProgramaticUpdate = value; }
        }

        [NotNull] public LicenseCount TotalLicenses
        {
            get { return _model.TotalLicenses; }
        }

        public string Available { [NotNull] get; [NotNull]
        set; }
        public string Assigned { [NotNull] get; [NotNull]
        set; }

        /// <summary>
        /// Recounted on each access from boxes that are exactly Checked, so Indeterminate boxes are
        /// not counted here.
        /// </summary>
        [NotNull] private LicenseCount AssignedCount
        {
            get
            {
                return new LicenseCount(CheckBoxList.Count(item => Equals(item.IsChecked, CheckState.Checked)));
            }
        }

        [NotNull]public ObservableCollection<ListBoxCheckBox> CheckBoxList { get; set; }

        #region Utilities
        /// <summary>
        /// Logged-in users and the current user become Indeterminate with a suffixed label; the
        /// current-user check runs second, so a user who is both gets the current-user suffix.
        /// </summary>
        private void AddUserToList([NotNull] string user, [NotNull] SysDictionary<string> usersWithLicenses, [NotNull] SysDictionary<string> loggedInUsers)
        {
            string label = user;
            bool? state = usersWithLicenses.Contains(user) ? CheckState.Checked : CheckState.Unchecked;

            if (loggedInUsers.Contains(user))
            {
                state = CheckState.Indeterminate;
                //Not allowed to change
                label = String.Format("{0} - {1}", user, RS.LOGGED_IN);
            }
            if (user == CoreState.UserCode) // the current user of the control
            {
                // disabled checkbox
                state = CheckState.Indeterminate;
                label = String.Format("{0} - {1}", user, RS.CURRENT);
            }
            CheckBoxList.Add(
                new ListBoxCheckBox
                {
                    Content = label,
                    IsChecked = state,
                    ItemCheck = ItemCheck,
                    Update = Update
                });
        }

        /// <summary>
        /// Rebuilds the list from scratch: table users first, then license holders missing from the
        /// user table, so assignments to removed users still appear and can be unchecked.
        /// </summary>
        private void RefreshList()
        {
            SysDictionary<string> usersWithLicenses = _model.GetUsersWithLicenses();
            SysDictionary<string> allUsers = GetUsers(CoreState);
            SysDictionary<string> loggedInUsers = Busi.Security.GetLoggedInUsers(CoreState.Application);
            // Disable running of the events on checkboxes
            ProgramaticUpdate = true;
            try
            {
                CheckBoxList.Clear();
                // add the users
                foreach (var user in allUsers)
                {
                    AddUserToList(user, usersWithLicenses, loggedInUsers);
                }

                // Add any users that may be associated with licenses, but
                // are not in the users list.  This would mean some user that 
                // used to exist is no longer in the system.
                foreach (var userWithLicenses in usersWithLicenses)
                {
                    if ((userWithLicenses != null) && (!allUsers.Contains(userWithLicenses)))
                        AddUserToList(userWithLicenses, usersWithLicenses, loggedInUsers);
                }
            }
            finally
            {
                // Reset in finally so that an exception while building the list cannot leave
                // ItemCheck ignoring every later click.
                ProgramaticUpdate = false;
            }

            // update the array
            Update();
        }

        private void UpdateCounters()
        {
            // An unlimited total shows the RS.UNLIMITED text instead of a number; counts are
            // formatted culture-independently.
            Available = TotalLicenses.IsUnlimited ? RS.UNLIMITED : TotalLicenses.Value.ToString(CultureInfo.InvariantCulture);
            Assigned = AssignedCount.Value.ToString(CultureInfo.InvariantCulture);
            OnChange("Available");
            OnChange("Assigned");
        }

        /// <summary>
        /// Recovers user codes from labels. Each box that is not Unchecked, so Checked or
        /// Indeterminate, contributes the text before its first space, which strips the " - "
        /// suffix. For example, "ABC - current" yields "ABC". Duplicates are skipped.
        /// </summary>
        private void AddProposedAssignmentsToList([NotNull] SysDictionary<string> list)
        {
            foreach (var userParts in CheckBoxList.Where(item => item.IsChecked != CheckState.Unchecked).Select(item => item.Content).Select(user => (user ?? string.Empty).Split(' ')).Where(parts => (parts ?? new string[0]).Length > 0))
                list.AddIfNotExists(userParts[0]);
        }

        private bool ValidateAllFields([CanBeNull] out string reason)
        {
            // Fails when more boxes are checked than licenses allow; e.g. 6 checked against a
            // total of 5 gives the over-limit message.
            if (AssignedCount.Compare(TotalLicenses) > 0)
            {
                reason = RS.CANNOT_ASSIGN_X_LICENSES_ONLY_Y_ALLOWED(AssignedCount.Value, TotalLicenses.Value);
                return false;
            }
            reason = null;
            return true;
        }

        /// <summary>
        /// Reads the config and this application's license doc, then compares stored and proposed
        /// assignments. It refuses if a logged-in user would lose a license. Otherwise it replaces
        /// all assignments and writes the config back. An unchanged set returns true without
        /// writing, and ChangesSaved is set only after a successful write.
        /// </summary>
        internal bool Save([CanBeNull] out string reason)
        {
            IConfig config = CoreState.CoreTables.Config;
            ConfigDoc configDoc;
            if (!config.Get(out configDoc))
            {
                reason = RS.COULD_NOT_GET_FROM_TABLE;
                return false;
            }
            LicenseDoc licenseDocTemp;
            if (!configDoc.Licenses.Get(CoreState.Application, out licenseDocTemp))
            {
                reason = RS.COULD_NOT_GET_FROM_TABLE;
                return false;
            }
            // Now we've got the license doc we want.
            SysDictionary<string> current = new SysDictionary<string>();
            UserLicensesDialogModel.AddLicenseAssignmentsToList(licenseDocTemp, current);
            SysDictionary<string> proposed = new SysDictionary<string>();
            AddProposedAssignmentsToList(proposed);
            // If both lists are the same, then don't do anything
            if (SubsetsOfEachOther(current, proposed))
            {
                reason = null;
                return true;
            }

            // Logged-in users are queried again here, which catches anyone who logged in after the
            // list was built; the list is rebuilt before the warning is returned.
            foreach (var loggedInUser in Busi.Security.GetLoggedInUsers(CoreState.Application))
            {
                // If the userId is logged on and do not have a license assignment of it
                // then display the warning message indicating such
                if (loggedInUser != null && !proposed.Contains(loggedInUser))
                {
                    RefreshList();
                    reason = RS.USER_IS_LOGGED_IN_CANT_REMOVE_LICENSE(loggedInUser);
                    return false;
                }
            }
            // Clear out the existing assignments from the licenseDoc
            licenseDocTemp.LicenseAssignments.RemoveAll();
            // Add the new assignments
            foreach (var user in proposed)
            {
                LicenseAssignmentDoc licenseAssignment = new LicenseAssignmentDoc {UserID = user};
                licenseDocTemp.LicenseAssignments.Add(licenseAssignment);
            }
            // Save the licenseDoc back into the table.
            if (!config.Update(configDoc))
            {
                reason = RS.COULD_NOT_ADD_TO_TABLE;
                return false;
            }
            ChangesSaved = true;
            reason = null;
            return true;
        }

        /// <summary>
        /// Validation runs before Save, so an over-limit selection never reaches the config table.
        /// </summary>
        private bool DoOK()
        {
            string reason;
            if (!ValidateAllFields(out reason))
            {
                SendWarning(reason);
                return false;
            }
            if (!Save(out reason))
            {
                SendWarning(reason);
                return false;
            }
            return true;
        }

        /// <summary>
        /// This works for any class that implements IComparable;
        /// </summary>
        /// <typeparam name="T">The type of the two dictionaries being passed in.</typeparam>
        /// <param name="one">dictionary one.</param>
        /// <param name="two">dictionary two</param>
        /// <returns>True if they are the same, false otherwise.</returns>
        internal static bool SubsetsOfEachOther<T>([NotNull] SysDictionary<T> one, [NotNull] SysDictionary<T> two) where T: IComparable
        {
           // Equal counts plus containment both ways; e.g. {A,B} and {B,A} match, while {A} and
           // {A,B} fail on the count.
           return
              (((one.Count == two.Count) &&
               one.All(val => two.Contains(val)) &&
               two.All(val => one.Contains(val))));
        }

        /// <summary>
        /// Collects distinct, non-null user codes from the user table's selection items; a null
        /// item list yields an empty set.
        /// </summary>
        [NotNull]
        public static SysDictionary<string> GetUsers([NotNull] ICoreState coreState)
        {
            SysDictionary<string> users = new SysDictionary<string>();
            List<UserSelectionItem> items = coreState.CoreTables.User.GetSelectionItems();
            if (items != null)
            {
                foreach (var item in items)
                {
                    if ((item != null) && (item.Code != null)) 
                        users.AddIfNotExists(item.Code);
                }
            }
            return users;
        }

        /// <summary>
        /// Returns the value the box should hold. While ProgramaticUpdate is set, the old value is
        /// kept. An Indeterminate box never changes. Checking a box when AssignedCount already
        /// reaches the total forces Unchecked, because the box being clicked is not yet counted;
        /// e.g. with 3 licenses and 3 checked, a fourth click returns false.
        /// </summary>
        internal bool? ItemCheck(bool? currentValue, bool? newValue)
        {
            // During initial setup of the control, we don't want to do anything.
            if (ProgramaticUpdate)
                return currentValue;

            bool? result = newValue;
            if (currentValue == CheckState.Indeterminate)
            {
                result = currentValue;
            }
            else
            {
                // If they're about to check another item, and they've already sued up all their users,
                // don't allow it.
                if (newValue == CheckState.Checked && AssignedCount.Compare(TotalLicenses) >= 0)
                    result = CheckState.Unchecked;
            }
            return result;
        }

        /// <summary>
        /// Runs after each check change and at the end of RefreshList, raising CheckBoxList and
        /// recomputing the Available and Assigned texts.
        /// </summary>
        internal void Update()
        {
            OnChange("CheckBoxList");
            UpdateCounters();
        }
        #endregion

        #region Control Events Handling
        /// <summary>
        /// The dialog stays open when validation or saving fails; DoOK has already shown the
        /// warning.
        /// </summary>
        private void OKClick()
        {
            if (DoOK())
            {
                DialogResult = true;
                CloseWindow();
            }
        }

        private void CancelClick()
        {
            DialogResult = false;
            CloseWindow();
        }
        #endregion
    }
}
