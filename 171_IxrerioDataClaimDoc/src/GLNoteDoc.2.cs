/*
 * Sets up the tag names for a NOTE element that has a heading and a text attribute.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc
{
    public partial class GLNoteDoc : XactDocContained
    {
        static GLNoteDoc() {
            TAG_NAME = XMLTagStrings.GetTag("NOTE");
            ATTR_HEAD = XMLTagStrings.GetTag("heading");
            ATTR_TEXT = XMLTagStrings.GetTag("text");
        }

        /// <summary>
        /// Takes no parent and passes only the tag to the XactDocContained base.
        /// </summary>
        public GLNoteDoc()
            : base(TAG_NAME) {
        }

        protected override XMLTag EleTag { get { return TAG_NAME; } }
    }
}
