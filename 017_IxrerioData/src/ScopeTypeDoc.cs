/*
 * Read-only view of one SCOPE_TYPE element that exposes only its original attribute as a string,
 * with no setter and no copy constructor.
 */
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data
{
    public class ScopeTypeDoc : XactDocContained
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("SCOPE_TYPE");

        private static readonly XMLTag ATTR_ORIGINAL = XMLTagStrings.GetTag("original");

        public ScopeTypeDoc()
            : base(TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        public string Original
        {
            get { return ReadString(ATTR_ORIGINAL); }
        }
    }
}
