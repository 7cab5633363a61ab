/*
 * Exposes the transfer documents to the Jalterel transfer interfaces through partial-class members
 * that read and write the underlying XML elements on every access, holding no state of their own
 * beyond static attribute tags. The container leads to items, components, supporting events,
 * categories and minimums. An item leads on to its child items and its activities, and an activity
 * leads to its assemblies. Components split into labor, material and equipment collections, and
 * GetByID picks the component subclass from the found element's tag. Values that differ in type
 * cross by enum cast, XWDateTime wrapping, string round-trips or Cache members.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Core.Sys;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi.Transfer;
using JCP = Jalterel.Core.Project;
using JPL = Jalterel.Core.Pricelist;
using ProjDoc = Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Busi.Transfer
{
    // The transfer documents as the interfaces that Jalterel.Core.Project's transfer rules (the extension
    // methods of Jalterel.Core.Project.Busi.Transfer) work through. The collection documents' Items is a live
    // list over their child elements; CreateItem gives an unattached child to add to Items. Members whose types
    // differ from the interface's (XWDateTime for DateTime, this part's and the project's own enums and
    // documents) are implemented explicitly over the documents' own members; the enums hold the same members
    // under the same numbers unless said. Members the documents lacked are written on attributes named after
    // the member, as Ixrerio.Data.ProjDoc's project documents hold them.

    public partial class TransferContainerDoc : ITransferContainerDoc
    {
        /// <summary>
        /// Each child document is returned as itself; only the declared type changes to the
        /// interface.
        /// </summary>
        ITransferItemsDoc ITransferContainerDoc.Items => Items;
        ITransferComponentsDoc ITransferContainerDoc.Components => Components;
        ITransferSupportingEventsDoc ITransferContainerDoc.SupportingEvents => SupportingEvents;
        ITransferCategoriesDoc ITransferContainerDoc.Categories => Categories;
        ITransferMinimumsDoc ITransferContainerDoc.Minimums => Minimums;

        // The counter IncrementLastUsedID hands the next ID out of.
        int ITransferContainerDoc.LastUsedID
        {
            get { return _lastUsedID; }
            set { _lastUsedID = value; }
        }

        JCP.LCMChoice ITransferContainerDoc.LaborCostModel
        {
            // A cast between enums keeps the number, so a number with no member in the target enum
            // comes through as that raw number instead of failing.
            get { return (JCP.LCMChoice)LaborCostModel; }
            set { LaborCostModel = (Ixrerio.Data.LCMChoice)value; }
        }
    }

    public partial class TransferItemsDoc : ITransferItemsDoc
    {
        /// <summary>
        /// Each read builds a new XactDocList over this document, so two reads give separate list
        /// objects over the same child elements.
        /// </summary>
        public IList<ITransferItemDoc> Items => new XactDocList<ITransferItemDoc, TransferItemDoc>(this);
        public ITransferItemDoc CreateItem() => new TransferItemDoc();
    }

    public partial class TransferItemDoc : ITransferItemDoc
    {
        /// <summary>
        /// Each tag names one attribute on this item's element, and the matching property below
        /// reads and writes it directly. Changing a tag string changes what existing documents read
        /// back.
        /// </summary>
        private static readonly XMLTag ATTR_XID_J = XMLTagStrings.GetTag("xid");
        // Named by 125's upgrade-item search (items with a non-zero overlay count are left out).
        private static readonly XMLTag ATTR_OVERLAY_COUNT_J = XMLTagStrings.GetTag("overlayCount");
        private static readonly XMLTag ATTR_ADDED_BY_XID_J = XMLTagStrings.GetTag("addedByXID");
        private static readonly XMLTag ATTR_LAST_PRICE_MODIFIED_XID_J = XMLTagStrings.GetTag("lastPriceModifiedXID");
        private static readonly XMLTag ATTR_FILTER_EXCLUDED_J = XMLTagStrings.GetTag("filterExcluded");
        private static readonly XMLTag ATTR_PRICELIST_EVOLUTION_ITEM_ID_J = XMLTagStrings.GetTag("pricelistEvolutionItemId");
        private static readonly XMLTag ATTR_CUSTOM_SCHEDULE_CODE_J = XMLTagStrings.GetTag("customScheduleCode");
        private static readonly XMLTag ATTR_APPLY_FACTOR_J = XMLTagStrings.GetTag("applyFactor");
        private static readonly XMLTag ATTR_ORIGINAL_VENDOR_J = XMLTagStrings.GetTag("originalVendor");
        private static readonly XMLTag ATTR_SOURCE_DESCRIPTION_J = XMLTagStrings.GetTag("sourceDescription");
        private static readonly XMLTag ATTR_ITEM_ADDED_SOURCE_J = XMLTagStrings.GetTag("itemAddedSource");

        public string XID
        {
            get { return ReadString(ATTR_XID_J); }
            set { Write(ATTR_XID_J, value); }
        }

        public string AddedByXID
        {
            get { return ReadString(ATTR_ADDED_BY_XID_J); }
            set { Write(ATTR_ADDED_BY_XID_J, value); }
        }

        public string LastPriceModifiedXID
        {
            get { return ReadString(ATTR_LAST_PRICE_MODIFIED_XID_J); }
            set { Write(ATTR_LAST_PRICE_MODIFIED_XID_J, value); }
        }

        public bool FilterExcluded
        {
            get { return ReadBool(ATTR_FILTER_EXCLUDED_J); }
            set { Write(ATTR_FILTER_EXCLUDED_J, value); }
        }

        public double OverlayCount
        {
            get { return ReadDouble(ATTR_OVERLAY_COUNT_J); }
            set { Write(ATTR_OVERLAY_COUNT_J, value); }
        }

        public string PricelistEvolutionItemId
        {
            get { return ReadString(ATTR_PRICELIST_EVOLUTION_ITEM_ID_J); }
            set { Write(ATTR_PRICELIST_EVOLUTION_ITEM_ID_J, value); }
        }

        public string CustomScheduleCode
        {
            get { return ReadString(ATTR_CUSTOM_SCHEDULE_CODE_J); }
            set { Write(ATTR_CUSTOM_SCHEDULE_CODE_J, value); }
        }

        public bool ApplyFactor
        {
            get { return ReadBool(ATTR_APPLY_FACTOR_J); }
            set { Write(ATTR_APPLY_FACTOR_J, value); }
        }

        public string OriginalVendor
        {
            get { return ReadString(ATTR_ORIGINAL_VENDOR_J); }
            set { Write(ATTR_ORIGINAL_VENDOR_J, value); }
        }

        public string SourceDescription
        {
            get { return ReadString(ATTR_SOURCE_DESCRIPTION_J); }
            set { Write(ATTR_SOURCE_DESCRIPTION_J, value); }
        }

        /// <summary>
        /// A new container is built over this item on every read, so the statuses live within this
        /// item's element.
        /// </summary>
        public JCP.ICustomStatusDocContainer Statuses => new Core.Data.CustomStatusDocContainer(this);

        JCP.SourceEnum ITransferItemDoc.ItemAddedSource
        {
            // Stored as the enum's integer in its own attribute and cast back on read. For
            // example, a member numbered 2 is written as 2 and read back as the same member.
            get { return (JCP.SourceEnum)ReadInt(ATTR_ITEM_ADDED_SOURCE_J); }
            set { Write(ATTR_ITEM_ADDED_SOURCE_J, (int)value); }
        }

        JCP.SourceEnum ITransferItemDoc.Source
        {
            // Passes through the document's own Source property by casting between the two
            // SourceEnum types by number.
            get { return (JCP.SourceEnum)Source; }
            set { Source = (Core.Data.SearchResultItem.SourceEnum)value; }
        }

        // The minimum this item refers to, by its ID (Minimum reads the document).
        int ITransferItemDoc.MinimumID
        {
            // Kept on Cache rather than in an attribute declared here.
            get { return Cache.MinimumID; }
            set { Cache.MinimumID = value; }
        }

        int ITransferItemDoc.ReplacesCoverageID
        {
            get { return ReplacesCoverageID; }
            set { Cache.ReplacesCoverageID = value; }
        }

        bool ITransferItemDoc.AdditionalZeroDecimalTest
        {
            set { Cache.AdditionalZeroDecimalTest = value; }
        }

        /// <summary>
        /// Read-only, and computed by GetAnnualDeprecPercent on every read.
        /// </summary>
        double ITransferItemDoc.AnnualDeprecPercent => GetAnnualDeprecPercent();

        JPL.CovBaseType ITransferItemDoc.CoverageBaseType
        {
            get { return (JPL.CovBaseType)CoverageBaseType; }
            set { CoverageBaseType = (Ixrerio.Data.CovBaseType)value; }
        }

        JPL.AdditionalCovType ITransferItemDoc.AdditionalCoverageType
        {
            get { return (JPL.AdditionalCovType)AdditionalCoverageType; }
            set { AdditionalCoverageType = (Ixrerio.Data.AdditionalCovType)value; }
        }

        // Percent, Amount and Age have the same numbers in both enums; Unknown is Unknown; a custom schedule is
        // a type this document does not store, and reads back as Unknown.
        JPL.DeprecType ITransferItemDoc.DeprecType
        {
            // Everything except Unknown on read, and except CustomSchedule and Unknown on write,
            // is cast by number. Setting CustomSchedule and then reading therefore gives Unknown,
            // not CustomSchedule.
            get { return DeprecType == Core.Data.Estimation.DeprecType.Unknown ? JPL.DeprecType.Unknown : (JPL.DeprecType)DeprecType; }
            set { DeprecType = value == JPL.DeprecType.CustomSchedule || value == JPL.DeprecType.Unknown ? Core.Data.Estimation.DeprecType.Unknown : (Core.Data.Estimation.DeprecType)value; }
        }

        // The use (Normal, Light, Heavy, New, InsReplaced) is the condition (Average, AboveAverage,
        // BelowAverage, New, InsReplaced) under the same numbers, as the project's summary references keep it.
        JPL.DeprecCondition ITransferItemDoc.DeprecCondition
        {
            get { return (JPL.DeprecCondition)DeprecUse; }
            set { DeprecUse = (Core.Data.Estimation.DeprecUse)value; }
        }

        JCP.SalvageType ITransferItemDoc.SalvageType
        {
            get { return (JCP.SalvageType)SalvageType; }
            set { SalvageType = (Core.Data.Estimation.SalvageType)value; }
        }

        JCP.ItemAvailabilityType ITransferItemDoc.Availability
        {
            get { return (JCP.ItemAvailabilityType)Availability; }
            set { Availability = (Core.Data.Estimation.ItemAvailabilityType)value; }
        }

        JCP.ItemAutoCreatedType ITransferItemDoc.ItemAutoCreated
        {
            get { return (JCP.ItemAutoCreatedType)ItemAutoCreated; }
            set { ItemAutoCreated = (Ixrerio.Data.ProjDoc.ItemAutoCreatedType)value; }
        }

        DateTime ITransferItemDoc.DateTimeStamp
        {
            // The getter takes the stored XWDateTime's DateTime. The setter wraps the given value
            // in a new XWDateTime and replaces the stored one.
            get { return DateTimeStamp.DateTime; }
            set { DateTimeStamp = new XWDateTime(value); }
        }

        DateTime ITransferItemDoc.RecievedStamp
        {
            get { return RecievedStamp.DateTime; }
            set { RecievedStamp = new XWDateTime(value); }
        }

        JPL.TagCollection ITransferItemDoc.Tags
        {
            // Tags cross between the two TagCollection types through their string form: one side's
            // ToString is parsed by the other's constructor, so both must use the same text
            // format. Setting null throws, because ToString is called on the value.
            get { return new JPL.TagCollection(Tags.ToString()); }
            set { Tags = new Core.Data.TagCollection(value.ToString()); }
        }

        Jalterel.Core.Collections.IReadOnlySet<int> ITransferItemDoc.Replaces
        {
            // The getter wraps Replaces in a read-only set. The setter builds a fresh IDRefList
            // from the values and assigns it, replacing the whole list. For example, setting {3,
            // 5} leaves exactly 3 and 5.
            get { return new Jalterel.Core.Collections.ReadOnlySet<int>(Replaces); }
            set { IDRefList ids = new IDRefList(); ids.AddRange(value); Replaces = ids; }
        }

        JCP.ISearchResultItem ITransferItemDoc.SearchResultItem => SearchResultItem;

        JCP.ISearchResultItem ITransferItemDoc.MILRetiredInfo
        {
            get { return MILRetiredInfo; }
            // The setter casts to Core.Data.SearchResultItem, so an ISearchResultItem of any other
            // class throws InvalidCastException; null passes through the cast.
            set { MILRetiredInfo = (Core.Data.SearchResultItem)value; }
        }

        ProjDoc.IHistoryDoc ITransferItemDoc.History => History;
        ProjDoc.IItemNoteDoc ITransferItemDoc.ItemNote => ItemNote;
        ProjDoc.IItemImageDoc ITransferItemDoc.ItemImage => ItemImage;
        ProjDoc.IItemSoundDoc ITransferItemDoc.ItemSound => ItemSound;
        ProjDoc.IRestoredMaterialsDoc ITransferItemDoc.RestoredMaterials => RestoredMaterials;
        JCP.ABSymbolTree3Doc.IABSymbolTree3Doc ITransferItemDoc.LinXpertVars => LinXpertVars;
        /// <summary>
        /// Items and ChildItems both return this same Items document.
        /// </summary>
        ITransferItemsDoc ITransferItemDoc.Items => Items;
        ITransferItemActivitiesDoc ITransferItemDoc.ItemActivities => ItemActivities;

        // This document keeps one collection of items under it (a header's items); ChildItems reads the same.
        ITransferItemsDoc ITransferItemDoc.ChildItems => Items;

        /// <summary>
        /// This item paired with its container (TransferExtensions.GetSumItemFromTransferItem reads it so).
        /// </summary>
        public ITransferContainerWithItem ToContainer() => new TransferContainerWithItem(this, Container);
    }

    public partial class TransferItemActivitiesDoc : ITransferItemActivitiesDoc
    {
        /// <summary>
        /// Implemented explicitly, so Items and CreateItem here are reachable only through the
        /// ICollectionDoc interface type.
        /// </summary>
        IList<ITransferItemActivityDoc> JPL.ICollectionDoc<ITransferItemActivityDoc>.Items => new XactDocList<ITransferItemActivityDoc, TransferItemActivityDoc>(this);
        ITransferItemActivityDoc JPL.ICollectionDoc<ITransferItemActivityDoc>.CreateItem() => new TransferItemActivityDoc();
    }

    public partial class TransferItemActivityDoc : ITransferItemActivityDoc
    {
        private static readonly XMLTag ATTR_FACTOR_J = XMLTagStrings.GetTag("factor");

        public int? Factor
        {
            // A missing attribute reads as null, and setting null removes the attribute, so a
            // never-set factor and a cleared one read the same. For example, Factor = 3 writes 3,
            // and a later Factor = null reads back null.
            get { return AttributeExists(ATTR_FACTOR_J) ? ReadInt(ATTR_FACTOR_J) : (int?)null; }
            set { if (value.HasValue) Write(ATTR_FACTOR_J, value.Value); else RemoveAttribute(ATTR_FACTOR_J); }
        }

        ITransferItemAssembliesDoc ITransferItemActivityDoc.ItemAssemblies => ItemAssemblies;
    }

    public partial class TransferItemAssembliesDoc : ITransferItemAssembliesDoc
    {
        IList<ITransferItemAssemblyDoc> JPL.ICollectionDoc<ITransferItemAssemblyDoc>.Items => new XactDocList<ITransferItemAssemblyDoc, TransferItemAssemblyDoc>(this);
        ITransferItemAssemblyDoc JPL.ICollectionDoc<ITransferItemAssemblyDoc>.CreateItem() => new TransferItemAssemblyDoc();
    }

    public partial class TransferItemAssemblyDoc : ITransferItemAssemblyDoc
    {
    }

    public partial class TransferCategoriesDoc : ITransferCategoriesDoc
    {
        public IList<ITransferCategoryDoc> Items => new XactDocList<ITransferCategoryDoc, TransferCategoryDoc>(this);
        public ITransferCategoryDoc CreateItem() => new TransferCategoryDoc();
    }

    public partial class TransferCategoryDoc : ITransferCategoryDoc
    {
        private static readonly XMLTag ATTR_CAT_ID_J = XMLTagStrings.GetTag("catId");

        public string CatId
        {
            get { return ReadString(ATTR_CAT_ID_J); }
            set { Write(ATTR_CAT_ID_J, value); }
        }

        JPL.CovBaseType? ITransferCategoryDoc.MiscCovType
        {
            // Null maps to null in both directions, and a present value is cast by number.
            get { return Cache.MiscCovType.HasValue ? (JPL.CovBaseType)Cache.MiscCovType.Value : (JPL.CovBaseType?)null; }
            set { Cache.MiscCovType = value.HasValue ? (Ixrerio.Data.CovBaseType)value.Value : (Ixrerio.Data.CovBaseType?)null; }
        }
    }

    public partial class TransferComponentsDoc : ITransferComponentsDoc
    {
        ITransferLaborComponentsDoc ITransferComponentsDoc.LaborComponents => LaborComponents;
        ITransferMaterialComponentsDoc ITransferComponentsDoc.MaterialComponents => MaterialComponents;
        ITransferEquipmentComponentsDoc ITransferComponentsDoc.EquipmentComponents => EquipmentComponents;

        // Components are found by their ID and typed from their element, as an assembly's Component is.
        ITransferComponentDoc ITransferComponentsDoc.GetByID(int id)
        {
            // The ID is formatted with the invariant culture, so the lookup text does not depend
            // on the current culture; for example, 1234 is always "1234". The found element is
            // first read into a plain XactDoc so that its tag can be checked.
            var doc = new XactDoc();
            if (!GetDocFromID(id.ToString(CultureInfo.InvariantCulture), doc))
                return null;
            XMLTag tag = doc.DocTag;
            // The tag chooses the subclass. An element whose tag matches none of the three, like
            // an ID that is not found, gives null.
            TransferComponentDoc cmp = tag == TransferMaterialComponentDoc.TAG_ID ? new TransferMaterialComponentDoc()
                : tag == TransferLaborComponentDoc.TAG_ID ? new TransferLaborComponentDoc()
                : tag == TransferEquipmentComponentDoc.TAG_ID ? (TransferComponentDoc)new TransferEquipmentComponentDoc()
                : null;
            if (cmp != null)
                cmp.CloneReferenceFrom(doc);
            return cmp;
        }
    }

    public abstract partial class TransferComponentDoc : ITransferComponentDoc
    {
        private static readonly XMLTag ATTR_PL_ID_J = XMLTagStrings.GetTag("plID");
        private static readonly XMLTag ATTR_PL_FEE_TAGS_J = XMLTagStrings.GetTag("plFeeTags");
        /// <summary>
        /// Holds the converted fee tags, separate from plFeeTags, which keeps the price list's raw
        /// text.
        /// </summary>
        private static readonly XMLTag ATTR_FEE_TAGS_J = XMLTagStrings.GetTag("feeTags");

        /// <summary>
        /// The component's ID within the price set file it came from.
        /// </summary>
        public string PLId
        {
            get { return ReadString(ATTR_PL_ID_J); }
            set { Write(ATTR_PL_ID_J, value); }
        }

        /// <summary>
        /// The fee tags as the price list file holds them (raw text).
        /// </summary>
        public string PLFeeTags
        {
            get { return ReadString(ATTR_PL_FEE_TAGS_J); }
            set { Write(ATTR_PL_FEE_TAGS_J, value); }
        }

        // The unit price the assemblies price from: the unit price of material and equipment, the base of
        // labor (TransferLaborComponentDoc).
        public virtual double BaseUnitPrice
        {
            get { return UnitPrice; }
            set { UnitPrice = value; }
        }

        int ITransferComponentDoc.ID
        {
            get { return ID; }
            // The getter reads the ID property, while the setter writes the ID attribute directly.
            set { Write(ATTR_ID, value); }
        }

        string ITransferComponentDoc.ContentsFlagString
        {
            get { return ContentsFlagString; }
            set { Write(ATTR_CONTENTS_FLAG, value); }
        }

        // The fee tags converted with their definitions; Tags (the plain comma list) is another attribute.
        List<TagNameAndValue> ITransferComponentDoc.Tags
        {
            // Each read parses the attribute into a new list, so changes to the returned list are
            // not stored until the list is assigned back.
            get { return TagNameAndValue.ListFromString(ReadString(ATTR_FEE_TAGS_J)); }
            set { Write(ATTR_FEE_TAGS_J, TagNameAndValue.ListToString(value)); }
        }

        JPL.WorkersCompType ITransferComponentDoc.WorkersCompType
        {
            // Only Percent maps to Percent; any other value on either side becomes Amount.
            get { return WorkersCompType == Ixrerio.Data.WorkersCompType.Percent ? JPL.WorkersCompType.Percent : JPL.WorkersCompType.Amount; }
            set { WorkersCompType = value == JPL.WorkersCompType.Percent ? Ixrerio.Data.WorkersCompType.Percent : Ixrerio.Data.WorkersCompType.Amount; }
        }
    }

    public partial class TransferLaborComponentDoc : ITransferLaborComponentDoc
    {
        public override double BaseUnitPrice
        {
            // For labor, the price the assemblies use is Base, not UnitPrice.
            get { return Base; }
            set { Base = value; }
        }

        JPL.LaborEfficienciesType ITransferLaborComponentDoc.LaborEfficiency
        {
            // Cast by number in both directions.
            get { return (JPL.LaborEfficienciesType)LaborEfficiency; }
            set { LaborEfficiency = (Ixrerio.Data.LaborEfficienciesType)value; }
        }

        ProjDoc.IBurdenTaxesDoc ITransferLaborComponentDoc.BurdenTaxes => BurdenTaxes;
    }

    public partial class TransferMaterialComponentDoc : ITransferMaterialComponentDoc
    {
    }

    public partial class TransferEquipmentComponentDoc : ITransferEquipmentComponentDoc
    {
    }

    public partial class TransferLaborComponentsDoc : ITransferLaborComponentsDoc
    {
        public IList<ITransferLaborComponentDoc> Items => new XactDocList<ITransferLaborComponentDoc, TransferLaborComponentDoc>(this);
        public ITransferLaborComponentDoc CreateItem() => new TransferLaborComponentDoc();
    }

    public partial class TransferMaterialComponentsDoc : ITransferMaterialComponentsDoc
    {
        public IList<ITransferMaterialComponentDoc> Items => new XactDocList<ITransferMaterialComponentDoc, TransferMaterialComponentDoc>(this);
        public ITransferMaterialComponentDoc CreateItem() => new TransferMaterialComponentDoc();
    }

    public partial class TransferEquipmentComponentsDoc : ITransferEquipmentComponentsDoc
    {
        public IList<ITransferEquipmentComponentDoc> Items => new XactDocList<ITransferEquipmentComponentDoc, TransferEquipmentComponentDoc>(this);
        public ITransferEquipmentComponentDoc CreateItem() => new TransferEquipmentComponentDoc();
    }

    public partial class TransferMinimumsDoc : ITransferMinimumsDoc
    {
        public IList<ITransferMinimumDoc> Items => new XactDocList<ITransferMinimumDoc, TransferMinimumDoc>(this);
        public ITransferMinimumDoc CreateItem() => new TransferMinimumDoc();
    }

    public partial class TransferMinimumDoc : ITransferMinimumDoc
    {
        private static readonly XMLTag ATTR_APPLY_MODIFIED_J = XMLTagStrings.GetTag("applyModified");
        private static readonly XMLTag ATTR_PL_ID_J = XMLTagStrings.GetTag("plID");

        public bool ApplyModified
        {
            get { return ReadBool(ATTR_APPLY_MODIFIED_J); }
            set { Write(ATTR_APPLY_MODIFIED_J, value); }
        }

        int ITransferMinimumDoc.ID
        {
            get { return ID; }
            set { ID = value; }
        }

        /// <summary>
        /// The minimum's ID within the price set file it came from.
        /// </summary>
        public string PLId
        {
            get { return ReadString(ATTR_PL_ID_J); }
            set { Write(ATTR_PL_ID_J, value); }
        }

        // Null is an amount that is not locked (LockedAmount reads 0 then).
        double? ITransferMinimumDoc.LockedAmount
        {
            // Reads null whenever Locked is false, whatever amount is stored. A value is set
            // through SetLockedAmount, and null removes the locked-amount attribute.
            get { return Locked ? LockedAmount : (double?)null; }
            set { if (value.HasValue) SetLockedAmount(value.Value); else RemoveAttribute(ATTR_LOCKED_AMOUNT); }
        }

        JPL.CovBaseType ITransferMinimumDoc.CoverageBaseType
        {
            get { return (JPL.CovBaseType)CoverageBaseType; }
            set { CoverageBaseType = (Ixrerio.Data.CovBaseType)value; }
        }

        JPL.AdditionalCovType ITransferMinimumDoc.AdditionalCoverageType
        {
            get { return (JPL.AdditionalCovType)AdditionalCoverageType; }
            set { AdditionalCoverageType = (Ixrerio.Data.AdditionalCovType)value; }
        }
    }

    public partial class TransferSupportingEventDoc : ITransferSupportingEventBaseDoc
    {
        /// <summary>
        /// Uses the same "plID" attribute name that components and minimums use for their
        /// price-list IDs.
        /// </summary>
        private static readonly XMLTag ATTR_PL_ID_J = XMLTagStrings.GetTag("plID");

        /// <summary>
        /// The event's ID within the price set file it came from.
        /// </summary>
        public string PLId
        {
            get { return ReadString(ATTR_PL_ID_J); }
            set { Write(ATTR_PL_ID_J, value); }
        }
    }

    public partial class TransferSupportingEventsDoc : ITransferSupportingEventsDoc
    {
        // The division lists over the same LAB, MAT and EQU elements as LaborSupportingEvents and the others.
        ITransferLaborSupportingEventsDoc ITransferSupportingEventsDoc.LaborSupportingEvents => new TransferLaborSupportingEventsDoc(this);
        /// <summary>
        /// Each read builds a new division document over this one, so no reference is kept between
        /// reads.
        /// </summary>
        ITransferMaterialSupportingEventsDoc ITransferSupportingEventsDoc.MaterialSupportingEvents => new TransferMaterialSupportingEventsDoc(this);
        ITransferEquipmentSupportingEventsDoc ITransferSupportingEventsDoc.EquipmentSupportingEvents => new TransferEquipmentSupportingEventsDoc(this);

        // Events are found by their ID, as an assembly's SuppEvent is.
        ITransferSupportingEventBaseDoc ITransferSupportingEventsDoc.GetByID(int id)
        {
            // The found element is read straight into a TransferSupportingEventDoc, with no tag
            // check, so the result does not say which division the event belongs to. An ID that is
            // not found gives null.
            var doc = new TransferSupportingEventDoc();
            return GetDocFromID(id.ToString(CultureInfo.InvariantCulture), doc) ? doc : null;
        }
    }
}
