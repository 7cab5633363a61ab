/*
 * Adapts a ProjectListItem for display in a project list. The constructor stores the item in
 * EstimateItem, and nearly every property reads from it; the settable ones write straight back, so
 * a change made through this object changes the wrapped item. Several values are worked out again
 * on every read rather than stored: the status text, the lock state, the phone and address
 * strings, the parsed coordinates, and the translated job and loss types. ErrorMessage,
 * AllowForceOpenOfEstimate, IsMapToggleOn and the notes override are held on this object and not
 * on the item. The static ClosedProjectsShouldBeLocked is shared by every instance.
 */
using System;
using System.Globalization;
using Core.Sys;
using Shared.Data;
using Shared.Res;
using Shared.Util;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.Contact;
using Ixrerio.Data.Contact;

namespace Shared.Models
{
    public class EstimateProjectListDisplayItem : ProjectListDisplayItem
    {
        #region Properties

        /// <summary>
        /// Because this is static, changing it changes IsLocked for every display item at once. It
        /// defaults to true, so closed projects start out locked.
        /// </summary>
        public static bool ClosedProjectsShouldBeLocked { get; set; } = true;
        public ProjectType ProjectType => EstimateItem.ProjectType;
        public decimal GrandTotal => EstimateItem.GrandTotal;
        public override string InsuredName => EstimateItem.ClientName;
        public bool AllowForceOpenOfEstimate { get; set; }

        public override int Instance
        {
            get { return EstimateItem.Instance; }
            set { EstimateItem.Instance = value; }
        }

        public override string ProjectCode
        {
            get { return EstimateItem.ProjectCode; }
            set { EstimateItem.ProjectCode = value; }
        }

        public override string ProfileCode
        {
            get { return EstimateItem.ProfileCode; }
            set { EstimateItem.ProfileCode = value; }
        }

        public override string ProjectGUID
        {
            get { return EstimateItem.ProjectGuid; }
            set { EstimateItem.ProjectGuid = value; }
        }

        public override string ClaimNumber
        {
            get { return EstimateItem.ClaimNumber; }
            set { EstimateItem.ClaimNumber = value; }
        }

        public override string RejectionExplanation
        {
            get { return EstimateItem.RejectionReason; }
            set { EstimateItem.RejectionReason = value; }
        }

        public ProjectStatus ProjectStatus
        {
            get { return EstimateItem.Status; }
            set { EstimateItem.Status = value; }
        }

        public ValuationType ValuationType
        {
            get { return EstimateItem.ValuationType; }
            set { EstimateItem.ValuationType = value; }
        }

        /// <summary>
        /// A non-empty ErrorMessage replaces all status text. Otherwise the assignment name sets
        /// the flags passed to ProjectStatusString, and for an opened project a pending mobile
        /// update, delete or submit replaces that text, while any other action keeps it. For
        /// example, Status Opened with MobileUpdateAction Delete gives
        /// RS.MOBILE_ACTION_DEL_PENDING, whatever the flags were.
        /// </summary>
        public string ProjectStatusDescription
        {
            get
            {
                if (!string.IsNullOrEmpty(ErrorMessage))
                {
                    return ErrorMessage;
                }

                // Null becomes empty, so the Length and Equals calls below cannot throw and a
                // missing name counts as no assignment.
                var assignmentName = EstimateItem.AssignmentName ?? string.Empty;
                var isAssignment = assignmentName.Length > 0;
                var isFieldCat = assignmentName == Jalterel.Core.Project.Extensions.ProjDoc.ProjInfoDocConstants.FIELD_ASSIGNMENT_CODE;
                var isQuickReceipt = assignmentName.Equals(Jalterel.Core.Project.Extensions.ProjDoc.ProjInfoDocConstants.QR_CODE, StringComparison.Ordinal);

                var status = ProjectStatusUtil.ProjectStatusString(EstimateItem.Status,
                    isAssignment,
                    isFieldCat,
                    isQuickReceipt,
                    EstimateItem.Collaborate,
                    EstimateItem.ProgressLock
                );

                if (EstimateItem.Status == ProjectStatus.Opened)
                {
                    switch (EstimateItem.MobileUpdateAction)
                    {
                        case Ixrerio.Data.ProjDoc.MobileUpdateAction.Update:
                            status = RS.MOBILE_ACTION_UPDATE_PENDING;
                            break;

                        case Ixrerio.Data.ProjDoc.MobileUpdateAction.Delete:
                            status = RS.MOBILE_ACTION_DEL_PENDING;
                            break;

                        case Ixrerio.Data.ProjDoc.MobileUpdateAction.Submit:
                            status = RS.MOBILE_ACTION_UPLOAD_PENDING;
                            break;
                    }
                }

                return status;
            }
        }

        public string ErrorMessage { get; set; }

        public XWDateTime ProjectLastModified
        {
            get { return EstimateItem.ModifiedDate; }
            set { EstimateItem.ModifiedDate = value; }
        }

        public override XWDateTime CreationDate
        {
            get { return EstimateItem.CreationDate; }
            set { EstimateItem.CreationDate = value; }
        }

        public override XWDateTime AppointmentDate
        {
            get { return EstimateItem.AppointmentDate; }
            set { EstimateItem.AppointmentDate = value; }
        }

        /// <summary>
        /// Exported projects are always locked, and closed ones only while
        /// ClosedProjectsShouldBeLocked is true. Every other status is unlocked.
        /// </summary>
        public bool IsLocked => ProjectStatus == ProjectStatus.Exported ||
                                (ProjectStatus == ProjectStatus.Closed && ClosedProjectsShouldBeLocked);

