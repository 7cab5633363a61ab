/*
 * A message whose notification type is always Fendanex, carrying a title, summary and sender, plus
 * a Url through IUrl.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class FendanexMessage : IMessage, IUrl
    {
        public NotificationType NotificationType
        {
            get { return NotificationType.Fendanex; }
        }

        public string Title { get; set; }
        public string Summary { get; set; }
        public string From { get; set; }
        public string Url { get; set; }
    }
}
