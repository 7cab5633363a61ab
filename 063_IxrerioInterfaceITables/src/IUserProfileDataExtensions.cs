namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Interface for implementations that need to perform operations when adding, updating, or deleting user profile data 
    /// from a user or profile database. For example checking for new updates after a data header has been added
    /// from a template database.
    /// </summary>
    public interface IUserProfileDataExtensions
    {
        /// <summary>
        /// byInstance tells the hook whether the data is kept per instance or per profile.
        /// </summary>
        void OnAfterAdd(string code, UserProfileDataType type, string profileCode, bool byInstance);
        /// <summary>
        /// oldCode comes first here, unlike the other hooks that pass the new name first.
        /// </summary>
        void OnAfterUpdate(string oldCode, string newCode, UserProfileDataType type, string profileCode, bool byInstance);
        void OnAfterDelete(string code, UserProfileDataType type, string profileCode, bool byInstance);
        void AddExclusion(string headerCode);
        void RemoveExclusion(string headerCode);
    }
}
