using TinyMessenger;
using Ixrerio.Interface.ITables;

namespace Shared.Messages
{
	public class ProjectStartedMessage : BaseProjectMessage
	{
		/// <summary>
		/// Carries only the sender and the estimate key of the started project.
		/// </summary>
		public ProjectStartedMessage(object sender, EstimateKeyPlus estKey)
			: base(sender, estKey)
		{
		}

		// As 180's message named it (the desktop's LocalProjectsPresenter reads it).
		public string ProjectGuid => Content?.ProjectID;
	}
}
