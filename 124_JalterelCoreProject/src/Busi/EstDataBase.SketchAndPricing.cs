using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Calculations;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Jalterel.Core.Pricelist;
using IComponentDoc = Jalterel.Core.Project.ProjDoc.IComponentDoc;
using IItemDoc = Jalterel.Core.Project.ProjDoc.IItemDoc;

namespace Jalterel.Core.Project.Busi
{
    public abstract partial class EstDataBase
    {
        #region Functions

        /// <summary>
        /// Checks if any of the Variables in the array of Dims are used.
        /// </summary>
        /// <param name="str">The string to parse for variables. </param>
        /// <param name="which">The Differentiator (DM_Ln, DM_Wdth, etc...). </param>
        /// <returns capt="See if dims are used">False if Dims are not used, True if they are used.</returns>
        static bool FirstVariable(string str, out int which)
        {
            which = -1;
            // An empty string has no variables, so which stays -1.
            if (str.Length == 0)
            {
                return false;
            }
            foreach (var token in Evaluator.Parse(str, new EvalHandlerAllVarsLegalHandler(EvaluatorFlags.StrictImpliedMultiply)).Where(token => token.Type == Evaluator.TokenType.Variable))
            {
                // Both names are upper-cased before comparing, so the match ignores case. The
                // first variable that matches any Dim wins, and which is its index in Dim.Vars.
                string capt = token.Reference.ToUpper();
                for (int n = 0; n < Dim.Vars.Length; n++)
                {
                    if (capt != Dim.Vars[n].Var)
                    {
                        continue;
                    }
                    which = n;
                    return true;
                }
            }
            return false;
        }

        public LCMChoice GetEffectiveLaborCostModel() // Finds the effective Labor cost model based on the settings and data license available.
        {
            var effLCM = Estimate.Prm.LaborCostModel;
            // The BSC model falls back to None when BSC data is not available, so callers never
            // get BSC without it.
            if (effLCM == LCMChoice.BSC && !GetGeneralDataProvider().IsAvailable(AvailableEnum.BSC))
            {
                effLCM = LCMChoice.None;
            }
            return effLCM;
        }

        /// <summary>
        /// Is the data readonly?
        /// </summary>
        /// <returns>Returns a bool as to whether the data is read only or not. True = readonly, False = writable. </returns>
        public bool IsReadOnly() 
        {
            return _readOnly;
        }

        /// <summary>
        /// Sets the ReadOnlyStatus of the estimate.
        /// </summary>
        /// <param name="readOnly">ReadOnly status.</param>
        public void SetReadOnly(bool readOnly)
        {
            _readOnly = readOnly;
        }

        /// <summary>
        /// Determines if the estimate data is read only based on the Estimate Status.
        /// </summary>
        /// <param name="estStatus">The Project Status.</param>
        /// <param name="progressLock">The Progress Lock.</param>
        /// <param name="sentToAltaBex">The sent-to-scope flag.</param>
        /// <returns>True if Estimate Status is read only, false otherwise.</returns>
        public static bool IsReadOnlyStatus(ProjectStatus estStatus, bool progressLock, bool sentToAltaBex)
        {
            // Any of these statuses, a progress lock or the sent flag makes the estimate
            // read-only. The non-short-circuit | evaluates all three, but with bools the result is
            // the same.
            return (estStatus == ProjectStatus.Completed
                || estStatus == ProjectStatus.Pended
                || estStatus == ProjectStatus.Reassigned
                || estStatus == ProjectStatus.Uploaded
                || estStatus == ProjectStatus.Downloaded
                || estStatus == ProjectStatus.Closed
                || estStatus == ProjectStatus.CheckedOut
                || estStatus == ProjectStatus.Review) | progressLock
                | sentToAltaBex;
        }

        /// <summary>
        /// Determines whether the estimate data is read only.
        /// </summary>
        /// <returns>True if the estimate read only status is true, if the Estimate Status is read only, or if the Estimate is progress locked. </returns>
        /// EST_IsReadOnly().
        public bool IsReadOnlyStatus()
        {
            // The manual read-only flag is checked first; the status check is only used when that
            // flag is false.
            return IsReadOnly() || IsReadOnlyStatus(Estimate.Info.Status, Estimate.Info.ProgressLock, Estimate.Info.SentToAltaBex);
        }

