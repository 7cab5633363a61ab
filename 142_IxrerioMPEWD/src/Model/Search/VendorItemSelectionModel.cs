using Core.Data;
using Core.Sys;
using Ixrerio.Busi.EDPL;

namespace Ixrerio.MP.EWD.Model.Search
{
    /// <summary>
    /// Holds the EDPL for vendor item selection; no null check is made on it.
    /// </summary>
    public class VendorItemSelectionModel : IModel
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="edpl">EDPL object.</param>
        public VendorItemSelectionModel([NotNull]EDPL edpl)
        {
            this.EDPL = edpl;
        }

        /// <summary>
        /// Gets the EDPL Model.
        /// </summary>
        [NotNull]
        public EDPL EDPL { get; private set; }
    }
}
