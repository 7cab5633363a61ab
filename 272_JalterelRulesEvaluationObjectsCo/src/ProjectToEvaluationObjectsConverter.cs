/*
 * Converts an estimate document into the objects a rule engine inspects: one InspectableGroup per
 * group in the estimate's group tree, plus one InspectableFields summary of estimate-level
 * settings. The group tree is walked three times. The first walk maps each replaced item id to the
 * item that replaces it. The second walk uses that map to decide, per group, which items
 * accumulate. The third walk builds the groups and items from the accumulated items only. Each
 * item's roof waste percent is derived from its calculation string, split into a base term and a
 * multiplier with the Evaluator tokenizer, and from its sketch options string.
 */
namespace Jalterel.Rules.EvaluationObjects.Conversions
{
    using global::InspectionTags.Data;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Reflection;
    using Jalterel.Core.Calculations;
    using Jalterel.Core.Pricelist;
    using Jalterel.Core.Pricelist.Calculations;
    using Jalterel.Core.Project;
    using Jalterel.Core.Project.Busi;
    using Jalterel.Core.Project.Calculations;
    using Jalterel.Core.Project.Extensions;
    using Jalterel.Core.Project.Extensions.ProjDoc;
    using Jalterel.Core.Project.ProjDoc;
    using Jalterel.Rules.EvaluationObjects.Enums;
    using static Jalterel.Core.Project.Busi.Evaluator;
    using Calculate = Jalterel.Core.Pricelist.Calculations.Calculate;
    using IItemDoc = Jalterel.Core.Project.ProjDoc.IItemDoc;

    /// <summary>
    /// Holds no fields; all working state, such as the replacement map and the per-group
    /// accumulated lists, is passed through arguments and locals.
    /// </summary>
    public class ProjectToEvaluationObjectsConverter : IProjectToEvaluationObjectsConverter
    {
        /// <summary>
        /// Runs the synchronous conversion on a thread-pool thread through Task.Run and awaits it,
        /// so any exception from the conversion surfaces at the await.
        /// </summary>
        public async Task<InspectableEstimate> ConvertProjectToInspectableEstimateAsync(IEstimateDoc project, string usrCategory, bool hasPurchasedZaldeRix, bool isZaldeRixInstance)
        {
            return await Task.Run(() => ConvertProjectToInspectableEstimate(project, usrCategory, hasPurchasedZaldeRix, isZaldeRixInstance));
        }

        /// <summary>
        /// Groups must be fully converted before the estimate-level fields are built, because those
        /// fields count over the flattened item list.
        /// </summary>
        private InspectableEstimate ConvertProjectToInspectableEstimate(IEstimateDoc project, string usrCategory, bool hasPurchasedZaldeRix, bool isZaldeRix)
        {
            // The returned list is in post-order: child groups come before their parent, and the
            // root group is last.
            var inspectableGroups = ConvertProjectToInspectableGroups(project, usrCategory, hasPurchasedZaldeRix, isZaldeRix);

            // Remove any groups that have no items. The rule engine wasn't designed to handle items in that situation
            inspectableGroups = inspectableGroups.Where(g => g.GroupItems.Count > 0).ToList();

            // Put all items together in a list. Assigning Mobile_OP constants is the main reason for this
            var allItems = new List<InspectableItem>();
            // Item order follows group order. An item with activity "&" appears twice here, once
            // as "-" and once as "+".
            foreach (var group in inspectableGroups)
            {
                allItems.AddRange(group.GroupItems);
            }


            // Counts such as MinimumChargesCount are taken over allItems, so they include both
            // halves of any split "&" item.
            var inspectableFields = ConvertProjectToInspectableFields(project, allItems, isZaldeRix);

            return new InspectableEstimate(project.Info.ProjectGUID, inspectableFields, inspectableGroups);
        }

