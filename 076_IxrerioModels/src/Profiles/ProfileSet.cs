using System.Collections.Generic;

namespace Ixrerio.Models.Profiles
{
    /// <summary>
    /// Represents a set of profiles to be deployed at once.
    /// </summary>
    public class ProfileSet : ProfileSetMetadata
    {
        #region Properties
        /// <summary>
        /// Gets or sets the profiles included within this profile set.
        /// </summary>
        public IList<Profile> Profiles
        {
            // An IList of full Profile objects, so order is kept and the same profile may appear
            // twice.
            get;
            set;
        }
        #endregion
    }
}
