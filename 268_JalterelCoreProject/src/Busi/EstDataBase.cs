/*
 * Holds the estimate-wide logic shared by concrete estimate data classes, which supply the
 * document, price-list, UI and raw line-item insert, modify and delete operations through abstract
 * members. GenerateQuickLookup has to run first: it walks every summary item, grouping and line
 * item to fill QuickLookup with summary, component and line links, running quantity and amount
 * totals, scenarios, salvage and labor minimums. Most later queries read those links rather than
 * the document. Line-item deletion and availability changes update the document and then apply
 * matching plus or minus deltas to the same QuickLookup totals. They also cascade to summaries,
 * components, support events and categories that lose their last reference. The remaining methods
 * cover coverage and policy-limit sharing, room and sketch variables, component quantities, the
 * choice of BSC component, splitting waste factors out of calculations, and read-only status.
 */
using NodaTime;
using Sketch;
using Sketch.Enumerations;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.ABUserSetDoc;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Calculations;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.Extensions;
using Jalterel.Core.Project.Extensions.ClaimDoc;
using Jalterel.Core.Project.Extensions.ABSymbolTree3Doc;
using Jalterel.Core.Project.Extensions.ABUserSetDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Parser;
using Jalterel.Core.Project.Resequence;
using Jalterel.Core.ResourceStrings.Data;
namespace Jalterel.Core.Project.Busi
{
/// <summary>
/// Almost every method reads the QuickLookup property, which is null until it is assigned (normally
/// by GenerateQuickLookup). That call therefore has to follow loading the estimate and come before
/// any total, link or accumulation query.
/// </summary>
public abstract class EstDataBase {

    /// <summary>
    /// Created once with the object and handed out unchanged by EstimateAmounts, so callers all
    /// share the same instance.
    /// </summary>
    private CachedEstimateAmounts _estimateAmounts = new CachedEstimateAmounts();

    protected string _gmtOffset = string.Empty;
    protected bool _tzApply = true;
    private GroupMarks _estItemsGroupMarks;
    private bool _readOnly;

    /// <summary>
    /// Invoked by RemoveCategoryIfNotReferenced with the removed code, only after the category has
    /// already left the estimate's category list.
    /// </summary>
    public Action<string> CategoryRemoved;
    /// <summary>
    /// Raised through HandleItemsChanged. LIN_ObjectDel raises it with a count change of -1 when an
    /// item with a summary reference is deleted outside a modification.
    /// </summary>
    private EventHandler<ItemsChangedEventArgs> ItemsChanged;

    /// <summary>
    /// The abstract members supply the document and every operation this class cannot perform
    /// itself: creating transfer containers, price-list and sketch lookups, audit records, UI
    /// refresh notifications, and the raw line-item insert, modify and delete that the bookkeeping
    /// below wraps.
    /// </summary>
    public abstract IEstimateDoc Estimate { get; }
    public abstract Jalterel.Core.Project.Forms.IFormSettingsDoc FormSettings { get; }
    public abstract bool Changed { get; set; }
    public abstract bool PriceListAvailable { get; }
    public abstract bool IsTAM { get; }

    public abstract EstDataBase Clone();

    public abstract IGeneralDataProvider GetGeneralDataProvider();
    public abstract ITransferContainerWithItem CreateNewTransferContainerWithItem();
    public abstract ITransferContainerWithItem CreateNewTransferContainerWithItem(ITransferItemDoc item, ITransferContainerDoc container);
    public abstract ICoveragePrintFilters CreateNewCoveragePrintFiltersDoc();
    public abstract IMinimumDoc GetIMinimumDocFromTransferMinimumDoc(ITransferMinimumDoc trMin);
    public abstract Dictionary<string, MappingItem> GetCorrosionMitigationMapping();
    public abstract MILCatsByGroup GetCategories();
    public abstract bool InitXSSCache(bool convertIfNeeded = true);
    public abstract void CloseXSSCache();
    public abstract void SetAttachment(string filename, byte[] file);
    public abstract string GetXnAddress();
    public abstract void ProjectAuditTrail(AuditType type, string notes, double totalEst, string extra1 = "", string extra2 = "", string extra3 = "");
    public abstract void ProjectAuditTrail(AuditType type, string notes, string extra1 = "", string extra2 = "", string extra3 = "");
    public abstract void ProjectAuditTrailFromTo(AuditType type, string from, string to, string extra1 = "", string extra2 = "", string extra3 = "");
    public abstract void ProjectAuditTrailFromTo(AuditType type, string from, string to, string notes, string extra1 = "", string extra2 = "", string extra3 = "");
    public abstract string GetCoverageDescContructedFromIdAndType(int covID, CovBaseType baseType);
    protected abstract bool GetSketchVariable(uint grpID, int itemID, string var, out double retValue, bool treatMissingAsOK, ITransferItemDoc trItem = null);
    /// <summary>
    /// Target of the shorter LIN_ModifyItemNoPLCheck overloads further down, which default
    /// recalcQty to true and retainPricingState to false. AccumulateChangedUpdateTotals also ends
    /// here when an item moves into or out of a PWI upgrade type.
    /// </summary>
    public abstract bool LIN_ModifyItemNoPLCheck(int itemID, ITransferContainerWithItem newTrContainer, bool fromSketch, bool recalcQty, bool isReplacement, bool ZeroQtyOK, out int splitID, bool retainPricingState = false, bool updateUI = true);
    /// <summary>
    /// Every insert helper in this class ends in this call. LIN_AppendItem passes the group's last
    /// item as predecessor with forceAppend true, and LIN_InsertItemIgnoreSplit discards the split
    /// ID.
    /// </summary>
    public abstract bool LIN_InsertItem(int grpID, int preceedingItemID, int newItemID, ITransferContainerWithItem itrItem, int createdByID, LinInsertSource insertSource, bool recalcQty, bool ZeroQtyOK, bool oldItemReplacedNone, out int splitID, bool calcChanged, bool forceAppend = false, bool updateUI = true);
    /// <summary>
    /// Removes the document item only. LIN_DirectDel and LIN_ObjectDel wrap it with the summary,
    /// group, component and category bookkeeping. LIN_DeleteAttachedNote calls it directly for
    /// auto-created notes, so those deletions move no totals.
    /// </summary>
    protected abstract bool LIN_ObjectDirectDel(int itemID, bool fromModification, bool laborMinChanged);
    public abstract bool EvaluateCalculationAndFormula(IWindowHandle parentWin, ITransferItemDoc trItem, string calc, int grpID, int itemID, out double result, out bool missingSupplied, bool calcOnly, bool userEntered, out string errorStr, bool treatMissingVarAsOK);
    public abstract void MakeUnitCostChangedModifications(ITransferContainerWithItem newTrItem, IItemDoc item, bool retainPricingState = false);
    public abstract void AddToDatabaseIfNotAlreadyAddedTag(Tag t);
    public abstract bool IsCatMIL(string catCode);
    public abstract bool EnableUIExchange(bool enable);
    public abstract void UIExchangeLineItemAdded(TransferItemType itemType);
    public abstract void XCRefreshLineItems();
    public abstract void UIExchangeEDCommRefreshLineItems();
    public abstract void UIExchangeEDCommRefreshGroupingTotal();
    public abstract void UIExchangeEDCommRefreshSummary();
    public abstract void UIExchangeEDCommLineItemPreRemoval(int itemID);
    public abstract void UIExchangeResequenceLineNumbers();
    public abstract void SavbrimeRelInfo();

    /// <summary>
    /// Built by GenerateQuickLookup and read by nearly every method below. Any code that changes
    /// quantities, availability or replacements must keep it in step with the document, because
    /// totals are adjusted by deltas and are not recomputed.
    /// </summary>
    public QuickLookup QuickLookup { get; set; }

    #region QuickLookup
    /// <summary>
    /// Initializes QuickLookup (QL) to  speed up operations with grouping items, summary items and summary activities.
    /// 
    /// The purpose is avoid using .NET specific efficiency operations such as lists, dictionaries, and sets for objects contained
    /// in this project.  
    /// Experiencing slow reading speed of the estimate is causing slow activities in LIN (line items) and SUM (summary).
    /// We store references to use as pointers in QL to avoid further ReadLock operations.  
    /// 
    /// </summary>
    public void GenerateQuickLookup() {    
        // The property is assigned before any traversal because every helper called below reads it
        // through this.QuickLookup.
        QuickLookup = new QuickLookup(this);
        // Decimal places have to be set before the group walk. AddGrpRoomItemIntoQuickLookup
        // prices items through GetExtendedCost, which reaches SUM_GetActUnitPrice, and that reads
        // GetUnitPriceDecPlaces from this value.
        QuickLookup.UnitPriceDecPlaces = Estimate.Info.GetUnitPriceDecPlaces();
        // Stays true for the whole build and is cleared at the end. There is no try/finally, so an
        // exception part-way leaves it true with the lookup only partly filled.
        QuickLookup.Initializing = true;

        // Register each summary item.
        foreach (ISumItemDoc sumItemDoc in Estimate.EmbeddedPL.SumItems.Items) {
            // Summary items are registered before the group walk that links line items to them and
            // adds their quantities and amounts.
            int itemId = sumItemDoc.ID;            
            QuickLookup.AddSummaryItem(itemId);
        }

        // The order of the calls below matters. Group totals and line links come first, then
        // component-to-summary links, then per-item scenario, salvage and labor-minimum data, and
        // finally the estimate-wide minimum amounts.
        IGroupingDoc rootGroup = Estimate.RootGroup;
        // For each grouping, record/track group ID.
        GenerateQuickLookup(rootGroup);
        // Look up component IDs in each summary summaryItem's activities assemblies using the ID to a component ID.
        GenerateQuickLookupComponents();
        // Look up line items scenario information.
        // Look up line items insured salvage.
        // Look up line items labor minimums.
        GenerateQuickLookupItems(rootGroup);
        // Runs after the per-item pass and registers each minimum's stored amount and apply flag
        // through the other AddLaborMinimum overload.
        GenerateQuickLookupLaborMinimums();
        QuickLookup.Initializing = false;
    }

    /// <summary>
    /// For each grouping, record/track group ID.
    /// </summary>
    /// <param name="grp"></param>
    private void GenerateQuickLookup(IGroupingDoc grp) {
        // Pre-order walk: the grouping is registered and its own items are accumulated before any
        // of its subgroups are visited.
        int groupID = grp.ID;
        QuickLookup.AddGroupingItem(groupID);

        // Iterate over all the line items of grp to allocate the summaries and so on.
        // The reason for this is that we need to complete this iteration before repricing the summaries
        // because the line items contain the quantities it has (only item deleted will have it's quantity zero).
        AddGrpRoomItemIntoQuickLookup(grp);
        // Recursively process with the group subrooms.
        foreach (IGroupingDoc subGrp in grp.GroupingItems) {
            GenerateQuickLookup(subGrp);
        }
    }

    /// <summary>
    /// Look up component IDs in each summary summaryItem's activities assemblies using the ID to a component ID.
    /// </summary>
    private void GenerateQuickLookupComponents() {                
        // For every assembly of every activity of every summary, links the assembly's component to
        // that summary. A component used by several summaries gets a link to each, and
        // GetCmpNumSumLinks and GetCmpNthSumLink later enumerate those links by index.
        foreach (ISumItemDoc sumItemDoc in Estimate.EmbeddedPL.SumItems.Items) {
            int sumID = sumItemDoc.ID;
            foreach (ISumActivityDoc sumActivityDoc in sumItemDoc.SumActivities.Items) {
                foreach (ISumAssemblyDoc sumAssemblyDoc in sumActivityDoc.SumAssemblies.Items) {
                    int cmpID = sumAssemblyDoc.CmpRef;
                    QuickLookup.AddCmpSumLink(cmpID, sumID);
                }
            }
        }
    }

    // Get line item Scenario, Insured Salvage and labor minimum
    private void GenerateQuickLookupItems(IGroupingDoc grp) {
        // Items are visited by index within a grouping and then each subgroup recursively, the
        // same tree order that GenerateQuickLookup(IGroupingDoc) uses.
        int itemsCount = grp.Items.Items.Count;
        for (int iLinPos = 0; iLinPos < itemsCount; iLinPos++) {
            IItemDoc lineItemDoc = grp.Items.Items[iLinPos];
            // Only unattached items get a scenario entry. Attached items that follow a line take
            // part in availability changes but are not registered here.
            if (!lineItemDoc.Attached) {
                QuickLookup.SetScenario(lineItemDoc.ID, lineItemDoc.Scenario);
            }
            IItemSummaryRefDoc lineItemSumRefDoc;
            bool hasLineItemSummaryRef = lineItemDoc.GetSummaryRef(out lineItemSumRefDoc);
            // Salvage is stored only when the summary reference's salvage type is Insured. Other
            // salvage types leave the line without an entry.
            if (hasLineItemSummaryRef && lineItemSumRefDoc.SalvageType == SalvageType.Insured) {
                QuickLookup.SetSalvage(lineItemDoc.ID, lineItemSumRefDoc.SalvageAmount);
            }

            // Called for every item, notes included. GenerateQuickLookupLaborMinimum returns early
            // outside the activity labor cost model, or when the item carries no minimum.
            GenerateQuickLookupLaborMinimum(lineItemDoc, grp);
        }
       
        // Recursively process with the group subrooms.
        foreach (IGroupingDoc subGrp in grp.GroupingItems) {
            GenerateQuickLookupItems(subGrp);
        }
    }

    private void GenerateQuickLookupLaborMinimum(IItemDoc itemDoc, IGroupingDoc group) {
        // only generate this for activity components
        if (Estimate.Prm.LaborCostModel != LaborCostModelType.Activity) {
            return;
        }

        // A LinFill transfer item is built for each line. This lets the item's minimum be read and
        // its labor priced through the same ExtendedPriceCalculator path that
        // GetLaborAmountForLaborMinimum uses.
        var trContainer = CreateNewTransferContainerWithItem();
        ITransferItemDoc trItem = trContainer.Item;
        TransferItemDocExtensions.GetFromLinObj(
            trItem,
            trContainer.Container,
            this.GetGeneralDataProvider().GetTranslator(),
            Estimate,
            itemDoc,
            group,
            null,
            ItemFlags.LinFill);

        if (trContainer.GetItemMinimum() == null) {
            return;
        }

        // The minimum registered is the one referenced by the line's summary (LaborMinimumID),
        // found through the line's summary ID. If either lookup fails, the item is skipped without
        // error.
        int sumId = Estimate.GetSumIDFromLinID(itemDoc.ID);
        ISumItemDoc sumItemDoc;
        if (Estimate.Get(sumId, out sumItemDoc)) {
          IMinimumDoc imin;
          if (Estimate.Get(sumItemDoc.LaborMinimumID, out imin)) {
            // The labor amount is 0.0 when the estimate filter is active and the item is
            // filter-excluded. Such items are still registered against the minimum but add no
            // labor to it.
            double laborAmount = GetLaborAmountForLaborMinimum(trContainer);
            QuickLookup.AddLaborMinimum(imin, trItem.RefItemID, laborAmount, trItem.PaidIfIncurred, trItem.FilterExcluded);
          }
        }
    }

    /// <summary>
    /// Under the activity labor cost model, registers every minimum in the embedded price list with
    /// its stored amount and apply flag. Other labor cost models add nothing.
    /// </summary>
    private void GenerateQuickLookupLaborMinimums()
    {
        // only generate this for activity components
        if (Estimate.Prm.LaborCostModel != LaborCostModelType.Activity)
        {
            return;
        }

        foreach (IMinimumDoc imin in Estimate.EmbeddedPL.Minimums.Items)
        {
            QuickLookup.AddLaborMinimum(imin.ID, imin.Amount, imin.Apply);
        }
    }

    // DO-NOT-DELETE: We want to track the line item summaryItem references and accumulate the total under it group
    /// <summary>
    /// For all the line items of grp collect the summary quantities.
    /// </summary>
    /// <param name="grp">The group</param>
    private void AddGrpRoomItemIntoQuickLookup(IGroupingDoc grp) {
        // Makes two passes over the same grouping. The first records each summary-referencing
        // item's Replaces set in QuickLookup.QLLins, so that the replaced-by state read by
        // LIN_DoesItemAccumulateInInitialSettlement in the second pass already covers items of
        // this grouping.
        int grpId = grp.ID;
        IItemsDoc lineItems = grp.Items;
        // Determines if item is replaced and how it's replaced.
        foreach (IItemDoc lineItemDoc in lineItems.Items) {
            IItemSummaryRefDoc lineItemSumRefDoc;
            bool hasLineItemSummaryRef = lineItemDoc.GetSummaryRef(out lineItemSumRefDoc);
            if (hasLineItemSummaryRef) {
                QuickLookup.QLLins.SetReplaces(lineItemDoc.ID, lineItemDoc.Replaces);
            }
        }

        // Finds all associations to summary and line items.
        // Adds replacement cost and tax to summary items.
        foreach (IItemDoc lineItemDoc in lineItems.Items) {
            // Reset for each item, so every AddTotToGrp call below carries one item's cost. Notes
            // and items that do not accumulate pass 0.0, which AddTotToGrp ignores.
            double extCost = 0.0;
            IItemSummaryRefDoc lineItemSumRefDoc;
            bool hasLineItemSummaryRef = lineItemDoc.GetSummaryRef(out lineItemSumRefDoc);
            if (hasLineItemSummaryRef) {
                int linID = lineItemDoc.ID;
                int sumID = lineItemSumRefDoc.SumRef;
                ISumItemDoc sumItemDoc;

                double qty = lineItemSumRefDoc.Qty;  // Store the line item quantity.
                // Only items that accumulate in the initial settlement add quantity and cost.
                // Every summary-referencing item is still linked, and both accumulation flags are
                // stored on the link so that later summaries and filters can skip it.
                bool itemAccumulates = LIN_DoesItemAccumulateInInitialSettlement(linID);
                // The link is a snapshot of the summary reference at build time.
                // AccumulateChangedUpdateTotals and UpdateReplacedQlItemAccumulationFlag later
                // update its accumulation flags in place when availability changes.
                QLLinItem qlLinItem = new QLLinItem
                                      {
                                          // Track the reference line item in the summary item
                                          GrpID = grp.ID,
                                          LinID = linID,
                                          // Track the line item cumulative limits
                                          Calc = lineItemSumRefDoc.Calc,
                                          Qty = lineItemSumRefDoc.Qty,
                                          Deprec = lineItemSumRefDoc.Depreciation,
                                          Age = lineItemSumRefDoc.Age,
                                          DeprecType = lineItemSumRefDoc.DepreciationType,
                                          DeprecCondition = lineItemSumRefDoc.DepreciationCondition,
                                          // Determine non-recoverable total value by recording non - recoverable items
                                          Recoverable = lineItemSumRefDoc.Recoverable,
                                          ItemAccumulates = LIN_DoesItemAccumulate(linID),
                                          ItemAccumulatesInInitialSettlement = itemAccumulates
                                      };

                QuickLookup.AddSumLinLink(sumID, linID, qlLinItem);

                // Add tax and price of the line item
                if (itemAccumulates && Estimate.Get(sumID, out sumItemDoc)) {
                    // Example: qty 12 on a summary whose extended cost for 12 is 300.00 adds 12
                    // and 300.00 to the summary, and 300.00 to this grouping and to the estimate
                    // total. The cost is computed twice with the same inputs.
                    AddQtyAndAmtToSummary(sumID, qty, GetExtendedCost(sumID, qty));
                    extCost += GetExtendedCost(sumID, qty);  // Store of line item at current grouping level
                }
            }

            // Adds the group total for given cost.
            AddTotToGrp(grpId, extCost);
        }
    }

