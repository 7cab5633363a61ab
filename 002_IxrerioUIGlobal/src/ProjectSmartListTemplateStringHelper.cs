/*
 * Supplies the display text for the project smart list's buttons, menus and column headings as
 * read-only string properties. Each property's getter re-reads one RS member on every access. The
 * class holds no state and needs no setup, and only InfoRename builds its text from another
 * property rather than from a key.
 */
using Core.UI;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.Global
{
    public class ProjectSmartListTemplateStringHelper
    {
        /// <summary>
        /// InfoRename strips the ellipsis from this text, so this property is the form that keeps
        /// it.
        /// </summary>
        public string InfoRenameEllipses => RS.IXRERIO_INFO_RENAME;

        /// <summary>
        /// Replace removes every occurrence of the three-period sequence, not just a trailing one.
        /// For example "Rename..." becomes "Rename", while a single ellipsis character would stay.
        /// </summary>
        public string InfoRename => InfoRenameEllipses.Replace("...", string.Empty);

        //Header buttons
        public string Duplicate => Core.Data.Res.RS.DUPLICATE_MENU;

        /// <summary>
        /// Print reads the fully qualified Core.Data.Res.RS, whereas PrintProject and most others
        /// read the unqualified RS, so switching the class a property reads changes where its text
        /// comes from.
        /// </summary>
        public string Print => Core.Data.Res.RS.PRINT;

        public string PrintProject => RS.PRINT_PROJECT;

        public string PrintBlankWorkOrder => RS.PRINT_BLANK_WO;

        public string PrintNotes => RS.PRINT_NOTES;

        public string MergeProjects => RS.MERGE_PROJECT;

        public string RestorePreviousVersion => RS.RESTORE_PREVIOUS_VERSION;

        public string ActivityReport => RS.ACTIVITY_REPORT;

        public string DataTransfer => RS.PROJ_UI_DATA_TRANSFER;

        public string Delete => Core.Data.Res.RS.DELETE;

        public string ResetQualityReview => RS.RESET_QR;

        public string RoofMeasurements => RS.EW2_REQ_ROOF_MEASUREMENTS;

        public string PropertyMeasurements => RS.EW2_REQ_PROPERTY_MEASUREMENTS;

        public string CreateValuationAssignment => RS.CREATE_VALUATION_ASGN;

        public string MarkAsOpened => RS.MARK_AS_OPENED;

        public string MarkAsUnopened => RS.MARK_AS_UNOPENED;

        /// <summary>
        /// As with NumItems and ID, the property name and its key differ: callers see
        /// OpenInLordeVex, while the text comes from OPEN_IN_XA.
        /// </summary>
        public string OpenInLordeVex => RS.OPEN_IN_XA;

        #region MemberHeaderButtons
        public string BreakCheckedOutStatus => RS.BREAK_CHECKED_OUT_STATUS;

        public string PropertyAddressMappingMicrosoft => RS.STREET_MSFT;

        public string PropertyAddressMappingDelorme => RS.ATLAS_USA_DELORME;

        public string SendToPSARestorationContractor => RS.SEND_TO_PSA;
        #endregion

        #region DashboardHeaderButtons

        public string DecryptEstimate => RS.DECRYPT_ESTIMATE_MENU;

        public string Encrypt => RS.ENCRYPT_MENU;

        #endregion

        #region TransactionTrackerHeaderButtons

        public string RemovePaymentTracker => RS.REMOVE_PAYMENT_TRACKER;

        #endregion

        #region TrashHeaderButtons

        public string Archive => RS.ARCHIVE;

        #endregion

        #region Print-SendTo-Excel-Options-Refresh-RBMenu

        public string SendListTo => Core.Data.Res.RS.SEND_TO_MENU;

        public string Printer => Core.Data.Res.RS.PRINT_SL_MENU;

        public string PrintPreview => Core.Data.Res.RS.PRINT_PREVIEW_MENU;

        public string Excel => Core.Data.Res.RS.EXCEL_MENU;

        public string Refresh => Core.Data.Res.RS.REFRESH_MENU;

        #endregion

        #region Headings

        public string Project => RS.PROJECT_COL;

        public string Label => RS.GLOBAL_LABEL;

        public string Status => RS.GLOBAL_STATUS;

        public string Type => RS.GLOBAL_TYPE;

        public string JobType => RS.PLC_CH_JOB_TYPE;

        /// <summary>
        /// The name NumItems is what callers use, but the text comes from the LINE_ITEM_TOTAL key.
        /// </summary>
        public string NumItems=> RS.LINE_ITEM_TOTAL;

        public string GrandTotal => RS.GRAND_TOTAL;

        public string ID => RS.XS_USER;

        public string Estimator => RS.CONTACT_EST;

        public string ClaimNumber => RS.GLOBAL_CLAIM_NUMBER;

        public string Profile => RS.GLOBAL_PROFILE;

        public string CreationDate => RS.GLOBAL_CREATION_DATE;

        public string LastModifiedDate => RS.GLOBAL_LAST_MOD_DATE;

        public string HomePhone => RS.GLOBAL_HOME_PHONE;

        #endregion

        #region BottomActionButtons

        /// <summary>
        /// Open, View, OK and Cancel read Core.Data.Res.RS, while Add and Options read unqualified
        /// RS.
        /// </summary>
        public string Open => Core.Data.Res.RS.OPEN;

        public string Add => RS.GENERIC_ADD_BUTTON;

        public string View => Core.Data.Res.RS.VIEW;

        public string Options => RS.OPTIONS;

        public string OK => Core.Data.Res.RS.OK;

        public string Cancel => Core.Data.Res.RS.CANCEL;

        #endregion

        #region RI

        public string TransferProjectToOnline => RS.PROJECT_TRANSFER_TO_ONLINE;

        /// <summary>
        /// Reads the general SEND key rather than an online-specific one, so it shows whatever text
        /// SEND holds.
        /// </summary>
        public string SendToOnline => RS.SEND;

        public string RetrieveFromOnline => RS.RETRIEVE_FROM_JALTEREL_ONLINE;

        public string Company => RS.GLOBAL_COMPANY;

        public string BranchFileNum => RS.GLOBAL_BRANCH_FILE_NUM;

        #endregion

        public string ExportProject => RS.EXPORT_PROJECT;
        public string SaveAsEstimate => RS.SAVE_AS_ESTIMATE;
        public string AttachPdf => RS.ATTACH_PDF;
    }
}
