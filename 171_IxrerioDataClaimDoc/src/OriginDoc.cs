/*
 * Wraps the ORIGIN element, which records how water reached the property. It holds a cause, a flow
 * characteristic, a flooding answer, dam-failure and unnatural-cause flags, four double readings,
 * and the entered and receded times. Plain properties each read or write one attribute. The three
 * enum properties go through lazily built EnumDbUIList tables that turn each enum into the string
 * kept in its attribute and back. WaterRemained is worked out from the two times and never stored.
 * The explicit interface members adapt all of this to Jalterel's IOriginDoc, converting enums by
 * number or by name and XWDateTime to System.DateTime.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ClaimDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class OriginDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IOriginDoc
    {
        /// <summary>
        /// Cause is converted by underlying number. The two CauseEnum types must therefore number
        /// Accumulation, Alluvial, Stream and Tidal alike.
        /// </summary>
        Jalterel.Core.Project.CauseEnum Jalterel.Core.Project.ClaimDoc.IOriginDoc.Cause { get { return (Jalterel.Core.Project.CauseEnum)Cause; } set { Cause = (CauseEnum)value; } }
        // Jalterel's list has no Mudflow and numbers Erosion 4, this one 5: matched by name.
        Jalterel.Core.Project.CharacteristicEnum Jalterel.Core.Project.ClaimDoc.IOriginDoc.Characteristics { get { Jalterel.Core.Project.CharacteristicEnum v; return System.Enum.TryParse(Characteristics.ToString(), out v) ? v : Jalterel.Core.Project.CharacteristicEnum.Unknown; } set { Characteristics = (CharacteristicEnum)System.Enum.Parse(typeof(CharacteristicEnum), value.ToString()); } }
        /// <summary>
        /// The getter returns the wrapped System.DateTime. The setter wraps the incoming value with
        /// SaveFormat.DateTime, the same format Receeded uses two lines below.
        /// </summary>
        System.DateTime Jalterel.Core.Project.ClaimDoc.IOriginDoc.Entered { get { return Entered.DateTime; } set { Entered = new XWDateTime(value, SaveFormat.DateTime); } }
        /// <summary>
        /// Flooding is also cast by number, so Yes and No must carry the same values in both
        /// FloodingEnum types.
        /// </summary>
        Jalterel.Core.Project.FloodingEnum Jalterel.Core.Project.ClaimDoc.IOriginDoc.Flooding { get { return (Jalterel.Core.Project.FloodingEnum)Flooding; } set { Flooding = (FloodingEnum)value; } }
        System.DateTime Jalterel.Core.Project.ClaimDoc.IOriginDoc.Receeded { get { return Receeded.DateTime; } set { Receeded = new XWDateTime(value, SaveFormat.DateTime); } }

        /// <summary>
        /// Builds a standalone ORIGIN element. The peer overload copies through the base, and the
        /// parent overload nests the element under another doc.
        /// </summary>
        public OriginDoc() : base(TAG_NAME) { }

        public OriginDoc([NotNull] OriginDoc peer) : base(peer) { }

        /// <summary>
        /// PreliminaryRptDoc.Origin calls this constructor to create the element beneath the report
        /// on first access.
        /// </summary>
        public OriginDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

        public EnumDbUIList<CauseEnum> CauseList
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // Built on first use and cached per instance, holding four causes. Each entry
                // pairs the enum with a display text and a resource string. Cause's getter and
                // setter both pass through this table, so its strings decide what appears in saved
                // documents.
                if (_causeList == null)
                    _causeList = new EnumDbUIList<CauseEnum>(CauseEnum.Accumulation,
                                                             new EnumDbUI<CauseEnum>(CauseEnum.Accumulation,
                                                                                     "Accumulation of rainfall or snowmelt",
                                                                                     RS.CLMDOC_RAINFALL),
                                                             new EnumDbUI<CauseEnum>(CauseEnum.Alluvial,
                                                                                     "Alluvial fan overflow",
                                                                                     RS.CLMDOC_ALLUVIAL),
                                                             new EnumDbUI<CauseEnum>(CauseEnum.Stream,
                                                                                     "Stream, river, or lake overflow",
                                                                                     RS.CLMDOC_STRM_RIVER),
                                                             new EnumDbUI<CauseEnum>(CauseEnum.Tidal,
                                                                                     "Tidal water overflow",
                                                                                     RS.CLMDOC_TIDAL_WATER)
                        );

                return _causeList;
            }
        }

        public EnumDbUIList<CharacteristicEnum> CharacteristicList
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // This table holds five characteristics, including Mudflow. Through the interface
                // member for Characteristics, a stored Mudflow reaches Jalterel as Unknown.
                if (_characteristicList == null)
                    _characteristicList = new EnumDbUIList<CharacteristicEnum>(CharacteristicEnum.Erosion,
                                                                               new EnumDbUI<CharacteristicEnum>(
                                                                                   CharacteristicEnum.Erosion, "Erosion",
                                                                                   RS.CLMDOC_EROSION),
                                                                               new EnumDbUI<CharacteristicEnum>(
                                                                                   CharacteristicEnum.Low,
                                                                                   "Low velocity flow or ponding",
                                                                                   RS.CLMDOC_PONDING),
                                                                               new EnumDbUI<CharacteristicEnum>(
                                                                                   CharacteristicEnum.Mudflow, "Mudflow",
                                                                                   RS.CLMDOC_MUD),
                                                                               new EnumDbUI<CharacteristicEnum>(
                                                                                   CharacteristicEnum.Velocity,
                                                                                   "Velocity flow", RS.CLMDOC_VELOCITY),
                                                                               new EnumDbUI<CharacteristicEnum>(
                                                                                   CharacteristicEnum.Wave,
                                                                                   "Wave action", RS.CLMDOC_WAVE)
                        );

                return _characteristicList;
            }
        }

        public EnumDbUIList<FloodingEnum> FloodingList
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // There are only two entries, Yes and No. The Yes text asks for a cause of loss,
                // but nothing in this class requires Cause to be set when Flooding is Yes.
                if (_floodingList == null)
                    _floodingList = new EnumDbUIList<FloodingEnum>(FloodingEnum.Yes,
                                                                   new EnumDbUI<FloodingEnum>(FloodingEnum.Yes,
                                                                                              "Yes, Indicate Cause of Loss.",
                                                                                              RS.CLMDOC_YES_CAUSE),
                                                                   new EnumDbUI<FloodingEnum>(FloodingEnum.No, "No",
                                                                                              RS.CLMDOC_NO)
                        );

                return _floodingList;
            }
        }

        /// <summary>
        /// The four double readings, appt and main, each exterior and interior, each map to one
        /// attribute. They are written as given, with no range check in this class.
        /// </summary>
        public double ApptExterior
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadDouble(ATTR_APPTEXT); }

            set { Write(ATTR_APPTEXT, value); }
        }

        public double ApptInterior
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadDouble(ATTR_APPTINT); }

            set { Write(ATTR_APPTINT, value); }
        }

        public CauseEnum Cause
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return CauseList.GetEnumValue(ReadString(ATTR_CAUSE)); }

            set { Write(ATTR_CAUSE, CauseList.GetDbValue(value)); }
        }

        /// <summary>
        /// The interface member for Characteristics converts this value by name rather than by
        /// number. Reading Mudflow therefore yields Jalterel's Unknown. Setting a Jalterel value
        /// whose name has no match here makes Enum.Parse throw ArgumentException.
        /// </summary>
        public CharacteristicEnum Characteristics
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return CharacteristicList.GetEnumValue(ReadString(ATTR_CHARACT)); }

            set { Write(ATTR_CHARACT, CharacteristicList.GetDbValue(value)); }
        }

        public bool DamFailure
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadBool(ATTR_DAMFAIL); }

            set { Write(ATTR_DAMFAIL, value); }
        }

        /// <summary>
        /// Entered is marked NotNull while Receeded is not. WaterRemained calls Receeded.Subtract,
        /// so it needs Receeded to return an object.
        /// </summary>
        [NotNull]
        public XWDateTime Entered
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadDateTime(ATTR_ENTERED); }

            set { Write(ATTR_ENTERED, value); }
        }

        public FloodingEnum Flooding
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return FloodingList.GetEnumValue(ReadString(ATTR_FLOODING)); }

            set { Write(ATTR_FLOODING, FloodingList.GetDbValue(value)); }
        }

        public double MainExterior
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadDouble(ATTR_MAINEXT); }

            set { Write(ATTR_MAINEXT, value); }
        }

        public double MainInterior
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadDouble(ATTR_MAININT); }

            set { Write(ATTR_MAININT, value); }
        }

        public XWDateTime Receeded
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadDateTime(ATTR_RECEEDED); }

            set { Write(ATTR_RECEEDED, value); }
        }

        public bool UnnaturalCause
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadBool(ATTR_UNNATURAL); }

            set { Write(ATTR_UNNATURAL, value); }
        }

        public double WaterRemained
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return Receeded.Subtract(Entered).TotalHours; }
        }

        /// <summary>
        /// These are element and attribute names as stored, spelling included: receeded backs
        /// Receeded. Renaming one would stop existing documents from reading back into its
        /// property.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ORIGIN");
        internal static readonly XMLTag ATTR_APPTEXT = XMLTagStrings.GetTag("apptExt");
        internal static readonly XMLTag ATTR_APPTINT = XMLTagStrings.GetTag("apptInt");
        internal static readonly XMLTag ATTR_CAUSE = XMLTagStrings.GetTag("cause");
        internal static readonly XMLTag ATTR_CHARACT = XMLTagStrings.GetTag("characteristics");
        internal static readonly XMLTag ATTR_DAMFAIL = XMLTagStrings.GetTag("damFailure");
        internal static readonly XMLTag ATTR_ENTERED = XMLTagStrings.GetTag("entered");
        internal static readonly XMLTag ATTR_FLOODING = XMLTagStrings.GetTag("flooding");
        internal static readonly XMLTag ATTR_MAINEXT = XMLTagStrings.GetTag("mainExt");
        internal static readonly XMLTag ATTR_MAININT = XMLTagStrings.GetTag("mainInt");
        internal static readonly XMLTag ATTR_RECEEDED = XMLTagStrings.GetTag("receeded");
        internal static readonly XMLTag ATTR_UNNATURAL = XMLTagStrings.GetTag("unnatural");

        /// <summary>
        /// Per-instance caches for the lazy enum tables. They hold only fixed entries and no
        /// document data.
        /// </summary>
        private EnumDbUIList<CauseEnum> _causeList;
        private EnumDbUIList<CharacteristicEnum> _characteristicList;
        private EnumDbUIList<FloodingEnum> _floodingList;

        /// <summary>
        /// Tells the XactDoc base which element this class owns, the same ORIGIN tag the
        /// constructors pass down.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }
    }
}
