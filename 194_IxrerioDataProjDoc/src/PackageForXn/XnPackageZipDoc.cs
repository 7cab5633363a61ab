/*
 * Models one zip entry of a package under the ZIP tag, with an optional name attribute and a
 * lazily created child that lists the external files packed into it.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Project.ProjDoc.PackageForXn;

namespace Ixrerio.Data.ProjDoc.PackageForXn
{
    public class XnPackageZipDoc : XactDocContained, IXnPackageZipDoc
    {
        static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ZIP");
        static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");

        #region construction and destruction

        public XnPackageZipDoc() : base(TAG_NAME) { }
        public XnPackageZipDoc(XnPackageZipDoc peer) : base(peer) { }

        #endregion construction and destruction

        #region property
        public string Name
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        public IXnPackageExternalFilesDoc ExtFilesDoc
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                // Created with this zip as parent on first read and cached until
                // DestroySubElements resets the field.
                return _extFiles ?? (_extFiles = new XnPackageExternalFilesDoc(this));
            }
        }
        #endregion property

        #region XactDoc implementation

        XnPackageExternalFilesDoc _extFiles;

        protected override void DestroySubElements()
        {
            // Clearing the cache first means the next ExtFilesDoc read builds a new child; the
            // base cleanup then runs.
            _extFiles = null;
            base.DestroySubElements();
        }

        #endregion XactDoc implementation
    }
}
