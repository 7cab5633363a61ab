using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Single combined coverage bound to the COMBINED_COVERAGE tag; the copy constructor takes any
    /// CoverageDoc, not only another combined one.
    /// </summary>
    [SchemaElement(Documentation = "ADDED: 8 May 2013; jsample; XMD-133")]
    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class CombinedCoverageDoc : BaseCoverageDoc
    {
        /// <summary>
        /// New ids for this type are "CCV" plus an appended number, so changing it alters every id
        /// generated afterwards.
        /// </summary>
        private const string ID_PREFIX = "CCV";

        // ReSharper disable InconsistentNaming

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COMBINED_COVERAGE");

        // ReSharper restore InconsistentNaming

        /// <summary>
        /// Default constructor for DataSet serialization
        /// </summary>
        public CombinedCoverageDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="peer">Source for this clone</param>
        public CombinedCoverageDoc([NotNull] CoverageDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Prefix for newly generated ids (to which a number is appended)
        /// </summary>
        public override string IDPrefix { [SchemaMethod(ExcludeFromSchema = true)] get { return ID_PREFIX; } }
    }
}
