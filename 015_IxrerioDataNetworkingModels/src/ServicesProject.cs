/*
 * A project summary with the core fields of Project plus client email, price list culture,
 * progress lock, valuation type, loss type code and description, currency and appointment date.
 */
using Jalterel.Core.Project;

namespace Ixrerio.Data.NetworkingModels
{
    public class ServicesProject
    {
        public string ClientName { get; set; }
        public string ClientEmail { get; set; }
        public string ClaimNumber { get; set; }
        /// <summary>
        /// Status and StatusBeforeCheckedOut are plain ints here, as they are in Project.
        /// </summary>
        public int Status { get; set; }
        public string ProfileCode { get; set; }
        public string ProfileName { get; set; }
        public string ProjectCode { get; set; }
        /// <summary>
        /// This differs in case from Project's ProjectGUID, so any mapping that matches names
        /// exactly will not pair the two.
        /// </summary>
        public string ProjectGuid { get; set; }
        public bool Assignment { get; set; }
        public string User { get; set; }
        public string Estimator { get; set; }
        public JSONDate ModifiedDate { get; set; }
        public JSONDate CreationDate { get; set; }
        public string PriceListCode { get; set; }
        public string PriceListCulture { get; set; }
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
        public bool ProgressLock { get; set; }
        public ProjectType ProjectType { get; set; }
        public ValuationType ValuationType { get; set; }
        /// <summary>
        /// GrandTotal is a decimal here and in Project, but a double in ProjectRecordInformation,
        /// so converting between them can lose precision.
        /// </summary>
        public decimal GrandTotal { get; set; }
        public string XidLogin { get; set; }
        public string JobType { get; set; }
        /// <summary>
        /// TypeOfLoss is a TypeOfLossGroupEnum here, while Project keeps it as a string.
        /// TypeOfLossCode and TypeOfLossDescription carry the detail text.
        /// </summary>
        public TypeOfLossGroupEnum TypeOfLoss { get; set; }
        public string TypeOfLossCode { get; set; }
        public string TypeOfLossDescription { get; set; }
        public string Notes { get; set; }
        // Named by Shared's ProjectListItem (281), which reads them from the server's project.
        public int CurrencyID { get; set; }
        public JSONDate AppointmentDate { get; set; }
    }
}
