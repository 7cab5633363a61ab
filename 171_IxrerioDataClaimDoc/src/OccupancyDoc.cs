/*
 * Wraps the OCCUPANCY element of a claim document. Its basement, first, second and splitLevel
 * flags appear as bools, and its floor count appears as NumberOfFloorsEnum. Each property reads or
 * writes one attribute through the XactDoc helpers. The only other state is a cached table that
 * turns the floor enum into its stored string and back. The class also serves Jalterel's
 * IOccupancyDoc by casting between the two floor enums.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ClaimDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class OccupancyDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IOccupancyDoc
    {
        /// <summary>
        /// Both casts keep the underlying number. Jalterel's NumberOfFloorsEnum and the local one
        /// must therefore give One, Two and ThreeOrMore the same values for a floor count to
        /// survive the trip.
        /// </summary>
        Jalterel.Core.Project.NumberOfFloorsEnum Jalterel.Core.Project.ClaimDoc.IOccupancyDoc.Floors { get { return (Jalterel.Core.Project.NumberOfFloorsEnum)Floors; } set { Floors = (NumberOfFloorsEnum)value; } }

        /// <summary>
        /// Builds a standalone OCCUPANCY element. The peer overload copies through the XactDoc
        /// base, and the parent overload nests the element under another doc.
        /// </summary>
        public OccupancyDoc() : base(TAG_NAME) { }

        public OccupancyDoc([NotNull] OccupancyDoc peer) : base(peer) { }

        /// <summary>
        /// PreliminaryRptDoc.Occupancy calls this constructor to create the element beneath the
        /// report the first time it is read.
        /// </summary>
        public OccupancyDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

        public EnumDbUIList<NumberOfFloorsEnum> NumberOfFloorsList
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // Built once per instance on first access and then reused. Floors reads and writes
                // through this table, so the strings in these entries are the values kept in
                // stored documents. Changing them would stop values saved earlier from mapping
                // back to the enum.
                if (_numberOfFloorsList == null)
                    _numberOfFloorsList = new EnumDbUIList<NumberOfFloorsEnum>(NumberOfFloorsEnum.One,
                                                                               new EnumDbUI<NumberOfFloorsEnum>(
                                                                                   NumberOfFloorsEnum.One, "1", "1"),
                                                                               new EnumDbUI<NumberOfFloorsEnum>(
                                                                                   NumberOfFloorsEnum.Two, "2", "2"),
                                                                               new EnumDbUI<NumberOfFloorsEnum>(
                                                                                   NumberOfFloorsEnum.ThreeOrMore,
                                                                                   "3 or more", RS.CLMDOC_3_MORE));

                return _numberOfFloorsList;
            }
        }

        public bool Basement
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadBool(ATTR_BSMT); }

            set { Write(ATTR_BSMT, value); }
        }

        public bool First
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadBool(ATTR_FIRST); }

            set { Write(ATTR_FIRST, value); }
        }

        public NumberOfFloorsEnum Floors
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return NumberOfFloorsList.GetEnumValue(ReadString(ATTR_FLOORS)); }

            set { Write(ATTR_FLOORS, NumberOfFloorsList.GetDbValue(value)); }
        }

        public bool Second
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadBool(ATTR_SECOND); }

            set { Write(ATTR_SECOND, value); }
        }

        public bool SplitLevel
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadBool(ATTR_SPLIT); }

            set { Write(ATTR_SPLIT, value); }
        }

        private EnumDbUIList<NumberOfFloorsEnum> _numberOfFloorsList;

        /// <summary>
        /// These are element and attribute names as they appear in the stored document; renaming
        /// one would stop existing documents from reading back into its property.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("OCCUPANCY");
        internal static readonly XMLTag ATTR_BSMT = XMLTagStrings.GetTag("basement");
        internal static readonly XMLTag ATTR_FIRST = XMLTagStrings.GetTag("first");
        internal static readonly XMLTag ATTR_FLOORS = XMLTagStrings.GetTag("floors");
        internal static readonly XMLTag ATTR_SECOND = XMLTagStrings.GetTag("second");
        internal static readonly XMLTag ATTR_SPLIT = XMLTagStrings.GetTag("splitLevel");

        /// <summary>
        /// Tells the XactDoc base which element this class owns, the same tag the constructors pass
        /// down.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }
    }
}
