/*
 * Defines the XML element and attribute names shared by the Xid data objects, plus an address and
 * an application object that each convert to and from one XML element. ToXmlFragment writes
 * attributes through the base-class helpers, which omit empty strings, zero numbers and unset
 * dates, and LoadFromXmlFragment reads them back, turning absent attributes into null, 0 or null
 * dates. Booleans are written as "Y" or "N" and read back as true only for "Y". The same
 * properties also carry DataMember attributes, so they can move by data contract as well as
 * through this hand-built XML.
 */
using System;
using System.Xml.Linq;
using System.Runtime.Serialization;

namespace Core.Sys
{
    [DataContract]
    public abstract class XidDataTransferObject : XmlDataTransferObject
    {
        #region XML nomenclature
        /// <summary>
        /// Loading compares element names against these, so changing one stops XML written with the
        /// old name from being read.
        /// </summary>
        protected internal const string ELE_APPLICATION = "Application";
        protected internal const string ELE_USER = "User";
        protected internal const string ELE_USER_APP = "UserApp";
        protected internal const string ELE_USER_APPS = "UserApps";
        protected internal const string ELE_TICKET = "Ticket";
        protected internal const string ELE_ADDRESS = "Address";
        protected internal const string ELE_ADDRESSES = "Addresses";
        // XML Attribute constants
        protected internal const string ATTR_ADDRESS1 = "address1";
        protected internal const string ATTR_ADDRESS2 = "address2";
        protected internal const string ATTR_CITY = "city";
        protected internal const string ATTR_STATE_PROVINCE = "state_province";
        protected internal const string ATTR_POSTAL = "zip_postal";
        protected internal const string ATTR_COUNTY = "county";
        protected internal const string ATTR_COUNTRY = "country";
        protected internal const string ATTR_PRIMARY = "is_primary";
        protected internal const string ATTR_ADDR_TYPE = "address_type";
        protected internal const string ATTR_CREATED_BY_USER = "createdby_user";
        protected internal const string ATTR_CREATED_BY_APP = "createdby_app";
        protected internal const string ATTR_UPDATED_BY_USER = "updatedby_user";
        protected internal const string ATTR_UPDATED_BY_APP = "updatedby_app";
        protected internal const string ATTR_CREATE_DATE = "create_date";
        protected internal const string ATTR_UPDATE_DATE = "update_date";
        protected internal const string ATTR_LOGIN = "login";
        protected internal const string ATTR_LOGIN_URL = "loginurl";
        protected internal const string ATTR_PASSWORD = "password";
        protected internal const string ATTR_EMAIL = "email";
        protected internal const string ATTR_FIRST_NAME = "first_name";
        protected internal const string ATTR_LAST_NAME = "last_name";
        protected internal const string ATTR_PHONE = "phone";
        protected internal const string ATTR_USERID = "userid";
        protected internal const string ATTR_APPID = "appid";
        protected internal const string ATTR_STATUS = "status";
        protected internal const string ATTR_APPUSERKEY = "appuserkey";
        protected internal const string ATTR_TICKET = "ticket";
        protected internal const string ATTR_EMAIL_AUTHENTICATED = "email_authenticated";
        protected internal const string ATTR_ACCOUNT_LOCK = "account_lock";
        /// <summary>
        /// Here and for ATTR_CURRENT_SECURITY_LEVEL the attribute text differs from the constant's
        /// name; the string value is what appears in the XML.
        /// </summary>
        protected internal const string ATTR_SECURITY_TIER = "pwd_level";
        protected internal const string ATTR_USER_APP_ID = "userappid";
        protected internal const string ATTR_COMPANY_NAME = "company_name";
        protected internal const string ATTR_COMPANY_TYPE = "company_type";
        protected internal const string ATTR_ACCOUNT_CODE = "account_code";
        protected internal const string ATTR_SECONDARY_EMAIL = "email_address2";
        protected internal const string ATTR_PWD_LAST_CHANGE_DATE = "pwd_last_change_date";
        protected internal const string ATTR_LAST_LOGIN = "last_login";
        protected internal const string ATTR_SECURITY_QUESTION = "security_question";
        protected internal const string ATTR_SECURITY_ANSWER = "security_answer";
        protected internal const string ATTR_CURRENT_SECURITY_LEVEL = "pwd_level_used";
        protected internal const string ATTR_REQUIRES_APP_USER = "requires_app_user";
        protected internal const string ATTR_APP_NAME = "appname";
        #endregion
    }

