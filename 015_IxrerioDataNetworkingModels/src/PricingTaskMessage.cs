/*
 * Pricing-task notification implementing IMessage. NotificationType is fixed to PricingTask by a
 * getter-only property, while the project, profile and instance identifiers are settable.
 */
using Ixrerio.Data.NetworkingModels;

namespace Ixrerio.Data.NetworkingModels
{
    public class PricingTaskMessage : IMessage
    {
        public NotificationType NotificationType => NotificationType.PricingTask;
        public string Title { get; set; }
        public string Summary { get; set; }
        public string From { get; set; }
        public string ProjectId { get; set; }
        public string ProjectName { get; set; }
        public string ProfileCode { get; set; }
        public int InstanceId { get; set; }
    }
}
