/*
 * Message whose string Content is a project GUID, exposed again through ProjectGuid.
 */
using TinyMessenger;

namespace Shared.Messages
{
	public class ProjectStartedMessage : GenericTinyMessage<string>
	{
        public string ProjectGuid { get { return this.Content; } }

        public ProjectStartedMessage(object sender, string projectGuid) : base(sender, projectGuid)
		{
		}
	}
}
