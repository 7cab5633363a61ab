/*
 * XML container of InstanceDoc elements under the INSTANCES tag, created on its own, under a
 * parent document, or as a copy of a peer.
 */
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Data
{
    public class InstancesDoc : XactDocContainer<InstanceDoc>
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("INSTANCES");

        public InstancesDoc() : base(TAG_NAME) { }
        public InstancesDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }
        public InstancesDoc([NotNull] InstancesDoc peer) : base(peer) { }
    }
}
