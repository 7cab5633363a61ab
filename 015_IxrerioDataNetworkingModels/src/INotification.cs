/*
 * Contract for a notification addressed to one ToXid and a list of device types, with a read-only
 * title and summary and a conversion to metadata.
 */
using System.Collections.Generic;

namespace Ixrerio.Data.NetworkingModels
{
    public interface INotification
    {
        INotificationMetadata ConvertToMetadata();
        string Id { get; set; }
        List<int> TargetDeviceTypes { get; set; }
        long ToXid { get; set; }
        string Title { get; }
        string Summary { get; }
    }
}
