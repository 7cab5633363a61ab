/*
 * A flat project record for list display, filled from a local estimate selection item, from a
 * server project response, or by copying another record. Each constructor maps source fields onto
 * the same properties and converts dates, totals and statuses where needed. Properties a source
 * lacks keep their defaults.
 */
using System;
using System.Linq;
using Core.Sys;
using Jalterel.Core.Project;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Shared.Models
{
    public class ProjectListItem
    {
        public ProjectListItem()
        {
            
        }

        /// <summary>
        /// Copies every public property of the peer's runtime type that can be both read and
        /// written, so the read-only ProjectName is skipped. Reference values such as dates, phone
        /// and address docs are shared with the peer, not cloned.
        /// </summary>
        public ProjectListItem(ProjectListItem peer)
        {
            var properties = peer.GetType().GetProperties();
            
            foreach (var item in properties)
            {
                if (item.CanWrite && item.CanRead)
                {
                    item.SetValue(this, item.GetValue(peer));
                }
            }
        }

        /// <summary>
        /// Some fields are renamed in this mapping: Extra becomes ClaimNumber, Description becomes
        /// ClientName, Name becomes ProjectCode and Profile becomes ProfileCode. ProjectType and
        /// XidLogin are not set here.
        /// </summary>
        public ProjectListItem(EstimateSelectionItem estimateItem)
        {
            // An item counts as an assignment exactly when it has a non-empty assignment name.
            Assignment = !String.IsNullOrEmpty(estimateItem.AssignmentName);
            AssignmentName = estimateItem.AssignmentName;
            CheckedOutBy = estimateItem.CheckedOutBy;
            ClaimNumber = estimateItem.Extra;
            ClientName = estimateItem.Description;
            Collaborate = estimateItem.Collaborate;
            CreationDate = estimateItem.Created;
            Email = estimateItem.ClientEmail;
            Estimator = estimateItem.Estimator;
            // Cast to decimal to match the property type.
            GrandTotal = (decimal)estimateItem.GrandTotal;
            HasInspectionViolation = estimateItem.InspectionViolation;
            JobType = estimateItem.JobType;
            LastTimeSynced = estimateItem.LastTimeSynced;
            MobileCreateRoofRequest = estimateItem.MobileCreateRoofRequest;
            MobileProjectPath = estimateItem.MobileProjectPath;
            MobileUpdateAction = estimateItem.MobileUpdateAction;
            ModifiedDate = estimateItem.Modified;
            // This source supplies only the truncated notes, not the full text.
            Notes = estimateItem.TruncatedReadOnlyNotes;
            PriceListCode = estimateItem.PriceList;
            PriceListCulture = estimateItem.PriceListCulture;
            PrimaryAddress = estimateItem.PrimaryAddress;
            PrimaryPhoneNumber = estimateItem.PrimaryPhoneNumber;
            ProfileCode = estimateItem.Profile;
            ProfileName = estimateItem.ProfileCompany;
            ProgressLock = estimateItem.ProgressLock;
            ProjectCode = estimateItem.Name;
            ProjectGuid = estimateItem.ProjectID;
            SentToAltaBex = estimateItem.SentToAltaBex;
            Stamp = estimateItem.Stamp;
            Status = estimateItem.ProjectStatus;
            StatusBeforeCheckedOut = estimateItem.StatusBeforeCheckedOut;
            TypeOfLoss = estimateItem.TypeOfLossCode;
            TypeOfLossDescription = estimateItem.TypeOfLossDescription;
            Unopened = estimateItem.Unopened;
            User = estimateItem.User;
            ValuationType = estimateItem.ValuationType;
        }

        /// <summary>
        /// Dates arrive as JSON date values and are converted by GetXWDateFromJSONDate, and both
        /// status values are cast to ProjectStatus. SentToAltaBex and HasInspectionViolation are
        /// not set and stay false.
        /// </summary>
        public ProjectListItem(Ixrerio.Data.NetworkingModels.ServicesProject project)
        {
            Assignment = project.Assignment;
            AssignmentName = project.AssignmentName;
            CheckedOutBy = project.CheckedOutBy;
            ClaimNumber = project.ClaimNumber;
            ClientName = project.ClientName;
            Collaborate = project.Collaborate;
            CreationDate = Ixrerio.Data.NetworkingModels.GetProjectsResponse.GetXWDateFromJSONDate(project.CreationDate);
            Email = project.ClientEmail;
            Estimator = project.Estimator;
            GrandTotal = project.GrandTotal;
            JobType = project.JobType;
            LastTimeSynced = Ixrerio.Data.NetworkingModels.GetProjectsResponse.GetXWDateFromJSONDate(project.LastTimeSynced);
            MobileCreateRoofRequest = project.MobileCreateRoofRequest;
            MobileProjectPath = project.MobileProjectPath;
            // The server data carries no local update action or progress lock, so these are fixed
            // to Unchanged and false.
            MobileUpdateAction = MobileUpdateAction.Unchanged;
            ModifiedDate = Ixrerio.Data.NetworkingModels.GetProjectsResponse.GetXWDateFromJSONDate(project.ModifiedDate);
            Notes = project.Notes;
            PriceListCode = project.PriceListCode;
            PriceListCulture = project.PriceListCulture;
            // Only the first address and phone are kept; a null or empty parsed list gives null.
            PrimaryAddress = project.Addresses == null ? null : Ixrerio.Data.NetworkingModels.GetProjectsResponse.GetAddressesFromJSON(project.Addresses).FirstOrDefault();
            PrimaryPhoneNumber = project.Phones == null ? null : Ixrerio.Data.NetworkingModels.GetProjectsResponse.GetPhonesFromJSON(project.Phones).FirstOrDefault();
            ProfileCode = project.ProfileCode;
            ProfileName = project.ProfileName;
            ProgressLock = false;
            ProjectCode = project.ProjectCode;
            ProjectGuid = project.ProjectGuid;
            ProjectType = project.ProjectType;
            Stamp = project.Stamp;
            Status = (ProjectStatus)project.Status;
            StatusBeforeCheckedOut = (ProjectStatus)project.StatusBeforeCheckedOut;
            TypeOfLoss = project.TypeOfLossCode;
            TypeOfLossDescription = project.TypeOfLossDescription;
            Unopened = project.Unopened;
            User = project.User;
            ValuationType = project.ValuationType;
            XidLogin = project.XidLogin;
        }

        /// <summary>
        /// Falls back to the project code when the client name is null, empty or whitespace.
        /// </summary>
        public string ProjectName
        {
            get
            {
                return string.IsNullOrWhiteSpace(ClientName) ? ProjectCode : ClientName;
            }
        }

        public ProjectType ProjectType { get; set; }
        public decimal GrandTotal { get; set; }
        public string ClientName { get; set; }
        public string ClaimNumber { get; set; }
        public ProjectStatus Status { get; set; }
        public ValuationType ValuationType { get; set; }
        public string ProfileCode { get; set; }
        public string ProfileName { get; set; }
        public string ProjectCode { get; set; }
        public string ProjectGuid { get; set; }
        public bool Assignment { get; set; }
        public string User { get; set; }
        public string Estimator { get; set; }
        public XWDateTime ModifiedDate { get; set; }
        public XWDateTime CreationDate { get; set; }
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
        /// <summary>
        /// RejectionReason, UserXNAddress, LastUploadFailed and CurrentUploadFailed are filled by
        /// neither mapping constructor, only by the copy constructor or direct assignment.
        /// </summary>
        public string RejectionReason { get; set; }
        public string Email { get; set; }
        public string JobType { get; set; }
        public string TypeOfLoss { get; set; }
        public string TypeOfLossDescription { get; set; }
        public string Notes { get; set; }
        public string XidLogin { get; set; }
        public bool LastUploadFailed { get; set; }
        public bool CurrentUploadFailed { get; set; }
    }
}
