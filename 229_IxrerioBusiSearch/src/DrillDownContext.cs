/*
 * Carries one drill-down request: the original item, an optional success callback and an optional
 * error delegate. The constructor sets all three, and their setters are private. The success
 * callback receives the list of found items together with the original item.
 */
using System;
using System.Collections.Generic;
using Core.Sys.NoRes;
using Jalterel.Core.Project;

namespace Ixrerio.Busi.Search
{
	public class DrillDownContext
	{
		[CanBeNull]
		public Action<List<ISearchResultItem>, ISearchResultItem> Success { get; private set; }

		[CanBeNull]
		public DrillDownErrorDelegate Error { get; private set; }

		[NotNull]
		public ISearchResultItem OriginalItem { get; private set; }

		public DrillDownContext([NotNull]ISearchResultItem originalItem, [CanBeNull]Action<List<ISearchResultItem>, ISearchResultItem> success, [CanBeNull]DrillDownErrorDelegate error)
		{
			Success = success;
			Error = error;
			OriginalItem = originalItem;
		}
	}
}
