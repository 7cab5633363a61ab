/*
 * A project summary that uses the date, address and phone types from Jalterel.Core.Project. It
 * holds the client, claim, profile, price list, assignment, checkout and sync details of a single
 * project, plus its grand total and loss information.
 */
using Jalterel.Core.Project;

namespace Ixrerio.Data.NetworkingModels
{
    public class Project
    {
        public ProjectType ProjectType { get; set; }
        public decimal GrandTotal { get; set; }
        public string ClientName { get; set; }
        public string ClaimNumber { get; set; }
        /// <summary>
        /// Status and StatusBeforeCheckedOut are plain ints, not the ProjectStatus type that
        /// ProjectResponse uses.
        /// </summary>
        public int Status { get; set; }
        public string ProfileCode { get; set; }
        public string ProfileName { get; set; }
        public string ProjectCode { get; set; }
        /// <summary>
        /// This is spelled ProjectGUID, while ServicesProject spells it ProjectGuid, and TypeOfLoss
        /// is text here but an enum there, so mapping between the two is not one to one.
        /// </summary>
        public string ProjectGUID { get; set; }
        public bool Assignment { get; set; }
        public string User { get; set; }
        public string Estimator { get; set; }
        public JSONDate ModifiedDate { get; set; }
        public JSONDate CreationDate { get; set; }
        public string PriceListCode { get; set; }
        public bool Collaborate { get; set; }
        public string AssignmentName { get; set; }
        public JSONDate LastTimeSynced { get; set; }
        public bool Unopened { get; set; }
        public string CheckedOutBy { get; set; }
        public JSONAddress[] Addresses { get; set; }
        public JSONPhone[] Phones { get; set; }
        public string MobileProjectPath { get; set; }
        public bool MobileCreateRoofRequest { get; set; }
        public string Stamp { get; set; }
        public int StatusBeforeCheckedOut { get; set; }
        public string XidLogin { get; set; }
        public string JobType { get; set; }
        public string TypeOfLoss { get; set; }
        public string Notes { get; set; }
    }
}
