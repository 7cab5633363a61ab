/*
 * Callbacks run after typed instance data codes are added, renamed from old to new, or deleted,
 * plus control of code exclusions.
 */
namespace Core.Interface.ITables
{
    public interface IInstanceDataExtensions
    {
        void OnAfterAdd(string code, InstanceDataType type);
        void OnAfterUpdate(string oldCode, string newCode, InstanceDataType type);
        void OnAfterDelete(string code, InstanceDataType type);
        void AddExclusion(string code);
        void RemoveExclusion(string code);
    }
}
