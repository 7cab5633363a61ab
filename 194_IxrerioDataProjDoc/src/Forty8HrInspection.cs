/*
 * Wraps one XML element of a project document as typed properties: each getter reads and each
 * setter writes one attribute of that element, keyed by a static XMLTag looked up once when the
 * class is first used. The class keeps no instance fields, so all state lives in the XactDoc base.
 * The SchemaMethod attributes mark every property as an optional attribute that needs review.
 */
using System;
using Core.Sys;
namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class Forty8HrInspection : XactDoc
    {
        /// <summary>
        /// Element name shared by the parameterless and parent constructors and returned by EleTag,
        /// so the tag used to create the element and the tag reported for it stay the same.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FORTY8_HR_INS");

        /// <summary>
        /// Attribute keys, one per property below. Changing a string here changes the attribute
        /// name that is both written and read, so documents already saved under the old name would
        /// no longer match.
        /// </summary>
        private static readonly XMLTag ATTR_DATE_TIME_CREW_DISPATCHED = XMLTagStrings.GetTag("dtCrewDisp");
        private static readonly XMLTag ATTR_EMERGENCY_SERVICES = XMLTagStrings.GetTag("emServ");
        private static readonly XMLTag ATTR_CAUSE_DAMAGE = XMLTagStrings.GetTag("cause");
        private static readonly XMLTag ATTR_STRUCTURAL_DAMAGE = XMLTagStrings.GetTag("structural");
        private static readonly XMLTag ATTR_CONTENTS_DAMAGE = XMLTagStrings.GetTag("contents");
        private static readonly XMLTag ATTR_PRE_EXISTING = XMLTagStrings.GetTag("preExisting");
        private static readonly XMLTag ATTR_QUANTUM = XMLTagStrings.GetTag("quantum");
        private static readonly XMLTag ATTR_COMMENTS = XMLTagStrings.GetTag("comments");

        /// <summary>
        /// The parameterless constructor names the element with TAG_NAME. The peer constructor
        /// passes only the peer to the base, and the parent constructor passes the parent together
        /// with TAG_NAME.
        /// </summary>
        public Forty8HrInspection() : base(TAG_NAME) { }

        public Forty8HrInspection(Forty8HrInspection peer) : base(peer) { }

        public Forty8HrInspection(XactDoc parent) : base(parent, TAG_NAME) { }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Dispatch time is the only property read through ReadDateTime and written as an
        /// XWDateTime; all the others are plain strings. What an unset attribute yields is decided
        /// by the base readers.
        /// </summary>
        public XWDateTime DateTimeEmCrewDispatched
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, RequiresReview = true, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.optional)]
            get
            {
                return ReadDateTime(ATTR_DATE_TIME_CREW_DISPATCHED);
            }
            set
            {
                this.Write(ATTR_DATE_TIME_CREW_DISPATCHED, value);
            }
        }

        public string EmergencyServices
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, RequiresReview = true, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional)]
            get
            {
                return ReadString(ATTR_EMERGENCY_SERVICES);
            }
            set
            {
                this.Write(ATTR_EMERGENCY_SERVICES, value);
            }
        }

        public string CauseOfDamage
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, RequiresReview = true, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional)]
            get
            {
                return ReadString(ATTR_CAUSE_DAMAGE);
            }
            set
            {
                this.Write(ATTR_CAUSE_DAMAGE, value);
            }
        }

        public string StructuralDamage
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, RequiresReview = true, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional)]
            get
            {
                return ReadString(ATTR_STRUCTURAL_DAMAGE);
            }
            set
            {
                this.Write(ATTR_STRUCTURAL_DAMAGE, value);
            }
        }

        public string ContentsDamage
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, RequiresReview = true, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional)]
            get
            {
                return ReadString(ATTR_CONTENTS_DAMAGE);
            }
            set
            {
                this.Write(ATTR_CONTENTS_DAMAGE, value);
            }
        }

        public string PreExistingDamage
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, RequiresReview = true, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional)]
            get
            {
                return ReadString(ATTR_PRE_EXISTING);
            }
            set
            {
                this.Write(ATTR_PRE_EXISTING, value);
            }
        }

        /// <summary>
        /// Kept as a free string with no parsing or arithmetic here, which matches the class being
        /// certified as doing no monetary calculations.
        /// </summary>
        public string Quantum
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, RequiresReview = true, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional)]
            get
            {
                return ReadString(ATTR_QUANTUM);
            }
            set
            {
                this.Write(ATTR_QUANTUM, value);
            }
        }

        /// <summary>
        /// Exposed as AdditionalComments but stored under the comments attribute key. Setters hand
        /// values to Write unchecked, so any length or content rules are left to the base.
        /// </summary>
        public string AdditionalComments
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, RequiresReview = true, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional)]
            get
            {
                return ReadString(ATTR_COMMENTS);
            }
            set
            {
                this.Write(ATTR_COMMENTS, value);
            }
        }
    }
}
