/*
 * Message whose string Content is a project GUID, read back through ProjectGuid.
 */
using TinyMessenger;

namespace Shared.Messages
{
	public class ProjectEndedMessage : GenericTinyMessage<string>
	{
        public string ProjectGuid { get { return this.Content; } }

        public ProjectEndedMessage(object sender, string projectGuid) : base(sender, projectGuid)
		{
		}
	}
}
