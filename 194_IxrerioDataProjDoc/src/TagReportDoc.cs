/*
 * Stores a tag report's settings as attributes of one TAG_REPORT_DOC element, with no child
 * elements. Each property reads or writes its attribute on every access through the typed
 * ReadString, ReadDate, ReadInt, ReadDouble and ReadBool helpers and Write. Nothing is cached in
 * fields, so each read reflects the element's current attribute.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations=true)]
    public class TagReportDoc : XactDoc
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("TAG_REPORT_DOC");

        /// <summary>
        /// Attribute names are resolved once into XMLTag values when the type initializes. Changing
        /// a string here changes which attribute existing data is read from and written to.
        /// </summary>
        internal static readonly XMLTag ATTR_CLIENT_NAME = XMLTagStrings.GetTag("clientName");
        internal static readonly XMLTag ATTR_FILE_NUMBER = XMLTagStrings.GetTag("fileNumber");
        internal static readonly XMLTag ATTR_DATE = XMLTagStrings.GetTag("date");
        internal static readonly XMLTag ATTR_START_NUMBER = XMLTagStrings.GetTag("startNumber");
        internal static readonly XMLTag ATTR_END_NUMBER = XMLTagStrings.GetTag("endNumber");
        internal static readonly XMLTag ATTR_START_COLUMN = XMLTagStrings.GetTag("startColumn");
        internal static readonly XMLTag ATTR_START_ROW = XMLTagStrings.GetTag("startRow");
        internal static readonly XMLTag ATTR_TOP_MARGIN = XMLTagStrings.GetTag("topMargin");
        internal static readonly XMLTag ATTR_DOC_EXISTS = XMLTagStrings.GetTag("docExists");

        public TagReportDoc() : base(TAG_NAME) { }
        public TagReportDoc(TagReportDoc peer) : base(peer) { }
        public TagReportDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        public string ClientName { [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)] get { return (ReadString(ATTR_CLIENT_NAME)); } set { Write(ATTR_CLIENT_NAME, value); } }
        public string FileNumber { [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)] get { return (ReadString(ATTR_FILE_NUMBER)); } set { Write(ATTR_FILE_NUMBER, value); } }
        /// <summary>
        /// ReportDate is stored under the date attribute, not a name matching the property, and is
        /// read back as an XWDateTime.
        /// </summary>
        public XWDateTime ReportDate { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.optional, RequiresReview = true)] get { return (ReadDate(ATTR_DATE)); } set { Write(ATTR_DATE, value); } }
        /// <summary>
        /// StartNumber and EndNumber are independent integers, and nothing here checks that the
        /// start is not above the end.
        /// </summary>
        public int StartNumber { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)] get { return (ReadInt(ATTR_START_NUMBER)); } set { Write(ATTR_START_NUMBER, value); } }
        /// <summary>
        /// StartColumn and StartRow are plain integers written as given, with no range check in
        /// this class.
        /// </summary>
        public int StartColumn { [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer, Use=SchemaUsage.optional, RequiresReview=true)] get { return (ReadInt(ATTR_START_COLUMN)); } set { Write(ATTR_START_COLUMN, value); } }
        public int EndNumber { [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer, Use=SchemaUsage.optional, RequiresReview=true)] get { return (ReadInt(ATTR_END_NUMBER)); } set { Write(ATTR_END_NUMBER, value); } }
        public int StartRow { [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer, Use=SchemaUsage.optional, RequiresReview=true)] get { return (ReadInt(ATTR_START_ROW)); } set { Write(ATTR_START_ROW, value); } }
        /// <summary>
        /// TopMargin is stored as a double, and no unit or bound is applied here.
        /// </summary>
        public double TopMargin { [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.optional, RequiresReview=true)] get { return (ReadDouble(ATTR_TOP_MARGIN)); } set { Write(ATTR_TOP_MARGIN, value); } }
        /// <summary>
        /// DocExists is declared with the xbool schema type and is read through ReadBool.
        /// </summary>
        public bool DocExists { [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true)] get { return (ReadBool(ATTR_DOC_EXISTS)); } set { Write(ATTR_DOC_EXISTS, value); } }
    }
}
