using System;
using System.Collections.Generic;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.Search.Interfaces;

namespace Ixrerio.Busi.Search.NexTag
{
	/// <summary>
	/// A class to wrap the original item and the
	/// delegates from the GetDrillDownItems request
	/// </summary>
	internal class DrillDownContext
	{
		/// <summary>
		/// Gets the success delegate
		/// </summary>
		[CanBeNull]
		public Action<List<SearchResultItem>, SearchResultItem> Success { get; private set; }

		/// <summary>
		/// Gets the error delegate
		/// </summary>
		[CanBeNull]
		public DrillDownErrorDelegate Error { get; private set; }

		/// <summary>
		/// Gets the original item
		/// </summary>
		[NotNull]
		public SearchResultItem OriginalItem { get; private set; }

		/// <summary>
		/// Holds the item and callbacks together so the static response handlers can reach them
		/// without instance state.
		/// </summary>
		public DrillDownContext([NotNull] SearchResultItem originalItem, [CanBeNull]Action<List<SearchResultItem>, SearchResultItem> success,
			[CanBeNull]DrillDownErrorDelegate error)
		{
			Success = success;
			Error = error;
			OriginalItem = originalItem;
		}
	}
}
