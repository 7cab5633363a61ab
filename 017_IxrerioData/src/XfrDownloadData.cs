/*
 * Data-contract classes for a transfer download: a data type plus an array of items, each with a
 * profile, code, description and read-only flag. Only the DataMember fields are serialized, and
 * the parameterless constructors allow creating an empty instance and filling its fields
 * afterwards.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Ixrerio.Data
{
    [DataContract]
    public class XfrDownloadData
    {
        [DataMember]
        public XfrDataType DataType;
        [DataMember]
        public XfrDownloadItem[] Items;
        public XfrDownloadData()
        {
        }
    }

    [DataContract]
    public class XfrDownloadItem
    {
        [DataMember]
        public string Profile;
        [DataMember]
        public string Code;
        [DataMember]
        public string Description;
        [DataMember]
        public bool ReadOnly;

        public XfrDownloadItem()
        {
        }

        /// <summary>
        /// Copies the four arguments into the fields unchanged; null strings are stored as given.
        /// </summary>
        public XfrDownloadItem(string profile, string code, string description, bool readOnly)
        {
            this.Profile = profile;
            this.Code = code;
            this.Description = description;
            this.ReadOnly = readOnly;
        }
    }
}
