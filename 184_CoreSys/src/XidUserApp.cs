/*
 * Represents one user's membership in one application and maps it to and from a single user-app
 * XML element. ToXmlFragment writes the ids, user key, status, security tier, audit dates, audit
 * ids and login URL as attributes. LoadFromXmlFragment reads the same attributes back. The full
 * user class builds and reads lists of these inside its nested applications element.
 */
using System;
using System.Xml.Linq;

namespace Core.Sys
{
    [System.Runtime.Serialization.DataContract]
    public class XidUserApp : XidDataTransferObject
    {
        #region Properties

        [System.Runtime.Serialization.DataMember] 
        public long UserAppID { get; set; }

        [System.Runtime.Serialization.DataMember]
        public long UserID { get; set; }

        [System.Runtime.Serialization.DataMember]
        public long AppID { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string UserKey { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string AppName { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string AppDescription { get; set; }

        [System.Runtime.Serialization.DataMember]
        public long SecurityLevel { get; set; }

        [System.Runtime.Serialization.DataMember]
        public bool IsActive { get; set; }

        [System.Runtime.Serialization.DataMember]
        public Nullable<DateTime> CreateDate { get; set; }

        [System.Runtime.Serialization.DataMember]
        public Nullable<DateTime> UpdateDate { get; set; }

        [System.Runtime.Serialization.DataMember]
        public long CreatedByApp { get; set; }

        [System.Runtime.Serialization.DataMember]
        public long UpdatedByApp { get; set; }

        [System.Runtime.Serialization.DataMember]
        public long CreatedByUser { get; set; }

        [System.Runtime.Serialization.DataMember]
        public long UpdatedByUser { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string LoginURL { get; set; }
        #endregion

        /// <summary>
        /// New instances start active, so an object that is never loaded still serializes with the
        /// active status code.
        /// </summary>
        public XidUserApp()
        {
            IsActive = true;
        }

        public override XElement ToXmlFragment()
        {
            XElement element = new XElement(ELE_USER_APP);

            AddAttributeToElementIfNotZero(ATTR_USER_APP_ID, UserAppID, element);
            AddAttributeToElementIfNotZero(ATTR_USERID, UserID, element);
            AddAttributeToElementIfNotZero(ATTR_APPID, AppID, element);
            AddAttributeToElementIfNotEmpty(ATTR_APPUSERKEY , UserKey, element);

            AddAttributeToElementIfNotEmptyDate(ATTR_CREATE_DATE, CreateDate, element);
            element.Add(new XAttribute(ATTR_STATUS, IsActive ? "A" : "I"));
            AddAttributeToElementIfNotEmptyDate(ATTR_UPDATE_DATE, UpdateDate, element);
            AddAttributeToElementIfNotZero(ATTR_SECURITY_TIER, SecurityLevel, element);
            AddAttributeToElementIfNotZero(ATTR_UPDATED_BY_APP, UpdatedByApp, element);
            AddAttributeToElementIfNotZero(ATTR_UPDATED_BY_USER, UpdatedByUser, element);
            AddAttributeToElementIfNotZero(ATTR_CREATED_BY_APP, CreatedByApp, element);
            AddAttributeToElementIfNotZero(ATTR_CREATED_BY_USER, CreatedByUser, element);
            AddAttributeToElementIfNotEmpty(ATTR_LOGIN_URL , LoginURL, element);

            return element;
        }

        public override bool LoadFromXmlFragment(XElement element)
        {
            // Only the element name is checked. The full user's loader passes children already
            // selected by the user-app element name, so those always pass this check.
            if ((element.Name != ELE_USER_APP)) return false;

            UserAppID = GetLongAttributeValue(element, ATTR_USER_APP_ID);
            UserID = GetLongAttributeValue(element, ATTR_USERID);
            AppID = GetLongAttributeValue(element, ATTR_APPID);
            UserKey = GetStringAttributeValue(element, ATTR_APPUSERKEY);
            // SecurityLevel is read from the security-tier attribute, the same attribute
            // ToXmlFragment writes it to.
            SecurityLevel = GetLongAttributeValue(element, ATTR_SECURITY_TIER);

            string status = GetStringAttributeValue(element, ATTR_STATUS);
            IsActive = status != "I";

            CreatedByApp = GetLongAttributeValue(element, ATTR_CREATED_BY_APP);
            CreatedByUser = GetLongAttributeValue(element, ATTR_CREATED_BY_USER);
            CreateDate = GetDateAttributeValue(element, ATTR_CREATE_DATE);
            UpdatedByApp = GetLongAttributeValue(element, ATTR_UPDATED_BY_APP);
            UpdatedByUser = GetLongAttributeValue(element, ATTR_UPDATED_BY_USER);
            UpdateDate = GetDateAttributeValue(element, ATTR_UPDATE_DATE);
            LoginURL = GetStringAttributeValue(element, ATTR_LOGIN_URL);

            return true;
        }
    } 
}
