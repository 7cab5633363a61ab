/*
 * A serializable record of one imported row. Item identity, room and sources are nullable strings.
 * Quantity, age, costs, life expectancy and depreciation are doubles. Has flags are paired by name
 * with the optional values.
 */
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Busi {

    [DataContract]
    public class ExcelRowMIL {
        
        /// <summary>
        /// Number is the only integer member; every other numeric member is a double, so fractional
        /// quantities and ages pass through unchanged.
        /// </summary>
        [DataMember]
        public int Number { get; set; }
        /// <summary>
        /// Strings marked CanBeNull may be null, while the numeric and flag members are value types
        /// that read as 0 or false when never set.
        /// </summary>
        [DataMember]
        [CanBeNull]
        public string RoomName { get; set; }
        [DataMember]
        [CanBeNull]
        public string Brand { get; set; }
        [DataMember]
        [CanBeNull]
        public string ModelNumber { get; set; }
        [DataMember]
        [CanBeNull]
        public string Description { get; set; }
        [DataMember]
        public double QuantityLost { get; set; }
        [DataMember]
        public double AgeYears { get; set; }
        [DataMember]
        public double AgeMonths { get; set; }
        [DataMember]
        public double RCost { get; set; }
        [DataMember]
        [CanBeNull]
        public string RCostSource { get; set; }
        [DataMember]
        public double OCost { get; set; }
        [DataMember]
        public double ValueAtLoss { get; set; }
        [DataMember]
        [CanBeNull]
        public string OCostSource { get; set; }
        [DataMember]
        [CanBeNull]
        public string PayMethod { get; set; }
        [DataMember]
        [CanBeNull]
        public string Cat { get; set; }
        [DataMember]
        public double LifeExpectancy { get; set; }
        [DataMember]
        public double DeprecPercent { get; set; }
        [DataMember]
        [CanBeNull]
        public string Use { get; set; }
        /// <summary>
        /// Nothing in this class links a Has flag to its value, so code that fills a row must set
        /// both together.
        /// </summary>
        [DataMember]
        public bool HasAge { get; set; }
        [DataMember]
        public bool HasOCost { get; set; }
        [DataMember]
        public bool HasValueAtLoss { get; set; }
        [DataMember]
        public bool HasLifeExp { get; set; }
        [DataMember]
        public bool HasDepr { get; set; }
        [DataMember]
        public bool HasUse { get; set; }
        [DataMember]
        [CanBeNull]
        public string Notes { get; set; }
    }

}
