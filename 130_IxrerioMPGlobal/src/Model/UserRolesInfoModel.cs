/*
 * Backs a dialog that assigns security groups to a user for the JalterelMobile application and
 * writes them to the user roles table. Both public constructors run the private one, which creates
 * empty collections and a fresh UserRolesRecord, and then call FillFieldsFromUserRolesRecord. For
 * an edit, that method reads the record's existing roles. For a new user, it loads the security
 * master docs asynchronously and applies the default roles when they arrive. AddRoles sorts each
 * role code by whether AllSecurityGroups lists it, and SaveFieldsToUserRolesRecord writes UserCode
 * and SecurityGroups back through SetRoles before saving the record.
 */
namespace Ixrerio.MP.Global.Model
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Core.Data;
    using Core.Interface.ITables;
    using Core.Sys;
    using Interface.ITables;

    /// <summary>Windows User Roles Info Model</summary>
    public class UserRolesInfoModel : Core.Sys.IModel
    {
        #region - Local Fields -

        protected bool _isCurrentUser;
        private UserRolesRecord _userRolesRecord;
        private IXm8State _state;
        private ObservableCollection<string> _securityGroups;
        private ObservableCollection<string> _allSecurityGroups;
        private string _userCode;

        #endregion

        #region - Constructors -
        /// <summary>Constructor for new user roles lookup</summary>
        /// <param name="xm8State">Ixrerio State object from Client</param>
        /// <param name="allSecurityGroups">The available security groups</param>
        public UserRolesInfoModel
        (
            [Core.Sys.NotNull]
            IXm8State xm8State,
            [Core.Sys.CanBeNull]
            IEnumerable<string> allSecurityGroups
        )
        : this(xm8State, allSecurityGroups, false)
        {
            // For a new user, the record is the empty one made by the private constructor, so this
            // starts the asynchronous load of default roles. SecurityGroups fills only after that
            // callback runs.
            this.FillFieldsFromUserRolesRecord();
        }

        /// <summary>Constructor for edit user roles lookup</summary>
        /// <param name="userRolesRec">The user roles lookup</param>
        /// <param name="readOnly">True to make all fields read only</param>
        /// <param name="xm8State">Ixrerio State object from Client</param>
        /// <param name="allSecurityGroups">The available security groups</param>
        public UserRolesInfoModel
        (
            [Core.Sys.NotNull]
            UserRolesRecord userRolesRec,
            bool readOnly,
            [Core.Sys.NotNull]
            IXm8State xm8State,
            [Core.Sys.NotNull]
            IEnumerable<string> allSecurityGroups
        )
        : this(xm8State, allSecurityGroups, true)
        {
            // The record must be replaced before FillFieldsFromUserRolesRecord runs, because that
            // method reads UserCode and the roles from whichever record is current.
            this.UserRolesRecord = userRolesRec;
            this.IsReadOnly = readOnly;
            this.FillFieldsFromUserRolesRecord();
        }

        private UserRolesInfoModel
        (
            [Core.Sys.NotNull]
            IXm8State xm8State,
            [Core.Sys.CanBeNull]
            IEnumerable<string> allSecurityGroups,
            bool isEdit
        )
        {
            this.IsEdit = isEdit;
            
            this.State = xm8State;
            this.SecurityGroups = new ObservableCollection<string>();
            this.InvalidSecurityGroups = new List<string>();
            // A null list becomes an empty collection, in which case AddRoles treats every role
            // code as invalid.
            this.AllSecurityGroups = allSecurityGroups == null ? new ObservableCollection<string>() : new ObservableCollection<string>(allSecurityGroups);

            // Gives every model a record so the getter has a value; the edit constructor then
            // replaces it with the one passed in.
            this.UserRolesRecord = new UserRolesRecord();
        }

        #endregion

        #region - Protected Properties -

        /// <summary>Gets whether the dialog was accepted or cancelled</summary>
        public bool DialogAccepted { get; internal set; }

        /// <summary>Gets the user roles record to apply the changes to</summary>
        protected internal UserRolesRecord UserRolesRecord
        {
            [Core.Sys.NotNull]
            get
            {
                return this._userRolesRecord;
            }

            [Core.Sys.NotNull]
            protected set
            {
                this._userRolesRecord = value;
            }
        }

        /// <summary>Gets whether all fields should be read only</summary>
        protected internal bool IsReadOnly { get; protected set; }
        
        #endregion

        #region - Internal Properties -

        /// <summary>Gets the Xm8State object</summary>
        internal IXm8State State
        {
            [Core.Sys.NotNull]
            get { return this._state; }
            [Core.Sys.NotNull]
            private set { this._state = value; }
        }

        /// <summary>Gets whether the form is for add or edit</summary>
        internal bool IsEdit { get; private set; }

        /// <summary>Gets the list of available security groups</summary>
        internal ObservableCollection<string> SecurityGroups
        {
            [Core.Sys.NotNull]
            get { return this._securityGroups; }
            [Core.Sys.NotNull]
            private set { this._securityGroups = value; }
        }

        /// <summary>Gets the list of available security groups</summary>
        internal ObservableCollection<string> AllSecurityGroups
        {
            [Core.Sys.NotNull]
            get { return this._allSecurityGroups; }
            [Core.Sys.NotNull]
            private set { this._allSecurityGroups = value; }
        }

        /// <summary>Gets invalid security groups from the lookup record</summary>
        internal IList<string> InvalidSecurityGroups { get; private set; }

        /// <summary>The ID assigned to this user role ID lookup</summary>
        internal string UserCode
        {
            [Core.Sys.NotNull]
            get
            {
                return _userCode;
            }

            [Core.Sys.NotNull]
            set
            {
                _userCode = value;
            }
        }
     
        #endregion

        #region - Updates List -

        private void FillFieldsFromUserRolesRecord()
        {
            UserRolesRecord rec = this.UserRolesRecord;

            this.UserCode = rec.User;

            // For an edit, roles come only from the JalterelMobile application doc, and only when
            // its role list is marked in use; otherwise SecurityGroups stays empty.
            if (this.IsEdit)
            {
                ApplicationRoleDoc applicaitonDoc;

                if (rec.Roles.GetApplicationDoc(ApplicationEnum.JalterelMobile, out applicaitonDoc, false) && applicaitonDoc.Roles.Use)
                {
                    this.AddRoles(applicaitonDoc.Roles);
                }
            }
            else
            {
                // Get the default role (the list is stored as one doc per row in the table)
                State.CoreTables.SecurityMaster.GetAllAsync(ApplicationEnum.All, this.OnSecurityDocsLoadedForNewUser);
            }
        }

        /// <summary>
        /// Keeps the role list of the last doc that loads, is for all applications, has profile
        /// "00" and is marked in use, so a later match overwrites an earlier one. A failed load
        /// adds nothing. When no doc qualifies, AddRoles receives null and adds nothing either.
        /// </summary>
        private void OnSecurityDocsLoadedForNewUser(bool success, [Core.Sys.NotNull]  List<byte[]> byteArrays)
        {
            if (success)
            {
                RolesDoc defaultGroupDoc = null;

                foreach (byte[] bytes in byteArrays)
                {
                    SecurityMasterDoc masterDoc = new SecurityMasterDoc();

                    if (masterDoc.Load(bytes, true))
                    {
                        // A doc qualifies when it is for all applications and it is profile "00".
                        // Both conditions are needed.
                        if (masterDoc.Application == ApplicationEnum.All && masterDoc.Profile == "00")
                        {
                            RolesDoc roleList = masterDoc.Roles;

                            if (roleList.Use)
                            {
                                defaultGroupDoc = roleList;
                            }
                        }
                    }
                }

                this.AddRoles(defaultGroupDoc);
            }
        }

        /// <summary>
        /// Each code goes to SecurityGroups when AllSecurityGroups contains it and to
        /// InvalidSecurityGroups when it does not, and codes are appended without a duplicate
        /// check. For example, with AllSecurityGroups {A, B} and roles {B, C}, SecurityGroups gets
        /// B and InvalidSecurityGroups gets C.
        /// </summary>
        private void AddRoles([Core.Sys.CanBeNull] RolesDoc rolesDoc)
        {
            if (rolesDoc != null)
            {
                foreach (RoleDoc role in rolesDoc)
                {
                    var roleCode = role.Code;

                    if (this.AllSecurityGroups.Contains(roleCode))
                    {
                        this.SecurityGroups.Add(roleCode);
                    }
                    else
                    {
                        this.InvalidSecurityGroups.Add(roleCode);
                    }
                }
            }
        }
        
        /// <summary>
        /// Reports false without saving when the model is read only or SetRoles returns false.
        /// Otherwise the record, with User taken from UserCode, goes to AddUpdateUserRolesAsync,
        /// and onComplete receives that call's result. onComplete may be null.
        /// </summary>
        internal void SaveFieldsToUserRolesRecord(Action<bool> onComplete)
        {
            if (!this.IsReadOnly)
            {
                UserRolesRecord rec = this.UserRolesRecord;

                rec.User = this.UserCode;

                // Only SecurityGroups is written, so codes held in InvalidSecurityGroups are
                // dropped from the record's role list.
                if (SetRoles(this.SecurityGroups, rec))
                {
                    IUserRoles userRolesTable = this.State.CoreTables.UserRoles;
                    string userRolesName = rec.User;
                    UserRolesRecord userRolesRec = rec;

                    userRolesTable.AddUpdateUserRolesAsync(userRolesName, userRolesRec, success => { if (onComplete != null) onComplete(success); });
                    return;
                }

                // Send back a failure since no changes were saved
            }

            if (onComplete != null) onComplete(false);
        }

        /// <summary>
        /// Replaces the JalterelMobile role list of rec with one RoleDoc per entry of roles and
        /// marks the list in use. It returns false, without touching the role list, when
        /// GetApplicationDoc fails. A null roles leaves an empty list that is still marked in use.
        /// </summary>
        public static bool SetRoles([Core.Sys.CanBeNull]
            IEnumerable<string> roles, [Core.Sys.NotNull] UserRolesRecord rec)
        {
            ApplicationRoleDoc applicationDoc;

            if (!rec.Roles.GetApplicationDoc(ApplicationEnum.JalterelMobile, out applicationDoc, true))
            {
                return false;
            }

            RolesDoc rolesDoc = applicationDoc.Roles;
            rolesDoc.RemoveAll();
            rolesDoc.Use = true;

            if (roles != null)
            {
                foreach (var role in roles)
                {
                    rolesDoc.Add(new RoleDoc { Code = role });
                }
            }

            return true;
        }

        #endregion
    }
}
