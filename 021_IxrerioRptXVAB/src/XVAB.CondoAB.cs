/*
 * Answers report questions about a condo as-built valuation, and routes commercial question chains
 * to their handlers. Scalar questions are answered by a switch on QuestionID that writes _answer.
 * Cost-breakdown questions come in two steps. First, GetNextValueFromCondoABCostBreakdowns
 * enumerates row indices into _abResultItems; that list is built lazily, one time, from the
 * as-built document's sections. Then GetValueFromCondoABCostBreakdowns reads one column of the row
 * whose index arrives in the filter. Kitchen notes use the same enumerate-then-read pattern over
 * kitchen indices, with the state carried in _abEnum.
 */
using System;
using System.Collections.Generic;

using Core.Data;
using Core.Sys;
using Core.Rpt.Data;

using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XVRes;

namespace Ixrerio.Rpt.XVAB
{
  public partial class XVAB : AnswerBase
  {
    /// <summary>
    /// Each supported QuestionID stores its value in _answer and returns OK; any other ID returns
    /// WildcardNotSupported and leaves _answer untouched.
    /// </summary>
    private ABStatus GetValueFromCondoABGeneral()
    {
      switch (QuestionID)
      {
        case ABID.YEAR_BUILT: _answer = GetYearBuilt(); break;
        case ABID.SF: _answer = GetSF(); break;
        case ABID.AVG_STORY_HEIGHT: _answer = GetCondoABAvgStoryHeight(); break;
        case ABID.PROFILE: _answer = GetPrimaryProfile(); break;
        case ABID.DATE_CALCULATED: _answer = GetDateCalculated(); break;

        case ABID.REPLACEMENT_TOTAL: _answer = GetReplacementTotalCost(); break;
        case ABID.ORIGINAL_TOTAL: _answer = GetOriginalTotalCost(); break;
        case ABID.UPGRADE_TOTAL: _answer = GetUpgradeTotalCost(); break;

        case ABID.BATHROOM_NOTES: _answer = GetBathroomNotes(); break;
        case ABID.ADDITION_FEATURE_NOTES: _answer = GetAdditionalFeatureNotes(); break;
        case ABID.EXTERIOR_NOTES: _answer = GetExteriorNotes(); break;
        case ABID.COST_BREAKDOWNS_EXIST: _answer = GetCondoABCostBreakdownsExist(); break;
        case ABID.IS_SOLVELIO: _answer = IsSolveLio(); break;
        default: return ABStatus.WildcardNotSupported;
      }
      return ABStatus.OK;
    }

    /// <summary>
    /// The filter must be exactly one pair whose question is CONDOAB, and its answer must be the
    /// row index handed out by GetNextValueFromCondoABCostBreakdowns. A non-integer answer yields
    /// IncompleteFilter instead of WildcardNotSupported, so callers can tell a malformed index from
    /// an unsupported question.
    /// </summary>
    private ABStatus GetValueFromCondoABCostBreakdowns(ABPair filter)
		{
			if (filter == null) return ABStatus.WildcardNotSupported;
			if (filter.Next != null) return ABStatus.WildcardNotSupported;
			if (filter.Question.QuestionID != (int)ABID.CONDOAB) return ABStatus.WildcardNotSupported;

      if (!(filter.Answer.Answer is Int32)) return ABStatus.IncompleteFilter;
      int itemNumber = filter.Answer.GetInt();

      switch (QuestionID)
			{
				// The List indexer throws ArgumentOutOfRangeException for an index outside 0 to
				// Count-1; the value columns are already formatted strings, and Name is empty on
				// every row but the first of a group.
				case (ABID.COST_BREAKDOWN_CATEGORY): _answer = _abResultItems[itemNumber].Name; break;
				case (ABID.COST_BREAKDOWN_QUANTITY): _answer = _abResultItems[itemNumber].Quantity; break;
				case (ABID.COST_BREAKDOWN_ORIGINAL_ITEM): _answer = _abResultItems[itemNumber].OriginalItem; break;
				case (ABID.COST_BREAKDOWN_ORIGINAL_COST): _answer = _abResultItems[itemNumber].OriginalCost; break;
				case (ABID.COST_BREAKDOWN_REPLACEMENT_ITEM): _answer = _abResultItems[itemNumber].ReplacementItem; break;
				case (ABID.COST_BREAKDOWN_REPLACEMENT_COST): _answer = _abResultItems[itemNumber].ReplacementCost; break;
				default: return ABStatus.WildcardNotSupported;
			}
			return ABStatus.OK;
		}

