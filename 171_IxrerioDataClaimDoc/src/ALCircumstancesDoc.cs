/*
 * Exposes the circumstances part of a claim as typed properties over one XML element named
 * CIRCUMSTANCES, with element storage inherited from XactDoc. Every getter and setter goes through
 * the base ReadDouble, ReadBool, ReadInt, ReadString and Write calls, keyed by the static XMLTag
 * fields at the bottom, so attribute values are not cached in this class. The residence type is
 * the one attribute with two views. One is a string view that converts what it reads. The other is
 * an enum view that maps through a lookup list built on first use. The SchemaMethod attributes on
 * the getters describe how each property appears in a generated schema.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ClaimDoc
{
    /// <summary>
    /// Implements the project-level IALCircumstancesDoc interface, so callers can work through that
    /// interface while every read and write still goes through the XactDoc base.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ALCircumstancesDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IALCircumstancesDoc
    {
        /// <summary>
        /// Creates a standalone element with TAG_NAME; EleTag returns the same field, so the
        /// element name is defined in one place.
        /// </summary>
        public ALCircumstancesDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Builds from another instance of the same type; what is shared with or taken from the
        /// peer is decided by the XactDoc base.
        /// </summary>
        public ALCircumstancesDoc(ALCircumstancesDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Passes the parent together with TAG_NAME to the base, so the element name matches the
        /// parameterless form.
        /// </summary>
        public ALCircumstancesDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

      
        public EnumDbUIList<ResidenceTypeEnum> ResidenceTypeList
        {
            // Marked ExcludeFromSchema, so this lookup list serves the ResidenceType mappings and
            // is not a schema member.
            [SchemaMethod(ExcludeFromSchema= true)]
            get
            {
                // Built on first access and stored in _residenceTypeList, so later reads return
                // the same list object. The first argument is default(ResidenceTypeEnum), followed
                // by three entries that each pair an enum value with a string and an RS resource.
                // A new residence kind needs an entry here, or the ResidenceType getter and setter
                // have nothing to map it through.
                return (_residenceTypeList == null ? _residenceTypeList = new EnumDbUIList<ResidenceTypeEnum>(default(ResidenceTypeEnum), new EnumDbUI<ResidenceTypeEnum>(ResidenceTypeEnum.Family, "1 family", RS.CLMDOC_FAM), new EnumDbUI<ResidenceTypeEnum>(ResidenceTypeEnum.Duplex, "Duplex", RS.CLMDOC_DUP), new EnumDbUI<ResidenceTypeEnum>(ResidenceTypeEnum.Apartment, "Apartment", RS.CLMDOC_APT)) : _residenceTypeList);
            }
        }
        /// <summary>
        /// Backing cache for ResidenceTypeList; it stays null until that getter first runs.
        /// </summary>
        private EnumDbUIList<ResidenceTypeEnum> _residenceTypeList;

        public Double ACV
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                // Reads the acv attribute; how a missing or unparsable attribute becomes a Double
                // is left to the base ReadDouble, and the same holds for every Double property
                // here.
                return this.ReadDouble(ATTR_ACV);
            }
            set
            {
                this.Write(ATTR_ACV, value);
            }
        }

        public Double Contents
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_CONTENTS);
            }
            set
            {
                this.Write(ATTR_CONTENTS, value);
            }
        }

        public Boolean ContAgreed
        {
            // The schema declares this as type_xbool even though the property is a plain Boolean;
            // InsuredAgreed is declared the same way.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadBool(ATTR_CONT_AGREED);
            }
            set
            {
                this.Write(ATTR_CONT_AGREED, value);
            }
        }

        public Double EstimatedLoss
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_ESTIMATED_LOSS);
            }
            set
            {
                this.Write(ATTR_ESTIMATED_LOSS, value);
            }
        }

        public Double InsCarried
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_INS_CARRIED);
            }
            set
            {
                this.Write(ATTR_INS_CARRIED, value);
            }
        }

        public Boolean InsuredAgreed
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadBool(ATTR_INSURED_AGREED);
            }
            set
            {
                this.Write(ATTR_INSURED_AGREED, value);
            }
        }

        public String ResidenceTypeAsString
        {
            // This string view is the form of residenceType that goes into the schema, because
            // ResidenceType and ResidenceTypeList are both excluded.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                // The stored text passes through FinalRptDoc.Convert24iTo25 before it is returned,
                // but the setter writes its value unchanged, so a value written here may read back
                // in converted form.
                return FinalRptDoc.Convert24iTo25(this.ReadString(ATTR_RESIDENCE_TYPE));
            }
            set
            {
                this.Write(ATTR_RESIDENCE_TYPE, value);
            }
        }

        public ResidenceTypeEnum ResidenceType
        {
            // Enum view of the same residenceType attribute that ResidenceTypeAsString uses; a
            // write through either view changes what the other reads.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.optional, ExcludeFromSchema = true, RequiresReview = true)]
            get
            {
                // Looks up the raw stored string in ResidenceTypeList; unlike
                // ResidenceTypeAsString, it does not first pass the text through Convert24iTo25.
                return this.ResidenceTypeList.GetEnumValue(this.ReadString(ATTR_RESIDENCE_TYPE));
            }
            set
            {
                // Writes the string that ResidenceTypeList returns from GetDbValue, so the
                // attribute holds text that the getter can look up again in the same list.
                this.Write(ATTR_RESIDENCE_TYPE, this.ResidenceTypeList.GetDbValue(value));
            }
        }

        public Int32 NumOccupants
        {
            // Count attributes such as this one and NumRooms go through ReadInt, not ReadDouble,
            // so they hold whole numbers.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadInt(ATTR_NUM_OCCUPANTS);
            }
            set
            {
                this.Write(ATTR_NUM_OCCUPANTS, value);
            }
        }

        public Int32 NumRooms
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadInt(ATTR_NUM_ROOMS);
            }
            set
            {
                this.Write(ATTR_NUM_ROOMS, value);
            }
        }

        public Double RCV
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_RCV);
            }
            set
            {
                this.Write(ATTR_RCV, value);
            }
        }

        public Double RentalValue
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_RENTAL_VALUE);
            }
            set
            {
                this.Write(ATTR_RENTAL_VALUE, value);
            }
        }

        public String TimeToRestore
        {
            // Kept as free text rather than a number or a date, so no parsing happens in this
            // class on read or write.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadString(ATTR_TIME_TO_RESTORE);
            }
            set
            {
                this.Write(ATTR_TIME_TO_RESTORE, value);
            }
        }

        protected override XMLTag EleTag
        {
            // Returns TAG_NAME, the same tag the parameterless and parent constructors hand to the
            // base.
            get
            {
                return TAG_NAME;
            }
        }
        /// <summary>
        /// Element name for this document; the ATTR_ tags below name its attributes.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CIRCUMSTANCES");
        /// <summary>
        /// Shared by ResidenceTypeAsString and ResidenceType, which makes them two views of one
        /// stored value.
        /// </summary>
        internal static readonly XMLTag ATTR_RESIDENCE_TYPE = XMLTagStrings.GetTag("residenceType");
        /// <summary>
        /// Each tag is fetched once from XMLTagStrings during static initialization, and that same
        /// instance is used for every later read and write.
        /// </summary>
        internal static readonly XMLTag ATTR_ACV = XMLTagStrings.GetTag("acv");
        internal static readonly XMLTag ATTR_CONTENTS = XMLTagStrings.GetTag("contents");
        internal static readonly XMLTag ATTR_CONT_AGREED = XMLTagStrings.GetTag("contAgreed");
        internal static readonly XMLTag ATTR_ESTIMATED_LOSS = XMLTagStrings.GetTag("estimatedLoss");
        internal static readonly XMLTag ATTR_INS_CARRIED = XMLTagStrings.GetTag("insCarried");
        internal static readonly XMLTag ATTR_INSURED_AGREED = XMLTagStrings.GetTag("insuredAgreed");
        internal static readonly XMLTag ATTR_NUM_OCCUPANTS = XMLTagStrings.GetTag("numOccupants");
        internal static readonly XMLTag ATTR_NUM_ROOMS = XMLTagStrings.GetTag("numRooms");
        internal static readonly XMLTag ATTR_RCV = XMLTagStrings.GetTag("rcv");
        internal static readonly XMLTag ATTR_RENTAL_VALUE = XMLTagStrings.GetTag("rentalValue");
        internal static readonly XMLTag ATTR_TIME_TO_RESTORE = XMLTagStrings.GetTag("timeToRestore");
    }
}
