/*
 * Builds a tree of XML elements where each ContentNode can hold child ContentNodes, because it is
 * a container of its own type. Its name and url are element attributes, read and written through
 * the base ReadString and Write. A node is created standalone, copied from a peer, or created
 * under a parent document. DataContract with IsReference=true keeps shared object references
 * intact through DataContract serialization.
 */
using Core.Sys;
using System.Runtime.Serialization;

namespace Core.Data
{
    /// <summary>
    /// ContentNode
    /// </summary>
    [System.Serializable]
    [DataContract(IsReference=true)]
    public class ContentNode : XactDocContainer<ContentNode>
    {
        internal static readonly XMLTag ATTR_URL = XMLTagStrings.GetTag("url");
        internal static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        /// <summary>
        /// EleTag always returns this tag, even when the (parent, tagName) constructor was given a
        /// different element name.
        /// </summary>
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ContentNode");

        /// <summary>
        /// ContentNode
        /// </summary>
        public ContentNode() :
            base(TAG_ID)
        {
        }

        /// <summary>
        /// ContentNode
        /// </summary>
        public ContentNode(ContentNode peer) :
            base(peer)
        {
        }

        /// <summary>
        /// ContentNode
        /// </summary>
        public ContentNode(XactDoc parent) :
            base(parent, TAG_ID)
        {
        }

        /// <summary>
        /// ContentNode
        /// </summary>
        public ContentNode(XactDoc parent, XMLTag tagName) :
            base(parent, tagName)
        {
        }

        public void Assign(ContentNode peer)
        {
            // The cast makes overload resolution pick the base-class Assign instead of this
            // method, so the call does not recurse into itself.
            Assign((XactDocContainer<ContentNode>)peer);
        }

        protected override XMLTag EleTag
        {
            get
            {
                return TAG_ID;
            }
        }

        public string Name
        {
            get
            {
                return ReadString(ATTR_NAME);
            }

            set
            {
                Write(ATTR_NAME, value);
            }
        }

        public string Url
        {
            get
            {
                return ReadString(ATTR_URL);
            }

            set
            {
                Write(ATTR_URL, value);
            }
        }
    }
}
