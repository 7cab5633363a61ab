/*
 * Lists the notification columns and declares the notification table. Rows are NotificationRecord
 * values that can be counted, listed or fetched by optional xid, instance, type, status and date
 * range. They can also be added, updated, upserted, have their status changed or be deleted by
 * NotificationKey, singly or in lists.
 */
using System.Collections.Generic;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Interface.ITables
{
    /// <summary>
    /// Members take implicit values from their order, Sent 0 and Created 1, so inserting a member
    /// ahead of either would renumber stored values.
    /// </summary>
    public enum NotificationsColumnEnum
    {
        Sent,
        // Named by 281 (Shared's NotificationModel), which no version of the enum held; added at the end, no number moved.
        Created
    }
    
    public interface INotifications : IInstanceTable
    {
        int Count(long? xid, int? instance, List<int> statuses);
        bool Add(NotificationRecord rec);
        bool Update(NotificationKey key, NotificationRecord rec);
        bool ChangeStatus(List<NotificationKey> keys, int status);
        bool Delete(List<NotificationKey> keys);
        List<int> GetDistinctTypes(long? xid, int? instance);
        List<NotificationRecord> GetRecs(bool? local, List<long> xids, List<int> instances, XWDateTime from, XWDateTime to, List<int> types, List<int> statuses, NotificationsPagedQueryParams queryParams = null);
        bool GetRecord(NotificationKey key, out NotificationRecord record);
        XWDateTime GetNewestRecordDate(bool? local, long? xid, int? instance);
        bool AddOrUpdate(bool? exists, NotificationKey key, NotificationRecord rec);
        bool Exists(NotificationKey key);
    }
}