    /// <summary>
    /// Enumerates kitchens by 0-based index. The index itself is the answer, and a caller later
    /// passes it back in the filter of GetValueFromKitchenNotes. The filter must be null because
    /// this is the unfiltered enumeration step.
    /// </summary>
    private ABStatus GetNextValueFromKitchenNotes(ABPair filter)
    {
      if (filter != null) return ABStatus.WildcardNotSupported;
      if (QuestionID != ABID.KITCHEN_NOTES) return ABStatus.WildcardNotSupported;

      XVDoc doc = XVDoc.NewFromProjDoc(_estData);
      KitchensDoc kitchensDoc = doc.AsBuiltDoc.KitchensDoc;
      int nextIndex;
      bool rval;
      KitchenItemDoc kitchenDoc;
      // On the first step the kitchen list is asked for its first entry; later steps resume from
      // the index saved in LastAnswer. For example, after answers 0 and 1 the next call asks
      // GetNth(2), and EndOfList follows once GetNth finds nothing.
      if (_abEnum.ItemNum == 0)
      {
        nextIndex = 0;
        rval = kitchensDoc.GetFirst(out kitchenDoc);
      }
      else
      {
        nextIndex = (int)_abEnum.LastAnswer + 1;
        rval = kitchensDoc.GetNth(nextIndex, out kitchenDoc);
      }
      if (!rval) return ABStatus.EndOfList;

      _answer = nextIndex;
      // Saving the index here is what lets the next call continue; without it every call after the
      // first would request the same kitchen again.
      _abEnum.LastAnswer = nextIndex;
      return ABStatus.OK;
    }

    /// <summary>
    /// Reads a kitchen chosen by the index in a single KITCHEN_NOTES filter pair. An index that
    /// GetNth cannot resolve returns WildcardNotSupported instead of an error.
    /// </summary>
    private ABStatus GetValueFromKitchenNotes(ABPair filter)
    {
      if (filter == null) return ABStatus.WildcardNotSupported;
      if (filter.Next != null) return ABStatus.WildcardNotSupported;
      if (filter.Question.QuestionID != (int)ABID.KITCHEN_NOTES) return ABStatus.WildcardNotSupported;

      if (!(filter.Answer.Answer is Int32)) return ABStatus.IncompleteFilter;
      int kitchenIndex = filter.Answer.GetInt();
      XVDoc doc = XVDoc.NewFromProjDoc(_estData);
      KitchensDoc kitchensDoc = doc.AsBuiltDoc.KitchensDoc;
      KitchenItemDoc kitchenDoc;
      if (!kitchensDoc.GetNth(kitchenIndex, out kitchenDoc)) return ABStatus.WildcardNotSupported;
      switch (QuestionID)
      {
        case (ABID.COST_BREAKDOWN_CATEGORY):
          // The kitchen number is shown only when there is more than one kitchen, so a lone
          // kitchen is labelled plainly.
          _answer = GetKitchenNumberString(kitchenIndex, kitchensDoc.GetCount() > 1);
          break;
        case (ABID.NOTES):
          _answer = Translate(kitchenDoc.Notes);
          break;
        default: return ABStatus.WildcardNotSupported;
      }
      return ABStatus.OK;
    }

    /// <summary>
    /// Loading runs before the filter checks, so the row list exists even when this call rejects
    /// the request. Each step answers with ItemNum as a row index. With 4 rows, ItemNum 0 to 3
    /// answer 0 to 3, and ItemNum 4 returns EndOfList.
    /// </summary>
    private ABStatus GetNextValueFromCondoABCostBreakdowns(ABPair filter)
    {
      LoadCondoABCostBreakdowns();
      if (filter != null) return ABStatus.WildcardNotSupported;
      if (QuestionID != ABID.CONDOAB) return ABStatus.WildcardNotSupported;

      if (_abEnum.ItemNum >= _abResultItems.Count) return ABStatus.EndOfList;
      
      _answer = _abEnum.ItemNum;
      return ABStatus.OK;
    }

