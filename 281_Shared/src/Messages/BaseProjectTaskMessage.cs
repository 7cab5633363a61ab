using Ixrerio.Interface.ITables;

namespace Shared.Messages
{
	public abstract class BaseProjectTaskMessage : BaseProjectMessage
	{
		/// <summary>
		/// Subclasses pass a distinct task type so a subscriber to this base type can tell them
		/// apart.
		/// </summary>
		protected BaseProjectTaskMessage(object sender, EstimateKeyPlus estKey, int taskType)
			: base(sender, estKey)
		{
			TaskType = taskType;
		}

		/// <summary>
		/// A unique value for this type of assignment message. Used to filter
		/// messages on less-specific message filters.
		/// </summary>
		public int TaskType { get; private set; }
	}
}
