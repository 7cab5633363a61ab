/*
 * Builds a corrosion-mitigation report from the project's group tree. The constructor walks every
 * group depth first, and for each group that passes the mark filter it picks items the mapping
 * classifies as corrosion-mitigation items. Each one is priced together with the matching
 * cleaning, replacement and repeated items from the same group, and the results are collected in a
 * CorrosionMitigationGrp. A group is appended after its children and only when it holds at least
 * one item. Each group sums its items' amounts rounded to two places, and the top level sums the
 * group totals.
 */
using System.Collections.Generic;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Core.Sys;
using Core.Data;
using Core.Data.Estimation;

namespace Ixrerio.Busi.ProjAccum {
	//------------------------------------------------------------------------------------------

	public class CorrosionMitigationInfo {
		/// <summary>
		/// Mapping state taken from the estimate. It must be set before Accumulate runs, because
		/// GetCMItem and ProcessItem pass it to the mapping lookups.
		/// </summary>
		private IXm8State _xm8State;
		public CorrosionMitigationInfo([NotNull]Settings settings) {
			_xm8State = settings.EstData.Xm8State;
			Accumulate(((ProjectDoc)settings.EstData).RootGroup, settings);
		}

		//------------------------------
		// groups

		private List<CorrosionMitigationGrp> _grps=new List<CorrosionMitigationGrp>();
		public int NumGroups { get { return _grps.Count; } }

		//------------------------------
		// totals

		public double CorrosionCost{get; private set;}
		public double CleaningCost{get; private set;}
		public double ReplacementCost{get; private set;}
		public double TotalCost{ get { return CorrosionCost + CleaningCost + ReplacementCost; } }
		public double ReplacementValue { get; private set; }
		/// <summary>
		/// Positive when replacement would cost more than mitigation. For example, a replacement
		/// value of 500 against costs of 100, 50 and 20 gives 330.
		/// </summary>
		public double MitigationBenefit { get { return ReplacementValue - TotalCost; } }

		//------------------------------
		// misc

		public bool GetNthGroup(int n, out CorrosionMitigationGrp grp) {
			// An index at or past the group count yields false and a null group.
			if (n < _grps.Count) {
				grp = _grps[n];
				return true;
			}
			grp = null;
			return false;
		}

		//------------------------------
		// accumulation

		private void Accumulate([NotNull]GroupingDoc grp, [NotNull]Settings settings) {

			// first recurse because true: order doesn't matter and
			// recursing makes it easier

			GroupingDoc grpKid;
			// Children are accumulated before this group, so descendants appear in the group list
			// ahead of their parent.
			if (grp.GetFirst(out grpKid)) {
				do {
					Accumulate(grpKid, settings);
				} while (grp.GetNext(ref grpKid));
			}

			// now do us if we should

			int docID = grp.ID;
			// The mark filter is checked only after recursing, so marked children of an unmarked
			// group are still reported.
			if (settings.GrpMarksOnly && !settings.GroupMarks.IsMarked(docID)) return;

			string desc = settings.EstData.BuildGroupPath(docID, true, false);
			CorrosionMitigationGrp outGrp = new CorrosionMitigationGrp(desc);

			var items = grp.Items;
			var sumItems = ((ProjectDoc)settings.EstData).SumItems;

			ItemDoc item;
			// Each pass handles one corrosion-mitigation cat/sel not yet in outGrp. ProcessItem
			// adds it to outGrp, which makes GetCMItem skip later items with the same cat/sel, so
			// those repeats are folded into the first one through the identical-item branch of
			// ProcessItem.
			if(GetFirstCMItem(items, sumItems, outGrp, out item)) {
				do {
					bool minusOnly, noMinus, noRC;

					if(ProjAmounts.IsItemInFilter(item, settings, settings.EstData.LIN_DoesItemAccumulate, 
						settings.EstData.GetTransferItem, out minusOnly, out noMinus, out noRC)) {
							ProcessItem(items, item, settings, outGrp, minusOnly, noMinus);
					}
				} while(GetNextCMItem(items, sumItems, outGrp, ref item));
			}

			// don't show folder when it has no items
			if (outGrp.NumItems > 0) {
				// Top-level totals add the group totals, which are already sums of two-place
				// rounded item amounts, without rounding again.
				_grps.Add(outGrp);
				CorrosionCost += outGrp.CorrosionCost;
				CleaningCost += outGrp.CleaningCost;
				ReplacementCost += outGrp.ReplacementCost;
				ReplacementValue += outGrp.ReplacementValue;
			}
		}

