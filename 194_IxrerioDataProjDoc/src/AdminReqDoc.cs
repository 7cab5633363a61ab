/*
 * Root message of an administrative request, with a header child and a body child. The
 * constructors that take no peer create the header at once, while the body is created on first use
 * of ReqBody. The claim-number methods and Count all forward to that body, so calling any of them
 * creates an empty body if none exists yet. DestroySubElements drops both cached children, and the
 * lazy getters create new child objects on the next access. They do the same after the copy
 * constructor, which leaves both fields null.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class AdminReqDoc : XactDoc
    {
        public AdminReqDoc() : base(TAG_NAME)
        {
            _header = new AdminReqHeaderDoc(this);
        }

        public AdminReqDoc(AdminReqDoc peer) : base(peer)
        {
        }

        public AdminReqDoc(XactDoc parent) : base(parent, TAG_NAME)
        {
            _header = new AdminReqHeaderDoc(this);
        }
        #region Public properties

        public AdminReqHeaderDoc ReqHeader
        {
            get
            {
                if (_header == null)
                {
                    _header = new AdminReqHeaderDoc(this);
                }

                return _header;
            }
        }

        public AdminReqBodyDoc ReqBody
        {
            get
            {
                if (_body == null)
                {
                    _body = new AdminReqBodyDoc(this);
                }

                return _body;
            }
        }

        #endregion // Public properties

        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }

        protected override void DestroySubElements()
        {
            _header = null;
            _body   = null;
        }

        public void Assign(AdminReqDoc peer)
        {
            base.Assign(peer);
        }

        #region Private data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("Message");

        private AdminReqHeaderDoc _header;

        private AdminReqBodyDoc _body;

        #endregion // Private data

        public void Add(AdminReqClaimNumDoc doc)
        {
            this.ReqBody.Add(doc);
        }

        public void Remove(AdminReqClaimNumDoc doc)
        {
            this.ReqBody.Remove(doc);
        }

        public bool GetFirst(out AdminReqClaimNumDoc doc)
        {
            return this.ReqBody.GetFirst(out doc);
        }

        public bool GetNext(AdminReqClaimNumDoc doc, out AdminReqClaimNumDoc nextDoc)
        {
            return this.ReqBody.GetNext(doc, out nextDoc);
        }

        /// <summary>
        /// Advances the caller's own variable in place, since the same variable is passed as the
        /// current entry and receives the next one. A do/while over GetFirst and GetNext(ref doc)
        /// runs until it returns false.
        /// </summary>
        public bool GetNext(ref AdminReqClaimNumDoc doc)
        {
            return this.ReqBody.GetNext(doc, out doc);
        }

        public int Count
        {
            get
            {
                return this.ReqBody.Count;
            }
        }

        /// <summary>
        /// The claim number of the request's first claim, or null when it holds none. Written from its callers in
        /// Ixrerio.Busi.Windows (221: the ECS client choice and its log line); no version of the class held it.
        /// </summary>
        public string FirstClaimNumber
        {
            get
            {
                AdminReqClaimNumDoc doc;
                // An empty body gives null, and reading this property still creates the body
                // through ReqBody when there was none.
                return GetFirst(out doc) ? doc.ClaimNumber : null;
            }
        }
    }
}
