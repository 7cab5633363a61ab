/*
 * Wraps a NOTE_TEMPLATE XML element and exposes only its text attribute for reading. Nothing in
 * this class writes to the element.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    /// <summary>
    /// XML class for storing translated notification messages.
    /// </summary>
    public class NoteTemplateDoc : XactDoc
    {
        #region XML Element and Attribute Names
        
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("NOTE_TEMPLATE");
        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
        private static readonly XMLTag ATTR_NOTE = XMLTagStrings.GetTag("note");
        private static readonly XMLTag ATTR_TEXT = XMLTagStrings.GetTag("text");

        #endregion

        /// <summary>
        /// Construct an empty NoteTemplateDoc.
        /// </summary>
        public NoteTemplateDoc()
            : base(TAG_NAME)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Message text.
        /// </summary>
        public string Text
        {
            // Returned exactly as ReadString gives it; no lookup or formatting happens here.
            get { return ReadString(ATTR_TEXT); }
        }
    }
}
