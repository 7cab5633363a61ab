/*
 * Declares per-instance data documents keyed by an InstanceDataType, and within a type optionally
 * by a string code with a description. Reads and writes come in XactDoc and raw byte-array forms,
 * with lock, existence, list and bulk delete operations at both the type level and the
 * type-plus-code level. Selection queries accept one type or a list of types, and optionally
 * includeDocs. Nearly every operation has an Async counterpart that reports through a callback;
 * required callbacks are marked NotNull and optional ones CanBeNull.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Interface.ITables
{
    public interface IInstanceData : ICoreInstanceTable
    {
        /// <summary>
        /// Type holds a single current type and Types an array of them; both are settable.
        /// </summary>
        InstanceDataType Type { get; set; }

        InstanceDataType[] Types { get; set; }

        bool Lock(InstanceDataType type, LockTypeEnum lockType, string owner, out string[] lockedBy);

        bool IsLocked(InstanceDataType type, LockTypeEnum minLockType);

        bool Unlock(InstanceDataType type);

        bool Exists(InstanceDataType type);

        /// <summary>
        /// The two type-only Get overloads differ only in the out value, an XactDoc or the raw
        /// bytes, so callers can skip document construction when they only need bytes.
        /// </summary>
        bool Get(InstanceDataType type, out XactDoc doc);

        bool Get(InstanceDataType type, out byte[] bytes);

        /// <summary>
        /// The result is never null. The codes filter may be null, and the contract leaves the
        /// meaning of a null filter to the implementation.
        /// </summary>
        [NotNull]
        List<byte[]> GetList(InstanceDataType type, [CanBeNull] ObservableCollection<string> codes);

        /// <summary>
        /// Get all raw doc instances of the specified type as an array of XactDoc objects.
        /// </summary>
        [CanBeNull]
        XactDoc[] GetAll(InstanceDataType type);

        bool Add(InstanceDataType type, XactDoc doc);

        bool Update(InstanceDataType type, XactDoc data);

        /// <summary>
        /// exists is a nullable bool placed before the key, so a caller may pass true, false or
        /// null.
        /// </summary>
        bool AddOrUpdate(bool? exists, InstanceDataType type, XactDoc doc);

        bool Delete(InstanceDataType type);

        // Sub-table-related.

        bool Lock(InstanceDataType type, string code, LockTypeEnum lockType, string owner, out string[] lockedBy);

        bool IsLocked(InstanceDataType type, string code, LockTypeEnum minLockType);

        bool Unlock(InstanceDataType type, string code);

        bool Exists(InstanceDataType type, string code);

        /// <summary>
        /// The coded Get returns the description as well, through a second out parameter, in either
        /// XactDoc or byte form.
        /// </summary>
        bool Get(InstanceDataType type, string code, out string desc, out XactDoc doc);

        bool Get(InstanceDataType type, string code, out string desc, out byte[] bytes);

        bool Add(InstanceDataType type, string code, string desc, XactDoc doc);

        bool Update(InstanceDataType type, string code, string desc, XactDoc doc);

        bool AddOrUpdate(bool? exists, InstanceDataType type, string code, string desc, XactDoc doc);

        bool Delete(InstanceDataType type, string code);

        /// <summary>
        /// Deletes several codes of one type in one call with one bool result.
        /// </summary>
        bool DeleteList(InstanceDataType type, IList<string> codes);


        // Organized for quick use by a selection UI.

        List<InstanceDataSelectionItem> GetSelectionItems(InstanceDataType type);

        List<InstanceDataSelectionItem> GetSelectionItems(List<InstanceDataType> types);

        List<InstanceDataSelectionItem> GetSelectionItems(InstanceDataType type, bool includeDocs);

        List<InstanceDataSelectionItem> GetSelectionItems(List<InstanceDataType> types, bool includeDocs);


        /// <summary>
        /// onComplete is required here. The bool mirrors the synchronous Get's return value, and
        /// the coded form adds the description string.
        /// </summary>
        void GetAsync(InstanceDataType type, [NotNull] Action<bool, byte[]> onComplete);

        void GetAsync(InstanceDataType type, string code, [NotNull] Action<bool, string, byte[]> onComplete);

        /// <summary>
        /// The codes filter may be null, as in GetList, and the byte arrays arrive as an
        /// ObservableCollection.
        /// </summary>
        void GetListAsync(InstanceDataType type, [CanBeNull] ObservableCollection<string> codes, Action<ObservableCollection<byte[]>> onComplete);

        void GetSelectionItemsAsync(InstanceDataType type, [NotNull] Action<ObservableCollection<InstanceDataSelectionItem>> onComplete);

        void GetSelectionItemsAsync(List<InstanceDataType> types, [NotNull] Action<ObservableCollection<InstanceDataSelectionItem>> onComplete);

        void GetSelectionItemsAsync(InstanceDataType type, bool includeDocs, [NotNull] Action<ObservableCollection<InstanceDataSelectionItem>> onComplete);

        void GetSelectionItemsAsync(List<InstanceDataType> types, bool includeDocs, [NotNull] Action<ObservableCollection<InstanceDataSelectionItem>> onComplete);

        /// <summary>
        /// For the writing async methods onComplete may be null, so a caller can issue the write
        /// without observing its result.
        /// </summary>
        void AddAsync(InstanceDataType type, string code, string desc, byte[] bytes, [CanBeNull] Action<bool> onComplete);

        void UpdateAsync(InstanceDataType type, string code, string desc, byte[] bytes, [CanBeNull] Action<bool> onComplete);

        /// <summary>
        /// updateItems must not be null; all listed selection items are handed over in one call
        /// with one bool result.
        /// </summary>
        void UpdateAllAsync(InstanceDataType type, [NotNull] IList<InstanceDataSelectionItem> updateItems, 
                                                   [CanBeNull] Action<bool> onComplete);

        /// <summary>
        /// The callback receives two bools, unlike the single bool of AddAsync.
        /// </summary>
        void AddIfNotCodeExistsAsync(InstanceDataType type, string code, string desc, byte[] bytes, 
                                                            [CanBeNull] Action<bool, bool> onComplete);

        void DeleteAsync(InstanceDataType type, string code, [CanBeNull] Action<bool> onComplete);

        void DeleteListAsync(InstanceDataType type, IList<string> codes, [CanBeNull] Action<bool> onComplete);

        void AddOrUpdateAsync(bool? exists, InstanceDataType type, string code, string desc, byte[] bytes, Action<bool> onComplete);

        void ExistsAsync(InstanceDataType type, string code, Action<bool> onComplete);

        /// <summary>
        /// The lock callback receives the bool result and the lockedBy owners as an
        /// ObservableCollection, in place of the synchronous out array.
        /// </summary>
        void LockAsync(InstanceDataType type, LockTypeEnum lockType, string owner, Action<bool, ObservableCollection<string>> onComplete);

        void IsLockedAsync(InstanceDataType type, LockTypeEnum minLockType, Action<bool> onComplete);

        void UnlockAsync(InstanceDataType type, Action<bool> onComplete);
    }
}
