/*
 * Reads two yes/no flags from an OTHER child element under the foundation: concrete slab and wood
 * posts.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc
{
    public partial class FoundationOtherDoc: XactDoc
    {
        static FoundationOtherDoc() {
            TAG_NAME = XMLTagStrings.GetTag("OTHER");

            ATTR_OTHER = XMLTagStrings.GetTag("other");
            ATTR_SLAB  = XMLTagStrings.GetTag("concSlab");
            ATTR_WOOD  = XMLTagStrings.GetTag("woodPosts");
        }

        public FoundationOtherDoc(XactDoc parent): base(parent, TAG_NAME) { }

        /// <summary>
        /// Each call goes through ReadBool to the attribute again, and no value is cached.
        /// </summary>
        public bool ConcreteSlab { get { return ReadBool(ATTR_SLAB); } }
        public bool WoodPosts { get { return ReadBool(ATTR_WOOD); } }

        protected override XMLTag EleTag { get { return TAG_NAME; } }
    }
}
