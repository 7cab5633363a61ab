namespace Ixrerio.Busi.EDPL.EmbeddedPriceList
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using Jalterel.Core.Collections;
	using Jalterel.Core.Pricelist.Busi;
	using Ixrerio.Busi.EstimateData;
	using Ixrerio.Busi.PL;
	using Ixrerio.Data.Forms.EstData;
	using Ixrerio.Data.PLDoc;
	using Ixrerio.Data.ProjDoc;
	using Ixrerio.Data.ProjPLShared;

	/// <summary>
	/// Used to update portions of an embedded price list in an estimate when an estimate is restored from disk and 
	/// it was saved with a language that is different from the language defined in the current price list.
	/// </summary>
	public class PriceListDataUpdater
	{
		/// <summary>
		/// The embedded price list contained within an save file being restored.
		/// </summary>
		private EmbeddedPLDoc _embeddedPL = null;

		/// <summary>
		/// The price list the user has selected to use for the restore.
		/// </summary>
		private PLDoc _plDoc = null;

		/// <summary>
		/// Indicates whether or not we can use the price list code lookup for to determine what translations need to be made.
		/// This is only true when the save file being restored and the currently selected price list are both in same branch 
		/// (English or non-English) and the source file is English based.
		/// </summary>
		private bool _updateUsingCodes = false;

		/// <summary>
		/// This wraps _plDoc so lookups can be made by code, category and selector when an id
		/// lookup fails.
		/// </summary>
		private PriceList _pl = null;

		/// <summary>
		/// Instantiates a new instance of the PriceListDataUpdater class.
		/// </summary>
		/// <param name="embeddedPL">The embedded price list contained within an save file being restored.</param>
		/// <param name="plDoc">The price list the user has selected to use for the restore.</param>
		/// <param name="namesAreCompatible">Indicates whether or not the two price lists contain the same list of 
		/// language names (i.e. the user has used the default name sets).</param>
		public PriceListDataUpdater(EmbeddedPLDoc embeddedPL, PLDoc plDoc, bool namesAreCompatible)
		{
			this._embeddedPL = embeddedPL;
			this._plDoc = plDoc;
			// The wrapper is built from the same document as _plDoc, so id and code lookups both
			// see one price list.
			this._pl = new PriceList(this._plDoc);

			// Code lookups are allowed only when the name sets match and the price list categories
			// carry ids. In every other case, elements that fail the id lookup are left
			// untranslated.
			if (namesAreCompatible && this._plDoc.CategoriesHaveIDs())
			{
				this._updateUsingCodes = true;
			}

			this.Statistics = new LanguageUpdateStats();
		}

		public LanguageUpdateStats Statistics { get; private set; }

		public static void UpdateEstDataWithPLData(EstData estData, PriceList pl, bool fixIDs = false)
		{
			// Only a concrete PLDoc is supported. For any other kind of price list document, the
			// taxes, ids and cultures are all left unchanged.
			if (estData == null || pl == null || !(pl.PLDoc is PLDoc))
			{
				return;
			}
			// Ensure the taxes in the Est Data are correct.
			EDPL.SetTaxesFromPL(estData, pl, resetCustomTaxes: true);
			// Ids are fixed before the language update, because the update looks each element up
			// by id first and only falls back to codes when the id is empty.
			if (fixIDs && (pl.PLDoc as PLDoc).CategoriesHaveIDs())
			{
				FixPriceListIDsInEstimateData(pl, estData.EstimateDoc.EmbeddedPL);
			}
			// The price list doc passed is the one in the estimate data while the pl parameter is 
			// the one in the price list module.
			if (DoUpdateIfNecessary(estData.EstimateDoc.EmbeddedPL, pl.PLDoc as PLDoc))
			{
				// The estimate cultures are only moved to the price list culture when a language
				// update actually ran. When it did not, the cultures were already considered
				// compatible.
				if (estData.PLCulture != pl.PLDoc.PLInfo.Culture)
				{
					estData.SetPLCulture(pl.PLDoc.PLInfo.Culture, false);
				}
				if (estData.ChkPntPLCulture != pl.PLDoc.PLInfo.Culture)
				{
					estData.SetChkPntPLCulture(pl.PLDoc.PLInfo.Culture, false);
				}
			}
		}

		/// <summary>
		/// Centralizes the logic that is necessary to check if a restored estimate needs a pricelist data update.
		/// This method checks to see if the estimate estData needs updating.  If it does it performs the update 
		/// and returns true.  Otherwise the estimate data is unchanged and a value of false is returned.
		/// </summary>
		/// <param name="embeddedPL">Price list doc within the estimate doc data.</param>
		/// <param name="plDoc">Selected price list in the PriceList module.</param>
		/// <returns>False if no update is needed.  True if the update was performed.</returns>
		public static bool DoUpdateIfNecessary(EmbeddedPLDoc embeddedPL, PLDoc plDoc)
		{
			if (embeddedPL == null || plDoc == null)
			{
				return false;
			}
			// If the embedded price list reports it is fine (no language update needed) we can skip the whole process and 
			// return control to the caller.  Making this our first branch validation reduces nesting levels. 
			if (PLCompatibility.ShouldUpdatePLDataInEstimate(
				embeddedPL.NonEnglishBased,
				embeddedPL.Culture,
				plDoc.NonEnglishBased,
				plDoc.PLInfo.Culture))
			{
				// This is the non-glory part of the process.  Extracted the logic to make things easier to maintain.
				PriceListDataUpdater plDataUpdater = new PriceListDataUpdater(
					embeddedPL,
					plDoc,
					PLCompatibility.AreNamesCompatible(plDoc, embeddedPL.Culture, embeddedPL.NonEnglishBased)
				);
				// Statistics are written to the log only on this path. The no-update path never
				// builds an updater, so it produces no counts.
				plDataUpdater.UpdateLanguageData();
				Core.Data.Log.WriteLog(plDataUpdater.Statistics.GetLog());
				return true;
			}
			// No update of language data is needed because the cultures are the same.  The caller still needs for this fixed 
			// data to be updated though.
			CallReplaceFixedDataAndSetCultureAndNonEnglishBased(embeddedPL, plDoc);
			return false;
		}

		/// <summary>
		/// Isolates the sometimes complicated logic of calling both ReplaceFixedData and setting the culture 
		/// and non English based flags in the embedded price list data.
		/// </summary>
		/// <param name="embeddedPL">Price list doc within the estimate doc data.</param>
		/// <param name="plDoc">Selected price list in the PriceList module.</param>
		public static void CallReplaceFixedDataAndSetCultureAndNonEnglishBased(EmbeddedPLDoc embeddedPL, PLDoc plDoc)
		{
			// The fixed data is replaced before the culture is set, so the culture never claims a
			// language whose units and tags have not been copied.
			ReplaceFixedData(embeddedPL, plDoc);
			embeddedPL.Culture = plDoc.PLInfo.Culture;
			embeddedPL.NonEnglishBased = plDoc.NonEnglishBased;
		}

		/// <summary>
		/// Centralizes the logic necessary to copy fixed data from the price list doc to the embedded price list doc.
		/// </summary>
		/// <param name="embeddedPL">Price list doc within the estimate doc data.</param>
		/// <param name="plDoc">Selected price list in the PriceList module.</param>
		public static void ReplaceFixedData(EmbeddedPLDoc embeddedPL, PLDoc plDoc)
		{
			// Nothing is copied when either document is null.
			if (embeddedPL == null || plDoc == null)
				return;

			// Units and ItemTags are replaced wholesale from the price list whether or not the
			// language changed.
			embeddedPL.Units.Assign(plDoc.Units);
			embeddedPL.ItemTags.Assign(plDoc.ItemTags);
		}

		/// <summary>			
		/// 	This method is the main driver for updating the language data in an restored estimate.  It calls the individual update methods 
		/// that are needed for each section of the restored estimate.
		/// 
		/// 	For the most part we are replacing the various IDs and Cultrure text and description strings.
		/// </summary>
		public void UpdateLanguageData()
		{
			this.UpdateCategoryData(this._embeddedPL.Categories);
			this.UpdateItemData(this._embeddedPL.SumItems);
			this.UpdatMinimumData(this._embeddedPL.Minimums);
			this.UpdateComponentData(this._embeddedPL.Components);
			this.UpdateSupportingEventData(this._embeddedPL.SupportingEvents);
			// Have to continue making this call.  There are other items that are embedded in the price list doc that need 
			// to be updated when we restore an estimate elsewhere for cases when the current price list and the restored estimate 
			// are both translations or both English.
			CallReplaceFixedDataAndSetCultureAndNonEnglishBased(this._embeddedPL, this._plDoc);
		}

		#region Central category updating method

		/// <summary>
		/// This method updates the multi-language info in the restored estimate doc categories.
		/// Needed this extraction of logic to avoid duplicating code in the sum item update method.
		/// </summary>
		/// <param name="estCats">The categories of the estimate doc within the data manager classes.</param>
		private void UpdateCategoryData(CategoriesDoc estCats)
		{
			CategoryDoc plCat; // Just reusing the reference.

			// If we find a match, we rename the category name and get the additiona tag data for labor min handling.
			foreach (CategoryDoc estCat in estCats)
			{
				// Every category is counted, but CategoriesUpdated only grows when the id match or
				// the code fallback succeeds, so the difference is the number left untranslated.
				Statistics.Categories++;

				if (this._plDoc.Get(estCat.CatId, out plCat) && plCat != null)
				{
					estCat.Code = plCat.Code;
					estCat.Desc = plCat.Desc;
					estCat.RawTags = plCat.RawTags;

					Statistics.CategoriesUpdated++;
				}
				else
				{
					// The code fallback is used only when the id is empty. An element with a
					// non-empty id that is missing from the price list is counted but left
					// unchanged.
					if (this._updateUsingCodes && estCat.CatId == string.Empty)
					{
						if (this.UpdateCatUsingCode(estCat))
						{
							Statistics.CategoriesUpdated++;
						}
					}
				}
			}
		}
		#endregion

		#region Central sum item updating method

		private void UpdateItemData(SumItemsDoc sumItems)
		{
			SumItemDoc estItem;
			ItemDoc plItem; // Just reusing the reference.

			// If we find a match, we rename the category name and get the additiona tag data for labor min handling.
			foreach (Jalterel.Core.Project.ProjDoc.ISumItemDoc itm in sumItems.Items)
			{
				estItem = (SumItemDoc)itm;

				Statistics.Items++;

				// Price list items are keyed by the estimate ItemId directly.
				if (this._plDoc.Get(estItem.ItemId, out plItem) && plItem != null)
				{
					estItem.Cat = plItem.Category;
					estItem.Sel = plItem.Selector;
					estItem.Desc = plItem.Description;
					estItem.Unit = plItem.Unit;

					// The item gets a new tag collection built from the price list tags rather
					// than the price list's collection object.
					estItem.SketchTags = new Jalterel.Core.Pricelist.TagCollection(plItem.Tags);

					this.UpdateItemActivityData(estItem, plItem);

					Statistics.ItemsUpdated++;
				}
				else
				{
					// An item is matched by code when either its category id or its item id is
					// empty.
					if (this._updateUsingCodes && (estItem.CatId == string.Empty || estItem.ItemId == string.Empty))
					{
						if (this.UpdateItemUsingCode(estItem))
						{
							Statistics.ItemsUpdated++;
						}
					}
				}
			}

			// The items are sorted again because the Cat code of each matched item may have just
			// changed, and the old order by "cat" may no longer hold.
			sumItems.SortElementsByAttributeValue("cat", false, true, false);
		}

		/// <summary>
		/// This method is only called from the UpdateItemData method once we have found a match in the price list.
		/// </summary>
		/// <param name="sumItem">The sum item in the restored estimate.</param>
		/// <param name="plItem">The matching sum item in the price list.</param>
		private void UpdateItemActivityData(SumItemDoc sumItem, ItemDoc plItem)
		{
			// We need to copy the tags from the PL to point them to the EDPL doc item object instances.  Tag editing for 
			// restored estimate changes don't show through.
			foreach (SumActivityDoc sumAct in sumItem.SumActivities)
			{
				// The first price list activity with the same Act is used. Estimate activities
				// with no match keep their existing tags.
				Jalterel.Core.Pricelist.IItemActivityDoc plIA =
					plItem.ActivityItems.FirstOrDefault(act => act.Act == sumAct.Act);
				if (plIA != null)
				{
					// The activity gets a new tag collection built from the price list activity's tags.
					sumAct.Tags = new Jalterel.Core.Pricelist.TagCollection(plIA.Tags);
				}
			}
		}
		#endregion

		#region Central minimum updating method

		private void UpdatMinimumData(MinimumsDoc estMins)
		{
			PlMinimumDoc plMin;

			// We need to copy the tags from the PL to point them to the EDPL doc item object instances.  Tag editing for 
			// restored estimate changes don't show through.							
			foreach (MinimumDoc estMin in estMins)
			{
				Statistics.Minimums++;

				if (this._plDoc.Get(estMin.PLId, out plMin) && plMin != null)
				{
					estMin.Category = plMin.Category;
					estMin.Selector = plMin.Selector;
					estMin.Description = plMin.Description;

					Statistics.MinimumsUpdated++;
				}
				else
				{
					if (this._updateUsingCodes && estMin.PLId == string.Empty)
					{
						if (this.UpdateMinUsingCode(estMin))
						{
							Statistics.MinimumsUpdated++;
						}
					}
				}
			}
		}
		#endregion

		#region Central component updating method

		private void UpdateComponentData(ComponentsDoc estComponents)
		{
			// Contractor and homeowner labor components share one labor lookup, so both are
			// counted under LaborComponents.
			foreach (var cmp in estComponents.ContractorLabComponents)
			{
				this.UpdateLaborComponentData(cmp);
			}

			foreach (var cmp in estComponents.HomeownerLabComponents)
			{
				this.UpdateLaborComponentData(cmp);
			}

			foreach (var cmp in estComponents.MatComponents)
			{
				this.UpdateMaterialComponentData(cmp);
			}

			foreach (var cmp in estComponents.EquComponents)
			{
				this.UpdateEquipmentComponentData(cmp);
			}
		}

		/// <summary>
		/// There are three kinds of labor components in a restored estimate, this is called by them all.
		/// </summary>
		/// <param name="labCmp">The labor component in the restored estimate.</param>
		private void UpdateLaborComponentData(ComponentDoc labCmp)
		{
			LaborComponentDoc plLabCmp;

			Statistics.LaborComponents++;

			if (this._plDoc.Get(labCmp.PLId, out plLabCmp) && plLabCmp != null)
			{
				labCmp.Code = plLabCmp.Code;
				labCmp.Desc = plLabCmp.Desc;
				labCmp.Unit = plLabCmp.Unit;
				labCmp.BscDesc = plLabCmp.BSCDesc;

				// Burden taxes are updated only when the labor component itself matched by id.
				this.UpdateBurdenTaxes(labCmp);

				Statistics.LaborComponentsUpdated++;
			}
			else
			{
				if (this._updateUsingCodes && labCmp.PLId == string.Empty)
				{
					if (this.UpdateLaborComponentUsingCode(labCmp))
					{
						Statistics.LaborComponentsUpdated++;
					}
				}
			}
		}

		private void UpdateBurdenTaxes(ComponentDoc labCmp)
		{
			BurdenTaxDoc plBt;

			foreach (BurdenTaxDoc estBt in labCmp.BurdenTaxes)
			{
				// The burden tax is matched by Type and its Type is then reassigned from the price
				// list entry. Burden taxes with no match keep their saved Type.
				if (_plDoc.BurdenTaxes.Get(estBt.Type, out plBt))
				{
					estBt.Type = plBt.Type;
				}
			}
		}

		private void UpdateMaterialComponentData(ComponentDoc matCmp)
		{
			MaterialComponentDoc plMatCmp;

			Statistics.MaterialComponents++;

			if (this._plDoc.Get(matCmp.PLId, out plMatCmp) && plMatCmp != null)
			{
				matCmp.Code = plMatCmp.Code;
				matCmp.Desc = plMatCmp.Desc;
				matCmp.Unit = plMatCmp.Unit;

				Statistics.MaterialComponentsUpdated++;
			}
			else
			{
				if (this._updateUsingCodes && matCmp.PLId == string.Empty)
				{
					if (this.UpdateMaterialComponentUsingCode(matCmp))
					{
						Statistics.MaterialComponentsUpdated++;
					}
				}
			}
		}

		private void UpdateEquipmentComponentData(ComponentDoc equCmp)
		{
			EquipmentComponentDoc plEquCmp;

			Statistics.EquipmentComponents++;

			if (this._plDoc.Get(equCmp.PLId, out plEquCmp) && plEquCmp != null)
			{
				equCmp.Code = plEquCmp.Code;
				equCmp.Desc = plEquCmp.Desc;
				equCmp.Unit = plEquCmp.Unit;

				Statistics.EquipmentComponentsUpdated++;
			}
			else
			{
				if (this._updateUsingCodes && equCmp.PLId == string.Empty)
				{
					if (this.UpdateEquipmentComponentUsingCode(equCmp))
					{
						Statistics.EquipmentComponentsUpdated++;
					}
				}
			}
		}
		#endregion

		#region Central supporting event updating method

		/// <summary>
		/// Since Supporting Events in this regard don't have any embedded resource additions we copy from the source PL
		/// to the target EDPL.
		/// </summary>
		/// <param name="estSupportingEvents">The supporting event core in the restored estimate.</param>
		private void UpdateSupportingEventData(SuppEventsDoc estSupportingEvents)
		{
			// Contractor and homeowner labor supporting events are both counted under
			// LaborSupportingEvents.
			foreach (var spt in estSupportingEvents.ContractorLabSuppEvents)
			{
				this.UpdateLaborSupportingEventData(spt);
			}

			foreach (var spt in estSupportingEvents.HomeownerLabSuppEvents)
			{
				this.UpdateLaborSupportingEventData(spt);
			}

			foreach (var spt in estSupportingEvents.MatSuppEvents)
			{
				this.UpdateMaterialSupportingEventData(spt);
			}

			foreach (var spt in estSupportingEvents.EquSuppEvents)
			{
				this.UpdateEquipmentSupportingEventData(spt);
			}
		}

		private void UpdateLaborSupportingEventData(SuppEventDoc labSpt)
		{
			LaborSupportingEventDoc plLabSpt;

			this.Statistics.LaborSupportingEvents++;

			if (this._plDoc.Get(labSpt.PLId, out plLabSpt) && plLabSpt != null)
			{
				labSpt.Code = plLabSpt.Code;
				labSpt.Desc = plLabSpt.Desc;
				// RestDesc and TotalDesc from the price list feed the RSR breakout and new
				// construction descriptions.
				labSpt.RSRBreakoutDesc = plLabSpt.RestDesc;
				labSpt.NewConstructionDesc = plLabSpt.TotalDesc;

				this.Statistics.LaborSupportingEventsUpdated++;
			}
			else
			{
				if (this._updateUsingCodes && labSpt.PLId == string.Empty)
				{
					if (this.UpdateLaborSupportingEventUsingCode(labSpt))
					{
						Statistics.LaborSupportingEventsUpdated++;
					}
				}
			}
		}

		private void UpdateMaterialSupportingEventData(SuppEventDoc matSpt)
		{
			MaterialSupportingEventDoc plMatSpt;

			this.Statistics.MaterialSupportingEvents++;

			if (this._plDoc.Get(matSpt.PLId, out plMatSpt) && plMatSpt != null)
			{
				matSpt.Code = plMatSpt.Code;
				matSpt.Desc = plMatSpt.Desc;

				this.Statistics.MaterialSupportingEventsUpdated++;
			}
			else
			{
				if (this._updateUsingCodes && matSpt.PLId == string.Empty)
				{
					if (this.UpdateMaterialSupportingEventUsingCode(matSpt))
					{
						Statistics.MaterialSupportingEventsUpdated++;
					}
				}
			}
		}

		private void UpdateEquipmentSupportingEventData(SuppEventDoc equSpt)
		{
			EquipmentSupportingEventDoc plEquSpt;

			this.Statistics.EquipmentSupportingEvents++;

			if (this._plDoc.Get(equSpt.PLId, out plEquSpt) && plEquSpt != null)
			{
				equSpt.Code = plEquSpt.Code;
				equSpt.Desc = plEquSpt.Desc;

				this.Statistics.EquipmentSupportingEventsUpdated++;
			}
			else
			{
				if (this._updateUsingCodes && equSpt.PLId == string.Empty)
				{
					if (this.UpdateEquipmentSupportingEventUsingCode(equSpt))
					{
						Statistics.EquipmentSupportingEventsUpdated++;
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Attempts to locate the price list item by its category and selector in the price list and then update the id numbers
		/// for the the category, item and activity items in the restored estimate data.
		/// </summary>
		/// <param name="pl">The price list in use  the pl module.</param>
		/// <param name="embeddedPL">The embedded price list doc instance in a current estimate.</param>
		public static void FixPriceListIDsInEstimateData(PriceList pl, EmbeddedPLDoc embeddedPL)
		{
			bool idOk = true;

			// Logic from Transfer added to check for new_id in new estimates:
			foreach (CategoryDoc estCat in embeddedPL.Categories)
			{
				// One category id that does not start with "8" is enough to remap every category.
				// When all of them already start with "8", nothing in this method changes.
				if (!estCat.CatId.StartsWith("8"))
				{
					idOk = false; break;
				}
			}

			Dictionary<string, string> catIds = new Dictionary<string, string>();
			if (!idOk)
			{
				foreach (CategoryDoc estCat in embeddedPL.Categories)
				{
					var plCat = pl?.GetCategory(estCat.Code);
					if (plCat == null)
					{
						// A category id gets "8" put in front only when the price list has no
						// category with that code, so "45" becomes "845". A matched category takes
						// the price list's own id instead.
						estCat.CatId = "8" + estCat.CatId;
					}
					else
					{
						estCat.CatId = plCat.Id;
					}
					// This maps category code to its final id so the sum item pass can pick up the
					// new ids. If two categories share a code, the later one wins.
					catIds[estCat.Code] = estCat.CatId;
				}

				foreach (var itm in embeddedPL.SumItems.Items)
				{
					// Items whose category code has no mapped category keep their old CatId. The
					// ItemId is still looked up separately by category and selector.
					if (catIds.ContainsKey(itm.Cat))
					{
						itm.CatId = catIds[itm.Cat];
					}

					var plItem = pl.GetItem(itm.Cat, itm.Sel) as ItemDoc;
					if (plItem != null)
					{
						itm.ItemId = plItem.ItemId;
					}
				}
			}
		}

		#region Search by codes support methods.

		/// <summary>
		/// Uses the category code lookup into the price list to update the ids in the necessary lists in the restored estimate data.
		/// </summary>
		/// <param name="estCat">The category in the restored estimate.</param>
		/// <returns>A valid reference indicating whether or not the update was successful.</returns>
		private bool UpdateCatUsingCode(CategoryDoc estCat)
		{
			// The category is looked up by its saved code. A successful match replaces the id and
			// tags but keeps the saved Code and Desc.
			var plCat = _pl.GetCategory(estCat.Code);
			if (plCat != null)
			{
				estCat.CatId = plCat.Id;
				estCat.RawTags = plCat.RawTags;

				return true;
			}

			return false;
		}

		private bool UpdateItemUsingCode(SumItemDoc sumItem)
		{
			ItemDoc plItem = _pl.GetItem(sumItem.Cat, sumItem.Sel) as ItemDoc;
			if (plItem != null)
			{
				// The category id is taken from the price list item's category, not from the
				// estimate's Cat. When that category is missing, CatId keeps its old value while
				// ItemId is still replaced.
				ICategoryDoc plCat = _pl.GetCategory(plItem.Category);
				if (plCat != null)
				{
					sumItem.CatId = plCat.Id;
				}
				// On the code path only ids and tags are replaced. Cat, Sel, Desc and Unit keep
				// their saved text, unlike the id path.
				sumItem.ItemId = plItem.ItemId;

				sumItem.SketchTags = new Jalterel.Core.Pricelist.TagCollection(plItem.Tags);

				this.UpdateItemActivityData(sumItem, plItem);
				return true;
			}

			return false;
		}

		private bool UpdateMinUsingCode(MinimumDoc estMin)
		{
			// A minimum is matched by the key it builds for itself, and only its PLId is replaced.
			// Its Category, Selector and Description stay as saved.
			var plMin = _pl.GetLaborMinGroupByKey(estMin.GetKey());
			if (plMin != null)
			{
				estMin.PLId = plMin.IdString;
				return true;
			}

			return false;
		}

		private bool UpdateLaborComponentUsingCode(ComponentDoc cmp)
		{
			// The "as" cast turns a result of another type into null, so such a component counts
			// as not found.
			LaborComponentDoc plLabCmp = _pl.GetLaborComponent(cmp.Code) as LaborComponentDoc;
			if (plLabCmp != null)
			{
				cmp.PLId = plLabCmp.IdString;
				UpdateBurdenTaxesUsingCode(cmp);
				return true;
			}

			return false;
		}

		private void UpdateBurdenTaxesUsingCode(ComponentDoc cmp)
		{
			BurdenTaxDoc plBurdenTax;

			foreach (BurdenTaxDoc estBt in cmp.BurdenTaxes)
			{
				if (this._plDoc.BurdenTaxes.Get(estBt.Type, out plBurdenTax))
				{
					// On the code path the burden tax PLId is refreshed from the entry matched by
					// Type, while the Type itself is left as saved.
					estBt.PLId = plBurdenTax.PLId;
				}
			}
		}

		private bool UpdateMaterialComponentUsingCode(ComponentDoc cmp)
		{
			MaterialComponentDoc plMatCmp = _pl.GetMaterialComponent(cmp.Code) as MaterialComponentDoc;
			if (plMatCmp != null)
			{
				cmp.PLId = plMatCmp.IdString;
				return true;
			}

			return false;
		}

		private bool UpdateEquipmentComponentUsingCode(ComponentDoc cmp)
		{
			EquipmentComponentDoc plEquCmp = _pl.GetEquipmentComponent(cmp.Code) as EquipmentComponentDoc;
			if (plEquCmp != null)
			{
				cmp.PLId = plEquCmp.IdString;
				return true;
			}

			return false;
		}

		private bool UpdateLaborSupportingEventUsingCode(SuppEventDoc spt)
		{
			LaborSupportingEventDoc plLabSpt = _pl.GetLaborSupportingEvent(spt.Code) as LaborSupportingEventDoc;
			if (plLabSpt != null)
			{
				spt.PLId = plLabSpt.IdString;
				return true;
			}

			return false;
		}

		private bool UpdateMaterialSupportingEventUsingCode(SuppEventDoc spt)
		{
			MaterialSupportingEventDoc plMatSpt = _pl.GetMaterialSupportingEvent(spt.Code) as MaterialSupportingEventDoc;
			if (plMatSpt != null)
			{
				spt.PLId = plMatSpt.IdString;
				return true;
			}

			return false;
		}

		private bool UpdateEquipmentSupportingEventUsingCode(SuppEventDoc spt)
		{
			EquipmentSupportingEventDoc plEquSpt = _pl.GetEquipmentSupportingEvent(spt.Code) as EquipmentSupportingEventDoc;
			if (plEquSpt != null)
			{
				spt.PLId = plEquSpt.IdString;
				return true;
			}

			return false;
		}
		#endregion
	}
}
