/*
 * Holds a user's per-application data as XML documents. UserApplicationDoc is keyed by its
 * application enum and lazily creates child documents for profiles, profile-specific roles, roles
 * and password info. UserProfilesDoc contains UserProfileDoc entries keyed by their code.
 * GetProfileDoc finds a profile by code and can create one that takes the application's
 * profile-specific roles. DetachPasswordInfo removes the password child and returns a separate
 * document built from it.
 */
using Core.Sys;

namespace Core.Data
{
    /// <summary>
    /// One profile entry under an application, identified by its code and carrying its own
    /// profile-specific roles.
    /// </summary>
    public class UserProfileDoc : XactDocContained
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("PROFILE");
        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");

        private ProfileSpecificRolesDoc _profileSpecificRoles;

        public UserProfileDoc() : base(TAG_ID)
        {
        }

        public UserProfileDoc([NotNull] UserProfileDoc peer) : base(peer)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        [NotNull]
        public string Code
        {
            get { return ReadString(ATTR_CODE); }
            set { Write(ATTR_CODE, value); }
        }

        [NotNull]
        internal ProfileSpecificRolesDoc ProfileSpecificRoles
        {
            // Created on first access as a child of this profile. The setter assigns into that
            // child, so the cached reference stays the same.
            get { return _profileSpecificRoles ?? (_profileSpecificRoles = new ProfileSpecificRolesDoc(this)); }
            set { ProfileSpecificRoles.Assign(value); }
        }

        public void Assign([NotNull] UserProfileDoc peer)
        {
            base.Assign(peer);
        }

        protected override void DestroySubElements()
        {
            _profileSpecificRoles = null;
        }

        /// <summary>
        /// Profiles.Get in GetProfileDoc looks entries up by this code.
        /// </summary>
        public override string GetKey()
        {
            return Code;
        }
    }

    /// <summary>
    /// Container of profile entries, looked up by each entry's Code.
    /// </summary>
    public class UserProfilesDoc : XactDocContainer<UserProfileDoc>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("PROFILES");

        public UserProfilesDoc() : base(TAG_ID)
        {
        }

        public UserProfilesDoc([NotNull] UserProfilesDoc peer) : base(peer)
        {
        }

        public UserProfilesDoc([NotNull] XactDoc parent) : base(parent, TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        public void Assign([NotNull] UserProfilesDoc peer)
        {
            base.Assign(peer);
        }
    }

    /// <summary>
    /// Per-application user data, keyed by the application value.
    /// </summary>
    public class UserApplicationDoc : XactDocContained
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("APPLICATION");
        private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        private static readonly XMLTag ATTR_LAST_PROFILE = XMLTagStrings.GetTag("lastProfile");

        /// <summary>
        /// Cached child documents, each created on first access through its property and cleared by
        /// DestroySubElements.
        /// </summary>
        private UserProfilesDoc _profiles;
        private ProfileSpecificRolesDoc _profileSpecificRoles;

        private RolesDoc _roles;
        private PasswordInfoDoc _passwordInfo;

        public UserApplicationDoc()
            : base(TAG_ID)
        {
        }

        public UserApplicationDoc([NotNull] UserApplicationDoc peer)
            : base(peer)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        public ApplicationEnum Application
        {
            // Stored as an integer and cast back without a range check.
            get { return (ApplicationEnum) ReadInt(ATTR_ID); }
            set { Write(ATTR_ID, (int) value); }
        }

        [NotNull]
        public string LastProfile
        {
            get { return ReadString(ATTR_LAST_PROFILE); }
            set { Write(ATTR_LAST_PROFILE, value); }
        }
        
        [NotNull]
        public UserProfilesDoc Profiles
        {
            get { return _profiles ?? (_profiles = new UserProfilesDoc(this)); }
            set { Profiles.Assign(value); }
        }

        [NotNull]
        internal ProfileSpecificRolesDoc ProfileSpecificRoles
        {
            get { return _profileSpecificRoles ?? (_profileSpecificRoles = new ProfileSpecificRolesDoc(this)); }
            set { ProfileSpecificRoles.Assign(value); }
        }

        [NotNull]
        public RolesDoc Roles
        {
            get
            {
                return _roles ?? (_roles = new RolesDoc(this));
            }
            set
            {
                Roles.Assign(value);
            }
        }

        [NotNull]
        private PasswordInfoDoc PasswordInfo
        {
            get { return _passwordInfo ?? (_passwordInfo = new PasswordInfoDoc(this)); }
            set { PasswordInfo.Assign(value); }
        }
        
        public void Assign([NotNull] UserApplicationDoc peer)
        {
            base.Assign(peer);
        }

        protected override void DestroySubElements()
        {
            _profiles = null;
            _profileSpecificRoles = null;
            _roles = null;
            _passwordInfo = null;
        }

        public override string GetKey()
        {
            // Uses the enum's text form, which is the member name, or the number when the value
            // has no named member.
            return Application.ToString();
        }


        /// <summary>
        /// Returns true when the profile is found or newly created. When it is missing and
        /// createIfNotExists is false, it returns false and profileDoc holds whatever Get produced.
        /// A new profile gets its code and the application's profile-specific roles, through the
        /// Assign-based setter, before it is added.
        /// </summary>
        public bool GetProfileDoc([NotNull] string profileCode, out UserProfileDoc profileDoc, bool createIfNotExists)
        {
            if (!Profiles.Get(profileCode, out profileDoc))
            {
                if (createIfNotExists)
                {
                    profileDoc = new UserProfileDoc();
                    profileDoc.Code = profileCode;
                    profileDoc.ProfileSpecificRoles = ProfileSpecificRoles;
                    Profiles.Add(profileDoc);
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reading PasswordInfo creates an empty child if none exists, so a document is always
        /// returned. A new document is built from the child before RemoveChild, and the cache is
        /// cleared so the next access creates a fresh child.
        /// </summary>
        internal PasswordInfoDoc DetachPasswordInfo()
        {
            PasswordInfoDoc origPasswordInfo = PasswordInfo;
            PasswordInfoDoc clonedPasswordInfo = new PasswordInfoDoc(origPasswordInfo);
            RemoveChild(origPasswordInfo);
            _passwordInfo = null;
            return clonedPasswordInfo;
        }

        /// <summary>
        /// Forwards to the password info child, creating it if it is absent.
        /// </summary>
        internal void RemoveEncryptedPasswords()
        {
            PasswordInfo.RemoveEncryptedPasswords();
        }
    }
}
