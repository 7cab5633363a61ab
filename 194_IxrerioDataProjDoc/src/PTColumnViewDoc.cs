/*
 * Holds the view settings of one column: the field it shows, its width and its view type. None of
 * the properties has a backing field; each setter writes the value into the element under its own
 * XML tag through the base class, and each getter reads it back from there. The view type is kept
 * as an integer and cast back to the enum when read.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	public partial class PTColumnViewDoc : XactDocContained
	{
		/// <summary>
		/// The tag constant names this element when it is written to or read from XML.
		/// </summary>
		public PTColumnViewDoc() : base(TAG_NAME)
		{
		}

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PTColumnViewDoc"); // do not change


        /// <summary>
        /// Each attribute tag is both the key used to write the value and the key used to read it,
        /// so the two must stay the same.
        /// </summary>
        private static readonly XMLTag ATTR_FIELD_NAME = XMLTagStrings.GetTag("fieldName"); // do not change


        public string FieldName
        {
            set
            {
                Write(ATTR_FIELD_NAME, value);
            }

            [SchemaMethod(SchemaType = SchemaType.Element,
                TypeOfData = TypeOfData.type_string        ,
                Use = SchemaUsage.optional,
                RequiresReview = true)]
            get
            {
                return(ReadString(ATTR_FIELD_NAME));
            }
        }


        private static readonly XMLTag ATTR_WIDTH = XMLTagStrings.GetTag("width"); // do not change


        public int Width
        {
            set
            {
                Write(ATTR_WIDTH, value);
            }

            [SchemaMethod(SchemaType = SchemaType.Element,
                TypeOfData = TypeOfData.type_integer        ,
                Use = SchemaUsage.optional,
                RequiresReview = true)]
            get
            {
                return(ReadInt(ATTR_WIDTH));
            }
        }


        private static readonly XMLTag ATTR_VIEW_TYPE = XMLTagStrings.GetTag("viewType"); // do not change


        public PTColumnViewType ViewType
        {
            set
            {
                // Only the enum's numeric value is stored, so renumbering or reordering
                // PTColumnViewType members changes what existing stored values mean.
                Write(ATTR_VIEW_TYPE, (int)value);
            }

            [SchemaMethod(SchemaType = SchemaType.Element,
                TypeOfData = TypeOfData.type_enumeration         ,
                Use = SchemaUsage.optional,
                RequiresReview = true)]
            get
            {
                // The stored integer is cast without a range check, so a number with no named
                // member comes back unchanged as an unnamed enum value.
                return((PTColumnViewType)ReadInt(ATTR_VIEW_TYPE));
            }
        }
	}
}
