using Core.Sys.NoRes;
using Core.Sys;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Represents a Contractor Labor type ComponentDoc.
    /// </summary>
    public class ContractorLabComponentDoc : ComponentDoc, IContractorLabComponentDoc
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentDoc"/> class.
        /// </summary>
        public ContractorLabComponentDoc()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentDoc"/> class from a peer.
        /// </summary>
        /// <param name="peer">A peer of component doc.</param>
        public ContractorLabComponentDoc([NotNull] ComponentDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentDoc"/> class within a parent.
        /// </summary>
        /// <param name="parent">The parent of this doc.</param>
        public ContractorLabComponentDoc([NotNull] XactDoc parent)
            : base(parent)
        {
        }

        /// <summary>
        /// The int argument only selects the base constructor of the same shape; this constructor
        /// is internal to the assembly.
        /// </summary>
        internal ContractorLabComponentDoc(int empty) : base(empty)
        {
        }
        #endregion
    }
}
