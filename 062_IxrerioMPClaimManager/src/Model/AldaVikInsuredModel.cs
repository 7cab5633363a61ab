using Core.Sys;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.ClaimManager.Model
{
    /// <summary>
    /// Contains AldaVikInsured data used to populate the insured page of the AldaVik report user interface
    /// </summary>
    public class AldaVikInsuredModel : IModel
    {
        #region Constructors

        /// <summary>
        /// Creates a new AldaVikInsuredModel from a file name or an estimate object.
        /// </summary>
        /// <param name="estData">AldaVikInsured estimate</param>
        public AldaVikInsuredModel( [NotNull] EstData estData )
        {
            // Holds the caller's estimate object itself; no copy is taken, so no change detection
            // is possible from this model alone.
            EstData = estData;
        }
        #endregion

        #region Properties

        #region Model objects

        /// <summary>
        /// Gets the document containing all EstData data
        /// </summary>
        [NotNull]
        public EstData EstData { get; private set; }

        #endregion

        #endregion
    }
}