    /// <summary>
    /// Adds the cost both to the grouping's total and to the estimate-wide total read by
    /// FilteredEstimateTotal. Deletions and accumulation changes subtract by passing negative
    /// costs. A cost that CompareDoubles rates equal to 0.0 changes neither total.
    /// </summary>
    public void AddTotToGrp(int grpID, double cost) {
        // Zero amounts need no handling
        if (SysMath.CompareDoubles(cost, 0.0) == 0) {
            return;
        }

        QuickLookup.IncreaseGrpTotal(grpID, cost);
        QuickLookup.IncreaseTotal(cost);
    }

    /// <summary>
    /// Adds to the summary's running quantity and amount and flags the summary for refresh. Callers
    /// pass negative values to subtract, as LIN_ObjectDel and AccumulateChangedUpdateTotals do.
    /// </summary>
    public void AddQtyAndAmtToSummary(int sumID, double qty, double amt) {
        QuickLookup.IncreaseSumItemTotalQtyAndAmt(sumID, qty, amt);
        QuickLookup.SetSumItemRefreshFlag(sumID);
    }

    // Get the total value for the internal estimate calcs (includes filter activities)
    public double FilteredEstimateTotal {
      // Reflects only what AddTotToGrp has added since GenerateQuickLookup, so it stays correct
      // only while every total change goes through that method.
      get { return QuickLookup.Total; } 
    }

    /// <summary>
    /// Gets the collection of other line items the item does replaces.
    /// </summary>
    /// <param name="linID">Line item ID</param>
    /// <param name="replacedBy"></param>
    /// <param name="availType"></param>
    /// <returns></returns>
    public bool GetReplacedBy(int linID, out IReadOnlySet<int> replacedBy, out ItemReplacedByType availType) {
      // Reads QuickLookup.QLLins, which AddGrpRoomItemIntoQuickLookup fills from each item's
      // Replaces; LIN_ChangeAvailability later updates replacements through
      // QuickLookup.SetReplaces. The document is not consulted.
      return QuickLookup.QLLins.GetReplacedBy(linID, out replacedBy, out availType);
    }

    public void AddLaborMinimum(int refId, double laborMinimumAmount, bool apply) {
      QuickLookup.AddLaborMinimum(refId, laborMinimumAmount, apply);
    }

    /// <summary>
    /// Gets the qty and extended (tax and B&R) amount of a summary item.
    /// After filtering we might need to display the summary information based on the markings. 
    /// </summary>
    /// <param name="groupMarks">Groupings filter</param>
    /// <param name="sumId">Summary item ID</param>
    /// <param name="quantity">Summary item quantity filtered</param>
    /// <param name="amount">Summary item price (incl. Taxes and B&R) filtered</param>
    public void GetSumItemMarkedQtyAndAmt(GroupMarks groupMarks,int sumId,out double quantity, out double amount) {
      QuickLookup.GetSumItemMarkedQtyAndAmt(groupMarks, sumId, out quantity ,out amount);
    }

    public QuickLookupCmps GetQLCmps() {
      return QuickLookup.QLCmps;
    }

    /// <summary>
    /// Get the number of price digits adopted by the estimate.
    /// </summary>
    /// <returns></returns>
    public int GetUnitPriceDecPlaces() {
      return QuickLookup.UnitPriceDecPlaces;
    }

    /// <summary>
    /// ResequenceLaborMinimumLineNumbers reads this to move minimums whose adjusted amount is zero
    /// to the end of the numbering.
    /// </summary>
    public double GetLaborMinAdjustedAmount(int labMinID) {
      return QuickLookup.GetLaborMinAdjustedAmount(labMinID);          
    }

    public void RecalculateLaborMinimumAdjustedAmount(int laborMinimumId) {
      QuickLookup.RecalculateLaborMinimumAdjustedAmount(laborMinimumId);
    }

    public void RemoveLaborMinimum(int minimumDocId) {
      QuickLookup.RemoveLaborMinimum(minimumDocId);
    }

    /// <summary>
    /// Gets the qty and amt for a summary item.
    /// </summary>
    /// <param name="sumID">Summary item</param> 
    /// <param name="qty">Quantity</param>
    /// <param name="amt">Total cost incl. B&R and Taxes</param>
    public void GetSumItemTotalQtyAndAmt(int sumID, out double qty, out double amt) {
        QuickLookup.GetSumItemTotalQtyAndAmt(sumID, out qty, out amt);
    }


    /// <summary>
    /// Return the total quantity of a summary item.
    /// </summary>
    /// <param name="sumID"></param>
    /// <returns></returns>
    public double GetSumItemTotalQty(int sumID) {
        // Discards the amount. The quantity is the running total kept through
        // AddQtyAndAmtToSummary, so it covers every grouping regardless of any marks.
        double qty, amt;
        GetSumItemTotalQtyAndAmt(sumID, out qty, out amt);
        return qty;
    }

    public int GetCmpNumSumLinks(int cmpID) {
      return QuickLookup.GetCmpNumSumLinks(cmpID);
    }

    /// <summary>
    /// Pairs with GetCmpNumSumLinks: valid indexes run from 0 to that count minus 1.
    /// </summary>
    public int GetCmpNthSumLink(int cmpID, int index) {
      return QuickLookup.GetCmpNthSumLink(cmpID, index);
    }

    public bool AreItemsAttachedToLaborMin(int minID, out List<int> itemIDs) {
      return QuickLookup.AreItemsAttachedToLaborMin(minID, out itemIDs);
    }

    /// <summary>
    /// Report true if the Labor Minimum IMinimumDoc is been referenced in the estimate,
    /// otherwise it reports false.
    /// Items that are excluded either manually or through filter are not included in the search
    /// </summary>
    /// <param name="minId">Labor Minimum IMinimumDoc ID</param>
    /// <param name="items"></param>
    /// <returns></returns>
    public bool AreUnfilteredItemsAttachedToLaborMin(int minId , out List<int> items) {
      return QuickLookup.AreUnfilteredItemsAttachedToLaborMin(minId, out items);
    }
    #endregion

    public int GetSumNumLinLinks(int sumID) {
        return QuickLookup.GetSumNumLinLinks(sumID);
    }

    /// <summary>
    /// Pairs with GetSumNumLinLinks: positions run from 0 to that count minus 1, and each entry is
    /// the stored link data, not the document item.
    /// </summary>
    public QLLinItem GetSumNthLinLink(int sumID, int pos) {
      return QuickLookup.GetSumNthLinLink(sumID, pos);
    }

    /// <summary>
    /// These four read the same link lists through QLCmps and QLSums directly. The component
    /// quantity methods below use these forms.
    /// </summary>
    public int GetNumSumLinks(int cmpID) {
      return QuickLookup.QLCmps.GetNumSumLinks(cmpID);
    }

    public int GetNthSumLink(int cmpID, int n) {
      return QuickLookup.QLCmps.GetNthSumLink(cmpID, n);
    }

    public int GetNumLinLinks(int sumID) {
      return QuickLookup.QLSums.GetNumLinLinks(sumID);
    }

    public QLLinItem GetNthLinLink(int sumID, int n) {
      return QuickLookup.QLSums.GetNthLinLink(sumID, n);
    }

    /// <summary>
    /// Does the item have a replacement and it is scenario headed type?
    /// If it has a replacement item then there can not be an upgrade two step process (not supported) and 
    /// therefore the logic is simple.
    /// If it doesn't have a replacement then it is considered as upgraded. 
    /// </summary>
    /// <param name="linID"></param>
    /// <returns></returns>
    public bool IsUpgradedItem(int linID) {
      return QuickLookup.IsUpgradedItem(linID);
    }

    /// <summary>
    /// Only need to check if the availability is ItemReplacesAnother because it makes an item excluded. 
    /// Should not need to look through the availability types for each replaced item. 
    /// If an availability that does not need to account for a replacement hasn't been changed then it does 
    /// not need to be checked. These will be properly handled when views are built since it should rely on 
    /// certain types to prevent accumulation.
    /// 
    /// We can use this method for direct removal of the item.
    /// </summary>
    /// <param name="itemId"></param>
    /// <returns></returns>
    public bool IsItemPermanentlyReplacedByAnotherInScenario(int itemId) {
      return QuickLookup.IsItemPermanentlyReplacedByAnotherInScenario(itemId);
    }

    public void ModifyPCAReconTable(int sumID) {
        // Empties the summary's PCA reconciliation list outright and does nothing when the summary
        // is missing. LIN_ObjectDel calls this after every deletion that touched a summary.
        ISumItemDoc sumItemDoc;
        if (!Estimate.Get(sumID, out sumItemDoc))
            return;

        sumItemDoc.PCARecons.Items.Clear();
    }

    public string GetPolicyLimitString(ICoverageDoc cov) {
        // An additional coverage subject to its primary's limit shares through
        // AssociatedCoverageID. Any other coverage shares through SharedLimitRefID, and 0 means it
        // does not share.
        int sharedCovID = cov.AdditionalCoverageSubjectToPrimaryCoverageLimit ? cov.AssociatedCoverageID : cov.SharedLimitRefID;
        if (sharedCovID != 0) {
            return this.GetSharedPolicyLimitString(sharedCovID);
        }
        else {
            // ToString("C") formats with the current culture's currency symbol and rules.
            return Estimate.GetPolicyLimitAmount(cov).ToString("C");
        }
    }

    protected string GetSharedPolicyLimitString(int sharedCovID) { 
      // When the shared coverage cannot be found, the name stays empty and RS.SHARED_WITH still
      // receives it.
      string sharedCovName = string.Empty;
      ICoverageDoc sharedCovDoc;

      if (Estimate.Get(sharedCovID, out sharedCovDoc)) {
        sharedCovName = GetGeneralDataProvider().GetTranslator().CoverageDescToDisplay(sharedCovDoc.Name);
      }
      return RS.SHARED_WITH(sharedCovName);
    }

    public int GetNumberOfCoverages() {
      return Estimate.Adm.CoverageLossInfo.CovCount();
    }

    public bool CoverageIsFactored(ITransferItemDoc trItem) {
      // Answers false unless the CoverageFactor feature is available. The item's coverage is
      // resolved with allowZeroCovID false before the coverage document is asked whether a factor
      // exists.
      IGeneralDataProvider pro = GetGeneralDataProvider();
      if (pro.IsAvailable(AvailableEnum.CoverageFactor)) {
        int coverageID, subCovID;
        ResolveCoverageIDs(trItem, false, out coverageID, out subCovID);
        ICoverageDoc coverageDoc;
        if (Estimate.Get(coverageID, out coverageDoc)) {
          if (coverageDoc.DoesFactorExist()) {
            return true;
          }
        }
      }
      return false;
    }

    public bool IsPWIVisible(Jalterel.Core.Project.Busi.Transfer.ITransferItemDoc trItem) {
      // PWI is considered only when the PaidIfIncurred feature is on or the item is an upgrade,
      // and credit items never show it. With DisablePWIAdditionalCoverages on, an item on an
      // additional coverage (type not Undefined) shows it only when already marked
      // paid-if-incurred. Every other non-credit item shows it.
      IGeneralDataProvider pro = GetGeneralDataProvider();
      if (pro.IsAvailable(AvailableEnum.PaidIfIncurred) || trItem.Availability.IsUpgradeItem()) {
        bool creditItem = trItem.CreditItem;
        if (!creditItem) {
          bool possibleAdditionalCov = pro.IsAvailable(AvailableEnum.DisablePWIAdditionalCoverages);
          if (possibleAdditionalCov) {
            Pricelist.AdditionalCovType map = trItem.AdditionalCoverageType;
            if (map != AdditionalCovType.Undefined) {
              bool retType = trItem.PaidIfIncurred;
              if (!retType) {
                return false;
              }
            }
            return true;
          }
          else {
            return true;
          }
        }
      }
      return false;
    }

  public SharedPolicyLimitCovList GetCovsSharingPolicyLimitWith(ICoverageDoc cov) {
    // The returned list never holds the coverage asked about. Example: A owns a limit and B and C
    // have SharedLimitRefID set to A. For B the result is A's limit with A and C; for A it is A's
    // limit with B and C. null means no sharing could be resolved.
    int covID = cov.ID;
    SharedPolicyLimitCovList sharedPolicyLimitList;
    int sharedLimitRefID;
    List<int> addlCovs;

    // Handle additional coverage cases decision.
    if (cov.IsAdditionalCoverage()) {
      // An additional coverage shares only when it is subject to its primary's limit. The list is
      // then the primary plus the other additional coverages under it; coverages that share the
      // primary through SharedLimitRefID are not added in this branch.
      sharedLimitRefID = cov.AssociatedCoverageID;
      ICoverageDoc primaryCov;
      if (cov.AdditionalCoverageSubjectToPrimaryCoverageLimit &&
           Estimate.Get(sharedLimitRefID, out primaryCov)) {
        sharedPolicyLimitList = new SharedPolicyLimitCovList(Estimate.GetPolicyLimitAmount(primaryCov), sharedLimitRefID);
        sharedPolicyLimitList.Add(sharedLimitRefID);
      }
      else
        return null; // No options are left to explore.

      // Find and add all additional coverages subject to shared limit.
      if (Estimate.Adm.CoverageLossInfo.Coverages.GetAdditionalCovsSubjectToPrimaryLimit(sharedLimitRefID, out addlCovs)) {
        // The asked coverage is removed here. GetGeneralLossPolicyLimit adds it back exactly once
        // before summing.
        addlCovs.Remove(cov.ID);
        sharedPolicyLimitList.AddRange(addlCovs);
      }
      return sharedPolicyLimitList;
    }

    // Setup of covs sharing the policy limit
    if (cov.SharedLimitRefID == 0) {
      // This coverage is the owner
      sharedLimitRefID = cov.ID;
      // An owner with no sharers and no additional coverages ends with an empty list, which
      // GetGeneralLossPolicyLimit treats the same as an unshared coverage.
      sharedPolicyLimitList = new SharedPolicyLimitCovList(Estimate.GetPolicyLimitAmount(cov), sharedLimitRefID);
    }
    else {
      sharedLimitRefID = cov.SharedLimitRefID;
      ICoverageDoc primaryCov;
      if (!Estimate.Get(sharedLimitRefID, out primaryCov)) {
        return null;
      }
      sharedPolicyLimitList = new SharedPolicyLimitCovList(Estimate.GetPolicyLimitAmount(primaryCov), sharedLimitRefID);
      sharedPolicyLimitList.Add(sharedLimitRefID);
    }

    // Find and add all additional coverages subject to shared limit
    if (Estimate.Adm.CoverageLossInfo.Coverages.GetAdditionalCovsSubjectToPrimaryLimit(sharedLimitRefID, out addlCovs)) {
      if (addlCovs != null)
        sharedPolicyLimitList.AddRange(addlCovs);
    }

    // Find and enumerate all other coverages sharing the policy limit
    foreach (ICoverageDoc sharedPolicyCov in Estimate.Adm.CoverageLossInfo.Coverages.GetList(false)) {
      // Matching is on the shared reference only, so an owner, whose SharedLimitRefID is 0, is
      // never picked up here. It is added above when the asked coverage is a member.
      if (sharedPolicyCov.SharedLimitRefID == sharedLimitRefID) {
        // Don't include the coverage that was asked about.
        if (sharedPolicyCov.ID != covID)
          sharedPolicyLimitList.Add(sharedPolicyCov.ID);
      }
    }

    return sharedPolicyLimitList;
  }

  public HashSet<int> GetCoveragesInUseByItems(HashSet<int> covIdsInEstimate, bool skipExcluded, bool includeUnattachedNotes, bool includeLaborMinimums, bool skipZeroValueLabMins) {
    // Collects the coverage IDs from covIdsInEstimate that something uses, stopping as soon as all
    // are found: summary items first, then unattached notes, then labor minimums. Example: with
    // coverages {1,2,3}, summaries using 1 and 2 and an unattached note using 3, the note step
    // completes the set and labor minimums are never read.
    HashSet<int> usedCovIDs = new HashSet<int>();
    foreach (ISumItemDoc sumItem in Estimate.EmbeddedPL.SumItems.Items) {
      if (!covIdsInEstimate.Contains(sumItem.CoverageID) || usedCovIDs.Contains(sumItem.CoverageID)) {
        continue;
      }
      // With skipExcluded, summaries whose lines are all excluded or filtered out do not mark
      // their coverage. The same flag is inverted into includeExcluded for the note step.
      if (skipExcluded && IsSummaryItemCompletelyExcluded(null, sumItem.ID)) {
        continue;
      }

      usedCovIDs.Add(sumItem.CoverageID);
      // Stop as soon as every coverage is known to be in use
      if (covIdsInEstimate.SetEquals(usedCovIDs)) {
        return usedCovIDs;
      }
    }

    if (includeUnattachedNotes && CoverageInUseByUnattachedNotes(covIdsInEstimate, usedCovIDs, !skipExcluded)) {
      return usedCovIDs;
    }

    if (includeLaborMinimums) {
      // The helper's return value is not needed because it adds to usedCovIDs in place.
      CoveragesInUseByLaborMinimums(covIdsInEstimate, usedCovIDs, skipZeroValueLabMins);
    }

    return usedCovIDs;
  }

  public bool CoverageInUseByUnattachedNotes(HashSet<int> covIdsInEstimate, HashSet<int> coverageIdsUsedByItems, bool includeExcluded) {
    // Walks unattached notes only (includeAttached false) and adds to the caller's set in place. A
    // true result means the set now equals covIdsInEstimate, not merely that some note added an
    // ID.
    foreach (IItemNoteDoc note in GetItemNotes(false, includeExcluded)) {
      if (covIdsInEstimate.Contains(note.CoverageID) && !coverageIdsUsedByItems.Contains(note.CoverageID)) {
        coverageIdsUsedByItems.Add(note.CoverageID);
        if (covIdsInEstimate.SetEquals(coverageIdsUsedByItems)) {
          return true;
        }
      }
    }
    return false;
  }

  public bool CoveragesInUseByLaborMinimums(HashSet<int> covIdsInEstimate, HashSet<int> coverageIdsUsedByItems, bool skipZeroValue) {
    // Same contract as the note version. With skipZeroValue, minimums whose amount SysMath.IsZero
    // accepts do not count as use.
    foreach (IMinimumDoc minDoc in Estimate.EmbeddedPL.Minimums.Items) {
      if (!covIdsInEstimate.Contains(minDoc.CoverageID)) {
        continue;
      }
      if (skipZeroValue && SysMath.IsZero(minDoc.Amount)) {
        continue;
      }
      if (!coverageIdsUsedByItems.Contains(minDoc.CoverageID)) {
        coverageIdsUsedByItems.Add(minDoc.CoverageID);
        if (covIdsInEstimate.SetEquals(coverageIdsUsedByItems)) {
          return true;
        }
      }
    }
    return false;
  }

  // If the invoker is iterating over the sublimits use ICovSubLimitDoc.ID. This is for Editor user selection
  // purposes.  Here we will use the name.
  public int GetSubCovID(int covID, string subCovName) {
    ICoverageDoc covDoc;
    if (Estimate.Get(covID, out covDoc)) {
      // The name is trimmed before the lookup. The result is 0 when either the coverage or the
      // named sublimit is missing.
      ISubLimitDoc subLimitDoc = covDoc.SubLimits.Get(subCovName.Trim());
      if (subLimitDoc != null)
        return subLimitDoc.ID;
    }
    return 0;
  }

  public CachedEstimateAmounts EstimateAmounts { get { return _estimateAmounts; } }

  /// <summary>
  /// Each accumulation mode below keeps its own stored time. An Update property is true while
  /// WhenLastChanged is later than that mode's time, and the matching Reset copies WhenLastChanged
  /// into it. Callers rebuild a mode when Update reads true, then call Reset.
  /// </summary>
  public DateTime WhenLastChanged { get; protected set; }
  /// <summary>
  /// These start at DateTime.MinValue, like WhenLastChanged, so no mode asks for an update until
  /// WhenLastChanged is set later than that.
  /// </summary>
  private DateTime WhenLastAccumulated_IgnoreAllExceptCompQty { get; set; }
  private DateTime WhenLastAccumulated_IgnoreAll { get; set; }
  private DateTime WhenLastAccumulated_IgnoreNone { get; set; }
  private DateTime WhenLastAccumulated_IgnoreCatTAM { get; set; }
  private DateTime WhenLastAccumulated_IgnoreMILCatPhaseCatTAM { get; set; }
  private DateTime WhenLastAccumulated_IgnorePhaseSumCatTAM { get; set; }

