/*
 * Declares one entry of an include/exclude list under the INCLUDE_EXCLUDE_ID tag. Its id attribute
 * serves as both its ID and its container key, so lookups by key match on that id.
 */
namespace Core.Data
{
    using Core.Sys.ScaledXML;
    using Core.Sys.XactDocs;

    using NotNullAttribute = Core.Sys.NoRes.NotNullAttribute;

    public class IncludeExcludeDoc : XactDocContained
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("INCLUDE_EXCLUDE_ID");
        private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");

        public IncludeExcludeDoc() : base(TAG_ID) { }

        protected override XMLTag EleTag { get { return TAG_ID; } }

        [NotNull]
        public string ID { get { return ReadString(ATTR_ID); } }

        [NotNull]
        public override string GetKey() { return ID; }
    }
}
