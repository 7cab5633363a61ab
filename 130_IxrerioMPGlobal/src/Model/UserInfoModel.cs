/*
 * Holds the editable fields of one user account, for either a new user or an existing UserRecord,
 * and writes them back. Both public constructors chain to the private one, which builds the list
 * of available security groups and a map from each group code to its display text.
 * FillFieldsFromUserRecord then copies the record into the properties. For an edit, the record's
 * role codes are moved from the available lists into the assigned lists; for a new user, they
 * arrive later through an asynchronous security master load. SaveFieldsToUserRecord copies the
 * properties back, then either updates the record or adds a new user, and reports through a
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security;
using Core.Data;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Busi;
using Ixrerio.Busi;

namespace Ixrerio.MP.Global.Model
{
    public class UserInfoModel : IModel
    {
        /// <summary>
        /// Group code that a new user is given up front when it is available and nothing else has
        /// been assigned yet.
        /// </summary>
        private const string DEFAULT = "DEFAULT";
        #region Properties

        public bool DialogAccepted { get; internal set; }
        /// <summary>
        /// Starts as a blank record from the private constructor; the edit constructor replaces it
        /// before any fields are read from it.
        /// </summary>
        protected internal UserRecord UserRecord { [return: NotNull] get; [param: NotNull] protected set; }
        protected internal bool IsReadOnly { get; protected set; }

        internal IXm8State State { [return: NotNull] get; [param: NotNull] private set; }
        internal bool IsEdit { get; private set; }
        internal string UserName { [return: NotNull]get; [param: NotNull]set; }
        internal string UserTitle { [return: NotNull]get; [param: NotNull]set; }
        internal string UserID { [return: NotNull]get; [param: NotNull]set; }
        internal string AlternateName { [return: CanBeNull]get; [param: CanBeNull]set; }
        internal string Email { [return: CanBeNull]get; [param: CanBeNull]set; }
        internal long Xid { [return: CanBeNull]get; [param: CanBeNull]set; }
        internal string XidLogin { [return: CanBeNull]get; [param: CanBeNull]set; }
        internal string XactNetAddress { [return: NotNull]get; [param: NotNull]private set; }
        /// <summary>
        /// SecurityGroups holds assigned codes and AllSecurityGroups holds codes still available;
        /// every move between them also moves the matching display text between the two Translated
        /// lists, so each pair stays in step.
        /// </summary>
        internal ObservableCollection<string> SecurityGroups { [return: NotNull]get; [param: NotNull]private set; }
        internal ObservableCollection<string> SecurityGroupsTranslated { [return: NotNull]get; [param: NotNull]private set; }
        internal ObservableCollection<string> AllSecurityGroups { [return: NotNull]get; [param: NotNull]private set; }
        internal ObservableCollection<string> AllSecurityGroupsTranslated { [return: NotNull]get; [param: NotNull]private set; }
        /// <summary>
        /// Filled once in the private constructor from the groups passed in. Its indexer throws for
        /// an unknown code, so it is only indexed with codes that came from that original list.
        /// </summary>
        internal Dictionary<string, string> RealGrpToTranslatedGrp { [return: NotNull]get; [param: NotNull]private set; }
        /// <summary>
        /// Role codes from the record that were not in AllSecurityGroups; AddRoles collects them
        /// here instead of assigning them.
        /// </summary>
        internal IList<string> InvalidSecurityGroups { get; private set; }
        internal bool AllowSecurityGroupChanges { get; private set; }
        /// <summary>
        /// When adding a user who is not read-only, SaveFieldsToUserRecord reads Length on this, so
        /// it has to be set before that call.
        /// </summary>
        internal SecureString EncryptedPassword { get; set; }
        internal bool IsSolveLio { get; private set; }
        internal string Phone { get; set; }
        protected bool _isCurrentUser = false;
        protected bool _passwordChanged;
        internal bool IsEditingCurrentUserAccount { get; set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Used when the user is an admin creating a new user.
        /// </summary>
        public UserInfoModel([NotNull]IXm8State xm8State, [NotNull]string userXactNetAddress, [CanBeNull]IEnumerable<string> allSecurityGroups) 
            : this(xm8State, userXactNetAddress, allSecurityGroups, false)
        {
            IsEditingCurrentUserAccount = false;
            // The record here is the blank one, and IsEdit is false, so this starts the
            // asynchronous roles load for a new user.
            FillFieldsFromUserRecord(string.Empty);

            // Pre-assigns DEFAULT only when it is offered and nothing is assigned;
            // OnSecurityDocsLoadedForNewUser moves it back if the loaded roles do not include it.
            if (AllSecurityGroups.Contains(DEFAULT) && SecurityGroups.Count == 0)
            {
                AllSecurityGroups.Remove(DEFAULT);
                AllSecurityGroupsTranslated.Remove(RealGrpToTranslatedGrp[DEFAULT]);
                SecurityGroups.Add(DEFAULT);
                SecurityGroupsTranslated.Add(RealGrpToTranslatedGrp[DEFAULT]);
            }
        }

        /// <summary>
        /// Used when the user is an admin modifying an existing user.
        /// </summary>
        public UserInfoModel([NotNull]UserRecord userRec,[CanBeNull]string alternateName, bool readOnly, [NotNull]IXm8State xm8State, [NotNull]string userXactNetAddress, [NotNull]IEnumerable<string> allSecurityGroups)
            : this(xm8State, userXactNetAddress, allSecurityGroups, true)
        {
            // This value is what SaveFieldsToUserRecord passes to its callback when the model is
            // read-only.
            IsEditingCurrentUserAccount = userRec.Code == State.UserCode;
            // Has to come before FillFieldsFromUserRecord, which reads UserRecord.
            UserRecord = userRec;
            IsReadOnly = readOnly;

            FillFieldsFromUserRecord(alternateName);
        }

        private UserInfoModel([NotNull]IXm8State xm8State, [NotNull]string userXactNetAddress, [CanBeNull]IEnumerable<string> allSecurityGroups, bool isEdit)
        {
            IsEdit = isEdit;
            State = xm8State;
            IsSolveLio = State != null && State.CompanyType == CompanyTypeEnum.SolveLio;
            SecurityGroups = new ObservableCollection<string>();
            SecurityGroupsTranslated = new ObservableCollection<string>();
            InvalidSecurityGroups = new List<string>();
            // A null list gives no available groups; a copy is made so moving codes does not touch
            // the caller's sequence.
            AllSecurityGroups = allSecurityGroups == null ? new ObservableCollection<string>() : new ObservableCollection<string>(allSecurityGroups);
            RealGrpToTranslatedGrp = new Dictionary<string, string>();
            ObservableCollection<string> allSecurityGroupsTranslated = new ObservableCollection<string>();
            string displaySecGrp;
            // For groups "A" and "B" this yields two display strings in the same order and two map
            // entries. A duplicate code makes the dictionary Add throw.
            foreach (string str in AllSecurityGroups)
            {
                displaySecGrp = State.Translator.SecurityGrpCodeToDisplay(str);
                allSecurityGroupsTranslated.Add(displaySecGrp);
                RealGrpToTranslatedGrp.Add(str, displaySecGrp);
            }
            AllSecurityGroupsTranslated = new ObservableCollection<string>(allSecurityGroupsTranslated);
            XactNetAddress = userXactNetAddress;
            UserRecord = new UserRecord();
            AllowSecurityGroupChanges = State != null && State.IsAvailable(AvailableEnum.AssignSecurityGroups);
        }

        #endregion Constructors

        #region Methods

        private void FillFieldsFromUserRecord(string alternateName)
        {
            UserRecord userRec = UserRecord;
            UserDoc userDoc = userRec.UserDoc;
            UserID = userRec.Code;

            Email = userDoc.Email;
            UserName = userRec.Name;
            UserTitle = userDoc.UserTitle;
            AlternateName = alternateName;
            XidLogin = userRec.XidLogin;
            Phone = userDoc.Phone;

            if(IsEdit)
            {
                // A null result is treated as no roles, so nothing gets assigned.
                var roleCodes = userRec.UserDoc.GetRoleCodes(State.Application) ?? new List<string>();
                AddRoles(roleCodes);
            }
            else
            {
                UserApplicationDoc appDoc;
                // The appDoc output is not used afterwards; the call runs only for its effect on
                // userDoc.
                userDoc.GetApplicationDoc(State.Application, out appDoc, true);
                ISecurityMaster securityMaster = State.CoreTables.SecurityMaster;
                // The rest of new-user setup happens in the callback, after the constructor has
                // returned.
                securityMaster.GetAllAsync(ApplicationEnum.None, OnSecurityDocsLoadedForNewUser);
            }
        }

        /// <summary>
        /// Builds a roles document from the loaded security master entries. Core roles come from
        /// entries with no application, and each application's roles come from its profile "00"
        /// entry; entries that fail to load are skipped. That document is applied to UserRecord,
        /// and the roles for the current application are assigned. When success is false or
        /// UserRecord is null, nothing changes.
        /// </summary>
        private void OnSecurityDocsLoadedForNewUser(bool success, [NotNull] List<byte[]> byteArrays)
        {
            if (success && UserRecord != null)
            {
                UserRolesDoc userRolesDoc = new UserRolesDoc();
                foreach (var arr in byteArrays)
                {
                    SecurityMasterDoc doc = new SecurityMasterDoc();
                    if (doc.Load(arr, true))
                    {
                        // Get core roles from seecurity:Master and put them in roles doc
                        if (doc.Application == ApplicationEnum.None)
                        {
                            userRolesDoc.Roles = doc.Roles;
                            userRolesDoc.Roles.Use = true;
                        }
                        else if (doc.Profile == "00")
                        {
                            ApplicationRoleDoc pAppDoc;
                            if (userRolesDoc.GetApplicationDoc(doc.Application, out pAppDoc, true))
                            {
                                pAppDoc.Roles = doc.Roles;
                                pAppDoc.Roles.Use = true;
                            }
                        }
                    }
                }
                UserStateBase.ResetRolesToMatch(UserRecord, userRolesDoc);
                List<string> roles = UserRecord.UserDoc.GetRoleCodes(State.Application);
                if (roles != null && roles.Any())
                {
                    AddRoles(roles);
                    // Undoes the constructor's DEFAULT pre-assignment when the loaded roles for
                    // this application do not contain it.
                    if (!roles.Contains("DEFAULT") && SecurityGroups.Contains("DEFAULT"))
                    {
                        this.RemoveRolesFromUser(new string[] { "DEFAULT" });
                    }
                }
            }
        }

        /// <summary>
        /// Reverse of AddRoles: codes that are not currently assigned are ignored, and display text
        /// falls back to the translator when the mapped text is empty.
        /// </summary>
        private void RemoveRolesFromUser([NotNull] IList<string> roleCodes)
        {
            string displaySecGrp;
            foreach (string secGrp in roleCodes)
            {
                if (SecurityGroups.Contains(secGrp))
                {
                    SecurityGroups.Remove(secGrp);
                    AllSecurityGroups.Add(secGrp);
                    displaySecGrp = !String.IsNullOrEmpty(RealGrpToTranslatedGrp[secGrp]) ? RealGrpToTranslatedGrp[secGrp] : State.Translator.SecurityGrpCodeToDisplay(secGrp);
                    SecurityGroupsTranslated.Remove(displaySecGrp);
                    AllSecurityGroupsTranslated.Add(displaySecGrp);
                }
            }
        }

        /// <summary>
        /// A code listed twice is assigned on its first pass; on the second pass it is no longer in
        /// AllSecurityGroups, so it goes to InvalidSecurityGroups.
        /// </summary>
        private void AddRoles([NotNull] IList<string> roleCodes)
        {
            for (int i = 0; i < roleCodes.Count; i++)
            {
                var secGrp = roleCodes[i];
                // The application could be using a group list inherited from another owner or application, and is therefore
                // not in the group list of the owner and application for which this security group was built.
                // For example, a CE Validation DDF could be using a PMI security group, or a XM8DDF could be using a CE Est security group.
                if (AllSecurityGroups.Contains(secGrp))
                {
                    SecurityGroups.Add(secGrp);
                    AllSecurityGroups.Remove(secGrp);
                    var displaySecGrp = !String.IsNullOrEmpty(RealGrpToTranslatedGrp[secGrp]) ? RealGrpToTranslatedGrp[secGrp] : State.Translator.SecurityGrpCodeToDisplay(secGrp);
                    SecurityGroupsTranslated.Add(displaySecGrp);
                    AllSecurityGroupsTranslated.Remove(displaySecGrp);
                }
                else
                {
                    InvalidSecurityGroups.Add(secGrp);
                }
            }
        }

        /// <summary>
        /// Copies the properties onto UserRecord, then saves it. Adding and updating both report
        /// through onComplete; the read-only path reports without saving.
        /// </summary>
        internal void SaveFieldsToUserRecord(Action<bool> onComplete)
        {
            // Do nothing if we are read only (Informational).
            if (IsReadOnly)
            {
                // In read-only mode, the callback gets IsEditingCurrentUserAccount rather than a
                // save result.
                onComplete(IsEditingCurrentUserAccount);
                return;
            }

            // sub name is an alternate login key (gen identifier)
            UserRecord userRec = UserRecord;
            userRec.Name = UserName;
            userRec.Email = Email; 
            userRec.AlternateLogin = AlternateName;

            // Xid is cleared only when the login text actually changed; an unchanged login keeps
            // its stored Xid.
            if (XidLogin != userRec.XidLogin)
            {
                userRec.XidLogin = XidLogin;
                // Always reset to 0 on login change, this makes sure that loading user from login works
                // The user record gets saved after the Xid is loaded, so real (non-zero) Xid is set
                userRec.Xid = 0;
            }

            UserDoc userDoc = userRec.UserDoc;
            userDoc.UserTitle = UserTitle;
            // Roles are set from the group codes in SecurityGroups.
            userDoc.SetRolesFromCodes(State.Application, SecurityGroups.ToArray());

            // If we are not editing, we are adding a new user.
            if (!IsEdit)
            {
                // Code, Instance and InstanceType are written only for a new user; an edited
                // record keeps its existing values.
                userRec.Code = UserID;
                userRec.Instance = State.Instance;
                userRec.InstanceType = State.InstanceType;
                // An empty password leaves the document's password as it is.
                if(EncryptedPassword.Length > 0)
                {
                    // The unmanaged BSTR copy is zeroed and freed right after its text is passed
                    // to ChangePassword.
                    IntPtr bstrPtr = System.Runtime.InteropServices.Marshal.SecureStringToBSTR(EncryptedPassword);
                    userDoc.ChangePassword(System.Runtime.InteropServices.Marshal.PtrToStringBSTR(bstrPtr));
                    System.Runtime.InteropServices.Marshal.ZeroFreeBSTR(bstrPtr);
                }
                AddUser(onComplete);
            }
            else
            {
                // The update is keyed by the record's existing code.
                State.CoreTables.User.UpdateAsync(UserRecord.Code, UserRecord, onComplete);
            }
        }

        private void AddUser(Action<bool> onComplete)
        {
            UserAdmin addUser = new UserAdmin(State);

            // The true argument and the returned code are handled by UserAdmin; on failure the
            // record keeps whatever code it had.
            addUser.AddUserAsync(UserRecord, true, (bool success, string code) =>
            {
                if (success)
                {
                    // Make sure the new code is set on our record, so
                    // we don't add a duplicate user record if the
                    // CoreFramework decides to execute the an update
                    UserRecord.Code = code;
                    // UserID is kept equal to the code the add returned, so later reads of UserID
                    // match the stored record.
                    UserID = code;
                }
                onComplete(success);
            });
        }
        #endregion
    }
}
