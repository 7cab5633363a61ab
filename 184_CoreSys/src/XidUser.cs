/*
 * Holds the basic profile of a user, with an optional address list, and converts it to and from a
 * user XML element. AddBaseAttributes writes the shared attributes and the nested addresses
 * element. Both this class's ToXmlFragment and the derived full user call it, so it is the one
 * place that fixes the base attribute order. LoadFromXmlFragment mirrors it attribute by attribute
 * and hands the nested addresses to LoadAddresses. KnownType lets the data-contract serializer
 * accept the derived full user wherever an XidUser is declared.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Linq;

namespace Core.Sys
{
    [DataContract]
    [KnownType(typeof (XidFullUser))]
    public class XidUser : XidDataTransferObject
    {
        [DataMember]
        public long Xid { get; set; }

        [DataMember]
        public string Login { get; set; }

        [DataMember]
        public int LoginTries { get; set; }
		
        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string Phone { get; set; }

        [DataMember]
        public string CompanyName { get; set; }

        [DataMember]
        public string AccountCode { get; set; }

        [DataMember]
        public string CompanyType { get; set; }

        [DataMember]
        public string SecondaryEmail { get; set; }

        [DataMember]
        public bool IsEmailAuthenticated { get; set; }

        /// <summary>
        /// Null means no addresses element is written. LoadAddresses replaces this list whenever an
        /// addresses element is present.
        /// </summary>
        [CanBeNull]
        [DataMember]
        public List<XidAddress> Addresses { get; set; }

        #region Constructors

        public XidUser()
        {
        }

        /// <summary>
        /// Copies the profile fields listed below. LoginTries and Addresses keep their defaults, so
        /// the copy has zero tries and a null address list. A null source yields an empty user.
        /// </summary>
        public XidUser(XidUser toCopy)
        {
            if (toCopy == null) return;

            Xid = toCopy.Xid;
            Login = toCopy.Login;
            Email = toCopy.Email;
            FirstName = toCopy.FirstName;
            LastName = toCopy.LastName;
            Phone = toCopy.Phone;
            CompanyName = toCopy.CompanyName;
            AccountCode = toCopy.AccountCode;
            CompanyType = toCopy.CompanyType;
            SecondaryEmail = toCopy.SecondaryEmail;
            IsEmailAuthenticated = toCopy.IsEmailAuthenticated;
        }

        #endregion


        /// <summary>
        /// Follows the same pattern as the full user's application loader. An absent element
        /// returns true and changes nothing, and a wrongly named one returns false. Otherwise a new
        /// list is built from the child address elements that load successfully.
        /// </summary>
        protected bool LoadAddresses(XElement addressesElement)
        {
            if (addressesElement != null)
            {
                if (addressesElement.Name != ELE_ADDRESSES) return false;

                IEnumerable<XElement> addresses = addressesElement.Elements(ELE_ADDRESS);
                if ((addresses != null))
                {
                    Addresses = new List<XidAddress>();
                    addresses.ForEach(xmlAddress =>
                        {
                            XidAddress address = new XidAddress();
                            if (address.LoadFromXmlFragment(xmlAddress))
                            {
                                Addresses.Add(address);
                            }
                        });
                }
            }

            return true;
        }

        public override XElement ToXmlFragment()
        {
            XElement element = new XElement(ELE_USER);
            AddBaseAttributes(element);

            return element;
        }

        /// <summary>
        /// Writes into an element the caller has already created, so the caller chooses the element
        /// name and can append its own attributes afterward.
        /// </summary>
        protected void AddBaseAttributes(XElement userElement)
        {
            AddAttributeToElementIfNotZero(ATTR_USERID, Xid, userElement);
            AddAttributeToElementIfNotEmpty(ATTR_LOGIN, Login, userElement);
            AddAttributeToElementIfNotEmpty(ATTR_EMAIL, Email, userElement);
            AddAttributeToElementIfNotEmpty(ATTR_FIRST_NAME, FirstName, userElement);
            AddAttributeToElementIfNotEmpty(ATTR_LAST_NAME, LastName, userElement);
            AddAttributeToElementIfNotEmpty(ATTR_PHONE, Phone, userElement);
            AddAttributeToElementIfNotEmpty(ATTR_COMPANY_NAME, CompanyName, userElement);
            AddAttributeToElementIfNotEmpty(ATTR_ACCOUNT_CODE, AccountCode, userElement);
            AddAttributeToElementIfNotEmpty(ATTR_COMPANY_TYPE, CompanyType, userElement);
            AddAttributeToElementIfNotEmpty(ATTR_SECONDARY_EMAIL, SecondaryEmail, userElement);
            // Written as Y or N. The loader below reads a missing attribute as authenticated,
            // which is the opposite default from the full user's lock flag.
            AddAttributeToElementIfNotEmpty(ATTR_EMAIL_AUTHENTICATED, IsEmailAuthenticated ? "Y" : "N", userElement);

            if ((Addresses != null))
            {
                XElement xAddresses = new XElement(ELE_ADDRESSES);
                // Each address serializes itself, and the child elements keep the list order.
                Addresses.ForEach(delegate(XidAddress xAddress) { xAddresses.Add(xAddress.ToXmlFragment()); });
                userElement.Add(xAddresses);
            }
        }

        public override bool LoadFromXmlFragment(XElement element)
        {
            // Null or a differently named element returns false with no property changed.
            if ((element == null) || (element.Name != ELE_USER)) return false;

            Xid = GetLongAttributeValue(element, ATTR_USERID);
            Login = GetStringAttributeValue(element, ATTR_LOGIN);
            Email = GetStringAttributeValue(element, ATTR_EMAIL);
            FirstName = GetStringAttributeValue(element, ATTR_FIRST_NAME);
            LastName = GetStringAttributeValue(element, ATTR_LAST_NAME);
            Phone = GetStringAttributeValue(element, ATTR_PHONE);
            CompanyName = GetStringAttributeValue(element, ATTR_COMPANY_NAME);
			AccountCode = GetStringAttributeValue(element, ATTR_ACCOUNT_CODE);
            CompanyType = GetStringAttributeValue(element, ATTR_COMPANY_TYPE);
            SecondaryEmail = GetStringAttributeValue(element, ATTR_SECONDARY_EMAIL);
            string email_authenticated = GetStringAttributeValue(element, ATTR_EMAIL_AUTHENTICATED);
            // An absent attribute or exactly Y gives true; any other value, such as N, gives
            // false.
            IsEmailAuthenticated = email_authenticated == null || email_authenticated == "Y";

            // When there is no addresses child, LoadAddresses receives null and leaves the current
            // list as it is.
            LoadAddresses(element.Element(ELE_ADDRESSES));

            return true;
        }

    }
}
