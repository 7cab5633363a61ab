/*
 * Data-contract record of one site domain inside IntegratedSearchDomains, with no XML namespace.
 * Every member is required and has an order. The XML must therefore give all eight elements, in
 * the declared order.
 */
namespace Core.Data.XCMil
{
    using System;
    using Jalterel.Core.Project;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "")]
    public class SiteDomain
    {
       
        /// <summary>
        /// Strings start empty and the country starts as Unknown, so an instance built in code has
        /// no null members. Deserialization does not run this constructor.
        /// </summary>
        public SiteDomain()
        {
            this.SiteName = String.Empty;
            this.CountryType = CountryType.Unknown;
            this.Domain = String.Empty;
            this.SiteId = String.Empty;
            this.OptionalParameter = String.Empty;
            this.AssociateID = String.Empty;
            this.AccessKey = String.Empty;
            this.SecretKey = String.Empty;
           
        }
        [DataMember(IsRequired = true, Order = 1)]
        public string SiteName { get; set; }
        [DataMember(IsRequired = true, Order = 2)]
        public CountryType CountryType { get; set; }
        [DataMember(IsRequired = true, Order = 3)]
        public string SiteId { get; set; }
        [DataMember(IsRequired = true, Order = 4)]
        public string Domain { get; set; }
        [DataMember(IsRequired = true, Order = 5)]
        public string OptionalParameter { get; set; }
        [DataMember(IsRequired = true, Order = 6)]
        public string AssociateID { get; set; }
        [DataMember(IsRequired = true, Order = 7)]
        public string AccessKey { get; set; }
        [DataMember(IsRequired = true, Order = 8)]
        public string SecretKey { get; set; }

    }

}