    /// <summary>
    /// Address record whose XML form is an Address element with one attribute per mapped field.
    /// </summary>
    [DataContract]
    public class XidAddress : XidDataTransferObject
    {

        #region Properties

        /// <summary>
        /// AddressID and UserID are neither written to nor read from XML, so LoadFromXmlFragment
        /// leaves them at the values the object already had.
        /// </summary>
        [DataMember]
        public long AddressID { get; set; }

        [DataMember]
        public string Address1 { get; set; }

        [DataMember]
        public string Address2 { get; set; }

        [DataMember]
        public string City { get; set; }

        [DataMember]
        public string StateProvince { get; set; }

        [DataMember]
        public string PostalCode { get; set; }

        [DataMember]
        public string County { get; set; }

        [DataMember]
        public string Country { get; set; }

        [DataMember]
        public string AddressType { get; set; }

        [DataMember]
        public long UserID { get; set; }

        [DataMember]
        public bool IsPrimary { get; set; }

        [DataMember]
        public DateTime? CreateDate { get; set; }

        [DataMember]
        public DateTime? UpdateDate { get; set; }

        [DataMember]
        public long CreatedByApp { get; set; }

        [DataMember]
        public long UpdatedByApp { get; set; }

        [DataMember]
        public long CreatedByUser { get; set; }

        [DataMember]
        public long UpdatedByUser { get; set; }

        #endregion

        /// <summary>
        /// Attributes appear in the order of these calls; optional fields are dropped when empty,
        /// zero or unset, while is_primary is always written.
        /// </summary>
        public override XElement ToXmlFragment()
        {
            XElement ele = new XElement(ELE_ADDRESS);

            AddAttributeToElementIfNotEmpty(ATTR_ADDRESS1, Address1, ele);
            AddAttributeToElementIfNotEmpty(ATTR_ADDRESS2, Address2, ele);
            AddAttributeToElementIfNotEmpty(ATTR_ADDR_TYPE, AddressType, ele);
            AddAttributeToElementIfNotEmpty(ATTR_CITY, City, ele);
            AddAttributeToElementIfNotEmpty(ATTR_COUNTRY, Country, ele);
            AddAttributeToElementIfNotEmpty(ATTR_COUNTY, County, ele);

            AddAttributeToElementIfNotZero(ATTR_CREATED_BY_APP, CreatedByApp, ele);
            AddAttributeToElementIfNotZero(ATTR_CREATED_BY_USER, CreatedByUser, ele);
            AddAttributeToElementIfNotEmptyDate(ATTR_CREATE_DATE, CreateDate, ele);

            AddAttributeToElementIfNotEmpty(ATTR_POSTAL, PostalCode, ele);

            // Added directly rather than through a helper so that false still produces
            // is_primary="N".
            ele.Add(new XAttribute(ATTR_PRIMARY, IsPrimary ? "Y" : "N"));
            AddAttributeToElementIfNotEmpty(ATTR_STATE_PROVINCE, StateProvince, ele);

            AddAttributeToElementIfNotZero(ATTR_UPDATED_BY_APP, UpdatedByApp, ele);
            AddAttributeToElementIfNotZero(ATTR_UPDATED_BY_USER, UpdatedByUser, ele);
            AddAttributeToElementIfNotEmptyDate(ATTR_UPDATE_DATE, UpdateDate, ele);

            return ele;

        }

