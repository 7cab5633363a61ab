/*
 * Declares access to ini-style settings stored as records keyed by file, section and key strings
 * with string values, plus lookups of an XactNet item and address. Single-key reads, counts,
 * add-or-update and delete each have an Async form that reports through a callback. The list-based
 * queries take lists of instances, files, sections and keys and return records tagged with their
 * instance.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Interface.ITables
{
    public interface IIniFile : ISharedInstanceTable
    {
        XactNetItem GetXactNetItem();

        /// <summary>
        /// Returns the address string and reports through the out isTemporary flag whether that
        /// address is temporary.
        /// </summary>
        string GetXactNetAddress(out bool isTemporary);

        /// <summary>
        /// Besides the file, section and key, the count takes an atMost limit.
        /// </summary>
        int Count(string file, string section, string key, int atMost);

        bool Get(string file, string section, string key, out string value);

        IniFileRecord[] GetRecords(string file, string section, string key);

        /// <summary>
        /// The list-based overload is marked CanBeNull, so callers must check for null. The
        /// single-key GetRecords overload returns an array with no nullability mark.
        /// </summary>
        [CanBeNull]
        List<IniFileRecordWithInstance> GetRecords(List<int> instances,
                                                   List<string> files,
                                                   List<string> sections,
                                                   List<string> keys);

        /// <summary>
        /// All four filters may be null and the result is never null.
        /// GetDistinctInstancesSearchValue, by contrast, requires all four arguments to be
        /// non-null.
        /// </summary>
        [NotNull]
        int[] GetDistinctInstances([CanBeNull] string file, [CanBeNull] string section, [CanBeNull] string key, [CanBeNull] string value);

        int[] GetDistinctInstancesSearchValue([NotNull] string file, [NotNull] string section, [NotNull] string key, [NotNull] string value);

        /// <summary>
        /// exists is nullable; the second overload takes a whole IniFileRecord in place of the four
        /// separate strings.
        /// </summary>
        bool AddOrUpdate(bool? exists, string file, string section, string key, string value);

        bool AddOrUpdate(bool? exists, IniFileRecord record);

        bool Delete(string file, string section, string key);

        bool ConvertIPs();


        void CountAsync(string file, string section, string key, int atMost, Action<int> onComplete);

        void GetAsync(string file, string section, string key, Action<bool, string> onComplete);

        void GetRecordsAsync(string file, string section, string key, Action<IniFileRecord[]> onComplete);

        [CanBeNull]
        void GetRecordsAsync(List<int> instances,
                             List<string> files,
                             List<string> sections,
                             List<string> keys,
                             Action<List<IniFileRecordWithInstance>> onComplete);

        void AddOrUpdateAsync(bool? exists, string file, string section, string key, string value, Action<bool> onComplete);

        void AddOrUpdateAsync(bool? exists, IniFileRecord record, Action<bool> onComplete);

        void DeleteAsync(string file, string section, string key, Action<bool> onComplete);

        void ConvertIPsAsync(Action<bool> onComplete);

        void GetXactNetItemAsync(Action<XactNetItem> onComplete);

        /// <summary>
        /// Takes an ICoreTables that must not be null and reports a bool and a string to the
        /// callback.
        /// </summary>
        void GetXactNetEnvironmentAsync([NotNull] ICoreTables coreTables, Action<bool, string> onComplete);
    }
}
