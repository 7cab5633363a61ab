namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Interface for implementations that need to perform operations during Process table events.
    /// </summary>
    public interface IProcessExtensions
    {
        void OnAfterAdd(ProcessData data);
        /// <summary>
        /// The old key is passed because an update may change the process key.
        /// </summary>
        void OnAfterUpdate(ProcessData newData, ProcessKey oldKey);
        void OnAfterDelete(ProcessKey key);
        void AddExclusion(string processCode);
        void RemoveExclusion(string processCode);
    }
}