        /// <summary>
        /// Returns false without changing anything when the element is not named Address; otherwise
        /// every mapped property is overwritten, so a missing attribute clears a value set earlier.
        /// </summary>
        public override bool LoadFromXmlFragment(XElement element)
        {

            if (element.Name != ELE_ADDRESS)
                return false;

            Address1 = GetStringAttributeValue(element, ATTR_ADDRESS1);
            Address2 = GetStringAttributeValue(element, ATTR_ADDRESS2);
            AddressType = GetStringAttributeValue(element, ATTR_ADDR_TYPE);
            City = GetStringAttributeValue(element, ATTR_CITY);
            Country = GetStringAttributeValue(element, ATTR_COUNTRY);
            County = GetStringAttributeValue(element, ATTR_COUNTY);

            CreatedByApp = GetLongAttributeValue(element, ATTR_CREATED_BY_APP);
            CreatedByUser = GetLongAttributeValue(element, ATTR_CREATED_BY_USER);
            CreateDate = GetDateAttributeValue(element, ATTR_CREATE_DATE);

            PostalCode = GetStringAttributeValue(element, ATTR_POSTAL);

            string isPrimary = GetStringAttributeValue(element, ATTR_PRIMARY);
            // Any value other than exactly "Y", including a missing attribute or lowercase "y",
            // reads as false.
            IsPrimary = (isPrimary == "Y") ? true : false;
            StateProvince = GetStringAttributeValue(element, ATTR_STATE_PROVINCE);

            UpdatedByApp = GetLongAttributeValue(element, ATTR_UPDATED_BY_APP);
            UpdatedByUser = GetLongAttributeValue(element, ATTR_UPDATED_BY_USER);
            UpdateDate = GetDateAttributeValue(element, ATTR_UPDATE_DATE);

            return true;
        }
    }

    /// <summary>
    /// Application record written as an Application element carrying its ID, name, login URL and
    /// Y/N flag.
    /// </summary>
    [DataContract]
    public class XidApplication : XidDataTransferObject
    {
        /// <summary>
        /// Holds the same text as ELE_APPLICATION, so the name checked on load matches the name
        /// written.
        /// </summary>
        private const string ELE_XID_APPLICATION = "Application";
        #region Properties

        [DataMember]
        public string AppName { get; set; }

        [DataMember]
        public string LoginUrl { get; set; }

        [DataMember]
        public bool RequiresAppUser { get; set; }

        [DataMember]
        public long AppID { get; set; }

        #endregion

        public override XElement ToXmlFragment()
        {

            XElement dataELe = new XElement(ELE_APPLICATION);

            // An AppID of 0 is omitted on write and reads back as 0, so zero and missing cannot be
            // told apart.
            AddAttributeToElementIfNotZero(ATTR_APPID, AppID, dataELe);
            AddAttributeToElementIfNotEmpty(ATTR_APP_NAME, AppName, dataELe);
            // The Y/N string is never empty, so this attribute is always written despite the
            // IfNotEmpty helper.
            AddAttributeToElementIfNotEmpty(ATTR_REQUIRES_APP_USER, RequiresAppUser ? "Y" : "N", dataELe);
            AddAttributeToElementIfNotEmpty(ATTR_LOGIN_URL, LoginUrl, dataELe);

            return dataELe;
        }

        public override bool LoadFromXmlFragment(XElement element)
        {

            // check the element type to verify sanity	
            if (element == null || element.Name != ELE_XID_APPLICATION)
            {
                return false;
            }

            AppName = GetStringAttributeValue(element, ATTR_APP_NAME);
            LoginUrl = GetStringAttributeValue(element, ATTR_LOGIN_URL);

            String reqAppUser = GetStringAttributeValue(element, ATTR_REQUIRES_APP_USER);
            // A missing attribute yields null and so false; otherwise only "Y" gives true.
            this.RequiresAppUser = reqAppUser == null ? false : reqAppUser == "Y";

            AppID = GetLongAttributeValue(element, ATTR_APPID);

            return true;
        }

    }
}