  public bool UpdateWhenLastAccumulated_IgnoreAllExceptCompQty { get { return WhenLastChanged > WhenLastAccumulated_IgnoreAllExceptCompQty; } }
  public bool UpdateWhenLastAccumulated_IgnoreAll { get { return WhenLastChanged > WhenLastAccumulated_IgnoreAll; } }
  public bool UpdateWhenLastAccumulated_IgnoreNone { get { return WhenLastChanged > WhenLastAccumulated_IgnoreNone; } }
  public bool UpdateWhenLastAccumulated_IgnoreCatTAM { get { return WhenLastChanged > WhenLastAccumulated_IgnoreCatTAM; } }
  public bool UpdateWhenLastAccumulated_IgnoreMILCatPhaseCatTAM { get { return WhenLastChanged > WhenLastAccumulated_IgnoreMILCatPhaseCatTAM; } }
  public bool UpdateWhenLastAccumulated_IgnorePhaseSumCatTAM { get { return WhenLastChanged > WhenLastAccumulated_IgnorePhaseSumCatTAM; } }

  public void ResetWhenLastAccumulated_IgnoreAllExceptCompQty() { WhenLastAccumulated_IgnoreAllExceptCompQty = WhenLastChanged; }
  public void ResetWhenLastAccumulated_IgnoreAll() { WhenLastAccumulated_IgnoreAll = WhenLastChanged; }
  public void ResetWhenLastAccumulated_IgnoreNone() { WhenLastAccumulated_IgnoreNone = WhenLastChanged; }
  public void ResetWhenLastAccumulated_IgnoreCatTAM() { WhenLastAccumulated_IgnoreCatTAM = WhenLastChanged; }
  public void ResetWhenLastAccumulated_IgnoreMILCatPhaseCatTAM() { WhenLastAccumulated_IgnoreMILCatPhaseCatTAM = WhenLastChanged; }
  public void ResetWhenLastAccumulated_IgnorePhaseSumCatTAM() { WhenLastAccumulated_IgnorePhaseSumCatTAM = WhenLastChanged; }

  public async Task CorrectInvalidCatDocs(IPriceListBaseAsync pl)
  {
    // Runs only for a price list with a nonempty name and when the estimate enables the
    // Defect28BadCatDocs flag. Each awaited price-list call completes before the next category is
    // examined.
    if (pl != null && !string.IsNullOrEmpty(await pl.GetName()) &&
      Estimate.UseFixedCodeForDefect(DefectFlags.Defect28BadCatDocs) )
    {
      bool changed = false;
      // One transfer category doc is reused across categories. Each repair fills it and hands the
      // estimate's category to FillProjCat.
      ITransferContainerWithItem trItem = CreateNewTransferContainerWithItem();
      ITransferCategoryDoc catDoc = trItem.Container.Categories.CreateItem();
      foreach (var cat in Estimate.EmbeddedPL.Categories.Items)
      {
        if (cat.IsInvalid())
        {
          // An invalid category the price list knows is rebuilt from the list. Otherwise it is
          // rebuilt only if its code equals the user-defined category code for the list's
          // language, as a MIL category. Any other invalid category is left untouched.
          Jalterel.Core.Pricelist.ICategoryDoc plCat = await pl.GetCategory(cat.Code);
          if (plCat != null)
          {
            catDoc.FillFromPLCat(plCat);
            catDoc.FillProjCat(cat);
            changed = true;
          }
          else if (cat.Code == GetGeneralDataProvider().GetTranslator().GetUserDefinedCategory(await pl.IsNonEnglishBased()))
          {
            catDoc = trItem.Container.Categories.GetMILCatDoc(cat.Code, MiscStrings.MILCategoryDesc);
            catDoc.FillProjCat(cat);
            changed = true;
          }
        }
      }
      if (changed)
      {
        // The refresh runs once after the loop, and only when at least one category was rebuilt.
        XCRefreshLineItems();
      }
    }
  }

  public IList<int> GetLINIdsForSumIDsInMarkedGrps(GroupMarks marks, List<int> sumIDs)
  {
      // Only items directly in a marked grouping are checked; a subgroup counts only if it is
      // marked itself. Items without a summary reference are skipped, and sumIDs.Contains is a
      // linear search for each item.
      List<int> linIDs = new List<int>();
      IGroupingDoc grp;  
      foreach (int grpID in marks.GetMarkedGrpIDs())
      {
        if (Estimate.Get(grpID, out grp))
        {
            foreach (IItemDoc item in grp.Items.Items)
            {
              IItemSummaryRefDoc summaryRef;
              item.GetSummaryRef(out summaryRef);
              if (summaryRef != null)
              {
                int refID = summaryRef.SumRef;
                if (sumIDs.Contains(refID))
                  linIDs.Add(item.ID);
              }
            }
        }
      }
      return linIDs;
  }

  public void RemoveCategoryIfNotReferenced(string catCode)
  {
    // Null or empty codes are ignored. The category is kept while any summary item of any type, or
    // any labor minimum, still uses it. Otherwise it is removed and CategoryRemoved is invoked
    // with its code.
    if (string.IsNullOrEmpty(catCode)) return;

    var sumItems = Estimate.GetSumItems(catCode, null, null, null, SumType.All);
    bool required = sumItems.Any();
    if (!required)
      required = LaborMinimumUsesCategory(catCode);
    if (required)
      return;

    ICategoriesDoc cats = Estimate.EmbeddedPL.Categories;

    ICategoryDoc catDoc;
    if (!cats.Get(catCode, out catDoc)) return;

    cats.Items.Remove(catDoc);
    if (CategoryRemoved != null) CategoryRemoved(catCode);
  }

  private bool LaborMinimumUsesCategory(string catCode)
  {
    foreach (var minDoc in Estimate.EmbeddedPL.Minimums.Items)
    {
      // Compared with string.Equals, which is ordinal and case-sensitive.
      if (catCode.Equals(minDoc.Category))
        return true;
    }
    return false;
  }

  // A CMP is a grouping of materials and labor used to accomplish a specific type of work.
  // It consists of three rates: Labor, Material, and Equipment. The Components Codes are used
  // to determine how much a specific task costs when combined with a quantity in the "Add a Line Item" dialog.

  public bool CMP_DirectDel(int compId) {
    // The BSC state and code are read before the removal, because the component cannot be read
    // once it is gone.
    IComponentDoc componentDocToRemove;
    if (!Estimate.EmbeddedPL.Components.Get(compId, out componentDocToRemove))
      return false;

    bool wasBSC = componentDocToRemove.BscAppliesUserAnswer && componentDocToRemove.BscApplies;
    string cmpLabCode = componentDocToRemove.Code;
    // Only a component carrying an applied BSC at minimum labor efficiency triggers a new choice
    // among the remaining components with the same code. wasBSC tells SetIdealComponentToApplyBSC
    // whether the user had answered for the removed one.
    bool advanceState = componentDocToRemove.BscApplies && componentDocToRemove.LaborEfficiency == LaborEfficienciesType.Minimum;
    if (!Estimate.EmbeddedPL.Components.Remove(compId))
      return false;

    if (advanceState) {
      SetIdealComponentToApplyBSC(cmpLabCode, null, null, wasBSC);
    }

    return true;
  }

  private bool LaborComponentOnlyHookedToAllZeroItems(int cmpID) {
    //We check to see if this component IS tied to a non-zero line item
    int numSumLinks = QuickLookup.GetCmpNumSumLinks(cmpID);

    // The result is true also when the component has no summary links. Any linked summary that
    // passes SummaryItemBSCIsAvailable makes it false: not credit or homeowner, no price note, BSC
    // not refused, not completely excluded, and a positive total quantity.
    for (int index = 0; index < numSumLinks; index++) {
      int sumID = QuickLookup.GetCmpNthSumLink(cmpID, index);

      ISumItemDoc sumItemDoc;
      if (Estimate.Get(sumID, out sumItemDoc)) {
        if (SummaryItemBSCIsAvailable(sumItemDoc)) {
          return false;
        }
      }
    }
    return true;
  }

  /// <summary>
  /// Get a collection of Labor Component Items that have been or are eligable to have been BSC'd
  /// </summary>
  /// <param name="onlyIfApplied">Whether or not to return only components that have been applied</param>
  /// <returns></returns>
  public List<IComponentDoc> GetBSCList(bool onlyIfApplied) {
    // With onlyIfApplied, an estimate whose labor efficiency type is None yields an empty list,
    // and only components with BSC applied at minimum efficiency are candidates. Without it, every
    // contractor labor component is a candidate. Each component is added once, at its first linked
    // summary that qualifies.
    List<IComponentDoc> bscList = new List<IComponentDoc>();
    if (onlyIfApplied && Estimate.Prm.LaborEfficienciesTypeValue == LaborEfficienciesType.None) {
      return bscList;
    }

    foreach (IContractorLabComponentDoc comp in Estimate.EmbeddedPL.Components.ContractorLabComponents.Items) {
      if (!onlyIfApplied || (comp.BscApplies && comp.LaborEfficiency == LaborEfficienciesType.Minimum)) {
        int cmpID = comp.ID;

        int numSumLinks = GetCmpNumSumLinks(cmpID);
        for (int index = 0; index < numSumLinks; index++) {
          int sumID = GetCmpNthSumLink(cmpID, index);

          ISumItemDoc sumItemDoc;
          if (Estimate.Get(sumID, out sumItemDoc)) {
            if (SummaryItemBSCIsAvailable(sumItemDoc, onlyIfApplied)) {
              bscList.Add(comp);
              break;
            }
          }
        }
      }
    }
    return bscList;
  }

  public double GetBaseComponentQty(ITransferContainerWithItem trContainer, int cmpID, string act) {
    var item = trContainer.Item;
    var trCon = trContainer.Container;
    double qty = 0.0;

    // An item with no activities gives 0, and the credit sign is applied to that 0 as well.
    if (!item.ItemActivities.Items.Any()) {
      return (item.CreditItem ? -qty : qty);
    }

    foreach (ITransferItemActivityDoc itemAct in item.ItemActivities.Items) {
      // A null or empty act counts every activity. Each assembly whose transfer component's RefID
      // equals cmpID adds its GetQty for the item's quantity, and the sum is negated for credit
      // items.
      if (string.IsNullOrEmpty(act) || (act == itemAct.Act)) {
        foreach (ITransferItemAssemblyDoc itemAss in itemAct.ItemAssemblies.Items) {
          ITransferComponentDoc comp = trCon.Components.GetByID(itemAss.CmpID);
          if (cmpID == comp.RefID)
            qty += itemAss.GetQty(trCon, item.Qty);
        }
      }
    }

    return (item.CreditItem ? -qty : qty);
  }

  public double GetTotalComponentQtyAsUsedInProjAccum(int cmpID, GroupMarks groupMarks, Dictionary<int, ITransferContainerWithItem> transferItemCache) {
    double qty = 0;
    // Sums over every summary linked to the component with no activity restriction. groupMarks and
    // the cache pass through to each summary's call.
    for (int ind = GetNumSumLinks(cmpID), i = 0; i < ind; i++) {
      int sumID = GetNthSumLink(cmpID, i);
      qty += GetTotalComponentQtyAsUsedInProjAccum(sumID, cmpID, null, groupMarks, transferItemCache);      
    }
    return qty;
  }

  public double GetTotalComponentQtyAsUsedInProjAccum(ITransferContainerWithItem trContainer, int cmpID, string act) {
    // here is the base algorithm to compute the qty
    double qty = 0;  
    ITransferItemDoc item = trContainer.Item;
    ITransferItemActivitiesDoc itemActs = item.ItemActivities;

    // A named activity that the item does not have contributes 0.
    if (!string.IsNullOrEmpty(act)) {
      var itemAct = itemActs.GetByActivity(act);
      if (itemAct != null) {
        qty += GetTotalComponentQtyAsUsedInProjAccum(itemAct, itemActs, trContainer.Container, cmpID, item.Qty, item.Homeowner, item.CreditItem);          
      }
    } else {
      foreach (ITransferItemActivityDoc itemAct in itemActs.Items) {
        qty += GetTotalComponentQtyAsUsedInProjAccum(itemAct, itemActs, trContainer.Container, cmpID, item.Qty, item.Homeowner, item.CreditItem);
      }
    }

    return qty;
  }

  // This one is used in the summary and the item variation
  public double GetTotalComponentQtyAsUsedInProjAccum(int sumID, int cmpID, string act, GroupMarks groupMarks, Dictionary<int, ITransferContainerWithItem> transferItemCache) {
    // For each line of the summary that lies in a marked grouping and is neither Excluded nor
    // filter-excluded, a transfer item is loaded or taken from the cache and given the line's own
    // quantity. Components without a unit price are measured by base assembly quantities, others
    // by the repriced-activity scaling of the last overload. A missing component gives 0.
    double qty = 0;
    int numLinLinks = GetNumLinLinks(sumID);
    IComponentDoc component;

    if (!Estimate.Get(cmpID, out component))  {
      return qty;
    }

    // components without a unit price (labor components normally) use the base quantity
    bool noUnitPrice = SysMath.IsZero(component.GetComponentUnitPrice());

    for (int linLinkIndex = 0; linLinkIndex < numLinLinks; linLinkIndex++) {
      QLLinItem linItem = GetNthLinLink(sumID, linLinkIndex);      
      if (groupMarks == null || groupMarks.IsMarked(linItem.GrpID)) {
        IItemDoc lineItem;
        if (Estimate.Get(linItem.LinID, out lineItem)) {
          if ((lineItem.Availability != ItemAvailabilityType.Excluded) &&
              ((Estimate.EstFilter.Active == false) || (lineItem.FilterExcluded == false))) {       
            ITransferContainerWithItem trContainer;
            // The cache is keyed by summary ID. Later lines of the same summary therefore reuse
            // the container built for the first line, and only Qty is replaced by the assignment
            // further down.
            if (transferItemCache == null || !transferItemCache.TryGetValue(sumID, out trContainer)) {
                trContainer = CreateNewTransferContainerWithItem();
                trContainer.Item.GetFromLinObj(
                    trContainer.Container,
                    this.GetGeneralDataProvider().GetTranslator(),
                    Estimate, 
                    linItem.LinID,
                    null,
                    ItemFlags.Calculation | ItemFlags.UnitPrice | ItemFlags.Attributes | ItemFlags.DivPrices | ItemFlags.LaborBurden | ItemFlags.Assemblies | ItemFlags.Components);

                //SL-26768 - when PWI is off, should bail out early so that the rest of the calculations are skipped
                if (transferItemCache != null) {
                    // Applies only when a cache is supplied. With the PaidIfIncurred feature off,
                    // a PWI line is skipped and not cached, so the next line of the same summary
                    // loads its own container.
                    var paidIncurred = GetGeneralDataProvider().IsAvailable(AvailableEnum.PaidIfIncurred);
                    if (!paidIncurred && trContainer.Item.PaidIfIncurred) {
                        continue;
                    }
                    transferItemCache.Add(sumID, trContainer);
                }
            }

            var trItem = trContainer.Item;
            IReadOnlySet<int> replacedBy;
            ItemReplacedByType availType;
            GetReplacedBy(linItem.LinID, out replacedBy, out availType);

            // replaced by item is not considered in accumulation.
            if ((trItem.PriceNote.Length == 0) &&
                 (availType != ItemReplacedByType.UpgradedDoNotUseForSettlement)) {
              // Lines with a price note, or whose replaced-by type is
              // UpgradedDoNotUseForSettlement, add nothing. Setting Qty here overrides whatever
              // quantity was loaded or cached.
              trItem.Qty = linItem.Qty;
              if (noUnitPrice) {
                qty += GetBaseComponentQty(trContainer,cmpID, act);
              } else {
                qty += GetTotalComponentQtyAsUsedInProjAccum(trContainer,cmpID, act);              
              }
            }
          }
        }
      }
    }

    return qty;
  }
  
  // reflect the changes in SyncIdealComponent
  public double GetTotalComponentQtyAsUsedInProjAccum(ITransferItemActivityDoc itemAct, ITransferItemActivitiesDoc parent, ITransferContainerDoc container, int cmpID, double itemQty, bool isHomeowner, bool isCredit) {
    // The activity is copied and the copy is repriced from components with unrounded labor burden.
    // For each matching assembly, the quantity is itemQty divided by the yield, scaled by the
    // original activity's total for that component kind over the copy's total. Example: itemQty
    // 100 and yield 4 give 25; a labor total of 90 on the original against 100 on the copy scales
    // that to 22.5.
    double qty = 0.0;
    ITransferItemActivityDoc itemActCpy = parent.CreateItem();
    itemAct.CopyTo(itemActCpy);

    itemActCpy.RepriceFromComponents(container);
    itemActCpy.RecomputeLabBurForProjItemActUnrounded(container, Estimate);

    var itemAssemblies = itemAct.ItemAssemblies;

    // An activity with no assemblies gives 0, with the credit sign applied.
    if (!itemAssemblies.Items.Any()) {
      return (isCredit ? -qty : qty);
    }

    foreach (var itemAssembly in itemAssemblies.Items) {
      var cmp = container.Components.GetByID(itemAssembly.CmpID);      
      // A component the container cannot find gets a reference ID of 0, so it matches only when
      // cmpID is 0.
      var refCmpID = cmp != null ? cmp.RefID : 0;

      if (cmpID == refCmpID) {
        double sptRate = itemAssembly.GetSptRate(container);
        double yield = Calculate.Yield(itemAssembly.DirectYield, sptRate);

        double qtyTmp = 0;
        // A zero yield adds 0 instead of dividing. Likewise, a zero total on the repriced copy
        // makes the ratio 0 rather than dividing by it.
        if (SysMath.CompareDoubles(yield, 0.0) != 0) {
          qtyTmp = itemQty / yield;

          if (cmp is ITransferLaborComponentDoc) {
            double labTotActCpy = itemActCpy.GetLabTotal(isHomeowner);
            double mltLabTotLAC = (SysMath.CompareDoubles(labTotActCpy, 0.0) == 0) ? 0.0 : itemAct.GetLabTotal(isHomeowner) / labTotActCpy;
            qtyTmp *= mltLabTotLAC;
          }
          else if (cmp is ITransferMaterialComponentDoc) {            
            // Material uses the non-contractor-supplied total or the contractor-supplied total,
            // depending on the component's ContractorSupplied flag. Equipment uses the equipment
            // totals the same way.
            if (!cmp.ContractorSupplied) {
              double matNCS = itemActCpy.MatNCS;              
              double mltMatNCS = (SysMath.CompareDoubles(matNCS, 0.0) == 0) ? 0.0 : itemAct.MatNCS / matNCS;
              qtyTmp *= mltMatNCS;
            } else {
              double mat = itemActCpy.MatCS;
              double mltMat = (SysMath.CompareDoubles(mat, 0.0) == 0) ? 0.0 : itemAct.MatCS / mat;
              qtyTmp *= mltMat;
            }
          } 
          else if (cmp is ITransferEquipmentComponentDoc) {
            double eq = itemActCpy.Equipment;
            double mltEq = (SysMath.CompareDoubles(eq, 0.0) == 0) ? 0.0 : itemAct.Equipment / eq;
            qtyTmp *= mltEq;
          }
        }

        qty += qtyTmp;
      }
    }

    return (isCredit ? -qty : qty);
  }

  public bool SummaryItemBSCIsAvailable(ISumItemDoc sumItem) {
    // Defaults onlyIfApplied to true, the form used when choosing a component to receive BSC.
    return SummaryItemBSCIsAvailable(sumItem, true);
  }

