/*
 * Records one activity entry as attributes of an element: three monetary doubles, an activity
 * string, an integer reason and an action type stored as its integer value. Each property reads or
 * writes its own attribute through the base helpers. Nothing ties the three doubles together, so
 * callers must keep them consistent themselves.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    public partial class QrDataItemActDoc : XactDocContained
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEM_ACT");
        private static readonly XMLTag ATTR_ACTIVITY = XMLTagStrings.GetTag("act");
        private static readonly XMLTag ATTR_RCV = XMLTagStrings.GetTag("rcv");
        private static readonly XMLTag ATTR_DEPRECIATION = XMLTagStrings.GetTag("dep");
        private static readonly XMLTag ATTR_ACV = XMLTagStrings.GetTag("acv");
        private static readonly XMLTag ATTR_REASON = XMLTagStrings.GetTag("reason");
        private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");

        /// <summary>
        /// The parameterless form creates a detached element with the ITEM_ACT tag; the peer form
        /// hands copying to the base constructor.
        /// </summary>
        public QrDataItemActDoc() : base(TAG_NAME) { }

        public QrDataItemActDoc(QrDataItemActDoc peer) : base(peer) { }

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        public double RCV
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDouble(ATTR_RCV); }
            set { Write(ATTR_RCV, value); }
        }

        public double Depreciation
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDouble(ATTR_DEPRECIATION); }
            set { Write(ATTR_DEPRECIATION, value); }
        }

        public double ACV
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDouble(ATTR_ACV); }
            set { Write(ATTR_ACV, value); }
        }

        public string Activity
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_ACTIVITY); }
            set { Write(ATTR_ACTIVITY, value); }
        }

        /// <summary>
        /// Kept as a plain integer with no enum behind it here, so any int round-trips unchanged.
        /// </summary>
        public int Reason
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadInt(ATTR_REASON); }
            set { Write(ATTR_REASON, value); }
        }

        /// <summary>
        /// Written as (int)value and cast back on read, so the numeric values of QRDataActionType
        /// members define the stored data. A stored integer with no matching member still casts
        /// without error.
        /// </summary>
        public QRDataActionType DataActionType
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (QRDataActionType)ReadInt(ATTR_TYPE); }
            set { Write(ATTR_TYPE, (int)value); }
        }
    }
}
