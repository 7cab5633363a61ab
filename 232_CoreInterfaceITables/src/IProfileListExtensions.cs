/*
 * Callbacks run after a profile's typed list codes are added, updated or deleted, plus control of
 * exclusions.
 */
namespace Core.Interface.ITables
{
    public interface IProfileListExtensions
    {
        void OnAfterAdd(string listCode, string profileCode, ProfileListType type);
        /// <summary>
        /// Takes newCode before oldCode, the reverse of the other extension interfaces here.
        /// </summary>
        void OnAfterUpdate(string newCode, string oldCode, string profileCode, ProfileListType type);
        void OnAfterDelete(string listCode, string profileCode, ProfileListType type);
        void AddExclusion(string listCode);
        void RemoveExclusion(string listCode);
    }
}
