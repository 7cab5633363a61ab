/*
 * Receipt document element built on the shared document base under a RECEIPT tag. Like ImageDoc,
 * it sets its external file type to image at construction.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Jalterel.Core.Project;

namespace Core.Data.SollaTro
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ReceiptDoc : BaseDocumentDoc
    {
        #region Tag Definitions

        //element header
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("RECEIPT");

        private static readonly XMLTag ATTR_DATE_PURCHASED = XMLTagStrings.GetTag("datePurchased");

        #endregion

        #region Constructors

        /// <summary>
        /// The file type is assigned after the base constructor, which only stores the tag.
        /// </summary>
        public ReceiptDoc() : base(TAG_NAME)
        {
            _fileType = ExtFileType.IMG;
        }

        #endregion

        #region Overrides

        /// <inheritdoc />
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        #endregion
    }
}
