/*
 * Base for documents that a keyed container holds. Every constructor passes straight to the base
 * document, and GetKey supplies the key used for ordering and lookup.
 */
using System.Runtime.Serialization;

namespace Core.Sys
{
    public class XactDocContained : XactDoc
    {
        protected XactDocContained(XMLTag tag)
            : base(tag)
        {
        }

        protected XactDocContained([NotNull] XactDocContained peer)
            : base(peer)
        {
        }

        protected XactDocContained([NotNull] XactDoc parent, XMLTag tag)
            : base(parent, tag)
        {
        }

        protected XactDocContained(XMLTag tag, string type)
            : base(tag, type)
        {
        }

        protected XactDocContained([NotNull] XactDoc parent, XMLTag tag, string type)
            : base(parent, tag, type)
        {
        }

        protected XactDocContained([NotNull] SerializationInfo info, StreamingContext c)
            : base(info, c)
        {
        }

        protected XactDocContained(int empty)
            : base(empty)
        {
        }

        /// <summary>
        /// Returns null here, so the instance counts as keyless. A null key makes the container
        /// append the child and ends keyed lookups.
        /// </summary>
        public virtual string GetKey()
        {
            return null;
        }
    }
}
