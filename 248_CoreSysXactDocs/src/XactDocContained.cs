/*
 * Base for docs held in XactDocContainer. Each constructor form is passed through to XactDoc, and
 * the class adds a virtual key that the container uses for ordering and lookup.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Core.Sys.XactDocs
{
    public class XactDocContained : XactDoc
    {
        protected XactDocContained(XMLTag tag) : base(tag)
        {
        }
        protected XactDocContained(XactDocContained peer) : base(peer)
        {
        }
        protected XactDocContained(XactDoc parent, XMLTag tag) : base(parent, tag)
        {
        }

        protected XactDocContained(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext c) : base(info, c)
        {
        }

        protected XactDocContained(int empty) : base(empty)
        {
        }

        /// <summary>
        /// Null by default. A keyless doc is appended at the container's end rather than placed by
        /// key.
        /// </summary>
        public virtual string GetKey() => null;
    }
}
