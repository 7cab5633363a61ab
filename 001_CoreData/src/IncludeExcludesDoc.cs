/*
 * Holds a list of IncludeExcludeDoc ids together with an exclude flag, and answers whether a given
 * id passes the list.
 */
namespace Core.Data
{
    using System;
    using Core.Sys.ScaledXML;
    using Core.Sys.XactDocs;

    using NotNullAttribute = Core.Sys.NoRes.NotNullAttribute;

    public class IncludeExcludesDoc : XactDocContainer<IncludeExcludeDoc>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("INCLUDE_EXCLUDE_IDS");
        private static readonly XMLTag ATTR_EXCLUDE = XMLTagStrings.GetTag("exclude");

        public IncludeExcludesDoc() : base(TAG_ID) { }

        protected override XMLTag EleTag { get { return TAG_ID; } }

        public bool Exclude { get { return ReadBool(ATTR_EXCLUDE); } }

        /// <summary>
        /// Returns true when the id's presence in the list matches the mode. In include mode
        /// (Exclude false) only listed ids pass; in exclude mode listed ids fail and all others
        /// pass. Comparison uses the invariant culture and ignores case only on request. An empty
        /// list passes nothing in include mode and everything in exclude mode.
        /// </summary>
        public bool Include([NotNull]string id, bool ignoreCase)
        {
            bool includeIt = false;
            IncludeExcludeDoc item;
            if (GetFirst(out item))
                do
                    if (string.Compare(id, item.ID, ignoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture) == 0)
                    {
                        includeIt = true;
                        break;
                    }
                while (GetNext(ref item));
            return includeIt == !Exclude;
        }
    }
}