    /// <summary>
    /// Flattens the as-built sections into display rows. Each section contributes a header row
    /// followed by one row per item. The call order below fixes row order and therefore the indices
    /// handed to callers, so reordering the calls changes what each index means.
    /// </summary>
    private void LoadCondoABCostBreakdowns()
    {
      // Once _abResultItems is non-null, later calls return at once and reuse the rows, so the
      // rows reflect _estData as it was at the first load.
      if (_abResultItems != null) return;

      XVDoc doc = XVDoc.NewFromProjDoc(_estData);
      XVAsBuiltDoc asBuiltDoc = doc.AsBuiltDoc;

      _abResultItems = new List<ABResultItem>();

      LoadInteriorFeatureDisplayItems(asBuiltDoc.InteriorFinishesUpgradesSectionDoc);
      LoadKitchensDisplayItems(asBuiltDoc.KitchensDoc);
      LoadBathroomsDisplayItems(asBuiltDoc.BathroomsDoc);
      LoadAdditionalFeaturesDisplayItems(asBuiltDoc.AdditionalFeaturesDoc);
      LoadHomeSystemsDisplayItems(asBuiltDoc.HomeSystemsDoc);
      LoadExteriorFeaturesDisplayItems(asBuiltDoc.ExteriorFeatureUpgradesDoc);
      LoadUserDefinedFeaturesDisplayItems(asBuiltDoc.UserDefinedFeaturesDoc);
    }

    /// <summary>
    /// Adds a section header and then the floor, wall and ceiling groups, and it skips the section
    /// entirely when the document is null.
    /// </summary>
    private void LoadInteriorFeatureDisplayItems(InteriorFinishesUpgradesSectionDoc pIntFinishesDoc)
    {
      if (pIntFinishesDoc == null) return;

      ABResultItem displayItem;

      displayItem = new ABResultItem();
      displayItem.Name = XVRS.INTERIOR_FINISHES;
      _abResultItems.Add(displayItem);
      // topStart is the count just after the header was added. If no group adds a row, the count
      // is unchanged and RemoveAt(topStart - 1) drops the header. For example, with 5 rows already
      // present, the header becomes index 5 and topStart is 6; if nothing follows, the count stays
      // 6 and index 5 is removed.
      int topStart = _abResultItems.Count;

      XVReplItemsDoc replItems = pIntFinishesDoc.FloorCoveringItems;
      AddDisplayItemsFromReplItemsDoc(XVRS.FLOOR_COVERINGS, replItems);
      replItems = pIntFinishesDoc.WallFinishItemsDoc;
      AddDisplayItemsFromReplItemsDoc(XVRS.WALL_FINISHES, replItems);
      replItems = pIntFinishesDoc.CeilingFinishItemsDoc;
      AddDisplayItemsFromReplItemsDoc(XVRS.CEILING_FINISHES, replItems);

      if (topStart == _abResultItems.Count) _abResultItems.RemoveAt(topStart -1 );
    }

    /// <summary>
    /// Each kitchen gets its own header row, labelled by size and number, and a kitchen that has no
    /// items loses its header through the same topStart check.
    /// </summary>
    private void LoadKitchensDisplayItems(KitchensDoc pKitchensDoc)
    {
      int numKitchens = pKitchensDoc.GetCount();
      for (int i = 0; i < numKitchens; i++)
      {
        KitchenItemDoc kitchenDoc;
        // A kitchen whose GetNth lookup fails is skipped, and it adds no header.
        if (!pKitchensDoc.GetNth(i, out kitchenDoc)) continue;

        ABResultItem displayItem;

        displayItem = new ABResultItem();
        displayItem.Name = GetKitchenSizeString(kitchenDoc.KitchenSize, i, pKitchensDoc.GetCount() > 1);
        _abResultItems.Add(displayItem);
        int topStart = _abResultItems.Count;

        XVReplItemsDoc replItems = kitchenDoc.RefrigeratorItemsDoc;
        AddDisplayItemsFromReplItemsDoc(XVRS.REFRIGERATORS, replItems);
        replItems = kitchenDoc.RangeOvenItemsDoc;
        AddDisplayItemsFromReplItemsDoc(XVRS.RANGE___OVENS, replItems);
        replItems = kitchenDoc.RangeHoodItemsDoc;
        AddDisplayItemsFromReplItemsDoc(XVRS.RANGE_HOODS, replItems);
        replItems = kitchenDoc.DishwasherItemsDoc;
        AddDisplayItemsFromReplItemsDoc(XVRS.DISHWASHERS, replItems);
        replItems = kitchenDoc.OtherItemsDoc;
        AddDisplayItemsFromReplItemsDoc(XVRS.OTHER, replItems);
        replItems = kitchenDoc.CountertopsItemsDoc;
        AddDisplayItemsFromReplItemsDoc(XVRS.COUNTERTOPS, replItems);
        replItems = kitchenDoc.CabinetryItemsDoc;
        AddDisplayItemsFromReplItemsDoc(XVRS.CABINETRY, replItems);
        XVNewFeaturesDoc newFeatures = kitchenDoc.NewCabinetFeaturesDoc;
        AddDisplayItemsFromNewFeaturesDoc(XVRS.NEW_CABINET_FEATURES, newFeatures);

        if (topStart == _abResultItems.Count) _abResultItems.RemoveAt(topStart - 1);
      }
    }

