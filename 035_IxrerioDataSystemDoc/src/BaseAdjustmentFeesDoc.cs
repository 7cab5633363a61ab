/*
 * Container element whose children are BaseAdjustmentFeeDoc rows; AdjusterFeeScheduleDoc creates
 * it on first use with itself as parent.
 */
using Core.Sys;

namespace Ixrerio.Data.SystemDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class BaseAdjustmentFeesDoc : XactDocContainer<BaseAdjustmentFeeDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BaseAdjustmentFees");

        public BaseAdjustmentFeesDoc() : base(TAG_NAME)
        {
        }

        public BaseAdjustmentFeesDoc(BaseAdjustmentFeesDoc peer) : base(peer)
        {
        }

        public BaseAdjustmentFeesDoc(XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Returns the container's own tag name, not the BaseAdjustmentFeeDoc row tag.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }
    }
}
