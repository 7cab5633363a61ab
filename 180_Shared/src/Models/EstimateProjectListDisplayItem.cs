/*
 * Wraps a ProjectListItem for display in a project list. Most setters write straight through to
 * the wrapped item, so edits made here change that item. Derived values are recomputed on each
 * read: a status line that errors and pending mobile actions can override, a phone string with an
 * optional extension, and coordinates parsed from the address text. Job type and type-of-loss text
 * come from the translator held in global state. Only ErrorMessage, IsMapToggleOn and a notes
 * override are kept on this object itself.
 */
using System;
using System.Globalization;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Shared.Data;
using Shared.Res;
using Shared.Util;
using Ixrerio.Data.Contact;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.Contact;

namespace Shared.Models
{
    public class EstimateProjectListDisplayItem : ProjectListDisplayItem
    {
        /// <summary>
        /// When set to non-empty text, it replaces the status shown by ProjectStatusDescription for
        /// any project that isn't closed.
        /// </summary>
        public string ErrorMessage { get; set; }
        public ProjectType ProjectType => EstimateItem.ProjectType;
        public decimal GrandTotal => EstimateItem.GrandTotal;

        public override string InsuredName => EstimateItem.ClientName;
        public override string ProjectCode { get { return EstimateItem.ProjectCode; } set { EstimateItem.ProjectCode = value; } }
        public override string ProfileCode { get { return EstimateItem.ProfileCode; } set { EstimateItem.ProfileCode = value; } }
        public override string ProjectGUID { get { return EstimateItem.ProjectGuid; } set { EstimateItem.ProjectGuid = value; } }
        public override string ClaimNumber { get { return EstimateItem.ClaimNumber; } set { EstimateItem.ClaimNumber = value; } }
        public override string RejectionExplanation { get { return EstimateItem.RejectionReason; } set { EstimateItem.RejectionReason = value; } }
        public ProjectStatus ProjectStatus { get { return EstimateItem.Status; } set { EstimateItem.Status = value; } }
        public ValuationType ValuationType { get { return EstimateItem.ValuationType; } set { EstimateItem.ValuationType = value; } }
        /// <summary>
        /// Precedence: a closed project always shows its plain status; otherwise a non-empty
        /// ErrorMessage replaces it; otherwise a delete, update or upload pending action replaces
        /// it; any other action keeps the plain status.
        /// </summary>
        public string ProjectStatusDescription
        {
            get
            {
                // A null assignment name is treated as empty so the length and equality checks
                // below don't throw.
                var assignmentName = EstimateItem.AssignmentName ?? string.Empty;
                var projectStatus = ProjectStatusUtil.ProjectStatusString(EstimateItem.Status, assignmentName.Length > 0,
                    assignmentName == "XFLDESTX", assignmentName.Equals("QR", StringComparison.Ordinal),
                    EstimateItem.Collaborate, EstimateItem.ProgressLock);

                if (EstimateItem.Status == ProjectStatus.Closed)
                {
                    return projectStatus;
                }

                if (string.IsNullOrEmpty(ErrorMessage))
                {
                    switch (EstimateItem.MobileUpdateAction)
                    {
                        case MobileUpdateAction.DeletePending:
                            projectStatus = Res.RS.MOBILE_ACTION_DEL_PENDING;
                            break;
                        case MobileUpdateAction.UpdatePending:
                            projectStatus = Res.RS.MOBILE_ACTION_UPDATE_PENDING;
                            break;
                        case MobileUpdateAction.UploadPending:
                            projectStatus = Res.RS.MOBILE_ACTION_UPLOAD_PENDING;
                            break;
                    }
                }
                else
                {
                    projectStatus = ErrorMessage;
                }

                return projectStatus;
            }
        }
        public XWDateTime ProjectLastModified { get { return EstimateItem.ModifiedDate; } set { EstimateItem.ModifiedDate = value; } }
        public override XWDateTime CreationDate { get { return EstimateItem.CreationDate; } set { EstimateItem.CreationDate = value; } }
        public bool IsLocked => ProjectStatus == ProjectStatus.Locked;
        public XWDateTime LastTimeSynced { get { return EstimateItem.LastTimeSynced; } set { EstimateItem.LastTimeSynced = value; } }
        public string AssignmentName => EstimateItem.AssignmentName;
        public string User => EstimateItem.User;
        public bool HasBeenOpened => !EstimateItem.Unopened;
        public string CheckedOutBy { get { return EstimateItem.CheckedOutBy; } set { EstimateItem.CheckedOutBy = value; } }
        /// <summary>
        /// Appends the extension after a comma only when it has non-blank text; an extension of "
        /// 12 " becomes "12" through PhoneExtension, giving the number followed by ",12".
        /// </summary>
        public string PrimaryPhoneNumber => PhoneNumberWithoutExtension + (string.IsNullOrWhiteSpace(PhoneExtension) ? string.Empty : "," + PhoneExtension);
        public string PhoneNumberWithoutExtension
        {
            get
            {
                var phone = EstimateItem.PrimaryPhoneNumber;
                // Spaces are removed from the unformatted phone before it is passed back to
                // SetPhoneUnformatted, whose result is returned.
                string formattedPhoneUnformatted = phone.PhoneUnformatted().Replace(" ", string.Empty);
                return phone.SetPhoneUnformatted(formattedPhoneUnformatted);
            }
        }
        public string PhoneExtension => EstimateItem.PrimaryPhoneNumber.Extension.Replace(" ", string.Empty);
        public bool HasCompleteAddress => !EstimateItem.PrimaryAddress.IsAddressEmpty();
        public string PrimaryAddress => EstimateItem.PrimaryAddress.FullyFormatted(true, Country.GetName(EstimateItem.PrimaryAddress.Country));
        /// <summary>
        /// A zero coordinate counts as missing, so an empty or failed parse on either axis makes
        /// this false.
        /// </summary>
        public bool HasLatLong => PrimaryAddressLatitude != 0 && PrimaryAddressLongitude != 0;