        public XWDateTime LastTimeSynced
        {
            get { return EstimateItem.LastTimeSynced; }
            set { EstimateItem.LastTimeSynced = value; }
        }

        public string AssignmentName => EstimateItem.AssignmentName;

        public string User => EstimateItem.User;

        public bool HasBeenOpened => !EstimateItem.Unopened;

        public string CheckedOutBy
        {
            get { return EstimateItem.CheckedOutBy; }
            set { EstimateItem.CheckedOutBy = value; }
        }

        /// <summary>
        /// Joins the number and the extension with a comma, and leaves out the comma when the
        /// extension is empty. An extension of "1 2" has its spaces removed and is appended as
        /// ",12", while one made only of spaces adds nothing.
        /// </summary>
        public string PrimaryPhoneNumber => PhoneNumberWithoutExtension +
                                            (string.IsNullOrWhiteSpace(PhoneExtension) ? string.Empty : "," + PhoneExtension);

        /// <summary>
        /// Removes spaces from the unformatted number and hands the result to SetPhoneUnformatted
        /// on the primary phone number; whatever that call returns is this value.
        /// </summary>
        public string PhoneNumberWithoutExtension =>
            EstimateItem.PrimaryPhoneNumber.SetPhoneUnformatted(EstimateItem.PrimaryPhoneNumber.PhoneUnformatted().Replace(" ", string.Empty));

        public string PhoneExtension => EstimateItem.PrimaryPhoneNumber.Extension.Replace(" ", string.Empty);

        public bool HasCompleteAddress => !EstimateItem.PrimaryAddress.IsAddressEmpty();

        public string PrimaryAddress => EstimateItem.PrimaryAddress.FullyFormatted(true, Country.GetName((Jalterel.Core.Project.CountryType)EstimateItem.PrimaryAddress.Country));

        /// <summary>
        /// Both coordinates must be non-zero, so a value of exactly 0 counts as missing, whether it
        /// was stored that way or came from an empty or failed parse.
        /// </summary>
        public bool HasLatLong => PrimaryAddressLatitude != 0 && PrimaryAddressLongitude != 0;

        public double PrimaryAddressLatitude
        {
            get
            {
                var latitude = 0.0;
                if (!string.IsNullOrEmpty(EstimateItem.PrimaryAddress.Latitude))
                {
                    // If TryParse fails, latitude is left at 0. Only a leading sign and the
                    // current culture's decimal separator are accepted, with no spaces, group
                    // separators or exponent, so "-45.5" parses only where '.' is the decimal
                    // separator.
                    double.TryParse(EstimateItem.PrimaryAddress.Latitude, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.CurrentCulture,
                        out latitude);
                }

                return latitude;
            }
        }

        public double PrimaryAddressLongitude
        {
            get
            {
                var longitude = 0.0;
                if (!string.IsNullOrEmpty(EstimateItem.PrimaryAddress.Longitude))
                {
                    // Follows the same parsing rules as latitude, and a failed or skipped parse
                    // likewise gives 0.
                    double.TryParse(EstimateItem.PrimaryAddress.Longitude, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.CurrentCulture,
                        out longitude);
                }

                return longitude;
            }
        }

        public string PriceListCode => EstimateItem.PriceListCode;

        public string PriceListCulture => EstimateItem.PriceListCulture;

        public string ProjReportPath => EstimateItem.MobileProjectPath;

        public bool IsMapToggleOn { get; set; }

        /// <summary>
        /// Set once by the constructor; every delegating property reads from and writes through
        /// this one object.
        /// </summary>
        public ProjectListItem EstimateItem { get; private set; }

        public bool HasInspectionViolation => EstimateItem.HasInspectionViolation;

        public bool LastUploadFailed
        {
            get { return EstimateItem.LastUploadFailed; }
            set { EstimateItem.LastUploadFailed = value; }
        }


        public bool CurrentUploadFailed
        {
            get { return EstimateItem.CurrentUploadFailed; }
            set { EstimateItem.CurrentUploadFailed = value; }
        }

        public string Email => EstimateItem.Email;

        /// <summary>
        /// The job type is translated through the global state's translator on every read and is
        /// not cached.
        /// </summary>
        public override string JobType => GlobalXm8StateWrapper.Xm8State.Translator.JobTypeToDisplay(EstimateItem.JobType);

        public string TypeOfLoss => GlobalXm8StateWrapper.Xm8State.Translator.TOLDescToDisplay(EstimateItem.TypeOfLoss,
            EstimateItem.TypeOfLossDescription);

        /// <summary>
        /// A non-empty value set here overrides the item's notes when reading, without changing
        /// EstimateItem.Notes. Setting null or empty makes reads fall back to the item's notes
        /// again.
        /// </summary>
        public override string Notes
        {
            get
            {
                if (!string.IsNullOrEmpty(_fullNotes))
                {
                    return _fullNotes;
                }

                return EstimateItem.Notes;
            }
            set { _fullNotes = value; }
        }

        #endregion

        /// <summary>
        /// The base receives the item's project code, so a null item throws before EstimateItem is
        /// ever set.
        /// </summary>
        public EstimateProjectListDisplayItem(ProjectListItem estimateItem)
            : base(estimateItem.ProjectCode)
        {
            EstimateItem = estimateItem;
        }
    }
}
