/*
 * Wraps a single VendorSchedulesDoc child that is created on first access with this element as
 * parent; DestroySubElements drops the cached reference so the next access rebuilds it.
 */
using Core.Sys;
namespace Ixrerio.Data.SystemDoc
{
    public class VendorScheduleInfoDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("VendorScheduleInfo");

        private VendorSchedulesDoc _vendorSchedules;

        public VendorScheduleInfoDoc() : base(TAG_NAME)
        {
        }

        public VendorScheduleInfoDoc(VendorScheduleInfoDoc peer) : base(peer)
        {
        }

        public VendorScheduleInfoDoc(XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        protected override void DestroySubElements()
        {
            _vendorSchedules = null;
        }

        public VendorSchedulesDoc VendorSchedules
        {
            get { return _vendorSchedules ?? (_vendorSchedules = new VendorSchedulesDoc(this)); }
            // The setter calls Assign on the existing or newly created child instead of replacing
            // the field.
            set { VendorSchedules.Assign(value); }
        }
    }
}