    /// <summary>
    /// The displayed number is 1-based, so kitchenIndex 0 prints as kitchen 1.
    /// </summary>
    private static string GetKitchenNumberString(int kitchenIndex, bool multipleKitchens)
    {
      return (multipleKitchens) ? XVRS.KITCHEN_NUMBER0(kitchenIndex + 1) : XVRS.KITCHEN;
    }

    /// <summary>
    /// sizeIndex 0 to 3 select small, medium, large or extra-large labels; any other value leaves
    /// the label empty. With several kitchens the label is a format string whose {0} is filled with
    /// the 1-based kitchen number. For example, size 1 at index 2 gets 3 in the placeholder.
    /// </summary>
    private static string GetKitchenSizeString(int sizeIndex, int kitchenIndex, bool multipleKitchens)
    {
      string returnString = "";

      switch (sizeIndex)
      {
        case 0:
          returnString = (multipleKitchens) ? XVRC.GetStr("KITCHEN_#{0}_-_SMALL_-_(9'X6')") : XVRS.KITCHEN___SMALL___9X6;
          break;

        case 1:
          returnString = (multipleKitchens) ? XVRC.GetStr("KITCHEN_#{0}_-_MEDIUM_-_(11'X10')") : XVRS.KITCHEN___MEDIUM___11X10;
          break;

        case 2:
          returnString = (multipleKitchens) ? XVRC.GetStr("KITCHEN_#{0}_-_LARGE_-_(15'X11')") : XVRS.KITCHEN___LARGE___15X11;
          break;

        case 3:
          returnString = (multipleKitchens) ? XVRC.GetStr("KITCHEN_#{0}_-_EXTRA_LARGE_-_(18'X12')") : XVRS.KITCHEN___EXTRA_LARGE___18X12;
          break;
      }
      // For an unknown size the empty string passes through String.Format unchanged, so the result
      // is still empty.
      if (multipleKitchens) returnString = String.Format(returnString, kitchenIndex + 1);

      return returnString;
    }

    /// <summary>
    /// Builds the bathrooms section as one combined section: a header, then the replacement groups,
    /// then the two new-feature groups. The header is removed if none of them adds a row.
    /// </summary>
    private void LoadBathroomsDisplayItems(BathroomsDoc pBathroomsDoc)
    {
      if (pBathroomsDoc == null) return;

      ABResultItem displayItem;

      displayItem = new ABResultItem();
      displayItem.Name = XVRS.BATHROOM_PLURAL_UI_NAME;
      _abResultItems.Add(displayItem);
      int topStart = _abResultItems.Count;

      XVReplItemsDoc replItems = pBathroomsDoc.SinkItemsDoc;
      AddDisplayItemsFromReplItemsDoc(XVRS.SINKS, replItems);
      replItems = pBathroomsDoc.BathtubItemsDoc;
      AddDisplayItemsFromReplItemsDoc(XVRS.BATHTUBS, replItems);
      replItems = pBathroomsDoc.SeparateShowerItemsDoc;
      AddDisplayItemsFromReplItemsDoc(XVRS.SEPARATE_SHOWERS, replItems);
      replItems = pBathroomsDoc.CommodeItemsDoc;
      AddDisplayItemsFromReplItemsDoc(XVRS.COMMODES, replItems);
      replItems = pBathroomsDoc.BidetItemsDoc;
      AddDisplayItemsFromReplItemsDoc(XVRS.BIDETS, replItems);
      replItems = pBathroomsDoc.VanityTopsItemsDoc;
      AddDisplayItemsFromReplItemsDoc(XVRS.VANITY_TOPS, replItems);
      replItems = pBathroomsDoc.VanityCabinetItemsDoc;
      AddDisplayItemsFromReplItemsDoc(XVRS.VANITY_CABINETRY, replItems);

      XVNewFeaturesDoc newFeatures = pBathroomsDoc.NewVanityFeaturesDoc;
      AddDisplayItemsFromNewFeaturesDoc(XVRS.NEW_VANITY_FEATURES, newFeatures);
      newFeatures = pBathroomsDoc.OtherFeaturesDoc;
      AddDisplayItemsFromNewFeaturesDoc(XVRS.OTHER, newFeatures);

      if (topStart == _abResultItems.Count) _abResultItems.RemoveAt(topStart - 1);
    }

