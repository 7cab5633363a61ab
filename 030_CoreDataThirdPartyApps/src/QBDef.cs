/*
 * Holds the numeric codes and element names that QBCom and its callers use with the qbXML request
 * processor: negative COM error codes raised by the SDK, positive status codes read from replies,
 * tag names for request and reply elements, item-type labels and name-length limits. Two static
 * helpers map an item Ret tag to its display label and an address line number to its tag.
 */
using System;

namespace Core.Data.ThirdPartyApps {
  /// <summary>
  /// Only constants and static lookups; nothing here keeps state.
  /// </summary>
  public class QBDef {
    //general error 
    public const int GENERAL_ERROR = -1;

    //////////////////////////////////////////////////////////////////////////////
    //                              CONSTANTS
    //////////////////////////////////////////////////////////////////////////////
    public const int QB_NO_ERROR = 0;
    //QB Errors
    public const int SDKERROR_PARSE_ERROR = unchecked((int)0x80040400);
    /// <summary>
    /// Each 0x8004xxxx value is cast unchecked, so its high bit makes it a negative int;
    /// 0x80040400, for example, becomes -2147220480. QBCom's COM error handler treats any
    /// non-negative code as success. No constant is defined for 0x80040405.
    /// </summary>
    public const int SDKERROR_CONNECTION_FAILURE = unchecked((int)0x80040401);
    public const int SDKERROR_UNEXPECTED_ERROR = unchecked((int)0x80040402);
    public const int SDKERROR_COULD_NOT_OPEN_QB_DATA_FILE = unchecked((int)0x80040403);
    public const int SDKERROR_QB_DOES_NOT_SUPPORT_SDK = unchecked((int)0x80040404);
    public const int SDKERROR_UNKNOWN_DATA_FILE_VERSION = unchecked((int)0x80040406);
    public const int SDKERROR_MISSING_CLSID = unchecked((int)0x80040407);
    public const int SDKERROR_CREATE_INSTANCE_FAILED = unchecked((int)0x80040408);
    public const int SDKERROR_QB_AND_DATAFILE_VERSION_DONT_MATCH = unchecked((int)0x80040409);
    public const int SDKERROR_WRONG_DATA_FILE_CURRENTLY_OPEN = unchecked((int)0x8004040A);
    public const int SDKERROR_ERROR_GETTING_COMPANY_FILE_NAME = unchecked((int)0x8004040B);
    public const int SDKERROR_BEGIN_SESSION_FAILURE = unchecked((int)0x8004040C);
    public const int SDKERROR_INVALID_TICKET = unchecked((int)0x8004040D);
    public const int SDKERROR_NO_MEMORY = unchecked((int)0x8004040E);
    public const int SDKERROR_OPEN_CONNECTION_MISSING = unchecked((int)0x8004040F);
    public const int SDKERROR_OPEN_MODE_MISMATCH = unchecked((int)0x80040410);
    public const int SDKERROR_MISSING_END_SESSION = unchecked((int)0x80040411);
    public const int SDKERROR_MULTIPLE_OPEN_CONNECTION = unchecked((int)0x80040412);
    public const int SDKERROR_ROLLBACK_NOT_SUPPORTED = unchecked((int)0x80040413);
    public const int SDKERROR_MODAL_WINDOW_OPENED = unchecked((int)0x80040414);
    /// <summary>
    /// Shares 0x80040414 with the line above, so a switch can carry a case for only one of them;
    /// QBCom lists MODAL_WINDOW_OPENED, and either name compares equal.
    /// </summary>
    public const int SDKERROR_MODAL_STATE = unchecked((int)0x80040414);
    /// <summary>
    /// This code and SDKERROR_DATA_FILE_NOT_OPEN have no case in QBCom's switch, so they fall to
    /// the generic unknown-error message.
    /// </summary>
    public const int SDKERROR_APPLICATION_NAME_TO_OPENCONNNECTION = unchecked((int)0x80040415);
    public const int SDKERROR_COMPANY_DATA_FILE_MISSING = unchecked((int)0x80040416);
    public const int SDKERROR_DATA_FILE_NOT_OPEN = unchecked((int)0x80040417);
    public const int SDKERROR_FIRST_TIME_ACCESS = unchecked((int)0x80040418);
    public const int SDKERROR_CERTIFICATE_INVALID = unchecked((int)0x80040419);
    public const int SDKERROR_ACCESS_DENIED = unchecked((int)0x8004041A);
    public const int SDKERROR_NO_LOCK_GRANTED = unchecked((int)0x8004041B);
    public const int SDKERROR_INTERNAL_QUICKBOOKS_ERROR = unchecked((int)0x8004041C);
    public const int SDKERROR_NO_AUTOMATIC_LOGIN = unchecked((int)0x8004041D);
    public const int SDKERROR_CERTIFICATE_EXPIRED = unchecked((int)0x8004041E);
    public const int SDKERROR_QUICKBOOKS_BASIC = unchecked((int)0x8004041F);
    public const int SDKERROR_ACCESS_DENIED_BY_USER = unchecked((int)0x80040420);
    public const int SDKERROR_DIRECT_MESSAGE = unchecked((int)0x80040421);

