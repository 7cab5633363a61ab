/*
 * Defines the root project document. It exposes the sketch document and many sub-documents, such
 * as Info, Adm, Prm, contacts, phases, grouping trees, media, measurements, audit, payment, claim
 * and vendor data, as get-only properties, so callers cannot replace them through this interface.
 * A few scalars are settable, among them the document ID, the last in-progress date, the last
 * calculated grand total, the line-item count and the sketch element bytes. The Get overloads find
 * an entity by integer ID, take its kind from the out parameter type, and report the outcome as a
 * bool.
 */
using Sketch.CoreInterface;
using System;
using System.Collections.Generic;
using Jalterel.Core.Project.ChecklistDoc;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.ProjDoc.PackageForXn;
using Jalterel.Core.Project.SystemDoc;
using Jalterel.Core.Project.SollaTro;
using IItemDoc = Jalterel.Core.Project.ProjDoc.IItemDoc;
using Sketch.CoreEnumerations;

namespace Jalterel.Core.Project
{
    public interface IProjectDoc
    {
        IDocument SketchDocument { get; }
        
        int ProjectDocID { get; set; }

        DateTime LastInProgressDate { get; set; }

        IProjInfoDoc Info { get; }

        IAdmDoc Adm { get; }
        
        IPrmDoc Prm { get;  }

        IContactsDoc Contacts { get; }
        
        IPhasesLevDoc Phases { get; }
 
        /// <summary>
        /// Two grouping roots of different interface types, each with its own Get overload below.
        /// </summary>
        IGroupingDoc RootGroup { get; }
        
        IPersonalGroupingDoc PersonalRootGroup { get; }
        
        bool HasVisitedEstimateStatus { get; set; }

        IEmbeddedPLDoc EmbeddedPL { get; }

        IProjImagesDoc Images { get; }

        IProjVideosDoc Videos { get; }

        IXnPackagesDoc XnPackages { get; }

        IRoofMeasurementsDoc RoofMeasurements { get; }

        IPropertyMeasurementsDoc PropertyMeasurements { get; }

        IInteriorMeasurementsDoc InteriorMeasurements { get; }

        /// <summary>
        /// Inside namespace Jalterel.Core.Project, the Sketch prefix binds to
        /// Jalterel.Core.Project.Sketch before the top-level Sketch namespace named in the using
        /// directives.
        /// </summary>
        Sketch.ISketchUnderlayImagesDoc SketchUnderlayImages { get; }

        IAuditEntriesDoc AuditEntries { get; }

        ISessionStatsDoc SessionStats { get; }
        
        IAttachmentsDoc Attachments { get; }

        IAttachedDocuments AttachedDocs { get; }

        IXNetInfoDoc XNetInfo { get; }

        ICustomFormsDoc CustomFormsInfo { get; }

        IQBAccountsDoc QBAccounts { get; }

        IPaymentTrackerDoc PaymentTracker { get; }

        IEstChangesDoc EstChanges { get; }

        ILMPayment LMPayment { get; }

        IProjWorkOrdersDoc ProjWorkOrders { get; }
    
        IChecklistDoc Checklist { get; }

        IProjReportColsDoc ProjReportCols { get; }
        IClaimInfoDoc ClaimInfo { get; }
        VelroFenInfoDoc XactInfo { get; }

        IInspectAuditDoc InspectionAudit { get; }        

        IProjectSetting Setting { get; }

        ITagReportDoc TagReport { get; }
        IExportContentsItemsRecordsDoc ExportRecords { get; }
        ISFPurchaseOrderDoc SFPurchaseOrder { get; }
        IForty8HrInspection Forty8HrInspectionDoc { get; }
        IXIDownloadsDoc XIDownloadsDoc { get; }
        ICustomItemsDoc CustomItems { get; }

        IVendorRequestsDoc VendorRequests { get; }
        IVendorInvoicesDoc VendorInvoices { get; }

        IVIRoofsDoc RoofsDoc { get; }

        IPriceAdjustmentsDoc PriceAdjustments { get; }
        IBSCBestPracticesDoc BSCBestPractices { get; }

        IPrevLossesISODoc PreviousLossesISO { get; }
        IPrevLossesXm8Doc PreviousLossesIxrerio { get; }

        double LastCalculatedGrandTotal { get; set; }
        int TotalLineItems { get; set; }

        IProjectSnapshotsDoc ProjectSnapshots { get; }

        bool DontAskMILReprice { get; set; }

        IQrDataDoc QrData { get; }
        IUnfilteredQrDataDoc UnfilteredQrData { get; }

        IEstFilterDoc EstFilter { get; }

        IGTAdjustmentDoc GTAdjustment { get; }

        IMSMImportDoc MSMImport { get;  }

        IRegionSettingsDoc RegionSettingsDoc { get; }

        IAppraisalFormDoc AppraisalFormDoc { get; } 

        /// <summary>
        /// The name is qualified because an unqualified IProjectDoc here would bind to this
        /// interface itself; the SollaTro prefix selects the same-named interface in that
        /// namespace.
        /// </summary>
        SollaTro.IProjectDoc CollabProject { get; }
        ICustomStatusDocContainer CustomStatusesContainerDoc { get; }

        byte[] SketchElement { get; set; }

        byte[] OldSketchElement { get; set; }

        /// <summary>
        /// All Get overloads share one name and differ only in their out parameter types, so the
        /// declared type of the caller's variable selects the lookup; out var would be ambiguous
        /// and does not compile.
        /// </summary>
        bool Get(int id, out IGroupingDoc doc);

        bool Get(int id, out IPersonalGroupingDoc doc);

        bool Get(int id, out IItemDoc doc);

        /// <summary>
        /// Adds a second out parameter that carries a grouping document alongside the item.
        /// </summary>
        bool Get(int id, out IItemDoc doc, out IGroupingDoc group);

        bool Get(int id, out ISessionDoc doc);

        bool Get(int id, out ISumItemDoc doc);

        bool Get(int id, out IComponentDoc doc);

        bool Get(int id, out ISuppEventDoc doc);

        bool Get(int id, out ICoverageDoc doc);

        bool Get(int id, out ICombinedCoverageDoc doc);

        bool Get(int id, out IPTGroupReceiptDoc doc);

        /// <summary>
        /// Overloads with two out parameters return a second document of another type together with
        /// the first.
        /// </summary>
        bool Get(int id, out IPTGroupReceiptDoc itemAct, out IPTGroupReceiptGroupDoc itemDoc);

        bool Get(int id, out IPTItemActDoc doc);

        bool Get(int id, out IPTItemActDoc itemAct, out IPTItemDoc itemDoc);

        bool Get(int id, out IPTItemDoc doc);

        bool Get(int id, out IPTItemDoc itemAct, out IPTHeaderDoc itemDoc);

        bool Get(int id, out IPTHeaderDoc doc);

        bool Get(int id, out IProjectSnapshotDoc doc);

        bool Get(int id, out IMinimumDoc doc);

        /// <summary>
        /// This one is qualified because this file has no using for Jalterel.Core.Pricelist.
        /// </summary>
        bool Get(int id, out Pricelist.IPLFeeDoc doc);

        bool Get(int id, out IPermitFeeDoc doc);

        bool Get(int id, out IProjImageDoc doc);

        /// <summary>
        /// Being a set, it holds each DefectFlags value at most once.
        /// </summary>
        ISet<DefectFlags> Flags { get; }

        bool UseFixedCodeForDefect(DefectFlags defectFlag);

        void SetVersionIndependantFlags();
    }
}
