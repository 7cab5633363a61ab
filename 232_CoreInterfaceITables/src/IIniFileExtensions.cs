/*
 * Callbacks run after INI records are added, updated, deleted or cleared for an instance, and
 * WatchKey tells whether a file, section and key are watched.
 */
namespace Core.Interface.ITables
{
    public interface IIniFileExtensions
    {
        void OnAfterAdd(IniFileRecordWithInstance newRec);
        void OnAfterUpdate(IniFileRecordWithInstance oldFields, IniFileRecordWithInstance newRec);
        void OnAfterDelete(IniFileRecordWithInstance oldFields);
        void OnAfterDeleteInstanceRecords(int instance);
        bool WatchKey(string file, string section, string key);
    }
}
