/*
 * Serialized payload for instance-data tasks, holding only the data type.
 */
using System;

using Newtonsoft.Json;

using Core.Interface.ITables;


namespace Shared.SyncQueue
{
    public class InstanceDataQueueItemData
    {
        #region properties

		[JsonProperty]
		public InstanceDataType Type { get; set; }
        #endregion
    }
}
