/*
 * SCOPE_TYPES container of ScopeTypeDoc entries that can be built standalone or under a parent
 * document, adding no lookups beyond its base class.
 */
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data
{
    public class ScopeTypesDoc : XactDocContainer<ScopeTypeDoc>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("SCOPE_TYPES");

        public ScopeTypesDoc()
            : base(TAG_ID)
        {
        }

        public ScopeTypesDoc(XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }
    }
}
