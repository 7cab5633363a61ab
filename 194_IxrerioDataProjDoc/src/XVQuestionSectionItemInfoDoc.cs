/*
 * Base type for one item of a question section, stored as an XML element whose attributes hold the
 * item's description, group, percent, tag, section, report description and item type. Each
 * property reads or writes one attribute through the XactDoc Write and Read helpers, so the values
 * live in the element rather than in fields. Derived item types pass their own XML tag to the
 * tag-taking constructors and override EleTag. The items collections create these items through
 * CreateItemInfoDoc to search them and to sum Percent.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
   public abstract class XVQuestionSectionItemInfoDoc : XactDoc
   {
      /// <summary>
      /// The parameterless and parent-only constructors use the base tag
      /// XV_QUESTION_SECTION_ITEM_INFO. The foundation and IWS item docs use the tag-taking
      /// constructors instead.
      /// </summary>
      protected XVQuestionSectionItemInfoDoc()
         : base(TAG_NAME)
      {
      }

      protected XVQuestionSectionItemInfoDoc( XMLTag tag )
           : base( tag )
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

      // This is for the inherited class which will support another TAG_NAME
      protected XVQuestionSectionItemInfoDoc( [NotNull] XactDoc parent, XMLTag tag )
         : base( parent, tag )
      {
      }

        /// <summary>
        /// Assigns internal data from peer
        /// </summary>
        /// <param name="peer"></param>
        public void Assign([NotNull] XVQuestionSectionItemInfoDoc peer)
        {
            // The Assign overloads of the derived foundation and IWS item docs forward to this
            // method.
            base.Assign(peer);
        }

        /// <summary>
        /// Property accessor
        /// </summary>
        public string Desc
        {
            set
            {
                // Desc is the value GetItemByDesc compares against, using exact string equality.
                Write(ATTR_DESC, value);
            }
            get
            {
                return ReadString(ATTR_DESC);
            }
        }

        /// <summary>
        /// Property accessor
        /// </summary>
        public string Group
        {
            set
            {
                Write(ATTR_GROUP, value);
            }
            get
            {
                return ReadString(ATTR_GROUP);
            }
        }

        /// <summary>
        /// Property accessor
        /// </summary>
        public double Percent
        {
            set
            {
                // Stored as a double. GetSectionTotalPercent adds these values for every item
                // whose Tag is not in its exclusion list.
                Write(ATTR_PERCENT, value);
            }
            get
            {
                return ReadDouble(ATTR_PERCENT);
            }
        }

        /// <summary>
        /// Property accessor
        /// </summary>
        public string Tag
        {
            set
            {
                // Tag is the key GetSectionItemPercent matches on with exact string equality. It
                // returns the first match's Percent, or 0 when no item matches.
                Write(ATTR_TAG, value);
            }
            get
            {
                return ReadString(ATTR_TAG);
            }
        }

        /// <summary>
        /// Property accessor
        /// </summary>
        public string Section
        {
            set
            {
                Write(ATTR_SECTION, value);
            }
            get
            {
                return ReadString(ATTR_SECTION);
            }
        }

        /// <summary>
        /// Property accessor
        /// </summary>
        public string ReportDesc
        {
            set
            {
                Write(ATTR_REPORT_DESC, value);
            }
            get
            {
                return ReadString(ATTR_REPORT_DESC);
            }
        }

        /// <summary>
        /// Property accessor
        /// </summary>
        public string ItemType
        {
            set
            {
                Write(ATTR_ITEM_TYPE, value);
            }
            get
            {
                return ReadString(ATTR_ITEM_TYPE);
            }
        }

        /// <summary>
        /// A virtual function to return tag name of the object's
        /// element. This value must match the xml spec docs.
        /// </summary>
        protected override XMLTag EleTag
        {
            // The foundation and IWS item docs override this to return their own element tags.
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Each of these static readonly tags is looked up once, when the type is initialized. The
        /// attribute names are the names under which the properties above are stored.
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
