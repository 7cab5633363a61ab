/*
 * Declares the container element, tagged COMBINED_COVERAGES, that holds CombinedCoverageDoc
 * entries; each constructor just hands the base a tag, a peer or a parent.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    [SchemaElement(Documentation = "ADDED: 8 May 2013; jsample; XMD-133")]
    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class CombinedCoveragesDoc : XactDocContainer<CombinedCoverageDoc>
    {
        // ReSharper disable InconsistentNaming

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COMBINED_COVERAGES");

        // ReSharper restore InconsistentNaming

        public CombinedCoveragesDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Everything is left to the base constructor, as this class has no fields of its own.
        /// </summary>
        public CombinedCoveragesDoc([NotNull] CombinedCoveragesDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Passes the parent along with the same tag used by the default constructor.
        /// </summary>
        public CombinedCoveragesDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }
    }
}
