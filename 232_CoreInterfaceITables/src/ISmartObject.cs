/*
 * Declares the contract for a per-instance smart object table keyed by a stamp string, with a
 * second Delete that takes an Int32 crc. Besides lock, exists, add, get, update and delete, it
 * offers filtered counts, send-record lookups, paged and unpaged selection queries, and
 * FinalizePending. Many filter arguments are annotated as nullable.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Interface.ITables
{
    [VersionInfo("12.00.00")]
    public interface ISmartObject : ICoreInstanceTable
    {
        #region header methods
        Boolean Lock(String stamp, LockTypeEnum lockType, String owner, out String[] lockedBy);
        Boolean IsLocked(String stamp, LockTypeEnum minLockType);
        Boolean Unlock(String stamp);
        Boolean Exists(String stamp);
        Boolean Add([NotNull] SmartObjectRecord record);
        Boolean Get(String stamp, out SmartObjectRecord record);
        Boolean Update(String stamp, [NotNull] SmartObjectRecord record);
        
        /// <summary>
        /// This Update overload adds removeOldItems and maxItemCount next to the record, and the
        /// plain overload takes neither.
        /// </summary>
        Boolean Update(String stamp, [NotNull] SmartObjectRecord record, Boolean removeOldItems, Int32 maxItemCount);

        Boolean Delete(String stamp);
        Boolean Delete(Int32 crc);
        /// <summary>
        /// Every filter of GetCounts may be null, but its out counts is annotated non-null.
        /// GetCountsAsync takes the same filters and passes a flag and the counts to its callback.
        /// </summary>
        Boolean GetCounts(
            [CanBeNull] IEnumerable<String> boxes,
            [CanBeNull] String deviceID,
            [CanBeNull] String user,
            [CanBeNull] String xnAddress,
            [CanBeNull] IEnumerable<SmartObjectTypeEnum> types,
            [CanBeNull] PropertyList propertyValuesToExclude,
            [NotNull] out BoxTypeCountList counts);

        /// <summary>
        /// GetSendRecords has an overload narrowed to one SmartObjectTypeEnum. HasSendItems gives a
        /// Boolean for the same user without returning records.
        /// </summary>
        Boolean GetSendRecords(String user, out SmartObjectRecord[] records);
        Boolean GetSendRecords(String user, SmartObjectTypeEnum type, out SmartObjectRecord[] records);
        Boolean HasSendItems(String user);
        Boolean GetRecs(
            String user,
            [CanBeNull] IEnumerable<String> boxes,
            [CanBeNull] IEnumerable<SmartObjectTypeEnum> types,
            out SmartObjectRecord[] records);
        Boolean GetSmartObjectsFor(
            String xnid,
            Int32 instance,
            out SmartObjectRecord[] records);
        Boolean FinalizePending(Boolean moveToInbox);
        [CanBeNull] List<SmartObjectSelectionItem> GetSelectionItems(
            [CanBeNull] String box,
            [CanBeNull] IEnumerable<SmartObjectTypeEnum> types);

        /// <summary>
        /// This paged overload adds a nullable SmartObjectPagedQueryParams to the six filters that
        /// GetCounts uses. All three GetSelectionItems overloads may return null.
        /// </summary>
        [CanBeNull] List<SmartObjectSelectionItem> GetSelectionItems(
            [CanBeNull] IEnumerable<String> boxes,
            [CanBeNull] String deviceID,
            [CanBeNull] String user,
            [CanBeNull] String xnAddress,
            [CanBeNull] IEnumerable<SmartObjectTypeEnum> types,
            [CanBeNull] PropertyList propertyValuesToExclude,
            [CanBeNull] SmartObjectPagedQueryParams queryParams);

        [CanBeNull] List<SmartObjectSelectionItem> GetSelectionItems(
            [CanBeNull] String box,
            [CanBeNull] String deviceID,
            Int32 instance);

        /// <summary>
        /// DeleteListAsync takes many stamps and passes an IEnumerable of stamps back to
        /// onComplete.
        /// </summary>
        void DeleteListAsync(IEnumerable<String> stamps, Action<IEnumerable<String>> onComplete);
        void GetCountsAsync(
            [CanBeNull] IEnumerable<String> boxes,
            [CanBeNull] String deviceID,
            [CanBeNull] String user,
            [CanBeNull] String xnAddress,
            [CanBeNull] IEnumerable<SmartObjectTypeEnum> types,
            [CanBeNull] PropertyList propertyValuesToExclude,
            Action<Boolean, BoxTypeCountList> onComplete);

        void GetRecsAsync(
            String user,
            [CanBeNull] IEnumerable<String> boxes,
            [CanBeNull] IEnumerable<SmartObjectTypeEnum> types,
            Action<Boolean, ObservableCollection<SmartObjectRecord>> onComplete);

        void DeleteAsync(String stamp, Action<Boolean> onComplete);
        #endregion
    }
}
