/*
 * Answers availability queries for a fixed set of entries. It returns true when it has an answer,
 * and returns false, with isAvailable also false, for any other entry. Most handled entries are
 * switched off outright, and two depend on feature flags read from the core tables.
 */
using Core.Data.Enums;
using Core.Interface.ITables;
using Jalterel.Core.Project;
using AvailableEnum = Core.Interface.ITables.AvailableEnum;

namespace Ixrerio.Busi
{
    public class NextGenAvailableChecks : IAlternateAvailableCheck
    {
        /// <summary>
        /// The return value says whether this entry is handled, and isAvailable carries the answer.
        /// </summary>
        public bool CheckIsAvailable(ICoreState coreState, AvailableEnum availableEnum, out bool isAvailable)
        {
            switch (availableEnum)
            {
                case AvailableEnum.InspectionProfile:
                    isAvailable = false;
                    return true;
                case AvailableEnum.InsightEstimationFilter:
                    isAvailable = false;
                    return true;
                case AvailableEnum.ForThatReverseIt:
                    // This check is inverted: the entry is available only while the LinearGap
                    // feature is off.
                    isAvailable = !HasFeature(coreState, Feature.LinearGap_P30520);
                    return true;
                case AvailableEnum.RelatedLinkShow:
                    isAvailable = HasFeature(coreState, Feature.RelatedPhotoMatching);
                    return true;
                case AvailableEnum.FloorplanField:
                    isAvailable = false;
                    return true;
                case AvailableEnum.FloorplanSilent:
                    isAvailable = false;
                    return true;
                case AvailableEnum.XactContractor:
                case AvailableEnum.XactContractorCheck:
                case AvailableEnum.XactContractorMessageList:
                case AvailableEnum.XactContractorMessagesShow:
                case AvailableEnum.XactContractorOnly:
                case AvailableEnum.XactContractorSettings:
                case AvailableEnum.XactContractorSilent:
                case AvailableEnum.InspectionQuickFollow:
                case AvailableEnum.XactContractorServiceIdCount:
                case AvailableEnum.XactContractorAssignments:
                case AvailableEnum.XactContractorNotifications:
                case AvailableEnum.XactContractorStatus:
                    isAvailable = false;
                    return true;
                default:
                    isAvailable = false;
                    return false;
            }
        }

        private static bool HasFeature(ICoreState coreState, Feature feature)
        {
            var feats = new FeatureMethods(coreState.CoreTables).TestableFeatures;

            // A missing testable feature list counts as the feature being off.
            return feats != null && feats.FeatureOn(feature);
        }
    }
}