    //SDK Status Error 
    public const int SDKSTATUS_NO_MATCH = 1;
    /// <summary>
    /// Reply statusCode values. ErrorCheck counts anything below SDKSTATUS_INTERNAL_ERROR (1000) as
    /// success, so NO_MATCH (1), CANNOT_FIND_OBJECT (500) and UNABLE_TO_RETURN_OBJECT (510) do not
    /// fail a request; QBModify also compares against 500.
    /// </summary>
    public const int SDKSTATUS_CANNOT_FIND_OBJECT = 500;
    public const int SDKSTATUS_UNABLE_TO_RETURN_OBJECT = 510;//(performance too many records)
    public const int SDKSTATUS_INTERNAL_ERROR = 1000;
    public const int SDKSTATUS_SYSTEM_NOT_AVAILABLE = 1010;
    public const int SDKSTATUS_UNSUPPORTED_MESSAGE = 1030;
    public const int SDKSTATUS_AUTHENTICATION_FAILED = 2000;
    public const int SDKSTATUS_NOT_AUTHORIZED = 2010;
    public const int SDKSTATUS_INVALID_OBJECT_ID = 3000;
    public const int SDKSTATUS_INVALID_BOOLEAN = 3010;
    public const int SDKSTATUS_INVALID_DATE = 3020;
    public const int SDKSTATUS_INVALID_DATE_RANGE = 3030;
    public const int SDKSTATUS_INVALID_TIME_INTERVAL = 3035;
    public const int SDKSTATUS_INVALID_AMOUNT = 3040;
    public const int SDKSTATUS_INVALID_PRICE = 3045;
    public const int SDKSTATUS_INVALID_PERCENTAGE = 3050;
    public const int SDKSTATUS_INVALID_QUANTITY = 3060;
    public const int SDKSTATUS_string_TOO_LONG = 3070;
    public const int SDKSTATUS_INVALID_string = 3080;
    public const int SDKSTATUS_INVALID_NUMBER = 3085;
    public const int SDKSTATUS_INVALID_OBJECT_NAME = 3090;
    /// <summary>
    /// The only failing status whose reply message ErrorCheck does not copy into the display text.
    /// </summary>
    public const int SDKSTATUS_NAME_NOT_UNIQUE = 3100;
    public const int SDKSTATUS_INVALID_ENUMERATED_VALUE = 3110;
    public const int SDKSTATUS_OBJECT_NOT_FOUND = 3120;
    public const int SDKSTATUS_PARENT_REFERENCE_NOT_FOUND = 3130;
    public const int SDKSTATUS_REFERENCE_NOT_FOUND = 3140;
    public const int SDKSTATUS_REQUIRED_ELEMENT_IS_MISSING = 3150;
    public const int SDKSTATUS_OBJECT_CANNOT_BE_DELETED = 3160;
    public const int SDKSTATUS_OBJECT_CANNOT_BE_MODIFIED = 3170;
    public const int SDKSTATUS_OBJECT_IS_IN_USE = 3175;
    public const int SDKSTATUS_OBJECT_CANNOT_BE_ADDED = 3180;
    public const int SDKSTATUS_CANNOT_CLEAR_REQUIRED_ELEMENT = 3190;
    public const int SDKSTATUS_OUTDATED_EDIT_SEQUENCE = 3200;
    public const int SDKSTATUS_INVALID_ADDRESS = 3205;
    public const int SDKSTATUS_OTHER_VALIDATION_ERROR = 3210;
    public const int SDKSTATUS_NOT_AUTHORISED_TO_PERFORM_OPPERATION = 3220;
    public const int SDKSTATUS_STATUS_ROLLBACK = 3230;   // The request has been rolled back
    public const int SDKSTATUS_STATUS_UNPROCESSED = 3231;   // The request has not been processed


