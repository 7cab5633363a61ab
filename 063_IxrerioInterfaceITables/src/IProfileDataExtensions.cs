namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Interface for implementations that need to perform operations during ProfileData2 table events.
    /// </summary>
    public interface IProfileDataExtensions
    {
        void OnAfterAdd(ProfileDataData data);
        /// <summary>
        /// The old key is passed because an update may change the data key.
        /// </summary>
        void OnAfterUpdate(ProfileDataData newData, ProfileData2Key oldKey);
        void OnAfterDelete(ProfileData2Key key);
        void AddExclusion(string code);
        void RemoveExclusion(string code);
    }
}
