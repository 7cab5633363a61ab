using System;
using System.Collections.Generic;
using Core.Data;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.Interface.ITables;

namespace XV{
    public abstract partial class XVData
    {
        /// <summary>
        /// <para>
        /// Do calculation for the primary occupancy only.
        /// </para>
        /// </summary>
        /// <param name="plItems">The list of PL items to be calculated.</param>
        /// <param name="pl">The pricelist to be used in the calculation.</param>
        /// <param name="total">On return, the total value of the items.</param>
        /// <param name="acvTotal">On return, the total depreciation.</param>
        /// <param name="pRoomItemsInfoArray"></param>
        /// <param name="missingItems"></param>
        /// <param name="straightLineDepreciationInfoArray"></param>
        protected void CalculateTotalFromPLItems(PLItemArray plItems, PriceList pl, ref double total, ref double acvTotal, PLRoomItemsInfoArray pRoomItemsInfoArray, ref string missingItems, StraightLineDepreciationInfoArray straightLineDepreciationInfoArray, bool acvIsComponentBased)
        {
            missingItems = "";
            LogCalcResult("Calculating the total for the items:");

            double cost = GetMaximumDepreciationPercent();

            var projExtendedPriceCalculator = new ProjExtendedPriceCalculator(EstData);
            bool isMHAddOn = IsResidential && !IsAuxiliaryStructures;

            // The labor total is recomputed from scratch on each call, but only for residential,
            // non-auxiliary estimates. Other estimates keep whatever value _laborTotal already
            // held.
            if (isMHAddOn) _laborTotal = 0;

            double itemRCV_Total = 0;
            double itemACV_Total = 0;
            for (int i = 0, count = plItems.Count; i < count; ++i)
            {
                var item = plItems[i];
                if ((i % 20) == 0)
                {
                    // Show progress.
                    string info = "Items = ";
                    info += i;
                    OnCalcProgressSetLine2Text(info);
                }
                // Treat a PriceList item as a TransferItemDoc.
                string act = (item.Act.Length == 0) ? "+" : item.Act;
                TransferItemDoc tItem = TransferItemDoc.Create();
                ErrorStatus err = tItem.GetFromPLAsUsedInEstimate(EstData.Xm8State, EstData, pl, 0, item.Cat, item.Sel, act, XVITEMFLAGS);
                if (err != ErrorStatus.Success)
                {
                    string info;
                    if (err == ErrorStatus.ItemNotFound)
                        info = string.Format("{0} {1} {2}", item.Cat, item.Sel, item.Act);
                    else
                        info = string.Format("{0} {1}", item.Cat, item.Sel);
                    info += ",";
                    // A missing item is recorded once, however many times it appears in the list.
                    // A NotFound error includes the activity in its key; other errors key on
                    // category and selector only.
                    if (missingItems.IndexOf(info) == -1)
                    {
                        missingItems += info;
                        missingItems += " ";
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(item.AltLaborCode))
                        ProcessAlternateLaborCode(item.AltLaborCode, tItem, pl);

                    if (item.LaborFactor > 0)
                        FactorLabor(tItem, item.LaborFactor);
                    
                    // Labor Total.
                    if (isMHAddOn && item.Qty > 0)
                    {
                        // Labor is computed on a clone, so that CalcItemLabor cannot alter the
                        // item that is priced below.
                        TransferItemDoc t2Item = tItem.Clone();
                        _laborTotal += CalcItemLabor(t2Item, item.Qty);
                    }

                    if (tItem.Unit == "SY" && item.Cat != "STU")
                    {
                        LogCalcResult("Square Yardage Price List item changed to SF: {0} {1} {2} old Q = {3:F2}", item.Cat, item.Sel, item.Act, item.Qty);
                        // Square-yard items are repriced per square foot, so the quantity is
                        // divided by 9 and rounded to two places. For example 10 SY becomes 1.11.
                        // STU items keep their quantity as given.
                        item.Qty = item.Qty/9.0;
                        item.Qty = SysMath.Round(item.Qty, 2);
                    }

                    double nadaDepreciation = 0;

                    // NADA RCV and ACV values replace the price-list price only for the
                    // manufactured-home NADA item, and only when an MH RCV value greater than zero
                    // was supplied. The item's Subtotal field picks which NADA pair applies.
                    bool isMHNADAItem = IsManHome && SysMath.CompareDoubles(NadaRCV_MH, 0) > 0 && tItem.Code == MH_NADA_ITEM_CODE;
                    TransferItemActivityDoc actDoc = null;
                    if (isMHNADAItem && tItem.ItemActivities.Get("+", out actDoc))
                    {
                        switch (item.Subtotal)
                        {
                            case "MH":
                                tItem.AddToTotal(NadaRCV_MH, actDoc, EstData.QuickLookup.UnitPriceDecPlaces);
                                nadaDepreciation = NadaRCV_MH - NadaACV_MH;
                                break;
                            case "ADD_F":
                                tItem.AddToTotal(NadaRCV_AddFeat, actDoc, EstData.QuickLookup.UnitPriceDecPlaces);
                                nadaDepreciation = NadaRCV_AddFeat - NadaACV_AddFeat;
                                break;
                            default:
                                string log = XVRS.INVALID_MH_SUBTOTAL_CATEGORY_0_FOR_ITEM_1(item.Subtotal, MH_NADA_ITEM_CODE);
                                if (!BuildType.IsEldaVio)
                                   OnShowErrorBox(log);
                                LogCalcResult(log);
                                nadaDepreciation = 0;
                                break;
                        }
                    }

                    // Extended Price.
                    string PUnit = null;
                    double itemExtended = tItem.GetExtendedPrice(act, item.Qty, out PUnit, true, EstData.QuickLookup.UnitPriceDecPlaces);
                    if (!acvIsComponentBased)
                    {
                       // Other Straight Line Depreciation.
                        if (tItem.XVACV)
                        {
                            StraightLineDepreciationInfo straightLineDepreciationInfo = new StraightLineDepreciationInfo();                            
                            straightLineDepreciationInfo.TotalCost = itemExtended;
                            double lifeExpectancy = tItem.GetLifeExpectancy();
                            if (_useCondition)
                            {
                                // A condition factor below 1 shortens the effective life, and one
                                // above 1 lengthens it. For example a 30-year life with a factor
                                // of 1.5 becomes 20 years.
                                lifeExpectancy /= _conditionFactor;
                            }                            
                            straightLineDepreciationInfo.LifeExpectancy = lifeExpectancy;
                            straightLineDepreciationInfoArray.Add(straightLineDepreciationInfo);
                        }
                    }

                    LogPLItemString(item, itemExtended, false);

                    // RCV Item Total
                    itemRCV_Total += itemExtended;


                    // SubtotalEstimation for Man Home.
                    if (IsManHome)
                    {
                        int roomId = item.RoomID;
                        var manHome = new XVRoomDoc();
                        if (XVRooms.GetFromID(roomId, manHome))
                        {
                            GroupingType manHomeType = manHome.Type;
                            if (GroupingRoutines.IsManufacturedHomeSiteBuiltAdditionGrpType(manHomeType))
                            {
                                double sum = manHome.Subtotal;
                                sum += itemExtended;
                                manHome.Subtotal = sum;
                            }
                        }
                    }

                    tItem.Qty = item.Qty;
                    // Whole quantities are written with no decimals and others with two, always in
                    // US English format, so the text stays the same under any UI culture. For
                    // example 12.0 becomes "12" and 3.456 becomes "3.46".
                    string quantity = (item.Qty == SysMath.Round(item.Qty, 0)) ? string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "{0:F0}", Math.Truncate(item.Qty)) :
                                                                                 string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "{0:F2}", item.Qty);
                    tItem.Calc = quantity;

                    if (acvIsComponentBased)
                    {
                        // Set the Deprec Amount and Deprec Type Fields for MH NADA items first.
                        if (isMHNADAItem)
                        {
                            tItem.DeprecType = DeprecType.Amount;
                            tItem.Deprec = nadaDepreciation;
                            tItem.MaxDeprecPercent = 100;
                        }
                        else
                        {
                            // The numeric depreciation type from the price-list item is cast
                            // straight to DeprecType. For age-based depreciation the same amount
                            // is also used as the age.
                            tItem.DeprecType = (DeprecType)item.DepreciationType;
                            if (tItem.DeprecType == DeprecType.Age)
                                tItem.Age = item.DepreciationAmount;
                            tItem.Deprec = item.DepreciationAmount;
                            tItem.MaxDeprecPercent = cost;
                        }

                        // Replacement/Depreciation Components.
                        double repCost = projExtendedPriceCalculator.MaxDepRate;
                        bool mm = projExtendedPriceCalculator.IsDepreciateMaterial;
                        bool tm = projExtendedPriceCalculator.IsDepreciateTaxes;
                        bool nm = projExtendedPriceCalculator.IsDepreciateNonMaterial;
                        if (isMHNADAItem)
                        {
                            // The NADA manufactured-home item carries its own depreciation amount,
                            // so the calculator is opened up to 100% and all components for this
                            // one item. The previous settings are saved above and restored right
                            // after, so later items still use the estimate's own limits.
                            projExtendedPriceCalculator.MaxDepRate = 1.0;
                            projExtendedPriceCalculator.IsDepreciateMaterial = true;
                            projExtendedPriceCalculator.IsDepreciateTaxes = true;
                            projExtendedPriceCalculator.IsDepreciateNonMaterial = true;
                        }
                        var priceData = new ProjExtendedPriceData();
                        // This value is depreciation, not ACV, although it is summed into
                        // itemACV_Total and SubtotalACV. The ACV figure comes only from the pass
                        // below that subtracts it from the RCV subtotal.
                        double depreciation = priceData.GetDepreciationBeforeAddons(projExtendedPriceCalculator, tItem, act);
                        if (isMHNADAItem)
                        {
                            projExtendedPriceCalculator.MaxDepRate = repCost;
                            projExtendedPriceCalculator.IsDepreciateMaterial = mm;
                            projExtendedPriceCalculator.IsDepreciateTaxes = tm;
                            projExtendedPriceCalculator.IsDepreciateNonMaterial = nm;
                        }
                        itemACV_Total += depreciation;

                        // SubtotalEstimation ACV for Man Home.
                        if (IsManHome)
                        {
                            int roomId = item.RoomID;
                            var manHome = new XVRoomDoc();
                            if (XVRooms.GetFromID(roomId, manHome))
                            {
                                GroupingType manHomeType = manHome.Type;
                                if (GroupingRoutines.IsManufacturedHomeSiteBuiltAdditionGrpType(manHomeType))
                                {
                                    double sum = manHome.SubtotalACV;
                                    sum += depreciation;
                                    manHome.SubtotalACV = sum;
                                }
                            }
                        }
                    }

                    // Room Items Info.
                    if (pRoomItemsInfoArray != null)
                    {
                        int count2 = pRoomItemsInfoArray.Count;
                        int j = 0;
                        // Items are grouped into containers by their Grouping string, which must
                        // match exactly. If no container matches (j == count2), a new one is
                        // added, so each grouping appears once.
                        for (; j < count2; ++j)
                        {
                            string grouping = item.Grouping;
                            string grouping2 = pRoomItemsInfoArray[j].Grouping;
                            if (grouping2 == grouping)
                            {
                                pRoomItemsInfoArray[j].Container.AddItem(tItem);
                                break;
                            }
                        }
                        if (j == count2)
                        {
                            var roomItemsInfo = new PLRoomItemsInfo();
                            roomItemsInfo.Grouping = item.Grouping;
                            roomItemsInfo.Container.AddItem(tItem);
                            pRoomItemsInfoArray.Add(roomItemsInfo);
                        }
                    }
                }
            }

