/*
 * Describes one external file inside a package zip as an element under the EXT tag, with an
 * optional name attribute and an external file reference tied to an id attribute.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc.PackageForXn;

namespace Ixrerio.Data.ProjDoc.PackageForXn
{
    public class XnPackageExternalFileDoc : XactDocContained, IXnPackageExternalFileDoc
    {
        static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("EXT");
        static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        static readonly XMLTag ATTR_EXT_DOC_ID = XMLTagStrings.GetExternalFileTag("id");

        #region construction and destruction

        public XnPackageExternalFileDoc() : base(TAG_NAME) { }
        public XnPackageExternalFileDoc(XnPackageExternalFileDoc peer) : base(peer) { }

        #endregion construction and destruction

        #region propery
        public string Name
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        #endregion property

        #region functions
        /// <summary>
        /// Each read creates a new ExtFileReferenceProxy bound to this element and the id tag; no
        /// instance is cached here.
        /// </summary>
        public IExtFileReference ExtFileReference => new ExtFileReferenceProxy(this, ATTR_EXT_DOC_ID);
        #endregion
    }
}
