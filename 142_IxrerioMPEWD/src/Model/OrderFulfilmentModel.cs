/*
 * Backs an order fulfilment form for one estimate. Initialize copies the claim, claim rep and
 * client details into trimmed properties that raise change notifications, and starts a fetch of
 * the retailer catalogue, whose names fill RetailerData. Choosing a retailer loads the estimate
 * items tagged with that vendor into ItemData, and the accounts for the estimate's profile company
 * code into AccountData. Selecting items keeps running totals. Submitting runs Validate, which
 * sets every error flag; only if all pass are two HTML emails built and sent over SMTP, one to the
 * account address and one to the order contact. Outcomes are reported through the parameterless
 * events, not return values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Core.Busi;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace Ixrerio.MP.EWD.Model
{
    public class OrderFulfilmentModel : IModel
    {
        #region Fields

        /// <summary>
        /// Signature of PropertyChanged below: only the property name is passed, with no sender and
        /// no event args.
        /// </summary>
        public delegate void OnPropertyChangedDelegate(string propertyName);
        /// <summary>
        /// Raised only after both emails have been handed to the SMTP client without an exception.
        /// </summary>
        public event VoidDelegate SendComplete;
        /// <summary>
        /// Raised when the connection check fails, when the catalogue request throws, and when
        /// sending mail throws, so one handler covers all three cases.
        /// </summary>
        public event VoidDelegate InternetNotConnected;
        /// <summary>
        /// Raised by LoadAccountData when no account matches the chosen retailer and the estimate's
        /// dataset.
        /// </summary>
        public event VoidDelegate AccountsNotAvailable;
        /// <summary>
        /// Raised by LoadRetailerItems when no estimate item carries the chosen retailer as its
        /// vendor tag.
        /// </summary>
        public event VoidDelegate NoRetailerItems;

        #region Internal Fields
        private EstData _estData;
        private ProjExtendedPriceCalculator _priceCalc;
        /// <summary>
        /// Reused for every item: each GetFromTransferItem call refills it before its tax total is
        /// read, so it holds only the last item's figures.
        /// </summary>
        private ProjExtendedPriceData _extPrice;
        /// <summary>
        /// Replaced by a new document on each fetch and then loaded from the response;
        /// LoadRetailerData and LoadAccountData both walk its Retailers.
        /// </summary>
        private OrderFulfilmentDoc _orderFulfilmentDoc;
        /// <summary>
        /// All items of the estimate, captured once in Init and filtered by vendor tag each time a
        /// retailer is chosen.
        /// </summary>
        private IEnumerable<TransferItemDoc> _estItems;
        /// <summary>
        /// Profile company code of the estimate; LoadAccountData compares it with each DatasetID to
        /// pick the retailer's accounts.
        /// </summary>
        private String _assignmentDataSetID;
        #endregion // Internal Fields

        #region Item Fields
        private String _retailer;
        private AccountDoc _account;
        private String _street;
        private String _street2;
        private String _street3;
        private String _city;
        private String _postalCode; // Inherited from the client's primary address
        private String _purchaseOrderNumber;
        private String _orderContactName;
        private String _orderContactPhone;
        private String _orderContactEmail;
        private String _deliveryContactAddressCounty;
        private String _deliveryContactAddressCountry;
        private String _deliveryContactName;
        private String _deliveryContactPhone;
        private String _deliveryContactEmail;
        /// <summary>
        /// Error flags are set by Validate and by some selection handlers; each has a matching
        /// public property and a resource text.
        /// </summary>
        private bool _retailerErrorVisible;
        private bool _accountErrorVisible;
        private bool _itemSelectedErrorVisible;
        private bool _purchaseOrderNumberErrorVisible;
        private bool _orderContactNameErrorVisible;
        private bool _orderContactPhoneErrorVisible;
        private bool _orderContactEmailErrorVisible;
        private bool _deliveryContactNameErrorVisible;
        private bool _deliveryContactAddressStreetErrorVisible;
        private bool _deliveryContactAddressCityErrorVisible;
        private bool _deliveryContactAddressCountyErrorVisible;
        private bool _deliveryContactAddressPostcodeErrorVisible;
        private bool _deliveryContactAddressCountryErrorVisible;
        /// <summary>
        /// Items of the chosen retailer; each item's PropertyChanged is wired to ItemChangedHandler
        /// when it is added.
        /// </summary>
        private ObservableCollection<OrderFulfilmentItem> _itemData = new ObservableCollection<OrderFulfilmentItem>();
        private ObservableCollection<String> _retailerData = new ObservableCollection<string>();
        private ObservableCollection<AccountDoc> _accountData = new ObservableCollection<AccountDoc>();
        private bool _selectAllEnabled;
        /// <summary>
        /// Running sums of Total and Tax over the selected items, kept by ItemChangedHandler and
        /// reset to zero whenever the item list is reloaded.
        /// </summary>
        private double _itemTotal;
        private double _itemTax;
        private double _itemGrandTotal;
        private ObservableCollection<string> _countyItems = new ObservableCollection<string>();
        private ObservableCollection<string> _countryItems = new ObservableCollection<string>();
        /// <summary>
        /// Tri-state: true when every item is selected, false when none is or the list is empty,
        /// null when the selection is mixed.
        /// </summary>
        private bool? _allSelected = false;
        #endregion // Item Fields

        #region Event Handlers

        public event OnPropertyChangedDelegate PropertyChanged;

        #endregion // Event Handlers
        #endregion // Fields

        #region Properties

        #region Retailer data
        public String Retailer
        {
            // Null reads as an empty string, which is what the retailer error checks test for.
            get { return _retailer ?? ""; }
            set { _retailer = value; OnChange("Retailer"); }
        }

        public ObservableCollection<String> RetailerData
        {
            get { return _retailerData; }
        }
        #endregion // Retailer data

        #region Account Data
        public AccountDoc Account
        {
            get { return _account; }
            set { _account = value; OnChange("Account"); }
        }

        /// <summary>
        /// Copied from the chosen AccountDoc at selection time; SendEmails reads these copies for
        /// the recipient and body, not the current Account.
        /// </summary>
        private String AccountNumber { get; set; }
        private String AccountEmail { get; set; }
        private String AccountCatalogueCode { get; set; }

        public ObservableCollection<AccountDoc> AccountData
        {
            get { return _accountData; }
        }
        #endregion // Account Data

        #region Item Data
        public bool? AllSelected
        {
            get { return _allSelected; }
            set { _allSelected = value; OnChange("AllSelected"); }
        }

        public bool SelectAllEnabled
        {
            get { return _selectAllEnabled; }
            private set { _selectAllEnabled = value; OnChange("SelectAllEnabled"); }
        }

        public ObservableCollection<OrderFulfilmentItem> ItemData
        {
            get { return _itemData; }
        }

        public String ItemTotal
        {
            // Formatted with the C2 currency format of the current culture, so the figure always
            // shows two decimals.
            get { return String.Format("{0:C2}", _itemTotal); }
        }
        public String ItemTax
        {
            get { return String.Format("{0:C2}", _itemTax); }
        }
        public String ItemGrandTotal
        {
            get { return String.Format("{0:C2}", _itemGrandTotal); }
        }

        #endregion // Item Data

        #region Order Contact Data

        public String PurchaseOrderNumber
        {
            get { return _purchaseOrderNumber ?? ""; }
            // Setters ignore null and store the trimmed text, then notify; for example " PO 12 "
            // is stored as "PO 12", and a whitespace-only value becomes empty, which Validate
            // flags.
            set { if (value != null){_purchaseOrderNumber = value.Trim();OnChange("PurchaseOrderNumber");} }
        }
        public String OrderContactName
        {
            get { return _orderContactName ?? ""; }
            set { if (value != null){_orderContactName = value.Trim();OnChange("OrderContactName");} }
        }
        public String OrderContactPhone
        {
            get { return _orderContactPhone ?? ""; }
            set { if (value != null){_orderContactPhone = value.Trim();OnChange("OrderContactPhone");} }
        }
        public String OrderContactEmail
        {
            get { return _orderContactEmail ?? ""; }
            set { if (value != null){_orderContactEmail = value.Trim();OnChange("OrderContactEmail");} }
        }
        #endregion // Order Contact Data

        #region Delivery Contact Data

        public String DeliveryContactName
        {
            get { return _deliveryContactName ?? ""; }
            set { if (value != null){_deliveryContactName = value.Trim();OnChange("DeliveryContactName");} }
        }
        public String DeliveryContactAddressStreet
        {
            get { return _street ?? ""; }
            set { if (value != null){_street = value.Trim();OnChange("DeliveryContactAddressStreet");} }
        }
        public String DeliveryContactAddressStreet2
        {
            get { return _street2 ?? ""; }
            set { if (value != null){_street2 = value.Trim();OnChange("DeliveryContactAddressStreet2");} }
        }
        public String DeliveryContactAddressStreet3
        {
            get { return _street3 ?? ""; }
            set { if (value != null){_street3 = value.Trim();OnChange("DeliveryContactAddressStreet3");} }
        }
        public String DeliveryContactAddressCity
        {
            get { return _city ?? ""; }
            set { if (value != null){_city = value.Trim();OnChange("DeliveryContactAddressCity");} }
        }
        /// <summary>
        /// Read-only: _postalCode is set only in Init from the client's primary address, so without
        /// one it stays null and Validate flags the postcode.
        /// </summary>
        public String DeliveryContactAddressPostalCode
        {
            get { return _postalCode; }
        }
        public String DeliveryContactAddressCounty
        {
            get { return _deliveryContactAddressCounty ?? ""; }
            set { if (value != null){_deliveryContactAddressCounty = value.Trim();OnChange("DeliveryContactAddressCounty");} }
        }

        public ObservableCollection<String> DeliveryContactAddressCountyItems 
        {
            get { return _countyItems; }
        }

        public String DeliveryContactAddressCountry
        {
            get { return _deliveryContactAddressCountry ?? ""; }
            set { if (value != null){_deliveryContactAddressCountry = value.Trim();OnChange("DeliveryContactAddressCountry");} }
        }

        public ObservableCollection<String> DeliveryContactAddressCountryItems
        {
            get { return _countryItems; }
        }

        /// <summary>
        /// Unlike most contact getters this one returns the raw field, so it stays null until Init
        /// finds a primary phone for the client.
        /// </summary>
        public String DeliveryContactPhone
        {
            get { return _deliveryContactPhone; }
            set { if (value != null){_deliveryContactPhone = value.Trim();OnChange("DeliveryContactPhone");} }
        }
        /// <summary>
        /// Null until Init assigns the client's email; Html turns null into an empty string when
        /// the mail bodies are built.
        /// </summary>
        public String DeliveryContactEmail
        {
            get { return _deliveryContactEmail; }
            set { if (value != null){_deliveryContactEmail = value.Trim();OnChange("DeliveryContactEmail");} }
        }
        #endregion // Delivery Contact Data

        #region Order Fullfilment Notes

        /// <summary>
        /// Free text copied into both emails without trimming; Html encodes it, and a null note
        /// prints as blank.
        /// </summary>
        public String OrderNotes { get; set; }

        #endregion // Order Fullfilment Notes

        #region Error Properties

        /// <summary>
        /// Setters are private: only this model's validation and selection handlers decide which
        /// errors are shown.
        /// </summary>
        public bool RetailerErrorVisible
        { 
            get { return _retailerErrorVisible; }
            private set { _retailerErrorVisible = value; OnChange("RetailerErrorVisible"); } 
        }
        public bool AccountErrorVisible
        {
            get { return _accountErrorVisible; }
            private set { _accountErrorVisible = value; OnChange("AccountErrorVisible"); }
        }
        public bool ItemSelectedErrorVisible
        {
            get { return _itemSelectedErrorVisible; }
            private set { _itemSelectedErrorVisible = value; OnChange("ItemSelectedErrorVisible"); }
        }
        public bool PurchaseOrderNumberErrorVisible
        {
            get { return _purchaseOrderNumberErrorVisible; }
            private set { _purchaseOrderNumberErrorVisible = value; OnChange("PurchaseOrderNumberErrorVisible"); }
        }
        public bool OrderContactNameErrorVisible
        {
            get { return _orderContactNameErrorVisible; }
            private set { _orderContactNameErrorVisible = value; OnChange("OrderContactNameErrorVisible"); }
        }
        public bool OrderContactPhoneErrorVisible
        {
            get { return _orderContactPhoneErrorVisible; }
            private set { _orderContactPhoneErrorVisible = value; OnChange("OrderContactPhoneErrorVisible"); }
        }
        public bool OrderContactEmailErrorVisible
        {
            get { return _orderContactEmailErrorVisible; }
            private set { _orderContactEmailErrorVisible = value; OnChange("OrderContactEmailErrorVisible"); }
        }
        public bool DeliveryContactNameErrorVisible
        {
            get { return _deliveryContactNameErrorVisible; }
            private set { _deliveryContactNameErrorVisible = value; OnChange("DeliveryContactNameErrorVisible"); }
        }
        public bool DeliveryContactAddressStreetErrorVisible
        {
            get { return _deliveryContactAddressStreetErrorVisible; }
            private set { _deliveryContactAddressStreetErrorVisible = value; OnChange("DeliveryContactAddressStreetErrorVisible"); }
        }
        public bool DeliveryContactAddressCityErrorVisible
        {
            get { return _deliveryContactAddressCityErrorVisible; }
            private set { _deliveryContactAddressCityErrorVisible = value; OnChange("DeliveryContactAddressCityErrorVisible"); }
        }
        public bool DeliveryContactAddressCountyErrorVisible
        {
            get { return _deliveryContactAddressCountyErrorVisible; }
            private set { _deliveryContactAddressCountyErrorVisible = value; OnChange("DeliveryContactAddressCountyErrorVisible"); }
        }
        public bool DeliveryContactAddressPostcodeErrorVisible
        {
            get { return _deliveryContactAddressPostcodeErrorVisible; }
            private set { _deliveryContactAddressPostcodeErrorVisible = value; OnChange("DeliveryContactAddressPostcodeErrorVisible"); }
        }
        public bool DeliveryContactAddressCountryErrorVisible
        {
            get { return _deliveryContactAddressCountryErrorVisible; }
            private set { _deliveryContactAddressCountryErrorVisible = value; OnChange("DeliveryContactAddressCountryErrorVisible"); }
        }

        /// <summary>
        /// Error texts are fixed resource strings; the flags above decide whether each one is
        /// shown.
        /// </summary>
        [NotNull]
        public String RetailerErrorText
        {
            get { return RS.ORDER_FULFILMENT_RETAILER_ERROR; }
        }
        [NotNull]
        public String AccountErrorText
        {
            get { return RS.ORDER_FULFILMENT_ACCOUNT_ERROR; }
        }
        [NotNull]
        public String ItemErrorText
        {
            get { return RS.ORDER_FULFILMENT_ITEM_ERROR; }
        }
        [NotNull]
        public String PurchaseOrderNumberErrorText
        {
            get { return RS.ORDER_FULFILMENT_PO_ERROR; }
        }
        [NotNull]
        public String OrderContactNameErrorText
        {
            get { return RS.ORDER_FULFILMENT_ORDER_CONTACT_NAME_ERROR; }
        }
        [NotNull]
        public String OrderContactPhoneErrorText
        {
            get { return RS.ORDER_FULFILMENT_ORDER_CONTACT_PHONE_ERROR; }
        }
        /// <summary>
        /// The one text taken from the shared Core resources, shown for the order contact email
        /// check.
        /// </summary>
        [NotNull]
        public String InvalidEmailErrorText
        {
            get { return Core.Data.Res.RS.INVALID_EMAIL_ADDRESS; }
        }
        [NotNull]
        public String DeliveryContactNameErrorText
        {
            get { return RS.ORDER_FULFILMENT_DELIVERY_CONTACT_NAME_ERROR; }
        }
        [NotNull]
        public String DeliveryContactAddressStreetErrorText
        {
            get { return RS.ORDER_FULFILMENT_DELIVERY_CONTACT_STREET_ERROR; }
        }
        [NotNull]
        public String DeliveryContactAddressCityErrorText
        {
            get { return RS.ORDER_FULFILMENT_DELIVERY_CONTACT_CITY_ERROR; }
        }
        [NotNull]
        public String DeliveryContactAddressCountyErrorText
        {
            get { return RS.ORDER_FULFILMENT_DELIVERY_CONTACT_COUNTY_ERROR; }
        }
        [NotNull]
        public String DeliveryContactAddressPostcodeErrorText
        {
            get { return RS.ORDER_FULFILMENT_DELIVERY_CONTACT_POSTCODE_ERROR; }
        }
        [NotNull]
        public String DeliveryContactAddressCountryErrorText
        {
            get { return RS.ORDER_FULFILMENT_DELIVERY_CONTACT_COUNTRY_ERROR; }
        }

        #endregion // Error Properties

        #endregion // Properties

        #region Constructor

        /// <summary>
        /// Does nothing; Initialize must be called before any selection or submit handler, since
        /// those read fields that Init sets.
        /// </summary>
        public OrderFulfilmentModel()
        {
        }

        #endregion // Constructor

        #region Initialize

        /// <summary>
        /// Entry point after construction. A null estimate leaves every field at its default and
        /// starts no fetch.
        /// </summary>
        public void Initialize( EstData estData )
        {
            _estData = estData;
            Init();            
        }

        #endregion // Initialize

        #region Change notifications

        /// <summary>
        /// Copies the delegate to a local first, so a handler removed between the null check and
        /// the call cannot lead to invoking null.
        /// </summary>
        void OnChange( string prop )
        {
            var h = PropertyChanged;
            if( h != null ) h( prop );
        }

        #endregion // Change notifications

        #region Implementation

        private void Init()
        {
            if (_estData != null)
            {
                _priceCalc = new ProjExtendedPriceCalculator(_estData);
                _extPrice = new ProjExtendedPriceData();
                
                // The dataset ID is read before the fetch starts, so it is in place before any
                // retailer, and therefore any account lookup, can be chosen.
                GetDataSet();
                GetOrderFulfilmentData();
                _estItems = _estData.GetAllItems();
                // Defaults: the claim number becomes the purchase order number and the claim rep
                // the order contact, while the client becomes the delivery contact.
                PurchaseOrderNumber = _estData.Adm.CoverageLossInfo.Claim.Trim();
                var claimRep = _estData.Contacts.ClaimRep;
                var client = _estData.Contacts.Client;
                OrderContactName = claimRep.Name.Trim();
                OrderContactEmail = claimRep.ContactMethods.Email.Address.Trim();
                DeliveryContactName = client.Name.Trim();
                DeliveryContactEmail = client.ContactMethods.Email.Address.Trim();
                PhoneDoc phone;
                // Phones are set only when a primary phone exists; otherwise the order contact
                // phone stays empty and Validate flags it.
                if (claimRep.ContactMethods.GetPrimaryPhone(out phone))
                    OrderContactPhone = phone.GetFullPhoneNumber(false).Trim();
                if (client.ContactMethods.GetPrimaryPhone(out phone))
                    DeliveryContactPhone = phone.GetFullPhoneNumber(false).Trim();
                AddressDoc address;
                // Without a primary client address, street, city, postcode, country and both
                // choice lists stay empty.
                if (client.Addresses.GetPrimary(out address))
                {
                    DeliveryContactAddressStreet = address.Street.Trim();
                    DeliveryContactAddressStreet2 = address.Street2.Trim();
                    DeliveryContactAddressStreet3 = address.Street3.Trim();
                    DeliveryContactAddressCity = address.City.Trim();
                    _postalCode = address.Postal.Trim();

                    // The country list is fixed to these three names whatever the address says;
                    // the address country's name is then assigned even if it is not one of them.
                    _countryItems.Add(Country.GetName(CountryType.AUSTRALIA));
                    _countryItems.Add(Country.GetName(CountryType.NEW_ZEALAND));
                    _countryItems.Add(Country.GetName(CountryType.USA));

                    DeliveryContactAddressCountry = Country.GetName(address.Country);
                    // County choices are the sorted values for the address country; the county
                    // itself is set afterwards so it can be checked against this list.
                    var counties = State.GetCountryInfo(address.Country).GetValues();
                    counties.Sort();
                    foreach (var county in counties)
                        _countyItems.Add(county);
                    SetDeliveryContactAddressCounty();
                }
            }
        }

        private void GetDataSet()
        {
            // The estimate's profile company code serves as the dataset ID matched against each
            // retailer's datasets.
            _assignmentDataSetID = _estData.XNetInfo.ProfileCompanyCode;
        }

        private void GetOrderFulfilmentData()
        {
            // A fresh document is assigned before the connection test, so the field is set whether
            // or not the fetch runs or succeeds.
            _orderFulfilmentDoc = new OrderFulfilmentDoc();
            // When offline, TestInternetConnection has already raised InternetNotConnected and no
            // request is made.
            if (TestInternetConnection())
            {
                // Fetch the order fulfilment data from XactNet. If the fetch succeeds then populate the order fulfilment doc.
                // If the fetch fails, raise the internet connection failure event.
                Core.Data.MILUtils.GetXactContentsQueryHostAsync(
           
                queryURL =>
                {
                    // The callback receives the query host and appends the order fulfilment
                    // operation; the GET request gives up after 5000 ms.
                    var url = queryURL + "/xcrequest/?operation=orderfulfilment&v=1";
                    var request = HttpUtils.CreateWebRequest(url);
                    request.Method = "Get";
                    request.Timeout = 5000;

                    try
                    {
                        // Any exception from the request, the read or the load lands in the catch
                        // below; a response that loads as false raises nothing and leaves
                        // RetailerData as it was.
                        var response = request.GetResponse();
                        var stream = response.GetResponseStream();
                        if (stream != null)
                        {
                            using (StreamReader reader = new StreamReader(stream))
                            {
                                var raw = reader.ReadToEnd();
                                // The response text is turned back into UTF-8 bytes because Load
                                // takes a byte array.
                                var bytes = System.Text.Encoding.UTF8.GetBytes(raw);
                                if (_orderFulfilmentDoc.Load(bytes, false))
                                    LoadRetailerData();
                            }
                        }
                    }
                    catch
                    {
                        // Raised directly rather than through InternetConnectionFailed;
                        // subscribers see the same event either way.
                        var h = InternetNotConnected;
                        if (h != null) h();
                    }
                });
            }
        }

        private void SetDeliveryContactAddressCounty()
        {
            AddressDoc address;
            // Re-reads the client's primary address each time, so after a country change it still
            // tries the client's own county first.
            if (_estData.Contacts.Client.Addresses.GetPrimary(out address))
            {
                // The address holds an abbreviation that is mapped to a full name for the address
                // country and kept only if the current list contains it. For example, after
                // switching to a country whose list lacks that name, the county becomes empty and
                // Validate flags it.
                var stateName = State.GetStateNameFromAbbrev(address.Country, address.County) ?? String.Empty;
                DeliveryContactAddressCounty = _countyItems.Contains(stateName) ? stateName : string.Empty;
            }
        }
        /// <summary>
        /// Populate the retailer combobox from the order fulfilment doc.
        /// </summary>
        private void LoadRetailerData()
        {
            // Cleared first so a repeated load does not duplicate names; names keep the document's
            // order.
            _retailerData.Clear();
            foreach (RetailerDoc retailer in _orderFulfilmentDoc.Retailers)
                _retailerData.Add(retailer.Name);
        }


        private void LoadCountyItems([CanBeNull]string country)
        {
            // Null or empty input leaves both the county list and the chosen county unchanged.
            if (!String.IsNullOrEmpty(country))
            {
                _countyItems.Clear();
                // The name is converted back to a country value to look up its state list, which
                // is sorted just as in Init.
                var counties = State.GetCountryInfo(Country.GetFromName(country)).GetValues();
                counties.Sort();
                foreach (var county in counties)
                    _countyItems.Add(county);
                SetDeliveryContactAddressCounty();
            }
        }
        /// <summary>
        /// Populate the item list box with items that belong to the selected retailer.
        /// </summary>
        /// <param name="retailer">The name of the retailer to retrieve associated items for</param>
        private void LoadRetailerItems(String retailer)
        {
            _itemData.Clear();
            OrderFulfilmentItem item;
            Tag vendorTag = default(Tag);
            foreach (var transferItem in _estItems)
            {
                // Only items with a Vendor Name tag whose value equals the retailer name exactly
                // (ordinal, case-sensitive) are listed.
                if (transferItem.Tags.GetTagByName("Vendor Name", out vendorTag) && vendorTag.TagStringValue == retailer)
                {
                    item = new OrderFulfilmentItem();
                    // Items start unselected, which is why the totals are reset to zero below.
                    item.Selected = false;
                    item.ItemDescription = transferItem.Desc;
                    // Total is the unit price from GetUnitPrice times the quantity; for example, a
                    // unit price of 12.50 and Qty 4 give 50.00.
                    item.Total = transferItem.GetUnitPrice(transferItem.Act, 2) * transferItem.Qty;
                    string exec;
                    // The shared price calculator refills _extPrice for this item; the exec output
                    // is not used.
                    _extPrice.GetFromTransferItem(_priceCalc, transferItem, out exec);
                    item.Tax = _extPrice.GetTaxTotal();
                    // Subscribed before adding, so every listed item feeds the running totals when
                    // its selection changes.
                    item.PropertyChanged += ItemChangedHandler;
                    _itemData.Add(item);
                }
            }

            // An empty list raises NoRetailerItems and turns select-all off and unchecked.
            if (_itemData.Count == 0)
            {
                var h = NoRetailerItems;
                if (h != null) h();
                SelectAllEnabled = false;
                AllSelected = false;
                OnChange("AllSelected");
            }
            else
                SelectAllEnabled = true;

            OnChange("SelectAllEnabled");           


            // All new items are unselected, so the sums restart at zero and the three formatted
            // totals are re-announced.
            _itemTotal = 0.0;
            _itemTax = 0.0;
            _itemGrandTotal = 0.0;

            OnChange("ItemTotal");
            OnChange("ItemTax");
            OnChange("ItemGrandTotal");
        }

        // When the selected state on an item is changed, update the total and tax fields
        private void ItemChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            if (sender != null)
            {
                OrderFulfilmentItem item = sender as OrderFulfilmentItem;

                if (item != null)
                {
                    // Totals move by the item's Total and Tax according to its Selected state when
                    // the event arrives. For example, selecting items of 10.00 with 1.00 tax and
                    // 5.00 with 0.50 tax gives 15.00, 1.50 and 16.50; unselecting the first leaves
                    // 5.00, 0.50 and 5.50.
                    if (item.Selected)
                    {
                        _itemTotal += item.Total;
                        _itemTax += item.Tax;
                    }
                    else
                    {
                        _itemTotal -= item.Total;
                        _itemTax -= item.Tax;
                    }

                    _itemGrandTotal = _itemTotal + _itemTax;

                    OnChange("ItemTotal");
                    OnChange("ItemTax");
                    OnChange("ItemGrandTotal");

                    // The header check box state is rebuilt by scanning every item: all selected
                    // gives true, none gives false, and a mix gives null.
                    bool checkedFound = false;
                    bool uncheckedFound = false;
                    foreach (OrderFulfilmentItem it in _itemData)
                    {
                        if (it.Selected) checkedFound = true;
                        else uncheckedFound = true;
                    }

                    if (checkedFound && uncheckedFound) AllSelected = null;
                    else AllSelected = checkedFound;

                    OnChange("AllSelected");
                }
            }
        }

        /// <summary>
        /// Populate the account listbox with accounts from the selected dataset and retailer, or show an error if none exist. Automatically populate the form with the account data if there is only one account returned for the selected retailer and dataset.
        /// </summary>
        /// <param name="retailerName">The retailer name to retrieve accounts for</param>
        private void LoadAccountData(String retailerName)
        {
            _accountData.Clear();
            var accounts = false;

            // The first retailer with the given name and, within it, the first dataset whose ID
            // matches the estimate's are used; the breaks stop the search there.
            foreach (RetailerDoc retailer in _orderFulfilmentDoc.Retailers)
            {
                if (retailer.Name == retailerName)
                {
                    foreach (DataSetDoc dataSet in retailer.DataSets)
                    {
                        if (dataSet.DatasetID == _assignmentDataSetID)
                        {
                            foreach (AccountDoc account in dataSet.Accounts)
                            {
                                _accountData.Add(account);
                                accounts = true;
                            }

                            break;
                        }
                    }

                    break;
                }
            }

            // With exactly one account it is chosen automatically and its number, email and
            // catalogue code are copied here.
            if (_accountData.Count == 1)
            {
                Account = _accountData[0];
                AccountNumber = _accountData[0].AccountNumber;
                AccountEmail = _accountData[0].Email;
                AccountCatalogueCode = _accountData[0].CatalogueCode;
            }

            // With several accounts nothing is chosen here, and with none the event fires; in both
            // cases Account and its copied fields keep whatever an earlier selection left.
            if (!accounts)
            {
                var h = AccountsNotAvailable;
                if (h != null) h();
            }
        }

        #endregion // Implementation

        #region Callback
        public void _submitButton_Click(Object sender, System.Windows.RoutedEventArgs e)
        {
            // Validate shows every failing field's error at once; nothing is sent unless all
            // checks pass.
            if (Validate())
            {
                SendEmails();
            }
        }

        //When the selected Retailer changes, populate the item listbox with corresponding items.
        public void _retailer_SelectionChanged(object selected)
        {
            // A null selection, such as a cleared combo box, is ignored and leaves items and
            // accounts as they were.
            if (selected != null)
            {
                // Items are loaded before Retailer is set, and accounts after it, all from the
                // same selected name.
                LoadRetailerItems((String)selected);
                Retailer = (string) selected;
                RetailerErrorVisible = String.IsNullOrEmpty(Retailer);
                LoadAccountData(Retailer);
            }
        }

        //When the selected Account changes, populate the account fields.
        public void _account_SelectionChanged(object selected)
        {
            if (selected != null)
            {
                Account = (AccountDoc)selected;
                AccountNumber = Account.AccountNumber;
                AccountEmail = Account.Email;
                AccountCatalogueCode = Account.CatalogueCode;
                // Here the error depends on the account's Name, whereas Validate only checks that
                // Account is not null.
                AccountErrorVisible = String.IsNullOrEmpty(Account.Name);
            }
        }

        // Populate the county combobox when a country is selected
        public void _country_SelectionChanged(Object selected)
        {
            if (selected != null)
            {
                // County choices are rebuilt for the new country before the country property
                // changes.
                LoadCountyItems((String)selected);
                DeliveryContactAddressCountry = (String)selected;
            }
        }

        // Select or deselect all items when the global selected item check box is checked/unchecked
        public void _selectAll_Click(bool? isChecked)
        {
            // A null check box state counts as unchecked, so a mixed header click clears every
            // item.
            if(!isChecked.HasValue) isChecked = false;
            var selectAll = (bool)isChecked;

            foreach (OrderFulfilmentItem item in _itemData)
            {
                // Each change of Selected that raises the item's PropertyChanged goes through
                // ItemChangedHandler, which updates the totals and AllSelected.
                item.Selected = selectAll;
            }
            AllSelected = selectAll;
        }

        #endregion // Callback

        #region Send functions
        private bool Validate()
        {
            // Every flag is assigned before the result is computed, so one click shows all errors
            // rather than only the first.
            RetailerErrorVisible = String.IsNullOrEmpty(Retailer);
            AccountErrorVisible = Account == null;
            // Starts as an error and is cleared by the first selected item, so an empty item list
            // always fails.
            ItemSelectedErrorVisible = true;
            foreach (OrderFulfilmentItem item in ItemData)
            {
                if(item.Selected) 
                {
                    ItemSelectedErrorVisible = false;
                    break;
                }
            }
            PurchaseOrderNumberErrorVisible = String.IsNullOrEmpty(PurchaseOrderNumber);
            OrderContactNameErrorVisible = String.IsNullOrEmpty(OrderContactName);
            OrderContactPhoneErrorVisible = String.IsNullOrEmpty(OrderContactPhone);
            // Only the order contact email is format-checked; the delivery phone and email are not
            // checked here.
            OrderContactEmailErrorVisible = String.IsNullOrEmpty(OrderContactEmail) || !Core.Data.EmailFormatting.ValidateEmail(OrderContactEmail);
            DeliveryContactNameErrorVisible = String.IsNullOrEmpty(DeliveryContactName);
            DeliveryContactAddressStreetErrorVisible = String.IsNullOrEmpty(DeliveryContactAddressStreet);
            DeliveryContactAddressCityErrorVisible = String.IsNullOrEmpty(DeliveryContactAddressCity);
            DeliveryContactAddressCountyErrorVisible = String.IsNullOrEmpty(DeliveryContactAddressCounty);
            DeliveryContactAddressPostcodeErrorVisible = String.IsNullOrEmpty(DeliveryContactAddressPostalCode);
            DeliveryContactAddressCountryErrorVisible = String.IsNullOrEmpty(DeliveryContactAddressCountry);
            
            return !RetailerErrorVisible && !AccountErrorVisible && !ItemSelectedErrorVisible &&
                   !PurchaseOrderNumberErrorVisible && !OrderContactNameErrorVisible &&
                   !OrderContactPhoneErrorVisible && !OrderContactEmailErrorVisible &&
                   !DeliveryContactNameErrorVisible && !DeliveryContactAddressStreetErrorVisible &&
                   !DeliveryContactAddressCityErrorVisible && !DeliveryContactAddressCountyErrorVisible &&
                   !DeliveryContactAddressPostcodeErrorVisible && !DeliveryContactAddressCountryErrorVisible;
        }

        private void SendEmails()
        {
            // Offline, the connection check raises InternetNotConnected and no message is built.
            if (TestInternetConnection())
            {
                MailMessage accountMessage = new MailMessage();
                accountMessage.Priority = MailPriority.High;
                accountMessage.IsBodyHtml = true;
                // The MailAddress constructors run outside the try, so a null, empty or malformed
                // AccountEmail throws out of this method instead of raising an event.
                accountMessage.To.Add(new MailAddress(AccountEmail));
                accountMessage.From = new MailAddress("fulfilment@orders.example");
                accountMessage.Subject = String.Format("Purchase Order Number: {0}", PurchaseOrderNumber);

                MailMessage orderMessage = new MailMessage();
                orderMessage.Priority = MailPriority.High;
                orderMessage.IsBodyHtml = true;
                orderMessage.To.Add(new MailAddress(OrderContactEmail));
                orderMessage.From = new MailAddress("fulfilment@orders.example");
                orderMessage.Subject = String.Format("Purchase Order Number: {0}", PurchaseOrderNumber);

                // Every value is HTML-encoded through Html before going into the bodies; the
                // account line uses the AccountDoc's string form.
                var accountName = String.Format("Account Name: {0}<br>", Html(Account));
                var accountNumber = String.Format("Account Number: {0}<br>", Html(AccountNumber));
                var poNumber = String.Format("Purchase Order Number: {0}<br>",Html(PurchaseOrderNumber));
                var catalogueCode = String.Format("Catalogue Code: {0}<br>",Html(AccountCatalogueCode));
                // The Quantity line shows SysMath.Ceiling of the grand total in currency format.
                var quantity = String.Format("Quantity: {0:C2}<br>",SysMath.Ceiling(_itemGrandTotal));
                var orderContactName = String.Format("Order Contact Name: {0}<br>",Html(OrderContactName));
                var orderContactPhoneNumber = String.Format("Order Contact Telephone Number: {0}<br>", Html(OrderContactPhone));
                var orderContactEmail = String.Format("Order Contact Email: {0}<br>",Html(OrderContactEmail));
                var deliveryContactName = String.Format("Delivery Contact Name: {0}<br>", Html(DeliveryContactName));
                // Street lines are joined with spaces and TrimEnd drops the trailing spaces left
                // by empty extra lines; for example "1 Main St", "", "" gives "1 Main St".
                var street = (String.Format("{0} {1} {2}", DeliveryContactAddressStreet, DeliveryContactAddressStreet2,
                                            DeliveryContactAddressStreet3)).TrimEnd();
                var deliveryContactAddress = String.Format("Delivery Contact Address: {0}, {1}, {2}, {3}<br>", Html(street),
                    Html(DeliveryContactAddressCity), Html(DeliveryContactAddressCounty), Html(DeliveryContactAddressPostalCode));
                var deliveryContactPhone = String.Format("Delivery Contact Telephone Number: {0}<br>",Html(DeliveryContactPhone));
                var deliveryContactEmail = String.Format("Delivery Contact Email: {0}<br>",Html(DeliveryContactEmail));
                var orderNote = String.Format("Order Note: {0}<br>", Html(OrderNotes));

                // Each line ends in <br> because the body is HTML, where the newlines from
                // AppendLine do not break lines.
                StringBuilder body = new StringBuilder();

                body.AppendLine(accountName);
                body.AppendLine(accountNumber);
                body.AppendLine(poNumber);
                body.AppendLine(catalogueCode);
                body.AppendLine(quantity);
                body.AppendLine(orderContactName);
                body.AppendLine(orderContactPhoneNumber);
                body.AppendLine(orderContactEmail);
                body.AppendLine(deliveryContactName);
                body.AppendLine(deliveryContactAddress);
                body.AppendLine(deliveryContactPhone);
                body.AppendLine(deliveryContactEmail);
                body.AppendLine(orderNote);
                body.AppendLine();
                body.AppendLine("Items:");

                // Only selected items are listed, each with its encoded description and its Total
                // in currency format.
                foreach(OrderFulfilmentItem i in ItemData)
                {
                    if (i.Selected)
                        body.AppendLine(String.Format("{0} - {1:C2}<br>", Html(i.ItemDescription), i.Total));
                }
                
                accountMessage.Body = body.ToString();

                //Build the order contact's copy of the email without the account number, catalogue code and quantity
                body = new StringBuilder();
                
                body.AppendLine(accountName);
                body.AppendLine(poNumber);
                body.AppendLine(orderContactName);
                body.AppendLine(orderContactPhoneNumber);
                body.AppendLine(orderContactEmail);
                body.AppendLine(deliveryContactName);
                body.AppendLine(deliveryContactAddress);
                body.AppendLine(deliveryContactPhone);
                body.AppendLine(deliveryContactEmail);
                body.AppendLine(orderNote);
                body.AppendLine();
                body.AppendLine("Items:");

                //Item lines are written without the line break markup.
                foreach (OrderFulfilmentItem i in ItemData)
                {
                    if (i.Selected)
                        body.AppendLine(String.Format("{0} - {1:C2}", Html(i.ItemDescription), i.Total));
                }

                orderMessage.Body = body.ToString();

                // One client sends both messages in order to a fixed host.
                SmtpClient smtpClient = new SmtpClient("203.0.113.31");

                // SendComplete fires only if both sends succeed; if the second send throws, the
                // account message has already gone and InternetNotConnected is raised.
                try
                {
                    smtpClient.Send(accountMessage);
                    smtpClient.Send(orderMessage);
                    var h = SendComplete;
                    if (h != null) h();
                }
                catch
                {
                    InternetConnectionFailed();
                }
            }
        }

        private bool TestInternetConnection()
        {
            // Reports failure through InternetNotConnected itself, so callers only need to check
            // the returned bool.
            if (InternetConnection.Current.HasConnection)
            {
                return true;
            }

            InternetConnectionFailed();
            return false;
        }

        private void InternetConnectionFailed()
        {
            var h = InternetNotConnected;
            if (h != null) h();
        }

        private static String Html(object value)
        {
            // Convert.ToString turns null into an empty string before encoding, so missing values
            // print as blanks.
            return WebUtility.HtmlEncode(Convert.ToString(value));
        }
        #endregion // Send functions
    }
}
