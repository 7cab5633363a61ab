/*
 * Maps the server's XML replies onto objects. ResponseTeldafen is the root, with one optional
 * child per kind of reply; GetResponseObjectFromXml fills it, and callers read the child that fits
 * their request. Every reply type takes its status and message attributes from
 * ZendefenOnlineResponseObect and adds its payload: items, cities, orgs, a tax rate, a keycode
 * with its profiles, or an order. How a date or number attribute is read depends on whether its
 * property is a string wrapper or a typed value.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Core.Win32;

namespace Core.Sys
{
    [Serializable]
    [XmlRoot("TELDAFEN")]
    public class ResponseTeldafen
    {
        /// <summary>
        /// Children missing from the reply leave their properties null, which is how GetKeycodeInfo
        /// and GetCompanyInfo detect a missing answer.
        /// </summary>
        [XmlElement("CitiesQueryResponse")]
        public CitiesQueryResponse CitiesQueryResponse { get; set; }

        [XmlElement("ItemPriceResponse")]
        public ItemPriceResponse ItemPriceResponse { get; set; }

        [XmlElement("PurchaseResponse")]
        public PurchaseResponse PurchaseResponse { get; set; }

        [XmlElement("RetryOrderResponse")]
        public RetryOrderResponse RetryOrderResponse { get; set; }

        [XmlElement("SalesTaxRateResponse")]
        public SalesTaxRateResponse SalesTaxRateResponse { get; set; }

        [XmlElement("OrgQueryResponse")]
        public OrgQueryResponse OrgQueryResponse { get; set; }

        [XmlElement("EnterOrderResponse")]
        public EnterOrderResponse EnterOrderResponse { get; set; }

        [XmlElement("BookOrderResponse")]
        public BookOrderResponse BookOrderResponse { get; set; }

        [XmlElement("KeycodeInfoResponse")]
        public KeycodeInfoResponse KeycodeInfoResponse { get; set; }

        [XmlElement("OrderInfoResponse")]
        public OrderInfoResponse OrderInfoResponse { get; set; }

        [XmlElement("KeycodeResponse")]
        public KeycodeResponse KeycodeResponse { get; set; }
    }

    /// <summary>
    /// One place's city, county and state, all kept as attribute strings.
    /// </summary>
    [Serializable]
    public class City
    {
        [XmlAttribute("city")]
        public string CityName { get; set; }

        [XmlAttribute("county")]
        public string County { get; set; }

        [XmlAttribute("state")]
        public string State { get; set; }
    }

    /// <summary>
    /// Named list type; how its entries appear in XML is set by the property that holds it.
    /// </summary>
    [Serializable]
    public class Cities : List<City>
    {
    }

    [Serializable]
    public class SalesTaxRate
    {
        /// <summary>
        /// Kept as the raw text the server sends, so callers must parse the rate themselves.
        /// </summary>
        [XmlAttribute("sales_tax_rate")]
        public string Rate { get; set; }
    }

    /// <summary>
    /// Named list type used by OrgQueryResponse.
    /// </summary>
    [Serializable]
    public class Orgs : List<Org>
    {
    }

    [Serializable]
    public class ResponseKeycode
    {
        [XmlAttribute("order_id")]
        public string OrderId { get; set; }

        [XmlAttribute("account_number")]
        public string AccountNumber { get; set; }

        [XmlAttribute("keycode")]
        public string Keycode { get; set; }

        [XmlAttribute("company_type")]
        public string CompanyType { get; set; }

        /// <summary>
        /// XmlElement on a list makes each Profile a repeated child element directly under Keycode,
        /// with no wrapper around them.
        /// </summary>
        [XmlElement("Profile")]
        public List<Profile> Profiles { get; set; }
    }

    [Serializable]
    public class ResponseOrder
    {
        [XmlAttribute("order_number")]
        public string OrderNumber { get; set; }

        [XmlAttribute("header_id")]
        public string HeaderId { get; set; }

        [XmlAttribute("order_type")]
        public string OrderType { get; set; }

        /// <summary>
        /// With no XML attribute of its own, this DateTime maps to a child element named
        /// OrderedDate; the ordered_date attribute reaches it only through OrderedDateString.
        /// </summary>
        public DateTime OrderedDate { get; set; }

        [XmlAttribute("ordered_date")]
        public string OrderedDateString { get { return OrderedDate.ToString(); } set { DateTime parsed; if (DateTime.TryParse(value, out parsed)) OrderedDate = parsed; } }

        public DateTime RequestDate { get; set; }

        /// <summary>
        /// Stored exactly as received; nothing here copies it into RequestDate.
        /// </summary>
        [XmlAttribute("request_date")]
        public string RequestDateString { get; set; }

        [XmlAttribute("sales_channel")]
        public string SalesChannel { get; set; }

        [XmlAttribute("shipping_method")]
        public string ShippingMethod { get; set; }

        [XmlAttribute("shipping_instructions")]
        public string ShippingInstructions { get; set; }

        [XmlAttribute("packing_instructions")]
        public string PackingInstructions { get; set; }

        [XmlAttribute("payment_type")]
        public string PaymentType { get; set; }

        /// <summary>
        /// Typed attribute: the serializer reads it as an invariant-culture number and throws on
        /// any other text.
        /// </summary>
        [XmlAttribute("payment_amount")]
        public double PaymentAmount { get; set; }

        [XmlAttribute("context")]
        public string Context { get; set; }

        [XmlAttribute("attribute11")]
        public string Attribute11 { get; set; }

        [XmlAttribute("attribute12")]
        public string Attribute12 { get; set; }

        [XmlAttribute("attribute13")]
        public string Attribute13 { get; set; }

        [XmlAttribute("attribute14")]
        public string Attribute14 { get; set; }

        [XmlAttribute("attribute15")]
        public string Attribute15 { get; set; }

        [XmlAttribute("invoice_to")]
        public string InvoiceTo { get; set; }

        [XmlAttribute("invoice_to_address1")]
        public string InvoiceToAddress1 { get; set; }

        [XmlAttribute("invoice_to_address2")]
        public string InvoiceToAddress2 { get; set; }

        [XmlAttribute("invoice_to_address3")]
        public string InvoiceToAddress3 { get; set; }

        [XmlAttribute("invoice_to_address4")]
        public string InvoiceToAddress4 { get; set; }

        [XmlAttribute("invoice_to_address5")]
        public string InvoiceToAddress5 { get; set; }

        [XmlAttribute("ship_to")]
        public string ShipTo { get; set; }

        [XmlAttribute("ship_to_address1")]
        public string ShipToAddress1 { get; set; }

        [XmlAttribute("ship_to_address2")]
        public string ShipToAddress2 { get; set; }

        [XmlAttribute("ship_to_address3")]
        public string ShipToAddress3 { get; set; }

        [XmlAttribute("ship_to_address4")]
        public string ShipToAddress4 { get; set; }

        [XmlAttribute("ship_to_address5")]
        public string ShipToAddress5 { get; set; }

        [XmlAttribute("sold_to_org_id")]
        public string SoldToOrgId { get; set; }

        [XmlAttribute("order_source")]
        public string OrderSource { get; set; }

        [XmlAttribute("booked_flag")]
        public string BookedFlag { get; set; }

        [XmlAttribute("cancelled_flag")]
        public string CancelledFlag { get; set; }

        [XmlAttribute("open_flag")]
        public string OpenFlag { get; set; }

        /// <summary>
        /// Without an attribute it maps to a child element named Items.
        /// </summary>
        public Items Items { get; set; }
    }

    [Serializable]
    public class ResponseOrderItem
    {
        /// <summary>
        /// Typed attributes such as this int fail deserialization on non-numeric text.
        /// </summary>
        [XmlAttribute("line_id")]
        public int LineId { get; set; }

        [XmlAttribute("description")]
        public string Description { get; set; }

        /// <summary>
        /// DateTime attributes in this class must hold XML Schema dateTime text or deserialization
        /// throws, unlike the string wrappers in ResponseOrder.
        /// </summary>
        [XmlAttribute("request_date")]
        public DateTime RequestDate { get; set; }
        [XmlAttribute("schedule_arrival_date")]
        public DateTime ScheduleArrivalDate { get; set; }

        [XmlAttribute("schedule_ship_date")]
        public DateTime ScheduleShipDate { get; set; }

        [XmlAttribute("ordered_quantity")]
        public int OrderedQuantity { get; set; }

        [XmlAttribute("inventory_item_id")]
        public string InventoryItemId { get; set; }

        [XmlAttribute("unit_selling_price")]
        public double UnitSellingPrice { get; set; }

        [XmlAttribute("creation_date")]
        public DateTime CreationDate { get; set; }

        [XmlAttribute("item_type_code")]
        public string ItemTypeCode { get; set; }

        [XmlAttribute("line_type")]
        public string LineType { get; set; }

        [XmlAttribute("price_list")]
        public string Pricelist { get; set; }

        [XmlAttribute("terms")]
        public string Terms { get; set; }

        [XmlAttribute("ordered_date")]
        public DateTime OrderedDate { get; set; }

        [XmlAttribute("booked_flag")]
        public string BookedFlag { get; set; }

        [XmlAttribute("cancelled_flag")]
        public string CancelledFlag { get; set; }

        [XmlAttribute("open_flag")]
        public string OpenFlag { get; set; }

        [XmlAttribute("fulfillment_flag")]
        public string FulfilledFlag { get; set; }

        [XmlAttribute("flow_status_code")]
        public string FlowStatusCode { get; set; }

        [XmlAttribute("fulfillment_date")]
        public DateTime FulfillmentDate { get; set; }

        [XmlAttribute("tracking_number")]
        public string TrackingNumber { get; set; }
    }

    /// <summary>
    /// Abstract base: status and message are inherited as attributes on every reply element below.
    /// </summary>
    [Serializable]
    public abstract class ZendefenOnlineResponseObect
    {
        [XmlAttribute("status")]
        public string Status { get; set; }

        [XmlAttribute("message")]
        public string Message { get; set; }
    }

    [Serializable]
    public class CitiesQueryResponse : ZendefenOnlineResponseObect
    {
        /// <summary>
        /// Because Cities is a list, XmlElement flattens it: each City becomes its own element
        /// named Cities directly under the reply, with no wrapper.
        /// </summary>
        [XmlElement("Cities")]
        public Cities Cities { get; set; }
    }

    [Serializable]
    public class ItemPriceResponse : ZendefenOnlineResponseObect
    {
        [XmlElement("Items")]
        public Items Items { get; set; }
    }

    [Serializable]
    public class PurchaseResponse : ZendefenOnlineResponseObect
    {
        [XmlElement("Items")]
        public Items Items { get; set; }
    }

    [Serializable]
    public class RetryOrderResponse : ZendefenOnlineResponseObect
    {
        [XmlElement("Items")]
        public Items Items { get; set; }
    }

    [Serializable]
    public class SalesTaxRateResponse : ZendefenOnlineResponseObect
    {
        [XmlElement("SalesTaxRate")]
        public SalesTaxRate SalesTaxRate { get; set; }
    }

    [Serializable]
    public class OrgQueryResponse : ZendefenOnlineResponseObect
    {
        /// <summary>
        /// XmlArray keeps a wrapper element named Orgs, with each entry inside it as an element
        /// named Org after the item type.
        /// </summary>
        [XmlArray("Orgs")]
        public Orgs Orgs { get; set; }
    }

    [Serializable]
    public class EnterOrderResponse : ZendefenOnlineResponseObect
    {
        [XmlElement("Items")]
        public Items Items { get; set; }
    }

    [Serializable]
    public class BookOrderResponse : ZendefenOnlineResponseObect
    {
        [XmlElement("Items")]
        public Items Items { get; set; }
    }

    [Serializable]
    public class KeycodeInfoResponse : ZendefenOnlineResponseObect
    {
        /// <summary>
        /// Same ResponseKeycode shape as in KeycodeResponse; GetKeycodeInfo returns this whole
        /// object, status and message included.
        /// </summary>
        [XmlElement("Keycode")]
        public ResponseKeycode Keycode { get; set; }
    }

    [Serializable]
    public class OrderInfoResponse : ZendefenOnlineResponseObect
    {
        /// <summary>
        /// Holds one order, its fields as attributes plus its Items child.
        /// </summary>
        [XmlElement("Order")]
        public ResponseOrder Order { get; set; }
    }

    [Serializable]
    public class KeycodeResponse : ZendefenOnlineResponseObect
    {
        [XmlElement("Keycode")]
        public ResponseKeycode Keycode { get; set; }
    }
}
