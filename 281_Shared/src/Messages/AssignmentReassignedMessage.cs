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

		// As 180's message named them (the desktop's LocalProjectsPresenter reads them): the project and instance it
		// moves to.
		public string ProjectGUID => Content?.ProjectID;
		public int Instance => Content.Instance;
	}
}
