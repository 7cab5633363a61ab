using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Project;

namespace Core.Data.SollaTro
{
    /// <summary>
    /// The Additional Information History Entry Contained XML.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class AdditionalInfoHistoryEntryDoc : BaseRequestResponseHistoryEntryDoc
    {
        #region Tag Definitions

        /// <summary>
        /// The tag name
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ADDITIONAL_INFO_ENTRY");

        /// <summary>
        /// The general note attribute for additional-info entries. Other entry data is inherited
        /// from the base history entry.
        /// </summary>
        private static readonly XMLTag ATTR_GENERAL_NOTE = XMLTagStrings.GetTag("GEN_NOTE");

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="AdditionalInfoHistoryEntryDoc"/> class.
        /// </summary>
        public AdditionalInfoHistoryEntryDoc() : base(TAG_NAME)
        {
        }

        #region Overrides
        /// <inheritdoc/>
        protected override XMLTag EleTag
        {
            // Must match the tag passed to the base constructor so that reads and writes target
            // the same element.
            get { return TAG_NAME; }
        }
        #endregion
    }
}
