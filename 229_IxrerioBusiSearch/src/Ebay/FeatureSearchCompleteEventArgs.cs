using System;
using System.Collections.Generic;
using Core.Data;
using Core.Data.Search;

namespace Ixrerio.Busi.Search.Ebay
{
	/// <summary>
	/// Raised by XactContentsFeatureSearcher when a feature search has its result: the result, the options
	/// searched with, whether the search was shown by the interface, and the item types and hierarchy found
	/// (empty lists when there are none).
	/// </summary>
	public class FeatureSearchCompleteEventArgs : EventArgs
	{
		public FeatureSearchCompleteEventArgs(MILSearchResult result, SearchOptions options, bool isShownByUI, List<ItemTypeViewModel> topTypes, List<MILHierarchyRecAdapter> hierarchy)
		{
			Result = result;
			Options = options;
			IsShownByUI = isShownByUI;
			TopTypes = topTypes;
			Hierarchy = hierarchy;
		}

		public MILSearchResult Result { get; }
		public SearchOptions Options { get; }
		public bool IsShownByUI { get; }
		public List<ItemTypeViewModel> TopTypes { get; }
		public List<MILHierarchyRecAdapter> Hierarchy { get; }
	}
}