		/// <summary>
		/// Both helpers hand the scan to GetCMItem, which may move item forward past entries that
		/// don't qualify; the next helper first steps past the current item.
		/// </summary>
		private bool GetFirstCMItem([NotNull]ItemsDoc items, SumItemsDoc sumItems, CorrosionMitigationGrp cmGrp, out ItemDoc item) {
			return items.GetFirst(out item) && GetCMItem(items, sumItems, cmGrp, ref item);
		}
		private bool GetNextCMItem([NotNull]ItemsDoc items, SumItemsDoc sumItems, CorrosionMitigationGrp cmGrp, ref ItemDoc item) {
			return items.GetNext(ref item) && GetCMItem(items, sumItems, cmGrp, ref item);
		}

		/// <summary>
		/// Scans forward from the given item and leaves item on the first one whose summary entry
		/// maps to a corrosion-mitigation cat/sel not yet in cmGrp. Items with no summary ref, or
		/// whose ref is not found among the summary items, are passed over. Returns false when the
		/// list runs out.
		/// </summary>
		private bool GetCMItem([NotNull]ItemsDoc items, [NotNull]SumItemsDoc sumItems, CorrosionMitigationGrp cmGrp, ref ItemDoc item) {
			SumItemDoc sumItem = default(SumItemDoc);
			do {
				ItemSummaryRefDoc sumRef;
				if (item.GetSummaryRef(out sumRef) && sumItems.GetFromID(sumRef.SumRef, out sumItem)) {
					string cat = sumItem.Cat;
					string sel = sumItem.Sel;
					// A continue inside this do-while still evaluates items.GetNext, so a skipped
					// item advances the cursor.
					if (!CorrosionMitigationMapping.IsCorrosionMitigationItem(_xm8State, cat, sel)) continue;
					if (cmGrp.Exists(cat, sel)) continue;

					return true;
				}
			} while (items.GetNext(ref item));
			return false;
		}

		/// <summary>
		/// Classifies another item of the group relative to the corrosion-mitigation item being
		/// priced.
		/// </summary>
		private enum FoundType { NotFound, IdenticalCM, Cleaning, Replacement };