            total = itemRCV_Total;
            acvTotal = itemACV_Total;

            if (missingItems.Length > 0)
            {
                // Each entry is appended as "info, " (a comma then a space), so dropping the last
                // two characters removes only the trailing separator. For example "A B C, D E, "
                // becomes "A B C, D E".
                string text = missingItems.Substring(0, missingItems.Length - 2);
                missingItems = text;
            }

            // This pass only runs when depreciation was accumulated per item. Without
            // component-based ACV, SubtotalACV was never filled during the loop and must not be
            // rewritten.
            if (acvIsComponentBased && IsManHome)
            {
                XVRoomsDoc xvRoomsDoc = XVRooms;
                var xvRoomDoc = new XVRoomDoc();
                var groupMarks = new GroupMarks();
                xvRoomsDoc.MarkAll(groupMarks);
                if (xvRoomsDoc.GetFirst(xvRoomDoc))
                {
                    do
                    {
                        GroupingType groupingType = xvRoomDoc.Type;
                        if (GroupingRoutines.IsManufacturedHomeSiteBuiltAdditionGrpType(groupingType))
                        {
                            // At this point SubtotalACV holds the summed depreciation for the
                            // room, so this turns it into an actual cash value. It is RCV minus
                            // depreciation, floored at zero. For example a subtotal of 50,000 with
                            // 62,000 of depreciation gives 0, not -12,000.
                            double subtotal = xvRoomDoc.Subtotal;
                            double subtotalACV = xvRoomDoc.SubtotalACV;
                            double value = subtotal - subtotalACV;
                            value = SysMath.AtLeastZero(value);
                            xvRoomDoc.SubtotalACV = value;
                        }
                    }
                    while (xvRoomsDoc.GetNext(xvRoomDoc, xvRoomDoc));
                }
            }

