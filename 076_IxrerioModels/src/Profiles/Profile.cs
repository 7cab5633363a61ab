using System.Collections.Generic;

namespace Ixrerio.Models.Profiles
{
    /// <summary>
    /// Represents the state and settings of a Jalterel profile.
    /// </summary>
    public class Profile : ProfileMetadata
    {
        #region Properties
        /// <summary>
        /// Gets or sets a set of features associated with this profile.
        /// </summary>
        public ISet<ProfileFeature> Features
        {
            // An ISet, so a feature appears at most once. The interface does not keep the order in
            // which features were added.
            get;
            set;
        }
        #endregion
    }
}
