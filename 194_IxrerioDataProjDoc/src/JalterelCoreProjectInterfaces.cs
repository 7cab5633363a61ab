/*
 * Makes the Ixrerio project documents usable through the Jalterel.Core.Project interfaces by
 * adding, in partial classes, interface declarations and the members those interfaces need.
 * Collection documents get an Items property that wraps the document in a new XactDocList on every
 * read and a CreateItem that makes a fresh concrete child. Several child documents carry a
 * collection of their own, so lists nest: worksheet, header, item, item activity; group, item,
 * activity; mapped info, room, mapped item. Members whose interface type differs from the class's
 * own are implemented explicitly: enums are cast by number, XWDateTime is unwrapped to DateTime
 * and rebuilt from it, nullable interface values are skipped when null, and tag or ID lists are
 * rebuilt through strings or new lists. What this code reads and writes is the documents' XML
 * attributes and children, found through static XMLTag fields, apart from two working values that
 * PaymentTrackerDoc keeps on the instance.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Data;
using Core.Data.Estimation;

// The documents of this part as the Jalterel.Core.Project interfaces written ahead of them (the README's table of
// interfaces and types written ahead of their classes): the copy helpers there (Jalterel.Core.Project.Extensions)
// and the general data provider work through them. A collection's Items is a live list over its child elements
// (Core.Sys's XactDoc.XactDocList); CreateItem gives an unattached item to add to Items.

namespace Ixrerio.Data.ProjDoc
{
    public partial class InspectResolutionDoc : Jalterel.Core.Project.ProjDoc.IInspectResolutionDoc { }

    public partial class QrDataMappedInfoDoc : Jalterel.Core.Project.ProjDoc.IQrDataMappedInfoDoc { }

    public partial class AerialImageDoc : Jalterel.Core.Project.IAerialImageDoc { }

    public partial class AerialImagesDoc : Jalterel.Core.Project.IAerialImagesDoc
    {
        /// <summary>
        /// Like every Items in this document, this is expression-bodied, so each read constructs a
        /// new XactDocList over this document. Two reads give two different wrapper objects, so
        /// compare their contents rather than the references. The first type argument is the
        /// interface callers see; the second is the concrete class the list is built with, here
        /// AerialImageDoc.
        /// </summary>
        public IList<Jalterel.Core.Project.IAerialImageDoc> Items => new XactDocList<Jalterel.Core.Project.IAerialImageDoc, AerialImageDoc>(this);
        /// <summary>
        /// Each call returns a different new AerialImageDoc, built with no reference to this
        /// collection and of the same concrete class the list above is built with, typed for the
        /// caller as the interface.
        /// </summary>
        public Jalterel.Core.Project.IAerialImageDoc CreateItem() => new AerialImageDoc();
    }

    public partial class CategoryDoc : Jalterel.Core.Project.ICategoryDoc { }

    public partial class CategoriesDoc : Jalterel.Core.Project.ICategoriesDoc
    {
        /// <summary>
        /// Category items use an interface from Jalterel.Core.Project, as the aerial images do,
        /// while most collections in this block use Jalterel.Core.Project.ProjDoc interfaces; when
        /// adding a collection, check which namespace its interface is in.
        /// </summary>
        public IList<Jalterel.Core.Project.ICategoryDoc> Items => new XactDocList<Jalterel.Core.Project.ICategoryDoc, CategoryDoc>(this);
        public Jalterel.Core.Project.ICategoryDoc CreateItem() => new CategoryDoc();
    }

    public partial class AttachedDocument : Jalterel.Core.Project.ProjDoc.IAttachedDocument { }

    public partial class AttachedDocuments : Jalterel.Core.Project.ProjDoc.IAttachedDocuments
    {
        /// <summary>
        /// The attached-document pair has class names without a Doc suffix (AttachedDocument,
        /// AttachedDocuments). It is a separate pair, with a separate interface, from AttachmentDoc
        /// and AttachmentsDoc just below.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IAttachedDocument> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IAttachedDocument, AttachedDocument>(this);
        public Jalterel.Core.Project.ProjDoc.IAttachedDocument CreateItem() => new AttachedDocument();
    }

    public partial class AttachmentDoc : Jalterel.Core.Project.ProjDoc.IAttachmentDoc { }

    public partial class AttachmentsDoc : Jalterel.Core.Project.ProjDoc.IAttachmentsDoc
    {
        /// <summary>
        /// The element, AttachmentDoc, also gets an explicit DateTime member and a FileReference
        /// further down in this document.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IAttachmentDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IAttachmentDoc, AttachmentDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IAttachmentDoc CreateItem() => new AttachmentDoc();
    }

    public partial class AuditEntryDoc : Jalterel.Core.Project.ProjDoc.IAuditEntryDoc { }

    public partial class AuditEntriesDoc : Jalterel.Core.Project.ProjDoc.IAuditEntriesDoc
    {
        /// <summary>
        /// The element, AuditEntryDoc, gains its xid, jalterelPlatform, xnAddress and
        /// afterItemCount attributes and explicit Time and Type members further down.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IAuditEntryDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IAuditEntryDoc, AuditEntryDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IAuditEntryDoc CreateItem() => new AuditEntryDoc();
    }

    public partial class BSCBestPracticeDoc : Jalterel.Core.Project.ProjDoc.IBSCBestPracticeDoc { }

    public partial class BSCBestPracticesDoc : Jalterel.Core.Project.ProjDoc.IBSCBestPracticesDoc
    {
        /// <summary>
        /// Each element is a BSCBestPracticeDoc, whose Action and Date are converted to the
        /// interface's types further down.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IBSCBestPracticeDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IBSCBestPracticeDoc, BSCBestPracticeDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IBSCBestPracticeDoc CreateItem() => new BSCBestPracticeDoc();
    }

    public partial class ClaimantsDoc : Jalterel.Core.Project.ProjDoc.IClaimantsDoc
    {
        /// <summary>
        /// The element class comes from Ixrerio.Data.Contact and the interface from
        /// Jalterel.Core.Project.Contact. Unlike its neighbours, this collection holds documents of
        /// another namespace, and no claimant-specific item class is involved.
        /// </summary>
        public IList<Jalterel.Core.Project.Contact.IContactDoc> Items => new XactDocList<Jalterel.Core.Project.Contact.IContactDoc, Ixrerio.Data.Contact.ContactDoc>(this);
        public Jalterel.Core.Project.Contact.IContactDoc CreateItem() => new Ixrerio.Data.Contact.ContactDoc();
    }

    public partial class CombinedCoverageDoc : Jalterel.Core.Project.ProjDoc.ICombinedCoverageDoc { }

    public partial class CombinedCoveragesDoc : Jalterel.Core.Project.ProjDoc.ICombinedCoveragesDoc
    {
        /// <summary>
        /// CovLossInfoDoc hands out its CombinedCoverages typed as ICombinedCoveragesDoc, the
        /// interface this class implements.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.ICombinedCoverageDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.ICombinedCoverageDoc, CombinedCoverageDoc>(this);
        public Jalterel.Core.Project.ProjDoc.ICombinedCoverageDoc CreateItem() => new CombinedCoverageDoc();
    }

    public partial class ContractorLabComponentsDoc : Jalterel.Core.Project.ProjDoc.IContractorLabComponentsDoc
    {
        /// <summary>
        /// The element class is ContractorLabComponentDoc, typed for callers as
        /// IContractorLabComponentDoc. The supplemental-event collection with the same
        /// ContractorLab prefix appears near the end of this block.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IContractorLabComponentDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IContractorLabComponentDoc, ContractorLabComponentDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IContractorLabComponentDoc CreateItem() => new ContractorLabComponentDoc();
    }

    public partial class CoveragePrintFilter : Jalterel.Core.Project.ProjDoc.ICoveragePrintFilter { }

    public partial class CoveragePrintFilters : Jalterel.Core.Project.ProjDoc.ICoveragePrintFilters
    {
        /// <summary>
        /// Elements are CoveragePrintFilter objects, whose AdditionalCoverageType and CovType are
        /// converted by number further down.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.ICoveragePrintFilter> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.ICoveragePrintFilter, CoveragePrintFilter>(this);
        public Jalterel.Core.Project.ProjDoc.ICoveragePrintFilter CreateItem() => new CoveragePrintFilter();
    }

    public partial class DeductChoiceDoc : Jalterel.Core.Project.ProjDoc.IDeductChoiceDoc { }

    public partial class DeductChoicesDoc : Jalterel.Core.Project.ProjDoc.IDeductChoicesDoc
    {
        /// <summary>
        /// CovLossInfoDoc hands this collection out through its explicit DeductChoices member.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IDeductChoiceDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IDeductChoiceDoc, DeductChoiceDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IDeductChoiceDoc CreateItem() => new DeductChoiceDoc();
    }

    public partial class DimMissingWallDoc : Jalterel.Core.Project.ProjDoc.IDimMissingWallDoc { }

    public partial class DimMissingWallsDoc : Jalterel.Core.Project.ProjDoc.IDimMissingWallsDoc
    {
        /// <summary>
        /// DimMissingWallDoc elements get nothing in this document beyond the interface
        /// declaration, so the interface members must already exist on the class with matching
        /// types.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IDimMissingWallDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IDimMissingWallDoc, DimMissingWallDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IDimMissingWallDoc CreateItem() => new DimMissingWallDoc();
    }

    public partial class EquComponentsDoc : Jalterel.Core.Project.ProjDoc.IEquComponentsDoc
    {
        /// <summary>
        /// The element class EquComponentDoc pairs with the EquSuppEventsDoc collection near the
        /// end of this block, which holds supplemental events under the same prefix.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IEquComponentDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IEquComponentDoc, EquComponentDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IEquComponentDoc CreateItem() => new EquComponentDoc();
    }

    public partial class EstChangeDoc : Jalterel.Core.Project.ProjDoc.IEstChangeDoc { }

    public partial class EstChangesDoc : Jalterel.Core.Project.ProjDoc.IEstChangesDoc
    {
        /// <summary>
        /// Elements are EstChangeDoc, whose ChangeType is cast between the two EstChangeType enums
        /// further down.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IEstChangeDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IEstChangeDoc, EstChangeDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IEstChangeDoc CreateItem() => new EstChangeDoc();
    }

    public partial class FormDoc : Jalterel.Core.Project.ProjDoc.IFormDoc { }

    public partial class FormsDoc : Jalterel.Core.Project.ProjDoc.IFormsDoc
    {
        /// <summary>
        /// FormDoc, the element, gains most of its interface members as attributes further down.
        /// These include two dates that exist both as a public XWDateTime and as an explicit
        /// DateTime.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IFormDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IFormDoc, FormDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IFormDoc CreateItem() => new FormDoc();
    }

    public partial class ModificationDoc : Jalterel.Core.Project.ProjDoc.IModificationDoc { }

    public partial class HistoryDoc : Jalterel.Core.Project.ProjDoc.IHistoryDoc
    {
        /// <summary>
        /// The entries of a history are ModificationDoc objects, whose name does not follow the
        /// collection's. ModificationDoc gains an xid attribute and a ModificationType conversion
        /// further down.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IModificationDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IModificationDoc, ModificationDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IModificationDoc CreateItem() => new ModificationDoc();
    }

    public partial class HomeownerLabComponentsDoc : Jalterel.Core.Project.ProjDoc.IHomeownerLabComponentsDoc
    {
        /// <summary>
        /// The element class is HomeownerLabComponentDoc. Its supplemental-event counterpart,
        /// HomeownerLabSuppEventsDoc, appears near the end of this block.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IHomeownerLabComponentDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IHomeownerLabComponentDoc, HomeownerLabComponentDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IHomeownerLabComponentDoc CreateItem() => new HomeownerLabComponentDoc();
    }

    public partial class ISOInsuredDoc : Jalterel.Core.Project.ProjDoc.IISOInsuredDoc { }

    public partial class ISOInsuredsDoc : Jalterel.Core.Project.ProjDoc.IISOInsuredsDoc
    {
        /// <summary>
        /// PrevLossISODoc returns this collection through its explicit Insureds member, so the
        /// insureds of a previous loss are ISOInsuredDoc elements.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IISOInsuredDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IISOInsuredDoc, ISOInsuredDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IISOInsuredDoc CreateItem() => new ISOInsuredDoc();
    }

    public partial class LANNERAType : Jalterel.Core.Project.ProjDoc.IITELType { }

    public partial class LANNERATypes : Jalterel.Core.Project.ProjDoc.IITELTypes
    {
        /// <summary>
        /// The class and interface names differ here (LANNERAType implements IITELType,
        /// LANNERATypes implements IITELTypes). Search by both names when tracing uses across the
        /// two namespaces.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IITELType> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IITELType, LANNERAType>(this);
        public Jalterel.Core.Project.ProjDoc.IITELType CreateItem() => new LANNERAType();
    }

    public partial class InspectBeforeDoc : Jalterel.Core.Project.ProjDoc.IInspectBeforeDoc { }

    public partial class InspectInvalidFieldDoc : Jalterel.Core.Project.ProjDoc.IInspectInvalidFieldDoc { }

    public partial class InspectInvalidFieldsDoc : Jalterel.Core.Project.ProjDoc.IInspectInvalidFieldsDoc
    {
        /// <summary>
        /// The invalid-field elements belong to InspectInvalidFieldsDoc only. The inspection's own
        /// item list is a separate Items on InspectBaseDoc, further down.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IInspectInvalidFieldDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IInspectInvalidFieldDoc, InspectInvalidFieldDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IInspectInvalidFieldDoc CreateItem() => new InspectInvalidFieldDoc();
    }

    public partial class LMManualPayment : Jalterel.Core.Project.ProjDoc.ILMManualPayment { }

    public partial class LMManualPayments : Jalterel.Core.Project.ProjDoc.ILMManualPayments
    {
        /// <summary>
        /// Each LMManualPayment element is itself a collection: LMManualPayment gets its own Items
        /// of LMPayCov further down, so this is a list of lists.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.ILMManualPayment> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.ILMManualPayment, LMManualPayment>(this);
        public Jalterel.Core.Project.ProjDoc.ILMManualPayment CreateItem() => new LMManualPayment();
    }

    public partial class MSMMappingDoc : Jalterel.Core.Project.ProjDoc.IMSMMappingDoc { }

    public partial class MSMMappingsDoc : Jalterel.Core.Project.ProjDoc.IMSMMappingsDoc
    {
        /// <summary>
        /// MSMMappingDoc elements also get their own Items of MSMMapDoc further down, so each
        /// mapping here owns a further list.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IMSMMappingDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IMSMMappingDoc, MSMMappingDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IMSMMappingDoc CreateItem() => new MSMMappingDoc();
    }

    public partial class MatComponentsDoc : Jalterel.Core.Project.ProjDoc.IMatComponentsDoc
    {
        public IList<Jalterel.Core.Project.ProjDoc.IMatComponentDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IMatComponentDoc, MatComponentDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IMatComponentDoc CreateItem() => new MatComponentDoc();
    }

    public partial class MinimumDoc : Jalterel.Core.Project.ProjDoc.IMinimumDoc { }

    public partial class MinimumsDoc : Jalterel.Core.Project.ProjDoc.IMinimumsDoc
    {
        /// <summary>
        /// Elements are MinimumDoc, whose interface LockedAmount setter ignores null further down.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IMinimumDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IMinimumDoc, MinimumDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IMinimumDoc CreateItem() => new MinimumDoc();
    }

    public partial class PCAReconDoc : Jalterel.Core.Project.ProjDoc.IPCAReconDoc { }

    public partial class PCAReconsDoc : Jalterel.Core.Project.ProjDoc.IPCAReconsDoc
    {
        /// <summary>
        /// SumItemDoc hands out a collection of this interface as PCARecons.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IPCAReconDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IPCAReconDoc, PCAReconDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IPCAReconDoc CreateItem() => new PCAReconDoc();
    }

    public partial class PTAdditionalChargesAmtDoc : Jalterel.Core.Project.ProjDoc.IPTAdditionalChargesAmtDoc { }

    public partial class PTAdditionalChargesAmtsDoc : Jalterel.Core.Project.ProjDoc.IPTAdditionalChargesAmtsDoc
    {
        /// <summary>
        /// PaymentTrackerDoc exposes this collection's interface as AdditionalChargesAmts.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IPTAdditionalChargesAmtDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IPTAdditionalChargesAmtDoc, PTAdditionalChargesAmtDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IPTAdditionalChargesAmtDoc CreateItem() => new PTAdditionalChargesAmtDoc();
    }

    public partial class PTColumnViewDoc : Jalterel.Core.Project.ProjDoc.IPTColumnViewDoc { }

    public partial class PTColumnsViewDoc : Jalterel.Core.Project.ProjDoc.IPTColumnsViewDoc
    {
        /// <summary>
        /// Elements are PTColumnViewDoc, whose ViewType is converted by number further down.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IPTColumnViewDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IPTColumnViewDoc, PTColumnViewDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IPTColumnViewDoc CreateItem() => new PTColumnViewDoc();
    }

    public partial class PTDeductDoc : Jalterel.Core.Project.ProjDoc.IPTDeductDoc { }

    public partial class PTDeductsDoc : Jalterel.Core.Project.ProjDoc.IPTDeductsDoc
    {
        /// <summary>
        /// PaymentTrackerDoc hands this collection out as Deducts. Each PTDeductDoc element in turn
        /// exposes a sub-deduct collection through SubDeductsDoc.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IPTDeductDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IPTDeductDoc, PTDeductDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IPTDeductDoc CreateItem() => new PTDeductDoc();
    }

    public partial class PTGroupReceiptGroupDoc : Jalterel.Core.Project.ProjDoc.IPTGroupReceiptGroupDoc { }

    public partial class PTGroupReceiptsDoc : Jalterel.Core.Project.ProjDoc.IPTGroupReceiptsDoc
    {
        /// <summary>
        /// PTGroupReceiptGroupDoc elements each hold PTGroupReceiptDoc children through their own
        /// Items further down, so group receipts nest two levels below PaymentTrackerDoc's
        /// GroupReceipts.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IPTGroupReceiptGroupDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IPTGroupReceiptGroupDoc, PTGroupReceiptGroupDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IPTGroupReceiptGroupDoc CreateItem() => new PTGroupReceiptGroupDoc();
    }

    public partial class PTHistoryInstanceDoc : Jalterel.Core.Project.ProjDoc.IPTHistoryInstanceDoc { }

    public partial class PTHistoryDoc : Jalterel.Core.Project.ProjDoc.IPTHistoryDoc
    {
        /// <summary>
        /// PTHistoryInstanceDoc elements each expose a History of the same interface this class
        /// implements, as PTItemActDoc does.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IPTHistoryInstanceDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IPTHistoryInstanceDoc, PTHistoryInstanceDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IPTHistoryInstanceDoc CreateItem() => new PTHistoryInstanceDoc();
    }

    public partial class PTPaymentDistDoc : Jalterel.Core.Project.ProjDoc.IPTPaymentDistDoc { }

    public partial class PTPaymentDistsDoc : Jalterel.Core.Project.ProjDoc.IPTPaymentDistsDoc
    {
        /// <summary>
        /// Each PTPaymentDistDoc element exposes PTPaymentSubDists, typed as the interface of the
        /// sub-distribution collection further along.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IPTPaymentDistDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IPTPaymentDistDoc, PTPaymentDistDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IPTPaymentDistDoc CreateItem() => new PTPaymentDistDoc();
    }

    public partial class PTPaymentLossOfUseDoc : Jalterel.Core.Project.ProjDoc.IPTPaymentLossOfUseDoc { }

    public partial class PTPaymentLossOfUseListDoc : Jalterel.Core.Project.ProjDoc.IPTPaymentLossOfUseListDoc
    {
        /// <summary>
        /// PTPaymentDoc hands this collection out as LossOfUseList. Its elements convert Expense
        /// and LossOfUseCoverage by number.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IPTPaymentLossOfUseDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IPTPaymentLossOfUseDoc, PTPaymentLossOfUseDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IPTPaymentLossOfUseDoc CreateItem() => new PTPaymentLossOfUseDoc();
    }

    public partial class PTPaymentRefDoc : Jalterel.Core.Project.ProjDoc.IPTPaymentRefDoc { }

    public partial class PTPaymentRefsDoc : Jalterel.Core.Project.ProjDoc.IPTPaymentRefsDoc
    {
        /// <summary>
        /// PTPaymentDoc hands this collection out as PTPaymentRefs.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IPTPaymentRefDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IPTPaymentRefDoc, PTPaymentRefDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IPTPaymentRefDoc CreateItem() => new PTPaymentRefDoc();
    }

    public partial class PTPaymentSubDistDoc : Jalterel.Core.Project.ProjDoc.IPTPaymentSubDistDoc { }

    public partial class PTPaymentSubDistsDoc : Jalterel.Core.Project.ProjDoc.IPTPaymentSubDistsDoc
    {
        /// <summary>
        /// These are the children of one PTPaymentDistDoc, reached through that document's
        /// PTPaymentSubDists.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IPTPaymentSubDistDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IPTPaymentSubDistDoc, PTPaymentSubDistDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IPTPaymentSubDistDoc CreateItem() => new PTPaymentSubDistDoc();
    }

    public partial class PTReceiptDoc : Jalterel.Core.Project.ProjDoc.IPTReceiptDoc { }

    public partial class PTReceiptsDoc : Jalterel.Core.Project.ProjDoc.IPTReceiptsDoc
    {
        /// <summary>
        /// PTHistoryInstanceDoc and PTItemActDoc each expose a Receipts of this collection's
        /// interface. The receipt elements gain their rcbDeferred attributes further down.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IPTReceiptDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IPTReceiptDoc, PTReceiptDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IPTReceiptDoc CreateItem() => new PTReceiptDoc();
    }

    public partial class PTSubDeductDoc : Jalterel.Core.Project.ProjDoc.IPTSubDeductDoc { }

    public partial class PTSubDeductsDoc : Jalterel.Core.Project.ProjDoc.IPTSubDeductsDoc
    {
        /// <summary>
        /// PTDeductDoc hands this collection out as SubDeductsDoc. Its PTSubDeductDoc elements gain
        /// their limit and overage attributes further down.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IPTSubDeductDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IPTSubDeductDoc, PTSubDeductDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IPTSubDeductDoc CreateItem() => new PTSubDeductDoc();
    }

    public partial class PTHeaderDoc : Jalterel.Core.Project.ProjDoc.IPTHeaderDoc { }

    public partial class PTWorksheetDoc : Jalterel.Core.Project.ProjDoc.IPTWorksheetDoc
    {
        /// <summary>
        /// A worksheet's elements are PTHeaderDoc, whose own Items are PTItemDoc, whose own Items
        /// are PTItemActDoc. The chain worksheet, header, item, item activity is four levels of
        /// XactDocList.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IPTHeaderDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IPTHeaderDoc, PTHeaderDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IPTHeaderDoc CreateItem() => new PTHeaderDoc();
    }

    public partial class PermitFeeDoc : Jalterel.Core.Project.ProjDoc.IPermitFeeDoc { }

    public partial class PermitsFeesDoc : Jalterel.Core.Project.ProjDoc.IPermitsFeesDoc
    {
        /// <summary>
        /// Elements are PermitFeeDoc, which implements both IPermitFeeDoc and, through its
        /// TaxAsType member further down, Jalterel.Core.Pricelist.IBaseFeeDoc.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IPermitFeeDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IPermitFeeDoc, PermitFeeDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IPermitFeeDoc CreateItem() => new PermitFeeDoc();
    }

    public partial class PhaseLevDoc : Jalterel.Core.Project.ProjDoc.IPhaseLevDoc { }

    public partial class PhasesLevDoc : Jalterel.Core.Project.ProjDoc.IPhasesLevDoc
    {
        /// <summary>
        /// PhaseLevDoc elements get nothing in this document beyond the interface declaration.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IPhaseLevDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IPhaseLevDoc, PhaseLevDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IPhaseLevDoc CreateItem() => new PhaseLevDoc();
    }

    public partial class PrevLossISODoc : Jalterel.Core.Project.ProjDoc.IPrevLossISODoc { }

    public partial class PrevLossesISODoc : Jalterel.Core.Project.ProjDoc.IPrevLossesISODoc
    {
        /// <summary>
        /// Each PrevLossISODoc element exposes Insureds, Insurer and PreviousInfo through explicit
        /// members further down.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IPrevLossISODoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IPrevLossISODoc, PrevLossISODoc>(this);
        public Jalterel.Core.Project.ProjDoc.IPrevLossISODoc CreateItem() => new PrevLossISODoc();
    }

    public partial class PriceAdjustmentDoc : Jalterel.Core.Project.ProjDoc.IPriceAdjustmentDoc { }

    public partial class PriceAdjustmentsDoc : Jalterel.Core.Project.ProjDoc.IPriceAdjustmentsDoc
    {
        /// <summary>
        /// Elements are PriceAdjustmentDoc; PaymentTrackerDoc hands a collection of this interface
        /// out as PriceAdjustments.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IPriceAdjustmentDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IPriceAdjustmentDoc, PriceAdjustmentDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IPriceAdjustmentDoc CreateItem() => new PriceAdjustmentDoc();
    }

    public partial class ProjImageDoc : Jalterel.Core.Project.ProjDoc.IProjImageDoc { }

    public partial class ProjImagesDoc : Jalterel.Core.Project.ProjDoc.IProjImagesDoc
    {
        /// <summary>
        /// PaymentTrackerDoc hands a collection of this interface out as ReceiptImages, so receipt
        /// images are ProjImageDoc elements.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IProjImageDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IProjImageDoc, ProjImageDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IProjImageDoc CreateItem() => new ProjImageDoc();
    }

    public partial class ProjReportColDoc : Jalterel.Core.Project.ProjDoc.IProjReportColDoc { }

    public partial class ProjReportColsDoc : Jalterel.Core.Project.ProjDoc.IProjReportColsDoc
    {
        /// <summary>
        /// Elements are ProjReportColDoc, whose two dates and Report bytes are converted further
        /// down.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IProjReportColDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IProjReportColDoc, ProjReportColDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IProjReportColDoc CreateItem() => new ProjReportColDoc();
    }

    public partial class ProjWorkOrderDoc : Jalterel.Core.Project.ProjDoc.IProjWorkOrderDoc { }

    public partial class ProjWorkOrdersDoc : Jalterel.Core.Project.ProjDoc.IProjWorkOrdersDoc
    {
        /// <summary>
        /// ProjWorkOrderDoc elements get nothing in this document beyond the interface declaration.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IProjWorkOrderDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IProjWorkOrderDoc, ProjWorkOrderDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IProjWorkOrderDoc CreateItem() => new ProjWorkOrderDoc();
    }

    public partial class ProjectSnapshotDoc : Jalterel.Core.Project.ProjDoc.IProjectSnapshotDoc { }

    public partial class ProjectSnapshotsDoc : Jalterel.Core.Project.ProjDoc.IProjectSnapshotsDoc
    {
        /// <summary>
        /// Each ProjectSnapshotDoc element gets an explicit DateTime and a ProjectFile reference
        /// further down.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IProjectSnapshotDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IProjectSnapshotDoc, ProjectSnapshotDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IProjectSnapshotDoc CreateItem() => new ProjectSnapshotDoc();
    }

    public partial class PurchaseOrderItemDoc : Jalterel.Core.Project.ProjDoc.IPurchaseOrderItemDoc { }

    public partial class PurchaseOrderItems : Jalterel.Core.Project.ProjDoc.IPurchaseOrderItems
    {
        /// <summary>
        /// This collection class is PurchaseOrderItems, without the Doc suffix its element
        /// PurchaseOrderItemDoc has.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IPurchaseOrderItemDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IPurchaseOrderItemDoc, PurchaseOrderItemDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IPurchaseOrderItemDoc CreateItem() => new PurchaseOrderItemDoc();
    }

    public partial class QrDataGroupDoc : Jalterel.Core.Project.ProjDoc.IQrDataGroupDoc { }

    public partial class QrDataGroupsDoc : Jalterel.Core.Project.ProjDoc.IQrDataGroupsDoc
    {
        /// <summary>
        /// QrDataGroupDoc elements own their own Items of QrDataItemDoc, which in turn own Items of
        /// QrDataItemActDoc, so this list is the top of a three-level tree.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IQrDataGroupDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IQrDataGroupDoc, QrDataGroupDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IQrDataGroupDoc CreateItem() => new QrDataGroupDoc();
    }

    public partial class QrDataQuestionGroupDoc : Jalterel.Core.Project.ProjDoc.IQrDataQuestionGroupDoc { }

    public partial class QrDataQuestionGroupsDoc : Jalterel.Core.Project.ProjDoc.IQrDataQuestionGroupsDoc
    {
        /// <summary>
        /// QrDataQuestionGroupDoc elements get nothing in this document beyond the interface
        /// declaration.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IQrDataQuestionGroupDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IQrDataQuestionGroupDoc, QrDataQuestionGroupDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IQrDataQuestionGroupDoc CreateItem() => new QrDataQuestionGroupDoc();
    }

    public partial class QrDataQuestionDoc : Jalterel.Core.Project.ProjDoc.IQrDataQuestionDoc { }

    public partial class QrDataQuestionsDoc : Jalterel.Core.Project.ProjDoc.IQrDataQuestionsDoc
    {
        /// <summary>
        /// Elements are QrDataQuestionDoc, whose Answer is converted between the two
        /// QRQuestionSelection enums by number.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IQrDataQuestionDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IQrDataQuestionDoc, QrDataQuestionDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IQrDataQuestionDoc CreateItem() => new QrDataQuestionDoc();
    }

    public partial class QrDataTotalDoc : Jalterel.Core.Project.ProjDoc.IQrDataTotalDoc { }

    public partial class QrDataTotalsDoc : Jalterel.Core.Project.ProjDoc.IQrDataTotalsDoc
    {
        /// <summary>
        /// Elements are QrDataTotalDoc, whose ID is an enum converted by number further down.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IQrDataTotalDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IQrDataTotalDoc, QrDataTotalDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IQrDataTotalDoc CreateItem() => new QrDataTotalDoc();
    }

    public partial class ReferralNoteDoc : Jalterel.Core.Project.ProjDoc.IReferralNoteDoc { }

    public partial class ReferralNotesDoc : Jalterel.Core.Project.ProjDoc.IReferralNotesDoc
    {
        /// <summary>
        /// ReferralNoteDoc elements get nothing in this document beyond the interface declaration.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IReferralNoteDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IReferralNoteDoc, ReferralNoteDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IReferralNoteDoc CreateItem() => new ReferralNoteDoc();
    }

    public partial class RestoredMaterialDoc : Jalterel.Core.Project.ProjDoc.IRestoredMaterialDoc { }

    public partial class RestoredMaterialsDoc : Jalterel.Core.Project.ProjDoc.IRestoredMaterialsDoc
    {
        /// <summary>
        /// Elements are RestoredMaterialDoc, which also gets an Equals against the interface type
        /// further down.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IRestoredMaterialDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IRestoredMaterialDoc, RestoredMaterialDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IRestoredMaterialDoc CreateItem() => new RestoredMaterialDoc();
    }

    public partial class SessionDoc : Jalterel.Core.Project.ProjDoc.ISessionDoc { }

    public partial class SessionStatsDoc : Jalterel.Core.Project.ProjDoc.ISessionStatsDoc
    {
        /// <summary>
        /// A SessionStatsDoc's elements are SessionDoc, whose name does not follow the
        /// collection's.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.ISessionDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.ISessionDoc, SessionDoc>(this);
        public Jalterel.Core.Project.ProjDoc.ISessionDoc CreateItem() => new SessionDoc();
    }

    public partial class SubLimitDoc : Jalterel.Core.Project.ProjDoc.ISubLimitDoc { }

    public partial class SubLimitsDoc : Jalterel.Core.Project.ProjDoc.ISubLimitsDoc
    {
        /// <summary>
        /// CoverageDoc hands this collection out as SubLimits, so each coverage owns a list of
        /// SubLimitDoc.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.ISubLimitDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.ISubLimitDoc, SubLimitDoc>(this);
        public Jalterel.Core.Project.ProjDoc.ISubLimitDoc CreateItem() => new SubLimitDoc();
    }

    public partial class SumActivityDoc : Jalterel.Core.Project.ProjDoc.ISumActivityDoc { }

    public partial class SumActivitiesDoc : Jalterel.Core.Project.ProjDoc.ISumActivitiesDoc
    {
        /// <summary>
        /// SumItemDoc hands this collection out as SumActivities. Each SumActivityDoc in turn
        /// exposes SumAssemblies, giving item, activities and assemblies as three levels.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.ISumActivityDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.ISumActivityDoc, SumActivityDoc>(this);
        public Jalterel.Core.Project.ProjDoc.ISumActivityDoc CreateItem() => new SumActivityDoc();
    }

    public partial class SumAssemblyDoc : Jalterel.Core.Project.ProjDoc.ISumAssemblyDoc { }

    public partial class SumAssembliesDoc : Jalterel.Core.Project.ProjDoc.ISumAssembliesDoc
    {
        /// <summary>
        /// These are the children of one SumActivityDoc, reached through that document's
        /// SumAssemblies.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.ISumAssemblyDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.ISumAssemblyDoc, SumAssemblyDoc>(this);
        public Jalterel.Core.Project.ProjDoc.ISumAssemblyDoc CreateItem() => new SumAssemblyDoc();
    }

    public partial class SumItemDoc : Jalterel.Core.Project.ProjDoc.ISumItemDoc { }

    public partial class SumItemsDoc : Jalterel.Core.Project.ProjDoc.ISumItemsDoc
    {
        /// <summary>
        /// SumItemDoc elements gain many attributes and explicit members further down, including
        /// History, PCARecons and SumActivities.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.ISumItemDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.ISumItemDoc, SumItemDoc>(this);
        public Jalterel.Core.Project.ProjDoc.ISumItemDoc CreateItem() => new SumItemDoc();
    }

    public partial class VIClaimSummaryDetailDoc : Jalterel.Core.Project.ProjDoc.IVIClaimSummaryDetailDoc { }

    public partial class VIClaimSummaryDetailsDoc : Jalterel.Core.Project.ProjDoc.IVIClaimSummaryDetailsDoc
    {
        /// <summary>
        /// VIClaimSummaryDetailDoc elements gain a subPeril attribute further down.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IVIClaimSummaryDetailDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IVIClaimSummaryDetailDoc, VIClaimSummaryDetailDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IVIClaimSummaryDetailDoc CreateItem() => new VIClaimSummaryDetailDoc();
    }

    public partial class VIDeprItemDoc : Jalterel.Core.Project.ProjDoc.IVIDeprItemDoc { }

    public partial class VIDeprItemsDoc : Jalterel.Core.Project.ProjDoc.IVIDeprItemsDoc
    {
        /// <summary>
        /// Elements are VIDeprItemDoc, whose CreateCopy and whose ignored DepreciationPct and RDF
        /// setters appear further down.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IVIDeprItemDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IVIDeprItemDoc, VIDeprItemDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IVIDeprItemDoc CreateItem() => new VIDeprItemDoc();
    }

    public partial class XIDownloadDoc : Jalterel.Core.Project.ProjDoc.IXIDownloadDoc { }

    public partial class XIDownloadsDoc : Jalterel.Core.Project.ProjDoc.IXIDownloadsDoc
    {
        /// <summary>
        /// XIDownloadDoc elements get an explicit DownloadDateTime further down.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IXIDownloadDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IXIDownloadDoc, XIDownloadDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IXIDownloadDoc CreateItem() => new XIDownloadDoc();
    }

    public partial class XactInfoWarrantyDoc : Jalterel.Core.Project.ProjDoc.VelroFenInfoWarrantyDoc { }

    public partial class XactInfoWarrantiesDoc : Jalterel.Core.Project.ProjDoc.VelroFenInfoWarrantiesDoc
    {
        /// <summary>
        /// The interfaces here, VelroFenInfoWarrantyDoc and VelroFenInfoWarrantiesDoc, carry no
        /// leading I, while the classes are named XactInfoWarrantyDoc and XactInfoWarrantiesDoc.
        /// Search by both names.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.VelroFenInfoWarrantyDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.VelroFenInfoWarrantyDoc, XactInfoWarrantyDoc>(this);
        public Jalterel.Core.Project.ProjDoc.VelroFenInfoWarrantyDoc CreateItem() => new XactInfoWarrantyDoc();
    }

    public partial class RTAddon1Doc : Jalterel.Core.Project.ProjDoc.ReportTotals.IRTAddon1Doc { }

    public partial class RTCategoryDoc : Jalterel.Core.Project.ProjDoc.ReportTotals.IRTCategoryDoc { }

    public partial class RTCategoriesDoc : Jalterel.Core.Project.ProjDoc.ReportTotals.IRTCategoriesDoc
    {
        /// <summary>
        /// RTCategoryDoc elements come from the ReportTotals interface namespace, as RTAddon1Doc
        /// above does, though RTAddon1Doc has no collection here.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.ReportTotals.IRTCategoryDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.ReportTotals.IRTCategoryDoc, RTCategoryDoc>(this);
        public Jalterel.Core.Project.ProjDoc.ReportTotals.IRTCategoryDoc CreateItem() => new RTCategoryDoc();
    }

    public partial class ContractorLabSuppEventsDoc : Jalterel.Core.Project.ProjDoc.SuppEvent.IContractorLabSuppEventsDoc
    {
        /// <summary>
        /// The four supplemental-event collections take their interfaces from the ProjDoc.SuppEvent
        /// namespace. They differ only in element class.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.SuppEvent.IContractorLabSuppEventDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.SuppEvent.IContractorLabSuppEventDoc, ContractorLabSuppEventDoc>(this);
        public Jalterel.Core.Project.ProjDoc.SuppEvent.IContractorLabSuppEventDoc CreateItem() => new ContractorLabSuppEventDoc();
    }

    public partial class EquSuppEventsDoc : Jalterel.Core.Project.ProjDoc.SuppEvent.IEquSuppEventsDoc
    {
        /// <summary>
        /// Elements are EquSuppEventDoc, typed for callers as IEquSuppEventDoc.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.SuppEvent.IEquSuppEventDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.SuppEvent.IEquSuppEventDoc, EquSuppEventDoc>(this);
        public Jalterel.Core.Project.ProjDoc.SuppEvent.IEquSuppEventDoc CreateItem() => new EquSuppEventDoc();
    }

    public partial class HomeownerLabSuppEventsDoc : Jalterel.Core.Project.ProjDoc.SuppEvent.IHomeownerLabSuppEventsDoc
    {
        /// <summary>
        /// Elements are HomeownerLabSuppEventDoc, typed for callers as IHomeownerLabSuppEventDoc.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.SuppEvent.IHomeownerLabSuppEventDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.SuppEvent.IHomeownerLabSuppEventDoc, HomeownerLabSuppEventDoc>(this);
        public Jalterel.Core.Project.ProjDoc.SuppEvent.IHomeownerLabSuppEventDoc CreateItem() => new HomeownerLabSuppEventDoc();
    }

    public partial class MatSuppEventsDoc : Jalterel.Core.Project.ProjDoc.SuppEvent.IMatSuppEventsDoc
    {
        /// <summary>
        /// Elements are MatSuppEventDoc; it and MatComponentsDoc above share the Mat prefix.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.SuppEvent.IMatSuppEventDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.SuppEvent.IMatSuppEventDoc, MatSuppEventDoc>(this);
        public Jalterel.Core.Project.ProjDoc.SuppEvent.IMatSuppEventDoc CreateItem() => new MatSuppEventDoc();
    }
}

// Joins that need more than Items and CreateItem: the members whose types differ from the interface's
// are implemented explicitly; the members the interfaces name that the documents lacked are written on
// their attributes.

namespace Ixrerio.Data.ProjDoc
{
    public partial class ComponentDoc : Jalterel.Core.Project.ProjDoc.IComponentDoc
    {
        /// <summary>
        /// XMLTagStrings.GetTag turns the attribute name into the XMLTag that ReadString and Write
        /// take. As static readonly fields, these are looked up once per class at type
        /// initialization. The tag text is the attribute name in the XML, so changing it leaves
        /// values already stored under the old name unread by this property.
        /// </summary>
        private static readonly XMLTag ATTR_PL_ID = XMLTagStrings.GetTag( "plID" );
        /// <summary>
        /// The plFeeTags attribute holds the price list's tag text as given, separate from feeTags
        /// below.
        /// </summary>
        private static readonly XMLTag ATTR_PL_FEE_TAGS = XMLTagStrings.GetTag( "plFeeTags" );
        /// <summary>
        /// The feeTags attribute holds the text form that the explicit Tags member converts to and
        /// from a list.
        /// </summary>
        private static readonly XMLTag ATTR_FEE_TAGS = XMLTagStrings.GetTag( "feeTags" );

        /// <summary>
        /// The component's ID within the price set file it came from.
        /// </summary>
        public string PLId
        {
            // An absent plID attribute reads as whatever ReadString gives for no attribute, and
            // setting writes the attribute on this component's element.
            get { return ReadString( ATTR_PL_ID ); }
            set { Write( ATTR_PL_ID, value ); }
        }

        /// <summary>
        /// The fee tags as the price list file holds them (raw text).
        /// </summary>
        public string PLFeeTags
        {
            get { return ReadString( ATTR_PL_FEE_TAGS ); }
            set { Write( ATTR_PL_FEE_TAGS, value ); }
        }

        // The fee tags converted with their definitions; Tags (the plain comma list for filtering) is another attribute.
        List<Jalterel.Core.Pricelist.TagNameAndValue> Jalterel.Core.Project.ProjDoc.IComponentDoc.Tags
        {
            // Each get parses the whole feeTags text into a new list with ListFromString, so
            // editing the returned list leaves the attribute unchanged until the list is assigned
            // back. The setter turns the whole list into text with ListToString and replaces the
            // attribute.
            get { return Jalterel.Core.Pricelist.TagNameAndValue.ListFromString( ReadString( ATTR_FEE_TAGS ) ); }
            set { Write( ATTR_FEE_TAGS, Jalterel.Core.Pricelist.TagNameAndValue.ListToString( value ) ); }
        }

        /// <summary>
        /// Both directions cast by number: a Jalterel LaborEfficienciesType value becomes the
        /// class's LaborEfficienciesType value with the same underlying number, and back. Names are
        /// not compared, so the two enums' numbering must stay aligned.
        /// </summary>
        Jalterel.Core.Pricelist.LaborEfficienciesType Jalterel.Core.Project.ProjDoc.IComponentDoc.LaborEfficiency
        {
            get { return (Jalterel.Core.Pricelist.LaborEfficienciesType)LaborEfficiency; }
            set { LaborEfficiency = (LaborEfficienciesType)value; }
        }

        /// <summary>
        /// Unlike the casts around it, this member compares instead of casting. Only Percent maps
        /// to Percent, and every other value maps to Amount in both directions. For example, a
        /// stored value that is neither Percent nor Amount reads back through the interface as
        /// Amount.
        /// </summary>
        Jalterel.Core.Pricelist.WorkersCompType Jalterel.Core.Project.ProjDoc.IComponentDoc.WorkersCompType
        {
            get { return WorkersCompType == Ixrerio.Data.WorkersCompType.Percent ? Jalterel.Core.Pricelist.WorkersCompType.Percent : Jalterel.Core.Pricelist.WorkersCompType.Amount; }
            // Setting Jalterel Amount, or any value other than Percent, stores
            // Ixrerio.Data.WorkersCompType.Amount.
            set { WorkersCompType = value == Jalterel.Core.Pricelist.WorkersCompType.Percent ? Ixrerio.Data.WorkersCompType.Percent : Ixrerio.Data.WorkersCompType.Amount; }
        }

        /// <summary>
        /// There is only a getter: through the interface the burden taxes can be read and edited in
        /// place, but not replaced. The object returned is whatever the class's BurdenTaxes gives.
        /// </summary>
        Jalterel.Core.Project.ProjDoc.IBurdenTaxesDoc Jalterel.Core.Project.ProjDoc.IComponentDoc.BurdenTaxes
        {
            get { return BurdenTaxes; }
        }
    }

    public partial class BurdenTaxDoc : Jalterel.Core.Project.ProjDoc.IBurdenTaxDoc { }

    public partial class BurdenTaxesDoc : Jalterel.Core.Project.ProjDoc.IBurdenTaxesDoc
    {
        /// <summary>
        /// Elements are BurdenTaxDoc, which gains a plId attribute further down.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IBurdenTaxDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IBurdenTaxDoc, BurdenTaxDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IBurdenTaxDoc CreateItem() => new BurdenTaxDoc();
        /// <summary>
        /// Implements the interface method by returning the AccumulatedRate property as it stands
        /// at the moment of the call.
        /// </summary>
        public double GetAccumulatedRate() => AccumulatedRate;
        /// <summary>
        /// Explicit, so a call made through IBurdenTaxesDoc reaches the class's own
        /// ResetCachedRate. Calls on a BurdenTaxesDoc reference go straight to that method.
        /// </summary>
        void Jalterel.Core.Project.ProjDoc.IBurdenTaxesDoc.ResetCachedRate() => ResetCachedRate();
    }

    public partial class SuppEventDoc
    {
        /// <summary>
        /// SuppEventDoc's tag text, plID, matches ComponentDoc's. MinimumDoc and BurdenTaxDoc
        /// further down use plId, so each class reads only the spelling it writes.
        /// </summary>
        private static readonly XMLTag ATTR_PL_ID = XMLTagStrings.GetTag("plID");

        /// <summary>
        /// The supplemental event's ID within the price set file it came from.
        /// </summary>
        public string PLId
        {
            // Reads and writes the plID attribute on this supplemental event's own element.
            get { return ReadString(ATTR_PL_ID); }
            set { Write(ATTR_PL_ID, value); }
        }
    }
}

// The interface members the documents lacked, written on their attributes (named after the members), and the
// members whose types differ from the interface's (XWDateTime for DateTime, the part's own enums and documents),
// implemented explicitly over the documents' own members.

namespace Ixrerio.Data.ProjDoc
{
    public partial class EstChangeDoc
    {
        /// <summary>
        /// Cast by underlying number between the class's EstChangeType and
        /// Jalterel.Core.Project.EstChangeType, in both directions.
        /// </summary>
        Jalterel.Core.Project.EstChangeType Jalterel.Core.Project.ProjDoc.IEstChangeDoc.ChangeType
        {
            get { return (Jalterel.Core.Project.EstChangeType)ChangeType; }
            set { ChangeType = (EstChangeType)value; }
        }
    }

    public partial class InspectResolutionDoc
    {
        /// <summary>
        /// The class has a member named DateTime of type XWDateTime, which hides System.DateTime
        /// inside the class; that is why the interface type is written out in full. In the
        /// accessors, DateTime.DateTime is that member's DateTime property.
        /// </summary>
        System.DateTime Jalterel.Core.Project.ProjDoc.IInspectBaseDoc.DateTime
        {
            get { return DateTime.DateTime; }
            // Every set builds a new XWDateTime from the value and replaces the stored member.
            set { DateTime = new XWDateTime(value); }
        }
    }

    public partial class FormDoc
    {
        private static readonly XMLTag ATTR_COMPATIBILITY_NUMBER_J = XMLTagStrings.GetTag("compatibilityNumber");
        /// <summary>
        /// Stored with ReadInt and Write on compatibilityNumber; the interface and class callers
        /// see the same int.
        /// </summary>
        public int CompatibilityNumber
        {
            get { return ReadInt(ATTR_COMPATIBILITY_NUMBER_J); }
            set { Write(ATTR_COMPATIBILITY_NUMBER_J, value); }
        }

        private static readonly XMLTag ATTR_CREATED_ON_J = XMLTagStrings.GetTag("createdOn");
        // Ixrerio.Data.Forms sets the dates as XWDateTime and the users by their xid.
        public XWDateTime CreatedOn
        {
            // The public XWDateTime form is what class callers use. The explicit DateTime below is
            // reached only through an IFormDoc reference, and both read and write the same
            // createdOn attribute.
            get { return ReadDateTime(ATTR_CREATED_ON_J); }
            set { Write(ATTR_CREATED_ON_J, value); }
        }

        /// <summary>
        /// A caller holding a FormDoc gets the XWDateTime CreatedOn above, while a caller holding
        /// IFormDoc gets this DateTime view. Setting either one replaces the same attribute.
        /// </summary>
        DateTime Jalterel.Core.Project.ProjDoc.IFormDoc.CreatedOn
        {
            get { return CreatedOn.DateTime; }
            set { CreatedOn = new XWDateTime(value); }
        }

        private static readonly XMLTag ATTR_CREATED_BY_J = XMLTagStrings.GetTag("createdBy");
        /// <summary>
        /// Stored as a long with ReadLong and Write on createdBy, and the same for updatedBy below.
        /// </summary>
        public long CreatedBy
        {
            get { return ReadLong(ATTR_CREATED_BY_J); }
            set { Write(ATTR_CREATED_BY_J, value); }
        }

        private static readonly XMLTag ATTR_UPDATED_BY_J = XMLTagStrings.GetTag("updatedBy");
        /// <summary>
        /// The updatedBy attribute has the same long storage as createdBy; nothing here links it to
        /// UpdatedOn.
        /// </summary>
        public long UpdatedBy
        {
            get { return ReadLong(ATTR_UPDATED_BY_J); }
            set { Write(ATTR_UPDATED_BY_J, value); }
        }

        private static readonly XMLTag ATTR_FORM_DATA_J = XMLTagStrings.GetTag("formData");
        /// <summary>
        /// The formData text is kept as one attribute string and is not parsed by this code.
        /// </summary>
        public string FormData
        {
            get { return ReadString(ATTR_FORM_DATA_J); }
            set { Write(ATTR_FORM_DATA_J, value); }
        }

        private static readonly XMLTag ATTR_FORM_TEMPLATE_VERSION_ID_J = XMLTagStrings.GetTag("formTemplateVersionId");
        /// <summary>
        /// formTemplateVersionId is stored as a string, with no check against templateId below.
        /// </summary>
        public string FormTemplateVersionId
        {
            get { return ReadString(ATTR_FORM_TEMPLATE_VERSION_ID_J); }
            set { Write(ATTR_FORM_TEMPLATE_VERSION_ID_J, value); }
        }

        private static readonly XMLTag ATTR_ID_IN_EST_J = XMLTagStrings.GetTag("idInEst");
        /// <summary>
        /// idInEst is a string attribute, read back as written.
        /// </summary>
        public string IdInEst
        {
            get { return ReadString(ATTR_ID_IN_EST_J); }
            set { Write(ATTR_ID_IN_EST_J, value); }
        }

        private static readonly XMLTag ATTR_IS_COMPLETED_J = XMLTagStrings.GetTag("isCompleted");
        /// <summary>
        /// isCompleted is read with ReadBool, so the value for an absent attribute is whatever
        /// ReadBool returns for one.
        /// </summary>
        public bool IsCompleted
        {
            get { return ReadBool(ATTR_IS_COMPLETED_J); }
            set { Write(ATTR_IS_COMPLETED_J, value); }
        }

        private static readonly XMLTag ATTR_JSON_FORM_EST_DATA_STR_J = XMLTagStrings.GetTag("jsonFormEstDataStr");
        /// <summary>
        /// jsonFormEstDataStr is held as one attribute string; this code does not parse or check
        /// the JSON.
        /// </summary>
        public string JsonFormEstDataStr
        {
            get { return ReadString(ATTR_JSON_FORM_EST_DATA_STR_J); }
            set { Write(ATTR_JSON_FORM_EST_DATA_STR_J, value); }
        }

        private static readonly XMLTag ATTR_TEMPLATE_ID_J = XMLTagStrings.GetTag("templateId");
        /// <summary>
        /// templateId is a string attribute independent of formTemplateVersionId above.
        /// </summary>
        public string TemplateId
        {
            get { return ReadString(ATTR_TEMPLATE_ID_J); }
            set { Write(ATTR_TEMPLATE_ID_J, value); }
        }

        private static readonly XMLTag ATTR_TITLE_J = XMLTagStrings.GetTag("title");
        /// <summary>
        /// The form's title text is held on the title attribute.
        /// </summary>
        public string Title
        {
            get { return ReadString(ATTR_TITLE_J); }
            set { Write(ATTR_TITLE_J, value); }
        }

        private static readonly XMLTag ATTR_UPDATED_ON_J = XMLTagStrings.GetTag("updatedOn");
        /// <summary>
        /// Same pairing as CreatedOn: the XWDateTime form for class callers and an explicit
        /// DateTime below for the interface, both on updatedOn.
        /// </summary>
        public XWDateTime UpdatedOn
        {
            get { return ReadDateTime(ATTR_UPDATED_ON_J); }
            set { Write(ATTR_UPDATED_ON_J, value); }
        }

        /// <summary>
        /// Reached only through IFormDoc; unwraps the stored XWDateTime and, on set, wraps the new
        /// value in a fresh XWDateTime.
        /// </summary>
        DateTime Jalterel.Core.Project.ProjDoc.IFormDoc.UpdatedOn
        {
            get { return UpdatedOn.DateTime; }
            set { UpdatedOn = new XWDateTime(value); }
        }
    }

    public partial class ModificationDoc
    {
        private static readonly XMLTag ATTR_XID_J = XMLTagStrings.GetTag("xid");
        /// <summary>
        /// The modification's xid attribute, read back as the string written.
        /// </summary>
        public string XID
        {
            get { return ReadString(ATTR_XID_J); }
            set { Write(ATTR_XID_J, value); }
        }

        /// <summary>
        /// Cast by underlying number between ModificationTypeEnum in the class's namespace and
        /// Jalterel.Core.Project's.
        /// </summary>
        Jalterel.Core.Project.ModificationTypeEnum Jalterel.Core.Project.ProjDoc.IModificationDoc.ModificationType
        {
            get { return (Jalterel.Core.Project.ModificationTypeEnum)ModificationType; }
            set { ModificationType = (ModificationTypeEnum)value; }
        }
    }

    public partial class ISOInsuredDoc
    {
        /// <summary>
        /// Read-only through the interface: the insured's address can be edited in place but not
        /// replaced from this side.
        /// </summary>
        Jalterel.Core.Project.Contact.IAddressDoc Jalterel.Core.Project.ProjDoc.IISOInsuredDoc.Address
        {
            get { return Address; }
        }

        /// <summary>
        /// Read-only like Address; the class's ContactMethods object is returned typed as the
        /// contact interface.
        /// </summary>
        Jalterel.Core.Project.Contact.IContactMethodsDoc Jalterel.Core.Project.ProjDoc.IISOInsuredDoc.ContactMethods
        {
            get { return ContactMethods; }
        }
    }

    public partial class LANNERAType
    {
        private static readonly XMLTag ATTR_OTHER_DESC_J = XMLTagStrings.GetTag("otherDesc");
        /// <summary>
        /// otherDesc is stored as plain text next to the LANNERAReason enum below.
        /// </summary>
        public string OtherDesc
        {
            get { return ReadString(ATTR_OTHER_DESC_J); }
            set { Write(ATTR_OTHER_DESC_J, value); }
        }

        /// <summary>
        /// Cast by underlying number between the class's LANNERAReasonEnum and
        /// Jalterel.Core.Project.LANNERAReasonEnum.
        /// </summary>
        Jalterel.Core.Project.LANNERAReasonEnum Jalterel.Core.Project.ProjDoc.IITELType.LANNERAReason
        {
            get { return (Jalterel.Core.Project.LANNERAReasonEnum)LANNERAReason; }
            set { LANNERAReason = (LANNERAReasonEnum)value; }
        }

        /// <summary>
        /// Cast by number between LANNERAItemSampleType in the class's namespace and
        /// Jalterel.Core.Pricelist's, both ways.
        /// </summary>
        Jalterel.Core.Pricelist.LANNERAItemSampleType Jalterel.Core.Project.ProjDoc.IITELType.LanneraType
        {
            get { return (Jalterel.Core.Pricelist.LANNERAItemSampleType)LanneraType; }
            set { LanneraType = (LANNERAItemSampleType)value; }
        }
    }

    public partial class AerialImageDoc
    {
        /// <summary>
        /// Unwraps the stored XWDateTime DateImported on get and stores a new XWDateTime on set.
        /// </summary>
        System.DateTime Jalterel.Core.Project.IAerialImageDoc.DateImported
        {
            get { return DateImported.DateTime; }
            set { DateImported = new XWDateTime(value); }
        }
    }

    public partial class InspectBeforeDoc
    {
        /// <summary>
        /// As in InspectResolutionDoc, the member named DateTime hides System.DateTime inside the
        /// class, so the type is written in full.
        /// </summary>
        System.DateTime Jalterel.Core.Project.ProjDoc.IInspectBaseDoc.DateTime
        {
            get { return DateTime.DateTime; }
            set { DateTime = new XWDateTime(value); }
        }
    }

    public partial class MSMMappingDoc
    {
        /// <summary>
        /// The member name MAPPING_DATE is used as it stands; it is converted from XWDateTime to
        /// DateTime on get and back on set.
        /// </summary>
        System.DateTime Jalterel.Core.Project.ProjDoc.IMSMMappingDoc.MAPPING_DATE
        {
            get { return MAPPING_DATE.DateTime; }
            set { MAPPING_DATE = new XWDateTime(value); }
        }
    }

    public partial class MinimumDoc
    {
        private static readonly XMLTag ATTR_APPLY_MODIFIED_J = XMLTagStrings.GetTag("applyModified");
        /// <summary>
        /// applyModified is a bool attribute added for the interface.
        /// </summary>
        public bool ApplyModified
        {
            get { return ReadBool(ATTR_APPLY_MODIFIED_J); }
            set { Write(ATTR_APPLY_MODIFIED_J, value); }
        }

        /// <summary>
        /// MinimumDoc's tag text is plId, not the plID that ComponentDoc and SuppEventDoc use, so
        /// values written under one spelling are not found under the other.
        /// </summary>
        private static readonly XMLTag ATTR_PL_ID_J = XMLTagStrings.GetTag("plId");
        public string PLId
        {
            get { return ReadString(ATTR_PL_ID_J); }
            set { Write(ATTR_PL_ID_J, value); }
        }

        /// <summary>
        /// The getter returns the class's LockedAmount. The setter only calls SetLockedAmount when
        /// a value is given, so assigning null through the interface changes nothing and cannot
        /// clear a locked amount. For example, setting 120.5 calls SetLockedAmount(120.5), while
        /// setting null leaves whatever was locked before.
        /// </summary>
        double? Jalterel.Core.Project.ProjDoc.IMinimumDoc.LockedAmount
        {
            get { return LockedAmount; }
            set { if (value.HasValue) SetLockedAmount(value.Value); }
        }
    }

    public partial class PTColumnViewDoc
    {
        /// <summary>
        /// Cast by underlying number between the two PTColumnViewType enums.
        /// </summary>
        Jalterel.Core.Project.PTColumnViewType Jalterel.Core.Project.ProjDoc.IPTColumnViewDoc.ViewType
        {
            get { return (Jalterel.Core.Project.PTColumnViewType)ViewType; }
            set { ViewType = (PTColumnViewType)value; }
        }
    }

    public partial class PTDeductDoc
    {
        private static readonly XMLTag ATTR_ACV_OVERAGE_J = XMLTagStrings.GetTag("acvOverage");
        /// <summary>
        /// acvOverage is read and written with ReadDouble and Write on this deduct's element.
        /// PTSubDeductDoc below has its own attribute of the same name on its own element.
        /// </summary>
        public double ACVOverage
        {
            get { return ReadDouble(ATTR_ACV_OVERAGE_J); }
            set { Write(ATTR_ACV_OVERAGE_J, value); }
        }

        private static readonly XMLTag ATTR_RC_OVERAGE_J = XMLTagStrings.GetTag("rcOverage");
        /// <summary>
        /// rcOverage is stored the same way as acvOverage, on this deduct's element.
        /// </summary>
        public double RCOverage
        {
            get { return ReadDouble(ATTR_RC_OVERAGE_J); }
            set { Write(ATTR_RC_OVERAGE_J, value); }
        }

        /// <summary>
        /// Read-only through the interface: the sub-deducts collection can be edited but not
        /// replaced.
        /// </summary>
        Jalterel.Core.Project.ProjDoc.IPTSubDeductsDoc Jalterel.Core.Project.ProjDoc.IPTDeductDoc.SubDeductsDoc
        {
            get { return SubDeductsDoc; }
        }
    }

    public partial class CategoryDoc
    {
        private static readonly XMLTag ATTR_CAT_ID_J = XMLTagStrings.GetTag("catId");
        /// <summary>
        /// catId is stored as a string, separate from the category's other identifiers.
        /// </summary>
        public string CatId
        {
            get { return ReadString(ATTR_CAT_ID_J); }
            set { Write(ATTR_CAT_ID_J, value); }
        }

        /// <summary>
        /// The getter casts the class's MiscCovType to the nullable Jalterel type. The setter skips
        /// null, so through the interface a misc coverage type can be set or changed but not
        /// removed. Setting a value casts it by number to Ixrerio.Data.CovBaseType.
        /// </summary>
        Jalterel.Core.Pricelist.CovBaseType? Jalterel.Core.Project.ICategoryDoc.MiscCovType
        {
            get { return (Jalterel.Core.Pricelist.CovBaseType?)MiscCovType; }
            set { if (value.HasValue) MiscCovType = (Ixrerio.Data.CovBaseType)value.Value; }
        }
    }

    public partial class PTHistoryInstanceDoc
    {
        /// <summary>
        /// Cast by underlying number between the class's CovApplyTo and
        /// Jalterel.Core.Project.CovApplyTo.
        /// </summary>
        Jalterel.Core.Project.CovApplyTo Jalterel.Core.Project.ProjDoc.IPTHistoryInstanceDoc.CovApplyTo
        {
            get { return (Jalterel.Core.Project.CovApplyTo)CovApplyTo; }
            set { CovApplyTo = (CovApplyTo)value; }
        }

        /// <summary>
        /// Read-only through the interface; returns the class's History typed as IPTHistoryDoc.
        /// </summary>
        Jalterel.Core.Project.ProjDoc.IPTHistoryDoc Jalterel.Core.Project.ProjDoc.IPTHistoryInstanceDoc.History
        {
            get { return History; }
        }

        /// <summary>
        /// A null assigned through the interface is ignored, so the stored count cannot be cleared
        /// this way. Any value given is stored as it is.
        /// </summary>
        int? Jalterel.Core.Project.ProjDoc.IPTHistoryInstanceDoc.NotesCount
        {
            get { return NotesCount; }
            set { if (value.HasValue) NotesCount = value.Value; }
        }

        /// <summary>
        /// Read-only: the receipts collection is handed out for editing but not replacement.
        /// </summary>
        Jalterel.Core.Project.ProjDoc.IPTReceiptsDoc Jalterel.Core.Project.ProjDoc.IPTHistoryInstanceDoc.Receipts
        {
            get { return Receipts; }
        }
    }

    public partial class PTPaymentDistDoc
    {
        /// <summary>
        /// Read-only: callers edit the sub-distribution list through this member but cannot replace
        /// it.
        /// </summary>
        Jalterel.Core.Project.ProjDoc.IPTPaymentSubDistsDoc Jalterel.Core.Project.ProjDoc.IPTPaymentDistDoc.PTPaymentSubDists
        {
            get { return PTPaymentSubDists; }
        }
    }

    public partial class PTPaymentLossOfUseDoc
    {
        /// <summary>
        /// Cast by underlying number between the two LossOfUseExpenseType enums.
        /// </summary>
        Jalterel.Core.Project.LossOfUseExpenseType Jalterel.Core.Project.ProjDoc.IPTPaymentLossOfUseDoc.Expense
        {
            get { return (Jalterel.Core.Project.LossOfUseExpenseType)Expense; }
            set { Expense = (LossOfUseExpenseType)value; }
        }

        /// <summary>
        /// Cast by underlying number between the two LossOfUseCoverageType enums.
        /// </summary>
        Jalterel.Core.Project.LossOfUseCoverageType Jalterel.Core.Project.ProjDoc.IPTPaymentLossOfUseDoc.LossOfUseCoverage
        {
            get { return (Jalterel.Core.Project.LossOfUseCoverageType)LossOfUseCoverage; }
            set { LossOfUseCoverage = (LossOfUseCoverageType)value; }
        }
    }

    public partial class PTReceiptDoc
    {
        private static readonly XMLTag ATTR_RCB_DEFERRED_OVERRIDE_REASON_J = XMLTagStrings.GetTag("rcbDeferredOverrideReason");
        /// <summary>
        /// The receipt's own rcbDeferredOverrideReason attribute. PTHistoryInstanceDoc writes an
        /// attribute of the same name on its own element, so each document keeps its own value.
        /// </summary>
        public string RCBDeferredOverrideReason
        {
            get { return ReadString(ATTR_RCB_DEFERRED_OVERRIDE_REASON_J); }
            set { Write(ATTR_RCB_DEFERRED_OVERRIDE_REASON_J, value); }
        }

        private static readonly XMLTag ATTR_RCB_DEFERRED_OVERRIDE_REASON_OTHER_J = XMLTagStrings.GetTag("rcbDeferredOverrideReasonOther");
        /// <summary>
        /// rcbDeferredOverrideReasonOther holds text kept alongside the reason above; nothing here
        /// enforces a link between them.
        /// </summary>
        public string RCBDeferredOverrideReasonOther
        {
            get { return ReadString(ATTR_RCB_DEFERRED_OVERRIDE_REASON_OTHER_J); }
            set { Write(ATTR_RCB_DEFERRED_OVERRIDE_REASON_OTHER_J, value); }
        }

        /// <summary>
        /// Unwraps the stored XWDateTime Date on get; every set replaces it with a new XWDateTime
        /// built from the value.
        /// </summary>
        System.DateTime Jalterel.Core.Project.ProjDoc.IPTReceiptDoc.Date
        {
            get { return Date.DateTime; }
            set { Date = new XWDateTime(value); }
        }
    }

    public partial class PTSubDeductDoc
    {
        private static readonly XMLTag ATTR_ACV_OVERAGE_J = XMLTagStrings.GetTag("acvOverage");
        /// <summary>
        /// The sub-deduct's acvOverage attribute, written on this element and independent of the
        /// parent PTDeductDoc's attribute of the same name.
        /// </summary>
        public double ACVOverage
        {
            get { return ReadDouble(ATTR_ACV_OVERAGE_J); }
            set { Write(ATTR_ACV_OVERAGE_J, value); }
        }

        private static readonly XMLTag ATTR_ACV_AT_AGGREGATE_LIMIT_J = XMLTagStrings.GetTag("acvAtAggregateLimit");
        /// <summary>
        /// acvAtAggregateLimit is a bool kept separately from aggregateLimit; this code does not
        /// derive one from the other.
        /// </summary>
        public bool AcvAtAggregateLimit
        {
            get { return ReadBool(ATTR_ACV_AT_AGGREGATE_LIMIT_J); }
            set { Write(ATTR_ACV_AT_AGGREGATE_LIMIT_J, value); }
        }

        private static readonly XMLTag ATTR_AGGREGATE_LIMIT_J = XMLTagStrings.GetTag("aggregateLimit");
        /// <summary>
        /// aggregateLimit is stored as a double, read back exactly as written.
        /// </summary>
        public double AggregateLimit
        {
            get { return ReadDouble(ATTR_AGGREGATE_LIMIT_J); }
            set { Write(ATTR_AGGREGATE_LIMIT_J, value); }
        }

        private static readonly XMLTag ATTR_RC_OVERAGE_J = XMLTagStrings.GetTag("rcOverage");
        /// <summary>
        /// rcOverage on the sub-deduct's element, independent of the parent deduct's.
        /// </summary>
        public double RCOverage
        {
            get { return ReadDouble(ATTR_RC_OVERAGE_J); }
            set { Write(ATTR_RC_OVERAGE_J, value); }
        }

        private static readonly XMLTag ATTR_RC_AT_AGGREGATE_LIMIT_J = XMLTagStrings.GetTag("rcAtAggregateLimit");
        /// <summary>
        /// rcAtAggregateLimit is a bool held apart from the numeric limits.
        /// </summary>
        public bool RcAtAggregateLimit
        {
            get { return ReadBool(ATTR_RC_AT_AGGREGATE_LIMIT_J); }
            set { Write(ATTR_RC_AT_AGGREGATE_LIMIT_J, value); }
        }

        private static readonly XMLTag ATTR_SINGLE_LIMIT_J = XMLTagStrings.GetTag("singleLimit");
        /// <summary>
        /// singleLimit is stored as a double next to aggregateLimit, with no ordering between the
        /// two enforced here.
        /// </summary>
        public double SingleLimit
        {
            get { return ReadDouble(ATTR_SINGLE_LIMIT_J); }
            set { Write(ATTR_SINGLE_LIMIT_J, value); }
        }
    }

    public partial class PermitFeeDoc
    {
        private static readonly XMLTag ATTR_READ_ONLY_J = XMLTagStrings.GetTag("readOnly");
        /// <summary>
        /// readOnly is a bool attribute; this code only stores it and does not block writes to the
        /// fee.
        /// </summary>
        public bool ReadOnly
        {
            get { return ReadBool(ATTR_READ_ONLY_J); }
            set { Write(ATTR_READ_ONLY_J, value); }
        }

        /// <summary>
        /// Cast by underlying number between the two PermitFeeCalcType enums.
        /// </summary>
        Jalterel.Core.Pricelist.PermitFeeCalcType Jalterel.Core.Project.ProjDoc.IPermitFeeDoc.CalculationType
        {
            get { return (Jalterel.Core.Pricelist.PermitFeeCalcType)CalculationType; }
            set { CalculationType = (PermitFeeCalcType)value; }
        }

        /// <summary>
        /// Cast by underlying number between Jalterel.Core.Pricelist.CovBaseType and the class's
        /// CovBaseType.
        /// </summary>
        Jalterel.Core.Pricelist.CovBaseType Jalterel.Core.Project.ProjDoc.IPermitFeeDoc.CoverageBaseType
        {
            get { return (Jalterel.Core.Pricelist.CovBaseType)CoverageBaseType; }
            set { CoverageBaseType = (CovBaseType)value; }
        }
    }

    public partial class PrevLossISODoc
    {
        /// <summary>
        /// Read-only: the insureds collection of this previous loss is handed out for editing,
        /// typed as the interface.
        /// </summary>
        Jalterel.Core.Project.ProjDoc.IISOInsuredsDoc Jalterel.Core.Project.ProjDoc.IPrevLossISODoc.Insureds
        {
            get { return Insureds; }
        }

        /// <summary>
        /// Read-only; returns the class's Insurer typed as IISOInsurerDoc, whose address and
        /// contact methods are bridged further down.
        /// </summary>
        Jalterel.Core.Project.ProjDoc.IISOInsurerDoc Jalterel.Core.Project.ProjDoc.IPrevLossISODoc.Insurer
        {
            get { return Insurer; }
        }

        /// <summary>
        /// Read-only; returns PreviousInfo typed as IISOLossInfoDoc, whose dates and amounts are
        /// bridged near the end of this document.
        /// </summary>
        Jalterel.Core.Project.ProjDoc.IISOLossInfoDoc Jalterel.Core.Project.ProjDoc.IPrevLossISODoc.PreviousInfo
        {
            get { return PreviousInfo; }
        }
    }

    public partial class PriceAdjustmentDoc
    {
        /// <summary>
        /// Cast by underlying number between the two PriceAdjustmentType enums.
        /// </summary>
        Jalterel.Core.Project.PriceAdjustmentType Jalterel.Core.Project.ProjDoc.IPriceAdjustmentDoc.Type
        {
            get { return (Jalterel.Core.Project.PriceAdjustmentType)Type; }
            set { Type = (PriceAdjustmentType)value; }
        }
    }

    public partial class ProjImageDoc
    {
        private static readonly XMLTag ATTR_TEXTURE_ID_J = XMLTagStrings.GetTag("textureID");
        /// <summary>
        /// textureID is stored as a string; ItemImageDoc further down adds an attribute of the same
        /// name on its own element.
        /// </summary>
        public string TextureID
        {
            get { return ReadString(ATTR_TEXTURE_ID_J); }
            set { Write(ATTR_TEXTURE_ID_J, value); }
        }

        private static readonly XMLTag ATTR_IMAGE_NUMBER_J = XMLTagStrings.GetTag("imageNumber");
        /// <summary>
        /// imageNumber is read with ReadInt; nothing here keeps the numbers unique across images.
        /// </summary>
        public int ImageNumber
        {
            get { return ReadInt(ATTR_IMAGE_NUMBER_J); }
            set { Write(ATTR_IMAGE_NUMBER_J, value); }
        }

        private static readonly XMLTag ATTR_INSP_IMG_META_DATA_J = XMLTagStrings.GetTag("inspImgMetaData");
        /// <summary>
        /// The property is named InspectionImageMetaData, while the attribute is inspImgMetaData;
        /// the text is stored unparsed.
        /// </summary>
        public string InspectionImageMetaData
        {
            get { return ReadString(ATTR_INSP_IMG_META_DATA_J); }
            set { Write(ATTR_INSP_IMG_META_DATA_J, value); }
        }
    }

    public partial class ProjReportColDoc
    {
        /// <summary>
        /// Unwraps DateTimeModified on get and wraps a new XWDateTime on set.
        /// </summary>
        System.DateTime Jalterel.Core.Project.ProjDoc.IProjReportColDoc.DateTimeModified
        {
            get { return DateTimeModified.DateTime; }
            set { DateTimeModified = new XWDateTime(value); }
        }

        /// <summary>
        /// Same conversion as DateTimeModified, for DateTimePackaged.
        /// </summary>
        System.DateTime Jalterel.Core.Project.ProjDoc.IProjReportColDoc.DateTimePackaged
        {
            get { return DateTimePackaged.DateTime; }
            set { DateTimePackaged = new XWDateTime(value); }
        }
    }

    public partial class ProjectSnapshotDoc
    {
        /// <summary>
        /// The class's member named DateTime hides System.DateTime here too, hence the full type
        /// name and the DateTime.DateTime read.
        /// </summary>
        System.DateTime Jalterel.Core.Project.ProjDoc.IProjectSnapshotDoc.DateTime
        {
            get { return DateTime.DateTime; }
            set { DateTime = new XWDateTime(value); }
        }
    }

    public partial class AttachmentDoc
    {
        /// <summary>
        /// Same as ProjectSnapshotDoc: the XWDateTime member is named DateTime, so the System type
        /// is written in full.
        /// </summary>
        System.DateTime Jalterel.Core.Project.ProjDoc.IAttachmentDoc.DateTime
        {
            get { return DateTime.DateTime; }
            set { DateTime = new XWDateTime(value); }
        }
    }

    public partial class QrDataGroupDoc
    {
        /// <summary>
        /// Cast by underlying number between the two QRDataActionType enums; QrDataItemActDoc does
        /// the same further down.
        /// </summary>
        Jalterel.Core.Project.QRDataActionType Jalterel.Core.Project.ProjDoc.IQrDataGroupDoc.DataActionType
        {
            get { return (Jalterel.Core.Project.QRDataActionType)DataActionType; }
            set { DataActionType = (QRDataActionType)value; }
        }
    }

    public partial class QrDataQuestionDoc
    {
        /// <summary>
        /// Cast by underlying number between the two QRQuestionSelection enums.
        /// </summary>
        Jalterel.Core.Project.QRQuestionSelection Jalterel.Core.Project.ProjDoc.IQrDataQuestionDoc.Answer
        {
            get { return (Jalterel.Core.Project.QRQuestionSelection)Answer; }
            set { Answer = (QRQuestionSelection)value; }
        }
    }

    public partial class QrDataTotalDoc
    {
        /// <summary>
        /// The class's ID is an enum here, cast by number to QRDataResultType, so the interface's
        /// ID identifies a result type, not a row.
        /// </summary>
        Jalterel.Core.Project.QRDataResultType Jalterel.Core.Project.ProjDoc.IQrDataTotalDoc.ID
        {
            get { return (Jalterel.Core.Project.QRDataResultType)ID; }
            set { ID = (QRDataResultType)value; }
        }
    }

    public partial class RestoredMaterialDoc
    {
        /// <summary>
        /// Cast by underlying number between the two RestoredMaterialType enums.
        /// </summary>
        Jalterel.Core.Project.RestoredMaterialType Jalterel.Core.Project.ProjDoc.IRestoredMaterialDoc.Type
        {
            get { return (Jalterel.Core.Project.RestoredMaterialType)Type; }
            set { Type = (RestoredMaterialType)value; }
        }
    }

    public partial class SessionDoc
    {
        private static readonly XMLTag ATTR_CLOSED_CLEANLY_J = XMLTagStrings.GetTag("closedCleanly");
        /// <summary>
        /// closedCleanly is a bool attribute, stored as given.
        /// </summary>
        public bool ClosedCleanly
        {
            get { return ReadBool(ATTR_CLOSED_CLEANLY_J); }
            set { Write(ATTR_CLOSED_CLEANLY_J, value); }
        }

        private static readonly XMLTag ATTR_XID_J = XMLTagStrings.GetTag("xid");
        /// <summary>
        /// The session's xid attribute; ModificationDoc, AuditEntryDoc and ItemDoc each keep their
        /// own xid on their own elements.
        /// </summary>
        public string XID
        {
            get { return ReadString(ATTR_XID_J); }
            set { Write(ATTR_XID_J, value); }
        }

        /// <summary>
        /// The getter wraps EndTime.DateTime as a DateTime?. The setter skips null, so an end time
        /// once stored cannot be cleared through the interface, only replaced.
        /// </summary>
        System.DateTime? Jalterel.Core.Project.ProjDoc.ISessionDoc.EndTime
        {
            get { return EndTime.DateTime; }
            set { if (value.HasValue) EndTime = new XWDateTime(value.Value); }
        }

        /// <summary>
        /// The same rule as EndTime: null is ignored and a value replaces StartTime with a new
        /// XWDateTime.
        /// </summary>
        System.DateTime? Jalterel.Core.Project.ProjDoc.ISessionDoc.StartTime
        {
            get { return StartTime.DateTime; }
            set { if (value.HasValue) StartTime = new XWDateTime(value.Value); }
        }
    }

    public partial class SubLimitDoc
    {
        private static readonly XMLTag ATTR_IS_ADDITIONAL_AMOUNT_LIMIT_J = XMLTagStrings.GetTag("isAdditionalAmountLimit");
        /// <summary>
        /// isAdditionalAmountLimit is a bool attribute stored as given.
        /// </summary>
        public bool IsAdditionalAmountLimit
        {
            get { return ReadBool(ATTR_IS_ADDITIONAL_AMOUNT_LIMIT_J); }
            set { Write(ATTR_IS_ADDITIONAL_AMOUNT_LIMIT_J, value); }
        }

        private static readonly XMLTag ATTR_PROJECT_SETTINGS_SUB_LIMIT_ID_J = XMLTagStrings.GetTag("projectSettingsSubLimitID");
        /// <summary>
        /// projectSettingsSubLimitID is stored as a string; nothing here checks it against other
        /// IDs.
        /// </summary>
        public string ProjectSettingsSubLimitID
        {
            get { return ReadString(ATTR_PROJECT_SETTINGS_SUB_LIMIT_ID_J); }
            set { Write(ATTR_PROJECT_SETTINGS_SUB_LIMIT_ID_J, value); }
        }
    }

    public partial class SumActivityDoc
    {
        /// <summary>
        /// The same factor tag text as CovLossInfoDoc's, but each class reads it on its own
        /// element.
        /// </summary>
        private static readonly XMLTag ATTR_FACTOR_J = XMLTagStrings.GetTag("factor");
        /// <summary>
        /// Unlike the int Factor of CovLossInfoDoc, this one tells an absent attribute from zero.
        /// Setting 3 writes factor and reads back 3; setting null removes the attribute and reads
        /// back null, while setting 0 keeps the attribute and reads back 0.
        /// </summary>
        public int? Factor
        {
            get { return AttributeExists(ATTR_FACTOR_J) ? ReadInt(ATTR_FACTOR_J) : (int?)null; }
            set { if (value.HasValue) Write(ATTR_FACTOR_J, value.Value); else RemoveAttribute(ATTR_FACTOR_J); }
        }

        /// <summary>
        /// Read-only: the assemblies of this activity are handed out as ISumAssembliesDoc.
        /// </summary>
        Jalterel.Core.Project.ProjDoc.ISumAssembliesDoc Jalterel.Core.Project.ProjDoc.ISumActivityDoc.SumAssemblies
        {
            get { return SumAssemblies; }
        }
    }

    public partial class AuditEntryDoc
    {
        private static readonly XMLTag ATTR_AFTER_ITEM_COUNT_J = XMLTagStrings.GetTag("afterItemCount");
        /// <summary>
        /// afterItemCount is read with ReadInt.
        /// </summary>
        public int AfterItemCount
        {
            get { return ReadInt(ATTR_AFTER_ITEM_COUNT_J); }
            set { Write(ATTR_AFTER_ITEM_COUNT_J, value); }
        }

        private static readonly XMLTag ATTR_JALTEREL_PLATFORM_J = XMLTagStrings.GetTag("jalterelPlatform");
        /// <summary>
        /// jalterelPlatform is stored as a string.
        /// </summary>
        public string JalterelPlatform
        {
            get { return ReadString(ATTR_JALTEREL_PLATFORM_J); }
            set { Write(ATTR_JALTEREL_PLATFORM_J, value); }
        }

        private static readonly XMLTag ATTR_XID_J = XMLTagStrings.GetTag("xid");
        /// <summary>
        /// The audit entry's own xid attribute.
        /// </summary>
        public string XID
        {
            get { return ReadString(ATTR_XID_J); }
            set { Write(ATTR_XID_J, value); }
        }

        private static readonly XMLTag ATTR_XN_ADDRESS_J = XMLTagStrings.GetTag("xnAddress");
        /// <summary>
        /// xnAddress is stored as a string, used as it stands.
        /// </summary>
        public string XnAddress
        {
            get { return ReadString(ATTR_XN_ADDRESS_J); }
            set { Write(ATTR_XN_ADDRESS_J, value); }
        }

        /// <summary>
        /// Unwraps Time on get; every set replaces it with a new XWDateTime.
        /// </summary>
        System.DateTime Jalterel.Core.Project.ProjDoc.IAuditEntryDoc.Time
        {
            get { return Time.DateTime; }
            set { Time = new XWDateTime(value); }
        }

        /// <summary>
        /// Cast by underlying number between the two AuditType enums.
        /// </summary>
        Jalterel.Core.Project.AuditType Jalterel.Core.Project.ProjDoc.IAuditEntryDoc.Type
        {
            get { return (Jalterel.Core.Project.AuditType)Type; }
            set { Type = (AuditType)value; }
        }
    }

    public partial class SumItemDoc
    {
        private static readonly XMLTag ATTR_APPLY_FACTOR_J = XMLTagStrings.GetTag("applyFactor");
        /// <summary>
        /// applyFactor is a bool attribute on this item; CoverageDoc and CovLossInfoDoc keep
        /// attributes of the same name on their own elements.
        /// </summary>
        public bool ApplyFactor
        {
            get { return ReadBool(ATTR_APPLY_FACTOR_J); }
            set { Write(ATTR_APPLY_FACTOR_J, value); }
        }

        private static readonly XMLTag ATTR_CAT_ID_J = XMLTagStrings.GetTag("catId");
        /// <summary>
        /// catId, stored as a string, as CategoryDoc does on its own element.
        /// </summary>
        public string CatId
        {
            get { return ReadString(ATTR_CAT_ID_J); }
            set { Write(ATTR_CAT_ID_J, value); }
        }

        private static readonly XMLTag ATTR_ITEM_ADDED_SOURCE_DESCRIPTION_J = XMLTagStrings.GetTag("itemAddedSourceDescription");
        /// <summary>
        /// itemAddedSourceDescription is free text; ItemAddedSource further down holds the matching
        /// enum as an int on another attribute.
        /// </summary>
        public string ItemAddedSourceDescription
        {
            get { return ReadString(ATTR_ITEM_ADDED_SOURCE_DESCRIPTION_J); }
            set { Write(ATTR_ITEM_ADDED_SOURCE_DESCRIPTION_J, value); }
        }

        private static readonly XMLTag ATTR_ITEM_ID_J = XMLTagStrings.GetTag("itemId");
        /// <summary>
        /// itemId is stored as a string.
        /// </summary>
        public string ItemId
        {
            get { return ReadString(ATTR_ITEM_ID_J); }
            set { Write(ATTR_ITEM_ID_J, value); }
        }

        private static readonly XMLTag ATTR_ORIGINAL_VENDOR_J = XMLTagStrings.GetTag("originalVendor");
        /// <summary>
        /// originalVendor is stored as a string.
        /// </summary>
        public string OriginalVendor
        {
            get { return ReadString(ATTR_ORIGINAL_VENDOR_J); }
            set { Write(ATTR_ORIGINAL_VENDOR_J, value); }
        }

        private static readonly XMLTag ATTR_SOURCE_DESCRIPTION_J = XMLTagStrings.GetTag("sourceDescription");
        /// <summary>
        /// sourceDescription is kept apart from itemAddedSourceDescription above; the two are not
        /// linked here.
        /// </summary>
        public string SourceDescription
        {
            get { return ReadString(ATTR_SOURCE_DESCRIPTION_J); }
            set { Write(ATTR_SOURCE_DESCRIPTION_J, value); }
        }

        /// <summary>
        /// Read-only; returns the class's History typed as IHistoryDoc.
        /// </summary>
        Jalterel.Core.Project.ProjDoc.IHistoryDoc Jalterel.Core.Project.ProjDoc.ISumItemDoc.History
        {
            get { return History; }
        }

        /// <summary>
        /// The getter returns the class's MILRetiredInfo as the interface. The setter casts the
        /// value to SearchResultItem, so only a SearchResultItem or null can be assigned; any other
        /// ISearchResultItem throws InvalidCastException.
        /// </summary>
        Jalterel.Core.Project.ISearchResultItem Jalterel.Core.Project.ProjDoc.ISumItemDoc.MILRetiredInfo
        {
            get { return MILRetiredInfo; }
            set { MILRetiredInfo = (SearchResultItem)value; }
        }

        /// <summary>
        /// Read-only: the reconciliation list is handed out for editing, not replacement.
        /// </summary>
        Jalterel.Core.Project.ProjDoc.IPCAReconsDoc Jalterel.Core.Project.ProjDoc.ISumItemDoc.PCARecons
        {
            get { return PCARecons; }
        }

        /// <summary>
        /// Getter only: the search result item can be read through the interface but not replaced;
        /// MILRetiredInfo above is the one with a setter.
        /// </summary>
        Jalterel.Core.Project.ISearchResultItem Jalterel.Core.Project.ProjDoc.ISumItemDoc.SearchResultItem
        {
            get { return SearchResultItem; }
        }

        /// <summary>
        /// The two tag types meet only through text. Get turns the class's SketchTags into a
        /// string, parses it into a Jalterel TagCollection and wraps that read-only. Set does the
        /// reverse: value into a Jalterel TagCollection, ToString, then a new TagCollection of the
        /// class's own type. Each get builds new objects, so editing them does not write back.
        /// </summary>
        Jalterel.Core.Collections.IReadOnlyList<Jalterel.Core.Pricelist.Tag> Jalterel.Core.Project.ProjDoc.ISumItemDoc.SketchTags
        {
            get { return new Jalterel.Core.Collections.ReadOnlyList<Jalterel.Core.Pricelist.Tag>(new Jalterel.Core.Pricelist.TagCollection(SketchTags.ToString())); }
            set { SketchTags = new TagCollection(new Jalterel.Core.Pricelist.TagCollection(value).ToString()); }
        }

        /// <summary>
        /// Cast by underlying number between Jalterel.Core.Project.SourceEnum and
        /// SearchResultItem.SourceEnum, the enum nested in the class's own SearchResultItem.
        /// </summary>
        Jalterel.Core.Project.SourceEnum Jalterel.Core.Project.ProjDoc.ISumItemDoc.Source
        {
            get { return (Jalterel.Core.Project.SourceEnum)Source; }
            set { Source = (SearchResultItem.SourceEnum)value; }
        }

        /// <summary>
        /// Read-only; returns SumActivities typed as ISumActivitiesDoc.
        /// </summary>
        Jalterel.Core.Project.ProjDoc.ISumActivitiesDoc Jalterel.Core.Project.ProjDoc.ISumItemDoc.SumActivities
        {
            get { return SumActivities; }
        }
    }

    public partial class VIClaimSummaryDetailDoc
    {
        private static readonly XMLTag ATTR_SUB_PERIL_J = XMLTagStrings.GetTag("subPeril");
        /// <summary>
        /// subPeril is stored as a string.
        /// </summary>
        public string SubPeril
        {
            get { return ReadString(ATTR_SUB_PERIL_J); }
            set { Write(ATTR_SUB_PERIL_J, value); }
        }
    }

    public partial class XIDownloadDoc
    {
        /// <summary>
        /// Unwraps DownloadDateTime on get; set stores a new XWDateTime.
        /// </summary>
        System.DateTime Jalterel.Core.Project.ProjDoc.IXIDownloadDoc.DownloadDateTime
        {
            get { return DownloadDateTime.DateTime; }
            set { DownloadDateTime = new XWDateTime(value); }
        }
    }

    public partial class XactInfoWarrantyDoc
    {
        /// <summary>
        /// The three warranty dates all follow the same XWDateTime-to-DateTime bridge.
        /// </summary>
        System.DateTime Jalterel.Core.Project.ProjDoc.VelroFenInfoWarrantyDoc.CRDate
        {
            get { return CRDate.DateTime; }
            set { CRDate = new XWDateTime(value); }
        }

        /// <summary>
        /// Same conversion as CRDate, for LMDate.
        /// </summary>
        System.DateTime Jalterel.Core.Project.ProjDoc.VelroFenInfoWarrantyDoc.LMDate
        {
            get { return LMDate.DateTime; }
            set { LMDate = new XWDateTime(value); }
        }

        /// <summary>
        /// Same conversion, for PurchaseDate.
        /// </summary>
        System.DateTime Jalterel.Core.Project.ProjDoc.VelroFenInfoWarrantyDoc.PurchaseDate
        {
            get { return PurchaseDate.DateTime; }
            set { PurchaseDate = new XWDateTime(value); }
        }
    }

    public partial class BSCBestPracticeDoc
    {
        /// <summary>
        /// Cast by underlying number between the two BPUserAction enums.
        /// </summary>
        Jalterel.Core.Project.BPUserAction Jalterel.Core.Project.ProjDoc.IBSCBestPracticeDoc.Action
        {
            get { return (Jalterel.Core.Project.BPUserAction)Action; }
            set { Action = (BPUserAction)value; }
        }

        /// <summary>
        /// Unwraps the stored XWDateTime Date on get and replaces it on set.
        /// </summary>
        System.DateTime Jalterel.Core.Project.ProjDoc.IBSCBestPracticeDoc.Date
        {
            get { return Date.DateTime; }
            set { Date = new XWDateTime(value); }
        }
    }

    public partial class BurdenTaxDoc
    {
        private static readonly XMLTag ATTR_PL_ID_J = XMLTagStrings.GetTag("plId");
        /// <summary>
        /// BurdenTaxDoc's tag text is plId, like MinimumDoc's, not the plID of ComponentDoc.
        /// </summary>
        public string PLId
        {
            get { return ReadString(ATTR_PL_ID_J); }
            set { Write(ATTR_PL_ID_J, value); }
        }
    }

    public partial class CoveragePrintFilter
    {
        /// <summary>
        /// Cast by underlying number between the two AdditionalCovType enums.
        /// </summary>
        Jalterel.Core.Pricelist.AdditionalCovType Jalterel.Core.Project.ProjDoc.ICoveragePrintFilter.AdditionalCoverageType
        {
            get { return (Jalterel.Core.Pricelist.AdditionalCovType)AdditionalCoverageType; }
            set { AdditionalCoverageType = (AdditionalCovType)value; }
        }

        /// <summary>
        /// Cast by underlying number between the two CovBaseType enums, in both directions.
        /// </summary>
        Jalterel.Core.Pricelist.CovBaseType Jalterel.Core.Project.ProjDoc.ICoveragePrintFilter.CovType
        {
            get { return (Jalterel.Core.Pricelist.CovBaseType)CovType; }
            set { CovType = (CovBaseType)value; }
        }
    }

}

// Collections whose items are interfaces too, the file references (through Core.Sys's ExtFileReferenceProxy over the
// documents' external-file attributes), and the setters the interfaces ask of values the documents only read.

namespace Ixrerio.Data.ProjDoc
{
    public partial class InspectItemDoc : Jalterel.Core.Project.ProjDoc.IInspectItemDoc { }

    public partial class InspectBaseDoc
    {
        /// <summary>
        /// Items here sits on InspectBaseDoc, so whatever derives from it shares this one list of
        /// InspectItemDoc; each InspectItemDoc in turn has its own Items of InspectInvalidFieldDoc?
        /// No: of InspectActivityDoc, declared further down.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IInspectItemDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IInspectItemDoc, InspectItemDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IInspectItemDoc CreateItem() => new InspectItemDoc();
    }

    public partial class LMPayCov : Jalterel.Core.Project.ProjDoc.ILMPayCov { }

    public partial class LMManualPayment
    {
        /// <summary>
        /// LMManualPayment is both an element of LMManualPayments and a collection itself, holding
        /// LMPayCov children.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.ILMPayCov> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.ILMPayCov, LMPayCov>(this);
        public Jalterel.Core.Project.ProjDoc.ILMPayCov CreateItem() => new LMPayCov();
    }

    public partial class MSMMapDoc : Jalterel.Core.Project.ProjDoc.IMSMMapDoc { }

    public partial class MSMMappingDoc
    {
        /// <summary>
        /// Each MSMMappingDoc owns a list of MSMMapDoc, built fresh on each read like every Items.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IMSMMapDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IMSMMapDoc, MSMMapDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IMSMMapDoc CreateItem() => new MSMMapDoc();
    }

    public partial class PTGroupReceiptDoc : Jalterel.Core.Project.ProjDoc.IPTGroupReceiptDoc { }

    public partial class PTGroupReceiptGroupDoc
    {
        /// <summary>
        /// A group of group receipts holds PTGroupReceiptDoc children, whose Date is bridged
        /// further down.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IPTGroupReceiptDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IPTGroupReceiptDoc, PTGroupReceiptDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IPTGroupReceiptDoc CreateItem() => new PTGroupReceiptDoc();
    }

    public partial class PTItemDoc : Jalterel.Core.Project.ProjDoc.IPTItemDoc { }

    public partial class PTHeaderDoc
    {
        /// <summary>
        /// A header's elements are PTItemDoc, each with its own Items of PTItemActDoc further down.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IPTItemDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IPTItemDoc, PTItemDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IPTItemDoc CreateItem() => new PTItemDoc();
    }

    public partial class QrDataItemDoc : Jalterel.Core.Project.ProjDoc.IQrDataItemDoc { }

    public partial class QrDataGroupDoc
    {
        /// <summary>
        /// A group's elements are QrDataItemDoc, each with its own Items of QrDataItemActDoc.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IQrDataItemDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IQrDataItemDoc, QrDataItemDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IQrDataItemDoc CreateItem() => new QrDataItemDoc();

        // The id is kept as the grouping's reference (prefix and number), which GroupReferenceID reads back.
        int Jalterel.Core.Project.ProjDoc.IQrDataGroupDoc.GroupReferenceID
        {
            get { return GroupReferenceID; }
            // The setter writes the prefix followed by the number's decimal digits into
            // GroupReference. For example, 12 stores GroupingDoc.IDPrefix followed by "12". A
            // negative value would carry a minus sign after the prefix.
            set { GroupReference = GroupingDoc.IDPrefix + value; }
        }
    }

    public partial class QrDataMappedRoomDoc : Jalterel.Core.Project.ProjDoc.IQrDataMappedRoomDoc { }

    public partial class QrDataMappedInfoDoc
    {
        /// <summary>
        /// Mapped info holds mapped rooms, and each room holds mapped items, through two nested
        /// Items.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IQrDataMappedRoomDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IQrDataMappedRoomDoc, QrDataMappedRoomDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IQrDataMappedRoomDoc CreateItem() => new QrDataMappedRoomDoc();
    }

    public partial class AttachedDocument
    {
        /// <summary>
        /// memorializedType holds the enum as an int.
        /// </summary>
        private static readonly XMLTag ATTR_MEMORIALIZED_TYPE_J = XMLTagStrings.GetTag("memorializedType");

        /// <summary>
        /// A new proxy is created on each read over the class's ATTR_ATTACHMENT attribute, passing
        /// "PDF" and ExtFileType.Unknown. AttachmentDoc's FileReference below passes only the
        /// attribute.
        /// </summary>
        public Jalterel.Core.Pricelist.IExtFileReference FileReference => new ExtFileReferenceProxy(this, ATTR_ATTACHMENT, "PDF", ExtFileType.Unknown);

        /// <summary>
        /// Read with ReadInt and cast to the enum by number; set stores (int)value, so any number,
        /// defined or not, round-trips unchanged.
        /// </summary>
        public Jalterel.Core.Project.MemorializedTypeEnum MemorializedType
        {
            get { return (Jalterel.Core.Project.MemorializedTypeEnum)ReadInt(ATTR_MEMORIALIZED_TYPE_J); }
            set { Write(ATTR_MEMORIALIZED_TYPE_J, (int)value); }
        }
    }

    public partial class AttachmentDoc
    {
        /// <summary>
        /// A new ExtFileReferenceProxy over ATTR_ATTACHMENT on each read, with no extension or file
        /// type given.
        /// </summary>
        public Jalterel.Core.Pricelist.IExtFileReference FileReference => new ExtFileReferenceProxy(this, ATTR_ATTACHMENT);
    }

    public partial class ProjectSnapshotDoc
    {
        /// <summary>
        /// A new proxy over the class's ATTR_PROJECT attribute on each read.
        /// </summary>
        public Jalterel.Core.Pricelist.IExtFileReference ProjectFile => new ExtFileReferenceProxy(this, ATTR_PROJECT);
    }

    public partial class ProjImageDoc
    {
        private static readonly XMLTag ATTR_PROJ_IMAGE_TYPE_J = XMLTagStrings.GetTag("projImageType");
        // ImageDoc's thumbnail attribute, under its own name.
        private static readonly XMLTag ATTR_ICON_IMAGE_J = XMLTagStrings.GetExternalFileTag("iconImage");

        /// <summary>
        /// projImageType holds the enum as an int; read casts it back by number.
        /// </summary>
        public Jalterel.Core.Project.ProjImageType ImageType
        {
            get { return (Jalterel.Core.Project.ProjImageType)ReadInt(ATTR_PROJ_IMAGE_TYPE_J); }
            set { Write(ATTR_PROJ_IMAGE_TYPE_J, (int)value); }
        }

        /// <summary>
        /// CreateImageProxy builds an image-file proxy over ATTR_IMAGE; each read makes a new one.
        /// </summary>
        public Jalterel.Core.Pricelist.IExtFileReference ImageReference => ExtFileReferenceProxy.CreateImageProxy(this, ATTR_IMAGE);
        /// <summary>
        /// The annotation image uses the class's ATTR_ANNOTATION_IMAGE attribute, also through a
        /// new image proxy on each read.
        /// </summary>
        public Jalterel.Core.Pricelist.IExtFileReference AnnotationImageReference => ExtFileReferenceProxy.CreateImageProxy(this, ATTR_ANNOTATION_IMAGE);
        /// <summary>
        /// The thumbnail uses the external-file tag iconImage declared above, not one of the
        /// class's own attribute constants.
        /// </summary>
        public Jalterel.Core.Pricelist.IExtFileReference ThumbnailImageReference => ExtFileReferenceProxy.CreateImageProxy(this, ATTR_ICON_IMAGE_J);

        /// <summary>
        /// Explicit, so it is reached only through IImageDoc; it returns the class's
        /// AnnotationCollection typed as the interface.
        /// </summary>
        Jalterel.Core.Pricelist.IAnnotationCollectionDoc Jalterel.Core.Pricelist.IImageDoc.AnnotationCollection => AnnotationCollection;

        /// <summary>
        /// Unwraps DateTaken on get and stores a new XWDateTime on set; ItemImageDoc further down
        /// bridges the same member the same way.
        /// </summary>
        DateTime Jalterel.Core.Pricelist.IImageDoc.DateTaken
        {
            get { return DateTaken.DateTime; }
            set { DateTaken = new XWDateTime(value); }
        }
    }

    public partial class PTHistoryInstanceDoc
    {
        /// <summary>
        /// These four tags are the rcbDPOverwritten, rcbDeferredNote, rcbDeferredOverrideReason and
        /// rcbDeferredOverrideReasonOther attributes that the explicit setters below write
        /// directly.
        /// </summary>
        private static readonly XMLTag ATTR_RCB_DPOVERWRITTEN_J = XMLTagStrings.GetTag("rcbDPOverwritten");
        private static readonly XMLTag ATTR_RCB_DEFERRED_NOTE_J = XMLTagStrings.GetTag("rcbDeferredNote");
        private static readonly XMLTag ATTR_RCB_DEFERRED_OVERRIDE_REASON_J = XMLTagStrings.GetTag("rcbDeferredOverrideReason");
        private static readonly XMLTag ATTR_RCB_DEFERRED_OVERRIDE_REASON_OTHER_J = XMLTagStrings.GetTag("rcbDeferredOverrideReasonOther");

        // A line once deleted stays deleted (SetDeleted); setting false through the interface leaves it so.
        bool Jalterel.Core.Project.ProjDoc.IPTHistoryInstanceDoc.Deleted
        {
            get { return Deleted; }
            set { if (value) SetDeleted(); }
        }

        /// <summary>
        /// The getter reads the class's RCBDeferredPaymentOverwritten, while the setter writes the
        /// rcbDPOverwritten attribute directly through Write.
        /// </summary>
        bool Jalterel.Core.Project.ProjDoc.IPTHistoryInstanceDoc.RCBDeferredPaymentOverwritten
        {
            get { return RCBDeferredPaymentOverwritten; }
            set { Write(ATTR_RCB_DPOVERWRITTEN_J, value); }
        }

        /// <summary>
        /// Get returns the class's RCBDeferredNote; set writes the rcbDeferredNote attribute.
        /// </summary>
        string Jalterel.Core.Project.ProjDoc.IPTHistoryInstanceDoc.RCBDeferredNote
        {
            get { return RCBDeferredNote; }
            set { Write(ATTR_RCB_DEFERRED_NOTE_J, value); }
        }

        /// <summary>
        /// Get returns the class's RCBDeferredOverrideReason; set writes rcbDeferredOverrideReason
        /// on this element.
        /// </summary>
        string Jalterel.Core.Project.ProjDoc.IPTHistoryInstanceDoc.RCBDeferredOverrideReason
        {
            get { return RCBDeferredOverrideReason; }
            set { Write(ATTR_RCB_DEFERRED_OVERRIDE_REASON_J, value); }
        }

        /// <summary>
        /// Get returns RCBDeferredOverrideReasonOther; set writes rcbDeferredOverrideReasonOther.
        /// </summary>
        string Jalterel.Core.Project.ProjDoc.IPTHistoryInstanceDoc.RCBDeferredOverrideReasonOther
        {
            get { return RCBDeferredOverrideReasonOther; }
            set { Write(ATTR_RCB_DEFERRED_OVERRIDE_REASON_OTHER_J, value); }
        }
    }

    public partial class ProjReportColDoc
    {
        /// <summary>
        /// Get returns the class's Report bytes. Set reads the current extension attribute first
        /// and passes it to SetReport with the new bytes, so assigning a report keeps the extension
        /// already stored.
        /// </summary>
        byte[] Jalterel.Core.Project.ProjDoc.IProjReportColDoc.Report
        {
            get { return Report; }
            set { SetReport(value, ReadString(ATTR_EXTENSION)); }
        }
    }

    public partial class RestoredMaterialDoc
    {
        public bool Equals(Jalterel.Core.Project.ProjDoc.IRestoredMaterialDoc other)
        {
            // Returns false for null, and otherwise true only when Percent and Qty are equal with
            // == and the Type values have the same number. The doubles are compared exactly, so
            // 0.1 + 0.2 and 0.3 count as different.
            return other != null && Percent == other.Percent && Qty == other.Qty && (int)Type == (int)other.Type;
        }
    }

    public partial class VIDeprItemDoc
    {
        /// <summary>
        /// Returns a new VIDeprItemDoc built by the class's constructor that takes an existing
        /// VIDeprItemDoc, typed as the interface.
        /// </summary>
        public Jalterel.Core.Project.ProjDoc.IVIDeprItemDoc CreateCopy() => new VIDeprItemDoc(this);

        // Both are worked out from the item's age and life expectancy; a value set through the interface is not kept.
        double Jalterel.Core.Project.ProjDoc.IVIDeprItemDoc.DepreciationPct
        {
            get { return DepreciationPct; }
            set { }
        }

        /// <summary>
        /// The setter, like DepreciationPct's, has an empty body; the getter returns the class's
        /// RDF.
        /// </summary>
        double Jalterel.Core.Project.ProjDoc.IVIDeprItemDoc.RDF
        {
            get { return RDF; }
            set { }
        }
    }

    public partial class SumItemDoc
    {
        private static readonly XMLTag ATTR_ITEM_ADDED_SOURCE_J = XMLTagStrings.GetTag("itemAddedSource");

        /// <summary>
        /// itemAddedSource holds the enum as an int; read casts it back to
        /// Jalterel.Core.Project.SourceEnum by number.
        /// </summary>
        public Jalterel.Core.Project.SourceEnum ItemAddedSource
        {
            get { return (Jalterel.Core.Project.SourceEnum)ReadInt(ATTR_ITEM_ADDED_SOURCE_J); }
            set { Write(ATTR_ITEM_ADDED_SOURCE_J, (int)value); }
        }
    }

    public partial class CategoryDoc
    {
        private static readonly XMLTag ATTR_RAW_TAGS_J = XMLTagStrings.GetTag("rawTags");

        /// <summary>
        /// rawTags holds tag text as given, unparsed, beside the category's other members.
        /// </summary>
        public string RawTags
        {
            get { return ReadString(ATTR_RAW_TAGS_J); }
            set { Write(ATTR_RAW_TAGS_J, value); }
        }
    }

    public partial class PermitFeeDoc
    {
        /// <summary>
        /// Explicit on Jalterel.Core.Pricelist.IBaseFeeDoc, not IPermitFeeDoc; cast by underlying
        /// number between the two PermitFeeTaxAsType enums.
        /// </summary>
        Jalterel.Core.Pricelist.PermitFeeTaxAsType Jalterel.Core.Pricelist.IBaseFeeDoc.TaxAsType
        {
            get { return (Jalterel.Core.Pricelist.PermitFeeTaxAsType)TaxAsType; }
            set { TaxAsType = (PermitFeeTaxAsType)value; }
        }
    }
}

// The interface members the documents lacked, written on their attributes (named after the members), and the
// members whose types differ from the interface's (XWDateTime for DateTime, the part's own enums and documents),
// implemented explicitly over the documents' own members.

namespace Ixrerio.Data.ProjDoc
{
    public partial class LMPayCov
    {
        /// <summary>
        /// Cast by underlying number between the two LMPayeeType enums.
        /// </summary>
        Jalterel.Core.Project.LMPayeeType Jalterel.Core.Project.ProjDoc.ILMPayCov.PayeeType
        {
            get { return (Jalterel.Core.Project.LMPayeeType)PayeeType; }
            set { PayeeType = (LMPayeeType)value; }
        }
    }

    public partial class PTGroupReceiptDoc
    {
        /// <summary>
        /// Unwraps the group receipt's Date on get and stores a new XWDateTime on set.
        /// </summary>
        DateTime Jalterel.Core.Project.ProjDoc.IPTGroupReceiptDoc.Date
        {
            get { return Date.DateTime; }
            set { Date = new XWDateTime(value); }
        }
    }

    public partial class PTItemDoc
    {
        /// <summary>
        /// Cast by underlying number between the two ItemAvailabilityType enums; ItemDoc further
        /// down does the same.
        /// </summary>
        Jalterel.Core.Project.ItemAvailabilityType Jalterel.Core.Project.ProjDoc.IPTItemDoc.Availability
        {
            get { return (Jalterel.Core.Project.ItemAvailabilityType)Availability; }
            set { Availability = (ItemAvailabilityType)value; }
        }

        /// <summary>
        /// Get wraps the class's ReplacedBy in a new ReadOnlySet on each read. Set builds a new
        /// IDRefList from the given IDs and replaces the whole list, so assigning {4, 9} leaves
        /// exactly 4 and 9.
        /// </summary>
        Jalterel.Core.Collections.IReadOnlySet<int> Jalterel.Core.Project.ProjDoc.IPTItemDoc.ReplacedBy
        {
            get { return new Jalterel.Core.Collections.ReadOnlySet<int>(ReplacedBy); }
            set { IDRefList ids = new IDRefList(); ids.AddRange(value); ReplacedBy = ids; }
        }

        /// <summary>
        /// Cast by underlying number between the two ItemReplacedByType enums.
        /// </summary>
        Jalterel.Core.Project.ItemReplacedByType Jalterel.Core.Project.ProjDoc.IPTItemDoc.ReplacedByType
        {
            get { return (Jalterel.Core.Project.ItemReplacedByType)ReplacedByType; }
            set { ReplacedByType = (ItemReplacedByType)value; }
        }

        /// <summary>
        /// Same as ReplacedBy: a read-only wrapper on get and a whole new IDRefList on set.
        /// </summary>
        Jalterel.Core.Collections.IReadOnlySet<int> Jalterel.Core.Project.ProjDoc.IPTItemDoc.Replaces
        {
            get { return new Jalterel.Core.Collections.ReadOnlySet<int>(Replaces); }
            set { IDRefList ids = new IDRefList(); ids.AddRange(value); Replaces = ids; }
        }
    }

    public partial class QrDataItemDoc
    {
        private static readonly XMLTag ATTR_LAST_MODIFIED_USER_J = XMLTagStrings.GetTag("lastModifiedUser");
        /// <summary>
        /// lastModifiedUser is stored as a string.
        /// </summary>
        public string LastModifiedUser
        {
            get { return ReadString(ATTR_LAST_MODIFIED_USER_J); }
            set { Write(ATTR_LAST_MODIFIED_USER_J, value); }
        }
    }

    public partial class QrDataMappedRoomDoc
    {
        /// <summary>
        /// Cast by underlying number between the two QRMappedType enums, as QrDataMappedItemDoc
        /// does further down.
        /// </summary>
        Jalterel.Core.Project.QRMappedType Jalterel.Core.Project.ProjDoc.IQrDataMappedRoomDoc.Type
        {
            get { return (Jalterel.Core.Project.QRMappedType)Type; }
            set { Type = (QRMappedType)value; }
        }
    }

}

// The item's child documents and the collections below the items.

namespace Ixrerio.Data.ProjDoc
{
    public partial class ItemImageDoc : Jalterel.Core.Project.ProjDoc.IItemImageDoc { }

    public partial class ItemNoteDoc : Jalterel.Core.Project.ProjDoc.IItemNoteDoc { }

    public partial class ItemSoundDoc : Jalterel.Core.Project.ProjDoc.IItemSoundDoc { }

    public partial class InspectActivityDoc : Jalterel.Core.Project.ProjDoc.IInspectActivityDoc { }

    public partial class InspectItemDoc
    {
        /// <summary>
        /// An inspection item's elements are InspectActivityDoc.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IInspectActivityDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IInspectActivityDoc, InspectActivityDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IInspectActivityDoc CreateItem() => new InspectActivityDoc();
    }

    public partial class PTItemActDoc : Jalterel.Core.Project.ProjDoc.IPTItemActDoc { }

    public partial class PTItemDoc
    {
        /// <summary>
        /// condition holds the DeprecCondition enum as an int.
        /// </summary>
        private static readonly XMLTag ATTR_CONDITION_J = XMLTagStrings.GetTag("condition");

        /// <summary>
        /// A worksheet item's elements are PTItemActDoc, the bottom level of the worksheet, header,
        /// item, activity chain.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IPTItemActDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IPTItemActDoc, PTItemActDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IPTItemActDoc CreateItem() => new PTItemActDoc();

        /// <summary>
        /// Read with ReadInt and cast by number; set stores (int)value, so the stored number always
        /// matches the enum's underlying value.
        /// </summary>
        public Jalterel.Core.Pricelist.DeprecCondition Condition
        {
            get { return (Jalterel.Core.Pricelist.DeprecCondition)ReadInt(ATTR_CONDITION_J); }
            set { Write(ATTR_CONDITION_J, (int)value); }
        }
    }

    public partial class QrDataItemActDoc : Jalterel.Core.Project.ProjDoc.IQrDataItemActDoc { }

    public partial class QrDataItemDoc
    {
        /// <summary>
        /// A QR data item's elements are QrDataItemActDoc, the bottom of the group, item, activity
        /// tree.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IQrDataItemActDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IQrDataItemActDoc, QrDataItemActDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IQrDataItemActDoc CreateItem() => new QrDataItemActDoc();

        // The id is kept as the item reference (prefix and number), which LineItemReferenceID reads back.
        int Jalterel.Core.Project.ProjDoc.IQrDataItemDoc.LineItemReferenceID
        {
            get { return LineItemReferenceID; }
            // Writes ItemDoc.IDPrefix followed by the number's digits into LineItemReference. For
            // example, 57 gives the prefix then "57", which LineItemReferenceID reads back as 57.
            set { LineItemReference = ItemDoc.IDPrefix + value; }
        }
    }

    public partial class QrDataMappedItemDoc : Jalterel.Core.Project.ProjDoc.IQrDataMappedItemDoc { }

    public partial class QrDataMappedRoomDoc
    {
        /// <summary>
        /// A mapped room's elements are QrDataMappedItemDoc.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IQrDataMappedItemDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IQrDataMappedItemDoc, QrDataMappedItemDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IQrDataMappedItemDoc CreateItem() => new QrDataMappedItemDoc();
    }
}

// The interface members the documents lacked, written on their attributes (named after the members), and the
// members whose types differ from the interface's (XWDateTime for DateTime, the part's own enums and documents),
// implemented explicitly over the documents' own members.

namespace Ixrerio.Data.ProjDoc
{
    public partial class ItemImageDoc
    {
        private static readonly XMLTag ATTR_TEXTURE_ID_J = XMLTagStrings.GetTag("textureID");
        /// <summary>
        /// ItemImageDoc's own textureID attribute, separate from ProjImageDoc's.
        /// </summary>
        public string TextureID
        {
            get { return ReadString(ATTR_TEXTURE_ID_J); }
            set { Write(ATTR_TEXTURE_ID_J, value); }
        }

        private static readonly XMLTag ATTR_INTERNAL_NOTE_J = XMLTagStrings.GetTag("internalNote");
        /// <summary>
        /// internalNote is a bool on the image; ItemSoundDoc keeps its own internalNote on its
        /// element.
        /// </summary>
        public bool InternalNote
        {
            get { return ReadBool(ATTR_INTERNAL_NOTE_J); }
            set { Write(ATTR_INTERNAL_NOTE_J, value); }
        }
    }

    public partial class ItemNoteDoc
    {
        private static readonly XMLTag ATTR_QUALITY_REVIEW_NOTE_J = XMLTagStrings.GetTag("qualityReviewNote");
        /// <summary>
        /// qualityReviewNote is a bool attribute on the note.
        /// </summary>
        public bool QualityReviewNote
        {
            get { return ReadBool(ATTR_QUALITY_REVIEW_NOTE_J); }
            set { Write(ATTR_QUALITY_REVIEW_NOTE_J, value); }
        }
    }

    public partial class ItemSoundDoc
    {
        private static readonly XMLTag ATTR_INTERNAL_NOTE_J = XMLTagStrings.GetTag("internalNote");
        /// <summary>
        /// internalNote on the sound's element, read with ReadBool.
        /// </summary>
        public bool InternalNote
        {
            get { return ReadBool(ATTR_INTERNAL_NOTE_J); }
            set { Write(ATTR_INTERNAL_NOTE_J, value); }
        }

        /// <summary>
        /// Get wraps DateTaken.DateTime as DateTime?. Set skips null, so a stored date cannot be
        /// cleared through the interface.
        /// </summary>
        DateTime? Jalterel.Core.Project.ProjDoc.IItemSoundDoc.DateTaken
        {
            get { return DateTaken.DateTime; }
            set { if (value.HasValue) DateTaken = new XWDateTime(value.Value); }
        }
    }

    public partial class PTItemActDoc
    {
        private static readonly XMLTag ATTR_RCB_DEFERRED_PAYMENT_OVERWRITTEN_AMOUNT_J = XMLTagStrings.GetTag("rcbDeferredPaymentOverwrittenAmount");
        /// <summary>
        /// rcbDeferredPaymentOverwrittenAmount is stored as a double; the flag that says it was
        /// overwritten is set separately through RCBDeferredPaymentOverwritten further down.
        /// </summary>
        public double RCBDeferredPaymentOverwrittenAmount
        {
            get { return ReadDouble(ATTR_RCB_DEFERRED_PAYMENT_OVERWRITTEN_AMOUNT_J); }
            set { Write(ATTR_RCB_DEFERRED_PAYMENT_OVERWRITTEN_AMOUNT_J, value); }
        }

        private static readonly XMLTag ATTR_REPLACEMENT_COST_FOR_MOST_EXPENSIVE_UPGRADE_ITEM_J = XMLTagStrings.GetTag("replacementCostForMostExpensiveUpgradeItem");
        /// <summary>
        /// replacementCostForMostExpensiveUpgradeItem is stored as a double on this activity's
        /// element.
        /// </summary>
        public double ReplacementCostForMostExpensiveUpgradeItem
        {
            get { return ReadDouble(ATTR_REPLACEMENT_COST_FOR_MOST_EXPENSIVE_UPGRADE_ITEM_J); }
            set { Write(ATTR_REPLACEMENT_COST_FOR_MOST_EXPENSIVE_UPGRADE_ITEM_J, value); }
        }

        /// <summary>
        /// Null assigned through the interface is ignored, so ARC cannot be cleared this way; a
        /// value is assigned straight to the class's ARC.
        /// </summary>
        double? Jalterel.Core.Project.ProjDoc.IPTItemActDoc.ARC
        {
            get { return ARC; }
            set { if (value.HasValue) ARC = value.Value; }
        }

        /// <summary>
        /// Cast by underlying number between the two CovApplyTo enums, as PTHistoryInstanceDoc
        /// does.
        /// </summary>
        Jalterel.Core.Project.CovApplyTo Jalterel.Core.Project.ProjDoc.IPTItemActDoc.CovApplyTo
        {
            get { return (Jalterel.Core.Project.CovApplyTo)CovApplyTo; }
            set { CovApplyTo = (CovApplyTo)value; }
        }

        /// <summary>
        /// Read-only; returns the class's History typed as IPTHistoryDoc.
        /// </summary>
        Jalterel.Core.Project.ProjDoc.IPTHistoryDoc Jalterel.Core.Project.ProjDoc.IPTItemActDoc.History
        {
            get { return History; }
        }

        /// <summary>
        /// Null is ignored on set, as in PTHistoryInstanceDoc; a value replaces NotesCount.
        /// </summary>
        int? Jalterel.Core.Project.ProjDoc.IPTItemActDoc.NotesCount
        {
            get { return NotesCount; }
            set { if (value.HasValue) NotesCount = value.Value; }
        }

        /// <summary>
        /// Read-only: the receipts collection is handed out for editing, not replacement.
        /// </summary>
        Jalterel.Core.Project.ProjDoc.IPTReceiptsDoc Jalterel.Core.Project.ProjDoc.IPTItemActDoc.Receipts
        {
            get { return Receipts; }
        }
    }

    public partial class QrDataItemActDoc
    {
        /// <summary>
        /// Cast by underlying number between the two QRDataActionType enums.
        /// </summary>
        Jalterel.Core.Project.QRDataActionType Jalterel.Core.Project.ProjDoc.IQrDataItemActDoc.DataActionType
        {
            get { return (Jalterel.Core.Project.QRDataActionType)DataActionType; }
            set { DataActionType = (QRDataActionType)value; }
        }
    }

    public partial class QrDataMappedItemDoc
    {
        /// <summary>
        /// Cast by underlying number between the two QRMappedType enums.
        /// </summary>
        Jalterel.Core.Project.QRMappedType Jalterel.Core.Project.ProjDoc.IQrDataMappedItemDoc.Type
        {
            get { return (Jalterel.Core.Project.QRMappedType)Type; }
            set { Type = (QRMappedType)value; }
        }
    }

}

namespace Ixrerio.Data.ProjDoc
{
    public partial class ItemSoundDoc
    {
        /// <summary>
        /// A new proxy on each read over the class's ATTR_SOUND attribute, with its SOUND_FILE_EXT
        /// extension and ExtFileType.Audio.
        /// </summary>
        public Jalterel.Core.Pricelist.IExtFileReference SoundReference => new ExtFileReferenceProxy(this, ATTR_SOUND, SOUND_FILE_EXT, ExtFileType.Audio);
    }

    public partial class ItemImageDoc
    {
        // ImageDoc's thumbnail attribute, under its own name.
        private static readonly XMLTag ATTR_ICON_IMAGE_J = XMLTagStrings.GetExternalFileTag("iconImage");

        /// <summary>
        /// A new image proxy over ATTR_IMAGE on each read, as ProjImageDoc does.
        /// </summary>
        public Jalterel.Core.Pricelist.IExtFileReference ImageReference => ExtFileReferenceProxy.CreateImageProxy(this, ATTR_IMAGE);
        /// <summary>
        /// The annotation image through a new image proxy over ATTR_ANNOTATION_IMAGE on each read.
        /// </summary>
        public Jalterel.Core.Pricelist.IExtFileReference AnnotationImageReference => ExtFileReferenceProxy.CreateImageProxy(this, ATTR_ANNOTATION_IMAGE);
        /// <summary>
        /// The thumbnail through the iconImage external-file tag declared above.
        /// </summary>
        public Jalterel.Core.Pricelist.IExtFileReference ThumbnailImageReference => ExtFileReferenceProxy.CreateImageProxy(this, ATTR_ICON_IMAGE_J);

        /// <summary>
        /// Reached only through IImageDoc; returns AnnotationCollection typed as the interface.
        /// </summary>
        Jalterel.Core.Pricelist.IAnnotationCollectionDoc Jalterel.Core.Pricelist.IImageDoc.AnnotationCollection => AnnotationCollection;

        /// <summary>
        /// Unwraps DateTaken on get and replaces it with a new XWDateTime on set. Unlike
        /// ItemSoundDoc's nullable version, this takes a plain DateTime.
        /// </summary>
        DateTime Jalterel.Core.Pricelist.IImageDoc.DateTaken
        {
            get { return DateTaken.DateTime; }
            set { DateTaken = new XWDateTime(value); }
        }
    }

    public partial class PTItemActDoc
    {
        // A line once deleted stays deleted (SetDeleted); setting false through the interface leaves it so.
        bool Jalterel.Core.Project.ProjDoc.IPTItemActDoc.Deleted
        {
            get { return Deleted; }
            set { if (value) SetDeleted(); }
        }

        /// <summary>
        /// Unlike PTHistoryInstanceDoc, these setters write through the class's own attribute
        /// constants (ATTR_RCB_DP_OVERWRITTEN and the rest), not tags declared in this document.
        /// </summary>
        bool Jalterel.Core.Project.ProjDoc.IPTItemActDoc.RCBDeferredPaymentOverwritten
        {
            get { return RCBDeferredPaymentOverwritten; }
            set { Write(ATTR_RCB_DP_OVERWRITTEN, value); }
        }

        /// <summary>
        /// Get returns RCBDeferredNote; set writes the class's ATTR_RCB_DEFERRED_NOTE.
        /// </summary>
        string Jalterel.Core.Project.ProjDoc.IPTItemActDoc.RCBDeferredNote
        {
            get { return RCBDeferredNote; }
            set { Write(ATTR_RCB_DEFERRED_NOTE, value); }
        }

        /// <summary>
        /// Get returns RCBDeferredOverrideReason; set writes ATTR_RCB_DEFERRED_OVERRIDE_REASON.
        /// </summary>
        string Jalterel.Core.Project.ProjDoc.IPTItemActDoc.RCBDeferredOverrideReason
        {
            get { return RCBDeferredOverrideReason; }
            set { Write(ATTR_RCB_DEFERRED_OVERRIDE_REASON, value); }
        }

        /// <summary>
        /// Get returns RCBDeferredOverrideReasonOther; set writes
        /// ATTR_RCB_DEFERRED_OVERRIDE_REASON_OTHER.
        /// </summary>
        string Jalterel.Core.Project.ProjDoc.IPTItemActDoc.RCBDeferredOverrideReasonOther
        {
            get { return RCBDeferredOverrideReasonOther; }
            set { Write(ATTR_RCB_DEFERRED_OVERRIDE_REASON_OTHER, value); }
        }
    }
}

namespace Ixrerio.Data.ProjDoc
{
    public partial class ISOInsurerDoc : Jalterel.Core.Project.ProjDoc.IISOInsurerDoc { }

    public partial class ISOLossInfoDoc : Jalterel.Core.Project.ProjDoc.IISOLossInfoDoc { }

}

// The interface members the documents lacked, written on their attributes (named after the members), and the
// members whose types differ from the interface's (XWDateTime for DateTime, the part's own enums and documents),
// implemented explicitly over the documents' own members.

namespace Ixrerio.Data.ProjDoc
{
    public partial class ISOInsurerDoc
    {
        /// <summary>
        /// Read-only, as on ISOInsuredDoc: the insurer's address is edited in place through the
        /// returned object.
        /// </summary>
        Jalterel.Core.Project.Contact.IAddressDoc Jalterel.Core.Project.ProjDoc.IISOInsurerDoc.Address
        {
            get { return Address; }
        }

        /// <summary>
        /// Read-only; returns ContactMethods typed as the contact interface.
        /// </summary>
        Jalterel.Core.Project.Contact.IContactMethodsDoc Jalterel.Core.Project.ProjDoc.IISOInsurerDoc.ContactMethods
        {
            get { return ContactMethods; }
        }
    }

    public partial class ISOLossInfoDoc
    {
        /// <summary>
        /// Read-only; the loss location's address object is handed out for editing.
        /// </summary>
        Jalterel.Core.Project.Contact.IAddressDoc Jalterel.Core.Project.ProjDoc.IISOLossInfoDoc.Address
        {
            get { return Address; }
        }

        /// <summary>
        /// Coverage, LossPayment, ProbableIncurred and Reserved are all read-only members returning
        /// the class's amount documents as IISOCSAmountDoc.
        /// </summary>
        Jalterel.Core.Project.ClaimDoc.IISOCSAmountDoc Jalterel.Core.Project.ProjDoc.IISOLossInfoDoc.Coverage
        {
            get { return Coverage; }
        }

        /// <summary>
        /// Unwraps DateOfLoss on get and stores a new XWDateTime on set.
        /// </summary>
        DateTime Jalterel.Core.Project.ProjDoc.IISOLossInfoDoc.DateOfLoss
        {
            get { return DateOfLoss.DateTime; }
            set { DateOfLoss = new XWDateTime(value); }
        }

        /// <summary>
        /// The same bridge for ExpirationDate.
        /// </summary>
        DateTime Jalterel.Core.Project.ProjDoc.IISOLossInfoDoc.ExpirationDate
        {
            get { return ExpirationDate.DateTime; }
            set { ExpirationDate = new XWDateTime(value); }
        }

        /// <summary>
        /// Read-only; returns LossPayment typed as IISOCSAmountDoc.
        /// </summary>
        Jalterel.Core.Project.ClaimDoc.IISOCSAmountDoc Jalterel.Core.Project.ProjDoc.IISOLossInfoDoc.LossPayment
        {
            get { return LossPayment; }
        }

        /// <summary>
        /// The same bridge for OriginalInceptionDate.
        /// </summary>
        DateTime Jalterel.Core.Project.ProjDoc.IISOLossInfoDoc.OriginalInceptionDate
        {
            get { return OriginalInceptionDate.DateTime; }
            set { OriginalInceptionDate = new XWDateTime(value); }
        }

        /// <summary>
        /// Read-only; returns ProbableIncurred as the amount interface.
        /// </summary>
        Jalterel.Core.Project.ClaimDoc.IISOCSAmountDoc Jalterel.Core.Project.ProjDoc.IISOLossInfoDoc.ProbableIncurred
        {
            get { return ProbableIncurred; }
        }

        /// <summary>
        /// Read-only; returns Reserved as the amount interface.
        /// </summary>
        Jalterel.Core.Project.ClaimDoc.IISOCSAmountDoc Jalterel.Core.Project.ProjDoc.IISOLossInfoDoc.Reserved
        {
            get { return Reserved; }
        }
    }

}


// The payment tracker and its payments. Members whose types differ from the interface's are implemented explicitly
// over the documents' own; the payment's FileReference is its PDF report (PDFReport writes it, zipped, as an external
// file); what the payment tracker of Jalterel.Core.Project holds beyond these documents (the group-by-coverage
// settings, the receipt RCB rounding flag) is written on attributes named after the members, and its working values
// (the recoverable-depreciation re-entry count, the RCB estimated remaining cache) are kept on the instance.

namespace Ixrerio.Data.ProjDoc
{
    public partial class PTPaymentDoc : Jalterel.Core.Project.ProjDoc.IPTPaymentDoc
    {
        /// <summary>
        /// Four read-only bridges hand the payment's snapshot, loss-of-use list, distributions and
        /// references out as their interfaces; none can be replaced through IPTPaymentDoc.
        /// </summary>
        Jalterel.Core.Project.ProjDoc.IPaymentTrackerDoc Jalterel.Core.Project.ProjDoc.IPTPaymentDoc.PaymentTrackerSnapShot => PaymentTrackerSnapShot;
        Jalterel.Core.Project.ProjDoc.IPTPaymentLossOfUseListDoc Jalterel.Core.Project.ProjDoc.IPTPaymentDoc.LossOfUseList => LossOfUseList;
        Jalterel.Core.Project.ProjDoc.IPTPaymentDistsDoc Jalterel.Core.Project.ProjDoc.IPTPaymentDoc.PTPaymentDists => PTPaymentDists;
        Jalterel.Core.Project.ProjDoc.IPTPaymentRefsDoc Jalterel.Core.Project.ProjDoc.IPTPaymentDoc.PTPaymentRefs => PTPaymentRefs;

        /// <summary>
        /// Cast by underlying number between the two PTPaymentType enums.
        /// </summary>
        Jalterel.Core.Project.PTPaymentType Jalterel.Core.Project.ProjDoc.IPTPaymentDoc.PaymentType
        {
            get { return (Jalterel.Core.Project.PTPaymentType)PaymentType; }
            set { PaymentType = (PTPaymentType)value; }
        }

        /// <summary>
        /// Unwraps Date on get and stores a new XWDateTime on set.
        /// </summary>
        DateTime Jalterel.Core.Project.ProjDoc.IPTPaymentDoc.Date
        {
            get { return Date.DateTime; }
            set { Date = new XWDateTime(value); }
        }

        /// <summary>
        /// A new proxy over the class's ATTR_PDF_REPORT attribute on each read, passing "ZIP".
        /// </summary>
        public Jalterel.Core.Pricelist.IExtFileReference FileReference => new ExtFileReferenceProxy(this, ATTR_PDF_REPORT, "ZIP");
    }

    public partial class PTPaymentsDoc : Jalterel.Core.Project.ProjDoc.IPTPaymentsDoc
    {
        /// <summary>
        /// A tracker's payments are PTPaymentDoc elements.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IPTPaymentDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IPTPaymentDoc, PTPaymentDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IPTPaymentDoc CreateItem() => new PTPaymentDoc();
    }

    public partial class PaymentTrackerDoc : Jalterel.Core.Project.ProjDoc.IPaymentTrackerDoc
    {
        /// <summary>
        /// Tags for the attributes this class adds: the two coverage ID lists, the
        /// group-by-coverage flag and the new receipt rounding flag.
        /// </summary>
        private static readonly XMLTag ATTR_GROUP_BY_ROOM_COVERAGE_IDS_J = XMLTagStrings.GetTag("groupByRoomCoverageIDs");
        private static readonly XMLTag ATTR_GROUP_BY_CATEGORY_COVERAGE_IDS_J = XMLTagStrings.GetTag("groupByCategoryCoverageIDs");
        private static readonly XMLTag ATTR_GROUP_BY_COVERAGE_J = XMLTagStrings.GetTag("groupByCoverage");
        private static readonly XMLTag ATTR_NEW_RECEIPT_RCB_ROUNDING_CALC_J = XMLTagStrings.GetTag("newReceiptRCBRoundingCalc");

        /// <summary>
        /// Backs RcbEstimatedRemaining; it stays null until that property is first read, and it is
        /// never written to the XML.
        /// </summary>
        private Dictionary<int, Dictionary<int, double?>> _rcbEstimatedRemaining;

        /// <summary>
        /// These eight read-only members hand the tracker's child documents out as their
        /// interfaces; none has a setter, so callers edit them in place.
        /// </summary>
        Jalterel.Core.Project.ProjDoc.IPTWorksheetDoc Jalterel.Core.Project.ProjDoc.IPaymentTrackerDoc.Worksheet => Worksheet;
        Jalterel.Core.Pricelist.ISalesTaxesDoc Jalterel.Core.Project.ProjDoc.IPaymentTrackerDoc.SalesTaxes => SalesTaxes;
        Jalterel.Core.Project.ProjDoc.IPriceAdjustmentsDoc Jalterel.Core.Project.ProjDoc.IPaymentTrackerDoc.PriceAdjustments => PriceAdjustments;
        Jalterel.Core.Project.ProjDoc.IProjImagesDoc Jalterel.Core.Project.ProjDoc.IPaymentTrackerDoc.ReceiptImages => ReceiptImages;
        Jalterel.Core.Project.ProjDoc.IPTGroupReceiptsDoc Jalterel.Core.Project.ProjDoc.IPaymentTrackerDoc.GroupReceipts => GroupReceipts;
        Jalterel.Core.Project.ProjDoc.IPTPaymentsDoc Jalterel.Core.Project.ProjDoc.IPaymentTrackerDoc.Payments => Payments;
        Jalterel.Core.Project.ProjDoc.IPTAdditionalChargesAmtsDoc Jalterel.Core.Project.ProjDoc.IPaymentTrackerDoc.AdditionalChargesAmts => AdditionalChargesAmts;
        Jalterel.Core.Project.ProjDoc.IPTDeductsDoc Jalterel.Core.Project.ProjDoc.IPaymentTrackerDoc.Deducts => Deducts;

        /// <summary>
        /// Cast by underlying number between the two PaymentTrackerType enums.
        /// </summary>
        Jalterel.Core.Project.PaymentTrackerType Jalterel.Core.Project.ProjDoc.IPaymentTrackerDoc.Type
        {
            get { return (Jalterel.Core.Project.PaymentTrackerType)Type; }
            set { Type = (PaymentTrackerType)value; }
        }

        // No date read back (Generated false) is null; null removes the date.
        DateTime? Jalterel.Core.Project.ProjDoc.IPaymentTrackerDoc.LastGenerated
        {
            // Returns null whenever Generated is false, even if a LastGenerated date is stored.
            get { return Generated ? LastGenerated.DateTime : (DateTime?)null; }
            // A value is stored as a new XWDateTime. Null removes the class's ATTR_LAST_GENERATED
            // attribute instead of writing an empty date.
            set { if (value.HasValue) LastGenerated = new XWDateTime(value.Value); else RemoveAttribute(ATTR_LAST_GENERATED); }
        }

        // SetFlagsForNew and SetFlagsFromExisting write the flag that NewQtyCalc reads.
        bool Jalterel.Core.Project.ProjDoc.IPaymentTrackerDoc.NewQtyCalc
        {
            // Through the interface the flag can be set on its own, writing ATTR_NEW_QTY_CALC
            // directly without going through SetFlagsForNew or SetFlagsFromExisting.
            get { return NewQtyCalc; }
            set { Write(ATTR_NEW_QTY_CALC, value); }
        }

        // The coverage IDs as a comma list.
        public Jalterel.Core.Collections.IReadOnlyList<int> GroupByRoomCoverageIDs
        {
            get { return ReadIDs(ATTR_GROUP_BY_ROOM_COVERAGE_IDS_J); }
            set { Write(ATTR_GROUP_BY_ROOM_COVERAGE_IDS_J, string.Join(",", value)); }
        }

        /// <summary>
        /// Stored the same way as GroupByRoomCoverageIDs, under its own attribute.
        /// </summary>
        public Jalterel.Core.Collections.IReadOnlyList<int> GroupByCategoryCoverageIDs
        {
            get { return ReadIDs(ATTR_GROUP_BY_CATEGORY_COVERAGE_IDS_J); }
            // string.Join writes the IDs comma-separated with no spaces, so [4, 9] becomes "4,9"
            // and an empty list becomes a zero-length string.
            set { Write(ATTR_GROUP_BY_CATEGORY_COVERAGE_IDS_J, string.Join(",", value)); }
        }

        /// <summary>
        /// Shared by both ID-list getters. It splits the attribute on commas, drops empty pieces
        /// and parses each with int.Parse. For example, "4,,9" gives [4, 9], and a zero-length
        /// string gives an empty list. A piece that is not an integer, such as "x", throws
        /// FormatException, and one beyond int's range throws OverflowException.
        /// </summary>
        private Jalterel.Core.Collections.IReadOnlyList<int> ReadIDs(XMLTag tag)
        {
            var ids = new List<int>();
            foreach (string id in ReadString(tag).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                ids.Add(int.Parse(id));
            // A new read-only list is built on each call, so edits to the attribute after this
            // read do not show in the list already returned.
            return new Jalterel.Core.Collections.ReadOnlyList<int>(ids);
        }

        /// <summary>
        /// groupByCoverage is a bool that this code stores apart from the two ID lists; it does not
        /// derive one from the other.
        /// </summary>
        public bool GroupByCoverage
        {
            get { return ReadBool(ATTR_GROUP_BY_COVERAGE_J); }
            set { Write(ATTR_GROUP_BY_COVERAGE_J, value); }
        }

        /// <summary>
        /// newReceiptRCBRoundingCalc is a bool attribute, stored as given.
        /// </summary>
        public bool NewReceiptRCBRoundingCalc
        {
            get { return ReadBool(ATTR_NEW_RECEIPT_RCB_ROUNDING_CALC_J); }
            set { Write(ATTR_NEW_RECEIPT_RCB_ROUNDING_CALC_J, value); }
        }

        /// <summary>
        /// Returns whatever the class's CodeUpgradeIDsMatching gives, with no conversion.
        /// </summary>
        Dictionary<int, int> Jalterel.Core.Project.ProjDoc.IPaymentTrackerDoc.CodeUpgradeIDsMatching => CodeUpgradeIDsMatching;

        /// <summary>
        /// An auto-property held only on this object and starting at zero; nothing here writes it
        /// to the document's attributes.
        /// </summary>
        public int GetRecDepreciationCount { get; set; }

        /// <summary>
        /// Created on first read and then returned as the same dictionary on every later read, so
        /// callers fill and clear it in place. It is not stored in the XML and lasts only as long
        /// as this object.
        /// </summary>
        public Dictionary<int, Dictionary<int, double?>> RcbEstimatedRemaining
        {
            get { return _rcbEstimatedRemaining ?? (_rcbEstimatedRemaining = new Dictionary<int, Dictionary<int, double?>>()); }
        }
    }
}

// The coverage and loss information (the project's and each previous loss's), its type of loss and coverages. The
// cause of loss the type of loss holds is the checklist's COL document (desc, otherCause), which CovLossInfoDoc's
// CauseOfLoss/OtherCause already read; the interface's Forms are the policy forms (FORMS/FORM with name and
// editionDate), seen through CovFormsDoc, which reads the same elements. The coverage option codes the documents only
// set together (SetCoverageOptionProperties) get the setters the interface asks for. Members the interfaces name that
// the documents lacked are written on attributes named after the members.

namespace Ixrerio.Data.ProjDoc
{
    public partial class CauseOfLossDoc : Jalterel.Core.Project.ProjDoc.ICauseOfLossDoc { }

    public partial class TOLDoc : Jalterel.Core.Project.ProjDoc.ITOLDoc
    {
        /// <summary>
        /// group holds the TypeOfLossGroupEnum as an int.
        /// </summary>
        private static readonly XMLTag ATTR_GROUP_J = XMLTagStrings.GetTag("group");

        /// <summary>
        /// Read with ReadInt and cast by number; set stores (int)value.
        /// </summary>
        public Jalterel.Core.Project.TypeOfLossGroupEnum Group
        {
            get { return (Jalterel.Core.Project.TypeOfLossGroupEnum)ReadInt(ATTR_GROUP_J); }
            set { Write(ATTR_GROUP_J, (int)value); }
        }

        /// <summary>
        /// Read-only; returns the class's CauseOfLossDoc typed as ICauseOfLossDoc.
        /// </summary>
        Jalterel.Core.Project.ProjDoc.ICauseOfLossDoc Jalterel.Core.Project.ProjDoc.ITOLDoc.CauseOfLossDoc => CauseOfLossDoc;
    }

    public partial class CoverageDoc : Jalterel.Core.Project.ProjDoc.ICoverageDoc
    {
        /// <summary>
        /// Tags for the coverage attributes added here; applyFactor, factorType and the factor
        /// filter names repeat on CovLossInfoDoc's own element.
        /// </summary>
        private static readonly XMLTag ATTR_PROJECT_SETTINGS_COVERAGE_ID_J = XMLTagStrings.GetTag("projectSettingsCoverageID");
        private static readonly XMLTag ATTR_POLICY_DEDUCTIBLE_J = XMLTagStrings.GetTag("policyDeductible");
        private static readonly XMLTag ATTR_DEDUCTIBLE_CREDIT_J = XMLTagStrings.GetTag("deductibleCredit");
        private static readonly XMLTag ATTR_AVAILABLE_DEDUCTIBLE_CREDIT_J = XMLTagStrings.GetTag("availableDeductibleCredit");
        private static readonly XMLTag ATTR_SHOW_AVAILABLE_DEDUCTIBLE_CREDIT_IN_UI_J = XMLTagStrings.GetTag("showAvailableDeductibleCreditInUI");
        private static readonly XMLTag ATTR_APPLY_FACTOR_J = XMLTagStrings.GetTag("applyFactor");
        private static readonly XMLTag ATTR_FACTOR_TYPE_J = XMLTagStrings.GetTag("factorType");
        private static readonly XMLTag ATTR_FACTOR_ITEM_FILTER_NAME_J = XMLTagStrings.GetTag("factorItemFilterName");
        private static readonly XMLTag ATTR_FACTOR_ITEM_FILTER_J = XMLTagStrings.GetTag("factorItemFilter");
        private static readonly XMLTag ATTR_ROOF_TYPE_J = XMLTagStrings.GetTag("roofType");
        private static readonly XMLTag ATTR_ROOF_AGE_J = XMLTagStrings.GetTag("roofAge");

        /// <summary>
        /// projectSettingsCoverageID is a string, as SubLimitDoc's projectSettingsSubLimitID is on
        /// its element.
        /// </summary>
        public string ProjectSettingsCoverageID
        {
            get { return ReadString(ATTR_PROJECT_SETTINGS_COVERAGE_ID_J); }
            set { Write(ATTR_PROJECT_SETTINGS_COVERAGE_ID_J, value); }
        }

        /// <summary>
        /// policyDeductible, deductibleCredit and availableDeductibleCredit are separate doubles;
        /// no sum or limit between them is kept here.
        /// </summary>
        public double PolicyDeductible
        {
            get { return ReadDouble(ATTR_POLICY_DEDUCTIBLE_J); }
            set { Write(ATTR_POLICY_DEDUCTIBLE_J, value); }
        }

        public double DeductibleCredit
        {
            get { return ReadDouble(ATTR_DEDUCTIBLE_CREDIT_J); }
            set { Write(ATTR_DEDUCTIBLE_CREDIT_J, value); }
        }

        public double AvailableDeductibleCredit
        {
            get { return ReadDouble(ATTR_AVAILABLE_DEDUCTIBLE_CREDIT_J); }
            set { Write(ATTR_AVAILABLE_DEDUCTIBLE_CREDIT_J, value); }
        }

        /// <summary>
        /// showAvailableDeductibleCreditInUI is a bool stored as given, independent of the credit
        /// amounts.
        /// </summary>
        public bool ShowAvailableDeductibleCreditInUI
        {
            get { return ReadBool(ATTR_SHOW_AVAILABLE_DEDUCTIBLE_CREDIT_IN_UI_J); }
            set { Write(ATTR_SHOW_AVAILABLE_DEDUCTIBLE_CREDIT_IN_UI_J, value); }
        }

        /// <summary>
        /// applyFactor on the coverage's element; the factor value itself sits on CovLossInfoDoc,
        /// not here.
        /// </summary>
        public bool ApplyFactor
        {
            get { return ReadBool(ATTR_APPLY_FACTOR_J); }
            set { Write(ATTR_APPLY_FACTOR_J, value); }
        }

        /// <summary>
        /// factorType holds the enum as an int; read casts it back by number.
        /// </summary>
        public Jalterel.Core.Project.FactorTypeEnum FactorType
        {
            get { return (Jalterel.Core.Project.FactorTypeEnum)ReadInt(ATTR_FACTOR_TYPE_J); }
            set { Write(ATTR_FACTOR_TYPE_J, (int)value); }
        }

        /// <summary>
        /// factorItemFilterName and factorItemFilter are two separate strings; nothing here checks
        /// that they agree.
        /// </summary>
        public string FactorItemFilterName
        {
            get { return ReadString(ATTR_FACTOR_ITEM_FILTER_NAME_J); }
            set { Write(ATTR_FACTOR_ITEM_FILTER_NAME_J, value); }
        }

        public string FactorItemFilter
        {
            get { return ReadString(ATTR_FACTOR_ITEM_FILTER_J); }
            set { Write(ATTR_FACTOR_ITEM_FILTER_J, value); }
        }

        /// <summary>
        /// roofType is free text, while CovLossInfoDoc's RoofDamageType further down is an enum.
        /// </summary>
        public string RoofType
        {
            get { return ReadString(ATTR_ROOF_TYPE_J); }
            set { Write(ATTR_ROOF_TYPE_J, value); }
        }

        /// <summary>
        /// roofAge is read with ReadInt.
        /// </summary>
        public int RoofAge
        {
            get { return ReadInt(ATTR_ROOF_AGE_J); }
            set { Write(ATTR_ROOF_AGE_J, value); }
        }

        /// <summary>
        /// Cast by underlying number between the two CovBaseType enums.
        /// </summary>
        Jalterel.Core.Pricelist.CovBaseType Jalterel.Core.Project.ProjDoc.ICoverageDoc.Type
        {
            get { return (Jalterel.Core.Pricelist.CovBaseType)Type; }
            set { Type = (CovBaseType)value; }
        }

        /// <summary>
        /// Cast by underlying number between the two CovApplyTo enums.
        /// </summary>
        Jalterel.Core.Project.CovApplyTo Jalterel.Core.Project.ProjDoc.ICoverageDoc.ApplyTo
        {
            get { return (Jalterel.Core.Project.CovApplyTo)ApplyTo; }
            set { ApplyTo = (CovApplyTo)value; }
        }

        /// <summary>
        /// Cast by underlying number between the two AdditionalCovType enums.
        /// </summary>
        Jalterel.Core.Pricelist.AdditionalCovType Jalterel.Core.Project.ProjDoc.ICoverageDoc.AdditionalCoverageType
        {
            get { return (Jalterel.Core.Pricelist.AdditionalCovType)AdditionalCoverageType; }
            set { AdditionalCoverageType = (AdditionalCovType)value; }
        }

        /// <summary>
        /// Each of these four reads and assigns the same-named class member on its own, so a caller
        /// through the interface can change one code without touching the others.
        /// </summary>
        string Jalterel.Core.Project.ProjDoc.ICoverageDoc.CoverageCode { get { return CoverageCode; } set { CoverageCode = value; } }
        string Jalterel.Core.Project.ProjDoc.ICoverageDoc.CauseOfLoss { get { return CauseOfLoss; } set { CauseOfLoss = value; } }
        string Jalterel.Core.Project.ProjDoc.ICoverageDoc.CommentCode { get { return CommentCode; } set { CommentCode = value; } }
        string Jalterel.Core.Project.ProjDoc.ICoverageDoc.CoverageOptionsCode { get { return CoverageOptionsCode; } set { CoverageOptionsCode = value; } }

        /// <summary>
        /// These four are read-only and return the class's loss recap, statement of loss,
        /// sub-limits and progress item typed as their interfaces.
        /// </summary>
        Jalterel.Core.Project.ClaimDoc.ILossDataDoc Jalterel.Core.Project.ProjDoc.ICoverageDoc.LossRecapData => LossRecapData;
        Jalterel.Core.Project.ClaimDoc.IStatementOfLossDoc Jalterel.Core.Project.ProjDoc.ICoverageDoc.SOLData => SOLData;
        Jalterel.Core.Project.ProjDoc.ISubLimitsDoc Jalterel.Core.Project.ProjDoc.ICoverageDoc.SubLimits => SubLimits;
        Jalterel.Core.Project.ClaimDoc.IProgressItemDoc Jalterel.Core.Project.ProjDoc.ICoverageDoc.ProgressItem => ProgressItem;
    }

    public partial class CoveragesDoc : Jalterel.Core.Project.ProjDoc.ICoveragesDoc
    {
        /// <summary>
        /// floodIsSupplement is a bool on the coverages collection element, not on each coverage.
        /// </summary>
        private static readonly XMLTag ATTR_FLOOD_IS_SUPPLEMENT_J = XMLTagStrings.GetTag("floodIsSupplement");

        /// <summary>
        /// A coverage list's elements are CoverageDoc.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.ICoverageDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.ICoverageDoc, CoverageDoc>(this);
        public Jalterel.Core.Project.ProjDoc.ICoverageDoc CreateItem() => new CoverageDoc();

        public bool FloodIsSupplement
        {
            get { return ReadBool(ATTR_FLOOD_IS_SUPPLEMENT_J); }
            set { Write(ATTR_FLOOD_IS_SUPPLEMENT_J, value); }
        }
    }

    public partial class CovLossInfoDoc : Jalterel.Core.Project.ProjDoc.ICovLossInfoDoc
    {
        /// <summary>
        /// Tags for the attributes added to the coverage and loss information; the factor set
        /// mirrors CoverageDoc's but lives on this element.
        /// </summary>
        private static readonly XMLTag ATTR_SCOPE_TYPE_J = XMLTagStrings.GetTag("scopeType");
        private static readonly XMLTag ATTR_APPLY_FACTOR_J = XMLTagStrings.GetTag("applyFactor");
        private static readonly XMLTag ATTR_FACTOR_J = XMLTagStrings.GetTag("factor");
        private static readonly XMLTag ATTR_FACTOR_TYPE_J = XMLTagStrings.GetTag("factorType");
        private static readonly XMLTag ATTR_FACTOR_ITEM_FILTER_NAME_J = XMLTagStrings.GetTag("factorItemFilterName");
        private static readonly XMLTag ATTR_FACTOR_ITEM_FILTER_J = XMLTagStrings.GetTag("factorItemFilter");
        private static readonly XMLTag ATTR_JOB_STATUS_J = XMLTagStrings.GetTag("jobStatus");

        /// <summary>
        /// scopeType is a free string.
        /// </summary>
        public string ScopeType
        {
            get { return ReadString(ATTR_SCOPE_TYPE_J); }
            set { Write(ATTR_SCOPE_TYPE_J, value); }
        }

        /// <summary>
        /// applyFactor on this element, independent of CoverageDoc's and SumItemDoc's attributes of
        /// the same name.
        /// </summary>
        public bool ApplyFactor
        {
            get { return ReadBool(ATTR_APPLY_FACTOR_J); }
            set { Write(ATTR_APPLY_FACTOR_J, value); }
        }

        /// <summary>
        /// A plain int read with ReadInt, so an absent factor and a factor of zero look the same
        /// here, unlike SumActivityDoc's int? Factor.
        /// </summary>
        public int Factor
        {
            get { return ReadInt(ATTR_FACTOR_J); }
            set { Write(ATTR_FACTOR_J, value); }
        }

        /// <summary>
        /// factorType holds the enum as an int, cast by number on read.
        /// </summary>
        public Jalterel.Core.Project.FactorTypeEnum FactorType
        {
            get { return (Jalterel.Core.Project.FactorTypeEnum)ReadInt(ATTR_FACTOR_TYPE_J); }
            set { Write(ATTR_FACTOR_TYPE_J, (int)value); }
        }

        /// <summary>
        /// The filter name and filter text are two separate strings.
        /// </summary>
        public string FactorItemFilterName
        {
            get { return ReadString(ATTR_FACTOR_ITEM_FILTER_NAME_J); }
            set { Write(ATTR_FACTOR_ITEM_FILTER_NAME_J, value); }
        }

        public string FactorItemFilter
        {
            get { return ReadString(ATTR_FACTOR_ITEM_FILTER_J); }
            set { Write(ATTR_FACTOR_ITEM_FILTER_J, value); }
        }

        /// <summary>
        /// jobStatus is a bare int; it is not cast to any enum here.
        /// </summary>
        public int JobStatus
        {
            get { return ReadInt(ATTR_JOB_STATUS_J); }
            set { Write(ATTR_JOB_STATUS_J, value); }
        }

        /// <summary>
        /// Read-only; returns TOL typed as ITOLDoc.
        /// </summary>
        Jalterel.Core.Project.ProjDoc.ITOLDoc Jalterel.Core.Project.ProjDoc.ICovLossInfoDoc.TOL => TOL;
        /// <summary>
        /// A new CovFormsDoc over this document on each read, not a stored child, so two reads give
        /// two different objects over the same elements.
        /// </summary>
        Jalterel.Core.Project.ProjDoc.ICovFormsDoc Jalterel.Core.Project.ProjDoc.ICovLossInfoDoc.Forms => new CovFormsDoc(this);
        /// <summary>
        /// These three read-only members hand out the deduct choices, coverages and combined
        /// coverages as their interfaces.
        /// </summary>
        Jalterel.Core.Project.ProjDoc.IDeductChoicesDoc Jalterel.Core.Project.ProjDoc.ICovLossInfoDoc.DeductChoices => DeductChoices;
        Jalterel.Core.Project.ProjDoc.ICoveragesDoc Jalterel.Core.Project.ProjDoc.ICovLossInfoDoc.Coverages => Coverages;
        Jalterel.Core.Project.ProjDoc.ICombinedCoveragesDoc Jalterel.Core.Project.ProjDoc.ICovLossInfoDoc.CombinedCoverages => CombinedCoverages;

        /// <summary>
        /// Cast by underlying number between the two PolicyTypeEnum enums.
        /// </summary>
        Jalterel.Core.Project.PolicyTypeEnum Jalterel.Core.Project.ProjDoc.ICovLossInfoDoc.PolicyType
        {
            get { return (Jalterel.Core.Project.PolicyTypeEnum)PolicyType; }
            set { PolicyType = (PolicyTypeEnum)value; }
        }

        /// <summary>
        /// PolicyStart, PolicyEnd and DateInitCoverage each unwrap an XWDateTime on get and store a
        /// new one on set; nothing here keeps start before end.
        /// </summary>
        DateTime Jalterel.Core.Project.ProjDoc.ICovLossInfoDoc.PolicyStart
        {
            get { return PolicyStart.DateTime; }
            set { PolicyStart = new XWDateTime(value); }
        }

        DateTime Jalterel.Core.Project.ProjDoc.ICovLossInfoDoc.PolicyEnd
        {
            get { return PolicyEnd.DateTime; }
            set { PolicyEnd = new XWDateTime(value); }
        }

        DateTime Jalterel.Core.Project.ProjDoc.ICovLossInfoDoc.DateInitCoverage
        {
            get { return DateInitCoverage.DateTime; }
            set { DateInitCoverage = new XWDateTime(value); }
        }

        /// <summary>
        /// Cast by underlying number between the two WaterLossCategory enums.
        /// </summary>
        Jalterel.Core.Project.WaterLossCategory Jalterel.Core.Project.ProjDoc.ICovLossInfoDoc.WaterLossCatType
        {
            get { return (Jalterel.Core.Project.WaterLossCategory)WaterLossCatType; }
            set { WaterLossCatType = (WaterLossCategory)value; }
        }

        /// <summary>
        /// Cast by underlying number between the two WaterLossClass enums.
        /// </summary>
        Jalterel.Core.Project.WaterLossClass Jalterel.Core.Project.ProjDoc.ICovLossInfoDoc.WaterLossClassType
        {
            get { return (Jalterel.Core.Project.WaterLossClass)WaterLossClassType; }
            set { WaterLossClassType = (WaterLossClass)value; }
        }

        /// <summary>
        /// Cast by number between the class's RoofReplacementType and the interface's, which is
        /// also named RoofReplacementType though the member is RoofDamageType.
        /// </summary>
        Jalterel.Core.Project.RoofReplacementType Jalterel.Core.Project.ProjDoc.ICovLossInfoDoc.RoofDamageType
        {
            get { return (Jalterel.Core.Project.RoofReplacementType)RoofDamageType; }
            set { RoofDamageType = (RoofReplacementType)value; }
        }
    }

    public partial class PrevLossXm8Doc : Jalterel.Core.Project.ProjDoc.IPrevLossXm8Doc
    {
        /// <summary>
        /// Read-only; each previous loss returns its own CoverageLossInfo as ICovLossInfoDoc, with
        /// the same bridges as the project's.
        /// </summary>
        Jalterel.Core.Project.ProjDoc.ICovLossInfoDoc Jalterel.Core.Project.ProjDoc.IPrevLossXm8Doc.CoverageLossInfo => CoverageLossInfo;

        /// <summary>
        /// Unwraps DateOfLoss on get and stores a new XWDateTime on set.
        /// </summary>
        DateTime Jalterel.Core.Project.ProjDoc.IPrevLossXm8Doc.DateOfLoss
        {
            get { return DateOfLoss.DateTime; }
            set { DateOfLoss = new XWDateTime(value); }
        }
    }

    public partial class PrevLossesXm8Doc : Jalterel.Core.Project.ProjDoc.IPrevLossesXm8Doc
    {
        /// <summary>
        /// The previous-loss list's elements are PrevLossXm8Doc.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IPrevLossXm8Doc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IPrevLossXm8Doc, PrevLossXm8Doc>(this);
        public Jalterel.Core.Project.ProjDoc.IPrevLossXm8Doc CreateItem() => new PrevLossXm8Doc();
    }
}

// The line items. An item's summary reference, note, image and sound are the child documents its GetSummaryRef,
// GetNote, GetImage and GetSound give (each only for an item of that type, else null); the summary reference's
// condition is its depreciation use (depUse), its Tol1-Tol6 are written through PutTolCalc, and its XpertVars are
// Core.Sys's expert variable tree, which implements the interface. Members the interfaces name that the documents
// lacked are written on attributes named after the members.

namespace Ixrerio.Data.ProjDoc
{
    public partial class ItemDoc : Jalterel.Core.Project.ProjDoc.IItemDoc
    {
        /// <summary>
        /// Tags for the xid, addedByXID, lastPriceModifiedXID and filterExcluded attributes on each
        /// item.
        /// </summary>
        private static readonly XMLTag ATTR_XID_J = XMLTagStrings.GetTag("xid");
        private static readonly XMLTag ATTR_ADDED_BY_XID_J = XMLTagStrings.GetTag("addedByXID");
        private static readonly XMLTag ATTR_LAST_PRICE_MODIFIED_XID_J = XMLTagStrings.GetTag("lastPriceModifiedXID");
        private static readonly XMLTag ATTR_FILTER_EXCLUDED_J = XMLTagStrings.GetTag("filterExcluded");

        /// <summary>
        /// The item's own xid, separate from AddedByXID and LastPriceModifiedXID below.
        /// </summary>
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

        /// <summary>
        /// filterExcluded is a bool stored as given; nothing here applies a filter.
        /// </summary>
        public bool FilterExcluded
        {
            get { return ReadBool(ATTR_FILTER_EXCLUDED_J); }
            set { Write(ATTR_FILTER_EXCLUDED_J, value); }
        }

        /// <summary>
        /// A new CustomStatusDocContainer over this item on each read.
        /// </summary>
        public Jalterel.Core.Project.ICustomStatusDocContainer Statuses => new CustomStatusDocContainer(this);

        /// <summary>
        /// Cast by underlying number between the two InspectionExclusionSetting enums.
        /// </summary>
        Jalterel.Core.Project.InspectionExclusionSetting Jalterel.Core.Project.ProjDoc.IItemDoc.InspectionExclusionSetting
        {
            get { return (Jalterel.Core.Project.InspectionExclusionSetting)InspectionExclusionSetting; }
            set { InspectionExclusionSetting = (InspectionExclusionSetting)value; }
        }

        /// <summary>
        /// Casts by number between Jalterel.Core.Project.ItemDocType and the class's ItemType,
        /// whose name differs from the interface's.
        /// </summary>
        Jalterel.Core.Project.ItemDocType Jalterel.Core.Project.ProjDoc.IItemDoc.Type
        {
            get { return (Jalterel.Core.Project.ItemDocType)Type; }
            set { Type = (ItemType)value; }
        }

        /// <summary>
        /// Read-only; returns History typed as IHistoryDoc.
        /// </summary>
        Jalterel.Core.Project.ProjDoc.IHistoryDoc Jalterel.Core.Project.ProjDoc.IItemDoc.History => History;

        /// <summary>
        /// DateTimeStamp and RecievedStamp, with the spelling used as it stands, each unwrap an
        /// XWDateTime on get and store a new one on set.
        /// </summary>
        DateTime Jalterel.Core.Project.ProjDoc.IItemDoc.DateTimeStamp
        {
            get { return DateTimeStamp.DateTime; }
            set { DateTimeStamp = new XWDateTime(value); }
        }

        DateTime Jalterel.Core.Project.ProjDoc.IItemDoc.RecievedStamp
        {
            get { return RecievedStamp.DateTime; }
            set { RecievedStamp = new XWDateTime(value); }
        }

        /// <summary>
        /// Cast by underlying number between the two ItemAvailabilityType enums.
        /// </summary>
        Jalterel.Core.Project.ItemAvailabilityType Jalterel.Core.Project.ProjDoc.IItemDoc.Availability
        {
            get { return (Jalterel.Core.Project.ItemAvailabilityType)Availability; }
            set { Availability = (ItemAvailabilityType)value; }
        }

        /// <summary>
        /// Cast by underlying number between the two ItemAutoCreatedType enums.
        /// </summary>
        Jalterel.Core.Project.ItemAutoCreatedType Jalterel.Core.Project.ProjDoc.IItemDoc.ItemAutoCreated
        {
            get { return (Jalterel.Core.Project.ItemAutoCreatedType)ItemAutoCreated; }
            set { ItemAutoCreated = (ItemAutoCreatedType)value; }
        }

        /// <summary>
        /// Get wraps Replaces in a new ReadOnlySet; set replaces the whole list with a new
        /// IDRefList of the given IDs, as PTItemDoc does.
        /// </summary>
        Jalterel.Core.Collections.IReadOnlySet<int> Jalterel.Core.Project.ProjDoc.IItemDoc.Replaces
        {
            get { return new Jalterel.Core.Collections.ReadOnlySet<int>(Replaces); }
            set { IDRefList ids = new IDRefList(); ids.AddRange(value); Replaces = ids; }
        }

        Jalterel.Core.Project.ProjDoc.IItemSummaryRefDoc Jalterel.Core.Project.ProjDoc.IItemDoc.ItemSummaryRefDoc
        {
            // Whatever GetSummaryRef returns is not used; only the value it puts in the out
            // parameter is returned.
            get { ItemSummaryRefDoc doc; GetSummaryRef(out doc); return doc; }
        }

        Jalterel.Core.Project.ProjDoc.IItemNoteDoc Jalterel.Core.Project.ProjDoc.IItemDoc.ItemNoteDoc
        {
            // Only the out value of GetNote is returned; the method's own return value is not
            // used.
            get { ItemNoteDoc doc; GetNote(out doc); return doc; }
        }

        Jalterel.Core.Project.ProjDoc.IItemImageDoc Jalterel.Core.Project.ProjDoc.IItemDoc.ItemImageDoc
        {
            // Returns the out value of GetImage.
            get { ItemImageDoc doc; GetImage(out doc); return doc; }
        }

        Jalterel.Core.Project.ProjDoc.IItemSoundDoc Jalterel.Core.Project.ProjDoc.IItemDoc.ItemSoundDoc
        {
            // Returns the out value of GetSound.
            get { ItemSoundDoc doc; GetSound(out doc); return doc; }
        }
    }

    public partial class ItemsDoc : Jalterel.Core.Project.ProjDoc.IItemsDoc
    {
        /// <summary>
        /// The item list's elements are ItemDoc.
        /// </summary>
        public IList<Jalterel.Core.Project.ProjDoc.IItemDoc> Items => new XactDocList<Jalterel.Core.Project.ProjDoc.IItemDoc, ItemDoc>(this);
        public Jalterel.Core.Project.ProjDoc.IItemDoc CreateItem() => new ItemDoc();
    }

    public partial class ItemSummaryRefDoc : Jalterel.Core.Project.ProjDoc.IItemSummaryRefDoc
    {
        private static readonly XMLTag ATTR_CUSTOM_SCHEDULE_CODE_J = XMLTagStrings.GetTag("customScheduleCode");

        /// <summary>
        /// customScheduleCode is a string attribute on the summary reference.
        /// </summary>
        public string CustomScheduleCode
        {
            get { return ReadString(ATTR_CUSTOM_SCHEDULE_CODE_J); }
            set { Write(ATTR_CUSTOM_SCHEDULE_CODE_J, value); }
        }

        // Percent, Amount and Age have the same numbers in both enums; CustomSchedule and Unknown fall on no type
        // this document stores, and, as DepreciationType does with an unknown type, write nothing.
        Jalterel.Core.Pricelist.DeprecType Jalterel.Core.Project.ProjDoc.IItemSummaryRefDoc.DepreciationType
        {
            get { return (Jalterel.Core.Pricelist.DeprecType)DepreciationType; }
            set { DepreciationType = (DeprecType)value; }
        }

        /// <summary>
        /// Reads and writes the class's DepreciationUse, cast by number, so the interface's
        /// condition and the class's use must share their numbering.
        /// </summary>
        Jalterel.Core.Pricelist.DeprecCondition Jalterel.Core.Project.ProjDoc.IItemSummaryRefDoc.DepreciationCondition
        {
            get { return (Jalterel.Core.Pricelist.DeprecCondition)DepreciationUse; }
            set { DepreciationUse = (DeprecUse)value; }
        }

        /// <summary>
        /// Tags cross between the two TagCollection types only as text. Each get builds a new
        /// Jalterel collection from Tags.ToString(), so edits to it do not write back, and set
        /// rebuilds the class's collection from value.ToString().
        /// </summary>
        Jalterel.Core.Pricelist.TagCollection Jalterel.Core.Project.ProjDoc.IItemSummaryRefDoc.Tags
        {
            get { return new Jalterel.Core.Pricelist.TagCollection(Tags.ToString()); }
            set { Tags = new TagCollection(value.ToString()); }
        }

        /// <summary>
        /// Cast by underlying number between the two SalvageType enums.
        /// </summary>
        Jalterel.Core.Project.SalvageType Jalterel.Core.Project.ProjDoc.IItemSummaryRefDoc.SalvageType
        {
            get { return (Jalterel.Core.Project.SalvageType)SalvageType; }
            set { SalvageType = (SalvageType)value; }
        }

        /// <summary>
        /// Tol1 to Tol6 each read their own class member but write through PutTolCalc with a
        /// zero-based index, so Tol1 writes index 0 and Tol6 writes index 5. For example, setting
        /// Tol3 calls PutTolCalc(2, value).
        /// </summary>
        string Jalterel.Core.Project.ProjDoc.IItemSummaryRefDoc.Tol1 { get { return Tol1; } set { PutTolCalc(0, value); } }
        string Jalterel.Core.Project.ProjDoc.IItemSummaryRefDoc.Tol2 { get { return Tol2; } set { PutTolCalc(1, value); } }
        string Jalterel.Core.Project.ProjDoc.IItemSummaryRefDoc.Tol3 { get { return Tol3; } set { PutTolCalc(2, value); } }
        string Jalterel.Core.Project.ProjDoc.IItemSummaryRefDoc.Tol4 { get { return Tol4; } set { PutTolCalc(3, value); } }
        string Jalterel.Core.Project.ProjDoc.IItemSummaryRefDoc.Tol5 { get { return Tol5; } set { PutTolCalc(4, value); } }
        string Jalterel.Core.Project.ProjDoc.IItemSummaryRefDoc.Tol6 { get { return Tol6; } set { PutTolCalc(5, value); } }

        /// <summary>
        /// Read-only; returns XpertVars typed as IABSymbolTree3Doc.
        /// </summary>
        Jalterel.Core.Project.ABSymbolTree3Doc.IABSymbolTree3Doc Jalterel.Core.Project.ProjDoc.IItemSummaryRefDoc.XpertVars => XpertVars;
        /// <summary>
        /// Read-only; returns RestoredMaterials as IRestoredMaterialsDoc, whose elements compare
        /// with the Equals shown earlier.
        /// </summary>
        Jalterel.Core.Project.ProjDoc.IRestoredMaterialsDoc Jalterel.Core.Project.ProjDoc.IItemSummaryRefDoc.RestoredMaterials => RestoredMaterials;
    }
}
