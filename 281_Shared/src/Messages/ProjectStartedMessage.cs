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
	}
}
