/*
 * Represents one PROFILE element inside a containing document, keyed by its code attribute so that
 * the container can find it by code.
 */
using Core.Sys.XactDocs;
using Core.Sys.ScaledXML;
using Core.Sys.NoRes;
using Core.Sys.SpecOp;

namespace Core.Data
{
    public class UserProfileDoc : XactDocContained
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("PROFILE");
        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");

        private ProfileSpecificRolesDoc _profileSpecificRoles;

        public UserProfileDoc() : base(TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// Gets the profile code.
        /// </summary>
        [NotNull]
        public string Code
        {
            get { return ReadString(ATTR_CODE); }
        }

        protected override void DestroySubElements()
        {
            _profileSpecificRoles = null;
        }

        /// <summary>
        /// The key is the code attribute, so two profiles with the same code share a key.
        /// </summary>
        public override string GetKey()
        {
            return Code;
        }
    }
}
