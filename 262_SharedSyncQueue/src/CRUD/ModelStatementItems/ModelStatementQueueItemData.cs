/*
 * Json.NET-serialised payload for model statement queue items. The factory deserialises it from
 * queued JSON, and both the factory and the item base class fill ProfileCode when it is missing.
 */
using Newtonsoft.Json;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using Shared.IoC;
using Shared.SyncQueue.Interfaces.Shared;


namespace Shared.SyncQueue.CRUD.ModelStatementItems
{
	public class ModelStatementQueueItemData
	{
		#region publicProperties
		[JsonProperty]
		public string ProfileCode {get;set;}
		#endregion
	}
}
