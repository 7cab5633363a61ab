/*
 * Contained XML element tagged Product that defines only its constructor and adds no readable
 * properties.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    public sealed class ProfileProductDoc : XactDocContained
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("Product");
        protected override XMLTag EleTag => TAG_ID;
        private static readonly XMLTag ATTR_BASE_MINOR = XMLTagStrings.GetTag("baseMinor");

        public ProfileProductDoc() : base(TAG_ID) { }
    }
}