    /// <summary>
    /// Replacement groups and new-feature groups are interleaved here, so lighting additions sit
    /// between the other lights and the interior doors in the output.
    /// </summary>
    private void LoadAdditionalFeaturesDisplayItems(AdditionalFeaturesDoc pAddFeatDoc)
    {
      if (pAddFeatDoc == null) return;

      ABResultItem displayItem;

      displayItem = new ABResultItem();
      displayItem.Name = XVRS.ADDITIONAL_FEATURES;
      _abResultItems.Add(displayItem);
      int topStart = _abResultItems.Count;

      XVReplItemsDoc replItems = pAddFeatDoc.ChandelierItemsDoc;
      AddDisplayItemsFromReplItemsDoc(XVRS.CHANDELIERS, replItems);
      replItems = pAddFeatDoc.BathVanityLightsItemsDoc;
      AddDisplayItemsFromReplItemsDoc(XVRS.BATH_VANITY_LIGHTS, replItems);
      replItems = pAddFeatDoc.OtherLightsItemsDoc;
      AddDisplayItemsFromReplItemsDoc(XVRS.OTHER_LIGHTS, replItems);
      XVNewFeaturesDoc newFeatures = pAddFeatDoc.NewLightsAddedDoc;
      AddDisplayItemsFromNewFeaturesDoc(XVRS.NEW_LIGHTS, newFeatures);
      replItems = pAddFeatDoc.InteriorDoorsItemsDoc;
      AddDisplayItemsFromReplItemsDoc(XVRS.INTERIOR_DOORS, replItems);
      replItems = pAddFeatDoc.WindowTrimItemsDoc;
      AddDisplayItemsFromReplItemsDoc(XVRS.WINDOW_TRIM, replItems);
      replItems = pAddFeatDoc.BaseMoldingItemsDoc;
      AddDisplayItemsFromReplItemsDoc(XVRS.BASE_MOLDING, replItems);
      replItems = pAddFeatDoc.CrownMoldingItemsDoc;
      AddDisplayItemsFromReplItemsDoc(XVRS.CROWN_MOLDING, replItems);
      replItems = pAddFeatDoc.ChairRailItemsDoc;
      AddDisplayItemsFromReplItemsDoc(XVRS.CHAIR_RAIL, replItems);
      newFeatures = pAddFeatDoc.NewFeaturesDoc;
      AddDisplayItemsFromNewFeaturesDoc(XVRS.NEW_FEATURES, newFeatures);
      newFeatures = pAddFeatDoc.OtherInteriorFeaturesAddedItemsDoc;
      AddDisplayItemsFromNewFeaturesDoc(XVRS.OTHER_INTERIOR_FEATURES, newFeatures);

      if (topStart == _abResultItems.Count) _abResultItems.RemoveAt(topStart - 1);
    }

    /// <summary>
    /// Heating, air conditioning, specialty systems and fireplaces form one section, which is
    /// dropped when all four groups are empty.
    /// </summary>
    private void LoadHomeSystemsDisplayItems(HomeSystemsDoc pHomeSystemsDoc)
    {
      if (pHomeSystemsDoc == null) return;

      ABResultItem displayItem;

      displayItem = new ABResultItem();
      displayItem.Name = XVRS.HOME_SYSTEMS;
      _abResultItems.Add(displayItem);
      int topStart = _abResultItems.Count;

      XVReplItemsDoc replItems = pHomeSystemsDoc.HeatingItemsDoc;
      AddDisplayItemsFromReplItemsDoc(XVRS.HEATING, replItems);
      replItems = pHomeSystemsDoc.AirConditioningItemsDoc;
      AddDisplayItemsFromReplItemsDoc(XVRS.AIR_CONDITIONING, replItems);
      replItems = pHomeSystemsDoc.SpecialtySystemsItemsDoc;
      AddDisplayItemsFromReplItemsDoc(XVRS.SPECIALTY_SYSTEMS, replItems);
      replItems = pHomeSystemsDoc.FireplaceItemsDoc;
      AddDisplayItemsFromReplItemsDoc(XVRS.FIREPLACES, replItems);

      if (topStart == _abResultItems.Count) _abResultItems.RemoveAt(topStart - 1);
    }

