/*
 * Service-name element of the request header. Both constructors that take no peer set its text to
 * a fixed constant. The copy constructor skips SetServiceType and relies on the base copy for its
 * value.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class AdminReqSvcDoc : XactDoc
    {
        public AdminReqSvcDoc() : base(TAG_NAME)
        {
            SetServiceType();
        }

        public AdminReqSvcDoc(AdminReqSvcDoc peer) : base(peer)
        {
        }

        public AdminReqSvcDoc(XactDoc parent) : base(parent, TAG_NAME)
        {
            SetServiceType();
        }

        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }

        public void Assign(AdminReqSvcDoc peer)
        {
            base.Assign(peer);
        }

        #region Private methods

        private void SetServiceType()
        {
            this.EleValue = ELE_VALUE_SERVICE_TYPE;
        }

        #endregion // Private methods

        #region Private data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ServiceName");

        /// <summary>
        /// Written as the element's text by SetServiceType, so every newly built header carries
        /// this same value.
        /// </summary>
        private const string ELE_VALUE_SERVICE_TYPE = "xm_JalterelAdminDownload";

        #endregion // Private data
    }
}
