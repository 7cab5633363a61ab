using System.Collections.Generic;
using Sketch.Interface;
using Core.Data;
using Core.Interface;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface;

namespace Ixrerio.Busi.PL
{
	#region PriceList
	public partial class PriceList : IPriceList
	{
		#region Supporting Event Related Functions
		public bool DoAnyItemsUseLaborSupportingEvent(string sptCode, List<string> completeItemList) {
			return DoAnyItemsUseSupportingEvent("L", sptCode, completeItemList);
		}

		public List<string> GetItemActivitiesUsingMaterialSupportingEvent(ItemTreeDoc.FilterProgressInfo progInfo, string sptCode, List<string> completeItemList, int startIndex, int count) {
			List<string> codes = new List<string>();
			codes.Add(sptCode);
			return GetItemActivitiesUsingMaterialSupportingEvent(progInfo, codes, completeItemList, startIndex, count);
		}

		public List<string> GetItemActivitiesUsingMaterialSupportingEvent(ItemTreeDoc.FilterProgressInfo progInfo, List<string> sptCodes, List<string> completeItemList, int startIndex, int count) {
			return GetItemActivitiesUsingSupportingEvent(progInfo, SUPPORTING_EVENT_TYPE.MATERIAL, sptCodes, completeItemList, startIndex, count);
		}

		public bool DoAnyItemsUseMaterialSupportingEvent(string sptCode, List<string> completeItemList) {
			return DoAnyItemsUseSupportingEvent("M", sptCode, completeItemList);
		}

		public List<string> GetItemActivitiesUsingEquipmentSupportingEvent(ItemTreeDoc.FilterProgressInfo progInfo, string sptCode, List<string> completeItemList, int startIndex, int count) {
			List<string> codes = new List<string>();
			codes.Add(sptCode);
			return GetItemActivitiesUsingEquipmentSupportingEvent(progInfo, codes, completeItemList, startIndex, count);
		}

		public List<string> GetItemActivitiesUsingEquipmentSupportingEvent(ItemTreeDoc.FilterProgressInfo progInfo, List<string> sptCodes, List<string> completeItemList, int startIndex, int count) {
			return GetItemActivitiesUsingSupportingEvent(progInfo, SUPPORTING_EVENT_TYPE.EQUIPMENT, sptCodes, completeItemList, startIndex, count);
		}

		public bool DoAnyItemsUseEquipmentSupportingEvent(string sptCode, List<string> completeItemList) {
			return DoAnyItemsUseSupportingEvent("E", sptCode, completeItemList);
		}

