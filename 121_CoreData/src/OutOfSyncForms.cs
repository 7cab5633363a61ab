/*
 * Defines the data-contract types that are serialized as a unit. ReportLanguageRecord pairs a
 * display name with a code, and CauseOfLoss and TypeOfLossInfo carry raw and display text for loss
 * lookups. PreferenceData bundles raw byte settings blobs with those lookup collections. Only
 * members marked DataMember take part in serialization, and the CanBeNull marks flag the members
 * that may be absent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Sys;
using System.Runtime.Serialization;

namespace Core.Data
{
    [DataContract()]
    public class ReportLanguageRecord
    {
        public ReportLanguageRecord(string name, string code)
        {
            DisplayName = name;
            Code = code;
        }

        [DataMember()]
        public string DisplayName { get; set; }

        [DataMember()]
        public string Code { get; set; }
    }

    [DataContract()]
    public class CauseOfLoss
    {
        [DataMember()]
        public string Desc { get; set; }
        [DataMember()]
        public string DescToDisplay { get; set; }

        /// <summary>
        /// Anything that renders the object by calling ToString, such as a bound list, shows
        /// DescToDisplay rather than Desc; a null DescToDisplay yields null.
        /// </summary>
        public override string ToString()
        {
            return DescToDisplay;
        }
    }

    [DataContract()]
    public class TypeOfLossInfo
    {
        [DataMember()]
        public string Code { get; set; }
        [DataMember()]
        public string Desc { get; set; }
        [DataMember()]
        public string CodeToDisplay { get; set; }
        [DataMember()]
        public string DescToDisplay { get; set; }
        [DataMember()]
        public TypeOfLossGroupEnum Group { get; set; }
    }

    [DataContract()]
    public class PreferenceData
    {
        /// <summary>
        /// The byte arrays are opaque payloads here: this class only stores them, and their
        /// encoding is settled by whoever writes and reads them.
        /// </summary>
        [DataMember()]
        public Byte[] PermitsFees { get; set; }
        [DataMember()]
        [CanBeNullAttribute()]
        public Byte[] ProjDefaults { get; set; }
        [DataMember()]
        public Byte[] SystemSettings { get; set; }
        [DataMember()]
        public Byte[] CompanyInfoSettings { get; set; }
        [DataMember()]
        public String SketchOptions { get; set; }
        [DataMember()]
        public ObservableCollection<Tag> AllTags { get; set; }
        [DataMember()]
        public ObservableCollection<String> Coverages { get; set; }
        [DataMember()]
        public ObservableCollection<TypeOfLossInfo> Losses { get; set; }
        /// <summary>
        /// Each key owns a separate collection of CauseOfLoss entries, and the default string
        /// comparer makes lookups exact and case-sensitive.
        /// </summary>
        [DataMember()]
        public Dictionary<String, ObservableCollection<CauseOfLoss>> Causes { get; set; }
        [DataMember()]
        public ObservableCollection<String> ApplicationFeatures { get; set; }
        [DataMember()]
        public Dictionary<string, int> ProfileNameId { get; set; }
        [DataMember()]
        public ObservableCollection<ReportLanguageRecord> LanguageList { get; set; }
        [DataMember()]
        [CanBeNull()]
        public string ECSUrl { get; set; }
        [DataMember()]
        [CanBeNull()]
        public byte[] ECSUrlSimpleItemsDoc { get; set; }
    }
}
