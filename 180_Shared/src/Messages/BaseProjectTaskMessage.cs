/*
 * Adds an int task type, fixed at construction, to the project and profile codes carried by
 * BaseProjectMessage.
 */
namespace Shared.Messages
{
    public abstract class BaseProjectTaskMessage : BaseProjectMessage
    {
        protected BaseProjectTaskMessage(object sender, string projectCode, string profileCode, int taskType)
            : base(sender, projectCode, profileCode)
        {
            TaskType = taskType;
        }

        public int TaskType { get; private set; }
    }
}
