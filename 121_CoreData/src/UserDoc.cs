/*
 * Models one user as an XML element. Its scalar fields are attributes read and written through the
 * base document. Its applications, disabled reasons, roles and password info are child documents
 * built on first access and dropped again by DestroySubElements. Documents below version 1 are
 * upgraded when built over a parent or when checked; the upgrade gathers password info from the
 * user and each application into one child, optionally after caching the CRC taken before
 * conversion. Role lookups prefer an application's own roles when their Use flag is set and
 * otherwise fall back to the user's, and ConvertRoles rebuilds the Jalterel roles through keys
 * made by GetRoleKey and read back by ParseRoleKey.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Core.Sys;
using Fendanex.Services.Xid.Models.Responses;

namespace Core.Data
{
	[Serializable]
	public class UserDoc : XactDoc, ISerializable
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("USER");

		private static readonly XMLTag ATTR_USER_ID = XMLTagStrings.GetTag("id");
		private static readonly XMLTag ATTR_USER_NAME = XMLTagStrings.GetTag("name");
		private static readonly XMLTag ATTR_EMAIL = XMLTagStrings.GetTag("email");
		private static readonly XMLTag ATTR_PHONE = XMLTagStrings.GetTag("phone");
		private static readonly XMLTag ATTR_XID = XMLTagStrings.GetTag("xid");
		private static readonly XMLTag ATTR_XID_LOGIN = XMLTagStrings.GetTag("xidLogin");
		private static readonly XMLTag ATTR_ALTERNATE_LOGIN = XMLTagStrings.GetTag("alternateName");
		private static readonly XMLTag ATTR_USER_TITLE = XMLTagStrings.GetTag("title");
		private static readonly XMLTag ATTR_CREATED = XMLTagStrings.GetTag("created");
		private static readonly XMLTag ATTR_LAST_MODIFIED = XMLTagStrings.GetTag("lastModified");
		private static readonly XMLTag ATTR_FIRST_LOGIN = XMLTagStrings.GetTag("firstLogin");
		private static readonly XMLTag ATTR_LAST_LOGIN = XMLTagStrings.GetTag("lastLogin");
		private static readonly XMLTag ATTR_LAST_CULTURE = XMLTagStrings.GetTag("lastCulture");

		private static readonly XMLTag ATTR_SHOW_RTT = XMLTagStrings.GetTag("showRTT");
		private static readonly XMLTag ATTR_IS_ADMIN = XMLTagStrings.GetTag("isAdmin");
		private static readonly XMLTag ATTR_IS_SYSTEM = XMLTagStrings.GetTag("isSystem");
		private static readonly XMLTag ATTR_INSTANCE = XMLTagStrings.GetTag("instance");
		private static readonly XMLTag ATTR_LICACCPT = XMLTagStrings.GetTag("licDate");
		private static readonly XMLTag ATTR_DASHBOARD_GRID_RATIO = XMLTagStrings.GetTag("dashRatio");
		private static readonly XMLTag ATTR_LAST_TAB = XMLTagStrings.GetTag("lastTab");
		private static readonly XMLTag ATTR_FORCE_PASS_CHAGNE = XMLTagStrings.GetTag("forcepass");

		private static readonly XMLTag ATTR_HAS_DELEGATED_AUTHORITY = XMLTagStrings.GetTag("HasDelegatedAuthority");
		private static readonly XMLTag ATTR_DELEGATED_AUTHORITY = XMLTagStrings.GetTag("DelegatedAuthority");

		private static readonly XMLTag ATTR_VERSION = XMLTagStrings.GetTag("version");

		private static readonly XMLTag ATTR_LICENSE_TYPE = XMLTagStrings.GetTag("licenseType");
		private static readonly XMLTag ATTR_DESKTOP_LICENSE = XMLTagStrings.GetTag("desktopLicense");
		private static readonly XMLTag ATTR_MOBILE_LICENSE = XMLTagStrings.GetTag("mobileLicense");
		private static readonly XMLTag ATTR_ONLINE_LICENSE = XMLTagStrings.GetTag("onlineLicense");
		private static readonly XMLTag ATTR_CONTENTS_LICENSE = XMLTagStrings.GetTag("contentsLicense");
		private static readonly XMLTag ATTR_IS_FENDANEX_USER = XMLTagStrings.GetTag("isFendanexUser");
		private static readonly XMLTag ATTR_IS_ACTIVE = XMLTagStrings.GetTag("isActive");

		private static readonly XMLTag ATTR_ADDED = XMLTagStrings.GetTag("added");
		private static readonly XMLTag ATTR_ADDED_BY_XID = XMLTagStrings.GetTag("addedByXid");
		private static readonly XMLTag ATTR_ADDED_BY_XID_LOGIN = XMLTagStrings.GetTag("addedByXidLogin");

		public Int32 Version
		{
			get { return ReadInt(ATTR_VERSION); }
			set { Write(ATTR_VERSION, value); }
		}

		public const string SUPERUSER_ID = "SUPER";
		public const string DRATATIA_MANAGER_ID = "MANAGER";
		/// <summary>
		/// Shares the value "MANAGER" with DRATATIA_MANAGER_ID, so the two cannot be told apart by
		/// value.
		/// </summary>
		public const string BRAVEBEX_MANAGER_ID = "MANAGER";
		public const string BRAVEBEX_ADMIN_ID = "ADMIN";
		public const int SUPERUSER_MIN_LENGTH = 3;
		public const int CURRENT_VERSION = 1;

		/// <summary>
		/// Cached child wrappers, each built lazily over this element and cleared in
		/// DestroySubElements so the next access rebuilds it.
		/// </summary>
		private UserApplicationsDoc _applications;
		private AccountDisabledReasonsDoc _disabledReasons;
		private ProfileSpecificRolesDoc _profileSpecificRoles;
		private RolesDoc _roles;
		private PasswordInfoDoc _passwordInfo;
		/// <summary>
		/// When set, CheckConvert stores the CRC taken before conversion in _preConvertCRC, and
		/// GetCRC returns it instead of the converted document's CRC.
		/// </summary>
		private Boolean _usePreConvertCRC;
		private UInt32? _preConvertCRC;

		public UserDoc() :
			base(TAG_ID)
		{
			// A new document starts at the current version, so CheckConvert and DoConvert find
			// nothing to upgrade.
			Version = CURRENT_VERSION;
		}

		public UserDoc([NotNull] SerializationInfo info, StreamingContext c)
			: base(info, c)
		{
		}

		public UserDoc([NotNull] UserDoc peer)
			: base(peer)
		{
		}

		public UserDoc([NotNull] XactDoc parent)
			: base(parent, TAG_ID)
		{
			// A document wrapped over an existing parent may hold an older version, so it is
			// upgraded at once.
			DoConvert();
		}

		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		[NotNull]
		public string UserID
		{
			get { return ReadString(ATTR_USER_ID); }
			set { Write(ATTR_USER_ID, value); }
		}

		[NotNull]
		public string UserName
		{
			get { return ReadString(ATTR_USER_NAME); }
			set { Write(ATTR_USER_NAME, value); }
		}

		[NotNull]
		public string Email
		{
			get { return ReadString(ATTR_EMAIL); }
			set { Write(ATTR_EMAIL, value); }
		}

		[NotNull]
		public string Phone
		{
			get { return ReadString(ATTR_PHONE); }
			set { Write(ATTR_PHONE, value); }
		}

		[NotNull]
		public long Xid
		{
			get { return ReadLong(ATTR_XID); }
			set { Write(ATTR_XID, value); }
		}

		[NotNull]
		public string XidLogin
		{
			get { return ReadString(ATTR_XID_LOGIN); }
			set { Write(ATTR_XID_LOGIN, value); }
		}

		[NotNull]
		public string AlternateLogin
		{
			get { return ReadString(ATTR_ALTERNATE_LOGIN); }
			set { Write(ATTR_ALTERNATE_LOGIN, value); }
		}

		[NotNull]
		public string UserTitle
		{
			get { return ReadString(ATTR_USER_TITLE); }
			set { Write(ATTR_USER_TITLE, value); }
		}

		[NotNull]
		public XWDateTime LicenseAcceptDate
		{
			get { return ReadDateTime(ATTR_LICACCPT); }
			set { Write(ATTR_LICACCPT, value); }
		}

		/// <summary>
		/// Lets callers tell whether a ratio was ever stored, which DashBoardGridRatio alone does
		/// not show.
		/// </summary>
		public bool DashBoardGridRatioExists
		{
			get { return AttributeExists(ATTR_DASHBOARD_GRID_RATIO); }
		}

		public int DashBoardGridRatio
		{
			get { return ReadInt(ATTR_DASHBOARD_GRID_RATIO); }
			set { Write(ATTR_DASHBOARD_GRID_RATIO, value); }
		}

		public bool LastTabExists
		{
			get { return AttributeExists(ATTR_LAST_TAB); }
		}

		[NotNull]
		public string LastTab
		{
			get { return ReadString(ATTR_LAST_TAB); }
			set { Write(ATTR_LAST_TAB, value); }
		}

		[NotNull]
		public UserApplicationsDoc Applications
		{
			get
			{
				if (_applications == null) {
					_applications = new UserApplicationsDoc(this);
				}
				return _applications;
			}
			// Copies the given document's content into the existing child via Assign instead of
			// replacing the reference, so the child stays attached to this element.
			set { Applications.Assign(value); }
		}

		[NotNull]
		public AccountDisabledReasonsDoc DisabledReasons
		{
			get
			{
				if (_disabledReasons == null) {
					_disabledReasons = new AccountDisabledReasonsDoc(this);
				}
				return _disabledReasons;
			}
			set { DisabledReasons.Assign(value); }
		}
		[NotNull]
		public XWDateTime XidCreated
		{
			get { return ReadDateTime(ATTR_CREATED); }
			set { Write(ATTR_CREATED, value); }
		}
		public XWDateTime Added
		{
			get { return ReadDateTime(ATTR_ADDED); }
			set { Write(ATTR_ADDED, value); }
		}
		public long AddedByXid
		{
			get { return ReadLong(ATTR_ADDED_BY_XID); }
			set { Write(ATTR_ADDED_BY_XID, value); }
		}
		public string AddedByXidLogin
		{
			get { return ReadString(ATTR_ADDED_BY_XID_LOGIN); }
			set { Write(ATTR_ADDED_BY_XID_LOGIN, value); }
		}

		[NotNull]
		public XWDateTime LastModified
		{
			get { return ReadDateTime(ATTR_LAST_MODIFIED); }
			set { Write(ATTR_LAST_MODIFIED, value); }
		}

		[NotNull]
		public XWDateTime FirstLogin
		{
			get { return ReadDateTime(ATTR_FIRST_LOGIN); }
			set { Write(ATTR_FIRST_LOGIN, value); }
		}

		[NotNull]
		public XWDateTime LastLogin
		{
			get { return ReadDateTime(ATTR_LAST_LOGIN); }
			set { Write(ATTR_LAST_LOGIN, value); }
		}

		public void UpdateLastLogin()
		{
			// One timestamp serves both fields, so on the first login FirstLogin and LastLogin are
			// equal. Later calls only move LastLogin.
			XWDateTime now = new XWDateTime(true, SaveFormat.DateTime);
			LastLogin = now;
			if (FirstLogin.IsEmpty) {
				FirstLogin = now;
			}
		}

		[NotNull]
		public string LastCulture
		{
			get { return ReadString(ATTR_LAST_CULTURE); }
			set { Write(ATTR_LAST_CULTURE, value); }
		}

		public bool ForcePasswordChange
		{
			get { return ReadBool(ATTR_FORCE_PASS_CHAGNE); }
			set { Write(ATTR_FORCE_PASS_CHAGNE, value); }
		}

		public bool ShowRTT
		{
			get { return ReadBool(ATTR_SHOW_RTT); }
			set { Write(ATTR_SHOW_RTT, value); }
		}

		public int Instance
		{
			get { return ReadInt(ATTR_INSTANCE); }
			set { Write(ATTR_INSTANCE, value); }
		}

		public bool IsAdministrator
		{
			get { return ReadBool(ATTR_IS_ADMIN); }
			set { Write(ATTR_IS_ADMIN, value); }
		}

		public bool IsSystem
		{
			get { return ReadBool(ATTR_IS_SYSTEM); }
			set { Write(ATTR_IS_SYSTEM, value); }
		}

		public bool HasDelegatedAuthority
		{
			get { return ReadBool(ATTR_HAS_DELEGATED_AUTHORITY); }
			set { Write(ATTR_HAS_DELEGATED_AUTHORITY, value); }
		}

		public double DelegatedAuthority
		{
			get { return ReadDouble(ATTR_DELEGATED_AUTHORITY); }
			set { Write(ATTR_DELEGATED_AUTHORITY, value); }
		}

		public bool CheckLicenses()
		{
			return true;
		}

		public LicenseTypeEnum LicenseType
		{
			get
			{
				// With no stored attribute the type reads as Pro.
				return AttributeExists(ATTR_LICENSE_TYPE)
					? (LicenseTypeEnum) ReadInt(ATTR_LICENSE_TYPE)
					: LicenseTypeEnum.Pro;
			}
			set
			{
				WriteEmptyIsSig(ATTR_LICENSE_TYPE, (int) value);
				CheckLicenses();
			}
		}

		private bool GetLicenseValue(XMLTag tag, bool defaultValue = true)
		{
			// An absent license attribute reads as defaultValue. That default is true for desktop,
			// online and contents licenses and false for mobile.
			return AttributeExists(tag) ? ReadBool(tag) : defaultValue;
		}

		public bool DesktopLicense
		{
			get { return GetLicenseValue(ATTR_DESKTOP_LICENSE); }
			set
			{
				WriteEmptyIsSig(ATTR_DESKTOP_LICENSE, value);
				CheckLicenses();
			}
		}

		public bool MobileLicense
		{
			get { return GetLicenseValue(ATTR_MOBILE_LICENSE, false); }
			set
			{
				WriteEmptyIsSig(ATTR_MOBILE_LICENSE, value);
				CheckLicenses();
			}
		}

		/// <summary>
		/// Distinguishes a stored false mobile license from the false default returned when nothing
		/// is stored.
		/// </summary>
		public bool MobileLicenseSet
		{
			get { return AttributeExists(ATTR_MOBILE_LICENSE); }
		}

		public bool OnlineLicense
		{
			get { return GetLicenseValue(ATTR_ONLINE_LICENSE); }
			set
			{
				WriteEmptyIsSig(ATTR_ONLINE_LICENSE, value);
				CheckLicenses();
			}
		}

		public bool ContentsLicense
		{
			get { return GetLicenseValue(ATTR_CONTENTS_LICENSE); }
			set { WriteEmptyIsSig(ATTR_CONTENTS_LICENSE, value); }
		}

		public bool IsFendanexUser
		{
			get { return ReadBool(ATTR_IS_FENDANEX_USER); }
			set { Write(ATTR_IS_FENDANEX_USER, value); }
		}

		public bool IsActive
		{
			get { return ReadBool(ATTR_IS_ACTIVE); }
			set { Write(ATTR_IS_ACTIVE, value); }
		}

		[NotNull]
		internal ProfileSpecificRolesDoc ProfileSpecificRoles
		{
			// Internal and read-only; GetApplicationDoc hands it to each application document it
			// creates.
			get { return _profileSpecificRoles ?? (_profileSpecificRoles = new ProfileSpecificRolesDoc(this)); }
		}

		[NotNull]
		public RolesDoc Roles
		{
			get { return _roles ?? (_roles = new RolesDoc(this)); }
			set { Roles.Assign(value); }
		}

		public bool HasPassword
		{
			// Reading this builds the PasswordInfo child if it does not exist yet.
			get { return PasswordInfo.HasPassword; }
		}

		[NotNull]
		public PasswordInfoDoc PasswordInfo
		{
			get { return _passwordInfo ?? (_passwordInfo = new PasswordInfoDoc(this)); }
			set { PasswordInfo.Assign(value); }
		}

		public bool UsePreConvertCRC
		{
			get { return _usePreConvertCRC; }
			set
			{
				// Turning the flag off also drops any cached CRC, so GetCRC goes back to computing
				// the current one.
				_usePreConvertCRC = value;
				if (!_usePreConvertCRC) {
					_preConvertCRC = null;
				}
			}
		}

		public void Assign([NotNull] UserDoc peer)
		{
			base.Assign(peer);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}

		protected override void DestroySubElements()
		{
			_applications = null;
			_disabledReasons = null;
			_profileSpecificRoles = null;
			_roles = null;
			_passwordInfo = null;
		}

		/// <summary>
		/// The same for a lookup answered by Core.Sys's XidClient (Core.Db.Tables' user layout
		/// update asks it), whose user names the login Login.
		/// </summary>
		public void SetXidResponse([NotNull] XidResponseWithUser response)
		{
			var user = response.User;

			XidLogin = user.Login;
			Xid = user.Xid;
			Email = user.Email;
			// Trim covers a missing name part. First name Ann with an empty last name gives "Ann
			// ", trimmed to "Ann"; both empty give an empty string.
			UserName = (user.FirstName + " " + user.LastName).Trim();
			Phone = user.Phone;
		}

		public void SetXidResponse([NotNull] XidUserResponse response)
		{
			var user = response.User;

			// Same mapping as above, except the login comes from Username.
			XidLogin = user.Username;
			Xid = user.Xid;
			Email = user.Email;
			UserName = (user.FirstName + " " + user.LastName).Trim();
			Phone = user.Phone;
		}

		public bool GetApplicationDoc(ApplicationEnum app, out UserApplicationDoc appDoc, bool createIfNotExists)
		{
			// Returns false only when the application is missing and createIfNotExists is false. A
			// newly created document receives this user's ProfileSpecificRoles and Roles and is
			// added before returning true.
			if (!Applications.Get(app, out appDoc)) {
				if (createIfNotExists) {
					appDoc = new UserApplicationDoc();
					appDoc.Application = app;
					appDoc.ProfileSpecificRoles = ProfileSpecificRoles;
					appDoc.Roles = Roles;
					Applications.Add(appDoc);
					return true;
				}
				return false;
			}
			return true;
		}

		public bool GetProfileDoc(ApplicationEnum app, [NotNull] string profileCode, out UserProfileDoc profileDoc, bool createIfNotExists)
		{
			// Cleared first so profileDoc is null whenever the application lookup fails; the &&
			// then skips the profile lookup.
			profileDoc = null;
			UserApplicationDoc appDoc;
			return GetApplicationDoc(app, out appDoc, createIfNotExists) && appDoc.GetProfileDoc(profileCode, out profileDoc, createIfNotExists);
		}

		public bool CheckPassword([NotNull] string password)
		{
			return PasswordInfo.CheckPassword(password);
		}

		public bool ChangePassword(string newPassword)
		{
			// The forced-change flag is cleared only when PasswordInfo accepts the new password.
			if (PasswordInfo.ChangePassword(newPassword)) {
				ForcePasswordChange = false;
				return true;
			}
			return false;
		}

		public static bool PasswordInfoMatches(UserDoc a, UserDoc b)
		{
			return PasswordInfoDoc.PasswordInfoMatches(a.PasswordInfo, b.PasswordInfo);
		}

		public static void CopyPasswordInfo(UserDoc from, UserDoc to)
		{
			to.PasswordInfo = from.PasswordInfo;
		}

		public Int32 PasswordLastUsed(String password, Int32 atMost)
		{
			PasswordInfoDoc piDoc = PasswordInfo;
			// Returns 0 for the current password, otherwise a 1-based position among the old
			// passwords capped by atMost. With atMost 3, index 2 gives 3, while index 3 gives -1,
			// as does a password not found.
			if (piDoc.CheckPassword(password)) {
				return 0;
			}
			Int32 idx = piDoc.OldPasswords.GetIndex(password);
			return idx >= 0 && idx < atMost ? (idx + 1) : -1;
		}

		public void IncrementGraceLoginsUsed()
		{
			PasswordInfoDoc piDoc = PasswordInfo;
			piDoc.GraceLoginsUsed += 1;
		}

		// Get the roles to be used for this app. Either use the app-specific set, or this set.
		public RolesDoc GetActiveRolesDoc(ApplicationEnum app)
		{
			RolesDoc rolesDoc = null;
			UserApplicationDoc appDoc;
			if (GetApplicationDoc(app, out appDoc, false)) {
				// An application's roles win only when their Use flag is set. Otherwise the
				// user-level roles apply if their own Use is set, and null means neither applies.
				if (appDoc.Roles.Use) {
					rolesDoc = appDoc.Roles;
				}
			}
			if (rolesDoc == null && Roles.Use) {
				rolesDoc = Roles;
			}
			return rolesDoc;
		}

		public List<string> GetRoleCodes(ApplicationEnum app)
		{
			List<string> roleCodes = new List<string>();
			RolesDoc rolesDoc = GetActiveRolesDoc(app);
			// With no active roles the result is an empty list, not null.
			if (rolesDoc != null) {
				RoleDoc roleDoc;
				if (rolesDoc.GetFirst(out roleDoc)) {
					do {
						roleCodes.Add(roleDoc.Code);
					} while (rolesDoc.GetNext(ref roleDoc));
				}
			}
			return roleCodes;
		}

		public void SetRolesFromCodes(ApplicationEnum app, [NotNull] string[] roleCodes)
		{
			RolesDoc rolesDoc = null;
			UserApplicationDoc appDoc;
			// createIfNotExists is true here, so a missing application document is created and
			// rolesDoc gets set.
			if (GetApplicationDoc(app, out appDoc, true)) {
				rolesDoc = appDoc.Roles;
			}
			if (rolesDoc != null) {
				// Use is set even for an empty array, leaving the application with an active but
				// empty role set. GetActiveRolesDoc then returns it in place of the user-level
				// roles.
				rolesDoc.Use = true;
				rolesDoc.RemoveAll();
				foreach (var roleCode in roleCodes) {
					RoleDoc roleDoc = new RoleDoc { Code = roleCode };
					rolesDoc.Add(roleDoc);
				}
			}
		}

		public string GetLastUsedProfile(ApplicationEnum application)
		{
			string profile = null;
			UserApplicationDoc appDoc;
			// Does not create an application document; a missing one yields null.
			if (GetApplicationDoc(application, out appDoc, false)) {
				profile = appDoc.LastProfile;
			}
			return profile;
		}

		public Boolean SetLastUsedProfile(ApplicationEnum application, [NotNull] string profile)
		{
			UserApplicationDoc appDoc;
			if (GetApplicationDoc(application, out appDoc, true)) {
				appDoc.LastProfile = profile;
				return true;
			}
			return false;
		}

		public uint GetCRC()
		{
			// The cached pre-conversion CRC, when present, stands in for the current one, so the
			// value matches the form the document had when it was read.
			return _preConvertCRC ?? base.GetCRC();
		}

		protected override bool CheckConvert()
		{
			base.CheckConvert();
			// The CRC is captured before DoConvert changes the content. The return value reports
			// whether the document now sits at the current version.
			if (Version < CURRENT_VERSION) {
				if (UsePreConvertCRC) {
					_preConvertCRC = base.GetCRC();
				}
				DoConvert();
			}
			return Version == CURRENT_VERSION;
		}

		private void DoConvert()
		{
			if (Version < 1) {
				DoConvert0To1();
			}
		}

		private PasswordInfoDoc DetachPasswordInfo()
		{
			PasswordInfoDoc piDoc = PasswordInfo;
			// The copy is taken before the original child is removed. The cache is then cleared so
			// a later PasswordInfo access builds a new child.
			PasswordInfoDoc copy = new PasswordInfoDoc(piDoc);
			base.RemoveChild(piDoc, null);
			_passwordInfo = null;
			return copy;
		}

		private void DoConvert0To1()
		{
			// Repair old bad format.
			var pwdInfos = new SysSortedList<XWDateTime, PasswordInfoDoc>();
			// Password info from the user and from every application is gathered into one list
			// sorted by date.
			var piDoc = DetachPasswordInfo();
			piDoc.ConvertPasswords(pwdInfos);
			UserApplicationDoc app;
			if (Applications.GetFirst(out app)) {
				do {
					piDoc = app.DetachPasswordInfo();
					piDoc.ConvertPasswords(pwdInfos);
				} while (Applications.GetNext(ref app));
			}
			// Only the entry with the greatest date key survives and is appended as the user's
			// single password child. If nothing was gathered, no child is appended.
			if (pwdInfos.Count > 0) {
				XWDateTime key = pwdInfos.Keys[pwdInfos.Count - 1];
				AppendChild(pwdInfos[key]);
			}
			Version = 1;
		}

		public void RemoveEncryptedPasswords()
		{
			PasswordInfo.RemoveEncryptedPasswords();
			Applications.RemoveEncryptedPasswords();
		}

		[NotNull]
		public static string GetRoleKey(int instance, ApplicationEnum app, string profileCode, string roleCode)
		{
			// Example: instance 2, an application whose enum value is 5, profile 00 and role R1
			// give "2|5|00|R1".
			return string.Format("{0}|{1}|{2}|{3}", instance, (int) app, profileCode, roleCode);
		}

		public static bool ParseRoleKey(string key, out int instance, out ApplicationEnum app, out string profileCode,
			out string roleCode)
		{
			// Outputs are reset first so a false return leaves them at these defaults. The
			// exception is that a key failing after the first term keeps the parsed instance.
			instance = 0;
			app = ApplicationEnum.Unknown;
			profileCode = null;
			roleCode = null;

			if (key == null) {
				return false;
			}
			var termList = key.Split('|');
			// Exactly four parts are required, so a profile or role code containing '|' cannot be
			// read back.
			if (termList.Length != 4) {
				return false;
			}
			if (!int.TryParse(termList[0], out instance)) {
				return false;
			}
			int tempApp;
			if (!int.TryParse(termList[1], out tempApp)) {
				return false;
			}
			// The integer is cast without checking that it is a defined ApplicationEnum value.
			app = (ApplicationEnum) tempApp;
			profileCode = termList[2];
			roleCode = termList[3];

			return true;
		}

		/// <summary>
		/// Rebuilds the Jalterel roles from the old per-profile roles via roleMap; clean first
		/// clears all user and application roles.
		/// </summary>
		public void ConvertRoles(bool clean, int instance, [NotNull] Dictionary<string, string> roleMap, [NotNull] SysDictionary<string> installedProfiles, [NotNull] List<string> defaultRoles)
		{
			// Clearing turns off Use and empties the roles at user level and in every application
			// before the rebuild.
			if (clean) {
				Roles.Use = false;
				Roles.RemoveAll();
				foreach (UserApplicationDoc appDoc in Applications) {
					appDoc.Roles.Use = false;
					appDoc.Roles.RemoveAll();
				}
			}
			UserApplicationDoc xactApp;
			// A missing Jalterel application document is created here directly, without the role
			// documents GetApplicationDoc would give it.
			if (!Applications.Get(ApplicationEnum.Jalterel, out xactApp)) {
				xactApp = new UserApplicationDoc();
				xactApp.Application = ApplicationEnum.Jalterel;
				Applications.Add(xactApp);
			}

			foreach (string curProfileCode in installedProfiles) {
				var roleList = new List<string>();
				UserProfileDoc curProfile;
				if (xactApp.Profiles.Get(curProfileCode, out curProfile)) {
					// Old roles are taken only from a profile whose profile-specific set is in
					// use.
					if (curProfile.ProfileSpecificRoles.Use) {
						foreach (ProfileSpecificRoleDoc psrDoc in curProfile.ProfileSpecificRoles) {
							roleList.Add(psrDoc.Code);
						}
					}
				}
				// A profile with no old roles gets every default role added. Use is set only when
				// defaultRoles is non-empty.
				if (roleList.Count == 0) {
					// Use the default roles.
					foreach (var role in defaultRoles) {
						xactApp.Roles.Add(new RoleDoc { Code = role });
						xactApp.Roles.Use = true;
					}
					continue;
				}
				// Map the old roles to the new.
				foreach (var role in roleList) {
					// Look for the specific role for this profile.
					string key = GetRoleKey(instance, ApplicationEnum.Jalterel, curProfileCode, role);
					string newKey;
					if (!roleMap.TryGetValue(key, out newKey)) {
						// Look for the generic role
						key = GetRoleKey(instance, ApplicationEnum.Jalterel, "00", role);
						if (!roleMap.TryGetValue(key, out newKey)) {
							continue;
						}
					}
					// Validate the role code.
					int i;
					ApplicationEnum a;
					string pCode, role1;
					// Only the role part of the mapped value is kept; a mapped value that is not a
					// valid four-part key is ignored.
					if (ParseRoleKey(newKey, out i, out a, out pCode, out role1)) {
						xactApp.Roles.Add(new RoleDoc { Code = role1 });
						xactApp.Roles.Use = true;
					}
				}
			}
		}
	}
}
