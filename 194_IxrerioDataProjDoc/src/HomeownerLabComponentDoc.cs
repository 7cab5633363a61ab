using Core.Sys.NoRes;
using Core.Sys;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Represents a Homeowner Labor type ComponentDoc.
    /// </summary>
    public class HomeownerLabComponentDoc : ComponentDoc, IHomeownerLabComponentDoc
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentDoc"/> class.
        /// </summary>
        public HomeownerLabComponentDoc()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentDoc"/> class from a peer.
        /// </summary>
        /// <param name="peer">A peer of component doc.</param>
        public HomeownerLabComponentDoc([NotNull] ComponentDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentDoc"/> class within a parent.
        /// </summary>
        /// <param name="parent">The parent of this doc.</param>
        public HomeownerLabComponentDoc([NotNull] XactDoc parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Internal constructor that forwards the int to the matching base overload.
        /// </summary>
        internal HomeownerLabComponentDoc(int empty)
            : base(empty)
        {
        }
        #endregion
    }
}
