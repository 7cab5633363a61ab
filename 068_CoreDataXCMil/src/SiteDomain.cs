using System.Runtime.Serialization;
using Core.Sys;

namespace Core.Data.XCMil
{
    /// <summary>
    /// Models a site + domain, used within IntegratedSearchDomains.
    /// <remarks>
    /// Amazon-Related Data Members:
    ///     SiteID: The site id used when building a link.
    ///     
    ///     OptionalParameter: When building link, some sites require additional tags to always be included...
    ///     ...must leave empty if site does not require it
    ///     
    ///     AssociateID: The associate tag used when building the XML search url (not the link).
    ///     
    ///     AccessKey: Required by Amazon APIs
    ///     SecretKey: Required by Amazon APIs
    /// </remarks>
    /// </summary>
    [DataContract(Namespace = "")]
    public class SiteDomain
    {
        #region Construction
        /// <summary>
        /// Every member starts as an empty string because all are required on serialization.
        /// </summary>
        public SiteDomain()
        {
            SiteName = string.Empty;
            CountryType = 0;
            Domain = string.Empty;
            SiteId = string.Empty;
            OptionalParameter = string.Empty;
            AssociateID = string.Empty;
            AccessKey = string.Empty;
            SecretKey = string.Empty;

        }
        #endregion

        #region Properties

        #region Common

        /// <summary>
        /// Order fixes the element order in the XML; reading expects the same order.
        /// </summary>
        [DataMember(IsRequired = true, Order = 1)]
        public string SiteName { get; set; }
        [DataMember(IsRequired = true, Order = 2)]
        public CountryType CountryType { get; set; }

        #endregion

        #region Link

        [DataMember(IsRequired = true, Order = 3)]
        public string SiteId { get; set; }
        [DataMember(IsRequired = true, Order = 4)]
        public string Domain { get; set; }
        [DataMember(IsRequired = true, Order = 5)]
        public string OptionalParameter { get; set; }

        #endregion

        #region Amazon Instance Tracker

        [DataMember(IsRequired = true, Order = 6)]
        public string AssociateID { get; set; }
        [DataMember(IsRequired = true, Order = 7)]
        public string AccessKey { get; set; }
        [DataMember(IsRequired = true, Order = 8)]
        public string SecretKey { get; set; }

        #endregion

        #endregion
    }
}
