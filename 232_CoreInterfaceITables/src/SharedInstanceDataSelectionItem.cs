/*
 * Carries a named piece of shared data across WCF and maps the shared-data type enum to and from
 * the text names it is stored under. SharedInstanceDataSelectionItem sends its XactDoc only
 * through DocBytes, which the serializer reads and writes, and keeps the document itself out of
 * the contract. SharedInstanceDataTypes keeps two parallel switches that must list the same pairs.
 * A type added to one switch needs the matching entry in the other, or it will not survive a round
 * trip.
 */
using Core.Sys;
using System.Runtime.Serialization;

namespace Core.Interface.ITables
{
    /// <summary>
    /// A specific type of sharable data!
    /// 
    /// Not exactly an ISelectorItem but follows the general idea
    /// </summary>
    [DataContract]
    public class SharedInstanceDataSelectionItem
    {
        #region ITable_fields

        [DataMember]
        public string Code
        {
            get;
            set;
        }

        [DataMember]
        public string Desc
        {
            get;
            set;
        }

        /// <summary>
        /// Excluded from the data contract, so the document reaches the other side only as the
        /// bytes produced by DocBytes.
        /// </summary>
        [IgnoreDataMember]
        public XactDoc Doc
        {
            get;
            set;
        }

        [DataMember]
        public byte[] DocBytes
        {
            // Reading this property changes state: a null Doc is first replaced with an empty
            // XactDoc, so Doc is never null after serialization.
            get
            {
                byte[] docBytes = null;

                if (this.Doc == null)
                    this.Doc = new XactDoc();

                this.Doc.Save(out docBytes, true);

                return docBytes;
            }
            set
            {
                // A null value leaves the current Doc as it is. Any other value discards the
                // current Doc and loads a fresh XactDoc, so nothing from an earlier document
                // carries over.
                if (value != null)
                {
                    this.Doc = new XactDoc();
                    this.Doc.Load(value, true);
                }
            }
        }

        #endregion //ITable_fields
    }

    /// <summary>
    /// Different types of "well-known" shared data values.
    /// 
    /// Currently, this is only for the purpose of marshalling data back and forth over WCF
    /// </summary>
    public class SharedInstanceDataValues
    {
        /// <summary>
        /// A public const is compiled into every assembly that references it, so changing this
        /// value means rebuilding those assemblies as well.
        /// </summary>
        public const string LAST_RECONCILED = "Last Reconciled";
    }

    /// <summary>
    /// Different types of "well-known" shared data types.
    /// 
    /// Currently, this is only for the purpose of marshalling data back and forth over WCF
    /// </summary>
    public class SharedInstanceDataTypes
    {
        /// <summary>
        /// These strings are the stored names of the types. Renaming one would stop StringToEnum
        /// from recognizing values saved under the old name.
        /// </summary>
        private const string TYPE_ALLOWED_PROFILE_VERSIONS = "AllowedProfileVersions";
        private const string TYPE_DESIRED_PROFILE_VERSIONS = "DesiredProfileVersions";
        private const string TYPE_LIVE_PROFILE_VERSIONS = "LiveProfileVersions";
        private const string TYPE_LAST_INSTALLED_PROFILES_CRC = "LastInstalledProfilesCRC";
        private const string TYPE_VERSIONS_LOOKUP_1 = "VersionsLookup";
        private const string TYPE_VERSIONS_LOOKUP_2 = "VersionsLookup2";
        private const string TYPE_SHARED_SETTINGS = "SharedSettings";
        private const string TYPE_ALTABEX_SUITE_IDS = "AltaBexSuiteIDs";
        private const string TYPE_ALTABEX_COMPANY_NAME = "AltaBexCompanyName";

        /// <summary>
        /// Enum values with no case, such as Unknown, fall through to return null rather than
        /// throwing, so callers must handle a null name.
        /// </summary>
        public static string EnumToString(SharedInstanceDataType type)
        {
            switch (type)
            {
                case SharedInstanceDataType.AllowedProfileVersions:
                    return TYPE_ALLOWED_PROFILE_VERSIONS;
                case SharedInstanceDataType.DesiredProfileVersions:
                    return TYPE_DESIRED_PROFILE_VERSIONS;
                case SharedInstanceDataType.LiveProfileVersions:
                    return TYPE_LIVE_PROFILE_VERSIONS;
                case SharedInstanceDataType.LastInstalledProfilesCRC:
                    return TYPE_LAST_INSTALLED_PROFILES_CRC;
                case SharedInstanceDataType.VersionsLookup1:
                    return TYPE_VERSIONS_LOOKUP_1;
                case SharedInstanceDataType.VersionsLookup2:
                    return TYPE_VERSIONS_LOOKUP_2;
                case SharedInstanceDataType.SharedSettings:
                    return TYPE_SHARED_SETTINGS;
                case SharedInstanceDataType.AltaBexSuiteIDs:
                    return TYPE_ALTABEX_SUITE_IDS;
                case SharedInstanceDataType.AltaBexCompanyName:
                    return TYPE_ALTABEX_COMPANY_NAME;
                // 243's copy adds this type, stored under this name.
                case SharedInstanceDataType.DatabaseVersion:
                    return "DatabaseVersion";
            }
            return null;
        }
        /// <summary>
        /// Matching is exact and case-sensitive, because C# string switches compare ordinally.
        /// Null, an empty string or any unlisted name yields Unknown. For example,
        /// "VersionsLookup2" gives VersionsLookup2, while "versionslookup2" gives Unknown.
        /// </summary>
        public static SharedInstanceDataType StringToEnum(string text)
        {
            switch (text)
            {
                case TYPE_ALLOWED_PROFILE_VERSIONS:
                    return SharedInstanceDataType.AllowedProfileVersions;
                case TYPE_DESIRED_PROFILE_VERSIONS:
                    return SharedInstanceDataType.DesiredProfileVersions;
                case TYPE_LIVE_PROFILE_VERSIONS:
                    return SharedInstanceDataType.LiveProfileVersions;
                case TYPE_LAST_INSTALLED_PROFILES_CRC:
                    return SharedInstanceDataType.LastInstalledProfilesCRC;
                case TYPE_VERSIONS_LOOKUP_1:
                    return SharedInstanceDataType.VersionsLookup1;
                case TYPE_VERSIONS_LOOKUP_2:
                    return SharedInstanceDataType.VersionsLookup2;
                case TYPE_SHARED_SETTINGS:
                    return SharedInstanceDataType.SharedSettings;
                case TYPE_ALTABEX_SUITE_IDS:
                    return SharedInstanceDataType.AltaBexSuiteIDs;
                case TYPE_ALTABEX_COMPANY_NAME:
                    return SharedInstanceDataType.AltaBexCompanyName;
                // This literal must stay identical to the one EnumToString returns for
                // DatabaseVersion, since no shared constant ties the two together.
                case "DatabaseVersion":
                    return SharedInstanceDataType.DatabaseVersion;
            }
            return SharedInstanceDataType.Unknown;
        }
    }
}
