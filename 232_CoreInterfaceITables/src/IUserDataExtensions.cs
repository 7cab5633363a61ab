/*
 * Callbacks run after typed user data codes are added, changed from old to new, or deleted, plus
 * control of code exclusions.
 */
namespace Core.Interface.ITables
{
    public interface IUserDataExtensions
    {
        void OnAfterAdd(string code, UserDataType type);
        void OnAfterUpdate(string oldCode, string newCode, UserDataType type);
        void OnAfterDelete(string code, UserDataType type);
        void AddExclusion(string code);
        void RemoveExclusion(string code);
    }
}
