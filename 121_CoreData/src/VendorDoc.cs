/*
 * Wraps one Vendor element holding a name, a culture, a numeric ID and two boolean options as
 * attributes. It also holds a lazily created FieldsDoc child that lists the vendor's fields. The
 * ID is kept in the element as text that starts with the VND prefix and is exposed as an int
 * through the base class's ID attribute helpers. DestroySubElements drops the cached FieldsDoc
 * wrapper, so the next access rebuilds it under this element.
 */
using System;
using Core.Data.Res;
using Core.Sys;

namespace Core.Data
{
    public class VendorDoc : XactDocContained
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("Vendor");
        internal static readonly XMLTag ATTR_VEND_NAME = XMLTagStrings.GetTag("name");
        public readonly XMLTag ATTR_VEND_CULTURE = XMLTagStrings.GetTag("vendorCulture");
        internal static readonly XMLTag ATTR_INCLUDE_SUMMARY_DATA = XMLTagStrings.GetTag("inclSummary");
        internal static readonly XMLTag ATTR_USE_IMAGES_VENDOR_EXCHANGE = XMLTagStrings.GetTag("useImagesVX");
        internal static readonly XMLTag ATTR_INCLUDE_CLAIM_INFO = XMLTagStrings.GetTag("inclClaimInfo");

        /// <summary>
        /// Used both in the schema pattern for ID and as the prefix handed to the ID read and write
        /// helpers, so the two always agree.
        /// </summary>
        private const string ID_PREFIX = "VND";
        private FieldsDoc _fieldsDoc;
        
        [NotNull]
        public FieldsDoc FieldsDoc
        {
            // Created on first read with this vendor as parent, so the field list sits inside the
            // Vendor element.
            get { return _fieldsDoc ?? (_fieldsDoc = new FieldsDoc(this)); }
            // Copies the given fields into the existing child through Assign; the passed container
            // is not kept.
            set { FieldsDoc.Assign(value); }
        }
        
        public string Name
        {
            [SchemaMethod(RequiresReview = true, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional)]
            get { return ReadString(ATTR_VEND_NAME); }
            set { Write(ATTR_VEND_NAME, value); }
        }

        /// <summary>
        /// This class exposes no setter, so the value only comes from data already in the element
        /// or from code that writes the attribute by its tag.
        /// </summary>
        public string VendorCulture
        {
            get { return ReadString(ATTR_VEND_CULTURE); }
        }

        public int ID
        {
            // The attribute is text matching the VND prefix followed by digits, while the property
            // is an int; ReadIDAttribute and WriteIDAttribute move between the two forms using
            // IDPrefix.
            [SchemaMethod(RequiresReview = true, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, Pattern = ID_PREFIX + "[0-9]+")]  // E.g. "VND15"
            get { return ReadIDAttribute(IDPrefix); }
            set { WriteIDAttribute(IDPrefix, value); }
        }

        [NotNull]
        public static string IDPrefix
        {
            // ExcludeFromSchema keeps this static accessor out of the generated schema, since it
            // is not an attribute of the element.
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return ID_PREFIX; }
        }

        public bool IncludeSummaryData
        {
            get { return ReadBool(ATTR_INCLUDE_SUMMARY_DATA); }
            set { Write(ATTR_INCLUDE_SUMMARY_DATA, value); }
        }

        public bool UseImagesInVendorExchange
        {
            get { return ReadBool(ATTR_USE_IMAGES_VENDOR_EXCHANGE); }
            set { Write(ATTR_USE_IMAGES_VENDOR_EXCHANGE, value); }
        }

        public VendorDoc() :
            base(TAG_NAME)
        {
        }

        public VendorDoc([NotNull] VendorDoc peer) :
            base(peer)
        {
        }

        /// <summary>
        /// Clears the cached fields wrapper so the next FieldsDoc read creates a new one.
        /// </summary>
        protected override void DestroySubElements()
        {
            _fieldsDoc = null;
        }
    }
}
