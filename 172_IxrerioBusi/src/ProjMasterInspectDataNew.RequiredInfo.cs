// Added for the build (not a file of the original): the sections of the required-information check that
// IProjMasterInspectDataNew.RequiredFieldsForProfile is keyed by, which the tree lacks. The members are
// the ones its callers name (Ixrerio.Shared's InspectionUtil and InspectionModel, the shared project's
// RequiredInfoModel and the field app's required views).

namespace Ixrerio.Busi
{
    public partial class ProjMasterInspectDataNew
    {
        /// <summary>
        /// A section of the estimate whose required fields are listed together.
        /// </summary>
        public enum RequiredInfoSections
        {
            Claim,
            ClaimNumber,
            ClaimStatus,
            Contact,
            DateOfLoss,
            DatesOfLoss,
            LossInfo,
            AddressDamageCauseFlood,
            Personnel,
            PersonnelInformation,
            Roof
        }
    }
}
