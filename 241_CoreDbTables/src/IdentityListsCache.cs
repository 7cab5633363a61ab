/*
 * A serializable dictionary mapping string keys to ListsCache values, with a constructor for
 * standard deserialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Core.Db.Tables
{
    using System;

    [Serializable]
	public class IdentityListsCache : Dictionary<string, ListsCache>
    {
        public IdentityListsCache() : base() { }
        protected IdentityListsCache(SerializationInfo info, StreamingContext context)
        	: base(info, context) {}
    }
}
