/*
 * Collects the package elements under the PACKAGES tag and offers them as an IList of
 * IXnPackageDoc, wrapping this container in an XactDocList that is built on the first read of
 * Items and then cached.
 */
using System.Collections.Generic;
using Core.Sys.ScaledXML;
using Core.Sys;
using Jalterel.Core.Project.ProjDoc.PackageForXn;

namespace Ixrerio.Data.ProjDoc.PackageForXn
{
    public class XnPackagesDoc : XactDocContainer<XnPackageDoc>, IXnPackagesDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PACKAGES");

        #region construction and destruction
        public XnPackagesDoc() : base(TAG_NAME) { }
        public XnPackagesDoc(XnPackagesDoc peer) : base(peer) { }
        public XnPackagesDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        #endregion construction and destruction

        #region function
        /// <summary>
        /// Returns a new package that is not yet part of this container.
        /// </summary>
        public IXnPackageDoc CreateItem() => new XnPackageDoc();

        public IList<IXnPackageDoc> Items
        {
            get
            {
                if (_xnPackagesDoc == null)
                {
                    _xnPackagesDoc = new XactDocList<IXnPackageDoc, XnPackageDoc>(this);
                }
                return _xnPackagesDoc;
            }
        }

        #endregion function

        private XactDocList<IXnPackageDoc, XnPackageDoc> _xnPackagesDoc;

        #region XactDoc implementation

        protected override void DestroySubElements()
        {
            // Clearing the cached wrapper lets the next Items read build a new one.
            _xnPackagesDoc = null;
        }
        #endregion XactDoc implementation
    }
}
