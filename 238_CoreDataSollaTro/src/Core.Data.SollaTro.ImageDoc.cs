/*
 * Image document element built on the shared document base under an IMAGE tag, with its external
 * file type set to image at construction.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Jalterel.Core.Project;

namespace Core.Data.SollaTro
{
    public class ImageDoc : BaseDocumentDoc
    {
        #region Tag Defintions
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IMAGE");
        
        private static readonly XMLTag IMAGE_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag TAKEN_BY = XMLTagStrings.GetTag("takenBy");
        private static readonly XMLTag DATE_TAKEN = XMLTagStrings.GetTag("dateTaken");
        
        #endregion

        #region Constructors

        public ImageDoc() : base(TAG_NAME)
        {
            // The base constructor only stores the tag, so the file type is assigned here after it
            // has run.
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
