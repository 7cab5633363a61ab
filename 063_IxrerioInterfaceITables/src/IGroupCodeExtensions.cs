namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Interface for implementations that need to perform operations during Group Code table events.
    /// </summary>
    public interface IGroupCodeExtensions
    {
        void OnAfterAdd(GroupCodeKey key);
        void OnAfterUpdate(GroupCodeKey key, GroupCodeData data);
        void OnAfterDelete(GroupCodeKey key);
        /// <summary>
        /// Adds a group code name to the exclusion set used by these hooks.
        /// </summary>
        void AddExclusion(string groupCodeName);
        void RemoveExclusion(string groupCodeName);
    }
}
