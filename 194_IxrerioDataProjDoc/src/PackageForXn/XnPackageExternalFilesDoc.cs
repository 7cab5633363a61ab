/*
 * Collects external file elements under the EXTS tag and serves as the ExtFilesDoc child that a
 * zip entry creates with itself as parent.
 */
using System.Collections.Generic;
using Core.Sys.ScaledXML;
using Core.Sys;
using Jalterel.Core.Project.ProjDoc.PackageForXn;

namespace Ixrerio.Data.ProjDoc.PackageForXn
{
    public class XnPackageExternalFilesDoc : XactDocContainer<XnPackageExternalFileDoc>, IXnPackageExternalFilesDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("EXTS");

        #region construction and destruction
        public XnPackageExternalFilesDoc() : base(TAG_NAME) { }
        public XnPackageExternalFilesDoc(XnPackageExternalFilesDoc peer) : base(peer) { }
        public XnPackageExternalFilesDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        #endregion construction and destruction

        #region function
        /// <summary>
        /// Returns a new file element; it is not added to this container by this call.
        /// </summary>
        public IXnPackageExternalFileDoc CreateItem() => new XnPackageExternalFileDoc();

        public IList<IXnPackageExternalFileDoc> Items { get; }
        #endregion function
    }
}
