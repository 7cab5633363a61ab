/*
 * Base for data transfer objects in the online request format. It holds the element and attribute
 * names those objects use. Its default ToXmlFragment yields an empty TELDAFEN root element
 * carrying only an authhash attribute, whose value GenAuthHash derives from the local clock.
 * Subclasses can build on that root or replace it.
 */
using System;
using System.Xml.Linq;

namespace Core.Sys
{
    public abstract class ZendefenOnlineDataTransferObject : XmlDataTransferObject
    {
        #region Constants
        /// <summary>
        /// protected internal makes these visible to subclasses in any assembly and to all code in
        /// this assembly. This root name must match the XML name TELDAFEN gets in the schema file,
        /// where the class name serves as the root element name.
        /// </summary>
        internal protected const string ELE_TELDAFEN = "TELDAFEN";

        /// <summary>
        /// Child element names. Each string is the exact element name in the XML, so editing one
        /// changes what is sent and expected.
        /// </summary>
        internal protected const string ELE_LOCATION = "Location";
        internal protected const string ELE_PRODUCT = "Product";
        internal protected const string ELE_SHIP_TO_SITE = "ShipToSite";
        internal protected const string ELE_BILL_TO_SITE = "BillToSite";
        internal protected const string ELE_CONTACT = "Contact";
        internal protected const string ELE_CC = "CC";
        internal protected const string ELE_ITEMS = "Items";
        internal protected const string ELE_ITEM = "Item";
        internal protected const string ELE_ORDER = "Order";
        internal protected const string ELE_ADDRESS = "Address";
        internal protected const string ELE_ORG = "Org";
        internal protected const string ELE_COMPANY = "Company";
        internal protected const string ELE_KEYCODE = "Keycode";
        internal protected const string ELE_PROFILE = "Profile";
        internal protected const string ELE_KEYCODE_INFO_REQUEST = "KeycodeInfoRequest";

        /// <summary>
        /// Attribute names. Several of them, such as country, zip, card_number and item_short_name,
        /// equal the XmlAttribute names declared on the schema classes, so both places must change
        /// together.
        /// </summary>
        internal protected const string ATTR_AUTHHASH = "authhash";
        internal protected const string ATTR_COUNTRY = "country";
        internal protected const string ATTR_ZIP = "zip";
        internal protected const string ATTR_NAME = "name";
        internal protected const string ATTR_ITEM_SHORT_NAME = "item_short_name";
        internal protected const string ATTR_ORDER_TYPE = "order_type";
        internal protected const string ATTR_ORDER_SOURCE = "order_source";
        internal protected const string ATTR_STATE = "state";
        internal protected const string ATTR_COUNTY = "county";
        internal protected const string ATTR_CITY = "city";
        internal protected const string ATTR_ADDRESS = "address";
        internal protected const string ATTR_PHONE = "phone";
        internal protected const string ATTR_EMAIL = "email";
        internal protected const string ATTR_CARD_TYPE = "card_type";
        internal protected const string ATTR_CARD_NUMBER = "card_number";
        internal protected const string ATTR_CARD_NAME = "card_name";
        internal protected const string ATTR_CARD_EXP_DATE = "card_exp_date";
        internal protected const string ATTR_ITEM_ID = "item_id";
        internal protected const string ATTR_QUANTITY = "quantity";
        internal protected const string ATTR_KEYCODE = "keycode";
        internal protected const string ATTR_ORDER_NUMBER = "order_number";
        internal protected const string ATTR_TRANSACTION_TYPE = "transaction_type";
        internal protected const string ATTR_CLARION_ID = "clarion_id";
        internal protected const string ATTR_ORG_ID = "org_id";
        internal protected const string ATTR_ORGNAME = "orgname";
        internal protected const string ATTR_SHIPPING_METHOD = "shipping_method";
        internal protected const string ATTR_PACKING_INSTRUCTIONS = "packing_instructions";
        internal protected const string ATTR_ACCOUNT_NUMBER = "account_number";
        internal protected const string ATTR_RECURS = "recurs";
        internal protected const string ATTR_CUSTOMER_CLASS = "customer_class";
        internal protected const string ATTR_SEQUENCE = "sequence";
        internal protected const string ATTR_LATCH_DATE = "latch_date";
        internal protected const string ATTR_MAX_INSTALLS = "max_installs";
        internal protected const string ATTR_ALREADY_INSTALLED = "already_installed";
        internal protected const string ATTR_LOCKED = "locked";
        internal protected const string ATTR_ABORTED = "aborted";
        internal protected const string ATTR_UNLIMITED = "unlimited";

        #endregion Constants


        /// <summary>
        /// Formats DateTime.Now with the same custom format string the TELDAFEN constructor uses,
        /// so both give the same text for the same moment. The result depends on local time and the
        /// current culture.
        /// </summary>
        private string GenAuthHash()
        {
            return DateTime.Now.ToString("ddMMXWRyy");
        }

        public override XElement ToXmlFragment()
        {
            // The outer XElement constructor copies the inner element, so the result is one
            // TELDAFEN element with a single authhash attribute and no children.
            return new XElement(new XElement(ELE_TELDAFEN,
             new XAttribute(ATTR_AUTHHASH, GenAuthHash())));
        }
    }
}
