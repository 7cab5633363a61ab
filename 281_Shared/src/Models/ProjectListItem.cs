using System.Linq;
using Core.Sys;
using Shared.Interfaces;
using Jalterel.Core.Project;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Shared.Models
{
    /// <summary>
    /// Flat project record built from a local selection item or a server project.
    /// </summary>
    public class ProjectListItem : IEstimateKeyPlus, IEstimateKeyPlusNoInstance
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ProjectListItem()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public ProjectListItem(ProjectListItem peer)
        {
            // Copies every readable and writable property of the peer's runtime type; computed
            // read-only properties are skipped and reference values are shared, not copied.
            var properties = peer.GetType().GetProperties();

            foreach (var p in properties)
            {
                if (p.CanWrite && p.CanRead)
                    p.SetValue(this, p.GetValue(peer));
            }
        }

        public ProjectListItem(EstimateSelectionItem estimateItem)
        {
            // A project counts as an assignment when it has an assignment name.
            this.Assignment = !string.IsNullOrEmpty(estimateItem.AssignmentName);
            this.AssignmentName = estimateItem.AssignmentName;
            this.CheckedOutBy = estimateItem.CheckedOutBy;
            // The selection item keeps the claim number in Extra and the client name in
            // Description.
            this.ClaimNumber = estimateItem.Extra;
            this.ClientName = estimateItem.Description;
            this.Collaborate = estimateItem.Collaborate;
            this.CreationDate = estimateItem.Created;
            this.Estimator = estimateItem.Estimator;
            // GrandTotal is cast to decimal to match this class's type.
            this.GrandTotal = (decimal)estimateItem.GrandTotal;
            this.HasInspectionViolation = estimateItem.InspectionViolation;
            this.JobType = estimateItem.JobType;
            this.LastTimeSynced = estimateItem.LastTimeSynced;
            this.MobileCreateRoofRequest = estimateItem.MobileCreateRoofRequest;
            this.MobileProjectPath = estimateItem.MobileProjectPath;
            this.ModifiedDate = estimateItem.Modified;
            this.PriceListCode = estimateItem.PriceList;
            this.PrimaryAddress = estimateItem.PrimaryAddress;
            this.PrimaryPhoneNumber = estimateItem.PrimaryPhoneNumber;
            this.ProfileCode = estimateItem.Profile;
            this.ProfileName = estimateItem.ProfileCompany;
            this.ProgressLock = estimateItem.ProgressLock;
            this.ProjectCode = estimateItem.Name;
            this.ProjectGuid = estimateItem.ProjectID;
            this.SentToAltaBex = estimateItem.SentToAltaBex;
            this.Stamp = estimateItem.Stamp;
            this.Status = estimateItem.ProjectStatus;
            this.StatusBeforeCheckedOut = estimateItem.StatusBeforeCheckedOut;
            this.Unopened = estimateItem.Unopened;
            this.User = estimateItem.User;
            this.ValuationType = estimateItem.ValuationType;
            this.CurrencyID = estimateItem.CurrencyID;
#if false // The desktop's estimate list record (063's EstimateSelectionItem) holds no appointment date, client
          // e-mail, instance, mobile update action, notes, price list culture or type of loss: they keep their defaults.
            this.AppointmentDate = estimateItem.AppointmentDate;
            this.Email = estimateItem.ClientEmail;
            this.Instance = estimateItem.Instance;
            this.MobileUpdateAction = estimateItem.MobileUpdateAction;
            this.Notes = estimateItem.TruncatedReadOnlyNotes;
            this.PriceListCulture = estimateItem.PriceListCulture;
            this.TypeOfLoss = estimateItem.TypeOfLossCode;
            this.TypeOfLossDescription = estimateItem.TypeOfLossDescription;
#endif
        }

        /// <summary>
        /// Builds an item from a server project. The instance comes from the caller, and the update
        /// action and progress lock start cleared, since these values are not taken from the server
        /// project.
        /// </summary>
        public ProjectListItem(Ixrerio.Data.NetworkingModels.ServicesProject project, int instance)
        {
            Assignment = project.Assignment;
            AssignmentName = project.AssignmentName;
            CheckedOutBy = project.CheckedOutBy;
            ClaimNumber = project.ClaimNumber;
            ClientName = project.ClientName;
            Collaborate = project.Collaborate;
            CreationDate = Ixrerio.Data.NetworkingModels.GetProjectsResponse.GetXWDateFromJSONDate(project.CreationDate);
            CurrencyID = project.CurrencyID;
            AppointmentDate = Ixrerio.Data.NetworkingModels.GetProjectsResponse.GetXWDateFromJSONDate(project.AppointmentDate);
            Email = project.ClientEmail;
            Estimator = project.Estimator;
            GrandTotal = project.GrandTotal;
            Instance = instance;
            JobType = project.JobType;
            LastTimeSynced = Ixrerio.Data.NetworkingModels.GetProjectsResponse.GetXWDateFromJSONDate(project.LastTimeSynced);
            MobileCreateRoofRequest = project.MobileCreateRoofRequest;
            MobileProjectPath = project.MobileProjectPath;
            MobileUpdateAction = MobileUpdateAction.None;
            ModifiedDate = Ixrerio.Data.NetworkingModels.GetProjectsResponse.GetXWDateFromJSONDate(project.ModifiedDate);
            Notes = project.Notes;
            PriceListCode = project.PriceListCode;
            PriceListCulture = project.PriceListCulture;
            // Only the first parsed address and phone are kept; a null or empty parsed list gives
            // null.
            PrimaryAddress = project.Addresses == null ? null : Ixrerio.Data.NetworkingModels.GetProjectsResponse.GetAddressesFromJSON(project.Addresses).FirstOrDefault();
            PrimaryPhoneNumber = project.Phones == null ? null : Ixrerio.Data.NetworkingModels.GetProjectsResponse.GetPhonesFromJSON(project.Phones).FirstOrDefault();
            ProfileCode = project.ProfileCode;
            ProfileName = project.ProfileName;
            ProgressLock = false;
            ProjectCode = project.ProjectCode;
            ProjectGuid = project.ProjectGuid;
            ProjectType = (ProjectType)project.ProjectType;
            Stamp = project.Stamp;
            // Server status codes are cast straight to ProjectStatus, so unknown codes become
            // unnamed enum values.
            Status = (ProjectStatus)project.Status;
            StatusBeforeCheckedOut = (ProjectStatus)project.StatusBeforeCheckedOut;
            TypeOfLoss = project.TypeOfLossCode;
            TypeOfLossDescription = project.TypeOfLossDescription;
            Unopened = project.Unopened;
            User = project.User;
            ValuationType = (ValuationType)project.ValuationType;
            XidLogin = project.XidLogin;
        }

        public ProjectType ProjectType { get; set; }
        public decimal GrandTotal { get; set; }
        public string ClientName { get; set; }
        public string ClaimNumber { get; set; }
        public ProjectStatus Status { get; set; }
        public ValuationType ValuationType { get; set; }
        public int CurrencyID { get; set; }
        public int Instance { get; set; }

        // IEstimateKey members
        public string ProfileCode { get; set; }
        public string ProfileName { get; set; }
        public string ProjectCode { get; set; }
        public string ProjectGuid { get; set; }
        public string ProjectID => ProjectGuid;

        public bool Assignment { get; set; }
        public string User { get; set; }
        public string Estimator { get; set; }

        public XWDateTime ModifiedDate { get; set; }
        public XWDateTime CreationDate { get; set; }
        public XWDateTime AppointmentDate { get; set; }

        public string PriceListCode { get; set; }
        public string PriceListCulture { get; set; }

        public bool Collaborate { get; set; }
        public bool ProgressLock { get; set; }
        public bool SentToAltaBex { get; set; }
        public string UserXNAddress { get; set; }
        public string AssignmentName { get; set; }
        public MobileUpdateAction MobileUpdateAction { get; set; }

        public XWDateTime LastTimeSynced { get; set; }

        public bool Unopened { get; set; }
        public string CheckedOutBy { get; set; }

        public PhoneDoc PrimaryPhoneNumber { get; set; }
        public AddressDoc PrimaryAddress { get; set; }
        public string MobileProjectPath { get; set; }
        public bool MobileCreateRoofRequest { get; set; }
        public ProjectStatus StatusBeforeCheckedOut { get; set; }
        public bool HasInspectionViolation { get; set; }
        public string Stamp { get; set; }
        public string RejectionReason { get; set; }
        public string Email { get; set; }
        public string JobType { get; set; }
        public string TypeOfLoss { get; set; }
        public string TypeOfLossDescription { get; set; }
        public string Notes { get; set; }
        public string XidLogin { get; set; }
        public bool LastUploadFailed { get; set; }
        public bool CurrentUploadFailed { get; set; }
        public string ProjectName => this.ProjectCode;
        /// <summary>
        /// Falls back to the project code when the client name is empty or whitespace.
        /// </summary>
        public string InsuredNameOrProjectCode => string.IsNullOrWhiteSpace(this.ClientName) ? ProjectCode : ClientName;
    }
}
