/*
 * Holds vendor requests under a VENDOR_REQUESTS element and exposes them as a list of
 * IVendorRequestDoc. The list is built lazily on first access to Items and cleared in
 * DestroySubElements, so it is recreated on the next access.
 */
using System.Collections.Generic;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Data.ProjDoc
{
    public class VendorRequestsDoc : XactDocContainer<VendorRequestDoc>, IVendorRequestsDoc
    {
        internal static readonly XMLTag   TAG_NAME = XMLTagStrings.GetTag("VENDOR_REQUESTS");

        private XactDocList<IVendorRequestDoc, VendorRequestDoc> _vendorRequestsDoc;


        public VendorRequestsDoc() :
            base(TAG_NAME)
        { }

        public VendorRequestsDoc([NotNull] VendorRequestsDoc peer) :
            base(peer)
        { }

        public VendorRequestsDoc([NotNull] XactDoc parent) :
            base(parent, TAG_NAME)
        { }

        public IList<IVendorRequestDoc> Items
        {
            get
            {
                return
                    _vendorRequestsDoc ??
                    (_vendorRequestsDoc = new XactDocList<IVendorRequestDoc, VendorRequestDoc>(this));
            }
        }
        /// <summary>
        /// Returns a new request built with the parameterless constructor, so it has no parent
        /// until the caller places it somewhere.
        /// </summary>
        public IVendorRequestDoc CreateItem()
        {
            return new VendorRequestDoc();
        }

        #region Methods

        protected override void DestroySubElements()
        {
            _vendorRequestsDoc = null;
        }

        #endregion Methods
    }
}
