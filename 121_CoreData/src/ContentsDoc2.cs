/*
 * Holds a list of content entries as XML: ContentsDoc2 is the container element, and each
 * ContentDoc2 child carries one entry's ID, topic, file name, keywords, related items and a series
 * of integer settings as attributes. Every property forwards to the base ReadString, ReadInt or
 * Write with its own tag, so values live only in the underlying document and nothing is cached
 * here. GetContentDocFromId finds an entry by ID by walking the children in order.
 */
using Core.Sys;

namespace Core.Data
{
    /// <summary>
    /// ContentsDoc2
    /// </summary>
    [System.Serializable]
    public class ContentsDoc2 : XactDocContainer<ContentDoc2>
    {
        /// <summary>
        /// Names the container element; children use the separate "Content" tag held in
        /// ContentDoc2.TAG_ID.
        /// </summary>
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("Contents");

        /// <summary>
        /// ContentsDoc2
        /// </summary>
        public ContentsDoc2() :
        base(TAG_ID)
        {
        }

        /// <summary>
        /// ContentsDoc2
        /// </summary>
        public ContentsDoc2(XactDoc parent) :
        base(parent, TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get
            {
                return TAG_ID;
            }
        }

        /// <summary>
        /// Linear search over the children in document order. It returns true with the first child
        /// whose ID equals id; otherwise it returns false with cDoc left null, which is also the
        /// result for an empty container. Each comparison reads the child's ID attribute again, so
        /// the cost grows with the number of children.
        /// </summary>
        public bool GetContentDocFromId(int id, out ContentDoc2 cDoc)
        {
            cDoc = null;
            foreach (ContentDoc2 content in this)
            {
                if (content.ID == id)
                {
                    cDoc = content;
                    return true;
                }
            }

            return false;
        }


    }

    /// <summary>
    /// One entry inside ContentsDoc2; each property below maps to exactly one of the attribute tags
    /// declared in this class.
    /// </summary>
    [System.Serializable]
    public class ContentDoc2 : XactDocContained
    {
        // attribute strings
        private static readonly XMLTag CONTENT_DISPLAY_ORDER = XMLTagStrings.GetTag("DisplayOrder");
        private static readonly XMLTag CONTENT_FILE_NAME = XMLTagStrings.GetTag("FileName");
        private static readonly XMLTag CONTENT_FLASH_BEGIN = XMLTagStrings.GetTag("FlashBegin");
        private static readonly XMLTag CONTENT_FLASH_END = XMLTagStrings.GetTag("FlashEnd");
        private static readonly XMLTag CONTENT_FLASH_NUMBER = XMLTagStrings.GetTag("FlashNumber");
        private static readonly XMLTag CONTENT_FOR_GEN = XMLTagStrings.GetTag("ForGeneric");
        private static readonly XMLTag CONTENT_FOR_REM = XMLTagStrings.GetTag("ForRemodeler");
        private static readonly XMLTag CONTENT_FOR_SF = XMLTagStrings.GetTag("ForSF");
        /// <summary>
        /// The ForXm8Online property reads and writes this tag, so the field name does not match
        /// the tag text; search by the tag string when tracing the XML.
        /// </summary>
        private static readonly XMLTag CONTENT_FOR_IXRERIO_ONLINE = XMLTagStrings.GetTag("ForXm8Online");
        private static readonly XMLTag CONTENT_FOR_XC_ONLINE = XMLTagStrings.GetTag("ForXCOnline");
        private static readonly XMLTag CONTENT_KEYWORDS = XMLTagStrings.GetTag("Keywords");
        private static readonly XMLTag CONTENT_RELATED_ITEMS = XMLTagStrings.GetTag("RelatedItems");
        private static readonly XMLTag CONTENT_TOPIC = XMLTagStrings.GetTag("Topic");
        private static readonly XMLTag USE_FLASH_INTERFACE = XMLTagStrings.GetTag("UseFlashInterface");
        private static readonly XMLTag IS_F1_HELP_DOC = XMLTagStrings.GetTag("IsF1HelpDoc");
        private static readonly XMLTag PUT_IN_MTP = XMLTagStrings.GetTag("PutInMtp");
        private static readonly XMLTag PUT_IN_HOW = XMLTagStrings.GetTag("PutInHow");
        private static readonly XMLTag PUT_IN_SHOW = XMLTagStrings.GetTag("PutInShow");
        private static readonly XMLTag PUT_IN_DEF = XMLTagStrings.GetTag("PutInDef");

        /// <summary>
        /// This tag is internal, unlike the attribute tags, so other code in the assembly can refer
        /// to the child element name. CustomRttDoc uses the same "Content" text for its own
        /// element.
        /// </summary>
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("Content");

        // Content id (item number) has a leading identifier string
        private const string ID_PREFIX = "CON";

        /// <summary>
        /// ContentDoc2
        /// </summary>
        public ContentDoc2() :
        base(TAG_ID)
        {
        }

        /// <summary>
        /// ContentDoc2
        /// </summary>
        public ContentDoc2(ContentDoc2 peer) :
        base((XactDocContained) peer)
        {
        }

        protected override XMLTag EleTag
        {
            get
            {
                return TAG_ID;
            }
        }