    /// <summary>
    /// QBCom appends "Rq" or "Rs" to the name it is given, so "CustomerAdd" is sent as
    /// CustomerAddRq and its result is read from CustomerAddRs.
    /// </summary>
    public const string DOC_TAG_QB_CUST_QUERY = "CustomerQuery";
    public const string DOC_TAG_QB_CUST_ADD = "CustomerAdd";
    public const string DOC_TAG_QB_CUST_RET = "CustomerRet";
    public const string DOC_TAG_QB_CUST_REF = "CustomerRef";

    public const string DOC_TAG_QB_FULL_NAME = "FullName";
    public const string DOC_TAG_QB_LIST_ID = "ListID";
    public const string DOC_TAG_QB_NAME = "Name";
    public const string DOC_TAG_QB_SUBLEVEL = "Sublevel";
    public const string DOC_TAG_QB_FIRST_NAME = "FirstName";
    public const string DOC_TAG_QB_COMPANY_NAME = "CompanyName";
    public const string DOC_TAG_QB_BILL_ADDRESS = "BillAddress";
    public const string DOC_TAG_QB_SHIP_ADDRESS = "ShipAddress";

    /// <summary>
    /// Produced by line number through GetAddressTagByNum below.
    /// </summary>
    public const string DOC_TAG_QB_ADDRESS_1 = "Addr1";
    public const string DOC_TAG_QB_ADDRESS_2 = "Addr2";
    public const string DOC_TAG_QB_ADDRESS_3 = "Addr3";

    public const string DOC_TAG_QB_CITY = "City";
    public const string DOC_TAG_QB_STATE = "State";
    public const string DOC_TAG_QB_PROVINCE = "Province";
    public const string DOC_TAG_QB_POSTAL_CODE = "PostalCode";
    public const string DOC_TAG_QB_PHONE = "Phone";
    public const string DOC_TAG_QB_EMAIL = "Email";
    public const string DOC_TAG_QB_IS_ACTIVE = "IsActive";
    public const string DOC_TAG_QB_IS_TAXABLE = "IsTaxable";
    public const string DOC_TAG_QB_PARENT_REF = "ParentRef";
    public const string DOC_TAG_QB_JOB_STATUS = "JobStatus";

    public const string DOC_TAG_QB_ACCT_QUERY = "AccountQuery";
    public const string DOC_TAG_QB_ACCT_RET = "AccountRet";
    public const string DOC_TAG_QB_ACCT_REF = "AccountRef";
    public const string DOC_TAG_QB_DESC = "Desc";
    public const string DOC_TAG_QB_ACCT_NUMBER = "AccountNumber";
    public const string DOC_TAG_QB_ACCT_TYPE = "AccountType";
    public const string DOC_TAG_QB_JOB_COMP_DATE = "JobEndDate";
    public const string DOC_TAG_QB_JOB_START_DATE = "JobStartDate";

    public const string DOC_TAG_QB_ITEM_QUERY = "ItemQuery";
    public const string DOC_TAG_QB_ITEM_RET = "ItemRet";

    public const string DOC_TAG_QB_ITEM_INVENTORY_QUERY = "ItemInventoryQuery";
    public const string DOC_TAG_QB_ITEM_INVENTORY_ADD = "ItemInventoryAdd";
    public const string DOC_TAG_QB_ITEM_INVENTORY_RET = "ItemInventoryRet";

    public const string DOC_TAG_QB_ITEM_NON_INVENTORY_QUERY = "ItemNonInventoryQuery";
    public const string DOC_TAG_QB_ITEM_NON_INVENTORY_ADD = "ItemNonInventoryAdd";
    public const string DOC_TAG_QB_ITEM_NON_INVENTORY_RET = "ItemNonInventoryRet";

