/*
 * Message whose string Content is the caller's text, with an optional project GUID and exception
 * that default to null and stay settable.
 */
using System;
using TinyMessenger;

namespace Shared.Messages
{
    public class ProjectErrorMessage : GenericTinyMessage<string>
    {
        public string ProjectGuid { get; set; }
        public Exception ProcessException { get; set; }

        public ProjectErrorMessage(object sender, string content, string projectGuid = null, Exception exception = null) : base(sender, content)
		{
            ProcessException = exception;
            ProjectGuid = projectGuid;
		}
    }
}
