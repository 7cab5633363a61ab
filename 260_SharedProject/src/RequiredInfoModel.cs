using System.Collections.Generic;
using Core.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi;
using Ixrerio.Interface.ITables;
using Jalterel.Core.Calculations;
using Ixrerio.Data;
using Shared.Data;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Shared.Project;
using Shared.Project.Personnel;
using Xm8Operations;
using Shared.Util;
using static Ixrerio.Busi.ProjMasterInspectDataNew;
using Shared.Models;
using Ixrerio.Busi.EDPL;
using Shared.Res;
using Ixrerio.Busi.DataTransfer;
using Shared.Data;
using Ixrerio.Busi.Transfer;

namespace Shared.Project
{
    /// <summary>
    /// Gathers the section models for a project's required info and exposes project values read
    /// from the EDPL.
    /// </summary>
    public class RequiredInfoModel
    {
        Ixrerio.Busi.EDPL.EDPL _edpl;

        public ContactModel ContactModel { get; private set; }

        public DatesModel DateOfLossModel { get; private set; }

        public InspectionModel InspectionModel { get; private set; }

        public DepreciationModel DepreciationModel { get; private set; }

        public OverheadAndProfitModel OverheadAndProfitModel { get; private set; }

#if false // Nothing sets or reads it: no constructor here fills the sections, and the Android app (275) asks ProjectModel for the loss model.
        public LossInformationModel LossInfoModel { get; private set; }
#endif

        public ScopeTypeModel ScopeModel { get; private set; }

#if false // Nothing sets it (no constructor fills the sections); the Android app reads ProjectModel.Personnel.
        public PersonnelModel PersonnelModel { get; private set; }
#endif

        public PricingModel PricingModel { get; private set; }

        public AddOnsModel AddOnsModel { get; private set; }

#if false
        // Only the Android app (275) reads it and nothing sets it (no constructor fills the sections).
        public ClaimStatusModel ClaimStatusModel { get; private set; }
#endif

        public int NumberOfItemsThatNeedAttention
        {
            get
            {
                // The attention count comes only from the inspection model; other sections do not
                // add to it.
                return InspectionModel.NumberOfItemsThatNeedAttention;
            }
        }

        public string MobileProjectPath
        {
            get
            {
                return _edpl.ED.EstimateDoc.Info.MobileProjectPath;
            }
        }

        public string ProjCode
        {
            get
            {
                return _edpl.ED.EstimateDoc.Info.ProjCode;
            }
        }

        public Ixrerio.Busi.EstimateData.EstData EstimateData
        {
            get
            {
                return _edpl.ED;
            }
        }

        public bool ShouldShowConstructionDesignManagement
        {
            get
            {
                return new Shared.Xm8Operations.Xm8EstimateOperations(_edpl.ED.Xm8State).IsAvailable(AvailableEnum.ConstructionDesignManagement);
            }
        }

        public bool IncludeDeviceLocationOnComplete
        {
            get
            {
                return new Shared.Xm8Operations.Xm8EstimateOperations(_edpl.ED.Xm8State).IsAvailable(AvailableEnum.CAPTURE_LOCATION);
            }
        }

        public bool RequireLocationServicesToComplete
        {
            get
            {
                return new Shared.Xm8Operations.Xm8EstimateOperations(_edpl.ED.Xm8State).IsAvailable(AvailableEnum.CAPTURE_LOCATION_REQUIRED);
            }
        }

        public Dictionary<RequiredInfoSections, List<string>> RequiredFieldsForCurrentProfile
        {
            get
            {
                // Required fields are grouped by section and taken from the inspection model's
                // profile settings.
                return InspectionModel.RequiredFieldsForProfile;
            }
        }

        public string GetRequiredInfoSectionName(RequiredInfoSections section)
        {
            // Sections not listed here get an empty name, so callers should expect empty titles
            // for them.
            switch (section)
            {
                case RequiredInfoSections.Roof:
                    // The roof section is titled with the violation string.
                    return RS.VIOLATION;
                case RequiredInfoSections.Contact:
                    return RS.LBL_INFO;
                case RequiredInfoSections.DateOfLoss:
                    return RS.DATES;
                case RequiredInfoSections.LossInfo:
                    return RS.LOSS_INFO;
                case RequiredInfoSections.Personnel:
                    return RS.PERSONNEL;
                case RequiredInfoSections.ClaimStatus:
                    return RS.CLAIM_STATUS;
                default:
                    return string.Empty;
            }
        }
    }
}
