/*
 * Plain mutable holder for a pricelist sample type, usage flag, reason and other description.
 */
using Jalterel.Core.Project;

namespace Ixrerio.Busi
{
    public class LanneraItem
    {
        public Jalterel.Core.Pricelist.LANNERAItemSampleType SampleType;
        public bool UsingLannera;
        public LANNERAReasonEnum Reason;
        public string OtherDesc;
    }
}
