// Added for the build (not a file of the original): the sections of the required-information check that
// IProjMasterInspectDataNew.RequiredFieldsForProfile is keyed by, which the tree lacks. The members are
// the ones its callers name (Ixrerio.Shared's InspectionUtil and InspectionModel, the shared project's
// RequiredInfoModel and the field app's required views), and the list by section that an inspection makes of
// the required fields it runs (ShouldGenerateRequiredFieldList, RequiredFieldsForProfile, named by InspectionUtil).

using System;
using System.Collections.Generic;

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

        /// <summary>
        /// Set before an inspection to have it list, by section, the required fields the profile's inspection
        /// settings turn on (RequiredFieldsForProfile). Named by 180's InspectionUtil (its mobile inspection).
        /// </summary>
        public bool ShouldGenerateRequiredFieldList { get; set; }

        /// <summary>
        /// The required-field rules that ran in the last inspection made with ShouldGenerateRequiredFieldList, each
        /// under the section its editor shows (the sections the field app reads; every one is present, empty or not).
        /// </summary>
        public Dictionary<RequiredInfoSections, List<string>> RequiredFieldsForProfile { get; private set; } = NewRequiredFieldList();

        static Dictionary<RequiredInfoSections, List<string>> NewRequiredFieldList()
        {
            var list = new Dictionary<RequiredInfoSections, List<string>>();
            foreach (RequiredInfoSections section in Enum.GetValues(typeof(RequiredInfoSections)))
                list.Add(section, new List<string>());
            return list;
        }

        /// <summary>
        /// Lists a required-field rule that runs under the sections of its editor: the insured's page (AdminInsuredInfo),
        /// the dates and on-site status (AdminDates, AdminOnsiteStatus), the personnel (AdminPersonnel), the loss,
        /// coverage-loss, pricing, type-of-estimate and construction fields of the claim (LossInfo, CoverageLoss,
        /// ParamPricing, AdminEstType, AdminConstruction). Rules of the other editors (flood forms and reports,
        /// management information, the app) belong to no section.
        /// </summary>
        void AddRequiredFieldForProfile(string ruleName, ViolationEditor editor)
        {
            switch (editor)
            {
                case ViolationEditor.AdminInsuredInfo:
                    AddRequiredField(ruleName, RequiredInfoSections.AddressDamageCauseFlood);
                    break;
                case ViolationEditor.AdminDates:
                case ViolationEditor.AdminOnsiteStatus:
                    AddRequiredField(ruleName, RequiredInfoSections.DatesOfLoss);
                    break;
                case ViolationEditor.AdminPersonnel:
                    AddRequiredField(ruleName, RequiredInfoSections.PersonnelInformation);
                    AddRequiredField(ruleName, RequiredInfoSections.Personnel);
                    break;
                case ViolationEditor.LossInfo:
                case ViolationEditor.CoverageLoss:
                case ViolationEditor.ParamPricing:
                case ViolationEditor.AdminEstType:
                case ViolationEditor.AdminConstruction:
                    AddRequiredField(ruleName, RequiredInfoSections.ClaimNumber);
                    break;
            }
        }

        // Each group runs the required-field rules again: a rule is listed once.
        void AddRequiredField(string ruleName, RequiredInfoSections section)
        {
            if (!RequiredFieldsForProfile[section].Contains(ruleName))
                RequiredFieldsForProfile[section].Add(ruleName);
        }
    }
}
