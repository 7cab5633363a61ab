/*
 * Declares the classes that XmlSerializer maps to and from the online request XML. TELDAFEN is the
 * root: each of its request properties becomes an optional child element, and its constructor
 * stamps the authhash attribute. Address, Product, ZendefenItem, Contact, CreditCard and
 * ZendefenOrder map their properties to attributes named in their XmlAttribute declarations. Items
 * is a serializable list of ZendefenItem. CreditCard and ZendefenOrder keep the expiry as a
 * DateTime hidden from XML and expose it as an MM/yy string instead.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Core.Sys
{
	/// <summary>
	/// Without an XmlRoot attribute, XmlSerializer uses the class name TELDAFEN as the root element
	/// name. Null request properties are not emitted, so setting just one request produces a root
	/// with one child.
	/// </summary>
	[System.SerializableAttribute()]
	public class TELDAFEN {

		private CitiesQueryRequest citiesQueryRequestField;

		private ItemPriceRequest itemPriceRequestField;

		private PurchaseRequest purchaseRequestField;

		private RetryOrderRequest retryOrderRequestField;

		private SalesTaxRateRequest salesTaxRateRequestField;

		private OrgQueryRequest orgQueryRequestField;

		private PurchaseRequest enterOrderRequestField;

		private BookOrderRequest bookOrderRequestField;

		private KeycodeInfoRequest keycodeInfoRequestField;

		private string authhashField;

		private OrderInfoRequest orderInfoRequestField;

		private KeycodeRequest keycodeRequestField;
		
		/// <summary>
		/// XmlSerializer also calls this constructor when deserializing. An incoming authhash
		/// attribute then overwrites the stamped value; if the attribute is absent, the local stamp
		/// stays.
		/// </summary>
		public TELDAFEN() {
			// Uses the same format string as GenAuthHash in the data transfer base class.
			this.Authhash = DateTime.Now.ToString ("ddMMXWRyy");
		}

		[System.Xml.Serialization.XmlAttributeAttribute("authhash")]
		public string Authhash {
			get {
				return this.authhashField;
			}
			set {
				this.authhashField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute()]
		public CitiesQueryRequest CitiesQueryRequest {
			get {
				return this.citiesQueryRequestField;
			}
			set {
				this.citiesQueryRequestField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute()]
		public ItemPriceRequest ItemPriceRequest {
			get {
				return this.itemPriceRequestField;
			}
			set {
				this.itemPriceRequestField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute()]
		public PurchaseRequest PurchaseRequest {
			get {
				return this.purchaseRequestField;
			}
			set {
				this.purchaseRequestField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute()]
		public RetryOrderRequest RetryOrderRequest {
			get {
				return this.retryOrderRequestField;
			}
			set {
				this.retryOrderRequestField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute()]
		public SalesTaxRateRequest SalesTaxRateRequest {
			get {
				return this.salesTaxRateRequestField;
			}
			set {
				this.salesTaxRateRequestField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute()]
		public OrgQueryRequest OrgQueryRequest {
			get {
				return this.orgQueryRequestField;
			}
			set {
				this.orgQueryRequestField = value;
			}
		}

		/// <summary>
		/// Reuses the PurchaseRequest type under its own element name, so the same payload class
		/// can appear as either a PurchaseRequest child or an EnterOrderRequest child.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("EnterOrderRequest")]
		public PurchaseRequest EnterOrderRequest {
			get {
				return this.enterOrderRequestField;
			}
			set {
				this.enterOrderRequestField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute()]
		public BookOrderRequest BookOrderRequest {
			get {
				return this.bookOrderRequestField;
			}
			set {
				this.bookOrderRequestField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute()]
		public KeycodeInfoRequest KeycodeInfoRequest {
			get {
				return this.keycodeInfoRequestField;
			}
			set {
				this.keycodeInfoRequestField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute()]
		public OrderInfoRequest OrderInfoRequest {
			get {
				return this.orderInfoRequestField;
			}
			set {
				this.orderInfoRequestField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute()]
		public KeycodeRequest KeycodeRequest {
			get {
				return this.keycodeRequestField;
			}
			set {
				this.keycodeRequestField = value;
			}
		}
	}

	/// <summary>
	/// An attribute-only record with all string properties. A null property is left out of the
	/// serialized element.
	/// </summary>
	[System.SerializableAttribute()]
	public class Address {

		private string countryField;

		private string stateField;

		private string ncountyField;

		private string ncityField;

		private string nzipField;

		private string nstreet_addressField;

		private string ntransaction_typeField;

		[System.Xml.Serialization.XmlAttributeAttribute("country")]
		public string Country {
			get {
				return this.countryField;
			}
			set {
				this.countryField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute("state")]
		public string State {
			get {
				return this.stateField;
			}
			set {
				this.stateField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute("county")]
		public string County {
			get {
				return this.ncountyField;
			}
			set {
				this.ncountyField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute("city")]
		public string City {
			get {
				return this.ncityField;
			}
			set {
				this.ncityField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute("zip")]
		public string Zip {
			get {
				return this.nzipField;
			}
			set {
				this.nzipField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute("street_address")]
		public string StreetAddress {
			get {
				return this.nstreet_addressField;
			}
			set {
				this.nstreet_addressField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute("transaction_type")]
		public string TransactionType {
			get {
				return this.ntransaction_typeField;
			}
			set {
				this.ntransaction_typeField = value;
			}
		}
	}

	[System.SerializableAttribute()]
	public class Product {

		private string nameField;

		private string item_short_nameField;

		[System.Xml.Serialization.XmlAttributeAttribute("name")]
		public string Name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute("item_short_name")]
		public string ItemShortName {
			get {
				return this.item_short_nameField;
			}
			set {
				this.item_short_nameField = value;
			}
		}

        public Product () {
        }
	}

	/// <summary>
	/// Every property except Quantity is a string, so prices and amounts pass through as text
	/// without numeric parsing. Quantity is an int, which XmlSerializer always writes (0 when
	/// unset) and cannot read from non-numeric text.
	/// </summary>
	[System.SerializableAttribute()]
	public class ZendefenItem {

		private string item_idField;

		private int quantityField;

		private string keycodeField;

		private string descriptionField;

		private string priceField;

		private string category_hierarchyField;

		private string _multi_purchase_flagField;

		private string recur_frequencyField;

		private string order_numberField;

		private string account_numberField;

		private string total_amountField;

		private string item_short_nameField;

		private string tax_amountField;

		private string item_descriptionField;

		[System.Xml.Serialization.XmlAttributeAttribute("item_id")]
		public string ItemId {
			get {
				return this.item_idField;
			}
			set {
				this.item_idField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute("quantity")]
		public int Quantity {
			get {
				return this.quantityField;
			}
			set {
				this.quantityField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute("keycode")]
		public string Keycode {
			get {
				return this.keycodeField;
			}
			set {
				this.keycodeField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute("description")]
		public string Description {
			get {
				return this.descriptionField;
			}
			set {
				this.descriptionField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute("price")]
		public string Price {
			get {
				return this.priceField;
			}
			set {
				this.priceField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute("category_hierarchy")]
		public string CategoryHierarchy {
			get {
				return this.category_hierarchyField;
			}
			set {
				this.category_hierarchyField = value;
			}
		}

		/// <summary>
		/// The attribute name contains a hyphen, which is valid in XML names, so it cannot be
		/// derived from the property name.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute("multi-purchase_flag")]
		public string MultiPurchaseFlag {
			get {
				return this._multi_purchase_flagField;
			}
			set {
				this._multi_purchase_flagField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute("recur_frequency")]
		public string RecurFrequency {
			get {
				return this.recur_frequencyField;
			}
			set {
				this.recur_frequencyField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute("order_number")]
		public string OrderNumber {
			get {
				return this.order_numberField;
			}
			set {
				this.order_numberField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute("account_number")]
		public string AccountNumber {
			get {
				return this.account_numberField;
			}
			set {
				this.account_numberField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute("total_amount")]
		public string TotalAmount {
			get {
				return this.total_amountField;
			}
			set {
				this.total_amountField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute("item_short_name")]
		public string ItemShortName {
			get {
				return this.item_short_nameField;
			}
			set {
				this.item_short_nameField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute("tax_amount")]
		public string TaxAmount {
			get {
				return this.tax_amountField;
			}
			set {
				this.tax_amountField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute("item_description")]
		public string ItemDescription {
			get {
				return this.item_descriptionField;
			}
			set {
				this.item_descriptionField = value;
			}
		}
	}

	/// <summary>
	/// Lets a bare list of items be serialized with Items as its root element. Entries are written
	/// as child elements named after the item type.
	/// </summary>
	[System.SerializableAttribute()]
    [XmlRoot("Items")]
    public class Items : List<ZendefenItem>
    {
    }

	[System.SerializableAttribute()]
	public class Contact {

		private string nameField;

		private string phoneField;

		private string emailField;

		[System.Xml.Serialization.XmlAttributeAttribute("name")]
		public string Name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute("phone")]
		public string Phone {
			get {
				return this.phoneField;
			}
			set {
				this.phoneField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute("email")]
		public string Email {
			get {
				return this.emailField;
			}
			set {
				this.emailField = value;
			}
		}
	}

    /// <summary>
    /// Only the card type, number, name and the string form of the expiry reach XML.
    /// </summary>
    [System.SerializableAttribute()]
    public class CreditCard
    {

        /// <summary>
        /// Shared with ZendefenOrder. In a custom DateTime format, / stands for the culture's date
        /// separator, so the text contains a literal slash only when that separator is a slash.
        /// </summary>
        internal const string EXP_DATE_FORMAT = "MM/yy";

        private CreditCardType cardTypeField;

        private string cardNumberField;

        private string cardNameField;

        /// <summary>
        /// Defaults to DateTime.MinValue, which CardExpDate renders as 01/01.
        /// </summary>
        private DateTime cardExpirationDate;

        /// <summary>
        /// XmlSerializer writes enum values by member name, for example Visa.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("card_type")]
        public CreditCardType CardType
        {
            get
            {
                return this.cardTypeField;
            }
            set
            {
                this.cardTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("card_number")]
        public string CardNumber
        {
            get
            {
                return this.cardNumberField;
            }
            set
            {
                this.cardNumberField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("card_name")]
        public string CardName
        {
            get
            {
                return this.cardNameField;
            }
            set
            {
                this.cardNameField = value;
            }
        }

        /// <summary>
        /// Hidden from XML; CardExpDate is the serialized form of the same field.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public DateTime CardExpirationDate
        {
            get
            {
                return this.cardExpirationDate;
            }
            set
            {
                this.cardExpirationDate = value;
            }
        }


        /// <summary>
        /// The getter formats month and two-digit year, so 15 March 2027 becomes 03/27. The setter
        /// parses with ParseExact using the current culture (null provider), sets the day to 1 and
        /// takes the century from the culture calendar, so a round trip loses day and time. Text
        /// that does not match the format makes ParseExact throw FormatException, which fails
        /// deserialization.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("card_exp_date")]
        public string CardExpDate
        {
            get
            {
                return this.cardExpirationDate.ToString(EXP_DATE_FORMAT);
            }
            set
            {
                this.cardExpirationDate = DateTime.ParseExact(value, EXP_DATE_FORMAT, null);
            }
        }


        /// <summary>
        /// Declaration order fixes the underlying values, with AmericanExpress as 0, so an unset
        /// CardType is AmericanExpress.
        /// </summary>
        public enum CreditCardType
        {

            AmericanExpress,
            
            Visa,

            Mastercard,

            Discover,
        }
    }



	/// <summary>
	/// Repeats CreditCard's card fields inline instead of holding a CreditCard, using the same
	/// attribute names and expiry format.
	/// </summary>
	[System.SerializableAttribute()]
	public class ZendefenOrder {

		private string order_numberField;

		private CreditCard.CreditCardType card_typeField;

		private string card_numberField;

		private string card_nameField;

		/// <summary>
		/// Defaults to DateTime.MinValue, so an unset expiry serializes as 01/01.
		/// </summary>
		private DateTime card_exp_dateField;

		[System.Xml.Serialization.XmlAttributeAttribute("order_number")]
		public string OrderNumber {
			get {
				return this.order_numberField;
			}
			set {
				this.order_numberField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute("card_type")]
		public CreditCard.CreditCardType CardType {
			get {
				return this.card_typeField;
			}
			set {
				this.card_typeField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute("card_number")]
		public string CardNumber {
			get {
				return this.card_numberField;
			}
			set {
				this.card_numberField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute("card_name")]
		public string CardName {
			get {
				return this.card_nameField;
			}
			set {
				this.card_nameField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public DateTime CardExpirationDate {
			get {
				return this.card_exp_dateField;
			}
			set {
				this.card_exp_dateField = value;
			}
		}


		/// <summary>
		/// Uses the same conversion as CreditCard.CardExpDate. The value is written as MM/yy, and a
		/// mismatched value throws during deserialization. A parsed value always has day 1 and
		/// midnight.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute("card_exp_date")]
		public string CardExpDate {
			get {
				return this.card_exp_dateField.ToString (CreditCard.EXP_DATE_FORMAT);
			}
			set {
				this.card_exp_dateField = DateTime.ParseExact (value, CreditCard.EXP_DATE_FORMAT, null);
			}
		}
	}
}
