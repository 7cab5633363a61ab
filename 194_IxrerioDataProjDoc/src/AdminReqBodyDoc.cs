/*
 * Body element of an administrative request, holding its claim-number entries as a container. The
 * parent-taking constructor attaches it under an existing document, and Assign copies another body
 * through the base container.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class AdminReqBodyDoc : XactDocContainer<AdminReqClaimNumDoc>
    {
        public AdminReqBodyDoc() : base(TAG_NAME)
        {
        }

        public AdminReqBodyDoc(AdminReqBodyDoc peer) : base(peer)
        {
        }

        public AdminReqBodyDoc(XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }

        public void Assign(AdminReqBodyDoc peer)
        {
            base.Assign(peer);
        }

        #region Private data

        /// <summary>
        /// Shared by every instance; EleTag returns it, so the base class writes this element under
        /// the Body tag.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("Body");

        #endregion // Private data
    }
}