        /// <summary>
        /// Read and written by the base ID-attribute helpers with IDPrefix passed in;
        /// GetContentDocFromId compares against this value.
        /// </summary>
        public int ID
        {
            get
            {
                return ReadIDAttribute(IDPrefix);
            }

            set
            {
                WriteIDAttribute(IDPrefix, value);
            }
        }

        /// <summary>
        /// Static, so the prefix is available without an instance. ID passes it to both the read
        /// and the write helper, which keeps both sides on the same prefix.
        /// </summary>
        public static string IDPrefix
        {
            get
            {
                return ID_PREFIX;
            }
        }

        /// <summary>
        /// The string attributes below go through ReadString and Write unchanged; this class adds
        /// no trimming, validation or default.
        /// </summary>
        public string Topic
        {
            get
            {
                return ReadString(CONTENT_TOPIC);
            }

            set
            {
                Write(CONTENT_TOPIC, value);
            }
        }

        public string FileName
        {
            get
            {
                return ReadString(CONTENT_FILE_NAME);
            }

            set
            {
                Write(CONTENT_FILE_NAME, value);
            }
        }

        public string Keywords
        {
            get
            {
                return ReadString(CONTENT_KEYWORDS);
            }

            set
            {
                Write(CONTENT_KEYWORDS, value);
            }
        }

        public string RelatedItems
        {
            get
            {
                return ReadString(CONTENT_RELATED_ITEMS);
            }

            set
            {
                Write(CONTENT_RELATED_ITEMS, value);
            }
        }

        /// <summary>
        /// From here on, integer attributes are read with ReadInt and written with Write(tag, int);
        /// nothing in this class checks their range.
        /// </summary>
        public int DisplayOrder
        {
            get
            {
                return ReadInt(CONTENT_DISPLAY_ORDER);
            }

            set
            {
                Write(CONTENT_DISPLAY_ORDER, value);
            }
        }

        /// <summary>
        /// FlashNumber, FlashBegin and FlashEnd are independent attributes; this class does not
        /// keep FlashBegin at or below FlashEnd.
        /// </summary>
        public int FlashNumber
        {
            get
            {
                return ReadInt(CONTENT_FLASH_NUMBER);
            }

            set
            {
                Write(CONTENT_FLASH_NUMBER, value);
            }
        }

        public int FlashBegin
        {
            get
            {
                return ReadInt(CONTENT_FLASH_BEGIN);
            }

            set
            {
                Write(CONTENT_FLASH_BEGIN, value);
            }
        }

        public int FlashEnd
        {
            get
            {
                return ReadInt(CONTENT_FLASH_END);
            }

            set
            {
                Write(CONTENT_FLASH_END, value);
            }
        }

        /// <summary>
        /// The For... properties and the flag-like ones after them are typed int rather than bool,
        /// so whatever encoding callers use is stored without conversion.
        /// </summary>
        public int ForRemodeler
        {
            get
            {
                return ReadInt(CONTENT_FOR_REM);
            }

            set
            {
                Write(CONTENT_FOR_REM, value);
            }
        }

        public int ForGeneric
        {
            get
            {
                return ReadInt(CONTENT_FOR_GEN);
            }

            set
            {
                Write(CONTENT_FOR_GEN, value);
            }
        }

        public int ForXm8Online
        {
            get
            {
                return ReadInt(CONTENT_FOR_IXRERIO_ONLINE);
            }

            set
            {
                Write(CONTENT_FOR_IXRERIO_ONLINE, value);
            }
        }

        public int ForXCOnline
        {
            get
            {
                return ReadInt(CONTENT_FOR_XC_ONLINE);
            }

            set
            {
                Write(CONTENT_FOR_XC_ONLINE, value);
            }
        }

        public int ForSF
        {
            get
            {
                return ReadInt(CONTENT_FOR_SF);
            }

            set
            {
                Write(CONTENT_FOR_SF, value);
            }
        }

        public int UseFlashInterface
        {
            get
            {
                return ReadInt(USE_FLASH_INTERFACE);
            }

            set
            {
                Write(USE_FLASH_INTERFACE, value);
            }
        }

        public int IsF1HelpDoc
        {
            get
            {
                return ReadInt(IS_F1_HELP_DOC);
            }

            set
            {
                Write(IS_F1_HELP_DOC, value);
            }
        }

        /// <summary>
        /// Each of the four PutIn... properties maps to its own tag, so setting one leaves the
        /// others unchanged.
        /// </summary>
        public int PutInMtp
        {
            get
            {
                return ReadInt(PUT_IN_MTP);
            }

            set
            {
                Write(PUT_IN_MTP, value);
            }
        }

        public int PutInHow
        {
            get
            {
                return ReadInt(PUT_IN_HOW);
            }

            set
            {
                Write(PUT_IN_HOW, value);
            }
        }

        public int PutInShow
        {
            get
            {
                return ReadInt(PUT_IN_SHOW);
            }

            set
            {
                Write(PUT_IN_SHOW, value);
            }
        }

        public int PutInDef
        {
            get
            {
                return ReadInt(PUT_IN_DEF);
            }

            set
            {
                Write(PUT_IN_DEF, value);
            }
        }

        /// <summary>
        /// Casting to XactDoc routes the call to the base Assign overload, so the base does the
        /// work and this method does not call itself.
        /// </summary>
        public void Assign(ContentDoc2 peer)
        {
            Assign((XactDoc)peer);
        }
    }
}
