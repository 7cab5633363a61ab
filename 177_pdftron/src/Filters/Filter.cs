using System;

namespace pdftron
{
namespace Filters
{
	/// <summary>
	/// A stream of bytes that other filters read from or write to.
	/// </summary>
	public class Filter
	{
		/// <summary>
		/// A plain filter holds no native block of its own to release.
		/// </summary>
		protected void Finalize()
		{
		}
	}

	/// <summary>
	/// Reads bytes through a filter.
	/// </summary>
	public class FilterReader
	{
	}
}
}
