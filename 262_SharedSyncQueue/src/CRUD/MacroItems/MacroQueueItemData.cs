/*
 * Json.NET-serialised payload for macro queue items, holding a single IsUser flag.
 */
using Newtonsoft.Json;

namespace Shared.SyncQueue.CRUD.MacroItems
{
	public class MacroQueueItemData
	{
		#region publicProperties
		[JsonProperty]
		public bool IsUser { get; set; }
		#endregion
		#region properties
		#endregion    
		#region constructors
		#endregion   
		#region protectedMethods
		#endregion
	}
}
