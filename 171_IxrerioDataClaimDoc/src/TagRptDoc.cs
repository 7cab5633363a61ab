/*
 * Stores a tag report's layout and date as attributes on an element named TAG_RPT. The attributes
 * are start and end numbers, start row and column, top margin, and report date. Each property
 * reads and writes one attribute through base XactDoc helpers keyed by the static XMLTag fields.
 * The class holds no child elements and no other state. The interface's ReportDate converts
 * between System.DateTime and the stored XWDateTime.
 */
namespace Ixrerio.Data.ClaimDoc
{
    using Core.Sys;

    [ClassCertified(NoMonetaryCalculations = true)]
    //<ELEMENT TAG="ELEM1" NAME="TAG_NAME" VAL="TAG_RPT">
    public class TagRptDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.ITagRptDoc
    {
        /// <summary>
        /// The interface getter unwraps the stored value with .DateTime. The setter wraps the
        /// incoming DateTime in an XWDateTime with SaveFormat.Date and assigns it to ReportDate, so
        /// it is written through WriteDate under the date attribute.
        /// </summary>
        System.DateTime Jalterel.Core.Project.ClaimDoc.ITagRptDoc.ReportDate { get { return ReportDate.DateTime; } set { ReportDate = new XWDateTime(value, SaveFormat.Date); } }

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("TAG_RPT");

        //<ELEMENT TAG="ATTR1" NAME="ATTR_DATE" VAL="date">
        internal static readonly XMLTag ATTR_DATE = XMLTagStrings.GetTag("date");

        //<ELEMENT TAG="ATTR1" NAME="ATTR_ENDNUM" VAL="endNum">
        internal static readonly XMLTag ATTR_ENDNUM = XMLTagStrings.GetTag("endNum");

        //<ELEMENT TAG="ATTR1" NAME="ATTR_MARGIN" VAL="topMargin">
        internal static readonly XMLTag ATTR_MARGIN = XMLTagStrings.GetTag("topMargin");

        //<ELEMENT TAG="ATTR1" NAME="ATTR_STARTCOL" VAL="startCol">
        internal static readonly XMLTag ATTR_STARTCOL = XMLTagStrings.GetTag("startCol");

        //<ELEMENT TAG="ATTR1" NAME="ATTR_STARTNUM" VAL="startNum">
        internal static readonly XMLTag  ATTR_STARTNUM = XMLTagStrings.GetTag("startNum");

        //<ELEMENT TAG="ATTR1" NAME="ATTR_STARTROW" VAL="startRow">
        internal static readonly XMLTag  ATTR_STARTROW = XMLTagStrings.GetTag("startRow");

        /// <summary>
        /// Standalone element named TAG_NAME.
        /// </summary>
        public TagRptDoc()
          : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Copies from an existing tag report through the base constructor.
        /// </summary>
        public TagRptDoc(TagRptDoc peer)
          : base(peer)
        {
        }

        /// <summary>
        /// Creates the element as a child of parent, named TAG_NAME.
        /// </summary>
        public TagRptDoc(XactDoc parent)
          : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Reports the same TAG_NAME that the constructors pass to the base.
        /// </summary>
        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }

        /// <summary>
        /// Stored as the endNum attribute and read back through ReadInt.
        /// </summary>
        public int EndNumber
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadInt(ATTR_ENDNUM);
            }
            set
            {
                Write(ATTR_ENDNUM, value);
            }
        }

        /// <summary>
        /// Read and written as decimal through ReadDecimal and the decimal Write overload, although
        /// the schema attribute declares type_double.
        /// </summary>
        public decimal TopMargin
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadDecimal(ATTR_MARGIN);
            }
            set
            {
                Write(ATTR_MARGIN, value );
            }
        }

        /// <summary>
        /// Uses the date-specific ReadDate and WriteDate helpers rather than the plain Read and
        /// Write used by the other properties.
        /// </summary>
        public XWDateTime ReportDate
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadDate(ATTR_DATE);
            }
            set
            {
                WriteDate(ATTR_DATE, value);
            }
        }

        /// <summary>
        /// Stored as the startCol attribute. StartNumber and StartRow below follow the same ReadInt
        /// and Write pattern with their own tags.
        /// </summary>
        public int StartColumn
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadInt(ATTR_STARTCOL);
            }
            set
            {
                Write(ATTR_STARTCOL, value);
            }
        }

        public int StartNumber
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadInt(ATTR_STARTNUM);
            }
            set
            {
                Write(ATTR_STARTNUM, value);
            }
        }

        public int StartRow
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadInt(ATTR_STARTROW);
            }
            set
            {
                Write(ATTR_STARTROW, value);
            }
        }
    }
}
