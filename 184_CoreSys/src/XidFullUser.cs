/*
 * Extends the base user record with audit dates, security question data, a lock flag and a list of
 * per-application memberships, and maps all of it to and from one user XML element. Both
 * ToXmlFragment overloads first write the shared attributes through AddBaseAttributes. They then
 * write the extra attributes, then a nested applications element built from each XidUserApp's own
 * ToXmlFragment. The overload that takes a password also adds a password attribute.
 * LoadFromXmlFragment runs the base loader first, then reads the extra attributes and passes the
 * nested applications element to LoadUserApps.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;


namespace Core.Sys
{
    [System.Runtime.Serialization.DataContract]
    public class XidFullUser : XidUser
    {
        #region Properties

        public Nullable<DateTime> LastChange { get; set; }
        public Nullable<DateTime> CreateDate { get; set; }

        public string SecurityQuestion { get; set; }

        public string SecurityAnswer { get; set; }
        
        public int SecurityTierUsed { get; set; }

        public long CreatedByApp { get; set; }
        public long UpdatedByApp { get; set; }
        public long CreatedByUser { get; set; }
        public long UpdatedByUser { get; set; }
        public bool IsAccountLockedBySales { get; set; }

        public Nullable<DateTime> LastLogin { get; set; }
        public Nullable<DateTime> LastPasswordChange { get; set; }
        public long CurrentSecurityLevel { get; set; }

        /// <summary>
        /// Stays null until LoadUserApps finds an applications element. When it is null, no nested
        /// applications element is written; an empty list still writes an empty one.
        /// </summary>
        [CanBeNull]
        public List<XidUserApp> UserApplications { get; set; }

        #endregion

        /// <summary>
        /// Returns true when the element is absent and leaves UserApplications untouched. Returns
        /// false only when an element with the wrong name is passed. On a match the list is
        /// replaced, not appended to. A child whose own LoadFromXmlFragment returns false is
        /// dropped, so three children with one rejected leave two entries.
        /// </summary>
        protected bool LoadUserApps(XElement userApps)
        {
            if (userApps != null)
            {
                if (userApps.Name != ELE_USER_APPS) return false;

                IEnumerable<XElement> apps = userApps.Elements(ELE_USER_APP);
                if ((apps != null))
                {
                    UserApplications = new List<XidUserApp>();
                    apps.ForEach(xmlUserApp =>
                        {
                            XidUserApp userApp = new XidUserApp();
                            if (userApp.LoadFromXmlFragment(xmlUserApp))
                            {
                                UserApplications.Add(userApp);
                            }
                        });
                }
            }

            return true;
        }

        /// <summary>
        /// This method is used to create an XML fragment appropriate for a Signup profile post.
        /// </summary>
        public XElement ToXmlFragment(string password)
        {
            XElement element = new XElement(ELE_USER);
            AddBaseAttributes(element);
            // The password is added right after the base attributes and is kept nowhere on the
            // object. Everything after this matches the parameterless overload, so a change to one
            // attribute list needs the same change in the other.
            AddAttributeToElementIfNotEmpty(ATTR_PASSWORD, password, element);

            AddAttributeToElementIfNotEmptyDate(ATTR_CREATE_DATE, CreateDate, element);
            AddAttributeToElementIfNotEmptyDate(ATTR_PWD_LAST_CHANGE_DATE, LastPasswordChange, element);
            AddAttributeToElementIfNotEmptyDate(ATTR_LAST_LOGIN, LastLogin, element);
            // The lock flag travels as Y or N, and LoadFromXmlFragment treats only an exact Y as
            // locked.
            AddAttributeToElementIfNotEmpty(ATTR_ACCOUNT_LOCK, IsAccountLockedBySales ? "Y" : "N", element);
            AddAttributeToElementIfNotEmpty(ATTR_SECURITY_QUESTION, SecurityQuestion, element);
            AddAttributeToElementIfNotEmpty(ATTR_SECURITY_ANSWER, SecurityAnswer, element);
            // SecurityTierUsed is the value written under the current-security-level attribute,
            // and LoadFromXmlFragment reads that same attribute back into SecurityTierUsed.
            AddAttributeToElementIfNotZero(ATTR_CURRENT_SECURITY_LEVEL, SecurityTierUsed, element);
            AddAttributeToElementIfNotZero(ATTR_CREATED_BY_USER, CreatedByUser, element);
            AddAttributeToElementIfNotZero(ATTR_CREATED_BY_APP, CreatedByApp, element);


            if ((UserApplications != null))
            {
                XElement xUserApps = new XElement(ELE_USER_APPS);
                UserApplications.ForEach(delegate(XidUserApp xUserApp)
                    {
                        xUserApps.Add(xUserApp.ToXmlFragment());
                    });
                element.Add(xUserApps);
            }


            return element;
        }

        /// <summary>
        /// Gives the same output as the password overload without the password attribute. Because
        /// it overrides the base method, a caller holding an XidUser reference to a full user still
        /// gets these extra attributes.
        /// </summary>
        public override XElement ToXmlFragment()
        {
            XElement element = new XElement(ELE_USER);
            AddBaseAttributes(element);

            AddAttributeToElementIfNotEmptyDate(ATTR_CREATE_DATE, CreateDate, element);
            AddAttributeToElementIfNotEmptyDate(ATTR_PWD_LAST_CHANGE_DATE, LastPasswordChange, element);
            AddAttributeToElementIfNotEmptyDate(ATTR_LAST_LOGIN, LastLogin, element);
            AddAttributeToElementIfNotEmpty(ATTR_ACCOUNT_LOCK, IsAccountLockedBySales ? "Y" : "N", element);
            AddAttributeToElementIfNotEmpty(ATTR_SECURITY_QUESTION, SecurityQuestion, element);
            AddAttributeToElementIfNotEmpty(ATTR_SECURITY_ANSWER, SecurityAnswer, element);
            AddAttributeToElementIfNotZero(ATTR_CURRENT_SECURITY_LEVEL, SecurityTierUsed, element);
            AddAttributeToElementIfNotZero(ATTR_CREATED_BY_USER, CreatedByUser, element);
            AddAttributeToElementIfNotZero(ATTR_CREATED_BY_APP, CreatedByApp, element);

            if ((UserApplications != null))
            {
                XElement xUserApps = new XElement(ELE_USER_APPS);
                UserApplications.ForEach(delegate(XidUserApp xUserApp)
                    {
                        xUserApps.Add(xUserApp.ToXmlFragment());
                    });
                element.Add(xUserApps);
            }

            return element;
        }

        public override bool LoadFromXmlFragment(XElement element)
        {
            // Rejects null or a differently named element before any property is set, so a false
            // result leaves the object unchanged.
            if ((element == null) || (element.Name != ELE_USER)) return false;

            // The base loader fills the shared fields and the address list. Its bool result is not
            // checked here, because the element name was already verified above.
            base.LoadFromXmlFragment(element);

            CreateDate = GetDateAttributeValue(element, ATTR_CREATE_DATE);
            LastPasswordChange = GetDateAttributeValue(element, ATTR_PWD_LAST_CHANGE_DATE);
            LastLogin = GetDateAttributeValue(element, ATTR_LAST_LOGIN);

            string lock_account = GetStringAttributeValue(element, ATTR_ACCOUNT_LOCK);
            // A missing attribute gives null and so false. Any value other than exactly Y,
            // including a lowercase y, also reads as unlocked.
            IsAccountLockedBySales = (lock_account != null) && (lock_account == "Y");

            SecurityQuestion = GetStringAttributeValue(element, ATTR_SECURITY_QUESTION);
            SecurityAnswer = GetStringAttributeValue(element, ATTR_SECURITY_ANSWER);
            SecurityTierUsed = GetIntAttributeValue(element, ATTR_CURRENT_SECURITY_LEVEL);
            CreatedByUser = GetLongAttributeValue(element, ATTR_CREATED_BY_USER);
            CreatedByApp = GetLongAttributeValue(element, ATTR_CREATED_BY_APP);

            // Element returns null when there is no applications child, and LoadUserApps then
            // keeps whatever list the object already had.
            LoadUserApps(element.Element(ELE_USER_APPS));
            return true;
        }
    }
}
