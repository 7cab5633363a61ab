using System;
using JetBrains.Annotations;
namespace Core.Sys
{
	/// <summary>
	/// Exception to throw when data is not cached, but you want to handle it.
	/// </summary>
	public class DataNotCachedException : Exception
	{
		/// <summary>
		/// Names which cache was missing so the handler can decide how to respond.
		/// </summary>
		[NotNull]
		public string CacheType { get; private set; }

		public DataNotCachedException ([NotNull] string message, [NotNull] string cacheType)
			: base(message)
		{
			CacheType = cacheType;
		}
	}
}
