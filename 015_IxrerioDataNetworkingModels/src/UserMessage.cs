/*
 * A message whose notification type is always User, pointing at one project by instance, id and
 * name. ProjectStatus is an int here, while ProjectResponse uses the ProjectStatus type.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class UserMessage : IMessage
    {
        public NotificationType NotificationType
        {
            get { return NotificationType.User; }
        }

        public string Title { get; set; }
        public string Summary { get; set; }
        public string From { get; set; }

        public int InstanceId { get; set; }
        public string ProjectId { get; set; }
        public string ProjectName { get; set; }
        public int ProjectStatus { get; set; }
    }
}
