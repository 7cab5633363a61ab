/*
 * Stores one vendor field default keyed by a path, holding either a plain string default or a
 * contact default, with IsContact choosing which one GetDefault returns. SetValue records an
 * incoming value, while IsDifferent compares an incoming value with the stored default, contact
 * fields one by one with addresses through AddressesDifferent. The contact child is created on
 * first read and dropped again by DestroySubElements.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ProjDoc
{
    public class FieldDefaultDoc : XactDocContained
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FIELD_DEFAULT");
        internal static readonly XMLTag ATTR_PATH = XMLTagStrings.GetTag("path");
        internal static readonly XMLTag ATTR_IS_CONTACT = XMLTagStrings.GetTag("iscontact");
        internal static readonly XMLTag ATTR_STRING_DEFAULT = XMLTagStrings.GetTag("default");
        internal static readonly XMLTag ATTR_PREFERENCE_TYPE = XMLTagStrings.GetTag("type");

        /// <summary>
        /// Cached contact child; null until ContactDocDefault is first read, and reset to null by
        /// DestroySubElements.
        /// </summary>
        private VendorContactDoc _contactDoc;

        [NotNull]
        public VendorContactDoc ContactDocDefault
        {
            // Builds the contact child with this document as its parent on first access and reuses
            // it afterwards, so the property never returns null.
            get { return _contactDoc ?? (_contactDoc = new VendorContactDoc(this)); }
            // The setter copies into the contact document, creating it first if needed.
            set { ContactDocDefault.Assign(value); }
        }

        public string Path
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_PATH); }
            set { Write(ATTR_PATH, value); }
        }

        public string Default
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_STRING_DEFAULT); }
            set { Write(ATTR_STRING_DEFAULT, value); }
        }

        public bool IsContact
        {
            get { return ReadBool(ATTR_IS_CONTACT); }
            set { Write(ATTR_IS_CONTACT, value); }
        }

        #region construction and destruction

        public FieldDefaultDoc()
            : base(TAG_NAME)
        {
        }

        public FieldDefaultDoc([NotNull] VendorDefaultsDoc peer)
            : base(peer)
        {
        }

        #endregion construction and destruction

        public object GetDefault()
        {            
            // The result is a VendorContactDoc when IsContact is set and the string default
            // otherwise, so callers must check IsContact or the runtime type before casting.
            return IsContact ? ContactDocDefault as object : Default as object;
        }

        public bool IsDifferent(object value)
        {
            // A null value is never reported as different here; VendorDefaultsDoc.IsDifferent
            // handles null itself before calling in.
            if(value == null)
            {
                return false;
            }

            // The contact comparison runs only when this default is a contact and the value really
            // is a VendorContactDoc; Name, Email and Phone are checked first and the address
            // fields last, returning at the first mismatch.
            if(IsContact && value is VendorContactDoc)
            {
                VendorContactDoc contactDoc = value as VendorContactDoc;

                if(contactDoc.Name != ContactDocDefault.Name)
                {
                    return true;
                }

                if(contactDoc.Email != ContactDocDefault.Email)
                {
                    return true;
                }

                if(contactDoc.Phone != ContactDocDefault.Phone)
                {
                    return true;
                }

                return AddressesDifferent(contactDoc);
            }
            else
            {
                // Any other value is compared as a string: a value that is not a string becomes
                // null, so it counts as different unless Default is also null.
                return Default != value as string;
            }  
        }

        public bool AddressesDifferent(VendorContactDoc newContactDoc)
        {
            // A missing contact counts as different from the stored address.
            if (newContactDoc == null)
            {
                return true;
            }
            if (ContactDocDefault.Street1 != newContactDoc.Street1)
            {
                return true;
            }
            if (ContactDocDefault.Street2 != newContactDoc.Street2)
            {
                return true;
            }
            if (ContactDocDefault.Street3 != newContactDoc.Street3)
            {
                return true;
            }
            if (ContactDocDefault.City != newContactDoc.City)
            {
                return true;
            }
            if (ContactDocDefault.State != newContactDoc.State)
            {
                return true;
            }
            if (ContactDocDefault.Postal != newContactDoc.Postal)
            {
                return true;
            }
            if (ContactDocDefault.Country != newContactDoc.Country)
            {
                return true;
            }
            return false;
        }

        public bool SetValue(object value)
        {
            // Returns true when something was recorded; null records nothing and returns false.
            if(value == null)
            {
                return false;
            }

            if(value is VendorContactDoc)
            {
                // Copies the contact into the existing child and marks the default as a contact,
                // so GetDefault returns the contact from then on.
                ContactDocDefault.Assign(value as VendorContactDoc);
                IsContact = true;
            }
            else if (value is VendorFieldDoc)
            {
                string other;
                other = (value as VendorFieldDoc).Value;

                // For a VendorFieldDoc only its Value is kept, and an unchanged value returns
                // false so callers can tell no write happened; IsContact is left as it was.
                if (Default != other)
                {
                    Default = other;
                }
                else
                {
                    return false;
                }
            }
            
            // Any other non-null type reaches here without writing anything and still returns
            // true.
            return true;
        }

        #region XactDoc implementation

        protected override void DestroySubElements()
        {
            #region DestroySubElements implementation

            _contactDoc = null;
            #endregion DestroySubElements implementation
        }

        #endregion XactDoc implementation
    }
}
