/*
 * Holds the location and the payment-tracker flag for a complete-project queue task; the
 * one-argument constructor sets only GeoCoordinate.
 */
using VALDANOR.Forms.Busi.FormActions;
using Newtonsoft.Json;
using Shared.SyncQueue.Shared.Serializer;
using Ixrerio.Data.NetworkingModels;

namespace Shared.SyncQueue.Estimate.QueueTasks.Payloads
{
    public class CompleteProjectQueueTaskPayload
    {
        public GeoCoordinate GeoCoordinate { get; set; }
        public bool InitiatedFromPaymentTracker { get; set; }

        public CompleteProjectQueueTaskPayload() { }

        public CompleteProjectQueueTaskPayload(GeoCoordinate geoCoordinate)
        {
            GeoCoordinate = geoCoordinate;
        }
    }
}