		/// <summary>
		/// Prices one corrosion-mitigation item: its own extension and replacement value come
		/// first, then every other filtered item of the group is scanned to add repeat, cleaning
		/// and replacement amounts before the result is stored in cmGrp.
		/// </summary>
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		private void ProcessItem([NotNull]ItemsDoc items, ItemDoc item, [NotNull]Settings settings, [NotNull]CorrosionMitigationGrp cmGrp, bool minusOnly, bool noMinus) {
			EstData estData = settings.EstData;

			TransferItemDoc trItem;
			// An item that fails conversion or isn't a plain Item type adds nothing to the group.
			if(!GetTransferItem(estData, item, minusOnly, noMinus, out trItem)) return;

			MappingItem mItem;
			if(!CorrosionMitigationMapping.GetMappingItem(estData.Xm8State,  trItem.Cat, trItem.Sel, out mItem)) return;

			MappingItemInfo clnItmInfo = mItem._clnItm;
			MappingItemInfo replItmInfo = mItem._replItm;

			CorrosionMitigationItm cmItem = new CorrosionMitigationItm(trItem.Cat, trItem.Sel, trItem.Desc);
			int nUnitPriceDecPlaces = estData.QuickLookup.UnitPriceDecPlaces;
			cmItem.CorrosionExtendedAmt = trItem.GetExtendedPrice("+", trItem.Qty, nUnitPriceDecPlaces);	
			
			// do calc for waste
			if (Item.IsItemInListForWaste(Item.BuildCode(replItmInfo._cat, replItmInfo._sel))) {
				// remove as qty
				double removeVal = Calculate.ExtendedCost(trItem.CorrosionMititgationRemoveRC, trItem.Qty, 2);
				// replace as 115% of qty
				double rplVal = Calculate.ExtendedCost(trItem.CorrosionMititgationReplaceRC, SysMath.Round(SysMath.Round(trItem.Qty,2)*1.15,2), null);
				// For example, a qty of 10 gives remove at 10 and replace at 11.50. The replace
				// extension is rounded to two places before the sum, and the sum is rounded again.
				cmItem.ReplacementExtendedValue = SysMath.Round(removeVal + SysMath.Round(rplVal,2),2);
			} else {
				// rr/xhb/wc calc method
				cmItem.ReplacementExtendedValue = Calculate.ExtendedCost(trItem.CorrosionMititgationRemoveRC + trItem.CorrosionMititgationReplaceRC, trItem.Qty, 2);
			}

			ItemDoc aux;
			SumItemsDoc sumItems;
			ItemSummaryRefDoc sumRefAux;
			SumItemDoc sumItemAux = default(SumItemDoc);
			if(items.GetFirst(out aux)) {
				sumItems = ((ProjectDoc)estData).SumItems;
				do {
					bool nRC;
					// The item being priced is skipped, so its own amounts are not counted twice.
					if(aux.ID == item.ID) continue;
					// This call overwrites minusOnly and noMinus, so each aux item is converted
					// with its own filter flags.
					if(!ProjAmounts.IsItemInFilter(aux, settings, settings.EstData.LIN_DoesItemAccumulate, 
						settings.EstData.GetTransferItem, out minusOnly, out noMinus, out nRC)) continue;
					if (aux.GetSummaryRef(out sumRefAux) && sumItems.GetFromID(sumRefAux.SumRef, out sumItemAux)) {
						string cat = sumItemAux.Cat;
						string sel = sumItemAux.Sel;
						FoundType resFound = FoundType.NotFound;
						// A mapped item not yet in the group counts only when its cat/sel equals
						// the priced item's. One with a different cat/sel stays NotFound and never
						// reaches the cleaning or replacement checks, while items already in the
						// group do reach them.
						if (CorrosionMitigationMapping.IsCorrosionMitigationItem(_xm8State, cat, sel) && !cmGrp.Exists(cat, sel)) {
							if ((cat == trItem.Cat) && (sel == trItem.Sel)) {
								resFound = FoundType.IdenticalCM;
							}
						} else if ((cat == clnItmInfo._cat) && (sel == clnItmInfo._sel)) {
							resFound = FoundType.Cleaning;
						} else if ((cat == replItmInfo._cat) && (sel == replItmInfo._sel)) {
							resFound = FoundType.Replacement;
						}

						TransferItemDoc trItemAux;
						if (resFound != FoundType.NotFound && GetTransferItem(estData, aux, minusOnly, noMinus, out trItemAux)) {
							if (resFound == FoundType.IdenticalCM) {
								double qty = trItemAux.Qty;
								double replVal;
								if (Item.IsItemInListForWaste(Item.BuildCode(trItemAux.Cat, trItemAux.Sel))) {
									// remove as qty
									double removeVal = Calculate.ExtendedCost(trItemAux.CorrosionMititgationRemoveRC, qty, 2);
									// replace as 115% of qty
									double rplVal = Calculate.ExtendedCost(trItemAux.CorrosionMititgationReplaceRC, SysMath.Round(SysMath.Round(qty,2)*1.15,2), null);
									replVal = SysMath.Round(removeVal + SysMath.Round(rplVal,2),2);
								} else {
									// rr/xhb/wc calc method
									replVal = Calculate.ExtendedCost(trItemAux.CorrosionMititgationRemoveRC + trItemAux.CorrosionMititgationReplaceRC, qty, 2);
								}
								// Repeat items add only corrosion cost and replacement value to
								// the first item, never cleaning or replacement amounts.
								cmItem.AddIdenticalCorrosionItem(trItemAux.GetExtendedPrice("+", qty, nUnitPriceDecPlaces), replVal);						
							} else if (resFound == FoundType.Cleaning) {
								cmItem.CleaningExtendedAmt += trItemAux.GetExtendedPrice("+", trItemAux.Qty, nUnitPriceDecPlaces);
							} else {
								cmItem.ReplacementExtendedAmt += trItemAux.GetExtendedPrice("&", trItemAux.Qty, nUnitPriceDecPlaces);
							}
						}
					}
				} while(items.GetNext(ref aux));
			}

			// Adding after the scan makes cmGrp.Exists true for this cat/sel, which GetCMItem
			// relies on to skip repeats.
			cmGrp.Add(cmItem);
		}

		//------------------------------
		// misc

