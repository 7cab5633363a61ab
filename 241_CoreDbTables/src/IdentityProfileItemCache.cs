/*
 * A serializable, internal dictionary that maps string keys to ProfileCacheItem values and has the
 * protected constructor needed for deserialization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Core.Db.Tables
{
    using Sys.NoRes;

    [Serializable]
    class IdentityProfileItemCache : Dictionary<string, ProfileCacheItem>
    {
        public IdentityProfileItemCache() : base() { }
        protected IdentityProfileItemCache(SerializationInfo info, StreamingContext context)
        	: base(info, context) {}
    }

}
