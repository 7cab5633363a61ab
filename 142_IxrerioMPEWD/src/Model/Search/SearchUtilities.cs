using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Model.Search
{
	/// <summary>
	/// Builds the grouped search filter lists for the sketch search pane; each leaf starts checked
	/// from the saved selections in the estimate UI doc, or checked when nothing was saved.
	/// </summary>
	public static class SearchUtilities
	{

		/// <summary>
		///     Populates newly created ObservableCollections in SearchCriteriaCache when searching from Price List Palette.
		/// </summary>
		public static void PopulateDropDownItemsList([NotNull]SearchCriteriaCache searchCriteria,
			PaletteItemDoc.ItemTypeEnum itemType)
		{
			if (searchCriteria == null)
			{
				throw new ArgumentNullException("searchCriteria", "SearchCriteriaCache cannot be null.");
			}

			var helper = new DropDownItemBuilderHelper(searchCriteria.ED, itemType);

			// All three lists are cleared first so repeated calls rebuild the filters rather than
			// append duplicates.
			searchCriteria.DropDownItems.Clear();
			searchCriteria.XCDropDownItems.Clear();
			searchCriteria.SketchDropDownItems.Clear();

			CreatePriceListSearchDropDownItems(searchCriteria, helper);

			// Contents, online retailer and external source groups exist only when contents is
			// available; otherwise the lists hold just the price list group.
			if (helper.ED.Xm8State.IsAvailable(AvailableEnum.XACTCONTENTS))
			{
				// Contents range searches
				CreateContentsSearchDropDownItems(searchCriteria, helper);

				// Online third-party searches
				CreateIntegratedSearchDropDownItems(searchCriteria, helper);

				// External data source
				CreateExternalItemSourceDropDownItem(searchCriteria, helper);
			}
		}

		/// <summary>
		///     Populates the price list search filter checkboxes.
		/// </summary>
		private static void CreatePriceListSearchDropDownItems([NotNull]SearchCriteriaCache searchCriteria, 
			[NotNull]DropDownItemBuilderHelper helper)
		{
			var children = new List<SearchDropDownItem>();
			EstimateUIDoc uidoc = helper.UIDoc;
			Action<SearchDropDownItem> updateUIDoc = searchCriteria.UpdateUIDoc;
			// Price list items are always offered, so the price list group never has an empty
			// child list.
			children.Add(CreateItemAndSyncUIDoc(RS.PLD_ITMS,
				helper.DefaultToTrue || uidoc.SearchesIncludeTAMItems,
				SearchType.TamItem,
				updateUIDoc));

			if (helper.ED.IsTAM)
			{
				// NONE offers all three component kinds; MAT, LAB and EQU narrow it to the
				// matching one, and any other item type adds no component entry.
				if (helper.ItemType == PaletteItemDoc.ItemTypeEnum.PLItem)
				{
					children.Add(CreateItemAndSyncUIDoc(RS.PLD_MAT_CMPS,
						helper.DefaultToTrue || uidoc.SearchesIncludeTAMMat,
						SearchType.TamMatCmp,
						updateUIDoc));

					children.Add(CreateItemAndSyncUIDoc(RS.PLD_LAB_CMPS,
						helper.DefaultToTrue || uidoc.SearchesIncludeTAMLab,
						SearchType.TamLabCmp,
						updateUIDoc));

					children.Add(CreateItemAndSyncUIDoc(RS.PLD_EQU_CMPS,
						helper.DefaultToTrue || uidoc.SearchesIncludeTAMEqu,
						SearchType.TamEquCmp,
						updateUIDoc));
				}
				else if (helper.ItemType == PaletteItemDoc.ItemTypeEnum.MaterialComp)
				{
					children.Add(CreateItemAndSyncUIDoc(RS.PLD_MAT_CMPS,
						helper.DefaultToTrue || uidoc.SearchesIncludeTAMMat,
						SearchType.TamMatCmp,
						updateUIDoc));
				}
				else if (helper.ItemType == PaletteItemDoc.ItemTypeEnum.LaborComp)
				{
					children.Add(CreateItemAndSyncUIDoc(RS.PLD_LAB_CMPS,
						helper.DefaultToTrue || uidoc.SearchesIncludeTAMLab,
						SearchType.TamLabCmp,
						updateUIDoc));
				}
				else if (helper.ItemType == PaletteItemDoc.ItemTypeEnum.EquipmentComp)
				{
					children.Add(CreateItemAndSyncUIDoc(RS.PLD_EQU_CMPS,
						helper.DefaultToTrue || uidoc.SearchesIncludeTAMEqu,
						SearchType.TamEquCmp,
						updateUIDoc));
				}
			}

			// Price List
			SearchDropDownItem priceListParent = CreateParentDropDownItem(RS.EWD2_PRICELIST_SEARCHES,
				SearchType.PriceListItems,
				children,
				updateUIDoc);

			// Only the price list group goes into the sketch list; the other groups reach
			// DropDownItems and XCDropDownItems alone.
			searchCriteria.SketchDropDownItems.Add(priceListParent);
			InsertDropDownItemInOrder(searchCriteria, priceListParent);
		}

		/// <summary>
		///     Populates the contents search filter checkboxes.
		/// </summary>
		private static void CreateContentsSearchDropDownItems([NotNull]SearchCriteriaCache searchCriteria,
			[NotNull]DropDownItemBuilderHelper helper)
		{
			var children = new List<SearchDropDownItem>();
			EstimateUIDoc uidoc = helper.UIDoc;
			Action<SearchDropDownItem> updateUIDoc = searchCriteria.UpdateUIDoc;

			children.Add(CreateItemAndSyncUIDoc(RS.GENERAL_QUOTE_ITEMS,
				helper.DefaultToTrue || uidoc.SearchesIncludePriceList,
				SearchType.PriceListItems,
				updateUIDoc));

			children.Add(CreateItemAndSyncUIDoc(RS.VENDOR_ITEMS,
				helper.DefaultToTrue || uidoc.SearchesIncludeXactContentsItems,
				SearchType.XactContents,
				updateUIDoc));

			// Two children are always added above, so this test always passes; it matches the
			// guard used by the other groups.
			if (children.Count > 0)
			{
				SearchDropDownItem contentsParent = CreateParentDropDownItem(RS.EWD2_XACTCONTENTS_SEARCHES,
					SearchType.FENDANEX_CONTENTS_SEARCHES,
					children,
					updateUIDoc);

				if (contentsParent != null)
				{
					InsertDropDownItemInOrder(searchCriteria, contentsParent);
				}
			}
		}

		/// <summary>
		///     Populates the integrated search filter checkboxes.
		/// </summary>
		private static void CreateIntegratedSearchDropDownItems([NotNull]SearchCriteriaCache searchCriteria, 
			[NotNull]DropDownItemBuilderHelper helper)
		{
			CountryType searchCountry = helper.ED.Xm8State.XCSearchOptions.XCMILSearchCountry;
			var children = new List<SearchDropDownItem>();
			EstimateUIDoc uidoc = helper.UIDoc;
			Action<SearchDropDownItem> updateUIDoc = searchCriteria.UpdateUIDoc;

			// NOTE: Search-facility NexTag not available to US and Canada clients (they get Amazon and eBay, instead)
			if (searchCountry != CountryType.USA && searchCountry != CountryType.CANADA &&
				helper.ED.Xm8State.IsAvailable(AvailableEnum.INTERNET_NEXTAG))
			{
				children.Add(CreateItemAndSyncUIDoc(RS.NEXTAG,
					helper.DefaultToTrue || uidoc.SearchesIncludeNexTag,
					SearchType.NexTag,
					updateUIDoc));
			}

			if (helper.ED.Xm8State.IsAvailable(AvailableEnum.INTERNET_AMAZON))
			{
				children.Add(CreateItemAndSyncUIDoc(RS.AMAZON,
					helper.DefaultToTrue || uidoc.SearchesIncludeAmazon,
					SearchType.Amazon,
					updateUIDoc));
			}

			if (helper.ED.Xm8State.IsAvailable(AvailableEnum.INTERNET_EBAY))
			{
				children.Add(CreateItemAndSyncUIDoc(RS.EBAY,
					helper.DefaultToTrue || uidoc.SearchesIncludeEbay,
					SearchType.Ebay,
					updateUIDoc));
			}

			// With no retailer available the integrated group is left out entirely instead of
			// showing an empty parent.
			if (children.Count > 0)
			{
				SearchDropDownItem integratedParent = CreateParentDropDownItem(RS.EWD2_INTEGRATED_SEARCHES,
					SearchType.FENDANEX_INTEGRATED_SEARCHES,
					children,
					updateUIDoc);

				if (integratedParent != null)
				{
					InsertDropDownItemInOrder(searchCriteria, integratedParent);
				}
			}
		}

		/// <summary>
		///     Populates the external item source search filter check box.
		/// </summary>
		/// <param name="searchCriteria">Search items.</param>
		/// <param name="helper">Helper class to populate filter lists</param>
		private static void CreateExternalItemSourceDropDownItem([NotNull] SearchCriteriaCache searchCriteria,
			[NotNull] DropDownItemBuilderHelper helper)
		{
			// Unlike the other entries, this reads the saved search type list directly, not a UI
			// doc flag.
			bool isChecked = (helper.DefaultToTrue || helper.SelectedSearchTypes.Contains((int)SearchType.ExternalItemSource));

			SearchDropDownItem item = CreateItemAndSyncUIDoc(RS.EXTERNAL_ITEM_SOURCE_SOURCE_VAL, 
				isChecked, 
				SearchType.ExternalItemSource, 
				searchCriteria.UpdateUIDoc);
			
			InsertDropDownItemInOrder(searchCriteria, item);
		}

		/// <summary>
		/// This method inserts the new <paramref name="newItem"/> into <paramref name="searchCriteria"/> based on a
		///     fixed group index per search type. This will allow for the sorting based on the group instead of the order
		///     that the different "<see cref="SearchDropDownItem"/>s are created. Currently Price List Searches will
		///     come first, then contents, then online contents, and finally any external contents.
		/// </summary>
		/// <param name="searchCriteria">The SearchCriteriaCache to hold the new search drop down item.</param>
		/// <param name="newItem">New SearchDropDownItem to the inserted.</param>
		private static void InsertDropDownItemInOrder([NotNull] SearchCriteriaCache searchCriteria,
			[CanBeNull] SearchDropDownItem newItem)
		{
			// Null is ignored so callers can pass a builder result without checking it.
			if (newItem == null)
			{
				return;
			}

			ObservableCollection<SearchDropDownItem> searchTypeCollection = searchCriteria.DropDownItems;
			ObservableCollection<SearchDropDownItem> categoryTypeDropDownItems = searchCriteria.XCDropDownItems;

			// Start by appending the new item; search types with a known group are placed at that group's index.
			int index = searchTypeCollection.Count;
			// Fixed slots: price list 0, contents 1, integrated 2, external 3. Any other type
			// appends, so position depends on group, not creation order.
			switch (newItem.SearchType)
			{
				case SearchType.PriceListItems:
					index = 0;
					break;

				case SearchType.FENDANEX_CONTENTS_SEARCHES:
					index = 1;
					break;

				case SearchType.FENDANEX_INTEGRATED_SEARCHES:
					index = 2;
					break;

				case SearchType.ExternalItemSource:
					index = 3;
					break;
			}

			// If the Index is greater than the currently collection size, we can simply append the item, otherwise we need to
			// insert the items into the proper index.
			if (index >= searchTypeCollection.Count)
			{
				// The external item source should not be a part of the drop down, it is its own separate check box.
				if (newItem.SearchType != SearchType.ExternalItemSource)
				{
					searchTypeCollection.Add(newItem);
				}

				// The SearchType.PriceListItems has a Grandparent element that we don't want to include.
				if (newItem.SearchType != SearchType.PriceListItems)
				{
					categoryTypeDropDownItems.Add(newItem);
				}
			}
			else
			{
				if (newItem.SearchType != SearchType.ExternalItemSource)
				{
					searchTypeCollection.Insert(index, newItem);
				}

				if (newItem.SearchType != SearchType.PriceListItems)
				{
					// Uses index - 1 because the price list group is absent here; the price list
					// never reaches this line, so the index is at least 1.
					categoryTypeDropDownItems.Insert(index - 1, newItem);
				}
			}
		}

		private static SearchDropDownItem CreateParentDropDownItem([CanBeNull]string content,
			[NotNull]SearchType searchType,
			[NotNull]IList<SearchDropDownItem> children,
			[NotNull]Action<SearchDropDownItem> updateUIDoc)
		{
			// The parent's check state comes from its children, so the children must be complete
			// before this call.
			bool? isSelected = IsParentSelected(children);

			SearchDropDownItem item = CreateItemAndSyncUIDoc(content, isSelected, searchType, updateUIDoc);

			// Children get a back reference to the parent so a child toggle can update the
			// parent's tri-state box.
			item.SearchDropDownItems = new ObservableCollection<SearchDropDownItem>(children);
			foreach (SearchDropDownItem child in children)
			{
				child.Parent = item;
			}

			return item;
		}

		/// <summary>
		///     Sets the isSelected value of a parent SearchCriteriaItem given its children 
		/// </summary>
		/// <param name="children">The children of the parent SearchCriteriaItem.</param>
		/// <returns>If all the children are checked, then true; if none are checked, then false; otherwise null (indeterminate state)</returns>
		private static bool? IsParentSelected(IList<SearchDropDownItem> children)
		{
			// A null (indeterminate) child counts as unchecked.
			int numSelected = children.Where(item => item.Selected != null && item.Selected.Value).Count();

			// An empty child list returns true, because zero selected equals a count of zero.
			if (numSelected == children.Count)
			{
				return true;
			}
			
			if (numSelected == 0)
			{
				return false;
			}
			
			return null;
		}

		/// <summary>
		///     Creates a new SearchDropDownItem and syncs up the search checkboxes.
		/// </summary>
		private static SearchDropDownItem CreateItemAndSyncUIDoc(string content, 
			bool? isSelected, 
			SearchType searchType, 
			Action<SearchDropDownItem> updateUIDoc)
		{
			var item = new SearchDropDownItem(content, 
				isSelected, 
				searchType, 
				updateUIDoc);

			// The new item's state is written back to the UI doc at once, so defaulted selections
			// are saved even if the user changes nothing.
			if (updateUIDoc != null)
			{
				SysAction.RunAction(updateUIDoc, item);
			}

			return item;
		}

		/// <summary>
		/// Builds the drag caption, singular for one row and plural otherwise, and puts it only on
		/// the first row; null or empty input returns an empty string.
		/// </summary>
		public static string SetDragDisplay(IEnumerable<SmartListRow> rows)
		{
			string resultingString = string.Empty;
			if (rows != null)
			{
				SmartListRow first = rows.FirstOrDefault();
				if (first != null)
				{
					int num = rows.Count();
					resultingString = num == 1
						? Core.Data.Res.RS._0_SELECTED_ROW(num)
						: Core.Data.Res.RS._0_SELECTED_ROWS(num);
					first.DragDisplay = resultingString;
				}
			}
			return resultingString;
		}
	}

	/// <summary>
	///		Data class for building search DropDownItems. This is used for actual constructing the
	///		Tree View items for the searches
	/// </summary>
	class DropDownItemBuilderHelper
	{
		/// <summary>
		///		Constructor that instantiates the <see cref="DropDownItemBuilderHelper"/>.
		/// </summary>
		/// <param name="ed"> EstData of the project / service job </param>
		/// <param name="itemType"> Item type </param>
		public DropDownItemBuilderHelper([NotNull] EstData ed, 
			PaletteItemDoc.ItemTypeEnum itemType)
		{
			// A null estimate leaves every property unset despite the NotNull marks, so later use
			// of ED or UIDoc would fail.
			if (ed != null)
			{
				this.ED = ed;
				this.UIDoc = ed.UI;
				this.ItemType = itemType;
				this.SelectedSearchTypes = this.UIDoc.GetSelectedSearchTypes();
				if (this.SelectedSearchTypes == null)
				{
					this.SelectedSearchTypes = new int[0];
				}
				this.DefaultToTrue = false;

				// Default to on if no option specified.
				if (this.SelectedSearchTypes.Count() == 0)
				{
					this.DefaultToTrue = true;
				}
			}
		}

		[NotNull]
		public EstData ED { get; private set; }

		[NotNull]
		public EstimateUIDoc UIDoc { get; private set; }

		public PaletteItemDoc.ItemTypeEnum ItemType { get; private set; }

		[CanBeNull]
		public int[] SelectedSearchTypes { get; private set; }

		public bool DefaultToTrue { get; private set; }
	}
}
