/*
 * Lets one container class serve any element name by keeping the tag passed at construction and
 * reporting it through EleTag.
 */
using Core.Sys;
namespace Core.Data.ContentsMobile
{
    public class XDCDynamicTag<T> : XactDocContainer<T> where T : XactDocContained, new()
    {
        /// <summary>
        /// Readonly, so each instance keeps the tag it was built with.
        /// </summary>
        private readonly XMLTag TAG_NAME;

        public XDCDynamicTag(XMLTag tag)
            : base(tag)
        {
            TAG_NAME = tag;
        }

        public XDCDynamicTag([NotNull] XDCDynamicTag<T> peer) : base(peer)
        {
            TAG_NAME = peer.TAG_NAME;
        }
        public XDCDynamicTag([NotNull] XactDoc parent, XMLTag tag) : base(parent, tag)
        {
            TAG_NAME = tag;
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Copies through the base class only; this instance keeps its own tag even if the peer's
        /// differs.
        /// </summary>
        public void Assign([NotNull] XDCDynamicTag<T> peer)
        {
            base.Assign(peer);
        }
    }
}
