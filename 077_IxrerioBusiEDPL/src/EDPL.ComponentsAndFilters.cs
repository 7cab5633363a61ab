/*
 * Keeps project components and the summary items built from them in step, and answers category,
 * view-filter and component-code queries for transfer items. ModifyComponent and CMP_Delete both
 * go through UpdateSumFromComponentChange, which uses the quick lookup to reach every summary item
 * linked to the component. UpdateSumFromComponents then rebuilds each activity's costs, and the
 * change in unit price is pushed back into the quick lookup. GetComponentItemData builds one list
 * of price-list components per filter on first request and then serves it from _cmpItems;
 * GetCompCode searches those lists. Filter checks rely on ItemViewFilterOptions, and most paths
 * read state through ED and PL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using CoreSysMath = Core.Sys.SysMath;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Core.Data;
using Core.Data.Estimation;
using Core.Interface.ITables;
using CategoriesDoc = Ixrerio.Data.PLDoc.CategoriesDoc;
using CategoryDoc = Ixrerio.Data.PLDoc.CategoryDoc;
using ItemType = Jalterel.Core.Project.TransferItemType;


namespace Ixrerio.Busi.EDPL {
	public partial class EDPL : CSEDPLExchange {

		/// <summary>
		/// Tries three category sources in a fixed order and stops at the first that matches: the
		/// MIL category code, then a transfer category found by GetTransferCatDoc, then a
		/// price-list category when PL is loaded. It returns false when none match. The same trCat
		/// instance is filled by whichever lookup succeeds.
		/// </summary>
		public bool ChangeCategoryForNonStandardMiscSelector(string catCode, [NotNull] TransferItemDoc trItem, int grpID, bool setCalc) {
			TransferCategoryDoc trCat = new TransferCategoryDoc();
			if (catCode == MiscStrings.MILCategoryCode) {
				CountryType country = ED.Xm8State.XCSearchOptions.XCMILSearchCountry;
				// The group is derived from the MIL search country in the current state, while
				// vendor and item IDs are passed as -1.
				SearchResultItem item = new SearchResultItem { GroupID = SearchResultItem.GetContentsGroupId(country), VendorID = -1, ItemID = -1 };
				trItem.GetFromSearchResultItem(ED.Xm8State, ED, grpID, item);
				SetVariationDefaults(trItem);
				// The selector is forced to "MISC", so the activity and the ED fill step both
				// resolve against that selector rather than the item's previous one.
				FillFromMiscSelector("MISC", trItem, grpID, setCalc);
				return true;
			}
			if (GetTransferCatDoc(catCode, trCat)) {
				// Categories marked FromMIL first load the misc MIL data, and the category's
				// description and attributes then overwrite what that step produced.
				if (trCat.FromMIL) {
					trItem.GetFromMiscMIL(ED.Xm8State, ED, grpID);
				}
				trItem.CatDoc = trCat;
				trItem.Desc = trCat.Desc;
				trItem.FillAttributesFromCat(trCat);
				ED.SetLifeExpectancy(ED.Xm8State, trItem);
				return true;
			}
			// This fallback copies attributes only; unlike the transfer-category branch, it does
			// not set the description or the life expectancy.
			if (PL != null) {
				CategoriesDoc plCategories = PL.PLDoc.Categories;
				CategoryDoc plCat;
				if (plCategories.Get(catCode, out plCat)) {
					trCat.FillFromPLCat(plCat);
					trItem.CatDoc = trCat;
					trItem.CatDoc = trCat;
					trItem.FillAttributesFromCat(trCat);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The activity is looked up from the item's current Cat, so the caller must set the
		/// category before calling this.
		/// </summary>
		public void FillFromMiscSelector([NotNull] string realSelCode, [NotNull] TransferItemDoc trItem, int grpID, bool setCalc) {
			trItem.Sel = realSelCode;
			trItem.Act = GetDefaultActivity(trItem.Cat, realSelCode);
			ED.FillMiscTransferItem(trItem, grpID, setCalc);
		}

		/// <summary>
		/// Decides whether the old description was a default one before the helper decides whether
		/// to keep it. For items that are neither Xref nor MIL, the category comparison runs inside
		/// an asynchronous callback, so OriginalItemDesc is only set when that callback fires.
		/// </summary>
		private void SetOrigItemDesc([NotNull] TransferItemDoc oldTrItem, [NotNull] TransferItemDoc newTrItem) {
			bool tryMatchingCatDesc = oldTrItem.Source != SearchResultItem.SourceEnum.Xref && oldTrItem.Cat != MiscStrings.MILCategoryCode;
			if (tryMatchingCatDesc) {
				GetTransferCatDocAsync(oldTrItem.Cat,
							   (success, catDoc) => {
								   bool defaultDescription = oldTrItem.Desc == catDoc.Desc;
								   SetOrigItemDescHelper(oldTrItem, newTrItem, (bool)defaultDescription);
							   });
			} else {
				SetOrigItemDescHelper(oldTrItem, newTrItem, false);
			}
		}

		/// <summary>
		/// If the description is not yet known to be a default, non-Xref items are also compared
		/// with the matching price-list item description.
		/// </summary>
		private void SetOrigItemDescHelper([NotNull] TransferItemDoc oldTrItem, [NotNull] TransferItemDoc newTrItem, bool defaultDescription) {
			if (!defaultDescription && (oldTrItem.Source != SearchResultItem.SourceEnum.Xref) && (PL != null)) {
				Ixrerio.Data.PLDoc.ItemDoc plItem;
				if (PL.GetItem(oldTrItem.Cat, oldTrItem.Sel, out plItem)) {
					defaultDescription = (oldTrItem.Desc == plItem.Description);
				}
			}

			// Preserve the original item description in the new item if the old item is user defined.
			if (!defaultDescription && !ED.Xm8State.ProjDefaults.DoNotPreserveOrigItemDesc
			    && !string.IsNullOrEmpty(oldTrItem.Desc) && (oldTrItem.Desc != newTrItem.Desc)
			    && (oldTrItem.Sel != "MISC" || oldTrItem.Desc != RS.IXRERIO_XFR_USER_DEF_MISC_ITEM)) {
				// For example, an old description "Custom wall" that matches neither the category
				// nor the price-list description, and differs from the new description, is carried
				// over here.
				newTrItem.OriginalItemDesc = oldTrItem.Desc;
			} else {
				// Cleared explicitly so the new item never keeps a stale value when the
				// description is not preserved.
				newTrItem.OriginalItemDesc = String.Empty;
			}
		}

		/// <summary>
		/// Handles three cases. Component-derived items must pass the general filter and then match
		/// the label filter: Labor, Materials and Equipment match on Div and exclude FEE, while
		/// Others accepts only FEE. Attached items are judged by the item they are attached to.
		/// Headers are hidden whenever filtering is enabled with any active filter. Any filter
		/// value not listed in the switch falls through to true.
		/// </summary>
		public bool IsItemInViewFilter([NotNull] Ixrerio.Data.ProjDoc.ItemDoc item, [NotNull] TransferItemDoc transferItem, LabelFilters filters) {
			if (transferItem.Type == ItemType.Item && transferItem.FromComponent) {
				if (!IsItemInViewFilter(transferItem)) return false;
				bool isFee = transferItem.Cat == "FEE";
				bool isFromComponentOtherThanFee = !isFee && transferItem.FromComponent;
				switch (filters) {
					case LabelFilters.Labor:
						return isFromComponentOtherThanFee && transferItem.Div == "L";
					case LabelFilters.Materials:
						return isFromComponentOtherThanFee && transferItem.Div == "M";
					case LabelFilters.Equipment:
						return isFromComponentOtherThanFee && transferItem.Div == "E";
					case LabelFilters.Others:
						return isFee;
					default:
						break;
				}
			} else if (item.Attached) {
				// Filter the attached item according to the filters of its attach item.
				Ixrerio.Data.ProjDoc.ItemDoc attachedToDoc;
				// An attached item whose parent cannot be found or loaded is excluded rather than
				// shown.
				if (!item.GetItemAttachedTo(out attachedToDoc)) return false;
				TransferItemDoc attachedTo = TransferItemDoc.Create();
				if (attachedTo.GetFromLinObj(ED, attachedToDoc, null, ItemFlags.LinFill | ItemFlags.Item | ItemFlags.Attributes) != ErrorStatus.Success) return false;
				// Recurses with the same filters on the parent converted to a transfer item; if
				// the parent passes, control falls through to true.
				if (!IsItemInViewFilter(attachedToDoc, attachedTo, filters)) return false;
			} else if (transferItem.Type == ItemType.Header) {
				if (!item.Attached
				    && ItemViewFilterOptions.Enabled == true
				    && ItemViewFilterOptions.ActiveFilters.Count > 0) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// ItemViewFilterOptions must be assigned before this or the other filter methods are used.
		/// </summary>
		public bool IsItemInViewFilter(TransferItemDoc trItem) {
			return ItemViewFilterOptions.ItemFitsFilter(trItem);
		}

		public void AddItemToViewFilterExceptions(int itemID) {
			ItemViewFilterOptions.AddFilterException(itemID);
		}

		public FilterOptions ItemViewFilterOptions { get; set; }

		/// <summary>
		/// Maps a displayed component code back to the real component code. Each candidate is
		/// translated to its display codes, and the first one whose category equals realCat and
		/// whose display code equals compDispSel wins. Returns an empty string when nothing
		/// matches.
		/// </summary>
		public string GetCompCode(LabelFilters filter, string realCat, string compDispSel) {
			var compItemDataList = GetComponentItemData(filter, realCat);
			string category = null, code = null, desc = null;
			foreach (CompItemData itemData in compItemDataList) {
				itemData.GetDispCodes(Translator, out category, out code, out desc);
				if (itemData.Cat == realCat && code == compDispSel) {
					return itemData.Code;
				}
			}
			return "";
		}

		/// <summary>
		/// Update the project component and, if necessary, the associated contents items.
		/// </summary>
		/// <returns><c>true</c> on success, <c>false</c> otherwise</returns>
		public bool ModifyComponent(int cmpID, [NotNull] Ixrerio.Data.ProjDoc.ComponentDoc component, bool fromReprice, PriceList pl) {
			// isFormula and nFormulaCmpID come from the incoming component, before the stored one
			// is overwritten.
			Ixrerio.Data.ProjDoc.ComponentsDoc cmpContainer = ED.Components;
			int nFormulaCmpID;
			bool isFormula = cmpContainer.Find(component, out nFormulaCmpID);
			Ixrerio.Data.ProjDoc.ComponentDoc origComp;
			if (!cmpContainer.Get(cmpID, out origComp)) return false;
			string origDiv = origComp.Div;
			// The clone keeps the pre-edit values, because Assign mutates origComp and the rate
			// and BSC quantity comparisons below need the old ones.
			Ixrerio.Data.ProjDoc.ComponentDoc clonedCmp = new Ixrerio.Data.ProjDoc.ComponentDoc(origComp);

			bool oldBSCApplied = origComp.BscApplies;
			int origCmpId = origComp.ID;
			origComp.Assign(component); // copy all attributes except item ID into original component
			// The ID is restored after Assign so the stored component keeps its own ID.
			origComp.ID = origCmpId;
			bool newBSCApplies = origComp.BscApplies;

			// if bsc already exists then do not apply for ideal component
			if (!oldBSCApplied && newBSCApplies) {
				ED.SetIdealComponentToApplyBSC(origComp.Code, origCmpId, null, false);
			}

			if (!fromReprice) {
				// Values count as unchanged when CompareDoubles returns 0, so tiny differences
				// never trigger a re-sum.
				bool costChangedBecauseOfRate = Core.Sys.SysMath.CompareDoubles(component.Base, clonedCmp.Base) != 0 || Core.Sys.SysMath.CompareDoubles(component.LabMarkup, clonedCmp.LabMarkup) != 0;
				bool bscQtyChanged = !(CoreSysMath.CompareDoubles(component.BscQty, clonedCmp.BscQty) == 0);

				// Nothing that affects cost changed, so the linked summaries are left untouched.
				if (!costChangedBecauseOfRate && !bscQtyChanged) {
					return true;
				} else if (pl != null) {
					// "L" and "H" share the labor-component lookup. Their flags compare the list's
					// base, markup and BSC quantity with the edited values.
					if (origDiv == "L" || origDiv == "H") {
						LaborComponentDoc cmpFormulaLC;
						if (pl.GetLaborComponent(origComp.Code, out cmpFormulaLC)) {
							origComp.PriceModified = !(CoreSysMath.CompareDoubles(cmpFormulaLC.LabBase, component.Base) == 0 && CoreSysMath.CompareDoubles(cmpFormulaLC.LabMarkup, component.LabMarkup) == 0);
							origComp.BscQtyModified = !(CoreSysMath.CompareDoubles(cmpFormulaLC.BSCQty, component.BscQty) == 0);
						}
					} else if (origDiv == "M") {
						MaterialComponentDoc cmpFormulaMC = null;
						if (pl.GetMaterialComponent(origComp.Code, out cmpFormulaMC)) {
							// After Assign, Base holds the edited value. A list UnitPrice of 12.50
							// with an edited Base of 12.50 leaves PriceModified false.
							origComp.PriceModified = !(CoreSysMath.CompareDoubles(cmpFormulaMC.UnitPrice, origComp.Base) == 0);
						}
					} else if (origComp.Div == "E") {
						EquipmentComponentDoc cmpFormulaEC = null;
						if (pl.GetEquipmentComponent(origComp.Code, out cmpFormulaEC)) {
							origComp.PriceModified = !(CoreSysMath.CompareDoubles(cmpFormulaEC.UnitPrice, origComp.Base) == 0);
						}
					}
				} else {
					// Without a price list to compare against, any change marks the component as
					// modified.
					if (costChangedBecauseOfRate) {
						origComp.PriceModified = true;
					}

					if (bscQtyChanged) {
						origComp.BscQtyModified = true;
					}
				}

				// When only the BSC quantity changed, the flags are updated but the summaries are
				// not re-summed.
				if (!costChangedBecauseOfRate) {
					return true;
				}
			}
			UpdateSumFromComponentChange(cmpID, origDiv, false, fromReprice, pl, component);

			// collapse the component into a formula? (if needed)
			if (isFormula && (!fromReprice || nFormulaCmpID != cmpID || origComp.Div != "L")) {
				if (!ED.CollapseComponent(nFormulaCmpID, cmpID)) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The division is read before deletion because the summary update needs it. The quick
		/// lookup entry is removed last because UpdateSumFromComponentChange finds the affected
		/// summaries through the quick lookup's links for cmpID.
		/// </summary>
		public bool CMP_Delete(int cmpID) {
			Ixrerio.Data.ProjDoc.ComponentsDoc cmpContainer = ED.Components;
			Ixrerio.Data.ProjDoc.ComponentDoc comp;
			if (!cmpContainer.Get(cmpID, out comp)) return false;
			string div = comp.Div;
			if (!ED.CMP_DirectDel(cmpID)) return false;
			UpdateSumFromComponentChange(cmpID, div, true);
			ED.QuickLookup.RemoveComponent(cmpID);
			return true;
		}

		private void UpdateSumFromComponentChange(int cmpID, string div, bool fromDelete) {
			UpdateSumFromComponentChange(cmpID, div, fromDelete, false, null, null);
		}

		/// <summary>
		/// Performs different updates depending on whether the change is a reprice or simply a change to the component's design.
		/// </summary>
		private void UpdateSumFromComponentChange(int cmpID, string div, bool fromDelete, bool fromReprice, PriceList pl, Ixrerio.Data.ProjDoc.ComponentDoc component) {
			// Each summary item linked to the component is walked activity by activity. The old
			// unit price is added up before any assembly changes. Matching assemblies are then
			// removed on delete, or get a new DirectYield on reprice. Each activity's price is
			// then recomputed. Example: activities moving from 10 and 5 to 11 and 5 give an old
			// total of 15 and a new total of 16.
			int numSumLookups = ED.QuickLookup.GetCmpNumSumLinks(cmpID);
			for (int i = 0; i < numSumLookups; ++i) {
				int sumItemID = ED.QuickLookup.GetCmpNthSumLink(cmpID, i);
				SumItemDoc sumItem;
				ED.Get(sumItemID, out sumItem);
				SumActivitiesDoc sumActivities = sumItem.SumActivities;
				double oldUnitPrice = 0;
				double newUnitPrice = 0;
				SumActivityDoc sumAct;
				if (sumActivities.GetFirst(out sumAct)) {
					do {
						oldUnitPrice += ED.SUM_GetActUnitPrice(sumAct, false);
						SumAssembliesDoc sumAssemblies = sumAct.SumAssemblies;
						SumAssemblyDoc sumAsm = null;
						if (sumAssemblies.GetFirst(out sumAsm)) {
							string actCode = sumAct.Act;
							do {
								if (sumAsm.CmpRef == cmpID) {
									if (fromDelete) {
										sumAssemblies.Remove(sumAsm);
									} else if (fromReprice && pl != null) {
										LaborEfficienciesType effType = ED.Prm.LaborEfficienciesTypeValue;
										TransferItemDoc trItem = TransferItemDoc.Create();
										if (trItem.GetFromPriceList(pl, sumItem.Cat, sumItem.Sel, actCode,
															ItemFlags.UnitPrice | ItemFlags.LaborBurden | ItemFlags.Components
															, effType) == ErrorStatus.Success) {
											TransferItemActivityDoc trAct = trItem.FindActivity(actCode);
											if (trAct != null) {
												TransferItemAssembliesDoc trAsms = trAct.ItemAssemblies;
												TransferItemAssemblyDoc trAsm = null;
												// The project component is converted with
												// PriceModified cleared before it is looked up among
												// the price-list item's assemblies.
												var cmpPSJob = TransferComponentDoc.CreateFromProj(component);
												cmpPSJob.PriceModified = false;
												if (trAsms.FindComponent(cmpPSJob, out trAsm)) {
													sumAsm.DirectYield = trAsm.DirectYield;
												}
											}
										}
									}
								}
							} while (sumAssemblies.GetNext(ref sumAsm));
						}
						// Re-sum actual unit prices
						newUnitPrice += UpdateSumFromComponents(sumItem, sumAct, div, ED.QuickLookup.UnitPriceDecPlaces);
					} while (sumActivities.GetNext(ref sumAct));

					// Credit items add a negated difference, so 15 and 16 become -15 and -16.
					if (sumItem.IsCredit) {
						oldUnitPrice = -oldUnitPrice;
						newUnitPrice = -newUnitPrice;
					}

					// Update the quick lookup.
					ED.AddSumUnitDiffToQuickLookup(sumItemID, oldUnitPrice, newUnitPrice);
				}
			}
		}

		/// <summary>
		/// The changed division's cost fields on the activity are zeroed, rebuilt from components
		/// and copied back into the summary activity. The method returns that activity's new unit
		/// price, or 0 if the activity is missing from the transfer item.
		/// </summary>
		private double UpdateSumFromComponents([NotNull] SumItemDoc sumItem, [NotNull] SumActivityDoc sumAct, string div, int numUnitPriceDecPlaces) {
			TransferItemDoc sumTrItem = TransferItemDoc.Create();
			sumTrItem.GetFromSum(ED, sumItem);
			TransferItemDoc unmatchedTrItem = TransferItemDoc.Create();
			unmatchedTrItem.GetFromSum(ED, sumItem.ID);
			TransferItemActivityDoc trAct = sumTrItem.FindActivity(sumAct.Act);
			if (trAct == null) return 0;
			// Only the fields of the changed division are cleared; any other division code clears
			// nothing before repricing.
			switch (div) {
				case "L":
				case "H":
					trAct.LabBase = 0;
					trAct.LabBurden = 0;
					trAct.LabMarkup = 0;
					break;
				case "M":
					trAct.MatCS = 0;
					trAct.MatNCS = 0;
					break;
				case "E":
					trAct.Equipment = 0;
					break;
				default:
					break;
			}
			trAct.RepriceFromComponents(numUnitPriceDecPlaces);
			if (div == "L" || div == "H") {
				// Labor burden depends on the rebuilt labor base, so it is recomputed after
				// repricing.
				trAct.RecomputeLabBurForProjItemAct(ED);
				sumAct.LabBurden = trAct.LabBurden;
			}
			SetPriceFlags(sumTrItem, unmatchedTrItem, GetComparePriceList());
			sumAct.LabBase = trAct.LabBase;
			sumAct.LabMarkup = trAct.LabMarkup;
			sumAct.MatCS = trAct.MatCS;
			sumAct.MatNCS = trAct.MatNCS;
			sumAct.Equ = trAct.Equipment;
			sumAct.UnitPriceModified = sumTrItem.UnitPriceModified;
			return ED.SUM_GetActUnitPrice(sumAct, false);
		}

		/// <summary>
		/// The list is cached before it is filled, so if PL is null on the first request, an empty
		/// list is what gets cached for that filter. For All, components are added in this order:
		/// materials, labor, equipment.
		/// </summary>
		public List<CompItemData> GetComponentItemData(LabelFilters filterType) {
			if (_cmpItems == null) {
				_cmpItems = new SysSortedList<LabelFilters, List<CompItemData>>();
			}

			if (!_cmpItems.ContainsKey(filterType)) {
				List<CompItemData> newList = new List<CompItemData>();
				_cmpItems.Add(filterType, newList);
				if (PL != null) {
					Ixrerio.Data.PLDoc.ComponentsDoc cmpContainer = PL.PLDoc.Components;
					if (filterType == LabelFilters.All || filterType == LabelFilters.Materials) {
						MaterialComponentDoc mc;
						if (cmpContainer.MaterialComponents.GetFirst(out mc)) {
							do {
								var cmpItem = GetComponentItemData(mc);
								newList.Add(cmpItem);
							} while (cmpContainer.MaterialComponents.GetNext(ref mc));
						}
					}
					if (filterType == LabelFilters.All || filterType == LabelFilters.Labor) {
						LaborComponentDoc lc;
						if (cmpContainer.LaborComponents.GetFirst(out lc)) {
							do {
								var cmpItem = GetComponentItemData(lc);
								newList.Add(cmpItem);
							} while (cmpContainer.LaborComponents.GetNext(ref lc));
						}
					}
					if (filterType == LabelFilters.All || filterType == LabelFilters.Equipment) {
						EquipmentComponentDoc ec;
						if (cmpContainer.EquipmentComponents.GetFirst(out ec)) {
							do {
								var cmpItem = GetComponentItemData(ec);
								newList.Add(cmpItem);
							} while (cmpContainer.EquipmentComponents.GetNext(ref ec));
						}
					}
				}
			}
			return _cmpItems[filterType];
		}

		public List<CompItemData> GetComponentItemData(LabelFilters filterType, string filterCat) {
			var data = GetComponentItemData(filterType);
			if (!string.IsNullOrEmpty(filterCat)) {
				// A non-empty category returns a new filtered list. Otherwise the cached list
				// itself is returned, and changes a caller makes to it change the cache.
				return data.Where(cmpItm => cmpItm.Cat == filterCat).ToList();
			}
			return data;
		}

		/// <summary>
		/// Requires PL to be loaded. The category comes from the code's category piece, but falls
		/// back to the division's default when the code has no item piece or the category is
		/// unknown. Labor's price is base plus burden plus markup, for example 30 + 6 + 4 = 40. Any
		/// other document type yields null.
		/// </summary>
		public CompItemData GetComponentItemData(XactDocContained compDoc) {
			CategoryDoc cat;
			string plCatCode;
			string plItemCode;

			if (compDoc is MaterialComponentDoc) {
				MaterialComponentDoc mc = (MaterialComponentDoc) compDoc;
				string defCat = DivType.GetDefCatForCmpItems("M");
				Item.ExtractCodePieces(mc.Code, out plCatCode, out plItemCode);
				if (string.IsNullOrEmpty(plItemCode) || !PL.PLDoc.Categories.Get(plCatCode, out cat)) {
					plCatCode = defCat;
				}
				return new CompItemData("M", mc.Code, mc.Desc, plCatCode, mc.Unit, mc.UnitPrice);
			}
			LaborComponentDoc lc = compDoc as LaborComponentDoc;
			if (lc != null) {
				string defCat = DivType.GetDefCatForCmpItems("L");
				Item.ExtractCodePieces(lc.Code, out plCatCode, out plItemCode);
				// Because && binds tighter than ||, the last test reads (!ED.IsTAM && plCatCode !=
				// defCat). Outside TAM, only the default category is accepted.
				if (string.IsNullOrEmpty(plItemCode) || !PL.PLDoc.Categories.Get(plCatCode, out cat) || !ED.IsTAM && plCatCode != defCat) {
					plCatCode = defCat;
				}
				double cmpBurden = PL.GetLaborBurden(lc);
				return new CompItemData("L", lc.Code, lc.Desc, plCatCode, lc.Unit, lc.LabBase + cmpBurden + lc.LabMarkup);
			}
			EquipmentComponentDoc ec = compDoc as EquipmentComponentDoc;
			if (ec != null) {
				string defCat = DivType.GetDefCatForCmpItems("E");
				Item.ExtractCodePieces(ec.Code, out plCatCode, out plItemCode);
				if (string.IsNullOrEmpty(plItemCode) || !PL.PLDoc.Categories.Get(plCatCode, out cat) || !ED.IsTAM && plCatCode != defCat) {
					plCatCode = defCat;
				}
				return new CompItemData("E", ec.Code, ec.Desc, plCatCode, ec.Unit, ec.UnitPrice);
			}
			return null;
		}
	}
}