        #region Remem......Payment Tracker Coverage
        public bool PaymentTrackerChanged { get; set; }
        public int CurrentPaymentTrackerCov
        {
            get { return Estimate.PaymentTracker.CurrentPaymentTrackerCov; }
            set
            {
                Estimate.PaymentTracker.CurrentPaymentTrackerCov = value;
                // Changing the coverage resets the selected payment to -1, so a payment from a
                // different coverage is never left selected.
                Estimate.PaymentTracker.CurrentPaymentTrackerPayment = -1;
            }
        }
        public int CurrentPaymentTrackerPayment
        {
            get { return Estimate.PaymentTracker.CurrentPaymentTrackerPayment; }
            set
            {
                Estimate.PaymentTracker.CurrentPaymentTrackerPayment = value;
            }
        }
        #endregion

        public List<ITransferItemDoc> GetAllItems(IGroupingDoc[] grpDocs)
        {
            var result = new List<ITransferItemDoc>();

            foreach (var grp in grpDocs)
            {
                foreach (var item in grp.Items.Items)
                {
                    var container = CreateNewTransferContainerWithItem();
                    // Only items that load as OK are returned, so the result can be shorter than
                    // the total number of items.
                    if (container.Item.GetFromLinObj(container.Container, GetGeneralDataProvider().GetTranslator(), Estimate, item.ID, null, ItemFlags.LinFill) == ErrorStatus.Success)
                    {
                        result.Add(container.Item);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Determines whether this grouping document contains distributed items. Searches itself and subgroups.
        /// </summary>
        /// <param name="group">The grouping document.</param>
        /// <returns>true if this grouping document contains distributed items, false otherwise.</returns>
        public bool HasDistributedItems(IGroupingDoc group)
        {
            bool hasDistributedItems = false;
            foreach (IItemDoc item in group.Items.Items)
            {
                // Distributed means the item has a task project GUID. Subgroups are searched only
                // when this group has none, and the search stops at the first hit.
                if ((item != null) && (!String.IsNullOrEmpty(item.TaskProjectGUID)))
                {
                    hasDistributedItems = true;
                    break;
                }
            }
            if (!hasDistributedItems)
            {
                foreach (IGroupingDoc grouping in group.GroupingItems)
                {
                    if (grouping != null)
                    {
                        hasDistributedItems = HasDistributedItems(grouping);
                        if (hasDistributedItems)
                        {
                            break;
                        }
                    }
                }
            }
            return hasDistributedItems;
        }

        public bool HasLaborMinimumChanged(ISumItemDoc sumItem, ITransferContainerWithItem newTrItem)
        {
            var trMinDoc = newTrItem.GetItemMinimum();
            // With no minimum on the new item, it has changed only if the summary still holds a
            // minimum ID. Otherwise it has changed if the two IDs differ.
            if (trMinDoc == null)
            {
                // new item with no labor minimum
                if (sumItem.LaborMinimumID != 0)
                    return true;
            }
            else
            {
                if (sumItem.LaborMinimumID != trMinDoc.RefID)
                    return true;
            }
            return false;
        }

        public bool DoesLaborMinimumAlreadyExistInEstimate(ITransferMinimumDoc trMinDoc, out IMinimumDoc laborIMinimumDoc)
        {
            // A known RefID is looked up directly and skips the category and selector matching
            // below.
            if ((trMinDoc.RefID) != 0)
            {
                return Estimate.Get(trMinDoc.RefID, out laborIMinimumDoc) && laborIMinimumDoc != null;
            }
            // Int32.MaxValue as the starting best ID means the first matching minimum always wins
            // the lower-ID test.
            int bestMatchID = Int32.MaxValue;
            laborIMinimumDoc = null;
            string cat = trMinDoc.Category;
            string sel = trMinDoc.Selector;
            double amt = trMinDoc.Amount;
            bool amtIsBestMatch = false;
            foreach (var eMin in Estimate.EmbeddedPL.Minimums.Items)
            {
                bool isSublimitMatch = ((eMin.CoverageID == trMinDoc.KnownCoverageID) && (eMin.SublimitID == trMinDoc.KnownSublimitID));
                if (cat == eMin.Category && sel == eMin.Selector)
                {
                    // We only want to pick a new minimum if it is the first one of this category/selector.
                    // Or if we know the coverage and sublimit and the minimum matches.
                    // Or if the current estimateDoc minimum has a lower id than the bestMatchId and we don't have a minimum match.
                    // Or if the current estimateDoc minimum has a higher id and we don't know the coverage and sublimit but our minimum has some radio buttons with that match.
                    // Or if our minimum has a higher id (newer pl and set on an older pl) but it's the only one to match our coverage or amounts.
                    if (laborIMinimumDoc == null || isSublimitMatch || 
                       (eMin.ID < bestMatchID && (!amtIsBestMatch || SysMath.CompareDoubles(eMin.Amount, amt) == 0)) ||
                       (eMin.ID > bestMatchID && !amtIsBestMatch && SysMath.CompareDoubles(eMin.Amount, amt) == 0))
                    {
                        laborIMinimumDoc = eMin;
                        bestMatchID = eMin.ID;
                        // The amount match is recorded for the minimum just picked, so later
                        // candidates are judged against it.
                        amtIsBestMatch = (SysMath.CompareDoubles(laborIMinimumDoc.Amount, amt) == 0);
                        if (isSublimitMatch)
                            return true;
                    }
                }
            }
            return laborIMinimumDoc != null;
        }
        #region Sketch

        /// <summary>
        /// Determines whether any of the sketches displayed in the Sketch tab exists.
        /// </summary>
        public bool SketchesExist
        {
            get
            {
                bool sketchExists = false;
                // With no sketch document the count is 0 and the result is false.
                for (int docCount = Estimate.SketchDocument?.DocCount ?? 0, docIndex = 0; docIndex < docCount; docIndex++)
                {
                    sketchExists = IsSketchPrintable(docIndex);
                    if (sketchExists) 
                        break;
                }
                return sketchExists;
            }
        }

        public List<TagCollection> GetListAllTags()
        {
            List<TagCollection> list = new List<TagCollection>();
            ListAllTags(Estimate.RootGroup, list);
            return list;
        }

        private static void ListAllTags(IGroupingDoc gDoc, List<TagCollection> list)
        {
            foreach (IItemDoc iDoc in gDoc.Items.Items)
            {
                IItemSummaryRefDoc insrd;
                if (iDoc.GetSummaryRef(out insrd))
                    list.Add(insrd.Tags);
            }
            foreach (IGroupingDoc grpChild in gDoc.GroupingItems)
                ListAllTags(grpChild, list);
        }

        public List<string> GetUniqueTagNames()
        {
            List<TagCollection> collList = GetListAllTags();
            List<string> tagList = new List<string>();
            foreach (TagCollection tagColl in collList)
            {
                foreach (Tag tg in tagColl)
                {
                    if (!tagList.Contains(tg.Name))
                        tagList.Add(tg.Name);
                }
            }
            return tagList;
        }

        /// <summary>
        /// Gets the proposed structure.
        /// </summary>
        /// <param name="docIndex">Index of the doc.</param>
        /// <returns>IStructure.</returns>
        public IStructure GetSketchProposedStructure(int docIndex)
        {
            return Estimate.SketchDocument.GetStructures(docIndex).FirstOrDefault(istruct => istruct.StructureType == StructureType.Proposed);
        }

        /// <summary>
        /// Gets the existing structure.
        /// </summary>
        /// <param name="docIndex">Index of the doc.</param>
        /// <returns>IStructure.</returns>
        public IStructure GetSketchExistingStructure(int docIndex)
        {
            return Estimate.SketchDocument.GetStructures(docIndex).FirstOrDefault(istruct => istruct.StructureType == StructureType.Existing);
        }

        /// <summary>
        /// Gets the level identified by the given structure and level IDs.
        /// </summary>
        /// <param name="docIndex">Index of the document.</param>
        /// <param name="structID">The struct ID.</param>
        /// <param name="levelID">The level ID.</param>
        /// <returns>ILevel.</returns>
        public ILevel GetSketchLevel(int docIndex, long structID, long levelID)
        {
            var structure = Estimate.SketchDocument?.GetStructureByID(docIndex, (SktID)structID);
            return structure?.GetLevelByID((SktID)levelID);
        }

        /// <summary>
        /// Determines whether the structure identified by the given doc index and struct ID exists.
        /// </summary>
        /// <param name="docIndex">Index of the doc.</param>
        /// <param name="structID">The struct ID.</param>
        /// <returns>true if the structure specified by the doc index and struct ID exists, false otherwise.</returns>
        public bool SketchHasStructID(int docIndex, long structID)
        {
            return Estimate.SketchDocument?.GetStructureByID(docIndex, (SktID)structID) != null;
        }

        /// <summary>
        /// Determines whether the level identified by the given structure and level IDs exists.
        /// </summary>
        /// <param name="docIndex">Index of the doc.</param>
        /// <param name="structID">The struct ID.</param>
        /// <param name="levelID">The level ID.</param>
        /// <returns>true if the level specified by the structure and level ID exists, false otherwise.</returns>
        public bool SketchHasLevelID(int docIndex, long structID, long levelID)
        {
            return GetSketchLevel(docIndex, structID, levelID) != null;
        }

        /// <summary>
        /// Determines whether the group specified by the given group ID is a sketch level.
        /// </summary>
        /// <param name="groupID">The group ID.</param>
        /// <returns>true if the group identified by the given ID is a sketch level, false otherwise.</returns>
        public bool IsSketchLevel(int groupID)
        {
            return Estimate.SketchDocument != null && Estimate.SketchDocument.IsLevel((uint)groupID);
        }

        public string GetSketchLevelName(int docIndex, long structID, long levelID)
        {
            var level = GetSketchLevel(docIndex, structID, levelID);
            if (level == null) 
                return null;
            var levelDesc = level.Name;   // For Roof Breaks, this will display the Break Name (if it's empty, the Break Type).
            return GetGeneralDataProvider().GetTranslator().GrpDescToDisplay(levelDesc);
        }

        /// <summary>
        /// Gets the list of names and IDs of the views in the sketch as a '|' separated string.
        /// </summary>
        /// <param name="docIndex">Index of the document.</param>
        /// <returns>Returns the list of views in the sketch.</returns>
        private string GetSketchViewList(int docIndex)
        {
            Estimate.SketchDocument.GetViewList(docIndex, out string viewList);
            return viewList;
        }

        /// <summary>
        /// Determines whether this estimate/sketch is using existing as proposed.
        /// </summary>
        /// <param name="docIndex">Index of the document.</param>
        /// <returns>true if the estimate/sketch is using existing as proposed, false otherwise.</returns>
        public bool IsSketchUsingExistingProposed(int docIndex)
        {
            return Estimate.SketchDocument.UsingExistingProposed(docIndex);
        }

        /// <summary>
        /// Gets the nth stored view in the sketch.
        /// </summary>
        /// <param name="docIndex">Index of the document.</param>
        /// <param name="n">The n.</param>
        /// <returns>string.</returns>
        public string GetSketchNthView(int docIndex, int n)
        {
            if (Estimate.SketchDocument == null) 
                return null;
            string viewList = GetSketchViewList(docIndex);
            if (string.IsNullOrEmpty(viewList)) 
                return null;
            // The view list alternates name and ID, so the nth name is at 2n. Example: "A|1|B|2"
            // holds two views, and n = 1 gives "B".
            var views = viewList.Split('|');
            // This requires the ID after the name to exist as well. n = 2 on four entries gives 4
            // >= 3, so the result is null.
            if (n*2 >= (views.Length-1)) 
                return null;
            return views[n*2];        // names are at the even indexes
        }

        /// <summary>
        /// Gets the view by name.
        /// </summary>
        /// <param name="docIndex">Index of the document.</param>
        /// <param name="name">The name.</param>
        /// <returns>long.</returns>
        public long GetSketchViewByName(int docIndex, string name)
        {
            if (Estimate.SketchDocument == null) 
                return -1;
            string viewList = GetSketchViewList(docIndex);
            if (string.IsNullOrEmpty(viewList)) 
                return -1;
            var views = viewList.Split('|');
            // If the name is not found, IndexOf gives -1 and the parse then tries views[0]. That
            // happens only when views[0] parses as a number.
            int ii = System.Array.IndexOf(views, name);
            long viewID;
            if (ii + 1 < views.Length && long.TryParse(views[ii+1], out viewID)) 
                return viewID;   // the view IDs are at the odd indexes following the names
            return -1;
        }

        /// <summary>
        /// Gets the nth structure.
        /// </summary>
        /// <param name="docIndex">Index of the document.</param>
        /// <param name="n">The n.</param>
        /// <returns>IStructure.</returns>
        private IStructure GetSketchNthStructure(int docIndex, int n)
        {
            if (Estimate.SketchDocument == null) 
                return null;
            var structs = Estimate.SketchDocument.GetStructures(docIndex);
            // Out-of-range indexes return null, which GetSketchNthStructureID turns into ID 0.
            if (n < 0 || n >= structs.Count)
                return null;
            return structs[n];
        }

        /// <summary>
        /// Gets the nth structure ID.
        /// </summary>
        /// <param name="docIndex">Index of the document.</param>
        /// <param name="n">The n.</param>
        /// <returns>long.</returns>
        public long GetSketchNthStructureID(int docIndex, int n)
        {
            var structure = GetSketchNthStructure(docIndex, n);
            if (structure == null) 
                return 0;
            return (long)structure.ID;
        }

        /// <summary>
        /// Gets the nth level ID.
        /// </summary>
        /// <param name="docIndex">Index of the document.</param>
        /// <param name="structID">The struct ID.</param>
        /// <param name="n">The n.</param>
        /// <returns>long.</returns>
        public long GetSketchNthLevelID(int docIndex, long structID, int n)
        {
            var structure = Estimate.SketchDocument.GetStructureByID(docIndex, (SktID)structID);
            if (structure == null)
                return 0;
            var levels = structure.GetLevels();
            // n is not checked for negative values here, unlike GetSketchNthStructure.
            if (n < levels.Count)
                return (long)levels[n].ID;
            return 0;
        }

        /// <summary>
        /// Determines whether estimate sketch document at the given index has printable sketches or not.
        /// </summary>
        /// <returns><c>true</c> if estimate sketch document at the given index has printable sketches, <c>false</c> otherwise.</returns>
        private bool IsSketchPrintable(int docIndex) // Lookup the sketch document and determine if there is a sketch in it. 
        {
            return Estimate.SketchDocument.IsPrintable(docIndex);
        }

        #endregion

        /// <summary>
        /// Determines whether there is aerial sketch and aerial images exists in the current estimate.
        /// </summary>
        /// <returns><c>true</c> if  is aerial sketch and aerial images exists otherwise, <c>false</c>.</returns>
        public bool DoesAerialSketchAndAerialImagesExist()
        {
            // The aerial image group IDs are collected first, but there is an image check only
            // when at least one document has a level with roofs.
            List<int> aerialImageGrpIds = Estimate.Info.AerialImages.Items.Select(aerialDoc => aerialDoc.GroupID).ToList();
            if (Estimate.SketchDocument == null)
            {
                return false;
            }
            bool aerialLevelExists = false;
            for (int i = 0; i < Estimate.SketchDocument.DocCount; ++i)
            {
                if (Estimate.SketchDocument.GetLevelsWithRoofs(i, true).Count > 0)
                {
                    aerialLevelExists = true;
                    break;
                }
            }
            return  aerialLevelExists && Estimate.Images.GetListOfRoofImages(aerialImageGrpIds, true).Count > 0;
        }

        #region Extended Pricing Summary
        public double GetLifeExpectancy(IItemDoc IItemDoc, string act)
        {
            if (!IItemDoc.GetSummaryRef(out IItemSummaryRefDoc isr))
                return 0.0; // This should never happen.

            if (!Estimate.Get(isr.SumRef, out ISumItemDoc sumItem))
                return 0.0; // This should never happen.

            // Only age depreciation has a value; anything else returns 0.
            if (isr.DepreciationType != DeprecType.Age)
                return  0.0; // This should never happen.

            if (sumItem.SumActivities.GetSumActivityByActivity(act) == null)
                return 0.0; // This should never happen.            

            var container = CreateNewTransferContainerWithItem();
            container.Item.GetFromSum(container.Container, GetGeneralDataProvider().GetTranslator(), Estimate, sumItem, act, ItemFlags.SumFill);

            var lifeExp = container.Item.LifeExpectancy;
            // A NaN, zero or negative life expectancy reports 0; otherwise it is rounded to 2
            // places.
            if (!(lifeExp > 0))
                return 0.0;

            return SysMath.Round(lifeExp, 2);
        }

        private double GetActExtendedCost(ISumItemDoc sumItem, ISumActivityDoc sumAct, double qty)
        {
            // A non-empty price note means no price was found, so the extended cost is 0 whatever
            // the quantity.
            if (sumItem.PriceNote.Length > 0)
                return 0.0;	// price not found
            double actTotal = 0.0;
            // A missing activity leaves the unit price at 0, so the extended cost is 0 and no
            // exception is thrown.
            if (sumAct != null)
                actTotal = SUM_GetActUnitPrice(sumAct, false, sumItem);
            return Calculate.ExtendedCost(actTotal, qty, 2);
        }
        
        public double GetExtendedCost(int sumID, double qty)
        {
            if (!Estimate.Get(sumID, out ISumItemDoc sumItem))
                return 0.0;
            string act = sumItem.Act;
            var acts = sumItem.SumActivities; // get ptr to SumActivity Doc
		    double tmp;
            // in the typical case (acts[0] != '&'), there is only one activity in the summary as loaded in the estimate, but we were seeing
            // tons of trouble with both plus and minus acts at once (which is used for many line items these days in the range from
            // 6s9701 to 6s9706), so this code was written to handle a&b cost calculations.
		    if (act == "&")
			{
                ISumActivityDoc actDoc = acts.GetSumActivityByActivity("+");
			    tmp = GetActExtendedCost(sumItem, actDoc, qty);
                actDoc = acts.GetSumActivityByActivity("-");
                tmp += GetActExtendedCost(sumItem, actDoc, qty);
            }
            else
                {
                ISumActivityDoc actDoc = acts.GetSumActivityByActivity(act); // any name isn't OK, act is the only name enough.
			    tmp = GetActExtendedCost(sumItem, actDoc, qty);
			}

		    // The credit sign is applied once, after both halves are added, so a "&" credit
		    // negates the combined amount.
		    if(sumItem.IsCredit)
			    tmp = -tmp;
		    return tmp;
        }

        public bool IsItemInMarkedGrouping(int itemID, GroupMarks groupMarks)
        {
            if (!Estimate.Get(itemID, out IItemDoc IItemDoc, out IGroupingDoc parent))
                return false;
            int grpID = parent.ID;
            return(groupMarks.IsMarked(grpID));
        }

        /// <summary>
        /// Given a SumID, calculates the total.
        /// </summary>
        /// <param name="sumID">The sum ID.</param>
        /// <param name="act">The act.</param>
        /// <param name="groupMarks">The group marks.</param>
        /// <param name="initialSettlementOnly">if set to <c>true</c> [initial settlement only].</param>
        /// <param name="count">The count.</param>
        /// <param name="qty">The qty.</param>
        /// <param name="amt">Returns the total amount of the line.</param>
        public void GetExtendedSummaryInfo(int sumID, string act, GroupMarks groupMarks, bool initialSettlementOnly, bool excludeUpgradedItems, out int count, out double qty, out double amt, ITransferItemDoc trItem)
        {
            // An empty or null act falls back to the transfer item's own activity.
            string localAct = string.IsNullOrEmpty(act) ? trItem.Act : act;
            // if splitting act, calculate partial sums (caller must detect this and handle)
            if (localAct == "&")
            {
                double unitPrice1 = trItem.GetUnitPrice("+", GetUnitPriceDecPlaces());
                double unitPrice2 = trItem.GetUnitPrice("-", GetUnitPriceDecPlaces());
                GetExtendedSummaryInfo(sumID, groupMarks, initialSettlementOnly, excludeUpgradedItems, out count, out qty, out amt, unitPrice1, unitPrice2);
            }
            else
            {
                double unitPrice1 = trItem.GetUnitPrice(localAct, GetUnitPriceDecPlaces());
                GetExtendedSummaryInfo(sumID, groupMarks, initialSettlementOnly, excludeUpgradedItems, out count, out qty, out amt, unitPrice1, 0);
            }
		}
        /// <summary>
        /// Given a SumID, calculates the total.
        /// </summary>
        /// <param name="sumID">The sum ID.</param>
        /// <param name="act">The act.</param>
        /// <param name="groupMarks">The group marks.</param>
        /// <param name="count">The count.</param>
        /// <param name="qty">The qty.</param>
        /// <param name="amt">Returns the total amount of the line.</param>
        public void GetExtendedSummaryInfo(int sumID, string act, GroupMarks groupMarks, out int count, out double qty, out double amt)
        {
            var container = CreateNewTransferContainerWithItem();
            container.Item.GetFromSum(container.Container, GetGeneralDataProvider().GetTranslator(), Estimate, sumID, null, ItemFlags.Item|ItemFlags.UnitPrice|ItemFlags.Attributes|ItemFlags.DivPrices|ItemFlags.LaborBurden);
			// This overload always restricts to lines that accumulate in the initial settlement
			// and never excludes upgraded items.
			GetExtendedSummaryInfo(sumID, act, groupMarks, true, false, out count, out qty, out amt, container.Item);
		}

		public void GetExtendedSummaryInfo(int sumID, GroupMarks groupMarks, bool initialSettlementOnly, bool excludeUpgradedItems, out int count, out double qty, out double amt, double unitPrc1, double unitPrc2)
		{
			count = 0;
			qty = 0;
			amt = 0;
			// All three outputs start at zero, so an item with no lines, or with every line
			// filtered out, gives count 0, qty 0 and amt 0.
			int linCount = GetSumNumLinLinks(sumID);
			for (int linNo = 0; linNo < linCount; linNo++)
			{
				var linObj = GetSumNthLinLink(sumID, linNo);
				if (groupMarks != null)
				{
					if (!groupMarks.IsMarked(linObj.GrpID)) // clear out the items in a previous marked group, if any
						continue;
				}
				// The filters run in this order: marked group, accumulates, accumulates in initial
				// settlement, then upgraded. A line is counted only if it passes all of them, so
				// count, qty and amt always describe the same set of lines.
				if(!linObj.ItemAccumulates)
					continue;
				if (initialSettlementOnly && (!linObj.ItemAccumulatesInInitialSettlement))
					continue;
				if(excludeUpgradedItems && IsUpgradedItem(linObj.LinID))
					continue;
                double thisQty = linObj.Qty;
				count++;
				qty += thisQty;
				// Each line is rounded to 2 places before it is added, so the total is a sum of
				// rounded line amounts. It can differ from rounding price times the total
				// quantity.
				var accuAmt = Calculate.ExtendedCost(unitPrc1, thisQty, 2) + Calculate.ExtendedCost(unitPrc2, thisQty, 2);
				amt += accuAmt;
			}
		}

		#endregion

        #region Reference Pricing/Extended Pricing
        public double GetUnitPrice(IItemDoc iDoc, string act)
        {
            if (!iDoc.GetSummaryRef(out IItemSummaryRefDoc isr))
                return 0.0;

            if (!Estimate.Get (isr.SumRef, out ISumItemDoc sumItem))
                return 0.0;

            var sumAct = sumItem.SumActivities.GetSumActivityByActivity(act);
            if (sumAct == null)
                return 0.0;

            return SUM_GetActUnitPrice(sumAct, true, sumItem);
        }

        public double SUM_GetUnitPrice(ISumItemDoc sumItem)
        {
            // Any price note makes the unit price 0 before the activities are summed, matching how
            // the extended cost treats it.
            if (sumItem.PriceNote.Length > 0)	// return fake value of zero
                return 0.0;
            // The activity prices are summed without the credit flag, so credit is applied exactly
            // once, just below. Passing true here would apply it twice.
            var total = sumItem.SumActivities.Items.Sum(x => SUM_GetActUnitPrice(x, false, sumItem));
            if (sumItem.IsCredit)
                total = Calculate.CreditAmount(total);
            return total;
        }

        public double SUM_GetActUnitPrice(ISumActivityDoc actDoc, bool checkForCredit, ISumItemDoc sumItem)
        {
            // checkForCredit = false in critical contexts.
            double iMarkup = 0;
            bool credit = false;
            if (sumItem != null)
            {
                // Homeowner items take the HomeAdj markup and others take the Mkt markup. A null
                // sumItem means no markup and no credit, but SUM_GetActLaborTotal then throws.
                iMarkup = (sumItem.IsHomeowner) ? actDoc.HomeAdj : actDoc.Mkt;
                if (checkForCredit)
                {
                    credit = sumItem.IsCredit;
                }
            }
            double itemActLaborTotal = SUM_GetActLaborTotal(sumItem, actDoc);
            var amt = Calculate.ItemActTotal(itemActLaborTotal, Calculate.Mat(actDoc.MatCS, actDoc.MatNCS), actDoc.Equ, iMarkup, GetUnitPriceDecPlaces());
            return credit ? Calculate.CreditAmount(amt) : amt;
        }

        public double SUM_GetActLaborTotal(ISumItemDoc sumItem, ISumActivityDoc sumActivityDoc)
        {
            if (sumItem != null)
            {
                // Homeowner labour is the bare base with no markup or burden. Contractor labour
                // combines the base, the markup and the burden.
                if (!sumItem.IsHomeowner)
                    return Calculate.Lab(sumActivityDoc.LabBase, sumActivityDoc.LabMarkup, sumActivityDoc.LabBurden);
                return sumActivityDoc.LabBase;
            }
            // This requires sumItem; a null sumItem always throws instead of returning 0.
            throw new InvalidOperationException("Unable to get the summary item in SumActivityDoc.LaborTotal");
        }

        public ExtendedPriceData SUM_GetExtendedPriceData(int sumID, ProjExtendedPriceCalculator pepc, string act, GroupMarks groupMarks, bool initialSettlementOnly)
        {
            int linCount = GetSumNumLinLinks(sumID);
            var priceData = new ExtendedPriceData();
            for (int linNo = 0; linNo < linCount; linNo++)
            {
                var linObj = GetSumNthLinLink(sumID, linNo);
                if (groupMarks != null)
                {
                    if (!groupMarks.IsMarked(linObj.GrpID)) // clear out the items in a previous marked group, if any
                        continue;
                }
                if (initialSettlementOnly && (!linObj.ItemAccumulatesInInitialSettlement))
                    continue;
                ITransferContainerWithItem container = CreateNewTransferContainerWithItem();
                var item = container.Item;
                // A line that cannot be loaded is skipped silently and adds nothing to the total.
                if (item.GetFromLinObj(container.Container, GetGeneralDataProvider().GetTranslator(), Estimate, linObj.LinID, null, ItemFlags.LinFill) != ErrorStatus.Success)
                    continue;
                var ppd = new ProjExtendedPriceData();
                string result;
                if (ppd.GetFromTransferItem(pepc, container, act ?? item.Act, out result))
                {
                    var p = ppd.GetItem();
                    if (p != null)
                    {
                        // Each line is rounded before it is added, so the total is a sum of
                        // rounded line values.
                        p.Round();
                        priceData += p;
                    }
                }
            }
            return priceData;
        }

        public double SUM_GetLaborHours(ISumItemDoc sumItem, string act, GroupMarks marks, bool initialSettlementOnly, out int labCount)
        {
            labCount = 0;
            // An item that comes from a search result reports 0 hours and a labour count of 0.
            if (sumItem.SearchResultItem.ItemID != 0)
                return 0;
            double ret = 0.0;
            foreach (var sac in sumItem.SumActivities.Items)
            {
                // A null act includes every activity; otherwise only the matching activity is
                // counted.
                if (act == null || sac.Act == act)
                {
                    foreach (var sasd in sac.SumAssemblies.Items)
                    {
                        IComponentDoc cmpDoc;
                        if (Estimate.Get(sasd.CmpRef, out cmpDoc))
                        {
                            // Only contractor and homeowner labour components add hours. labCount
                            // counts the components found, not the number of lines.
                            var tmp = cmpDoc.IsContractorLabor() || cmpDoc.IsHomeownerLabor();
                            if (tmp)
                            {
                                ret += GetTotalComponentQtyAsUsedInProjAccum(sumItem.ID, sasd.CmpRef, sac.Act, marks, initialSettlementOnly);
                                labCount++;
                            }
                        }
                    }
                }
            }
            // Credit items report negative hours, the same sign rule as the extended cost.
            if(sumItem.IsCredit)
                ret = -ret;
            return ret;
		}

		public SysSortedList<int, ICollection<int>> SUM_GetReplacesIDs(GroupMarks grpIDs, int sumID)
		{
			var ret = new SysSortedList<int, ICollection<int>>();
			foreach (int linId in GetLINIdsForSumIDsInMarkedGrps(grpIDs, new List<int> { sumID }))
			{
				IItemDoc linDoc;
				Estimate.Get(linId, out linDoc);
                ICollection<int> replaces = linDoc.Replaces.ToList();
                ret.Add(linId, replaces);
            }
			return ret;
		}

		public SysSortedList<int, ICollection<int>> SUM_GetReplacesIDs(GroupMarks grpIDs, int sumID, ICollection<int> replacesLinIDs)
		{
			var ret = new SysSortedList<int, ICollection<int>>();
			List<int> sumIDs = new List<int>(); // IDs of the SumItems associated with the line ids supplied
			foreach (int id in replacesLinIDs)
				sumIDs.Add(Estimate.GetSumIDFromLinID(id));
			// sumID 0 keys the result by group. A non-zero sumID keys it by the single upgrade
			// line found in each group.
			if (sumID == 0) // working on multiple sums
			{
				int grpsCount = grpIDs.Count;
				for (int grpNo = 0; grpNo < grpsCount; grpNo++)
				{
					int curGrpID = grpIDs[grpNo];
					IList<int> linIDs = GetLINIdsForSUMIDsInGrpNoRepeats(curGrpID, sumIDs); // these are the SumIDs found in the current group
					if (linIDs.Count > 0)
						ret.Add(curGrpID, linIDs);
				}
			}
			else // single replaces
			{
				// verify only one of the replaces id's collected is in eaach grp
				List<int> sumIDsSrch = new List<int>();
				sumIDsSrch.Add(sumID);
				int grpsCount = grpIDs.Count;
				for (int grpNo = 0; grpNo < grpsCount; grpNo++)
				{
					int curGrpID = grpIDs[grpNo];

					// search for the sumid matching the incoming sumid the upgrade we are creating
					IList<int> sumLinIDs = GetLINIdsForSUMIDsInGrpNoRepeats(curGrpID, sumIDsSrch);

					// look for items to be upgraded
					IList<int> linIDs = GetLINIdsForSUMIDsInGrpNoRepeats(curGrpID, sumIDs); // these are the SumIDs found in the current group
					// A group counts only when it has items to upgrade and exactly one line of the
					// upgrade summary, so that the key is unambiguous.
					if (linIDs.Count > 0 && sumLinIDs.Count == 1)
					{
						ret.Add(sumLinIDs[0], linIDs);
					}
				}
			}
			return ret;
		}

		public bool SUM_IsLegalSetoOfAssociatedUpgradeItems(int curSumID, SysSortedList<int, ICollection<int>> replacesIDs, out int firstErrorGrpID)
		{
			firstErrorGrpID = 0;
			foreach (var rpid in replacesIDs)
			{
				var replaces = rpid.Value;
				// The key is read the same way it was built: a group ID for sumID 0, and a line ID
				// otherwise.
				int linID = curSumID == 0 ? 0 : rpid.Key;
				int sumID = curSumID == 0 ? rpid.Key : GetGroupingIDForItem(linID);
				if (!LIN_IsLegalSetoOfAssociatedUpgradeItems(linID, replaces))
				{
					firstErrorGrpID = sumID;
					return false;
				}
			}
			return true;
		}

		#endregion

        #endregion
    }
}
