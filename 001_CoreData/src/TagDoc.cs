/*
 * Writes a tag's text and a system flag as attributes of a TAG XML element through set-only
 * properties.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist;

namespace Core.Data
{
    public class TagDoc : XactDoc
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("TAG");
        private static readonly XMLTag ATTR_TAG_TEXT = XMLTagStrings.GetTag("tagTxt");
        private static readonly XMLTag ATTR_PREV_ENTRIES = XMLTagStrings.GetTag("entries");
        private static readonly XMLTag ATTR_SYSTEM = XMLTagStrings.GetTag("system");
        public TagDoc() : base(TAG_ID) { }

        [NotNull]
        public Tag Tag
        {
            // Stores the tag through its ToString text, so a null value throws before anything is
            // written.
            set { Write(ATTR_TAG_TEXT, value.ToString()); }
        }

        public bool System
        {
            set { Write(ATTR_SYSTEM, value); }
        }
    }
}
