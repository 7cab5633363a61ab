/*
 * Wraps the list of objects that a cloud sync returns.
 */
using Core.Data;
using System.Collections.Generic;

namespace Ixrerio.Data.NetworkingModels
{
    public class CloudSyncResponse
    {
        public List<CloudSyncObject> SyncObjects { get; set; }
    }
}
