/*
 * A serializable dictionary that maps string keys to DataRowCollection results, used as the inner
 * level of IdentityRowsCache.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Data;

namespace Core.Db.Tables
{
    [Serializable]
    public class DataRowsCache : Dictionary<string, DataRowCollection>
    {
        public DataRowsCache() : base() { }
        protected DataRowsCache(SerializationInfo info, StreamingContext context)
        	: base(info, context) {}
    }
}
