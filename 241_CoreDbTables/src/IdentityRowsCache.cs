using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Core.Db.Tables
{
	using System;

	/// <summary>
	/// This object is used to cache the values from a Select statement that is executed for every call to the
	/// GetValue* and GetDataRow* functions that read from a database table.
	/// The purpose of caching is that the InstanceData and the GlobalData tables can find their values in a cache
	/// and do not have to execute an SQL statement for every data access.
	/// </summary>
    [Serializable]
	public class IdentityRowsCache : Dictionary<string, DataRowsCache>
	{
        /// <summary>
        /// Keyed by string, each entry holding its own DataRowsCache, so cached rows are grouped by
        /// key.
        /// </summary>
        public IdentityRowsCache() : base() { }
		/// <summary>
		/// Required by the Dictionary serialization pattern so cached rows survive serialization.
		/// </summary>
		protected IdentityRowsCache(SerializationInfo info, StreamingContext context)
			: base(info, context) {}
	}
}
