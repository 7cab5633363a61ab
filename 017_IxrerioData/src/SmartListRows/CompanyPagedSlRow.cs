/*
 * Carries a company's code, name, XnetAddress, phone number, street, city, state, postal code,
 * country and type as plain data-contract properties for a paged list. It has no change
 * notification and no column lookup.
 */
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows
{
    [DataContract]
    public class CompanyPagedSlRow : IPagedSmartListRow
    {
        #region Properties

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string XnetAddress { get; set; }

        [DataMember]
        public string PhoneNum { get; set; }

        [DataMember]
        public string Street { get; set; }

        [DataMember]
        public string City { get; set; }

        [DataMember]
        public string State { get; set; }

        [DataMember]
        public string ZipPostal { get; set; }

        [DataMember]
        public string Country { get; set; }

        [DataMember]
        public string Type { get; set; }

        #endregion /properties

        #region IComparable Members

        /// <summary>
        /// Returns 0 for every argument, null included, so any two rows rank as equal under this
        /// comparison.
        /// </summary>
        public int CompareTo([CanBeNull] object obj)
        {
            return 0;
        }

        #endregion /IComparable Members
    }
}
