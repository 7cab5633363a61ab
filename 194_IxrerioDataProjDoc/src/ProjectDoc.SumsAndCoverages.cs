using System;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.Data.ProjDoc
{
    public partial class ProjectDoc : XactDoc
    {
        #region ProjectDocConversionParams

        /// <summary>
        /// Immutable settings passed in as a group. All fields are set only by the constructor.
        /// </summary>
        public class ProjectDocConversionParams
        {
            [NotNull]
            public readonly string ProfileCode;
            public readonly bool AvailAccumRemovalWithCat;
            public readonly bool AvailPayActualRepCost;
            public readonly bool AvailRoofingReplacementInfo;
            public readonly double DepreciationMax;

            public ProjectDocConversionParams([NotNull]string profileCode, bool availAccumRemovalWithCat, bool availPayActualRepCost, bool availRoofingReplacementInfo, double depreciationMax)
            {
                ProfileCode = profileCode;
                AvailAccumRemovalWithCat = availAccumRemovalWithCat;
                AvailPayActualRepCost = availPayActualRepCost;
                AvailRoofingReplacementInfo = availRoofingReplacementInfo;
                DepreciationMax = depreciationMax;
            }
        }
        #endregion

        #region Static Vars

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XACTDOC");  

		private static readonly XMLTag TAG_NAME_SKETCH = XMLTagStrings.GetTag("SKETCHDOCUMENTS");
        private static readonly XMLTag TAG_NAME_SKETCHDOC = XMLTagStrings.GetTag("SKETCHDOCUMENT");
        private static readonly XMLTag TAG_NAME_SKETCHLEVEL = XMLTagStrings.GetTag("SKETCHLEVEL");
        private static readonly XMLTag TAG_NAME_SKETCHROOM = XMLTagStrings.GetTag("SKETCHROOM");
        private static readonly XMLTag TAG_NAME_SKETCHDECK = XMLTagStrings.GetTag("SKETCHDECK");
        private static readonly XMLTag TAG_NAME_SKETCHROOF = XMLTagStrings.GetTag("SKETCHROOF");
        private static readonly XMLTag TAG_NAME_SKETCHITEM = XMLTagStrings.GetTag("SKETCHITEM");
        private static readonly XMLTag TAG_NAME_SKETCHREFPOINT = XMLTagStrings.GetTag("SKETCHREFPOINT");
        private static readonly XMLTag TAG_NAME_SKETCHSECTOR = XMLTagStrings.GetTag("SKETCHSECTOR");
        private static readonly XMLTag TAG_NAME_SKETCHITEMACTIVITY = XMLTagStrings.GetTag("SKETCHITEMACTIVITY");
        private static readonly XMLTag TAG_NAME_STAIRCASE = XMLTagStrings.GetTag("SKETCHSTAIRCASE");
        private static readonly XMLTag TAG_NAME_STDROOF = XMLTagStrings.GetTag("SKETCHSTDROOF");
        private static readonly XMLTag TAG_NAME_SHEDROOF = XMLTagStrings.GetTag("SKETCHSHEDROOF");
        private static readonly XMLTag TAG_NAME_SKETCHSLOPEDCEILING = XMLTagStrings.GetTag("SKETCHSLOPEDCEILING");
        private static readonly XMLTag TAG_NAME_SKETCHPEAKEDCEILING = XMLTagStrings.GetTag("SKETCHPEAKEDCEILING");

        private static readonly XMLTag ATTR_ALGORITHM_CALC_ONLY = XMLTagStrings.GetTag("algorithmCalcOnly");
        private static readonly XMLTag ATTR_ALGORITHM = XMLTagStrings.GetTag("algorithm");
        private static readonly XMLTag ATTR_PROJECT_DOC_ID = XMLTagStrings.GetTag("PROJECTDOC_ID");
        private static readonly XMLTag ATTR_LAST_IN_PROGRESS_DATE = XMLTagStrings.GetTag("inProgressDate");
        private static readonly XMLTag ATTR_LAST_CALCULATED_GRAND_TOTAL = XMLTagStrings.GetTag("lastCalcGrandTotal");
        private static readonly XMLTag ATTR_DONT_ASK_MIL_REPRICE = XMLTagStrings.GetTag("dontAskMILReprice");

        private static readonly XMLTag ELE_LM_PAYMENT = XMLTagStrings.GetTag("LM_PAYMENT");
        
        private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        private static readonly XMLTag ATTR_KEY = XMLTagStrings.GetTag("key");
        private static readonly XMLTag ATTR_CONTAIN_ROOM_ID = XMLTagStrings.GetTag("containRoomID");
        private static readonly XMLTag ATTR_MAIN_ITEM_ID = XMLTagStrings.GetTag("mainItemID");
        private static readonly XMLTag ATTR_ITEM_DEF_GROUP_ID = XMLTagStrings.GetTag("itemDefGroupID");
        private static readonly XMLTag ATTR_ITEM_SYMBOL_ID = XMLTagStrings.GetTag("symbolID");
        private static readonly XMLTag ATTR_ITEM_CLIENT_CODE = XMLTagStrings.GetTag("itemClientCode");
        private static readonly XMLTag ATTR_ACT_ID = XMLTagStrings.GetTag("actID");
        private static readonly XMLTag ATTR_OPTIONS = XMLTagStrings.GetTag("options");
        
        private static readonly XMLTag ATTR_GROUP = XMLTagStrings.GetTag("GROUP");
        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        private static readonly XMLTag ATTR_MAIN_ROOM_ID = XMLTagStrings.GetTag("mainRoomID");
        public static readonly XMLTag ATTR_MIL_GROUP_ID = XMLTagStrings.GetTag("milGroupID");
        public static readonly XMLTag ATTR_MIL_ITEM_ID = XMLTagStrings.GetTag("milItemID");
        public static readonly XMLTag ATTR_MIL_RETIRED_RECORD_ID = XMLTagStrings.GetTag("milRetiredRecordID");
        public static readonly XMLTag ATTR_MIL_STORE_ID = XMLTagStrings.GetTag("milStoreID");
        public static readonly XMLTag ATTR_MIL_ITEM_INFOS = XMLTagStrings.GetTag("milItemInfos");
        
        private static readonly XMLTag ATTR_TOTAL_LINE_ITEMS = XMLTagStrings.GetTag("totalLineItems");
        private static readonly XMLTag ATTR_HAS_VISITED_ESTIMATE_STATUS = XMLTagStrings.GetTag("hasVisitedEstimateStatus");
        #endregion

        /// <summary>
        ///  Gets the next image item from the given image.  For use in scrolling between images.
        /// </summary>
        public bool GetNextImageItem([NotNull]ItemImageDoc prevImage, out ItemImageDoc nextImage)
        {
            // Null on every path that returns false, so callers can test the result or the out
            // value.
            nextImage = null;
            ItemDoc item;
            if (!prevImage.GetItem(out item))
                return false;

            GroupingDoc grp;
            if (!item.GetGroup(out grp))
                return false;

            ItemsDoc groupLines = grp.Items;

            ItemDoc tmpItem;
            // Searches the lines after the current item in the same group first. The item passed
            // in is never returned again.
            if (groupLines.GetNext(item, out tmpItem))
            {
                do
                {
                    if (tmpItem.GetImage(out nextImage))
                        return true;

                } while (groupLines.GetNext(ref tmpItem));
            }

            // Start on the second group so that we don't run into a loop of the same block
            GroupingDoc tmpGrp;
            // Searches the child groups of the current group before moving to its siblings, so
            // images nested under the current group come first.
            if (grp.GetFirst(out tmpGrp))
            {
                do
                {
                    if (GetFirstImageItem(tmpGrp, out nextImage))
                        return true;

                } while (grp.GetNext(ref tmpGrp));                
            }

            // Climbs one ancestor level per pass and tries each later sibling of the current
            // group. Reaching the root without an image returns false; it does not wrap back to
            // the first group.
            do
            {
                GroupingDoc grpSibling;
                if (grp.GetNextSibling(out grpSibling))
                {
                    do
                    {
                        if (GetFirstImageItem(grpSibling, out nextImage))
                            return true;

                    } while (grpSibling.GetNextSibling(out grpSibling));
                }
            } while (grp.GetGroupParent(out grp));

            return false;
        }

        #region Sum Methods

        public bool GetFirstSumAsmUsingCmp(int cmpID, out SumAssemblyDoc sumAsm)
        {
            sumAsm = null;
            SumItemsDoc sums = SumItems;
            SumItemDoc sumItem;
            if (sums.GetFirst(out sumItem))
            {
                do
                {
                    SumActivitiesDoc sumActivities = sumItem.SumActivities;
                    SumActivityDoc sumActivity;
                    if (sumActivities.GetFirst(out sumActivity))
                    {
                        do
                        {
                            SumAssembliesDoc sumAssemblies = sumActivity.SumAssemblies;
                            if (sumAssemblies.GetFirst(out sumAsm))
                            {
                                do
                                {
                                    if (sumAsm.CmpRef == cmpID)
                                        return true;

                                } while (sumAssemblies.GetNext(ref sumAsm));
                            }
                        } while (sumActivities.GetNext(ref sumActivity));
                    }
                } while (sums.GetNext(ref sumItem));
            }
            return false;
        }

        public bool GetFirstSumAsmUsingSpt(int sptID, out SumAssemblyDoc sumAsm)
        {
            sumAsm = null;
            SumItemsDoc sums = SumItems;
            SumItemDoc sumItem;
            if (sums.GetFirst(out sumItem))
            {
                do
                {
                    SumActivitiesDoc sumActivities = sumItem.SumActivities;
                    SumActivityDoc sumActivity;
                    if (sumActivities.GetFirst(out sumActivity))
                    {
                        do
                        {
                            SumAssembliesDoc sumAssemblies = sumActivity.SumAssemblies;
                            if (sumAssemblies.GetFirst(out sumAsm))
                            {
                                do
                                {
                                    if (sumAsm.SptRef == sptID)
                                        return true;

                                } while (sumAssemblies.GetNext(ref sumAsm));
                            }
                        } while (sumActivities.GetNext(ref sumActivity));
                    }
                } while (sums.GetNext(ref sumItem));
            }
            return false;
        }

        public bool GetNextSumAsmUsingSpt(int sptID, [NotNull]SumAssemblyDoc sumAsm, out SumAssemblyDoc nextSumAsm)
        {
            // Search order is the remaining assemblies in this activity, then later activities of
            // this sum, then later sums. Assemblies before sumAsm are not revisited.
            if (sumAsm.GetNextSibling(out nextSumAsm))
            {
                do
                {
                    if (nextSumAsm.SptRef == sptID)
                        return true;
                } while (nextSumAsm.GetNextSibling(out nextSumAsm)); 
            }

            SumActivityDoc sumAct;
            if (!sumAsm.GetSumActivity(out sumAct))
                return false;

            SumActivityDoc actSibling;
            if (sumAct.GetNextSibling(out actSibling))
            {
                do
                {
                    SumAssembliesDoc sumAssemblies = actSibling.SumAssemblies;
                    if (sumAssemblies.GetFirst(out nextSumAsm))
                    {
                        do
                        {
                            if (nextSumAsm.SptRef == sptID)
                                return true;

                        } while (sumAssemblies.GetNext(ref nextSumAsm));
                    }
                } while (actSibling.GetNextSibling(out actSibling));
            }

            SumItemDoc sumItem;
            // The activity variable is reused below as the loop cursor once its parent sum has
            // been found.
            if (!sumAct.GetSumItem(out sumItem))
                return false;

            SumItemDoc sumItemSibling;
            if (sumItem.GetNextSibling(out sumItemSibling))
            {
                do
                {
                    SumActivitiesDoc sumActivities = sumItemSibling.SumActivities;
                    if (sumActivities.GetFirst(out sumAct))
                    {
                        do
                        {
                            SumAssembliesDoc sumAssemblies = sumAct.SumAssemblies;
                            if (sumAssemblies.GetFirst(out nextSumAsm))
                            {
                                do
                                {
                                    if (nextSumAsm.SptRef == sptID)
                                        return true;

                                } while (sumAssemblies.GetNext(ref nextSumAsm));
                            }
                        } while (sumActivities.GetNext(ref sumAct));
                    }
                } while (sumItemSibling.GetNextSibling(out sumItemSibling));
            }
            return false;
        }

        public class SumIDAndAct
        {
            public int SumID;
            public string Act;

            public SumIDAndAct(int sumID, string act)
            {
                SumID = sumID;
                Act = act;
            }
        }


        public List<SumIDAndAct> GetSumsActsUsingCmp(int cmpID)
        {
            var results = new List<SumIDAndAct>();

            SumItemsDoc sums = SumItems;
            SumItemDoc sumItem;
            if (sums.GetFirst(out sumItem))
            {
                do
                {
                    SumActivitiesDoc sumActivities = sumItem.SumActivities;
                    SumActivityDoc sumActivity;
                    if (sumActivities.GetFirst(out sumActivity))
                    {
                        do
                        {
                            // A negative cmpID adds every sum and activity pair without looking at
                            // assemblies.
                            if (cmpID < 0)
                            {
                                var sia = new SumIDAndAct(sumItem.ID, sumActivity.Act);
                                results.Add(sia);
                            }
                            else
                            {
                                SumAssembliesDoc sumAssemblies = sumActivity.SumAssemblies;
                                SumAssemblyDoc sumAsm;
                                if (sumAssemblies.GetFirst(out sumAsm))
                                {
                                    do
                                    {
                                        if (sumAsm.CmpRef == cmpID)
                                        {
                                            var sia = new SumIDAndAct(sumItem.ID, sumActivity.Act);
                                            results.Add(sia);
                                            // At most one entry per activity, even when several
                                            // assemblies in it use the component.
                                            break;
                                        }
                                    } while (sumAssemblies.GetNext(ref sumAsm));
                                }
                            }
                        } while (sumActivities.GetNext(ref sumActivity));
                    }
                } while (sums.GetNext(ref sumItem));
            }

            return results;
        }

        /// <summary>
        /// This will get the first sum, based on the filter criteria.
        /// If catCode, selCode, actCode or coverage are null or less than 0 respectively, they are not filtered on.
        /// </summary>
        /// <param name="catCode">Category (3 character string)</param>
        /// <param name="selCode">Selector (3 character)</param>
        /// <param name="actCode">Activity (1 character)</param>
        public bool GetFirstSum(string catCode, string selCode, string actCode, int? coverageID, SumType sumType, out SumItemDoc sumItem)
        {
            SumItemsDoc sumItemsDoc = SumItems;

            if (sumItemsDoc.GetFirst(out sumItem))
            {
                bool eofSortOrder;
                do
                {                    
                    // Stops scanning once the filter reports the sort order has passed the target,
                    // so SumItems must stay in the sort order that MeetsFilterCriteria relies on.
                    if (sumItem.MeetsFilterCriteria(catCode, selCode,actCode, coverageID, sumType, out eofSortOrder))
                    {
                        return true;
                    }
                    if (eofSortOrder)
                        break;
                } while (sumItemsDoc.GetNext(ref sumItem));
            }

            return false;
        }

        public bool GetNextSum(string catCode, string selCode, string actCode, int? coverageID, SumType sumType, [NotNull]SumItemDoc sumItem, 
            [CanBeNull]out SumItemDoc nextSumItem)
        {
            SumItemsDoc sumItemsDoc = SumItems;
            
            // Starts after sumItem, so the item passed in is excluded. The filter arguments should
            // match those given to GetFirstSum for the walk to be consistent.
            if (sumItemsDoc.GetNext(sumItem, out nextSumItem))
            {
                bool eofSortOrder;
                do
                {
                    if (nextSumItem.MeetsFilterCriteria(catCode, selCode, actCode, coverageID, sumType, out eofSortOrder))
                    {
                        return true;
                    }
                    if (eofSortOrder)
                        break;
                } while (sumItemsDoc.GetNext(ref nextSumItem));
            }

            return false;
        }


        /// <summary>
        /// This will get the first sum matching the given Mitchell Id and baseType provided.
        /// </summary>
        public bool GetFirstSum(decimal milStoreId, decimal milItemID, decimal milGroupID, int? coverageID, out SumItemDoc sumItem)
        {
            SumItemsDoc sumItemsDoc = SumItems;

            if (sumItemsDoc.GetFirst(out sumItem))
            {
                do
                {
                    // Whoa!!!  No MIL ITEm ID?  Don't Add!
                    if (sumItem.SearchResultItem.ItemID == 0) continue;

                    // If we are to examine storeID then filter against
                    if (milStoreId != 0)
                    {
                        // Store ID doesn't match
                        if (sumItem.SearchResultItem.VendorID != milStoreId) continue;
                    }

                    // Filtering on itemID?
                    if (milItemID != 0)
                    {
                        // NOT a match!  SKIP!
                        if (sumItem.SearchResultItem.ItemID != milItemID) continue;
                    }

                    // Filtering on groupID?
                    if (milGroupID != 0)
                    {
                        // NOT a match!  SKIP!
                        if (sumItem.SearchResultItem.GroupID != milGroupID) continue;
                    }

                    // Filtering on PolicyCoverageComponent?
                    if (coverageID != null)
                    {
                        //Skip if it isn't the same.
                        if (sumItem.CoverageID != coverageID) continue;
                    }

                    // WE GOT A MATCH!  SUCCESS!  
                    return true;
                } while (sumItemsDoc.GetNext(ref sumItem));                
            }

            return false;
        }

        public bool GetNextSum(decimal milStoreId, decimal milItemID, decimal milGroupID, int? coverageID, [NotNull]SumItemDoc sumItem, out SumItemDoc nextSumItem)
        {
            SumItemsDoc sumItemsDoc = SumItems;

            if (sumItemsDoc.GetNext(sumItem, out nextSumItem))
            {
                do
                {
                    // Whoa!!!  No MIL Item ID?  Don't Add!
                    if (nextSumItem.SearchResultItem.ItemID == 0) continue;

                    // If we are to examine storeID then filter against
                    if (milStoreId != 0)
                    {
                        // Store ID doesn't match
                        if (nextSumItem.SearchResultItem.VendorID != milStoreId) continue;
                    }

                    // Filtering on itemID?
                    if (milItemID != 0)
                    {
                        // NOT a match!  SKIP!
                        if (nextSumItem.SearchResultItem.ItemID != milItemID) continue;
                    }

                    // Filtering on groupID?
                    if (milGroupID != 0)
                    {
                        // NOT a match!  SKIP!
                        if (nextSumItem.SearchResultItem.GroupID != milGroupID) continue;
                    }

                    // Filtering on PolicyCoverageComponent?
                    if (coverageID != null)
                    {
                        //Skip if it isn't the same.
                        if (nextSumItem.CoverageID != coverageID) continue;
                    }

                    // WE GOT A MATCH!  SUCCESS!  
                    return true;

                } while (sumItemsDoc.GetNext(ref nextSumItem));
            }

            return false;
        }

        /// <summary>
        /// This will get the first sum, based on the filter criteria.
        /// If catCode, selCode or coverageID are null, they are not filtered on.
        /// </summary>
        /// <param name="catCode">The Category to filter on. 3 Character string.</param>
        /// <param name="selCode">The selector to filter on. 3 Character string.</param>
        /// <param name="div">Division, unique identitfier for Line Item Divides</param>
        /// <param name="coverageID">Coverage the sum has to have.</param>
        /// <param name="sumItem">Resulting LineItemSummary.</param>
        /// <returns>True or false.  False, no item was found.</returns>
        public bool GetFirstSum(string catCode, string selCode, string div, int? coverageID, out SumItemDoc sumItem)
        {
            SumItemsDoc sumItemsDoc = SumItems;

            if (sumItemsDoc.GetFirst(out sumItem))
            {
                do
                {
                    // Stops early once Cat sorts after catCode by ordinal comparison. This relies
                    // on SumItems being ordered by Cat. A null catCode disables both the filter
                    // and the early stop.
                    if (catCode != null) //Skip if null
                    {
                        //Skip if it isn't the same.
                        if (sumItem.Cat != catCode)
                        {
                            if (string.CompareOrdinal(sumItem.Cat, catCode) > 0)
                                break;

                            continue;
                        }
                    }

                    if (selCode != null) //Skip if null
                    {
                        //Skip if it isn't the same.
                        if (sumItem.Sel != selCode)
                            continue;
                    }

                    if (coverageID != null)
                    {
                        //Skip if it isn't the same.
                        if (sumItem.CoverageID != coverageID) continue;
                    }

                    //This member variable is unique.  We will always want to filter on this variable.
                    if (sumItem.FromComponent && sumItem.Div == div)
                    {
                        return true;
                    }                    

                } while (sumItemsDoc.GetNext(ref sumItem));
            }

            return false;
        }



        /// <summary>
        /// This will get the first sum following the filter criteria.
        /// </summary>
        /// <param name="catCode">The Category to filter on. 3 Character string.</param>
        /// <param name="selCode">The selector to filter on. 3 Character string.</param>
        /// <param name="div">Division, unique identitfier for Line Item Divides</param>
        /// <param name="coverageID">Coverage the sum has to have.</param>
        public bool GetNextSum(string catCode, string selCode, string div, int? coverageID, [NotNull]SumItemDoc sumItem, out SumItemDoc nextSumItem)
        {
            SumItemsDoc sumItemsDoc = SumItems;

            if (sumItemsDoc.GetNext(sumItem, out nextSumItem))
            {
                do
                {
                    // Same early stop as GetFirstSum, which assumes SumItems is ordered by Cat.
                    if (catCode != null) //Skip if null
                    {
                        //Skip if it isn't the same.
                        if (nextSumItem.Cat != catCode)
                        {
                            if (string.CompareOrdinal(nextSumItem.Cat, catCode) > 0)
                                break;

                            continue;
                        }
                    }

                    if (selCode != null) //Skip if null
                    {
                        //Skip if it isn't the same.
                        if (nextSumItem.Sel != selCode)
                            continue;
                    }

                    if (coverageID != null)
                    {
                        //Skip if it isn't the same.
                        if (nextSumItem.CoverageID != coverageID) continue;
                    }

                    //This member variable is unique.  We will always want to filter on this variable.
                    if (nextSumItem.FromComponent && nextSumItem.Div == div)
                    {
                        return true;
                    }
                    
                } while (sumItemsDoc.GetNext(ref nextSumItem));
            }

            return false;
        }

        #endregion

        /// <summary>
        /// This will get the first PCARecon object, it will filter on a TOLNum if the tolNum is not less than 0.
        /// </summary>
        /// <param name="pcaRecon">the first pcaRecon object</param>
        /// <returns>True if a valid pcaRecon object is found, False if no valid pcaRecon object exists.</returns>
        public bool GetFirstPCARecon(int tolNum, out PCAReconDoc pcaRecon)
        {
            pcaRecon = null;
            SumItemsDoc sumItemsDoc = SumItems;
            SumItemDoc sumItem;
            if (sumItemsDoc.GetFirst(out sumItem))
            {
                do
                {
                    PCAReconsDoc pcaReconsDoc = sumItem.PCARecons;
                    if (pcaReconsDoc.GetFirst(out pcaRecon))
                    {
                        do
                        {
                            // A negative tolNum matches every recon, so this returns the first
                            // recon of the first sum that has one.
                            if (tolNum < 0 || tolNum == pcaRecon.TOLNum)
                                return true;

                        } while (pcaReconsDoc.GetNext(ref pcaRecon));  
                    }
                } while (sumItemsDoc.GetNext(ref sumItem));
            }

            return false;
        }

        public bool GetNextPCARecon(int tolNum, [NotNull] PCAReconDoc pcaRecon, out PCAReconDoc nextPcaRecon)
        {
            nextPcaRecon = null;
            PCAReconsDoc pcaReconsDoc;
            if (!pcaRecon.GetPCARecons(out pcaReconsDoc))
                return false;

            if (pcaReconsDoc.GetNext(pcaRecon, out nextPcaRecon))
            {
                do
                {
                    if (tolNum < 0 || tolNum == nextPcaRecon.TOLNum)
                        return true;

                } while (pcaReconsDoc.GetNext(ref nextPcaRecon)); 
            }

            SumItemDoc sumItem;
            if (!pcaRecon.GetSumItem(out sumItem))
                return false;

            SumItemsDoc sums = SumItems;

            // After the current sum's list is used up, moves on to recons under the following sums
            // in order, so the sequence matches GetFirstPCARecon.
            while (sums.GetNext(ref sumItem))
            {
                pcaReconsDoc = sumItem.PCARecons;
                if (pcaReconsDoc.GetFirst(out nextPcaRecon))
                {
                    do
                    {
                        if (tolNum < 0 || tolNum == nextPcaRecon.TOLNum)
                            return true;

                    } while (pcaReconsDoc.GetNext(ref nextPcaRecon));  
                }
            }

            return false;
        }


        #region Sketch

        public ScaledXML.Element SketchElement
        {
            [SchemaMethod(SchemaType = SchemaType.Element, SchemaNameOverride = "SKETCHDOCUMENTS", Recurrance = Recurrance.One, RequiresReview = true)]
            get { return ReadXMLElement(TAG_NAME_SKETCH); }
            set { Write(value); }
        }

        public ScaledXML.Element OldSketchElement
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, Skip = true, RequiresReview = true)]
            get { return ReadXMLElement(TAG_NAME_SKETCHDOC); }
            set { Write(value); }
        }
        #endregion 

        #region Coverage Methods

        /// <summary>
        /// This method uses an item ID to grab the sum Id associated with it.
        /// If a sumID is not found, 0 is returned.
        /// </summary>
        public int GetSumIDFromLinID(int itemID)
        {
            ItemDoc lineItemDoc;
            if (!Get(itemID, out lineItemDoc)) 
                return 0;

            ItemSummaryRefDoc lineSumDoc;
            // Returns 0 both when the item does not exist and when it has no summary reference.
            return lineItemDoc.GetSummaryRef(out lineSumDoc) ? lineSumDoc.SumRef : 0;
        }

        /// <summary>
        /// This method is for figuring out what coverage we are writing to based on the required information.
        /// If coverage id does not equal 0, then coverage id is used.  Otherwise recident/commercial is used.
        /// </summary>
        public void ResolveUnknownCoverageID(int knownCovID, [NotNull] string covName, CovBaseType covBaseType, out int covID)
        {
            int dummy;
            // A sublimit ID of 0 with an empty name leaves the sublimit unresolved. Its result is
            // discarded.
            ResolveUnknownCoverageIDs(knownCovID, covName, covBaseType, 0, String.Empty, false, out covID, out dummy);
        }

        /// <summary>
        /// This method is for figuring out what coverage we are writing to based on the required information.
        /// If coverage id does not equal 0, then coverage id is used.  Otherwise recident/commercial is used.
        /// </summary>
        public void ResolveUnknownCoverageIDs
            (
            int knownCoverage,
            [NotNull] string coverage,
            CovBaseType baseType,
            int knownSubLimitCoverage,
            [NotNull] string subLimitCoverage,
            bool allowZeroCovID,
            out int coverageID,
            out int subCoverageID
            )
        {
            coverageID = 0;
            subCoverageID = 0;

            // Retrieve coverage id.            
            if (knownCoverage > 0)
                coverageID = knownCoverage;

            else
            {
                // Zero coverage allowed.  No coverage name.
                if (allowZeroCovID && coverageID == 0 && coverage.Length == 0)
                {
                    coverageID = knownCoverage;
                    return;
                }

                // If no id, look up name.
                if (coverage.Length > 0)
                {
                    var covID = GetCoverageID(coverage);
                    if (covID != 0)
                        coverageID = covID;
                }
            }

            // If there was no coverage name or id specified, use residental/commercial.
            if (coverageID == 0)
            {
                // Get the first coverage with the matching base type
                coverageID = Adm.CoverageLossInfo.Coverages.GetFirstID(baseType, false);
            }

            //  If still not found, use first coverage
            if (coverageID == 0)
            {
                // Get the first coverage 
                coverageID = Adm.CoverageLossInfo.Coverages.GetFirstID(null, false);
            }


            // Resolve sublimit coverage.
            if (knownSubLimitCoverage > 0)
            {
                subCoverageID = knownSubLimitCoverage;
                return;
            }

            var coverageSubLimitName = subLimitCoverage;

            // A sublimit name is looked up only among the sublimits of the resolved coverage. A
            // name not found there leaves subCoverageID at 0.
            if (coverageID != 0 && coverageSubLimitName.Length > 0)
            {
                CoverageDoc covUsed;
                // The result of Get is not checked, so covUsed is assumed to exist for any
                // non-zero ID coming from the lookups above.
                Get(coverageID, out covUsed);
                SubLimitDoc sublimitDoc;
                if (covUsed.SubLimits.Get(coverageSubLimitName, out sublimitDoc))
                    subCoverageID = sublimitDoc.ID;
            }
        }

        /// <summary>
        /// This method is for getting the coverage ID based on the coverage name.
        /// </summary>
        public int GetCoverageID(string covName)
        {
            CoverageDoc coverageDoc;
            return Adm.CoverageLossInfo.Coverages.Get(covName, out coverageDoc) ? coverageDoc.ID : 0;
        }

        /// <summary>
        /// This method will try to get the AdditionalCovType from a coverage doc.  Return false if it doesn't exist.
        /// </summary>
        public bool GetAdditionalCovType(int covID, out AdditionalCovType addlCovType)
        {
            CoverageDoc coverageDoc;
            // A coverage that exists but is not additional is reported the same way as a missing
            // one: false with the default value.
            if (Get(covID, out coverageDoc) && coverageDoc.IsAdditionalCoverage)
            {
                addlCovType = coverageDoc.AdditionalCoverageType;
                return true;
            }
            addlCovType = default(AdditionalCovType);
            return false;
        }

        /// <summary>
        /// This method returns the policy limit amount.  If 0 is returned then there is something wrong.
        /// </summary>
        public double GetPolicyLimitAmount(int covID)
        {
            CoverageDoc coverageDoc;
            if (!Get(covID, out coverageDoc))
                return 0;
            return GetPolicyLimitAmount(coverageDoc);
        }

        /// <summary>
        /// This method returns the policy limit amount.  If 0 is returned then there is something wrong.
        /// </summary>
        public double GetPolicyLimitAmount([NotNull] CoverageDoc cov)
        {
            // Any ID below 1 means the limit is a plain amount. Otherwise PolicyLimit is a
            // percentage of another coverage's limit, resolved recursively.
            if (cov.PolicyLimitPercentOfRefID < 1)
                return cov.PolicyLimit;

            CoverageDoc percOfCov;
            // A missing referenced coverage yields 0, the same value the summary treats as an
            // error.
            if (!Get(cov.PolicyLimitPercentOfRefID, out percOfCov))
                return 0;

            // Return calculation.
            return SysMath.Round(GetPolicyLimitAmount(percOfCov) * cov.PolicyLimit * .01, 2);
        }


        public double GetCombinedCoveragePolicyLimit(int combinedCovID)
        {
            CombinedCoverageDoc ccDoc;
            if (!Get(combinedCovID, out ccDoc))
                return 0;
            return ccDoc.PolicyLimit;
        }

        #endregion

        #region price adjustment cache

        public PriceAdjustmentsData PriceAdjustmentsCache
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // Built lazily from PriceAdjustments and kept until it is reset, so any edit to
                // the adjustments must be followed by ResetPriceAdjustmentCache or readers will
                // see stale data.
                if (_priceAdjustmentsDataCache == null)
                    _priceAdjustmentsDataCache = new PriceAdjustmentsData(PriceAdjustments);
                return _priceAdjustmentsDataCache;
            }
        }

        /// <summary>
        /// This is to be called any time you do anything that could affect the price adjustment cache.
        /// </summary>
        public void ResetPriceAdjustmentCache()
        {
            _priceAdjustmentsDataCache = null;
        }

        #endregion // price adjustment cache


        #region Depreciation

        [MethodCertified]
        public bool SetDepreciateValues([NotNull]DepreciationDefaultsDoc defaultsDoc, [NotNull]IsAvailableHandler isAvailable)
        {
            // The state used for the depreciation defaults is the state of the property address.
            string state = "";
            AddressesDoc client = Client.Addresses;
            AddressDoc propertyAddress;
            if (client.Get("Property", out propertyAddress))
                state = propertyAddress.State;

            DepreciationDefaultDoc depreciationDefaultDoc;
            DepreciationDocHelp.GetOrCreateDefaultDoc(state, defaultsDoc, out depreciationDefaultDoc, isAvailable);

            return DepreciationDocHelp.SetPrmValuesFromDefaults(Prm, defaultsDoc, depreciationDefaultDoc, isAvailable);
        }

        #endregion


        #region Export Functions

        private void BackupExternalLinks()
        {
            // Copies are constructed so the clearing in ResetExternalLinks does not change the
            // backups.
            _backupClientDoc = new ClientDoc(Contacts.Client);
            _backupProjInfoDoc = new ProjInfoDoc(Info);
            _backupXNetInfoDoc = new XNetInfoDoc(XNetInfo);
        }

        public void RestoreExternalLinks()
        {
            // Restores only parts that were backed up. The backups are kept, so a later restore
            // reapplies the same copies.
            if (_backupClientDoc != null)
                Contacts.Client = _backupClientDoc;
            if (_backupProjInfoDoc != null)
                Info = _backupProjInfoDoc;
            if (_backupXNetInfoDoc != null)
                XNetInfo = _backupXNetInfoDoc;
        }

        /// <summary>
        /// This method is to be used when you want to make sure the doc doesn't have any client side information.  This is to be used when a project will leave the client.
        /// </summary>
        public void ResetExternalLinks()
        {
            // Copies are taken before clearing so RestoreExternalLinks can put them back. Calling
            // this twice overwrites the copies with the already cleared values.
            BackupExternalLinks();

            Contacts.Client.ActID = "";
            Contacts.Client.GoldmineID = "";
            Contacts.Client.QuickbooksID = "";
            Contacts.Client.MasterBuilderID = "";

            ProjInfoDoc projInfoDoc = Info;
            projInfoDoc.MasterBuilderID = "";
            projInfoDoc.AssociatedValuationCode = "";
            projInfoDoc.AssociatedXactInfoCode = "";
            projInfoDoc.AssociatedEstimateCode = "";
            ProjReportCols.RemoveAll();
            projInfoDoc.CorrectedCnt = 0;
            projInfoDoc.XactnetAddr = "";                      
            projInfoDoc.Stamp = ""; 
            projInfoDoc.SmartObjFilename = "";
            projInfoDoc.SmartObjFilenameUpdate = "";
            projInfoDoc.SmartObjFilenameMiniUpdate = "";
            projInfoDoc.Collaborate = false;
            projInfoDoc.ProgressLock = false;
            projInfoDoc.RoofVendor = false;
            projInfoDoc.AsgnCode = "";            
            projInfoDoc.SystemID = "";
            projInfoDoc.RemoveOrigProjDoc();
            projInfoDoc.RemoveAerialBillableInfo();

            // clear the xnet stuff, i don't want this going out with a collaboration
            // thing happening
            XNetInfo = new XNetInfoDoc();
        }
        #endregion

        [NotNull]
        public List<XMLTag> GetSnapshotExclusionList()
        {
            // This is to exclude data that can't be historical in a snapshot.
            // you shouldn't be able to have a snapshot of versions of a document, or snapshots of other document types.
            return new List<XMLTag>
            {
                AttachedDocs.DocTag,
                Attachments.DocTag,
                Images.DocTag,
                ProjectSnapshots.DocTag,
                VendorInvoices.DocTag,
                new ItemImageDoc().DocTag,
                new ItemSoundDoc().DocTag
            };
        }
    }
}
