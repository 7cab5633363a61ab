/*
 * Wraps a user record stored as XML attributes and child elements, reading and writing each field
 * through the base document's typed Read and Write calls keyed by the static tags below. Child
 * collections for applications, roles and profile-specific roles are built lazily around this
 * document and dropped again in DestroySubElements. Role lookup prefers an application's own roles
 * when they are switched on and falls back to the user-wide roles. On load, CheckConvert upgrades
 * version-0 data to version 1 and can keep the checksum taken before the upgrade, so GetCRC still
 * reports it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Core.Sys.XactDocs.Interfaces;

namespace Core.Data
{
    [Serializable()]
    public class UserDoc : XactDoc, ISerializable
    {
        /// <summary>
        /// Tags are looked up once when the type loads, and each property below reads and writes
        /// the attribute named by one of them. Changing a tag string changes the attribute name in
        /// the stored XML.
        /// </summary>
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

        /// <summary>
        /// Wrappers over child elements of this document. Each is null until first accessed and is
        /// set back to null by DestroySubElements.
        /// </summary>
        private UserApplicationsDoc _applications;
        private ProfileSpecificRolesDoc _profileSpecificRoles;
        private RolesDoc _roles;
        /// <summary>
        /// When this flag is set, CheckConvert records the checksum of the unconverted content in
        /// _preConvertCRC. GetCRC then returns that value instead of the live checksum, and null
        /// means nothing was captured.
        /// </summary>
        private bool _usePreConvertCRC;
        private uint? _preConvertCRC;

        public UserDoc()
            : base(TAG_ID)
        {
            // New documents start at the current format version, so CheckConvert finds nothing to
            // upgrade.
            Version = 1;
        }

        public UserDoc([NotNull] SerializationInfo info, StreamingContext c) : base(info, c)
        {
            // all data is in base class
        }

        public UserDoc([NotNull] UserDoc peer) : base(peer)
        {
            // all data is in base class
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        public int Version
        {
            get { return ReadInt(ATTR_VERSION); }
            set { Write(ATTR_VERSION, value); }
        }

        // Required
        [NotNull]
        public string UserID
        {
            get { return ReadString(ATTR_USER_ID); }
            set { Write(ATTR_USER_ID, value); }
        }

        // Required
        [NotNull]
        public string UserName
        {
            get { return ReadString(ATTR_USER_NAME); }
            set { Write(ATTR_USER_NAME, value); }
        }

        // Required
        [NotNull]
        public string Email
        {
            get { return ReadString(ATTR_EMAIL); }
            set { Write(ATTR_EMAIL, value); }
        }

        // Required
        [NotNull]
        public string Phone
        {
            get { return ReadString(ATTR_PHONE); }
            set { Write(ATTR_PHONE, value); }
        }

        /// <summary>
        /// Gets/sets unique ID associated with web user.
        /// </summary>
        [NotNull]
        public long Xid
        {
            get { return ReadLong(ATTR_XID); }
            set { Write(ATTR_XID, value); }
        }

        /// <summary>
        /// Jalterel account user logged into when adding this user.
        /// </summary>
        [NotNull]
        public string XidLogin
        {
            get { return ReadString(ATTR_XID_LOGIN); }
            set { Write(ATTR_XID_LOGIN, value); }
        }

        /// <summary>
        /// Gets/sets alternate login used for login.
        /// </summary>
        [NotNull]
        public string AlternateLogin
        {
            get { return ReadString(ATTR_ALTERNATE_LOGIN); }
            set { Write(ATTR_ALTERNATE_LOGIN, value); }
        }

        /// <summary>
        /// Gets the user's application specific information.
        /// </summary>
        [NotNull]
        public UserApplicationsDoc Applications
        {
            // Built on first access with this document as owner, then cached. After
            // DestroySubElements the next access builds a fresh wrapper.
            get { return _applications ?? (_applications = new UserApplicationsDoc(this)); }
        }


        public XWDateTime Added
        {
            get { return ReadDateTime(ATTR_ADDED); }
            set { Write(ATTR_ADDED, value); }
        }

        /// <summary>
        /// Gets or sets the Web User ID of the user that added this user.
        /// </summary>
        public long AddedByXid
        {
            get { return ReadLong(ATTR_ADDED_BY_XID); }
            set { Write(ATTR_ADDED_BY_XID, value); }
        }

        /// <summary>
        /// Gets or sets the Web User Login of the user that added this user.
        /// </summary>
        public string AddedByXidLogin
        {
            get { return ReadString(ATTR_ADDED_BY_XID_LOGIN); }
            set { Write(ATTR_ADDED_BY_XID_LOGIN, value); }
        }

        [NotNull]
        public XWDateTime LastLogin
        {
            get { return ReadDateTime(ATTR_LAST_LOGIN); }
            set { Write(ATTR_LAST_LOGIN, value); }
        }

        /// <summary>
        /// Gets or sets the The last culture of the user.
        /// </summary>
        [NotNull]
        public string LastCulture
        {
            get { return ReadString(ATTR_LAST_CULTURE); }
            set { Write(ATTR_LAST_CULTURE, value); }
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
        }


        public LicenseTypeEnum LicenseType
        {
            get
            {
                // A missing attribute is reported as None rather than whatever ReadInt gives for
                // an absent value. A stored integer is cast straight to the enum, so a number with
                // no named member comes back as that raw value.
                if (AttributeExists(ATTR_LICENSE_TYPE))
                    return (LicenseTypeEnum) ReadInt(ATTR_LICENSE_TYPE);

                return LicenseTypeEnum.None;
            }
            set { WriteEmptyIsSig(ATTR_LICENSE_TYPE, (int) value); }
        }

        /// <summary>
        /// Shared getter for the four license flags. It returns defaultValue (false unless given)
        /// when the attribute is absent, otherwise the stored boolean.
        /// </summary>
        private bool GetLicenseValue(XMLTag tag, bool defaultValue = false)
        {
            return AttributeExists(tag) ? ReadBool(tag) : defaultValue;
        }

        public bool DesktopLicense
        {
            get { return GetLicenseValue(ATTR_DESKTOP_LICENSE); }
            set { WriteEmptyIsSig(ATTR_DESKTOP_LICENSE, value); }
        }

        public bool MobileLicense
        {
            get { return GetLicenseValue(ATTR_MOBILE_LICENSE); }
            set { WriteEmptyIsSig(ATTR_MOBILE_LICENSE, value); }
        }

        public bool OnlineLicense
        {
            get { return GetLicenseValue(ATTR_ONLINE_LICENSE); }
            set { WriteEmptyIsSig(ATTR_ONLINE_LICENSE, value); }
        }

        public bool ContentsLicense
        {
            get { return GetLicenseValue(ATTR_CONTENTS_LICENSE); }
            set { WriteEmptyIsSig(ATTR_CONTENTS_LICENSE, value); }
        }

        [NotNull]
        public ProfileSpecificRolesDoc ProfileSpecificRoles
        {
            get { return _profileSpecificRoles ?? (_profileSpecificRoles = new ProfileSpecificRolesDoc(this)); }
        }

        [NotNull]
        public RolesDoc Roles
        {
            get { return _roles ?? (_roles = new RolesDoc(this)); }
        }

        public bool UsePreConvertCRC
        {
            get { return _usePreConvertCRC; }
            // Turning the flag off also discards any captured checksum, so GetCRC goes back to the
            // live checksum. Turning it on captures nothing until the next CheckConvert upgrade.
            set
            {
                _usePreConvertCRC = value;
                if (!_usePreConvertCRC)
                    _preConvertCRC = null;
            }
        }

        /// <summary>
        /// Explicit interface member that forwards to the GetObjectData reachable from this class.
        /// This matches the serialization constructor, which restores everything through the base.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            GetObjectData(info, context);
        }

        /// <summary>
        /// Drops the cached wrappers so that the three lazy getters rebuild them against the
        /// current XML on next access.
        /// </summary>
        protected override void DestroySubElements()
        {
            _applications = null;
            _profileSpecificRoles = null;
            _roles = null;
        }

        #region Serialization Methods

        /// <summary>
        /// Returns true when the application's entry exists or was just created. It returns false
        /// only when the entry is missing and createIfNotExists is false; appDoc then holds
        /// whatever Applications.Get left in it.
        /// </summary>
        public bool GetApplicationDoc(ApplicationEnum app, out UserApplicationDoc appDoc, bool createIfNotExists)
        {
            if (!Applications.Get(app, out appDoc))
            {
                if (createIfNotExists)
                {
                    // A new entry is tagged with the application and given this user's
                    // ProfileSpecificRoles and Roles before it is added to the collection.
                    appDoc = new UserApplicationDoc();
                    appDoc.Application = app;
                    appDoc.ProfileSpecificRoles = ProfileSpecificRoles;
                    appDoc.Roles = Roles;
                    Applications.Add(appDoc);
                    return true;
                }
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Picks the role set for one application: the application's own Roles when an entry exists
        /// and its Use flag is set, else the user-wide Roles if their Use flag is set, else null.
        /// Example: with no entry for the app and Roles.Use true, the result is the user-wide
        /// Roles; with both flags false, it is null. This method never creates an entry.
        /// </summary>
        public RolesDoc GetActiveRolesDoc(ApplicationEnum app)
        {
            RolesDoc rolesDoc = null;
            UserApplicationDoc appDoc;
            if (GetApplicationDoc(app, out appDoc, false) && appDoc.Roles.Use)
                rolesDoc = appDoc.Roles;

            if (rolesDoc == null && Roles.Use)
                rolesDoc = Roles;

            return rolesDoc;
        }

        /// <summary>
        /// Collects role codes from the active role set in iteration order. Returns an empty list,
        /// not null, when no role set applies or the set holds no roles.
        /// </summary>
        public List<string> GetRoleCodes(ApplicationEnum app)
        {
            var roleCodes = new List<string>();
            var rolesDoc = GetActiveRolesDoc(app);
            RoleDoc roleDoc;
            if (rolesDoc != null && rolesDoc.GetFirst(out roleDoc))
            {
                // A do-while is safe here because GetFirst already produced a first role; GetNext
                // advances roleDoc until it reports no more.
                do
                {
                    roleCodes.Add(roleDoc.Code);
                } while (rolesDoc.GetNext(ref roleDoc));
            }

            return roleCodes;
        }

        /// <summary>
        /// Replaces an application's roles with the given codes and creates the application entry
        /// if needed. Use is switched on so that GetActiveRolesDoc prefers these roles afterwards.
        /// An empty array therefore leaves an empty active set, and GetRoleCodes returns nothing
        /// instead of falling back to the user-wide roles.
        /// </summary>
        public void SetRolesFromCodes(ApplicationEnum app, [NotNull] string[] roleCodes)
        {
            RolesDoc rolesDoc = null;
            UserApplicationDoc appDoc;
            if (GetApplicationDoc(app, out appDoc, true))
                rolesDoc = appDoc.Roles;

            if (rolesDoc != null)
            {
                rolesDoc.Use = true;
                // Existing roles are cleared first, then one RoleDoc is added per array element,
                // in array order.
                rolesDoc.RemoveAll();
                for (int i = 0; i < roleCodes.Length; i++)
                {
                    var roleDoc = new RoleDoc {Code = roleCodes[i]};
                    rolesDoc.Add(roleDoc);
                }
            }
        }

        /// <summary>
        /// Returns the checksum captured before conversion when one exists, otherwise the base
        /// checksum of the current content.
        /// </summary>
        public uint GetCRC()
        {
            if (_preConvertCRC == null)
                return base.GetCRC();
            else
                return _preConvertCRC.Value;
        }

        #endregion

        #region Conversion Methods

        /// <summary>
        /// Runs the base check, then upgrades documents older than version 1. The checksum has to
        /// be taken before DoConvert edits the XML, or it would reflect the converted content.
        /// Returns true only when the document ends at version 1, so a document with a higher
        /// version also yields false.
        /// </summary>
        protected override bool CheckConvert()
        {
            base.CheckConvert();
            if (Version < 1)
            {
                if (UsePreConvertCRC)
                    _preConvertCRC = base.GetCRC();

                DoConvert();
            }
            return Version == 1;
        }

        private void DoConvert()
        {
            if (Version < 1)
                DoConvert0To1();
        }

        /// <summary>
        /// Removes PASSWORD_INFO child elements. Version is written last, so the document is marked
        /// current only after the removal has run.
        /// </summary>
        private void DoConvert0To1()
        {
            RemoveChildrenCheckTag(XMLTagStrings.GetTag("PASSWORD_INFO"));

            Version = 1;
        }

        #endregion
    }
}
