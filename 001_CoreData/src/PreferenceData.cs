/*
 * Carries preference and reference data for data contract serialization. Several groups of
 * settings travel as opaque byte arrays. Alongside them come tag, coverage, loss and cause lists,
 * feature names, a map from profile name to an integer id, and report languages.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Core.Sys.NoRes;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;

namespace Core.Data
{
    [DataContract]
    public class PreferenceData
    {
        [DataMember]
        public byte[] PermitsFees { get; set; }

        /// <summary>
        /// Unlike the other byte arrays, this one is marked CanBeNull, so readers must handle a
        /// missing value.
        /// </summary>
        [CanBeNull]
        [DataMember]
        public byte[] ProjDefaults { get; set; }

        [DataMember]
        public byte[] SystemSettings { get; set; }

        [DataMember]
        public byte[] CompanyInfoSettings { get; set; }

        [DataMember]
        public string SketchOptions { get; set; }

        [DataMember]
        public ObservableCollection<Tag> AllTags { get; set; }

        [DataMember]
        public ObservableCollection<string> Coverages { get; set; }

        [DataMember]
        public ObservableCollection<TypeOfLossInfo> Losses { get; set; }

        /// <summary>
        /// Cause lists are grouped under string keys, and each key holds its own observable
        /// collection.
        /// </summary>
        [DataMember]
        public Dictionary<string, ObservableCollection<CauseOfLoss>> Causes { get; set; }

        [DataMember]
        public ObservableCollection<string> ApplicationFeatures { get; set; }

        [DataMember]
        public Dictionary<string, int> ProfileNameId { get; set; }

        [DataMember]
        public ObservableCollection<ReportLanguageRecord> LanguageList { get; set; }

        /// <summary>
        /// ECSUrl and the byte array below are both marked CanBeNull and may be absent.
        /// </summary>
        [DataMember]
        [CanBeNull]
        public string ECSUrl { get; set; }

        [DataMember]
        [CanBeNull]
        public byte[] ECSUrlSimpleItemsDoc { get; set; }
    }
}
