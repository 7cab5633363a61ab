using Core.Data;
using System.Collections.Generic;

namespace Ixrerio.Data.NetworkingModels
{
    /// <summary>
    /// Asks which sync types changed for a situation and profile.
    /// </summary>
    public class CloudSyncData
    {
        /// <summary>
        /// Enum values start at 0 with Unknown, so Profile is 1 and XidProfileless is 8, matching
        /// the hex notes.
        /// </summary>
        public enum SituationTypes
        {
            Unknown,

            Profile,//  0x01,
            
            Profileless,// 0x02
            
            UserProfile,// 0x03

            UserProfileless,// 0x04

            NonSpecificUserProfile,// 0x05

            NonSpecificUserProfileLess,// 0x06

            XidProfile,// 0x07
            
            XidProfileless, // 0x08

            // Named by 281 (Shared's profile sync), which no version of the enum held; added at the end, no number moved.
            AnyTime,
            Archive,
            Build,
            Code,
            Custom,
            Default,
            DefaultSilent,
            Desktop,
            DesktopCode,
            DesktopSilent,
            Document,
            EstimateData,
            Merge,
            MergeData,
            PlaceInService,
            Replace,
            ReplaceData,
            Secret,
            Silent,
            Unarchive,
            // Named by 145 (Shared.Project's checkout: the profile sync before a project checkout), which no version of the enum held; added at the end, no number moved.
            Project,
            // Named by 041, which no version of the enum held; added at the end, no number moved.
            Claim,
            Photos,
            Pricelist,
            SketchPref,
            // Named by 041, which no version of the enum held; added at the end, no number moved.
            General,
            Reference,
            ItemHierarchy,
            MiscFiles,
            Qxml,
            // Named by 275 (the app's global and profile syncs), which no version of the enum held; added at the end, no number moved.
            Global,
            Foldout,
            Serial,
            ControlUnits,
        }

        /// <summary>
        /// Sent as an int; cast from SituationTypes.
        /// </summary>
        public int Situation { get; set; }

        public string ProfileCode { get; set; }

        public List<CloudSyncType> CloudSyncTypes { get; set; }
    }
}
