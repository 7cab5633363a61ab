/*
 * Fills, compares, prices and tags transfer item documents, the per-line records that move between
 * the project, the embedded price list, summary items and online search results. The fill paths
 * (price list, components, custom items, MIL and web search results, labor minimums, summary and
 * line objects) write item fields. They also register the categories, components and minimums the
 * item refers to in the shared transfer container, so that container must be the one the item is
 * later read against. Most estimate fills end in a post-process that applies project defaults,
 * tags, coverage resolution and repricing in a fixed order. Match and MatchItem compare an item
 * with a peer by the requested ItemFlags groups and report the first group that differs. The price
 * helpers work per activity, and "&" combines the "-" and "+" activities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sketch.CoreInterface;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using IItemsDoc = Jalterel.Core.Project.ProjDoc.IItemsDoc;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Pricelist.Extensions;
using ItemDocExtensions = Jalterel.Core.Project.Extensions.ProjDoc.ItemDocExtensions;
using Jalterel.Core.Project.Extensions;
using Jalterel.Core.Project.Extensions.ABSymbolTree3Doc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Project.Busi.Transfer
{
    /// <summary>
    /// Holds only static members. The one piece of static state is the cached availability flag in
    /// the contents-check region, and every caller in the process shares it.
    /// </summary>
    public static class TransferItemDocExtensions
    {
        /// <summary>
        /// Vendor text that AddVendorTag treats as a placeholder: an item whose vendor equals this
        /// string gets no Vendor Name tag, and an existing one is left in place. The leading space
        /// and dash are part of the value, and the comparison is exact.
        /// </summary>
        public const string LAST_KNOWN_PRICE = " - last known price";

        /// <summary>
        /// Group ID that FillMILItemFromSearchResultItem treats as structural. A search result
        /// whose GroupID equals this value becomes O&amp;P-able, structural-coverage and
        /// non-homeowner; any other group is filled as a contents item. It is a decimal so it
        /// compares directly with the decimal GroupID.
        /// </summary>
        public const decimal MIL_GROUP_STRUCTURAL = 2866;

        /// <summary>
        /// Copies every scalar field of source onto dest, then asks each nested collection or
        /// sub-document on source to copy itself into the matching object on dest. Dest keeps its
        /// own nested objects and only their contents change. The extra zero-decimal test flag is
        /// the one field not taken from source.
        /// </summary>
        public static void CopyTo(this ITransferItemDoc source, ITransferItemDoc dest)
        {
            dest.PricelistEvolutionItemId = source.PricelistEvolutionItemId;
            dest.RefItemID = source.RefItemID;
            dest.RefSumItemID = source.RefSumItemID;
            dest.RefGrpID = source.RefGrpID;
            dest.CoverageName = source.CoverageName;
            dest.SubLimitCoverageName = source.SubLimitCoverageName;
            dest.CoverageBaseType = source.CoverageBaseType;
            dest.AdditionalCoverageType = source.AdditionalCoverageType;
            dest.HeaderName = source.HeaderName;

            dest.Cat = source.Cat;
            dest.Sel = source.Sel;
            dest.Act = source.Act;
            dest.Calc = source.Calc;
            dest.Unit = source.Unit;
            dest.Desc = source.Desc;
            dest.SKU = source.SKU;
            dest.Qty = source.Qty;

            dest.Deprec = source.Deprec;
            dest.DeprecType = source.DeprecType;
            dest.CustomScheduleCode = source.CustomScheduleCode;
            dest.SalvageType = source.SalvageType;
            dest.SalvageAmount = source.SalvageAmount;
            dest.PaidIfIncurred = source.PaidIfIncurred;

            dest.Taxable = source.Taxable;
            dest.RawOPable = source.RawOPable;
            dest.Homeowner = source.Homeowner;
            dest.CreditItem = source.CreditItem;
            dest.Green = source.Green;
            dest.DontApplyBSC = source.DontApplyBSC;
            dest.MarkedForReplacement = source.MarkedForReplacement;

            dest.SketchClass = source.SketchClass;
            dest.SketchGroup = source.SketchGroup;
            dest.SketchAlgorithmType = source.SketchAlgorithmType;
            dest.SketchOptions = source.SketchOptions;
            dest.PriceNote = source.PriceNote;
            dest.Type = source.Type;

            dest.CustomItemID = source.CustomItemID;
            dest.Availability = source.Availability;

            dest.Tags = source.Tags;

            dest.KnownCoverageID = source.KnownCoverageID;
            dest.KnownSubLimitCoverageID = source.KnownSubLimitCoverageID;

            dest.DateTimeStamp = source.DateTimeStamp;
            dest.User = source.User;
            dest.XID = source.XID;
            dest.AddedByUser = source.AddedByUser;
            dest.AddedByXID = source.AddedByXID;
            dest.Bold = source.Bold;
            dest.Underline = source.Underline;
            dest.Scenario = source.Scenario;
            dest.Replaces = source.Replaces;
            dest.FilterExcluded = source.FilterExcluded;
            dest.Attached = source.Attached;
            dest.ItemAutoCreated = source.ItemAutoCreated;
            dest.CanBeReplaced = source.CanBeReplaced;
            dest.ManagementInformationReviewed = source.ManagementInformationReviewed;
            dest.TaskProjectGUID = source.TaskProjectGUID;
            dest.RecievedStamp = source.RecievedStamp;
            dest.LastPriceModifiedUser = source.LastPriceModifiedUser;
            dest.LastPriceModifiedXID = source.LastPriceModifiedXID;
            dest.Owner = source.Owner;
            dest.SkippedUser = source.SkippedUser;
            dest.Skipped = source.Skipped;
            dest.LastModifiedSessionID = source.LastModifiedSessionID;
            dest.LineNumber = source.LineNumber;
            dest.Age = source.Age;
            dest.DeprecCondition = source.DeprecCondition;
            dest.Recoverable = source.Recoverable;
            dest.TagsEdited = source.TagsEdited;
            dest.FromComponent = source.FromComponent;
            dest.ApplyFactor = source.ApplyFactor;
            dest.LanneraID = source.LanneraID;
            dest.XactInfoID = source.XactInfoID;
            dest.WebURL = source.WebURL;
            dest.Source = source.Source;
            dest.ItemAddedSource = source.ItemAddedSource;
            dest.ImageURL = source.ImageURL;
            dest.Vendor = source.Vendor;
            dest.OriginalVendor = source.OriginalVendor;
            dest.ReportedCost = source.ReportedCost;
            dest.OldSketchCreated = source.OldSketchCreated;
            dest.DescModified = source.DescModified;
            dest.UnitModified = source.UnitModified;
            dest.UnitPriceModified = source.UnitPriceModified;
            dest.SoftCostsModified = source.SoftCostsModified;
            dest.EnteredThruConversion = source.EnteredThruConversion;
            dest.WrittenBackToPL = source.WrittenBackToPL;
            dest.TaxJobType = source.TaxJobType;
            dest.SubContractor = source.SubContractor;
            dest.SearchFactor = source.SearchFactor;
            dest.LifeExpectancy = source.LifeExpectancy;
            dest.MaxDeprecPercent = source.MaxDeprecPercent;
            dest.XVACV = source.XVACV;
            dest.ShowPrefix = source.ShowPrefix;
            dest.CorrosionMititgationRemoveRC = source.CorrosionMititgationRemoveRC;
            dest.CorrosionMititgationReplaceRC = source.CorrosionMititgationReplaceRC;
            dest.BidItem = source.BidItem;
            dest.ReplacesCoverageID = source.ReplacesCoverageID;
            dest.MinimumID = source.MinimumID;
            dest.DefinitionNotes = source.DefinitionNotes;
            dest.DefinitionGraphic = source.DefinitionGraphic;
            dest.CustomGraphic = source.CustomGraphic;
            dest.PLItemTags = source.PLItemTags;
            dest.SourceDescription = source.SourceDescription;
            dest.RefLabMinID = source.RefLabMinID;
            dest.OriginalItemDesc = source.OriginalItemDesc;
            // Not copied: it is reset to false, so dest starts without the extra zero-decimal test
            // until something such as the estimate post-process sets it again.
            dest.AdditionalZeroDecimalTest = false;
            dest.IsFromWeb = source.IsFromWeb;
            dest.Note = source.Note;
            // Nested parts are copied into the objects dest already holds rather than replacing
            // them, so those dest objects receive the data.
            source.ItemNote.CopyTo(dest.ItemNote);
            source.ItemImage.CopyTo(dest.ItemImage);
            source.Items.CopyTo(dest.Items);
            source.ItemSound.CopyTo(dest.ItemSound);
            source.SearchResultItem.CopyTo(dest.SearchResultItem);
            source.MILRetiredInfo.CopyTo(dest.MILRetiredInfo);
            source.ItemActivities.CopyTo(dest.ItemActivities);
            source.RestoredMaterials.CopyTo(dest.RestoredMaterials);
            source.LinXpertVars.CopyTo(dest.LinXpertVars);
            source.Statuses.CopyTo(dest.Statuses);
            source.History.CopyTo(dest.History);
            source.ChildItems.CopyTo(dest.ChildItems);
        }

        /// <summary>
        /// Makes sure the activity list holds an entry for the item's activity code. For "&amp;" it
        /// guarantees both "+" and "-" exist. For any other missing code, "M" and "I" reduce an
        /// existing "+" activity instead of adding a new entry. With no "+" present, or for other
        /// codes, a blank activity with the code is appended. An activity that is already present
        /// is never touched.
        /// </summary>
        public static void SetActList(this ITransferItemDoc doc, ITransferContainerDoc container)
        {
            ITransferItemActivitiesDoc actList = doc.ItemActivities;

            // "&" needs both halves, so a missing "+" and a missing "-" are each added on their
            // own; an existing one is kept as it is.
            if (doc.Act == "&")
            {
                if (actList.GetByActivity("+") == null)
                {
                    ITransferItemActivityDoc newAct = actList.CreateItem();
                    newAct.Act = "+";
                    actList.Items.Add(newAct);
                }
                if (actList.GetByActivity("-") == null)
                {
                    ITransferItemActivityDoc newAct = actList.CreateItem();
                    newAct.Act = "-";
                    actList.Items.Add(newAct);
                }
            }
            else
            {
                if (actList.GetByActivity(doc.Act) == null)
                {
                    // Example: Act is "M" and the list holds only "+". That "+" entry is reduced
                    // in place via ReduceActivity and the method returns, so no separate "M" entry
                    // is created. GetSumActivities uses the same fallback when loading from a
                    // summary item.
                    if ((doc.Act == "M") || (doc.Act == "I"))
                    {
                        ITransferItemActivityDoc plusAct = actList.GetByActivity("+");
                        if (plusAct != null)
                        {
                            plusAct.ReduceActivity(container, doc.Act);
                            return;
                        }
                    }
                    ITransferItemActivityDoc newAct = actList.CreateItem();
                    newAct.Act = doc.Act;
                    actList.Items.Add(newAct);
                }
            }
        }

        /// <summary>
        /// True when the prefix should be hidden: the item's category is not in the container, the
        /// category has ShowPrefix off, or the item itself has ShowPrefix off. The prefix shows
        /// only when the category exists and both flags allow it.
        /// </summary>
        public static bool IsNoPrefix(this ITransferItemDoc doc, ITransferContainerDoc container)
        {
            ITransferCategoryDoc catDoc = container.Categories.GetByCode(doc.Cat);
            return catDoc == null || !catDoc.ShowPrefix || !doc.ShowPrefix;
        }

        /// <summary>
        /// Adds addVal to one price part of the given activity, choosing the part by item kind in
        /// priority order. Subcontractor items put the whole amount in market conditions. MIL items
        /// whose activity has no assemblies put it in MatNCS. Every other item spreads it across
        /// the price divisions by its category through AddToDistributedTotal, using the item's
        /// homeowner flag.
        /// </summary>
        public static void AddToTotal(this ITransferItemDoc doc, ITransferContainerDoc container, double addVal, ITransferItemActivityDoc itemAct, int numUnitPriceDecPlaces, ITranslator translator, bool isNonEnglishBased)
        {
            // Add to Subcontractor adjustment
            if (doc.SubContractor)
            {
                itemAct.MarketConditions += addVal; // not affected by the update to subcontractor market conditions flag
                return;
            }

            // The assembly count is taken before the MIL test because a MIL item that already has
            // assemblies is distributed like a normal item rather than added straight to MatNCS.
            Int32 assemblyCount = itemAct.ItemAssemblies.Items.Count;

            if (doc.IsFromMIL() && assemblyCount == 0)
            {
                // Add to Raw MNCS
                itemAct.MatNCS += addVal;
                return;
            }

            ITransferCategoryDoc catDoc = container.Categories.GetByCode(doc.Cat);
            if (catDoc == null)
            {
                // This is extra security to make sure we don't crash, but the item might not compute correctly.
                catDoc = container.Categories.CreateItem();
                catDoc.Code = doc.Cat;
            }

            itemAct.AddToDistributedTotal(addVal, catDoc, doc.Homeowner, numUnitPriceDecPlaces, translator, isNonEnglishBased, false);
        }

        /// <summary>
        /// Looks the minimum up by ID in the project. If found, it fills the item through the
        /// IMinimumDoc overload with that overload's defaults, so no factor is applied. An unknown
        /// ID leaves the item untouched.
        /// </summary>
        public static void GetFromLaborMinimum(this ITransferItemDoc doc, ITransferContainerDoc container, IProjectDoc projDoc,
            Int32 minID, Double applicableAmount, Boolean canDepreciate)
        {
            IMinimumDoc minimum;
            if (projDoc.Get(minID, out minimum))
            {
                doc.GetFromLaborMinimum(container, projDoc, minimum, applicableAmount, canDepreciate);
            }
        }

        /// <summary>
        /// Turns the item into a labor-minimum charge. It gets one "+" activity whose LabBase is
        /// applicableAmount, quantity 1 with calculation "1" in the project's default unit, and
        /// attributes copied from the minimum. Depreciation is by age, using the minimum's
        /// percentage only when canDepreciate is set. Coverage comes from the minimum's coverage
        /// and sublimit IDs, and the minimum's category is copied into the container so the item's
        /// Cat resolves there.
        /// </summary>
        public static void GetFromLaborMinimum(this ITransferItemDoc doc, ITransferContainerDoc container, IProjectDoc projDoc,
            IMinimumDoc minimum, Double applicableAmount, Boolean canDepreciate, bool applyFactor = false, Int32 factor = 100)
        {
            // The activity is created with "+", the same code assigned to doc.Act below, so later
            // lookups by doc.Act find this activity.
            ITransferItemActivityDoc act = doc.ItemActivities.CreateNewActivity("+");
            act.LabBase = applicableAmount;
            act.PhaseID = minimum.PhaseID;

            doc.Calc = "1";
            doc.Qty = 1;
            doc.Unit = projDoc.GetDefaultUnit();
            doc.Cat = minimum.Category;
            doc.Sel = minimum.Selector;
            doc.Act = "+";
            doc.Desc = minimum.Description;
            doc.Taxable = minimum.Taxable;
            doc.TaxJobType = minimum.TaxJobType;
            doc.RawOPable = minimum.OPable;
            doc.DeprecType = DeprecType.Age;
            // Example: DepreciationPercent 20 gives Deprec 0 when canDepreciate is false and 20
            // when it is true.
            doc.Deprec = (canDepreciate ? minimum.DepreciationPercent : 0);
            doc.Recoverable = minimum.Recoverable;
            doc.LineNumber = minimum.LineNumber;
            doc.LastModifiedSessionID = minimum.LastModifiedSessionID;
            doc.DescModified = minimum.DescModified;
            doc.UnitPriceModified = minimum.AmountModified;
            // Records which project minimum the line came from; the transfer-minimum overload
            // stores trMinimum.RefID here instead.
            doc.RefLabMinID = minimum.ID;
            doc.PaidIfIncurred = minimum.PWI;
            doc.ShowPrefix = false;
            // The factor is set only on request. Otherwise the activity keeps the Factor
            // CreateNewActivity gave it, and ApplyFactor keeps its previous value.
            if (applyFactor)
            {
                doc.ApplyFactor = true;
                act.Factor = factor;
            }
            // ItemFlags.None keeps the UsedOutsideEstimate bit clear, so KnownCoverageID and
            // KnownSubLimitCoverageID are always written here. Names are filled when the project
            // holds the coverage.
            doc.SetCoverageInfo(projDoc, minimum.CoverageID, minimum.SublimitID, ItemFlags.None);
            // Runs after coverage is set because availability is derived from the known coverage's
            // additional coverage type. Passing false marks a paid-if-incurred upgrade item as
            // having no associations.
            doc.SetAvailabiltyFlag(projDoc, false);
            doc.SetCategoryDocFromProjCatDoc(container, projDoc);
        }

        /// <summary>
        /// Variant for a minimum already in transfer form. Unlike the project-minimum overload, it
        /// copies coverage IDs and names straight from trMinimum instead of looking them up, and it
        /// does not set PhaseID. It also takes the activity factor from the coverage rather than
        /// from a parameter and leaves ApplyFactor alone.
        /// </summary>
        public static void GetFromLaborMinimum(this ITransferItemDoc doc, ITransferContainerDoc container, IProjectDoc projDoc,
            ITransferMinimumDoc trMinimum, Double applicableAmount, Boolean canDepreciate)
        {
            ITransferItemActivityDoc act = doc.ItemActivities.CreateNewActivity("+");
            act.LabBase = applicableAmount;

            doc.Calc = "1";
            doc.Qty = 1;
            doc.Unit = projDoc.GetDefaultUnit();
            doc.Cat = trMinimum.Category;
            doc.Sel = trMinimum.Selector;
            doc.Act = "+";
            doc.Desc = trMinimum.Description;
            doc.Taxable = trMinimum.Taxable;
            doc.TaxJobType = trMinimum.TaxJobType;
            doc.RawOPable = trMinimum.OPable;
            doc.DeprecType = DeprecType.Age;
            doc.Deprec = (canDepreciate ? trMinimum.DepreciationPercent : 0);
            doc.Recoverable = trMinimum.Recoverable;
            doc.LineNumber = trMinimum.LineNumber;
            doc.LastModifiedSessionID = trMinimum.LastModifiedSessionID;
            doc.DescModified = trMinimum.DescModified;
            doc.UnitPriceModified = trMinimum.AmountModified;
            doc.RefLabMinID = trMinimum.RefID;
            doc.PaidIfIncurred = trMinimum.PWI;
            doc.KnownCoverageID = trMinimum.KnownCoverageID;
            doc.KnownSubLimitCoverageID = trMinimum.KnownSublimitID;
            doc.CoverageBaseType = trMinimum.CoverageBaseType;
            doc.CoverageName = trMinimum.CoverageName;
            doc.AdditionalCoverageType = trMinimum.AdditionalCoverageType;
            doc.SubLimitCoverageName = trMinimum.SublimitName;
            ICoverageDoc cov;
            // The factor is taken from the coverage only when the project contains it.
            if (projDoc.Get(doc.KnownCoverageID, out cov))
            {
                act.Factor = cov.Factor; // Get from minimum's coverage factor.
            }
            // Runs after the known coverage ID is copied, so the availability type comes from that
            // coverage.
            doc.SetAvailabiltyFlag(projDoc, false);
            doc.SetCategoryDocFromProjCatDoc(container, projDoc);
        }

        /// <summary>
        /// Starts from the item's own Taxable flag and, when taxable defaults are in use, lets each
        /// sales tax decide. Once any tax reports the item taxable, the result stays true. Until
        /// then each tax's answer replaces the result, so with no taxable answer the last tax
        /// decides. Example: answers false, true, false give true; false, false, false give false;
        /// an empty tax list keeps doc.Taxable.
        /// </summary>
        public static bool IsTaxableIncludeAmt(this ITransferItemDoc doc, ISalesTaxesDoc salesTaxesDoc, bool usingTaxableDefaults, bool includeAmt, int numUnitPriceDecPlaces, string catForRemove)
        {
            bool isTaxable = doc.Taxable;

            double unitData = 0;
            // Null when the activity has no taxable-excess counterpart. In that case unitData
            // stays 0 even when includeAmt is set.
            string actForTaxableExcessAmt = Activity.TaxableActivityWhenExcessTaxed(doc.Act);
            if (includeAmt && (actForTaxableExcessAmt != null))
            {
                // With includeAmt, this unit price is passed to each tax so that a
                // tax-only-in-excess threshold can turn a taxable answer into false.
                unitData = doc.GetUnitPrice(actForTaxableExcessAmt, numUnitPriceDecPlaces);
            }

            if (usingTaxableDefaults)
            {
                //force taxable if already taxed on another sales tax (allow O&P to be enabled)
                Boolean alreadyTaxed = false;
                foreach (ISalesTaxDoc salesTaxDoc in salesTaxesDoc.Items)
                {
                    Double taxOnlyInExcessOfAmt;
                    Boolean isTaxableWhenExcessTaxed;
                    Boolean isTaxableFinal = doc.IsTaxableForSalesTaxIncludeAmt(salesTaxDoc, true, includeAmt,
                            out isTaxableWhenExcessTaxed, unitData, out taxOnlyInExcessOfAmt, actForTaxableExcessAmt, catForRemove);
                    if (isTaxableFinal)
                    {
                        alreadyTaxed = true;
                    }
                    // alreadyTaxed was just set, so a true answer always lands and sticks, while a
                    // false answer only lands while no tax has said true yet.
                    if (isTaxableFinal || (alreadyTaxed == false))
                    {
                        isTaxable = isTaxableFinal;
                    }
                }
            }
            return isTaxable;
        }

        /// <summary>
        /// Shorthand that never applies the excess-amount threshold test.
        /// </summary>
        public static bool IsTaxableIncludeAmt(this ITransferItemDoc doc, ISalesTaxesDoc salesTaxesDoc, bool usingTaxableDefaults, int numUnitPriceDecPlaces, string catForRemove)
        {
            return doc.IsTaxableIncludeAmt(salesTaxesDoc, usingTaxableDefaults, false, numUnitPriceDecPlaces, catForRemove);
        }

        /// <summary>
        /// MIL items are recognised only by positive item and group IDs on the search result. Items
        /// filled by GetFromMiscMIL carry -1 in both and so do not count, and zero IDs do not count
        /// either.
        /// </summary>
        public static bool IsFromMIL(this ITransferItemDoc doc)
        {
            return ((doc.SearchResultItem.ItemID > decimal.Zero) && (doc.SearchResultItem.GroupID > decimal.Zero));
        }

        /// <summary>
        /// Toggles subcontractor status only for items whose selector is the literal "MISC"; any
        /// other selector returns false and changes nothing. Turning it on lets each activity
        /// regroup its own prices for subcontracting. Turning it off moves each activity's market
        /// conditions back into the category distribution, treated as non-homeowner.
        /// </summary>
        public static Boolean SetRepairedBySubcontractor(this ITransferItemDoc doc, ITransferContainerDoc container, bool subContractor, int numUnitPriceDecPlaces, ITranslator translator, bool isNonEnglishBased)
        {
            if (doc.Sel != "MISC") // Don't allow to anything other than a MISC: PPSN DR# 34599.
            {
                return false;
            }

            doc.SubContractor = subContractor;
            // This is pretty unfortunate because it will enable a user to make a custom item non-misc
            // an subcontractor, and then back which will mess it up grouping-wise. But it's prettty
            // trival for the user to fix and will fix itself if also repriced.

            foreach (ITransferItemActivityDoc itemAct in doc.ItemActivities.Items)
            {
                if (subContractor)
                {
                    itemAct.SetRepairedBySubcontractor(numUnitPriceDecPlaces);
                }
                else
                {
                    // Add to Raw MNCS
                    Double normalMarketConditions = itemAct.MarketConditions;
                    // Cleared before redistribution so the amount moves rather than being counted
                    // twice. Example: MarketConditions 40 becomes 0, and 40 is spread over the
                    // category's divisions.
                    itemAct.MarketConditions = 0;
                    itemAct.AddToDistributedTotal(normalMarketConditions, container.Categories.GetByCode(doc.Cat),
                        false, numUnitPriceDecPlaces, translator, isNonEnglishBased, false);
                }
            }

            return true;
        }

        /// <summary>
        /// Sets the category doc from project category doc.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="projDoc">The proj document.</param>
        public static void SetCategoryDocFromProjCatDoc(this ITransferItemDoc doc, ITransferContainerDoc container, IProjectDoc projDoc)
        {
            // Matches by exact code in the project's embedded price list. When found, a fresh
            // transfer category is filled from it and replaces any container entry with the same
            // code, so the project's data wins over what was there. No match leaves the container
            // unchanged.
            var curCatDoc = projDoc.EmbeddedPL.Categories.Items.FirstOrDefault((c) => c.Code == doc.Cat);
            if (curCatDoc != null)
            {
                ITransferCategoryDoc catDoc = container.Categories.CreateItem();
                catDoc.FillFromProjCat(curCatDoc);
                container.Categories.AddOrOverwriteByCode(catDoc);
            }
        }

        /// <summary>
        /// Changes the coverage information.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="projDoc">The proj document.</param>
        /// <param name="coverageID">The coverage identifier.</param>
        /// <param name="sublimitID">The sublimit identifier.</param>
        /// <param name="replacesItems">if set to <c>true</c> [replaces items].</param>
        public static void ChangeCoverageInfo(this ITransferItemDoc doc, IProjectDoc projDoc, Int32 coverageID, Int32 sublimitID, Boolean replacesItems)
        {
            // Sets the known coverage and sublimit IDs directly, without refreshing the coverage
            // names.
            doc.KnownCoverageID = coverageID;
            doc.KnownSubLimitCoverageID = sublimitID;
            // A sublimit ID of 0 also blanks the sublimit name so it does not describe a sublimit
            // the item no longer has. Availability is then derived again from the new coverage.
            if (sublimitID == 0)
            {
                doc.SubLimitCoverageName = "";
            }
            doc.SetAvailabiltyFlag(projDoc, replacesItems);
        }

        /// <summary>
        /// Sets the availabilty flag.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="projDoc">The proj document.</param>
        /// <param name="replacesItems">if set to <c>true</c> [replaces items].</param>
        public static void SetAvailabiltyFlag(this ITransferItemDoc doc, IProjectDoc projDoc, Boolean replacesItems)
        {
            // Derives Availability from the additional coverage type of the item's known coverage.
            // When the project resolves that type, None gives Standard. Any other type gives
            // Upgrade, or an upgrade-PWI value for paid-if-incurred items that depends on
            // replacesItems. When the project cannot resolve the coverage, an upgrade availability
            // falls back to Standard and any other value is kept.
            Int32 covID = doc.KnownCoverageID;
            AdditionalCovType additionalCoverageType;
            if (projDoc.GetAdditionalCovType(covID, out additionalCoverageType))
            {
                doc.AdditionalCoverageType = additionalCoverageType;
                if (additionalCoverageType != AdditionalCovType.None)
                {
                    if (doc.PaidIfIncurred)
                    {
                        // Example: with PaidIfIncurred set, replacesItems true gives
                        // UpgradePwiWithAssociations and false gives UpgradePwiNoAssociations.
                        doc.Availability = replacesItems ? ItemAvailabilityType.UpgradePwiWithAssociations : ItemAvailabilityType.UpgradePwiNoAssociations;
                    }
                    else
                    {
                        doc.Availability = ItemAvailabilityType.Upgrade;
                    }
                }
                else
                {
                    doc.Availability = ItemAvailabilityType.Standard;
                }
            }
            else if (ItemDocExtensions.IsUpgradeItem(doc.Availability))
            {
                doc.Availability = ItemAvailabilityType.Standard;
            }
        }

        /// <summary>
        /// Returns true if the item is uncategorized.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="translator">The translator.</param>
        /// <param name="isNonEnglishBase">if set to <c>true</c> [is non english base].</param>
        /// <returns><c>true</c> if the item is uncategorized.</returns>
        public static bool IsUncategorized(this ITransferItemDoc doc, ITranslator translator, bool isNonEnglishBase)
        {
            // Uncategorized means the category is the translated user-defined category, or the
            // selector is the translated MISC selector, and management has not reviewed the item.
            // Setting the reviewed flag clears the state without changing Cat or Sel.
            return ((doc.Cat == translator.GetUserDefinedCategory(isNonEnglishBase) ||
                    doc.Sel == translator.GetMiscSelector(isNonEnglishBase)) &&
                    !doc.ManagementInformationReviewed);
        }

        /// <summary>
        /// Returns true when the item needs additional information.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <returns><c>true</c> if the item needsadditional information.</returns>
        public static bool AdditionalInformationRequested(this ITransferItemDoc doc)
        {
            // Reads the two tags by their exact names. When both tags hold readable dates,
            // information is outstanding only if the request date is later than the receipt date;
            // equal dates count as answered. In every other case, including a tag whose date reads
            // as DateTime.MinValue, the presence of the request tag alone decides.
            var tags = doc.Tags;
            var  requestedTag = tags.FirstOrDefault(t => t.Name == "Additional Info Date Requested");
            var receivedTag = tags.FirstOrDefault(t => t.Name == "Additional Info Date Received");

            if (requestedTag != null && receivedTag != null)
            {
                DateTime requestedDate = requestedTag.GetValueDateTime();
                DateTime receivedDate = receivedTag.GetValueDateTime();
                if (requestedDate != DateTime.MinValue && receivedDate != DateTime.MinValue)
                {
                    return requestedDate > receivedDate;
                }
            }

            return requestedTag != null;
        }

        /// <summary>
        /// Returns true if the BSC Is FactoredIn
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <returns>
        ///   <c>true</c> if the item [contains BSC Factored in]; otherwise, <c>false</c>.
        /// </returns>
        public static bool ContainsBSCFactoredIn(this ITransferItemDoc doc, ITransferContainerDoc container)
        {
            // True as soon as any activity reports a factored-in BSC state; an item with no
            // activities returns false. GetBSCFlagString combines this with ContainsBSCDontApply.
            foreach (ITransferItemActivityDoc itemActivityDoc in doc.ItemActivities.Items)
            {
                if (itemActivityDoc.ContainsBSCFactoredIn(container))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true if the BSC Dont Apply
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <returns>
        ///   <c>true</c> if the item [contains BSC Dont Apply]; otherwise, <c>false</c>.
        /// </returns>
        public static bool ContainsBSCDontApply(this ITransferItemDoc doc, ITransferContainerDoc container)
        {
            // Same short-circuit scan over the activities, for the do-not-apply BSC state.
            foreach (ITransferItemActivityDoc itemActivityDoc in doc.ItemActivities.Items)
            {
                if (itemActivityDoc.ContainsBSCDontApply(container))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only component-based items have a component code. The component is taken from the first
        /// assembly of the first activity and looked up by ID in the container. Any missing link
        /// (not FromComponent, no activity, no assembly, unknown ID) gives an empty string, and
        /// later assemblies are never examined.
        /// </summary>
        public static string GetCmpCode(this ITransferItemDoc doc, ITransferContainerDoc container)
        {
            if (doc.FromComponent)
            {
                ITransferItemActivityDoc workingAct = doc.ItemActivities.Items.FirstOrDefault();
                if (workingAct != null)
                {
                    ITransferItemAssemblyDoc workingAssembly = workingAct.ItemAssemblies.Items.FirstOrDefault();
                    if (workingAssembly != null)
                    {
                        ITransferComponentDoc curCmp = container.Components.GetByID(workingAssembly.CmpID);
                        if (curCmp != null)
                        {
                            return curCmp.Code;
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the div.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <returns>The div string.</returns>
        public static string GetDiv(this ITransferItemDoc doc, ITransferContainerDoc container)
        {
            // Empty string when the item is not built from a component found in the container;
            // otherwise the component's own division.
            ITransferComponentDoc component = doc.GetComponentIfFromComponent(container);
            if (component != null)
            {
                return component.GetDiv();
            }
            return string.Empty;
        }

        /// <summary>
        /// Follows the same first-activity, first-assembly path as GetCmpCode and returns null
        /// wherever that method returns an empty string.
        /// </summary>
        public static ITransferComponentDoc GetComponentIfFromComponent(this ITransferItemDoc doc, ITransferContainerDoc container)
        {
            if (doc.FromComponent)
            {
                ITransferItemActivityDoc workingAct = doc.ItemActivities.Items.FirstOrDefault();
                if (workingAct != null)
                {
                    ITransferItemAssemblyDoc workingAssembly =
                        workingAct.ItemAssemblies.Items.FirstOrDefault();
                    if (workingAssembly != null)
                    {
                        ITransferComponentDoc curCmp = container.Components.GetByID(workingAssembly.CmpID);
                        if (curCmp != null)
                        {
                            return curCmp;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// True when any activity reports a component-type price change for divCode; the scan stops
        /// at the first one.
        /// </summary>
        public static bool GetComponentTypePriceChanged(this ITransferItemDoc doc, ITransferContainerDoc container, string divCode)
        {
            foreach (ITransferItemActivityDoc itemActivityDoc in doc.ItemActivities.Items)
            {
                if (itemActivityDoc.GetComponentTypePriceChanged(container, divCode))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Matches the specified item information.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="peer">The peer.</param>
        /// <param name="peerContainer">The peer container.</param>
        /// <param name="flags">The flags.</param>
        /// <param name="translator">The translator.</param>
        /// <param name="isNonEnglishBased">if set to <c>true</c> [is non english based].</param>
        /// <returns></returns>
        public static ItemFlags Match(this ITransferItemDoc doc, ITransferContainerDoc container,
            ITransferItemDoc peer, ITransferContainerDoc peerContainer, ItemFlags flags, ITranslator translator,
            bool isNonEnglishBased)
        {
            // Compares this item with peer for the requested flag groups and returns the group of
            // the first difference found, or MatchOK. Only item type, attachment and per-type
            // content for notes, images, sounds and top-level headers are checked here. Regular
            // items and headers go to MatchItem with the item's own activity code. A null peer
            // returns the requested flags unchanged.
            if (peer == null)
            {
                return flags;
            }

            // A type difference is reported as Item only when Item is requested; otherwise the
            // requested flags come back unchanged rather than MatchOK.
            if (doc.Type != peer.Type)
            {
                if ((flags & ItemFlags.Item) > 0)
                {
                    return ItemFlags.Item;
                }
                else
                {
                    return flags;
                }
            }

            // Attachment state is compared whatever flags were requested, and a difference is
            // always reported as Item.
            if (!doc.Attached.Equals(peer.Attached))
            {
                return ItemFlags.Item;
            }

            switch (doc.Type)
            {
                case TransferItemType.Note:
                {
                    // Note content is compared only when Item is requested; otherwise a note
                    // matches once type and attachment agree. Image and sound follow the same
                    // rule.
                    if ((flags & ItemFlags.Item) <= 0)
                    {
                        break;
                    }

                    if (!doc.ItemNote.Equals(peer.ItemNote))
                    {
                        return ItemFlags.Item;
                    }
                    break;
                }
                case TransferItemType.Image:
                {
                    if ((flags & ItemFlags.Item) <= 0)
                    {
                        break;
                    }

                    if (!doc.ItemImage.Equals(peer.ItemImage))
                    {
                        return ItemFlags.Item;
                    }
                    break;
                }
                case TransferItemType.Sound:
                {
                    if ((flags & ItemFlags.Item) <= 0)
                    {
                        break;
                    }

                    if (!doc.ItemSound.Equals(peer.ItemSound))
                    {
                        return ItemFlags.Item;
                    }
                    break;
                }
                case TransferItemType.TopLevelHeader:
                {
                    // For top-level headers, a different activity code counts only when Item is
                    // requested. Otherwise, when Attributes is requested, tax, O&P
                    // (homeowner-adjusted through IsOPable), coverage, PaidIfIncurred and BSC
                    // flags are compared. Headers of this type never reach MatchItem.
                    if (!((flags & ItemFlags.Item) > 0 && doc.Act != peer.Act))
                    {
                        if ((flags & ItemFlags.Attributes) > 0)
                        {
                            if (doc.Taxable != peer.Taxable
                                || doc.TaxJobType != peer.TaxJobType
                                || doc.IsOPable() != peer.IsOPable()
                                || doc.CoverageBaseType != peer.CoverageBaseType
                                || doc.CoverageName != peer.CoverageName
                                || doc.SubLimitCoverageName != peer.SubLimitCoverageName
                                || doc.AdditionalCoverageType != peer.AdditionalCoverageType
                                || doc.PaidIfIncurred != peer.PaidIfIncurred
                                || doc.DontApplyBSC != peer.DontApplyBSC)
                            {
                                return ItemFlags.Attributes;
                            }
                        }
                        return ItemFlags.MatchOK;
                    }
                    return ItemFlags.Item;
                }
                case TransferItemType.Item:
                case TransferItemType.Header:
                {
                    return doc.MatchItem(
                            container,
                            peer,
                            peerContainer,
                            doc.Act,
                            flags,
                            translator,
                            isNonEnglishBased);
                }
                default:
                    break;
            }

            // Any other type matches once type and attachment agree.
            return ItemFlags.MatchOK;
        }


        /// <summary>
        /// Checks flag groups in a fixed order: Item, Tags, CatData, UnitPrice, Calculation,
        /// Depreciation, Attributes, Definitions, UpgradeInfo, price note, corrosion mitigation and
        /// finally activities. The first difference returns that group's flag, so when several
        /// groups differ this order decides which flag the caller sees. actCode selects the
        /// activity used for the activity-level comparison.
        /// </summary>
        public static ItemFlags MatchItem(this ITransferItemDoc doc, ITransferContainerDoc container,
            ITransferItemDoc peer, ITransferContainerDoc peerContainer, string actCode, ItemFlags flags,
            ITranslator translator, bool isNonEnglishBased)
        {
            if ((flags & ItemFlags.Item) > 0)
            {
                // Identity fields. ReportedCost goes through SysMath.CompareDoubles rather than
                // ==, like every floating-point value in this method.
                if (doc.Cat != peer.Cat
                    || doc.Sel != peer.Sel
                    || doc.Act != peer.Act
                    || doc.Desc != peer.Desc
                    || doc.Unit != peer.Unit
                    || doc.CustomItemID != peer.CustomItemID
                    || doc.SKU != peer.SKU
                    || doc.XactInfoID != peer.XactInfoID
                    || doc.WebURL != peer.WebURL
                    || doc.Source != peer.Source
                    || doc.ApplyFactor != peer.ApplyFactor
                    || SysMath.CompareDoubles(doc.ReportedCost, peer.ReportedCost) != 0)
                {
                    return ItemFlags.Item;
                }
                // Item, vendor and group IDs of the search result must all agree, so the same text
                // from a different vendor or group is reported as a different item.
                if (doc.SearchResultItem.ItemID != peer.SearchResultItem.ItemID)
                {
                    return ItemFlags.Item;
                }
                if (doc.SearchResultItem.VendorID != peer.SearchResultItem.VendorID)
                {
                    return ItemFlags.Item;
                }
                if (doc.SearchResultItem.GroupID != peer.SearchResultItem.GroupID)
                {
                    return ItemFlags.Item;
                }

                if (doc.TaskProjectGUID != peer.TaskProjectGUID)
                {
                    return ItemFlags.Item;
                }

                if (!doc.Statuses.Match(peer.Statuses))
                {
                    return ItemFlags.Item;
                }

                // Each MinimumID is resolved in its own item's container, so the comparison is
                // between minimum contents rather than raw IDs that belong to different
                // containers.
                ITransferMinimumDoc docMin = container.Minimums.GetByID(doc.MinimumID);
                ITransferMinimumDoc peerMin = peerContainer.Minimums.GetByID(peer.MinimumID);
                if (!docMin.Matches(peerMin))
                {
                    return ItemFlags.Item;
                }
            }
            if ((flags & ItemFlags.Tags) > 0)
            {
                if (!doc.Tags.Equals(peer.Tags))
                {
                    return ItemFlags.Tags;
                }
            }
            if ((flags & ItemFlags.CatData) > 0)
            {
                // Categories are looked up by each item's Cat in its own container and compared by
                // content through AreEqual.
                ITransferCategoryDoc docCat = container.Categories.GetByCode(doc.Cat);
                ITransferCategoryDoc peerCat = peerContainer.Categories.GetByCode(peer.Cat);
                if (!docCat.AreEqual(peerCat))
                {
                    return ItemFlags.CatData;
                }
            }
            // Unit price is compared only when DivPrices is not requested. LaborBurden decides
            // whether burden is included. Both prices are taken for doc.Act, not peer.Act, at 6
            // decimal places.
            if ((flags & ItemFlags.UnitPrice) > 0 && (flags & ItemFlags.DivPrices) <= 0)
            {
                bool includeAmt = (flags & ItemFlags.LaborBurden) > 0;
                String priceNote;
                if (SysMath.CompareDoubles(
                        doc.GetUnitPrice(doc.Act, out priceNote, includeAmt, 6),
                        peer.GetUnitPrice(doc.Act, out priceNote, includeAmt, 6))
                    != 0)
                {
                    return ItemFlags.UnitPrice;
                }
            }
            if ((flags & ItemFlags.Calculation) > 0)
            {
                if (doc.Calc != peer.Calc)
                {
                    return ItemFlags.Calculation;
                }
                // XpertVars matter only when Item.IsCalcXpert says the calculation is an Xpert
                // one. Sketch options are compared as parsed key/value dictionaries, so pair order
                // and malformed pairs in the raw strings do not matter, but an empty option string
                // (null) differs from a string with no valid pair (empty dictionary).
                if (Item.IsCalcXpert(doc.Calc) && !doc.LinXpertVars.Equals(peer.LinXpertVars))
                {
                    return ItemFlags.Calculation;
                }
                if (!AreDictionariesEqual(doc.GetSketchOptionsList(), peer.GetSketchOptionsList()))
                {
                    return ItemFlags.Calculation;
                }
            }
            if ((flags & ItemFlags.Depreciation) > 0)
            {
                // The stored Deprec percentage is ignored for age-based depreciation, so for
                // DeprecType.Age items a difference in it alone does not count.
                if (doc.DeprecType != peer.DeprecType
                    || SysMath.CompareDoubles(doc.Age, peer.Age) != 0
                    || ((doc.DeprecType != DeprecType.Age) && SysMath.CompareDoubles(doc.Deprec, peer.Deprec) != 0)
                    || doc.CustomScheduleCode != peer.CustomScheduleCode
                    || doc.DeprecCondition != peer.DeprecCondition
                    || doc.Recoverable != peer.Recoverable
                    || doc.SalvageType != peer.SalvageType
                    || SysMath.CompareDoubles(doc.SalvageAmount, peer.SalvageAmount) != 0)
                {
                    return ItemFlags.Depreciation;
                }
                if (!doc.RestoredMaterials.Equals(peer.RestoredMaterials))
                {
                    return ItemFlags.Depreciation;
                }
            }
            if ((flags & ItemFlags.Attributes) > 0)
            {
                // Coverage is compared first: by IDs when both sides know one, and by names
                // otherwise (see MatchCoverage).
                if (!doc.MatchCoverage(peer))
                {
                    return ItemFlags.Attributes;
                }
                // TaskProjectGUID is checked here and in the Item group, so a task difference
                // still shows up when only Attributes is requested.
                if (doc.Taxable != peer.Taxable
                    || doc.TaxJobType != peer.TaxJobType
                    || doc.IsOPable() != peer.IsOPable()
                    || doc.Homeowner != peer.Homeowner
                    || doc.CreditItem != peer.CreditItem
                    || doc.SubContractor != peer.SubContractor
                    || doc.Green != peer.Green
                    || doc.SketchAlgorithmType != peer.SketchAlgorithmType
                    || doc.PaidIfIncurred != peer.PaidIfIncurred
                    || doc.CanBeReplaced != peer.CanBeReplaced
                    || doc.ManagementInformationReviewed != peer.ManagementInformationReviewed
                    || doc.MarkedForReplacement != peer.MarkedForReplacement
                    || doc.TaskProjectGUID != peer.TaskProjectGUID
                    || doc.Owner != peer.Owner
                    || doc.SkippedUser != peer.SkippedUser
                    || doc.Skipped != peer.Skipped
                    || doc.ShowPrefix != peer.ShowPrefix)
                {
                    return ItemFlags.Attributes;
                }

                // Life expectancy and depreciation cap use tolerant double comparison; XVACV is a
                // plain flag.
                if (SysMath.CompareDoubles(doc.LifeExpectancy, peer.LifeExpectancy) != 0
                    || SysMath.CompareDoubles(doc.MaxDeprecPercent, peer.MaxDeprecPercent) != 0
                    || doc.XVACV != peer.XVACV)
                {
                    return ItemFlags.Attributes;
                }
            }
            if ((flags & ItemFlags.Definitions) > 0)
            {
                if (doc.DefinitionNotes != peer.DefinitionNotes || doc.DefinitionGraphic != peer.DefinitionGraphic)
                {
                    return ItemFlags.Definitions;
                }
            }
            if ((flags & ItemFlags.UpgradeInfo) > 0)
            {
                // Replaced items are compared as sorted sequences, so the same IDs in another
                // order match, but counts still matter. Example: {3,1} matches {1,3}, while
                // {1,1,3} does not match {1,3}.
                if ((doc.Availability != peer.Availability)
                    || !doc.Replaces.OrderBy((i) => i).SequenceEqual(peer.Replaces.OrderBy((i) => i)))
                {
                    return ItemFlags.UpgradeInfo;
                }
            }

            //item price notes are DEPRECATED! html is too dangerous and no support in flex; use html in definition notes instead!
            if (doc.PriceNote.Length > 0 || peer.PriceNote.Length > 0)
            {
                // When either item carries a price note, the comparison ends in this block: only a
                // note difference under DivPrices is reported, and corrosion mitigation and
                // activities are not compared.
                if ((flags & ItemFlags.DivPrices) > 0)
                {
                    if (doc.PriceNote != peer.PriceNote)
                    {
                        return ItemFlags.DivPrices;
                    }
                }

                return ItemFlags.MatchOK;
            }
            // Remove and replace corrosion-mitigation amounts are compared only on request.
            if ((flags & ItemFlags.CorrosionMitigationRC) > 0)
            {
                if (SysMath.CompareDoubles(doc.CorrosionMititgationRemoveRC, peer.CorrosionMititgationRemoveRC) != 0
                 || SysMath.CompareDoubles(doc.CorrosionMititgationReplaceRC, peer.CorrosionMititgationReplaceRC) != 0)
                {
                    return ItemFlags.CorrosionMitigationRC;
                }
            }
            // Activities are compared only if at least one of these groups is requested.
            if ((flags & (ItemFlags.Attributes | ItemFlags.DivPrices | ItemFlags.Assemblies | ItemFlags.Components | ItemFlags.Definitions)) > 0)
            {
                if (actCode.Length == 0 && !doc.ItemActivities.Items.Any() && !peer.ItemActivities.Items.Any()) //custom items without components
                {
                    return ItemFlags.MatchOK;
                }

                // Both sides have no activities but an activity code is set: the item-level groups
                // already checked above are stripped, and the remaining requested bits are
                // returned. Example: flags Attributes|DivPrices give DivPrices back, not MatchOK.
                if (!doc.ItemActivities.Items.Any() && !peer.ItemActivities.Items.Any())
                {
                    return (flags & ~(ItemFlags.Item | ItemFlags.CatData | ItemFlags.Calculation | ItemFlags.Depreciation | ItemFlags.Attributes | ItemFlags.AttributeDefaults));
                }

                // Otherwise the activity lists decide, using actCode and the item's homeowner
                // flag.
                return doc.ItemActivities.Match(container, peer.ItemActivities, peerContainer, actCode, flags, doc.Homeowner);
            }
            return ItemFlags.MatchOK;
        }

        /// <summary>
        /// Compares by known IDs when both items have a positive coverage ID, in which case both
        /// coverage and sublimit IDs must be equal. If either ID is 0 or negative, base type,
        /// coverage name, sublimit name and additional type must match instead. Example: doc 5
        /// against peer 0 falls through to the names, so matching names still match an unresolved
        /// peer.
        /// </summary>
        public static bool MatchCoverage(this ITransferItemDoc doc, ITransferItemDoc peer)
        {
            Int32 docCoverageID = doc.KnownCoverageID;
            Int32 peerCoverageID = peer.KnownCoverageID;
            if ((docCoverageID > 0) && (peerCoverageID > 0))
            {
                if (docCoverageID != peerCoverageID)
                {
                    return false;
                }
                if (doc.KnownSubLimitCoverageID != peer.KnownSubLimitCoverageID)
                {
                    return false;
                }
            }
            else if (doc.CoverageBaseType != peer.CoverageBaseType
                  || doc.CoverageName != peer.CoverageName
                  || doc.SubLimitCoverageName != peer.SubLimitCoverageName
                  || doc.AdditionalCoverageType != peer.AdditionalCoverageType)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Two null dictionaries are equal; a null and a non-null one are not, even if the non-null
        /// one is empty. Otherwise counts must agree and every key in first must exist in second
        /// with an ordinal-equal value. With equal counts and unique keys, that means both hold the
        /// same pairs.
        /// </summary>
        public static Boolean AreDictionariesEqual(Dictionary<string, string> first, Dictionary<string, string> second)
        {
            if (first == null || second == null)
            {
                return first == second;
            }
            if (first.Count != second.Count)
            {
                return false;
            }
            foreach (var kvp in first)
            {
                string val;
                if (!second.TryGetValue(kvp.Key, out val) || kvp.Value != val)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Determines if this item exists in summary.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="projDoc">The proj document.</param>
        /// <param name="retSumID">The ret sum identifier.</param>
        /// <param name="testUniqueBSC">if set to <c>true</c> [test unique BSC].</param>
        /// <param name="checkMilIDOnly">if set to <c>true</c> [check mil identifier only].</param>
        /// <param name="createContainer">The create container.</param>
        /// <param name="translator">The translator.</param>
        /// <returns></returns>
        public static bool ExistsInSummary(this ITransferItemDoc doc, ITransferContainerDoc container,
                            IProjectDoc projDoc, ref int retSumID, bool testUniqueBSC,
                            bool checkMilIDOnly,
                            Func<ITransferContainerWithItem> createContainer,
                            ITranslator translator)
        {
            // corMitRCMatches starts false and bidItemMatches is discarded, so callers of this
            // overload learn only whether a summary match exists and its ID.
            bool corMitRCMatches = false;
            bool bidItemMatches;
            return doc.ExistsInSummary(container, projDoc, ref retSumID, testUniqueBSC, checkMilIDOnly,
                                false, ref corMitRCMatches, out bidItemMatches,
                                createContainer, translator);
        }

        /// <summary>
        /// Determines if this item exists in summary.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="projDoc">The proj document.</param>
        /// <param name="retSumID">The ret sum identifier.</param>
        /// <param name="testUniqueBSC">if set to <c>true</c> [test unique BSC].</param>
        /// <param name="checkMilIDOnly">if set to <c>true</c> [check mil identifier only].</param>
        /// <param name="checkCorMitRC">if set to <c>true</c> [check cor mit rc].</param>
        /// <param name="corMitRCMatches">if set to <c>true</c> [cor mit rc matches].</param>
        /// <param name="bidItemMatches">if set to <c>true</c> [bid item matches].</param>
        /// <param name="createContainer">The create container.</param>
        /// <param name="translator">The translator.</param>
        /// <returns></returns>
        public static bool ExistsInSummary(this ITransferItemDoc doc, ITransferContainerDoc container,
                            IProjectDoc projDoc, ref int retSumID, bool testUniqueBSC,
                            bool checkMilIDOnly, bool checkCorMitRC,
                            ref bool corMitRCMatches, out bool bidItemMatches,
                            Func<ITransferContainerWithItem> createContainer,
                            ITranslator translator)
        {
            // Searches the project's summary items for one equivalent to this item. When it finds
            // one, it writes the ID to retSumID and whether the bid flags agree to bidItemMatches.
            // With checkMilIDOnly only the MIL identity counts. Otherwise candidates must share
            // description, category, selector, activity and unit, and each candidate is loaded
            // into a fresh peer container and compared with Match.
            bidItemMatches = false;
            if (checkMilIDOnly)
            {
                if (doc.SearchResultItem.ItemID != decimal.Zero)
                {
                    var vendorID = doc.SearchResultItem.VendorID;
                    var ItemID = doc.SearchResultItem.ItemID;
                    var groupID = doc.SearchResultItem.GroupID;
                    // Zero means no search result, and -1 marks the user-defined MISC fill from
                    // GetFromMiscMIL. Neither identifies a vendor item, so no lookup happens.
                    // GroupID is passed as it is, without the same check.
                    if ((vendorID != decimal.Zero) &&
                        (ItemID != decimal.Zero) &&
                        (vendorID != decimal.MinusOne) &&
                        (ItemID != decimal.MinusOne))
                    {
                        // When several summary items share the identity, only the first is used.
                        ISumItemDoc sumItem = projDoc.GetSumItems(vendorID, ItemID, groupID, null).FirstOrDefault();
                        if (sumItem != null)
                        {
                            retSumID = sumItem.ID;
                            bidItemMatches = doc.BidItem == sumItem.BidItem;
                            return true;
                        }
                    }
                }
                return false;
            }

            var desc = doc.Desc;
            var cat = doc.Cat;
            var sel = doc.Sel;
            var act = doc.Act;

            foreach (ISumItemDoc sumItem in projDoc.GetSumItems(desc, cat, sel, act, null, SumType.All))
            {
                if (sumItem.Unit == doc.Unit)
                {
                    // SumFill is the comparison set. testUniqueBSC adds component BSC information,
                    // so candidates that differ only in BSC data no longer match.
                    var flags = ItemFlags.SumFill;
                    if (testUniqueBSC)
                    {
                        flags |= ItemFlags.ComponentBSCInfo;
                    }
                    // A new peer container for each candidate keeps categories and components
                    // loaded for earlier candidates out of the comparison.
                    ITransferContainerWithItem peerContainerWithItem = createContainer();
                    // A candidate that cannot be loaded ends the whole search with false, even if
                    // a later candidate would have matched.
                    if (peerContainerWithItem.Item.GetFromSum(peerContainerWithItem.Container, translator, projDoc,
                        sumItem.ID, null, ItemFlags.SumFill) != ErrorStatus.Success)
                    {
                        return false;
                    }
                    if (doc.Match(container, peerContainerWithItem.Item, peerContainerWithItem.Container, flags, translator,
                        projDoc.EmbeddedPL.NonEnglishBased) == ItemFlags.MatchOK)
                    {
                        // Only a difference is written: equal corrosion-mitigation amounts leave
                        // corMitRCMatches at the caller's value, and the method returns true
                        // either way.
                        if (checkCorMitRC)
                        {
                            if ((doc.Type == TransferItemType.Header) || (doc.Type == TransferItemType.Item))
                            {
                                if (SysMath.CompareDoubles(doc.CorrosionMititgationRemoveRC, peerContainerWithItem.Item.CorrosionMititgationRemoveRC) != 0
                                 || SysMath.CompareDoubles(doc.CorrosionMititgationReplaceRC, peerContainerWithItem.Item.CorrosionMititgationReplaceRC) != 0)
                                {
                                    corMitRCMatches = false;
                                }
                            }
                        }
                        retSumID = sumItem.ID;
                        bidItemMatches = doc.BidItem == sumItem.BidItem;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Determines if this item exists in summary.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="projDoc">The proj document.</param>
        /// <param name="retSumID">The ret sum identifier.</param>
        /// <param name="createContainer">The create container.</param>
        /// <param name="translator">The translator.</param>
        /// <returns></returns>
        public static bool ExistsInSummary(this ITransferItemDoc doc, ITransferContainerDoc container,
            IProjectDoc projDoc, ref int retSumID,
            Func<ITransferContainerWithItem> createContainer,
            ITranslator translator)
        {
            // Plain overload: full (not MIL-only) matching without the BSC test.
            return doc.ExistsInSummary(container, projDoc, ref retSumID, false, false, createContainer, translator);
        }

        public static ErrorStatus GetFromMIL(this ITransferItemDoc doc, ITransferContainerDoc container,
            IGeneralDataProvider generalDataProvider, IProjectDoc proj, Int32 grpID, ISearchResultItem itemInfo,
            Action<Tag> onAddTag,
            Func<string, bool> isCatMIL)
        {
            // Shorthand for FillMILItemFromSearchResultItem with no retired-item information.
            return FillMILItemFromSearchResultItem(doc, container, generalDataProvider, proj, grpID, itemInfo,null, onAddTag, isCatMIL);
        }

        /// <summary>
        /// Turns a MIL search result into a priced item. Vendor and item ID both -1 mark a
        /// user-defined entry, which is filled as a MISC item, moved to the result's own category
        /// when that is set, and returned early with that fill's status. Otherwise a material
        /// component is built from the result's code and price and attached as the single assembly
        /// of a "+" activity priced the same way. Attributes, depreciation limits, coverage and
        /// tags are then set from the result and project defaults.
        /// </summary>
        public static ErrorStatus FillMILItemFromSearchResultItem(this ITransferItemDoc doc, ITransferContainerDoc container,
            IGeneralDataProvider generalDataProvider, IProjectDoc proj, Int32 grpID, ISearchResultItem itemInfo, ISearchResultItem retiredInfo,
            Action<Tag> onAddTag,
            Func<string, bool> isCatMIL)
        {
            if (itemInfo.VendorID == decimal.MinusOne && itemInfo.ItemID == decimal.MinusOne)
            {
                //user defined item only - need to add region data to category if possible
                var itemCat = itemInfo.Category;
                var catRes = doc.GetFromMiscMIL(container, generalDataProvider, proj, grpID, isCatMIL);
                // The result's category replaces the user-defined one only when it is non-empty
                // and differs from it. In that case the category is registered MIL-style and the
                // department name becomes the description.
                if (catRes == ErrorStatus.Success && !string.IsNullOrEmpty(itemCat) && itemCat != generalDataProvider.GetTranslator().GetUserDefinedCategory(proj.EmbeddedPL.NonEnglishBased))
                {
                    doc.GetMILCatData(container, itemCat, itemInfo.DepartmentName);
                    doc.Cat = itemCat;
                    doc.Desc = itemInfo.DepartmentName;
                }

                // The result's -1 IDs are copied over the -1 values GetFromMiscMIL set, so
                // IsFromMIL stays false for these items.
                itemInfo.CopyTo(doc.SearchResultItem);
                if (retiredInfo != null)
                {
                    doc.MILRetiredInfo = retiredInfo;
                }
                // The discontinued tag follows whether retired info was passed: present adds it,
                // absent removes any existing one.
                doc.AddOrRemoveDiscontinuedTag(retiredInfo != null);
                doc.SetCurrentUserAndStamps(proj);
                return catRes;
            }

            // if the price date isn't set, there's a bug ... so punt.
            if (generalDataProvider == null
                || Equals(itemInfo.PriceDate, DateTime.MinValue))
            {
                // A null provider or an unset price date ends the fill before anything is written
                // to the item or the container.
                return ErrorStatus.ItemNotFound;
            }

            // An empty description falls back first to the SKU and then to a fixed resource
            // string.
            var desc = itemInfo.Description ?? string.Empty;
            if (string.IsNullOrEmpty(desc))
            {
                desc = itemInfo.Sku;
            }
            if (string.IsNullOrEmpty(desc))
            {
                desc = RS.IXRERIO_XFR_MIL_ITEM;
            }

            // Trims the vendor on the caller's search result object itself, so the later CopyTo
            // and doc.Vendor both see the trimmed value.
            itemInfo.Vendor = itemInfo.Vendor.Trim();

            // The component code falls back to category plus selector, then to the description,
            // and is then upper-cased with spaces removed. Example: no component code, category
            // "abc" and selector "x 1" give "ABCX1".
            var compCode = itemInfo.ComponentCode;
            if (compCode.Length == 0)
            {
                if (string.IsNullOrEmpty(itemInfo.Category) || string.IsNullOrEmpty(itemInfo.Selector))
                {
                    compCode = desc;
                }
                else
                {
                    compCode = itemInfo.Category + itemInfo.Selector;
                }
            }

            compCode = compCode.ToUpper();
            compCode = compCode.Replace(" ", "");

            // Only the material component code is cut to 13 characters; compCode keeps its full
            // length for the selector fallback below. Example: a 16-character "ABCDEFGHIJKLMNOP"
            // becomes "ABCDEFGHIJKLM".
            string matItemCode = compCode;
            if (matItemCode.Length > 13) // PL limits the length of material component Cat+Sel to 13
            {
                matItemCode = matItemCode.Substring(0, 13);
            }
            // The component is taxable, not contractor supplied, and in the project's default
            // unit.
            var matCmpDoc = container.Components.MaterialComponents.CreateItem();
            matCmpDoc.Unit = proj.GetDefaultUnit();
            matCmpDoc.Taxable = true;
            matCmpDoc.ContractorSupplied = false;
            matCmpDoc.Code = matItemCode;
            matCmpDoc.Desc = desc;
            if (matCmpDoc != null && matCmpDoc.Desc.Length > 160) // PL limits the length of material component descriptions to 160
            {
                matCmpDoc.Desc = matCmpDoc.Desc.Substring(0, 160);
            }
            // Shipping is added only when the result says it is part of the price. Example: Price
            // 80, ShippingRate 5 and IncludeShippingInPrice true give 85; with false they give 80.
            matCmpDoc.BaseUnitPrice = Convert.ToDouble(itemInfo.Price + (itemInfo.IncludeShippingInPrice ? itemInfo.ShippingRate : 0.0d));

            // AddWithNewID returns the component's container ID, which links the assembly created
            // further down to this component.
            var matCmpDocID = container.Components.MaterialComponents.AddWithNewID(matCmpDoc, container, false);

            var cat = itemInfo.Category;
            var sel = itemInfo.Selector;
            // Without a category, the item goes under the user-defined category and uses the
            // component code as selector, cut to 10 characters. With a category, the result's
            // selector is used as given, even if it is empty.
            if (string.IsNullOrEmpty(cat))
            {
                cat = generalDataProvider.GetTranslator().GetUserDefinedCategory(proj.EmbeddedPL.NonEnglishBased);
                sel = compCode;
                if (sel.Length > 10) // PL limits the length of selector to 10
                {
                    sel = sel.Substring(0, 10);
                }
            }

            // Registers the category MIL-style, described by the department name, only if the
            // container does not already have it.
            doc.GetMILCatData(container, cat, itemInfo.DepartmentName);

            // The model is appended as ", model" unless it is empty or starts with "unavailable"
            // in any letter case. Example: description "Sofa" with model "X200" gives "Sofa,
            // X200".
            var modelCode = ", " + itemInfo.Model;
            if (String.IsNullOrEmpty(itemInfo.Model) || itemInfo.Model.ToLower().StartsWith("unavailable"))
            {
                modelCode = string.Empty;
            }

            doc.Cat = cat;
            doc.Sel = sel;
            doc.Desc = desc + modelCode;
            doc.Act = "+";
            doc.Unit = proj.GetDefaultUnit();
            doc.Calc = "1";
            doc.Qty = 1;
            doc.Taxable = true;
            doc.WebURL = itemInfo.URL;
            doc.Source = SourceEnum.VendorItems;
            doc.ItemAddedSource = SourceEnum.VendorItems;
            doc.ImageURL = itemInfo.ImageURL;
            doc.Vendor = itemInfo.Vendor;
            doc.CanBeReplaced = itemInfo.IsReplacement;
            doc.IsFromWeb = false;
            // Items in the structural group get O&P, structural coverage and are never homeowner
            // items; all other groups are contents-style items.
            if (itemInfo.GroupID == MIL_GROUP_STRUCTURAL) // structural
            {
                doc.RawOPable = true;
                doc.CoverageBaseType = CovBaseType.Structural;
                doc.Homeowner = false;
            }
            else
            {
                doc.RawOPable = false;
                doc.CoverageBaseType = CovBaseType.Contents;
                // Contents items are homeowner items only when the homeowner feature is available.
                doc.Homeowner = generalDataProvider.IsAvailable(AvailableEnum.HomeownerItem);
            }
            // As of 9.5, DepreciationCap is given as a decimal 0-1. Need to multiply by 100.
            doc.MaxDeprecPercent = Convert.ToDouble(itemInfo.DepreciationCap * 100);
            doc.LifeExpectancy = (Double)itemInfo.LifeExpectancy;
            doc.XVACV = false;
            doc.ShowPrefix = true;
            // A converted cap of 0 becomes 100. Example: cap 0.25 gives 25, and cap 0 gives 100.
            if (SysMath.CompareDoubles(doc.MaxDeprecPercent, 0) == 0)
            {
                doc.MaxDeprecPercent = 100;
            }

            // Recoverable, depreciation basis and tax job type come from project defaults, not
            // from the search result.
            doc.Recoverable = proj.Prm.DefaultRecoverable;
            doc.DeprecType = proj.Prm.DefaultDepreciateByValue;
            doc.DeprecCondition = DeprecCondition.Average;

            doc.TaxJobType = proj.Prm.DefaultJobTaxType;
            // Default coverage comes from the group, or from contents rules for MIL and
            // user-defined categories, before it is resolved to project IDs below.
            doc.SetDefaultCoverage(container, generalDataProvider, proj, grpID, isCatMIL);

            //  Need to resolve a known coverage id after we set the default coverage if
            //  the user turns on the coverage feature.
            //  CORE-BUG-FIX: Make sure that when MIL items are brought in from the web
            //  that they use their owning group's coverage if there is one.

            int realCoverageID;
            int realSubLimitCoverageID;

            proj.ResolveUnknownCoverageIDs(doc.KnownCoverageID, doc.CoverageName, doc.CoverageBaseType, doc.KnownSubLimitCoverageID, doc.SubLimitCoverageName, false,
                                           out realCoverageID, out realSubLimitCoverageID);

            // ItemFlags.Item has no UsedOutsideEstimate bit, so the resolved IDs are stored on the
            // item and names are filled from the coverage when it exists.
            doc.SetCoverageInfo(proj, realCoverageID, realSubLimitCoverageID, ItemFlags.Item);
            itemInfo.CopyTo(doc.SearchResultItem);
            if (retiredInfo != null)
            {
                doc.MILRetiredInfo = retiredInfo;
            }
            // Reuses an existing "+" activity if there is one. MatNCS gets the same
            // price-plus-shipping as the component, and the new assembly links the activity to
            // that component with a yield of 1.
            ITransferItemActivityDoc itemAct = doc.ItemActivities.FindActivityCreateIfNeeded("+");
            itemAct.MatNCS = Convert.ToDouble(itemInfo.Price +
                (itemInfo.IncludeShippingInPrice ? itemInfo.ShippingRate : 0.0d));

            var transItemInfoAsmbl = itemAct.ItemAssemblies.CreateItem();
            transItemInfoAsmbl.DirectYield = 1;
            transItemInfoAsmbl.CmpID = matCmpDocID;

            // Add to the activity
            itemAct.ItemAssemblies.Items.Add(transItemInfoAsmbl);

            //because we don't have a real XactContents downloader, but do have a MIL downloader, we need to fix the data
            if (proj.UseFixedCodeForDefect(DefectFlags.Defect46199))
            {
                // Runs only when the project enables this fixed-code flag; see
                // CorrectAnnualDeprecForMIL for the mapping it applies.
                doc.CorrectAnnualDeprecForMIL();
            }

            // Project default tags come first, then user stamps and the common date, source and
            // vendor tags. Brand and model tags are added only for results with positive item and
            // group IDs.
            doc.AddDefaultTags(proj.Prm.Tags.ToList());

            doc.SetCurrentUserAndStamps(proj);
            doc.AddCommonTags(container, generalDataProvider, onAddTag, proj.EmbeddedPL.NonEnglishBased);
            if (doc.IsFromMIL()) // this is the preferred way to connect to an online item
            {
                doc.AddBrandAndModelTags(itemInfo.Manufacturer, itemInfo.Model, onAddTag);
            }
            return ErrorStatus.Success;
        }

        /// <summary>
        /// Fills a user-defined MISC item. It gets the translated user-defined category and MISC
        /// selector, a generic description, quantity 1 with calculation "1", and is taxable,
        /// without O&amp;P, with contents coverage. The search IDs are set to -1 so IsFromMIL is
        /// false, and retired info is cleared. A "+" activity is ensured but left unpriced, then
        /// default coverage and project tags are applied.
        /// </summary>
        public static ErrorStatus GetFromMiscMIL(this ITransferItemDoc doc, ITransferContainerDoc container,
            IGeneralDataProvider generalDataProvider, IProjectDoc proj, Int32 grpID,
            Func<string, bool> isCatMIL)
        {
            doc.GetMILCatData(container, generalDataProvider.GetTranslator().GetUserDefinedCategory(proj.EmbeddedPL.NonEnglishBased), MiscStrings.MILCategoryDesc);
            doc.Cat = generalDataProvider.GetTranslator().GetUserDefinedCategory(proj.EmbeddedPL.NonEnglishBased);
            doc.Sel = generalDataProvider.GetTranslator().GetMiscSelector(proj.EmbeddedPL.NonEnglishBased);
            doc.Desc = RS.IXRERIO_XFR_USER_DEF_MISC_ITEM;
            doc.Act = "+";
            doc.Unit = proj.GetDefaultUnit();
            doc.Calc = "1";
            doc.Qty = 1;
            doc.Taxable = true;
            doc.RawOPable = false;
            doc.Homeowner = generalDataProvider.IsAvailable(AvailableEnum.HomeownerItem);
            doc.CoverageBaseType = CovBaseType.Contents;
            doc.SearchResultItem.GroupID = decimal.MinusOne;
            doc.SearchResultItem.VendorID = decimal.MinusOne;
            doc.SearchResultItem.ItemID = decimal.MinusOne;
            doc.MILRetiredInfo = null;
            doc.ItemActivities.FindActivityCreateIfNeeded("+");
            if (SysMath.CompareDoubles(doc.MaxDeprecPercent, 0) == 0)
            {
                doc.MaxDeprecPercent = 100; //non-zero values don't really appear at this stage of estimate creation. Initializing to zero is dangerous.
            }
            if (proj != null)
            {
                doc.SetDefaultCoverage(container, generalDataProvider, proj, grpID, isCatMIL);

                //  Need to resolve a known coverage id after we set the default coverage if
                //  the user turns on the coverage feature.

                int realCoverageID;
                int realSubLimitCoverageID;

                proj.ResolveUnknownCoverageIDs(doc.KnownCoverageID, doc.CoverageName, doc.CoverageBaseType, doc.KnownSubLimitCoverageID, doc.SubLimitCoverageName, false,
                                               out realCoverageID, out realSubLimitCoverageID);

                doc.SetCoverageInfo(proj, realCoverageID, realSubLimitCoverageID, ItemFlags.Item);
                doc.AddDefaultTags(proj.Prm.Tags.ToList());
            }
            doc.SetCurrentUserAndStamps(proj);
            return ErrorStatus.Success;
        }

        /// <summary>
        /// Adds a MIL-style category under cat (100% material, taxable, contents, no O&amp;P,
        /// upper-cased description) unless the container already has that code, in which case the
        /// existing entry stays.
        /// </summary>
        public static void GetMILCatData(this ITransferItemDoc doc, ITransferContainerDoc container, string cat, string desc)
        {
            ITransferCategoryDoc milCatDoc = GetMILCatDoc(cat, desc, container.Categories.CreateItem);
            container.Categories.AddIfNotExists(milCatDoc);
        }

        //because we don't have a real XactContents downloader, but do have a MIL downloader, we need to fix the data
        internal static void CorrectAnnualDeprecForMIL(this ITransferItemDoc doc)
        {
            // The percentage is truncated to an int and mapped to a fixed life expectancy in years
            // only for the listed values; any other value leaves LifeExpectancy as it was.
            // Example: 12.9 truncates to 12 and sets 8, and 33.3 truncates to 33 and sets 3.
            switch ((int)doc.AnnualDeprecPercent) //round off fractions (e.g., 4.5 -> 4)
            {
                case 2:
                    doc.LifeExpectancy = 50;
                    break;
                // Case 3: do not correct, deliberately left out
                // Case 4: do not correct, deliberately left out
                case 5:
                    doc.LifeExpectancy = 20;
                    break;
                // Case 6: do not correct, deliberately left out
                case 7:
                    doc.LifeExpectancy = 15;
                    break;
                case 8:
                    doc.LifeExpectancy = 12;
                    break;
                // Case 9: do not correct, deliberately left out
                case 10:
                    doc.LifeExpectancy = 10;
                    break;
                // Case 11: do not correct, deliberately left out
                case 12:
                case 13:
                    doc.LifeExpectancy = 8;
                    break;
                case 14:
                case 15:
                    doc.LifeExpectancy = 7;
                    break;
                // Case 16: do not correct, deliberately left out
                // Case 17: do not correct, deliberately left out
                // Case 18: do not correct, deliberately left out
                // Case 19: do not correct, deliberately left out
                case 20:
                    doc.LifeExpectancy = 5;
                    break;
                case 25:
                    doc.LifeExpectancy = 4;
                    break;
                case 33:
                    doc.LifeExpectancy = 3;
                    break;
            }
        }

        /// <summary>
        /// Gets from pl component.
        /// </summary>
        /// <param name="doc">The item information to fill.</param>
        /// <param name="container">The container to use.</param>
        /// <param name="generalDataProvider">The general data provider to use.</param>
        /// <param name="proj">The project to use.</param>
        /// <param name="pl">The pricelist to use.</param>
        /// <param name="grpID">The grouping identifier to use.</param>
        /// <param name="cmp">The component to use.</param>
        /// <param name="flags">The flags to use.</param>
        /// <param name="isTAM">if set to <c>true</c> [is tam].</param>
        /// <param name="onAddTag">The on add tag to use.</param>
        /// <param name="projDefaultsTags">The project defaults tags to use.</param>
        /// <param name="isCatMIL">The is cat mil to use.</param>
        /// <returns></returns>
        public static async Task<ErrorStatus> GetFromComponent(this ITransferItemDoc doc, ITransferContainerDoc container,
            IGeneralDataProvider generalDataProvider, IProjectDoc proj, IPriceListBaseAsync pl, int grpID, Jalterel.Core.Pricelist.IComponentDoc cmp, ItemFlags flags,
            bool isTAM, Action<Tag> onAddTag, IList<Tag> projDefaultsTags,
            Func<string, bool> isCatMIL)
        {
            // Fills from the price-list component first. Only if that succeeds does the estimate
            // post-process run, so a failed fill leaves the item without project defaults, tags or
            // coverage.
            LaborEfficienciesType laborEffType = proj.Prm.LaborEfficienciesTypeValue;
            var sts = await doc.GetFromPriceListCmp(container, generalDataProvider, pl, cmp, flags, laborEffType, isTAM, proj.Prm.Tags.ToList(), generalDataProvider.GetTranslator());
            if (sts != ErrorStatus.Success)
            {
                return sts;
            }

            doc.GetFromPLAsUsedInEstimatePostProcess(container, generalDataProvider, proj, grpID, flags, onAddTag, projDefaultsTags, isCatMIL);
            return sts;
        }

        /// <summary>
        /// Gets from pricelist cmp.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="generalDataProvider">The general data provider.</param>/// <param name="flags">The flags.</param>
        /// <param name="pl">The pricelist.</param>
        /// <param name="cmp">The component.</param>
        /// <param name="laborEffType">The labor eff type.</param>
        /// <param name="isTAM">if set to <c>true</c> [is tam].</param>
        /// <param name="defaultTags">The default tags.</param>
        /// <param name="translator">The translator.</param>
        /// <returns></returns>
        public static async Task<ErrorStatus> GetFromPriceListCmp(this ITransferItemDoc doc, ITransferContainerDoc container,
            IGeneralDataProvider generalDataProvider, IPriceListBaseAsync pl, Jalterel.Core.Pricelist.IComponentDoc cmp, ItemFlags flags,
            LaborEfficienciesType laborEffType, bool isTAM, IList<Tag> defaultTags, ITranslator translator)
        {
            // Builds a single-component item. The component code is split into category and
            // selector, and category data is loaded or generated. It gets quantity 1, calculation
            // "1", no depreciation, recoverable, O&P on and fixed sketch settings, with unit and
            // taxable from the component. One activity is then built from the component.
            doc.Type = TransferItemType.Item;
            doc.FromComponent = true;

            String catCode = null;
            String selCode = null;
            // Splits the component code into category and selector; the selector may come back
            // empty.
            cmp.Code.ExtractCodePieces(out catCode, out selCode);

            String matDiv = cmp.Div;
            String matDefCatCode = DivType.GetDefCatForCmpItems(matDiv);
            Jalterel.Core.Pricelist.ICategoryDoc plCat = await pl.GetCategory(catCode);
            // Falls back to the division's default category, with the whole component code as
            // selector, when the code has no selector part, the price list lacks the category, or
            // the category is not the default one outside TAM. Example: a material code whose
            // category is not the material default becomes an item in that default category with
            // the full code as its selector.
            if (String.IsNullOrEmpty(selCode)
                || plCat == null
                || (!isTAM && catCode != matDefCatCode))
            {
                catCode = matDefCatCode;
                selCode = cmp.Code;
            }

            ErrorStatus sts = await doc.GetPLCatData(container, pl, catCode, flags);
            if (sts != ErrorStatus.Success)
            {
                // When the price list lacks the category, a generic one is generated only for the
                // division's default code. Any other missing category fails with the original
                // status.
                if (!CreateGenCatForCmp(container, catCode, matDiv, container.Categories.CreateItem))
                {
                    return sts;
                }
            }

            doc.Cat = catCode;
            doc.Sel = selCode;
            doc.Desc = cmp.Desc;
            doc.Act = "+";

            doc.RefGrpID = 0;

            doc.Calc = "1";
            doc.Qty = 1;
            doc.Deprec = 0;
            doc.Age = 0;
            doc.DeprecType = DeprecType.Age;
            doc.DeprecCondition = DeprecCondition.Average;

            doc.Recoverable = true;
            doc.PaidIfIncurred = false;
            doc.SalvageType = SalvageType.None;
            doc.SalvageAmount = 0;

            // Waits synchronously via .Result. With a null price list, a category missing from the
            // container is created from the code alone.
            ITransferCategoryDoc catDoc = doc.GetOrCreateCatDoc(container, null, translator, await pl.IsNonEnglishBased()).Result;
            // A category's miscellaneous coverage type, when set, decides the coverage base type;
            // otherwise the previous value stays.
            if (catDoc.MiscCovType.HasValue)
            {
                doc.CoverageBaseType = catDoc.MiscCovType.Value;
            }

            doc.RawOPable = true;
            // BSC is left applicable only for labor components; material and equipment components
            // are marked DontApplyBSC.
            doc.DontApplyBSC = (matDiv != "L");
            doc.XVACV = false;
            doc.ShowPrefix = true;
            doc.LifeExpectancy = 0;
            doc.MaxDeprecPercent = 100;
            doc.SketchClass = 9500;
            doc.SketchGroup = 9501;
            doc.SketchOptions = string.Empty;
            doc.DefinitionGraphic = MiscStrings.GetPLDefaultItemGraphic(generalDataProvider.GetBuildTypeProduct());
            doc.DefinitionNotes = string.Empty;

            // Unit and taxable come from the typed component for "M", "L" and "E"; any other
            // division keeps the item's previous Unit and Taxable.
            switch (matDiv)
            {
                case "M":
                    var matCmpDoc = (Jalterel.Core.Pricelist.IMaterialComponentDoc)cmp;
                    doc.Unit = matCmpDoc.Unit;
                    doc.Taxable = cmp.Taxable;
                    break;
                case "L":
                    var labCmpDoc = (Jalterel.Core.Pricelist.ILaborComponentDoc)cmp;
                    doc.Unit = labCmpDoc.Unit;
                    doc.Taxable = cmp.Taxable;
                    break;
                case "E":
                    var eqCmpDoc = (Jalterel.Core.Pricelist.IEquipmentComponentDoc)cmp;
                    doc.Unit = eqCmpDoc.Unit;
                    doc.Taxable = cmp.Taxable;
                    break;
            }

            await doc.ItemActivities.GetActivityFromComponent(container, pl, cmp, laborEffType, 2);

            return ErrorStatus.Success;
        }

        /// <summary>
        /// Creates the gen cat for component.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="cat">The cat.</param>
        /// <param name="div">The div.</param>
        /// <param name="createFunc">The create function.</param>
        /// <returns></returns>
        private static Boolean CreateGenCatForCmp(ITransferContainerDoc container, string cat, string div, Func<ITransferCategoryDoc> createFunc)
        {
            // Generates a category only when cat is the division's default category code. The
            // whole distribution goes to that division's part (material, labor or equipment), with
            // structural coverage and with O&P and taxable set as defaults. Any other code or
            // division returns false and adds nothing, and AddIfNotExists keeps an existing entry.
            var defCatCode = DivType.GetDefCatForCmpItems(div);
            switch (div)
            {
                case "M":
                    if (cat == defCatCode)
                    {
                        ITransferCategoryDoc matCatData = createFunc();
                        matCatData.Code = cat;
                        matCatData.Desc = "MATERIAL"; // This is not translatable. PL data must be English only.
                        matCatData.MatDist = 100;
                        matCatData.MiscCovType = CovBaseType.Structural;
                        matCatData.OPable = true;
                        matCatData.OPableIsDefault = true;
                        matCatData.Taxable = true;
                        matCatData.TaxableIsDefault = true;
                        container.Categories.AddIfNotExists(matCatData);
                        return true;
                    }
                    break;
                case "L":
                    if (cat == defCatCode)
                    {
                        ITransferCategoryDoc labCatData = createFunc();
                        labCatData.Code = cat;
                        labCatData.Desc = "LABOR"; // This is not translatable. PL data must be English only.
                        labCatData.LabDist = 100;
                        labCatData.MiscCovType = CovBaseType.Structural;
                        labCatData.OPable = true;
                        labCatData.OPableIsDefault = true;
                        labCatData.Taxable = true;
                        labCatData.TaxableIsDefault = true;
                        container.Categories.AddIfNotExists(labCatData);
                        return true;
                    }
                    break;
                case "E":
                    if (cat == defCatCode)
                    {
                        ITransferCategoryDoc equCatData = createFunc();
                        equCatData.Code = cat;
                        equCatData.Desc = "EQUIPMENT"; // This is not translatable. PL data must be English only.
                        equCatData.EquDist = 100;
                        equCatData.MiscCovType = CovBaseType.Structural;
                        equCatData.OPable = true;
                        equCatData.OPableIsDefault = true;
                        equCatData.Taxable = true;
                        equCatData.TaxableIsDefault = true;
                        container.Categories.AddIfNotExists(equCatData);
                        return true;
                    }
                    break;
            }
            return false;
        }

        public static Task<ErrorStatus> GetFromCustomItem(this ITransferItemDoc doc, ITransferContainerDoc container,
            IGeneralDataProvider generalDataProvider,
            IProjectDoc proj, IPriceListBaseAsync pl, int grpID,
            string cat, string sel, string act, int customItemID,
            Action<Tag> onAddTag,
            IList<Tag> projDefaultsTags,
            Func<string, bool> isCatMIL,
            Func<Dictionary<string, MappingItem>> corrosionMitigationMapping)
        {
            // Overload without a price-list item ID; the empty ID makes the price-list lookup go
            // by category and selector.
            return GetFromCustomItem(doc, container, generalDataProvider, proj, pl, grpID, "", cat, sel, act, customItemID, onAddTag,
                    projDefaultsTags, isCatMIL, corrosionMitigationMapping);
        }

        public static async Task<ErrorStatus> GetFromCustomItem(this ITransferItemDoc doc, ITransferContainerDoc container,
            IGeneralDataProvider generalDataProvider,
            IProjectDoc proj, IPriceListBaseAsync pl, int grpID,
            String itemId, string cat, string sel, string act, int customItemID,
            Action<Tag> onAddTag,
            IList<Tag> projDefaultsTags,
            Func<string, bool> isCatMIL,
            Func<Dictionary<string, MappingItem>> corrosionMitigationMapping)
        {
            // Requests every fill group, including corrosion mitigation, so the item is filled
            // completely as it is used in the estimate.
            const ItemFlags flags = ItemFlags.Item | ItemFlags.CatData | ItemFlags.Calculation | ItemFlags.UnitPrice
                                         | ItemFlags.Attributes | ItemFlags.DivPrices | ItemFlags.LaborBurden | ItemFlags.Assemblies
                                         | ItemFlags.Components
                                         | ItemFlags.ComponentBSCInfo | ItemFlags.Definitions | ItemFlags.UpgradeInfo | ItemFlags.AttributeDefaults
                                         | ItemFlags.CorrosionMitigationRC;
            ErrorStatus sts = await doc.GetFromPLAsUsedInEstimate(container, generalDataProvider, proj, pl, grpID, itemId, cat, sel,
                                  act, flags, onAddTag, projDefaultsTags, isCatMIL, corrosionMitigationMapping);
            if (sts != ErrorStatus.Success)
            {
                return sts;
            }

            // Check whether the item comes from a custom component.
            String catSelCode = cat + sel;
            // A material component in the container whose code is cat+sel marks a custom-component
            // item. Without one, the price-list fill stands as it is.
            ITransferMaterialComponentDoc matCmpDoc = container.Components.MaterialComponents.GetByCode(catSelCode);
            if (matCmpDoc != null)
            {
                ICustomItemDoc custItemDoc;
                try
                {
                    // Custom item IDs are 1-based positions in the project's custom items. An ID
                    // outside the list, including 0, throws and is reported as Failure.
                    custItemDoc = proj.CustomItems.Items[customItemID - 1];
                }
                catch
                {
                    return ErrorStatus.Failure;
                }
                return doc.UpdateFromCustomItem(container, proj, catSelCode, matCmpDoc, custItemDoc, customItemID);
            }
            return ErrorStatus.Success;
        }

        /// <summary>
        /// Gets from PL as used in estimate.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="generalDataProvider">The general data provider.</param>
        /// <param name="proj">The proj.</param>
        /// <param name="pl">The pricelist.</param>
        /// <param name="grpID">The group identifier.</param>
        /// <param name="cat">The cat.</param>
        /// <param name="sel">The sel.</param>
        /// <param name="act">The act.</param>
        /// <param name="flags">The flags.</param>
        /// <param name="onAddTag">The on add tag.</param>
        /// <param name="projDefaultsTags">The proj defaults tags.</param>
        /// <param name="isCatMIL">The is cat MIL.</param>
        /// <param name="corrosionMitigationMapping">The corrosion mitigation mapping.</param>
        /// <returns></returns>
        public static async Task<ErrorStatus> GetFromPLAsUsedInEstimate(this ITransferItemDoc doc, ITransferContainerDoc container,
            IGeneralDataProvider generalDataProvider, IProjectDoc proj, IPriceListBaseAsync pl, int grpID, string cat, string sel, string act,
            ItemFlags flags, Action<Tag> onAddTag, IList<Tag> projDefaultsTags,
            Func<string, bool> isCatMIL,
            Func<Dictionary<string, MappingItem>> corrosionMitigationMapping)
        {
            // Empty item ID, so the lookup goes by category and selector.
            return await doc.GetFromPLAsUsedInEstimate(container, generalDataProvider, proj, pl, grpID, "", cat, sel, act, flags, onAddTag, projDefaultsTags, isCatMIL, corrosionMitigationMapping);
        }

        /// <summary>
        /// Fills from the price list with CatData forced on, then runs the estimate post-process
        /// whatever the fill status. A MISC item missing from the price list (ItemNotFound after
        /// FillMiscDefaults) therefore still gets project defaults. The status is then returned.
        /// Corrosion mitigation amounts are computed only after a successful fill and only when
        /// requested.
        /// </summary>
        public static async Task<ErrorStatus> GetFromPLAsUsedInEstimate(this ITransferItemDoc doc, ITransferContainerDoc container,
            IGeneralDataProvider generalDataProvider, IProjectDoc proj, IPriceListBaseAsync pl, int grpID,
            string itemId, string cat, string sel, string act,
            ItemFlags flags, Action<Tag> onAddTag, IList<Tag> projDefaultsTags,
            Func<string, bool> isCatMIL,
            Func<Dictionary<string, MappingItem>> corrosionMitigationMapping)
        {
            LaborEfficienciesType laborEffType = proj.Prm.LaborEfficienciesTypeValue;
            var sts = await doc.GetFromPriceList(container, pl, itemId, cat, sel, act,
                                                 flags | ItemFlags.CatData, laborEffType, generalDataProvider.GetTranslator());
            doc.GetFromPLAsUsedInEstimatePostProcess(container, generalDataProvider, proj, grpID, flags, onAddTag, projDefaultsTags, isCatMIL);
            if (sts != ErrorStatus.Success)
            {
                return sts;
            }

            if ((flags & ItemFlags.CorrosionMitigationRC) > 0)
            {
                await doc.SetCorrosionMitigationRC(container, generalDataProvider, proj, pl, flags, cat, sel, onAddTag, projDefaultsTags, isCatMIL, corrosionMitigationMapping);
            }

            return sts;
        }

        /// <summary>
        /// Applies a custom item's price to its material component and, when the units differ,
        /// converts the component's unit and the yields that use it. Only SF/SY and SF/SQ pairs are
        /// known; any other pair returns Failure after only CustomItemID and BaseUnitPrice have
        /// changed. The item is then repriced and its labor burden recomputed.
        /// </summary>
        public static ErrorStatus UpdateFromCustomItem(this ITransferItemDoc doc, ITransferContainerDoc container, IProjectDoc proj,
                                          string compCode, ITransferMaterialComponentDoc matCmpDoc, ICustomItemDoc custItemDoc, Int32 customItemID)
        {
            if (custItemDoc == null)
            {
                return ErrorStatus.Failure;
            }

            doc.CustomItemID = customItemID;
            matCmpDoc.BaseUnitPrice = custItemDoc.Price;
            var matCmpUnit = matCmpDoc.Unit;
            var custItemUnit = custItemDoc.Unit;
            if (custItemUnit != matCmpUnit)
            {
                //change the yield of any material components that match this component
                double factor;
                // Example: component in SF and custom item in SY gives factor 9, so a direct yield
                // of 2 becomes 18. The SY-to-SF factor 0.11111 is 1/9 to five decimals, and SF/SQ
                // uses 100 and 0.01.
                if ((matCmpUnit == "SF") && (custItemUnit == "SY"))
                {
                    factor = 9.0d;
                }
                else if ((matCmpUnit == "SY") && (custItemUnit == "SF"))
                {
                    factor = 0.11111;
                }
                else if ((matCmpUnit == "SF") && (custItemUnit == "SQ"))
                {
                    factor = 100;
                }
                else if ((matCmpUnit == "SQ") && (custItemUnit == "SF"))
                {
                    factor = 0.01;
                }
                else
                {
                    return ErrorStatus.Failure;
                }
                matCmpDoc.Unit = custItemUnit;

                foreach (ITransferItemActivityDoc itemActDoc in doc.ItemActivities.Items)
                {
                    foreach (ITransferItemAssemblyDoc assmblDoc in itemActDoc.ItemAssemblies.Items)
                    {
                        ITransferComponentDoc cmpDoc = container.Components.GetByID(assmblDoc.CmpID);
                        if ((cmpDoc != null) && (cmpDoc.Code == compCode) && (cmpDoc is ITransferMaterialComponentDoc))
                        {
                            // Only the first matching assembly in each activity is scaled; the
                            // break leaves any later assembly with the same code unchanged.
                            assmblDoc.DirectYield *= factor;
                            break;
                        }
                    }
                }
            }
            doc.RepriceFromComponents(container, proj.Info.GetUnitPriceDecPlaces());
            doc.RecomputeLabBurForProjItem(container, proj);
            return ErrorStatus.Success;
        }

        /// <summary>
        /// Gets from pricelist.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="pl">The pricelist.</param>
        /// <param name="cat">The cat.</param>
        /// <param name="sel">The sel.</param>
        /// <param name="act">The act.</param>
        /// <param name="flags">The flags.</param>
        /// <param name="laborEffType">The labor eff type.</param>
        /// <param name="translator">The translator.</param>
        /// <returns></returns>
        public static Task<ErrorStatus> GetFromPriceList(this ITransferItemDoc doc, ITransferContainerDoc container, IPriceListBaseAsync pl,
            String cat, string sel, string act, ItemFlags flags, LaborEfficienciesType laborEffType, ITranslator translator)
        {
            // Overload with an empty item ID, so the lookup goes by category and selector.
            return doc.GetFromPriceList(container, pl, "", cat, sel, act, flags, laborEffType, translator);
        }

        /// <summary>
        /// A non-empty itemId takes precedence over cat and sel. When the item is not found either
        /// way, MISC defaults are filled from cat and sel and ItemNotFound is returned, so callers
        /// still hold a usable MISC item. A null price list returns Failure without touching the
        /// item.
        /// </summary>
        public static async Task<ErrorStatus> GetFromPriceList(this ITransferItemDoc doc, ITransferContainerDoc container, IPriceListBaseAsync pl,
            String itemId, string cat, string sel, string act, ItemFlags flags, LaborEfficienciesType laborEffType, ITranslator translator)
        {
            if (pl != null)
            {
                IItemDocBase item;
                if (itemId != "")
                {
                    item = await pl.GetItemByItemId(itemId);
                    if (item == null)
                    {
                        await doc.FillMiscDefaults(container, pl, cat, sel, flags, translator); // Support MISC items, even if not in PL.
                        return ErrorStatus.ItemNotFound;
                    }
                    return await doc.GetFromPriceList(container, pl, item, act, flags, laborEffType);
                }
                item = await pl.GetItem(cat, sel);
                if (item == null)
                {
                    // Support MISC items, even if not in PL.
                    await doc.FillMiscDefaults(container, pl, cat, sel, flags, translator);
                    return ErrorStatus.ItemNotFound;
                }
                return await doc.GetFromPriceList(container, pl, item, act, flags, laborEffType);
            }
            return ErrorStatus.Failure;
        }

        /// <summary>
        /// Fills the item from one price-list item, group by group as the flags request. On a
        /// category or activity failure it returns early, and field groups set before that point
        /// stay set. Headers record their name and, unless the fill is for use outside the
        /// estimate, rebuild their sub-items with the same flags.
        /// </summary>
        public static async Task<ErrorStatus> GetFromPriceList(this ITransferItemDoc doc, ITransferContainerDoc container, IPriceListBaseAsync pl,
            IItemDocBase item, string act, ItemFlags flags, LaborEfficienciesType laborEffType)
        {
            doc.Type = TransferItemType.Item;
            if (item is IHeaderDoc)
            {
                doc.HeaderName = ((IHeaderDoc)item).Name;
            }
            if (item is Jalterel.Core.Pricelist.IItemDoc)
            {
                doc.PricelistEvolutionItemId = ((Jalterel.Core.Pricelist.IItemDoc) item).ItemId;
            }

            // Category data is loaded when Item or CatData is requested and must succeed before
            // any item fields are written.
            Boolean includeCatData = ((flags & (ItemFlags.Item | ItemFlags.CatData)) > 0);
            
            if (includeCatData)
            {
                ErrorStatus sts = await doc.GetPLCatData(container, pl, item.Category, flags);
                if (sts != ErrorStatus.Success)
                {
                    return sts;
                }
            }

            if ((flags & ItemFlags.Item) > 0)
            {
                doc.Source = SourceEnum.GeneralQuoteItems;
                doc.ItemAddedSource = SourceEnum.GeneralQuoteItems;

                doc.Cat = item.Category;
                // Only IItemDoc items carry a selector; other items such as headers get an empty
                // one.
                doc.Sel = item is Jalterel.Core.Pricelist.IItemDoc ? ((Jalterel.Core.Pricelist.IItemDoc)item).Selector : "";
                doc.Desc = item.Description;
                doc.Unit = item.Unit;

                // A null act takes the price-list item's default activity, while an empty string
                // is kept as given.
                if (act == null)
                {
                    doc.Act = item.DefaultActivity;
                }
                else
                {
                    doc.Act = act;
                }
                // The labor minimum is converted to transfer form and added unless an identical
                // one exists (see SetMinimum). If its category differs from the item's, that
                // category is loaded too, and its status is not checked.
                var plMin = await pl.GetLaborMinGroupByID(item.LaborMinGroup);
                if (plMin != null)
                {
                    doc.SetMinimum(container, TransferMinimumDocExtensions.GetFromPricelist(container, plMin));
                    if (includeCatData && doc.GetMinimum(container).Category != doc.Cat)
                    {
                        await doc.GetPLCatData(container, pl, doc.GetMinimum(container).Category, flags);
                    }
                }
            }

            doc.RefGrpID = 0;

            if ((flags & ItemFlags.Calculation) > 0)
            {
                // With no calculation, an item in the price list's default unit gets "1";
                // otherwise the stored calculation is kept, even an empty one. Quantity starts at
                // 0 here.
                if ((item.Calculation.Length == 0) && (item.Unit == await pl.GetDefaultUnit()))
                {
                    doc.Calc = "1";
                }
                else
                {
                    doc.Calc = item.Calculation;
                }
                doc.Qty = 0;
            }

            // Depreciation requested from the price list means default values: none, by age,
            // average condition, recoverable, no salvage.
            if ((flags & ItemFlags.Depreciation) > 0)
            {
                doc.Deprec = 0;
                doc.Age = 0;
                doc.DeprecType = DeprecType.Age;
                doc.DeprecCondition = DeprecCondition.Average;
                doc.Recoverable = true;
                doc.PaidIfIncurred = false;
                doc.SalvageType = SalvageType.None;
                doc.SalvageAmount = 0;
            }

            doc.SearchFactor = item.SearchFactor;
            doc.PLItemTags = item.Tags;
            if ((flags & ItemFlags.Attributes) > 0)
            {
                doc.CoverageBaseType = item.Coverage;
                doc.Taxable = item.Taxable;
                doc.RawOPable = item.OPable;
                doc.DontApplyBSC = item.DontApplyBSC;
                doc.Green = item.IsGreen(doc.Act);
                doc.XVACV = item is Jalterel.Core.Pricelist.IItemDoc ? ((Jalterel.Core.Pricelist.IItemDoc)item).XVACV : false;
                doc.ShowPrefix = item is Jalterel.Core.Pricelist.IItemDoc ? ((Jalterel.Core.Pricelist.IItemDoc)item).ShowPrefix : false;
                doc.LifeExpectancy = item.LifeExpectancy;
                // A zero cap in the price list becomes 100.
                doc.MaxDeprecPercent = SysMath.CompareDoubles(item.MaxDeprecPercent, 0) == 0 ? 100 : item.MaxDeprecPercent;
                doc.SketchClass = item.SketchClass;
                doc.SketchGroup = item.SketchGroup;
                doc.SketchOptions = item.SketchProperties;
                // Headers are never bid items; other items are checked with IsBidItem for the
                // requested act.
                doc.BidItem = item is IHeaderDoc ? false : await IsBidItem(pl, item, act);
            }

            if ((flags & ItemFlags.Definitions) > 0)
            {
                doc.CustomGraphic = item.CustomDefinitionGraphic;
                doc.DefinitionGraphic = item.DefinitionGraphic;
                doc.DefinitionNotes = item.DefinitionNotes;
            }

            // Activity data is loaded only for price or definition groups, and a failure there
            // ends the fill.
            if ((flags & (ItemFlags.UnitPrice | ItemFlags.DivPrices | ItemFlags.Assemblies | ItemFlags.Components | ItemFlags.Definitions)) > 0)
            {
                ErrorStatus sts = await doc.ItemActivities.GetFromPL(container, pl, item, act, flags, laborEffType);
                if (sts != ErrorStatus.Success)
                {
                    return sts;
                }
            }
            // Sub-items are cleared before the refill so repeated fills do not pile up children.
            // Each child's fill status is ignored.
            if (item is IHeaderDoc && (flags & ItemFlags.UsedOutsideEstimate) == 0)
            {
                IHeaderDoc headerDoc = (IHeaderDoc)item;
                Jalterel.Core.Pricelist.IItemsDoc subItems = headerDoc.Items;
                doc.Items.Items.Clear();
                foreach (Jalterel.Core.Pricelist.IItemDoc plSubItem in subItems.Items)
                {
                    ITransferItemDoc subDispItem = doc.Items.CreateItem();
                    doc.Items.Items.Add(subDispItem);
                    await subDispItem.GetFromPriceList(container, pl, plSubItem, act, flags, laborEffType);
                }
            }
            return ErrorStatus.Success;
        }

        /// <summary>
        /// Gets the minimum.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <returns></returns>
        public static ITransferMinimumDoc GetMinimum(this ITransferItemDoc doc, ITransferContainerDoc container)
        {
            // Null when MinimumID matches no minimum, including the -1 that SetMinimum stores for
            // none.
            return container.Minimums.Items.FirstOrDefault(m => m.ID == doc.MinimumID);
        }

        /// <summary>
        /// Sets the minimum.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="value">The value.</param>
        public static void SetMinimum(this ITransferItemDoc doc, ITransferContainerDoc container, ITransferMinimumDoc value)
        {
            // Reuses the ID of an existing minimum that matches when IDs are ignored, so equal
            // minimums are stored once. A null value stores -1.
            if (value != null)
            {
                doc.MinimumID = container.Minimums.AddUnlessMatchExistsIgnoringID(value, container);
            }
            else
            {
                doc.MinimumID = -1;
            }
        }

        /// <summary>
        /// Gets the pl cat data.
        /// </summary>
        /// <param name="doc">The tax item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="pl">The pricelist.</param>
        /// <param name="catCode">The category code.</param>
        /// <param name="flags">The flags.</param>
        /// <returns></returns>
        public static async Task<ErrorStatus> GetPLCatData(this ITransferItemDoc doc, ITransferContainerDoc container,
            IPriceListBaseAsync pl, String catCode, ItemFlags flags)
        {
            // With CatData, the price-list category must exist or CatNotFound is returned, and it
            // is copied in full. Without CatData, only the code and, when found, the description
            // are stored, and a null price list is allowed. In both paths an existing container
            // entry with the same code is kept as it is.
            if ((flags & ItemFlags.CatData) > 0)
            {
                Jalterel.Core.Pricelist.ICategoryDoc cat = await pl.GetCategory(catCode);
                if (cat == null)
                {
                    return ErrorStatus.CatNotFound;
                }
                ITransferCategoryDoc newCat = container.Categories.CreateItem();
                newCat.FillFromPLCat(cat);
                container.Categories.AddIfNotExists(newCat);
            }
            else
            {
                ITransferCategoryDoc newCat = container.Categories.CreateItem();
                newCat.Code = catCode;
                if (pl != null)
                {
                    Jalterel.Core.Pricelist.ICategoryDoc cat = await pl.GetCategory(catCode);
                    if (cat != null)
                    {
                        newCat.Desc = cat.Desc;
                    }
                }
                container.Categories.AddIfNotExists(newCat);
            }
            return ErrorStatus.Success;
        }

        /// <summary>
        /// Gets the cat document.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="cont">The container.</param>
        /// <param name="pl">The pricelist.</param>
        /// <param name="translator">The translator.</param>
        /// <param name="isNonEnglishBased">if set to <c>true</c> [is non english based].</param>
        /// <returns></returns>
        public static async Task<ITransferCategoryDoc> GetOrCreateCatDoc(this ITransferItemDoc doc, ITransferContainerDoc cont,
            IPriceListBaseAsync pl, ITranslator translator, bool isNonEnglishBased)
        {
            string cat = doc.Cat;
            // A missing or invalid entry is rebuilt by CreateCatDoc; the rebuilt doc is what this
            // method returns.
            ITransferCategoryDoc catData = cont.Categories.GetByCode(cat);
            if ((catData == null) || catData.IsInvalid())
            {
                catData = await CreateCatDoc(pl, cat, cont.Categories.CreateItem, translator, isNonEnglishBased);
                cont.Categories.AddIfNotExists(catData);
            }
            return catData;
        }

        /// <summary>
        /// Creates the cat document.
        /// </summary>
        /// <param name="pl">The pricelist.</param>
        /// <param name="catCode">The cat code.</param>
        /// <param name="createFunc">The create function.</param>
        /// <param name="translator">The translator to use.</param>
        /// <param name="isNonEnglishBased">The is non english based flag to use.</param>
        /// <returns></returns>
        public static async Task<ITransferCategoryDoc> CreateCatDoc(IPriceListBaseAsync pl, string catCode,
            Func<ITransferCategoryDoc> createFunc, ITranslator translator, bool isNonEnglishBased)
        {
            // Source order: the price-list category, then the MIL-style category for the
            // user-defined code, then an empty category carrying only the code. A null price list
            // skips the first step.
            if (pl != null)
            {
                Jalterel.Core.Pricelist.ICategoryDoc plCat = await pl.GetCategory(catCode);
                if (plCat != null)
                {
                    var doc = createFunc();
                    doc.FillFromPLCat(plCat);
                    return doc;
                }
            }
            if (catCode == translator.GetUserDefinedCategory(isNonEnglishBased))
            {
                return GetMILCatDoc(catCode, MiscStrings.MILCategoryDesc, createFunc);
            }
            ITransferCategoryDoc newCat = createFunc();
            newCat.Code = catCode;
            return newCat;
        }

        /// <summary>
        /// Gets the mil cat document.
        /// </summary>
        /// <param name="cat">The cat.</param>
        /// <param name="desc">The desc.</param>
        /// <param name="createFunc">The create function.</param>
        /// <returns></returns>
        public static ITransferCategoryDoc GetMILCatDoc(string cat, string desc, Func<ITransferCategoryDoc> createFunc)
        {
            // Example: cat "X" and desc "Misc items" give code X and description "MISC ITEMS",
            // 100% material, taxable, no O&P, with FromMIL and IsContents set; SetDefaultCoverage
            // treats either flag as contents.
            ITransferCategoryDoc catData = createFunc();
            catData.Code = cat;
            catData.Desc = desc.ToUpper(); // Because MIL is a constant, this is NOT translatable.
            catData.MatDist = 100;
            catData.OPable = false;
            catData.FromMIL = true;
            catData.Taxable = true;
            catData.IsContents = true;
            return catData;
        }

        /// <summary>
        /// Adds the default tags.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="defTags">The default tags.</param>
        public static void AddDefaultTags(this ITransferItemDoc doc, IList<Tag> defTags)
        {
            // Adds the discontinued tag when the retired info is a retired-item drill-down and
            // removes it otherwise.
            doc.AddOrRemoveDiscontinuedTag(((doc.MILRetiredInfo != null) &&
                (doc.MILRetiredInfo.DrillDownType == DrillDownEnum.RetiredItem)));
            TagCollection itemTags = doc.Tags;
            // A Date tag stamped with local time is added only when none exists. Then each default
            // tag not yet present and not a pricing tag is copied in. A null defTags list adds
            // only the date.
            if (!doc.Tags.ContainsTag("Date"))
            {
                Tag dateTag = new Tag
                {
                    Name = "Date",
                    Type = TagTypeEnum.DateTime
                };
                dateTag.SetValue(DateTime.Now);
                itemTags.Add(dateTag);
                doc.TagsEdited = true;
            }

            if (defTags != null)
            {
                foreach (Tag tag in defTags)
                {
                    if (!doc.Tags.ContainsTag(tag.Name) &&
                        !itemTags.ContainsTag(tag.Name) &&
                        !Tag.PricingTags.Contains(tag.Name))
                    {
                        // Each default is copied with new Tag(tag) rather than shared.
                        Tag newTag = new Tag(tag);
                        itemTags.Add(newTag);
                        doc.TagsEdited = true;
                    }
                }
            }
            doc.Tags = itemTags;
        }

        /// <summary>
        /// Adds the or remove discontinued tag.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="addTag">if set to <c>true</c> [add tag].</param>
        public static void AddOrRemoveDiscontinuedTag(this ITransferItemDoc doc, bool addTag)
        {
            // Adding is skipped when the tag already exists. Removal runs whether or not the tag
            // is there and always sets TagsEdited.
            TagCollection itemTags = doc.Tags;
            if (addTag)
            {
                if (!itemTags.ContainsTag("Discontinued Item"))
                {
                    Tag discontinuedTag = new Tag
                    {
                        Name = "Discontinued Item",
                        Type = TagTypeEnum.Text
                    };
                    discontinuedTag.SetValue("Replaced with Discontinued Item");
                    itemTags.Add(discontinuedTag);
                    doc.TagsEdited = true;
                }

            }
            else
            {
                itemTags.RemoveTag("Discontinued Item");
                doc.TagsEdited = true;
            }
            doc.Tags = itemTags;


        }

        /// <summary>
        /// Sets the labor efficiency to project setting.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="proj">The proj document.</param>
        /// <param name="adjustIfNecessary">if set to <c>true</c> [adjust if necessary].</param>
        public static void SetLaborEfficiencyToProjectSetting(this ITransferItemDoc doc, ITransferContainerDoc container, IProjectDoc proj, bool adjustIfNecessary)
        {
            // For each non-homeowner labor component used by the item's assemblies, first
            // re-applies any labor price adjustment for its code to the markup, when
            // adjustIfNecessary is set and the project has adjustments. It then sets labor
            // efficiency and BSC applicability: from the project's contractor labor component with
            // the same code, else NewConstruction if that is the project type, else the BSC
            // default choice under the BSC cost model, else the project's efficiency type.
            var cache = doc.GetPriceAdjustmentsCache(proj.PriceAdjustments);
            var reapply = adjustIfNecessary && (cache.Count > 0);
            foreach (ITransferItemActivityDoc itemActDoc in doc.ItemActivities.Items)
            {
                foreach (ITransferItemAssemblyDoc itemWorkDoc in itemActDoc.ItemAssemblies.Items)
                {
                    var cmpDoc = container.Components.GetByID(itemWorkDoc.CmpID) as ITransferLaborComponentDoc;
                    if ((cmpDoc != null) && (!cmpDoc.IsHomeowner))
                    {
                        Jalterel.Core.Project.ProjDoc.IComponentDoc projLabCmpDoc;

                        if (reapply)
                        {
                            PriceAdjustmentData paData = cache.Get(PriceAdjustmentType.LaborComponent, cmpDoc.Code);
                            if (paData != null)
                            {
                                // Markup is recomputed from the base price, the current markup and
                                // the current labor burden, before the efficiency changes below.
                                cmpDoc.Markup = PriceAdjustmentData.CalculateLabMarkupAfterPercent(cmpDoc.BaseUnitPrice, cmpDoc.Markup, cmpDoc.ComputeLabBur(), paData.UserPercent);
                            }
                        }

                        if (proj.EmbeddedPL.Components.ContractorLabComponents.GetFirstFromCode<IContractorLabComponentDoc>(cmpDoc.Code, out projLabCmpDoc))
                        {
                            cmpDoc.LaborEfficiency = projLabCmpDoc.LaborEfficiency;
                            cmpDoc.BSCApplies = projLabCmpDoc.BscApplies;
                        }
                        else if (proj.Prm.LaborEfficienciesTypeValue == LaborEfficienciesType.NewConstruction)
                        {
                            cmpDoc.LaborEfficiency = LaborEfficienciesType.NewConstruction;
                        }
                        else
                        {
                            // Under the BSC model, DoNotApply changes only BSCApplies and leaves
                            // the component's efficiency as it was.
                            if (proj.Prm.LaborCostModel == LCMChoice.BSC)
                            {
                                switch (proj.Prm.DefaultBSCChoice)
                                {
                                    case BSCComponentChoice.DoNotApply:
                                        {
                                            cmpDoc.BSCApplies = false;
                                            break;
                                        }
                                    case BSCComponentChoice.Yes:
                                        {
                                            cmpDoc.BSCApplies = true;
                                            cmpDoc.LaborEfficiency = LaborEfficienciesType.RSRWithBreakout;
                                            break;
                                        }
                                    case BSCComponentChoice.FactorIn:
                                        {
                                            cmpDoc.BSCApplies = true;
                                            cmpDoc.LaborEfficiency = LaborEfficienciesType.RSRWithFactor;
                                            break;
                                        }
                                }
                            }
                            else
                            {
                                cmpDoc.LaborEfficiency = proj.Prm.LaborEfficienciesTypeValue;
                            }

                        }

                    }

                }
            }
        }


        /// <summary>
        /// Sets the default coverage.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="generalDataProvider">The general data provider.</param>
        /// <param name="proj">The proj document.</param>
        /// <param name="grpID">The grouping identifier.</param>
        /// <param name="isCatMIL">The is cat mil.</param>
        public static void SetDefaultCoverage(this ITransferItemDoc doc, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider, IProjectDoc proj, int grpID, Func<string, bool> isCatMIL)
        {
            int coverageID;
            int subCoverageID;
            IGroupingDoc grpDoc;
            // A group's coverage wins. Otherwise, contents, MIL, contents-coverage MISC and
            // user-defined items are forced to Contents, and a non-Contents known coverage is
            // cleared.
            if ((grpID > 0)
                && proj.Get(grpID, out grpDoc)
                && GetDefaultCoverageFromGroup(generalDataProvider, proj, grpDoc, out coverageID, out subCoverageID))
            {
                doc.KnownCoverageID = coverageID;
                doc.KnownSubLimitCoverageID = subCoverageID;
            }
            else
            {
                // Waits synchronously and may add a category to the container as a side effect.
                var catData = doc.GetOrCreateCatDoc(container, null, generalDataProvider.GetTranslator(), proj.EmbeddedPL.NonEnglishBased).Result;
                if (doc.Cat == generalDataProvider.GetTranslator().GetUserDefinedCategory(proj.EmbeddedPL.NonEnglishBased)
                    || ((catData != null) && ((catData.IsContents || catData.FromMIL || catData.MiscCovType == CovBaseType.Contents)))
                    || ((doc.Sel == generalDataProvider.GetTranslator().GetMiscSelector(proj.EmbeddedPL.NonEnglishBased)) && isCatMIL(doc.Cat)))
                {
                    // A known coverage that is not a contents coverage has both IDs reset to 0,
                    // while a known contents coverage keeps its IDs. The base type becomes
                    // Contents either way.
                    if (proj.Adm.CoverageLossInfo.Coverages.GetCoverageTypeFromID(doc.KnownCoverageID) != CovBaseType.Contents)
                    {
                        doc.KnownCoverageID = 0;
                        doc.KnownSubLimitCoverageID = 0;
                    }
                    doc.CoverageBaseType = CovBaseType.Contents;
                }
            }
        }

        /// <summary>
        /// Gets the default coverage from group.
        /// </summary>
        /// <param name="generalDataProvider">The general data provider.</param>
        /// <param name="projDoc">The proj document.</param>
        /// <param name="grpDoc">The grp document.</param>
        /// <param name="coverageID">The coverage identifier.</param>
        /// <param name="subCoverageID">The sub coverage identifier.</param>
        /// <returns></returns>
        public static bool GetDefaultCoverageFromGroup(IGeneralDataProvider generalDataProvider, IProjectDoc projDoc, IGroupingDoc grpDoc, out int coverageID, out int subCoverageID)
        {
            // A positive group coverage ID is used together with the group's subcoverage. The
            // value -2 asks for the project's last used coverage and is accepted only if that
            // coverage exists. Its last used sublimit is kept only if the coverage contains it,
            // otherwise 0. Any other value returns false with both IDs 0.
            if (grpDoc.CoverageID > 0)
            {
                coverageID = grpDoc.CoverageID;
                subCoverageID = grpDoc.SubcoverageID;
                return true;
            }

            ICoveragesDoc coveragesDoc = projDoc.Adm.CoverageLossInfo.Coverages;
            ICoverageDoc lastUsedCoverageDoc;
            if ((grpDoc.CoverageID == -2) && projDoc.Get(coveragesDoc.LastUsedCov, out lastUsedCoverageDoc))
            {
                coverageID = coveragesDoc.LastUsedCov;
                var lastUsedSubLimitcoverageDoc = lastUsedCoverageDoc.SubLimits.GetByID(coveragesDoc.LastUsedSub);
                subCoverageID = lastUsedSubLimitcoverageDoc == null ? 0 : coveragesDoc.LastUsedSub;
                return true;
            }

            coverageID = 0;
            subCoverageID = 0;
            return false;
        }

        /// <summary>
        /// Sets the sketch option.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="optKey">The opt key.</param>
        /// <param name="optValue">The opt value.</param>
        public static void SetSketchOption(this ITransferItemDoc doc, string optKey, string optValue)
        {
            // Rebuilds the "key:value;key:value" string from the parsed options with optKey set or
            // replaced. Parsing drops malformed and duplicate pairs, so they disappear on rewrite.
            // Example: "Waste:10;Valleys:2" with Waste set to 0 gives the pairs Waste:0 and
            // Valleys:2. With no options at all, the string becomes just the new pair.
            var optDict = doc.GetSketchOptionsList();
            if (optDict == null)
            {
                doc.SketchOptions = $"{optKey}:{optValue}";
                return;
            }
            var strOptions = "";
            optDict[optKey] = optValue;
            foreach (var kvp in optDict)
            {
                strOptions += $"{kvp.Key}:{kvp.Value};";
            }
            //This removes the extra ';' at the end of the string, in a safer way
            if (strOptions.EndsWith(";"))
            {
                strOptions = strOptions.Remove(strOptions.Length - 1);
            }
            doc.SketchOptions = strOptions;
        }

        public static PriceAdjustmentsData GetPriceAdjustmentsCache(this ITransferItemDoc source, IPriceAdjustmentsDoc doc)
        {
            // Builds a fresh price adjustments cache from the project's adjustments on every call.
            return new PriceAdjustmentsData(doc);
        }

        /// <summary>
        /// Gets the project from pl as used in estimate post process.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="generalDataProvider">The general data provider.</param>
        /// <param name="proj">The proj.</param>
        /// <param name="grpID">The group identifier.</param>
        /// <param name="flags">The flags.</param>
        /// <param name="onAddTag">The on add tag.</param>
        /// <param name="projDefaultsTags">The proj defaults tags.</param>
        /// <param name="catIsMIL">if set to <c>true</c> [cat is mil].</param>
        public static void GetFromPLAsUsedInEstimatePostProcess(this ITransferItemDoc doc, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider, IProjectDoc proj, int grpID, ItemFlags flags,
                Action<Tag> onAddTag, IList<Tag> projDefaultsTags, Func<string, bool> catIsMIL)
        {
            // Applies project settings to a freshly filled item in a fixed order: labor
            // efficiency, homeowner state, recoverable, depreciation and tax defaults, tags, user
            // stamps, repricing and labor burden, default coverage, roof and bundle sketch
            // options, coverage resolution, minimum coverage, life expectancy correction, and last
            // soft costs. Repricing follows the efficiency and homeowner changes so prices include
            // them, and soft costs are apportioned on the final prices.
            doc.SetLaborEfficiencyToProjectSetting(container, proj, true);
            var prmDoc = proj.Prm;
            var catData = doc.GetOrCreateCatDoc(container, null, generalDataProvider.GetTranslator(), proj.EmbeddedPL.NonEnglishBased).Result;
            // Outside the EldaVio build, an item with no category, or a non-component item whose
            // category is 100% material, is always set as a homeowner item; the project default
            // applies otherwise.
            if (!generalDataProvider.IsEldaVioBuildType()
                && (catData == null || (!doc.FromComponent && catData.MatDist == 100)))
            {
                doc.SetRepairedByHomeowner(container, generalDataProvider, true);
            }
            else
            {
                doc.SetRepairedByHomeowner(container, generalDataProvider, (prmDoc.DefaultRepairedBy == RepairedBy.Homeowner));
            }

            // These overwrite what the price-list fill set, so project defaults always decide
            // recoverable, depreciation basis, condition and tax job type here.
            doc.Recoverable = prmDoc.DefaultRecoverable;
            doc.DeprecType = prmDoc.DefaultDepreciateByValue;
            doc.DeprecCondition = DeprecCondition.Average;

            // Components, custom items and MISC items with a zero cap get 100.
            doc.TouchupMaxDeprecPercent(generalDataProvider.GetTranslator(), proj.EmbeddedPL.NonEnglishBased, proj);

            doc.TaxJobType = prmDoc.DefaultJobTaxType;

            // The project's default tags are seeded from projDefaultsTags only when it has none
            // and they were never edited, so a project whose tags were deliberately cleared stays
            // empty.
            if ((prmDoc.Tags.Count == 0) && !prmDoc.TagsEdited && generalDataProvider != null)
            {
                prmDoc.Tags = new ReadOnlyList<Tag>(projDefaultsTags);
            }

            doc.AddDefaultTags(prmDoc.Tags.ToList());
            doc.AddCommonTags(container, generalDataProvider, onAddTag, proj.EmbeddedPL.NonEnglishBased);

            doc.SetCurrentUserAndStamps(proj);

            // An item still without a unit gets the project's default unit.
            if (doc.Unit.Length == 0)
            {
                doc.Unit = proj.GetDefaultUnit();
            }

            // Repricing runs only when component or assembly data was filled, and burden
            // recomputation only when labor burden was requested.
            if ((flags & (ItemFlags.Components | ItemFlags.Assemblies)) > 0)
            {
                doc.RepriceFromComponents(container, proj.Info.GetUnitPriceDecPlaces());
            }

            if ((flags & ItemFlags.LaborBurden) > 0)
            {
                doc.RecomputeLabBurForProjItem(container, proj);
            }

            // Default coverage is skipped for the build type checked here; the resolution below
            // still runs.
            if (!generalDataProvider.IsEldaVioBuildType())
            {
                doc.SetDefaultCoverage(container, generalDataProvider, proj, grpID, catIsMIL);
            }

            var optsDict = doc.GetSketchOptionsList();
            if (optsDict != null)
            {
                string roofClass;
                string addon = "";
                // Short-circuit matters here: RoofAddon is read only when RoofClass is missing or
                // not a valid roof waste class. Waste becomes "0" when a valid addon was found
                // that way and "999" otherwise. Example: a valid RoofClass gives Waste 999; no
                // RoofClass and a valid RoofAddon give Waste 0.
                if ((optsDict.TryGetValue("RoofClass", out roofClass) && ItemDef2Constants.IsValidRoofWaste(roofClass)) || (optsDict.TryGetValue("RoofAddon", out addon) && ItemDef2Constants.IsValidRoofWaste(addon)))
                {
                    var doc1 = proj.SketchDocument;
                    if (doc1 != null)
                    {
                        // The preferences of the item's group come first, falling back to the
                        // current document's. Auto-calculated roof waste must be on for any option
                        // to change.
                        var pref = doc1.GetDocPrefs(grpID) ?? doc1.GetCurDocPrefs();
                        if (pref != null && pref.AutoCalcRoofWaste)
                        {
                            doc.SetSketchOption("Waste", !string.IsNullOrEmpty(addon) ? "0" : "999");
                            doc.SetSketchOption("RidgeHipCap", pref.AutoCalcRoofWasteRidgeHipCap ? "1" : "0");
                            doc.SetSketchOption("EaveStarter", pref.AutoCalcRoofWasteStarter ? "1" : "0");
                            doc.SetSketchOption("RakeStarter", pref.AutoCalcRoofWasteRakeStarter ? "1" : "0");
                            doc.SetSketchOption("Valleys", pref.AutoCalcRoofWasteValleys.ToString());
                        }
                    }
                }
                string bundles;
                // When default bundles are not available and the item has a Bundles option, that
                // option is overwritten with "6".
                if (generalDataProvider != null && !generalDataProvider.IsAvailable(AvailableEnum.ApplyDefaultBundles)
                    && optsDict.TryGetValue("Bundles", out bundles))
                {
                    doc.SetSketchOption("Bundles", "6");//Currently, the only valid Bundles strings, are actually the numbers 1-12.
                }
            }
            //  Need to resolve a known coverage id after we set the default coverage if
            //  the user turns on the coverage feature.
            int realCoverageID;
            int realSubLimitCoverageID;

            proj.ResolveUnknownCoverageIDs(doc.KnownCoverageID, doc.CoverageName, doc.CoverageBaseType, doc.KnownSubLimitCoverageID, doc.SubLimitCoverageName, false,
                                           out realCoverageID, out realSubLimitCoverageID);

            // The caller's flags are passed on, so a fill for use outside the estimate keeps its
            // previous known IDs while names are still refreshed.
            doc.SetCoverageInfo(proj, realCoverageID, realSubLimitCoverageID, flags);

            var min = doc.GetMinimum(container);
            if (min != null)
            {
                // The minimum receives the same resolved coverage IDs as the item.
                min.SetAsUsedInEstimateInfo(proj, realCoverageID, realSubLimitCoverageID, (flags & ItemFlags.UsedOutsideEstimate) > 0);
            }

            if (proj.UseFixedCodeForDefect(DefectFlags.Defect46199))
            {
                // Both switches are fixed-code flags from the project; the inner one also decides
                // the extra zero-decimal test stored on the item.
                doc.AdditionalZeroDecimalTest = proj.UseFixedCodeForDefect(DefectFlags.Defect47366);
                doc.CorrectAnnualDeprec(proj.UseFixedCodeForDefect(DefectFlags.Defect47366));
            }

            // Labor burden is included only when LaborBurden was requested, and apportioning
            // follows the project setting rather than being forced.
            doc.ApportionSoftCosts(container, proj, ((flags & ItemFlags.LaborBurden) > 0), false, generalDataProvider.GetTranslator());
        }

        internal static double CorrectAnnualDeprec(this ITransferItemDoc doc, bool additionalZeroDecimalTest)
        {
            // Uses the item's current annual depreciation percentage as the input.
            return doc.CorrectAnnualDeprec(additionalZeroDecimalTest, doc.AnnualDeprecPercent);
        }

        public static double CorrectAnnualDeprec(this ITransferItemDoc doc, bool additionalZeroDecimalTest, double annualDeprecTimes)
        {
            // Overwrites LifeExpectancy only when the corrected value is non-zero, so an input
            // without a correction keeps the stored value. The corrected value, possibly 0, is
            // returned.
            var correctedResult = Item.GetCorrectedLifeExpectancy(annualDeprecTimes, additionalZeroDecimalTest);
            if (SysMath.CompareDoubles(correctedResult, 0) != 0)
            {
                doc.LifeExpectancy = correctedResult;
            }
            return correctedResult;
        }

        /// <summary>
        /// Sets the user for the item from liginfo information
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="proj">project object that will underlie cliinfo information</param>
        public static void SetCurrentUserAndStamps(this ITransferItemDoc doc, IProjectDoc proj)
        {
            // Marks the item as last modified and last priced by the project's last-modifying
            // user. One UTC timestamp serves as both the modified and the received stamp, and the
            // owner becomes the project's user.
            doc.User = proj.Info.LastModifiedUser;
            doc.XID = proj.Info.LastModifiedXID;
            doc.DateTimeStamp = DateTime.UtcNow;
            doc.LastPriceModifiedUser = doc.User;
            doc.LastPriceModifiedXID = doc.XID;
            doc.RecievedStamp = doc.DateTimeStamp;
            doc.Owner = proj.Info.User;
        }

        /// <summary>
        /// Adds the common tags such as Date and Vendor/Source.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="generalDataProvider">The general data provider.</param>
        /// <param name="onAddTag">The on add tag.</param>
        /// <param name="nonEnglishBase">if set to <c>true</c> [non english base].</param>
        public static void AddCommonTags(this ITransferItemDoc doc, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider,
            Action<Tag> onAddTag, bool nonEnglishBase)
        {
            // Adds a Date tag for now and, for contents items, Source Name and Vendor Name tags
            // from the item's own vendor and source.
            doc.AddDateTag();
            doc.AddVendorAndSourceTags(container, generalDataProvider, onAddTag, nonEnglishBase);
        }
        /// <summary>
        /// Adds the common tags such as Date and Vendor/Source.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="generalDataProvider">The general data provider.</param>
        /// <param name="date">The date.</param>
        /// <param name="onAddTag">The on add tag.</param>
        /// <param name="nonEnglishBase">if set to <c>true</c> [non english base].</param>
        public static void AddCommonTags(this ITransferItemDoc doc, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider,
            DateTime date, Action<Tag> onAddTag, bool nonEnglishBase)
        {
            // Same as above with an explicit date.
            doc.AddDateTag(date);
            doc.AddVendorAndSourceTags(container, generalDataProvider, onAddTag, nonEnglishBase);
        }
        /// <summary>
        /// Adds the common tags such as Date and Vendor/Source.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="generalDataProvider">The general data provider.</param>
        /// <param name="vendor">The vendor.</param>
        /// <param name="onAddTag">The on add tag.</param>
        /// <param name="nonEnglishBase">if set to <c>true</c> [non english base].</param>
        public static void AddCommonTags(this ITransferItemDoc doc, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider,
            string vendor, Action<Tag> onAddTag, bool nonEnglishBase)
        {
            // Same as above with an explicit vendor and the item's own source.
            doc.AddDateTag();
            doc.AddVendorAndSourceTags(container, generalDataProvider, vendor, doc.Source, onAddTag, nonEnglishBase);
        }
        /// <summary>
        /// Adds the common tags such as Date and Vendor/Source.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="generalDataProvider">The general data provider.</param>
        /// <param name="source">The source.</param>
        /// <param name="onAddTag">The on add tag.</param>
        /// <param name="nonEnglishBase">if set to <c>true</c> [non english base].</param>
        public static void AddCommonTags(this ITransferItemDoc doc, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider,
            SourceEnum source, Action<Tag> onAddTag, bool nonEnglishBase)
        {
            // Same as above with an explicit source and the item's own vendor.
            doc.AddDateTag();
            doc.AddVendorAndSourceTags(container, generalDataProvider, doc.Vendor, source, onAddTag, nonEnglishBase);
        }
        /// <summary>
        /// Adds the common tags such as Date and Vendor/Source.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="generalDataProvider">The general data provider.</param>
        /// <param name="date">The date.</param>
        /// <param name="vendor">The vendor.</param>
        /// <param name="onAddTag">The on add tag.</param>
        /// <param name="nonEnglishBase">if set to <c>true</c> [non english base].</param>
        public static void AddCommonTags(this ITransferItemDoc doc, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider,
            DateTime date, string vendor, Action<Tag> onAddTag, bool nonEnglishBase)
        {
            // Explicit date and vendor, with the item's own source.
            doc.AddDateTag(date);
            doc.AddVendorAndSourceTags(container, generalDataProvider, vendor, doc.Source, onAddTag, nonEnglishBase);
        }


        /// <summary>
        /// Adds the vendor and source tags if appropriate.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="generalDataProvider">The general data provider.</param>
        /// <param name="onAddTag">The on add tag.</param>
        /// <param name="nonEnglishBase">if set to <c>true</c> [non english base].</param>
        public static void AddVendorAndSourceTags(this ITransferItemDoc doc, ITransferContainerDoc container,
            IGeneralDataProvider generalDataProvider, Action<Tag> onAddTag, bool nonEnglishBase)
        {
            // Uses the item's own vendor and source.
            doc.AddVendorAndSourceTags(container, generalDataProvider, doc.Vendor, doc.Source, onAddTag, nonEnglishBase);
        }
        /// <summary>
        /// Adds the vendor and source tags if appropriate.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="generalDataProvider">The general data provider.</param>
        /// <param name="vendor">The vendor.</param>
        /// <param name="source">The source.</param>
        /// <param name="onAddTag">The on add tag.</param>
        /// <param name="nonEnglishBase">if set to <c>true</c> [non english base].</param>
        public static void AddVendorAndSourceTags(this ITransferItemDoc doc, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider,
            string vendor, SourceEnum source, Action<Tag> onAddTag, bool nonEnglishBase)
        {
            // Non-contents items get neither tag, nor does any item when the cached
            // contents-availability check reports false.
            if (!doc.IsContentsItem(container, generalDataProvider, generalDataProvider.GetTranslator(), nonEnglishBase))
            {
                return;
            }

            // A source without a display string adds no Source Name tag, but the vendor tag is
            // still handled.
            string sourceString = SourceEnumToString(source);
            doc.AddSourceTag(sourceString, onAddTag);
            if (vendor.Length == 0 && source == SourceEnum.Amazon)
            {
                vendor = sourceString; //if we come from Amazon, and there is no vendor and no pre-populated vendor, use the source as the vendor
            }
            doc.AddVendorTag(vendor, onAddTag);
        }

        /// <summary>
        /// Adds the source tag.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="source">The source.</param>
        /// <param name="onAddTag">The on add tag.</param>
        public static void AddSourceTag(this ITransferItemDoc doc, SourceEnum source, Action<Tag> onAddTag)
        {
            doc.AddSourceTag(SourceEnumToString(source), onAddTag);
        }

        /// <summary>
        /// Adds the source tag.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="sourceString">The source string.</param>
        /// <param name="onAddTag">The on add tag.</param>
        public static void AddSourceTag(this ITransferItemDoc doc, string sourceString, Action<Tag> onAddTag)
        {
            // Null or empty source text adds nothing. Otherwise the tag is appended without
            // checking for an existing Source Name tag.
            if (string.IsNullOrEmpty(sourceString))
            {
                return;
            }
            doc.AddTagInternal("Source Name", sourceString, onAddTag);
        }

        /// <summary>
        /// Adds the vendor tag.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="vendor">The vendor.</param>
        /// <param name="onAddTag">The on add tag.</param>
        public static void AddVendorTag(this ITransferItemDoc doc, string vendor, Action<Tag> onAddTag)
        {
            // An empty vendor removes any Vendor Name tag. The price-range and last-known-price
            // placeholder texts add nothing and leave an existing tag alone. Any other value is
            // appended.
            if (string.IsNullOrEmpty(vendor) || vendor == RS.PRICE_RANGE || vendor == LAST_KNOWN_PRICE)
            {
                if (string.IsNullOrEmpty(vendor))
                {
                    doc.Tags.RemoveTag("Vendor Name");
                }
                return;
            }
            doc.AddTagInternal("Vendor Name", vendor, onAddTag);
        }

        /// <summary>
        /// Adds the brand and model tags.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="brand">The brand.</param>
        /// <param name="model">The model.</param>
        /// <param name="onAddTag">The on add tag.</param>
        public static void AddBrandAndModelTags(this ITransferItemDoc doc, string brand, string model, Action<Tag> onAddTag)
        {
            // Each tag is added, or removed when its value is empty, through AddTag.
            doc.AddTag("Brand", brand, onAddTag);
            doc.AddTag("Model", model, onAddTag);
        }

        /// <summary>
        /// Adds the tag.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="tagName">Name of the tag.</param>
        /// <param name="tagValue">The tag value.</param>
        /// <param name="onAddTag">The on add tag.</param>
        public static void AddTag(this ITransferItemDoc doc, string tagName, string tagValue, Action<Tag> onAddTag)
        {
            // With a name and an empty value, an existing tag of that name is removed. An empty
            // name does nothing. Otherwise the tag is appended.
            if (string.IsNullOrEmpty(tagValue) || string.IsNullOrEmpty(tagName))
            {
                if (!string.IsNullOrEmpty(tagName) && doc.Tags.ContainsTag(tagName) && string.IsNullOrEmpty(tagValue))
                {
                    doc.Tags.RemoveTag(tagName);
                }
                return;
            }
            doc.AddTagInternal(tagName, tagValue, onAddTag);
        }

        /// <summary>
        /// Adds the internal.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <param name="onAddTag">The on add tag.</param>
        public static void AddTagInternal(this ITransferItemDoc doc, string name, string value, Action<Tag> onAddTag)
        {
            // The callback receives the tag before it is added and may change it; the tag is then
            // appended and TagsEdited set.
            Tag tag = new Tag
            {
                Name = name
            };
            tag.SetValue(value);
            if (onAddTag != null)
            {
                onAddTag(tag);
            }
            doc.Tags.Add(tag);
            doc.TagsEdited = true; //this is safer than assuming
        }

        /// <summary>
        /// Sourceses the enum to string.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns></returns>
        public static string SourceEnumToString(SourceEnum source)
        {
            // Maps sources to resource display strings, with vendor items and the online contents
            // source sharing one string. Undefined and any unlisted value give null, which
            // AddSourceTag treats as no source.
            string sourceString = null;
            switch (source)
            {
                case SourceEnum.GeneralQuoteItems:
                    sourceString = RS.PRICE_LIST_ITEM;
                    break;
                case SourceEnum.VendorItems:
                case SourceEnum.OnlineXactContents:
                    sourceString = RS.XACTCONTENTS_DB;
                    break;
                case SourceEnum.Amazon:
                    sourceString = RS.AMAZON;
                    break;
                case SourceEnum.Ebay:
                    sourceString = RS.EBAY;
                    break;
                case SourceEnum.Google:
                    sourceString = RS.GOOGLE;
                    break;
                case SourceEnum.NexTag:
                    sourceString = RS.NEXTAG;
                    break;
                case SourceEnum.ExternalItemSource:
                    sourceString = RS.EXTERNAL_ITEM_SOURCE_SOURCE_VAL;
                    break;
            }
            return sourceString;
        }

        #region check for online contents items
        /// <summary>
        /// Cached availability shared by the whole process. It is set on the first IsContentsItem
        /// call that has a data provider and then reused by every later call, even with a different
        /// provider. Null means not checked yet.
        /// </summary>
        public static bool? HasPurchasedXactContents { get; set; }

        /// <summary>
        /// Determines whether [is contents item] [the specified doc].
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="generalDataProvider">The general data provider.</param>
        /// <param name="translator">The translator.</param>
        /// <param name="nonEnglishBase">if set to <c>true</c> [non english base].</param>
        /// <returns><c>true</c> if the item is a contents item.</returns>
        public static bool IsContentsItem(this ITransferItemDoc doc,
            ITransferContainerDoc container,
            IGeneralDataProvider generalDataProvider,
            ITranslator translator,
            bool nonEnglishBase)
        {
            // Without a provider, neither the cache nor the availability gate is consulted, and
            // only the item and its category decide.
            if (!HasPurchasedXactContents.HasValue
                && generalDataProvider != null)
            {
                HasPurchasedXactContents = generalDataProvider.IsAvailable(AvailableEnum.HasPurchasedXactContents);
            }

            if ((generalDataProvider != null)
                && (HasPurchasedXactContents == false))
            {
                return false;
            }

            return doc.IsContentsItem(container, translator, nonEnglishBase);
        }

        /// <summary>
        /// Determines whether [is contents item] [the specified doc].
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="translator">The translator.</param>
        /// <param name="nonEnglishBase">if set to <c>true</c> [non english base].</param>
        /// <returns><c>true</c> if the item is a contents item.</returns>
        public static bool IsContentsItem(this ITransferItemDoc doc,
            ITransferContainerDoc container,
            ITranslator translator,
            bool nonEnglishBase)
        {
            // The user-defined category always counts as contents, whatever the source.
            if (doc.Cat == translator.GetUserDefinedCategory(nonEnglishBase))
            {
                return true;
            }

            var isContents = false;
            // Items from any source other than Undefined or the price list are contents items.
            switch (doc.Source)
            {
                case SourceEnum.Undefined:
                case SourceEnum.GeneralQuoteItems:
                    {
                        // Price-list and undefined sources depend on the category's IsContents
                        // flag; the category is created in the container if it is missing.
                        if (doc.GetOrCreateCatDoc(container, null, translator, nonEnglishBase) != null)
                        {
                            isContents = doc.GetOrCreateCatDoc(container, null, translator, nonEnglishBase).Result.IsContents;
                        }
                        
                        //default/nonspecified cat doc may be null, so we need to deal with this
                        break;
                    }
                default:
                    isContents = true;
                    break;
            }
            return isContents;
        }
        #endregion

        /// <summary>
        /// Adds the date tag.
        /// </summary>
        /// <param name="doc">The item information.</param>
        public static void AddDateTag(this ITransferItemDoc doc)
        {
            // Local time, as in AddDefaultTags, whereas SetCurrentUserAndStamps uses UTC for its
            // stamps.
            doc.AddDateTag(DateTime.Now);
        }

        /// <summary>
        /// Adds the date tag.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="date">The date.</param>
        public static void AddDateTag(this ITransferItemDoc doc, DateTime date)
        {
            // Appends a new Date tag on every call, without the existence check that
            // AddDefaultTags makes.
            Tag dateTag = new Tag
            {
                Name = "Date",
                Type = TagTypeEnum.DateTime
            };
            dateTag.SetValue(date);
            doc.Tags.Add(dateTag);
            doc.TagsEdited = true; //this is safer than assuming
        }

        /// <summary>
        /// Sets the repaired by homeowner.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="generalDataProvider">The general data provider.</param>
        /// <param name="projDoc">The proj document.</param>
        /// <param name="homeowner">if set to <c>true</c> [homeowner].</param>
        /// <param name="reprice">if set to <c>true</c> [reprice].</param>
        public static void SetRepairedByHomeowner(this ITransferItemDoc doc, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider, IProjectDoc projDoc, bool homeowner, bool reprice)
        {
            // After the homeowner state changes, optionally reprices from components. Labor burden
            // is recomputed only for non-homeowner items.
            doc.SetRepairedByHomeowner(container, generalDataProvider, homeowner);
            if (reprice)
            {
                doc.RepriceFromComponents(container, projDoc.Info.GetUnitPriceDecPlaces());
                if (!homeowner)
                {
                    doc.RecomputeLabBurForProjItem(container, projDoc);
                }
            }
        }

        /// <summary>
        /// Determines whether this instance has labor equip.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <returns>
        ///   <c>true</c> if the specified instance has labor or equip; otherwise, <c>false</c>.
        /// </returns>
        public static bool HasLabOrEqu(this ITransferItemDoc doc)
        {
            // True when any activity has a non-zero labor base or equipment amount; an item with
            // no activities gives false.
            foreach (ITransferItemActivityDoc itemAct in doc.ItemActivities.Items)
            {
                if (SysMath.CompareDoubles(itemAct.LabBase, 0) != 0)
                {
                    return true;
                }
                if (SysMath.CompareDoubles(itemAct.Equipment, 0) != 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the repaired by homeowner.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="generalDataProvider">The general data provider.</param>
        /// <param name="homeowner">if set to <c>true</c> [homeowner].</param>
        public static void SetRepairedByHomeowner(this ITransferItemDoc doc, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider, bool homeowner)
        {
            // Computed before the activities change. Homeowner is forced false when the homeowner
            // feature is unavailable, and then each activity updates itself.
            var containsLabEquatAct = doc.HasLabOrEqu();

            homeowner &= generalDataProvider.IsAvailable(AvailableEnum.HomeownerItem);
            doc.Homeowner = homeowner;

            foreach (ITransferItemActivityDoc itemAct in doc.ItemActivities.Items)
            {
                itemAct.SetRepairedByHomeowner(container, homeowner);
                // Items with no labor or equipment anywhere copy market conditions into the
                // homeowner adjustment. Example: a material-only activity with MarketConditions 12
                // gets HomeownerAdjustment 12.
                if (!containsLabEquatAct)
                {
                    itemAct.HomeownerAdjustment = itemAct.MarketConditions;
                }
            }
        }

        public static async Task SetCorrosionMitigationRC(this ITransferItemDoc doc, ITransferContainerDoc container,
            IGeneralDataProvider generalDataProvider, IProjectDoc proj, IPriceListBaseAsync pl, ItemFlags flags, string cat, string sel,
            Action<Tag> onAddTag,
            IList<Tag> projDefaultsTags,
            Func<string, bool> isCatMIL,
            Func<Dictionary<string, MappingItem>> corrosionMitigationMapping)
        {
            // Looks up a replacement item for cat and sel in the mapping. If there is one, a
            // separate item is filled from the price list with activity "&" and with the corrosion
            // flag removed, so that fill does not look up the mapping again. The helper item's "-"
            // and "+" unit prices become this item's remove and replace amounts. A failed fill
            // leaves both amounts unchanged.
            MappingItemInfo out_RCItem;
            if (CorrosionMitigationMapping.GetReplacementItem(corrosionMitigationMapping, cat, sel, out out_RCItem))
            {
                ITransferItemDoc rcItem = container.Items.CreateItem();
                if (await rcItem.GetFromPLAsUsedInEstimate(container, generalDataProvider, proj, pl, 0,
                        out_RCItem._cat, out_RCItem._sel, "&", flags & ~ItemFlags.CorrosionMitigationRC, onAddTag, projDefaultsTags, isCatMIL, corrosionMitigationMapping) == ErrorStatus.Success)
                {
                    var decPlaces = proj.Info.GetUnitPriceDecPlaces();
                    doc.CorrosionMititgationRemoveRC = rcItem.GetUnitPrice("-", decPlaces);
                    doc.CorrosionMititgationReplaceRC = rcItem.GetUnitPrice("+", decPlaces);
                }
            }
        }

        /// <summary>
        /// Fills the misc defaults.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="pl">The pricelist.</param>
        /// <param name="cat">The cat.</param>
        /// <param name="sel">The sel.</param>
        /// <param name="flags">The flags.</param>
        /// <param name="translator">The translator.</param>
        internal static async Task FillMiscDefaults(this ITransferItemDoc doc, ITransferContainerDoc container, IPriceListBaseAsync pl,
            string cat, string sel, ItemFlags flags, ITranslator translator)
        {
            // Used when the price list lacks the item. Category data is loaded first when Item,
            // CatData or Attributes is requested, and a failure there returns without setting
            // anything, the depreciation cap included. Item then sets code from cat and sel with
            // the category's description, and Attributes copies tax and O&P from the category.
            if ((flags & (ItemFlags.Item | ItemFlags.CatData | ItemFlags.Attributes)) > 0)
            {
                if (ErrorStatus.Success != await doc.GetPLCatData(container, pl, cat, flags))
                {
                    return;
                }
            }
            if ((flags & ItemFlags.Item) > 0)
            {
                var catData = await doc.GetOrCreateCatDoc(container, pl, translator, await pl.IsNonEnglishBased());
                doc.Cat = cat;
                doc.Sel = sel;
                doc.Desc = catData.Desc;

            }
            if ((flags & ItemFlags.Attributes) > 0)
            {
                var catData = await doc.GetOrCreateCatDoc(container, pl, translator, await pl.IsNonEnglishBased());
                doc.Taxable = catData.Taxable;
                doc.RawOPable = catData.OPable;
            }
            // The cap is set to 100 whenever the category step did not fail.
            doc.MaxDeprecPercent = 100;
        }

        /// <summary>
        /// Repirces from components.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="numUnitPriceDecPlaces">The number unit price dec places.</param>
        public static void RepriceFromComponents(this ITransferItemDoc doc, ITransferContainerDoc container, int numUnitPriceDecPlaces)
        {
            // Each activity reprices itself from its components with the given decimal places.
            foreach (var act in doc.ItemActivities.Items)
            {
                act.RepriceFromComponents(container, numUnitPriceDecPlaces);
            }
        }

        /// <summary>
        /// Recomputes the lab bur for proj item.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="projDoc">The proj document.</param>
        public static void RecomputeLabBurForProjItem(this ITransferItemDoc doc, ITransferContainerDoc container, IProjectDoc projDoc)
        {
            // Each activity recomputes its labor burden with the project's settings.
            foreach (var act in doc.ItemActivities.Items)
            {
                act.RecomputeLabBurForProjItemAct(container, projDoc);
            }
        }

        /// <summary>
        /// Gets the factor for activity.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="act">The act.</param>
        /// <returns></returns>
        public static int? GetFactorForActivity(this ITransferItemDoc doc, string act)
        {
            // "&" reads the "+" activity's factor. A missing activity gives null, which a caller
            // cannot tell apart from an activity whose factor is null.
            if (act == "&")
            {
                act = "+";
            }

            ITransferItemActivityDoc activity = doc.ItemActivities.GetByActivity(act);
            if (activity != null)
            {
                return activity.Factor;
            }

            return null;
        }

        /// <summary>
        /// Sets the factor for activity.
        /// </summary>
        /// <param name="self">The self.</param>
        /// <param name="act">The act.</param>
        /// <param name="factor">The factor.</param>
        public static void SetFactorForActivity(this ITransferItemDoc self, string act, int? factor)
        {
            // "&" is looked up as it is here, without the "+" mapping the getter uses; a missing
            // activity is ignored.
            ITransferItemActivityDoc activity = self.ItemActivities.GetByActivity(act);
            if (activity != null)
            {
                activity.Factor = factor;
            }
        }

        /// <summary>
        /// Gets the extended price.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="act">The act.</param>
        /// <param name="qty">The qty.</param>
        /// <param name="priceNote">The price note.</param>
        /// <param name="numUnitPriceDecPlaces">The number unit price dec places.</param>
        /// <returns></returns>
        public static double GetExtendedPrice(this ITransferItemDoc doc, string act, double qty, out string priceNote, int numUnitPriceDecPlaces)
        {
            // Burden included.
            return doc.GetExtendedPrice(act, qty, out priceNote, true, numUnitPriceDecPlaces);
        }
        /// <summary>
        /// Gets the extended price.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="act">The act.</param>
        /// <param name="qty">The qty.</param>
        /// <param name="numUnitPriceDecPlaces">The number unit price dec places.</param>
        /// <returns></returns>
        public static double GetExtendedPrice(this ITransferItemDoc doc, string act, double qty, int numUnitPriceDecPlaces)
        {
            String strX;
            // Burden included, price note discarded.
            return doc.GetExtendedPrice(act, qty, out strX, true, numUnitPriceDecPlaces);
        }
        /// <summary>
        /// Gets the extended price.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="act">The act.</param>
        /// <param name="qty">The qty.</param>
        /// <param name="priceNote">The price note.</param>
        /// <param name="incBurden">if set to <c>true</c> [inc burden].</param>
        /// <param name="numUnitPriceDecPlaces">The number unit price dec places.</param>
        /// <returns></returns>
        public static double GetExtendedPrice(this ITransferItemDoc doc, string act, double qty,
                                            out string priceNote, bool incBurden, int numUnitPriceDecPlaces)
        {
            // A non-empty price note takes the place of the price: it is returned in priceNote and
            // the value is 0. Otherwise the activity computes the extended price for qty with the
            // item's homeowner and credit flags.
            priceNote = "";

            if (doc.PriceNote.Length > 0)
            {
                priceNote = doc.PriceNote;
                return 0;
            }
            bool doAsHomeowner = doc.Homeowner;
            bool isCreditItem = doc.CreditItem;
            ITransferItemActivityDoc activity;


            // For "&", the "-" and "+" extended prices are combined by
            // Calculate.RemAndReplUnitPrice, and a missing activity contributes 0.
            if (act == "&")
            {
                double plusTotal = 0;
                double minusTotal = 0;
                activity = doc.ItemActivities.GetByActivity("+");
                if (activity != null)
                {
                    plusTotal = activity.GetExtendedPrice(qty, incBurden,
                        doAsHomeowner, isCreditItem, numUnitPriceDecPlaces); // Extended
                }
                activity = doc.ItemActivities.GetByActivity("-");
                if (activity != null)
                {
                    minusTotal = activity.GetExtendedPrice(qty, incBurden,
                        doAsHomeowner, isCreditItem, numUnitPriceDecPlaces); // Extended
                }

                return Calculate.RemAndReplUnitPrice(minusTotal, plusTotal);
            }

            activity = doc.ItemActivities.GetByActivity(act);
            if (activity != null)
            {
                return activity.GetExtendedPrice(qty, incBurden,
                    doAsHomeowner, isCreditItem, numUnitPriceDecPlaces);
            }

            // Unknown activity code gives 0.
            return 0;
        }

        /// <summary>
        /// Gets the sketch options list.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <returns></returns>
        public static Dictionary<string, string> GetSketchOptionsList(this ITransferItemDoc doc)
        {
            // Parses "key:value" pairs separated by ';'. Pairs without exactly one ':' or with an
            // empty part are dropped, and the first occurrence of a key wins. Null or empty input
            // gives null, while input with no valid pair gives an empty dictionary. Example:
            // "Waste:10;Bad;Waste:5;A:b:c" gives only Waste=10.
            string[] optPairs;
            string optionString = doc.SketchOptions;

            if (string.IsNullOrEmpty(optionString)
                || (optPairs = optionString.Split(';')).Length == 0)
            {
                return null;
            }
            var newOptions = new Dictionary<string, string>();

            foreach (string opt in optPairs)
            {
                string[] optPair = opt.Split(':');
                if (optPair.Length == 2 && !string.IsNullOrEmpty(optPair[0]) && !string.IsNullOrEmpty(optPair[1])
                    && !newOptions.ContainsKey(optPair[0]))
                {
                    newOptions.Add(optPair[0], optPair[1]);
                }
            }
            return newOptions;
        }

        /// <summary>
        /// Determines whether this instance is O P able.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <returns></returns>
        public static bool IsOPable(this ITransferItemDoc doc)
        {
            // Homeowner items never get O&P, whatever RawOPable holds.
            if (doc.Homeowner)
            {
                return false;
            }
            return doc.RawOPable;
        }

        /// <summary>
        /// Determines whether [is taxable for sales tax include amt] [the specified sales tax document].
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="salesTaxDoc">The sales tax document.</param>
        /// <param name="usingTaxableDefaults">if set to <c>true</c> [using taxable defaults].</param>
        /// <param name="includeAmt">if set to <c>true</c> [include amt].</param>
        /// <param name="isOnlyExcessTaxable">if set to <c>true</c> [it is only excess taxable].</param>
        /// <param name="unitCost">The unit cost.</param>
        /// <param name="taxOnlyInExcessOfAmt">The tax only in excess of amt.</param>
        /// <param name="act">The act.</param>
        /// <param name="catForRemove">The cat for remove.</param>
        /// <returns><c>true</c> if [is taxable for sales tax include amt] [the specified sales tax document]; otherwise, <c>false</c>.</returns>
        public static bool IsTaxableForSalesTaxIncludeAmt(this ITransferItemDoc doc, ISalesTaxDoc salesTaxDoc, bool usingTaxableDefaults, bool includeAmt, out bool isOnlyExcessTaxable, double unitCost, out double taxOnlyInExcessOfAmt, string act, string catForRemove)
        {
            // Without taxable defaults, the item's Taxable flag decides and the out values stay
            // false and 0. With them, the tax's default for this code and act decides, and with
            // includeAmt a taxable answer becomes false when the threshold exceeds the absolute
            // unit cost. Example: threshold 100 and unit cost -50 compare 100 with 50, so the
            // result is false; cost 150 keeps true.
            isOnlyExcessTaxable = false;
            taxOnlyInExcessOfAmt = 0;
            bool isTaxable = doc.Taxable;
            if (usingTaxableDefaults)
            {
                isTaxable = salesTaxDoc.GetTaxableDefault(doc.Cat, doc.Sel, act, doc.Taxable, catForRemove, out taxOnlyInExcessOfAmt, out isOnlyExcessTaxable);
                if (includeAmt)
                {
                    if (isTaxable && (SysMath.CompareDoubles(taxOnlyInExcessOfAmt, Math.Abs(unitCost)) > 0))
                    {
                        return false;
                    }
                }
            }
            return isTaxable;
        }

        /// <summary>
        /// Gets the code.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <returns></returns>
        public static string GetCode(this ITransferItemDoc doc)
        {
            // Category and selector combined through Item.BuildCode.
            return Item.BuildCode(doc.Cat, doc.Sel);
        }

        /// <summary>
        /// Sets soft cost into activity.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="projDoc">The proj document.</param>
        /// <param name="includeBrd">if set to <c>true</c> [include BRD].</param>
        /// <param name="fullApportionRegardlessOfProjSetting">if set to <c>true</c> [full apportion regardless of proj setting].</param>
        /// <param name="translator">The translator.</param>
        public static bool ApportionSoftCosts(this ITransferItemDoc doc, ITransferContainerDoc container, IProjectDoc projDoc,
            Boolean includeBrd, Boolean fullApportionRegardlessOfProjSetting, ITranslator translator)
        {
            // Every activity is processed even after one fails, and the result is false if any
            // failed. Apportioning is forced when requested and otherwise follows the project
            // setting.
            bool sts = true;
            bool apportionChangesToEstCat = projDoc.Prm.ApportionSoftCosts;
            var decPlaces = projDoc.Info.GetUnitPriceDecPlaces();
            foreach (ITransferItemActivityDoc itemActDoc in doc.ItemActivities.Items)
            {
                bool apportionIt = fullApportionRegardlessOfProjSetting || apportionChangesToEstCat;
                if (!itemActDoc.ApportionSoftCosts(container, projDoc, doc, apportionIt, includeBrd, decPlaces, translator))
                {
                    sts = false;
                }
            }
            return sts;
        }

        /// <summary>
        /// Gets the unit price.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="act">The act.</param>
        /// <param name="priceNote">The price note.</param>
        /// <param name="numDecPlaces">The number dec places.</param>
        /// <returns></returns>
        public static double GetUnitPrice(this ITransferItemDoc doc, string act, out string priceNote, int numDecPlaces)
        {
            // Burden included.
            return doc.GetUnitPrice(act, out priceNote, true, numDecPlaces);
        }
        /// <summary>
        /// Gets the unit price.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="act">The act.</param>
        /// <param name="numDecPlaces">The number dec places.</param>
        /// <returns></returns>
        public static double GetUnitPrice(this ITransferItemDoc doc, string act, int numDecPlaces)
        {
            String strX;
            // Burden included, price note discarded.
            return doc.GetUnitPrice(act, out strX, true, numDecPlaces);
        }
        /// <summary>
        /// Gets the unit price.
        /// </summary>
        /// <param name="doc">The item information.</param>
        /// <param name="act">The act.</param>
        /// <param name="priceNote">The price note.</param>
        /// <param name="incBurden">if set to <c>true</c> [inc burden].</param>
        /// <param name="numUnitPriceDecPlaces">The number unit price dec places.</param>
        /// <returns></returns>
        public static double GetUnitPrice(this ITransferItemDoc doc, string act, out string priceNote, bool incBurden, int numUnitPriceDecPlaces)
        {
            // Same rules as GetExtendedPrice, per unit: a price note gives 0, "&" combines "-" and
            // "+", and an unknown activity gives 0.
            priceNote = "";
            if (doc.PriceNote.Length > 0)
            {
                priceNote = doc.PriceNote;
                return 0;
            }
            bool doAsHomeowner = doc.Homeowner;
            bool isCreditItem = doc.CreditItem;
            ITransferItemActivityDoc activity;


            if (act == "&")
            {
                double plusTotal = 0;
                double minusTotal = 0;
                activity = doc.ItemActivities.GetByActivity("+");
                if (activity != null)
                {
                    plusTotal = activity.GetUnitPrice(incBurden,
                        doAsHomeowner, isCreditItem, numUnitPriceDecPlaces);
                }
                activity = doc.ItemActivities.GetByActivity("-");
                if (activity != null)
                {
                    minusTotal = activity.GetUnitPrice(incBurden,
                        doAsHomeowner, isCreditItem, numUnitPriceDecPlaces);
                }

                return Calculate.RemAndReplUnitPrice(minusTotal, plusTotal);
            }

            activity = doc.ItemActivities.GetByActivity(act);
            if (activity != null)
            {
                return activity.GetUnitPrice(incBurden, doAsHomeowner, isCreditItem,
                    numUnitPriceDecPlaces);
            }

            return 0;
        }

        public static ErrorStatus GetFromLinObj(this ITransferItemDoc doc, ITransferContainerDoc container,
            ITranslator translator, IProjectDoc projDoc, int itemID, string act = null,
            ItemFlags flags = ItemFlags.LinFill)
        {
            Jalterel.Core.Project.ProjDoc.IItemDoc itemDoc;
            IGroupingDoc groupDoc;
            // An unknown line ID gives ItemNotFound and leaves the item untouched.
            if (!projDoc.Get(itemID, out itemDoc, out groupDoc))
            {
                return ErrorStatus.ItemNotFound;
            }
            return doc.GetFromLinObj(container, translator, projDoc, itemDoc, groupDoc, act, flags);
        }

        public static ErrorStatus GetFromLinObj(this ITransferItemDoc doc, ITransferContainerDoc container,
            ITranslator translator, IProjectDoc projDoc, Jalterel.Core.Project.ProjDoc.IItemDoc item, IGroupingDoc group, string act = null,
            ItemFlags flags = ItemFlags.LinFill)
        {
            //these fields need to be here so they are always mapped
            //each type may or may not have these fields filled depending on the width in the type section below
            doc.RefGrpID = group.ID;
            doc.RefItemID = item.ID;
            doc.DateTimeStamp = item.DateTimeStamp;
            doc.User = item.User;
            doc.XID = item.XID;
            doc.AddedByUser = item.AddedByUser;
            doc.AddedByXID = item.AddedByXID;
            doc.Bold = item.Bold;
            doc.Underline = item.Underline;
            doc.Scenario = item.Scenario;
            doc.Replaces = item.Replaces;
            doc.Availability = item.Availability;
            doc.FilterExcluded = item.FilterExcluded;
            doc.Attached = item.Attached;
            doc.ItemAutoCreated = item.ItemAutoCreated;
            doc.CanBeReplaced = item.CanBeReplaced;
            doc.MarkedForReplacement = item.MarkedForReplacement;
            doc.SketchOptions = item.ItemOptions;
            doc.ManagementInformationReviewed = item.ManagementInformationReviewed;
            doc.TaskProjectGUID = item.TaskProjectGUID;
            doc.RecievedStamp = item.RecievedStamp;
            doc.LastPriceModifiedUser = item.LastPriceModifiedUser;
            doc.LastPriceModifiedXID = item.LastPriceModifiedXID;
            doc.Owner = item.Owner;
            doc.SkippedUser = item.SkippedUser;
            doc.Skipped = item.Skipped;
            item.Statuses.CopyTo(doc.Statuses);
            item.History.CopyTo(doc.History);
            doc.LastModifiedSessionID = item.LastModifiedSessionID;
            // Summary references continue into the full item fill, and notes, images and sounds
            // copy their content. Any other line type returns ItemNotFound after the common fields
            // above were already written.
            switch (item.Type)
            {
                case ItemDocType.SummaryRef:
                    return doc.GetFromItem(container, translator, projDoc, item, act, flags);
                case ItemDocType.Note:
                    doc.GetFromLinNote(projDoc, item, flags);
                    return ErrorStatus.Success;
                case ItemDocType.Image:
                    doc.GetFromLinImage(projDoc, item, flags);
                    return ErrorStatus.Success;
                case ItemDocType.Sound:
                    doc.GetFromLinSound(projDoc, item, flags);
                    return ErrorStatus.Success;
                default:
                    return ErrorStatus.ItemNotFound;
            }
        }

        public static void GetFromLinNote(this ITransferItemDoc doc, IProjectDoc projDoc, Jalterel.Core.Project.ProjDoc.IItemDoc item, ItemFlags flags)
        {
            // The note's own coverage and sublimit IDs set the coverage, subject to the
            // UsedOutsideEstimate rule in SetCoverageInfo.
            doc.Type = TransferItemType.Note;
            IItemNoteDoc note;
            item.GetNote(out note);
            note.CopyTo(doc.ItemNote);
            doc.SetCoverageInfo(projDoc, note.CoverageID, note.SublimitCoverage, flags);
        }
        public static void GetFromLinImage(this ITransferItemDoc doc, IProjectDoc projDoc, Jalterel.Core.Project.ProjDoc.IItemDoc item, ItemFlags flags)
        {
            doc.Type = TransferItemType.Image;
            IItemImageDoc image;
            item.GetImage(out image);
            image.CopyTo(doc.ItemImage);
            // Images carry no sublimit, so 0 is passed.
            doc.SetCoverageInfo(projDoc, image.CoverageID, 0, flags);
        }
        public static void GetFromLinSound(this ITransferItemDoc doc, IProjectDoc projDoc, Jalterel.Core.Project.ProjDoc.IItemDoc item, ItemFlags flags)
        {
            doc.Type = TransferItemType.Sound;
            IItemSoundDoc sound;
            item.GetSound(out sound);
            sound.CopyTo(doc.ItemSound);
            // Sounds carry no sublimit, so 0 is passed.
            doc.SetCoverageInfo(projDoc, sound.CoverageID, 0, flags);
        }
        public static ErrorStatus GetFromItem(this ITransferItemDoc doc, ITransferContainerDoc container,
            ITranslator translator, IProjectDoc projDoc, Jalterel.Core.Project.ProjDoc.IItemDoc item, string act, ItemFlags flags)
        {
            // Nothing beyond the type is read unless at least one content group is requested.
            doc.Type = TransferItemType.Item;
            if ((flags & (ItemFlags.Item | ItemFlags.CatData | ItemFlags.Calculation | ItemFlags.Depreciation | ItemFlags.UnitPrice
                          | ItemFlags.Attributes | ItemFlags.DivPrices | ItemFlags.Assemblies | ItemFlags.Components)) <= 0)
            {
                return ErrorStatus.Success;
            }
            IItemSummaryRefDoc itemSummaryRefDoc;
            item.GetSummaryRef(out itemSummaryRefDoc);
            if (itemSummaryRefDoc.LineNumber == 0)
            {
                itemSummaryRefDoc.LineNumber = ++projDoc.Info.LastLineNumber;
            }
            doc.LineNumber = itemSummaryRefDoc.LineNumber;

            if ((flags & ItemFlags.Calculation) > 0)
            {
                doc.Calc = itemSummaryRefDoc.Calc;
                itemSummaryRefDoc.XpertVars.CopyTo(doc.LinXpertVars);
                doc.Qty = itemSummaryRefDoc.Qty;
            }

            if ((flags & ItemFlags.Depreciation) > 0)
            {
                doc.Deprec = itemSummaryRefDoc.Depreciation;
                doc.Age = itemSummaryRefDoc.Age;
                doc.DeprecType = itemSummaryRefDoc.DepreciationType;
                doc.CustomScheduleCode = itemSummaryRefDoc.CustomScheduleCode;
                doc.DeprecCondition = itemSummaryRefDoc.DepreciationCondition;
                doc.Recoverable = itemSummaryRefDoc.Recoverable;
                doc.SalvageType = itemSummaryRefDoc.SalvageType;
                doc.SalvageAmount = itemSummaryRefDoc.SalvageAmount;
                itemSummaryRefDoc.RestoredMaterials.CopyTo(doc.RestoredMaterials);
            }

            // Tags are taken from the line as a new collection whatever the flags.
            doc.Tags = new TagCollection(itemSummaryRefDoc.Tags);
            doc.TagsEdited = itemSummaryRefDoc.TagsEdited;

            // Summary data is loaded only for summary-level groups; a request for only Calculation
            // or Depreciation ends here.
            if ((flags & (ItemFlags.Item | ItemFlags.CatData | ItemFlags.UnitPrice | ItemFlags.Attributes | ItemFlags.DivPrices
                          | ItemFlags.Assemblies | ItemFlags.Components)) > 0)
            {
                return doc.GetFromSum(container, translator, projDoc, itemSummaryRefDoc.SumRef, act, flags);
            }
            return ErrorStatus.Success;
        }

        public static ErrorStatus GetFromSum(this ITransferItemDoc doc, ITransferContainerDoc container,
            ITranslator translator, IProjectDoc projDoc, int sumID, string act = null,
            ItemFlags flags = ItemFlags.SumFill)
        {
            ISumItemDoc sumDoc;
            // Unknown summary ID gives SumNotFound.
            if (!projDoc.Get(sumID, out sumDoc))
            {
                return ErrorStatus.SumNotFound;
            }
            return doc.GetFromSum(container, translator, projDoc, sumDoc, act, flags);
        }
        
        public static ErrorStatus GetFromSum(this ITransferItemDoc doc, ITransferContainerDoc container,
            ITranslator translator, IProjectDoc projDoc, ISumItemDoc sumItem, string act = null,
            ItemFlags flags = ItemFlags.SumFill)
        {
            // A null summary gives SumNotFound. Otherwise the item records the summary ID and,
            // when Item or CatData is requested, loads estimate category data. Field groups are
            // filled by flags, ending with activity data for the price-related groups.
            if (sumItem == null)
            {
                return ErrorStatus.SumNotFound;
            }
            doc.RefSumItemID = sumItem.ID;

            doc.PricelistEvolutionItemId = sumItem.ItemId;

            if ((flags & (ItemFlags.Item | ItemFlags.CatData)) > 0)
            {
                ErrorStatus sts = container.AddEstCatData(projDoc, sumItem.Cat, flags);
                if (sts != ErrorStatus.Success)
                {
                    return sts;
                }
            }

            // The item/line will know if it came from a component or the pricelist
            doc.FromComponent = sumItem.FromComponent;

            if ((flags & ItemFlags.Item) > 0)
            {
                doc.ApplyFactor = sumItem.ApplyFactor;
                doc.Cat = sumItem.Cat;
                doc.Sel = sumItem.Sel;
                doc.SKU = sumItem.Sku;
                doc.Desc = sumItem.Desc;
                doc.Unit = sumItem.Unit;

                doc.Source = sumItem.Source;
                var source = doc.Source;
                // Search result and retired info are copied only for MIL items (positive item and
                // group IDs) or the listed online sources; other items keep their current search
                // data.
                if (((sumItem.SearchResultItem.ItemID > 0) && 
                        (sumItem.SearchResultItem.GroupID > 0))
                    || (source == SourceEnum.OnlineXactContents)
                    || (source == SourceEnum.Amazon)
                    || (source == SourceEnum.Ebay)
                    || (source == SourceEnum.Google)
                    || (source == SourceEnum.NexTag))
                {
                    sumItem.SearchResultItem.CopyTo(doc.SearchResultItem);
                    sumItem.MILRetiredInfo.CopyTo(doc.MILRetiredInfo);
                }
                doc.CustomItemID = sumItem.CustomItemID;
                doc.LanneraID = sumItem.LanneraID;
                doc.XactInfoID = sumItem.XactInfoID;
                doc.WebURL = sumItem.WebURL;
                doc.ItemAddedSource = sumItem.ItemAddedSource;
                doc.ImageURL = sumItem.ImageURL;
                doc.Vendor = sumItem.Vendor;
                doc.OriginalVendor = sumItem.OriginalVendor;
                doc.ReportedCost = sumItem.ReportedCost;
                doc.SketchAlgorithmType = sumItem.SketchAlgorithmType;
                doc.OldSketchCreated = sumItem.OldSketchCreated;
                doc.ManagementInformationReviewed = sumItem.ManagementInformationReviewed;
                doc.TaskProjectGUID = sumItem.TaskProjectGUID;
                doc.Owner = sumItem.Owner;
                doc.SkippedUser = sumItem.SkippedUser;
                doc.Skipped = sumItem.Skipped;
                // History from the summary is added to the item's history rather than replacing
                // it.
                doc.History.AddChildrenFrom(sumItem.History);

                doc.Act = (act == null) ? sumItem.Act : act;

                IMinimumDoc minimum;
                // The minimum is added to the container only when the project knows it; otherwise
                // MinimumID keeps its value.
                if (projDoc.Get(sumItem.LaborMinimumID, out minimum))
                {
                    doc.MinimumID = container.Minimums.Add(container, projDoc, sumItem.LaborMinimumID, (flags & ItemFlags.UsedOutsideEstimate) > 0);
                }
            }
            else if ((flags & ItemFlags.Attributes) > 0)
            {
                // In an Attributes-only fill, "&" is stored as "+", unlike the Item path, which
                // keeps "&".
                doc.Act = (act == null) ? sumItem.Act : act;
                if (act == "&")
                {
                    doc.Act = "+";
                }
            }
            //item price notes are DEPRECATED! html is too dangerous and no support in flex; use html in definition notes instead!
            if ((flags & ItemFlags.UnitPrice) > 0 && (sumItem.PriceNote.Length > 0))
            {
                doc.PriceNote = sumItem.PriceNote;
            }
            if ((flags & ItemFlags.Attributes) > 0)
            {
                doc.DescModified = sumItem.DescModified;
                doc.UnitModified = sumItem.UnitModified;
                doc.UnitPriceModified = sumItem.UnitPriceModified();
                doc.SoftCostsModified = sumItem.SoftCostsModified();
                doc.EnteredThruConversion = sumItem.EnteredThruConversion;
                doc.WrittenBackToPL = sumItem.WrittenBackToPL;
                doc.SetCoverageInfo(projDoc, sumItem.CoverageID, sumItem.SublimitCoverage, flags);
                doc.Taxable = sumItem.Taxable;
                doc.TaxJobType = sumItem.TaxJobType;
                doc.RawOPable = sumItem.OPable;
                doc.Homeowner = sumItem.IsHomeowner;
                doc.CreditItem = sumItem.IsCredit;
                doc.SubContractor = sumItem.IsSubContractor;
                doc.Green = sumItem.IsGreen;
                doc.DontApplyBSC = sumItem.BSCDontApply;
                doc.LifeExpectancy = sumItem.LifeExpectancy;
                doc.MaxDeprecPercent = sumItem.DepreciationMaxPercent;
                // Runs after the cap is copied, so a zero cap on components, custom items or MISC
                // items becomes 100.
                doc.TouchupMaxDeprecPercent(translator, projDoc.EmbeddedPL.NonEnglishBased, projDoc);
                doc.PaidIfIncurred = sumItem.PaidIfIncurred;
                doc.XVACV = sumItem.XVACV;
                doc.ShowPrefix = sumItem.ShowPrefix;
                doc.SketchClass = sumItem.SketchClass;
                doc.SketchGroup = sumItem.SketchGroup;
                doc.CorrosionMititgationRemoveRC = sumItem.CorrosionMititgationRemoveRC;
                doc.CorrosionMititgationReplaceRC = sumItem.CorrosionMititgationReplaceRC;
                doc.BidItem = sumItem.BidItem;
            }

            if ((flags & (ItemFlags.UnitPrice | ItemFlags.DivPrices | ItemFlags.LaborBurden | ItemFlags.Assemblies | ItemFlags.Components)) > 0)
            {
                // Activities are read for doc.Act, which the Item or Attributes block above may
                // have just set.
                return doc.GetSumActivities(container, projDoc, doc.Act, sumItem, flags);
            }
            return ErrorStatus.Success;
        }

        /// <summary>
        /// Applies only to component-based items, custom items and items with the translated MISC
        /// selector; other items keep a zero cap.
        /// </summary>
        public static void TouchupMaxDeprecPercent(this ITransferItemDoc doc, ITranslator translator, bool IsNonEnglishBased, IProjectDoc proj)
        {
            //force > 0 if the item is a supported MISC and the lowest layer value is 0
            if (doc.FromComponent || (doc.CustomItemID > 0) || (doc.Sel == translator.GetMiscSelector(IsNonEnglishBased)))
            {
                if (SysMath.IsZero(doc.MaxDeprecPercent))
                {
                    doc.MaxDeprecPercent = 100;
                }
            }
        }

        public static ErrorStatus GetSumActivities(this ITransferItemDoc doc, ITransferContainerDoc container,
            IProjectDoc projDoc, string act, ISumItemDoc sumItem, ItemFlags flags)
        {
            // For "&", both the "+" and "-" summary activities must exist and both are loaded, "+"
            // first. For "M" or "I" without their own summary activity, "+" is loaded and then
            // reduced to that code. Any other missing code gives ItemActNotFound.
            ISumActivitiesDoc sumActivitiesDoc = sumItem.SumActivities;
            if (act == "&")
            {
                ISumActivityDoc sumActivityDoc = sumActivitiesDoc.GetSumActivityByActivity("+");
                if (sumActivityDoc == null)
                {
                    return ErrorStatus.ItemActNotFound;
                }
                ErrorStatus sts = doc.ItemActivities.GetSumSingleAct(container, projDoc, sumActivityDoc, flags);
                if (sts != ErrorStatus.Success)
                {
                    return sts;
                }

                sumActivityDoc = sumActivitiesDoc.GetSumActivityByActivity("-");
                if (sumActivityDoc == null)
                {
                    return ErrorStatus.ItemActNotFound;
                }
                sts = doc.ItemActivities.GetSumSingleAct(container, projDoc, sumActivityDoc, flags);
                if (sts != ErrorStatus.Success)
                {
                    return sts;
                }
            }
            else
            {
                bool useHandI = false;
                ISumActivityDoc sumActivityDoc = sumActivitiesDoc.GetSumActivityByActivity(act);
                if (sumActivityDoc == null)
                {
                    if ((act == "M") || (act == "I")) // See if there's a "+" activity.
                    {
                        useHandI = true;
                    }
                    else
                    {
                        return ErrorStatus.ItemActNotFound;
                    }
                    sumActivityDoc = sumActivitiesDoc.GetSumActivityByActivity("+");
                    if (sumActivityDoc == null)
                    {
                        return ErrorStatus.ItemActNotFound;
                    }
                }
                ErrorStatus sts = doc.ItemActivities.GetSumSingleAct(container, projDoc, sumActivityDoc, flags);
                if (sts == ErrorStatus.Success)
                {
                    if (useHandI)
                    {
                        ITransferItemActivityDoc plusActDoc = doc.ItemActivities.GetByActivity("+");
                        if (plusActDoc != null)
                        {
                            plusActDoc.ReduceActivity(container, act);
                        }
                    }
                }
                return sts;
            }

            return ErrorStatus.Success;
        }

        public static void SetCoverageInfo(this ITransferItemDoc doc, IProjectDoc projDoc, int covID, int subCovID, ItemFlags flags)
        {
            // Known IDs are written unless UsedOutsideEstimate is set, while type, name and
            // additional type are refreshed whenever the project holds the coverage.
            if ((flags & ItemFlags.UsedOutsideEstimate) == 0)
            {
                doc.KnownCoverageID = covID;
                doc.KnownSubLimitCoverageID = subCovID;
            }
            ICoverageDoc coverageDoc;
            if (projDoc.Get(covID, out coverageDoc))
            {
                doc.CoverageBaseType = coverageDoc.Type;
                doc.CoverageName = coverageDoc.Name;
                doc.AdditionalCoverageType = coverageDoc.AdditionalCoverageType;
                if (coverageDoc.AssociatedCoverageID != 0)
                {
                    // ReplacesCoverageID is only ever set here, never cleared.
                    doc.ReplacesCoverageID = coverageDoc.AssociatedCoverageID;
                }
                if (subCovID > 0)
                {
                    // The sublimit name is set only when the sublimit is found; otherwise the
                    // previous name stays.
                    var subLimitDoc = coverageDoc.SubLimits.GetByID(subCovID);
                    if (subLimitDoc != null)
                    {
                        doc.SubLimitCoverageName = subLimitDoc.Feature;
                    }
                }
            }
        }

        public static void AddConnectedData(this ITransferItemDoc doc, ITransferContainerDoc docContainer,
            ITransferItemDoc peer, ITransferContainerDoc peerContainer)
        {
            // Copies into this item's container the data the peer item relies on: history, copies
            // of the components and supporting events its assemblies use (with assembly IDs
            // remapped), its category, and its minimum with that minimum's category. Child items
            // are handled the same way recursively. Activities, assemblies and children are paired
            // by position, so lists of different lengths are processed only up to the shorter one.
            if (peer.History.Items.Any())
            {
                doc.History.AddChildrenFrom(peer.History);
            }
            foreach (var tuple in doc.ItemActivities.Items.Zip(peer.ItemActivities.Items, Tuple.Create))
            {
                ITransferItemActivityDoc docAct = tuple.Item1;
                ITransferItemActivityDoc peerAct = tuple.Item2;

                foreach (var assemblyTuple in docAct.ItemAssemblies.Items.Zip(peerAct.ItemAssemblies.Items, Tuple.Create))
                {
                    ITransferItemAssemblyDoc docAssembly = assemblyTuple.Item1;
                    ITransferItemAssemblyDoc peerAssembly = assemblyTuple.Item2;

                    ITransferComponentDoc peerCmp = peerContainer.Components.GetByID(peerAssembly.CmpID);
                    // The component copy gets a new ID in this container. A supporting event is
                    // copied only when the peer assembly has one; otherwise the ID becomes 0.
                    int newCmpID = docContainer.Components.AddCopy(docContainer, peerCmp, false);
                    int newSptID = 0;
                    ITransferSupportingEventBaseDoc peerSpt = peerContainer.SupportingEvents.GetByID(peerAssembly.SptID);
                    if (peerSpt != null)
                    {
                        newSptID = docContainer.SupportingEvents.AddCopy(docContainer, peerSpt);
                    }

                    docAssembly.CmpID = newCmpID;
                    docAssembly.SptID = newSptID;
                }
            }
            ITransferCategoryDoc peerCat = peerContainer.Categories.GetByCode(peer.Cat);
            if (peerCat != null)
            {
                FillCategoryDoc(peerCat, docContainer);
            }
            // Only positive minimum IDs are copied. The minimum's category is copied before the
            // minimum so it resolves in this container.
            if (peer.MinimumID > 0)
            {
                ITransferMinimumDoc peerMin = peerContainer.Minimums.GetByID(peer.MinimumID);
                string peerMinCat = peerMin != null ? peerMin.Category : null;
                if (peerMinCat != null)
                {
                    ITransferCategoryDoc peerMinFirstCat = peerContainer.Categories.GetByCode(peerMinCat);
                    if (peerMinFirstCat != null)
                    {
                        FillCategoryDoc(peerMinFirstCat, docContainer);
                    }
                }
                doc.MinimumID = docContainer.Minimums.AddCopy(docContainer, peerMin);
            }

            // Works for same lists because adding a child does not change the index of the parent
            foreach (var tuple in doc.ChildItems.Items.Zip(peer.ChildItems.Items, Tuple.Create))
            {
                ITransferItemDoc docChild = tuple.Item1;
                ITransferItemDoc peerChild = tuple.Item2;

                docChild.AddConnectedData(docContainer, peerChild, peerContainer);
            }
        }

        /// <summary>
        /// Fills the category document.
        /// </summary>
        /// <param name="cat">Category.</param>
        /// <param name="container">The container.</param>
        public static void FillCategoryDoc(ITransferCategoryDoc cat, ITransferContainerDoc container)
        {
            // Copies the category into the container unless that code already exists there.
            ITransferCategoryDoc catData = container.Categories.CreateItem();
            cat.CopyTo(catData);
            container.Categories.AddIfNotExists(catData);
        }

        /// <summary>
        /// Makes item a permit item.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="permitAmount">The permit amount.</param>
        /// <param name="taxAsType">Type of the tax as.</param>
        /// <param name="knownCovID">The known coverageID.</param>
        /// <param name="applyAddons">if set to <c>true</c> [apply addons].</param>
        /// <param name="applyFactor">if set to <c>true</c> [apply factor].</param>
        /// <param name="factor">The factor.</param>
        public static void MakePermitItem(this ITransferItemDoc source, Double permitAmount, PermitFeeTaxAsType taxAsType, Int32 knownCovID, Boolean applyAddons, bool applyFactor = false, int factor = 100)
        {
            // Turns the item into a permit fee on a "+" activity. The amount goes to equipment,
            // labor markup or contractor-supplied material according to taxAsType, or to market
            // conditions for any other value.
            source.Type = TransferItemType.Item;
            ITransferItemActivityDoc permitAct = source.ItemActivities.FindActivityCreateIfNeeded("+");
            if (applyFactor)
            {
                source.ApplyFactor = true;
                permitAct.Factor = factor;
            }
            switch (taxAsType)
            {
                case PermitFeeTaxAsType.Equipment:
                    permitAct.Equipment = permitAmount; break;
                case PermitFeeTaxAsType.Labor:
                    permitAct.LabMarkup = permitAmount; break;
                case PermitFeeTaxAsType.Material:
                    permitAct.MatCS = permitAmount; break;
                default:
                    permitAct.MarketConditions = permitAmount; break;
            }
            // The first three tax-as types make the item taxable, and the market-conditions case
            // makes it non-taxable.
            switch (taxAsType)
            {
                case PermitFeeTaxAsType.Equipment:
                case PermitFeeTaxAsType.Labor:
                case PermitFeeTaxAsType.Material:
                    source.Taxable = true;
                    break;
                default:
                    source.Taxable = false;
                    break;
            }
            source.Qty = 1;
            source.Calc = "1";
            // O&P follows applyAddons.
            source.RawOPable = applyAddons;
            // A positive coverage ID is stored without refreshing names. Otherwise only the base
            // type is set to structural, and the known ID keeps its value.
            if (knownCovID > 0)
            {
                source.KnownCoverageID = knownCovID;
            }
            else
            {
                source.CoverageBaseType = CovBaseType.Structural;
            }
            source.Act = "+";
        }

        /// <summary>
        /// Gets the BSC flag string.
        /// </summary>
        /// <param name="source">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="lcm">The LCM.</param>
        /// <returns></returns>
        public static string GetBSCFlagString(this ITransferItemDoc source, ITransferContainerDoc container, LCMChoice lcm)
        {
            // Only the BSC labor cost model produces flags. The item-level DontApplyBSC wins with
            // "D". Otherwise component states combine: both give "FD", factored-in alone "F",
            // do-not-apply alone "D", and none "".
            if (lcm == LCMChoice.BSC)
            {
                if (source.DontApplyBSC)
                {
                    return "D";
                }

                bool factoredIn = source.ContainsBSCFactoredIn(container);
                bool dontApply = source.ContainsBSCDontApply(container);

                if (factoredIn && dontApply)
                {
                    return "FD";
                }
                if (factoredIn)
                {
                    return "F";
                }
                if (dontApply)
                {
                    return "D";
                }
            }
            return "";
        }

        /// <summary>
        /// Gets the item attrib string.
        /// </summary>
        /// <param name="source">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="lcm">The LCM.</param>
        /// <returns></returns>
        public static string GetItemAttribString(this ITransferItemDoc source, ITransferContainerDoc container, LCMChoice lcm)
        {
            // Builds the attribute suffix in a fixed order: "*" modified price, "E" not taxable,
            // "N" no O&P, BSC flags, "H" homeowner. Example: a modified, non-taxable homeowner
            // item outside the BSC model gives "*ENH", because homeowner items are never O&P-able.
            if (source.Type != TransferItemType.Item)
            {
                return ""; // Item is not really an item
            }

            string returnString = "";

            if (source.UnitPriceModified)
            {
                returnString += "*";
            }

            if (!source.Taxable)
            {
                returnString += "E";
            }

            if (!source.IsOPable())
            {
                returnString += "N";
            }

            returnString += source.GetBSCFlagString(container, lcm);

            if (source.Homeowner)
            {
                returnString += "H";
            }

            return returnString;
        }

        /// <summary>
        /// Gets the annual depr percent from life expectancy.
        /// </summary>
        /// <param name="source">The item information.</param>
        /// <returns></returns>
        public static double GetAnnualDeprPercentFromLifeExpectancy(this ITransferItemDoc source)
        {
            // Delegates to Calculate.AnnualDepreciationPercent with the stored life expectancy.
            return Calculate.AnnualDepreciationPercent(source.LifeExpectancy);
        }

        /// <summary>
        /// Determines whether [is bid item] [the specified pl].
        /// </summary>
        /// <param name="pl">The pricelist.</param>
        /// <param name="item">The item.</param>
        /// <param name="act">The act.</param>
        /// <returns><c>true</c> if [is bid item] [the specified pl]; otherwise, <c>false</c>.</returns>
        public static async Task<bool> IsBidItem(IPriceListBaseAsync pl, IItemDocBase item, string act)
        {

            //Don't care about header acts or user def items
            if (string.IsNullOrEmpty(act))
            {
                // With no act, every activity of the item must have a zero total and there must be
                // at least one, so an item with no activities is not a bid item. With an act, that
                // activity instance must exist and have a zero total.
                var hasItems = false;
                foreach (var acti in item.ActivityItems)
                {
                    if (SysMath.CompareDoubles((await pl.GetActInstance(item, acti.Act)).Prices.Total, 0) != 0)
                    {
                        return false;
                    }
                    hasItems = true;
                }
                return hasItems;

            }
            else
            {
                var actI = await pl.GetActInstance(item, act);
                return actI != null && SysMath.CompareDoubles(actI.Prices.Total, 0) == 0;
            }
        }

        /// <summary>
        /// Gets from search result item.
        /// </summary>
        /// <param name="self">The item information.</param>
        /// <param name="container">The container.</param>
        /// <param name="generalDataProvider">The general data provider.</param>
        /// <param name="itemInfo">The item information.</param>
        /// <param name="proj">The proj.</param>
        /// <param name="grpID">The group identifier.</param>
        /// <param name="onAddTag">The on add tag.</param>
        /// <param name="isCatMIL">The is cat MIL.</param>
        /// <returns></returns>
        public static ErrorStatus GetFromSearchResultItem(this ITransferItemDoc self, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider,
            IProjectDoc proj, Int32 grpID, ISearchResultItem itemInfo, Action<Tag> onAddTag,
            Func<string, bool> isCatMIL)
        {
            // Vendor-item, online contents and undefined sources take the MIL fill, and every
            // other source takes the web fill. Neither path passes retired info.
            switch (itemInfo.Source)
            {
                case SourceEnum.VendorItems:
                case SourceEnum.OnlineXactContents:
                case SourceEnum.Undefined:
                    {
                        return self.FillMILItemFromSearchResultItem(container, generalDataProvider, proj, grpID, itemInfo, null, onAddTag,
                            isCatMIL);
                    }
                default:
                    {
                        return self.GetFromWebItemData(container, generalDataProvider, proj, grpID, itemInfo, null, onAddTag,
                            isCatMIL);
                    }
            }
        }

        /// <summary>
        /// Gets from web item data.
        /// </summary>
        /// <param name="self">The self.</param>
        /// <param name="container">The container.</param>
        /// <param name="generalDataProvider">The general data provider.</param>
        /// <param name="proj">The proj.</param>
        /// <param name="grpID">The group identifier.</param>
        /// <param name="itemInfo">The item information.</param>
        /// <param name="note">The note.</param>
        /// <param name="onAddTag">The on add tag.</param>
        /// <param name="isCatMIL">The is cat MIL.</param>
        /// <returns></returns>
        public static ErrorStatus GetFromWebItemData(this ITransferItemDoc self, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider,
                                                     IProjectDoc proj,Int32 grpID, ISearchResultItem itemInfo, string note, Action<Tag> onAddTag,
                                                     Func<string, bool> isCatMIL)
        {
            // Writes grpID into the caller's search result before it is copied, so the stored
            // search result carries the target group. The item becomes a contents, taxable,
            // quantity-1 "+" item priced in MatNCS by the result's price alone. Category,
            // coverage, stamps and tags then follow as for MIL items, except that brand and model
            // tags are always added.
            itemInfo.GroupID = grpID;
            self.Desc = itemInfo.Description;
            self.WebURL = itemInfo.URL;
            self.Source = itemInfo.Source;
            self.ItemAddedSource = itemInfo.Source;
            self.ImageURL = itemInfo.ImageURL;
            self.Vendor = itemInfo.Vendor;

            var cat = itemInfo.Category;
            var sel = itemInfo.Selector;
            // With no category, both category and selector are replaced, even if a selector was
            // given. A category with an empty selector keeps the category and gets the MISC
            // selector.
            if (string.IsNullOrEmpty(cat))
            {
                cat = generalDataProvider.GetTranslator().GetUserDefinedCategory(proj.EmbeddedPL.NonEnglishBased);
                sel = generalDataProvider.GetTranslator().GetMiscSelector(proj.EmbeddedPL.NonEnglishBased);
            }
            if (string.IsNullOrEmpty(sel))
            {
                sel = generalDataProvider.GetTranslator().GetMiscSelector(proj.EmbeddedPL.NonEnglishBased);
            }
            self.Cat = cat;
            self.Sel = sel;
            self.Homeowner = generalDataProvider.IsAvailable(AvailableEnum.HomeownerItem);
            self.CoverageBaseType = CovBaseType.Contents;
            self.Act = "+";
            self.Unit = proj.GetDefaultUnit();
            self.Calc = "1";
            self.Qty = 1;
            self.IsFromWeb = true;
            self.Note = note;
            self.MaxDeprecPercent = 100;
            self.Taxable = true;

            itemInfo.CopyTo(self.SearchResultItem);
            ITransferItemActivityDoc itemActDoc = self.ItemActivities.FindActivityCreateIfNeeded("+");
            itemActDoc.MatNCS = self.SearchResultItem.Price;

            self.GetMILCatData(container, cat, itemInfo.DepartmentName);
            self.SetDefaultCoverage(container, generalDataProvider, proj, grpID, isCatMIL);

            //  Need to resolve a known coverage id after we set the default coverage if
            //  the user turns on the coverage feature.
            int realCoverageID;
            int realSubLimitCoverageID;

            proj.ResolveUnknownCoverageIDs(self.KnownCoverageID, self.CoverageName, self.CoverageBaseType, self.KnownSubLimitCoverageID, self.SubLimitCoverageName, false,
                                           out realCoverageID, out realSubLimitCoverageID);

            self.SetCoverageInfo(proj, realCoverageID, realSubLimitCoverageID, ItemFlags.Item);

            self.SetCurrentUserAndStamps(proj);
            self.AddDefaultTags(new TagCollection(proj.Prm.Tags));
            self.AddCommonTags(container, generalDataProvider, onAddTag, proj.EmbeddedPL.NonEnglishBased);
            self.AddBrandAndModelTags(itemInfo.Manufacturer, itemInfo.Model, onAddTag);
            return ErrorStatus.Success;
        }

        /// <summary>
        /// Gets the full definition.
        /// </summary>
        /// <param name="self">The item information.</param>
        /// <param name="act">The act.</param>
        /// <param name="translator">The translator.</param>
        /// <param name="includeLifeExp">if set to <c>true</c> [include life exp].</param>
        /// <param name="nonEnglishBasedPL">if set to <c>true</c> [non english based pl].</param>
        /// <returns></returns>
        public static string GetFullDefinition(this ITransferItemDoc self, string act, ITranslator translator, bool includeLifeExp, bool nonEnglishBasedPL)
        {
            // Empty string when the item has no activity with that code.
            var itemAct = self.ItemActivities.GetByActivity(act);
            if (itemAct != null)
            {
                return self.GetFullDefinition(itemAct, translator, includeLifeExp, nonEnglishBasedPL);
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Gets the full definition.
        /// </summary>
        /// <param name="self">The item information.</param>
        /// <param name="itemAct">The item act.</param>
        /// <param name="translator">The translator.</param>
        /// <param name="includeLifeExp">if set to <c>true</c> [include life exp].</param>
        /// <param name="nonEnglishBasedPL">if set to <c>true</c> [non english based pl].</param>
        /// <returns></returns>
        public static string GetFullDefinition(this ITransferItemDoc self, ITransferItemActivityDoc itemAct, ITranslator translator, bool includeLifeExp, bool nonEnglishBasedPL)
        {
            // Builds the definition text for one activity; life expectancy is appended only when
            // requested.
            string included = string.Empty;
            string excluded = string.Empty;
            string quality = string.Empty; //only used when consolidating divisional items
            string reference = string.Empty;
            string green = string.Empty;
            string notes = string.Empty;
            string lifeExp = string.Empty;

            self.GetItemDefinitionFromAct(itemAct, ref included, ref excluded, ref quality, ref reference, ref green, ref notes, ref lifeExp, translator, nonEnglishBasedPL);

            return BuildFullText(included, excluded, quality, reference, green, notes, lifeExp, includeLifeExp);
        }

        /// <summary>
        /// Gets the item definition.
        /// </summary>
        /// <param name="self">The item information.</param>
        /// <param name="translator">The translator.</param>
        /// <param name="nonEnglishBasedPL">if set to <c>true</c> [non english based pl].</param>
        /// <returns></returns>
        public static string GetItemDefinition(this ITransferItemDoc self, ITranslator translator, bool nonEnglishBasedPL)
        {
            // Collects definition parts across all activities, and the life expectancy text comes
            // from the first activity that produces one.
            string included = string.Empty;
            string excluded = string.Empty;
            string quality = string.Empty;
            string reference = string.Empty;
            string green = string.Empty;
            string notes = string.Empty;
            string lifeExp = string.Empty;

            foreach (ITransferItemActivityDoc itemAct in self.ItemActivities.Items)
            {
                self.GetItemDefinitionFromAct(itemAct, ref included, ref excluded, ref quality, ref reference, ref green, ref notes, ref lifeExp, translator, nonEnglishBasedPL);
            }

            // An item without activities gives empty text, without the no-life-expectancy
            // fallback.
            if (self.ItemActivities.Items.Any())
            {
                return BuildFullText(included, excluded, quality, reference, green, notes, lifeExp, true);
            }

            return "";
        }

        /// <summary>
        /// Gets the item definition from act.
        /// </summary>
        /// <param name="self">The item information.</param>
        /// <param name="itemAct">The item act.</param>
        /// <param name="inc">The inc.</param>
        /// <param name="exc">The exc.</param>
        /// <param name="quality">The quality.</param>
        /// <param name="reference">The reference.</param>
        /// <param name="green">The green.</param>
        /// <param name="notes">The notes.</param>
        /// <param name="lifeExp">The life exp.</param>
        /// <param name="translator">The translator.</param>
        /// <param name="nonEnglishBasedPL">if set to <c>true</c> [non english based pl].</param>
        public static void GetItemDefinitionFromAct(this ITransferItemDoc self, ITransferItemActivityDoc itemAct, ref string inc, ref string exc,
            ref string quality, ref string reference, ref string green, ref string notes, ref string lifeExp, ITranslator translator, bool nonEnglishBasedPL)
        {
            // Translates each definition part for display and appends it to the running text, with
            // two spaces between parts from different activities. Example: included "A" from one
            // activity and "B" from the next give "A  B".
            string cat = self.Cat;
            string sel = self.Sel;
            string act = itemAct.Act;
            string i = translator.ItemActDefnIncludedToDisplay(cat, sel, act, itemAct.DefinitionIncluded, nonEnglishBasedPL);
            string x = translator.ItemActDefnExcludedToDisplay(cat, sel, act, itemAct.DefinitionExcluded, nonEnglishBasedPL);
            string q = translator.ItemActDefnQualityToDisplay(cat, sel, act, itemAct.DefinitionQuality, nonEnglishBasedPL);
            string r = translator.ItemActDefnReferenceToDisplay(cat, sel, act, itemAct.DefinitionReference, nonEnglishBasedPL);
            string g = translator.ItemActDefnGreenToDisplay(cat, sel, act, itemAct.DefinitionGreen, nonEnglishBasedPL);
            string n = translator.ItemActDefnNotesToDisplay(cat, sel, act, itemAct.DefinitionNotes, nonEnglishBasedPL);

            if (i.Length > 0)
            {
                inc += (inc.Length > 0) ? ("  " + i) : i;
            }
            if (x.Length > 0)
            {
                exc += (exc.Length > 0) ? ("  " + x) : x;
            }
            if (q.Length > 0)
            {
                quality += (quality.Length > 0) ? ("  " + q) : q;
            }
            if (r.Length > 0)
            {
                reference += (reference.Length > 0) ? ("  " + r) : r;
            }
            if (g.Length > 0)
            {
                green += (green.Length > 0) ? ("  " + g) : g;
            }
            //notes should only appear once and we shouldn't be appending the same x.com link over and over again
            //we need to formalize a data scheme for this between API and clients
            if (n.Length > 0 && !notes.Contains(n))
            {
                notes += (notes.Length > 0) ? ("  " + n) : n;
            }

            // The life expectancy text is built once, for non-component items, from the first "&",
            // "+" or "M" activity. A life expectancy above 0 shows years rounded to whole numbers
            // and the annual and maximum percentages to 2 places; otherwise the no-life-expectancy
            // text is used.
            if ((lifeExp.Length == 0) && !self.FromComponent)
            {
                if ((act == "&") || (act == "+") || (act == "M"))
                {
                    double le = self.LifeExpectancy;
                    double d = self.AnnualDeprecPercent;
                    double mx = self.MaxDeprecPercent;

                    lifeExp = le > 0 ? RS.LIFE_EXP(SysMath.Round(le, 0), SysMath.Round(d, 2), SysMath.Round(mx, 2)) : RS.NO_LIFE_EXP;
                }
            }
        }

        /// <summary>
        /// Builds the text of the full.
        /// </summary>
        /// <param name="included">The included.</param>
        /// <param name="excluded">The excluded.</param>
        /// <param name="quality">The quality.</param>
        /// <param name="reference">The reference.</param>
        /// <param name="green">The green.</param>
        /// <param name="notes">The notes.</param>
        /// <param name="lifeExp">The life exp.</param>
        /// <param name="includeLifeExp">if set to <c>true</c> [include life exp].</param>
        /// <returns></returns>
        public static string BuildFullText(string included, string excluded, string quality, string reference, string green, string notes, string lifeExp, bool includeLifeExp)
        {
            // Concatenates each non-empty part through its resource format in a fixed order,
            // adding no separator here. When life expectancy is requested but none was built, the
            // no-life-expectancy text is used.
            String retVal = "";

            if (included.Length > 0)
            {
                retVal += RS.IXRERIO_XFR_INLUDES(included);
            }

            if (excluded.Length > 0)
            {
                retVal += RS.IXRERIO_XFR_EXCLUDES(excluded);
            }

            if (quality.Length > 0)
            {
                retVal += RS.IXRERIO_XFR_QUALITY(quality);
            }

            if (reference.Length > 0)
            {
                retVal += RS.IXRERIO_XFR_REFERENCE(reference);
            }

            if (green.Length > 0)
            {
                retVal += RS.IXRERIO_XFR_GREEN(green);
            }

            if (notes.Length > 0)
            {
                retVal += RS.IXRERIO_XFR_NOTE(notes);
            }

            if (includeLifeExp)
            {
                if (lifeExp.Length > 0)
                {
                    retVal += lifeExp;
                }
                else
                {
                    retVal += RS.NO_LIFE_EXP;
                }
            }

            return retVal;
        }
    }
}
