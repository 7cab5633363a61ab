/*
 * Holds three comparison result sets for items, each created with the holder and never reassigned.
 * Merge selection and every count go only to the combined results. The ItemResults and
 * ItemActResults sets are only handed out to internal callers.
 */
using System;
using Core.Sys;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.PLDoc;

using Type=System.Type;

namespace Ixrerio.Busi.PL {
	public class PLCompareAllItemResults {
		internal PLCompareItemResults ItemResults {
			get { return _itemResults; }
		}

		internal PLCompareItemActResults ItemActResults {
			get { return _itemActResults; }
		}

		public PLCompareItemCombinedResults ItemCombinedResults {
			get { return _itemCombinedResults; }
		}

		internal void SelectAllForMerge() {
			_itemCombinedResults.SelectAllForMerge();
		}

		public int NonMergedCount {
			get {
				return _itemCombinedResults.NonMergedCount;
			}
		}

		public int SelectedForMergeCount {
			get {
				return _itemCombinedResults.SelectedForMergeCount;
			}
		}

		/// <summary>
		/// The progress bar advances once for each combined result that is selected for merge.
		/// </summary>
		internal int ProgressBarCount {
			get { return SelectedForMergeCount; }
		}

		private PLCompareItemResults _itemResults = new PLCompareItemResults();
		private PLCompareItemActResults _itemActResults = new PLCompareItemActResults();
		private PLCompareItemCombinedResults _itemCombinedResults = new PLCompareItemCombinedResults();
	}
}
