using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
    /// <summary>
    /// Running totals for one room (or a group of rooms): dimensions, activity totals, restored
    /// materials, counts per coverage ID and per-category totals.
    /// </summary>
    public class RoomInfo
    {
        #region AccumValues
        private DimVars _dimVars = new DimVars();
        private ActivityBreakdown _roomTotals = new ActivityBreakdown();
        private RestoredMaterialList _restoredMaterials = new RestoredMaterialList();
        #endregion

        #region Category Infos
        public Dictionary<string, CategoryInfo> CategoryInfos { get; private set; } = new Dictionary<string, CategoryInfo>();
        #endregion

        #region AccumNonValues

        //BE CAREFUL when pushing some of these up to parent as some of them
        //might be pushed more than once (can only be pushed up once)

        public double ReportedCostPerUnit { get; private set; }
        public double ReportedCostExtendedAmount { get; private set; }
        public double ReportedCostExtendedAmountDiff { get; private set; }
        public BreakdownByIdIntVal ItemCount { get; private set; }
        public BreakdownByIdIntVal LineItemCount { get; private set; }
        public BreakdownByIdIntVal NoteCount { get; private set; }

        public bool ContainsFactoredCovItems { get; set; }
        //NOTE: If an estimate has any coverages of type-Remove, this will
        //      be the same as "ContainsFactoredCovItems"
        public bool ContainsUnfactoredCovItems { get; set; }
        //Only the low-level pages will have this filled
        //The accumlator needs to know if an unattached note without
        //any coverage should be pushed up or not
        public int UnattachedNoteWithNoCoverageCount { get; private set; }

        public Dictionary<int, List<string>> CoveredActivities { get; set; }

        //the is list is different from the above in that it is used only for determining what line items should
        //be printed when using the Coverage Filters vs. the From, To Coverage Filters
        List<int> _coverageIDsWithFactoredItems = new List<int>();
        public List<int> CoverageIDsWithFactoredItems
        {
            get { return _coverageIDsWithFactoredItems; }
            set { _coverageIDsWithFactoredItems = value; }
        }

        //the is list is different from the above in that it is used only for determining what line items should
        //be printed when using the Coverage Filters vs. the From, To Coverage Filters
        List<int> _coverageIDsWithUnfactoredItems = new List<int>();
        public List<int> CoverageIDsWithUnfactoredItems
        {
            get { return _coverageIDsWithUnfactoredItems; }
            set { _coverageIDsWithUnfactoredItems = value; }
        }
        #endregion

        public RoomInfo()
        {
            InstantiateBreakdownByIDItems();

            CoveredActivities = new Dictionary<int, List<string>>();
        }

        /// <summary>
        /// Goes straight to Assign, so a null peer leaves the counts, CoveredActivities and
        /// CategoryInfos unset or empty rather than newly created.
        /// </summary>
        public RoomInfo(RoomInfo peer)
        {
            Assign(peer);
        }

        #region Properties
        public DimVars DimVars
        {
            get { return _dimVars; }
        }

        public ActivityBreakdown RoomTotals
        {
            get { return _roomTotals; }
        }

        public RestoredMaterialList RestoredMaterials
        {
            get { return _restoredMaterials; }
        }
        #endregion

        public void IncreaseItemCount(int covId)
        {
            ItemCount.Add(covId, 1);
        }

        public void IncreaseNoteCount(int covId)
        {
            NoteCount.Add(covId, 1);
        }

        public void IncreaseUnattachedNoteWithNoCoverageCount()
        {
            ++UnattachedNoteWithNoCoverageCount;
        }

        #region Private Methods
        private void InstantiateBreakdownByIDItems()
        {
            ItemCount = new BreakdownByIdIntVal();
            LineItemCount = new BreakdownByIdIntVal();
            NoteCount = new BreakdownByIdIntVal();
        }
        #endregion

        /// <summary>
        /// Dimension, total and material collections and the count breakdowns are copied, but the
        /// covered activities and coverage ID lists are shared by reference with the peer, so later
        /// changes to those show up in both.
        /// </summary>
        public void Assign(RoomInfo peer)
        {
            if (peer == null)
                return;

            _dimVars = new DimVars(peer._dimVars);
            _roomTotals = new ActivityBreakdown(peer._roomTotals);
            _restoredMaterials = new RestoredMaterialList(peer._restoredMaterials);

            ReportedCostPerUnit = peer.ReportedCostPerUnit;
            ReportedCostExtendedAmount = peer.ReportedCostExtendedAmount;
            ReportedCostExtendedAmountDiff = peer.ReportedCostExtendedAmountDiff;

            ItemCount = new BreakdownByIdIntVal(peer.ItemCount);
            LineItemCount = new BreakdownByIdIntVal(peer.LineItemCount);
            NoteCount = new BreakdownByIdIntVal(peer.NoteCount);

            UnattachedNoteWithNoCoverageCount = peer.UnattachedNoteWithNoCoverageCount;

            ContainsFactoredCovItems = peer.ContainsFactoredCovItems;
            ContainsUnfactoredCovItems = peer.ContainsUnfactoredCovItems;

            CoveredActivities = peer.CoveredActivities;

            CoverageIDsWithFactoredItems = peer.CoverageIDsWithFactoredItems;
            CoverageIDsWithUnfactoredItems = peer.CoverageIDsWithUnfactoredItems;

            // Only the dictionary is copied; the CategoryInfo objects inside it are the peer's own
            // instances, so Add on them changes the peer too.
            CategoryInfos = new Dictionary<string, CategoryInfo>(peer.CategoryInfos);
        }

        //Note: covID = 0 if we're dealing with a sketch Item
        public void Add(ActivityBreakdown actBD, IRestoredMaterialsDoc materialsDoc, double reportedCostPerUnit,
                        double reportedCostExtAmt, double reportedCostExtAmtDiff, int covId, string catCode, bool isLaborMinimum)
        {
            _roomTotals.Add(actBD);
            ItemCount.Add(covId, 1);
            LineItemCount.Add(covId, 1);
            _restoredMaterials.Add(materialsDoc);

            ReportedCostPerUnit += reportedCostPerUnit;
            ReportedCostExtendedAmount += reportedCostExtAmt;
            ReportedCostExtendedAmountDiff += reportedCostExtAmtDiff;

            // The breakdown is copied before it is stored, so later changes to actBD do not reach
            // the category totals.
            AddCategoryInfo(catCode, actBD, isLaborMinimum, covId);
        }

        /// <summary>
        /// Merges a child into this total; each child must be added only once or its counts and
        /// amounts are doubled.
        /// </summary>
        public void Add(RoomInfo peer)
        {
            if (peer == null)
                return;

            _dimVars.Add(peer._dimVars);
            _roomTotals.Add(peer._roomTotals);
            _restoredMaterials.Add(peer._restoredMaterials);

            ReportedCostPerUnit += peer.ReportedCostPerUnit;
            ReportedCostExtendedAmount += peer.ReportedCostExtendedAmount;
            ReportedCostExtendedAmountDiff += peer.ReportedCostExtendedAmountDiff;

            ItemCount.Add(peer.ItemCount);
            LineItemCount.Add(peer.LineItemCount);
            // The notes use operator + and assign back, unlike the Add calls on the two lines
            // above.
            NoteCount += peer.NoteCount;

            UnattachedNoteWithNoCoverageCount += peer.UnattachedNoteWithNoCoverageCount;

            // The flags combine by OR, so once set they stay set for this total.
            ContainsFactoredCovItems = ContainsFactoredCovItems || peer.ContainsFactoredCovItems;
            ContainsUnfactoredCovItems = ContainsUnfactoredCovItems || peer.ContainsUnfactoredCovItems;

            AddCategoryInfos(peer.CategoryInfos);
        }

        #region Private
        /// <summary>
        /// Category infos missing here are copied in rather than stored by reference, so later
        /// merges do not change the child's entries.
        /// </summary>
        private void AddCategoryInfos(Dictionary<string, CategoryInfo> categoryInfos)
        {
            if (categoryInfos == null)
                return;

            foreach (CategoryInfo addCatInfo in categoryInfos.Values)
            {
                CategoryInfo itmCatInfo;
                if (CategoryInfos.TryGetValue(addCatInfo.CatCode, out itmCatInfo))
                    itmCatInfo.Add(addCatInfo);
                else
                    CategoryInfos.Add(addCatInfo.CatCode, new CategoryInfo(addCatInfo));
            }
        }

        //covID = 0 if we're dealing with a sketch Item
        private void AddCategoryInfo(string catCode, ActivityBreakdown actBd, bool isLaborMinimum, int covId)
        {
            CategoryInfo itemCatInfo;
            if (CategoryInfos.TryGetValue(catCode, out itemCatInfo))
                itemCatInfo.Add(new ActivityBreakdown(actBd), isLaborMinimum, covId);
            else
                CategoryInfos.Add(catCode, new CategoryInfo(catCode, new ActivityBreakdown(actBd), isLaborMinimum, covId));
        }
        #endregion Private
    }
}