    /// <summary>
    /// The exterior header is kept only if at least one of the six groups below adds a row.
    /// </summary>
    private void LoadExteriorFeaturesDisplayItems(ExteriorFeatureUpgradesDoc pExtFeatUpgradesDoc)
    {
      if (pExtFeatUpgradesDoc == null) return;

      ABResultItem displayItem;

      displayItem = new ABResultItem();
      displayItem.Name = XVRS.EXTERIOR_FEATURES;
      _abResultItems.Add(displayItem);
      int topStart = _abResultItems.Count;

      XVReplItemsDoc replItems = pExtFeatUpgradesDoc.DoorsItemsDoc;
      AddDisplayItemsFromReplItemsDoc(XVRS.DOORS, replItems);
      replItems = pExtFeatUpgradesDoc.WindowsItemsDoc;
      AddDisplayItemsFromReplItemsDoc(XVRS.WINDOWS, replItems);
      XVNewFeaturesDoc newFeatures = pExtFeatUpgradesDoc.OtherExteriorFeaturesAddedDoc;
      AddDisplayItemsFromNewFeaturesDoc(XVRS.OTHER_EXTERIOR_FEATURES, newFeatures);
      replItems = pExtFeatUpgradesDoc.PatioDecksItemsDoc;
      AddDisplayItemsFromReplItemsDoc(XVRS.PATIOS___DECKS, replItems);
      replItems = pExtFeatUpgradesDoc.PatioDeckCoverItemsDoc;
      AddDisplayItemsFromReplItemsDoc(XVRS.PATIO___DECK_COVER, replItems);
      replItems = pExtFeatUpgradesDoc.EnclosureItemsDoc;
      AddDisplayItemsFromReplItemsDoc(XVRS.ENCLOSURES, replItems);

      if (topStart == _abResultItems.Count) _abResultItems.RemoveAt(topStart - 1);
    }

    /// <summary>
    /// User-defined features get no section header, and each feature becomes one self-contained row
    /// whose Name carries the feature label. Nothing is added when the document is null or has no
    /// first entry.
    /// </summary>
    private void LoadUserDefinedFeaturesDisplayItems(XVAsBuiltUserDefinedFeaturesDoc pUDFsDoc)
    {
      XVAsBuiltUserDefinedFeatureDoc udfDoc;
      if (pUDFsDoc != null && pUDFsDoc.GetFirst(out udfDoc))
      {
        do
        {
          double origCost = udfDoc.OriginalCost;
          double replCost = udfDoc.ReplacementCost;

          ABResultItem displayItem;

          displayItem = new ABResultItem();
          displayItem.Name = XVRS.USER_DEFINED_FEATURE;
          displayItem.OriginalItem = udfDoc.OriginalDesc;
          displayItem.OriginalCost = GetCostString(origCost);
          displayItem.ReplacementItem = udfDoc.ReplacementDesc;
          // The "***" marker is appended only to the replacement cost, and only when the original
          // cost exceeds the replacement cost. For example, 500 against 400 gives a replacement
          // cost string ending in "***".
          if (origCost > replCost) displayItem.ReplacementCost = GetCostString(replCost) + "***";
          else displayItem.ReplacementCost = GetCostString(replCost);
          _abResultItems.Add(displayItem);

        } while (pUDFsDoc.GetNext(udfDoc, out udfDoc));
      }
    }

