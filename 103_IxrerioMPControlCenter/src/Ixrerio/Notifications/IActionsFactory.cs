/*
 * Builds action arrays and main actions for notification items, either from a NotificationRecord
 * or, for program updates, without one. Three of the four builders also take an onActioned
 * callback.
 */
using Core.Interface.ITables;
using System;
using Ixrerio.MP.ControlCenter.Presenter;

namespace Ixrerio.Notifications
{
    public interface IActionsFactory
    {
        NotificationAction[] MakeActions(NotificationRecord notification, Action<NotificationItem> onActioned);
        Action<NotificationItem> MakeMainAction(NotificationRecord notification, Action<NotificationItem> onActioned);
        NotificationAction[] MakeNotificationActionsForProgramUpdate(Action<NotificationItem> onActioned);
        Action<NotificationItem> MakeMainActionForProgramUpdate();
    }
}
