/*
 * Converts data from older project documents into the current model. This covers sketch algorithm
 * codes and activities on estimate items, sketch MIL references turned into saved search-result
 * data, permits and fees, depreciation flags, mortgages, claim status, dates, coverages and
 * deductibles, valuation upgrades by version, and line numbers shared between the estimate and the
 * payment tracker. Most methods are private one-step conversions that read a legacy field or raw
 * DOM attribute, write the new field, and often clear or remove the old value. Sketch conversions
 * walk the sketch XML tree recursively, passing the nearest enclosing group down and using a map
 * of sketch IDs to group elements. Line number conversions share Info.LastLineNumber as a running
 * counter, so the order of the steps inside ConvertLineNumbers matters.
 */
namespace Ixrerio.Data.ProjDoc
{
  using System;
  using System.Text;
  using System.Collections.Generic;
  using Core.Sys;
  using Core.Sys.ScaledXML;
  using Core.Data;
  using Ixrerio.Data;
  using Ixrerio.Data.Res;
  using Sketch.Interface;
  using ClaimDoc;
  using Core.Data.SollaTro;
  using Ixrerio.Data.SystemDoc;
  using CalcEnums = Sketch.Interface.EnumMethods;
  using ItemDef = Sketch.Interface.Convert.ItemDef;
  using Ixrerio.Data.ProjPLShared;

