/*
 * Header element of an administrative request. The constructors that take no peer create its
 * service-name child at once, which sets the service value. The copy constructor leaves the cached
 * child null, so ReqService creates one on first access, and DestroySubElements clears that cache
 * again.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class AdminReqHeaderDoc : XactDoc
    {
        public AdminReqHeaderDoc() : base(TAG_NAME)
        {
            _service = new AdminReqSvcDoc(this);
        }

        public AdminReqHeaderDoc(AdminReqHeaderDoc peer) : base(peer)
        {
        }

        public AdminReqHeaderDoc(XactDoc parent) : base(parent, TAG_NAME)
        {
            _service = new AdminReqSvcDoc(this);
        }

        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }

        public AdminReqSvcDoc ReqService
        {
            get
            {
                if (_service == null)
                {
                    _service = new AdminReqSvcDoc(this);
                }

                return _service;
            }
        }

        protected override void DestroySubElements()
        {
            _service = null;
        }

        public void Assign(AdminReqHeaderDoc peer)
        {
            base.Assign(peer);
        }
        #region Private data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("Header");

        /// <summary>
        /// Cached service child; it is null after the copy constructor or DestroySubElements until
        /// ReqService is read.
        /// </summary>
        private AdminReqSvcDoc _service;

        #endregion // Private data
    }
}
