/*
 * Contained XML element for one role, tagged ROLE. Its read-only code attribute is the key its
 * container uses for lookups.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    public class ProfileSpecificRoleDoc : XactDocContained
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ROLE");
        protected override XMLTag EleTag => TAG_ID;
        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");

        public ProfileSpecificRoleDoc() : base(TAG_ID) { }

        public string Code => ReadString(ATTR_CODE);

        public override string GetKey()
        {
            return Code;
        }

    }
}
