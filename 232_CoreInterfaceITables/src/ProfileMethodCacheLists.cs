/*
 * Three lookup tables over the same profile entries, keyed by lowercased code, name and folder; a
 * null table means the set has not been built yet.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Core.Interface.ITables
{
	[DataContract]
	public class ProfileMethodCacheLists
	{
		[DataMember]
		public Dictionary<string, ProfileMethodCacheItem> ByCode { get; set; }
		[DataMember]
		public Dictionary<string, ProfileMethodCacheItem> ByName { get; set; }
		[DataMember]
		public Dictionary<string, ProfileMethodCacheItem> ByFolder { get; set; }
	}
}