    /// <summary>
    /// Appends one row per replacement item in the group. Only the first row carries the group
    /// name, indented by four spaces, so the label appears once above its items.
    /// </summary>
    private void AddDisplayItemsFromReplItemsDoc(string pGroupName, XVReplItemsDoc pReplItems)
    {
      XVReplItemDoc item;
      bool firstItem = true;
      if (pReplItems.GetFirst(out item))
      {
        do
        {
          ABResultItem displayItem;

          displayItem = new ABResultItem();

          displayItem.Name = "";
          if (firstItem)
          {
            displayItem.Name = "    " + pGroupName;
            firstItem = false;
          }

          string itemDescString = Translate(item.OriginalDesc);
          double origCost = item.OriginalCost;
          double replCost = item.ReplacementCost;

          // A positive Percent takes precedence over Quantity and prints as, say, "25%"; otherwise
          // a quantity of 0 is shown as 1, while a quantity of 3 shows as "3".
          if (item.Percent > 0.0) displayItem.Quantity = (item.Percent) + "%";
          else
          {
            int itemQuantity = item.Quantity;
            if (itemQuantity == 0) itemQuantity++;
            displayItem.Quantity = "" + itemQuantity;
          }

          // String.Compare here is a culture-sensitive, case-sensitive comparison of the
          // translated text. A match means there was no original item, so the row shows the
          // new-addition text and leaves the original cost blank.
          if (String.Compare(itemDescString, XVRS.NONE) == 0)
          {
            displayItem.OriginalItem = XVRS.TIMESNEW_ADDITIONTIMES;
            displayItem.OriginalCost = String.Empty;
          }
          else
          {
            displayItem.OriginalItem = itemDescString;
            // The "***" marker flags rows whose original cost is higher than the replacement cost.
            // It is added to both cost columns when both are shown.
            if (origCost > replCost) displayItem.OriginalCost = GetCostString(origCost) + "***";
            else displayItem.OriginalCost = GetCostString(origCost);
          }

          itemDescString = Translate(item.ReplacementDesc);
          // When the replacement description translates to the none text, the row shows the
          // no-replacement text with a blank cost, and no marker is applied.
          if (String.Compare(itemDescString, XVRS.NONE) == 0)
          {
            displayItem.ReplacementItem = XVRS.TIMESNO_REPLACEMENTTIMES;
            displayItem.ReplacementCost = "";
          }
          else
          {
            displayItem.ReplacementItem = itemDescString;
            if (origCost > replCost) displayItem.ReplacementCost = GetCostString(replCost) + "***";
            else displayItem.ReplacementCost = GetCostString(replCost);
          }

          _abResultItems.Add(displayItem);
        } while (pReplItems.GetNext(item, out item));
      }
    }

    /// <summary>
    /// New features have no original item. Every row therefore shows the new-addition text with a
    /// blank original cost, and only the first row carries the indented group name.
    /// </summary>
    private void AddDisplayItemsFromNewFeaturesDoc(string pGroupName, XVNewFeaturesDoc pNewFeatures)
    {
      XVNewFeatureDoc item;
      bool firstItem = true;
      if (pNewFeatures.GetFirst(out item))
      {
        do
        {
          ABResultItem displayItem;

          displayItem = new ABResultItem();

          displayItem.Name = "";
          if (firstItem)
          {
            displayItem.Name = "    " + pGroupName;
            firstItem = false;
          }

          // Unlike replacement items, a quantity of 0 is printed as "0" here and is not raised to
          // 1.
          displayItem.Quantity = item.Quantity.ToString();
          displayItem.OriginalItem = XVRS.TIMESNEW_ADDITIONTIMES;
          displayItem.OriginalCost = "";
          displayItem.ReplacementItem = Translate(item.Desc);
          displayItem.ReplacementCost = GetCostString(item.ReplacementCost);
          _abResultItems.Add(displayItem);
        } while (pNewFeatures.GetNext(item, out item));
      }      
    }

    /// <summary>
    /// This is an exact ordinal string equality on the profile code, so any difference in case or
    /// spacing yields false.
    /// </summary>
    private bool IsSolveLio()
    {
      return (_estData.Info.ProfileCode == "2T");
    }

    /// <summary>
    /// The "C" format uses the current culture's currency format, so 1234.5 becomes "$1,234.50"
    /// under en-US and differs under other cultures.
    /// </summary>
    private static string GetCostString(double cost)
    {
      return cost.ToString("C");
    }

    /// <summary>
    /// The three totals share GetTopLevelDoubleValue and differ only in the key constant they pass.
    /// </summary>
    private double GetReplacementTotalCost()
    {
      return GetTopLevelDoubleValue(REPLACEMENT_TOTAL);
    }

    private double GetOriginalTotalCost()
    {
      return GetTopLevelDoubleValue(ORIGINAL_TOTAL);
    }

    private double GetUpgradeTotalCost()
    {
      return GetTopLevelDoubleValue(UPGRADE_TOTAL);
    }

    /// <summary>
    /// Each of these section readers rebuilds an XVDoc from _estData on every call and reads the
    /// as-built section directly, without going through the cached rows.
    /// </summary>
    private double GetCondoABAvgStoryHeight()
    {
      XVDoc doc = XVDoc.NewFromProjDoc(_estData);
      return doc.AsBuiltDoc.InteriorFinishesUpgradesSectionDoc.AverageStoryHeight;
    }

