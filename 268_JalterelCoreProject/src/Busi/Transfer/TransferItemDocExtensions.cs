/*
 * Extension methods that fill, compare and tag ITransferItemDoc items, which work together with an
 * ITransferContainerDoc. Items are filled from several sources: price-list items and components,
 * project summary items and line objects, search results, web data, labor minimums, permits and
 * custom items. Most fill paths end by resolving coverage, stamping the current user and adding
 * default and common tags. Categories, components, minimums and supporting events used by an item
 * live in the shared container, so fills add to its collections and the item refers to them by ID
 * or code. Match and MatchItem compare an item with a peer one flag group at a time and return the
 * first group that differs, or MatchOK; ExistsInSummary uses that comparison against the project's
 * summary items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Pricelist.Sketch;
using Jalterel.Core.Project.Busi.Pricelist;
using Jalterel.Core.Project.Busi.TAMUpdateEngine;
using Jalterel.Core.Project.Busi.TransferHelper;
using Jalterel.Core.Project.Extensions;
using Jalterel.Core.Project.Extensions.ABSymbolTree3Doc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.Project.Extensions.ProjDoc;

namespace Jalterel.Core.Project.Busi.Transfer
{
    /// <summary>
    /// Holds only static extension methods, one cached availability flag shared by all calls, and
    /// one constant, so every method works on the documents passed in.
    /// </summary>
    public static class TransferItemDocExtensions
    {
        #region Copy To

        /// <summary>
        /// Copies every listed scalar field of source onto dest, then passes each nested document
        /// (notes, images, sounds, child items, activities, statuses, history and so on) to that
        /// document's own CopyTo. The dest properties for those nested documents are not reassigned
        /// here; they are the targets the copies are written into.
        /// </summary>
        public static void CopyTo(this ITransferItemDoc source, ITransferItemDoc dest)
        {
            dest.PriceListID = source.PriceListID;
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
            // This flag is reset rather than copied. Elsewhere it is set in
            // GetFromPLAsUsedInEstimatePostProcess, from the project's DefectFlags.Defect47366
            // setting.
            dest.AdditionalZeroDecimalTest = false;
            dest.IsFromWeb = source.IsFromWeb;
            dest.Note = source.Note;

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

        #endregion

        #region Methods

        /// <summary>
        /// Makes sure ItemActivities has an activity for doc.Act, adding one when it is missing.
        /// For "&amp;", both a "+" and a "-" activity are ensured. For "M" or "I" with no activity
        /// of their own, an existing "+" activity is reduced through ReduceActivity instead; a new
        /// "M" or "I" activity is created only when there is no "+". Activities already present are
        /// left untouched, so a second call adds nothing.
        /// </summary>
        public static void SetActList(this ITransferItemDoc doc, ITransferContainerDoc container)
        {
            var actsDoc = doc.ItemActivities;
            switch (doc.Act)
            {
                // Example: Act "&" on an item that already has a "+" activity only adds a "-"
                // activity.
                case "&":
                {
                    if (actsDoc.GetByActivity("+") == null)
                    {
                        var newAct = actsDoc.CreateItem();
                        newAct.Act = "+";
                        actsDoc.Items.Add(newAct);
                    }
                    if (actsDoc.GetByActivity("-") == null)
                    {
                        var newAct = actsDoc.CreateItem();
                        newAct.Act = "-";
                        actsDoc.Items.Add(newAct);
                    }
                    break;
                }

                default:
                {
                    if (actsDoc.GetByActivity(doc.Act) == null)
                    {
                        if (doc.Act == "M" || doc.Act == "I")
                        {
                            var lastActiveAct = actsDoc.GetByActivity("+");
                            if (lastActiveAct != null)
                            {
                                lastActiveAct.ReduceActivity(container, doc.Act);
                                break;
                            }
                        }
                        var newAct = actsDoc.CreateItem();
                        newAct.Act = doc.Act;
                        actsDoc.Items.Add(newAct);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Turns the item into a one-unit line for a labor minimum. It has one "+" activity whose
        /// LabBase is applicableAmount. Category, selector, description, tax, OPable, recoverable,
        /// line number and modification flags are taken from the minimum, and RefLabMinID records
        /// the minimum's ID. Coverage, availability, category data and the price-list ID are
        /// derived afterwards from the project and the container.
        /// </summary>
        public static void GetFromLaborMinimum(this ITransferItemDoc doc, ITransferContainerDoc container,
                                               IProjectDoc projDoc, IMinimumDoc minimum, double applicableAmount, bool canDepreciate, bool applyFactor = false, int factor = 100)
        {

            // CreateNewActivity adds a fresh "+" activity, and the whole minimum amount is placed
            // in its LabBase.
            var newAct = doc.ItemActivities.CreateNewActivity("+");
            newAct.LabBase = applicableAmount;
            newAct.PhaseID = minimum.PhaseID;

            // Calc "1" and Qty 1 are the same one-unit defaults that the other fill paths here
            // use.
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
            // Depreciation is age-based. When canDepreciate is false, the percent is forced to 0;
            // for example, a minimum with 20 percent still yields Deprec 0.
            doc.DeprecType = DeprecType.Age;
            doc.Deprec = canDepreciate ? minimum.DepreciationPercent : 0;
            doc.Recoverable = minimum.Recoverable;
            doc.LineNumber = minimum.LineNumber;
            doc.LastModifiedSessionID = minimum.LastModifiedSessionID;
            doc.DescModified = minimum.DescModified;
            doc.UnitPriceModified = minimum.AmountModified;
            doc.RefLabMinID = minimum.ID;
            doc.PaidIfIncurred = minimum.PWI;
            doc.ShowPrefix = false;   
            // The factor is stored on the new activity only when applyFactor is set. Otherwise the
            // factor argument, 100 by default, is ignored.
            if (applyFactor)
            {
                doc.ApplyFactor = true;
                newAct.Factor = factor;
            }
            // ItemFlags.None carries no UsedOutsideEstimate bit, so SetCoverageInfo also records
            // the minimum's coverage and sublimit as the known IDs.
            doc.SetCoverageInfo(projDoc, minimum.CoverageID, minimum.SublimitID, ItemFlags.None);
            // With replacesItems false, an upgrade coverage on an item with PaidIfIncurred set
            // gets UpgradePIReplacedBy rather than UpgradePIReplaces.
            doc.SetAvailabiltyFlag(projDoc, false);
            // The category step must come first: SetPricelistIdFromCategory reads the container
            // category that SetCategoryDocFromProjCatDoc has just written from the project's
            // embedded price list.
            doc.SetCategoryDocFromProjCatDoc(container, projDoc);
            doc.SetPricelistIdFromCategory(container);
        }

        /// <summary>
        /// Copies PriceListID from the container category whose Code equals doc.Cat. A null
        /// container, a null collection or a missing category leaves PriceListID unchanged.
        /// </summary>
        private static void SetPricelistIdFromCategory(this ITransferItemDoc doc, ITransferContainerDoc container)
        {
            var cat = container?.Categories?.Items?.FirstOrDefault(i => i.Code == doc.Cat);
            if (cat == null)
                return;

            doc.PriceListID = cat.PriceListID;
        }

        /// <summary>
        /// Decides taxability across every sales tax of the estimate. Without usingTaxableDefaults,
        /// the item's own Taxable flag is returned. With it, each sales tax is asked through
        /// IsTaxableForSalesTaxIncludeAmt. The result is true if any tax says taxable, false if
        /// there is at least one tax and none does, and doc.Taxable when there are no taxes.
        /// Example: answers false, true, false give true; answers false, false give false.
        /// </summary>
        public static bool IsTaxableIncludeAmt(this ITransferItemDoc doc, ISalesTaxesDoc salesTaxesDoc, bool usingTaxableDefaults, bool includeAmt, int numUnitPriceDecPlaces, string catForRemove)
        {
            var taxableDefault = doc.Taxable;

            // unitCost stays 0 unless includeAmt is set and TaxableActivityWhenExcessTaxed returns
            // an activity code for doc.Act. That activity is priced here and its unit price feeds
            // the in-excess-of-amount test.
            double unitCost = 0;
            var taxableAct = doc.Act.TaxableActivityWhenExcessTaxed();
            if (includeAmt && taxableAct != null)
                unitCost = doc.GetUnitPrice(taxableAct, numUnitPriceDecPlaces);

            if (usingTaxableDefaults)
            {
                var alreadyFound = false;
                foreach (var salesTaxDoc in salesTaxesDoc.Items)
                {
                    double taxOnlyInExcessOfAmtUnused;
                    bool isOnlyExcessTaxableUnused;
                    var taxable = doc.IsTaxableForSalesTaxIncludeAmt(
                        salesTaxDoc,
                        true,
                        includeAmt,
                        out isOnlyExcessTaxableUnused,
                        unitCost,
                        out taxOnlyInExcessOfAmtUnused,
                        taxableAct,
                        catForRemove);

                    // Once any tax says taxable, later false answers cannot undo it. Before that
                    // point, each false answer overwrites the default, so the result follows the
                    // taxes rather than doc.Taxable.
                    if (taxable)
                        alreadyFound = true;

                    if (taxable || !alreadyFound)
                        taxableDefault = taxable;
                }
            }

            return taxableDefault;
        }

        /// <summary>
        /// Overload without the amount check. includeAmt is false, so no unit cost is computed and
        /// only the per-tax taxable defaults decide.
        /// </summary>
        public static bool IsTaxableIncludeAmt(this ITransferItemDoc doc, ISalesTaxesDoc salesTaxesDoc, bool usingTaxableDefaults, int numUnitPriceDecPlaces, string catForRemove)
        {
            return doc.IsTaxableIncludeAmt(salesTaxesDoc, usingTaxableDefaults, false, numUnitPriceDecPlaces, catForRemove);
        }

        /// <summary>
        /// True when the search result carries a positive ItemID and a positive GroupID. Misc items
        /// filled by GetFromMiscMIL hold -1 in both, so they do not count.
        /// </summary>
        public static bool IsFromMIL(this ITransferItemDoc doc)
        {
            return doc.SearchResultItem.ItemID > 0 && doc.SearchResultItem.GroupID > 0;
        }

        /// <summary>
        /// Copies the project's embedded price-list category matching doc.Cat into the container,
        /// overwriting any container category with that code. Nothing happens when the project has
        /// no such category.
        /// </summary>
        public static void SetCategoryDocFromProjCatDoc(this ITransferItemDoc doc, ITransferContainerDoc container, IProjectDoc projDoc)
        {
            var projCat = projDoc.EmbeddedPL.Categories.Items.FirstOrDefault(c => c.Code == doc.Cat);
            if (projCat == null)
                return;
            var newCat = container.Categories.CreateItem();
            newCat.FillFromProjCat(projCat);
            container.Categories.AddOrOverwriteByCode(newCat);
        }

        /// <summary>
        /// Sets Availability from the item's known coverage. When the project reports an additional
        /// coverage type for it, LinXpert coverage makes the item Standard and any other type makes
        /// it an upgrade. Items with PaidIfIncurred get UpgradePIReplaces or UpgradePIReplacedBy,
        /// chosen by replacesItems; other items get Upgrade. When no additional type is found, an
        /// item marked as any upgrade kind is reset to Standard, and other availabilities are kept.
        /// </summary>
        public static void SetAvailabiltyFlag(this ITransferItemDoc doc, IProjectDoc projDoc, bool replacesItems)
        {
            var knownCovID = doc.KnownCoverageID;
            AdditionalCovType covType;
            var got = projDoc.GetAdditionalCovType(knownCovID, out covType);
            if (got)
            {
                // AdditionalCoverageType is overwritten only when the lookup succeeds; otherwise
                // the earlier value stays.
                doc.AdditionalCoverageType = covType;
                if (covType != AdditionalCovType.LinXpert)
                {
                    if (doc.PaidIfIncurred)
                    {
                        doc.Availability = replacesItems ? ItemAvailabilityType.UpgradePIReplaces : ItemAvailabilityType.UpgradePIReplacedBy;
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
            else
            {
                if (doc.Availability.IsUpgradeItem())
                    doc.Availability = ItemAvailabilityType.Standard;
            }
        }

        /// <summary>
        /// Returns the code of the component the item was built from. Returns an empty string when
        /// the item is not from a component or its component cannot be found.
        /// </summary>
        public static string GetCmpCode(this ITransferItemDoc doc, ITransferContainerDoc container)
        {
            var cmpDoc = doc.GetComponentIfFromComponent(container);
            if (cmpDoc != null)
                return cmpDoc.Code;
            return string.Empty;
        }

        /// <summary>
        /// Uses the same lookup as GetCmpCode and returns the component's division from GetDiv, or
        /// an empty string.
        /// </summary>
        public static string GetDiv(this ITransferItemDoc doc, ITransferContainerDoc container)
        {
            var cmpDoc = doc.GetComponentIfFromComponent(container);
            if (cmpDoc != null)
                return cmpDoc.GetDiv();
            return string.Empty;
        }

        /// <summary>
        /// Finds the component behind a FromComponent item by following the first activity to its
        /// first assembly and resolving that assembly's CmpID in the container. FromComponent
        /// false, or any missing link along that chain, gives null.
        /// </summary>
        public static ITransferComponentDoc GetComponentIfFromComponent(this ITransferItemDoc doc, ITransferContainerDoc container)
        {
            if (doc.FromComponent)
            {
                var firstAct = doc.ItemActivities.Items.FirstOrDefault();
                if (firstAct != null)
                {
                    var firstAssembly = firstAct.ItemAssemblies.Items.FirstOrDefault();
                    if (firstAssembly != null)
                    {
                        var cmpDoc = container.Components.GetByID(firstAssembly.CmpID);
                        if (cmpDoc != null)
                            return cmpDoc;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Compares the item with a peer for the groups requested in flags and returns the first
        /// group that differs, or MatchOK. A null peer returns flags unchanged. Type is checked
        /// first, and a different Attached value always gives Item. Notes, images and sounds
        /// compare their payload only under Item. Top-level headers compare Act and a fixed list of
        /// tax and coverage attributes. Items and headers go through MatchItem, and any other type
        /// matches.
        /// </summary>
        public static ItemFlags Match(this ITransferItemDoc doc, ITransferContainerDoc container, ITransferItemDoc peer, ITransferContainerDoc peerContainer, ItemFlags flags, ITranslator translator, bool isNonEnglishBased)
        {
            if (peer == null)
                return flags;

            if (doc.Type != peer.Type)
            {
                // Example: flags Item|Tags with a peer of another Type returns Item. Flags Tags
                // alone returns Tags, the value passed in, not MatchOK.
                if ((flags & ItemFlags.Item) > ItemFlags.None)
                    return ItemFlags.Item;

                return flags;
            }

            // Attachment state is compared whatever groups were requested.
            if (doc.Attached != peer.Attached)
                return ItemFlags.Item;

            switch (doc.Type)
            {
                case TransferItemType.Note:
                    {
                        if ((flags & ItemFlags.Item) > ItemFlags.None)
                        {
                            // The cast selects the Equals(object) overload, comparing the whole
                            // note document with the peer's.
                            if (!doc.ItemNote.Equals((object)peer.ItemNote))
                                return ItemFlags.Item;
                        }
                        return ItemFlags.MatchOK;
                    }

                case TransferItemType.Image:
                    {
                        if ((flags & ItemFlags.Item) > ItemFlags.None)
                        {
                            if (!((object)doc.ItemImage).Equals(peer.ItemImage))
                                return ItemFlags.Item;
                        }
                        return ItemFlags.MatchOK;
                    }

                case TransferItemType.Sound:
                    {
                        if ((flags & ItemFlags.Item) > ItemFlags.None)
                        {
                            if (!doc.ItemSound.Equals((object)peer.ItemSound))
                                return ItemFlags.Item;
                        }
                        return ItemFlags.MatchOK;
                    }

                case TransferItemType.TopLevelHeader:
                    {
                        // For top-level headers, the Item group compares only Act. The attribute
                        // list is shorter than MatchItem's and compares coverage by name, not by
                        // known coverage ID.
                        if ((flags & ItemFlags.Item) > ItemFlags.None && doc.Act != peer.Act)
                            return ItemFlags.Item;

                        if ((flags & ItemFlags.Attributes) > ItemFlags.None)
                        {
                            if (doc.Taxable != peer.Taxable ||
                                doc.TaxJobType != peer.TaxJobType ||
                                doc.IsOPable() != peer.IsOPable() ||
                                doc.CoverageBaseType != peer.CoverageBaseType ||
                                doc.CoverageName != peer.CoverageName ||
                                doc.SubLimitCoverageName != peer.SubLimitCoverageName ||
                                doc.AdditionalCoverageType != peer.AdditionalCoverageType ||
                                doc.PaidIfIncurred != peer.PaidIfIncurred ||
                                doc.DontApplyBSC != peer.DontApplyBSC)
                                return ItemFlags.Attributes;
                        }

                        return ItemFlags.MatchOK;
                    }

                case TransferItemType.Item:
                case TransferItemType.Header:
                    {
                        // Items and headers pass their own Act as the activity code used for
                        // pricing and for matching activities.
                        return doc.MatchItem(container, peer, peerContainer, doc.Act, flags, translator, isNonEnglishBased);
                    }

                default:
                    return ItemFlags.MatchOK;
            }
        }

        /// <summary>
        /// Checks each requested group in a fixed order: Item, Tags, CatData, UnitPrice,
        /// Calculation, Depreciation, Attributes, Definitions, UpgradeInfo, price notes,
        /// CorrosionMitigationRC, then activities. It returns the flag of the first group that
        /// differs, so the result names one group even when several differ; unrequested groups are
        /// skipped. When either item has a price note, only the notes are compared, under
        /// DivPrices, and the method ends there.
        /// </summary>
        public static ItemFlags MatchItem(this ITransferItemDoc doc, ITransferContainerDoc container, ITransferItemDoc peer, ITransferContainerDoc peerContainer, string actCode, ItemFlags flags, ITranslator translator, bool isNonEnglishBased)
        {
            if ((flags & ItemFlags.Item) > ItemFlags.None)
            {
                if (doc.Cat != peer.Cat ||
                    doc.Sel != peer.Sel ||
                    doc.Act != peer.Act ||
                    doc.Desc != peer.Desc ||
                    doc.Unit != peer.Unit ||
                    doc.CustomItemID != peer.CustomItemID ||
                    doc.SKU != peer.SKU ||
                    doc.XactInfoID != peer.XactInfoID ||
                    doc.WebURL != peer.WebURL ||
                    doc.Source != peer.Source ||
                    doc.ApplyFactor != peer.ApplyFactor ||
                    doc.ReportedCost.CompareDoubles(peer.ReportedCost) != 0)
                    return ItemFlags.Item;
                // Search-result identity is part of the item identity: two otherwise equal lines
                // from different search results differ here.
                if (doc.SearchResultItem.ItemID != peer.SearchResultItem.ItemID ||
                    doc.SearchResultItem.VendorID != peer.SearchResultItem.VendorID ||
                    doc.SearchResultItem.GroupID != peer.SearchResultItem.GroupID)
                    return ItemFlags.Item;
                if (doc.TaskProjectGUID != peer.TaskProjectGUID)
                    return ItemFlags.Item;
                if (!doc.Statuses.Match(peer.Statuses))
                    return ItemFlags.Item;

                // Instantiating lots of object so moved below all the preceeding simpler/faster tests.
                var minimum = container.Minimums.GetByID(doc.MinimumID);
                var peerMinimum = peerContainer.Minimums.GetByID(peer.MinimumID);
                // Each minimum is looked up in its own container by the item's MinimumID, and the
                // two are compared with Matches.
                if (!minimum.Matches(peerMinimum))
                    return ItemFlags.Item;
            }

            if ((flags & ItemFlags.Tags) > ItemFlags.None)
            {
                if (!doc.Tags.Equals(peer.Tags))
                    return ItemFlags.Tags;
            }

            if ((flags & ItemFlags.CatData) > ItemFlags.None)
            {
                // Categories are resolved in each side's own container by that item's Cat, because
                // the two items may belong to different containers.
                var cat = container.Categories.GetByCode(doc.Cat);
                var peerCat = peerContainer.Categories.GetByCode(peer.Cat);
                if (!cat.AreEqual(peerCat))
                    return ItemFlags.CatData;
            }

            // Unit prices are compared only when DivPrices is not also requested; with DivPrices
            // set, this block is skipped.
            if ((flags & ItemFlags.UnitPrice) > ItemFlags.None && (flags & ItemFlags.DivPrices) == ItemFlags.None)
            {
                // Both prices use doc.Act and six decimal places, so rounding to the project's
                // setting cannot hide small differences. MatUseTotalListPrice is passed through to
                // the pricing.
                bool matUseTotalListPrice = ((flags & ItemFlags.MatUseTotalListPrice) > 0);
                var unitPrice = doc.GetUnitPrice(doc.Act, out String ignored, matUseTotalListPrice, 6);
                var peerUnitPrice = peer.GetUnitPrice(doc.Act, out ignored, matUseTotalListPrice, 6);
                if (unitPrice.CompareDoubles(peerUnitPrice) != 0)
                    return ItemFlags.UnitPrice;
            }

            if ((flags & ItemFlags.Calculation) > ItemFlags.None)
            {
                if (doc.Calc != peer.Calc)
                    return ItemFlags.Calculation;

                // XpertVars are compared only for CalcXpert calculations. The sketch options are
                // parsed into dictionaries so option order does not matter; for example, "A:1;B:2"
                // equals "B:2;A:1".
                if (doc.Calc.IsCalcXpert() && !doc.LinXpertVars.Equals((object)peer.LinXpertVars))
                    return ItemFlags.Calculation;

                if (!AreDictionariesEqual(doc.GetSketchOptionsList(), peer.GetSketchOptionsList()))
                    return ItemFlags.Calculation;
            }

            if ((flags & ItemFlags.Depreciation) > ItemFlags.None)
            {
                // Deprec is skipped for value-based depreciation. Every other depreciation field
                // in this list, including salvage, is compared, and so are the restored materials
                // below.
                if (doc.DeprecType != peer.DeprecType ||
                    doc.Age.CompareDoubles(peer.Age) != 0 ||
                    (doc.DeprecType != DeprecType.Value && doc.Deprec.CompareDoubles(peer.Deprec) != 0) ||
                    doc.CustomScheduleCode != peer.CustomScheduleCode ||
                    doc.DeprecCondition != peer.DeprecCondition ||
                    doc.Recoverable != peer.Recoverable ||
                    doc.SalvageType != peer.SalvageType ||
                    doc.SalvageAmount.CompareDoubles(peer.SalvageAmount) != 0)
                    return ItemFlags.Depreciation;

                if (!doc.RestoredMaterials.Equals(peer.RestoredMaterials))
                    return ItemFlags.Depreciation;
            }

            if ((flags & ItemFlags.Attributes) > ItemFlags.None)
            {
                // Coverage goes through MatchCoverage, which prefers known coverage IDs when both
                // items have them.
                if (!doc.MatchCoverage(peer))
                    return ItemFlags.Attributes;

                if (doc.Taxable != peer.Taxable ||
                    doc.TaxJobType != peer.TaxJobType ||
                    doc.IsOPable() != peer.IsOPable() ||
                    doc.Homeowner != peer.Homeowner ||
                    doc.CreditItem != peer.CreditItem ||
                    doc.SubContractor != peer.SubContractor ||
                    doc.Green != peer.Green ||
                    doc.SketchAlgorithmType != peer.SketchAlgorithmType ||
                    doc.PaidIfIncurred != peer.PaidIfIncurred ||
                    doc.CanBeReplaced != peer.CanBeReplaced ||
                    doc.ManagementInformationReviewed != peer.ManagementInformationReviewed ||
                    doc.MarkedForReplacement != peer.MarkedForReplacement ||
                    doc.TaskProjectGUID != peer.TaskProjectGUID ||
                    doc.Owner != peer.Owner ||
                    doc.SkippedUser != peer.SkippedUser ||
                    doc.Skipped != peer.Skipped ||
                    doc.ShowPrefix != peer.ShowPrefix)
                    return ItemFlags.Attributes;

                if (doc.LifeExpectancy.CompareDoubles(peer.LifeExpectancy) != 0 ||
                    doc.MaxDeprecPercent.CompareDoubles(peer.MaxDeprecPercent) != 0 ||
                    doc.XVACV != peer.XVACV)
                    return ItemFlags.Attributes;
            }

            if ((flags & ItemFlags.Definitions) > ItemFlags.None)
            {
                if (doc.DefinitionNotes != peer.DefinitionNotes ||
                    doc.DefinitionGraphic != peer.DefinitionGraphic)
                    return ItemFlags.Definitions;
            }

            if ((flags & ItemFlags.UpgradeInfo) > ItemFlags.None)
            {
                // Replaces lists are sorted before comparison, so the same IDs in another order
                // still match; for example, {3,1} equals {1,3}.
                if (doc.Availability != peer.Availability ||
                    !doc.Replaces.OrderBy(i=>i).SequenceEqual(peer.Replaces.OrderBy(i=>i)))
                    return ItemFlags.UpgradeInfo;
            }

            // A price note on either side ends the comparison here. The notes are compared only
            // when DivPrices is requested; otherwise the items match whatever their corrosion
            // values and activities are.
            if (doc.PriceNote.Length > 0 || peer.PriceNote.Length > 0)
            {
                if ((flags & ItemFlags.DivPrices) > ItemFlags.None)
                {
                    if (doc.PriceNote != peer.PriceNote)
                        return ItemFlags.DivPrices;
                }
                return ItemFlags.MatchOK;
            }

            if ((flags & ItemFlags.CorrosionMitigationRC) > ItemFlags.None)
            {
                if (doc.CorrosionMititgationRemoveRC.CompareDoubles(peer.CorrosionMititgationRemoveRC) != 0 ||
                    doc.CorrosionMititgationReplaceRC.CompareDoubles(peer.CorrosionMititgationReplaceRC) != 0)
                    return ItemFlags.CorrosionMitigationRC;
            }

            if ((flags & (ItemFlags.Attributes | ItemFlags.DivPrices | ItemFlags.Assemblies | ItemFlags.Components | ItemFlags.Definitions)) > ItemFlags.None)
            {
                // With no activity code and no activities on either side, there is nothing left to
                // compare.
                if (actCode.Length == 0 && !doc.ItemActivities.Items.Any() && !peer.ItemActivities.Items.Any())
                    return ItemFlags.MatchOK;

                // With an activity code but no activities on either side, the result is the
                // requested flags with Item, CatData, Calculation, Depreciation, Attributes and
                // AttributeDefaults cleared. Any other requested bits, such as DivPrices, come
                // back to the caller instead of MatchOK.
                if (!doc.ItemActivities.Items.Any() && !peer.ItemActivities.Items.Any())
                    return flags & ~(ItemFlags.Item | ItemFlags.CatData | ItemFlags.Calculation | ItemFlags.Depreciation | ItemFlags.Attributes | ItemFlags.AttributeDefaults);

                return doc.ItemActivities.Match(
                    container,
                    peer.ItemActivities,
                    peerContainer,
                    actCode,
                    flags,
                    doc.Homeowner);
            }
            return ItemFlags.MatchOK;
        }

        /// <summary>
        /// When both items have a positive KnownCoverageID, compares coverage by ID and requires
        /// equal coverage and sublimit IDs. If either side lacks a known ID, it compares base type,
        /// coverage name, sublimit name and additional coverage type instead, so an item without a
        /// known ID can still match by name.
        /// </summary>
        public static bool MatchCoverage(this ITransferItemDoc doc, ITransferItemDoc peer)
        {
            var knownID = doc.KnownCoverageID;
            var peerKnownID = peer.KnownCoverageID;
            if (knownID > 0 && peerKnownID > 0)
            {
                if (knownID != peerKnownID)
                    return false;

                if (doc.KnownSubLimitCoverageID != peer.KnownSubLimitCoverageID)
                    return false;
            }
            else
            {
                if (doc.CoverageBaseType != peer.CoverageBaseType ||
                    doc.CoverageName != peer.CoverageName ||
                    doc.SubLimitCoverageName != peer.SubLimitCoverageName ||
                    doc.AdditionalCoverageType != peer.AdditionalCoverageType)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Two nulls are equal and one null is unequal. Otherwise it requires the same count and,
        /// for every key of first, the same value in second using ordinal string equality. Example:
        /// {A:1,B:2} and {B:2,A:1} are equal; {A:1} and {A:2} are not.
        /// </summary>
        public static bool AreDictionariesEqual(Dictionary<string, string> first, Dictionary<string, string> second)
        {
            if (first == null || second == null)
                return first == second;

            if (first.Count != second.Count)
                return false;

            foreach (KeyValuePair<string, string> kvp in first)
            {
                string entry;
                if (!second.TryGetValue(kvp.Key, out entry) || kvp.Value != entry)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Looks for a project summary item that the transfer item duplicates, returning its ID in
        /// retSumID and whether the BidItem flags agree. With checkMilIDOnly, only the
        /// search-result vendor, item and group IDs are used, and the first summary item found
        /// wins. Otherwise, each summary item with the same description, category, selector and
        /// activity is filled into a container from createContainer and compared with Match.
        /// corMitRCMatches is only ever set to false, so the caller sets its starting value.
        /// </summary>
        public static bool ExistsInSummary(this ITransferItemDoc doc, ITransferContainerDoc container, IProjectDoc projDoc, ref int retSumID, bool testUniqueBSC, bool checkMilIDOnly, bool checkCorMitRC, ref bool corMitRCMatches, out bool bidItemMatches, Func<ITransferContainerWithItem> createContainer, ITranslator translator)
        {
            bidItemMatches = false;
            if (checkMilIDOnly)
            {
                if (doc.SearchResultItem.ItemID != 0)
                {
                    var milVendorID = doc.SearchResultItem.VendorID;
                    var milItemID = doc.SearchResultItem.ItemID;
                    var milGroupID = doc.SearchResultItem.GroupID;
                    // A vendor or item ID of 0 or -1 means there is nothing to look up; this
                    // includes misc items, whose IDs are set to -1. Example: vendor 5 with item -1
                    // returns false.
                    if (milVendorID != 0 && milItemID != 0 && milVendorID != -1 && milItemID != -1)
                    {
                        var firstMatch = projDoc.GetSumItems(milVendorID, milItemID, milGroupID).FirstOrDefault();
                        if (firstMatch != null)
                        {
                            retSumID = firstMatch.ID;
                            bidItemMatches = doc.BidItem == firstMatch.BidItem;
                            return true;
                        }
                    }
                }
                return false;
            }

            var desc = doc.Desc;
            var cat = doc.Cat;
            var sel = doc.Sel;
            var activity = doc.Act;
            foreach (var sumDoc in projDoc.GetSumItems(desc, cat, sel, activity, sumType: SumType.All))
            {
                // The unit is not part of the summary query, so candidates with another unit are
                // skipped here, before the fill and match.
                if (sumDoc.Unit != doc.Unit)
                    continue;

                // testUniqueBSC adds ComponentBSCInfo to the comparison flags. The summary item
                // itself is still filled with plain SumFill.
                var flags = ItemFlags.SumFill;
                if (testUniqueBSC) flags |= ItemFlags.ComponentBSCInfo;

                // A new container and item are requested from createContainer for every candidate
                // rather than reused.
                var parms = createContainer();
                // A failed fill ends the whole search with false instead of moving on to the next
                // candidate.
                if (parms.Item.GetFromSum(parms.Container, translator, projDoc, sumDoc.ID, flags: ItemFlags.SumFill) != ErrorStatus.Success)
                    return false;

                if (doc.Match(container,
                    parms.Item,
                    parms.Container,
                    flags,
                    translator,
                    projDoc.EmbeddedPL.NonEnglishBased) == ItemFlags.MatchOK)
                {
                    // The corrosion values are checked only for headers and top-level headers. A
                    // difference only clears corMitRCMatches; the summary item is still reported
                    // as found.
                    if (checkCorMitRC)
                    {
                        if (doc.Type == TransferItemType.Header || doc.Type == TransferItemType.TopLevelHeader)
                        {
                            if (doc.CorrosionMititgationRemoveRC.CompareDoubles(parms.Item.CorrosionMititgationRemoveRC) != 0 ||
                                doc.CorrosionMititgationReplaceRC.CompareDoubles(parms.Item.CorrosionMititgationReplaceRC) != 0)
                                corMitRCMatches = false;
                        }
                    }
                    retSumID = sumDoc.ID;
                    bidItemMatches = doc.BidItem == sumDoc.BidItem;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Fills the item from a search result without retired-item info; all the work is done by
        /// FillMILItemFromSearchResultItem.
        /// </summary>
        public static ErrorStatus GetFromMIL(this ITransferItemDoc doc, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider, IProjectDoc proj, int grpID, ISearchResultItem itemInfo, Action<Tag> onAddTag, Func<string, bool> isCatMIL)
        {
            return doc.FillMILItemFromSearchResultItem(container,
                generalDataProvider,
                proj,
                grpID,
                itemInfo,
                retiredInfo: null,
                onAddTag:onAddTag,
                isCatMIL:isCatMIL);
        }

        /// <summary>
        /// Builds a priced item from a search result. A result with VendorID and ItemID both -1
        /// becomes a misc item through GetFromMiscMIL. Any other result needs a data provider and a
        /// PriceDate other than DateTime.MinValue, or ItemNotFound is returned. The item then gets
        /// a new material component, a single "+" activity with one assembly of yield 1 on that
        /// component, category data, coverage, depreciation defaults from the project, user stamps
        /// and tags.
        /// </summary>
        public static ErrorStatus FillMILItemFromSearchResultItem(this ITransferItemDoc doc, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider, IProjectDoc proj, int grpID, ISearchResultItem itemInfo, ISearchResultItem retiredInfo, Action<Tag> onAddTag, Func<string, bool> isCatMIL)
        {
            if (itemInfo.VendorID == -1 && itemInfo.ItemID == -1)
            {
                var newCat = itemInfo.Category;
                var status = doc.GetFromMiscMIL(container, generalDataProvider, proj, grpID, isCatMIL);
                // The misc item is moved into the result's category only when the misc fill
                // succeeded and that category is neither empty nor the user-defined category. Its
                // description then becomes the department name.
                if (status == ErrorStatus.Success &&
                    !String.IsNullOrEmpty(newCat) &&
                    newCat != generalDataProvider.GetTranslator().GetUserDefinedCategory(proj.EmbeddedPL.NonEnglishBased))
                {
                    doc.GetMILCatData(container, newCat, itemInfo.DepartmentName);
                    doc.Cat = newCat;
                    doc.Desc = itemInfo.DepartmentName;
                }
                itemInfo.CopyTo(doc.SearchResultItem);
                if (retiredInfo != null)
                {
                    doc.MILRetiredInfo = retiredInfo;
                }
                doc.AddOrRemoveDiscontinuedTag(retiredInfo != null);
                doc.SetCurrentUserAndStamps(proj);
                return status;
            }

            // Rejected results return before any component or category is added to the container.
            if (generalDataProvider == null || itemInfo.PriceDate.Equals(DateTime.MinValue))
                return ErrorStatus.ItemNotFound;

            // The description falls back to the SKU and then to a resource string. Example: a null
            // description with SKU "X12" gives "X12".
            var desc = itemInfo.Description ?? string.Empty;
            if (String.IsNullOrEmpty(desc))
                desc = itemInfo.Sku;

            if (String.IsNullOrEmpty(desc))
                desc = RS.IXRERIO_XFR_MIL_ITEM;

            itemInfo.Vendor = itemInfo.Vendor.Trim();
            // The component code is ComponentCode if set, else Category plus Selector, else the
            // description; it is then uppercased and its spaces removed. Example: Category "ab"
            // and Selector "c d" give "abc d", then "ABC D", then "ABCD".
            var cmpCode = itemInfo.ComponentCode;
            if (cmpCode.Length == 0)
            {
                if (String.IsNullOrEmpty(itemInfo.Category) || String.IsNullOrEmpty(itemInfo.Selector))
                    cmpCode = desc;
                else
                    cmpCode = itemInfo.Category + itemInfo.Selector;
            }
            cmpCode = cmpCode.ToUpper();
            cmpCode = cmpCode.Replace(" ", "");
            var shortCode = cmpCode;
            // Only the component's own code is cut to 13 characters. The full cmpCode is still
            // used for the selector fallback below, where it is cut to 10.
            if (shortCode.Length > 13)
                shortCode = shortCode.Substring(0, 13);

            var newMat = container.Components.MaterialComponents.CreateItem();
            newMat.Unit = proj.GetDefaultUnit();
            newMat.Taxable = true;
            newMat.ContractorSupplied = false;
            newMat.Code = shortCode;
            newMat.Desc = desc;
            // Material descriptions longer than 160 characters are cut to their first 160.
            if (newMat != null && newMat.Desc.Length > 160)
                newMat.Desc = newMat.Desc.Substring(0, 160);
            // Price and shipping are added before conversion to double. Example: price 10 and
            // shipping 2.5 give 12.5 with IncludeShippingInPrice, and 10 without it.
            newMat.BaseUnitPrice = Convert.ToDouble(itemInfo.Price + ((itemInfo.IncludeShippingInPrice) ? itemInfo.ShippingRate : 0));
            // AddWithNewID returns the new component's ID, which the assembly added to the "+"
            // activity below refers to.
            int newCmpID = container.Components.MaterialComponents.AddWithNewID(newMat, container, false);

            var category = itemInfo.Category;
            var selector = itemInfo.Selector;
            // A result without a category goes into the user-defined category, with the component
            // code as selector, limited to 10 characters. Example: cmpCode "ABCDEFGHIJKL" gives
            // selector "ABCDEFGHIJ".
            if (String.IsNullOrEmpty(category))
            {
                category = generalDataProvider.GetTranslator().GetUserDefinedCategory(proj.EmbeddedPL.NonEnglishBased);
                selector = cmpCode;
                if (selector.Length > 10)
                    selector = selector.Substring(0, 10);
            }
            doc.GetMILCatData(container, category,  itemInfo.DepartmentName);
            // The model is appended as ", model" unless it is empty or starts with "unavailable"
            // in any letter case. Example: model "X1" turns "Chair" into "Chair, X1".
            var modelName = ", " + itemInfo.Model;
            if (String.IsNullOrEmpty(itemInfo.Model) || itemInfo.Model.ToLower().StartsWith("unavailable"))
                modelName = string.Empty;

            doc.Cat = category;
            doc.Sel = selector;
            doc.Desc = desc + modelName;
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

            // Results in the MIL_GROUP_STRUCTURAL group become dwelling items that are OPable and
            // not homeowner. All others are contents items whose homeowner flag follows the
            // provider's HomeownerItem availability.
            if (itemInfo.GroupID == MIL_GROUP_STRUCTURAL)
            {
                doc.RawOPable = true;
                doc.CoverageBaseType = CovBaseType.Dwelling;
                doc.Homeowner = false;
            }
            else
            {
                doc.RawOPable = false;
                doc.CoverageBaseType = CovBaseType.Contents;
                doc.Homeowner = generalDataProvider.IsAvailable(AvailableEnum.HomeownerItem);
            }
            // DepreciationCap is multiplied by 100; for example, 0.4 gives 40. A result of 0
            // becomes 100 a few lines below.
            doc.MaxDeprecPercent = Convert.ToDouble(itemInfo.DepreciationCap * 100);
            doc.LifeExpectancy = (double)itemInfo.LifeExpectancy;
            doc.XVACV = false;
            doc.ShowPrefix = true;
            if (doc.MaxDeprecPercent.CompareDoubles(0) == 0)
                doc.MaxDeprecPercent = 100;
            doc.Recoverable = proj.Prm.DefaultRecoverable;
            doc.DeprecType = proj.Prm.DefaultDepreciateByValue;
            doc.DeprecCondition = DeprecCondition.Normal;
            doc.TaxJobType = proj.Prm.DefaultJobTaxType;

            // Coverage is set in three steps. SetDefaultCoverage takes defaults from the group or
            // a contents category. ResolveUnknownCoverageIDs derives coverage and sublimit IDs
            // from the known IDs, names and base type. SetCoverageInfo then records those IDs and
            // copies the names from the chosen coverage.
            doc.SetDefaultCoverage(container, generalDataProvider, proj, grpID, isCatMIL);
            int cov, sublimit;
            proj.ResolveUnknownCoverageIDs(doc.KnownCoverageID, doc.CoverageName, doc.CoverageBaseType, doc.KnownSubLimitCoverageID, doc.SubLimitCoverageName, false, out cov, out sublimit);
            doc.SetCoverageInfo(proj, cov, sublimit, ItemFlags.Item);
            
            // The search result is copied in before IsFromMIL is tested at the end, because that
            // test reads these IDs.
            itemInfo.CopyTo(doc.SearchResultItem);
            if (retiredInfo != null)
            {
                doc.MILRetiredInfo = retiredInfo;
            }

            // MatNCS holds the same price as the component's BaseUnitPrice. The assembly with
            // DirectYield 1 ties one unit of that component to the activity.
            var newAct = doc.ItemActivities.FindActivityCreateIfNeeded("+");
            newAct.MatNCS = Convert.ToDouble(itemInfo.Price + ((itemInfo.IncludeShippingInPrice) ? itemInfo.ShippingRate : 0));
            var assy = newAct.ItemAssemblies.CreateItem();
            assy.DirectYield = 1;
            assy.CmpID = newCmpID;
            newAct.ItemAssemblies.Items.Add(assy);

            // The table in CorrectAnnualDeprecForMIL is applied only when the project enables
            // DefectFlags.Defect46199.
            if (proj.UseFixedCodeForDefect(DefectFlags.Defect46199))
                doc.CorrectAnnualDeprecForMIL();

            // Default tags are added before the common tags. Brand and model tags are added only
            // for results with a positive item ID and group ID.
            doc.AddDefaultTags(proj.Prm.Tags.ToList());
            doc.SetCurrentUserAndStamps(proj);
            doc.AddCommonTags(container, generalDataProvider, onAddTag, proj.EmbeddedPL.NonEnglishBased);

            if (doc.IsFromMIL())
            {
                doc.AddBrandAndModelTags(itemInfo.Manufacturer, itemInfo.Model, onAddTag);
            }

            return ErrorStatus.Success;
        }

        /// <summary>
        /// Fills a generic misc item: user-defined category, misc selector, a resource description,
        /// a "+" activity, and contents coverage. The search-result IDs are set to -1, which
        /// IsFromMIL and ExistsInSummary both treat as no searched item, and retired info is
        /// cleared. For non-English-based price lists, the user-defined category gets PriceListID
        /// "0" when it has none.
        /// </summary>
        public static ErrorStatus GetFromMiscMIL(this ITransferItemDoc doc, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider, IProjectDoc proj, int grpID, Func<string, bool> isCatMIL)
        {
            var nonEnglishBase = proj.EmbeddedPL.NonEnglishBased;
            doc.GetMILCatData(container, generalDataProvider.GetTranslator().GetUserDefinedCategory(nonEnglishBase), MiscStrings.MILCategoryDesc);
            doc.Cat = generalDataProvider.GetTranslator().GetUserDefinedCategory(nonEnglishBase);
            doc.Sel = generalDataProvider.GetTranslator().GetMiscSelector(nonEnglishBase);
            doc.Desc = RS.IXRERIO_XFR_USER_DEF_MISC_ITEM;
            doc.Act = "+";
            doc.Unit = proj.GetDefaultUnit();
            doc.Calc = "1";
            doc.Qty = 1;
            doc.Taxable = true;
            doc.RawOPable = false;
            doc.Homeowner = generalDataProvider.IsAvailable(AvailableEnum.HomeownerItem);
            doc.CoverageBaseType = CovBaseType.Contents;
            doc.SearchResultItem.GroupID = -1;
            doc.SearchResultItem.VendorID = -1;
            doc.SearchResultItem.ItemID = -1;
            doc.MILRetiredInfo = null;
            doc.ItemActivities.FindActivityCreateIfNeeded("+");

            // A zero MaxDeprecPercent is raised to 100; any other value already set is kept.
            if (doc.MaxDeprecPercent.CompareDoubles(0) == 0)
                doc.MaxDeprecPercent = 100;
            if (proj != null)
            {
                doc.SetDefaultCoverage(container, generalDataProvider, proj, grpID, isCatMIL);
                int cov, sublimit;
                proj.ResolveUnknownCoverageIDs(doc.KnownCoverageID, doc.CoverageName, doc.CoverageBaseType, doc.KnownSubLimitCoverageID, doc.SubLimitCoverageName, false, out cov, out sublimit);
                doc.SetCoverageInfo(proj, cov, sublimit, ItemFlags.Item);
                doc.AddDefaultTags(proj.Prm.Tags.ToList());
            }

            doc.SetCurrentUserAndStamps(proj);
            if (nonEnglishBase)
            {
                var cat = container?.Categories?.Items?.FirstOrDefault(i => i.Code == doc.Cat);
                if (cat != null && String.IsNullOrEmpty(cat.PriceListID))
                    cat.PriceListID = "0";
            }
            return ErrorStatus.Success;
        }

        /// <summary>
        /// Builds a category for cat and desc with GetMILCatDoc and adds it to the container
        /// through AddIfNotExists.
        /// </summary>
        public static void GetMILCatData(this ITransferItemDoc doc, ITransferContainerDoc container, string cat, String desc)
        {
            var produceCat = GetMILCatDoc(cat,desc, container.Categories.CreateItem);
            container.Categories.AddIfNotExists(produceCat);
        }

        /// <summary>
        /// Sets LifeExpectancy from a fixed table keyed on the whole-number part of
        /// AnnualDeprecPercent. Values not in the table, or listed without an assignment, leave
        /// LifeExpectancy unchanged. Example: 12.8 truncates to 12 and gives 8; 3 or 30 change
        /// nothing.
        /// </summary>
        internal static void CorrectAnnualDeprecForMIL(this ITransferItemDoc doc)
        {
            var correctedLifeExp = 0;
            switch ((int)doc.AnnualDeprecPercent)
            {
                case 2:
                    correctedLifeExp = 50;
                    break;
                case 3:
                    break;
                case 4:
                    break;
                case 5:
                    correctedLifeExp = 20;
                    break;
                case 6:
                    break;
                case 7:
                    correctedLifeExp = 15;
                    break;
                case 8:
                    correctedLifeExp = 12;
                    break;
                case 9:
                    break;
                case 10:
                    correctedLifeExp = 10;
                    break;
                case 11:
                    break;
                case 12:
                case 13:
                    correctedLifeExp = 8;
                    break;
                case 14:
                case 15:
                    correctedLifeExp = 7;
                    break;
                case 16:
                    break;
                case 17:
                    break;
                case 18:
                    break;
                case 19:
                    break;
                case 20:
                    correctedLifeExp = 5;
                    break;
                case 25:
                    correctedLifeExp = 4;
                    break;
                case 33:
                    correctedLifeExp = 3;
                    break;
            }

            if (correctedLifeExp != 0)
                doc.LifeExpectancy = correctedLifeExp;
        }

        /// <summary>
        /// Fills the item from a price-list component, then runs the same post-processing as for
        /// price-list items, using the project's labor-efficiency type and tags. If the component
        /// fill fails, post-processing is skipped and the failure status is returned.
        /// </summary>
        public static async Task<ErrorStatus> GetFromComponent(this ITransferItemDoc doc, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider, IProjectDoc proj, IPriceListBaseAsync pl, int grpID, Jalterel.Core.Pricelist.IComponentDoc cmp, ItemFlags flags, bool isTAM, Action<Tag> onAddTag, IList<Tag> projDefaultsTags, Func<string, bool> isCatMIL)
        {
            var laborEffType = proj.Prm.LaborEfficienciesTypeValue;
            var sts = await doc.GetFromPriceListCmp(container,
                generalDataProvider,
                pl,
                cmp,
                flags,
                laborEffType,
                isTAM,
                proj.Prm.Tags.ToList(),
                generalDataProvider.GetTranslator());
            if (sts != ErrorStatus.Success)
                return sts;

            doc.GetFromPLAsUsedInEstimatePostProcess(container,
                generalDataProvider,
                proj,
                grpID,
                flags,
                onAddTag,
                projDefaultsTags,
                isCatMIL);
            return sts;
        }

        /// <summary>
        /// Makes a one-unit "+" item from a single component. The component code is split into
        /// category and selector. Category data comes from the price list or, failing that, from a
        /// generated MATERIAL, LABOR or EQUIPMENT category. Unit and taxability come from the
        /// component by division, and the activity is built last by GetActivityFromComponent.
        /// </summary>
        public static async Task<ErrorStatus> GetFromPriceListCmp(this ITransferItemDoc doc, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider, IPriceListBaseAsync pl, Jalterel.Core.Pricelist.IComponentDoc cmp, ItemFlags flags, LaborEfficienciesType laborEffType, bool isTAM, IList<Tag> defaultTags, ITranslator translator)
        {
            doc.Type = TransferItemType.Item;
            doc.FromComponent = true;

            string realCat = null;
            string guessCustomSel = null;
            cmp.Code.ExtractCodePieces(ref realCat, ref guessCustomSel);
            string div = cmp.Div;
            string defCat = div.GetDefCatForCmpItems();

            var defCatDoc = await pl.GetCategory(realCat);
            // The division's default category is used, with the whole component code as selector,
            // when there is no selector, when the price list lacks the category, or (outside TAM)
            // when the category differs from the default.
            if (string.IsNullOrEmpty(guessCustomSel) || defCatDoc == null || (!isTAM && realCat != defCat))
            {
                realCat = defCat;
                guessCustomSel = cmp.Code;
            }

            var status = await doc.GetPLCatData(container, pl, realCat, flags);
            if (status != ErrorStatus.Success)
            {
                // CreateGenCatForCmp only succeeds for the division's default category, so a
                // failed lookup of any other category returns the lookup status.
                if (!CreateGenCatForCmp(container, realCat, div, container.Categories.CreateItem))
                    return status;
            }

            doc.Cat = realCat;
            doc.Sel = guessCustomSel;
            doc.Desc = cmp.Desc;
            doc.Act = "+";
            doc.RefGrpID = 0;
            doc.Calc = "1";
            doc.Qty = 1;
            doc.Deprec = 0;
            doc.Age = 0;
            doc.DeprecType = DeprecType.Age;
            doc.DeprecCondition = DeprecCondition.Normal;
            doc.Recoverable = true;
            doc.PaidIfIncurred = false;
            doc.SalvageType = SalvageType.None;
            doc.SalvageAmount = 0;
            // GetOrCreateCatDoc gets a null price list, so it awaits no lookup and its task is
            // already complete when Result is read. The category's MiscCovType, when set, becomes
            // the coverage base type.
            var newCat = doc.GetOrCreateCatDoc(container, null, translator, await pl.IsNonEnglishBased()).Result;
            if (newCat.MiscCovType.HasValue)
                doc.CoverageBaseType = newCat.MiscCovType.Value;
            doc.RawOPable = true;
            // DontApplyBSC is set for every division except "L".
            doc.DontApplyBSC = div != "L";
            doc.XVACV = false;
            doc.ShowPrefix = true;
            doc.LifeExpectancy = 0;
            doc.MaxDeprecPercent = 100;
            // Component items get fixed sketch class and group numbers, empty sketch options and
            // definition notes, and the product's default definition graphic.
            doc.SketchClass = 9500;
            doc.SketchGroup = 9501;
            doc.SketchOptions = string.Empty;
            doc.DefinitionGraphic = MiscStrings.GetPLDefaultItemGraphic(generalDataProvider.GetBuildTypeProduct());
            doc.DefinitionNotes = string.Empty;

            // Unit and Taxable come from the division's component interface. A division other than
            // M, L or E leaves them unchanged. The cast back to IComponentDoc selects that
            // interface's Taxable member.
            switch (div)
            {
                case "M":
                {
                    var matCmp = (Jalterel.Core.Pricelist.IMaterialComponentDoc)cmp;
                    doc.Unit = matCmp.Unit;
                    doc.Taxable = ((Jalterel.Core.Pricelist.IComponentDoc)matCmp).Taxable;
                    break;
                }
                case "L":
                {
                    var labCmp = (Jalterel.Core.Pricelist.ILaborComponentDoc)cmp;
                    doc.Unit = labCmp.Unit;
                    doc.Taxable = ((Jalterel.Core.Pricelist.IComponentDoc)labCmp).Taxable;
                    break;
                }
                case "E":
                {
                    var equCmp = (Jalterel.Core.Pricelist.IEquipmentComponentDoc)cmp;
                    doc.Unit = equCmp.Unit;
                    doc.Taxable = ((Jalterel.Core.Pricelist.IComponentDoc)equCmp).Taxable;
                    break;
                }
            }

            await doc.ItemActivities.GetActivityFromComponent(container, pl, cmp, laborEffType, LaborMinBracketType.FromQty);

            return ErrorStatus.Success;
        }

        /// <summary>
        /// For a division's default category, creates a generic category: description MATERIAL,
        /// LABOR or EQUIPMENT, 100 percent distribution to that division, dwelling coverage, and
        /// OPable and taxable, both marked as defaults. Returns false, adding nothing, for any
        /// other category or division.
        /// </summary>
        private static bool CreateGenCatForCmp(ITransferContainerDoc container, string cat, string div, Func<ITransferCategoryDoc> createFunc)
        {
            string defCat = div.GetDefCatForCmpItems();
            switch (div)
            {
                case "M":
                {
                    if (cat == defCat)
                    {
                        var covCat = createFunc();
                        covCat.Code = cat;
                        covCat.Desc = "MATERIAL";
                        covCat.MatDist = 100;
                        covCat.MiscCovType = CovBaseType.Dwelling;
                        covCat.OPable = true;
                        covCat.OPableIsDefault = true;
                        covCat.Taxable = true;
                        covCat.TaxableIsDefault = true;
                        container.Categories.AddIfNotExists(covCat);
                        return true;
                    }
                    break;
                }
                case "L":
                {
                    if (cat == defCat)
                    {
                        var covCat = createFunc();
                        covCat.Code = cat;
                        covCat.Desc = "LABOR";
                        covCat.LabDist = 100;
                        covCat.MiscCovType = CovBaseType.Dwelling;
                        covCat.OPable = true;
                        covCat.OPableIsDefault = true;
                        covCat.Taxable = true;
                        covCat.TaxableIsDefault = true;
                        container.Categories.AddIfNotExists(covCat);
                        return true;
                    }
                    break;
                }
                case "E":
                {
                    if (cat == defCat)
                    {
                        var covCat = createFunc();
                        covCat.Code = cat;
                        covCat.Desc = "EQUIPMENT";
                        covCat.EquDist = 100;
                        covCat.MiscCovType = CovBaseType.Dwelling;
                        covCat.OPable = true;
                        covCat.OPableIsDefault = true;
                        covCat.Taxable = true;
                        covCat.TaxableIsDefault = true;
                        container.Categories.AddIfNotExists(covCat);
                        return true;
                    }
                    break;
                }
            }
            return false;
        }

        /// <summary>
        /// Overload with an empty item ID, so the price-list lookup goes by category and selector.
        /// </summary>
        public static Task<ErrorStatus> GetFromCustomItem(this ITransferItemDoc doc, ITransferContainerDoc container,
            IGeneralDataProvider generalDataProvider, IProjectDoc proj, IPriceListBaseAsync pl, int grpID, string cat,
            string sel, string act, int customItemID, Action<Tag> onAddTag, IList<Tag> projDefaultsTags,
            Func<string, bool> isCatMIL, Func<Dictionary<string, MappingItem>> corrosionMitigationMapping)
        {
            return doc.GetFromCustomItem(container, generalDataProvider, proj, pl, grpID, "", cat, sel, act,
                customItemID, onAddTag, projDefaultsTags, isCatMIL, corrosionMitigationMapping);
        }

        /// <summary>
        /// Fills the item from the price list with the full flag set. If the container then has a
        /// material component whose code is cat+sel, that component is updated from the project's
        /// custom item numbered customItemID. Without such a component, the price-list fill stands
        /// and Success is returned.
        /// </summary>
        public static async Task<ErrorStatus> GetFromCustomItem(this ITransferItemDoc doc, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider, IProjectDoc proj, IPriceListBaseAsync pl, int grpID, string itemId, string cat, string sel, string act, int customItemID, Action<Tag> onAddTag, IList<Tag> projDefaultsTags, Func<string, bool> isCatMIL, Func<Dictionary<string, MappingItem>> corrosionMitigationMapping)
        {
            var sts = await doc.GetFromPLAsUsedInEstimate(container,
                generalDataProvider,
                proj,
                pl,
                grpID,
                itemId,
                cat,
                sel,
                act,
                ItemFlags.Item |
                ItemFlags.CatData |
                ItemFlags.Calculation |
                ItemFlags.UnitPrice |
                ItemFlags.Attributes |
                ItemFlags.DivPrices |
                ItemFlags.LaborBurden |
                ItemFlags.Assemblies |
                ItemFlags.Components |
                ItemFlags.ComponentBSCInfo |
                ItemFlags.Definitions |
                ItemFlags.UpgradeInfo |
                ItemFlags.AttributeDefaults |
                ItemFlags.CorrosionMitigationRC,
                onAddTag,
                projDefaultsTags,
                isCatMIL,
                corrosionMitigationMapping);

            if (sts != ErrorStatus.Success)
                return sts;

            var matCmp = container.Components.MaterialComponents.GetByCode(cat + sel);
            if (matCmp != null)
            {
                int itemIDMinus1;
                try
                {
                    itemIDMinus1 = customItemID - 1;
                }
                catch
                {
                    return ErrorStatus.Failure;
                }

                // Custom item numbers start at 1; for example, customItemID 3 reads
                // CustomItems.Items[2].
                var customItemDoc = proj.CustomItems.Items[itemIDMinus1];
                return doc.UpdateFromCustomItem(container, proj, cat + sel, matCmp, customItemDoc, customItemID);
            }
            return ErrorStatus.Success;
        }

        /// <summary>
        /// Overload with an empty item ID, so GetFromPriceList looks the item up by cat and sel.
        /// </summary>
        public static async Task<ErrorStatus> GetFromPLAsUsedInEstimate(this ITransferItemDoc doc, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider,
            IProjectDoc proj, IPriceListBaseAsync pl, int grpID, string cat, string sel, string act, ItemFlags flags, Action<Tag> onAddTag,
            IList<Tag> projDefaultsTags, Func<string, bool> isCatMIL, Func<Dictionary<string, MappingItem>> corrosionMitigationMapping)
        {
            return await doc.GetFromPLAsUsedInEstimate(container,
                generalDataProvider,
                proj,
                pl,
                grpID,
                "",
                cat,
                sel,
                act,
                flags,
                onAddTag,
                projDefaultsTags,
                isCatMIL,
                corrosionMitigationMapping);
        }

        /// <summary>
        /// Fills from the price list, then post-processes for the project. CatData is always added
        /// to the fill flags, so the container gets full category data. Post-processing runs even
        /// when the price-list fill fails, so a missing item still gets the misc defaults, project
        /// defaults, tags and coverage before the failure status is returned. Corrosion-mitigation
        /// prices are looked up only after a successful fill.
        /// </summary>
        public static async Task<ErrorStatus> GetFromPLAsUsedInEstimate(this ITransferItemDoc doc, 
            ITransferContainerDoc container,
            IGeneralDataProvider generalDataProvider,
            IProjectDoc proj,
            IPriceListBaseAsync pl,
            int grpID,
            string itemId,
            string cat,
            string sel,
            string act,
            ItemFlags flags,
            Action<Tag> onAddTag,
            IList<Tag> projDefaultsTags,
            Func<string, bool> isCatMIL,
            Func<Dictionary<string, MappingItem>> corrosionMitigationMapping)
        {
            LaborEfficienciesType laborEffType = proj.Prm.LaborEfficienciesTypeValue;
            var sts = await doc.GetFromPriceList(
                container,
                pl,
                itemId,
                cat,
                sel,
                act,
                flags | ItemFlags.CatData,
                laborEffType,
                generalDataProvider.GetTranslator());

            doc.GetFromPLAsUsedInEstimatePostProcess(
                container,
                generalDataProvider,
                proj,
                grpID,
                flags,
                onAddTag,
                projDefaultsTags,
                isCatMIL);

            if (sts != ErrorStatus.Success)
                return sts;

            if ((flags & ItemFlags.CorrosionMitigationRC) > ItemFlags.None)
            {
                await doc.SetCorrosionMitigationRC(
                    container,
                    generalDataProvider,
                    proj,
                    pl,
                    flags,
                    cat,
                    sel,
                    onAddTag,
                    projDefaultsTags,
                    isCatMIL,
                    corrosionMitigationMapping);
            }
            return sts;
        }

        /// <summary>
        /// Applies a custom item's price and unit to the material component compCode, then reprices
        /// the item and recomputes labor burden. When the unit changes, only SF/SY and SF/SQ
        /// conversions in either direction are handled; the first matching material assembly in
        /// each activity has its yield scaled. Other unit pairs return Failure. The price is
        /// written before the unit check, so on Failure the component already has the new price but
        /// its old unit.
        /// </summary>
        public static ErrorStatus UpdateFromCustomItem(this ITransferItemDoc doc, ITransferContainerDoc container, IProjectDoc proj, string compCode, ITransferMaterialComponentDoc matCmpDoc, ICustomItemDoc custItemDoc, int customItemID)
        {
            if (custItemDoc == null)
                return ErrorStatus.Failure;

            doc.CustomItemID = customItemID;
            matCmpDoc.BaseUnitPrice = custItemDoc.Price;
            var oldUnit = matCmpDoc.Unit;
            var newUnit = custItemDoc.Unit;
            if (newUnit != oldUnit)
            {
                double factor;
                // Example: a component in SF with yield 2 changed to SY gets factor 9 and yield
                // 18. SQ to SF uses 0.01, and SY to SF uses the rounded 0.11111.
                if (oldUnit == "SF" && newUnit == "SY")
                    factor = 1 * 3 * 3;
                else if (oldUnit == "SY" && newUnit == "SF")
                    factor = 0.11111;
                else if (oldUnit == "SF" && newUnit == "SQ")
                    factor = 1 * 10 * 10;
                else if (oldUnit == "SQ" && newUnit == "SF")
                    factor = 1.0 / 10.0 / 10.0;
                else
                    return ErrorStatus.Failure;

                matCmpDoc.Unit = newUnit;
                foreach (var act in doc.ItemActivities.Items)
                {
                    foreach (var assembly in act.ItemAssemblies.Items)
                    {
                        var assyCmp = container.Components.GetByID(assembly.CmpID);
                        // The break stops at the first assembly in an activity that uses the
                        // component, so at most one assembly per activity is scaled.
                        if (assyCmp != null && assyCmp.Code == compCode && assyCmp is ITransferMaterialComponentDoc)
                        {
                            assembly.DirectYield *= factor;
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
        /// Overload with an empty item ID, so the lookup goes by category and selector.
        /// </summary>
        public static Task<ErrorStatus> GetFromPriceList(this ITransferItemDoc doc, ITransferContainerDoc container, IPriceListBaseAsync pl, string cat, string sel, string act, ItemFlags flags, LaborEfficienciesType laborEffType, ITranslator translator)
        {
            return doc.GetFromPriceList(
                container,
                pl,
                "",
                cat,
                sel,
                act,
                flags,
                laborEffType,
                translator);
        }

        /// <summary>
        /// Looks the item up by price-list item ID when one is given, else by category and
        /// selector, and fills from it. A missing item gets misc defaults from its category and
        /// returns ItemNotFound. A null price list returns Failure without touching the item.
        /// </summary>
        public static async Task<ErrorStatus> GetFromPriceList(this ITransferItemDoc doc, ITransferContainerDoc container, IPriceListBaseAsync pl, string itemId, string cat, string sel, string act, ItemFlags flags, LaborEfficienciesType laborEffType, ITranslator translator)
        {
            if (pl != null)
            {
                Jalterel.Core.Pricelist.IItemDoc item;
                // An empty itemId selects the category-and-selector lookup further down.
                if (itemId != "")
                {
                    item = await pl.GetItemByItemId(itemId);
                    if (item == null)
                    {
                        await doc.FillMiscDefaults(container, pl, cat, sel, flags, translator);
                        return ErrorStatus.ItemNotFound;
                    }
                    return await doc.GetFromPriceList(
                        container,
                        pl,
                        item,
                        act,
                        flags,
                        laborEffType);
                }
                item = await pl.GetItem(cat, sel);
                if (item == null)
                {
                    await doc.FillMiscDefaults(container, pl, cat, sel, flags, translator);
                    return ErrorStatus.ItemNotFound;
                }
                return await doc.GetFromPriceList(
                    container,
                    pl,
                    item,
                    act,
                    flags,
                    laborEffType);
            }
            return ErrorStatus.Failure;
        }

        /// <summary>
        /// Copies a price-list item or header into the transfer item, each group guarded by its
        /// ItemFlags bit. Item covers identity fields and the labor minimum; Item or CatData covers
        /// category data. Calculation, depreciation defaults, attributes (including BidItem),
        /// definitions and activities each have their own bit. RefGrpID 0, SearchFactor and
        /// PLItemTags are set whenever the category step succeeds. A header also fills its children
        /// recursively with the same flags unless LinFill_NoChildren is set.
        /// </summary>
        public static async Task<ErrorStatus> GetFromPriceList(this ITransferItemDoc doc, ITransferContainerDoc container, IPriceListBaseAsync pl, IItemDocBase item, string act, ItemFlags flags, LaborEfficienciesType laborEffType)
        {
            doc.Type = TransferItemType.Item;
            if (item is IHeaderDoc)
                doc.HeaderName = ((IHeaderDoc)item).Name;
            var plItemDoc = item as Jalterel.Core.Pricelist.IItemDoc;
            if (plItemDoc != null)
                doc.PriceListID = plItemDoc.ItemId;

            // Category data is loaded before any field is copied. When CatData is requested, a
            // missing category ends the fill with CatNotFound.
            var includeCatData = (flags & (ItemFlags.Item | ItemFlags.CatData)) > ItemFlags.None;
            if (includeCatData)
            {
                var sts = await doc.GetPLCatData(container, pl, item.Category, flags);
                if (sts != ErrorStatus.Success)
                    return sts;
            }

            if ((flags & ItemFlags.Item) > ItemFlags.None)
            {
                doc.Source = SourceEnum.GeneralQuoteItems;
                doc.ItemAddedSource = SourceEnum.GeneralQuoteItems;
                doc.Cat = item.Category;
                doc.Sel = item is Jalterel.Core.Pricelist.IItemDoc ? ((Jalterel.Core.Pricelist.IItemDoc)item).Selector : "";
                doc.Desc = item.Description;
                doc.Unit = item.Unit;
                // A null act takes the item's DefaultActivity; any other value, including "&", is
                // kept as given.
                if (act == null)
                    doc.Act = item.DefaultActivity;
                else
                    doc.Act = act;

                var laborMinGroup = await pl.GetLaborMinGroupByID(item.LaborMinGroup);
                if (laborMinGroup != null)
                {
                    // The minimum is added to the container unless an equal one exists. Its
                    // category is loaded too when it differs from the item's.
                    doc.SetMinimum(container, TransferMinimumDocExtensions.GetFromPricelist(container, laborMinGroup));
                    if (includeCatData && doc.GetMinimum(container).Category != doc.Cat)
                    {
                        await doc.GetPLCatData(container, pl, doc.GetMinimum(container).Category, flags);
                    }
                }
            }
            doc.RefGrpID = 0;

            if ((flags & ItemFlags.Calculation) > ItemFlags.None)
            {
                // Calc becomes "1" when the item has no calculation or is priced in the price
                // list's default unit. Qty starts at 0 in either case.
                if (item.Calculation.Length == 0 || item.Unit == await pl.GetDefaultUnit())
                {
                    doc.Calc = "1";
                }
                else
                {
                    doc.Calc = item.Calculation;
                }
                doc.Qty = 0;
            }

            if ((flags & ItemFlags.Depreciation) > ItemFlags.None)
            {
                doc.Deprec = 0;
                doc.Age = 0;
                doc.DeprecType = DeprecType.Age;
                doc.DeprecCondition = DeprecCondition.Normal;
                doc.Recoverable = true;
                doc.PaidIfIncurred = false;
                doc.SalvageType = SalvageType.None;
                doc.SalvageAmount = 0;
            }

            doc.SearchFactor = item.SearchFactor;
            doc.PLItemTags = item.Tags;

            if ((flags & ItemFlags.Attributes) > ItemFlags.None)
            {
                doc.CoverageBaseType = item.Coverage;
                doc.Taxable = item.Taxable;
                doc.RawOPable = item.OPable;
                doc.DontApplyBSC = item.DontApplyBSC;
                doc.Green = item.IsGreen(doc.Act);
                doc.XVACV = item is Jalterel.Core.Pricelist.IItemDoc ? ((Jalterel.Core.Pricelist.IItemDoc)item).XVACV : false;
                doc.ShowPrefix = item is Jalterel.Core.Pricelist.IItemDoc ? ((Jalterel.Core.Pricelist.IItemDoc)item).ShowPrefix : false;
                doc.LifeExpectancy = item.LifeExpectancy;
                // A zero MaxDeprecPercent from the price list becomes 100.
                doc.MaxDeprecPercent = item.MaxDeprecPercent.CompareDoubles(0) == 0 ? 100 : item.MaxDeprecPercent;
                doc.SketchClass = item.SketchClass;
                doc.SketchGroup = item.SketchGroup;
                doc.SketchOptions = item.SketchProperties;

                // Headers are never bid items. For items, IsBidItem checks for a zero total on the
                // chosen activity, or on every activity when act is empty.
                if (item is IHeaderDoc)
                    doc.BidItem = false;
                else
                    doc.BidItem = await IsBidItem(pl, item, act);
            }

            if ((flags & ItemFlags.Definitions) > ItemFlags.None)
            {
                doc.CustomGraphic = item.CustomDefinitionGraphic;
                doc.DefinitionGraphic = item.DefinitionGraphic;
                doc.DefinitionNotes = item.DefinitionNotes;
            }

            if ((flags & (ItemFlags.UnitPrice | ItemFlags.DivPrices | ItemFlags.Assemblies | ItemFlags.Components | ItemFlags.Definitions)) > ItemFlags.None)
            {
                var sts = await doc.ItemActivities.GetFromPL(container, pl, item, act, flags, laborEffType);
                if (sts != ErrorStatus.Success)
                    return sts;
            }

            // Children are filled twice, into Items and into ChildItems, each time as new
            // documents for the same price-list entries in the same order. AddConnectedData later
            // pairs ChildItems by position.
            if (item is IHeaderDoc && (flags & ItemFlags.LinFill_NoChildren) == ItemFlags.None)
            {
                var headerDoc = (IHeaderDoc)item;
                var plItems = headerDoc.Items;
                doc.Items.Items.Clear();
                foreach (var plItem in plItems.Items)
                {
                    var itemDoc = doc.Items.CreateItem();
                    doc.Items.Items.Add(itemDoc);
                    await itemDoc.GetFromPriceList(container, pl, plItem, act, flags, laborEffType);
                }
                foreach (var plItem in plItems.Items)
                {
                    var itemDoc = doc.ChildItems.CreateItem();
                    doc.ChildItems.Items.Add(itemDoc);
                    await itemDoc.GetFromPriceList(container, pl, plItem, act, flags, laborEffType);
                }
            }

            return ErrorStatus.Success;
        }

        /// <summary>
        /// Returns the container minimum whose ID equals MinimumID, or null when none matches.
        /// </summary>
        public static ITransferMinimumDoc GetMinimum(this ITransferItemDoc doc, ITransferContainerDoc container)
        {
            return container.Minimums.Items.FirstOrDefault(m => m.ID == doc.MinimumID);
        }

        /// <summary>
        /// Stores the container ID under which value is held, reusing an existing minimum that
        /// matches apart from its ID. A null value stores -1.
        /// </summary>
        public static void SetMinimum(this ITransferItemDoc doc, ITransferContainerDoc container, ITransferMinimumDoc value)
        {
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
        /// Adds category catCode to the container. With CatData requested, it copies the full
        /// price-list category and returns CatNotFound if the price list has none. Without CatData,
        /// it adds a category holding just the code and, if the price list has it, the description,
        /// and returns Success.
        /// </summary>
        public static async Task<ErrorStatus> GetPLCatData(this ITransferItemDoc doc, ITransferContainerDoc container, IPriceListBaseAsync pl, string catCode, ItemFlags flags)
        {
            if ((flags & ItemFlags.CatData) > ItemFlags.None)
            {
                var plCat = await pl.GetCategory(catCode);
                if (plCat == null)
                    return ErrorStatus.CatNotFound;

                var newCat = container.Categories.CreateItem();
                newCat.FillFromPLCat(plCat);
                container.Categories.AddIfNotExists(newCat);
            }
            else
            {
                var newCat = container.Categories.CreateItem();
                newCat.Code = catCode;
                if (pl != null)
                {
                    var plCat = await pl.GetCategory(catCode);
                    if (plCat != null)
                        newCat.Desc = plCat.Desc;
                }
                container.Categories.AddIfNotExists(newCat);
            }
            return ErrorStatus.Success;
        }

        /// <summary>
        /// Returns the container's category for doc.Cat, creating it through CreateCatDoc when it
        /// is absent or IsInvalid reports it invalid. When creation is needed and pl is null, the
        /// result is the user-defined category data from GetMILCatDoc or a category holding only
        /// its code.
        /// </summary>
        public static async Task<ITransferCategoryDoc> GetOrCreateCatDoc(this ITransferItemDoc doc, ITransferContainerDoc cont, IPriceListBaseAsync pl, ITranslator translator, bool isNonEnglishBased)
        {
            var cat = doc.Cat;
            var newCat = cont.Categories.GetByCode(cat);
            if (newCat == null || newCat.IsInvalid())
            {
                newCat = await CreateCatDoc(pl, cat, cont.Categories.CreateItem, translator, isNonEnglishBased);
                cont.Categories.AddIfNotExists(newCat);
            }

            return newCat;
        }

        /// <summary>
        /// Builds a category without adding it. It comes from the price list when pl is set and
        /// knows the code; otherwise it is user-defined category data for the user-defined code, or
        /// a category holding only the code.
        /// </summary>
        public static async Task<ITransferCategoryDoc> CreateCatDoc(IPriceListBaseAsync pl, string catCode, Func<ITransferCategoryDoc> createFunc, ITranslator translator, bool isNonEnglishBased)
        {
            if (pl != null)
            {
                var plCat = await pl.GetCategory(catCode);
                if (plCat != null)
                {
                    var retCat = createFunc();
                    retCat.FillFromPLCat(plCat);
                    return retCat;
                }
            }

            if (catCode == translator.GetUserDefinedCategory(isNonEnglishBased))
                return GetMILCatDoc(catCode, MiscStrings.MILCategoryDesc, createFunc);
            else
            {
                var retCat = createFunc();
                retCat.Code = catCode;
                return retCat;
            }
        }

        /// <summary>
        /// Builds, without adding it, a category with the given code and an uppercased description.
        /// It has 100 percent material distribution, is not OPable, is taxable and contents, and is
        /// marked FromMIL. SetDefaultCoverage treats FromMIL or contents categories as contents
        /// coverage.
        /// </summary>
        public static ITransferCategoryDoc GetMILCatDoc(string cat, String desc, Func<ITransferCategoryDoc> createFunc)
        {
            var produceCat = createFunc();
            produceCat.Code = cat;
            produceCat.Desc = desc.ToUpper();
            produceCat.MatDist = 100;
            produceCat.OPable = false;
            produceCat.FromMIL = true;
            produceCat.Taxable = true;
            produceCat.IsContents = true;
            return produceCat;
        }

        /// <summary>
        /// Updates the discontinued tag from MILRetiredInfo. Adds a Date tag stamped with local
        /// time when none exists, and copies each default tag whose name is neither present nor in
        /// Tag.PricingTags. Each added tag sets TagsEdited, and the collection is written back to
        /// doc.Tags at the end.
        /// </summary>
        public static void AddDefaultTags(this ITransferItemDoc doc, IList<Tag> defTags)
        {
            // The discontinued tag is kept only when the retired info is a RetiredItem drill-down;
            // otherwise it is removed.
            doc.AddOrRemoveDiscontinuedTag(doc.MILRetiredInfo != null && doc.MILRetiredInfo.DrillDownType == DrillDownEnum.RetiredItem);

            var tags = doc.Tags;

            // The check is by name, so an existing Date tag keeps its value.
            if (!doc.Tags.ContainsTag("Date"))
            {
                var item = new Tag { Name = "Date", Type = TagTypeEnum.Date };
                item.SetValue(DateTime.Now);
                tags.Add(item);
                doc.TagsEdited = true;
            }
            if (defTags != null)
            {
                foreach (var defTag in defTags)
                {
                    if (!doc.Tags.ContainsTag(defTag.Name) && !tags.ContainsTag(defTag.Name) && !Tag.PricingTags.Contains(defTag.Name))
                    {
                        var tag = new Tag(defTag);
                        tags.Add(tag);
                        doc.TagsEdited = true;
                    }
                }
            }
            doc.Tags = tags;
        }

        /// <summary>
        /// When addTag is true, adds a "Discontinued Item" string tag if there is none; otherwise
        /// removes the tag. TagsEdited is set on every removal call, even when there was no tag to
        /// remove, but not on an add that finds the tag already there.
        /// </summary>
        public static void AddOrRemoveDiscontinuedTag(this ITransferItemDoc doc, bool addTag)
        {
            var tags = doc.Tags;
            if (addTag)
            {
                if (!tags.ContainsTag("Discontinued Item"))
                {
                    var tag = new Tag { Name = "Discontinued Item", Type = TagTypeEnum.String };
                    tag.SetValue(@"Replaced with Discontinued Item");
                    tags.Add(tag);
                    doc.TagsEdited = true;
                }
            }
            else
            {
                tags.RemoveTag("Discontinued Item");
                doc.TagsEdited = true;
            }

            doc.Tags = tags;
        }

        /// <summary>
        /// For each non-homeowner labor component used by the item's assemblies, optionally applies
        /// the project's labor price adjustment to the markup, then sets labor efficiency and BSC.
        /// The first source that applies wins: a contractor labor component with the same code in
        /// the embedded price list, then an Overhead project setting, then DefaultBSCChoice under
        /// the BSC labor cost model, otherwise the project's efficiency type. The markup changes
        /// only when adjustIfNecessary is set, the cache is not empty, and it holds an entry for
        /// the code.
        /// </summary>
        public static void SetLaborEfficiencyToProjectSetting(this ITransferItemDoc doc, ITransferContainerDoc container, IProjectDoc proj, bool adjustIfNecessary)
        {
            var cache = doc.GetPriceAdjustmentsCache(proj.PriceAdjustments);
            bool adjust = adjustIfNecessary && cache.Count > 0;

            foreach (var itemAct in doc.ItemActivities.Items)
            {
                foreach (var assembly in itemAct.ItemAssemblies.Items)
                {
                    var cmpDoc = container.Components.GetByID(assembly.CmpID) as ITransferLaborComponentDoc;
                    if (cmpDoc != null && !cmpDoc.IsHomeowner)
                    {
                        if (adjust)
                        {
                            var cachedItem = cache.Get(PriceAdjustmentType.LaborComponent, cmpDoc.Code);
                            if (cachedItem != null)
                            {
                                cmpDoc.Markup = PriceAdjustmentData.CalculateLabMarkupAfterPercent(
                                    cmpDoc.BaseUnitPrice,
                                    cmpDoc.Markup,
	                                cmpDoc.ComputeLabBur(),
                                    cachedItem.UserPercent);
                            }
                        }

                        Jalterel.Core.Project.ProjDoc.IComponentDoc laborEffDoc;
                        // A matching contractor labor component supplies both the efficiency and
                        // BSCApplies.
                        if (proj.EmbeddedPL.Components.ContractorLabComponents.GetFirstFromCode(cmpDoc.Code, out laborEffDoc))
                        {
                            cmpDoc.LaborEfficiency = laborEffDoc.LaborEfficiency;
                            cmpDoc.BSCApplies = laborEffDoc.BscApplies;
                        }
                        else if (proj.Prm.LaborEfficienciesTypeValue == LaborEfficienciesType.Overhead)
                        {
                            cmpDoc.LaborEfficiency = LaborEfficienciesType.Overhead;
                        }
                        else
                        {
                            if (proj.Prm.LaborCostModel == LCMChoice.BSC)
                            {
                                switch (proj.Prm.DefaultBSCChoice)
                                {
                                    // DoNotApply only clears BSCApplies and keeps the current
                                    // efficiency. Yes pairs BSC with NoApply, and FactorIn pairs
                                    // it with NoEffect.
                                    case BSCComponentChoice.DoNotApply:
                                        cmpDoc.BSCApplies = false;
                                        break;
                                    case BSCComponentChoice.Yes:
                                        cmpDoc.BSCApplies = true;
                                        cmpDoc.LaborEfficiency = LaborEfficienciesType.NoApply;
                                        break;
                                    case BSCComponentChoice.FactorIn:
                                        cmpDoc.BSCApplies = true;
                                        cmpDoc.LaborEfficiency = LaborEfficienciesType.NoEffect;
                                        break;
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
        /// When the item's group yields a default coverage, sets the known coverage IDs from it and
        /// stops. Otherwise, some items are forced to contents: those in the user-defined category,
        /// those in a contents, FromMIL or contents-coverage category, and those with the misc
        /// selector in a category that isCatMIL accepts. For them, known IDs that do not point to a
        /// contents coverage are cleared to 0, and CoverageBaseType becomes Contents. Other items
        /// are left as they are.
        /// </summary>
        public static void SetDefaultCoverage(this ITransferItemDoc doc, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider, IProjectDoc proj, int grpID, Func<string, bool> isCatMIL)
        {
            IGroupingDoc grpDoc;
            int defCovID;
            int defSubID;
            if (grpID > 0 && proj.Get(grpID, out grpDoc) && GetDefaultCoverageFromGroup(generalDataProvider, proj, grpDoc, out defCovID, out defSubID))
            {
                doc.KnownCoverageID = defCovID;
                doc.KnownSubLimitCoverageID = defSubID;
                return;
            }

            // No price list is passed, so no lookup is awaited and Result is read straight away.
            var catDoc = doc.GetOrCreateCatDoc(container, null, generalDataProvider.GetTranslator(), proj.EmbeddedPL.NonEnglishBased).Result;
            if (doc.Cat == generalDataProvider.GetTranslator().GetUserDefinedCategory(proj.EmbeddedPL.NonEnglishBased) ||
                (catDoc != null && (catDoc.IsContents || catDoc.FromMIL || catDoc.MiscCovType == CovBaseType.Contents)) ||
                (doc.Sel == generalDataProvider.GetTranslator().GetMiscSelector(proj.EmbeddedPL.NonEnglishBased) && isCatMIL(doc.Cat)))
            {
                if (proj.Adm.CoverageLossInfo.Coverages.GetCoverageTypeFromID(doc.KnownCoverageID) != CovBaseType.Contents)
                {
                    doc.KnownCoverageID = 0;
                    doc.KnownSubLimitCoverageID = 0;
                }
                doc.CoverageBaseType = CovBaseType.Contents;
            }
        }

        /// <summary>
        /// A positive CoverageID on the group gives the group's own coverage and subcoverage. A
        /// CoverageID of -2 takes the project's last used coverage if it exists, with the last used
        /// sublimit only if that coverage has it, else 0. Any other value returns false with both
        /// IDs 0. Example: last used coverage 4 whose sublimit 9 is missing gives 4 and 0.
        /// </summary>
        public static bool GetDefaultCoverageFromGroup(IGeneralDataProvider generalDataProvider, IProjectDoc projDoc, IGroupingDoc grpDoc, out int coverageID, out int subCoverageID)
        {
            if (grpDoc.CoverageID > 0)
            {
                coverageID = grpDoc.CoverageID;
                subCoverageID = grpDoc.SubcoverageID;
                return true;
            }

            var covDoc = projDoc.Adm.CoverageLossInfo.Coverages;
            ICoverageDoc coverageDoc;
            if (grpDoc.CoverageID == -2 && projDoc.Get(covDoc.LastUsedCov, out coverageDoc))
            {
                coverageID = covDoc.LastUsedCov;
                var sublimitDoc = coverageDoc.SubLimits.GetByID(covDoc.LastUsedSub);
                subCoverageID = sublimitDoc == null ? 0 : covDoc.LastUsedSub;
                return true;
            }

            coverageID = 0;
            subCoverageID = 0;
            return false;
        }

        /// <summary>
        /// Sets one key in SketchOptions, which holds semicolon-separated key:value pairs. Empty
        /// options become just key:value. Otherwise the parsed pairs plus the new or replaced key
        /// are written back without a trailing semicolon, which drops any entry
        /// GetSketchOptionsList skips. Example: "A:1;B:2" with B set to 5 yields the pairs A:1 and
        /// B:5.
        /// </summary>
        public static void SetSketchOption(this ITransferItemDoc doc, string optKey, string optValue)
        {
            var opts = doc.GetSketchOptionsList();
            if (opts == null)
            {
                doc.SketchOptions = $"{optKey}:{optValue}";
                return;
            }

            var OptionsString = "";
            opts[optKey] = optValue;
            foreach (var opt in opts)
            {
                OptionsString += $"{opt.Key}:{opt.Value};";
            }
            if (OptionsString.EndsWith(";"))
                OptionsString = OptionsString.Remove(OptionsString.Length - 1);

            doc.SketchOptions = OptionsString;
        }

        /// <summary>
        /// Builds a new PriceAdjustmentsData from the price-adjustments document on every call.
        /// SetLaborEfficiencyToProjectSetting looks labor components up in it by code.
        /// </summary>
        public static PriceAdjustmentsData GetPriceAdjustmentsCache(this ITransferItemDoc source, IPriceAdjustmentsDoc doc)
        {
            return new PriceAdjustmentsData(doc);
        }

        /// <summary>
        /// Adapts a freshly filled item to the project. It sets labor efficiency, homeowner state,
        /// recoverable and depreciation defaults, max depreciation, tax job type, tags, stamps and
        /// the default unit, then reprices and recomputes burden when requested. It also applies
        /// default coverage, roof-waste and bundle sketch options, resolved coverage IDs, the labor
        /// minimum and life expectancy. Later steps read earlier results: the minimum takes the
        /// resolved coverage, and soft costs are apportioned last over the repriced activities.
        /// </summary>
        public static void GetFromPLAsUsedInEstimatePostProcess(this ITransferItemDoc doc, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider, IProjectDoc proj, int grpID, ItemFlags flags, Action<Tag> onAddTag, IList<Tag> projDefaultsTags, Func<string, bool> catIsMIL)
        {
            // Passing true allows the price-adjustment markup change before efficiencies are set.
            doc.SetLaborEfficiencyToProjectSetting(container, proj, true);

            var projPrm = proj.Prm;

            var catDoc = doc.GetOrCreateCatDoc(container, null, generalDataProvider.GetTranslator(), proj.EmbeddedPL.NonEnglishBased).Result;
            // Outside the EldaVio build type, items with no category, and non-component items
            // whose category is 100 percent material, are requested as homeowner, subject to
            // HomeownerItem availability. All others follow the project's DefaultRepairedBy.
            if ((!generalDataProvider.IsEldaVioBuildType()) && (catDoc == null || ((!doc.FromComponent) && catDoc.MatDist == 100)))
                doc.SetRepairedByHomeowner(container, generalDataProvider, true);
            else
                doc.SetRepairedByHomeowner(container, generalDataProvider, projPrm.DefaultRepairedBy == RepairedBy.Homeowner);

            doc.Recoverable = projPrm.DefaultRecoverable;
            doc.DeprecType = projPrm.DefaultDepreciateByValue;
            doc.DeprecCondition = DeprecCondition.Normal;

            doc.TouchupMaxDeprecPercent(generalDataProvider.GetTranslator(), proj.EmbeddedPL.NonEnglishBased, proj);

            doc.TaxJobType = projPrm.DefaultJobTaxType;

            // A project with no tags that were never edited gets projDefaultsTags as its tag list,
            // so this step also changes the project parameters.
            if (projPrm.Tags.Count == 0 && !projPrm.TagsEdited && generalDataProvider != null)
                projPrm.Tags = new ReadOnlyList<Tag>(projDefaultsTags);

            doc.AddDefaultTags(projPrm.Tags.ToList());
            doc.AddCommonTags(container, generalDataProvider, onAddTag, proj.EmbeddedPL.NonEnglishBased);

            doc.SetCurrentUserAndStamps(proj);

            // An empty unit falls back to the project's default unit.
            if (doc.Unit.Length == 0)
                doc.Unit = proj.GetDefaultUnit();

            if ((flags & (ItemFlags.Assemblies | ItemFlags.Components)) > 0)
                doc.RepriceFromComponents(container, proj.Info.GetUnitPriceDecPlaces());

            if ((flags & ItemFlags.LaborBurden) > 0)
                doc.RecomputeLabBurForProjItem(container, proj);

            if (!generalDataProvider.IsEldaVioBuildType())
                doc.SetDefaultCoverage(container, generalDataProvider, proj, grpID, catIsMIL);

            Dictionary<string, string> sketchOpsDict = doc.GetSketchOptionsList();
            if (sketchOpsDict != null)
            {
                // Auto-apply roof waste options.
                string roofClass, roofAddon = "";
                // Short-circuit evaluation matters here: RoofAddon is read only when RoofClass is
                // missing or not valid, so roofAddon stays empty whenever RoofClass qualifies.
                // Example: a valid RoofClass gives Waste "999"; no RoofClass but a valid RoofAddon
                // gives Waste "0".
                if ((sketchOpsDict.TryGetValue("RoofClass", out roofClass) && ItemDef2Constants.IsValidRoofWaste(roofClass)) ||
                    (sketchOpsDict.TryGetValue("RoofAddon", out roofAddon) && ItemDef2Constants.IsValidRoofWaste(roofAddon)))
                {
                    var skDoc = proj.SketchDocument;
                    if (skDoc != null)
                    {
                        // The group's sketch preferences are used, falling back to the current
                        // preferences when the group has none.
                        var skDocPrefs = skDoc.GetDocPrefs(grpID);
                        if (skDocPrefs == null)
                            skDocPrefs = skDoc.GetCurDocPrefs();
                        if (skDocPrefs != null && skDocPrefs.AutoCalcRoofWaste)
                        {
                            doc.SetSketchOption("Waste", !string.IsNullOrEmpty(roofAddon) ? "0" : "999"); // Note: Assumes IsValidRoofWaste() for both roof classes truly verifies the specific entry is not null/empty.
                            doc.SetSketchOption("RidgeHipCap", skDocPrefs.AutoCalcRoofWasteRidgeHipCap ? "1" : "0");
                            doc.SetSketchOption("EaveStarter", skDocPrefs.AutoCalcRoofWasteStarter ? "1" : "0");
                            doc.SetSketchOption("RakeStarter", skDocPrefs.AutoCalcRoofWasteRakeStarter ? "1" : "0");
                            doc.SetSketchOption("Valleys", skDocPrefs.AutoCalcRoofWasteValleys.ToString());
                        }
                    }
                }

                string bundles;
                // When the provider does not offer ApplyDefaultBundles, an existing Bundles option
                // is overwritten with "6". Items without a Bundles option are left alone.
                if (
                    generalDataProvider != null &&
                    !generalDataProvider.IsAvailable(AvailableEnum.ApplyDefaultBundles) &&
                    sketchOpsDict.TryGetValue("Bundles", out bundles))
                {
                    doc.SetSketchOption("Bundles", "6");
                }
            }

            int cov, sublimit;
            // Coverage IDs are resolved from whatever SetDefaultCoverage and the fill left. The
            // same values go to the minimum below, so item and minimum carry the same coverage.
            proj.ResolveUnknownCoverageIDs(doc.KnownCoverageID, doc.CoverageName, doc.CoverageBaseType, doc.KnownSubLimitCoverageID, doc.SubLimitCoverageName, false, out cov, out sublimit);
            doc.SetCoverageInfo(proj, cov, sublimit, flags);

            var minimum = doc.GetMinimum(container);
            if (minimum != null)
                minimum.SetAsUsedInEstimateInfo(proj, cov, sublimit, (flags & ItemFlags.OmitFromContainer) > 0);

            // The life-expectancy correction runs only when DefectFlags.Defect46199 is enabled.
            // AdditionalZeroDecimalTest records whether Defect47366 is also enabled, and the same
            // value is passed to the correction.
            if (proj.UseFixedCodeForDefect(DefectFlags.Defect46199))
            {
                doc.AdditionalZeroDecimalTest = proj.UseFixedCodeForDefect(DefectFlags.Defect47366);
                doc.CorrectAnnualDeprec(proj.UseFixedCodeForDefect(DefectFlags.Defect47366));
            }

            // Burden is included when LaborBurden was requested. With false as the force argument,
            // the project's ApportionSoftCosts setting decides.
            doc.ApportionSoftCosts(container, proj, (flags & ItemFlags.LaborBurden) > 0, false, generalDataProvider.GetTranslator());
        }

        /// <summary>
        /// Uses the item's own AnnualDeprecPercent as the input.
        /// </summary>
        internal static double CorrectAnnualDeprec(this ITransferItemDoc doc, bool additionalZeroDecimalTest)
        {
            return doc.CorrectAnnualDeprec(additionalZeroDecimalTest, doc.AnnualDeprecPercent);
        }

        /// <summary>
        /// Sets LifeExpectancy to the value from GetCorrectedLifeExpectancy unless it is zero, and
        /// returns it either way, so a caller sees 0 as no correction.
        /// </summary>
        public static double CorrectAnnualDeprec(this ITransferItemDoc doc, bool additionalZeroDecimalTest, double annualDeprecTimes)
        {
            var corLifeExp = annualDeprecTimes.GetCorrectedLifeExpectancy(additionalZeroDecimalTest);
            if (corLifeExp.CompareDoubles(0) != 0)
                doc.LifeExpectancy = corLifeExp;
            return corLifeExp;
        }

        /// <summary>
        /// Marks the item as modified now by the project's last-modifying user. DateTimeStamp and
        /// RecievedStamp share one UTC value, the last-price user and XID copy the modifier, and
        /// Owner becomes the project's user.
        /// </summary>
        public static void SetCurrentUserAndStamps(this ITransferItemDoc doc, IProjectDoc proj)
        {
            doc.User = proj.Info.LastModifiedUser;
            doc.XID = proj.Info.LastModifiedXID;
            doc.DateTimeStamp = DateTime.UtcNow;
            doc.LastPriceModifiedUser = doc.User;
            doc.LastPriceModifiedXID = doc.XID;
            doc.RecievedStamp = doc.DateTimeStamp;
            doc.Owner = proj.Info.User;
        }

        /// <summary>
        /// Adds a Date tag, then vendor and source tags built from the item's own Vendor and
        /// Source.
        /// </summary>
        public static void AddCommonTags(this ITransferItemDoc doc, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider, Action<Tag> onAddTag, bool nonEnglishBase)
        {
            doc.AddDateTag();
            doc.AddVendorAndSourceTags(container, generalDataProvider, onAddTag, nonEnglishBase);
        }

        public static void AddVendorAndSourceTags(this ITransferItemDoc doc, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider, Action<Tag> onAddTag, bool nonEnglishBase)
        {
            doc.AddVendorAndSourceTags(container, generalDataProvider, doc.Vendor, doc.Source, onAddTag, nonEnglishBase);
        }

        /// <summary>
        /// Adds Source Name and Vendor Name tags only for contents items. A source with no display
        /// string adds no source tag. For the one source member tested below, an empty vendor is
        /// replaced by the source string, so that source still gets a vendor tag.
        /// </summary>
        public static void AddVendorAndSourceTags(this ITransferItemDoc doc, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider, string vendor, SourceEnum source, Action<Tag> onAddTag, bool nonEnglishBase)
        {
            if (!doc.IsContentsItem(container, generalDataProvider, generalDataProvider.GetTranslator(), nonEnglishBase))
                return;

            string sourceString = SourceEnumToString(source);
            doc.AddSourceTag(sourceString,onAddTag);

            if (vendor.Length == 0 && source == SourceEnum.Amazon)
                vendor = sourceString;
            doc.AddVendorTag(vendor, onAddTag);
        }

        public static void AddSourceTag(this ITransferItemDoc doc, string sourceString, Action<Tag> onAddTag)
        {
            if (String.IsNullOrEmpty(sourceString))
                return;
            doc.AddTagInternal("Source Name", sourceString, onAddTag);
        }

        /// <summary>
        /// Adds a Vendor Name tag. An empty vendor removes any existing Vendor Name tag instead.
        /// The price-range resource text and " - last known price" add nothing and keep whatever
        /// tag is there.
        /// </summary>
        public static void AddVendorTag(this ITransferItemDoc doc, string vendor, Action<Tag> onAddTag)
        {
            if (String.IsNullOrEmpty(vendor) ||
                vendor == RS.PRICE_RANGE ||
                vendor == " - last known price")
            {
                if (String.IsNullOrEmpty(vendor))
                    doc.Tags.RemoveTag("Vendor Name");
                return;
            }
            doc.AddTagInternal("Vendor Name", vendor, onAddTag);
        }

        public static void AddBrandAndModelTags(this ITransferItemDoc doc, string brand, string model, Action<Tag> onAddTag)
        {
            doc.AddTag("Brand", brand, onAddTag);
            doc.AddTag("Model", model, onAddTag);
        }

        /// <summary>
        /// Adds a tag only when both name and value are non-empty. An empty value with a name
        /// removes that tag, and an empty name does nothing. Example: AddTag("Model", "") removes a
        /// Model tag.
        /// </summary>
        public static void AddTag(this ITransferItemDoc doc, string tagName, string tagValue, Action<Tag> onAddTag)
        {
            if (string.IsNullOrEmpty(tagValue) || String.IsNullOrEmpty(tagName))
            {
                if (!String.IsNullOrEmpty(tagName) && doc.Tags.ContainsTag(tagName) && String.IsNullOrEmpty(tagValue))
                    doc.Tags.RemoveTag(tagName);
                return;
            }
            doc.AddTagInternal(tagName, tagValue, onAddTag);
        }

        /// <summary>
        /// Hands the new tag to onAddTag before adding it to the item, so the callback sees it
        /// first. Then adds it and sets TagsEdited.
        /// </summary>
        public static void AddTagInternal(this ITransferItemDoc doc, string name, string value, Action<Tag> onAddTag)
        {
            var tag = new Tag { Name = name };

            tag.SetValue(value);

            if (onAddTag != null)
                onAddTag(tag);
            doc.Tags.Add(tag);
            doc.TagsEdited = true;
        }

        /// <summary>
        /// Maps a source to its display resource string. VendorItems and OnlineXactContents share
        /// one string, and any unlisted member, such as None, returns null, which AddSourceTag
        /// ignores.
        /// </summary>
        public static string SourceEnumToString(SourceEnum source)
        {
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

                case SourceEnum.ExternalItemSource:
                    sourceString = RS.EXTERNAL_ITEM_SOURCE_SOURCE_VAL;
                    break;
            }
            return sourceString;
        }

        /// <summary>
        /// Cache shared by all items for the whole process. The first IsContentsItem call with a
        /// provider stores the availability answer, and later calls reuse it until the value is set
        /// back to null.
        /// </summary>
        public static bool? HasPurchasedXactContents { get; set; }

        public static bool IsUsrItem(this ITransferItemDoc doc, ITranslator translator, bool nonEnglishBase)
        {
            return doc.Cat == translator.GetUserDefinedCategory(nonEnglishBase);
        }

        /// <summary>
        /// With a provider, a cached false makes every item a non-contents item. Without a
        /// provider, the cache is neither filled nor checked.
        /// </summary>
        public static bool IsContentsItem(this ITransferItemDoc doc, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider, ITranslator translator, bool nonEnglishBase)
        {
            if (HasPurchasedXactContents == null && generalDataProvider != null)
                HasPurchasedXactContents = generalDataProvider.IsAvailable(AvailableEnum.HasPurchasedXactContents);

            if (generalDataProvider != null && HasPurchasedXactContents == false)
                return false;

            return doc.IsContentsItem(container, translator, nonEnglishBase);
        }

        /// <summary>
        /// User-defined items are contents. Items from GeneralQuoteItems or None take IsContents
        /// from their category, which is created without a price list if missing. Items from any
        /// other source count as contents.
        /// </summary>
        public static bool IsContentsItem(this ITransferItemDoc doc, ITransferContainerDoc container, ITranslator translator, bool nonEnglishBase)
        {
            if (doc.IsUsrItem(translator, nonEnglishBase))
                return true;

            bool ret = false;
            switch (doc.Source)
            {
                case SourceEnum.GeneralQuoteItems:
                case SourceEnum.None:
                    {
                        if (doc.GetOrCreateCatDoc(container, null, translator, nonEnglishBase) != null)
                            ret = doc.GetOrCreateCatDoc(container, null, translator, nonEnglishBase).Result.IsContents;
                        break;
                    }
                default:
                    ret = true;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Uses local time, whereas SetCurrentUserAndStamps uses UTC for DateTimeStamp.
        /// </summary>
        public static void AddDateTag(this ITransferItemDoc doc)
        {
            doc.AddDateTag(DateTime.Now);
        }

        /// <summary>
        /// Adds a Date-typed tag named Date with the given value and sets TagsEdited.
        /// </summary>
        public static void AddDateTag(this ITransferItemDoc doc, DateTime date)
        {
            var tag = new Tag { Name = "Date", Type = TagTypeEnum.Date };
            tag.SetValue(date);
            doc.Tags.Add(tag);
            doc.TagsEdited = true;
        }

        /// <summary>
        /// Sets the homeowner state and, when reprice is set, reprices from components. Labor
        /// burden is recomputed only when homeowner was not requested.
        /// </summary>
        public static void SetRepairedByHomeowner(this ITransferItemDoc doc, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider, IProjectDoc projDoc, bool homeowner, bool reprice)
        {
            doc.SetRepairedByHomeowner(container, generalDataProvider, homeowner);
            if (reprice)
            {
                doc.RepriceFromComponents(container, projDoc.Info.GetUnitPriceDecPlaces());

                if (!homeowner)
                    doc.RecomputeLabBurForProjItem(container, projDoc);
            }
        }

        /// <summary>
        /// True when any activity reports labor or equipment.
        /// </summary>
        public static bool HasLabOrEqu(this ITransferItemDoc doc)
        {
            return doc.ItemActivities.Items.Any(x => x.HasLabOrEqu());
        }

        /// <summary>
        /// Applies the homeowner state to the item and to each activity. For items without labor or
        /// equipment, each activity's HomeownerAdjustment and MarketConditions are set to one
        /// value: the old HomeownerAdjustment if the item was homeowner before, else the old
        /// MarketConditions. Example: a non-homeowner material-only activity with MarketConditions
        /// 12 ends with both at 12.
        /// </summary>
        public static void SetRepairedByHomeowner(this ITransferItemDoc doc, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider, bool homeowner)
        {
            var hasLabOrEQU = doc.HasLabOrEqu();
            // The availability check can only turn homeowner off, never on.
            homeowner = homeowner && generalDataProvider.IsAvailable(AvailableEnum.HomeownerItem);
            var wasHomeowner = doc.Homeowner;
            doc.Homeowner = homeowner;

            foreach (var act in doc.ItemActivities.Items)
            {
                act.SetRepairedByHomeowner(container, homeowner);
                if (!hasLabOrEQU)
                {
                    var profit = wasHomeowner ? act.HomeownerAdjustment : act.MarketConditions;
                    act.HomeownerAdjustment = profit;
                    act.MarketConditions = profit;
                }
            }
        }

        /// <summary>
        /// Looks up the replacement item mapped from cat and sel. If there is one, it is filled as
        /// a "&amp;" item without a group, and its "-" and "+" unit prices, rounded to the
        /// project's unit-price places, are stored in the remove and replace fields. A missing
        /// mapping or a failed fill leaves both fields unchanged.
        /// </summary>
        public static async Task SetCorrosionMitigationRC(this ITransferItemDoc doc, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider, IProjectDoc proj, IPriceListBaseAsync pl, ItemFlags flags, string cat, string sel, Action<Tag> onAddTag, IList<Tag> projDefaultsTags, Func<string, bool> isCatMIL, Func<Dictionary<string, MappingItem>> corrosionMitigationMapping)
        {
            MappingItemInfo mappingItemInfo;
            if (CorrosionMitigationMapping.GetReplacementItem(corrosionMitigationMapping, cat, sel, out mappingItemInfo))
            {
                var rcItem = container.Items.CreateItem();

                var sts = await rcItem.GetFromPLAsUsedInEstimate(
                    container,
                    generalDataProvider,
                    proj,
                    pl,
                    0,
                    mappingItemInfo._cat,
                    mappingItemInfo._sel,
                    "&",
                    flags & ~(ItemFlags.CorrosionMitigationRC), // So it doesn't recurse
                    onAddTag,
                    projDefaultsTags,
                    isCatMIL,
                    corrosionMitigationMapping);

                if (sts == ErrorStatus.Success)
                {
                    var decPlaces = proj.Info.GetUnitPriceDecPlaces();
                    doc.CorrosionMititgationRemoveRC = rcItem.GetUnitPrice("-", decPlaces);
                    doc.CorrosionMititgationReplaceRC = rcItem.GetUnitPrice("+", decPlaces);
                }
            }
        }

        /// <summary>
        /// Fills what can be known without a price-list item. Category data is loaded when Item,
        /// CatData or Attributes is requested, stopping if that fails. Item adds the given cat and
        /// sel plus the category description; Attributes adds the category's Taxable and OPable.
        /// MaxDeprecPercent becomes 100 whenever the category step is passed.
        /// </summary>
        internal static async Task FillMiscDefaults(this ITransferItemDoc doc, ITransferContainerDoc container, IPriceListBaseAsync pl, string cat, string sel, ItemFlags flags, ITranslator translator)
        {
            if ((flags & (ItemFlags.Item | ItemFlags.CatData | ItemFlags.Attributes)) > 0)
            {
                var status = await doc.GetPLCatData(container, pl, cat, flags);
                if (status != ErrorStatus.Success)
                    return;
            }

            if ((flags & ItemFlags.Item) > 0)
            {
                var plCat = await doc.GetOrCreateCatDoc(container, pl, translator, await pl.IsNonEnglishBased());
                doc.Cat = cat;
                doc.Sel = sel;
                doc.Desc = plCat.Desc;
            }

            if ((flags & ItemFlags.Attributes) > 0)
            {
                var plCat = await doc.GetOrCreateCatDoc(container, pl, translator, await pl.IsNonEnglishBased());
                doc.Taxable = plCat.Taxable;
                doc.RawOPable = plCat.OPable;
            }

            doc.MaxDeprecPercent = 100;
        }

        /// <summary>
        /// Reprices every activity from its components, using the given number of unit-price
        /// decimal places.
        /// </summary>
        public static void RepriceFromComponents(this ITransferItemDoc doc, ITransferContainerDoc container, int numUnitPriceDecPlaces)
        {
            foreach (var act in doc.ItemActivities.Items)
            {
                act.RepriceFromComponents(container, numUnitPriceDecPlaces);
            }
        }

        /// <summary>
        /// Recomputes the labor burden of every activity for the project.
        /// </summary>
        public static void RecomputeLabBurForProjItem(this ITransferItemDoc doc, ITransferContainerDoc container, IProjectDoc projDoc)
        {
            foreach (var act in doc.ItemActivities.Items)
            {
                act.RecomputeLabBurForProjItemAct(container, projDoc);
            }
        }

        /// <summary>
        /// Returns the Factor of the activity for act, reading the "+" activity when act is
        /// "&amp;". Returns null when the item has no such activity.
        /// </summary>
        public static int? GetFactorForActivity(this ITransferItemDoc doc, string act)
        {
            if (act == "&")
                act = "+";
            var itemAct = doc.ItemActivities.GetByActivity(act);
            if (itemAct != null)
                return itemAct.Factor;
            return null;
        }

        /// <summary>
        /// Extended price with burden included; the price note is discarded.
        /// </summary>
        public static double GetExtendedPrice(this ITransferItemDoc doc, string act, double qty, int numUnitPriceDecPlaces)
        {
            string ignored;
            return doc.GetExtendedPrice(act, qty, out ignored, true, numUnitPriceDecPlaces);
        }

        /// <summary>
        /// Extended price of act for qty. An item with a price note is not priced: the note comes
        /// back through priceNote and the price is 0. For "&amp;", the "+" and "-" prices are
        /// combined by Calculate.RemAndReplUnitPrice, with a missing side counting as 0. Any other
        /// code uses that activity alone, or 0 when it is absent. The item's homeowner and credit
        /// flags go into the activity pricing.
        /// </summary>
        public static double GetExtendedPrice(this ITransferItemDoc doc, string act, double qty, out string priceNote, bool incBurden, int numUnitPriceDecPlaces)
        {
            priceNote = "";
            if (doc.PriceNote.Length > 0)
            {
                priceNote = doc.PriceNote;
                return 0;
            }

            bool homeowner = doc.Homeowner;
            bool credit = doc.CreditItem;
            if (act == "&")
            {
                double remPrice = 0;
                double addPrice = 0;
                var add = doc.ItemActivities.GetByActivity("+");
                if (add != null)
                    addPrice = add.GetExtendedPrice(qty, incBurden, homeowner, credit, numUnitPriceDecPlaces);

                var subtract = doc.ItemActivities.GetByActivity("-");
                if (subtract != null)
                    remPrice = subtract.GetExtendedPrice(qty, incBurden, homeowner, credit, numUnitPriceDecPlaces);

                return Calculate.RemAndReplUnitPrice(remPrice, addPrice);
            }

            var itemAct = doc.ItemActivities.GetByActivity(act);
            if (itemAct != null)
                return itemAct.GetExtendedPrice(qty, incBurden, homeowner, credit, numUnitPriceDecPlaces);

            return 0;
        }

        /// <summary>
        /// Parses SketchOptions into a dictionary; a null or empty string returns null. Entries
        /// without exactly one colon, or with an empty key or value, are skipped, and a repeated
        /// key keeps its first value. Example: "A:1;B:;A:2;C:3:4" gives {A:1}.
        /// </summary>
        public static Dictionary<string, string> GetSketchOptionsList(this ITransferItemDoc doc)
        {
            string optString = doc.SketchOptions;
            if (string.IsNullOrEmpty(optString))
                return null;

            string[] splitOptions = optString.Split(';');
            if (splitOptions.Length == 0)
                return null;

            var retDictionary = new Dictionary<string, string>();
            foreach (string opt in splitOptions)
            {
                var nameValuePairing = opt.Split(':');
                if (nameValuePairing.Length != 2)
                    continue;
                if (
                    !string.IsNullOrEmpty(nameValuePairing[0]) &&
                    !string.IsNullOrEmpty(nameValuePairing[1])
                    )
                {
                    if (!retDictionary.ContainsKey(nameValuePairing[0]))
                        retDictionary.Add(nameValuePairing[0], nameValuePairing[1]);
                }
            }

            return retDictionary;
        }

        /// <summary>
        /// Homeowner items are never OPable; otherwise RawOPable decides.
        /// </summary>
        public static bool IsOPable(this ITransferItemDoc doc)
        {
            if (doc.Homeowner)
                return false;
            return doc.RawOPable;
        }

        /// <summary>
        /// Returns the item's Taxable flag unless usingTaxableDefaults is set; then the sales tax
        /// decides through GetTaxableDefault for the item's category, selector and act. With
        /// includeAmt, a taxable answer whose in-excess-of amount is above the absolute unit cost
        /// becomes false. Example: a threshold of 100 with unit cost -80 gives false, while cost
        /// 120 stays taxable.
        /// </summary>
        public static bool IsTaxableForSalesTaxIncludeAmt(this ITransferItemDoc doc, ISalesTaxDoc salesTaxDoc, bool usingTaxableDefaults, bool includeAmt, out bool isOnlyExcessTaxable, double unitCost, out double taxOnlyInExcessOfAmt, string act, string catForRemove)
        {
            isOnlyExcessTaxable = false;
            taxOnlyInExcessOfAmt = 0;
            var taxableDefault = doc.Taxable;
            if (usingTaxableDefaults)
            {
                taxableDefault = salesTaxDoc.GetTaxableDefault(doc.Cat, doc.Sel, act, doc.Taxable, catForRemove, ref taxOnlyInExcessOfAmt, ref isOnlyExcessTaxable);

                if (includeAmt)
                {
                    if (taxableDefault && taxOnlyInExcessOfAmt.CompareDoubles(Math.Abs(unitCost)) > 0)
                    {
                        return false;
                    }
                }
            }
            return taxableDefault;
        }

        /// <summary>
        /// Item code built from category and selector by Item.BuildCode.
        /// </summary>
        public static string GetCode(this ITransferItemDoc doc) { return Item.BuildCode(doc.Cat, doc.Sel); }

        /// <summary>
        /// Apportions soft costs one activity at a time, forcing it when
        /// fullApportionRegardlessOfProjSetting or the project's ApportionSoftCosts setting is on.
        /// Every activity is attempted even after a failure, and the result is false if any of them
        /// failed.
        /// </summary>
        public static bool ApportionSoftCosts(this ITransferItemDoc doc, ITransferContainerDoc container,
                                              IProjectDoc projDoc, bool includeBrd,
                                              bool fullApportionRegardlessOfProjSetting, ITranslator translator)
        {
            bool retSuccess = true;
            bool projApportionOn = projDoc.Prm.ApportionSoftCosts;
            var numUnitPriceDecPlaces = projDoc.Info.GetUnitPriceDecPlaces();
            foreach (var itemAct in doc.ItemActivities.Items)
            {
                bool force = fullApportionRegardlessOfProjSetting || projApportionOn;
                if (!itemAct.ApportionSoftCosts(container, projDoc, doc, force, includeBrd, numUnitPriceDecPlaces, translator))
                    retSuccess = false;
            }

            return retSuccess;
        }

        /// <summary>
        /// Unit price with burden included; the price note is discarded.
        /// </summary>
        public static double GetUnitPrice(this ITransferItemDoc doc, string act, int numDecPlaces)
        {
            string ignored;
            return doc.GetUnitPrice(act, out ignored, true, numDecPlaces);
        }

        /// <summary>
        /// Follows the same rules as GetExtendedPrice, but per unit: a price note gives 0, "&amp;"
        /// combines the "+" and "-" unit prices with Calculate.RemAndReplUnitPrice, and an absent
        /// activity gives 0.
        /// </summary>
        public static double GetUnitPrice(this ITransferItemDoc doc, string act, out string priceNote, bool incBurden, int numUnitPriceDecPlaces)
        {
            priceNote = "";
            if (doc.PriceNote.Length > 0)
            {
                priceNote = doc.PriceNote;
                return 0;
            }

            bool homeowner = doc.Homeowner;
            bool credit = doc.CreditItem;
            if (act == "&")
            {
                double subPrice = 0;
                double addPrice = 0;
                var add = doc.ItemActivities.GetByActivity("+");
                if (add != null)
                    addPrice = add.GetUnitPrice(incBurden, homeowner, credit, numUnitPriceDecPlaces);

                var subtract = doc.ItemActivities.GetByActivity("-");
                if (subtract != null)
                    subPrice = subtract.GetUnitPrice(incBurden, homeowner, credit, numUnitPriceDecPlaces);

                return Calculate.RemAndReplUnitPrice(subPrice, addPrice);
            }

            var itemAct = doc.ItemActivities.GetByActivity(act);
            if (itemAct != null)
                return itemAct.GetUnitPrice(incBurden, homeowner, credit, numUnitPriceDecPlaces);

            return 0;
        }

        /// <summary>
        /// Finds the project line item and its group by ID and fills from them; an unknown ID
        /// returns ItemNotFound.
        /// </summary>
        public static ErrorStatus GetFromLinObj(this ITransferItemDoc doc, ITransferContainerDoc container, ITranslator translator, IProjectDoc projDoc, int itemID, string act = null, ItemFlags flags = ItemFlags.LinFill)
        {
            Jalterel.Core.Project.ProjDoc.IItemDoc item;
            IGroupingDoc group;
            if (!projDoc.Get(itemID, out item, out group))
                return ErrorStatus.ItemNotFound;
            return doc.GetFromLinObj(container, translator, projDoc, item, group, act, flags);
        }

        /// <summary>
        /// Copies the line's identity, audit, display and status fields, then fills according to
        /// the line type. Summary references go through GetFromItem; notes, images and sounds use
        /// their own fills. Any other type returns ItemNotFound after the common fields have
        /// already been copied.
        /// </summary>
        public static ErrorStatus GetFromLinObj(this ITransferItemDoc doc, ITransferContainerDoc container, ITranslator translator, IProjectDoc projDoc, Jalterel.Core.Project.ProjDoc.IItemDoc item, IGroupingDoc group, string act = null, ItemFlags flags = ItemFlags.LinFill)
        {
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

            // A Summary or PLRef line whose summary-reference tag points to an existing summary
            // item has its Type changed to SummaryRef in the project itself, so the switch fills
            // it as one.
            if (item.Type == ItemDocType.Summary || item.Type == ItemDocType.PLRef)
            {
                IItemSummaryRefDoc summaryTag;
                ISumItemDoc testSum;
                if (item.GetSummaryRefIfTagExists(out summaryTag))
                {
                    if (projDoc.Get(summaryTag.SumRef, out testSum))
                        item.Type = ItemDocType.SummaryRef;
                }
            }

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

        /// <summary>
        /// Marks the item as a note, copies the line's note, and takes coverage and sublimit from
        /// it.
        /// </summary>
        public static void GetFromLinNote(this ITransferItemDoc doc, IProjectDoc projDoc, Jalterel.Core.Project.ProjDoc.IItemDoc item, ItemFlags flags)
        {
            doc.Type = TransferItemType.Note;

            IItemNoteDoc note;
            item.GetNote(out note);
            note.CopyTo(doc.ItemNote);
            doc.SetCoverageInfo(projDoc, note.CoverageID, note.SublimitCoverage, flags);
        }

        /// <summary>
        /// Images carry a coverage but no sublimit, so 0 is passed as the sublimit.
        /// </summary>
        public static void GetFromLinImage(this ITransferItemDoc doc, IProjectDoc projDoc, Jalterel.Core.Project.ProjDoc.IItemDoc item, ItemFlags flags)
        {
            doc.Type = TransferItemType.Image;

            IItemImageDoc img;
            item.GetImage(out img);
            img.CopyTo(doc.ItemImage);
            doc.SetCoverageInfo(projDoc, img.CoverageID, 0, flags);
        }

        /// <summary>
        /// Sounds, like images, pass 0 as the sublimit.
        /// </summary>
        public static void GetFromLinSound(this ITransferItemDoc doc, IProjectDoc projDoc, Jalterel.Core.Project.ProjDoc.IItemDoc item, ItemFlags flags)
        {
            doc.Type = TransferItemType.Sound;

            IItemSoundDoc sound;
            item.GetSound(out sound);
            sound.CopyTo(doc.ItemSound);
            doc.SetCoverageInfo(projDoc, sound.CoverageID, 0, flags);
        }

        /// <summary>
        /// Fills from a summary-reference line: calculation, depreciation and tags come from the
        /// reference, and the rest from its summary item through GetFromSum. When flags request
        /// none of the listed groups, only Type is set and nothing else is filled, not even the
        /// line number.
        /// </summary>
        public static ErrorStatus GetFromItem(this ITransferItemDoc doc, ITransferContainerDoc container, ITranslator translator, IProjectDoc projDoc, Jalterel.Core.Project.ProjDoc.IItemDoc item, string act, ItemFlags flags)
        {
            doc.Type = TransferItemType.Item;

            if ((flags & (ItemFlags.Item |
                          ItemFlags.CatData |
                          ItemFlags.Calculation |
                          ItemFlags.Depreciation |
                          ItemFlags.UnitPrice |
                          ItemFlags.Attributes |
                          ItemFlags.DivPrices |
                          ItemFlags.Assemblies |
                          ItemFlags.Components)) == ItemFlags.None)
                return ErrorStatus.Success;

            IItemSummaryRefDoc summaryTag;
            item.GetSummaryRef(out summaryTag);

            // A reference with line number 0 takes the project's next line number, which also
            // advances LastLineNumber. Example: LastLineNumber 41 gives 42 to both.
            if (summaryTag.LineNumber == 0)
                // when we hit this becase we loaded a dtb with items, but r3 didn't set the flag to get it to put it back
                summaryTag.LineNumber = ++projDoc.Info.LastLineNumber;

            doc.LineNumber = summaryTag.LineNumber;

            if ((flags & ItemFlags.Calculation) > ItemFlags.None)
            {
                doc.Calc = summaryTag.Calc;
                summaryTag.XpertVars.CopyTo(doc.LinXpertVars);
                doc.Qty = summaryTag.Qty;
            }

            if ((flags & ItemFlags.Depreciation) > ItemFlags.None)
            {
                doc.Deprec = summaryTag.Depreciation;
                doc.Age = summaryTag.Age;
                doc.DeprecType = summaryTag.DepreciationType;
                doc.CustomScheduleCode = summaryTag.CustomScheduleCode;
                doc.DeprecCondition = summaryTag.DepreciationCondition;
                doc.Recoverable = summaryTag.Recoverable;
                doc.SalvageType = summaryTag.SalvageType;
                doc.SalvageAmount = summaryTag.SalvageAmount;
                summaryTag.RestoredMaterials.CopyTo(doc.RestoredMaterials);
            }

            doc.Tags = new TagCollection(summaryTag.Tags); // need to copy not assign reference
            doc.TagsEdited = summaryTag.TagsEdited;

            // Summary data is loaded only for the groups stored on the summary item; calculation
            // or depreciation alone end here.
            if ((flags & (ItemFlags.Item |
                          ItemFlags.CatData |
                          ItemFlags.UnitPrice |
                          ItemFlags.Attributes |
                          ItemFlags.DivPrices |
                          ItemFlags.Assemblies |
                          ItemFlags.Components)) > 0)
                return doc.GetFromSum(container, translator, projDoc, summaryTag.SumRef, act, flags);

            return ErrorStatus.Success;
        }

        /// <summary>
        /// Finds the summary item by ID and returns SumNotFound when the project has none.
        /// </summary>
        public static ErrorStatus GetFromSum(this ITransferItemDoc doc, ITransferContainerDoc container, ITranslator translator, IProjectDoc projDoc, int sumID, string act = null, ItemFlags flags = ItemFlags.SumFill)
        {
            ISumItemDoc sumItem;
            if (!projDoc.Get(sumID, out sumItem))
                return ErrorStatus.SumNotFound;

            return doc.GetFromSum(container, translator, projDoc, sumItem, act, flags);
        }

        /// <summary>
        /// Fills from a project summary item. Item covers identity and source fields; UnitPrice
        /// covers the price note; Attributes covers tax, coverage and depreciation attributes. The
        /// price, burden, assembly and component groups load activities. RefSumItemID and
        /// PriceListID are always set, and FromComponent is set whenever the category step
        /// succeeds.
        /// </summary>
        public static ErrorStatus GetFromSum(this ITransferItemDoc doc, ITransferContainerDoc container, ITranslator translator, IProjectDoc projDoc, ISumItemDoc sumItem, string act = null, ItemFlags flags = ItemFlags.SumFill)
        {
            if (sumItem == null)
                return ErrorStatus.SumNotFound;

            doc.RefSumItemID = sumItem.ID;
            doc.PriceListID = sumItem.ItemId;

            if ((flags & (ItemFlags.Item | ItemFlags.CatData)) > ItemFlags.None)
            {
                ErrorStatus status = container.AddEstCatData(projDoc, sumItem.Cat, flags);
                if (status != ErrorStatus.Success)
                {
                    return status;
                }
            }

            doc.FromComponent = sumItem.FromComponent;

            if ((flags & ItemFlags.Item) > ItemFlags.None)
            {
                doc.ApplyFactor = sumItem.ApplyFactor;
                doc.Cat = sumItem.Cat;
                doc.Sel = sumItem.Sel;
                doc.SKU = sumItem.Sku;
                doc.Desc = sumItem.Desc;
                doc.Unit = sumItem.Unit;
                doc.Source = sumItem.Source;
                SourceEnum localSoure = doc.Source;
                // Search-result and retired-item data are copied only for items with positive
                // search IDs or whose source is one of the listed members. Other items keep their
                // current values.
                if (
                    (
                        (sumItem.SearchResultItem.ItemID > 0 && sumItem.SearchResultItem.GroupID > 0) ||
                            (localSoure == SourceEnum.OnlineXactContents ||
                                localSoure == SourceEnum.Amazon ||
                                localSoure == SourceEnum.Ebay ||
                                localSoure == SourceEnum.Google)
                    )
                )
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
                doc.History.AddChildrenFrom(sumItem.History);

                // A given act overrides the summary's activity, "&" included.
                doc.Act = act ?? sumItem.Act;

                IMinimumDoc doc2;
                // The labor minimum is added only when the project has one with the summary's
                // LaborMinimumID, and OmitFromContainer is passed on to that add.
                if (projDoc.Get(sumItem.LaborMinimumID, out doc2))
                {
                    doc.MinimumID = container.Minimums.Add(container, projDoc, sumItem.LaborMinimumID, (flags & ItemFlags.OmitFromContainer) > 0);
                }
            }
            else if ((flags & ItemFlags.Attributes) > ItemFlags.None)
            {
                doc.Act = act ?? sumItem.Act;
                if (act == "&")
                    doc.Act = "+";
            }

            // The price note is taken only when the summary has one; otherwise the item's note
            // stays as it was.
            if ((flags & ItemFlags.UnitPrice) > 0 && sumItem.PriceNote.Length > 0)
                doc.PriceNote = sumItem.PriceNote;

            if ((flags & ItemFlags.Attributes) > ItemFlags.None)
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
                // The copied max depreciation is touched up at once, raising 0 to 100 for
                // component, custom and misc items.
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

            // Activities are read with doc.Act, which may still be "&" from the Item branch;
            // GetSumActivities then loads both "+" and "-".
            if ((flags & (ItemFlags.UnitPrice | ItemFlags.DivPrices | ItemFlags.LaborBurden | ItemFlags.Assemblies | ItemFlags.Components)) > ItemFlags.None)
                return doc.GetSumActivities(container, projDoc, doc.Act, sumItem, flags);

            return ErrorStatus.Success;
        }

        /// <summary>
        /// Raises a zero MaxDeprecPercent to 100 for component items, custom items and
        /// misc-selector items; other items keep 0.
        /// </summary>
        public static void TouchupMaxDeprecPercent(this ITransferItemDoc doc, ITranslator translator, bool IsNonEnglishBased, IProjectDoc proj)
        {
            if (doc.FromComponent || doc.CustomItemID > 0 || doc.Sel == translator.GetMiscSelector(IsNonEnglishBased))
            {
                if (doc.MaxDeprecPercent.IsZero())
                    doc.MaxDeprecPercent = 100;
            }
        }

        /// <summary>
        /// Loads summary activities into the item's activities. "&amp;" needs both "+" and "-" and
        /// returns ItemActNotFound if either is missing. Other codes use their own summary
        /// activity, except that "M" or "I" without one load "+" instead and reduce it. Example:
        /// act "M" on a summary with only "+" loads "+" and calls ReduceActivity with "M".
        /// </summary>
        public static ErrorStatus GetSumActivities(this ITransferItemDoc doc, ITransferContainerDoc container, IProjectDoc projDoc, string act, ISumItemDoc sumItem, ItemFlags flags)
        {
            ISumActivitiesDoc sumActs = sumItem.SumActivities;
            ISumActivityDoc sumAct;
            if (act == "&")
            {
                sumAct = sumActs.GetSumActivityByActivity("+");
                if (sumAct == null)
                    return ErrorStatus.ItemActNotFound;
                var status = doc.ItemActivities.GetSumSingleAct(container, projDoc, sumAct, flags);
                if (status != ErrorStatus.Success)
                    return status;

                sumAct = sumActs.GetSumActivityByActivity("-");
                if (sumAct == null)
                    return ErrorStatus.ItemActNotFound;
                status = doc.ItemActivities.GetSumSingleAct(container, projDoc, sumAct, flags);
                if (status != ErrorStatus.Success)
                    return status;
            }
            else
            {
                bool isMAct = false;
                // get act if exist.
                sumAct = sumActs.GetSumActivityByActivity(act);
                if (sumAct == null)
                {
                    // if missing and we are doing a M or I act, then compute using the add act.
                    if (act == "M" || act == "I")
                        isMAct = true;
                    else
                        return ErrorStatus.ItemActNotFound;
                    
					//Look for the Add act in the Summary Item.
                    sumAct = sumActs.GetSumActivityByActivity("+");
                    if (sumAct == null)
                        return ErrorStatus.ItemActNotFound;
                }

                var status = doc.ItemActivities.GetSumSingleAct(container, projDoc, sumAct, flags);
                if (status == ErrorStatus.Success)
                {
                    if (isMAct)
                    {
                        ITransferItemActivityDoc addAct = doc.ItemActivities.GetByActivity("+");
                        // If we found the Add act, and this is a '+M' or a '+I' item, we want to reduce
                        // the calculated Add so it doesn't duplicate the '-' activity content.
                        if (addAct != null)
                        {
                            addAct.ReduceActivity(container, act);
                        }                        
                    }
                }
                return status;
            }
            return ErrorStatus.Success;
        }

        /// <summary>
        /// Records covID and subCovID as the known IDs unless UsedOutsideEstimate is set, then
        /// copies type, name and additional type from the project coverage. ReplacesCoverageID is
        /// set only when the coverage has an associated coverage. The sublimit name is set only
        /// when subCovID is positive and found. An unknown covID leaves every name as it was.
        /// </summary>
        public static void SetCoverageInfo(this ITransferItemDoc doc, IProjectDoc projDoc, int covID, int subCovID, ItemFlags flags)
        {
            if ((flags & ItemFlags.UsedOutsideEstimate) == ItemFlags.None)
            {
                doc.KnownCoverageID = covID;
                doc.KnownSubLimitCoverageID = subCovID;
            }

            ICoverageDoc cov;
            if (projDoc.Get(covID, out cov))
            {
                doc.CoverageBaseType = cov.Type;
                doc.CoverageName = cov.Name;
                doc.AdditionalCoverageType= cov.AdditionalCoverageType;
                if (cov.AssociatedCoverageID != 0)
                {
                    doc.ReplacesCoverageID = cov.AssociatedCoverageID;
                }
                if (subCovID > 0)
                {
                    var sublimit = cov.SubLimits.GetByID(subCovID);
                    if (sublimit != null)
                        doc.SubLimitCoverageName = sublimit.Feature;
                }
            }
        }

        /// <summary>
        /// Copies into docContainer the container data the peer item refers to, and points doc at
        /// the copies. This covers history, each assembly's component and supporting event, the
        /// peer's category, its minimum and that minimum's category, and then child items
        /// recursively. Activities, assemblies and child items are paired by position with Zip, so
        /// extra entries on the longer side are ignored.
        /// </summary>
        public static void AddConnectedData(this ITransferItemDoc doc, ITransferContainerDoc docContainer, ITransferItemDoc peer, ITransferContainerDoc peerContainer)
        {
            if (peer.History.Items.Any())
                doc.History.AddChildrenFrom(peer.History);

            foreach (var tuple in doc.ItemActivities.Items.Zip(peer.ItemActivities.Items, Tuple.Create))
            {
                var childAct = tuple.Item1;
                var peerChildAct = tuple.Item2;
                foreach (var assyTuple in childAct.ItemAssemblies.Items.Zip(peerChildAct.ItemAssemblies.Items, Tuple.Create))
                {
                    var childAssy = assyTuple.Item1;
                    var peerChildAssy = assyTuple.Item2;
                    var cmpDoc = peerContainer.Components.GetByID(peerChildAssy.CmpID);
                    // Each assembly gets its own copy of the component, and of the supporting
                    // event when the peer has one; otherwise SptID becomes 0.
                    int newCmpDocID = docContainer.Components.AddCopy(docContainer, cmpDoc, false);
                    int newSptDocID = 0;
                    var sptDoc = peerContainer.SupportingEvents.GetByID(peerChildAssy.SptID);
                    if (sptDoc != null)
                    {
                        newSptDocID = docContainer.SupportingEvents.AddCopy(docContainer, sptDoc);
                    }

                    childAssy.CmpID = newCmpDocID;
                    childAssy.SptID = newSptDocID;
                }
            }

            var peerCatDoc = peerContainer.Categories.GetByCode(peer.Cat);
            if (peerCatDoc != null)
            {
                FillCategoryDoc(peerCatDoc, docContainer);
            }

            // A minimum is copied only when the peer has a positive MinimumID; its category is
            // copied first when found.
            if (peer.MinimumID > 0)
            {
                var peerMinimum = peerContainer.Minimums.GetByID(peer.MinimumID);
                string cat = peerMinimum?.Category;
                if (cat != null)
                {
                    var minimumCatDoc = peerContainer.Categories.GetByCode(cat);
                    if (minimumCatDoc != null)
                    {
                        FillCategoryDoc(minimumCatDoc, docContainer);
                    }
                }
                doc.MinimumID = docContainer.Minimums.AddCopy(docContainer, peerMinimum);
            }

            foreach (var tuple in doc.ChildItems.Items.Zip(peer.ChildItems.Items, Tuple.Create))
            {
                var itemDoc = tuple.Item1;
                var peerItemDoc = tuple.Item2;
                AddConnectedData(itemDoc, docContainer, peerItemDoc, peerContainer);
            }
        }

        /// <summary>
        /// Copies cat into a new category of the container and adds it through AddIfNotExists.
        /// </summary>
        public static void FillCategoryDoc(ITransferCategoryDoc cat, ITransferContainerDoc container)
        {
            var covCat = container.Categories.CreateItem();
            cat.CopyTo(covCat);
            container.Categories.AddIfNotExists(covCat);
        }

        /// <summary>
        /// Turns the item into a one-unit "+" permit line, placing permitAmount in the activity
        /// field chosen by taxAsType. Equipment, LabMarkup or MatCS make the item taxable; any
        /// other type uses MarketConditions and is not taxable. applyAddons sets RawOPable. A
        /// positive knownCovID becomes the known coverage; otherwise the base type is Dwelling and
        /// the known coverage is left as it was.
        /// </summary>
        public static void MakePermitItem(this ITransferItemDoc source, double permitAmount, PermitFeeTaxAsType taxAsType, int knownCovID, bool applyAddons, bool applyFactor = false, int factor = 100)
        {
            source.Type = TransferItemType.Item;
            ITransferItemActivityDoc act = source.ItemActivities.FindActivityCreateIfNeeded("+");
            if (applyFactor)
            {
                source.ApplyFactor = true;
                act.Factor = factor;
            }
            switch (taxAsType)
            {
                case PermitFeeTaxAsType.Equipment:
                    act.Equipment = permitAmount;
                    source.Taxable = true;
                    break;
                case PermitFeeTaxAsType.Labor:
                    act.LabMarkup = permitAmount;
                    source.Taxable = true;
                    break;
                case PermitFeeTaxAsType.Material:
                    act.MatCS = permitAmount;
                    source.Taxable = true;
                    break;
                default:
                    act.MarketConditions = permitAmount;
                    source.Taxable = false;
                    break;
            }
            source.Qty = 1;
            source.Calc = "1";
            source.RawOPable = applyAddons;
            if (knownCovID > 0)
            {
                source.KnownCoverageID = knownCovID;
            }
            else
            {
                source.CoverageBaseType = CovBaseType.Dwelling;
            }
            source.Act = "+";
        }

        /// <summary>
        /// With an activity code, returns true when the price list has that activity for the item
        /// with a zero total. With an empty code, returns true only when the item has at least one
        /// activity and every activity total is zero, so an item with no activities is not a bid
        /// item. Example: totals 0 and 0 give true; totals 0 and 5 give false.
        /// </summary>
        public static async Task<bool> IsBidItem(IPriceListBaseAsync pl, IItemDocBase item, string act)
        {
            if (string.IsNullOrEmpty(act))
            {
                bool foundOne = false;
                foreach (var actItem in item.ActivityItems)
                {
                    if ((await pl.GetActInstance(item, actItem.Act)).Prices.Total.CompareDoubles(0) != 0)
                    {
                        return false;
                    }
                    foundOne = true;
                }
                return foundOne;
            }

            var actInstance = await pl.GetActInstance(item, act);

            return actInstance != null && actInstance.Prices.Total.CompareDoubles(0) == 0;
        }

        /// <summary>
        /// Routes by source: None, VendorItems and OnlineXactContents go through
        /// FillMILItemFromSearchResultItem, and all other sources go through GetFromWebItemData.
        /// Neither route passes retired info or a note.
        /// </summary>
        public static ErrorStatus GetFromSearchResultItem(this ITransferItemDoc self, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider, IProjectDoc proj, int grpID, ISearchResultItem itemInfo, Action<Tag> onAddTag, Func<string, bool> isCatMIL)
        {
            switch (itemInfo.Source)
            {
                case SourceEnum.None:
                case SourceEnum.VendorItems:
                case SourceEnum.OnlineXactContents:
                    return self.FillMILItemFromSearchResultItem(container, generalDataProvider, proj, grpID, itemInfo, null, onAddTag, isCatMIL);
                default:
                    return self.GetFromWebItemData(container, generalDataProvider, proj, grpID, itemInfo, null, onAddTag, isCatMIL);
            }
        }

        /// <summary>
        /// Fills a one-unit contents item from web result data. Description, links, vendor and
        /// source come from itemInfo, with fallbacks to the user-defined category and misc
        /// selector, and there is one "+" activity priced at the result's price. itemInfo.GroupID
        /// is overwritten with grpID before being copied, so the caller's object changes. Coverage,
        /// stamps and tags follow, and brand and model tags are added for every web item.
        /// </summary>
        public static ErrorStatus GetFromWebItemData(this ITransferItemDoc self, ITransferContainerDoc container, IGeneralDataProvider generalDataProvider, IProjectDoc proj, int grpID, ISearchResultItem itemInfo, string note, Action<Tag> onAddTag, Func<string, bool> isCatMIL)
        {
            itemInfo.GroupID = grpID;

            self.Desc = itemInfo.Description;
            self.WebURL = itemInfo.URL;
            self.Source = itemInfo.Source;
            self.ItemAddedSource = itemInfo.Source;
            self.ImageURL = itemInfo.ImageURL;
            self.Vendor = itemInfo.Vendor;

            var cat = itemInfo.Category;
            var sel = itemInfo.Selector;
            // Without a category, both category and selector are replaced. A category without a
            // selector keeps the category and takes the misc selector.
            if (String.IsNullOrEmpty(cat))
            {
                cat = generalDataProvider.GetTranslator().GetUserDefinedCategory(proj.EmbeddedPL.NonEnglishBased);
                sel = generalDataProvider.GetTranslator().GetMiscSelector(proj.EmbeddedPL.NonEnglishBased);
            }
            if (String.IsNullOrEmpty(sel))
                sel = generalDataProvider.GetTranslator().GetMiscSelector(proj.EmbeddedPL.NonEnglishBased);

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
            var newAct = self.ItemActivities.FindActivityCreateIfNeeded("+");
            // The price is read back from SearchResultItem after the copy, with no shipping added.
            newAct.MatNCS = self.SearchResultItem.Price;
            self.GetMILCatData(container, cat, itemInfo.DepartmentName);
            self.SetDefaultCoverage(container, generalDataProvider, proj, grpID, isCatMIL);
            int cov, sublimit;
            proj.ResolveUnknownCoverageIDs(self.KnownCoverageID, self.CoverageName, self.CoverageBaseType, self.KnownSubLimitCoverageID, self.SubLimitCoverageName, false, out cov, out sublimit);
            self.SetCoverageInfo(proj, cov, sublimit, ItemFlags.Item);
            self.SetCurrentUserAndStamps(proj);
            self.AddDefaultTags(new TagCollection(proj.Prm.Tags));
            self.AddCommonTags(container, generalDataProvider, onAddTag, proj.EmbeddedPL.NonEnglishBased);
            self.AddBrandAndModelTags(itemInfo.Manufacturer, itemInfo.Model, onAddTag);
            return ErrorStatus.Success;
        }

        /// <summary>
        /// Builds the definition text by collecting, for each activity, the included, excluded,
        /// quality, reference, green and note texts plus the life expectancy, then formatting them
        /// with BuildFullText. An item without activities gives an empty string.
        /// </summary>
        public static string GetItemDefinition(this ITransferItemDoc self, ITranslator translator, bool nonEnglishBasedPL)
        {
            string inc = string.Empty, exc = string.Empty, qual = string.Empty, refer = string.Empty, green = string.Empty, note = string.Empty, lifeExp = string.Empty;
            foreach (var act in self.ItemActivities.Items)
            {
                self.GetItemDefinitionFromAct(act, ref inc, ref exc, ref qual, ref refer, ref green, ref note, ref lifeExp, translator, nonEnglishBasedPL);
            }
            return self.ItemActivities.Items.Any() ? BuildFullText(inc, exc, qual, refer, green, note, lifeExp, true) : "";
        }

        /// <summary>
        /// Appends this activity's translated definition texts to the running ref strings, with two
        /// spaces between parts; a note text already in notes is not added again. The
        /// life-expectancy text is set once, from the first "&amp;", "+" or "M" activity, and never
        /// for component items.
        /// </summary>
        public static void GetItemDefinitionFromAct(this ITransferItemDoc self, ITransferItemActivityDoc itemAct, ref string inc, ref string exc, ref string quality,
            ref string reference, ref string green, ref string notes, ref string lifeExp, ITranslator translator, bool nonEnglishBasedPL)
        {
            var cat = self.Cat;
            var sel = self.Sel;
            var act = itemAct.Act;
            var defInc = translator.ItemActDefnIncludedToDisplay(cat, sel, act, itemAct.DefinitionIncluded, nonEnglishBasedPL);
            var defExc = translator.ItemActDefnExcludedToDisplay(cat, sel, act, itemAct.DefinitionExcluded, nonEnglishBasedPL);
            var defQuality = translator.ItemActDefnQualityToDisplay(cat, sel, act, itemAct.DefinitionQuality, nonEnglishBasedPL);
            var defRef = translator.ItemActDefnReferenceToDisplay(cat, sel, act, itemAct.DefinitionReference, nonEnglishBasedPL);
            var defGreen = translator.ItemActDefnGreenToDisplay(cat, sel, act, itemAct.DefinitionGreen, nonEnglishBasedPL);
            var defNotes = translator.ItemActDefnNotesToDisplay(cat, sel, act, itemAct.DefinitionNotes, nonEnglishBasedPL);

            if (defInc.Length > 0)
                inc += ((inc.Length > 0) ? "  " + defInc : defInc);
            if (defExc.Length > 0)
                exc += ((exc.Length > 0) ? "  " + defExc : defExc);
            if (defQuality.Length > 0)
                quality += ((quality.Length > 0) ? "  " + defQuality : defQuality);
            if (defRef.Length > 0)
                reference += ((reference.Length > 0) ? "  " + defRef : defRef);
            if (defGreen.Length > 0)
                green += ((green.Length > 0) ? "  " + defGreen : defGreen);
            if (defNotes.Length > 0 && !notes.Contains(defNotes))
                notes += ((notes.Length > 0) ? "  " + defNotes : defNotes);

            if (lifeExp.Length == 0 && !self.FromComponent)
            {
                if (act == "&" || act == "+" || act == "M")
                {
                    // Example: life 10, annual percent 9.876 and max 80 give RS.LIFE_EXP(10, 9.88,
                    // 80); a life of 0 gives RS.NO_LIFE_EXP.
                    double life = self.LifeExpectancy, times = self.AnnualDeprecPercent, max = self.MaxDeprecPercent;
                    if (life > 0)
                        lifeExp = RS.LIFE_EXP(life.Round(0), times.Round(2), max.Round(2));
                    else
                        lifeExp = RS.NO_LIFE_EXP;
                }
            }
        }

        /// <summary>
        /// Joins, in a fixed order, one formatted section for each non-empty part. With
        /// includeLifeExp, the life-expectancy text ends the result, or RS.NO_LIFE_EXP when that
        /// text is empty.
        /// </summary>
        public static string BuildFullText(string included, string excluded, string quality,
            string reference, string green, string notes, string lifeExp, bool includeLifeExp)
        {
            var bldr = "";

            if (included.Length > 0)
                bldr += RS.IXRERIO_XFR_INLUDES(included);

            if (excluded.Length > 0)
                bldr += RS.IXRERIO_XFR_EXCLUDES(excluded);

            if (quality.Length > 0)
                bldr += RS.IXRERIO_XFR_QUALITY(quality);

            if (reference.Length > 0)
                bldr += RS.IXRERIO_XFR_REFERENCE(reference);

            if (green.Length > 0)
                bldr += RS.IXRERIO_XFR_GREEN(green);

            if (notes.Length > 0)
                bldr += RS.IXRERIO_XFR_NOTE(notes);

            if (includeLifeExp)
            {
                if (lifeExp.Length > 0)
                    bldr += lifeExp;
                else
                    bldr += RS.NO_LIFE_EXP;
            }

            return bldr;
        }
        #endregion

        /// <summary>
        /// Search-result GroupID that FillMILItemFromSearchResultItem treats as dwelling rather
        /// than contents.
        /// </summary>
        public const decimal MIL_GROUP_STRUCTURAL = 2866m;
    }
}