  public bool SummaryItemBSCIsAvailable(ISumItemDoc sumItem, bool onlyIfApplied) {
    // Operator precedence makes the last test (BSCDontApply && onlyIfApplied), so BSCDontApply
    // matters only when onlyIfApplied is true. Credit, homeowner and price-noted summaries are
    // always refused.
    if (sumItem.IsCredit || sumItem.IsHomeowner || sumItem.PriceNote.Length > 0 || sumItem.BSCDontApply && onlyIfApplied)
      return false;

    int sumID = sumItem.ID;
    // Without onlyIfApplied, any summary passing the first test qualifies. With it, the summary
    // must also not be completely excluded and must have a running total quantity above 0.
    return !onlyIfApplied || 
           (!IsSummaryItemCompletelyExcluded(null, sumID) &&
            SysMath.CompareDoubles(GetSumItemTotalQty(sumID), 0) > 0);
  }

  public void GetCoverageIDs(IItemDoc item, out int covID, out int subCovID) {
    // Both IDs start at 0 and stay 0 when the item's part or its summary is missing. Images and
    // sounds carry only a coverage ID, and any other item type throws.
    covID = subCovID = 0;
    switch (item.Type) {
      case ItemDocType.SummaryRef:
        IItemSummaryRefDoc summaryRef;
        ISumItemDoc sumItemDoc;
        if (item.GetSummaryRef(out summaryRef) && Estimate.Get(summaryRef.SumRef, out sumItemDoc))
        {
          covID = sumItemDoc.CoverageID;
          subCovID = sumItemDoc.SublimitCoverage;
        }
        return;
      case ItemDocType.Note:
        IItemNoteDoc itemNote;
        if (item.GetNote(out itemNote)) {
          covID = itemNote.CoverageID;
          subCovID = itemNote.SublimitCoverage;
        }
        return;
      case ItemDocType.Image:
        IItemImageDoc itemImage;
        if (item.GetImage(out itemImage)) {
          covID = itemImage.CoverageID;
        }
        return;
      case ItemDocType.Sound:
        IItemSoundDoc itemSound;
        if (item.GetSound(out itemSound)) {
          covID = itemSound.CoverageID;
        }
        return;
      default:
        throw new Exception("Unknown Item type in GetCoverageIDs");
    }
  }

  public void ResolveCoverageIDs(Jalterel.Core.Project.Busi.Transfer.ITransferItemDoc trItem, bool allowZeroCovID, out int coverageID, out int subCoverageID) {
    Estimate.ResolveUnknownCoverageIDs(trItem.KnownCoverageID, trItem.CoverageName, trItem.CoverageBaseType, trItem.KnownSubLimitCoverageID, trItem.SubLimitCoverageName, allowZeroCovID, out coverageID, out subCoverageID);
  }

  public bool GetSubroom0Desc(int grpID, out string desc) {
    // The root grouping is described by the project code. Other groupings use their translated
    // description, or their code when the description is empty.
    if (grpID == Estimate.RootGroup.ID) {
      desc = Estimate.Info.ProjCode;
      return true;
    }

    IGroupingDoc grp;
    if (Estimate.Get(grpID, out grp)) {
      desc = grp.Desc.Length == 0 ? grp.Code : GetGeneralDataProvider().GetTranslator().GrpDescToDisplay(grp.Desc);
      return true;
    }

    desc = null;
    return false;
  }

  public bool GetVariableValue(IDimDoc dim, string var, out object result) {
    // Trailing digits select a subroom. For 'F2' the scan runs back from '2' to 'F', reads subroom
    // 2 and asks the subroom overload for 'F'. Names without trailing digits come from the room
    // totals, except SH, HH, WW, LL, SQ and R, which are read from subroom 0. Unknown names return
    // false with result 0.0.
    result = 0.0;
    int len = var.Length;
    int ch = len - 1;
    IDimVarsSumDoc vars;
    bool bgetVar;
    double answer;
    int srNum;
    string variable;
    bool isRoomAvailable;

    if (Char.IsDigit(var[ch])) {
      // The scan stops at index 0 even when that character is a digit, so at least the first
      // character stays in the variable name.
      for (; (Char.IsDigit(var[ch])) && ch > 0; ch--) ;
      try {
        srNum = Convert.ToInt32(var.Substring(ch + 1));
        variable = var.Substring(0, ch + 1);
        isRoomAvailable = GetVariableValue(dim, srNum, variable, out result);
      }
      catch (OverflowException) {
        isRoomAvailable = false;
      }
    }
    else {
      vars = dim.DimVarsSum;
      // Uppercasing makes the room-level match case-insensitive. The subroom overload uppercases
      // its own name as well.
      var = var.ToUpper();
      switch (var) {
        case "W":
          bgetVar = vars.GetWallSquareFootage(out answer);
          break;
        case "C":
          bgetVar = vars.GetCeilingSquareFootage(out answer);
          break;
        case "WC":
          bgetVar = vars.GetSquareFootageOfWallsAndCeiling(out answer);
          break;
        case "F":
          bgetVar = vars.GetFloorSquareFootage(out answer);
          break;
        case "PC":
          bgetVar = vars.GetPerimeterOfCeiling(out answer);
          break;
        case "PF":
          bgetVar = vars.GetPerimeterOfFloor(out answer);
          break;
        case "SY":
          bgetVar = vars.GetSquareYards(out answer);
          break;
        case "LW":
          bgetVar = vars.GetLongWallSquareFootage(out answer);
          break;
        case "SW":
          bgetVar = vars.GetShortWallSquareFootage(out answer);
          break;
        case "SH":
        case "HH":
        case "WW":
        case "LL":
        case "SQ":
        case "R":
          // these room variables are checked against subroom 0
          return GetVariableValue(dim, 0, var, out result);
        case "V":  // Room volume
          bgetVar = vars.GetVolume(out answer);
          break;
        default:
          bgetVar = false;
          answer = 0.0;
          break;
      }
      if (bgetVar) result = answer;
      return bgetVar;
    }
    return isRoomAvailable;
  }

  public bool GetVariableValue(IDimDoc dim, int srNum, string var, out object result) {
    result = 0.0;
    IDimSubroomDoc subRm;

    // ElementAtOrDefault returns null for a subroom number past the end, which gives false with
    // result 0.0.
    subRm = dim.Items.ElementAtOrDefault(srNum);
    if ( subRm == null ) {
      return false;
    }
    bool bgetVar, brc;
    double answer;

    var = var.ToUpper();
    switch (var) {
      case "W":
        bgetVar = subRm.GetWallSquareFootage(out answer);
        break;
      case "C":
        bgetVar = subRm.GetCeilingSquareFootage(out answer);
        break;
      case "WC":
        bgetVar = subRm.GetSquareFootageOfWallsAndCeiling(out answer);
        break;
      case "F":
        bgetVar = subRm.GetFloorSquareFootage(out answer);
        break;
      case "PC":
        bgetVar = subRm.GetCeilingPerimeter(out answer);
        break;
      case "PF":
        bgetVar = subRm.GetFloorPerimeter(out answer);
        break;
      case "SY":
        bgetVar = subRm.GetSquareYards(out answer);
        break;
      case "LW":
        bgetVar = subRm.GetLongWallSquareFootage(out answer);
        break;
      case "SW":
        bgetVar = subRm.GetShortWallSquareFootage(out answer);
        break;
      case "LL":
        bgetVar = subRm.GetRoomLength(out answer);
        break;
      case "WW":
        bgetVar = subRm.GetWallWidth(out answer);
        break;
      case "HH":
        bgetVar = subRm.GetRoomHeight(out answer);
        break;
      case "SH":
        bgetVar = subRm.GetHeightOfShortWall(out answer);
        break;
      case "SQ":
        bgetVar = subRm.GetSquare(out answer);
        break;
      case "R":
        bgetVar = subRm.GetRidge(out answer);
        break;
      case "V":
        bgetVar = subRm.GetVolumeOfRoom(out answer);
        break;
      default: // Otherwise check ABSymbolTree3Doc for the variable.
        // Names that no case above knows are asked of the subroom's XpertVars. The answer object
        // is returned as is, so the result need not be a double.
        ABQuestion q = new ABQuestion(var);
        ABAnswer a = new ABAnswer();
        ABPair p = new ABPair(q, a);
        if (subRm.XpertVars.GetAnswer(p)) {
          result = p.Answer.Answer;
          brc = true;
        }
        else {
          brc = false;
        }
        return brc;
    }

    result = answer;
    return bgetVar;
  }

  public bool GetVariableValueForGrp(int groupId, int itemId, string variable, out object retValue, bool trySketchOnly, IGeneralDataProvider provider, ITransferItemDoc trItem = null) {
    // Forwards with treatMissingAsOK false.
    return GetVariableValueForGrp(groupId, itemId, variable, out retValue, trySketchOnly, false, provider, trItem);
  }

  public bool GetVariableValueForGrp(int grpID, int itemID, string variable, out object retValue, bool trySketchOnly, bool treatMissingAsOK, IGeneralDataProvider provider, ITransferItemDoc trItem = null) {
    // retValue is 0.0 on every path that does not set it.
    retValue = 0.0;
    IGroupingDoc group;
    if (!Estimate.Get(grpID, out group)) {
      return false;
    }

    // 'GLA' in any letter case returns the estimate's gross living area when that feature is
    // available. Otherwise it is looked up like any other name.
    if (string.Compare(variable, "GLA", StringComparison.CurrentCultureIgnoreCase) == 0) {      
      if (provider.IsAvailable(AvailableEnum.GrossLivingArea)) {
        retValue = Estimate.Prm.GrossLivingArea;
        return true;
      }
    }

    if (group.Source != GroupingSource.Sketch) {
      // For groupings not drawn from a sketch, trySketchOnly returns true without a lookup and
      // leaves retValue at 0.0; otherwise the grouping's dimensions decide.
      return (trySketchOnly || GetVariableValue(group.Dim, variable, out retValue));
    }

    if ((!trySketchOnly) && GetVariableValue(group.Dim, variable, out retValue)) {
      return true;
    }

    // When the sketch grouping's dimensions do not supply SW or LW, they are reported as found
    // with retValue 0.0 and the sketch is not consulted.
    if ((variable == "SW") || (variable == "LW")) {
      return true;
    }

    // We've determined that the group source is a sketch and failed to lookup the group dimension variable.
    // Lets consult the sketch for the missing values.
    double retValue2;
    // The grouping ID is cast to uint for the sketch, and treatMissingAsOK and trItem are passed
    // through unchanged.
    if (!GetSketchVariable((uint)grpID, itemID, variable, out retValue2, treatMissingAsOK, trItem)) {
      return false;
    }

    retValue = retValue2;
    return true;
  }

  public GroupMarks EstItemsGroupMarks {
    get {
      // Built once from Estimate.UI and then returned unchanged. Later changes to the stored
      // marked members or to the current grouping are not picked up by this object.
      if (_estItemsGroupMarks != null) {
        return _estItemsGroupMarks;
      }

      _estItemsGroupMarks = (string.IsNullOrEmpty(Estimate.UI.MarkedGroupingMembers)) ?
        new GroupMarks() : new GroupMarks(Estimate.UI.MarkedGroupingMembers);

      // The current grouping, or the root when that value is 0, is always marked in addition to
      // the stored members.
      int grpID = Estimate.UI.CurrentGrouping;
      if (grpID == 0) {
        grpID = Estimate.RootGroup.ID;
      }

      _estItemsGroupMarks.Mark(grpID);
      return _estItemsGroupMarks;
    }
  }

  /// <summary>
  /// Collects names from the grouping up to the root, child first. The root adds the project code
  /// only when includeRootGrp is set or the list is still empty, so asking for the root itself
  /// yields the project code. A missing grouping gives an empty list.
  /// </summary>
  private void BuildGroupPath(int grpID, bool useDesc, bool includeRootGrp, out List<string> grpPath) {
    grpPath = new List<string>();
    IGroupingDoc grp;
    if (!Estimate.Get(grpID, out grp)) {
      return;
    }

    while (true) {
      IGroupingDoc parent;
      if (!Estimate.GetParentOfGroupingDoc(grp, out parent)) {
        if (includeRootGrp || grpPath.Count == 0) { // If no parents, this is the root
          grpPath.Add(Estimate.Info.ProjCode);
        }
        break;
      }

      // Otherwise, its a subgrp we need.
      string part = "";
      // With useDesc, a nonempty translated description is used. An empty one, or useDesc false,
      // falls back to the grouping code.
      if (useDesc) {
        part = grp.Desc;
        part = GetGeneralDataProvider().GetTranslator().GrpDescToDisplay(part);
        if (part.Length > 0) {
          grpPath.Add(part);
        }
      }

      if (part.Length == 0) {
        part = grp.Code;
        grpPath.Add(part);
      }

      // Steps to the parent. The loop ends on the next pass, when the root, which has no parent,
      // is reached.
      Estimate.GetParentOfGroupingDoc(grp, out grp);
    }
  }

  public string BuildGroupPath(int grpID, bool useDesc, bool includeRootGrp) {
    const string delimiter = "  -  ";
    return BuildGroupPath(grpID, useDesc, includeRootGrp, delimiter);
  }

  public string BuildGroupPath(int grpID, bool useDesc, bool includeRootGrp, string delimiter) {
    List<string> grpPath;
    this.BuildGroupPath(grpID, useDesc, includeRootGrp, out grpPath);

    string ret = "";
    // Joins the child-first list in reverse order. Example: project P1, grouping Kitchen under the
    // root, a subgroup with code SR1 and no description, root included: "P1  -  Kitchen  -  SR1".
    for (int i = (grpPath.Count - 1); i >= 0; i--) {
      ret += grpPath[i];
      if (i > 0) ret += delimiter;
    }
    return ret;
  }

  public int GetGroupingIDForItem(int itemID) {
    IItemDoc item;
    IGroupingDoc grp;
    // 0 when the item cannot be found; otherwise the ID of the grouping holding it.
    if (!Estimate.Get(itemID, out item, out grp)) {
      return 0;
    }

    return grp.ID;
  }

  public List<int> GetGroupIDs(string description) {
    List<int> grps = new List<int>();
    GetGroupIDs(Estimate.RootGroup, grps, description);
    return grps;
  }

  /// <summary>
  /// Pre-order over the whole tree. A null description collects every grouping; otherwise only
  /// groupings whose Desc matches exactly, case-sensitively, are collected.
  /// </summary>
  private static void GetGroupIDs(IGroupingDoc grp, List<int> grps, string description) {
    if (description != null) {
      if (grp.Desc == description) {
        grps.Add(grp.ID);
      }
    }
    else {
      grps.Add(grp.ID);
    }

    foreach (IGroupingDoc subGrp in grp.GroupingItems) {
      GetGroupIDs(subGrp, grps, description);
    }
  }
  
  public bool GetLastItemInGrp(int grpID, out int linLastID) {
    linLastID = 0;
    IGroupingDoc grpDoc;
    if (Estimate.Get(grpID, out grpDoc)) {
      // An empty grouping still returns true with linLastID 0. Only a missing grouping returns
      // false.
      IItemDoc item = grpDoc.Items.Items.LastOrDefault();
      linLastID = (item == null) ? 0 : item.ID; 
      return true;
    }    
    return false;
  }

  /// <summary>
  /// Make one grouping for regular description and labor minimum one for association
  /// </summary>
  /// <param name="grpID">ID of the labor minimum group</param>
  public IGroupingDoc CreateLaborMinimumGroup(int grpID)
  {
    // The new grouping gets the caller's ID, the code LABOR_MINS, RS.LABOR_MINIMUMS_APPLIED as
    // description, and non-room, non-sketch settings. Where it goes is left to the caller.
    IGroupingDoc laborMinGrp = Estimate.RootGroup.CreateGroupingItem();
    laborMinGrp.ID = grpID;
    laborMinGrp.Code = "LABOR_MINS";
    laborMinGrp.Desc = RS.LABOR_MINIMUMS_APPLIED;
    laborMinGrp.Type = GroupingType.NonRoom;
    laborMinGrp.SetIsSketchRoom(false);

    return laborMinGrp;
  }

  /// <summary>
  /// is this environment with the config we allow for labor min in the filter?
  /// </summary>
  /// <returns></returns>
  public bool AreLaborMinimumsFilterExcluded()
  {
    // Always false while the filter is inactive. With it active, the estimate's own setting wins,
    // and the provider default applies only when that setting is null.
    bool result = false;

    if (Estimate.EstFilter.Active)
    {
      bool? setting = Estimate.EstFilter.ExcludeLaborMinimumsInFilter;
      if (!setting.HasValue)
        setting = GetGeneralDataProvider().ExcludeLaborMinimumsInFilter();
      result = setting.GetValueOrDefault();
    }

    return result;
  }

  protected double GetLaborAmountForLaborMinimum(ITransferContainerWithItem trContainer)
  {
    var item = trContainer.Item;
    // Filtered-out items contribute no labor. Otherwise the labor part of the extended price is
    // returned, with labor burden included and taxes and additional charges left out. The result
    // is 0.0 when the price cannot be computed, and the error string is discarded.
    if (Estimate.EstFilter.Active && item.FilterExcluded)
      return 0.0;

    double laborAmount = 0.0;

    string errorStr;
    ExtendedPriceData extendedPriceData = new ExtendedPriceData();
    ExtendedPriceCalculator calc = new ExtendedPriceCalculator(
      Estimate.UseFixedCodeForDefect(DefectFlags.Defect49996),
      Estimate.UseFixedCodeForDefect(DefectFlags.Defect51664),
      Estimate.UseFixedCodeForDefect(DefectFlags.Defect27_2ResetReprice), 
      Estimate.UseFixedCodeForDefect(DefectFlags.RoundTaxesAndAddonsPerItemFlagSet),
      this.QuickLookup.UnitPriceDecPlaces,
      Estimate.UseFixedCodeForDefect(DefectFlags.Defect28ResetReprice) );

    if (extendedPriceData.GetFromTransferItem(
          calc,
          trContainer, 
          dontComputeWaste: false, 
          act: item.Act,
          skipCategoryForRemove: false, 
          incLabBur: true,
          incTaxes: false,
          incAddlCharges: false,
          covBaseType: Estimate.Prm.LaborEfficienciesTypeValue, 
          catForRemove: Estimate.EmbeddedPL.CategoryForRemove,
          errorMsg: out errorStr))
    {
      laborAmount = extendedPriceData.Labor;
    }
    
    return laborAmount;
  }

public bool LIN_ObjectDel(
  IItemDoc item,
  int grpID,
  bool fromModification,
  bool updateUI,
  bool laborMinChanged
  ) {

  int linID = item.ID;
  // Accumulation is read before the deletion, since the item cannot be looked up afterwards. The
  // UI is notified while the item still exists.
  bool itemAccumulateInIS = LIN_DoesItemAccumulateInInitialSettlement(item.ID);
  UIExchangeEDCommLineItemPreRemoval(linID);

  double qty;
  int sumID;
  // LIN_DirectDel reports the summary ID and quantity of the removed reference. Notes, images and
  // sounds come back with sumID 0 and take the else branch below.
  if (!LIN_DirectDel(linID, out sumID, out qty, fromModification, laborMinChanged)) {
    return false;
  }

  QuickLookup.RemoveScenario(linID);  // Remove the Line item scenario from Quick Lookup.

  if (sumID != 0) {
    ISumItemDoc sumItemDoc;
    if (Estimate.Get(sumID, out sumItemDoc)) {
  
      // Decrease the qty from summary item only if item accumulates to contribute to summary item.
      if (itemAccumulateInIS) {
        // Subtracts what AddGrpRoomItemIntoQuickLookup added. Example: 8 units costing 200.00 give
        // -8 and -200.00 on the summary, and -200.00 on the grouping and the estimate total.
        double subCost = -GetExtendedCost(sumID, qty);

        double subQty = -qty;
        AddQtyAndAmtToSummary(sumID, subQty, subCost);
        AddTotToGrp(grpID, subCost);

      }

      // Store the category being referenced by the summary item
      string cat = sumItemDoc.Cat;
      // The category code is read before the summary may be deleted below. The link is removed
      // first so that IsSummaryBeingReferenced counts only the lines that remain.
      QuickLookup.RemoveSumLinLink(sumID, linID);

      // Delete summaryItem if they are no longer relevant, that is their quantity has been decreased to zero anywhere
      if (!IsSummaryBeingReferenced(sumID)) {
        // SUM_DirectDel also drops the components and support events that this summary was the
        // last to use. A summary that stays gets its component quantities reset instead.
        SUM_DirectDel(sumID);
      }
      else {
        ResetComponentQuantities(sumID);
      }

      // Even being a removed item we want to consider for accumulation those items it has been replaced
      if (itemAccumulateInIS) {
        // Items this one replaced may now accumulate again; those that do get their quantity and
        // cost added back. The stored link flags of replaced items are then refreshed in every
        // case.
        UpdateReplacedItemsContributionToTotals(item.Replaces);
      }

      UpdateReplacedQlItemAccumulationFlag(item.Replaces);

      // If there are no longer dependant items for the category remove it
      RemoveCategoryIfNotReferenced(cat);
      ModifyPCAReconTable(sumID);
    }
    // If there are no line items referencing the salvage, delete it
    if (Estimate.Prm.SalvageOption == SalvageOptionEnum.LineItemsSum && !fromModification) {
      // Outside a modification, the line's salvage entry is set to 0.0 when salvage is summed from
      // line items.
      QuickLookup.SetSalvage(item.ID, 0.0);
    }

    if (updateUI) {
      UIExchangeEDCommRefreshLineItems();
      UIExchangeEDCommRefreshGroupingTotal();
      UIExchangeEDCommRefreshSummary();
    }
  }
  else { // Indicate zero quantity item deletion with refresh only, so as to enable item total grid refresh.
      // Items without a summary only refresh the line list, whatever updateUI says.
      UIExchangeEDCommRefreshLineItems();
  }

    // The -1 count change is raised only for summary-referencing items deleted on their own, not
    // as part of a modification.
    if (!fromModification && item.Type == ItemDocType.SummaryRef)
    {
        HandleItemsChanged(grpID, -1);
    }

    return true;
}

public bool LIN_DirectDel(int itemID, out int sumID, out double qty, bool fromModification, bool laborMinChanged) {
  // Outputs start at 0 and are filled from the summary reference before the raw delete. A missing
  // item returns false and removes nothing.
  sumID = 0;
  qty = 0.0;

  IItemDoc item;
  if (!Estimate.Get(itemID, out item)) {
    return false;
  }

  IItemSummaryRefDoc sumRef;
  if (item.GetSummaryRef(out sumRef)) {
    qty = sumRef.Qty;
    sumID = sumRef.SumRef;
  }

  return LIN_ObjectDirectDel(itemID, fromModification, laborMinChanged);
}

