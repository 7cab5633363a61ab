/*
 * Keeps one vendor's settings under the VENDOR_DEFAULTS tag: list and display flags, the vendor
 * id, and a lazily created FieldDefaultsDoc with the per-path defaults. GetDefaultValue,
 * IsDifferent and UpdateFieldDefault each look up a path through that child and then hand off to
 * the matching FieldDefaultDoc, so reading, comparing and saving a default share the same path
 * lookup.
 */
using System.Collections.Generic;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ProjDoc
{
    public class VendorDefaultsDoc : XactDocContained
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("VENDOR_DEFAULTS");
        internal static readonly XMLTag ATTR_SHOW_IN_LIST = XMLTagStrings.GetTag("showinlist");
        internal static readonly XMLTag ATTR_EXPANDED = XMLTagStrings.GetTag("expanded");
        internal static readonly XMLTag ATTR_USE_IMAGES_VENDOR_EXCHANGE = XMLTagStrings.GetTag("useImagesVX");

        internal static readonly XMLTag ATTR_VENDOR_ID = XMLTagStrings.GetTag("vendorid");

        /// <summary>
        /// Cached field defaults child; reset to null by DestroySubElements so the next read
        /// creates a new one.
        /// </summary>
        private FieldDefaultsDoc _fieldDefaultsDoc;

        [NotNull]
        public FieldDefaultsDoc FieldDefaultsDoc
        {
            get
            {
                // Created on first read. The setter reads through this getter, so it creates it too.
                return _fieldDefaultsDoc ?? (_fieldDefaultsDoc = new FieldDefaultsDoc(this));
            }
            set 
            { 
                FieldDefaultsDoc.Assign(value); 
            }
        }

        public bool ShowInList
        {
            get
            {
                return ReadBool(ATTR_SHOW_IN_LIST);
            }
            set { Write(ATTR_SHOW_IN_LIST, value); }
        }

        public bool Expanded
        {
            get { return ReadBool(ATTR_EXPANDED); }
            set { Write(ATTR_EXPANDED, value); }
        }

        public bool UseImagesInVendorExchange
        {
            get { return ReadBool(ATTR_USE_IMAGES_VENDOR_EXCHANGE); }
            set { Write(ATTR_USE_IMAGES_VENDOR_EXCHANGE, value); }
        }

        public int VendorID
        {
            get { return ReadInt(ATTR_VENDOR_ID); }
            set { Write(ATTR_VENDOR_ID, value); }
        }

        #region construction and destruction

        public VendorDefaultsDoc()
            : base(TAG_NAME)
        {
        }

        public VendorDefaultsDoc([Core.Sys.NoRes.NotNull]VendorDefaultsDoc peer)
            : base(peer)
        {
        }

        #endregion construction and destruction

        #region XactDoc implementation

        protected override void DestroySubElements()
        {
            _fieldDefaultsDoc = null;
        }

        #endregion XactDoc implementation

        public object GetDefaultValue(string path, out bool isContact)
        {
            // isContact stays false and null is returned when no default exists for the path.
            isContact = false;
            FieldDefaultDoc defaultDoc;
            if(FieldDefaultsDoc.GetFieldDefault(path, out defaultDoc))
            {
                isContact = defaultDoc.IsContact;
                return defaultDoc.GetDefault();
            }
            
            return null;
        }

        public bool IsDifferent(string path, object value)
        {
            FieldDefaultDoc defaultDoc;
            string strValue = value as string;
            if(FieldDefaultsDoc.GetFieldDefault(path, out defaultDoc))
            {
                // With a stored default, a null or empty string value always counts as different;
                // otherwise the stored default decides.
                return value == null || strValue == "" ? true : defaultDoc.IsDifferent(value);  
            }
            else
            {
                // Without a stored default, any non-null value counts as different, even an empty
                // string.
                return value == null ? false : true;
            }
        }

        public bool UpdateFieldDefault(string path, object value)
        {
            FieldDefaultDoc defaultDoc;
            // vendorText is set only when the runtime type name matches VendorFieldDoc, so
            // textValue is empty for every other value, including plain strings.
            VendorFieldDoc vendorText = value == null || value.GetType().Name == typeof(VendorFieldDoc).Name ? value as VendorFieldDoc : null;
            string textValue = vendorText != null ? vendorText.Value : "";
            if (FieldDefaultsDoc.GetFieldDefault(path, out defaultDoc))
            {
                if(value == null)
                {
                    // A null value removes an existing default, and the removal is reported as a
                    // change.
                    FieldDefaultsDoc.Remove(defaultDoc);
                    return true;
                }
                else
                {
                    return defaultDoc.SetValue(value);
                }
            }
            else
            {
                // Nothing is added for null; a plain string leaves textValue empty, so it returns
                // false here too.
                if (value == null || value is string && textValue == "")
                {
                    return false;
                }
                var newDefaultDoc = new FieldDefaultDoc {Path = path};
                // The new entry is added and true returned whatever SetValue reports; a
                // VendorContactDoc makes it a contact default, a VendorFieldDoc sets its string
                // default.
                newDefaultDoc.SetValue(value);
                FieldDefaultsDoc.Add(newDefaultDoc);
                return true;
            }
        }
    }
}
