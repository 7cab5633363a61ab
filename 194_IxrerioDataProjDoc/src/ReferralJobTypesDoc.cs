/*
 * Groups JobTypeDoc elements under a REFERRAL_JOB_TYPES element tagged with an integer referralID
 * attribute.
 */
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Unlike ReferralJobTypesListDoc, no constructor here takes a parent document.
    /// </summary>
    public class ReferralJobTypesDoc : XactDocContainer<JobTypeDoc>
    {
        public ReferralJobTypesDoc() :
          base(TAG_NAME)
        {
        }

        public ReferralJobTypesDoc(ReferralJobTypesDoc peer) :
          base(peer)
        {
        }

        public void Assign(ReferralJobTypesDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Stored as the referralID attribute of this element, read with the base ReadInt and
        /// written with Write.
        /// </summary>
        public int ReferralID
        {
            get { return ReadInt(ATTR_REFERRAL_ID); }
            set { Write(ATTR_REFERRAL_ID, value); }
        }
        
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        private static readonly XMLTag TAG_NAME
          = XMLTagStrings.GetTag("REFERRAL_JOB_TYPES");

        private static readonly XMLTag ATTR_REFERRAL_ID
            = XMLTagStrings.GetTag("referralID");

    }
}
