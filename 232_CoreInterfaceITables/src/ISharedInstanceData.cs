/*
 * Declares the contract for shared per-instance data keyed by a SharedInstanceDataType. Header
 * members address one entry per type, and detail members address one entry per type and code, with
 * a description alongside. Both levels store an XactDoc or its bytes and offer lock, exists, get,
 * add, update, add-or-update and delete. The Async members return void and deliver results to
 * onComplete callbacks, some of which the annotations allow to be null.
 */
using System;
using System.Collections.Generic;

using Core.Data.Enums;
using Core.Interface.IDatabase;
using System.Collections.ObjectModel;
using Core.Sys;

namespace Core.Interface.ITables
{
    [VersionInfo("04.00.00")]
    public interface ISharedInstanceData : ICoreInstanceTable
    {
        /// <summary>
        /// Type and Types are settable state on the table object, separate from the type argument
        /// each member below takes.
        /// </summary>
        SharedInstanceDataType Type { get; set; }
        SharedInstanceDataType[] Types { get; set; }
        #region header methods
        Boolean Lock(SharedInstanceDataType type, LockTypeEnum lockType, String owner, out String[] lockedBy);
        Boolean IsLocked(SharedInstanceDataType type, LockTypeEnum minLockType);
        Boolean Unlock(SharedInstanceDataType type);
        Boolean Exists(SharedInstanceDataType type);
        Boolean Get(SharedInstanceDataType type, out XactDoc doc);
        Boolean Get(SharedInstanceDataType type, out Byte[] bytes);
        /// <summary>
        /// GetList is annotated never to return null even when codes is null, whereas GetAll may
        /// return null.
        /// </summary>
        [NotNull] List<Byte[]> GetList(
            [CanBeNull] ObservableCollection<String> codes,
            SharedInstanceDataType type);
        [CanBeNull] XactDoc[] GetAll(SharedInstanceDataType type);
        Boolean Add(SharedInstanceDataType type, XactDoc doc);
        Boolean Update(SharedInstanceDataType type, XactDoc data);
        /// <summary>
        /// AddOrUpdate takes a nullable Boolean exists ahead of the type, so it accepts three input
        /// states: true, false and null.
        /// </summary>
        Boolean AddOrUpdate(Boolean? exists, SharedInstanceDataType type, XactDoc doc);
        Boolean Delete(SharedInstanceDataType type);
        #endregion

        #region detail methods
        Boolean Lock(SharedInstanceDataType type, String code, LockTypeEnum lockType, String owner, out String[] lockedBy);
        Boolean IsLocked(SharedInstanceDataType type, String code, LockTypeEnum minLockType);
        Boolean Unlock(SharedInstanceDataType type, String code);
        Boolean Exists(SharedInstanceDataType type, String code);
        /// <summary>
        /// Detail Get returns the description and the document through separate out parameters. A
        /// sibling overload returns the description with bytes instead of an XactDoc.
        /// </summary>
        Boolean Get(SharedInstanceDataType type, String code, out String desc, out XactDoc doc);
        Boolean Get(SharedInstanceDataType type, String code, out String desc, out Byte[] bytes);
        Boolean Add(SharedInstanceDataType type, String code, String desc, XactDoc doc);
        Boolean Update(SharedInstanceDataType type, String code, String desc, XactDoc doc);
        Boolean AddOrUpdate(Boolean? exists, SharedInstanceDataType type, String code, String desc, XactDoc doc);
        Boolean Delete(SharedInstanceDataType type, String code);
        List<SharedInstanceDataSelectionItem> GetSelectionItems(SharedInstanceDataType type);
        List<SharedInstanceDataSelectionItem> GetSelectionItems(SharedInstanceDataType type, Boolean includeDocs);

        /// <summary>
        /// Async reads pass a success flag with the bytes to the callback. The detail-row overload
        /// also passes a String between them.
        /// </summary>
        void GetAsync(SharedInstanceDataType type, [NotNull] Action<Boolean, Byte[]> onComplete);
        void GetAsync(SharedInstanceDataType type, String code, [NotNull] Action<Boolean, String, Byte[]> onComplete);
        void GetSelectionItemsAsync(SharedInstanceDataType type, [NotNull] Action<ObservableCollection<SharedInstanceDataSelectionItem>> onComplete);
        void GetSelectionItemsAsync(SharedInstanceDataType type, Boolean includeDocs, [NotNull] Action<ObservableCollection<SharedInstanceDataSelectionItem>> onComplete);
        void AddAsync(SharedInstanceDataType type, String code, String desc, Byte[] bytes, [CanBeNull] Action<Boolean> onComplete);
        void UpdateAsync(SharedInstanceDataType type, String code, String desc, Byte[] bytes, [CanBeNull] Action<Boolean> onComplete);
        void UpdateAllAsync(SharedInstanceDataType type, [NotNull] IList<SharedInstanceDataSelectionItem> updateItems, [CanBeNull] Action<Boolean> onComplete);
        /// <summary>
        /// AddIfNotCodeExistsAsync reports two Booleans to its optional callback, where AddAsync
        /// reports one.
        /// </summary>
        void AddIfNotCodeExistsAsync(SharedInstanceDataType type, String code, String desc, Byte[] bytes, [CanBeNull] Action<Boolean, Boolean> onComplete);
        void DeleteAsync(SharedInstanceDataType type, String code, [CanBeNull] Action<Boolean> onComplete);
        void GetListAsync(ObservableCollection<String> docCodes, SharedInstanceDataType type, Action<ObservableCollection<Byte[]>> onComplete);
        void AddOrUpdateAsync(Boolean? exists, SharedInstanceDataType type, String code, String desc, Byte[] bytes, Action<Boolean> onComplete);
        void ExistsAsync(SharedInstanceDataType type, String code, Action<Boolean> onComplete);
        /// <summary>
        /// LockAsync, IsLockedAsync and UnlockAsync work at header level, keyed by type alone with
        /// no code. LockAsync returns lockedBy as an ObservableCollection rather than an array.
        /// </summary>
        void LockAsync(SharedInstanceDataType type, LockTypeEnum lockType, String owner, Action<Boolean, ObservableCollection<String>> onComplete);
        void IsLockedAsync(SharedInstanceDataType type, LockTypeEnum minLockType, Action<Boolean> onComplete);
        void UnlockAsync(SharedInstanceDataType type, Action<Boolean> onComplete);
        #endregion
    }
}
