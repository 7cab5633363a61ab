using TinyMessenger;
using Ixrerio.Interface.ITables;

namespace Shared.Messages
{
	/// <summary>
	/// Carries only the sender and the estimate key of the reassigned project.
	/// </summary>
	public class AssignmentReassignedMessage : BaseProjectMessage
	{
		public AssignmentReassignedMessage(object sender, EstimateKeyPlus estKey) : base(sender, estKey)
		{
		}
	}
}
