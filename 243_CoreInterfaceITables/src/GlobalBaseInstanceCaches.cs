/*
 * Hands out one BaseInstanceCache for each identity and base instance pair. Each cache is created
 * on first request and kept in a static dictionary guarded by a lock. Setting UseCache to false
 * makes each call build a new, uncached instance.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Sys.NoRes;

namespace Core.Interface.ITables
{
	public class GlobalBaseInstanceCaches
	{
		public static bool UseCache = true;

		/// <summary>
		/// Shared by all callers; lookups and additions are made while holding a lock on this
		/// dictionary.
		/// </summary>
		static readonly Dictionary<string, BaseInstanceCache> _cacheList = new Dictionary<string, BaseInstanceCache>();

		[NotNull]
		public static string GetCacheKey(string identity, int baseInstance)
		{
			// For example, "Main" and 3 give the key "main|3".
			return string.Format("{0}|{1}", identity ?? "<null>", baseInstance).ToLower();
		}

		[NotNull]
		public static BaseInstanceCache Get(string identity, int baseInstance)
		{
			if (!UseCache || _cacheList == null) 
				return new BaseInstanceCache(identity, baseInstance);

			var key = GetCacheKey(identity, baseInstance);
			// The lookup and the add happen under a single lock, so concurrent first calls get the
			// same instance.
			lock (_cacheList)
			{
				BaseInstanceCache cache;
				if (_cacheList.TryGetValue(key, out cache))
					return cache;

				cache = new BaseInstanceCache(identity, baseInstance);
				_cacheList.Add(key, cache);
				return cache;
			}
		}
	}
}