        /// <summary>
        /// Returns true when custom taxes are on or when a jurisdiction is named. A jurisdiction
        /// text containing "Use Current" anywhere is treated as empty, so with custom taxes off
        /// that case returns false.
        /// </summary>
        private bool IsTaxJurisdictionSet(IEstimateDoc project)
        {
            var jurisdiction = project.Prm.Jurisdiction;
            if (jurisdiction.Contains("Use Current"))
            {
                jurisdiction = string.Empty;
            }

            if (project.Prm.IsCustomTaxes || jurisdiction.Length > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The items list is stored by reference as EstimateItems, not copied. Every other value is
        /// read from the project.
        /// </summary>
        public InspectableFields ConvertProjectToInspectableFields(IEstimateDoc project, List<InspectableItem> items, bool isZaldeRixInstance)
        {
            InspectableFields inspectableFields = new InspectableFields();
            inspectableFields.IsXactContentsInstance = isZaldeRixInstance;
            inspectableFields.HasZeroDeductibleCoverages = HasZeroDeductibleCoverages(project);
            // Because a split "&" item keeps IsMinimumItem on both copies, one such minimum item
            // adds 2 to this count.
            inspectableFields.MinimumChargesCount = items.Where(i => i.IsMinimumItem).Count();
            // Counts the contractor labor components in the embedded pricelist, not the items that
            // use them.
            inspectableFields.LaborTradesCount = project.EmbeddedPL.Components.ContractorLabComponents.Items.Count();
            inspectableFields.MaxModifiableUnitPrice = 500.0;
            inspectableFields.IgnoreOverheadAndProfit = project.Prm.LastNoOPAction == NoOPAction.Ignore;
            // Any overhead value that SysMath.IsZero treats as zero is stored as exactly 0.0; the
            // same is done for profit below.
            inspectableFields.Overhead = Jalterel.Core.Calculations.SysMath.IsZero(project.Prm.Overhead) ? 0.0 : project.Prm.Overhead;
            inspectableFields.Profit = Jalterel.Core.Calculations.SysMath.IsZero(project.Prm.Profit) ? 0.0 : project.Prm.Profit;
            inspectableFields.IsTaxJurisdictionSet = IsTaxJurisdictionSet(project);
            inspectableFields.LaborMinimumsPageVisited = project.Prm.LaborMinimumsPageVisited;
            inspectableFields.CoveragesCount = GetCoveragesCount(project);
            inspectableFields.HasBlankCoverageName = HasBlankCoverageName(project);
            // The helper answers the opposite question, so its result is negated here. With no
            // coverages the helper returns true, so this field becomes false.
            inspectableFields.DeductibleGreaterThanPolicyLimit = !IsDeductibleLowerThanPolicyLimit(project, items);
            inspectableFields.EmergencyServiceCallDuringBusinessHoursItemCount = items.Where(i => i.IsEmergencyServiceCallDuringBusinessHoursItem).Count();
            inspectableFields.EstimateItems = items;

            inspectableFields.VendorInvoiceCreationDates = new List<DateTime>();
            inspectableFields.SupplementalVendorInvoiceCreationDates = new List<DateTime>();
            // Every invoice adds its creation date. A supplement date is added only when it is
            // later than DateTime.MinValue, which is how a default date is treated as having no
            // supplement. The two lists can therefore differ in length, and their indexes do not
            // line up.
            foreach (var vendorInvoice in project.VendorInvoices.Items)
            {
                inspectableFields.VendorInvoiceCreationDates.Add(vendorInvoice.InvoiceCreationDate);

                if (vendorInvoice.SupplementOf > DateTime.MinValue)
                {
                    inspectableFields.SupplementalVendorInvoiceCreationDates.Add(vendorInvoice.SupplementOf);
                }
            }

            return inspectableFields;
        }

        /// <summary>
        /// The replacement map must be complete before accumulation runs, because an item can be
        /// replaced by an item in a different group.
        /// </summary>
        private List<InspectableGroup> ConvertProjectToInspectableGroups(IEstimateDoc project, string usrCategory, bool hasPurchasedZaldeRix, bool isZaldeRixInstance)
        {
            var convertedInspectableGroups = new List<InspectableGroup>();

            // Build up a dictionary of Item documents that replace other Item documents.
            // This is unfortunately nessessary to determine whether or not an item should accumulate based on ReplacedByType.
            var replacingItemsByReplacedItemId = new Dictionary<int, IItemDoc>();
            FillReplacingItemsDictionary(project.RootGroup, replacingItemsByReplacedItemId);

            // Determine which items in the group tree should be counted in area/quantity accumulations.
            var accumulatedItemsByGroupId = new Dictionary<int, List<IItemDoc>>();
            AccumulateItemsForGroup(project.RootGroup, project, replacingItemsByReplacedItemId, accumulatedItemsByGroupId);

            // Convert the Project groups to Inspectable groups
            ConvertGroupToInspectableGroup(project.RootGroup, project, accumulatedItemsByGroupId, convertedInspectableGroups, usrCategory, hasPurchasedZaldeRix, isZaldeRixInstance);
            // Contains one entry for every group in the tree, including empty ones; the caller
            // drops the empty ones.
            return convertedInspectableGroups;
        }

        /// <summary>
        /// Walks depth-first, visiting a group's own items before its child groups. When two items
        /// claim to replace the same id, the first one visited is kept and later ones are ignored.
        /// </summary>
        private void FillReplacingItemsDictionary(IGroupingDoc group, Dictionary<int, IItemDoc> replacingItemsByReplacedItemId)
        {
            foreach (var item in group.Items.Items)
            {
                foreach (var replacedItemId in item.Replaces)
                {
                    if (!replacingItemsByReplacedItemId.ContainsKey(replacedItemId))
                    {
                        replacingItemsByReplacedItemId[replacedItemId] = item;
                    }
                }
            }

            foreach (var innerGroup in group.GroupingItems)
            {
                FillReplacingItemsDictionary(innerGroup, replacingItemsByReplacedItemId);
            }
        }

        /// <summary>
        /// Every group ID gets an entry, even an empty list. ConvertGroupToInspectableGroup indexes
        /// this dictionary by group.ID and would throw KeyNotFoundException for any group missing
        /// here.
        /// </summary>
        private void AccumulateItemsForGroup(IGroupingDoc group, IEstimateDoc project, Dictionary<int, IItemDoc> replacingItemsByReplacedItemId, Dictionary<int, List<IItemDoc>> accumulatedItemsByGroupId)
        {
            accumulatedItemsByGroupId[group.ID] = new List<IItemDoc>();
            foreach (var anItem in group.Items.Items)
            {
                if (ShouldItemAccumulate(anItem, project, replacingItemsByReplacedItemId))
                {
                    accumulatedItemsByGroupId[group.ID].Add(anItem);
                }
            }

            foreach (var anotherGroup in group.GroupingItems)
            {
                AccumulateItemsForGroup(anotherGroup, project, replacingItemsByReplacedItemId, accumulatedItemsByGroupId);
            }
        }

        /// <summary>
        /// Returns true unless some deductible reaches its policy limit. A zero policy limit never
        /// counts as exceeded.
        /// </summary>
        private bool IsDeductibleLowerThanPolicyLimit(IEstimateDoc project, List<InspectableItem> items)
        {
            bool deductibleLowerThanPolicyLimit = false;

            if (project.Adm.CoverageLossInfo.ApplyDeductibleAcrossAllCoveragesUI)
            {
                // Apply deductible across all coverages is on, so just check this against one deductible
                var coverageDoc = project.Adm.CoverageLossInfo.Coverages.Items.FirstOrDefault();
                // In this mode only the first coverage's deductible is compared with the summed
                // limits. For example, a deductible of 1000 against limits of 500 and 800 gives
                // 1300 > 1000, which is true. With no coverages both values are 0, and the
                // zero-limit check makes the result true.
                double deductibleValue = coverageDoc?.Deductible ?? 0.0;
                double policyLimitValue = project.Adm.CoverageLossInfo.Coverages.Items.Sum(cov => cov.PolicyLimit);

                deductibleLowerThanPolicyLimit = policyLimitValue > deductibleValue || Jalterel.Core.Calculations.SysMath.DoubleEQ(policyLimitValue, 0.0); // Note: this is a mobile op exception so that policy limits of 0 can not max out the cap
            }
            else
            {
                // Each coverage is checked on its own. It fails only when its limit is non-zero
                // and not above its deductible; for example, a limit of 1000 with a deductible of
                // 1000 fails. An empty coverage list gives true.
                deductibleLowerThanPolicyLimit = !project.Adm.CoverageLossInfo.Coverages.Items.Any(cov => !Jalterel.Core.Calculations.SysMath.DoubleEQ(cov.PolicyLimit, 0.0) && cov.PolicyLimit <= cov.Deductible); // Note: this is a mobile op exception so that policy limits of 0 can not max out the cap
            }

            return deductibleLowerThanPolicyLimit;
        }

        /// <summary>
        /// Builds the group, then recurses into its child groups, and adds the group to the output
        /// list last, which produces the post-order list.
        /// </summary>
        private void ConvertGroupToInspectableGroup(IGroupingDoc group, IEstimateDoc project, Dictionary<int, List<IItemDoc>> accumulatedItemsByGroupId, List<InspectableGroup> convertedInspectableGroups, string usrCategory, bool hasPurchasedZaldeRix, bool isZaldeRixInstance)
        {
            // Missing sketch dimensions count as 0. These starting values are later increased by
            // the tag quantities in the reflection loop below.
            InspectableGroup inspectableGroup = new InspectableGroup()
            {
                IsXactContentsInstance = isZaldeRixInstance,
                FloorArea = group.Dim.DimVarsSum.FloorSquareFootage ?? 0.0,
                FloorPerimeter = group.Dim.DimVarsSum.PerimeterOfFloor ?? 0.0,
                CeilingPerimeter = group.Dim.DimVarsSum.PerimeterOfCeiling ?? 0.0,
                GroupId = group.ID,
                RoofArea = group.Dim.DimVarsSum.AreaOfRoof ?? 0.0,
                WallAndCeilingArea = (group.Dim.DimVarsSum.WallSquareFootage ?? 0.0) + (group.Dim.DimVarsSum.CeilingSquareFootage ?? 0.0),
                GroupItems = new List<InspectableItem>(),
                GroupName = group.Desc,
                RoofTypes = GetRoofTypes(project, group.ID)
            };

            List<IItemDoc> accumulatedItems = accumulatedItemsByGroupId[group.ID];
            // A new tag database for "US" is created on each call, so once for every group in the
            // tree.
            var inspectionTagsDatabase = new InspectionTagsDatabase("US");
            // For each writable InspectableGroup property, tags are looked up by the property's
            // name. Every accumulated item that matches a tag's item ids and activity adds its
            // quantity, converted to the tag's unit, to that property. The getter result is cast
            // to double, so any writable property that has tags must be a double.
            foreach (var p in typeof(InspectableGroup).GetProperties())
            {
                if (!p.CanWrite)
                {
                    continue;
                }

                var inspectableEvaluationObjectPropertyName = p.Name;
                var inspectionTags = inspectionTagsDatabase.GetInspectionTagsForEvaluationObjectProperty(inspectableEvaluationObjectPropertyName);
                foreach (var inspectionTag in inspectionTags)
                {
                    foreach (var itemDoc in accumulatedItems)
                    {
                        // The return value is not checked. ShouldItemAccumulate already required
                        // this lookup to succeed for every accumulated item.
                        project.Get(itemDoc.ItemSummaryRefDoc.SumRef, out ISumItemDoc sumItemDoc);
                        // An "&" item matches tags whose activity is "+" or "-"; any other item
                        // needs the exact activity.
                        if (inspectionTag.ItemIds.Contains(sumItemDoc.ItemId) && IsActivityIncluded(sumItemDoc.Act, inspectionTag.Activity))
                        {
                            var convertedInspectionTagUnit = InspectionTagUnitToUnitConverter.Convert(inspectionTag.Unit);
                            var unitToConvertFrom = sumItemDoc.Unit;
                            var quantity = itemDoc.ItemSummaryRefDoc.Qty;
                            // The quantity is converted in place through ref. If the conversion
                            // fails, the item adds nothing for this tag. An item matching two tags
                            // of the same property is added once per tag.
                            if (ItemQuantityConverter.TryConvertToUnit(unitToConvertFrom, convertedInspectionTagUnit, project, ref quantity))
                            {
                                var existingInspectableGroupValue = (double)p.GetGetMethod().Invoke(inspectableGroup, null);
                                p.GetSetMethod().Invoke(inspectableGroup, new object[] { existingInspectableGroupValue + quantity });
                            }
                        }
                    }
                }
            }

            // The set of labor component ids lets HasLaborComponent test each assembly's CmpRef in
            // constant time.
            var collectionOfLaborIds = new HashSet<int>(project.EmbeddedPL.Components.ContractorLabComponents.Items.Select(doc => doc.ID));
            // Build a dictionary of Item Tags <TagName, ItemTagDoc
            var itemTags = project.EmbeddedPL.ItemTags.Items.ToDictionary(x => x.Name, x => x);

            foreach (var itemDoc in accumulatedItems)
            {
                // The same lookup as in the tag loop above; it succeeds for every accumulated item
                // for the same reason.
                project.Get(itemDoc.ItemSummaryRefDoc.SumRef, out ISumItemDoc sumItemDoc);
                var inspectableItem = new InspectableItem()
                {
                    Id = itemDoc.ID,
                    Category = sumItemDoc.Cat,
                    CategoryId = sumItemDoc.CatId,
                    Selector = sumItemDoc.Sel,
                    SelectorId = sumItemDoc.ItemId,
                    Activity = sumItemDoc.Act,
                    Quantity = itemDoc.ItemSummaryRefDoc.Qty,
                    HasLaborComponent = sumItemDoc.SumActivities.Items.Any(
                        sumActivityDoc => sumActivityDoc.SumAssemblies.Items.Any(
                            sumAssembly => collectionOfLaborIds.Contains(sumAssembly.CmpRef)
                        )),
                    AreOverheadAndProfitApplicable = sumItemDoc.OPable,

                    IsMinimumItem = Jalterel.Core.Pricelist.ItemTags.HasTag(sumItemDoc.Cat, sumItemDoc.Sel, tag => GetItemsFromTagsDictionary(itemTags, tag), project.EmbeddedPL.NonEnglishBased, Jalterel.Core.Pricelist.ItemTag.MN),
                    UnitPrice = GetUnitPriceForItem(project, sumItemDoc),
                    RoofWastePercent = GetTotalRoofWasteFromItem(itemDoc),

                    // Note: This means 'Roofing Felt', not any felt from a roof calculation
                    IsRoofingFelt = Jalterel.Core.Pricelist.ItemTags.HasTag(sumItemDoc.Cat, sumItemDoc.Sel, tag => GetItemsFromTagsDictionary(itemTags, tag), project.EmbeddedPL.NonEnglishBased, Jalterel.Core.Pricelist.ItemTag.FELT),
                    HasAutoCalculatedWaste = IsSketchRoofItemAutoWaste(itemDoc.ItemOptions),
                    ShouldHaveWaste = itemDoc.ItemOptions.Contains("Waste"),
                    IsEmergencyServiceCallDuringBusinessHoursItem = Jalterel.Core.Pricelist.ItemTags.HasTag(sumItemDoc.Cat, sumItemDoc.Sel, tag => GetItemsFromTagsDictionary(itemTags, tag), project.EmbeddedPL.NonEnglishBased, Jalterel.Core.Pricelist.ItemTag.WTR_ESRVD),
                    HasContentsItemLargeQuantityException = Jalterel.Core.Pricelist.ItemTags.HasTag(sumItemDoc.Cat, sumItemDoc.Sel, tag => GetItemsFromTagsDictionary(itemTags, tag), project.EmbeddedPL.NonEnglishBased, Jalterel.Core.Pricelist.ItemTag.CONT_LG_QTY_EXCP),
                    IsContentsItem = IsContentsItem(project, usrCategory, sumItemDoc, hasPurchasedZaldeRix),
                };

                // An "&" item is split into two items with the same id, "-" then "+", and every
                // other field copied.
                if (inspectableItem.Activity != "&")
                {
                    inspectableGroup.GroupItems.Add(inspectableItem);
                }
                else
                {
                    var excludeItem = new InspectableItem()
                    {
                        Id = inspectableItem.Id,
                        Category = inspectableItem.Category,
                        CategoryId = inspectableItem.CategoryId,
                        Selector = inspectableItem.Selector,
                        SelectorId = inspectableItem.SelectorId,
                        Activity = "-", // Note: Only the activity is different
                        Quantity = inspectableItem.Quantity,
                        HasLaborComponent = inspectableItem.HasLaborComponent,
                        AreOverheadAndProfitApplicable = inspectableItem.AreOverheadAndProfitApplicable,
                        IsMinimumItem = inspectableItem.IsMinimumItem,
                        UnitPrice = inspectableItem.UnitPrice,
                        RoofWastePercent = inspectableItem.RoofWastePercent,
                        IsRoofingFelt = inspectableItem.IsRoofingFelt,
                        HasAutoCalculatedWaste = inspectableItem.HasAutoCalculatedWaste,
                        ShouldHaveWaste = inspectableItem.ShouldHaveWaste,
                        IsEmergencyServiceCallDuringBusinessHoursItem = inspectableItem.IsEmergencyServiceCallDuringBusinessHoursItem,
                        HasContentsItemLargeQuantityException = inspectableItem.HasContentsItemLargeQuantityException,
                        IsContentsItem = inspectableItem.IsContentsItem,
                    };
                    // includeItem is the same object as inspectableItem, so setting Activity to
                    // "+" changes that object rather than a copy.
                    InspectableItem includeItem = inspectableItem;
                    includeItem.Activity = "+";

                    inspectableGroup.GroupItems.Add(excludeItem);
                    inspectableGroup.GroupItems.Add(includeItem);
                }
            }

            // Child groups are converted before this group is added, so each parent follows its
            // children in the list.
            foreach (var innerGroup in group.GroupingItems)
            {
                ConvertGroupToInspectableGroup(innerGroup, project, accumulatedItemsByGroupId, convertedInspectableGroups, usrCategory, hasPurchasedZaldeRix, isZaldeRixInstance);
            }

            convertedInspectableGroups.Add(inspectableGroup);
        }

        /// <summary>
        /// For example, containingActivity "&amp;" with activity "-" gives true, and "+" with "-"
        /// gives false.
        /// </summary>
        private bool IsActivityIncluded(string containingActivity, string activity)
        {
            return containingActivity == "&" ? activity == "+" || activity == "-" : containingActivity == activity;
        }

        /// <summary>
        /// The checks run from cheapest to most specific, and the first failing check excludes the
        /// item. Only summary-reference items whose summary exists and that do not come from a
        /// component can accumulate.
        /// </summary>
        private bool ShouldItemAccumulate(IItemDoc item, IEstimateDoc project, Dictionary<int, IItemDoc> replacingItemsByReplacedItemId)
        {
            if (item.Type != ItemDocType.SummaryRef)
            {
                return false;
            }

            if (!project.Get(item.ItemSummaryRefDoc.SumRef, out ISumItemDoc sumItemDoc))
            {
                return false;
            }

            if (sumItemDoc.FromComponent)
            {
                return false;
            }

            // Filter exclusion matters only while the estimate filter is active. Potential,
            // excluded and permanently replaced items never accumulate.
            if ((project.EstFilter.Active && item.FilterExcluded)
                || !ItemAvailabilityTypeAccumulates(item.Availability)
                || IsItemPermanentlyReplacedByAnother(item.ID, replacingItemsByReplacedItemId))
            {
                return false;
            }

            // An item that carries a task project GUID accumulates only when the estimate itself
            // is a pricing task.
            if (!string.IsNullOrEmpty(item.TaskProjectGUID) && project.Info.ProjType != ProjectType.PricingTask)
            {
                return false;
            }

            if (!ShouldAccumulateUpgradedItem(item, replacingItemsByReplacedItemId))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Every availability value not listed here accumulates, including Upgrade;
        /// ShouldAccumulateUpgradedItem handles that case later.
        /// </summary>
        private bool ItemAvailabilityTypeAccumulates(ItemAvailabilityType availability)
        {
            return availability != ItemAvailabilityType.ItemPotentiallyAdded
                    && availability != ItemAvailabilityType.ItemPotentiallyReplacesAnother
                    && availability != ItemAvailabilityType.ItemPotentiallyRemoved
                    && availability != ItemAvailabilityType.Excluded;
        }

        /// <summary>
        /// Only the replacing item recorded in the map is consulted, which is the first one found
        /// by FillReplacingItemsDictionary.
        /// </summary>
        private bool IsItemPermanentlyReplacedByAnother(int itemId, Dictionary<int, IItemDoc> replacingItemsByReplacedItemId)
        {
            if (!replacingItemsByReplacedItemId.ContainsKey(itemId))
            {
                return false;
            }

            return GetReciprocalReplaceType(replacingItemsByReplacedItemId[itemId].Availability) == ItemReplacedByType.ItemReplacedByAnother;
        }

        /// <summary>
        /// Maps the replacing item's availability to how the replaced item counts. Any value other
        /// than the three listed falls to ItemReplacedByAnother, so such a replacement is treated
        /// as permanent.
        /// </summary>
        private static ItemReplacedByType GetReciprocalReplaceType(ItemAvailabilityType availability)
        {
            switch (availability)
            {
                case ItemAvailabilityType.Upgrade:
                    return ItemReplacedByType.UpgradedDoNotUseForSettlement;
                case ItemAvailabilityType.UpgradePwiWithAssociations:
                    return ItemReplacedByType.UpgradedUseForSettlement;
                case ItemAvailabilityType.ItemPotentiallyReplacesAnother:
                    return ItemReplacedByType.ItemPotentiallyReplacedByAnother;
                default:
                    return ItemReplacedByType.ItemReplacedByAnother;
            }
        }

        private bool ShouldAccumulateUpgradedItem(IItemDoc item, Dictionary<int, IItemDoc> replacingItemsByReplacedItemId)
        {
            // Upgrade items and second change order items do not accumulate
            if (item.Availability == ItemAvailabilityType.Upgrade || item.Availability == ItemAvailabilityType.UpgradePwiWithAssociations)
            {
                return false;
            }

            // Do not accumulate an item that a first change order item replaces
            if (replacingItemsByReplacedItemId.TryGetValue(item.ID, out IItemDoc itemThatReplacesShouldAccumulateItem)
                && itemThatReplacesShouldAccumulateItem.Availability == ItemAvailabilityType.Upgrade)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// An absent tag name gives a new empty list, so HasTag sees no item codes for that tag.
        /// </summary>
        public List<ItemCodeAndValue> GetItemsFromTagsDictionary(IDictionary<string, IItemTagDoc> itemTags, string itemTagName)
        {
            if (itemTags.TryGetValue(itemTagName, out IItemTagDoc itemTag))
            {
                return itemTag.Value;
            }

            return new List<ItemCodeAndValue>();
        }

        private bool HasZeroDeductibleCoverages(IEstimateDoc project)
        {
            // All returns true on an empty sequence, so an estimate with no coverages reports
            // zero-deductible coverages.
            return project.Adm.CoverageLossInfo.Coverages.Items.All(cov => Jalterel.Core.Calculations.SysMath.AreEqual(cov.Deductible, 0.0));
        }

        private int GetCoveragesCount(IEstimateDoc project)
        {
            return project.Adm.CoverageLossInfo.Coverages.Items.Count();
        }

        private bool HasBlankCoverageName(IEstimateDoc project)
        {
            return project.Adm.CoverageLossInfo.Coverages.Items.Any(cov => string.IsNullOrEmpty(cov.Name));
        }

        /// <summary>
        /// Returns an empty list when there is no sketch document or when it reports no roof types.
        /// Each sketch roof type is cast to the rule RoofType by its underlying value.
        /// </summary>
        private List<RoofType> GetRoofTypes(IEstimateDoc project, int groupId)
        {
            List<RoofType> rules = new List<RoofType>();
            List<Sketch.CoreEnumerations.RoofType> sketchRoofTypes = null;
            // The checked cast throws OverflowException for a negative group id. Without a sketch
            // document the call is skipped and sketchRoofTypes stays null.
            project.SketchDocument?.GetSketchObjectRoofTypes(checked((uint)groupId), out sketchRoofTypes);

            if (sketchRoofTypes == null)
            {
                return rules;
            }

            foreach (Sketch.CoreEnumerations.RoofType roofType in sketchRoofTypes)
            {
                rules.Add((RoofType)roofType);
            }

            return rules;
        }

        /// <summary>
        /// Sums the per-activity totals, each computed with the estimate's unit-price decimal
        /// places. Homeowner items use the base labor cost and HomeAdj; other items use marked-up,
        /// burdened labor and Mkt.
        /// </summary>
        private double GetUnitPriceForItem(IEstimateDoc project, ISumItemDoc sumItemDoc)
        {
            double directCost = 0.0;
            int dp = project.Info.GetUnitPriceDecPlaces();

            foreach (ISumActivityDoc sumActivityDoc in sumItemDoc.SumActivities.Items)
            {
                // Material cost combines the MatCS and MatNCS parts.
                double matCS = sumActivityDoc.MatCS + sumActivityDoc.MatNCS;
                if (sumItemDoc.IsHomeowner)
                {
                    directCost += Calculate.ItemActTotal(sumActivityDoc.LabBase, matCS, sumActivityDoc.Equ, sumActivityDoc.HomeAdj, dp);
                }
                else
                {
                    double labCS = Calculate.Lab(sumActivityDoc.LabBase, sumActivityDoc.LabMarkup, sumActivityDoc.LabBurden);
                    directCost += Calculate.ItemActTotal(labCS, matCS, sumActivityDoc.Equ, sumActivityDoc.Mkt, dp);
                }
            }

            return directCost;
        }

        /// <summary>
        /// The purchase flag is checked first, so without it even an item in usrCategory is not a
        /// contents item.
        /// </summary>
        private bool IsContentsItem(IEstimateDoc estimateDoc, string usrCategory, ISumItemDoc sumItemDoc, bool hasPurchasedZaldeRix)
        {
            if (!hasPurchasedZaldeRix)
            {
                return false;
            }

            if (sumItemDoc.Cat == usrCategory)
            {
                return true;
            }

            bool isContentsItem = false;
            // For an Undefined source, the category's IsContents flag decides, and a category
            // missing from the embedded pricelist gives false.
            if (sumItemDoc.Source == SourceEnum.Undefined)
            {
                if (estimateDoc.EmbeddedPL.Categories.Get(sumItemDoc.Cat, out Jalterel.Core.Project.ICategoryDoc category))
                {
                    isContentsItem = category.IsContents;
                }
            }
            else // Server and Storage catalogs come as contents catalogs only
            {
                isContentsItem = true;
            }

            return isContentsItem;
        }

        /// <summary>
        /// Example: calc "(A)*1.1" splits into base waste 1.1, and option "Waste:2" gives 1.1. The
        /// result is 1.21*100-100 = 21. With no Waste option the options factor becomes 1, giving
        /// 10.
        /// </summary>
        private double GetTotalRoofWasteFromItem(IItemDoc item)
        {
            double baseCalcWaste = 0.0;
            double optionsWaste = 1.0;

            string baseCalcString;
            try
            {
                // Evaluator.Parse inside the split can throw EvaluatorErrorException; that case
                // falls back the same way as a failed split.
                if (!TrySplitCalculationIntoBaseAndWaste(item.ItemSummaryRefDoc.Calc, out baseCalcString, out baseCalcWaste))
                {
                    // This fallback converts the multiplier it finds (for example 1.15) to the same
                    // percent form used at the end of this method.
                    return GetAlternatbrimeRelRoofWaste(item.ItemSummaryRefDoc.Calc);
                }
            }
            catch (Jalterel.Core.Project.Busi.EvaluatorErrorException) // If Evaluator can't evaluate the calc we should just fall back to the old way of calculating waste
            {
                return GetAlternatbrimeRelRoofWaste(item.ItemSummaryRefDoc.Calc);
            }

            // The shown method returns 0.0 rather than null when there is no Waste option; the
            // zero check below turns that into a factor of 1.
            double? waste = GetSketchRoofWaste(item.ItemOptions, out bool autoWaste);
            if (waste != null)
            {
                optionsWaste = waste.Value;
            }

            // A split with no multiplier keeps waste at 1.0. This check keeps a zero factor from
            // zeroing the product.
            if (SysMath.DoubleEQ(baseCalcWaste, 0))
            {
                baseCalcWaste = 1;
            }

            if (SysMath.DoubleEQ(optionsWaste, 0))
            {
                optionsWaste = 1;
            }

            // Math.Round(double) rounds midpoints to even, so 12.5 becomes 12.
            return Math.Round((baseCalcWaste * optionsWaste) * 100 - 100);
        }

        /// <returns>the waste multiplier, or 0 if no waste found</returns>
        private double? GetSketchRoofWaste(string sketchOptionsString, out bool autoWaste)
        {
            autoWaste = false;
            // Dictionary.Add in the parser throws ArgumentException when a key repeats, so
            // duplicate Waste entries make this path throw.
            var sketchOptions = ParsbrimeRelOptions(sketchOptionsString);
            if (sketchOptions.ContainsKey("Waste"))
            {
                string wasteValue = sketchOptions["Waste"];
                autoWaste = wasteValue == "999";

                double wasteAsDecimal = 0.0;
                // Example: CustomWaste "12.5" gives 0.125 and a multiplier of 1.125. When
                // CustomWaste is missing, the switch below runs and gives 1.0. When it cannot be
                // parsed, the result is also 1.0.
                if (wasteValue == "998" && sketchOptions.ContainsKey("CustomWaste")) // custom
                {
                    if (double.TryParse(sketchOptions["CustomWaste"], out double customWaste))
                    {
                        wasteAsDecimal = customWaste / 100.0;
                    }
                }
                else
                {
                    // "1" to "4" map to 5% to 20% in steps of 5; any other value, including "999",
                    // leaves 0 and a multiplier of 1.0.
                    switch (wasteValue)
                    {
                        case "1":
                            wasteAsDecimal = 0.05;
                            break;
                        case "2":
                            wasteAsDecimal = 0.1;
                            break;
                        case "3":
                            wasteAsDecimal = 0.15;
                            break;
                        case "4":
                            wasteAsDecimal = 0.2;
                            break;
                    }
                }

                // The multiplier is one plus the fraction, so "3" yields 1.15.
                return wasteAsDecimal + 1.0;
            }

            return 0.0;
        }

        /// <summary>
        /// Uses the same "key:value;..." format as ParsbrimeRelOptions but doesn't build a
        /// dictionary, so duplicate keys don't throw here and the last Waste entry wins.
        /// </summary>
        private static bool IsSketchRoofItemAutoWaste(string sketchOptions)
        {
            bool autoWaste = false;
            string options = sketchOptions;
            if (string.IsNullOrEmpty(options))
            {
                return autoWaste;
            }

            string[] splitOption = options.Split(';');
            if (splitOption.Length == 0)
            {
                return autoWaste;
            }

            foreach (string option in splitOption)
            {
                string[] keyValuePair = option.Split(':');
                // An entry needs exactly one colon and non-empty sides, so "Waste:1:2" and
                // "Waste:" are skipped.
                if (keyValuePair.Length == 2 && !string.IsNullOrEmpty(keyValuePair[0]) && !string.IsNullOrEmpty(keyValuePair[1]))
                {
                    if (keyValuePair[0] == "Waste")
                    {
                        string wasteValue = keyValuePair[1];
                        autoWaste = wasteValue == "999";
                    }
                }
            }

            return autoWaste;
        }

        /// <summary>
        /// Parses "key:value;key:value" text. For example, "Waste:3;CustomWaste:" yields only
        /// Waste=3, because an entry with an empty side is skipped.
        /// </summary>
        private Dictionary<string, string> ParsbrimeRelOptions(string sketchOptions)
        {
            Dictionary<string, string> sketchOptionsDict = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(sketchOptions))
            {
                return sketchOptionsDict;
            }

            string[] splitOption = sketchOptions.Split(';');
            if (splitOption.Length == 0)
            {
                return sketchOptionsDict;
            }

            foreach (string option in splitOption)
            {
                string[] keyValuePair = option.Split(':');
                if (keyValuePair.Length == 2 && !string.IsNullOrEmpty(keyValuePair[0]) && !string.IsNullOrEmpty(keyValuePair[1]))
                {
                    // Add throws ArgumentException when a key appears twice.
                    sketchOptionsDict.Add(keyValuePair[0], keyValuePair[1]);
                }
            }

            return sketchOptionsDict;
        }

        // The main difference here between old pricing waste and new pricing waste is we want to accept legit calcs that have crazy waste
        private double GetAlternatbrimeRelRoofWaste(string calc)
        {
            // Uses the text after the last '*'. "A*1.15" gives 15, and "A*2.5" gives 150, a
            // multiplier the split rejects. No '*' or non-numeric text, as in "1.1*A", gives 0.
            if (string.IsNullOrEmpty(calc))
            {
                return 0.0;
            }

            int lastMultIdx = calc.LastIndexOf('*');
            if (lastMultIdx < 0)
            {
                return 0.0;
            }

            if (double.TryParse(calc.Substring(lastMultIdx).Replace("*", ""), out double waste))
            {
                return Math.Round(waste * 100 - 100);
            }

            return 0.0;
        }

        /// <summary>
        /// Accepts only these shapes: a lone variable; number*variable; number*(expr);
        /// variable*number; and (expr)*number. The number must pass IsLegitimateRangeForWaste. On
        /// false, baseCalc stays "" and waste stays 1.0, because both are assigned only just before
        /// a true return.
        /// </summary>
        public bool TrySplitCalculationIntoBaseAndWaste(string calc, out string baseCalc, out double waste)
        {
            baseCalc = "";
            waste = 1.0;
            EvalHandlerAllVarsLegalHandler allVarsHandler = new EvalHandlerAllVarsLegalHandler(EvaluatorFlags.NoFlags);

            Token[] tokens = Evaluator.Parse(calc, allVarsHandler).ToArray();
            int tokenCount = tokens.Length;
            if (tokenCount == 0)
            {
                return false;
            }

            Token firstToken = tokens[0];
            // A single token must be a variable. baseCalc is then the whole calc and waste stays
            // 1.0.
            if (tokenCount == 1)
            {
                if (firstToken.Type != TokenType.Variable) //"(var)"
                {
                    return false;
                }

                baseCalc = calc;
                return true;
            }

            // Covers a leading multiplier such as "1.1*A" or "1.1*(A+B)".
            if (firstToken.Type == TokenType.Result)
            {
                if (firstToken.Result.Data is double == false)
                {
                    return false;
                }
                double potentialWaste = (double)firstToken.Result.Data;
                if (!IsLegitimateRangeForWaste(potentialWaste))
                {
                    return false;
                }

                Token modToken = tokens[1];
                if (modToken.Type != TokenType.Binary)
                {
                    return false;
                }

                // Only multiplication qualifies, so "1.1+A" is rejected.
                if (modToken.Reference == "*")
                {
                    if (tokenCount == 2)
                    {
                        return false;
                    }

                    Token origTermToken = tokens[2];
                    // Two numbers, as in "1.1*2", are rejected.
                    if (origTermToken.Type == TokenType.Result)
                    {
                        return false;
                    }
                    else if (origTermToken.Type == TokenType.Variable)
                    {
                        // The form is exactly number, '*', variable; "1.1*A+B" has more tokens and
                        // is rejected.
                        if (tokenCount > 3)
                        {
                            return false;
                        }

                        waste = potentialWaste;
                        // StartPosition is used as a character offset, so baseCalc runs from the
                        // variable's first character to the end of calc.
                        baseCalc = calc.Substring(origTermToken.StartPosition).Trim();
                        return true;
                    }
                    else if (origTermToken.Type == TokenType.Left)
                    {
                        // The search starts just after the '(' at index 2, and the matching ')'
                        // must be the last token. "1.1*(A+B)" is accepted, but "1.1*(A)+B" is
                        // rejected.
                        if (!FindMatchingRightParen(tokens, 3, out int endTokenIndex) || endTokenIndex != tokenCount - 1)
                        {
                            return false;
                        }

                        waste = potentialWaste;
                        // baseCalc is the text between the parentheses, so "1.1*(A+B)" gives
                        // "A+B".
                        int startTokenIndex = origTermToken.StartPosition + 1;
                        baseCalc = calc.Substring(startTokenIndex, tokens[endTokenIndex].StartPosition - startTokenIndex).Trim();
                        return true;
                    }
                }

                return false;
            }
            else if (firstToken.Type == TokenType.Variable)
            {
                // Need at least 3 tokens for this to be valid
                Token modToken = tokens[1];
                // Only "variable * number" with exactly three tokens passes; "A*1.1" gives base
                // "A".
                if (modToken.Type != TokenType.Binary || modToken.Reference != "*" || tokenCount == 2)
                {
                    return false;
                }

                Token wasteDecimalToken = tokens[2];
                if (wasteDecimalToken.Type != TokenType.Result || wasteDecimalToken.Result.Data is double == false)
                {
                    return false;
                }
                double potentialWaste = (double)wasteDecimalToken.Result.Data;
                if (!IsLegitimateRangeForWaste(potentialWaste))
                {
                    return false;
                }

                if (tokenCount > 3)
                {
                    return false;
                }

                waste = potentialWaste;
                baseCalc = calc.Substring(0, modToken.StartPosition).Trim();
                return true;
            }
            else if (firstToken.Type == TokenType.Left)
            {
                // The opening paren is at index 0, so the nesting search starts at 1.
                if (!FindMatchingRightParen(tokens, 1, out int endTokenIndex))
                {
                    return false;
                }
                else if (tokenCount - endTokenIndex != 3)
                {
                    return false;
                }

                Token modToken = tokens[endTokenIndex + 1];
                Token wasteDecimalToken = tokens[endTokenIndex + 2];

                if (modToken.Type != TokenType.Binary || modToken.Reference != "*")
                {
                    return false;
                }

                if (wasteDecimalToken.Type != TokenType.Result || wasteDecimalToken.Result.Data is double == false)
                {
                    return false;
                }
                double potentialWaste = (double)wasteDecimalToken.Result.Data;
                if (!IsLegitimateRangeForWaste(potentialWaste))
                {
                    return false;
                }

                waste = potentialWaste;
                int startTokenIndex = firstToken.StartPosition + 1;
                // "(A+B)*1.1" yields base "A+B" and waste 1.1.
                baseCalc = calc.Substring(startTokenIndex, tokens[endTokenIndex].StartPosition - startTokenIndex).Trim();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Nesting starts at 1 for the '(' just before curPos, and the method returns the index of
        /// the ')' that closes it. For tokens "( ( A ) )" with curPos 1, nesting goes 2, 1, 0, and
        /// endPos is 4.
        /// </summary>
        private bool FindMatchingRightParen(Token[] tokens, int curPos, out int endPos)
        {
            endPos = 0;
            int parenNesting = 1;
            // i holds the token count, and curPos itself is the loop variable.
            for (int i = tokens.Length; curPos < i; ++curPos)
            {
                switch (tokens[curPos].Type)
                {
                    case TokenType.Left:
                        ++parenNesting;
                        break;

                    case TokenType.Right:
                        --parenNesting;
                        if (parenNesting == 0)
                        {
                            endPos = curPos;
                            return true;
                        }
                        break;
                }
            }

            return false;
        }

        /// <summary>
        /// The range excludes 1.0 and includes 1.99. A calc of "A*2" therefore fails the split, and
        /// the fallback reports 100.
        /// </summary>
        private bool IsLegitimateRangeForWaste(double r)
        {
            return r > 1.0 && r <= 1.99;
        }
    }
}
