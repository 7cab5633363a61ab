/*
 * Collects the zip entries of one package under the ZIPS tag and offers them to interface callers
 * as an IList of IXnPackageZipDoc through a lazily built XactDocList wrapper over this container.
 */
using System.Collections.Generic;
using Core.Sys.ScaledXML;
using Core.Sys;
using Jalterel.Core.Project.ProjDoc.PackageForXn;

namespace Ixrerio.Data.ProjDoc.PackageForXn
{
    public class XnPackageZipsDoc : XactDocContainer<XnPackageZipDoc>, IXnPackageZipsDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ZIPS");

        #region construction and destruction
        public XnPackageZipsDoc() : base(TAG_NAME) { }
        public XnPackageZipsDoc(XnPackageZipsDoc peer) : base(peer) { }
        public XnPackageZipsDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        #endregion construction and destruction

        #region function
        /// <summary>
        /// Only creates a new zip entry; it is not added to this container by this call.
        /// </summary>
        public IXnPackageZipDoc CreateItem() => new XnPackageZipDoc();

        public IList<IXnPackageZipDoc> Items
        {
            get
            {
                if (_xnPackageZipsDoc == null)
                {
                    _xnPackageZipsDoc = new XactDocList<IXnPackageZipDoc, XnPackageZipDoc>(this);
                }
                return _xnPackageZipsDoc;
            }
        }
        #endregion function

        private XactDocList<IXnPackageZipDoc, XnPackageZipDoc> _xnPackageZipsDoc;

        #region XactDoc implementation
        protected override void DestroySubElements()
        {
            // Dropping the wrapper makes the next Items read wrap the container again.
            _xnPackageZipsDoc = null;
        }
        #endregion XactDoc implementation
    }
}
