/*
 * Root project document interface: exposes the sub-documents of an estimate, from info, contacts
 * and phases through images, payments, claims and settings, plus the sketch document and two
 * sketch byte arrays. Sub-documents are get-only, while LastInProgressDate and both sketch byte
 * arrays can be replaced. The Get overloads all take an int ID and differ only by out type, and
 * UseFixedCodeForDefect answers per DefectFlags member.
 */
namespace Jalterel.Core.Project
{
    using global::Sketch.CoreInterface;

    public interface IProjectDoc
    {
        /// <summary>
        /// Sketch document object; SketchElement and OldSketchElement hold separate byte arrays.
        /// </summary>
        IDocument SketchDocument { get; }

        /// <summary>
        /// Settable, unlike the get-only sub-document properties around it.
        /// </summary>
        System.DateTime LastInProgressDate { get; set; }

        ProjDoc.IProjInfoDoc Info { get; }

        ProjDoc.IAdmDoc Adm { get; }

        ProjDoc.IPrmDoc Prm { get; }

        ProjDoc.IContactsDoc Contacts { get; }

        ProjDoc.IPhasesLevDoc Phases { get; }

        ProjDoc.IGroupingDoc RootGroup { get; }

        ProjDoc.IPersonalGroupingDoc PersonalRootGroup { get; }

        ProjDoc.IEmbeddedPLDoc EmbeddedPL { get; }

        ProjDoc.IProjImagesDoc Images { get; }

        ProjDoc.IProjVideosDoc Videos { get; }

        SystemDoc.IRoofMeasurementsDoc RoofMeasurements { get; }

        SystemDoc.IPropertyMeasurementsDoc PropertyMeasurements { get; }

        SystemDoc.IInteriorMeasurementsDoc InteriorMeasurements { get; }

        /// <summary>
        /// Qualified as Sketch.ISketchUnderlayImagesDoc, a namespace other than ProjDoc or
        /// SystemDoc.
        /// </summary>
        Sketch.ISketchUnderlayImagesDoc SketchUnderlayImages { get; }

        ProjDoc.IAuditEntriesDoc AuditEntries { get; }

        byte[] SketchElement { get; set; }

        /// <summary>
        /// A second settable sketch byte array, kept alongside SketchElement rather than in place
        /// of it.
        /// </summary>
        byte[] OldSketchElement { get; set; }

        ProjDoc.ISessionStatsDoc SessionStats { get; }

        ProjDoc.IAttachmentsDoc Attachments { get; }

        ProjDoc.IAttachedDocuments AttachedDocs { get; }

        ProjDoc.IXNetInfoDoc XNetInfo { get; }

        ProjDoc.IFormsContainerDoc FormsInfo { get; }

        ProjDoc.IQBAccountsDoc QBAccounts { get; }

        ProjDoc.IPaymentTrackerDoc PaymentTracker { get; }

        ProjDoc.IEstChangesDoc EstChanges { get; }

        ProjDoc.ILMPayment LMPayment { get; }

        ProjDoc.IProjWorkOrdersDoc ProjWorkOrders { get; }

        ChecklistDoc.IChecklistDoc Checklist { get; }

        ProjDoc.IProjReportColsDoc ProjReportCols { get; }

        ClaimDoc.IClaimInfoDoc ClaimInfo { get; }

        ProjDoc.VelroFenInfoDoc XactInfo { get; }

        ProjDoc.IInspectAuditDoc InspectionAudit { get; }

        ProjDoc.IViolationHistoryDoc ViolationHistory { get; }

        ProjDoc.IProjectSetting Setting { get; }

        ProjDoc.ITagReportDoc TagReport { get; }

        ProjDoc.IExportContentsItemsRecordsDoc ExportRecords { get; }

        ProjDoc.ISFPurchaseOrderDoc SFPurchaseOrder { get; }

        ProjDoc.IForty8HrInspection Forty8HrInspectionDoc { get; }

        ProjDoc.IXIDownloadsDoc XIDownloadsDoc { get; }

        ProjDoc.ICustomItemsDoc CustomItems { get; }

        ProjDoc.IVendorRequestsDoc VendorRequests { get; }

        ProjDoc.IVendorInvoicesDoc VendorInvoices { get; }

        ProjDoc.IVIRoofsDoc RoofsDoc { get; }

        ProjDoc.IPriceAdjustmentsDoc PriceAdjustments { get; }

        ProjDoc.IBSCBestPracticesDoc BSCBestPractices { get; }

        /// <summary>
        /// ISO and Ixrerio previous losses are kept as separate documents.
        /// </summary>
        ProjDoc.IPrevLossesISODoc PreviousLossesISO { get; }
        ProjDoc.IPrevLossesXm8Doc PreviousLossesIxrerio { get; }
        ProjDoc.IProjectSnapshotsDoc ProjectSnapshots { get; }

        ProjDoc.IQrDataDoc QrData { get; }
        ProjDoc.IUnfilteredQrDataDoc UnfilteredQrData { get; }

        ProjDoc.IEstFilterDoc EstFilter { get; }

        ProjDoc.IGTAdjustmentDoc GTAdjustment { get; }

        IRegionSettingsDoc RegionSettingsDoc { get; }

        ProjDoc.IAppraisalFormDoc AppraisalFormDoc { get; }

        /// <summary>
        /// Typed from the SollaTro namespace, not this namespace's own IProjectDoc.
        /// </summary>
        SollaTro.IProjectDoc CollabProject { get; }

        ICustomStatusDocContainer CustomStatusesContainerDoc { get; }

        /// <summary>
        /// The overloads share the int ID parameter; the declared type of the caller's out variable
        /// picks the overload and so the document kind searched.
        /// </summary>
        bool Get(int id, out ProjDoc.IGroupingDoc doc);

        bool Get(int id, out ProjDoc.IItemDoc doc);

        /// <summary>
        /// Like the item overload, plus an IGroupingDoc out parameter for the item's group.
        /// </summary>
        bool Get(int id, out ProjDoc.IItemDoc doc, out ProjDoc.IGroupingDoc group);

        bool Get(int id, out ProjDoc.ISumItemDoc doc);

        bool Get(int id, out ProjDoc.IComponentDoc doc);

        bool Get(int id, out ProjDoc.ISuppEventDoc doc);

        bool Get(int id, out ProjDoc.ICoverageDoc doc);

        bool Get(int id, out ProjDoc.ICombinedCoverageDoc doc);

        bool Get(int id, out ProjDoc.IMinimumDoc doc);

        /// <summary>
        /// Takes one DefectFlags member, whose values run from Defect50982 at zero to
        /// NonRecDeprecDefect at 71.
        /// </summary>
        bool UseFixedCodeForDefect(DefectFlags defectFlag);
    }
}
