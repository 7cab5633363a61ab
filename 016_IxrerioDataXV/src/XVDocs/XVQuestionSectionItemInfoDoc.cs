/*
 * Abstract base for one question-section item record held as an XML element. Each of the seven
 * typed properties reads and writes a single named attribute through the XactDoc Read and Write
 * helpers, so its value lives in the element and not in a field. Subclasses give the record their
 * own element name through the tag-taking constructors and their own EleTag override; the
 * parameterless and parent-only constructors fall back to the generic item tag. The items
 * collection creates these through its factory method and walks them as cursors.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    public abstract class XVQuestionSectionItemInfoDoc : XactDoc
    {
        public string Desc
        {
            get { return (ReadString(ATTR_DESC)); }
            set { Write(ATTR_DESC, value); }
        }

        public string Group
        {
            get { return (ReadString(ATTR_GROUP)); }
            set { Write(ATTR_GROUP, value); }
        }

        /// <summary>
        /// Stored as a double attribute. The items collection reads it both to look up one item's
        /// share and to total a section.
        /// </summary>
        public double Percent
        {
            get { return (ReadDouble(ATTR_PERCENT)); }
            set { Write(ATTR_PERCENT, value); }
        }

        /// <summary>
        /// Tag is the key the items collection matches when it looks up or excludes items by tag.
        /// That matching is exact, case-sensitive string equality.
        /// </summary>
        public string Tag
        {
            get { return (ReadString(ATTR_TAG)); }
            set { Write(ATTR_TAG, value); }
        }

        public string Section
        {
            get { return (ReadString(ATTR_SECTION)); }
            set { Write(ATTR_SECTION, value); }
        }

        public string ReportDesc
        {
            get { return (ReadString(ATTR_REPORT_DESC)); }
            set { Write(ATTR_REPORT_DESC, value); }
        }

        public string ItemType
        {
            get { return (ReadString(ATTR_ITEM_TYPE)); }
            set { Write(ATTR_ITEM_TYPE, value); }
        }

        protected override XMLTag EleTag
        {
            get { return (TAG_NAME); }
        }

        /// <summary>
        /// The parameterless and parent-only constructors use the generic item tag, while the shown
        /// subclasses call the tag-taking overloads instead.
        /// </summary>
        protected XVQuestionSectionItemInfoDoc()
            : base(TAG_NAME)
        {
        }

        protected XVQuestionSectionItemInfoDoc(XMLTag tag)
            : base(tag)
        {
        }

        protected XVQuestionSectionItemInfoDoc([NotNull] XVQuestionSectionItemInfoDoc peer)
            : base(peer)
        {
        }

        protected XVQuestionSectionItemInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        protected XVQuestionSectionItemInfoDoc([NotNull] XactDoc parent, XMLTag tag)
            : base(parent, tag)
        {
        }

        public void Assign([NotNull] XVQuestionSectionItemInfoDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Element and attribute names are resolved once per type. The attribute names are shared
        /// by every subclass, because the inherited properties read them from here.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_QUESTION_SECTION_ITEM_INFO");
        private static readonly XMLTag ATTR_GROUP = XMLTagStrings.GetTag("group");
        private static readonly XMLTag ATTR_TAG = XMLTagStrings.GetTag("tag");
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        private static readonly XMLTag ATTR_PERCENT = XMLTagStrings.GetTag("percent");
        private static readonly XMLTag ATTR_SECTION = XMLTagStrings.GetTag("section");
        private static readonly XMLTag ATTR_REPORT_DESC = XMLTagStrings.GetTag("reportDesc");
        private static readonly XMLTag ATTR_ITEM_TYPE = XMLTagStrings.GetTag("itemType");
    }
}