		/// <summary>
		/// Each entry of completeItemList is a 3-character trade code followed by the item code, so
		/// an entry shorter than 3 characters makes Substring throw. Returns true at the first
		/// activity found using sptCode and false for an empty list.
		/// </summary>
		private bool DoAnyItemsUseSupportingEvent(string div, string sptCode, List<string> completeItemList) {
			SUPPORTING_EVENT_TYPE sptType = DivTypeToSupportingEventType(div);
			int ct = completeItemList.Count;
			for (int i = 0; i < ct; i++) {
				string item = completeItemList[i];
				string tradeCode = item.Substring(0, 3);
				string itemCode = item.Substring(3);
				ItemDoc setItemDoc;
				ItemActivityDoc actItemActDoc;
				if (GetItem(tradeCode, itemCode, out setItemDoc)) {
					if (setItemDoc.GetFirst(out actItemActDoc)) {
						do {
							bool addItem = false;
							switch (sptType) {
								case SUPPORTING_EVENT_TYPE.LABOR: addItem = UsesLaborSupportingEvent(actItemActDoc, sptCode); break;
								case SUPPORTING_EVENT_TYPE.MATERIAL: addItem = UsesMaterialSupportingEvent(actItemActDoc, sptCode); break;
								case SUPPORTING_EVENT_TYPE.EQUIPMENT: addItem = UsesEquipmentSupportingEvent(actItemActDoc, sptCode); break;
							}
							if (addItem) {
								return true;
							}
						} while (setItemDoc.GetNext(ref actItemActDoc));
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Receives the current step with a processed count and a total that is reset at each step,
		/// so progress restarts from zero whenever the step changes.
		/// </summary>
		public delegate void SupportingEventModifyProgressNotify(SUPPORTING_EVENT_MODIFY_STEP step, int processedCount, int totalCount);
		public enum SUPPORTING_EVENT_MODIFY_STEP
		{
			GETTING_ITEMS_THAT_INCLUDE_SUPPORTING_EVENTS = 0,
			GETTING_PRICES_FOR_ITEMS, 
			REMOVING_SUPPORTING_EVENTS_FROM_ITEMS, 
			REMOVING_SUPPORTING_EVENTS,
			SETTING_ITEM_PRICES
		}
		/// <summary>
		/// Private twin of the "L", "M" and "E" division letters; DivTypeToSupportingEventType maps
		/// the letter to this value.
		/// </summary>
		private enum SUPPORTING_EVENT_TYPE
		{
			LABOR = 0,
			MATERIAL,
			EQUIPMENT
		}

		/// <summary>
		/// This will set the labor supporting event rates.  If keepItemUnitPrices is true, then any items using the
		/// supporting event will have their unit prices reset to what they were before the rates were set.  This option
		/// allows the user to modify a supporting event without affecting the dollar totals of the project.  If keepItemUnitPrices
		/// is false, then unit prices for items using the supporting event will change by an amount that equals the amount that
		/// the supporting event changed.  The idea behind this option is that the changes to the supporting event are being made
		/// in response to current market conditions.  Chaos could ensue if the supporting event's original prices are reset.
		/// </summary>
		public void SetRates(LaborSupportingEventDoc labSpt, SupportingEventModifyProgressNotify notifyFunc, double rate, double restRate, double totalRate, bool keepItemUnitPrices) {
			// The notify function, step and total are kept in fields because SptFilterProgressFunc
			// reports progress through them and only receives a count.
			_curModifySptNotify = notifyFunc;
			_curModifySptStep = SUPPORTING_EVENT_MODIFY_STEP.GETTING_ITEMS_THAT_INCLUDE_SUPPORTING_EVENTS;
			List<string> completeItemList = GetCompleteItemList();
			_curModifySptTotalCount = completeItemList.Count;
			ItemTreeDoc.FilterProgressInfo filterProgressInfo = new ItemTreeDoc.FilterProgressInfo(SptFilterProgressFunc);
			List<string> tmpSptCodes = new List<string>();
			tmpSptCodes.Add(labSpt.Code);
			// Affected activities must be collected before the rate changes, since their prices
			// are read next and later restored in the same order.
			List<string> itemList = GetItemActivitiesUsingLaborSupportingEvent(filterProgressInfo, tmpSptCodes, completeItemList, 0, -1);
			List<double> itemPrices = null;
			if (keepItemUnitPrices) {
				_curModifySptStep = SUPPORTING_EVENT_MODIFY_STEP.GETTING_PRICES_FOR_ITEMS;
				_curModifySptTotalCount = itemList.Count;
				// Prices are captured before the rate is written; capturing them afterwards would
				// restore the new prices instead of the old ones.
				itemPrices = GetItemActivityUnitPrices(filterProgressInfo, itemList);
			}
			labSpt.Rate = rate;
			labSpt.RestRate = restRate;
			labSpt.TotalRate = totalRate;
			if (keepItemUnitPrices) {
				_curModifySptStep = SUPPORTING_EVENT_MODIFY_STEP.SETTING_ITEM_PRICES;
				_curModifySptTotalCount = itemList.Count;
				// itemPrices lines up index for index with itemList, which is why both lists come
				// from the same earlier lookup.
				SetUnitPrices(filterProgressInfo, itemList, itemPrices);
			}
		}

		/// <summary>
		/// This will set the material supporting event rate.  If keepItemUnitPrices is true, then any items using the
		/// supporting event will have their unit prices reset to what they were before the rates were set.  This option
		/// allows the user to modify a supporting event without affecting the dollar totals of the project.  If keepItemUnitPrices
		/// is false, then unit prices for items using the supporting event will change by an amount that equals the amount that
		/// the supporting event changed.  The idea behind this option is that the changes to the supporting event are being made
		/// in response to current market conditions.  Chaos could ensue if the supporting event's original prices are reset.
		/// </summary>
		public void SetRate(MaterialSupportingEventDoc matSpt, SupportingEventModifyProgressNotify notifyFunc, double rate, bool keepItemUnitPrices) {
			_curModifySptNotify = notifyFunc;
			_curModifySptStep = SUPPORTING_EVENT_MODIFY_STEP.GETTING_ITEMS_THAT_INCLUDE_SUPPORTING_EVENTS;
			List<string> completeItemList = GetCompleteItemList();
			_curModifySptTotalCount = completeItemList.Count;
			ItemTreeDoc.FilterProgressInfo filterProgressInfo = new ItemTreeDoc.FilterProgressInfo(SptFilterProgressFunc);
			List<string> tmpSptCodes = new List<string>();
			tmpSptCodes.Add(matSpt.Code);
			// Same ordering as SetRates: find users, save their prices, change the rate, then put
			// the saved prices back.
			List<string> itemList = GetItemActivitiesUsingMaterialSupportingEvent(filterProgressInfo, tmpSptCodes, completeItemList, 0, -1);
			List<double> itemPrices = null;
			if (keepItemUnitPrices) {
				_curModifySptStep = SUPPORTING_EVENT_MODIFY_STEP.GETTING_PRICES_FOR_ITEMS;
				_curModifySptTotalCount = itemList.Count;
				itemPrices = GetItemActivityUnitPrices(filterProgressInfo, itemList);
			}
			matSpt.Rate = rate;
			if (keepItemUnitPrices) {
				_curModifySptStep = SUPPORTING_EVENT_MODIFY_STEP.SETTING_ITEM_PRICES;
				_curModifySptTotalCount = itemList.Count;
				SetUnitPrices(filterProgressInfo, itemList, itemPrices);
			}
		}

		/// <summary>
		/// This will set the equipment supporting event rate.  If keepItemUnitPrices is true, then any items using the
		/// supporting event will have their unit prices reset to what they were before the rates were set.  This option
		/// allows the user to modify a supporting event without affecting the dollar totals of the project.  If keepItemUnitPrices
		/// is false, then unit prices for items using the supporting event will change by an amount that equals the amount that
		/// the supporting event changed.  The idea behind this option is that the changes to the supporting event are being made
		/// in response to current market conditions.  Chaos could ensue if the supporting event's original prices are reset.
		/// </summary>
		public void SetRate(EquipmentSupportingEventDoc equSpt, SupportingEventModifyProgressNotify notifyFunc, double rate, bool keepItemUnitPrices) {
			_curModifySptNotify = notifyFunc;
			_curModifySptStep = SUPPORTING_EVENT_MODIFY_STEP.GETTING_ITEMS_THAT_INCLUDE_SUPPORTING_EVENTS;
			List<string> completeItemList = GetCompleteItemList();
			_curModifySptTotalCount = completeItemList.Count;
			ItemTreeDoc.FilterProgressInfo filterProgressInfo = new ItemTreeDoc.FilterProgressInfo(SptFilterProgressFunc);
			List<string> tmpSptCodes = new List<string>();
			tmpSptCodes.Add(equSpt.Code);
			// Same ordering as SetRates: find users, save their prices, change the rate, then put
			// the saved prices back.
			List<string> itemList = GetItemActivitiesUsingEquipmentSupportingEvent(filterProgressInfo, tmpSptCodes, completeItemList, 0, -1);
			List<double> itemPrices = null;
			if (keepItemUnitPrices) {
				_curModifySptStep = SUPPORTING_EVENT_MODIFY_STEP.GETTING_PRICES_FOR_ITEMS;
				_curModifySptTotalCount = itemList.Count;
				itemPrices = GetItemActivityUnitPrices(filterProgressInfo, itemList);
			}
			equSpt.Rate = rate;
			if (keepItemUnitPrices) {
				_curModifySptStep = SUPPORTING_EVENT_MODIFY_STEP.SETTING_ITEM_PRICES;
				_curModifySptTotalCount = itemList.Count;
				SetUnitPrices(filterProgressInfo, itemList, itemPrices);
			}
		}

		/// <summary>
		/// This will detach one or more labor supporting events from all item activity components that use them and then
		/// remove the supporting events. If keepItemUnitPrices is true, then any items using the supporting event will 
		/// have their unit prices reset to what they were before the supporting events were removed.  This option
		/// allows the user to remove a supporting event without affecting the dollar totals of the project.  Each component
		/// that used the supporting event is removed from the item activity and then added back without the supporting event.
		/// </summary>
		public void RemoveLaborSupportingEvents(SupportingEventModifyProgressNotify notifyFunc, List<string> sptCodes, bool keepItemUnitPrices) {
			int ct = sptCodes.Count;
			_curModifySptNotify = notifyFunc;
			_curModifySptStep = SUPPORTING_EVENT_MODIFY_STEP.GETTING_ITEMS_THAT_INCLUDE_SUPPORTING_EVENTS;
			List<string> completeItemList = GetCompleteItemList();
			_curModifySptTotalCount = completeItemList.Count;
			ItemTreeDoc.FilterProgressInfo filterProgressInfo = new ItemTreeDoc.FilterProgressInfo(SptFilterProgressFunc);
			// The users of every listed code are gathered in one pass, so one price snapshot
			// covers all the events being removed.
			List<string> itemList = GetItemActivitiesUsingLaborSupportingEvent(filterProgressInfo, sptCodes, completeItemList, 0, -1);
			List<double> itemPrices = null;
			if (keepItemUnitPrices) {
				_curModifySptStep = SUPPORTING_EVENT_MODIFY_STEP.GETTING_PRICES_FOR_ITEMS;
				_curModifySptTotalCount = itemList.Count;
				itemPrices = GetItemActivityUnitPrices(filterProgressInfo, itemList);
			}
			// Detach the supporting events from all item activity components
			_curModifySptStep = SUPPORTING_EVENT_MODIFY_STEP.REMOVING_SUPPORTING_EVENTS_FROM_ITEMS;
			// Detaching walks the whole item tree rather than itemList, so the total is the
			// complete item count.
			_curModifySptTotalCount = completeItemList.Count;
			// Components are detached before the events are deleted, so no component is left
			// pointing at a removed code.
			RemoveAllLaborSupportingEventUsages(filterProgressInfo, sptCodes);
			// Remove the labor supporting event
			_curModifySptStep = SUPPORTING_EVENT_MODIFY_STEP.REMOVING_SUPPORTING_EVENTS;
			_curModifySptTotalCount = ct;
			for (int s = 0; s < ct; s++) {
				RemoveLaborSupportingEventNoItemAffect(sptCodes[s]);
				if (notifyFunc != null) {
					// The count sent is s, the index of the event just removed, so the last report
					// is total minus one.
					notifyFunc(_curModifySptStep, s, _curModifySptTotalCount);
				}
			}
			if (keepItemUnitPrices) {
				_curModifySptStep = SUPPORTING_EVENT_MODIFY_STEP.SETTING_ITEM_PRICES;
				_curModifySptTotalCount = itemList.Count;
				// Runs last, after both detaching and removal have changed prices, so the saved
				// prices win.
				SetUnitPrices(filterProgressInfo, itemList, itemPrices);
			}
		}
		private void RemoveAllLaborSupportingEventUsages(ItemTreeDoc.FilterProgressInfo progInfo, List<string> sptCodes) {
			int itemsProcessed = 0;
			RemoveAllLaborSupportingEventUsages(_plDoc.ItemTree.Items, progInfo, sptCodes, ref itemsProcessed);
		}
		/// <summary>
		/// Depth first: each header and its subtree are handled before the plain items at this
		/// level. Only items advance the shared counter, so headers never count toward progress.
		/// </summary>
		private void RemoveAllLaborSupportingEventUsages(ItemsDoc items, ItemTreeDoc.FilterProgressInfo progInfo, List<string> sptCodes, ref int itemsProcessed) {
			HeaderDoc header;
			if (items.GetFirst(out header)) {
				do {
					RemoveAllLaborSupportingEventUsages(header, sptCodes);
					RemoveAllLaborSupportingEventUsages(header.Items, progInfo, sptCodes, ref itemsProcessed);
				} while (items.GetNext(ref header));
			}
			if (items.GetFirst(out ItemDoc item)) {
				do {
					RemoveAllLaborSupportingEventUsages(item, sptCodes);
					itemsProcessed++;
					if (progInfo != null) { progInfo(itemsProcessed); }
				} while (items.GetNext(ref item));
			}
		}
		/// <summary>
		/// Only the item's own activities are visited, not those it inherits, so an inherited
		/// activity is changed once, at its owner.
		/// </summary>
		private void RemoveAllLaborSupportingEventUsages(ItemDoc item, List<string> sptCodes) {
			if (item.GetFirstNoAncestors(out ItemActivityDoc itemAct)) {
				do {
					RemoveAllLaborSupportingEventUsages(itemAct, sptCodes);
				} while (item.GetNextNoAncestors(ref itemAct));
			}
		}
		/// <summary>
		/// Removing and re-adding a component can reorder the list, so the scan restarts at index 0
		/// after every change. The index only moves forward when the component at it matched none
		/// of the codes.
		/// </summary>
		private void RemoveAllLaborSupportingEventUsages(ItemActivityDoc itemAct, List<string> sptCodes) {
			int ct = sptCodes.Count;
			int labAssIndex = 0;
			while (GetNthLaborAssemblyFromItemAct(itemAct, labAssIndex, out AssemblyContents ass)) {
				bool removed = false;
				for (int s = 0; s < ct; s++) {
					if (sptCodes[s] == ass.supportingEvent) {
						RemoveLaborAssemblyFromItemAct(itemAct, ass.component);
						ass.supportingEvent = "";
						AddLaborAssemblyToItemAct(itemAct, ass);
						labAssIndex = 0;
						removed = true;
						break;
					}
				}
				if (!removed) {
					labAssIndex++;
				}
			}
		}

		/// <summary>
		/// This will detach one or more material supporting events from all item activity components that use them and then
		/// remove the supporting events. If keepItemUnitPrices is true, then any items using the supporting event will 
		/// have their unit prices reset to what they were before the supporting events were removed.  This option
		/// allows the user to remove a supporting event without affecting the dollar totals of the project.  Each component
		/// that used the supporting event is removed from the item activity and then added back without the supporting event.
		/// </summary>
		public void RemoveMaterialSupportingEvents(SupportingEventModifyProgressNotify notifyFunc, List<string> sptCodes, bool keepItemUnitPrices) {
			int ct = sptCodes.Count;
			_curModifySptNotify = notifyFunc;
			_curModifySptStep = SUPPORTING_EVENT_MODIFY_STEP.GETTING_ITEMS_THAT_INCLUDE_SUPPORTING_EVENTS;
			List<string> completeItemList = GetCompleteItemList();
			_curModifySptTotalCount = completeItemList.Count;
			ItemTreeDoc.FilterProgressInfo filterProgressInfo = new ItemTreeDoc.FilterProgressInfo(SptFilterProgressFunc);
			// Same order as the labor version: gather users, save prices, detach, delete the
			// events, restore prices.
			List<string> itemList = GetItemActivitiesUsingMaterialSupportingEvent(filterProgressInfo, sptCodes, completeItemList, 0, -1);
			List<double> itemPrices = null;
			if (keepItemUnitPrices) {
				_curModifySptStep = SUPPORTING_EVENT_MODIFY_STEP.GETTING_PRICES_FOR_ITEMS;
				_curModifySptTotalCount = itemList.Count;
				itemPrices = GetItemActivityUnitPrices(filterProgressInfo, itemList);
			}
			// Detach the supporting events from all item activity components
			_curModifySptStep = SUPPORTING_EVENT_MODIFY_STEP.REMOVING_SUPPORTING_EVENTS_FROM_ITEMS;
			_curModifySptTotalCount = completeItemList.Count;
			RemoveAllMaterialSupportingEventUsages(filterProgressInfo, sptCodes);
			// Remove the material supporting event
			_curModifySptStep = SUPPORTING_EVENT_MODIFY_STEP.REMOVING_SUPPORTING_EVENTS;
			_curModifySptTotalCount = ct;
			for (int s = 0; s < ct; s++) {
				RemoveMaterialSupportingEventNoItemAffect(sptCodes[s]);
				if (notifyFunc != null) {
					notifyFunc(_curModifySptStep, s, _curModifySptTotalCount);
				}
			}
			if (keepItemUnitPrices) {
				_curModifySptStep = SUPPORTING_EVENT_MODIFY_STEP.SETTING_ITEM_PRICES;
				_curModifySptTotalCount = itemList.Count;
				SetUnitPrices(filterProgressInfo, itemList, itemPrices);
			}
		}
		private void RemoveAllMaterialSupportingEventUsages(ItemTreeDoc.FilterProgressInfo progInfo, List<string> sptCodes) {
			int itemsProcessed = 0;
			RemoveAllMaterialSupportingEventUsages(_plDoc.ItemTree.Items, progInfo, sptCodes, ref itemsProcessed);
		}
		private void RemoveAllMaterialSupportingEventUsages(ItemsDoc items, ItemTreeDoc.FilterProgressInfo progInfo, List<string> sptCodes, ref int itemsProcessed) {
			HeaderDoc header;
			if (items.GetFirst(out header)) {
				do {
					RemoveAllMaterialSupportingEventUsages(header, sptCodes);
					RemoveAllMaterialSupportingEventUsages(header.Items, progInfo, sptCodes, ref itemsProcessed);
				} while (items.GetNext(ref header));
			}
			if (items.GetFirst(out ItemDoc item)) {
				do {
					RemoveAllMaterialSupportingEventUsages(item, sptCodes);
					itemsProcessed++;
					if (progInfo != null) { progInfo(itemsProcessed); }
				} while (items.GetNext(ref item));
			}
		}
		/// <summary>
		/// Only the item's own activities are visited, not those it inherits.
		/// </summary>
		private void RemoveAllMaterialSupportingEventUsages(ItemDoc item, List<string> sptCodes) {
			if (item.GetFirstNoAncestors(out ItemActivityDoc itemAct)) {
				do {
					RemoveAllMaterialSupportingEventUsages(itemAct, sptCodes);
				} while (item.GetNextNoAncestors(ref itemAct));
			}
		}
		/// <summary>
		/// After a component is re-added without its event, the scan restarts at 0 because
		/// positions may have shifted.
		/// </summary>
		private void RemoveAllMaterialSupportingEventUsages(ItemActivityDoc itemAct, List<string> sptCodes) {
			int ct = sptCodes.Count;
			int matAssIndex = 0;
			while (GetNthMaterialAssemblyFromItemAct(itemAct, matAssIndex, out AssemblyContents ass)) {
				bool removed = false;
				for (int s = 0; s < ct; s++) {
					if (sptCodes[s] == ass.supportingEvent) {
						RemoveMaterialAssemblyFromItemAct(itemAct, ass.component);
						ass.supportingEvent = "";
						AddMaterialAssemblyToItemAct(itemAct, ass);
						matAssIndex = 0;
						removed = true;
						break;
					}
				}
				if (!removed) {
					matAssIndex++;
				}
			}
		}

		/// <summary>
		/// This will detach one or more equipment supporting events from all item activity components that use them and then
		/// remove the supporting events. If keepItemUnitPrices is true, then any items using the supporting event will have
		/// their unit prices reset to what they were before the supporting events were removed.  This option
		/// allows the user to remove a supporting event without affecting the dollar totals of the project.  Each component
		/// that used the supporting event is removed from the item activity and then added back without the supporting event.
		/// </summary>
		public void RemoveEquipmentSupportingEvents(SupportingEventModifyProgressNotify notifyFunc, List<string> sptCodes, bool keepItemUnitPrices) {
			int ct = sptCodes.Count;
			_curModifySptNotify = notifyFunc;
			_curModifySptStep = SUPPORTING_EVENT_MODIFY_STEP.GETTING_ITEMS_THAT_INCLUDE_SUPPORTING_EVENTS;
			List<string> completeItemList = GetCompleteItemList();
			_curModifySptTotalCount = completeItemList.Count;
			ItemTreeDoc.FilterProgressInfo filterProgressInfo = new ItemTreeDoc.FilterProgressInfo(SptFilterProgressFunc);
			// Same order as the labor version: gather users, save prices, detach, delete the
			// events, restore prices.
			List<string> itemList = GetItemActivitiesUsingEquipmentSupportingEvent(filterProgressInfo, sptCodes, completeItemList, 0, -1);
			List<double> itemPrices = null;
			if (keepItemUnitPrices) {
				_curModifySptStep = SUPPORTING_EVENT_MODIFY_STEP.GETTING_PRICES_FOR_ITEMS;
				_curModifySptTotalCount = itemList.Count;
				itemPrices = GetItemActivityUnitPrices(filterProgressInfo, itemList);
			}
			// Detach the supporting events from all item activity components
			_curModifySptStep = SUPPORTING_EVENT_MODIFY_STEP.REMOVING_SUPPORTING_EVENTS_FROM_ITEMS;
			_curModifySptTotalCount = completeItemList.Count;
			RemoveAllEquipmentSupportingEventUsages(filterProgressInfo, sptCodes);
			// Remove the equipment supporting event
			_curModifySptStep = SUPPORTING_EVENT_MODIFY_STEP.REMOVING_SUPPORTING_EVENTS;
			_curModifySptTotalCount = ct;
			for (int s = 0; s < ct; s++) {
				RemoveEquipmentSupportingEventNoItemAffect(sptCodes[s]);
				if (notifyFunc != null) {
					notifyFunc(_curModifySptStep, s, _curModifySptTotalCount);
				}
			}
			if (keepItemUnitPrices) {
				_curModifySptStep = SUPPORTING_EVENT_MODIFY_STEP.SETTING_ITEM_PRICES;
				_curModifySptTotalCount = itemList.Count;
				SetUnitPrices(filterProgressInfo, itemList, itemPrices);
			}
		}
		private void RemoveAllEquipmentSupportingEventUsages(ItemTreeDoc.FilterProgressInfo progInfo, List<string> sptCodes) {
			int itemsProcessed = 0;
			RemoveAllEquipmentSupportingEventUsages(_plDoc.ItemTree.Items, progInfo, sptCodes, ref itemsProcessed);
		}
		private void RemoveAllEquipmentSupportingEventUsages(ItemsDoc items, ItemTreeDoc.FilterProgressInfo progInfo, List<string> sptCodes, ref int itemsProcessed) {
			HeaderDoc header;
			if (items.GetFirst(out header)) {
				do {
					RemoveAllEquipmentSupportingEventUsages(header, sptCodes);
					RemoveAllEquipmentSupportingEventUsages(header.Items, progInfo, sptCodes, ref itemsProcessed);
				} while (items.GetNext(ref header));
			}
			if (items.GetFirst(out ItemDoc item)) {
				do {
					RemoveAllEquipmentSupportingEventUsages(item, sptCodes);
					itemsProcessed++;
					if (progInfo != null) { progInfo(itemsProcessed); }
				} while (items.GetNext(ref item));
			}
		}
		/// <summary>
		/// Only the item's own activities are visited, not those it inherits.
		/// </summary>
		private void RemoveAllEquipmentSupportingEventUsages(ItemDoc item, List<string> sptCodes) {
			if (item.GetFirstNoAncestors(out ItemActivityDoc itemAct)) {
				do {
					RemoveAllEquipmentSupportingEventUsages(itemAct, sptCodes);
				} while (item.GetNextNoAncestors(ref itemAct));
			}
		}
		/// <summary>
		/// After a component is re-added without its event, the scan restarts at 0 because
		/// positions may have shifted.
		/// </summary>
		private void RemoveAllEquipmentSupportingEventUsages(ItemActivityDoc itemAct, List<string> sptCodes) {
			int ct = sptCodes.Count;
			int equAssIndex = 0;
			while (GetNthEquipmentAssemblyFromItemAct(itemAct, equAssIndex, out AssemblyContents ass)) {
				bool removed = false;
				for (int s = 0; s < ct; s++) {
					if (sptCodes[s] == ass.supportingEvent) {
						RemoveEquipmentAssemblyFromItemAct(itemAct, ass.component);
						ass.supportingEvent = "";
						AddEquipmentAssemblyToItemAct(itemAct, ass);
						equAssIndex = 0;
						removed = true;
						break;
					}
				}
				if (!removed) {
					equAssIndex++;
				}
			}
		}
		#endregion

		#region Component Related Functions
		public delegate void ComponentModifyProgressNotify(COMPONENT_MODIFY_STEP step, int processedCount, int totalCount);
		public enum COMPONENT_MODIFY_STEP
		{
			GETTING_ITEMS_THAT_INCLUDE_COMPONENTS = 0,
			GETTING_PRICES_FOR_ITEMS,
			REMOVING_COMPONENTS_FROM_ITEMS,
			REMOVING_COMPONENTS,
			SETTING_ITEM_PRICES
		}
		private enum COMPONENT_TYPE
		{
			LABOR = 0,
			MATERIAL,
			EQUIPMENT
		}
		#endregion

		#region ClassHelpers
		public class CategorizedPLItems
		{
			public string TagName;
			public List<ItemDoc> Items;
			public List<string> Cat;
			public List<string> Sel;

			public CategorizedPLItems() {
				TagName = "";
				Items = new List<ItemDoc>();
				Cat = new List<string>();
				Sel = new List<string>();
			}
		}
		/// <summary>
		/// Holds values as one string joined by "|". For example, adding "A" then "B" to an empty
		/// start gives "A|B".
		/// </summary>
		internal class SketchTagValues
		{
			private const string SEPARATOR = "|";
			private string _values = "";

			public SketchTagValues(string values) {
				_values = values;
			}
			public void Add(string val) {
				// No separator is written before the first value, so an empty start never gains a
				// leading "|".
				if (_values.Length > 0) { _values += SEPARATOR; }
				_values += val;
			}
			public bool Contains(string val) {
				// This is a plain substring test on the joined text, so it also finds a value
				// inside a longer one or across a separator.
				return _values.Contains(val);
			}
			public new string ToString() { return _values; }
		}
		#endregion

		public delegate void UpdatePLFilterFunc(PLFilterDoc plFilterDoc);
		public delegate void UpdatePLFilterAsyncFunc(PLFilterDoc plFilterDoc, System.Action onComplete);
	}
	#endregion
}