  public partial class ProjectDoc : XactDoc
  {
    /// <summary>
    /// Returns true only for room, roof, deck and staircase tags; levels are not counted, so
    /// callers that also treat a level as a container test its tag separately.
    /// </summary>
    private static bool ConvertSketchItems_IsSketchGroup(XMLTag eleTag)
    {
      if(eleTag == TAG_NAME_SKETCHROOM
      || eleTag == TAG_NAME_SKETCHROOF
      || eleTag == TAG_NAME_SKETCHDECK
      || eleTag == TAG_NAME_STAIRCASE)
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Depth-first walk of one sketch subtree. parentGroupEle carries the nearest enclosing level
    /// or group down the tree, and skGroups maps sketch IDs to group elements so that an item whose
    /// parent is not a group can still be tied to its room. Sector and reference-point elements get
    /// a symbol ID written on them, and every sketch item is passed to ConvertSketchItem together
    /// with its resolved group.
    /// </summary>
    private void RecursiveConvertOldSketchItems([NotNull] Element parentEle, Element parentGroupEle, [NotNull] Dictionary<int, Element> skGroups)
    {
      for (Element eleThis = parentEle.FirstChild; eleThis != null ; eleThis=eleThis.NextSib)
      {
        if(eleThis.Tag == TAG_NAME_SKETCHSECTOR || eleThis.Tag == TAG_NAME_SKETCHREFPOINT)
        {
          // The main item ID is matched as a substring of each child's ID, and with no main ID the
          // inner loop never runs. The loop does not stop at the first match, so when several
          // children match, the symbol ID from the last one with a numeric item-def group ID is
          // the one left on the element.
          string mainID = eleThis.GetAttributeValue(ATTR_MAIN_ITEM_ID);
          for (Element eleChild = eleThis.FirstChild; eleChild != null && mainID != null; eleChild = eleChild.NextSib)
          {
            string idStr = eleChild.GetAttributeValue(ATTR_ID);
            if(!string.IsNullOrEmpty(idStr) && idStr.Contains(mainID))
            {
              string itemDefGroupID = eleChild.GetAttributeValue(ATTR_ITEM_DEF_GROUP_ID);
              int newDefID;
              if(Int32.TryParse(itemDefGroupID, out newDefID))
              {
                int symbolID = GetSketchSymbolID(newDefID);
                eleThis.WriteAttribute(ATTR_ITEM_SYMBOL_ID, symbolID);
              }
            }
          }
        }

        if(eleThis.Tag == TAG_NAME_SKETCHITEM)
        {
          Element skGroupEle;
          // Group lookup order: a parent that is itself a group wins. Otherwise the parent's
          // contain-room ID is looked up in skGroups, and an empty, "0", non-numeric or unknown ID
          // falls back to the inherited parentGroupEle. For example, a parent with contain-room ID
          // "14" resolves to the room stored under key 14.
          if(ConvertSketchItems_IsSketchGroup(parentEle.Tag))
          {
            skGroupEle = parentEle;
          }
          else
          {
            string containRoomIDStr = parentEle.GetAttributeValue(ATTR_CONTAIN_ROOM_ID);
            int containRoomID;
            if(string.IsNullOrEmpty(containRoomIDStr) || containRoomIDStr=="0" || !SysConvert.StringToInt(containRoomIDStr, out containRoomID) || !skGroups.TryGetValue(containRoomID, out skGroupEle))
            {
              skGroupEle = parentGroupEle;
            }
          }
          ConvertSketchItem(eleThis, skGroupEle, skGroups);
        }

        // Levels and groups become the enclosing group for their descendants. Every other element,
        // sketch items included, is still descended into but passes the inherited group through
        // unchanged.
        if(eleThis.Tag == TAG_NAME_SKETCHLEVEL || ConvertSketchItems_IsSketchGroup(eleThis.Tag))
        {
          RecursiveConvertOldSketchItems(eleThis, eleThis, skGroups);
        }
        else
        {
          RecursiveConvertOldSketchItems(eleThis, parentGroupEle, skGroups);
        }
      }
    }

    /// <summary>
    /// Turns one legacy sketch item into algorithm settings on matching estimate items. It derives
    /// a new algorithm code, builds parallel lists of item codes and activity codes from the item's
    /// activity children, finds the estimate group behind the sketch group, and applies both
    /// through the GroupingDoc overload. An item with no client code, or whose code works out to 0,
    /// is left untouched.
    /// </summary>
    private void ConvertSketchItem([NotNull] Element skItemEle, Element skGroupEle, IDictionary<int, Element> skGroups)
    {
      string itemClientCode = skItemEle.GetAttributeValue(ATTR_ITEM_CLIENT_CODE);
      if(string.IsNullOrEmpty(itemClientCode))
      {
        return;
      }

      int newCalcCode = 0;
      string newCalcCodeStr = skItemEle.GetAttributeValue(ATTR_ALGORITHM);
      if(!string.IsNullOrEmpty(newCalcCodeStr))
      {
        // The primary algorithm attribute maps "2" to "10" onto 6 to 14, a fixed offset of four,
        // so "3" becomes 7. "0", "1" and any other text leave the code at 0, which sends the
        // method on to the calc-only attribute below.
        switch(newCalcCodeStr.Trim())
        {
          case "0": newCalcCode = 0; break;
          case "2": newCalcCode = 6; break;
          case "3": newCalcCode = 7; break;
          case "4": newCalcCode = 8; break;
          case "5": newCalcCode = 9; break;
          case "6": newCalcCode = 10; break;
          case "7": newCalcCode = 11; break;
          case "8": newCalcCode = 12; break;
          case "9": newCalcCode = 13; break;
          case "10": newCalcCode = 14; break;
          default: break;
        }
      }

      if(newCalcCode == 0) // if it doesn't have a specific algorithm, check the Calc Only options
      {
        newCalcCodeStr = skItemEle.GetAttributeValue(ATTR_ALGORITHM_CALC_ONLY);
        if(!string.IsNullOrEmpty(newCalcCodeStr))
        {
          // Calc-only values "1" to "5" keep their own numbers, giving codes 1 to 5, which stay
          // below the 6 to 14 range used by the primary attribute.
          switch(newCalcCodeStr.Trim())
          {
            case "0": newCalcCode = 0; break;
            case "1": newCalcCode = 1; break;
            case "2": newCalcCode = 2; break;
            case "3": newCalcCode = 3; break;
            case "4": newCalcCode = 4; break;
            case "5": newCalcCode = 5; break;
            default: break;
          }
        }
      }

      if(newCalcCode == 0) // nothing to do 
      {
        return;
      }

      // Check the old activities  (need the estimate group to set)
      List<string> itemCodes = new List<string>();
      List<string> itemActivities = new List<string>();
      // Each recognised activity adds an entry at the same index of both lists, so itemCodes[i]
      // always pairs with itemActivities[i]. The two option flags add extra codes under the same
      // activity; an activity "2" with both flags set yields three pairs, each with "+".
      for(Element skActEle = skItemEle.FirstChild; skActEle != null; skActEle = skActEle.NextSib)
      {
        if(skActEle.Tag == TAG_NAME_SKETCHITEMACTIVITY)
        {
          string oldActIDStr = skActEle.GetAttributeValue(ATTR_ACT_ID);
          // Only old activity IDs "1", "2" and "3" have codes. Any other activity child is ignored
          // together with its options.
          string actCode = ConvertSketchItemAct(oldActIDStr);
          if(!string.IsNullOrEmpty(actCode))
          {
            itemCodes.Add(itemClientCode);
            itemActivities.Add(actCode);

            string oldOptions = skActEle.GetAttributeValue(ATTR_OPTIONS);
            if(!string.IsNullOrEmpty(oldOptions))
            {
              if(oldOptions.Contains("IncludeRoughIn=1"))
              {
                itemCodes.Add("PLMRGHFIX");
                itemActivities.Add(actCode);
              }
              if(oldOptions.Contains("IncludeBoxAndWireRun=1"))
              {
                itemCodes.Add("ELE110BOX");
                itemActivities.Add(actCode);
              }
            }
          }
        }
      }

      GroupingDoc estGrp = GetEstGrpFromSketchGrp(skGroupEle, skGroups);
      if(estGrp != null)
      {
        ConvertSketchItem(estGrp, itemCodes, itemActivities, newCalcCode);
      }
    }

    /// <summary>
    /// Maps legacy activity IDs to activity codes: "1" to "-", "2" to "+" and "3" to "R". Any other
    /// value, null included, gives null.
    /// </summary>
    private static string ConvertSketchItemAct(string oldSketchItemActID)
    {
      switch(oldSketchItemActID)
      {
        case "1": return "-";
        case "2": return "+";
        case "3": return "R";
      }

      return null;
    }

    /// <summary>
    /// Finds the estimate group behind a sketch group. An element with a positive main room ID is
    /// an item group, so the room it points to in skGroups supplies the key; otherwise the
    /// element's own key is used. The key must be "GRP" followed by an integer, so "GRP27" resolves
    /// to estimate group 27. An unknown main room, a malformed key or a missing group gives null.
    /// </summary>
    private GroupingDoc GetEstGrpFromSketchGrp([NotNull] Element skGroupEle, IDictionary<int, Element> skGroups)
    {
      Element mainSkGroupEle; // if this is an item group, then this is the main group, otherwise same as skGroupEle

      int containRoomID;
      if(skGroupEle.GetIntAttribute(ATTR_MAIN_ROOM_ID, out containRoomID) && containRoomID > 0)
      {
        if(!skGroups.TryGetValue(containRoomID, out mainSkGroupEle)) // this is an item group, so find the main group
        {
          mainSkGroupEle = null;
        }
      }
      else
      {
        mainSkGroupEle = skGroupEle;
      }

      if(mainSkGroupEle is null)
      {
        return null;
      }

      string keyStr = mainSkGroupEle.GetAttributeValue(ATTR_KEY);
      int groupID;
      if(!string.IsNullOrEmpty(keyStr) && keyStr.StartsWith("GRP") && SysConvert.StringToInt(keyStr.Substring(3), out groupID))
      {
        GroupingDoc estGrp;
        if(Get(groupID, out estGrp))
        {
          return estGrp;
        }
      }

      return null;
    }

    /// <summary>
    /// Applies one converted sketch item to its estimate group. Only items whose summary is marked
    /// as created by the old sketch are considered, and each is compared against every
    /// code/activity pair. A match on both the code and the activity sets the algorithm type on
    /// both the summary and the item; items that match nothing are not changed.
    /// </summary>
    private void ConvertSketchItem([NotNull] GroupingDoc estGroupDoc, [NotNull] IList<string> itemCodes, IList<string> itemActivities, int newAlgorithmType)
    {
      ItemSummaryRefDoc sr;
      foreach(ItemDoc item in estGroupDoc.Items)
      {
        SumItemDoc sumItemDoc;
        if(item.GetSummaryRef(out sr) && Get(sr.SumRef, out sumItemDoc) && sumItemDoc.OldSketchCreated) // it is a Sketch Item
        {
          // The comparison code is category and selection joined with no separator, checked
          // against the client code or extra codes gathered from the sketch item.
          string itemCode = sumItemDoc.Cat + sumItemDoc.Sel;
          for(int i = 0, imax = itemCodes.Count; i < imax; ++i)
          {
            string checkItemCode = itemCodes[i];
            if(itemActivities == null)
            {
              continue;
            }

            string checkItemActivity = itemActivities[i];
            if(itemCode==checkItemCode && sumItemDoc.Act == checkItemActivity) // okay here we go
            {
              sumItemDoc.SketchAlgorithmType = newAlgorithmType;   // old way, keep around for a while in case collaboration fixes things
              item.SketchAlgorithmType = newAlgorithmType;

               // Calculation...
              string calcOption = null;

              // Only floor-covering categories with algorithm code 1 get a calc rewrite: "+"
              // chooses FLR_RPL and "-" chooses FLR_RMV. Every other combination leaves calcOption
              // null and the Calc text unchanged.
              if(checkItemActivity == "+" && newAlgorithmType == 1) // PL Perim Floor
              {
                if(sumItemDoc.Cat == "FCC" || sumItemDoc.Cat == "FCV") // FCV is for deleted
                {
                  calcOption = "FLR_RPL";
                }
              }
              else if(checkItemActivity == "-" && newAlgorithmType == 1)
              {
                if(sumItemDoc.Cat == "FCC" || sumItemDoc.Cat == "FCV")
                {
                  calcOption = "FLR_RMV";
                }
              }

              if(calcOption != null && !string.IsNullOrEmpty(sr.Calc))
              {
                string calcstr = sr.Calc.Trim();
                // A Calc of exactly "F" is replaced outright. Otherwise each ".F" followed by a
                // non-alphanumeric character has its F swapped for the option: for "A.F+B" with
                // FLR_RPL, res is 1, the '+' at index 3 qualifies, and the result is
                // "A.FLR_RPL+B". In "A.FX" the X blocks the rewrite.
                if(calcstr == "F")
                {
                  sr.Calc = calcOption;
                }
                else if(calcstr.Contains(".F"))
                {
                  int res = calcstr.IndexOf(".F");
                  while(res > 0)
                  {
                    if(res + 2 < calcstr.Length)
                    {
                      if(!Char.IsLetterOrDigit(calcstr[res+2]))
                      {
                        calcstr = calcstr.Remove(res + 1, 1).Insert(res + 1, calcOption);
                      }
                    }
                    // Searching from res + 1 moves past the ".F" just handled, including the one
                    // that now begins the inserted option, so the loop ends once no further match
                    // remains.
                    res = calcstr.IndexOf(".F", res + 1);
                  }

                  sr.Calc = calcstr;
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// For each summary item whose sketch class has a flooring option, makes sure every item under
    /// that summary lists the option, appending it where missing. With fixupSkAlgorithmType set,
    /// items whose calc is a flooring calc also get the PL perimeter algorithm on both the item and
    /// its summary. Returns true when any option was added or any algorithm type differed before it
    /// was set.
    /// </summary>
    public bool ConvertSketchFlooringOptions(bool fixupSkAlgorithmType)
    {
      bool changed = false;
      SumItemDoc sumItem;
      if(SumItems.GetFirst(out sumItem))
      {
        do
        {
          string flooringOption = ItemDef.GetFlooringOption(sumItem.SketchClass, true);
          if(!string.IsNullOrEmpty(flooringOption))
          {
            ItemDoc item;
            if(GetFirstItemForSum(sumItem.ID, out item))
            {
              do
              {
                string options = item.ItemOptions ?? "";
                if(!options.Contains(flooringOption))
                {
                  ItemDef.AddSketchOption(ref options, flooringOption);
                  item.ItemOptions = options;
                  changed = true;
                }

                if(fixupSkAlgorithmType)
                {
                  ItemSummaryRefDoc sr;
                  if(item.GetSummaryRef(out sr) && CalcEnums.IsFlooring(sr.Calc))
                  {
                    // The comparison runs before the assignments so that changed reports only a
                    // real difference; the two writes below run every time regardless.
                    if(item.SketchAlgorithmType != (int)AlgorithmType.PLPerimeter || sumItem.SketchAlgorithmType != (int)AlgorithmType.PLPerimeter)
                    {
                      changed = true;
                    }

                    item.SketchAlgorithmType = (int)AlgorithmType.PLPerimeter;
                    sumItem.SketchAlgorithmType = (int)AlgorithmType.PLPerimeter;
                  }
                }
              }
              while(GetNextItemForSum(sumItem.ID, item, out item));
            }
          }
        }
        while(SumItems.GetNext(ref sumItem));
      }
      return changed;
    }

    /// <summary>
    /// don't use this normally!! this converts all mil items in the doc using the same methods called while opening in the app
    /// the code was in project.cs when this got copied here.  Highest amount of copy/paste encountered ever!
    /// </summary>
    private void ConvertMILItems()
    {
      // Regular Estimate
      SumItemDoc itemDoc;
      // Every summary item converts its own MIL data first. Sketch items that live only in the
      // sketch XML are handled afterwards by walking the DOM.
      if(SumItems.GetFirst(out itemDoc))
      {
        do
        {
          itemDoc.ConvertMILItem();
        }
        while(SumItems.GetNext(ref itemDoc));
      }

      // Sketch only
      ConvertSketchMILItems();
    }

    /// <summary>
    /// Walks three fixed levels below the sketch element (workspaces, then groups, then containers)
    /// and starts the item conversion from each sketch level found. Nothing happens when there is
    /// no sketch element.
    /// </summary>
    private void ConvertSketchMILItems()
    {
      Element skEle = SketchElement;
      if(skEle is null)
      {
        return;
      }

      for(Element eleWork = skEle.FirstChild; eleWork != null; eleWork = eleWork.NextSib)
      {
        // if it is a workspace...
        for(Element eleGroup = eleWork.FirstChild; eleGroup != null; eleGroup = eleGroup.NextSib)
        {
          // if it is a groups...
          for (Element eleContainer = eleGroup.FirstChild; eleContainer != null; eleContainer = eleContainer.NextSib)
          {
            // if it is a container type, just put the first level in the map
            if (eleContainer.Tag == TAG_NAME_SKETCHLEVEL)
            { 
              // The map collects the level and its direct room children by sketch ID, skipping
              // those with ID -1. Dictionary.Add throws if two of them share an ID.
              Dictionary<int, Element> skGroups = new Dictionary<int, Element>(7);

              int contID = GetSketchID(eleContainer);
              if (contID != -1)
              {
                skGroups.Add(contID, eleContainer);
              }

              Element eleGroupChild = eleContainer.GetFirstChildByTag(TAG_NAME_SKETCHROOM);
              while (eleGroupChild != null)
              {
                contID = GetSketchID(eleGroupChild);
                if (contID != -1)
                {
                  skGroups.Add(contID, eleGroupChild);
                }
                eleGroupChild = eleGroupChild.GetNextSibByTag(TAG_NAME_SKETCHROOM);
              }

              // now we have all the groups, so start converting items
              RecursiveConvertSketchMILItems(eleContainer);
            }
          }
        }
      }
    }

    /// <summary>
    /// Depth-first walk that converts every sketch item element under parentEle at any depth, since
    /// every child is visited whatever its tag.
    /// </summary>
    private static void RecursiveConvertSketchMILItems([NotNull] Element parentEle)
    {
      for (Element eleThis = parentEle.FirstChild; eleThis != null ; eleThis=eleThis.NextSib)
      {
        if(eleThis.Tag == TAG_NAME_SKETCHITEM)
        {
          ConvertSketchMILItem(eleThis);
        }

        if(eleThis.Tag == TAG_NAME_SKETCHLEVEL || eleThis.Tag == TAG_NAME_SKETCHROOM)
        {
          RecursiveConvertSketchMILItems(eleThis);
        }
        else
        {
          RecursiveConvertSketchMILItems(eleThis);
        }
      }
    } 

    /// <summary>
    /// Reads item, vendor and source IDs from the sketch item. When the item and vendor IDs parse
    /// as decimals, it packs them into a SearchResultItems list, saves it, and writes the result
    /// back as UTF-8 text in the MIL item infos attribute. An element with no item ID, or with an
    /// item or vendor ID that does not parse, is left unchanged.
    /// </summary>
    private static void ConvertSketchMILItem([NotNull] Element skItemEle)
    {
      string oldItemIDStr = skItemEle.GetAttributeValue(ATTR_MIL_ITEM_ID); // MilItemId
      string oldVendorIDStr = skItemEle.GetAttributeValue(ATTR_MIL_ITEM_ID); // MilVendorId
      string oldSourceId = skItemEle.GetAttributeValue(ATTR_MIL_ITEM_ID); // PriceSourceId
    
      if(string.IsNullOrEmpty(oldItemIDStr))
      {
        return;
      }

      decimal oldItemID;
      decimal oldVendorID;

      if(decimal.TryParse(oldItemIDStr, out oldItemID) && decimal.TryParse(oldVendorIDStr, out oldVendorID))
      {
        // Contents Item
        SearchResultItems sri = new SearchResultItems();
        // The contents entry carries the item and vendor IDs under the USA contents group. A
        // second, drill-down entry that links to the same item ID is added only when the source ID
        // parses.
        SearchResultItem sriContent = new SearchResultItem();
        sriContent.ItemID = oldItemID;
        sriContent.VendorID = oldVendorID;
        sriContent.GroupID = SearchResultItem.GetContentsGroupId(CountryType.USA);
        sri.Add(sriContent);

        decimal oldSourceIdID;
        if(decimal.TryParse(oldSourceId, out oldSourceIdID))
        {
          SearchResultItem srSource = new SearchResultItem();
          srSource.DrillDownType = SearchResultItem.DrillDownEnum.SketchGroupAssoc;
          srSource.DrillDownItemID = oldItemID;
          srSource.GroupID = SearchResultItem.GetContentsGroupId(CountryType.USA);
          sri.Add(srSource);
        }

        byte[] overflow;
        // The overflow bytes are written only when Save reports success; a failed save leaves the
        // attribute as it was.
        if(sri.Save(false, false, true, out overflow)) // these don't need captions
        {
          skItemEle.SetAttributeValue(ATTR_MIL_ITEM_INFOS, Encoding.UTF8.GetString(overflow, 0, overflow.Length));
        }
      }
    }

    /// <summary>
    /// Moves the legacy single permit amount and fee total into PermitsAndFees entries. Each is
    /// added only when it compares greater than zero through SysMath.CompareDoubles, so an old
    /// permit of 0 with fees of 250 gives just one fee entry. Each entry's ID comes from
    /// NextAvailableID at the moment that entry is built.
    /// </summary>
    private void ConvertPermitOrFeeToPermitsAndFees()
    {
      PrmDoc prmDoc = Prm;
      if(SysMath.CompareDoubles(prmDoc.OldPermitAmount, 0.0) > 0)
      {
        PermitFeeDoc pfDoc = new PermitFeeDoc()
        {
          ID = prmDoc.PermitsAndFees.NextAvailableID,
          Description = RS.EWD2_PERMIT,
        };

        // Only an estimated legacy permit carries its calculation type over; any other legacy type
        // keeps the PermitFeeDoc default. The fee entry never sets a calculation type.
        if(prmDoc.OldPermitTypeValue == OldPermitType.Estimated)
        {
          pfDoc.CalculationType = PermitFeeCalcType.Estimated;
        }

        pfDoc.Amount = prmDoc.OldPermitAmount;
        prmDoc.PermitsAndFees.Add(pfDoc);
      }

      if(SysMath.CompareDoubles(prmDoc.OldFees, 0.0) > 0)
      {
        PermitFeeDoc pfDocFees = new PermitFeeDoc()
        {
          ID = prmDoc.PermitsAndFees.NextAvailableID,
          Description = RS.EWD2_FEES,
          Amount = prmDoc.OldFees,
        };
        prmDoc.PermitsAndFees.Add(pfDocFees);
      }
    }

    private void ConvertPermitOrFeeCoverage()
    {
      PermitsFeesDoc pfsDoc = Prm.PermitsAndFees;

      PermitFeeDoc pfDoc;
      if(pfsDoc.GetFirst(out pfDoc))
      {
        // The coverage is chosen once, and only when at least one permit or fee exists. The same
        // ID then goes to every itemized or estimated entry, while entries with other calculation
        // types keep their current coverage.
        int sharedCovRefID = OLD_GetCoverageForPermitsOrFees();
        do
        {
          if(pfDoc.CalculationType == PermitFeeCalcType.Itemized || pfDoc.CalculationType == PermitFeeCalcType.Estimated)
          {
            // for itemized or estimated, we know how much we want to add, so we know that REL coverage is where we want to put the money.
            pfDoc.KnownCoverageID = sharedCovRefID;
          }
        }while(pfsDoc.GetNext(ref pfDoc));
      }
    }

    private void ConvertDeprecOptions()
    {
      PrmDoc prmDoc = Prm;
      // Material and tax depreciation are always switched on. Non-material depreciation is
      // switched on unless the legacy materials-only flag is set, in which case its current value
      // is kept.
      prmDoc.IsDepreciateMaterial = true;
      if(!prmDoc.IsDepreciateMaterialsOnlyOldFlag)
      {
        prmDoc.IsDepreciateNonMaterial = true;
      }

      prmDoc.IsDepreciateTaxes = true;
    }

    private void ConvertMortgage()
    {
      ClientDoc cliDoc = Client;
      string oldMortHolder = cliDoc.OldMortgageHolder;
      string oldMortLoanNum = cliDoc.OldMortgageLoanNumber;
      // A mortgage entry is added when either legacy field has text, so a holder with an empty
      // loan number still produces one. Both values are copied as read.
      if(oldMortHolder.Length > 0 || oldMortLoanNum.Length > 0)
      {
        MortgageDoc mortDoc = new MortgageDoc();
        mortDoc.Mortgagee = oldMortHolder;
        mortDoc.LoanNumber = oldMortLoanNum;
        Client.Mortgages.Add(mortDoc);
      }
    }

    //One time conversion to convert the old setting on ProjInfo element of claim settled to the new claim status enumeration for version 21.0
    private void ConvertCashSettled()
    {
      Document xmlDoc = GetDOM();
      Element eleProjInfo = xmlDoc.FindXMLChildElement(ProjInfoDoc.TAG_NAME, null);
      string isClaimCashSettled = eleProjInfo.GetAttributeValue(XMLTagStrings.GetTag(CONVERT_PROJ_INFO_PROPERTY_IS_CASH_SETTLED));

      // The legacy attribute must parse as an integer equal to the CashSettled enum value. Only
      // then is the claim status set and the attribute removed; any other value stays in the XML
      // untouched.
      if (int.TryParse(isClaimCashSettled, out int isCashSettled) && (isCashSettled == (int)ClaimStatusEnum.CashSettled))
      {
        Info.ClaimStatus = ClaimStatusEnum.CashSettled;
        eleProjInfo.RemoveAttribute(XMLTagStrings.GetTag(CONVERT_PROJ_INFO_PROPERTY_IS_CASH_SETTLED));
      }
    }

    /// <summary>
    /// This method was created for the 21.0 conversion to fill the PermitFee.KnownCovRefID option with
    /// the best guess at picking a coverage.
    /// </summary>
    /// <returns>Int - >=0>
    /// Remarks: We want to use the relative coverage.  If there is none, we'll use the "most" relative
    /// which is determined by the Coverage with the highest key (remember, the relative is always
    /// the highest key in 20.0).
    /// </returns> 
    public int OLD_GetCoverageForPermitsOrFees()
    {
      CoverageDoc covDoc;
      // Hidden coverages are excluded from both lookups. The first visible REL coverage wins;
      // otherwise the first visible coverage of any type is used, and 1 is returned when there are
      // none.
      if(Adm.CoverageLossInfo.Coverages.GetFirst(CovBaseType.REL, false /*includeHiddenCoverages*/ , out covDoc))
      {
        return covDoc.ID;
      }

      // We know we don't have any REL coverages...
      if(!Adm.CoverageLossInfo.Coverages.GetFirst(false, out covDoc))// error, but we will use the default.
      {
        return 1;
      }

      return covDoc.ID;
    }

    // This is handled dynamically now, but we want to ensure if you have modified the summary that it cannot be
    // changed by dynamic behavior.
    private void ConvertVIClaimSummaryAutoUpdate()
    {
      Document dom = GetDOM();
      Element eleVI = dom.FindXMLChildElement(VIClaimSummaryDoc.TAG_NAME, null);
      // Only an existing VI claim summary element is flagged; no element is created when it is
      // absent.
      if (eleVI != null)
      {
        eleVI.SetAttributeValue(VIClaimSummaryDoc.ATTR_DO_NOT_AUTO_UPDATE, "1");
      }
    }

    // Just moving the data
    private void ConvertTimeReported()
    {
      XWDateTime hist_DTReported = ClaimInfo.ServiceHistory.TimeReported;
      // Both the reported time and the received date must be set, meaning nonzero ticks. The date
      // part comes from DateReceived and the hour, minute and second from TimeReported, so a
      // received date at 09:00 with a reported time of 14:05:30 becomes that same date at
      // 14:05:30. TimeReported is then reset to an empty value; if either value is empty, nothing
      // changes.
      if (hist_DTReported.Ticks != 0)
      {
        XWDateTime admin_DTReported = Adm.DateReceived;
        if (admin_DTReported.Ticks != 0)
        {
          //just keep the date and use the time from the other to make a valid date
          admin_DTReported = new XWDateTime(admin_DTReported.Year, admin_DTReported.Month, admin_DTReported.Day, hist_DTReported.Hour, hist_DTReported.Minute, hist_DTReported.Second);
          Adm.DateReceived = admin_DTReported;
          ClaimInfo.ServiceHistory.TimeReported = new XWDateTime();
        }
      }
    }

    // Just moving the data
    private void ConvertTimeOfLoss()
    {
      XWDateTime admin_TOL = ClaimInfo.AdminInfo.TimeOfLoss;
      // Same move for the time of loss. DateOfLoss keeps its date, takes its hour, minute and
      // second from AdminInfo.TimeOfLoss, and is rebuilt with SaveFormat.DateTime; the admin time
      // is then cleared. If either value is missing, both are left untouched.
      if (admin_TOL.Ticks != 0)
      {
        XWDateTime dateLoss_DateLossAndTime = Adm.DateOfLoss;
        if (dateLoss_DateLossAndTime.Ticks != 0)
        {
          //just keep the date and use the time from the other to make a valid date
          dateLoss_DateLossAndTime = new XWDateTime(dateLoss_DateLossAndTime.Year, dateLoss_DateLossAndTime.Month, dateLoss_DateLossAndTime.Day, admin_TOL.Hour, admin_TOL.Minute, admin_TOL.Second, SaveFormat.DateTime);
          Adm.DateOfLoss = dateLoss_DateLossAndTime;
          ClaimInfo.AdminInfo.TimeOfLoss = new XWDateTime();
        }
      }
    }

    //in 18.0, we had an item level depreciation type of age.  We have replaced that with the summary level age flag.
    private void ConvertAgeDepreciation()
    {
      SumItemDoc sumItem;
      if(SumItems.GetFirst(out sumItem))
      {
        do
        {
          ItemDoc item;
          if(GetFirstItemForSum(sumItem.ID, out item))
          {
            do
            {
              ItemSummaryRefDoc sumRef;
              if(item.GetSummaryRef(out sumRef))
              {
                // For an age-type item the number stored in Depreciation is the age. It is moved
                // to Age and Depreciation is zeroed, so 7 becomes Age 7 with Depreciation 0. Items
                // with other depreciation types are not touched.
                if(sumRef.DepreciationType == Core.Data.Estimation.DeprecType.Age)
                {
                  sumRef.Age = sumRef.Depreciation;
                  sumRef.Depreciation = 0;
                }
              }
            }
            while(GetNextItemForSum(sumItem.ID, item, out item));
          }
        }
        while(SumItems.GetNext(ref sumItem));
      }
    }

    //Note item above and below this method to copy for any attachment conversions that needs IDs corrected.
    //fix for AT-16346
    private void FixMissingAttachmentDocID()
    {
      AttachmentDoc attDoc;
      if(Attachments.GetFirst(out attDoc))
      {
        do
        {
          // Only XNet-generated attachments with ID 0 get a new ID, with NextAvailID read again
          // for each one. Attachments with a nonzero ID keep it.
          if(attDoc.XNetGenerated && attDoc.ID == 0)
          {
            attDoc.ID = Attachments.NextAvailID;
          }
        }
        while(Attachments.GetNext(ref attDoc));
      }
    }

    private void ConvertDeductibleAcrossAllCoverages()
    {
      CovLossInfoDoc covLossInfo = Adm.CoverageLossInfo; 
      
      // Runs only when the legacy apply-across flag is set. All coverages join the first
      // coverage's deductible group, the UI flag is set, and the old overall deductible becomes
      // the first visible coverage's deductible before the old value is zeroed. The copy must come
      // before the zeroing or the amount is lost.
      if (covLossInfo.OLD_ApplyDeductibleAcrossAllCoverages)
      {
        // We're just gonna set all the coverages to be in the same refid group as the first one
        // Much simpler...

        covLossInfo.Coverages.SetSharedDeductibleRefIDToFirstCoverage();

        covLossInfo.ApplyDeductibleAcrossAllCoveragesUI = true;

        CoverageDoc covDoc;
        if(covLossInfo.Coverages.GetFirst(false, out covDoc))
        {
          covDoc.Deductible = covLossInfo.OLD_OverallDeductible;
        }
        
        covLossInfo.OLD_OverallDeductible = 0.0;
      }
    }

    private void ConvertIsCommercialtoPolicyTypeEnum()
    {
      // The converted tag makes this a one-time step: once it is set, later calls leave PolicyType
      // alone even if the old commercial flag changes.
      if (!ConvertedTagExists(CONVERT_TAG_IS_COMMERCIAL_TO_POLICY_TYPE))
      {
        Adm.CoverageLossInfo.PolicyType = Adm.CoverageLossInfo.OLD_IsCommercial ? CovLossInfoDoc.PolicyTypeEnum.Commercial : CovLossInfoDoc.PolicyTypeEnum.Residential;
        SetConvertedTag(CONVERT_TAG_IS_COMMERCIAL_TO_POLICY_TYPE, true);
      }
    }

    /// <summary>
    /// Runs the valuation-specific hooks for valuation projects and returns false as soon as one
    /// fails. Commercial runs the commercial hook, while residential and condo bare-walls-in share
    /// the residential hook, which is told whether the project is residential proper. Non-valuation
    /// projects and other valuation types return true.
    /// </summary>
    private bool ConvertValuationIfNeeded()
    {
      if(Info.ProjType == ProjectType.Valuation)
      {
        switch(Info.ValuationType)
        {
          case ValuationType.Commercial:
            if(!HandleXvCmcConversions())
            {
              return false;
            }
            break;

          case ValuationType.Residential:
          case ValuationType.CondoBareWallsIn:
            bool isResidentialModule = Info.ValuationType == ValuationType.Residential;
            if(!HandleXvResConversions(isResidentialModule))
            {
              return false;
            }
            break;
        }
      }

      return true;
    }

    /// <summary>
    /// Returns true without changing anything.
    /// </summary>
    protected bool HandleXvResConversions(bool isResidentialModule)
    {
      return true;
    }

    /// <summary>
    /// Returns true without changing anything.
    /// </summary>
    protected bool HandleXvCmcConversions()
    {
      return true;
    }

    /// <summary>
    /// Version-11 valuation upgrade. A new XVDoc takes a reference clone of this document, and
    /// ConvertXV26to27 works on the DOM together with it. Residential, condo bare-walls-in and
    /// commercial each get their own conversion, while unknown, agricultural, condo as-built and
    /// manufactured home share the basic one; any other valuation type returns without converting.
    /// </summary>
    private void ConvertValuationFromVersionEleven()
    {
      if(Info.ProjType != ProjectType.Valuation)
      {
        return;
      }

      Document dom = GetDOM();
      XVDoc container = new XVDoc();
      container.CloneReferenceFrom(this, false);

      var convert = new ConvertXV26to27(dom, container);

      switch(Info.ValuationType)
      {
        case ValuationType.Residential:
          convert.DoXVResConversion();
          return;
        case ValuationType.CondoBareWallsIn:
          convert.DoXVCondoBWIConversion();
          return;
        case ValuationType.Commercial:
          convert.DoXVCmcConversion();
          return;
        case ValuationType.Unknown:
        case ValuationType.Agricultural:
        case ValuationType.CondoAsBuilt:
        case ValuationType.ManufacturedHome:
          convert.DoXVBasicConversion();
          return;
      }
    }

    private void ConvertValuationFromVersionTwelve()
    {
      if(Info.ProjType != ProjectType.Valuation)
      {
        return;
      }

      Document dom = GetDOM();
      var convert = new ConvertXVFrom12to13(dom);

      // Only residential valuation projects are converted from version 12; every other project or
      // valuation type returns without touching the DOM.
      switch(Info.ValuationType)
      {
        case ValuationType.Residential:
          convert.DoResConversion();
          return;
      }
    }

    private void ConvertValuationFromVersionThirteen()
    {
      if(Info.ProjType != ProjectType.Valuation)
      {
        return;
      }

      Document dom = GetDOM();
      var convert = new ConvertXVFrom13to14(dom);

      // Same pattern for version 13 through ConvertXVFrom13to14; only residential valuation
      // projects are changed.
      switch(Info.ValuationType)
      {
        case ValuationType.Residential:
          convert.DoResConversion();
          return;
      }
    }

    private void ConvertXvRoofStruct()
    {
      if(Info.ProjType != ProjectType.Valuation)
      {
        return;
      }

      // Roof structure data is appended to the DOM only for residential valuation projects.
      if(Info.ValuationType != ValuationType.Residential)
      {
        return;
      }

      var dom = GetDOM();
      ConvertTo27_5.AppendRoofStructure(dom);
    }

    //Line numbers where not ported in the EWD2 conversion and from the 19.0 refactoring, thus we need to fix them in the 20.0 conversions.
    private void ConvertLineNumbers()
    {
      // Payment tracker line numbers are preferred. When the tracker is not generated, is of type
      // None, or holds a duplicate number, the estimate is resequenced and its numbers are copied
      // back into the tracker. Otherwise the numbers taken from the tracker stay, and only items
      // still at 0 get new numbers above the highest one found.
      if(!ConvertLineNumbersFromPT())
      {
        ResequenceLineNumbers();
        ConvertFillLineNumbersInPTFromLIN();
      }
      else
      {
        ConvertFillEmptyLineNumbers();
      }
    }

    /// <summary>
    /// Sets the floor for resequencing: the highest line number already paid on an ACV/RC-deferred
    /// snapshot when the tracker is generated and has payments, otherwise 0. LastLineNumber starts
    /// at that floor, so new numbers continue above it.
    /// </summary>
    protected void ResequenceLineNumbers()
    {
      int ptLineNumberID = 0;
      PaymentTrackerDoc ptDoc = PaymentTracker;
      if(ptDoc.Generated && ptDoc.Payments.Count > 0)
      {
        ptLineNumberID = GetPaymentTrackerHighestItemID();
      }
      Info.LastLineNumber = ptLineNumberID;
      ResequenceLineNumbers(RootGroup, ptLineNumberID);
    }

    //This was a method copied from EstimateCollabController class that was previously used in EC 20.0 to populate the LN field if needed to generate Sup worksheet.
    //It was being called during the converision.  By literally copying this method, we will avoid any issues of collaboration.
    //Also, this really should be more generic to the pt class, but cannot, thus this needs it's own code.
    internal int GetPaymentTrackerHighestItemID()
    {
      int retVal = 0;
      int supNum = PaymentTracker.SupplementNum;

      PTPaymentsDoc ptPmts = PaymentTracker.Payments;
      foreach(PTPaymentDoc pmt in ptPmts)
      {
        // Only ACV/RC-deferred payments that have a snapshot worksheet are scanned. For each item,
        // the first activity must be ACV-paid; then every activity of that item, paid or not, is
        // checked, and line numbers that do not parse as integers are skipped. The result is the
        // largest number seen, or 0 when there are none.
        if(pmt.PaymentType == PTPaymentType.ACV_RCDeferred)
        {
          PaymentTrackerDoc ptSnapshot = pmt.PaymentTrackerSnapShot;
          if(ptSnapshot != null)
          {
            PTWorksheetDoc wsDoc = ptSnapshot.Worksheet;
            if(null != wsDoc)
            {
              PTHeaderDoc phead;
              if(wsDoc.GetFirst(out phead))
              {
                do
                {
                  PTItemDoc pitem;
                  if(phead.GetFirst(out pitem))
                  {
                    do
                    {
                      PTItemActDoc pAct;
                      if(pitem.GetFirst(out pAct) && pAct.ACVPaid)
                      {
                        do
                        {
                          int tempID;
                          if(int.TryParse(pAct.LineNumber, out tempID))
                          {
                            retVal = retVal > tempID ? retVal : tempID;
                          }
                        } while(pitem.GetNext(ref pAct));
                      }
                    } while(phead.GetNext(ref pitem));
                  }
                }while(wsDoc.GetNext(ref phead));
              }
            }
          }
        }
      }      

      return retVal;
    }

    /// <summary>
    /// Depth-first renumbering in which a group's items come before its child groups. Summary-ref
    /// items numbered above minimumID get the next value of Info.LastLineNumber, and those at or
    /// below it keep their numbers. With minimumID 5 and items 3, 8 and 12 in that order, 3 stays
    /// and the other two become 6 and 7, so new numbers never fall into the kept range.
    /// </summary>
    private void ResequenceLineNumbers(GroupingDoc grp, int minimumID)
    {
      ItemsDoc items = grp.Items;
      ItemDoc item;
      ItemSummaryRefDoc itemRef;
      if(items.GetFirst(out item))
      {
        do
        {
          if(item.Type == ItemType.SummaryRef)
          {
            item.GetSummaryRef(out itemRef);
            if(itemRef.LineNumber > minimumID) // This accounts for items that were generated from PT, or previous line items
            {
              itemRef.LineNumber = ++Info.LastLineNumber;
            }
          }
        }while(items.GetNext(ref item));
      }
    
      GroupingDoc childGrp;
      if(grp.GetFirst(out childGrp))
      {
        do
        {
          ResequenceLineNumbers(childGrp, minimumID);
        } while(grp.GetNext(ref childGrp));        
      }
    }

    /// <summary>
    /// Takes line numbers from the tracker worksheet's legacy activity field. For each worksheet
    /// item, the first activity with a positive number whose estimate item exists sets that number
    /// on the estimate summary ref and on the worksheet item, then clears the legacy field. Returns
    /// false, which tells the caller to resequence instead, when there is no usable tracker or the
    /// same number appears twice.
    /// </summary>
    private bool ConvertLineNumbersFromPT()
    {
      if(!PaymentTracker.Generated)
      {
        return false;
      }
      if(PaymentTracker.Type == PaymentTrackerType.None)
      {
        return false;
      }

      List<int> foundIDs = new List<int>();
      int maxFoundID = 0;
      PTWorksheetDoc wsDoc = PaymentTracker.Worksheet;
      PTHeaderDoc wsLine;
      if(wsDoc.GetFirst(out wsLine))
      {
        do
        {
          PTItemDoc wsItem;
          if(wsLine.GetFirst(out wsItem))
          {
            do
            {
              int refID = wsItem.RefID;
              PTItemActDoc wsItemAct;
              if(wsItem.GetFirst(out wsItemAct))
              {
                do
                {
                  int lnNum = wsItemAct.LineNumberPre25_2; //if it is zero, then is this is a supp
                  if(lnNum > 0) // could be zero if this is a sup
                  {
                    if(foundIDs.Contains(lnNum))
                    {
                      return false; // this should never happen!!
                    }
                    else
                    {
                      ItemDoc estItem;
                      if(Get(refID, out estItem))
                      {
                        ItemSummaryRefDoc sumRef;
                        estItem.GetSummaryRef(out sumRef);
                        sumRef.LineNumber = lnNum;
                        wsItem.LineNumber = lnNum;
                        wsItemAct.LineNumberPre25_2 = 0;
                        if(lnNum > maxFoundID)
                        {
                          maxFoundID = lnNum;
                        }
                        foundIDs.Add(lnNum);
                        // Stopping here means each worksheet item contributes at most one number.
                        // If the estimate item is missing, later activities of the same item are
                        // still tried.
                        break;
                      }
                    }
                  }
                } while(wsItem.GetNext(ref wsItemAct));
              }
            } while(wsLine.GetNext(ref wsItem));
          }
        }
        while(wsDoc.GetNext(ref wsLine));
      }

      PTPaymentDoc pmtDoc;
      if(PaymentTracker.Payments.GetFirst(out pmtDoc))
      {
        do
        {
          if(pmtDoc.PaymentType == PTPaymentType.ACV_RCDeferred)
          {
            // Deferred-payment snapshots get the same move of legacy numbers onto their items,
            // without touching the estimate and without the duplicate check.
            ConvertLineNumbersInPTSnapshot(pmtDoc.PaymentTrackerSnapShot);
          }
       }while(PaymentTracker.Payments.GetNext(ref pmtDoc));
      }

      // LastLineNumber becomes the highest number taken from the worksheet, or 0 if none was
      // found, so ConvertFillEmptyLineNumbers continues numbering above it.
      Info.LastLineNumber = maxFoundID;
      return true;
    }

    /// <summary>
    /// On each snapshot worksheet item, the first activity with a positive legacy number gives that
    /// number to the item and has its legacy field cleared. Other activities are left as they are.
    /// </summary>
    private static void ConvertLineNumbersInPTSnapshot([NotNull] PaymentTrackerDoc pt)
    {
      PTWorksheetDoc wsDoc = pt.Worksheet;
      PTHeaderDoc wsLine;
      if(wsDoc.GetFirst(out wsLine))
      {
        do
        {
          PTItemDoc wsItem;
          if(wsLine.GetFirst(out wsItem))
          {
            do
            {
              PTItemActDoc wsItemAct;
              if(wsItem.GetFirst(out wsItemAct))
              {
                do
                {
                  int lnNum = wsItemAct.LineNumberPre25_2; //if it is zero, then is this is a supp
                  if(lnNum > 0) // could be zero if this is a sup
                  {
                    wsItem.LineNumber = lnNum;
                    wsItemAct.LineNumberPre25_2 = 0;
                    break;
                  }
                }while(wsItem.GetNext(ref wsItemAct));
              }
            }while(wsLine.GetNext(ref wsItem));
          }
        }while(wsDoc.GetNext(ref wsLine));
      }
    }

    private void ConvertFillEmptyLineNumbers()
    {
      ConvertFillEmptyLineNumbers(RootGroup);
    }

    /// <summary>
    /// Items whose line number is still 0 get the next value of Info.LastLineNumber, with a group's
    /// items visited before its child groups. Items that already have a number keep it.
    /// </summary>
    private void ConvertFillEmptyLineNumbers([NotNull] GroupingDoc grp)
    {
      ItemsDoc items = grp.Items;
      ItemDoc item;
      ItemSummaryRefDoc itemRef;
      if(items.GetFirst(out item))
      {
        do
        {
          if(item.Type == ItemType.SummaryRef)
          {
            item.GetSummaryRef(out itemRef);
            if(itemRef.LineNumber == 0)
            {
              itemRef.LineNumber = ++Info.LastLineNumber;
            }
          }
        }while(items.GetNext(ref item));
      }
    
      GroupingDoc childGrp;
      if(grp.GetFirst(out childGrp))
      {
        do
        {
          ConvertFillEmptyLineNumbers(childGrp);
        } while(grp.GetNext(ref childGrp));        
      }
    }

    /// <summary>
    /// Copies estimate line numbers back onto the tracker worksheet and onto the worksheet of every
    /// ACV/RC-deferred payment snapshot. Nothing happens unless the tracker is generated and its
    /// type is not None.
    /// </summary>
    private void ConvertFillLineNumbersInPTFromLIN()
    {
      if(!PaymentTracker.Generated)
      {
        return;
      }
      if(PaymentTracker.Type == PaymentTrackerType.None)
      {
        return;
      }

      ConvertFillLineNumbersInPTFromLIN(PaymentTracker.Worksheet);

      PTPaymentsDoc pmts = PaymentTracker.Payments;
      PTPaymentDoc pmt;
      if(pmts.GetFirst(out pmt))
      {
        do
        {
          if(pmt.PaymentType == PTPaymentType.ACV_RCDeferred)
          {
            ConvertFillLineNumbersInPTFromLIN(pmt.PaymentTrackerSnapShot.Worksheet);
          }
        }while(pmts.GetNext(ref pmt));
      }
    }

    /// <summary>
    /// Each non-deleted worksheet item takes the line number of the estimate item named by its
    /// RefID. Deleted items, and items whose estimate item cannot be found, keep their current
    /// number.
    /// </summary>
    private void ConvertFillLineNumbersInPTFromLIN([NotNull] PTWorksheetDoc ws)
    {
      PTHeaderDoc wsLine;
      if(ws.GetFirst(out wsLine))
      {
        do
        {
          PTItemDoc wsItem;
          if(wsLine.GetFirst(out wsItem))
          {
            do
            {
              if(!wsItem.Deleted)
              {
                int refID = wsItem.RefID;

                ItemDoc estItem;
                if(Get(refID, out estItem))
                {
                  ItemSummaryRefDoc sumRef;
                  estItem.GetSummaryRef(out sumRef);
                  wsItem.LineNumber = sumRef.LineNumber;
                }
              }
            } while(wsLine.GetNext(ref wsItem));
          }
        }while(ws.GetNext(ref wsLine));
      }
    }
  }
}