  // determine if summaryItem are being referenced by line items
  public bool IsSummaryBeingReferenced(int sumID) {
    // Counts QuickLookup links only, so it has to follow RemoveSumLinLink for the line being
    // removed.
    return (QuickLookup.GetSumNumLinLinks(sumID) > 0);
  }

  // Delete any summaryItem not being referenced by any line item
  public bool SUM_DirectDel(int sumID) {
    ISumItemDoc sumItemDocToRemove;
    if (!Estimate.Get(sumID, out sumItemDocToRemove)) {
      return false;
    }

    // The original is removed from the list before the copy's assemblies are processed, so checks
    // made through Estimate, such as IsSptBeingReferenced, run after this summary has left the
    // list.
    ISumItemDoc sumItemDocCpy = Estimate.EmbeddedPL.SumItems.CreateItem();
    sumItemDocToRemove.CopyTo(sumItemDocCpy);

    // Iterating over the copy and making changes over the original avoids index out of range exception.
    Estimate.EmbeddedPL.SumItems.Items.Remove(sumItemDocToRemove);
    
    // Determine if component and support event, which is part of assembly, must be deleted
    foreach (ISumActivityDoc sumActivityDoc in sumItemDocCpy.SumActivities.Items) {
      foreach(ISumAssemblyDoc sumAssemblyDoc in sumActivityDoc.SumAssemblies.Items) {        
          int remCmpID = sumAssemblyDoc.CmpRef;
          // Each component loses this summary's link. Once it has no links left it is deleted
          // through CMP_DirectDel, which may pick a new BSC component for its code.
          QuickLookup.RemoveCmpSumLink(remCmpID, sumID);
          if (!IsCmpBeingReferenced(remCmpID)) {
            CMP_DirectDel(remCmpID);
          }
          int remSptID = sumAssemblyDoc.SptRef;
          if (!IsSptBeingReferenced(remSptID)) {
            SPT_DirectDel(remSptID);
          }
       }        
    }

    return true;
  }

  // Determine components being referenced by summary items
  public bool IsCmpBeingReferenced(int cmpID) {
    // Uses the QuickLookup component-to-summary links, so it reflects RemoveCmpSumLink calls made
    // just before it.
    return (QuickLookup.GetCmpNumSumLinks(cmpID) > 0);
  }

  // Determine support events being referenced by summary items
  public bool IsSptBeingReferenced(int sptID) {
    return Estimate.GetTupledSumItemsUsingSptID(sptID).FirstOrDefault() != null;
  }

  // Delete a support event/rate
  public bool SPT_DirectDel(int sptID) {
    return Estimate.RemoveSupportingEvent(sptID);
  }


  // here so we can use the same logic in both methods
  protected void ResetComponentQuantities(int sumID) {
    // Resets the QuickLookup quantity of every component used by the summary's assemblies. A
    // missing summary is ignored.
    ISumItemDoc sumItemDoc;
    if (!Estimate.Get(sumID, out sumItemDoc)) {
      return;
    }

    foreach (ISumActivityDoc sumAct in sumItemDoc.SumActivities.Items) {
      foreach (ISumAssemblyDoc sumAssembly in sumAct.SumAssemblies.Items) {
        int remCmpID = sumAssembly.CmpRef;
        QuickLookup.ResetCmpQuantity(remCmpID);
      }
    }
  }

  private void UpdateReplacedItemsContributionToTotals(IEnumerable<int> replacedItemIDs) {
    // For each replaced item that now accumulates in the initial settlement and still has a
    // summary, adds its full quantity and extended cost to that summary and to the total of the
    // item's own grouping. A null list, and items failing any lookup, are skipped.
    if (replacedItemIDs == null)
      return;

    foreach (int repItemId in replacedItemIDs) {
      IItemDoc repLinItem;
      IItemSummaryRefDoc repLinItemSumRef;
      ISumItemDoc sumItemDoc;

      if (!LIN_DoesItemAccumulateInInitialSettlement(repItemId) ||
           !Estimate.Get(repItemId, out repLinItem) ||
           !repLinItem.GetSummaryRef(out repLinItemSumRef) ||
           !Estimate.Get(repLinItemSumRef.SumRef, out sumItemDoc)) {
        continue;
      }

      int sumId = repLinItemSumRef.SumRef;
      double qty = repLinItemSumRef.Qty;
      double cost = GetExtendedCost(sumId, qty);

      AddQtyAndAmtToSummary(sumId, qty, cost);

      int grpId = GetGroupingIDForItem(repLinItem.ID);
      AddTotToGrp(grpId, cost);
    }
  }

  private void UpdateReplacedQlItemAccumulationFlag(IEnumerable<int> replacedItemIDs) {
    if (replacedItemIDs == null)
      return;

    // Brings each replaced item's stored initial-settlement flag into line with its current state.
    // The plain ItemAccumulates flag on the link is left as it was.
    foreach (int repItemId in replacedItemIDs) {
      IItemDoc repLinItem;
      IItemSummaryRefDoc repLinItemSumRef;
      if (Estimate.Get(repItemId, out repLinItem) &&
           repLinItem.GetSummaryRef(out repLinItemSumRef)) {
        int prevSumItemID = repLinItemSumRef.SumRef;
        var prevQlLin = QuickLookup.GetSumLinLink(prevSumItemID, repLinItem.ID);
        prevQlLin.ItemAccumulatesInInitialSettlement = LIN_DoesItemAccumulateInInitialSettlement(repItemId);
      }
    }
  }

  protected void HandleItemsChanged(int groupId, int itemCountChange)
  {
      // Copying the delegate to a local before the null test means the handler that is invoked is
      // the same one that was tested.
      var handler = this.ItemsChanged;
      if (handler == null) return;
      var args = new ItemsChangedEventArgs(groupId, itemCountChange);
      handler(this, args);
  }

  public void LIN_AdjustAttachedAvailabilityNotes(IItemDoc item, IGroupingDoc group) {
    // Existing availability and upgrade notes attached to the item are deleted first, so each call
    // leaves at most one fresh note of the right kind.
    LIN_DeleteAttachedNote(item, group, ItemAutoCreatedType.AvailabilityNote);
    LIN_DeleteAttachedNote(item, group, ItemAutoCreatedType.AvailabilityUpgradeNote);
    ItemAutoCreatedType noteType = ItemAutoCreatedType.AvailabilityNote;
    string noteText = string.Empty;

    switch (item.Availability) {
      case ItemAvailabilityType.ItemPotentiallyAdded:
        noteText = RS.SCEN_ADDED(item.Scenario);
        break;
      case ItemAvailabilityType.ItemPotentiallyRemoved:
        noteText = RS.SCEN_REMOVED(item.Scenario);
        break;
      case ItemAvailabilityType.ItemPotentiallyReplacesAnother:
        noteText = RS.SCEN_REPLACES(GetReplacementItems(item.Replaces), item.Scenario);
        break;
      case ItemAvailabilityType.ItemReplacesAnother:
        noteText = RS.PERM_REPLACES(GetReplacementItems(item.Replaces));
        break;
      case ItemAvailabilityType.PotentialItemAdded:
        noteText = RS.PERM_ADDED;
        break;
      case ItemAvailabilityType.PotentialItemRemoved:
        noteText = RS.PERM_REMOVED;
        break;
      case ItemAvailabilityType.Upgrade:
      case ItemAvailabilityType.UpgradePwiWithAssociations:
      case ItemAvailabilityType.UpgradePwiNoAssociations:
        ISumItemDoc sumDoc;
        AdditionalCovType addlCovType;
        // The additional coverage type comes from the coverage of the item's summary. When either
        // lookup fails, None is used, which selects the plain upgrade wording.
        if (!Estimate.Get(Estimate.GetSumIDFromLinID(item.ID), out sumDoc) ||
             !Estimate.GetAdditionalCovType(sumDoc.CoverageID, out addlCovType)) {
          addlCovType = AdditionalCovType.None;
        }

        noteText = GetNoteTextForUpgradeItem(item.Availability, addlCovType, item.Replaces);
        noteType = ItemAutoCreatedType.AvailabilityUpgradeNote;
        break;
      default:
        IReadOnlySet<int> replacedBy;
        ItemReplacedByType replacedByType;
        // Other availabilities, Standard included, get a note only when the item is itself
        // replaced by another item (ItemReplacedByAnother). Otherwise no note is added.
        if (!QuickLookup.GetReplacedBy(item.ID, out replacedBy, out replacedByType)
             || replacedByType != ItemReplacedByType.ItemReplacedByAnother) {
          return;
        }
        else {
          noteText = RS.PERM_REPLACED(GetReplacementItems(replacedBy));
        }
        break;
    }

    // The note is inserted directly after the item, under the next free line ID, as an attached
    // auto-created note. It copies the item's availability, filter exclusion and sketch algorithm
    // type.
    ITransferContainerWithItem trContainer = CreateNewTransferContainerWithItem();
    trContainer.Item.Type = TransferItemType.Note;
    trContainer.Item.ItemNote.Text = noteText;
    trContainer.Item.Attached = true;
    trContainer.Item.ItemAutoCreated = noteType;
    trContainer.Item.Availability = item.Availability;
    trContainer.Item.FilterExcluded = item.FilterExcluded;
    trContainer.Item.SketchAlgorithmType = item.SketchAlgorithmType;
    LIN_InsertItemIgnoreSplit(group.ID, item.ID, Estimate.GetNextAvailLinID(true), trContainer, 0, LinInsertSource.Standard, false);
  }

  public bool LIN_DoesNoteTypeExist(IItemDoc item, IGroupingDoc group,ItemAutoCreatedType type,out int noteID) {
    // Scans only the attached items directly after the item and stops at the first unattached one;
    // noteID is -1 when no note of the type is found. An item not in the group gives IndexOf -1,
    // so the scan then starts at the group's first item.
    noteID = -1;

    int index = group.Items.Items.IndexOf(item) + 1;

    foreach (IItemDoc tmpItem in group.Items.Items.Skip(index)) {
      if (!tmpItem.Attached) {
        return false;
      }
      if (tmpItem.ItemAutoCreated == type) {
        noteID = tmpItem.ID;
        return true;
      }
    }
    return false;
  }

  public bool LIN_ChangeAvailability(int itemID, ItemAvailabilityType type, string scenario, IReadOnlySet<int> replaces) {
    IItemDoc itemDoc;
    IGroupingDoc grpDoc;
    if (!Estimate.Get(itemID, out itemDoc, out grpDoc)) {
      return false;
    }

    return LIN_ChangeAvailability(itemDoc, grpDoc, type, scenario, replaces);
  }

  public virtual bool LIN_ChangeAvailability(IItemDoc item, IGroupingDoc group, ItemAvailabilityType type, string scenario, IReadOnlySet<int> replaces) {
    // get the original accumulate value
    var origAvailType = item.Availability;
    // The old replacements and both accumulation states are captured before anything changes.
    // HandleItemScenarioReplaces and the final total adjustment compare against them.
    var oldReplaces = item.Replaces;
    bool wasAccumulatedInIS = LIN_DoesItemAccumulateInInitialSettlement(item.ID);
    // Snapshot of each old and new replaced item's initial-settlement accumulation, taken before
    // this item's replacements reach QuickLookup.
    Dictionary<int, bool> replacesOrigAccum = GetReplacesOrigAccum(oldReplaces, replaces);

    item.Availability = type;
    // The availability also spreads to each attached item that follows, stopping at the first
    // unattached one.
    int ind = (group.Items.Items.IndexOf(item) + 1);
    foreach (IItemDoc tmpItem in group.Items.Items.Skip(ind)) {
      if (!tmpItem.Attached) {
        break;
      }
      else {
        tmpItem.Availability = type;
      }
    }

    item.Scenario = scenario;
    int qlLinID = item.ID;
    QuickLookup.SetScenario(qlLinID, scenario); // Set the scenario for the line item.

    // Non-replacing availabilities clear Replaces in both the item and QuickLookup, while
    // replacing and upgrade availabilities store the given set. Types outside both lists, Excluded
    // among them, leave Replaces unchanged.
    switch (type) {
      case ItemAvailabilityType.Standard:
      case ItemAvailabilityType.ItemPotentiallyAdded:
      case ItemAvailabilityType.ItemPotentiallyRemoved:
      case ItemAvailabilityType.PotentialItemAdded:
      case ItemAvailabilityType.PotentialItemRemoved:
        item.Replaces = null;
        QuickLookup.SetReplaces(qlLinID, null);
        break;
      case ItemAvailabilityType.ItemPotentiallyReplacesAnother:
      case ItemAvailabilityType.ItemReplacesAnother:
      case ItemAvailabilityType.Upgrade:
      case ItemAvailabilityType.UpgradePwiWithAssociations:
      case ItemAvailabilityType.UpgradePwiNoAssociations:
        item.Replaces = replaces;
        QuickLookup.SetReplaces(qlLinID, item.Replaces);
        break;
    }

    switch (type) {
      case ItemAvailabilityType.ItemPotentiallyReplacesAnother:
      case ItemAvailabilityType.ItemReplacesAnother:
        // typeChanged true sends every old replaced item back to Standard, not only those dropped
        // from the set.
        HandleItemScenarioReplaces(oldReplaces, replaces, (origAvailType != type), replacesOrigAccum, scenario);
        break;
      default:
        // if the item used to replace others, those items are taken back to their original states
        // and accumulation work is performed.
        if (origAvailType == ItemAvailabilityType.ItemPotentiallyReplacesAnother ||
            origAvailType == ItemAvailabilityType.ItemReplacesAnother) {
          HandleItemScenarioReplaces(oldReplaces, replaces, (origAvailType != type), replacesOrigAccum, scenario);
        }
        break;
    }

    // Notes are rebuilt after the replacements settle, so their text lists the current set.
    LIN_AdjustAttachedAvailabilityNotes(item, group);

    bool nowAccumulatedInIS = LIN_DoesItemAccumulateInInitialSettlement(item.ID);
    // Totals move only when initial-settlement accumulation actually flipped. A change between two
    // accumulating types leaves them alone.
    if (nowAccumulatedInIS != wasAccumulatedInIS) {
      AccumulateChangedUpdateTotals(item, group, type, qlLinID, nowAccumulatedInIS, origAvailType);
    }   
    return true;
  }

  public bool LIN_ModifyItemNoPLCheck(int itemID, ITransferContainerWithItem newTrContainer, bool isReplacement, bool ZeroQtyOK) {
    return LIN_ModifyItemNoPLCheck(itemID, newTrContainer, false, isReplacement, ZeroQtyOK, true);
  }

  public bool LIN_ModifyItemNoPLCheck(int itemID, ITransferContainerWithItem newTrContainer, bool fromSketch, bool isReplacement, bool ZeroQtyOK, bool updateUI = true) {
    int splitID;
    // Fills recalcQty with true and retainPricingState with false, and discards the split ID.
    return LIN_ModifyItemNoPLCheck(itemID, newTrContainer, fromSketch, true, isReplacement, ZeroQtyOK, out splitID, false, updateUI);
  }
  public bool LIN_IsUpgradedItemContainingItemWithoutPWI(ITransferItemDoc trItem) {
    // For an upgraded item, loads each item that replaces it and returns true at the first one not
    // marked paid-if-incurred.
    if (QuickLookup.IsUpgradedItem(trItem.RefItemID)) {
      IReadOnlySet<int> replacedBy;
      ItemReplacedByType availType;
      if (QuickLookup.GetReplacedBy(trItem.RefItemID, out replacedBy, out availType)) {
        foreach (int replacedByID in replacedBy) {
          var replacedByContainer = CreateNewTransferContainerWithItem();
          replacedByContainer.Item.GetFromLinObj(replacedByContainer.Container, GetGeneralDataProvider().GetTranslator(),
                                            Estimate, replacedByID, null, ItemFlags.LinFill);
          if (!(replacedByContainer.Item.PaidIfIncurred)) {
            return true;
          }
        }
      }
    }

    return false;
  }

  public bool LIN_ShouldReduceUpgradeActivity(ITransferItemDoc trItem, ICollection<int> replacesIDs) {
    // True for a remove-and-replace ('&') upgrade item when at least one of the items it replaces
    // is also '&'.
    return (trItem.Act == "&" && trItem.Availability.IsUpgradeItem() && LIN_ContainsRemoveAndReplaceActivity(replacesIDs));
  }

