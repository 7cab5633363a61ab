namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Interface for implementations that need to perform operations during Process Activity table events.
    /// </summary>
    public interface IProcessActivityExtensions
    {
        void OnAfterAdd(ProcessActivityData data);
        /// <summary>
        /// The old key is passed because an update may change the activity key.
        /// </summary>
        void OnAfterUpdate(ProcessActivityData newData, ProcessActivityKey oldKey);
        void OnAfterDelete(ProcessActivityKey key);
        void AddExclusion(string activityCode);
        void RemoveExclusion(string activityCode);
    }
}
