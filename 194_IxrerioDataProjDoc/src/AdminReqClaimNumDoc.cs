/*
 * One claim-number entry inside a request body. ClaimNumber reads and writes the element's own
 * text value, so the number is the element content rather than an attribute. Assign copies a
 * peer's content through the base class.
 */
using Core.Sys;
namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class AdminReqClaimNumDoc : XactDocContained
    {
        public AdminReqClaimNumDoc() : base(TAG_NAME)
        {
        }

        public AdminReqClaimNumDoc(AdminReqClaimNumDoc peer) : base(peer)
        {
        }

        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }

        public string ClaimNumber
        {
            get
            {
                return base.EleValue;
            }
            set
            {
                base.EleValue = value;
            }
        }

        public void Assign(AdminReqClaimNumDoc peer)
        {
            base.Assign(peer);
        }
        #region Private data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ClaimNumber");

        #endregion // Private data
    }
}
