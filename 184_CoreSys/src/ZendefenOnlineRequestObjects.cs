/*
 * Defines the bodies of the requests that ExecuteRequest sends. Each class wraps one or more
 * payload objects as child elements named by their XmlElement attributes, and the payload types
 * carry their own fields as attributes. Within ZendefenOnlineClient only OrgQueryRequest and
 * KeycodeInfoRequest are built.
 */
using System;
using System.Xml.Serialization;
using Core.Win32;

namespace Core.Sys
{
    [Serializable]
    public class CitiesQueryRequest
    {
        [XmlElement("Location")]
        public Address Location { get; set; }
    }

    [Serializable]
    public class ItemPriceRequest
    {
        [XmlElement("Product")]
        public Product Product { get; set; }
    }

    [Serializable]
    public class PurchaseRequest
    {
        [XmlElement("Company")]
        public ZendefenCompany Company { get; set; }

        [XmlElement("ShipToSite")]
        public Address ShipToSite { get; set; }

        [XmlElement("BillToSite")]
        public Address BillToSite { get; set; }

        [XmlElement("Contact")]
        public Contact Contact { get; set; }

        /// <summary>
        /// Serialized under the short element name CC, not under the property name.
        /// </summary>
        [XmlElement("CC")]
        public CreditCard CreditCard { get; set; }

        [XmlElement("Items")]
        public Items Items { get; set; }
    }

    [Serializable]
    public class RetryOrderRequest
    {
        [XmlElement("Order")]
        public ZendefenOrder Order { get; set; }
    }

    [Serializable]
    public class SalesTaxRateRequest
    {
        [XmlElement("Address")]
        public Address Address { get; set; }
    }

    [Serializable]
    public class OrgQueryRequest
    {
        [XmlElement("Org")]
        public Org Org { get; set; }
    }

    [Serializable]
    public class BookOrderRequest
    {
        [XmlElement("Order")]
        public ZendefenOrder Order { get; set; }
    }

    [Serializable]
    public class KeycodeInfoRequest
    {
        /// <summary>
        /// With no name given, the element takes the property name, Company, the same as in
        /// OrderInfoRequest.
        /// </summary>
        [XmlElement]
        public ZendefenCompany Company { get; set; }
    }

    [Serializable]
    public class OrderInfoRequest
    {
        [XmlElement("Company")]
        public ZendefenCompany Company { get; set; }
    }

    /// <summary>
    /// Sends a CompanyKeycode and a Profile together as sibling elements named Keycode and Profile.
    /// </summary>
    [Serializable]
    public class KeycodeRequest
    {
        [XmlElement("Keycode")]
        public CompanyKeycode Keycode { get; set; }

        [XmlElement("Profile")]
        public Profile Profile { get; set; }
    }

}