		// if cat/sel is not well formed then we assume it is an item we just don't know about, there is nothing we can do
		private static bool GetTransferItem(EstData estData, ItemDoc item, bool minusOnly, bool noMinus, out TransferItemDoc trItem) {
			// Conversion passes "-" when minusOnly, "+" when noMinus, and no code otherwise. Any
			// non-success status or a type other than Item returns false.
			trItem = TransferItemDoc.Create();
			ErrorStatus aux; 
			if (minusOnly) {
				aux = trItem.GetFromLinObj((ProjectDoc)estData, item, "-");
			} else if (noMinus) {// status has to be same as item originally kept
				aux = trItem.GetFromLinObj((ProjectDoc)estData, item, "+");
			} else {
				aux = trItem.GetFromLinObj((ProjectDoc)estData, item);
			}
			if (aux != ErrorStatus.Success) return false;
			if (trItem.Type != Jalterel.Core.Project.TransferItemType.Item) return false;
			return true;
		}
	}

	//------------------------------------------------------------------------------------------

	public class CorrosionMitigationGrp {
		public CorrosionMitigationGrp(string desc) {
			_desc = desc;
		}

		/// <summary>
		/// Keyed by Item.BuildCode of category and selector, so at most one item is stored per
		/// cat/sel.
		/// </summary>
		SysSortedList<string, CorrosionMitigationItm> _items = new SysSortedList<string, CorrosionMitigationItm>();
		string _desc="";

		/// <summary>
		/// When the key already exists the item is not stored, but its amounts are still added to
		/// the totals. Each amount is rounded to two places first, so two items of 0.004 add 0.00,
		/// not the 0.01 that rounding their sum would give.
		/// </summary>
		public void Add([NotNull]CorrosionMitigationItm item) {
			string key = Item.BuildCode(item.Category,item.Selector);
			if(!_items.ContainsKey(key)) {
				_items.Add(key, item);
			}

			CorrosionCost += SysMath.Round(item.CorrosionExtendedAmt,2);
			CleaningCost += SysMath.Round(item.CleaningExtendedAmt,2);
			ReplacementCost += SysMath.Round(item.ReplacementExtendedAmt,2);
			ReplacementValue += SysMath.Round(item.ReplacementExtendedValue, 2);
		}
		public bool Exists(string cat, string sel) {
			return _items.ContainsKey(Item.BuildCode(cat, sel));
		}

		//------------------------------
		// query

		public bool GetNthItem(int n, out CorrosionMitigationItm item) {
			if(n>=_items.Count) {
				item=null;
				return false;
			}
			item=_items.Values[n];
			return true;
		
		}
		public int NumItems{ get{ return _items.Count; } }
		public string Description{ get{ return _desc; } }

		//------------------------------
		// monetary

		public double CorrosionCost { get; private set; }
		public double CleaningCost { get; private set; }
		public double ReplacementCost { get; private set; }
		public double TotalCost { get { return CorrosionCost + CleaningCost + ReplacementCost; } }
		public double ReplacementValue { get; private set; }
		public double MitigationBenefit { get { return ReplacementValue - TotalCost; } }
	}
	//------------------------------------------------------------------------------------------

	public class CorrosionMitigationItm {
		public CorrosionMitigationItm(string cat,string sel,string desc) {
			_cat = cat;
			_sel = sel;
			_desc = desc;
		}

		double _corrosionAmt;
		double _cleaningAmt;
		double _replacementAmt;
		double _replacementValue;
		string _cat = "";
		string _sel = "";
		string _desc = "";

		//------------------------------
		// query

		public string Category{ get{ return _cat;} }
		public string Selector{ get{ return _sel;} }
		public string Description{ get{ return _desc;} }

		//------------------------------
		// monetary

		public double CorrosionExtendedAmt {
			get { return _corrosionAmt; }
			set { _corrosionAmt = value; }
		}
		public double CleaningExtendedAmt {
			get { return _cleaningAmt; }
			set { _cleaningAmt = value; }
		}
		public double ReplacementExtendedAmt {
			get { return _replacementAmt; }
			set { _replacementAmt = value; }
		}
		public double ReplacementExtendedValue {
			get { return _replacementValue; }
			set { _replacementValue = value; }
		}
		public double TotalAmount {
			get { return _corrosionAmt+_cleaningAmt+_replacementAmt; }
		}
		public double MitigationBenefit {
			get { return _replacementValue - TotalAmount; }
		}

		//------------------------------
		// misc

		public void AddIdenticalCorrosionItem(double corrosionCost, double replacementValAmt) {
			// Accumulates rather than sets, so it adds onto whatever CorrosionExtendedAmt and
			// ReplacementExtendedValue already hold.
			_corrosionAmt += corrosionCost;
			_replacementValue += replacementValAmt;
		}
	}
}
