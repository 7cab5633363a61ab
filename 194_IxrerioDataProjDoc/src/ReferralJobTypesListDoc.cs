/*
 * Top-level list holding ReferralJobTypesDoc groups under a REFERRAL_JOB_TYPES_LIST element.
 */
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Ixrerio.Data.ProjDoc
{
    public class ReferralJobTypesListDoc : XactDocContainer<ReferralJobTypesDoc>
    {
        public ReferralJobTypesListDoc() :
          base(TAG_NAME)
        {
        }

        public ReferralJobTypesListDoc(ReferralJobTypesListDoc peer) :
          base(peer)
        {
        }

        /// <summary>
        /// Creates the list as a child of the given parent document, tagged
        /// REFERRAL_JOB_TYPES_LIST.
        /// </summary>
        public ReferralJobTypesListDoc(XactDoc parent)
          : base(parent, TAG_NAME)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Typed overload forwarding to the base Assign, matching the other referral documents.
        /// </summary>
        public void Assign(ReferralJobTypesListDoc peer)
        {
            base.Assign(peer);
        }

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("REFERRAL_JOB_TYPES_LIST");

    }
}
