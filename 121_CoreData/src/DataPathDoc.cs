/*
 * Wraps one DataPath XML element and exposes its type, path, label and description attributes as
 * strings, read through the base class's ReadString and written through Write. Label and
 * description also have per-culture variants. GetLabel, SetLabel, GetDesc and SetDesc use the
 * plain attribute when no culture is given. Otherwise they address a separate attribute whose name
 * is the plain name, a hyphen and the culture. Instances are created empty under the DataPath tag
 * or built from a peer document, and DataPathsDoc is the container that holds them.
 */
using Core.Data.Res;
using Core.Sys;

namespace Core.Data
{
    public class DataPathDoc : XactDocContained
    {
        /// <summary>
        /// Element name given to the base class by the parameterless constructor; DataPathsDoc
        /// holds items of this type under its own DataPaths element.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DataPath");
        /// <summary>
        /// Same "type" attribute name that FieldDoc uses for its own field type.
        /// </summary>
        internal static readonly XMLTag ATTR_FIELD_TYPE = XMLTagStrings.GetTag("type");
        internal static readonly XMLTag ATTR_PATH      = XMLTagStrings.GetTag("path");
        internal static readonly XMLTag ATTR_LABEL     = XMLTagStrings.GetTag("label");
        internal static readonly XMLTag ATTR_DESC      = XMLTagStrings.GetTag("desc");

        public string Type
        {
            // The schema metadata sits on the getter and declares the attribute an optional
            // string; the setter carries none.
            [SchemaMethod(RequiresReview = true, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional)]
            get { return ReadString(ATTR_FIELD_TYPE); }
            set { Write(ATTR_FIELD_TYPE, value); }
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

        public string Default
        {
            [SchemaMethod(RequiresReview = true, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional)]
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }

        public DataPathDoc()
            : base(TAG_NAME)
        {
        }

        public DataPathDoc([NotNull] VendorDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// A null or empty culture returns the plain label. Any other culture reads only its own
        /// attribute, with no fallback to the plain label when that attribute is absent.
        /// </summary>
        public string GetLabel(string culture = "")
        {
            if (string.IsNullOrEmpty(culture))
            {
                return Label;
            }

            // The attribute name is built from ATTR_LABEL's string form, a hyphen and the culture,
            // so each culture gets its own attribute beside the plain one.
            XMLTag objXMLTag = XMLTagStrings.GetTag(ATTR_LABEL + "-" + culture);
            return ReadString(objXMLTag);
        }

        /// <summary>
        /// Mirrors GetLabel: a null or empty culture writes the plain label through the Label
        /// setter, and any other culture writes only its suffixed attribute, leaving the plain
        /// label untouched.
        /// </summary>
        public void SetLabel(string value, string culture = "")
        {
            if (string.IsNullOrEmpty(culture))
            {
                Label = value;
                return;
            }
            XMLTag objXMLTag = XMLTagStrings.GetTag(ATTR_LABEL + "-" + culture);
            Write(objXMLTag, value);
        }

        /// <summary>
        /// Same lookup as GetLabel, but built on the description attribute: a null or empty culture
        /// gives Desc, and otherwise the culture-suffixed attribute is read.
        /// </summary>
        public string GetDesc(string culture = "")
        {
            if (string.IsNullOrEmpty(culture))
            {
                return Desc;
            }

            XMLTag objXMLTag = XMLTagStrings.GetTag(ATTR_DESC + "-" + culture);
            return ReadString(objXMLTag);
        }

        /// <summary>
        /// Writes the plain description for a null or empty culture; otherwise it writes the
        /// culture-suffixed attribute and leaves the plain description as it was.
        /// </summary>
        public void SetDesc(string value, string culture = "")
        {
            if (string.IsNullOrEmpty(culture))
            {
                Desc = value;
                return;
            }
            XMLTag objXMLTag = XMLTagStrings.GetTag(ATTR_DESC + "-" + culture);
            Write(objXMLTag, value);
        }
    }
}
