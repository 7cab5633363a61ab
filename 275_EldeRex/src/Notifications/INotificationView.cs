/*
 * Notification entry that works with ListDiffUtil diffing and equality checks, exposing received
 * date, title and an int view type.
 */
using System;
using Core.Sys;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Notifications
{
    public interface INotificationView : ListDiffUtil<INotificationView>.IListDiffUtilItem, IEquatable<INotificationView>
    {
        XWDateTime ReceivedDate { get; }
        string Title { get; }
        int ViewType { get; }
    }
}
