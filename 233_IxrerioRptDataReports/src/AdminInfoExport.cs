/*
 * Serializes a project document's claim details, notes, claim rep and estimator contacts and
 * property address into a small XML document, returned as a readable in-memory stream. Run reads
 * the property address first, then builds the EXPORT_INFO root and appends child elements in a
 * fixed order, handing contacts and the address to the private builders. Both contacts go through
 * one shared builder that differs only by tag, and it nests a PHONES list filled by walking the
 * contact's phones.
 */
using System.IO;
using System.Xml;
using System;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;


namespace Ixrerio.Rpt.DataReports
{
    public class AdminInfoExport
    {
        /// <summary>
        /// The element and attribute names below fix the layout of the emitted XML, so renaming one
        /// changes the output.
        /// </summary>
        private const string TAG_ADDRESS = "PROPERTY_ADDRESS";
        private const string TAG_CLAIM_REP = "CLAIM_REP";
        private const string TAG_ESTIMATOR = "ESTIMATOR";
        private const string TAG_EXPORT_INFO = "EXPORT_INFO";
        private const string TAG_PHONE = "PHONE";
        private const string TAG_PHONES = "PHONES";
        private const string TAG_NOTE = "NOTE";

        private const string ATTR_NUMBER = "phoneNum";

        private const string ATTR_CITY = "city";
        private const string ATTR_CLAIM_NUMBER = "claimNum";
        private const string ATTR_COUNTRY = "country";
        private const string ATTR_EMAIL = "email";
        private const string ATTR_NAME = "name";
        private const string ATTR_POSTAL = "postal";
        private const string ATTR_PROFILE = "profile";
        private const string ATTR_STATE = "state";
        private const string ATTR_STREET = "street";
        private const string ATTR_TYPE = "type";
        private const string ATTR_XN_ADDR = "xn";
        private const string ATTR_VERSION = "version";
        private const string ATTR_CATCODE = "catCode";
        /// <summary>
        /// Address-type key used to look up the client's property address.
        /// </summary>
        private const string TYPE_PROPERTY = "Property";

        public static Stream Run(ProjectDoc estData)
        {
            // Property address
            Ixrerio.Data.Contact.AddressDoc address;
            // Address fields default to empty strings, so when no Property address exists
            // PROPERTY_ADDRESS is still written, with empty attributes.
            string street = "";
            string city = "";
            string state = "";
            string country = "";
            string postal = "";
            if (estData.Client.Addresses.Get(TYPE_PROPERTY, out address))
            {
                street = address.Street;
                city = address.City;
                state = address.State;
                // Hyphens are stripped from the postal code, so 12345-6789 becomes 123456789.
                postal = address.Postal.Replace("-", "");
                country = address.Country.ToString();
            }

            XmlDocument doc = new XmlDocument();
            // The declaration is appended before the root element so that it is the document's
            // first node.
            XmlNode docNode = doc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
            doc.AppendChild(docNode);

            XmlElement infoElement = doc.CreateElement(TAG_EXPORT_INFO);
            infoElement.SetAttribute(ATTR_CLAIM_NUMBER, estData.Adm.CoverageLossInfo.Claim);
            infoElement.SetAttribute(ATTR_PROFILE, estData.Info.ProfileCode);
            infoElement.SetAttribute(ATTR_XN_ADDR, estData.Info.XactnetAddr);
            infoElement.SetAttribute(ATTR_VERSION, estData.Info.RoofMsrVersion);
            infoElement.SetAttribute(ATTR_CATCODE, estData.Adm.CoverageLossInfo.Catastrophe);
            // This is the document's single root, and every later element is appended under it.
            // The append order sets the child order: NOTE, CLAIM_REP, ESTIMATOR, PROPERTY_ADDRESS.
            doc.AppendChild(infoElement);

            // Notes
            XmlElement notesElem = doc.CreateElement(TAG_NOTE);
            // Notes go in a CDATA section, so markup characters in the free text stay text instead
            // of being parsed.
            XmlCDataSection notesCData = doc.CreateCDataSection(estData.Info.RoofMsrReqNotes);
            notesElem.AppendChild(notesCData);
            infoElement.AppendChild(notesElem);

            // Claim Rep
            XmlElement claimRepElem = CreateClaimRepElement(doc, estData.Contacts.ClaimRep);
            infoElement.AppendChild(claimRepElem);

            // Estimator
            XmlElement estimatorElem = CreateEstimatorElement(doc, estData.Contacts.Estimator);
            infoElement.AppendChild(estimatorElem);

            // Address
            XmlElement addrElem = CreateAddressElement(doc, street, city, state, postal, country);
            infoElement.AppendChild(addrElem);

            MemoryStream stream = new MemoryStream();
            doc.Save(stream);
            stream.Flush();
            // Rewinding lets the caller read the XML from the start; the stream is handed back
            // open for the caller to read and dispose.
            stream.Position = 0;

            return stream;
        }

