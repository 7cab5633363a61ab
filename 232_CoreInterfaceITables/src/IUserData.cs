/*
 * Declares the contract for per-user data of a given UserDataType, keyed at header level by user
 * and type and at detail level by user, type and code, where detail rows also carry a description.
 * Both levels store an XactDoc and offer lock, exists, get, add, update, add-or-update and delete.
 * The async members use bytes or UserDataObject values instead and report to callbacks. It also
 * merges IUserTable, ITypeTable and IUserCode.
 */
using System;
using System.Collections.Generic;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Interface.ITables
{
    [VersionInfo("12.00.00")]
    public interface IUserData : ICoreInstanceTable, IUserTable, ITypeTable, IUserCode
    {
        /// <summary>
        /// Type and Types are settable state on the table object, apart from the type argument each
        /// member takes.
        /// </summary>
        UserDataType Type { get; set; }
        UserDataType[] Types { get; set; }

        #region header methods
        Boolean Lock(String user, UserDataType type, LockTypeEnum lockType, String owner, out String[] lockedBy);
        Boolean IsLocked(String user, UserDataType type, LockTypeEnum minLockType);
        Boolean Unlock(String user, UserDataType type);
        Boolean Exists(String user, UserDataType type);
        Boolean Get(String user, UserDataType type, out XactDoc doc);
        Boolean Add(String user, UserDataType type, XactDoc doc);
        Boolean Update(String user, UserDataType type, XactDoc doc);
        Boolean AddOrUpdate(Boolean? exists, String user, UserDataType type, XactDoc doc);
        Boolean Delete(String user, UserDataType type);
        #endregion

        #region detail methods
        Boolean Lock(String user, UserDataType type, String code, LockTypeEnum lockType, String owner, out String[] lockedBy);
        Boolean IsLocked(String user, UserDataType type, String code, LockTypeEnum minLockType);
        Boolean Unlock(String user, UserDataType type, String code);
        Boolean Exists(String user, UserDataType type, String code);
        Boolean Get(String user, UserDataType type, String code, out String desc, out XactDoc doc);
        /// <summary>
        /// GetMultiple fetches several codes of one user and type in a single call, returning
        /// UserDataObject items rather than out parameters.
        /// </summary>
        List<UserDataObject> GetMultiple(String user, UserDataType type, List<String> codes);
        Boolean Add(String user, UserDataType type, String code, String desc, XactDoc doc);
        Boolean Update(String user, UserDataType type, String code, String desc, XactDoc doc);
        Boolean AddOrUpdate(Boolean? exists, String user, UserDataType type, String code, String desc, XactDoc doc);
        Boolean Delete(String user, UserDataType type, String code);
        /// <summary>
        /// The annotations let user be null and let the result be null.
        /// GetSelectionItemsAllInstances also accepts a null code.
        /// </summary>
        [CanBeNull] List<UserDataSelectionItem> GetSelectionItems([CanBeNull] String user, List<UserDataType> types);
        [CanBeNull] List<UserDataSelectionItem> GetSelectionItemsAllInstances(UserDataType type, [CanBeNull] String code);
        /// <summary>
        /// ClearOldSessionData returns void, so it gives the caller no Boolean to check.
        /// </summary>
        void ClearOldSessionData();
        void GetAsync(String user, UserDataType type, [NotNull] Action<Boolean, Byte[]> onComplete);
        void GetAsync(String user, UserDataType type, String code, Action<UserDataObject> onComplete);
        void GetMultipleAsync(String user, UserDataType type, List<String> codes, Action<List<UserDataObject>> onComplete);
        /// <summary>
        /// The two AddOrUpdateAsync overloads mirror the header and detail levels: the one without
        /// code and desc addresses a header entry.
        /// </summary>
        void AddOrUpdateAsync(Boolean? exists, String user, UserDataType type, String code, String desc, Byte[] bytes, Action<Boolean> onComplete);
        void AddOrUpdateAsync(Boolean? exists, String user, UserDataType type, Byte[] bytes, Action<Boolean> onComplete);
        void ExistsAsync(String user, UserDataType type, String code, Action<Boolean> onComplete);
        void GetSelectionItemsAsync(String user, List<UserDataType> types, Action<List<UserDataSelectionItem>> OnComplete);
        void LockAsync(String user, UserDataType type, String code, LockTypeEnum lockType, String owner, Action<Boolean, String[]> onLockComplete);
        void UnlockAsync(String user, UserDataType type, String code, Action<Boolean> onUnlockComplete);
        void DeleteAsync(String user, UserDataType type, String code, Action<Boolean> onDeleteComplete);
        #endregion
    }
}
