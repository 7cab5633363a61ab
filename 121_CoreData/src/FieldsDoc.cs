/*
 * Describes data fields as XML. FieldDoc wraps one Field element whose type, flags, path, label,
 * description and default live in attributes. It also owns a lazily created FieldItemsDoc child
 * that lists the field's items. FieldsDoc is the container holding Field elements. Label and
 * description have per-culture variants stored under attribute names made of the plain name, a
 * hyphen and the culture. DestroySubElements drops the cached child wrapper, so the next access
 * builds it again.
 */
using Core.Sys;

namespace Core.Data
{
    public class FieldDoc : XactDocContained
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("Field");
        internal static readonly XMLTag ATTR_FIELD_TYPE = XMLTagStrings.GetTag("type");
        internal static readonly XMLTag ATTR_IS_REQUIRED = XMLTagStrings.GetTag("isRequired");
        internal static readonly XMLTag ATTR_INCLUDE_ADDRESS = XMLTagStrings.GetTag("inclAddress");
        internal static readonly XMLTag ATTR_PATH = XMLTagStrings.GetTag("path");
        internal static readonly XMLTag ATTR_HIDE_IN_PREFS = XMLTagStrings.GetTag("hideInPrefs");
        internal static readonly XMLTag ATTR_STRING_DEFAULT = XMLTagStrings.GetTag("default");
        /// <summary>
        /// These plain strings serve twice: to create ATTR_DESC and ATTR_LABEL once when the type
        /// initialises, and to build per-culture attribute names each time the culture methods run.
        /// </summary>
        public static string DESC = "desc";
        public static string LABEL = "label";
        internal static readonly XMLTag ATTR_LABEL = XMLTagStrings.GetTag(LABEL);
        internal static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag(DESC);

        /// <summary>
        /// Cached child wrapper; it stays null until the FieldItemsDoc getter first runs, and
        /// DestroySubElements resets it to null.
        /// </summary>
        private FieldItemsDoc _fieldItemsDoc;
        [NotNull]
        public FieldItemsDoc FieldItemsDoc
        {
            // Created on first read with this field as parent, so the items live under this Field
            // element and later reads return the same wrapper.
            get { return _fieldItemsDoc ?? (_fieldItemsDoc = new FieldItemsDoc(this)); }
            // The setter goes through the getter and copies the given container's content into the
            // existing child with Assign; the passed object itself is not stored.
            set { FieldItemsDoc.Assign(value); }
        }

        public string Type
        {
            [SchemaMethod(RequiresReview = true, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional)]
            get { return ReadString(ATTR_FIELD_TYPE); }
            set { Write(ATTR_FIELD_TYPE, value); }
        }

        public bool IsRequired
        {
            // Declared required in the schema, as IsIncludeAddress is, while the string attributes
            // here are optional.
            [SchemaMethod(RequiresReview = true, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required)]
            get { return ReadBool(ATTR_IS_REQUIRED); }
            set { Write(ATTR_IS_REQUIRED, value); }
        }

        public bool IsIncludeAddress
        {
            [SchemaMethod(RequiresReview = true, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required)]
            get { return ReadBool(ATTR_INCLUDE_ADDRESS); }
            set { Write(ATTR_INCLUDE_ADDRESS, value); }
        }

        public string Path
        {
            [SchemaMethod(RequiresReview = true, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional)]
            get { return ReadString(ATTR_PATH); }
            set { Write(ATTR_PATH, value); }
        }

        public string Label
        {
            [SchemaMethod(RequiresReview = true, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional)]
            get { return ReadString(ATTR_LABEL); }
            set { Write(ATTR_LABEL, value); }
        }

        public string Desc
        {
            [SchemaMethod(RequiresReview = true, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional)]
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }

        /// <summary>
        /// Reads the "default" attribute as a string, unlike the description-based label methods.
        /// </summary>
        public string Default
        {
            [SchemaMethod(RequiresReview = true, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional)]
            get { return ReadString(ATTR_STRING_DEFAULT); }
            set { Write(ATTR_STRING_DEFAULT, value); }
        }

        public bool HideInPrefs
        {
            // Unlike the other properties of this class, its getter carries no SchemaMethod
            // metadata.
            get { return ReadBool(ATTR_HIDE_IN_PREFS); }
            set { Write(ATTR_HIDE_IN_PREFS, value); }
        }

        public FieldDoc()
            : base(TAG_NAME)
        {
        }

        public FieldDoc([NotNull] VendorDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// A null or empty culture returns Label. Otherwise the attribute name is LABEL, a hyphen
        /// and the culture: culture "de" reads "label-de". An absent culture attribute does not
        /// fall back to the plain label.
        /// </summary>
        public string GetLabel(string culture = "")
        {
            if (string.IsNullOrEmpty(culture))
            {
                return Label;
            }

            XMLTag objXMLTag = XMLTagStrings.GetTag(LABEL + "-" + culture);
            return ReadString(objXMLTag);
        }

        /// <summary>
        /// With culture "de" this writes "label-de" and leaves the plain "label" attribute
        /// unchanged; a null or empty culture goes through the Label setter instead.
        /// </summary>
        public void SetLabel(string value, string culture = "")
        {
            if (string.IsNullOrEmpty(culture))
            {
                Label = value;
                return;
            }
            XMLTag objXMLTag = XMLTagStrings.GetTag(LABEL + "-" + culture);
            Write(objXMLTag, value);
        }

        /// <summary>
        /// Same scheme with DESC: culture "fr" reads "desc-fr", and a null or empty culture returns
        /// the plain Desc.
        /// </summary>
        public string GetDesc(string culture = "")
        {
            if (string.IsNullOrEmpty(culture))
            {
                return Desc;
            }

            XMLTag objXMLTag = XMLTagStrings.GetTag(DESC + "-" + culture);
            return ReadString(objXMLTag);
        }

        /// <summary>
        /// Writes "desc-" plus the culture, or the plain description when the culture is null or
        /// empty.
        /// </summary>
        public void SetDesc(string value, string culture = "")
        {
            if (string.IsNullOrEmpty(culture))
            {
                Desc = value;
                return;
            }
            XMLTag objXMLTag = XMLTagStrings.GetTag(DESC + "-" + culture);
            Write(objXMLTag, value);
        }

        /// <summary>
        /// Clears the cached items wrapper so the next FieldItemsDoc read creates a fresh one with
        /// this element as parent.
        /// </summary>
        protected override void DestroySubElements()
        {
            _fieldItemsDoc = null;
        }
    }

    /// <summary>
    /// Container element named Fields that holds FieldDoc entries; VendorDoc creates one lazily
    /// with itself as the parent.
    /// </summary>
    public class FieldsDoc : XactDocContainer<FieldDoc>
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("Fields");

        public FieldsDoc() :
            base(TAG_NAME)
        {
        }

        public FieldsDoc([NotNull] FieldsDoc peer) :
            base(peer)
        {
        }

        public FieldsDoc([NotNull] XactDoc parent) :
            base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Tells the base container which tag its own element uses.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }
    }
}
