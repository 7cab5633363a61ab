/*
 * A message whose notification type is always ProgramUpdate. It adds Version and Url to the common
 * fields, but it does not implement IUrl.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class ProgramUpdateMessage : IMessage
    {
        public NotificationType NotificationType
        {
            get { return NotificationType.ProgramUpdate; }
        }

        public string Title { get; set; }
        public string Summary { get; set; }
        public string From { get; set; }
        public string Version { get; set; }
        public string Url { get; set; }
    }
}
