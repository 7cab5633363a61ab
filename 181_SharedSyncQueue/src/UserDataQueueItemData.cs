using Core.Interface.ITables;
using Newtonsoft.Json;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.Shared;
using Xm8Operations;

namespace Shared.SyncQueue
{
	/// <summary>
	/// Serialized payload stored with user data queue items. It is restored by
	/// UserDataQueueItemFactory.Make.
	/// </summary>
	public class UserDataQueueItemData
	{
		/// <summary>
		/// UserDataType to apply to the underlying <see cref="IXm8UserDataTableOperations"/>.
		/// </summary>
		[JsonProperty]
		public UserDataType Type { get; set; }
	}
}
