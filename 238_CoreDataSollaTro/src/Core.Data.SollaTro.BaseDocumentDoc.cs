using Core.Sys;
using Core.Sys.XactDocs;
using Core.Sys.ScaledXML;
using Jalterel.Core.Project;

namespace Core.Data.SollaTro
{
    /// <summary>
    /// This class is a more base class than the receipt and image doc that already existed
    /// it abstracts more functionality into this class and makes it available for the image docs
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public abstract class BaseDocumentDoc : XactDocContained
    {
        #region Tag Definitions

        /// <summary>
        /// This is the guid of the document itself
        /// </summary>
        private static readonly XMLTag ATTR_GUID = XMLTagStrings.GetTag("guid");

        /// <summary>
        /// The file name, description, data and external-flag attributes are shared by receipts,
        /// images and generic documents.
        /// </summary>
        private static readonly XMLTag ATTR_FILE_NAME = XMLTagStrings.GetTag("fileName");

        private static readonly XMLTag ATTR_DESCRIPTION = XMLTagStrings.GetTag("desc");

        /// <summary>
        /// Registered as an external-file tag, unlike the plain tags beside it.
        /// </summary>
        private static readonly XMLTag ATTR_DATA = XMLTagStrings.GetExternalFileTag("data");

        private static readonly XMLTag ATTR_EXTERNAL = XMLTagStrings.GetTag("ext");

        #endregion

        #region Internal Data Members

        private XMLTag _tag;
        /// <summary>
        /// Derived constructors set this field. ImageDoc and ReceiptDoc both set it to IMG;
        /// DocumentDoc leaves it at its default.
        /// </summary>
        protected ExtFileType _fileType;

        #endregion

        /// <summary>
        /// The tag is supplied by each subclass, so one base class serves several element names.
        /// </summary>
        protected BaseDocumentDoc(XMLTag tag) : base(tag)
        {
            _tag = tag;
        }

        /// <inheritdoc />
        protected override XMLTag EleTag
        {
            // Returns whichever tag the subclass passed in, so each subclass maps to its own
            // element.
            get { return _tag; }
        }
    }
}
