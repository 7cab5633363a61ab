using Core.Sys;
using Core.Sys.ScaledXML;
using Jalterel.Core.Project;

namespace Core.Data.SollaTro
{
    /// <summary>
    /// This document is for generic saves for now, but we will see later if we need more functionality.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class DocumentDoc : BaseDocumentDoc
    {
        #region Tag Definitions

        /// element header
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DOC");

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentDoc"/> class.
        /// </summary>
        public DocumentDoc() : base(TAG_NAME)
        {            
        }
    }
}