    private string GetBathroomNotes()
    {
      XVDoc doc = XVDoc.NewFromProjDoc(_estData);
      return Translate(doc.AsBuiltDoc.BathroomsDoc.Notes);
    }

    private string GetAdditionalFeatureNotes()
    {
      XVDoc doc = XVDoc.NewFromProjDoc(_estData);
      return Translate(doc.AsBuiltDoc.AdditionalFeaturesDoc.Notes);
    }

    private string GetExteriorNotes()
    {
      XVDoc doc = XVDoc.NewFromProjDoc(_estData);
      return Translate(doc.AsBuiltDoc.ExteriorFeatureUpgradesDoc.Notes);
    }

    /// <summary>
    /// This forces the lazy load. It is true when any row exists, and header rows survive only when
    /// they have items, so the result reflects real items or user-defined features.
    /// </summary>
    private bool GetCondoABCostBreakdownsExist()
    {
      LoadCondoABCostBreakdowns();
      return (_abResultItems.Count > 0);
    }

    /// <summary>
    /// The filter is a chain of pairs. The first pair must be a QUESTION pair with a single answer,
    /// and its AnswerID names the section; any remaining pairs are handed to that section's
    /// handler.
    /// </summary>
    private ABStatus GetValueFromCommercial(ABPair filter)
    {
      // this question can only be asked with a single value
      if (filter.Answer.AllAnswers) return ABStatus.WildcardNotSupported;

      if (filter.Question.QuestionID != (int)ABID.QUESTION) return ABStatus.WildcardNotSupported;

      // if this is the last pair in the chain, try the general questions
      ABPair next = filter.Next;
      if (next == null)
      {
        // With no further pair, only the sections answerable without an item filter are accepted.
        switch ((ABID)filter.AnswerID)
        {
          case ABID.WEI_BLDG_TYPE: return GetValueFromCommercialGeneral();
          case ABID.QUESTION_CONSTRUCTION_QUALITY_COST_ADJ: return GetValueFromCommercialConstruction();
          case ABID.USER_DEF_FEATURE_EXTRA: return GetValueFromUserDefFeatures();
          default: return ABStatus.WildcardNotSupported;
        }
      }
      // With a further pair, the next pair carries the item selection, so each handler receives
      // the rest of the chain rather than the head.
      switch ((ABID)filter.AnswerID)
      {
        case ABID.ADDITIONAL_FEATURE_OTHER_EXP: return GetValueFromOther(next);
        case ABID.QUESTION_SECOND_OCCUPANCY: return GetValueFromSecondaryOccupancies(next);
        case ABID.COST_BREAKDOWNS: return GetValueFromCostBreakdownsAllElse(next);
        case ABID.ABROUTE_ACV_MATRIX_COST: return GetValueFromCostBreakdownsAddtl(next);
        case ABID.QUESTION_AUX_NOT_ATTACHED: return GetValueFromAuxiliaryStructures(next);
        default: return ABStatus.WildcardNotSupported;
      }
    }

    /// <summary>
    /// A few commercial-only questions are answered here. Anything else falls through to
    /// GetValueFromGeneralSwitch, whose status is returned as is.
    /// </summary>
    private ABStatus GetValueFromCommercialGeneral()
    {
      switch (QuestionID)
      {
        // True only when the estimate's valuation type is Replacement; every other valuation type
        // answers false.
        case ABID.QUESTION_COST_CALC: _answer = (_estData.Info.ValuationType == ValuationType.Replacement); break;
        case ABID.PROFILE: _answer = GetCommercialProfile(); break;
        case ABID.CMC_ACV_ROOT: _answer = GetUseCmcACV(); break;
        case ABID.QUESTION_SEISMIC_EXPECTED: _answer = GetSeismicZone(); break;
        case ABID.QUESTION_ADDTL_COVERAGE: _answer = GetCostBreakdownsAddtlExist(); break;
        case ABID.AUXILARY_STRUCTURES_TOTAL_EXP: _answer = GetAuxilaryStructuresTotal(); break;
        case ABID.AUXILIARY_STRUCTURES_EXIST: _answer = GetAuxiliaryStructuresExist(); break;
        default: return GetValueFromGeneralSwitch();
      }
      return ABStatus.OK;
    }
  }
}