    public const string DOC_TAG_QB_ITEM_OTHER_CHARGE_QUERY = "ItemOtherChargeQuery";
    public const string DOC_TAG_QB_ITEM_OTHER_CHARGE_ADD = "ItemOtherChargeAdd";
    public const string DOC_TAG_QB_ITEM_OTHER_CHARGE_RET = "ItemOtherChargeRet";

    public const string DOC_TAG_QB_ITEM_SERVICE_QUERY = "ItemServiceQuery";
    public const string DOC_TAG_QB_ITEM_SERVICE_ADD = "ItemServiceAdd";
    public const string DOC_TAG_QB_ITEM_SERVICE_RET = "ItemServiceRet";

    public const string DOC_TAG_QB_SALES_OR_PURCHASE = "SalesOrPurchase";
    public const string DOC_TAG_QB_PRICE = "Price";

    public const string DOC_TAG_QB_ESTIMATE_ADD = "EstimateAdd";
    public const string DOC_TAG_QB_ESTIMATE_RET = "EstimateRet";
    public const string DOC_TAG_QB_ESTIMATE_LINE_ADD = "EstimateLineAdd";
    public const string DOC_TAG_QB_ITEM_REF = "ItemRef";
    public const string DOC_TAG_QB_QUANTITY = "Quantity";
    public const string DOC_TAG_QB_RATE = "Rate";
    public const string DOC_TAG_QB_MARKUP_RATE = "MarkupRate";
    public const string DOC_TAG_QB_ESTIMATE_NUMBER = "EstimateNumber";

    public const string DOC_TAG_QB_SALESTAXCODE_QUERY = "SalesTaxCodeQuery";
    public const string DOC_TAG_QB_SALESTAXCODE_RET = "SalesTaxCodeRet";
    public const string DOC_TAG_QB_SALESTAXCODE_REF = "SalesTaxCodeRef";
    public const string DOC_TAG_QB_TAXCODE_QUERY = "TaxCodeQuery";
    public const string DOC_TAG_QB_TAXCODE_RET = "TaxCodeRet";
    public const string DOC_TAG_QB_TAXCODE_REF = "TaxCodeRef";

    /// <summary>
    /// Labels returned by GetItemTypeDesc, one for each of the four specific item Ret tags.
    /// </summary>
    public const string ITEM_TYPE_DESC_SERVICE = "Service";
    public const string ITEM_TYPE_DESC_INVENTORY = "Inventory Part";
    public const string ITEM_TYPE_DESC_NON_INVENTORY = "Non-inventory Part";
    public const string ITEM_TYPE_DESC_OTHER_CHARGE = "Other Charge";

    public const int MAX_LEN_CUSTOMER_NAME = 41;
    public const int MAX_LEN_COMPANY_NAME = 41;
    public const int MAX_LEN_ITEM_NAME = 30;

    /// <summary>
    /// Maps the four specific item Ret tags to labels; "ItemServiceRet", for example, gives
    /// "Service". Any other input, including the generic "ItemRet", an Add or Query tag, or null,
    /// returns null, so callers must check for it.
    /// </summary>
    static public string GetItemTypeDesc(string xmlItemTag) {
      switch (xmlItemTag) {
        case DOC_TAG_QB_ITEM_SERVICE_RET:
          return ITEM_TYPE_DESC_SERVICE;
        case DOC_TAG_QB_ITEM_INVENTORY_RET:
          return ITEM_TYPE_DESC_INVENTORY;
        case DOC_TAG_QB_ITEM_NON_INVENTORY_RET:
          return ITEM_TYPE_DESC_NON_INVENTORY;
        case DOC_TAG_QB_ITEM_OTHER_CHARGE_RET:
          return ITEM_TYPE_DESC_OTHER_CHARGE;
      }
      return null;
    }


    static public String GetAddressTagByNum(int addrNum) {
      switch (addrNum) {
        case 1:
          return DOC_TAG_QB_ADDRESS_1;
        case 2:
          return DOC_TAG_QB_ADDRESS_2;
        case 3:
          return DOC_TAG_QB_ADDRESS_3;
      }
      return "";
    }

  }

}
