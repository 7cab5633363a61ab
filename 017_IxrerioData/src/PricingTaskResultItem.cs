using System.Runtime.Serialization;

namespace Ixrerio.Data
{
    [DataContract]
    public class PricingTaskResultItem
    {
        [DataMember]
        public string Cat { get; set; }

        [DataMember]
        public string Sel { get; set; }

        [DataMember]
        public string Desc { get; set; }

        [DataMember]
        public double UnitPrice { get; set; }

        [DataMember]
        public bool AddedItem { get; set; }

        /// <summary>
        /// Always the inverse of AddedItem. Its setter ignores the value, so it is derived and never stored on
        /// its own.
        /// </summary>
        [DataMember]
        public bool ExistingItem { get { return !AddedItem; } private set { } }
    }
}