  public bool LIN_ContainsRemoveAndReplaceActivity(ICollection<int> replacesIDs) {
    foreach (int replacedItem in replacesIDs) {
      var trContainer = CreateNewTransferContainerWithItem();
      trContainer.Item.GetFromLinObj(trContainer.Container, GetGeneralDataProvider().GetTranslator(),
        Estimate, replacedItem, null, ItemFlags.LinFill);
      if (trContainer.Item.Act == "&") {
        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// Makes exactly the same test as LIN_DoesItemAccumulate(IItemDoc).
  /// </summary>
  public bool LIN_ItemConsideredWhenDuplicateChecking(IItemDoc item) {
      // The item counts when it accumulates, is not replaced, and no active filter excludes it.
      return (DoesAvailabiltyTypeAccumulate(item.Availability)
        && !IsItemPermanentlyReplacedByAnotherInScenario(item.ID)
        && (!Estimate.EstFilter.Active ||
        (!item.FilterExcluded)));
  }

  // definition of exclusion is lack of accumulation.  A note whose parent is upgraded would accumulate IF
  // the note was not excluded via explicit means
  public bool LIN_IsItemExcluded(IItemDoc item, IItemDoc parentItem) {
    // Example: a non-accumulating attached note under an accumulating item is not excluded. It is
    // excluded only when neither accumulates, or, with no parent given, when the note alone does
    // not.
    bool ret = (!LIN_DoesItemAccumulate(item));
    if (parentItem != null) {
      ret &= (!LIN_DoesItemAccumulate(parentItem));
    }
    return ret;
  }

  public bool LIN_AppendItem(int grpID, int newItemID, ITransferContainerWithItem trContainer, int createdByID) {
    return LIN_AppendItem(grpID, newItemID, trContainer, createdByID, LinInsertSource.Standard, true);
  }

  public bool LIN_AppendItem(int grpID, int newItemID, ITransferContainerWithItem trContainer, int createdByID,
    LinInsertSource insertSource, bool recalcQty) {
    int splitID;
    return LIN_AppendItem(grpID, newItemID, trContainer, createdByID, insertSource, recalcQty, out splitID);
  }

  public bool LIN_AppendItem(int grpID, int newItemID, ITransferContainerWithItem trContainer, int createdByID,
    LinInsertSource insertSource, bool recalcQty, out int splitID) {
    // splitID stays -1 when the grouping is missing. The new item goes after the grouping's last
    // item, or with preceding ID 0 for an empty grouping, with ZeroQtyOK false and forceAppend
    // true.
    splitID = -1;
    int linLastID;
    if (GetLastItemInGrp(grpID, out linLastID)) {
      return LIN_InsertItem(grpID, linLastID, newItemID, trContainer, createdByID, insertSource, recalcQty, false, false, out splitID, true, true, true);
    }

    return false;
  }

  public bool LIN_DoesItemAccumulate(int linID) {
    IItemDoc item;
    // A missing item does not accumulate.
    return (Estimate.Get(linID, out item) &&
            item != null &&
            LIN_DoesItemAccumulate(item.Availability, linID, item.FilterExcluded));
  }

  public bool LIN_DoesItemAccumulate(IItemDoc item) {
    return LIN_DoesItemAccumulate(item.Availability, item.ID, item.FilterExcluded);
  }

  public bool LIN_DoesItemAccumulate(ItemAvailabilityType availability, int itemId, bool isItemFilterExcluded) {   
    // An item accumulates when its availability type accumulates, it is not permanently replaced
    // in a scenario, and no active filter excludes it. A filter-excluded item counts again once
    // the filter is turned off.
    return (DoesAvailabiltyTypeAccumulate(availability) &&
           !IsItemPermanentlyReplacedByAnotherInScenario(itemId) &&
           !(Estimate.EstFilter.Active && isItemFilterExcluded));
  }

  public bool LIN_DoesItemAccumulateInInitialSettlement(int linID) {
    IItemDoc item;
    return (Estimate.Get(linID, out item) &&
            item != null &&
            LIN_DoesItemAccumulateInInitialSettlement(item));
  }  

  public bool LIN_DoesItemAccumulateInInitialSettlement(IItemDoc item) {       
    // Initial settlement is stricter: PWI upgrade items, and items replaced with
    // UpgradedDoNotUseForSettlement, are left out even though they accumulate.
    var availType = item.Availability;

    if(!LIN_DoesItemAccumulate(availType, item.ID, item.FilterExcluded) ||
        availType == ItemAvailabilityType.UpgradePwiWithAssociations ||
        availType == ItemAvailabilityType.UpgradePwiNoAssociations) {
        return false;
    }

    IReadOnlySet<int> replacedBy;
    ItemReplacedByType type;
    if (this.GetReplacedBy(item.ID, out replacedBy, out type) &&
        type == ItemReplacedByType.UpgradedDoNotUseForSettlement) {
      return false;
    }

    return true;
  }

  public bool LIN_ShouldDisableDepreciationOptions(ITransferItemDoc trItem) {
    return LIN_ShouldDisableDepreciationOptions(trItem, false);
  }

  public bool LIN_ShouldDisableDepreciationOptions(ITransferItemDoc trItem, bool isSummary) {
    // Depreciation is disabled for items without a selector, for credit items, and for activities
    // that are illegal or cannot depreciate. It is then disabled for a visible replacement or PWI,
    // upgrade items, items upgraded from a non-PWI item, factored items, and flood estimates whose
    // coverage has IsRemovalProtection.
    var act = trItem.Act;
    if ((trItem.Sel.Length == 0) || 
        trItem.CreditItem ||
        !Jalterel.Core.Calculations.Activity.IsLegal(act) ||
        (!Jalterel.Core.Calculations.Activity.CanDepreciate(act))) {
        return true;
    }

    if ((trItem.MarkedForReplacement && IsReplacementVisible(trItem)) || 
        (trItem.PaidIfIncurred && IsPWIVisible(trItem))) {
      return true;
    }

    if (trItem.Availability.IsUpgradeItem()) {
      return true;
    }

    if (IsUpgradedFromNonPWIItem(isSummary, trItem)) {
      return true;
    }
    if (ShouldDisableDepreciationBecauseOfFactoring(trItem)) {
      return true;
    }

    ICoverageDoc coverage;
    return (Estimate.Info.IsFemaFlood() && (Estimate.Get(trItem.KnownCoverageID, out coverage) && coverage.IsRemovalProtection));
  }

  private bool ShouldDisableDepreciationBecauseOfFactoring(ITransferItemDoc trItem) {
    IGeneralDataProvider provider = GetGeneralDataProvider();

    // With roofing factor options available, an item marked ApplyFactor that passes its coverage's
    // factor filter disables depreciation.
    if (provider.IsAvailable(AvailableEnum.RoofingFactorOptions) && trItem.ApplyFactor && this.ShouldFactorItemFromOptions(trItem)) {
      return true;
    }

    ICoverageDoc coverage;
    // The coverage test applies only when none of the three item-factoring features is available.
    // With ToggleFactor, the coverage's ApplyFactor decides. Otherwise the item must apply a
    // factor strictly between 0 and 100, so a factor of 80 disables depreciation and a factor of
    // 100 or 0 does not.
    if (!provider.IsAvailable(AvailableEnum.FactorItems) &&
        !provider.IsAvailable(AvailableEnum.FactorOnlyReplaceItems) &&
        !provider.IsAvailable(AvailableEnum.FactorAllExceptRemoveItems) &&
        Estimate.Get(trItem.KnownCoverageID, out coverage))
    {
      if (provider.IsAvailable(AvailableEnum.ToggleFactor)) {
        if (coverage.ApplyFactor)
        {
          return true;
        }
      }
      else if (trItem.ApplyFactor && (coverage.Factor > 0) && (coverage.Factor < 100))
      {
        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// Returns true if the item is found to be in the filter and should have a factor applied to it.
  /// </summary>
  /// <param name="trItem"></param>
  /// <returns></returns>
  public bool ShouldFactorItemFromOptions(ITransferItemDoc trItem) {
    ICoverageDoc coverage;
    return this.ShouldFactorItemFromOptions(trItem, out coverage);
  }


  /// <summary>
  /// Returns true if the item is found to be in the filter and should have a factor applied to it.
  /// </summary>
  /// <param name="trItem"></param>
  /// <param name="coverage"></param>
  /// <returns></returns>
  public bool ShouldFactorItemFromOptions(ITransferItemDoc trItem, out ICoverageDoc coverage) {
    // A coverage that cannot be found means no factoring. Otherwise the coverage must apply a
    // factor and the item must pass its FactorItemFilter, with the provider's roof remove override
    // passed through.
    if (!Estimate.Get(trItem.KnownCoverageID, out coverage)) {
      return false;
    }

    return (coverage.ApplyFactor &&
        IsItemInFilter(coverage.FactorItemFilter, trItem.Cat, trItem.Sel, trItem.Act, Estimate.EmbeddedPL.CategoryForRemove, this.GetGeneralDataProvider().GetRoofFactorRemoveOverride()));
  }

  public static bool IsItemInFilter(string filter, string cat, string sel, string act, string catForRemove, bool filterRemoveItems = false) {
    // A null or empty filter lets every item in.
    if (string.IsNullOrEmpty(filter)) {
      return true;
    }

    return filter.IsTaxInList(cat, sel, act, catForRemove, filterRemoveItems);
  }

  public int? LIN_DeleteAttachedNote(IItemDoc item, IGroupingDoc group, ItemAutoCreatedType type) {
    // Deletes only the first attached item of the type directly after the item, through
    // LIN_ObjectDirectDel with no total bookkeeping. Returns null when none is found before the
    // next unattached item.
    int ind = group.Items.Items.IndexOf(item) + 1;

    foreach (IItemDoc tmpItem in group.Items.Items.Skip(ind)) {
      if (!tmpItem.Attached) {
        return null;
      }
      if (tmpItem.ItemAutoCreated == type) {
        LIN_ObjectDirectDel(tmpItem.ID, false, false);
        return tmpItem.ID;
      }
    }

    return null;
  }

  public bool LIN_InsertItemIgnoreSplit(int grpID, int preceedingItemID, int newItemID, ITransferContainerWithItem trContainer,
    int createdByID, LinInsertSource insertSource, bool oldItemReplacedNone)
  {
    int splitID;
    // Fixed arguments: recalcQty true, ZeroQtyOK false, calcChanged true, forceAppend false. The
    // split ID is discarded.
    return LIN_InsertItem(grpID,preceedingItemID,newItemID,trContainer,createdByID,insertSource,true,false,
      oldItemReplacedNone,out splitID,true,false);
  }

  public bool LIN_InsertItem(int grpID, int preceedingItemID, int newItemID, ITransferContainerWithItem trContainer,
    int createdByID, LinInsertSource insertSource, bool oldItemReplacedNone, out int splitID, bool updateUI = true) {
    return LIN_InsertItem(grpID,preceedingItemID,newItemID,trContainer,createdByID,insertSource,true,false,
      oldItemReplacedNone,out splitID,true,false,updateUI);
  }

  public bool GetTransferItem(IItemDoc item,ItemFlags flags, out ITransferContainerWithItem trItemContainer)
  {
    // The container is always created and returned, even when loading fails. Only
    // ErrorStatus.Success counts as true.
    trItemContainer = CreateNewTransferContainerWithItem();
    return trItemContainer.Item.GetFromLinObj(trItemContainer.Container,
      GetGeneralDataProvider().GetTranslator(),Estimate,item.ID,null,flags)==ErrorStatus.Success;
  }

  protected bool IsReplacementVisible(ITransferItemDoc trItem) {
    IGeneralDataProvider pro = GetGeneralDataProvider();
    // Shown only with the LineItemReplacement feature, for items that can be replaced or sit on
    // income-based coverage, and never for credit items.
    if (pro.IsAvailable(AvailableEnum.LineItemReplacement)) {
      if (trItem.CanBeReplaced || trItem.CoverageBaseType == CovBaseType.IncomeBasedCov) {
        return !trItem.CreditItem;
      }
    }
    return false;
  }

  private string GetReplacementItems(IEnumerable<int> items) {
    // Builds "code (desc)" entries joined by ", ", reusing one container for every load. Items
    // that fail to load are skipped and leave no separator behind.
    StringBuilder repItems = new StringBuilder();
    ITransferContainerWithItem trContainer = CreateNewTransferContainerWithItem();
    int count = 0;

    foreach (int item in items) {
      if (trContainer.Item.GetFromLinObj(trContainer.Container, GetGeneralDataProvider().GetTranslator(),
        Estimate, item, null, ItemFlags.Item) == ErrorStatus.Success) {
        if (count > 0) {
          repItems.Append(", ");
        }

        repItems.Append(Item.BuildCode(trContainer.Item.Cat, trContainer.Item.Sel));
        repItems.AppendFormat(" ({0})", trContainer.Item.Desc);
        ++count;
      }
    }

    return repItems.ToString();
  }

  public string GetNoteTextForUpgradeItem(ItemAvailabilityType availType, AdditionalCovType addlCovType, IEnumerable<int> replaces) {
    string txt = string.Empty;

    // Picks the text by upgrade kind and additional coverage type. Ordinance, Mold and None have
    // wording; any other coverage type, or a non-upgrade availability, yields an empty string.
    // Upgrade and UpgradePwiWithAssociations list the replaced items when there are any, while
    // UpgradePwiNoAssociations never does.
    switch (availType) {
      case ItemAvailabilityType.Upgrade:
        switch (addlCovType) {
          case AdditionalCovType.Ordinance:
            txt = replaces.Any() ? GetNoteTextForReplacementUpgradeItem(replaces, RS.CODE_UPGRADE_NOTE_W_ASSOCIATIONS) :
                                    RS.CODE_UPGRADE_NOTE_NO_ASSOCIATIONS;
            break;
          case AdditionalCovType.Mold:
            txt = replaces.Any() ? GetNoteTextForReplacementUpgradeItem(replaces, RS.GREEN_UPGRADE_NOTE_W_ASSOCIATIONS) :
                                    RS.GREEN_UPGRADE_NOTE_NO_ASSOCIATIONS;
            break;
          case AdditionalCovType.None:
            txt = replaces.Any() ? GetNoteTextForReplacementUpgradeItem(replaces, RS.UPGRADE_NOTE_W_ASSOCIATIONS) :
                                    RS.UPGRADE_NOTE_NO_ASSOCIATIONS;
            break;
        }
        break;
      case ItemAvailabilityType.UpgradePwiNoAssociations:
        switch (addlCovType) {
          case AdditionalCovType.Ordinance:
            txt = RS.CODE_UPGRADE_NOTE_PWI_NO_ASSOCIATIONS;
            break;
          case AdditionalCovType.Mold:
            txt = RS.GREEN_UPGRADE_NOTE_PWI_NO_ASSOCIATIONS;
            break;
          case AdditionalCovType.None:
            txt = RS.UPGRADE_NOTE_PWI_NO_ASSOCIATIONS;
            break;
        }
        break;
      case ItemAvailabilityType.UpgradePwiWithAssociations:
        switch (addlCovType) {
          case AdditionalCovType.Ordinance:
            txt = replaces.Any() ? GetNoteTextForReplacementUpgradeItem(replaces, RS.CODE_UPGRADE_NOTE_PWI_W_ASSOCIATIONS) :
                                    RS.CODE_UPGRADE_NOTE_PWI_NO_ASSOCIATIONS;
            break;
          case AdditionalCovType.Mold:
            txt = replaces.Any() ? GetNoteTextForReplacementUpgradeItem(replaces, RS.GREEN_UPGRADE_NOTE_PWI_W_ASSOCIATIONS) :
                                    RS.GREEN_UPGRADE_NOTE_PWI_NO_ASSOCIATIONS;
            break;
          case AdditionalCovType.None:
            txt = replaces.Any() ? GetNoteTextForReplacementUpgradeItem(replaces, RS.UPGRADE_NOTE_PWI_W_ASSOCIATIONS) :
                                    RS.UPGRADE_NOTE_PWI_NO_ASSOCIATIONS;
            break;
        }
        break;
    }

    return txt;
  }

  private string GetNoteTextForReplacementUpgradeItem(IEnumerable<int> replaces, Func<object, string> resource) {
    ITranslator trans = GetGeneralDataProvider().GetTranslator();
    StringBuilder replacements = new StringBuilder();
    int cnt = 0;

    foreach (int repl in replaces) {
      ISumItemDoc sumItem;
      // Each replaced line is described through its summary, and lines whose summary is missing
      // are skipped.
      if (Estimate.Get(Estimate.GetSumIDFromLinID(repl), out sumItem)) {
        string cat = sumItem.Cat;
        string sel = sumItem.Sel;
        string desc = trans.ItemDescToDisplay(cat, sel, sumItem.Desc, Estimate.EmbeddedPL.NonEnglishBased);
        // Descriptions longer than 30 characters are cut to 30 and get "...", so a 45-character
        // description becomes 33 characters.
        if (desc.Length > 30) {
          desc = desc.Substring(0, 30) + "...";
        }
        sel = trans.SelCodeToDisplay(cat, sel, Estimate.EmbeddedPL.NonEnglishBased);
        cat = trans.CatCodeToDisplay(cat, Estimate.EmbeddedPL.NonEnglishBased);
        replacements.Append(cnt > 0 ? String.Format(", {0}{1} {2}", cat, sel, desc) : String.Format("{0}{1} {2}", cat, sel, desc));
        ++cnt;
      }
    }

    // The resource receives the whole joined list as its single argument.
    return resource(replacements.ToString());
  }

  private bool AccumulateChangedUpdateTotals(
    IItemDoc item, 
    IGroupingDoc group, 
    ItemAvailabilityType type, 
    int itemID,
    bool accumulates, 
    ItemAvailabilityType oldType
    ) {
    // Cases where we just recalc to reflect operating costs
    bool oldTypeIsUpgradePwiNoAssociations = (oldType == ItemAvailabilityType.UpgradePwiNoAssociations || oldType == ItemAvailabilityType.UpgradePwiWithAssociations);
    // Moving into or out of a PWI upgrade type reprices the item instead. It is reloaded, its
    // PaidIfIncurred is set to the new state, and it is passed to LIN_ModifyItemNoPLCheck, whose
    // result is returned without the direct total change below. If loading fails, the direct
    // change runs.
    bool newTypeIsUpgradePwiNoAssociations = (type == ItemAvailabilityType.UpgradePwiNoAssociations || type == ItemAvailabilityType.UpgradePwiWithAssociations);

    // Here to determine upgrade scenario
    if (newTypeIsUpgradePwiNoAssociations != oldTypeIsUpgradePwiNoAssociations) {
      ITransferContainerWithItem trContainer = CreateNewTransferContainerWithItem();
      ErrorStatus success = trContainer.Item.GetFromLinObj(
        trContainer.Container, 
        GetGeneralDataProvider().GetTranslator(), 
        Estimate, 
        item, 
        group, 
        null, 
        ItemFlags.LinFill);

      if (success == ErrorStatus.Success) {
        trContainer.Item.PaidIfIncurred = newTypeIsUpgradePwiNoAssociations;
        return LIN_ModifyItemNoPLCheck(itemID, trContainer, true, true);
      }
    }

    // Removing from or adding back to item to accumulation.
    
    IItemSummaryRefDoc sumRef;
    // Items without a summary reference have no totals to move.
    if (!item.GetSummaryRef(out sumRef)) {
      return true;
    }

    int sumID = sumRef.SumRef;
    double qty = sumRef.Qty;
    double amt = GetExtendedCost(sumID, qty);

    // Example: an item with qty 10 and extended cost 250.00 that stops accumulating adds -250.00
    // to its grouping and -10 and -250.00 to its summary. Starting to accumulate adds the same
    // amounts with positive signs.
    if (!accumulates) {
      amt = -amt;
      qty = -qty;
    }

    int grpID = group.ID;
    AddTotToGrp(grpID, amt);
    AddQtyAndAmtToSummary(sumID, qty, amt);

    // The stored link flags are updated so that GetExtendedSummaryInfo and
    // IsSummaryItemCompletelyExcluded see the new state.
    var qlLinItem = QuickLookup.QLSums.GetLinLink(sumID, itemID);
    if (qlLinItem != null) {
      qlLinItem.ItemAccumulates = LIN_DoesItemAccumulate(itemID);
      qlLinItem.ItemAccumulatesInInitialSettlement = accumulates;
    }

    return true;
  }

  // removing/inserting/setting bindings to replaced items
  private void HandleItemScenarioReplaces(
    IEnumerable<int> oldReplaces, 
    IEnumerable<int> replaces, 
    bool typeChanged, 
    Dictionary<int, bool> replacesOrigAccum,
    string scenario
    ) {
    // Every affected replaced item goes back to Standard under the given scenario through
    // LIN_ChangeAvailability. Its totals then move if its initial-settlement accumulation differs
    // from the snapshot in replacesOrigAccum. When both sets exist, old items return if dropped or
    // if the type changed, and newly added items return too. Otherwise every item of whichever set
    // exists is processed.
    if (oldReplaces != null && replaces != null) {
      // removing items no longer in replaces
      // replaces contains old
      foreach (int id in oldReplaces) {
        if (typeChanged || !replaces.Contains(id)) {
          bool orig;
          // TryGetValue leaves orig false for any ID missing from the snapshot.
          replacesOrigAccum.TryGetValue(id, out orig);

          LIN_ChangeAvailability(id, ItemAvailabilityType.Standard, scenario, null);
          IItemDoc item;
          IGroupingDoc group;
          if (Estimate.Get(id, out item, out group)) {
            bool newValue = LIN_DoesItemAccumulateInInitialSettlement(id);

            if (orig != newValue) {
              AccumulateChangedUpdateTotals(item, group, ItemAvailabilityType.Standard, item.ID, newValue, ItemAvailabilityType.Standard);
            }
          }
        }
      }

      // inserting new items
      // replaces contains new items, not old
      foreach (int id in replaces) {
        if (!oldReplaces.Contains(id)) {
          bool orig;
          replacesOrigAccum.TryGetValue(id, out orig);

          LIN_ChangeAvailability(id, ItemAvailabilityType.Standard, scenario, null);
          IItemDoc item;
          IGroupingDoc group;
          if (Estimate.Get(id, out item, out group)) {
            bool newValue = LIN_DoesItemAccumulateInInitialSettlement(id);
            if (orig != newValue) {
              AccumulateChangedUpdateTotals(item, group, ItemAvailabilityType.Standard, item.ID, newValue, ItemAvailabilityType.Standard);
            }
          }
        }
      }
    }
    else {
      if (oldReplaces != null) {
        // removing items no longer in replaces, because they've ALL been removed
        // replaces contains old
        foreach (int id in oldReplaces) {
          bool orig;
          replacesOrigAccum.TryGetValue(id, out orig);
          LIN_ChangeAvailability(id, ItemAvailabilityType.Standard, scenario, null);
          IItemDoc item;
          IGroupingDoc group;
          if (Estimate.Get(id, out item, out group)) {
            bool newValue = LIN_DoesItemAccumulateInInitialSettlement(id);
            if (orig != newValue) {
              AccumulateChangedUpdateTotals(item, group, ItemAvailabilityType.Standard, item.ID, newValue, ItemAvailabilityType.Standard);
            }
          }
        }
      }


      if (replaces != null) {
        foreach (int id in replaces) {
          bool orig;
          replacesOrigAccum.TryGetValue(id, out orig);

          LIN_ChangeAvailability(id, ItemAvailabilityType.Standard, scenario, null);
          IItemDoc item;
          IGroupingDoc group;
          if (Estimate.Get(id, out item, out group)) {
            bool newValue = LIN_DoesItemAccumulateInInitialSettlement(id);
            if (orig != newValue) {
              AccumulateChangedUpdateTotals(item, group, ItemAvailabilityType.Standard, item.ID, newValue, ItemAvailabilityType.Standard);
            }
          }
        }        
      }
    }
  }

  /// <summary>
  /// Old replacements are added first and new ones only if not already present, so an ID in both
  /// sets is read once. Each value records whether that item accumulates in the initial settlement
  /// at the time of the call.
  /// </summary>
  private Dictionary<int, bool> GetReplacesOrigAccum(IEnumerable<int> oldReplaces, IEnumerable<int> newReplaces) {
    Dictionary<int, bool> dict = new Dictionary<int, bool>();

    if (oldReplaces != null)
    foreach(int id in oldReplaces) {
        dict.Add(id, LIN_DoesItemAccumulateInInitialSettlement(id));
    }

    if (newReplaces != null) {
      foreach(int id in newReplaces) {
        if (!dict.ContainsKey(id)) {
          dict.Add(id, LIN_DoesItemAccumulateInInitialSettlement(id));
        }
      }
    }

    return dict;
  }

  // Iterator to avoid load overhead.
  public IEnumerable<IItemNoteDoc> GetItemNotes(bool includeAttached, bool includeExcluded)
  {
    // Lazy: notes are found as the caller enumerates, in the same order as GetItemNoteItems.
    foreach (IItemDoc item in GetItemNoteItems(includeAttached, includeExcluded)) {
      yield return item.ItemNoteDoc;
    }
  }

  // Iterator to avoid load overhead.
  public IEnumerable<IItemDoc> GetItemNoteItems(bool includeAttached, bool includeExcluded) {
    return GetItemNoteItemsHelper(Estimate.RootGroup, includeAttached, includeExcluded);
  }

  private IEnumerable<IItemDoc> GetItemNoteItemsHelper(IGroupingDoc group, bool includeAttached, bool includeExcluded)
  {
    // The last unattached item seen in this grouping acts as parent for the attached notes after
    // it, so such a note is excluded only when it and that item both fail to accumulate. The
    // parent is null if an attached note comes before any unattached item.
    IItemDoc lastUnattachedItem = null;

    foreach (IItemDoc item in group.Items.Items)
    {
      if (!item.Attached)
        lastUnattachedItem = item;

      if (item.Type == ItemDocType.Note)
      {
        if (includeAttached || !item.Attached)
        {
          if (!includeExcluded && LIN_IsItemExcluded(item, item.Attached ? lastUnattachedItem : null))
            continue;

          yield return item;
        }
      }
    }

    // Subgroups are visited after the grouping's own items, depth-first.
    foreach (IGroupingDoc subGroup in group.GroupingItems)
    {
      foreach (IItemDoc item in GetItemNoteItemsHelper(subGroup, includeAttached, includeExcluded))
        yield return item;
    }
  }

  public double GetGeneralLossPolicyLimitTotal() {
    // processedCovIDs makes each shared-limit group count once. The first coverage met sums and
    // caps the whole group and marks its members, which are then skipped. Loss of use adds the
    // smaller of its total and its limit; for example, a total of 5000 with a limit of 3000 adds
    // 3000.
    double policyLimitTotal = 0d;
    HashSet<int> processedCovIDs = new HashSet<int>();
    ICoveragesDoc covsDoc = Estimate.Adm.CoverageLossInfo.Coverages;
    foreach (ICoverageDoc coverageDoc in covsDoc.GetList(true)) {
      int id = coverageDoc.ID;
      if (!processedCovIDs.Contains(id))
        policyLimitTotal += GetGeneralLossPolicyLimit(coverageDoc, ref processedCovIDs);     
    }
    policyLimitTotal += Math.Min(covsDoc.LossOfUseTotal, covsDoc.LossOfUseCovLimit);
    return policyLimitTotal;
  }

  public double GetGeneralLossPolicyLimit(ICoverageDoc coverageDoc, ref HashSet<int> processedCovIDs) {
    // Handle for covDoc not applying any limit.
    ILossDataDoc coverageLossData = coverageDoc.LossRecapData;
    // With limits off, each coverage contributes its own adjusted gross, uncapped, and nothing is
    // marked as processed.
    if (!Estimate.Adm.CoverageLossInfo.Coverages.ApplyLimits)
      return Calculate.AdjGenLossAmt(coverageLossData.GetRounded_RCL(), coverageLossData.GetRounded_NonRecDeprec(), coverageLossData.GetRounded_DeductApplied());

    double generalLoss = 0d;
    int covID = coverageDoc.ID;

    // Here we determine the policy limit sharing by covs, which tells the 
    // Coverage gross amount related to it's policy limits.
    SharedPolicyLimitCovList sharedPolicyLimitList = GetCovsSharingPolicyLimitWith(coverageDoc);

    if (sharedPolicyLimitList != null && sharedPolicyLimitList.Count > 0) {
      // The asked coverage is added back here, because GetCovsSharingPolicyLimitWith leaves it
      // out.
      sharedPolicyLimitList.Add(covID);

      foreach (int linkedCovID in sharedPolicyLimitList) {
        ICoverageDoc linkedCov;
        if (Estimate.Get(linkedCovID, out linkedCov)) {
          double gross = Calculate.AdjGenLossAmt(linkedCov.LossRecapData.GetRounded_RCL(),
              linkedCov.LossRecapData.GetRounded_NonRecDeprec(), linkedCov.LossRecapData.GetRounded_DeductApplied());
          double policyLimitCovAmt = Estimate.GetPolicyLimitAmount(linkedCov);
          // An additional coverage with a positive limit is first capped at that limit.
          if (linkedCov.IsAdditionalCoverage() && !SysMath.IsZeroOrNegative(policyLimitCovAmt) && SysMath.CompareDoubles(gross, policyLimitCovAmt) > 0) {
            gross = policyLimitCovAmt;
          }

          generalLoss += gross;
        }
        processedCovIDs.Add(linkedCovID);
      }

      // The group sum is then capped at the shared limit. Example: a shared limit of 10000 with
      // coverages at 6000 and 7000 gives 13000, reported as 10000.
      if (SysMath.CompareDoubles(generalLoss, sharedPolicyLimitList.SharedPolicyLimit) > 0)
        generalLoss = sharedPolicyLimitList.SharedPolicyLimit;
    }
    else {
      // Unshared case: the coverage's own adjusted gross, capped at its own limit.
      generalLoss = Calculate.AdjGenLossAmt(coverageLossData.GetRounded_RCL(), coverageLossData.GetRounded_NonRecDeprec(), coverageLossData.GetRounded_DeductApplied());
      double policyLimitCovAmt = Estimate.GetPolicyLimitAmount(coverageDoc);
      if (SysMath.CompareDoubles(generalLoss, policyLimitCovAmt) > 0)
        generalLoss = policyLimitCovAmt;
      processedCovIDs.Add(covID);
    }

    return generalLoss;
  }

  /// <summary>
  /// Splits a waste factor from a calculation. Cases to cover
  ///   2.51*A
  ///   2.51*(A)
  ///   A*1.22
  ///   (F3+11)*1.22
  /// </summary>
  public static bool SplitCalculation(string calc, out string baseCalc, out double waste) {
    // An empty baseCalc and a waste of 1.0 are the outputs on any false result. Accepted forms are
    // a lone variable (baseCalc is the whole text, waste 1.0), waste*variable, waste*(expression),
    // variable*waste and (expression)*waste, where waste is a parsed double that passes
    // IsLegitWasteRange.
    baseCalc = "";
    waste = 1.0;

    EvalHandlerAllVarsLegalHandler handler = new EvalHandlerAllVarsLegalHandler(EvaluatorFlags.StrictImpliedMultiply);
    Evaluator.Token[] tokens = Evaluator.Parse(calc, handler).ToArray();

    int tokenCount = tokens.Length;
    if (tokenCount == 0)
      return false;  // Should not happen but we will assume this is no good for the error case.

    Evaluator.Token token1 = tokens[0];

    // Here if 1 token left, then it should be a variable.
    // If variable, we return default values (no split).
    if (tokenCount == 1) {
      if (token1.Type != Evaluator.TokenType.Variable) {
        return false;
      }

      baseCalc = calc;
      return true;
    }

    // Look at variations where the we have tokenCount >= 2
    if (token1.Type == Evaluator.TokenType.Result) {
      if (!(token1.Result.Data is double))
        return false;

      // Example: "1.15*A" gives waste 1.15 and baseCalc "A", while "2.51*A" fails because 2.51
      // lies outside the waste range.
      var r = (double)token1.Result.Data;

      if (!IsLegitWasteRange(r))
        return false;

      Evaluator.Token token2 = tokens[1];
      if (token2.Type != Evaluator.TokenType.Binary)
        return false;

      // SubCase 1: 2.51*A
      if (token2.Reference == "*") {
        if (tokenCount == 2)
          return false;

        Evaluator.Token token3 = tokens[2];

        // This isn't a valid case.
        if (token3.Type == Evaluator.TokenType.Result)
          return false;

        // SubCase 2: 2.51*A
        if (token3.Type == Evaluator.TokenType.Variable) {
          if (tokenCount > 3)
            return false;
          waste = r;
          // baseCalc is the trimmed text from the variable's start. A variable followed by
          // anything more was already rejected by the token count.
          baseCalc = calc.Substring(token3.StartPosition).Trim();
          return true;
        }

        // Subcase 3: 2.51*(A)
        if (token3.Type != Evaluator.TokenType.Left)
          return false;

        int end;
        // The parenthesis opened at token index 2 must close on the last token. Example:
        // "1.5*(A+B)" has 7 tokens and the match is at index 6, giving waste 1.5 and baseCalc
        // "A+B".
        if (!FindMatchingRightParen(tokens, 3, out end) || end != (tokenCount-1))
          return false;

        waste = r;
        baseCalc = calc.Substring(token3.StartPosition+1, tokens[end].StartPosition - token3.StartPosition-1).Trim();
        return true;
      }
      // Consider: 2.51^2*A
      else {
        return false;
      }
    }
    // Consider: Variable*2.51
    else if (token1.Type == Evaluator.TokenType.Variable) {
      // Syntax dicates binary op follow if this token fmt is to conform.
      Evaluator.Token token2 = tokens[1];
      if (token2.Type != Evaluator.TokenType.Binary || token2.Reference != "*" || tokenCount == 2)
        return false;

      Evaluator.Token token3 = tokens[2];
      if (token3.Type != Evaluator.TokenType.Result)
        return false;

      if (!(token3.Result.Data is double))
        return false;

      var r = (double)token3.Result.Data;
      if (!IsLegitWasteRange(r))
        return false;

      // Should be out of scope.
      if (tokenCount > 3)
        return false;
      waste = r;
      // Example: "A*1.22" gives baseCalc "A", the trimmed text before the "*", and waste 1.22.
      baseCalc = calc.Substring(0, token2.StartPosition).Trim();
      return true;
    }

    // Consider: (A*2.51)*?
    else if (token1.Type == Evaluator.TokenType.Left) {
      int end;
      if (!FindMatchingRightParen(tokens, 1, out end))
        return false;
      // Exactly two tokens must follow the closing parenthesis. Example: "(F3+11)*1.22" has 7
      // tokens with the match at index 4, so 7 - 4 = 3, and the result is baseCalc "F3+11" with
      // waste 1.22.
      if ((tokenCount - end) != 3)
        return false;
      Evaluator.Token token2 = tokens[end + 1];
      Evaluator.Token token3 = tokens[end + 2];
      if (token2.Type != Evaluator.TokenType.Binary || token2.Reference != "*")
        return false;
      if (token3.Type != Evaluator.TokenType.Result)
        return false;
      if (!(token3.Result.Data is double))
        return false;

      var r = (double)token3.Result.Data;
      if (!IsLegitWasteRange(r))
        return false;

      waste = r;
      baseCalc = calc.Substring(token1.StartPosition+1, tokens[end].StartPosition - token1.StartPosition-1).Trim();
      return true;
    }
    return false;
  }

  private static bool IsLegitWasteRange(double r) {
    // A waste factor must be above 1.0 and at most 1.99. Both 1.0 itself and 2.0 are refused,
    // while 1.99 is accepted.
    return ((r > 1.0) && (r <= 1.99));
  }

  private static bool FindMatchingRightParen(Evaluator.Token[] tokens, int curPos, out int endPos) {
    endPos = 0;
    // curPos is the index just after the opening parenthesis, so the depth starts at 1. endPos is
    // the index where the depth returns to 0, or 0 with false when it never does.
    int stack = 1;
    int endTokenIndex = tokens.Length;
    for (int i = curPos; i < endTokenIndex; i++) {
      Evaluator.TokenType type = tokens[i].Type;
      if (type == Evaluator.TokenType.Left) {
        stack++;
      }
      else if (type == Evaluator.TokenType.Right) {
        stack--;
        if (stack == 0) {
          endPos = i;
          return true;
        }
      }
    }
    return false;
  }

  public bool IsReadOnly() {
    return _readOnly;
  }

  public static bool IsReadOnlyStatus(ProjectStatus estStatus, bool progressLock, bool sentToAltaBex) {
    // Any of these statuses, a progress lock or the sent flag makes an estimate read-only.
    return
         (
            (estStatus == ProjectStatus.Completed) ||
            (estStatus == ProjectStatus.Pended) ||
            (estStatus == ProjectStatus.Reassigned) ||
            (estStatus == ProjectStatus.Uploaded) ||
            (estStatus == ProjectStatus.Downloaded) ||
            (estStatus == ProjectStatus.Closed) ||
            (estStatus == ProjectStatus.CheckedOut) ||
            (estStatus == ProjectStatus.Review) || 
            progressLock || sentToAltaBex
         );
  }

  public bool IsReadOnlyStatus() {
    // Combines this object's own read-only flag with the estimate's status flags.
    return IsReadOnly()
     || IsReadOnlyStatus(Estimate.Info.Status, Estimate.Info.ProgressLock, Estimate.Info.SentToAltaBex);
  }

  public bool HasLaborMinimumChanged(ISumItemDoc sumItem, ITransferContainerWithItem newTrItem) {
    // Reports a change when the new item has no minimum but the summary had one (a nonzero ID), or
    // when the summary's minimum ID differs from the new minimum's RefID.
    ITransferMinimumDoc newItemMin = newTrItem.GetItemMinimum();

    if (newItemMin == null) {
      if (sumItem.LaborMinimumID != 0) {
        return true;
      }
    }
    else if (sumItem.LaborMinimumID != newItemMin.RefID) {
      return true;
    }

    return false;
  }

  public bool DoesLaborMinimumAlreadyExistInEstimate(ITransferMinimumDoc trMinDoc, out IMinimumDoc laborIMinimumDoc) {
    // A nonzero RefID is looked up directly, and the search below runs only for unreferenced
    // minimums.
    if (trMinDoc.RefID != 0) {
      return Estimate.Get(trMinDoc.RefID, out laborIMinimumDoc) && laborIMinimumDoc != null;
    }

    int foundId = Int32.MaxValue;
    laborIMinimumDoc = null;

    string matchCat = trMinDoc.Category;
    string matchSel = trMinDoc.Selector;
    double matchValue = trMinDoc.Amount;
    bool valueMatches = false;

    foreach (IMinimumDoc minDoc in Estimate.EmbeddedPL.Minimums.Items) {
      // you only know you have the right one in a coupla cases
      bool covSubCovMatch = ((minDoc.CoverageID == trMinDoc.KnownCoverageID) && (minDoc.SublimitID == trMinDoc.KnownSublimitID));

      // Among minimums with the same category and selector, one that matches coverage and sublimit
      // wins at once. Otherwise, amount-matching minimums beat the rest, and within each kind the
      // lowest ID wins. Example with amount 50 and IDs 5 (100), 3 (50), 7 (50) in that order: 5 is
      // taken, then 3, and 3 is kept.
      if (matchCat == minDoc.Category && matchSel == minDoc.Selector) {
        // this is going to be the first one found or we haven't found a final match yet

        if ((laborIMinimumDoc == null) ||
            covSubCovMatch ||
            ((minDoc.ID < foundId) && (!valueMatches || SysMath.CompareDoubles(minDoc.Amount, matchValue) == 0)) ||
            ((minDoc.ID > foundId) && !valueMatches && (SysMath.CompareDoubles(minDoc.Amount, matchValue) == 0))) {
          laborIMinimumDoc = minDoc;
          foundId = minDoc.ID;
          valueMatches = (SysMath.CompareDoubles(laborIMinimumDoc.Amount, matchValue) == 0);

          if (covSubCovMatch) {
            return true;
          }
        }
      }
    }

    return (laborIMinimumDoc != null);
  }

  public bool SketchesExist {
    get {
      // True when any sketch document is printable. A null SketchDocument counts as zero
      // documents.
      bool sktUDef = false;

      for (int idx = Estimate.SketchDocument?.DocCount ?? 0, index = 0; index < idx; index++) {
        sktUDef = IsSketchPrintable(index);
        if (sktUDef) {
          break;
        }
      }

      return sktUDef;
    }
  }

  public bool IsSketchLevel(int groupID) {
      // The grouping ID is cast to uint for the sketch, and having no sketch document means false.
      return Estimate.SketchDocument != null && Estimate.SketchDocument.IsLevel((uint)groupID);
  }

  private bool IsSketchPrintable(int docIndex) {        
    return Estimate.SketchDocument.IsPrintable(docIndex);
  }

  #region SummaryLevel
  private double GetActExtendedCost(
    ISumItemDoc sumItem, 
    ISumActivityDoc sumAct,
    double qty
    ) {
    // Summaries with a price note cost 0, and a missing activity gives a unit price of 0. The unit
    // price is taken without the credit sign, which GetExtendedCost applies afterwards, and 2 is
    // passed as the precision argument.
    if (sumItem.PriceNote.Length > 0) {
      return 0;
    }

    double unitPrice = 0;
    if (sumAct != null)
      unitPrice = SUM_GetActUnitPrice(sumAct, false, sumItem);

    return Calculate.ExtendedCost(unitPrice, qty, 2);
  }

  public double GetExtendedCost(int sumID, double qty) {    
    ISumItemDoc sumItem;
    if (!Estimate.Get(sumID, out sumItem)) {
      return 0;
    }

    // Special case is where we are removing and replacing an item. Here the components
    // and tax (based op-cost) must be computed based on the activities separatedly and then their total added
    string act = sumItem.Act;
    ISumActivitiesDoc sumItemActs = sumItem.SumActivities;
    double unitPrice;
    ISumActivityDoc sumItemActRem, sumItemActRep;
    double sumCostRem, sumCostRep;

    // Remove-and-replace ("&") prices its "+" and "-" activities separately and adds the two
    // extended costs, each passing through Calculate.ExtendedCost on its own. Any other activity
    // uses the summary activity with the same code.
    if (act == "&") {
      sumItemActRem = sumItemActs.GetSumActivityByActivity("+");
      sumCostRep = GetActExtendedCost(sumItem, sumItemActRem, qty);

      sumItemActRem = sumItemActs.GetSumActivityByActivity("-");
      sumCostRem = GetActExtendedCost(sumItem, sumItemActRem, qty);

      unitPrice = sumCostRem + sumCostRep;
    }
    else {    
      sumItemActRem = sumItemActs.GetSumActivityByActivity(act);
      unitPrice = GetActExtendedCost(sumItem, sumItemActRem, qty);    
    }

    // Apply credit if summary is set as credit.
    if (sumItem.IsCredit) {
      unitPrice = -unitPrice;
    }

    return unitPrice;
  }

  public bool IsItemInMarkedGrouping(int itemID, GroupMarks groupMarks) {
    // False when the item cannot be found; otherwise the answer depends only on whether its
    // grouping is marked.
    IItemDoc item;
    IGroupingDoc grp;
    if (!Estimate.Get(itemID, out item, out grp)) {
      return false;
    }

    int grpID = grp.ID;
    return groupMarks.IsMarked(grpID);
  }

  // Used in autoitem, Summary details, and DataSheet.
  public void GetExtendedSummaryInfo(
    int sumID, 
    string act, 
    GroupMarks groupMarks,
    bool initialSettlementOnly,
    bool excludeUpgradedItems,
    out int count, 
    out double qty, 
    out double amt,
    ITransferItemDoc trItem
    ) {
    // Here we will handle the remove and replace activity '&'
    string activity = (string.IsNullOrEmpty(act)) ? trItem.Act : act;

    // An empty act falls back to the transfer item's activity. For "&", the "+" and "-" unit
    // prices are both applied to each line's quantity. Other activities pass 0.0 as the second
    // price.
    if (activity == "&")  {
        double unitPrice1 = trItem.GetUnitPrice("+", GetUnitPriceDecPlaces());
        double unitPrice2 = trItem.GetUnitPrice("-", GetUnitPriceDecPlaces());

      GetExtendedSummaryInfo(
        sumID, 
        groupMarks, 
        initialSettlementOnly, 
        excludeUpgradedItems, 
        out count, 
        out qty, 
        out amt,
        unitPrice1,
        unitPrice2);
    } 
    else {
        var unitPrice = trItem.GetUnitPrice(activity, GetUnitPriceDecPlaces());
        GetExtendedSummaryInfo(
          sumID, 
          groupMarks, 
          initialSettlementOnly, 
          excludeUpgradedItems, 
          out count, 
          out qty, 
          out amt, 
          unitPrice,
          0.0);
      }
    }

  public void GetExtendedSummaryInfo(
    int sumID, 
    string act,
    GroupMarks groupMarks,
    out int count, 
    out double qty, 
    out double amt
    ) {
    // Builds the transfer item from the summary itself, then counts initial-settlement lines only
    // and keeps upgraded items.
    ITransferContainerWithItem trContainer = CreateNewTransferContainerWithItem();
    
    trContainer.Item.GetFromSum(
      trContainer.Container,
      GetGeneralDataProvider().GetTranslator(), 
      Estimate, 
      sumID, 
      null, 
      ItemFlags.Item | ItemFlags.UnitPrice | ItemFlags.Attributes | ItemFlags.DivPrices | ItemFlags.LaborBurden);

    GetExtendedSummaryInfo(
        sumID, 
        act, 
        groupMarks, 
        true, 
        false, 
        out count, 
        out qty, 
        out amt, 
        trContainer.Item);
  }

  public void GetExtendedSummaryInfo(
    int sumID, 
    GroupMarks groupMarks,
    bool initialSettlementOnly,
    bool excludeUpgradedItems,
    out int count, 
    out double qty, 
    out double amt, 
    double unitPrc1, 
    double unitPrc2
    ) {
    // Sums the stored link data, not the document. Each line in a marked grouping (every line when
    // groupMarks is null) must accumulate, must also accumulate in the initial settlement when
    // initialSettlementOnly is set, and must not be upgraded when excludeUpgradedItems is set. A
    // qualifying line adds 1 to count, its quantity to qty and the extended cost at both unit
    // prices to amt.
    count = 0;
    qty = 0;
    amt = 0;

    int numLinLinks = GetSumNumLinLinks(sumID);

    for (int linLinkIndex = 0; linLinkIndex < numLinLinks; linLinkIndex++) {
      QLLinItem linItem = GetSumNthLinLink(sumID, linLinkIndex);

      if (groupMarks == null || groupMarks.IsMarked(linItem.GrpID)) {                 
        if (linItem.ItemAccumulates) {
          if (initialSettlementOnly == false || linItem.ItemAccumulatesInInitialSettlement) {
            if (excludeUpgradedItems == false || !IsUpgradedItem(linItem.LinID)) {
              double linQty = linItem.Qty;          

              count++;
              qty += linQty;
              amt += (
                Calculate.ExtendedCost(unitPrc1, linQty, 2) +
                Calculate.ExtendedCost(unitPrc2, linQty, 2)
                  );
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Returns the unit price of a summary activity
  /// </summary>
  /// <param name="actDoc">summary activity doc</param>
  /// <param name="checkForCredit">whether or not to check summary for credit conditions -
  /// this will apply a negative to the unit price if the item for the activity is credit</param>
  /// <param name="sumItem">summary item doc</param>
  /// <returns></returns>
  public double SUM_GetActUnitPrice(ISumActivityDoc actDoc, bool checkForCredit, ISumItemDoc sumItem) {
    // The adjustment is the activity's homeowner adjustment for homeowner summaries and its market
    // value otherwise. With no summary it stays 0, but SUM_GetActLaborTotal then throws. The
    // credit form is used only when checkForCredit is set and the summary is a credit.
    double homeAdj = 0;
    bool creditActivity = false;

    if (sumItem != null) {
      homeAdj = sumItem.IsHomeowner ? actDoc.HomeAdj : actDoc.Mkt;
      if (checkForCredit) {
        creditActivity = sumItem.IsCredit;
      }
    }

    double unitPrice = Calculate.ItemActTotal(this.SUM_GetActLaborTotal(sumItem, actDoc),
        Calculate.Mat(actDoc.MatCS, actDoc.MatNCS), actDoc.Equ, homeAdj, GetUnitPriceDecPlaces());

    return (creditActivity ? Calculate.CreditAmount(unitPrice) : unitPrice);
  }

  // Validates sumitem since its a dependency for homeowners and credits.
  public double SUM_GetActLaborTotal(ISumItemDoc sumItem, ISumActivityDoc sumActivityDoc) {
    // Homeowner summaries use the bare labor base. Others combine base, markup and burden through
    // Calculate.Lab.
    if (sumItem != null) {
      return (sumItem.IsHomeowner)
        ? sumActivityDoc.LabBase
        : Calculate.Lab(sumActivityDoc.LabBase, sumActivityDoc.LabMarkup, sumActivityDoc.LabBurden);
    }

    throw new InvalidOperationException("Unable to get the summary item in SumActivityDoc.LaborTotal");
  }

  public bool SUM_IsUpgradedItemContainsItemWithoutPWI(GroupMarks grpMarks, int sumID) {
    // True when any line of the summary in the marked groupings is an upgraded item with a non-PWI
    // replacement.
    var linIDs = GetLINIdsForSumIDsInMarkedGrps(grpMarks, new List<int> { sumID });
    foreach (var linID in linIDs) {
      var container = CreateNewTransferContainerWithItem();
      container.Item.GetFromLinObj(container.Container, GetGeneralDataProvider().GetTranslator(),
        Estimate, linID, null, ItemFlags.LinFill);
      if (LIN_IsUpgradedItemContainingItemWithoutPWI(container.Item)) {
        return true;
      }
    }

    return false;
  }

  // Validation routines
  public bool IsSummaryItemCompletelyExcluded(GroupMarks groupMarks, int sumID) {
    // With group marks, a positive overall running quantity answers false at once, whichever
    // groupings hold it. After that, any line in a marked grouping (every line when groupMarks is
    // null) that accumulates by its stored flags, or is neither Excluded nor filtered out, makes
    // the summary not excluded. A summary with no lines is completely excluded.
    if (groupMarks != null) {
      double sumQty;
      double sumAmt;
      GetSumItemTotalQtyAndAmt(sumID, out sumQty, out sumAmt);
      if (sumQty > 0) {
        return false;
      }
    }

    int numLinLinks = GetSumNumLinLinks(sumID);

    for (int linLinkIndex = 0; linLinkIndex < numLinLinks; linLinkIndex++) {
      QLLinItem linItem = GetSumNthLinLink(sumID, linLinkIndex);

      if (groupMarks == null || groupMarks.IsMarked(linItem.GrpID)) {   
        if (linItem.ItemAccumulates || linItem.ItemAccumulatesInInitialSettlement) {
          return false;
        }      
        IItemDoc linLin;
        Estimate.Get(linItem.LinID, out linLin);        
        // A non-accumulating line still counts as included unless it is Excluded or excluded
        // by an active filter.
        if (linLin.Availability != ItemAvailabilityType.Excluded &&
             (!Estimate.EstFilter.Active ||
             !linLin.FilterExcluded)) {
          return false;
        }
      }
    }

    return true;
  }
  #endregion 

  #region ComponentLevel
  /// <summary>
  /// Logic to set which component is going to be set as BSC'd when BSC work note ends up getting created under
  /// Any circumstances. (Standard, Remove & Remove, Etc)
  /// </summary>
  public void SetIdealComponentToApplyBSC(string cmpLabCode, int? userSetID, List<IComponentDoc> components, bool componentUnset) {
    // Components sharing a code are expected to sit together from the first index of that code,
    // and the loop stops at the first different code. A code with no components does nothing.
    int index = Estimate.EmbeddedPL.Components.ContractorLabComponents.GetFirstIndexFromCode(cmpLabCode);
    if (index < 0) {
      return;
    }

    double lowestBscValueZeroQty = Double.MaxValue;
    double lowestBscValue = Double.MaxValue;
    IComponentDoc lowestBscComponentDoc = null;
    IComponentDoc lowestBscComponentDocZeroQty = null;
    bool userSetAlready = false;

    foreach (IContractorLabComponentDoc tmpComponent in Estimate.EmbeddedPL.Components.ContractorLabComponents.Items.Skip(index)) {
      if (tmpComponent.Code != cmpLabCode) {
        break;
      }

      if (components != null) {
        components.Add(tmpComponent);
      }

      // A user choice marks exactly that component as applied and clears all others with the code.
      // No automatic choice is made in that case.
      if (userSetID.HasValue) {
        tmpComponent.BscAppliesUserAnswer = ((tmpComponent.ID == userSetID.Value));
        tmpComponent.BscApplies = tmpComponent.BscAppliesUserAnswer;
      }
      else {
        // Without a user choice, any component the user already answered for blocks the automatic
        // pick. Automatically applied ones are cleared, and componentUnset records that something
        // was cleared.
        if (tmpComponent.BscAppliesUserAnswer) {
          userSetAlready = true;
        }
        else if (tmpComponent.BscApplies) {
          tmpComponent.BscApplies = false;
          componentUnset = true;
        }

        // Example: base 40, labor markup 10 and BSC quantity 2 give (40 + 10) * 2 = 100 before
        // SysMath.Round with 2.
        double tmpLowestBscValue = SysMath.Round(((tmpComponent.Base + tmpComponent.LabMarkup) * tmpComponent.BscQty), 2);

        if (!userSetAlready) {
          if (LaborComponentOnlyHookedToAllZeroItems(tmpComponent.ID)) {
            // Components tied only to summaries that fail SummaryItemBSCIsAvailable are kept as a
            // fallback. The cheapest eligible component wins, and ties go to the first one seen.
            if (tmpLowestBscValue < lowestBscValueZeroQty) {
              lowestBscValueZeroQty = tmpLowestBscValue;
              lowestBscComponentDocZeroQty = tmpComponent;
            }
          }
          else {
            if (tmpLowestBscValue < lowestBscValue) {
              lowestBscValue = tmpLowestBscValue;
              lowestBscComponentDoc = tmpComponent;
            }
          }
        }
      }
    }

    if (userSetAlready) {
      return;
    }

    // When nothing was cleared and the estimate's default choice is DoNotApply, no component is
    // applied automatically.
    if (!componentUnset && Estimate.Prm.DefaultBSCChoice == BSCComponentChoice.DoNotApply) {
      return;
    }

    if (lowestBscComponentDoc != null) {
      lowestBscComponentDoc.BscApplies = true;
    }
    else if (lowestBscComponentDocZeroQty != null) {
      lowestBscComponentDocZeroQty.BscApplies = true;
    }
  }

  /// <summary>
  /// An item counts as a system note when it has a positive sketch algorithm type or was
  /// auto-created as one of the note types listed in the switch.
  /// </summary>
  public static bool IsSystemNote(IItemDoc item) {
    // An image will display this but not a sketch note.
    if (item.SketchAlgorithmType > 0) {
      return true;
    }

    switch (item.ItemAutoCreated) {
      case ItemAutoCreatedType.MILItemNote:
      case ItemAutoCreatedType.MILRetiredItemNote:
      case ItemAutoCreatedType.CustomItemNote:
      case ItemAutoCreatedType.ExcelMILItemNote:
      case ItemAutoCreatedType.PriceVerifiedNote:
      case ItemAutoCreatedType.WebItemSourceNote:
      case ItemAutoCreatedType.SollaTroMILItemNote:
      case ItemAutoCreatedType.OrigDescItemNote:
        return true;
    }

    return false;
  }

  public static bool IsIncludedInTagFilter(ITransferItemDoc trItem, TagFilterCollection tagSettings) {
      // In AND mode, every filter needs a tag with its target name whose typed value passes, and
      // the first missing or failing one ends with false. In OR mode, the first passing tag
      // returns true and otherwise the result is false. With no filters, the result is FilterAnd
      // itself: true for AND, false for OR.
      var tagsValue = tagSettings.FilterAnd;

      foreach (TagFilter tf in tagSettings.Items) {
          // Only the first tag with the target name is checked.
          var t = trItem.Tags.FirstOrDefault(tag => tag.Name == tf.TargetName);

          if (t != null) {
              object o;
              // Date and time-stamp tags compare as DateTime values, Boolean and Number tags as
              // numbers, and everything else as strings.
              switch (t.Type) {
                  case TagTypeEnum.Date:
                  case TagTypeEnum.TimeStamp:
                      o = t.GetValueDateTime();
                      break;
                  case TagTypeEnum.Boolean:
                  case TagTypeEnum.Number:
                      o = t.GetValueNumber();
                      break;
                  default:
                      o = t.GetValueString();
                      break;
              }

              if (tagSettings.FilterAnd) {
                  tagsValue = tagsValue && tf.IsValueValidForFilter(o);
                  if (tagsValue)
                      continue;
                  break;
              }

              if (tf.IsValueValidForFilter(o))
                  return true;
          }
          else
              tagsValue = false;
      }

      return tagsValue;
  }
  #endregion

  #region ProtectedSecondaryMethods
  protected static bool DoesAvailabiltyTypeAccumulate(ItemAvailabilityType availability) {
    // Excluded, ItemPotentiallyReplacesAnother, ItemPotentiallyAdded and PotentialItemRemoved do
    // not accumulate. Every other type does, including ItemPotentiallyRemoved and
    // PotentialItemAdded.
    return availability != ItemAvailabilityType.Excluded &&
           availability != ItemAvailabilityType.ItemPotentiallyReplacesAnother &&
           availability != ItemAvailabilityType.ItemPotentiallyAdded &&
           availability != ItemAvailabilityType.PotentialItemRemoved;    
  }
  
  protected bool IsUpgradedFromNonPWIItem(bool isSummary, ITransferItemDoc trItem) {
    // A summary is checked through RefSumItemID against the current EstItemsGroupMarks, and a line
    // item through its own RefItemID.
    return isSummary
        ? SUM_IsUpgradedItemContainsItemWithoutPWI(EstItemsGroupMarks, trItem.RefSumItemID)
        : LIN_IsUpgradedItemContainingItemWithoutPWI(trItem);
  }
  #endregion
  public bool IsNonSFPWI() {
    // True when PWI is available but its SF variant is not.
    return GetGeneralDataProvider().IsAvailable(AvailableEnum.PaidIfIncurred) && !GetGeneralDataProvider().IsAvailable(AvailableEnum.SFPaidIfIncurred);
  }

  public void ResequenceLineNumbers(IResequenceData resequenceData) {
    // The UI is notified before renumbering. Custom sort data renumbers through the estimate
    // alone, while the default path also numbers labor minimums after the items.
    UIExchangeResequenceLineNumbers();

    if (resequenceData != null) {
      Estimate.ResequenceLineNumbersWithCustomSortOrder(resequenceData);
    }
    else {
      Estimate.ResequenceLineNumbers();
      ResequenceLaborMinimumLineNumbers();
    }
  }

  private void ResequenceLaborMinimumLineNumbers() {
    // Numbering continues from Estimate.Info.LastLineNumber, which advances as each number is
    // used. Minimums with a nonzero adjusted amount are numbered first in collection order, and
    // zero ones after them. Example: with LastLineNumber 20 and minimums M1 (adjusted 0), M2 (50)
    // and M3 (30), they get 23, 21 and 22.
    List<IMinimumDoc> zeroMins = new List<IMinimumDoc>();
    foreach (IMinimumDoc mDoc in Estimate.EmbeddedPL.Minimums.Items) {
      if (SysMath.IsZero(this.QuickLookup.GetLaborMinAdjustedAmount(mDoc.ID))) {
        zeroMins.Add(mDoc);
        continue;
      }

      mDoc.LineNumber = ++Estimate.Info.LastLineNumber;
    }

    // Minimums that receive no work are numbered last
    foreach (IMinimumDoc zMin in zeroMins) {
      zMin.LineNumber = ++Estimate.Info.LastLineNumber;
    }
  }
}
}