        public double PrimaryAddressLatitude
        {
            get
            {
                Double latitude = 0;
                if (!string.IsNullOrEmpty(EstimateItem.PrimaryAddress.Latitude))
                {
                    // Accepts only a sign and a decimal point, with the decimal point taken from
                    // the current culture; on failure TryParse leaves latitude at 0.
                    Double.TryParse(EstimateItem.PrimaryAddress.Latitude, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.CurrentCulture, out latitude);
                }
                return latitude;
            }
        }
        public double PrimaryAddressLongitude
        {
            get
            {
                Double longitude = 0;
                if ((!string.IsNullOrEmpty(EstimateItem.PrimaryAddress.Longitude)))
                {
                    Double.TryParse(EstimateItem.PrimaryAddress.Longitude, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.CurrentCulture, out longitude);
                }
                return longitude;
            }
        }
        public string PriceListCode => EstimateItem.PriceListCode;
        public string PriceListCulture => EstimateItem.PriceListCulture;
        public string ProjReportPath => EstimateItem.MobileProjectPath;
        public bool IsMapToggleOn { get; set; }
        public ProjectListItem EstimateItem { get; }
        public bool HasInspectionViolation => EstimateItem.HasInspectionViolation;
        public bool LastUploadFailed { get { return EstimateItem.LastUploadFailed; } set { EstimateItem.LastUploadFailed = value; } }
        public bool CurrentUploadFailed { get { return EstimateItem.CurrentUploadFailed; } set { EstimateItem.CurrentUploadFailed = value; } }
        public string Email => EstimateItem.Email;
        /// <summary>
        /// The cast requires the global translator to be a Translator instance; otherwise it
        /// throws.
        /// </summary>
        public override string JobType => ((Translator)GlobalXm8StateWrapper.Xm8State.Translator).JobTypeToDisplay(EstimateItem.JobType);
        public string TypeOfLoss => ((Translator)GlobalXm8StateWrapper.Xm8State.Translator).TOLDescToDisplay(EstimateItem.TypeOfLoss, EstimateItem.TypeOfLossDescription);
        /// <summary>
        /// A non-empty value set here shadows the wrapped item's notes without changing them;
        /// setting null or empty falls back to the item's notes.
        /// </summary>
        public override string Notes
        {
            get { return string.IsNullOrEmpty(_fullNotes) ? EstimateItem.Notes : _fullNotes; }
            set { _fullNotes = value; }
        }

        /// <summary>
        /// The project code is read from the item before the item is stored, so a null item throws
        /// here.
        /// </summary>
        public EstimateProjectListDisplayItem(ProjectListItem estimateItem) : base(estimateItem.ProjectCode)
        {
            EstimateItem = estimateItem;
        }
    }
}
