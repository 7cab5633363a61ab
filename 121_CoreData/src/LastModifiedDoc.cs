/*
 * Base XactDoc that adds a LastModified date stored in the lastModified attribute. Each
 * constructor passes its arguments straight to the matching XactDoc constructor, including the
 * serialization one.
 */
using System.Runtime.Serialization;
using Core.Sys;

namespace Core.Data
{
    /// <summary>
    /// Base document to track last modified date
    /// </summary>
    public class LastModifiedDoc : XactDoc
    {
        /// <summary>
        /// Internal, so other types in this assembly can read or write the same attribute directly.
        /// </summary>
        internal static readonly XMLTag ATTR_LAST_MODIFIED = XMLTagStrings.GetTag("lastModified");

        public XWDateTime LastModified
        {
            get { return ReadDateTime(ATTR_LAST_MODIFIED); }
            set { Write(ATTR_LAST_MODIFIED, value); }
        }

        public LastModifiedDoc()
        {
        }

        public LastModifiedDoc(XMLTag tag) : base(tag)
        {
        }

        public LastModifiedDoc(LastModifiedDoc peer) : base(peer)
        {
        }

        public LastModifiedDoc(XMLTag tag, string typeName) : base(tag, typeName)
        {
        }

        public LastModifiedDoc(XactDoc parent, XMLTag tag) : base(parent, tag)
        {
        }

        protected LastModifiedDoc(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
