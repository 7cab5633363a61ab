/*
 * One APPLICATION element in a user document, identified by an ApplicationEnum stored as an
 * integer in its id attribute. Its profile-specific roles and roles are child documents created on
 * first access with this element as parent and then cached; their setters pass the new value to
 * Assign on that child instead of replacing it. DestroySubElements clears the cached children, and
 * GetKey uses the enum's name.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    // ================================================================================================================
    public partial class UserApplicationDoc : XactDocContained
    {
        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("APPLICATION");
        static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        static readonly XMLTag ATTR_LAST_PROFILE = XMLTagStrings.GetTag("lastProfile");

        // --------------------------------------------------------------------------------------------------------------
        public UserApplicationDoc() : base(TAG_ID)
        {
        }

        // --------------------------------------------------------------------------------------------------------------
        protected override XMLTag EleTag => TAG_ID;

        // --------------------------------------------------------------------------------------------------------------
        public ApplicationEnum Application
        {
            // The stored integer is cast back without a range check, so an id with no matching
            // member still becomes an ApplicationEnum value.
            get { return (ApplicationEnum) this.ReadInt(ATTR_ID); }
            set { this.Write(ATTR_ID, (int) value); }
        }

        // --------------------------------------------------------------------------------------------------------------
        [NotNull]
        public ProfileSpecificRolesDoc ProfileSpecificRoles
        {
            get { return _profileSpecificRoles ?? (_profileSpecificRoles = new ProfileSpecificRolesDoc(this)); }
            // The setter goes through the getter, so the child is created if needed and keeps this
            // element as parent; value is handed to Assign on that child rather than stored.
            set { ProfileSpecificRoles.Assign(value); }
        }

        // --------------------------------------------------------------------------------------------------------------
        [NotNull]
        public RolesDoc Roles
        {
            get { return _roles ?? (_roles = new RolesDoc(this)); }
            set { Roles.Assign(value); }
        }

        private ProfileSpecificRolesDoc _profileSpecificRoles;
        private RolesDoc _roles;

        // --------------------------------------------------------------------------------------------------------------
        protected override void DestroySubElements()
        {
            _profiles = null;
            _profileSpecificRoles = null;
            _roles = null;
        }
        
        // --------------------------------------------------------------------------------------------------------------
        public override string GetKey()
        {
            // The key is the enum member name, e.g. a stored id whose value has no named member
            // gives its digits; UserApplicationsDoc.Get builds the same string.
            return Application.ToString();
        }
    }
}
