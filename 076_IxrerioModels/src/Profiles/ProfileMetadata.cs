namespace Ixrerio.Models.Profiles
{
    /// <summary>
    /// Exposes the basic properties of a profile.
    /// </summary>
    public class ProfileMetadata
    {
        #region Properties
        /// <summary>
        /// Gets or sets the unique identifier for a profile.
        /// </summary>
        public string Id
        {
            // Profile derives from this type. ProjectMetadata refers only to this lighter form,
            // without the features.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the profile.
        /// </summary>
        public string Name
        {
            get;
            set;
        }
        #endregion
    }
}
