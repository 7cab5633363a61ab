using Core.Sys;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.ClaimManager.Model
{
    /// <summary>
    /// Contains AldaVikCoverage data used to populate the coverage page of the AldaVik report user interface
    /// </summary>
    public class AldaVikCoverageModel : IModel
    {
        #region Constructors

        /// <summary>
        /// Creates a new AldaVikCoverageModel from an estimate data object.
        /// </summary>
        /// <param name="estData">AldaVikCoverage estimate.</param>
        public AldaVikCoverageModel( [NotNull] EstData estData )
        {
            // Holds the caller's estimate object itself, so the coverage page reads and writes the
            // live estimate rather than a snapshot.
            EstData = estData;
        }
        #endregion

        #region Properties

        #region Model objects

        /// <summary>
        /// Gets the estimate document
        /// </summary>
        [NotNull]
        public EstData EstData { get; private set; }

        #endregion

        #endregion
    }
}
