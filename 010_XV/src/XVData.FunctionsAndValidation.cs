/*
 * Turns valuation inputs into price-list and transfer items, refreshes structure data for
 * secondary occupancies, and checks whether a valuation can be finalized. ExtractItemsFromData
 * reads the commands of an item-hierarchy data block one at a time. It builds a working list of
 * items and moves them into the caller's list whenever a new item, grouping or subtotal starts.
 * FUNC commands go through ParseFUNC, which reads a value from the Functions dictionary and picks
 * items from a hierarchy table by percent range. CollapsePLItems then merges like items. The
 * secondary-occupancy methods recurse through nested occupancies; the global-setup path changes
 * shared project variables and below-grade levels for the duration of a fill and then restores
 * them.
 */
using Core.Data;
using Core.Data.Estimation;
using Core.Sys;
using System;
using System.Collections.Generic;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;

namespace XV
{
    public abstract partial class XVData
    {
        /// <summary>
        /// Adds one transfer item per user-defined feature to the container of the first room-items
        /// entry whose grouping matches, then returns. For a non-agricultural valuation the
        /// grouping must be ADDTL; for an agricultural one it must be STF or FE. If no entry
        /// matches, nothing is added. Each item is category SPE, selector MISC, action "+", unit
        /// EA, with the feature's count as quantity.
        /// </summary>
        protected void AddUserDefinedAdditionalFeatures(PriceList pl, XVAddFeaturesDoc pAddFeaturesDoc, PLRoomItemsInfoArray roomItemsInfoArray, bool acvIsComponentBased)
        {
            // The do-while below runs its body before it calls GetNext, and the result of GetFirst
            // is not checked, so an empty collection has to stop here.
            if (pAddFeaturesDoc.Count == 0)
            {
                return;
            }

            XVAddFeatureDoc pXVAddFeatureDoc;
            pAddFeaturesDoc.GetFirst(out pXVAddFeatureDoc);

            // Stays 0 when ACV is not component based; it is read only inside the component-based
            // branch.
            double maxDeprecPercent = 0;
            if (acvIsComponentBased)
            {
                maxDeprecPercent = GetMaximumDepreciationPercent();
            }

            int total = roomItemsInfoArray.Count;
            for (int i = 0; i < total; i++)
            {
                PLRoomItemsInfo pItemsInfo = roomItemsInfoArray[i];
                // && binds tighter than ||, so this reads as (not agricultural and ADDTL) or
                // (agricultural and STF or FE).
                if (!IsAgricultural && pItemsInfo.Grouping == "ADDTL" || IsAgricultural && (pItemsInfo.Grouping == "STF" || pItemsInfo.Grouping == "FE"))
                {
                    Ixrerio.Data.PLDoc.CategoryDoc pCategoryDoc;
                    // The SPE category supplies the labor, material and equipment distribution
                    // percents that are copied onto each new transfer category.
                    pl.PLDoc.Categories.Get("SPE", out pCategoryDoc);

                    // Walks the features from the one fetched before the room loop. The method
                    // returns right after this loop, so the features are used only once.
                    do
                    {
                        TransferItemDoc pTrItemDoc = TransferItemDoc.Create();
                        TransferCategoryDoc pCatDoc = new TransferCategoryDoc { Code = "SPE", Desc = "" };
                        pTrItemDoc.CatDoc = pCatDoc;
                        pTrItemDoc.Sel = "MISC";
                        pTrItemDoc.Act = "+";
                        pTrItemDoc.Desc = pXVAddFeatureDoc.Feature;
                        pTrItemDoc.Unit = "EA";

                        if (acvIsComponentBased)
                        {
                            pTrItemDoc.DeprecType = (DeprecType)DepreciationType;
                            if (pTrItemDoc.DeprecType == DeprecType.Age)
                            {
                                pTrItemDoc.Age = DepreciationAmount;
                            }
                            pTrItemDoc.Deprec = DepreciationAmount;
                            // With component-based ACV, each item takes the valuation's
                            // depreciation type and amount. When the type is Age, the amount also
                            // serves as the age. The valuation's maximum percent is applied too.
                            pTrItemDoc.MaxDeprecPercent = maxDeprecPercent;
                        }
                        int qty = pXVAddFeatureDoc.Count;
                        pTrItemDoc.Qty = qty;
                        // The calc text is the count written out, e.g. a count of 3 gives "3", the
                        // same as Qty.
                        String calc = pXVAddFeatureDoc.Count.ToString();
                        pTrItemDoc.Calc = calc;
                        TransferItemActivityDoc pTrItemActDoc = TransferItemActivityDoc.Create();
                        pTrItemActDoc.Act = "+";

                        pCatDoc.LabDist = pCategoryDoc.LabDistPercent;
                        pCatDoc.MatDist = pCategoryDoc.MatDistPercent;
                        pCatDoc.EquDist = pCategoryDoc.EquDistPercent;

                        // The feature's Amount is split by the SPE category percents set just
                        // above and rounded to the estimate's unit price decimal places.
                        pTrItemActDoc.AddToDistributedTotal(
                            pXVAddFeatureDoc.Amount,
                            pCatDoc,
                            false,
                            EstData.QuickLookup.UnitPriceDecPlaces);
                        // The activity built above becomes the item's only activity before the
                        // item is marked taxable and O&P-able and added to the room container.
                        pTrItemDoc.ItemActivities.AddFromOtherContainer(pTrItemActDoc);
                        pTrItemDoc.Taxable = true;
                        pTrItemDoc.RawOPable = true;
                        pItemsInfo.Container.AddItem(pTrItemDoc);
                    } while (pAddFeaturesDoc.GetNext(ref pXVAddFeatureDoc));
                    // Later entries with a matching grouping get no features.
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the total of all user defined additional features (count times amount)
        /// </summary>
        /// <returns>Total amount</returns>
        protected double GetAdditionalFeatureTotal()
        {
            // Sums count times amount over the additional features of NewXVDoc. For example,
            // features (2, 150.0) and (1, 75.5) give 375.5; with no features the result is 0.
            var total = 0.0;
            XVDoc pXVDoc = NewXVDoc;
            XVAddFeaturesDoc pAddFeaturesDoc = pXVDoc.AddFeatures;
            XVAddFeatureDoc pXVAddFeatureDoc;
            if (pAddFeaturesDoc.GetFirst(out pXVAddFeatureDoc))
            {
                do
                {
                    int count = pXVAddFeatureDoc.Count;
                    double amount = pXVAddFeatureDoc.Amount;
                    double featureTotal = count * amount;
                    total += featureTotal;
                } while (pAddFeaturesDoc.GetNext(ref pXVAddFeatureDoc));
            }
            return total;
        }

        /// <summary>
        /// Returns a name of the room given a grouping name
        /// </summary>
        /// <param name="grpType">Name of group</param>
        /// <returns>Name of the room</returns>
        [NotNull]
        public String GetGroupNameFromGroupType(GroupingType grpType)
        {
            // Passes isFamilyRoom as false, so LivingRm maps to "Living Room".
            return GetGroupNameFromGroupType(grpType, false);
        }

        /// <summary>
        /// Returns a name of the room given a grouping name
        /// </summary>
        /// <param name="grpType">Name of group</param>
        /// <param name="isFamilyRoom">Is family room</param>
        /// <returns>Name of the room</returns>
        [NotNull]
        public virtual String GetGroupNameFromGroupType(GroupingType grpType, bool isFamilyRoom)
        {
            String roomName;

            // Kitchen and MHSANewKitchen share the name "Kitchen". Any type not listed gets an
            // empty string, so the result is never null.
            switch (grpType)
            {
                case GroupingType.LivingRm:
                    {
                        roomName = "Living Room";

                        // The flag matters only for LivingRm; every other case ignores it.
                        if (isFamilyRoom)
                        {
                            roomName = "Family Room";
                        }
                    }
                    break;

                case GroupingType.FullBath:
                    {
                        roomName = "Bathroom (full)";
                    }
                    break;

                case GroupingType.Kitchen:
                case GroupingType.MHSANewKitchen:
                    {
                        roomName = "Kitchen";
                    }
                    break;

                case GroupingType.Garage:
                    {
                        roomName = "Garage";
                    }
                    break;

                case GroupingType.Car:
                    {
                        roomName = "Carport";
                    }
                    break;

                case GroupingType.Deck:
                    roomName = "Deck";
                    break;

                case GroupingType.Patio:
                    roomName = "Patio";
                    break;

                case GroupingType.Green:
                    roomName = "Greenhouse";
                    break;

                case GroupingType.Sun:
                    roomName = "Sunroom";
                    break;

                case GroupingType.Scr:
                    roomName = "Screened Lanai";
                    break;

                default:
                    roomName = "";

                    break;
            }
            return roomName;
        }

        /// <summary>
        /// Fill Structure Inputs & Defaults from Secondary Occupancies
        /// </summary>
        /// <param name="secondaryOccupanciesDoc">XVSecondaryOccupanciesDoc</param>
        private void FillStructureInputsAndDefaultsForSecondaryOcc(XVSecondaryOccupanciesDoc secondaryOccupanciesDoc, bool clearTypeOfConstruction, bool clearFoundation, bool clearESO, bool clearGlobal)
        {
            // A single occupancy doc is reused as the cursor for GetFirst and GetNext. Each
            // occupancy flagged StructureDataNeedsReset is reset, and its
            // AdditionalOccupanciesUses are then handled by a recursive call with the same flags,
            // so nested uses at any depth are visited.
            var secondaryOccDoc = new XVSecondaryOccupancyDoc();
            if (secondaryOccupanciesDoc.GetFirst(secondaryOccDoc))
            {
                do
                {
                    if (secondaryOccDoc.StructureDataNeedsReset)
                    {
                        // Attached commercial occupancies with clearGlobal go through the
                        // global-setup variant, which applies the occupancy's own global answers
                        // while filling. All others are cleared and refilled here directly.
                        if (IsCommercial && secondaryOccDoc.Attached && clearGlobal)
                        {
                            FillStructureInputsAndDefaultsForSecondaryOccWithGlobalSetup(secondaryOccDoc, clearTypeOfConstruction, clearFoundation, clearESO, true);
                        }
                        else
                        {
                            ClearStructureForSecondaryOcc(secondaryOccDoc, clearTypeOfConstruction, clearFoundation, clearESO, clearGlobal);
                            // Only attached occupancies are refilled after the clear. A detached
                            // one is left cleared.
                            if (secondaryOccDoc.Attached)
                            {
                                FillStructureInputsAndDefaultsForSecondaryOcc(secondaryOccDoc, clearTypeOfConstruction, clearFoundation, clearESO, clearGlobal);
                            }
                            // Clearing the flag keeps a later pass from resetting the same
                            // occupancy again.
                            secondaryOccDoc.StructureDataNeedsReset = false;
                        }
                    }
                    // This recursion runs whether or not the current occupancy needed a reset.
                    var additionalSecondaryOccDocs = secondaryOccDoc.AdditionalOccupanciesUses;
                    FillStructureInputsAndDefaultsForSecondaryOcc(additionalSecondaryOccDocs, clearTypeOfConstruction, clearFoundation, clearESO, clearGlobal);
                } while (secondaryOccupanciesDoc.GetNext(secondaryOccDoc, secondaryOccDoc));
            }
        }

        /// <summary>
        /// Fill Structure Inputs & Defaults from Secondary Occupancies with global setup
        /// </summary>
        /// <param name="secondaryOccDoc">XVSecondaryOccupancyDoc</param>
        private void FillStructureInputsAndDefaultsForSecondaryOccWithGlobalSetup(XVSecondaryOccupancyDoc secondaryOccDoc, bool clearTypeOfConstruction, bool clearFoundation, bool clearESO, bool clearGlobal)
        {
            // Collects the occupancy's BGL, DP and DSW global answers, then temporarily sets the
            // project's below-grade levels and the primary foundation question section to the
            // occupancy's values so the clear and fill see them. Both are put back at the end. The
            // order matters: tempStruct and actualBGL are taken before anything changes and
            // restored last.
            var tempBGL = 0;
            var tempDP = false;
            var tempDSW = false;
            var globalItemInfoDoc = ((XVQuestionSectionItemsInfoDoc)secondaryOccDoc.GBLItemsInfo).CreateItemInfoDoc();
            if (((XVQuestionSectionItemsInfoDoc)secondaryOccDoc.GBLItemsInfo).GetFirst(globalItemInfoDoc))
            {
                do
                {
                    switch (globalItemInfoDoc.Tag)
                    {
                        case "BGL":
                            // Percent is truncated to an int. For BGL it becomes the level count.
                            // DP and DSW become flags that are true only when the truncated value
                            // is positive, e.g. 0.5 truncates to 0 and gives false.
                            tempBGL = (int)globalItemInfoDoc.Percent;
                            break;
                        case "DP":
                            tempDP = (int)globalItemInfoDoc.Percent > 0;
                            break;
                        case "DSW":
                            tempDSW = (int)globalItemInfoDoc.Percent > 0;
                            break;
                        default:
                            break;
                    }
                } while (((XVQuestionSectionItemsInfoDoc)secondaryOccDoc.GBLItemsInfo).GetNext(globalItemInfoDoc, globalItemInfoDoc));
            }
            // Built from XpertVars before the foundation section is changed, and assigned back to
            // XpertVars at the end.
            var tempStruct = new ABSymbolTree3Doc(((ProjectDoc)EstData).Info.XpertVars);
            var actualBGL = BelowGradeLevels; // save it so we don't clear the current level
            PutBelowGradeLevels(tempBGL, false, false); // we just need temporarily set the BGL for CalcInit
            var vars = ((ProjectDoc)EstData).Info.XpertVars;
            var fSection = FSection;
            // The primary foundation section tag is reused, so the occupancy's foundation items
            // are stored where the fill routines read the primary answers.
            var primQTag = GetQuestionSectionTag(fSection);
            ClearQuestionSection(vars, fSection, primQTag);
            SaveSecondaryOccupancyQuestionSectionItemInfo(vars, secondaryOccDoc.FoundationItemsInfo, primQTag); // save DFY

            // The same clear, fill-if-attached and flag-reset sequence as the non-global path, run
            // while the temporary values are in place.
            ClearStructureForSecondaryOcc(secondaryOccDoc, clearTypeOfConstruction, clearFoundation, clearESO, clearGlobal);
            if (secondaryOccDoc.Attached)
            {
                FillStructureInputsAndDefaultsForSecondaryOcc(secondaryOccDoc, clearTypeOfConstruction, clearFoundation, clearESO, clearGlobal);
            }
            secondaryOccDoc.StructureDataNeedsReset = false;
            
            // Reset the global vars so we don't effect other sections down the line.
            var secondaryGlobalItemInfoDoc = ((XVQuestionSectionItemsInfoDoc)secondaryOccDoc.GBLItemsInfo).CreateItemInfoDoc();
            // Writes the collected values back into the occupancy's global items. BGL is stored as
            // the truncated integer, and DP and DSW are normalized to 1 or 0, e.g. a DP percent of
            // 100 is stored as 1.
            if (((XVQuestionSectionItemsInfoDoc)secondaryOccDoc.GBLItemsInfo).GetFirst(secondaryGlobalItemInfoDoc))
            {
                do
                {
                    switch (secondaryGlobalItemInfoDoc.Tag)
                    {
                        case "BGL":
                            secondaryGlobalItemInfoDoc.Percent = tempBGL;
                            break;
                        case "DP":
                            secondaryGlobalItemInfoDoc.Percent = tempDP ? 1 : 0;
                            break;
                        case "DSW":
                            secondaryGlobalItemInfoDoc.Percent = tempDSW ? 1 : 0;
                            break;
                        default:
                            break;
                    }
                } while (((XVQuestionSectionItemsInfoDoc)secondaryOccDoc.GBLItemsInfo).GetNext(secondaryGlobalItemInfoDoc, secondaryGlobalItemInfoDoc));
            }
            // Puts back the below-grade levels saved before the temporary change, then assigns the
            // variables from the earlier tempStruct.
            PutBelowGradeLevels(actualBGL, false, false);
            var tempVars = ((ProjectDoc)EstData).Info.XpertVars;
            tempVars.Assign(tempStruct);
        }
        
        /// <summary>
        /// Fill Structural Options Inputs & Defaults from Secondary Occupancies
        /// </summary>
        public void FillStructuralOptionsInputsAndDefaultsForSecondaryOcc()
        {
            XVDoc pXVDoc = NewXVDoc;
            var secondaryOccupanciesDoc = pXVDoc.SecondaryOccupancies;
            // Runs the secondary-occupancy fill over the collection held in NewXVDoc.
            FillStructuralOptionsInputsAndDefaultsForSecondaryOcc(secondaryOccupanciesDoc);
        }

        public virtual bool FinalValuationIsLegal(PriceList pl)
        {
            string tempStr = null;
            // The info string that comes back through the ref is discarded; the caller gets only
            // the result.
            return FinalValuationIsLegal(pl, ref tempStr);
        }

        /// <summary>
        /// Based on the UI sections seen and 'seenness' of the sections, see if the valuation is legal
        /// </summary>
        /// <returns>TRUE=the valuation is finalizeable</returns>
        public bool FinalValuationSectionsCompleted()
        {
            // Returns false at the first section that is required but not marked seen. With zero
            // sections the result is true.
            var sectionCount = UISectionCount;
            var retval = true;
            for (var i = 0; i < sectionCount; i++)
            {
                if (RequiredToSeeSection(i) && !GetUISectionSeen(i))
                {
                    retval = false;
                    break;
                }
            }
            return retval;
        }

        public bool FloorSystemAppliesForPrimaryOccupancy()
        {
            if (IsCommercial)
            {
                // For commercial, the floor system applies when Profile is 2 or more, or when the
                // concrete-slab percent in the primary foundation section is under 100. For
                // example, a slab at 60 applies; a slab at 100 with Profile 1 does not.
                if ((Profile >= 2) || SysMath.CompareDoubles(GetValueForQuestionSectionAndExpression(GetQuestionSectionTag(FSection), FOUNDATION_TAG_CONCRETE_SLAB), 100) < 0)
                {
                    return true;
                }
                return false;
            }
            else if (IsAgricultural)
            {
                    return true;
            }
            return false;
        }

        public bool FloorSystemAppliesForSecondaryOccupancy(XVSecondaryOccupancyDoc secondaryOccDoc)
        {
            if (IsCommercial)
            {
                // The same rule as the primary occupancy, but using this occupancy's Stories and
                // its own foundation items instead of Profile and the primary section.
                if ((secondaryOccDoc.Stories >= 2) || SysMath.CompareDoubles(((XVQuestionSectionItemsInfoDoc)secondaryOccDoc.FoundationItemsInfo).GetSectionItemPercent(FOUNDATION_TAG_CONCRETE_SLAB), 100) < 0)
                {
                    return true;
                }
                return false;
            }
            else if (IsAgricultural)
            {
                return true;
            }
            return false;
        }

        public bool GetFoundationMaterialAppliesForSecondaryOccupancy(XVSecondaryOccupancyDoc secondaryOccDoc)
        {
            // Applies only for commercial valuations whose occupancy has at least one
            // foundation-material item.
            if (IsCommercial && ((XVQuestionSectionItemsInfoDoc)secondaryOccDoc.FMItemsInfo).GetCount() > 0)
            {
                return true;
            }
            return false;
        }

        public bool GetWindowDensityAppliesForSecondaryOccupancy(XVSecondaryOccupancyDoc secondaryOccDoc)
        {
            // Applies only for commercial valuations whose occupancy has at least one
            // window-density item.
            if(IsCommercial && ((XVQuestionSectionItemsInfoDoc)secondaryOccDoc.WDItemsInfo).GetCount() >0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Appends a piece to a conditional expression, starting it with the variable name if empty
        /// </summary>
        /// <param name="conditional">Conditional being built</param>
        /// <param name="var">Variable name</param>
        /// <param name="piece">Piece to append</param>
        /// <param name="not">Negate the condition; reset once applied</param>
        protected static void AppendConditional(ref string conditional, string var, string piece, ref bool not)
        {
            // Builds "var=piece,piece,...". Example: starting empty with var "X", piece "A" and
            // not=true gives "X=!A" and resets not to false; a next call with "B" gives "X=!A,B".
            // The negation is applied only when the text is empty; on later calls the flag is
            // ignored and left as is.
            if (conditional.Length == 0)
            {
                conditional = var + "=";
                if (not)
                {
                    conditional = conditional + "!";
                    not = false;
                }
            }
            else
            {
                conditional = conditional + ",";
            }
            conditional = conditional + piece;
        }

        /// <summary>
        /// Combines like items into a single item with the summed quantity
        /// </summary>
        /// <param name="plItems">Items to collapse, replaced with the collapsed list</param>
        protected void CollapsePLItems(ref PLItemArray plItems)
        {
            // Items with Qty of zero or less are dropped. Every other item is merged into the
            // first collapsed item that matches on category, selector, action, grouping, labor
            // factor, alternate labor code, depreciation type and amount. An item with no match is
            // added as a new PLItem built from it.
            var collapsedItems = new PLItemArray();
            var total = plItems.Count;
            for (var i = 0; i < total; i++)
            {
                var pItem = plItems[i];
                // Updates the progress line every 20 items: at 0, 20, 40 and so on.
                if (i % 20 == 0)
                {
                    var progressText = "Items = ";
                    progressText = progressText + i;
                    OnCalcProgressSetLine2Text(progressText);
                }

                if (pItem.Qty > 0)
                {
                    var collapsedTotal = collapsedItems.Count;
                    var j = 0;
                    for (; j < collapsedTotal; j++)
                    {
                        var pCollapsedItem = collapsedItems[j];
                        if (pItem.Cat == pCollapsedItem.Cat
                            && pItem.Sel == pCollapsedItem.Sel
                            && pItem.Act == pCollapsedItem.Act
                            && pItem.Grouping == pCollapsedItem.Grouping
                            && pItem.LaborFactor == pCollapsedItem.LaborFactor
                            && pItem.AltLaborCode == pCollapsedItem.AltLaborCode
                            && pItem.DepreciationType == pCollapsedItem.DepreciationType
                            && pItem.DepreciationAmount == pCollapsedItem.DepreciationAmount)
                        {
                            // Reads as (not a manufactured home) or (manufactured home and same
                            // RoomID), so manufactured-home items merge only within one room.
                            if (!IsManHome || IsManHome && pItem.RoomID == pCollapsedItem.RoomID)
                            {
                                // The quantity is added to the entry in collapsedItems. For
                                // example, two matching items with Qty 2 and 3 leave one entry
                                // with Qty 5.
                                pCollapsedItem.Qty += pItem.Qty;
                                break;
                            }
                        }
                    }

                    // j equals collapsedTotal only when the inner loop ended without a break,
                    // meaning no match was found.
                    if (j == collapsedTotal)
                    {
                        var pNewItem = new PLItem(pItem);
                        collapsedItems.Add(pNewItem);
                    }
                }
            }
            // Replaces the caller's list through the ref, then clears the progress line and logs
            // the new count.
            plItems = collapsedItems;
            OnCalcProgressSetLine2Text("");
            LogCalcResult("Compression of like items results in {0:D} items", new object[] { plItems.Count });
        }

        /// <summary>
        /// Parses the commands of a data block and adds the resulting items
        /// </summary>
        /// <param name="plItems">Items list to add to</param>
        /// <param name="dataBlock">Data block</param>
        /// <param name="pRoom">Room doc</param>
        /// <param name="roomSize">Size of room</param>
        /// <param name="percentFactor">Percent factor</param>
        /// <returns>True/False</returns>
        protected bool ExtractItemsFromData(PLItemArray plItems, IHBlock dataBlock, XVRoomDoc pRoom, int roomSize, ref double percentFactor)
        {
            // Parses the block's commands in order. itemsToAdd holds the items currently being
            // built. pending means they have been set up and still have to be moved into plItems
            // through ExtractItemsFromDataPendingAdd. ITEM, GROUPING and subtotal commands move
            // pending items before starting new ones. A year range with bad format or an unknown
            // command shows an error box and returns false at once.
            var dataIdx = 0;
            String command;
            String value;
            bool not;
            var restoreACVValues = false;
            var savedActualAge = 0;
            var savedEffectiveAge = 0;
            var useStraightLine = false;
            var useEffectiveAge = false;
            var pItem = GetNewXVPLItem(pRoom, roomSize);
            var itemsToAdd = new PLItemArray { pItem };

            // For a site-built addition to a manufactured home, the ACV ages are saved and
            // room-specific ACV values are applied while this block's items are built; they are
            // restored after the parse loop.
            if (pRoom != null && IsManHome && GroupingRoutines.IsManufacturedHomeSiteBuiltAdditionGrpType(pRoom.Type))
            {
                restoreACVValues = true;
                savedActualAge = ACVActualAge;
                savedEffectiveAge = ACVEffectiveAge;
                useStraightLine = Settings.ManHomeUseStraightLine;
                useEffectiveAge = Settings.ManHomeUseEffectiveAge;
                SetACVValuesForRoom(useStraightLine, useEffectiveAge, pRoom);
            }

            var hierarchy = Ixrerio.Data.SystemDoc.ItemHierarchy.OpenCurrentProfileDatabase(ProfileCode);
            var pending = false;
            // ParseCommand moves dataIdx forward through the block data and returns false once no
            // command is left.
            while (ParseCommand(out command, out value, ref dataIdx, out not, dataBlock.Data, dataBlock.Path, ""))
            {
                if (command == "ITEM")
                {
                    // Flushes any pending items first, so each ITEM starts from a fresh item for
                    // the room. Category, selector and action parsed from the value are written to
                    // pItem, the item created at the start or at the last reset.
                    ExtractAndResetItems(plItems, itemsToAdd, dataBlock, percentFactor, ref pending, ref pItem, pRoom, roomSize);
                    var total = itemsToAdd.Count;
                    for (var i = 0; i < total; i++)
                    {
                        var pAddItem = itemsToAdd[i];
                        pAddItem.Path = dataBlock.Path;
                        pAddItem.Calc = "";
                        pAddItem.LaborFactor = 0;
                        pAddItem.AltLaborCode = "";
                        pAddItem.DepreciationType = DepreciationType;
                        pAddItem.DepreciationAmount = DepreciationAmount;
                        pAddItem.DepreciateMaterialsOnly = DepreciateMaterialsOnly;
                        pAddItem.DepreciateOverheadAndProfit = DepreciateOverheadAndProfit;
                        String s0, s1, s2;
                        if (SplitValueIntoCatSelAct(value, out s0, out s1, out s2))
                        {
                            pItem.Cat = s0;
                            pItem.Sel = s1;
                            pItem.Act = s2;
                        }
                    }
                    // Marks the new item so the next flush or the end of data adds it.
                    pending = true;
                }
                else if (command == "CALC")
                {
                    // CALC overwrites the calc text of every item currently being built.
                    foreach (var pAddItem in itemsToAdd)
                    {
                        pAddItem.Calc = value;
                    }
                }
                else if (command == "COUNT")
                {
                    // Only the value "true" is acted on. The block's Percent becomes 100 when it
                    // is in the latest year and 0 otherwise; any other value leaves Percent alone.
                    if (value == "true")
                    {
                        if (dataBlock.InLatestYear)
                        {
                            dataBlock.Percent = 100;
                        }
                        else
                        {
                            dataBlock.Percent = 0;
                        }
                    }
                }
                else if (command == "FUNC")
                {
                    // Pending items have to be flushed here because ParseFUNC clears itemsToAdd
                    // and refills it with the items chosen by the function value.
                    if (pending)
                    {
                        ExtractItemsFromDataPendingAdd(plItems, itemsToAdd, dataBlock, percentFactor);
                        pending = false;
                    }
                    if (ParseFUNC(value, pRoom, roomSize, dataBlock, itemsToAdd, hierarchy))
                    {
                        pending = true;
                    }
                }
                else if (command == "GROUPING")
                {
                    // Flushes pending items, then applies the grouping to the item or items now in
                    // the list.
                    ExtractAndResetItems(plItems, itemsToAdd, dataBlock, percentFactor, ref pending, ref pItem, pRoom, roomSize);
                    foreach (var pAddItem in itemsToAdd)
                    {
                        pAddItem.Grouping = value;
                    }
                }
                else if (command == "LF")
                {
                    foreach (var pAddItem in itemsToAdd)
                    {
                        double laborFactor;
                        // A value that does not parse as a number sets the labor factor to 0.
                        if (SysConvert.StringToDouble(value, out laborFactor))
                        {
                            pAddItem.LaborFactor = laborFactor;
                        }
                        else
                        {
                            pAddItem.LaborFactor = 0;
                        }
                    }
                }
                else if (command == "LAB")
                {
                    foreach (var pAddItem in itemsToAdd)
                    {
                        pAddItem.AltLaborCode = value;
                    }
                }
                else if (command[0] == 'Y')
                {
                    // year range in the format 'Y(start-end)', a trailing '*' multiplies instead of adds
                    var multiply = command[command.Length - 1] == '*';
                    // For example, "Y(1990-2000)*" gives multiply true and the range "1990-2000".
                    // Missing parentheses, or a ")" before the "(", show a format error and stop
                    // the parse with false.
                    var openIdx = command.IndexOf('(');
                    var closeIdx = command.IndexOf(')');
                    if (openIdx == -1 || closeIdx == -1 || openIdx > closeIdx)
                    {
                        OnShowErrorBox(XVRS.INCORRECT_FORMAT_FOR_YR_CALCCOLON_0(command));
                        return false;
                    }

                    var range = command.Substring(openIdx + 1, closeIdx - (openIdx + 1));
                    var percent = 0.0;
                    var rangeIdx = 0;
                    var applies = false;
                    int startYear;
                    int endYear;
                    ParseIntegerRange(out startYear, out endYear, ref rangeIdx, ref range);
                    // Residential valuations without old-home assumptions apply the range when the
                    // current calendar year falls inside it. All others apply it when
                    // GetPercentageOfYearsThatApply, given YearBuilt and the user-defined total
                    // SF, returns more than 0.
                    if (IsResidential && !Settings.ResUseOldHomeAssumptions)
                    {
                        var now = new XWDateTime(true);
                        var currentYear = now.Year;
                        if (currentYear >= startYear && currentYear <= endYear)
                        {
                            applies = true;
                        }
                    }
                    else
                    {
                        var yearBuilt = YearBuilt;
                        var totalSF = UserDefinedTotalSF;
                        percent = GetPercentageOfYearsThatApply(startYear, endYear, yearBuilt, totalSF);
                        if (percent > 0)
                        {
                            applies = true;
                        }
                    }

                    if (applies)
                    {
                        foreach (var pAddItem in itemsToAdd)
                        {
                            if (pAddItem.Calc.Length == 0)
                            {
                                // Only an item with no calc yet gets a base: "1" on the
                                // current-year path, otherwise the percent as a fraction.
                                if (IsResidential && !Settings.ResUseOldHomeAssumptions)
                                {
                                    pAddItem.Calc = "1";
                                }
                                else
                                {
                                    // For example, 40 percent gives 0.4, which the "F" format in
                                    // US English writes with two decimals as "0.40".
                                    var fraction = percent / 100;
                                    pAddItem.Calc = fraction.ToString("F", SysLang.CULTURE_INFO_ENGLISH_US);
                                }
                            }

                            if (multiply)
                            {
                                // For example, a calc "1" with value "2" becomes "(1)*2", or
                                // "(1)+2" without the trailing "*".
                                pAddItem.Calc = "(" + pAddItem.Calc + ")*" + value;
                            }
                            else
                            {
                                pAddItem.Calc = "(" + pAddItem.Calc + ")+" + value;
                            }
                        }
                    }
                }
                else if (command == TAG_SUBTOTAL)
                {
                    // A subtotal flushes pending items like GROUPING does, then tags the current
                    // items.
                    ExtractAndResetItems(plItems, itemsToAdd, dataBlock, percentFactor, ref pending, ref pItem, pRoom, roomSize);
                    foreach (var pAddItem in itemsToAdd)
                    {
                        pAddItem.Subtotal = value;
                    }
                }
                else if (!ProcessCalcModifier(itemsToAdd, command, value, false))
                {
                    OnShowErrorBox(XVRS.UNKNOWN_OPTIONCOLON_0(dataBlock.Path + command));
                    return false;
                }
            }

            // Items still pending after the last command are added here.
            if (pending)
            {
                ExtractItemsFromDataPendingAdd(plItems, itemsToAdd, dataBlock, percentFactor);
            }

            // Puts back the saved ages and re-applies the ACV values with no room.
            if (restoreACVValues)
            {
                ACVActualAge = savedActualAge;
                ACVEffectiveAge = savedEffectiveAge;
                SetACVValues(useStraightLine, useEffectiveAge, null);
            }
            return true;
        }

        /// <summary>
        /// Adds the pending items and starts a new item list
        /// </summary>
        private void ExtractAndResetItems(PLItemArray plItems, PLItemArray itemsToAdd, IHBlock dataBlock, double percentFactor, ref bool pending, ref PLItem item, XVRoomDoc pRoom, int roomSize)
        {
            // Does nothing unless items are pending. After adding them, the list is reset to one
            // new item for the room, and the caller's item reference is updated through the ref so
            // that later commands write to that new item.
            if (pending)
            {
                ExtractItemsFromDataPendingAdd(plItems, itemsToAdd, dataBlock, percentFactor);
                itemsToAdd.Clear();
                item = GetNewXVPLItem(pRoom, roomSize);
                itemsToAdd.Add(item);
                pending = false;
            }
        }

        #region functions section
        /// <summary>
        ///     Gets and array of cost modifiers
        /// </summary>
        public Dictionary<string, Double> Functions
        {
            get
            {
                // The dictionary is created on first access. ParseFUNC looks up function names
                // here and compares the stored values with PTILE ranges.
                return _functionHash ?? (_functionHash = new Dictionary<string, Double>());
            }
        }
        
        /// <summary>
        /// Parses a FUNC command
        /// </summary>
        /// <param name="func">Valuation function</param>
        /// <param name="pRoom">Room doc</param>
        /// <param name="roomSize">Size of room</param>
        /// <param name="dataBlock">Data block</param>
        /// <param name="itemsToAdd">Array of items to add</param>
        /// <param name="hierarchy">Hierarchy</param>
        /// <returns>True/False</returns>
        private bool ParseFUNC(String func, XVRoomDoc pRoom, int roomSize, IHBlock dataBlock, PLItemArray itemsToAdd, Ixrerio.Data.SystemDoc.ItemHierarchy hierarchy)
        {
            var retVal = false;

            // Every comma-separated part except the last is appended as a path segment, and the
            // last part is the function name. For example, with ItemHierBranch "B", "A,C,FN" gives
            // the path ELDAVIO\B\DATA\ITEM_TABLES\A\C and the function FN. A single part adds no
            // segment.
            var split = func.Split(',');
            var split_total = split.Length;
            var function_name = String.Empty;

            // go though each name in the comma seperated list of variables.
            // the last one as to be a name in the itemHier list to look under.
            var index = String.Format(@"ELDAVIO\{0}\DATA\ITEM_TABLES", ItemHierBranch);
            for (var i = 0; i < split_total; i++)
            {
                if (i == split_total - 1)
                {
                    function_name = split[i];
                }
                else
                {
                    index += @"\";
                    index += split[i];
                }
            }

            // we have a hierarchy branch, now we have to lookup
            // the function we need to pick stuff for this dataBlock.
            // Make sure the function exists
            double function_value;
            // An unknown function name shows an error and returns false before itemsToAdd is
            // touched.
            if (Functions.ContainsKey(function_name))
            {
                function_value = Functions[function_name];
            }
            else
            {
                OnShowErrorBox(XVRS.FUNCTION_0_USED_IN_PATH_1_NOT_FOUND_IN_DICTIONARYDOT(function_name, dataBlock.Path));
                return false;
            }

            // The list is cleared before the path lookup, so a missing path returns false with the
            // list left empty.
            itemsToAdd.Clear();
            IHBaseDoc pDocBase;
            if (!hierarchy.FindPath(index, out pDocBase))
            {
                OnShowErrorBox(XVRS.THERE_IS_NO_DATA_IN_ITEM_HIERARCHY_FOR_0(index));
                return false;
            }

            var subtotal = "";
            var grouping = "";
            IHBaseDoc hbdoc;
            // Only the first child is examined, and only when its description equals
            // DATA_ITEM_HIER_BRANCH. Otherwise the method returns false with no items.
            if (pDocBase.GetFirst(out hbdoc)) // should have on block on RMODL
            {
                var name = hbdoc.Description;

                // should be the 'DATA_ITEM_HIER_BRANCH' value
                if (name == DATA_ITEM_HIER_BRANCH)
                {
                    // it is a data doc, parse it for raised config.
                    if (hbdoc.Type != IHDocTypes.Data)
                    {
                        OnShowErrorBox(XVRS.INVALID_IH_ENTRY_0_UNDER_1(name, index));
                        return false;
                    }

                    // now it is in the format of:
                    // 'PTILE(0-30)' or simply 'ITEM(XX,YY)'
                    var ih_dataDoc = (IHDataDoc)hbdoc;
                    var data = ih_dataDoc.Data;

                    String x;
                    String y;
                    var dataIdx = 0;
                    bool not;
                    var pass_ptile = false;
                    // PTILE ranges are inclusive on both ends. ITEM entries are taken only after a
                    // PTILE that the function value falls into, and the next PTILE after that
                    // match ends the parse. For example, with value 25 and the data "PTILE(0-30)",
                    // ITEM, ITEM, "PTILE(31-60)", ITEM, only the first two items are added. Items
                    // that come before any matching PTILE are skipped.
                    while (ParseCommand(out x, out y, ref dataIdx, out not, data, index, name))
                    {
                        switch (x.ToUpper())
                        {
                            case "PTILE":

                                // then we have a PTILE match - just stop for this entry
                                if (pass_ptile)
                                {
                                    return retVal;
                                }

                                // we need to determine if our function has met the percent criteria
                                var primaryIdx = 0;
                                double lowerRange;
                                double upperRange;
                                ParseDoubleRange(out lowerRange, out upperRange, ref primaryIdx, ref y);
                                if (function_value >= lowerRange && function_value <= upperRange)
                                {
                                    pass_ptile = true;
                                }
                                break;

                            case "ITEM":
                                {
                                    // we are pointing at an item, add them all to this list
                                    if (pass_ptile)
                                    {
                                        // The result becomes true only once at least one item has
                                        // been added.
                                        retVal = true;

                                        var pItem = GetNewXVPLItem(pRoom, roomSize);
                                        pItem.Path = dataBlock.Path;
                                        pItem.Calc = "";
                                        pItem.LaborFactor = 0;
                                        pItem.DepreciationType = DepreciationType;
                                        pItem.DepreciationAmount = DepreciationAmount;
                                        pItem.DepreciateMaterialsOnly = DepreciateMaterialsOnly;
                                        pItem.DepreciateOverheadAndProfit = DepreciateOverheadAndProfit;
                                        String s0, s1, s2;
                                        if (SplitValueIntoCatSelAct(y, out s0, out s1, out s2))
                                        {
                                            pItem.Cat = s0;
                                            pItem.Sel = s1;
                                            pItem.Act = s2;
                                        }
                                        pItem.Subtotal = subtotal;
                                        pItem.Grouping = grouping;
                                        itemsToAdd.Add(pItem);
                                    }
                                    break;
                                }

                            case "GROUPING":
                                {
                                    // The grouping is stored for items added later and also
                                    // written to items already in the list; subtotal below works
                                    // the same way.
                                    grouping = y;
                                    foreach (var pItem in itemsToAdd)
                                    {
                                        pItem.Grouping = grouping;
                                    }
                                    break;
                                }

                            case TAG_SUBTOTAL:
                                {
                                    subtotal = y;
                                    foreach (var pItem in itemsToAdd)
                                    {
                                        pItem.Subtotal = subtotal;
                                    }
                                    break;
                                }
                        }
                    }
                }
            }

            return retVal;
        }
        #endregion functions section

        /// <summary>
        /// Without a room, RoomSize is -1 and RoomID is 0, which marks the item as not tied to a
        /// room.
        /// </summary>
        private static PLItem GetNewXVPLItem(XVRoomDoc pRoom, int roomSize)
        {
            PLItem pItem = new PLItem();

            if (pRoom != null)
            {
                pItem.RoomSize = roomSize;
                pItem.RoomID = pRoom.ID;
            }
            else
            {
                pItem.RoomSize = -1;
                pItem.RoomID = 0;
            }
            return pItem;
        }

        // Multiply the total man hours by the labor factor.
        protected void FactorLabor(TransferItemDoc pTrItemDoc, double laborFactor)
        {
            // Only the first activity's assemblies are changed. The direct yield of each labor
            // component (Div "L") is divided by the factor, e.g. a yield of 8 with factor 1.25
            // becomes 6.4. With no activities the item is returned unchanged and is not repriced.
            var activityDoc = pTrItemDoc.ItemActivities;

            TransferItemActivityDoc pTrItemActDoc;
            if (!activityDoc.GetFirst(out pTrItemActDoc))
            {
                return;
            }

            var itemAssemblyDoc = pTrItemActDoc.ItemAssemblies;
            TransferItemAssemblyDoc pTrItemAssyDoc;
            if (itemAssemblyDoc.GetFirst(out pTrItemAssyDoc))
            {
                do
                {
                    var pCompDoc = pTrItemAssyDoc.Component;
                    if (pCompDoc.Div == "L")
                    {
                        var td = pTrItemAssyDoc.DirectYield;
                        td /= laborFactor;
                        pTrItemAssyDoc.DirectYield = td;
                    }
                } while (itemAssemblyDoc.GetNext(pTrItemAssyDoc, out pTrItemAssyDoc));
            }

            // Repricing from the components and recomputing labor burden carry the changed yields
            // into the item's totals.
            pTrItemDoc.RepriceFromComponents(EstData.QuickLookup.UnitPriceDecPlaces);
            pTrItemDoc.RecomputeLabBurForProjItem((ProjectDoc)EstData);
        }
        protected void AllocateQuestionArrays()
        {
            // Both arrays are replaced, each with one empty Questions per question section.
            var total = QuestionSectionCount;
            _questions = new QuestionsArray();
            _dynamicQuestions = new QuestionsArray();

            // Create a set of new ones for each section
            ListMethods.ListInit(_questions, total, () => new Questions());
            ListMethods.ListInit(_dynamicQuestions, total, () => new Questions());
        }

        public void ResetInputData(int qs, String dataBlock)
        {
            // Replaces section qs's dynamic questions with a new set filled from the data block;
            // qs must be a valid index into the array that AllocateQuestionArrays built.
            var q = new Questions();
            _dynamicQuestions[qs] = q;
            FillQuestionArrayFromIH(q, dataBlock);
        }
        public virtual void SetInitialDefaults()
        {
            // Clears areas and subtotals to 0, sets both ACV ages to 5 with condition 1.0, and
            // assumes four walls.
            _aboveGradeSF = 0.0;
            _ACVActualAge = 5;
            _ACVBasedOnAge = true;
            _ACVCondition = 1.0;
            _ACVEffectiveAge = 5;
            _ACVEffectiveAgeEdited = false;
            _ACVPercentage = 0;
            _basementSF = 0.0;
            _concreteSlabSF = 0.0;
            Perimeter = 0.0;
            PrimaryOccupancyACVSubTotal = 0.0;
            PrimaryOccupancySubTotal = 0.0;
            _roofingSquareFeet = 0.0;
            PrimaryOccupancySF = 0.0;
            _primaryOccupancySFEdited = false;
            PrimaryOccupancyContainerSF = 0;
            _primaryOccupancyContainerSFEdited = false;
            TotalSF = 0;
            NumberOfWalls = 4;
            ExteriorWallFinishCalculated = 0.0;
            Loft = 0;
            LoftFinished = false;
            Unfinished = false;
        }

        public virtual bool ValuationIsLegalForCompletion(PriceList pl, ref string pInfoStr)
        {
            if (BuildType.IsEldaVio)
            {
                // This base class never completes an EldaVio build, so the call throws. For
                // other builds, it reports the valuation as not completable and gives an empty
                // info string.
                throw new InvalidOperationException();
            }

            pInfoStr = string.Empty;
            return false;
        }
        /// <summary>
        /// Throws the same way for EldaVio builds. Otherwise it calls the two-argument overload
        /// virtually, so an override of that overload decides the result.
        /// </summary>
        public virtual bool ValuationIsLegalForCompletion(PriceList pl)
        {
            if (BuildType.IsEldaVio)
            {
                throw new InvalidOperationException();
            }

            var tempStr = string.Empty;
            return ValuationIsLegalForCompletion(pl, ref tempStr);
        }

        public bool ValidateSection(
            ABSymbolTree3Doc pInputData, int section, string sectionTag,
            bool allowPast100 = false, bool allowUnder100 = false)
        {
            // Sums the integer answers for the section's questions and checks the total against
            // 100. With neither flag set it must be exactly 100; with only allowPast100 it must be
            // at least 100; with only allowUnder100 it must be at most 100; with both flags set it
            // always passes. For example, answers 60 and 40 give 100 and pass.
            var filter = new ABPairSet();
            CreateSectionFilter(filter, sectionTag);

            var questions = GetQuestions(section);

            // collect all the answers for all the questions on the section
            var total = 0;
            var totalQuestions = questions.Count;
            for (var i = 0; i < totalQuestions; i++)
            {
                // (We must discount questions of type "COUNT" and "SQFT" that immediately follow a 
                // check question, because they are always answered, regardless of the selection made in
                // the check question.)
                var tag = questions[i].Tag;
                var type = questions[i].Type;
                if (type == @"COUNT" || type == @"SQFT")
                {
                    continue;
                }

                var p = new ABPair(tag, 0d);
                // A question with no answer under the section filter adds nothing to the total.
                if (pInputData.GetAnswer(filter, p))
                {
                    var val = p.Answer.GetInt();
                    total += val;
                }
            }

            var retval = true;
            if (allowPast100 == false && allowUnder100 == false)
            {
                if (total != 100)
                {
                    retval = false;
                }
            }
            else if (allowPast100 && allowUnder100 == false)
            {
                if (total < 100)
                {
                    retval = false;
                }
            }
            else if (allowPast100 == false)
            {
                if (total > 100)
                {
                    retval = false;
                }
            }

            return retval;
        }
    }
}
