/*
 * Wraps one FieldItem element that holds a string value and a boolean default flag, each kept as
 * an optional attribute through the base class's ReadString, ReadBool and Write. FieldItemsDoc is
 * the container for these items, and a FieldDoc reaches that container through its lazily created
 * FieldItemsDoc property.
 */
using Core.Data.Res;
using Core.Sys;

namespace Core.Data
{
    public class FieldItemDoc : XactDocContained
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FieldItem");
        internal static readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag("value");
        internal static readonly XMLTag ATTR_DEFAULT = XMLTagStrings.GetTag("default");

        public string Value
        {
            [SchemaMethod(RequiresReview = true, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional)]
            get { return ReadString(ATTR_VALUE); }
            set { Write(ATTR_VALUE, value); }
        }

        /// <summary>
        /// A boolean here, unlike FieldDoc.Default, which reads the same "default" attribute name
        /// as a string.
        /// </summary>
        public bool Default
        {
            // Declared in the schema as an optional xbool, the type that ReadBool and Write
            // handle.
            [SchemaMethod(RequiresReview = true, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional)]
            get { return ReadBool(ATTR_DEFAULT); }
            set { Write(ATTR_DEFAULT, value); }
        }

        public FieldItemDoc() :
            base(TAG_NAME)
        {
        }

        public FieldItemDoc([NotNull] FieldItemDoc peer):
            base(peer)
        {
        }
    }
}
