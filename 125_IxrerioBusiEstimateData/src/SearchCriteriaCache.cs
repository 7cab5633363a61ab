/*
 * Keeps the search drop-down item lists for one estimate and writes a toggled item's choice back
 * to that estimate's UI document. The constructor binds the EstData and creates three empty
 * collections. UpdateUIDoc sets the include flag for the item's search type on ED.UI. It then adds
 * or removes that type in the UI document's selected-type list so the two agree.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.EstimateData {
	public class SearchCriteriaCache {
		/// <summary>
		/// ed is required because UpdateUIDoc reads ED.UI, so a null value throws
		/// ArgumentNullException.
		/// </summary>
		public SearchCriteriaCache([NotNull] EstData ed) {
			if (ed == null)
				throw new ArgumentNullException("ed", "EstData cannot be null.");

			ED = ed;
			DropDownItems = new ObservableCollection<SearchDropDownItem>();
			XCDropDownItems = new ObservableCollection<SearchDropDownItem>();
			SketchDropDownItems = new ObservableCollection<SearchDropDownItem>();
		}

		[NotNull]
		public EstData ED { get; private set; }

		[NotNull]
		public ObservableCollection<SearchDropDownItem> DropDownItems { get; private set; }
		[NotNull]
		public ObservableCollection<SearchDropDownItem> XCDropDownItems { get; private set; }
		[NotNull]
		public ObservableCollection<SearchDropDownItem> SketchDropDownItems { get; private set; }

		public void UpdateUIDoc([NotNull]SearchDropDownItem item) {
			if (item == null) return;

			EstimateUIDoc estUIDoc = ED.UI;
			if (estUIDoc == null) return;

			var searchType = item.SearchType;
			// Selected is nullable: null counts as included, so only an explicit false turns a
			// search type off.
			var balance = item.Selected == null || item.Selected == true;

			switch (searchType) {
				case SearchType.TamLabCmp:
					estUIDoc.SearchesIncludeTAMLab = balance;
					break;
				case SearchType.TamEquCmp:
					estUIDoc.SearchesIncludeTAMEqu = balance;
					break;
				case SearchType.TamMatCmp:
					estUIDoc.SearchesIncludeTAMMat = balance;
					break;
				case SearchType.TamItem:
					estUIDoc.SearchesIncludeTAMItems = balance;
					break;
				// XactGuidance, XForProcedure and RealNexus set no flag here, but they are still
				// added to or removed from the selected-type list below.
				case SearchType.XactGuidance:
					break;
				case SearchType.XactContents:
					estUIDoc.SearchesIncludeXactContentsItems = balance;
					break;
				case SearchType.XForProcedure:
					break;
				case SearchType.Ebay:
					estUIDoc.SearchesIncludeEbay = balance;
					break;
				case SearchType.Amazon:
					estUIDoc.SearchesIncludeAmazon = balance;
					break;
				case SearchType.NexTag:
					estUIDoc.SearchesIncludeNexTag = balance;
					break;
				case SearchType.RealNexus:
					break;
				case SearchType.PriceListItems:
					estUIDoc.SearchesIncludePriceList = balance;
					break;
			}

			List<int> activeSearchTypes = null;
			var searchTypes = estUIDoc.GetSelectedSearchTypes();

			// The array is copied into a list so it can be changed, and a null array starts an
			// empty selection.
			if (searchTypes == null) { activeSearchTypes = new List<int>(); }
			else { activeSearchTypes = new List<int>(searchTypes); }

			// Example: if Selected is null, balance is true, so an absent type is added once and
			// never duplicated; if Selected is false, a present type is removed.
			if (balance == true && !activeSearchTypes.Contains((int)searchType)) activeSearchTypes.Add((int)searchType);
			else if (balance == false && activeSearchTypes.Contains((int)searchType)) activeSearchTypes.Remove((int)searchType);

			estUIDoc.SetSelectedSearchTypes(activeSearchTypes.ToArray());
		}
	}

}
