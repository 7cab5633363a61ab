namespace Ixrerio.Models.Profiles
{
    /// <summary>
    /// Exposes the basic properties of a profile set.
    /// </summary>
    public class ProfileSetMetadata
    {
        #region Properties
        /// <summary>
        /// Gets or sets the unique identifier of the profile set.
        /// </summary>
        public string Id
        {
            // ProfileSet derives from this type. A set's Id is separate from the Ids of the
            // profiles it holds.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the profile set.
        /// </summary>
        public string Name
        {
            get;
            set;
        }
        #endregion
    }
}
