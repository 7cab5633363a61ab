using TinyMessenger;
using Ixrerio.Interface.ITables;

namespace Shared.Messages
{
	public class AssignmentClosedMessage : BaseProjectMessage
	{
		/// <summary>
		/// The estimate key becomes the message content through the base class.
		/// </summary>
		public AssignmentClosedMessage(object sender, bool isDueToCancellation, EstimateKeyPlus estKey) : base(sender, estKey)
		{
			IsDueToCancellation = isDueToCancellation;
		}

		/// <summary>
		/// If the assignment was closed due to cancellation, this is true.
		/// </summary>
		public bool IsDueToCancellation { get; }
	}
}