            OnCalcProgressSetLine2Text("");
        }

        protected void ProcessAlternateLaborCode(string newComponentCode, TransferItemDoc itemDoc, PriceList pl)
        {
            if (newComponentCode.Length == 0)
                return;

            TransferItemActivitiesDoc itemActivities = itemDoc.ItemActivities;
            TransferItemActivityDoc itemActivity;
            if (!itemActivities.GetFirst(out itemActivity))
                return;

            string key;
            if (!itemActivity.GetLabCodeForAct(out key))
                return;

            if (string.Equals(key, newComponentCode))
                return;

            if (pl == null)
                return;

            LaborComponentDoc laborComponentDoc;
            if (!pl.GetLaborComponent(newComponentCode, out laborComponentDoc))
                return;
            TransferLaborComponentDoc newComponent = TransferLaborComponentDoc.CreateFromPL(laborComponentDoc, LaborEfficienciesType.Standard, pl);
            if (newComponent == null)
                return;

            itemActivity.ReassociateTrade(EstData, newComponent);
        }

        public void ProcessZipCode()
        {
            // This build uses only the manual overrides and never reads the postal-code tables. An
            // override of zero or an empty override leaves the current value in place.
            if (BuildType.IsEldaVio)
            {
                if (_climateZoneOverride > 0)
                {
                    _climateCode = _climateZoneOverride;
                }
                if (_seismicZoneOverride.Length > 0)
                {
                    _seismicZone = _seismicZoneOverride;
                }
                return;
            }

            // The tables are reloaded when either country's table is empty. If loading fails, the
            // error box has already been shown and the zip data stays unprocessed.
            if (_usZipCodeData.Count == 0 || _canZipCodeData.Count == 0)
            {
                if (!FillZipCodeDataFromDb())
                {
                    return;
                }
            }

            // The lookup runs only once per object. Later calls are skipped until
            // _zipCodeProcessed is reset elsewhere.
            if (_zipCodeProcessed)
                return;

            var client = EstData.Client;
            AddressDoc addressDoc;
            // The PROPERTY address is preferred, and HOME is used only if there is no PROPERTY
            // address.
            if (!client.Addresses.Get("PROPERTY", out addressDoc) && !client.Addresses.Get("HOME", out addressDoc))
            {
                LogCalcResult("No property or primary address to obtain zip code from.");
                return;
            }
            
            _zipStr = addressDoc.Postal;
            
            CountryType country = addressDoc.Country;
            switch (country)
            {
                case CountryType.USA:
                    LogCalcResult("Country = {0}", "USA");

                    XVZipCodeRecord zipCodeRecord;
                    if (!_usZipCodeData.FindZipCodeRecord(_zipStr, out zipCodeRecord))
                    {
                        // The warning is shown at most once per object, while the lookup is still
                        // retried on later calls.
                        if (!_zipCodeWarningHasBeenShown)
                        {
                            string msg = RS.EWD_ZIP_CLIMATE_CODE(_zipStr);
                            OnShowErrorBox(msg);
                            _zipCodeWarningHasBeenShown = true;
                        }
                        return;
                    }
                    _climateCode = zipCodeRecord.ClimateCode;
                    _seismicZone = zipCodeRecord.SeismicZone;
                    _accessibility = zipCodeRecord.Accessibility;
                    _finishIndicator = zipCodeRecord.FinishIndicator;
                    _supervision = zipCodeRecord.Supervision;
                    break;
                    
                // Every country other than USA is looked up in the Canadian table.
                default:
                    LogCalcResult("Country = {0}", "CANADA");
                    
                    if (!_canZipCodeData.FindZipCodeRecord(_zipStr, out zipCodeRecord))
                    {
                        if (!_zipCodeWarningHasBeenShown)
                        {
                            string msg = RS.EWD_ZIP_CLIMATE_CODE(_zipStr);
                            OnShowErrorBox(msg);
                            _zipCodeWarningHasBeenShown = true;
                        }
                        return;
                    }
                    _climateCode = zipCodeRecord.ClimateCode;
                    _seismicZone = zipCodeRecord.SeismicZone;
                    _accessibility = zipCodeRecord.Accessibility;
                    _finishIndicator = zipCodeRecord.FinishIndicator;
                    _supervision = zipCodeRecord.Supervision;
                    break;
            }

            _zipCodeProcessed = true;
        }

        /// <summary>
        /// Fills _usZipCodeData and _canZipCodeData from the database
        /// </summary>
        /// <returns>true if all data has been filled. Else a message box will have popped up to explain why data couldn't be retrieved</returns>
        protected bool FillZipCodeDataFromDb()
        {
            XactDoc xactDoc;
            // Need to abort if we can't get this table.
            if (!Xm8Tables.Core.GlobalData.Get(GlobalDataType.ZipCodeSoldeFen, out xactDoc))
            {
               string msg = XVRS.UNABLE_TO_RETRIEVE_ZIP_CODE_TABLE;
               OnShowErrorBox(msg);
               return false;
            }

            Core.Data.XVZipCodesDoc xvZipCodesDoc = new Core.Data.XVZipCodesDoc();
            xvZipCodesDoc.CloneReferenceFrom(xactDoc);

            // Both tables are cleared before filling, so a reload replaces earlier records rather
            // than adding to them.
            _canZipCodeData.Clear();
            _usZipCodeData.Clear();
            _canZipCodeData.CountryCode = XVCountryCode.Canada;
            _usZipCodeData.CountryCode = XVCountryCode.USA;

            Core.Data.XVZipCountryDoc zipCountryDoc;
            Core.Data.XVZipCodeDoc zipCodeDoc = default(Core.Data.XVZipCodeDoc);
            if (xvZipCodesDoc.GetFirst(out zipCountryDoc))
            {
                do
                {
                    string key = zipCountryDoc.Code;
                    XVCountryCode countryCode;
                    XVZipCodeRecord zipRec;
                    // Only the code "CAN" fills the Canadian table. Any other country code is
                    // merged into the US table.
                    switch (key)
                    {
                        case "CAN":
                            _canZipCodeData.SetInitialCapacity(zipCountryDoc.Count);
                            countryCode = XVCountryCode.Canada;
                            break;
                        default:
                            _usZipCodeData.SetInitialCapacity(zipCountryDoc.Count);
                            countryCode = XVCountryCode.USA;
                            break;
                    }

                    if (zipCountryDoc.GetFirst(out zipCodeDoc))
                    {
                        do
                        {
                            zipRec = new XVZipCodeRecord();
                            zipRec.StartZip = zipCodeDoc.StartZip;
                            zipRec.EndZip = zipCodeDoc.EndZip;
                            zipRec.ClimateCode = zipCodeDoc.ClimateCode;
                            zipRec.SeismicZone = zipCodeDoc.SeismicZone;
                            zipRec.Accessibility = zipCodeDoc.Accessibility;
                            zipRec.FinishIndicator = zipCodeDoc.FinishIndicator;
                            zipRec.Supervision = zipCodeDoc.Supervision;
                            zipRec.ArchitectFees = zipCodeDoc.ArchitectFees;
                            zipRec.Overhead = zipCodeDoc.Overhead;
                            zipRec.Profit = zipCodeDoc.Profit;
                            zipRec.PermitFees = zipCodeDoc.PermitFees;

                            switch (countryCode)
                            {
                                case XVCountryCode.Canada:
                                    // Records are keyed by their start zip and appended in table
                                    // order. FindZipCodeRecord may depend on that ordering.
                                    _canZipCodeData.AddToEnd(zipRec.StartZip, zipRec);
                                    break;
                                default:
                                    _usZipCodeData.AddToEnd(zipRec.StartZip, zipRec);
                                    break;
                            }
                        }
                        while (zipCountryDoc.GetNext(ref zipCodeDoc));
                    }
                }
                while (xvZipCodesDoc.GetNext(ref zipCountryDoc));
            }
            return true;
        }

        /// <summary>
        /// <para>
        /// Calculate the Debris Removal value.
        /// </para>
        /// </summary>
        /// <param name="grandTotal">The grand total to which the debris removal is to apply.</param>
        /// <param name="debrisRemovalPct">The debris removal percent.</param>
        protected void CalculateDebrisRemoval(double grandTotal, double debrisRemovalPct)
	    {
		    // The result is rounded to cents. For example a grand total of 250,000 at 2.5% gives
		    // 6,250.00.
		    double drVal = SysMath.Round(grandTotal * debrisRemovalPct / 100.0, 2);
            PutDebrisRemovalVal(drVal);

            LogCalcResult("Debris Removal Percentage = {0:F2}", debrisRemovalPct);
            LogCalcResult("Debris Removal Value = {0:F2} (does not contribute to Permits, O&P, Architect Fees, or Sales Tax).", drVal);
	    }

        protected void ClearCalcLogResults()
	    {
		    _calcResults.Length = 0;
	    }

        private static void ClearCommonFixturesForSecondaryOcc(XVSecondaryOccupancyDoc secondaryOccDoc)
	    {
		    // Only lists the user has not edited are cleared, so manual changes survive a
		    // re-default.
		    if (!secondaryOccDoc.CSFEdited)
			    secondaryOccDoc.CSFItemsInfo.RemoveAll();
            if (!secondaryOccDoc.STFEdited)
                secondaryOccDoc.STFItemsInfo.RemoveAll();
		    if (!secondaryOccDoc.FEEdited)
			    secondaryOccDoc.FEItemsInfo.RemoveAll();
		    if (!secondaryOccDoc.HAEdited)
			    secondaryOccDoc.HAItemsInfo.RemoveAll();
		    if (!secondaryOccDoc.ACEdited)
			    secondaryOccDoc.ACItemsInfo.RemoveAll();
		    if (!secondaryOccDoc.HCEdited)
			    secondaryOccDoc.HCItemsInfo.RemoveAll();
		    if (!secondaryOccDoc.FPEdited)
			    secondaryOccDoc.FPItemsInfo.RemoveAll();
	    }

        private static void ClearStructuralOptionsForSecondaryOcc(XVSecondaryOccupancyDoc secondaryOccDoc)
	    {
		    if (!secondaryOccDoc.IWSEdited)
                secondaryOccDoc.IWSItemsInfo.RemoveAll();
            if (!secondaryOccDoc.EWFEdited)
                secondaryOccDoc.EWFItemsInfo.RemoveAll();
            if (!secondaryOccDoc.ROEdited)
                secondaryOccDoc.ROItemsInfo.RemoveAll();
            if (!secondaryOccDoc.RFSEdited)
                secondaryOccDoc.RFSItemsInfo.RemoveAll();
            if (!secondaryOccDoc.RCEdited)
                secondaryOccDoc.RCItemsInfo.RemoveAll();
            if (!secondaryOccDoc.FSEdited)
                secondaryOccDoc.FSItemsInfo.RemoveAll();
            if (!secondaryOccDoc.FMEdited)
                secondaryOccDoc.FMItemsInfo.RemoveAll();
            if (!secondaryOccDoc.WDEdited)
                secondaryOccDoc.WDItemsInfo.RemoveAll();
	    }

        private static void ClearStructureForSecondaryOcc(XVSecondaryOccupancyDoc secondaryOccDoc, bool clearTypeOfConstruction, bool clearFoundation, bool clearESO, bool clearGbl)
	    {
		    if (clearTypeOfConstruction)
		    {
			    // Unlike the clear helpers above, these lists are cleared unconditionally, and the
			    // edited flag is reset so later defaulting treats them as unedited.
			    secondaryOccDoc.SupportingWallsItemsInfo.RemoveAll();
			    secondaryOccDoc.SupportingWallsEdited = false;
		    }
		    if (clearFoundation)
		    {
			    secondaryOccDoc.FoundationItemsInfo.RemoveAll();
			    secondaryOccDoc.FoundationEdited = false;
		    }
		    if (clearESO)
		    {
			    secondaryOccDoc.ESOItemsInfo.RemoveAll();
			    secondaryOccDoc.ESOEdited = false;
		    }
		    if (clearGbl)
		    {
			    secondaryOccDoc.GBLItemsInfo.RemoveAll();
			    secondaryOccDoc.GBLEdited = false;
		    }
	    }
        
        /// <summary>
        /// <para>
        /// Fill all structure data block entries given the question sections.
        /// </para>
        /// </summary>
        /// <param name="questionSectionCount">The number of question sections.</param>
        /// <param name="fractions">An array of fractions where fractions[i] is the fractional part of the whole for question section i.</param>
        /// <param name="pInputDataBlocks">The input data block to be filled.</param>
        /// <param name="tcQuestionSection">The construction question section.</param>
        /// <param name="useDefaults">True if the question sections are to be filled with default values, else the values must have been computed previously.</param>
        protected void FillStructureDefaultInputData2(int questionSectionCount, double[] fractions, IHBlockArray pInputDataBlocks, int tcQuestionSection, bool useDefaults, bool doSecondaryOccupancies, bool reset)
        {
            // Fill primary occupancy data.
            FillStructureDefaultInputDataForPrimaryOccupancy(questionSectionCount, fractions, pInputDataBlocks, tcQuestionSection, useDefaults);

            // Fill secondary occupancy data.
            if (doSecondaryOccupancies)
                FillStructureDefaultInputDataForSecondaryOccupancies();
        }

        /// <summary>
        /// <para>
        /// Fill all structure options data block entries given the question sections.
        /// </para>
        /// </summary>
        /// <param name="questionSectionCount">The number of question sections.</param>
        /// <param name="fractions">An array of fractions where fractions[i] is the fractional part of the whole for question section i.</param>
        /// <param name="pInputDataBlocks">The input data block to be filled.</param>
        /// <param name="tcQuestionSection">The construction question section.</param>
        /// <param name="useDefaults">True if the question sections are to be filled with default values, else the values must have been computed previously.</param>
        protected void FillStructuralOptionsDefaultInputData2(int questionSectionCount, double[] fractions, IHBlockArray pInputDataBlocks, int tcQuestionSection, bool useDefaults, bool reset)
        {
            // Fill primary occupancy structural option data.
            FillStructuralOptionsDefaultInputDataForPrimaryOccupancy(questionSectionCount, fractions, pInputDataBlocks, tcQuestionSection, useDefaults);

            // Fill secondary occupancy structural option data.
            FillStructuralOptionsDefaultInputDataForSecondaryOccupancies();
        }

        /// <summary>
        /// <para>
        /// Fill all common fixture data block entries given the question sections.
        /// </para>
        /// </summary>
        /// <param name="questionSectionCount">The number of question sections.</param>
        /// <param name="fractions">An array of fractions where fractions[i] is the fractional part of the whole for question section i.</param>
        /// <param name="pInputDataBlocks">The input data block to be filled.</param>
        /// <param name="tcQuestionSection">The construction question section.</param>
        /// <param name="useDefaults">True if the question sections are to be filled with default values, else the values must have been computed previously.</param>
        protected void FillCommonFixturesDefaultInputData2(int questionSectionCount, double[] fractions, IHBlockArray pInputDataBlocks, int tcQuestionSection, bool useDefaults, bool reset)
        {
            // Fill primary occupancy common fixture data.
            FillCommonFixturesDefaultInputDataForPrimaryOccupancy(questionSectionCount, fractions, pInputDataBlocks, tcQuestionSection, useDefaults);

            // Fill secondary occupancy common fixture data.
            FillCommonFixturesDefaultInputDataForSecondaryOccupancies();
        }

        /// <summary>
        /// <para>
        /// Fill the dimensioning variables.
        /// </para>
        /// </summary>
        /// <param name="pRoom">The room for which to dimension.</param>
        /// <param name="type">The room's type.</param>
        /// <param name="roomSize">The room's size.</param>
        /// <param name="factor">A factor applied to make the room larger or smaller.</param>
        /// <param name="length">The length of the room.</param>
        /// <param name="width">The width of the room.</param>
        /// <param name="height">The height of the room.</param>
        /// <param name="dimVars">The dimensioning variables struct to be filled.</param>
        protected void FillDimensioningVars(ref DimVars dimVars, [NotNull]XVRoomDoc pRoom, GroupingType type, int roomSize, double factor, double length, double width, double height)
        {
            // The factor scales area, so each side grows by its square root. For example a factor
            // of 4 doubles the length and the width. A negative factor is treated as zero.
            factor = SysMath.AtLeastZero(factor);
            double factorSqrt = Math.Sqrt(factor);

            length *= factorSqrt;
            width *= factorSqrt;

            // Sides are snapped to whole inches. For example 10.04 ft is 120.48 in, which rounds
            // to 120 in, or 10.0 ft.
            length = (SysMath.Round((length * 12.0), 0) / 12.0);
            width = (SysMath.Round((width * 12.0), 0) / 12.0);

            dimVars.C = length * width;
            dimVars.F = length * width;
            // Garages take their height from LanaiHeight instead of the height passed in.
            dimVars.HH = (type == GroupingType.Garage) ? pRoom.LanaiHeight : height;
            dimVars.PC = 2.0 * length + 2.0 * width;
            dimVars.PF = 2.0 * length + 2.0 * width;
            dimVars.LL = length;
            dimVars.LW = length * height;
            dimVars.SY = length * width / 9.0;
            dimVars.W = 2.0 * (length * height + width * height);
            dimVars.WC = 2.0 * (length * height + width * height) + length * width;
            dimVars.SW = width * height;
            dimVars.WW = width;
            dimVars.NumberOfCars = 0;
            if (pRoom.Type == GroupingType.Garage || pRoom.Type == GroupingType.ExtraCarport)
                dimVars.NumberOfCars = xvDataNumCars[roomSize];
            dimVars.NumberOfStories = 0;
        }

        /// <summary>
        /// <para>
        /// Gather all appropriate data and extract all items for Jalterel Commercial
        /// for Square Footage Uses (may not include Exterior Wall Finish items).
        /// </para>
        /// </summary>
        /// <param name="calcInputData">The block tree containing the question answers.</param>
        /// <param name="plItems">A handle to the item array to be filled with items for later pricing.</param>
        protected bool GatherAndExtractItemsForPrimaryNonStructure(ABSymbolTree3Doc calcInputData, PLItemArray plItems)
        {
            // NonStructure All Default Items.
            if (!GatherAndExtractItemsForPrimaryNonStructureAllDefaultItems(calcInputData, plItems))
                return false;

            // NonStructure Common Features.
            if (!GatherAndExtractItemsForPrimaryNonStructureCommonFeatures(calcInputData, plItems))
                return false;

            // NonStructure Systems.
            if (!GatherAndExtractItemsForPrimaryNonStructureSystems(calcInputData, plItems))
                return false;

            if (IsCommercial)
            {
                // NonStructure Balconies.
                if (!GatherAndExtractItemsForPrimaryNonStructureBalconies(calcInputData, plItems))
                    return false;

                // NonStructure Interior Wall System.
                if (!GatherAndExtractItemsForPrimaryNonStructureInteriorWallSystem(calcInputData, plItems))
                    return false;

                // General Construction.
                if (!_checkedForGeneralConst)
                {
                    if (!GatherAndExtractItemsForPrimaryGeneralConstruction(calcInputData, plItems))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// <para>
        /// Gather all appropriate data and extract all items for Jalterel Commercial
        /// for Square Footage Uses.
        /// </para>
        /// </summary>
        /// <param name="calcInputData">The block tree containing the question answers.</param>
        /// <param name="plItems">A handle to the item array to be filled with items for later pricing.</param>
        protected bool GatherAndExtractItemsForPrimaryStructure(ABSymbolTree3Doc calcInputData, PLItemArray plItems)
        {
            // Commercial square-footage uses take a separate path and skip all of the structure
            // steps below.
            if (IsCommercial && IsSquareFootageUse())
                return GatherAndExtractItemsForSquareFootageUse(calcInputData, plItems);

            // Structure Exterior Wall Finish.
            if (!GatherAndExtractItemsForPrimaryStructureExteriorWallFinish(calcInputData, plItems))
                return false;

            // Structure Roof Covering.
            if (!GatherAndExtractItemsForPrimaryStructureRoofCovering(calcInputData, plItems))
                return false;

            // Structure Roof Structure.
            if (!GatherAndExtractItemsForPrimaryStructureRoofStructure(calcInputData, plItems))
                return false;

            // Structure Floor System.
            if (FloorSystemAppliesForPrimaryOccupancy() && !GatherAndExtractItemsForPrimaryStructureFloorSystem(calcInputData, plItems))
                return false;

            // Structure Foundation.
            if (!GatherAndExtractItemsForPrimaryStructureFoundation(calcInputData, plItems))
                return false;

            // Structure Window Density.
            if (IsCommercial && !GatherAndExtractItemsForPrimaryStructureWindowDensity(calcInputData, plItems))
                return false;

            // Structure Type of Construction.
            if (!GatherAndExtractItemsForPrimaryStructureTypeOfConstruction(calcInputData, plItems))
                return false;

            return true;
        }

        /// <summary>
        /// <para>
        /// Gather all appropriate data and extract all items for Jalterel Commercial
        /// for Systems.
        /// </para>
        /// </summary>
        /// <param name="calcInputData">The block tree containing the question answers.</param>
        /// <param name="plItems">A handle to the item array to be filled with items for later pricing.</param>
        protected bool GatherAndExtractItemsForPrimaryNonStructureSystems(ABSymbolTree3Doc calcInputData, PLItemArray plItems)
        {
            IHBlockArray blocks = new IHBlockArray();
            List<string> keyAddrTokens = new List<string> { "CALCULATION", "MAIN", "ALL_MODELS" };
            string PUToken = PurposeOrUse;
            // The purpose-or-use value is added to the key path as a "PU=" token, so the systems
            // lookup depends on that value.
            string PUTokenWithPU = "PU=" + PUToken;
            keyAddrTokens.Add(PUTokenWithPU);
            keyAddrTokens.Add("SYSTEMS");

            if (!GatherAndExtractItems(keyAddrTokens, blocks, calcInputData, plItems))
                return false;

            return true;
        }
    }
}