        /// <summary>
        /// Builds a contact element named by tag, with name and email attributes and a nested
        /// PHONES child.
        /// </summary>
        private static XmlElement CreateContactElement(XmlDocument doc, string tag, IContactDoc contact)
        {
            XmlElement element = doc.CreateElement(tag);
            element.SetAttribute(ATTR_NAME, contact.Name);
            element.SetAttribute(ATTR_EMAIL, contact.ContactMethods.Email.Address);

            // Phones
            XmlElement phonesElem = CreatePhonesElement(doc, contact.ContactMethods);
            element.AppendChild(phonesElem);

            return element;
        }

        private static XmlElement CreateEstimatorElement(XmlDocument doc, IContactDoc estimator)
        {
            return CreateContactElement(doc, TAG_ESTIMATOR, estimator);
        }

        private static XmlElement CreateClaimRepElement(XmlDocument doc, IContactDoc claimRep)
        {
            return CreateContactElement(doc, TAG_CLAIM_REP, claimRep);
        }

        private static XmlElement CreatePhonesElement(XmlDocument doc, ContactMethodsDoc contactMethods)
        {
            Ixrerio.Data.Contact.PhoneDoc phone;
            
            XmlElement parentElement = doc.CreateElement(TAG_PHONES);

            // Phones are walked with a cursor: GetFirstPhone fills the first entry and each
            // GetNextPhone call advances the same variable until it returns false. With no phones,
            // the PHONES element comes back empty.
            if (contactMethods.GetFirstPhone(out phone))
            {
                do
                {
                    string phoneNum = phone.Phone;
                    // Entries with a null or empty number are skipped entirely, type included.
                    if (!string.IsNullOrEmpty(phoneNum))
                    {
                        XmlElement element = doc.CreateElement(TAG_PHONE);
                        element.SetAttribute(ATTR_TYPE, phone.Type);
                        // An extension is joined with an x, so number 5551234 with extension 12 is
                        // written as 5551234x12.
                        if (!string.IsNullOrEmpty(phone.Extension))
                            element.SetAttribute(ATTR_NUMBER, string.Format("{0}x{1}", phoneNum, phone.Extension));
                        else
                            element.SetAttribute(ATTR_NUMBER, phoneNum);

                        // Add to the parent element
                        parentElement.AppendChild(element);
                    }
                }
                while (contactMethods.GetNextPhone(ref phone));
            }

            return parentElement;
        }

        /// <summary>
        /// Writes the five address parts as attributes of one PROPERTY_ADDRESS element, where empty
        /// strings become empty attributes.
        /// </summary>
        private static XmlElement CreateAddressElement(
            XmlDocument doc, string street, string city, string state, string postal, string country)
        {
            XmlElement element = doc.CreateElement(TAG_ADDRESS);
            element.SetAttribute(ATTR_STREET, street);
            element.SetAttribute(ATTR_CITY, city);
            element.SetAttribute(ATTR_STATE, state);
            element.SetAttribute(ATTR_POSTAL, postal);
            element.SetAttribute(ATTR_COUNTRY, country);
            return element;
        }
    }
}
