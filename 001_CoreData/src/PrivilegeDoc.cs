/*
 * Represents one privilege as a contained XML element whose name attribute doubles as its key, so
 * its container can find it by privilege name.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    public class PrivilegeDoc : XactDocContained
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("Privilege");
        protected override XMLTag EleTag => TAG_ID;
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");

        public PrivilegeDoc() : base(TAG_ID) { }

        public string Name
        {
            get => ReadString(ATTR_NAME);
            set => Write(ATTR_NAME, value);
        }

        public override string GetKey() => Name;
    }
}
