using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Interface.ITables;
using Ixrerio.Data;
using Sketch.Interface;

namespace Ixrerio.Busi.EDPL
{
	public partial class EDPL : CSEDPLExchange
	{
		public bool GetTransferCatDoc(string catCode, TransferCategoryDoc catDoc)
		{
			CategoriesDoc catsDoc = ED.Categories;
			CategoryDoc catDocFromBase;
			// Lookup order: estimate categories first, then the price list (only if the category
			// is in the valid list), then the master item list grouped by services value; the
			// first match wins.
			if (catsDoc.Get(catCode, out catDocFromBase))
			{
				catDoc.FillFromProjCat(catDocFromBase);
				catDoc.FromMIL = false;
				return true;
			}

			if (ED.PriceListAvailable)
			{
				CategoryList catList = GetValidCategoriesList(LabelFilters.All);
				// Apostrophes are removed before the price list lookup, but the master item list
				// below compares against the stripped code as well.
				catCode = catCode.Replace("'", "");	// IDR003600 For whatever reason, the DU db has categories such as F'INS in the CommClassCategory table, which explains why that category exists in the category list returned from the sproc.
				if (catList.Exists(catCode))
				{
					Ixrerio.Data.PLDoc.CategoriesDoc pcats = PL.PLDoc.Categories;
					Ixrerio.Data.PLDoc.CategoryDoc pcatDoc;
					if (pcats.Get(catCode, out pcatDoc))
					{
						catDoc.FillFromPLCat(pcatDoc);
						catDoc.FromMIL = false;
						return true;
					}
				}
			}

			// Master item list matches set no FromMIL value here; FillFromMIL is left to decide
			// it.
			MILCatsByGroup byGroup = MILCatCache.GetCategories(_estData.Xm8State);

			foreach (KeyValuePair<decimal, CatCodeAndDescs> pair in byGroup)
			{
				decimal milServices = pair.Key;
				CatCodeAndDescs catCodeAndDescs = pair.Value;
				foreach (CatCodeAndDesc cad in catCodeAndDescs)
				{
					string milCatCode = cad.Code;
					if (catCode == milCatCode)
					{
						catDoc.FillFromMIL(milServices, milCatCode, cad.Desc);
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// OnComplete runs once: right away when the estimate has the category, otherwise from the
		/// category list callback, so it may run before or after this method returns.
		/// </summary>
		public void GetTransferCatDocAsync(string catCode, Action<bool /* success */, TransferCategoryDoc /* catDoc */> OnComplete)
		{
			bool found = false;
			TransferCategoryDoc catDoc = new TransferCategoryDoc();

			CategoriesDoc catsDoc = ED.Categories;
			CategoryDoc catDocFromBase;
			if (catsDoc.Get(catCode, out catDocFromBase))
			{
				catDoc.FillFromProjCat(catDocFromBase);
				catDoc.FromMIL = false;
				found = true;
				OnComplete(found, catDoc);
			}

			// If we are here, we don't have this category in the estimate. Get the full category list.
			if (!found)
			{
				LabelFilters filterToUse = LabelFilters.All;
				// The category list is fetched even when no price list is available, because the
				// callback also covers the master item list fallback.
				GetValidCategoriesListAsync(filterToUse, delegate(CategoryList catList)
					{
						if (ED.PriceListAvailable)
						{
							catCode = catCode.Replace("'", "");	// IDR003600 For whatever reason, the DU db has categories such as F'INS in the CommClassCategory table, which explains why that category exists in the category list returned from the sproc.
							if (catList.Exists(catCode))
							{
								Ixrerio.Data.PLDoc.CategoriesDoc pcats = PL.PLDoc.Categories;
								Ixrerio.Data.PLDoc.CategoryDoc pcatDoc;
								if (pcats.Get(catCode, out pcatDoc))
								{
									catDoc.FillFromPLCat(pcatDoc);
									catDoc.FromMIL = false;
									found = true;
								}
							}
						}

						if (!found)
						{
							MILCatsByGroup byGroup = MILCatCache.GetCategories(_estData.Xm8State);

							foreach (KeyValuePair<decimal, CatCodeAndDescs> pair in byGroup)
							{
								decimal milServices = pair.Key;
								CatCodeAndDescs catCodeAndDescs = pair.Value;
								foreach (CatCodeAndDesc cad in catCodeAndDescs)
								{
									string milCatCode = cad.Code;
									if (catCode == milCatCode)
									{
										catDoc.FillFromMIL(milServices, milCatCode, cad.Desc);
										found = true;
										break; // Break the foreach (CatCodeAndDesc cad in catCodeAndDescs)
									}
								}

								if (found)
									break; // Break the foreach (KeyValuePair<decimal, CatCodeAndDescs> pair in byGroup)
							}
						}
						OnComplete(found, catDoc);
					}); // End delegate(Void)
			} // End if (!found)
		} // End GetTransferCatDocAsync()

		public bool IsContentsItem([NotNull] TransferItemDoc trItemDoc)
		{
			bool retVal = false;

			// Without the PLHasIsContents feature nothing counts as contents, not even master item
			// list items.
			if (!ED.Xm8State.IsAvailable(AvailableEnum.PLHasIsContents))
				return false;

			if (trItemDoc.Cat == MiscStrings.MILCategoryCode)
				return true;

			switch (trItemDoc.Source)
			{
				case SearchResultItem.SourceEnum.linItem:
				// A price list item whose category is not found in the price list, or when there
				// is no price list, is not treated as contents.
				case SearchResultItem.SourceEnum.priceListItem:
					if (PL != null)
					{
						foreach (Ixrerio.Data.PLDoc.CategoryDoc catDoc in PL.PLDoc.Categories)
						{
							if (catDoc.Code == trItemDoc.Cat)
							{
								if (!catDoc.IsContents)
									break;

								retVal = true;

								break;
							}
						}
					}
					break;

				case SearchResultItem.SourceEnum.MIL:
				// Master item list and any unlisted source are always treated as contents.
				default:
					retVal = true;
					break;
			}

			return retVal;
		}

		public void GetDefaultCatCodeAsync(int grpID, int prevID, LabelFilters filter, [NotNull] Action<bool /* found */, string /* catCode */, int /* Index */> OnComplete)
		{
			GetValidCategoriesListAsync(filter, delegate(CategoryList catList)
				{
					bool found = false;
					string categoryCode = "";
					int index = -1;
					if (catList.Count > 0)
					{
						// A previous ID that is no longer in the group is replaced with the
						// group's last item.
						if (prevID != 0 && !ED.IsObjectInGroup(grpID, prevID))
							found = ED.GetLastItemInGrp(grpID, out prevID);

						// Catches taps on the lastItemInGroupPrevInfo.
						if (prevID < 0)
							found = ED.GetLastItemInGrp(grpID, out prevID);

						if (prevID != 0)
						{
							SumItemDoc prevSum;
							Ixrerio.Data.PLDoc.ItemDoc itemDoc;
							string projCat = "";
							string projSel;

							// Short-circuits: the price list MISC item of the previous item's
							// category is looked up only if the previous item resolves, and the
							// selection only if that item exists.
							found = ED.Get(ED.GetSumIDFromLinID(prevID), out prevSum) && PL.GetItem(prevSum.Cat, "MISC", out itemDoc) &&
								ED.GetItemCategorySelection(itemDoc, out projCat, out projSel);

							if (found)
							{
								categoryCode = projCat;
							}
						}

						// found depends only on whether a category code was resolved; earlier
						// results of found are overwritten.
						found = categoryCode.Length > 0;
						// With no code resolved, the index of the list's first entry is returned,
						// or -1 if it has none.
						if (!found && !catList.Get(1, out index))
							index = -1;
					} // End if (catList.Count > 0)

					OnComplete(found, categoryCode, index);
				});
		}

		/// <summary>
		/// Gets the list of selections that are displayed with catCode. Returns category selection codes converted to
		/// the display codes of the current xp7 locale.
		/// </summary>
		/// <param name="filter">The filter.</param>
		/// <param name="realCatCode">The real cat code.</param>
		/// <returns></returns>
		public List<string> GetAvailableDisplaySels(LabelFilters filter, string realCatCode)
		{
			List<string> availableSels = new List<string>();

			// For line item filters, selections come from summary items already in the estimate
			// and then from the price list; any other filter uses component item data.
			if (filter == LabelFilters.All || filter == LabelFilters.LineItem)
			{
				SumItemsDoc sumItemsDoc = ED.SumItems;
				SumItemDoc sumItemDoc;
				if (sumItemsDoc.GetFirst(out sumItemDoc))
				{
					do
					{
						if (sumItemDoc.Cat == realCatCode && sumItemDoc.Sel != "MISC")
						{
							string dispSel = Translator.SelCodeToDisplay(realCatCode, sumItemDoc.Sel);
							availableSels.Add(dispSel);
						}
					} while (sumItemsDoc.GetNext(ref sumItemDoc));
				}

				if (PL != null)
				{
					List<string> itemsList = _priceList.GetItemListForCategory(null, realCatCode);
					foreach (string item in itemsList)
					{
						string catToss;
						string selCode;
						Item.ExtractCodePieces(item, out catToss, out selCode);
						string dispSel = Translator.SelCodeToDisplay(realCatCode, selCode);

						if (dispSel.Length > 0 && !availableSels.Contains(dispSel))
						{
							availableSels.Add(dispSel);
						}
					}
				}
			}
			else
			{
				List<EstimateData.CompItemData> compItemData = GetComponentItemData(filter, realCatCode);
				string cat = null;
				string sel = null;
				string dispSel = null;
				foreach (EstimateData.CompItemData cid in compItemData)
				{
					cid.GetDispCodes(Translator, out cat, out dispSel, out sel);
					availableSels.Add(dispSel);
				}
			}  // End else

			// The check uses the raw code "MISC" while the added value is its display form, so a
			// locale whose display differs can lead to a duplicate entry.
			if (!availableSels.Contains("MISC"))
			{
				availableSels.Add(Translator.SelCodeToDisplay(realCatCode, "MISC"));
			}

			// Entries are sorted by display text, not by selection code.
			availableSels.Sort();

			return availableSels;
		}


		public string GetDefaultActivity(string catCode, string selCode)
		{
			// DMO always uses the "-" activity, whatever the parameters or price list say.
			if (catCode == "DMO")
				return "-";
			
			string prmAct = _estData.Prm.DefaultActivity;
			// An empty parameter default falls back to "+".
			if (prmAct.Length == 0)
				prmAct = "+";

			if (selCode == "MISC")
				return prmAct;

			Ixrerio.Data.PLDoc.ItemDoc itemDoc;
			if (PL != null && PL.GetItem(catCode, selCode, out itemDoc))
				return GetDefaultActivity(itemDoc);

			return prmAct;
		}

		public string GetDefaultActivity([NotNull] Ixrerio.Data.PLDoc.ItemDoc itemDoc)
		{
			if (itemDoc.Category == "DMO") return "-";
			
			// Voodoo because of sticky categories/selections.
			// If the current default activity exists in the item, then use it.
			string prmAct = _estData.Prm.DefaultActivity;
			// A parameter default is used only if the item supports it; otherwise the price list
			// default, then the item's first activity, then an empty string when the item has no
			// activities.
			if (prmAct.Length > 0 && itemDoc.ActExists(prmAct))
				return prmAct;

			// Otherwise try to use the PL default activity
			prmAct = itemDoc.DefaultActivity;
			if (!itemDoc.ActExists(prmAct))
			{
				// If that fails use the first activity in the list.
				Ixrerio.Data.PLDoc.ItemActivityDoc itemActDoc;
				if (!itemDoc.GetFirst(out itemActDoc))
					return string.Empty;

				prmAct = itemActDoc.Act;
			}

			return prmAct;
		}

		public string GetLegalActivities(string catCode, string selCode, bool fromComponent)
		{
			// This must be here because the code that follows will find the labor/material/equipment
			// details in a dmo category.
			if (catCode == "DMO")
				return "-";

			if (fromComponent)
				return "+";

			// Get the category selection details.
			if (selCode == "MISC")
			{
				string miscLegalActs = string.Empty;
				ActivityInfo[] legalActivities = Act.LegalActivityList;
				for (int i = 0, max = legalActivities.Length; i < max; i++)
				{
					miscLegalActs += legalActivities[i].Act;
				}
				return miscLegalActs;
			}

			string legalActs = string.Empty;
			Ixrerio.Data.PLDoc.ItemDoc itemDoc = null;
			bool foundPLActs = false;

			if (PL != null && PL.GetItem(catCode, selCode, out itemDoc))
			{
				foundPLActs = true;

				// Get the list of legal activities from the catalog
				legalActs = itemDoc.GetLegalActivities();

				// This loop is useless. It must have been put here only to initialize a few
				// items in the look-up memory cache.
				foreach (char c in legalActs)
				{
					Ixrerio.Data.PLDoc.ItemActivityDoc itemActDoc;
					itemDoc.Get(c.ToString(), out itemActDoc);
				}
			}

			//See IDR001300 for the reason for this loop
			SumItemDoc sumItemDoc;
			// Activities already used by user lines for this category and selection stay legal
			// even when the catalog does not list them.
			if (_estData.GetFirstSum(catCode, selCode, null, null, SumType.Items, out sumItemDoc))
			{
				do
				{
					string act = sumItemDoc.Act;
					if (legalActs.IndexOf(act) == -1)
					{
						legalActs += act;
					}
				} while (_estData.GetNextSum(catCode, selCode, null, null, SumType.Items, sumItemDoc, out sumItemDoc));
			}

			// If the catalog says the item has a flat rate item, make sure there are + and - activities
			if (legalActs.IndexOf("&") != -1)
			{
				if (legalActs.IndexOf("-") == -1)	// IDR000836
					legalActs += "-";
				
				if (legalActs.IndexOf("+") == -1)	// IDR000836
					legalActs += "+";
			}
			
			// Why is this here? Why can't labor and material and equality be together?
			if (legalActs.IndexOf("&") == -1 && legalActs.IndexOf("-") != -1 && legalActs.IndexOf("+") != -1)
				legalActs += "&";

			// Without a price list item the full legal list replaces the result, but only when
			// PLHasExtrasDemoActivities is available; otherwise the estimate-derived list is kept.
			if (legalActs.Length == 0 || !foundPLActs)
			{
				if (ED.Xm8State.IsAvailable(AvailableEnum.PLHasExtrasDemoActivities))
				{
					legalActs = string.Empty;
					ActivityInfo[] legalActivities = Act.LegalActivityList;
					for (int i = 0, max = legalActivities.Length; i < max; i++)
						legalActs += legalActivities[i].Act;
				}
			}

			// "M" and "I" are added only for price list items whose "+" activity has material
			// assemblies, or equipment or labor assemblies.
			if (legalActs.IndexOf("+") >= 0)
			{
				// See XM008014
				if (legalActs.IndexOf("M") < 0 && itemDoc != null)
				{
					Ixrerio.Data.PLDoc.ItemActivityDoc itemActDoc;
					if (itemDoc.Get("+", out itemActDoc) && !string.IsNullOrEmpty(itemActDoc.GetRawMaterialAssemblyList()))
						legalActs += "M";

				}

				if (legalActs.IndexOf("I") < 0 && itemDoc != null)
				{
					Ixrerio.Data.PLDoc.ItemActivityDoc itemActDoc;
					if (itemDoc.Get("+", out itemActDoc))
					{
						if (!string.IsNullOrEmpty(itemActDoc.GetRawEquipmentAssemblyList()) ||
							!string.IsNullOrEmpty(itemActDoc.GetRawLaborAssemblyList()))
							legalActs += "I";
					}
				}
			}

			return legalActs;
		}

		/// <summary>
		/// retCalc is an input as well; a value passed in is kept when no price list item is found,
		/// and an empty result becomes "1".
		/// </summary>
		public void GetDefaultCalculation(string catCode, string selCode, [NotNull] ref string retCalc)
		{
			Ixrerio.Data.PLDoc.ItemDoc itemDoc;
			if (PriceListAvailable && PL != null && PL.GetItem(catCode, selCode, out itemDoc))
				retCalc = itemDoc.Calculation;
			if (retCalc.Length == 0)
				retCalc = "1";
		}

		public bool SUM_ModifyIgnoreSplit(int sumID, [NotNull] TransferItemDoc trItem, out int newSumID, bool fromReprice, GroupMarks groupMarks)
		{
			int newSplitIdIgnored;
			return SUM_Modify(sumID, trItem, out newSumID, out newSplitIdIgnored, fromReprice, groupMarks, false, false, false, false, false, false, false, false, false);
		}

		public bool SUM_Modify(int sumID, [NotNull] TransferItemDoc trItem, out int newSumID, out int newSplitID, bool fromReprice, GroupMarks groupMarks)
		{
			return SUM_Modify(sumID, trItem, out newSumID, out newSplitID, fromReprice, groupMarks, false, false, false, false, false, false, false, false, false);
		}

		public bool SUM_Modify(int sumID, [NotNull] TransferItemDoc trItem, out int newSumID, out int newSplitID, bool fromReprice, GroupMarks groupMarks,
			bool modifyDeprecType, bool modifyRecoverable, bool modifyAge, bool modifyUse, bool modifyDeprec, 
			bool modifyCalc, bool useDefaultCovs, bool modifyPWI, bool modifyDR)
		{ // Note: the presence of this method causes the side effect of possibly removing a calc variable link to a
			// labor minimum line.
			newSumID = 0;
			newSplitID = -1;
			
			TransferItemDoc trItemIn = trItem.Clone();

			QuickLookup quickLookup = ED.QuickLookup;

			int numLinks = quickLookup.GetSumNumLinLinks(sumID);
			// Link IDs are copied up front because each pass deletes and reinserts a line item,
			// which can change what the lookup returns for the nth link.
			int[] linIDs = new int[numLinks];

			for (int i = 0; i < numLinks; ++i)
			{
				linIDs[i] = quickLookup.GetSumNthLinLink(sumID, i).LinID;
			}

			SumItemDoc prevSumItemDoc;
			ED.Get(sumID, out prevSumItemDoc);

			IHost host = ED.SketchHost;
			bool flooringStateChanged = false;
			GroupingDoc grpDoc = null;
			ItemDoc itemSibDoc = null;

			for (int i = 0; i < numLinks; i++)
			{
				int linID = linIDs[i];
				ItemDoc itemDoc;
				ED.Get(linID, out itemDoc);

				bool groupMarked = true;
				if (groupMarks != null)
					groupMarked = ED.IsItemInMarkedGrouping(linID, groupMarks);

				if (groupMarked)
				{
					TransferItemDoc transferItemDoc = TransferItemDoc.Create();
					transferItemDoc.GetFromLinObj(ED, itemDoc, null, ItemFlags.Grouping | ItemFlags.Assemblies | ItemFlags.Calculation | ItemFlags.Depreciation);

					SetOrigItemDesc(transferItemDoc, trItemIn);

					// Variables not being sent back from advanced item dialog (trItemIn) need to be set back to the original value
					trItemIn.RefItemID = transferItemDoc.RefItemID;
					trItemIn.Bold = transferItemDoc.Bold;
					trItemIn.Underline = transferItemDoc.Underline;
					trItemIn.Availability = transferItemDoc.Availability;
					trItemIn.Replaces = transferItemDoc.Replaces;
					trItemIn.Scenario = transferItemDoc.Scenario;
					trItemIn.LineNumber = transferItemDoc.LineNumber;
					trItemIn.SKU = transferItemDoc.SKU;
					trItemIn.SketchOptions = transferItemDoc.SketchOptions;

					// Tags are appended, so with several marked line items the clone builds up the
					// tags of each one in turn.
					foreach (Tag tag in transferItemDoc.Tags)
					{
						trItemIn.Tags.Add(tag);
					}
					trItemIn.TagsEdited = transferItemDoc.TagsEdited;

					// Each modifyX flag that is false restores that field from the stored line
					// item, so only the fields the caller chose to change come from trItem.
					if (!modifyCalc)
					{
						trItemIn.Calc = transferItemDoc.Calc;
						trItemIn.Qty = transferItemDoc.Qty;
						trItemIn.LinXpertVars = transferItemDoc.LinXpertVars;
					}

					if (!modifyDeprecType)
					{
						trItemIn.DeprecType = transferItemDoc.DeprecType;
					}

					if (!modifyRecoverable)
					{
						trItemIn.Recoverable = transferItemDoc.Recoverable;
					}

					if (!modifyAge)
					{
						trItemIn.Age = transferItemDoc.Age;
					}

					if (!modifyDeprec)
					{
						trItemIn.Deprec = transferItemDoc.Deprec;
					}

					// This runs after the calc and quantity are restored and before the reprice
					// fields below.
					_estData.MakeUnitCostChangedModifications(trItemIn, itemDoc);

					// Always preserve these
					if (fromReprice)
					{
						trItemIn.DeprecUse = transferItemDoc.DeprecUse;
						trItemIn.SalvageType = transferItemDoc.SalvageType;
						
						if (_estData.IsDefect28Su4ResetRepriceFlagSet() && trItemIn.CreditItem)
						{
							trItemIn.SalvageAmount = 0;
						}
						else
						{
							TransferItemActivityDoc activityDoc = trItemIn.FindActivity("+");
							if (activityDoc != null)
							{
								double origSalvage = transferItemDoc.SalvageAmount;
								double maxSalv = activityDoc.GetExtendedPrice(trItemIn.Qty, true, trItemIn.Homeowner, trItemIn.CreditItem, ED.QuickLookup.UnitPriceDecPlaces);
								// Salvage is capped at the extended price of the "+" activity, so
								// with an original salvage of 120 and a maximum of 100 the result
								// is 100.
								trItemIn.SalvageAmount = SysMath.CompareDoubles(origSalvage, maxSalv) > 0 ? maxSalv : origSalvage;
							}
						}

						trItemIn.RestoredMaterials = transferItemDoc.RestoredMaterials;
					}

					if (useDefaultCovs && itemDoc.GetGroup(out grpDoc))
					{
						_estData.GetDefaultCoverage(grpDoc, out int coverageID, out int subLimitCoverageID);

						trItemIn.KnownCoverageID = coverageID;
						trItemIn.KnownSubLimitCoverageID = subLimitCoverageID;
					}

					// Runs after the reprice branch, so with modifyUse false DeprecUse comes from
					// the stored item even when fromReprice is true.
					if (!modifyUse)
					{
						trItemIn.DeprecUse = transferItemDoc.DeprecUse;
					}

					if (!modifyPWI)
					{
						trItemIn.PaidIfIncurred = transferItemDoc.PaidIfIncurred;
					}

					if (!modifyDR)
					{
						trItemIn.MarkedForReplacement = transferItemDoc.MarkedForReplacement;
					}

					// There are a number of problems with the next two lines. They do produce positions for inserting the
					// new object. But they lose information about position in the group tree, so can be inaccurate when the group tree is
					// deep.
					int prevItemID = 0;
					if (itemDoc.GetPrevSibling(out itemSibDoc))
						prevItemID = itemSibDoc.ID;

					int parentID = itemDoc.GrpID;

					if (!flooringStateChanged)
					{
						GroupingDoc parentGrpDoc;
						// Once any modified item sits under a calculations group and both its item
						// definition and the calc are flooring, the flag stays set and flooring is
						// updated once after the loop.
						flooringStateChanged = ED.Get(parentID, out parentGrpDoc) && parentGrpDoc.Source == Core.Data.Estimation.GroupingSource.Calculations && trItemIn.ItemDef.IsFlooring
							&& Sketch.Interface.EnumMethods.IsFlooring(trItem.Calc); // to avoid IDR001277
					}

					if (host != null)
						host.ItemModificationInProgress = true;

					bool laborMinimumChanged = ED.HasLaborMinimumChanged(prevSumItemDoc, trItemIn);

					// Don't do a changed item (don't rebind because indexes are changing).
					LIN_DeleteItem(linID, true, laborMinimumChanged);

					// This will audit inserted item so we don't have to audit the name change.
					LinInsertSource source = LinInsertSource.Standard;
					if (fromReprice)
						source = LinInsertSource.Reprice;

					// The previous sibling may be gone after the delete, for example when it was
					// itself one of this summary's links; in that case insert after the last item
					// left in the group.
					if (prevItemID != 0 && !ED.Get(prevItemID, out itemSibDoc))
						ED.GetLastItemInGrp(parentID, out prevItemID);

					bool rv = LIN_InsertItemWithKnownID(trItemIn, prevItemID, linID, parentID, 0, source, transferItemDoc.Replaces.Count == 0, out int newSplitIDReturn);


					// A failed insert returns right away, which leaves ItemModificationInProgress
					// set on the host and skips the flooring update and the reconciliation table
					// update.
					if (!rv)
						return false;

					// newSumID is taken from the first line item inserted; later marked items do
					// not change it.
					if (newSumID == 0)
						newSumID = ED.GetSumIDFromLinID(linID);

					// Only the first split produced is reported; -1 means no insert produced a
					// split.
					if (newSplitID == -1 && newSplitIDReturn > 0)
					{
						newSplitID = ED.GetSumIDFromLinID(newSplitIDReturn);
					}

					if (host != null)
						host.ItemModificationInProgress = false;
				}
			}

			if (flooringStateChanged)
			{
				ED.SketchDocument.UpdateFlooring();
			}

			ED.ModifyPCAReconTable(newSumID);

			return true;
		}

		public bool SUM_DeleteItem(int sumID, GroupMarks groupMarks)
		{
			SUM_DeferredDelete(sumID, groupMarks);
			SUM_FinishDeferredDelete();
			return true;
		}

		/// <summary>
		/// Deletions are only queued here; nothing is removed until SUM_FinishDeferredDelete, so
		/// several summaries can be queued and removed in one pass.
		/// </summary>
		public void SUM_DeferredDelete(int sumID, GroupMarks groupMarks)
		{
			QuickLookup quickLookup = ED.QuickLookup;

			int numLinks = quickLookup.GetSumNumLinLinks(sumID);
			for (int i = 0; i < numLinks; i++)
			{
				QLLinItem linItem = quickLookup.GetSumNthLinLink(sumID, i);
				int linID = linItem.LinID;

				ItemDoc itemDoc;
				ED.Get(linID, out itemDoc);

				bool groupMarked = true;
				// Marking is checked on the group recorded in the lookup link, not on the item
				// itself.
				if (groupMarks != null && !groupMarks.IsMarked(linItem.GrpID))
				{
					groupMarked = false;
				}

				if (groupMarked)
				{
					if (_lineItemsToDelete == null)
						_lineItemsToDelete = new List<int>();

					_lineItemsToDelete.Add(linID);
				}
			}
		}

		public void SUM_FinishDeferredDelete()
		{
			if (_lineItemsToDelete == null)
				return;

			int max = _lineItemsToDelete.Count;
			IHost host = ED.SketchHost;
			if (host != null)
				host.ItemModificationInProgress = true;

			for (int i = 0; i < max; ++i)
			{
				int linID = _lineItemsToDelete[i];

				LIN_DeleteItem(linID, false, false);
			}

			// The queue is cleared after use, so a second call removes nothing.
			_lineItemsToDelete.Clear();

			if (host != null)
			{
				host.ItemModificationInProgress = false;
				ED.SketchDocument.FinishedDeletingItems();
			}
		}

		/// <summary>
		/// Restores upgrade properties to create a replacement item.
		/// </summary>
		/// <param name="summaryReplaces">The summary replaces.</param>
		/// <param name="grpMarks">The group marks.</param>
		/// <param name="newSumID">The new sum ID.</param>
		/// <param name="prevTrItem">The previous transfer item.</param>
		/// <returns>The SumIDs that we changed.</returns>
		public List<int> RestoreUpgradePropertiesForSummary(SysSortedList<int, IDRefList> summaryReplaces, GroupMarks grpMarks, int newSumID, TransferItemDoc prevTrItem)
		{
			List<int> retValue = new List<int>();
			if (summaryReplaces != null)
			{
				IDRefList linIDsWithinMarkedGroups = ED.GetLINIdsForSumIDsInMarkedGrps(grpMarks, new List<int> { newSumID });
				foreach (int id in linIDsWithinMarkedGroups)
				{
					TransferItemDoc replaceTrItem = TransferItemDoc.Create();
					replaceTrItem.GetFromLinObj(ED, id);

					IDRefList value = new IDRefList();
					// Line items with no entry in summaryReplaces get an empty replaces list
					// instead of keeping their old one.
					if (summaryReplaces.Count > 0 && summaryReplaces.TryGetValue(id, out value))
						replaceTrItem.Replaces = value;
					else
						replaceTrItem.Replaces = new IDRefList();

					// Availability and paid-if-incurred are taken from prevTrItem for every line
					// item changed here.
					replaceTrItem.Availability = prevTrItem.Availability;
					replaceTrItem.PaidIfIncurred = prevTrItem.PaidIfIncurred;

					LIN_ModifyItemIgnoreSplit(id, replaceTrItem);

					int sumID = ED.GetSumIDFromLinID(id);
					retValue.AddUnique(sumID);
				}
			}

			return retValue;
		}

		/// <summary>
		/// Gets the upgrade affected sum itemschange.
		/// </summary>
		/// <param name="grpMarks">The group marks.</param>
		/// <param name="sumID">The sum ID.</param>
		/// <returns>The SumIDs that we changed.</returns>
		public List<int> GetUpgradeAffectedSumItemsFromBeforeModifyOrDelete(GroupMarks grpMarks, int sumID)
		{
			List<int> retValue = new List<int>();
			IDRefList linIDsWithinMarkedGroups = ED.GetLINIdsForSumIDsInMarkedGrps(grpMarks, new List<int> { sumID });
			foreach (int linID in linIDsWithinMarkedGroups)
			{
				ItemDoc itemDoc;
				if (ED.Get(linID, out itemDoc) && ItemDoc.IsUpgradeItem(itemDoc.Availability) && itemDoc.Replaces.Count > 0)
				{
					foreach (int id in itemDoc.Replaces)
					{
						// The result may hold duplicates when several upgrade items replace lines
						// in the same summary.
						retValue.Add(ED.GetSumIDFromLinID(id));
					}
				}
			}
			return retValue;
		}

		/// <summary>
		/// Sets the price flags indicating which price(s) are different from those in the price list database.
		/// </summary>
		/// <param name="trItem">The TransferItemDoc with current modifications.</param>
		/// <param name="oldTransferItem">A copy of the TransferItemDoc as it exists before the current round of modifications.</param>
		/// <param name="pl">The price list database.</param>
		public void SetPriceFlags([NotNull] TransferItemDoc trItem, TransferItemDoc oldTransferItem, PriceList pl)
		{
			SetPriceFlags(trItem, oldTransferItem, pl, false);
		}

		/// <summary>
		/// Sets the price flags indicating which price(s) are different from those in the price list database.
		/// </summary>
		/// <param name="trItem">The TransferItemDoc with current modifications.</param>
		/// <param name="oldTransferItem">A copy of the TransferItemDoc as it exists before the current round of modifications.</param>
		/// <param name="pl">The price list database.</param>
		public void SetPriceFlags([NotNull] TransferItemDoc trItem, TransferItemDoc oldTransferItem, PriceList pl, bool fromInsert)
		{
			// Only normal items are compared with the price list; master item list items, MISC
			// selections and web items are never flagged.
			if (trItem.Type != Jalterel.Core.Project.TransferItemType.Item) // We write "manual" for this type of item in the transfer item doc, so I added this check.
				return;

			if (trItem.Cat == MiscStrings.MILCategoryCode || trItem.Sel == "MISC")
				return;

			if (!trItem.IsFromMIL && pl == null)
				return;

			if (trItem.IsFromWeb)
			{
				// Not going to spoil this because an estimator may have reconciled this against
				// a shopping list himself.

				// All we care about is the modified flag, which will be taken care of when the
				// user modifies the item within XP.

				return;
			}

			bool ok;
			TransferItemDoc orgTrItem = TransferItemDoc.Create();
			if (trItem.IsFromMIL)
			{
				// A master item list item with no vendor and no item ID has no source record to
				// compare against.
				if (trItem.SearchResultItem.VendorID == -1
					&& trItem.SearchResultItem.ItemID == -1)
				{
					return;
				}

				if (fromInsert)
				{
					ok = orgTrItem.GetFromMIL(ED.Xm8State, _estData, 0, trItem.SearchResultItem, null) == ErrorStatus.Success;
				}
				else
				{
					ok = orgTrItem.GetFromMIL(ED.Xm8State, _estData, 0, trItem.SearchResultItem) == ErrorStatus.Success;
				}
			}
			else if (trItem.CustomItemID > (decimal)0)
			{
				ok = orgTrItem.GetFromCustomItem(ED.Xm8State, _estData, pl, 0, trItem.Cat, trItem.Sel, trItem.Act, trItem.CustomItemID) == ErrorStatus.Success;
			}
			else if (trItem.FromComponent)
			{
				TransferComponentDoc transferComponentDoc = trItem.ItemActivities[0].ItemAssemblies[0].Component;

				Ixrerio.Data.PLDoc.ComponentDoc compDoc;
				// A component that is not in the price list leaves the flags unchanged.
				if (!pl.GetComponent(transferComponentDoc.Div, transferComponentDoc.Code, out compDoc))
					return;

				ok = orgTrItem.GetFromComponent(ED.Xm8State, _estData, pl, 0, compDoc, ItemFlags.Grouping | ItemFlags.Assemblies, ED.IsTAM) == ErrorStatus.Success;
			}
			else
			{
				ok = orgTrItem.GetFromPLAsUsedInEstimate(ED.Xm8State, _estData, pl, 0, trItem.Cat, trItem.Sel, trItem.Act,
						ItemFlags.Grouping | ItemFlags.Assemblies) == ErrorStatus.Success;
			}

			if (!ok)
				return;

			// The reference copy is adjusted for homeowner repair so it is priced the same way as
			// the item before the comparison.
			if (trItem.Homeowner)
			{
				orgTrItem.SetRepairedByHomeowner(ED.Xm8State, _estData, true, true);
			}

			// A flag is computed again only when the field changed in this round or there is no
			// earlier copy; otherwise the earlier flag is kept.
			if (oldTransferItem != null && oldTransferItem.Desc != trItem.Desc || oldTransferItem == null)
				trItem.DescModified = trItem.Desc != orgTrItem.Desc;

			if (oldTransferItem != null && oldTransferItem.Unit != trItem.Unit || oldTransferItem == null)
				trItem.UnitModified = trItem.Unit != orgTrItem.Unit;

			TransferItemActivitiesDoc trItemActsDoc = trItem.ItemActivities;
			TransferItemActivityDoc trItemActDoc;
			if (trItemActsDoc.GetFirst(out trItemActDoc))
			{
				do
				{
					TransferItemActivityDoc trItemActOldDoc = null;
					if (oldTransferItem != null && oldTransferItem.ItemActivities.Get(trItemActDoc.Act, out trItemActOldDoc)
						|| oldTransferItem == null)
					{
						TransferItemActivityDoc trItemActOrigDoc;
						if (orgTrItem.ItemActivities.Get(trItemActDoc.Act, out trItemActOrigDoc))
						{
							// Per activity: a price that changed this round clears the flag, then
							// sets it again only if it still differs from the price list; the item
							// level flags are only ever set here, never cleared.
							if (LaborMaterialAndEquipmentAreDifferent(trItemActDoc, trItemActOldDoc))
							{
								trItemActDoc.UnitPriceModified = false;
								if (LaborMaterialAndEquipmentAreDifferent(trItemActDoc, trItemActOrigDoc))
								{
									trItemActDoc.UnitPriceModified = true;
									trItem.UnitPriceModified = true;
									trItem.LastPriceModifiedUser = ED.Info.LastModifiedUser;
								}
							}

							if (HomeownerAdjustmentAndMarketConditionsAreDifferent(trItem, trItemActDoc, trItemActOldDoc))
							{
								trItemActDoc.UnitPriceModified = false;
								trItemActDoc.SoftCostsModified = false;
								if (HomeownerAdjustmentAndMarketConditionsAreDifferent(trItem, trItemActDoc, trItemActOrigDoc))
								{
									trItemActDoc.UnitPriceModified = true;
									trItemActDoc.SoftCostsModified = true;
									trItem.UnitPriceModified = true;
									trItem.SoftCostsModified = true;
									trItem.LastPriceModifiedUser = ED.Info.LastModifiedUser;
								}
							}
						}
					}
				} while (trItemActsDoc.GetNext(ref trItemActDoc));
			}
		}
	} // End class
} // End namespace
