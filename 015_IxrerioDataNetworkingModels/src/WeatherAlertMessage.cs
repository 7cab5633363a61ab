/*
 * Weather-alert notification implementing IMessage, with NotificationType fixed to WeatherAlert
 * and a claim number and project id alongside the title, summary and sender.
 */
using Ixrerio.Data.NetworkingModels;

namespace Ixrerio.Data.NetworkingModels
{
    public class WeatherAlertMessage : IMessage
    {
        public NotificationType NotificationType => NotificationType.WeatherAlert;
        public string Title { get; set; }
        public string Summary { get; set; }
        public string From { get; set; }
        public string ClaimNumber { get; set; }
        public string ProjectId { get; set; }
    }
}
