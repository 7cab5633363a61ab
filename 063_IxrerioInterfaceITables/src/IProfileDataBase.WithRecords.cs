using Core.Interface.ITables;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Interface.ITables
{
    public interface IProfileDataBase<T, K, I, R>
    {
        #region Properties

        T Type { get; set; }
        T[] Types { get; set; }

        #endregion

        #region Methods

        #region No Async

        #region Code, Desc, Document

        /// <summary>
        /// Lock reports the holders through lockedBy, and maxLockTimeOverride is null when the
        /// caller omits it.
        /// </summary>
        bool Lock(T type, string code, LockTypeEnum lockType, string owner, out string[] lockedBy, TimeSpan? maxLockTimeOverride = null);
        bool IsLocked(T type, string code, LockTypeEnum minLockType); //lockType here is the min lock type
        bool Unlock(T type, string code);
        bool Exists(T type, string code);
        bool Get(T type, string code, out string desc, out byte[] bytes);
        bool Get(T type, string code, out string desc, out Core.Sys.XactDocs.XactDoc doc);
        bool GetList(IEnumerable<K> keys, out List<byte[]> byteArrays);
        bool Add(T type, string code, string desc, byte[] bytes);
        bool Add(T type, string code, string desc, Core.Sys.XactDocs.XactDoc doc);
        /// <summary>
        /// Update takes separate old and new codes alongside the new description and body.
        /// </summary>
        bool Update(T type, string oldCode, string newCode, string desc, byte[] bytes);
        bool Update(T type, string oldCode, string newCode, string desc, Core.Sys.XactDocs.XactDoc doc);
        bool AddOrUpdate(bool? exists, T type, string code, string desc, byte[] bytes);
        bool AddOrUpdate(bool? exists, T type, string code, string desc, Core.Sys.XactDocs.XactDoc doc);
        bool Delete(T type, string code);
        /// <summary>
        /// DeleteList returns, through deleted, a list of K alongside its bool result.
        /// </summary>
        bool DeleteList(IEnumerable<K> keys, out List<K> deleted);

        #endregion

        #region SelectionItems and Keys

        List<I> GetSelectionItems(T type);
        List<I> GetSelectionItems(IEnumerable<K> keys);

        #endregion

        #region Document Only

        /// <summary>
        /// These members take only the type, with no code or description.
        /// </summary>
        bool Lock(T type, LockTypeEnum lockType, string owner, out string[] lockedBy, TimeSpan? maxLockTimeOverride = null);
        bool IsLocked(T type, LockTypeEnum minLockType);
        bool Unlock(T type);
        bool Exists(T type);
        bool Get(T type, out byte[] bytes);
        bool Get(T type, out Core.Sys.XactDocs.XactDoc doc);
        /// <summary>
        /// GetRecs is the only synchronous read that returns entries as records of type R.
        /// </summary>
        bool GetRecs(T type, out List<R> recs);
        List<K> GetKeysLike(T type);
        bool Add(T type, byte[] bytes);
        bool Add(T type, Core.Sys.XactDocs.XactDoc doc);
        bool Update(T type, byte[] bytes);
        bool Update(T type, Core.Sys.XactDocs.XactDoc doc);
        bool AddOrUpdate(bool? exists, T type, byte[] bytes);
        bool AddOrUpdate(bool? exists, T type, Core.Sys.XactDocs.XactDoc doc);
        bool Delete(T type);
        /// <summary>
        /// Among the deletes, only this one's name refers to all profiles.
        /// </summary>
        bool DeleteForAllProfiles(T type);

        #endregion

        #endregion

        #region Async

        void LockAsync(T type, string code, LockTypeEnum lockType, string owner, Action<bool, string[]> onComplete, TimeSpan? maxLockTimeOverride = null);
        void UnlockAsync(T type, string code, Action<bool> onComplete);
        void DeleteAsync(T type, string code, Action<bool> onComplete);
        /// <summary>
        /// Here the code parameter is named projectCode. Both AddOrUpdateAsync overloads and
        /// UpdateAsync take only byte arrays, not XactDoc.
        /// </summary>
        void AddOrUpdateAsync(bool? exists, T type, string projectCode, string desc, byte[] bytes, Action<bool> onComplete);
        void AddOrUpdateAsync(bool? exists, T type, byte[] bytes, Action<bool> onComplete);
        void UpdateAsync(T type, string oldCode, string newCode, string newDesc, byte[] docBytes, Action<bool> onComplete);
        void LockAsync(T type, LockTypeEnum lockType, string owner, Action<bool, string[]> onComplete, TimeSpan? maxLockTimeOverride = null);

        #region SelectionItems and Keys

        /// <summary>
        /// The async selection reads deliver an ObservableCollection&lt;I&gt;, rather than the
        /// List&lt;I&gt; that GetSelectionItems returns.
        /// </summary>
        void GetSelectionItemsAsync(T type, Action<ObservableCollection<I>> onComplete);
        void GetSelectionItemsAsync(IEnumerable<K> keys, Action<ObservableCollection<I>> onComplete);

        #endregion

        #region By Code

        void GetAsync(T type, Action<byte[]> onComplete);

        #endregion

        #region Document

        /// <summary>
        /// GetByCodeAsync's callback gets a bool, a string and the bytes, matching the result, desc
        /// and bytes of the synchronous Get by code. GetDocumentByCodeAsync delivers only the
        /// bytes.
        /// </summary>
        void GetByCodeAsync(T type, string code, Action<bool, string, byte[]> onComplete);
        void GetDocumentByCodeAsync(T type, string code, Action<byte[]> onComplete);
        void ExistsAsync(T type, string code, Action<bool> onComplete);
        void GetRecsAsync(T type, Action<bool, List<R>> onComplete);
        void GetListAsync(IEnumerable<K> keys, Action<bool, List<byte[]>> onComplete);
        void DeleteListAsync(IEnumerable<K> keys, Action<bool, List<K>> onComplete);

        #endregion

        #endregion

        #endregion
    }
}
