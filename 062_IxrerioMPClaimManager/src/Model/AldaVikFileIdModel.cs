using Core.Sys;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.ClaimManager.Model
{
    /// <summary>
    /// Contains AldaVikFileId data used to populate the File Id page of the AldaVik report user interface
    /// </summary>
    public class AldaVikFileIdModel : IModel
    {
        #region Constructors

        /// <summary>
        /// Creates a new AldaVikFileIdModel from an estimate data object.
        /// </summary>
        /// <param name="estData">AldaVikFileId estimate</param>
        public AldaVikFileIdModel( [NotNull] EstData estData )
        {
            // Holds the caller's estimate object itself; this model adds no template, first-time
            // or change tracking of its own.
            EstData = estData;
        }
        #endregion

        #region Properties

        #region Model objects

        /// <summary>
        /// Gets the EstData document
        /// </summary>
        [NotNull]
        public EstData EstData { get; private set; }

        #endregion

        #endregion
    }
}
