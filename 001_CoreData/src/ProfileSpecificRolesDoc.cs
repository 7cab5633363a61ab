using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    /// <summary>
    /// Container of role entries owned by a parent document; exposes its first and next entries
    /// through the VelroFenDocGetFirst interface.
    /// </summary>
    public class ProfileSpecificRolesDoc: XactDocContainer<ProfileSpecificRoleDoc>, VelroFenDocGetFirst<ProfileSpecificRoleDoc>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ROLES");
        private static readonly XMLTag ATTR_USE = XMLTagStrings.GetTag("USE");
        protected override XMLTag EleTag => TAG_ID;

        public ProfileSpecificRolesDoc(XactDoc parent) : base(parent, TAG_ID) { }

        public void Assign(ProfileSpecificRolesDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Explicit interface implementations forwarding to the base container's iteration.
        /// </summary>
        bool VelroFenDocGetFirst<ProfileSpecificRoleDoc>.GetFirst(out ProfileSpecificRoleDoc doc)
        {
            return base.GetFirst(out doc);
        }

        bool VelroFenDocGetFirst<ProfileSpecificRoleDoc>.GetNext(ref ProfileSpecificRoleDoc doc)
        {
            return base.GetNext(ref doc);
        }
    }
}
