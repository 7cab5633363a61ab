/*
 * Exposes the project document classes through the Jalterel SollaTro interfaces using explicit
 * implementations, so their own members keep their own types. Getters forward to the class's
 * properties. Setters turn interface values into the document's forms: DateTime values are wrapped
 * in XWDateTime with a save format, enums are cast between the two enum families, and file and
 * logo fields are routed through SetFile and SetLogo. Each collection document builds a new
 * XactDocList wrapper over itself every time Items is read, and its CreateItem returns a fresh
 * entry of the matching concrete type.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Jalterel.Core.Project.SollaTro;
using IImageDoc = Jalterel.Core.Project.SollaTro.IImageDoc;
using IItemDoc = Jalterel.Core.Project.SollaTro.IItemDoc;
using IItemsDoc = Jalterel.Core.Project.SollaTro.IItemsDoc;

namespace Core.Data.SollaTro
{
    // The documents of this part as the Jalterel.Core.Project.SollaTro interfaces, which the copy
    // helpers there (Jalterel.Core.Project.Extensions.SollaTro) work through. A collection's Items
    // is a live list over its child elements; CreateItem gives an unattached item to add to Items.

    public partial class ProjectDoc : IProjectDoc
    {
        /// <summary>
        /// The getter reads the DocVersion property, but the setter writes the attribute under
        /// ATTR_DOC_VERSION through Write instead of assigning a property.
        /// </summary>
        int IProjectDoc.DocVersion { get => DocVersion; set => Write(ATTR_DOC_VERSION, value); }
        IProjectInfoDoc IProjectDoc.ProjectInfo => ProjectInfo;
        IInventoryHistoryDoc IProjectDoc.InventoryHistory => InventoryHistory;
        IAdditionalInfoHistoryDoc IProjectDoc.AdditionalInfoHistory => AdditionalInfoHistory;
        IReportsHistoryDoc IProjectDoc.ReportsHistory => ReportsHistory;
        IReceiptsHistoryDoc IProjectDoc.ReceiptsHistory => ReceiptsHistory;
    }

    public partial class ProjectInfoDoc : IProjectInfoDoc
    {
        /// <summary>
        /// Creation time is wrapped with SaveFormat.DateTime, while the date of loss below uses
        /// SaveFormat.Date. Keep each setter's format when editing, since the two fields are stored
        /// differently.
        /// </summary>
        DateTime IProjectInfoDoc.CreationDate { get => CreationDate.DateTime; set => CreationDate = new XWDateTime(value, SaveFormat.DateTime); }
        DateTime IProjectInfoDoc.DateOfLoss { get => DateOfLoss.DateTime; set => DateOfLoss = new XWDateTime(value, SaveFormat.Date); }
        /// <summary>
        /// The three Old* claim rep fields pass straight through to same-named properties, with no
        /// conversion either way.
        /// </summary>
        string IProjectInfoDoc.OldClaimRepName { get => OldClaimRepName; set => OldClaimRepName = value; }
        string IProjectInfoDoc.OldClaimRepPhone { get => OldClaimRepPhone; set => OldClaimRepPhone = value; }
        string IProjectInfoDoc.OldClaimRepEmail { get => OldClaimRepEmail; set => OldClaimRepEmail = value; }
        ICompanyHeaderDoc IProjectInfoDoc.CompanyHeaderDoc => CompanyHeaderDoc;
        IClaimRepDoc IProjectInfoDoc.ClaimRepDoc => ClaimRepDoc;
    }

    public partial class ClaimRepDoc : IClaimRepDoc { }

    // Each logo field is written through SetLogo with the others as they stand, so the attachment
    // type follows the extension and a null logo keeps the -1 size.
    public partial class CompanyHeaderDoc : ICompanyHeaderDoc
    {
        /// <summary>
        /// Each setter reads the other four values from the class's properties at the moment it
        /// runs. After setting LogoWidth to 200, a later LogoHeight set therefore calls SetLogo
        /// with width 200.
        /// </summary>
        byte[] ICompanyHeaderDoc.LogoBytes { get => LogoBytes; set => SetLogo(value, LogoWidth, LogoHeight, LogoExtension, LogoTitle); }
        int ICompanyHeaderDoc.LogoWidth { get => LogoWidth; set => SetLogo(LogoBytes, value, LogoHeight, LogoExtension, LogoTitle); }
        int ICompanyHeaderDoc.LogoHeight { get => LogoHeight; set => SetLogo(LogoBytes, LogoWidth, value, LogoExtension, LogoTitle); }
        string ICompanyHeaderDoc.LogoExtension { get => LogoExtension; set => SetLogo(LogoBytes, LogoWidth, LogoHeight, value, LogoTitle); }
        string ICompanyHeaderDoc.LogoTitle { get => LogoTitle; set => SetLogo(LogoBytes, LogoWidth, LogoHeight, LogoExtension, value); }
    }

    public abstract partial class BaseHistoryEntryDoc : IBaseHistoryEntryDoc
    {
        /// <summary>
        /// Created and accepted-agreement times are written as attributes through Write, while
        /// completed and received times assign their properties; both paths wrap the value in
        /// XWDateTime.
        /// </summary>
        DateTime IBaseHistoryEntryDoc.CreatedDateTime { get => CreatedDateTime.DateTime; set => Write(ATTR_CREATED_DATETIME, new XWDateTime(value, SaveFormat.DateTime)); }
        DateTime IBaseHistoryEntryDoc.CompletedDateTime { get => CompletedDateTime.DateTime; set => CompletedDateTime = new XWDateTime(value, SaveFormat.DateTime); }
        DateTime IBaseHistoryEntryDoc.ReceivedDateTime { get => ReceivedDateTime.DateTime; set => ReceivedDateTime = new XWDateTime(value, SaveFormat.DateTime); }
        /// <summary>
        /// The offset is dropped by taking UtcDateTime before wrapping with SaveFormat.TimeZone.
        /// For example, 14:00 at +02:00 is stored as 12:00 UTC. The getter returns
        /// AcceptedAgreementDate as the class holds it.
        /// </summary>
        DateTimeOffset IBaseHistoryEntryDoc.AcceptedAgreementDate { get => AcceptedAgreementDate; set => Write(ATTR_ACCEPTED_AGREEMENT_DATE, new XWDateTime(value.UtcDateTime, SaveFormat.TimeZone)); }
        IRoomsDoc IBaseHistoryEntryDoc.Rooms => Rooms;
        IItemFieldMapDoc IBaseHistoryEntryDoc.ItemFieldMap => ItemFieldMap;
    }

    public partial class BaseRequestResponseHistoryEntryDoc : IBaseRequestResponseHistoryEntryDoc { }
    public partial class AdditionalInfoHistoryEntryDoc : IAdditionalInfoHistoryEntryDoc { }
    public partial class InventoryHistoryEntryDoc : IInventoryHistoryEntryDoc
    {
        /// <summary>
        /// Entry documents expose their child collections read-only. Callers change the contents
        /// through the returned collection's Items rather than replacing it.
        /// </summary>
        IDocumentsDoc IInventoryHistoryEntryDoc.Documents => Documents;
    }

    public partial class ReceiptsHistoryEntryDoc : IReceiptsHistoryEntryDoc
    {
        IReceiptsDoc IReceiptsHistoryEntryDoc.Receipts => Receipts;
    }

    public partial class ReportsHistoryEntryDoc : IReportsHistoryEntryDoc
    {
        IReportsDoc IReportsHistoryEntryDoc.Reports => Reports;
    }

    // File name and data go through SetFile, as the document's own writers do.
    public partial class DocumentDoc : IDocumentDoc
    {
        /// <summary>
        /// Renaming passes the current Data to SetFile, so the content is kept. Setting Data passes
        /// the current FileName, so the name is kept.
        /// </summary>
        string IDocumentDoc.FileName { get => FileName; set => SetFile(value, Data); }
        byte[] IDocumentDoc.Data { get => Data; set => SetFile(FileName, value); }
    }

    public partial class ImageDoc : IImageDoc
    {
        string IImageDoc.FileName { get => FileName; set => SetFile(value, Data); }
        byte[] IImageDoc.Data { get => Data; set => SetFile(FileName, value); }
        /// <summary>
        /// DateTaken keeps time of day (SaveFormat.DateTime). DatePurchased on receipts uses
        /// SaveFormat.Date.
        /// </summary>
        DateTime IImageDoc.DateTaken { get => DateTaken.DateTime; set => DateTaken = new XWDateTime(value, SaveFormat.DateTime); }
    }

    public partial class ReceiptDoc : IReceiptDoc
    {
        string IReceiptDoc.FileName { get => FileName; set => SetFile(value, Data); }
        byte[] IReceiptDoc.Data { get => Data; set => SetFile(FileName, value); }
        /// <summary>
        /// Receipts follow the same SetFile pairing as documents and images, so name and data
        /// always reach SetFile together.
        /// </summary>
        DateTime IReceiptDoc.DatePurchased { get => DatePurchased.DateTime; set => DatePurchased = new XWDateTime(value, SaveFormat.Date); }
    }

    public partial class ItemDoc : IItemDoc
    {
        IImagesDoc IItemDoc.Images => Images;
        IItemReceiptInfosDoc IItemDoc.ReceiptInfos => ReceiptInfos;
        /// <summary>
        /// These enum conversions are plain numeric casts in both directions, matched by underlying
        /// value rather than by name. A value with no counterpart in the other enum still converts
        /// without an error, carrying its number across unchanged.
        /// </summary>
        Jalterel.Core.Project.MethodEnum IItemDoc.PurchaseMethod { get => (Jalterel.Core.Project.MethodEnum)PurchaseMethod; set => PurchaseMethod = (MethodEnum)value; }
        Jalterel.Core.Project.SollaTro.BusinessUseEnum IItemDoc.BusinessUse { get => (Jalterel.Core.Project.SollaTro.BusinessUseEnum)BusinessUse; set => BusinessUse = (BusinessUseEnum)value; }
        // The interface's Condition stands where the item keeps its depreciation use ("use").
        Jalterel.Core.Pricelist.DeprecCondition IItemDoc.Condition { get => (Jalterel.Core.Pricelist.DeprecCondition)Use; set => Use = (Core.Data.Estimation.DeprecUse)value; }
    }

    public partial class ItemReceiptInfoDoc : IItemReceiptInfoDoc { }
    public partial class ItemFieldMapEntryDoc : IItemFieldMapEntryDoc
    {
        /// <summary>
        /// MappedValue comes back as a LocalizedStringDoc, whose translations are reached through
        /// its own Items list.
        /// </summary>
        ILocalizedStringDoc IItemFieldMapEntryDoc.MappedValue => MappedValue;
    }

    public partial class StringTranslationDoc : IStringTranslationDoc { }
    public partial class ReportFileInfoDoc : IReportFileInfoDoc { }
    public partial class RoomDoc : IRoomDoc
    {
        IItemsDoc IRoomDoc.Items => Items;
        IRoomSettingsDoc IRoomDoc.Settings => Settings;
        IImagesDoc IRoomDoc.Images => Images;
    }

    public partial class RoomSettingsDoc : IRoomSettingsDoc { }

    public partial class AdditionalInfoHistoryDoc : IAdditionalInfoHistoryDoc
    {
        /// <summary>
        /// Items is a new wrapper on every read. Reading it inside a loop condition builds one
        /// wrapper per check, so take it once into a local when iterating.
        /// </summary>
        public IList<IAdditionalInfoHistoryEntryDoc> Items => new XactDocList<IAdditionalInfoHistoryEntryDoc, AdditionalInfoHistoryEntryDoc>(this);
        /// <summary>
        /// The entry returned here belongs to no history until it is added to Items.
        /// </summary>
        public IAdditionalInfoHistoryEntryDoc CreateItem() => new AdditionalInfoHistoryEntryDoc();
    }

    public partial class InventoryHistoryDoc : IInventoryHistoryDoc
    {
        public IList<IInventoryHistoryEntryDoc> Items => new XactDocList<IInventoryHistoryEntryDoc, InventoryHistoryEntryDoc>(this);
        public IInventoryHistoryEntryDoc CreateItem() => new InventoryHistoryEntryDoc();
    }

    public partial class ReceiptsHistoryDoc : IReceiptsHistoryDoc
    {
        public IList<IReceiptsHistoryEntryDoc> Items => new XactDocList<IReceiptsHistoryEntryDoc, ReceiptsHistoryEntryDoc>(this);
        public IReceiptsHistoryEntryDoc CreateItem() => new ReceiptsHistoryEntryDoc();
    }

    public partial class ReportsHistoryDoc : IReportsHistoryDoc
    {
        public IList<IReportsHistoryEntryDoc> Items => new XactDocList<IReportsHistoryEntryDoc, ReportsHistoryEntryDoc>(this);
        public IReportsHistoryEntryDoc CreateItem() => new ReportsHistoryEntryDoc();
    }

    public partial class DocumentsDoc : IDocumentsDoc
    {
        public IList<IDocumentDoc> Items => new XactDocList<IDocumentDoc, DocumentDoc>(this);
        public IDocumentDoc CreateItem() => new DocumentDoc();
    }

    public partial class ImagesDoc : IImagesDoc
    {
        public IList<IImageDoc> Items => new XactDocList<IImageDoc, ImageDoc>(this);
        public IImageDoc CreateItem() => new ImageDoc();
    }

    public partial class ReceiptsDoc : IReceiptsDoc
    {
        public IList<IReceiptDoc> Items => new XactDocList<IReceiptDoc, ReceiptDoc>(this);
        public IReceiptDoc CreateItem() => new ReceiptDoc();
    }

    public partial class ReportsDoc : IReportsDoc
    {
        /// <summary>
        /// The data setter takes the file name from the stored ATTR_FILE_NAME attribute through
        /// ReadString rather than from a property, so new report data is paired with the name
        /// already saved.
        /// </summary>
        byte[] IReportsDoc.Data { get => Data; set => SetFile(ReadString(ATTR_FILE_NAME), value); }
        /// <summary>
        /// Report file infos are a separate child list; setting Data does not add to or change
        /// them.
        /// </summary>
        public IList<IReportFileInfoDoc> Items => new XactDocList<IReportFileInfoDoc, ReportFileInfoDoc>(this);
        public IReportFileInfoDoc CreateItem() => new ReportFileInfoDoc();
    }

    public partial class ItemsDoc : IItemsDoc
    {
        /// <summary>
        /// Rooms list their items here; an item's images and receipt infos are nested collections
        /// reached through ItemDoc.
        /// </summary>
        public IList<IItemDoc> Items => new XactDocList<IItemDoc, ItemDoc>(this);
        public IItemDoc CreateItem() => new ItemDoc();
    }

    public partial class ItemReceiptInfosDoc : IItemReceiptInfosDoc
    {
        public IList<IItemReceiptInfoDoc> Items => new XactDocList<IItemReceiptInfoDoc, ItemReceiptInfoDoc>(this);
        public IItemReceiptInfoDoc CreateItem() => new ItemReceiptInfoDoc();
    }

    public partial class ItemFieldMapDoc : IItemFieldMapDoc
    {
        /// <summary>
        /// Field map entries are listed per history entry, since BaseHistoryEntryDoc exposes
        /// ItemFieldMap.
        /// </summary>
        public IList<IItemFieldMapEntryDoc> Items => new XactDocList<IItemFieldMapEntryDoc, ItemFieldMapEntryDoc>(this);
        public IItemFieldMapEntryDoc CreateItem() => new ItemFieldMapEntryDoc();
    }

    public partial class LocalizedStringDoc : ILocalizedStringDoc
    {
        /// <summary>
        /// Each translation of a localized string is one child element, listed in the order the
        /// wrapper reads them.
        /// </summary>
        public IList<IStringTranslationDoc> Items => new XactDocList<IStringTranslationDoc, StringTranslationDoc>(this);
        public IStringTranslationDoc CreateItem() => new StringTranslationDoc();
    }

    public partial class RoomsDoc : IRoomsDoc
    {
        public IList<IRoomDoc> Items => new XactDocList<IRoomDoc, RoomDoc>(this);
        /// <summary>
        /// Rooms are the top collection of a history entry; items, room settings and room images
        /// hang below each RoomDoc.
        /// </summary>
        public IRoomDoc CreateItem() => new RoomDoc();
    }
}
