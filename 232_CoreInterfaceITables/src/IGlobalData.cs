/*
 * Declares access to global data documents keyed by a GlobalDataType, and within a type optionally
 * by a string code with a description. Most operations exist twice, once on the type alone and
 * once on type plus code: lock, lock check, unlock, existence, get, add, add-if-absent, update,
 * add-or-update and delete. Synchronous calls work on XactDoc objects and report success as a
 * bool. The async calls that carry documents exchange raw byte arrays through callbacks.
 */
using System;
using System.Collections.Generic;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Interface.ITables
{
    public interface IGlobalData : IDalmeNixInstanceTable
    {
        /// <summary>
        /// Type holds a single current type and Types an array of them; both are settable.
        /// </summary>
        GlobalDataType Type { get; set; }

        GlobalDataType[] Types { get; set; }

        /// <summary>
        /// Takes a requested LockTypeEnum and an owner string, returns a bool and fills the out
        /// lockedBy array. IsLocked tests against a minimum lock type instead.
        /// </summary>
        bool Lock(GlobalDataType type, LockTypeEnum lockType, string owner, out string[] lockedBy);

        bool IsLocked(GlobalDataType type, LockTypeEnum minLockType);

        bool Unlock(GlobalDataType type);

        bool Exists(GlobalDataType type);

        bool Get(GlobalDataType type, out XactDoc doc);

        /// <summary>
        /// Get all global data docs.
        /// </summary>
        XactDoc[] GetAll(GlobalDataType type);

        bool Add(GlobalDataType type, XactDoc doc);

        bool AddIfNotExists(GlobalDataType type, XactDoc doc);

        bool Update(GlobalDataType type, XactDoc data);

        /// <summary>
        /// exists is a nullable bool placed before the key, so a caller may pass true, false or
        /// null.
        /// </summary>
        bool AddOrUpdate(bool? exists, GlobalDataType type, XactDoc doc);

        bool Delete(GlobalDataType type);

        // Sub-table-related.

        bool Lock(GlobalDataType type, string code, LockTypeEnum lockType, string owner, out string[] lockedBy);

        bool IsLocked(GlobalDataType type, string code, LockTypeEnum minLockType);

        bool Unlock(GlobalDataType type, string code);

        bool Exists(GlobalDataType type, string code);

        /// <summary>
        /// The coded Get returns the entry's description through a second out parameter as well as
        /// the document.
        /// </summary>
        bool Get(GlobalDataType type, string code, out string desc, out XactDoc doc);

        bool Add(GlobalDataType type, string code, string desc, XactDoc doc);

        bool AddIfNotExists(GlobalDataType type, string code, string desc, XactDoc doc);

        bool Update(GlobalDataType type, string code, string desc, XactDoc doc);

        bool AddOrUpdate(bool? exists, GlobalDataType type, string code, string desc, XactDoc doc);

        bool Delete(GlobalDataType type, string code);

        // Organized for quick use by a selection UI.
        List<GlobalDataSelectionItem> GetSelectionItems(GlobalDataType type);

        /// <summary>
        /// The type-only callback receives just the bytes. The coded callback receives a bool, a
        /// description string and the bytes, matching the result and out values of the synchronous
        /// coded Get.
        /// </summary>
        void GetAsync(GlobalDataType type, Action<byte[]> onComplete);

        void GetAsync(GlobalDataType type, string code, Action<bool, string, byte[]> onComplete);

        void GetSelectionItemsAsync(GlobalDataType type,
                                    Action<System.Collections.ObjectModel.ObservableCollection<GlobalDataSelectionItem>>
                                        OnComplete);

        void AddOrUpdateAsync(bool? exists, GlobalDataType type, string code, string desc, byte[] bytes, Action<bool> OnComplete);

        /// <summary>
        /// Takes a list of codes, so several coded entries of one type are deleted in a single call
        /// with a single bool result.
        /// </summary>
        void DeleteAsync(GlobalDataType type, IList<string> codesToDelete, Action<bool> OnComplete);

        void GetAllAsync(GlobalDataType type, Action<IList<byte[]>> OnComplete);
    }
}
