/*
 * Wraps a notification record together with its body deserialized as a project message. Create
 * succeeds only for Sketch-type records whose body's $type names ProjectMessage and deserializes
 * without error; every other case returns a failed result.
 */
using Core.Interface.ITables;
using Core.Sys;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Notifications
{
    public class ProjectNotification : NotificationRecord
    {
        public ProjectMessage ProjectMessage { get; }

        private ProjectNotification(NotificationRecord notification, ProjectMessage projectMessage) : base(notification)
        {
            ProjectMessage = projectMessage;
        }

        public static Result<ProjectNotification> Create(NotificationRecord notification)
        {
            if ((int)NotificationType.Sketch == notification.Type)
            {
                JToken typeToken = JObject.Parse(notification.Body)["$type"];
                // A missing $type token counts as a mismatch; the check is a substring match.
                if (!(typeToken?.Value<string>().Contains("ProjectMessage") ?? false))
                {
                    return Result<ProjectNotification>.Fail();
                }

                // Deserialization errors are swallowed and end in the failed result below.
                try
                {
                    return new ProjectNotification(notification, JsonConvert.DeserializeObject<ProjectMessage>(notification.Body)).ToResult();
                }
                catch
                {
                }
            }
            return Result<ProjectNotification>.Fail();
        }
    }
}
