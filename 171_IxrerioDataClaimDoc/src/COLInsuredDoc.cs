/*
 * Holds an advised flag, its date, an attorney flag and an attorney name as attributes on an
 * element tagged INSURED. Each is read and written through the XactDoc base helpers under a static
 * XMLTag, and CauseOfLossDoc creates this element as its Insured child.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data.ClaimDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class COLInsuredDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.ICOLInsuredDoc
    {
        /// <summary>
        /// Interface view of DateAdvised as a DateTime: the getter unwraps the XWDateTime, and the
        /// setter wraps the value with SaveFormat.Date before the normal DateAdvised setter writes
        /// it.
        /// </summary>
        System.DateTime Jalterel.Core.Project.ClaimDoc.ICOLInsuredDoc.DateAdvised { get { return DateAdvised.DateTime; } set { DateAdvised = new XWDateTime(value, SaveFormat.Date); } }

        public COLInsuredDoc() : base(TAG_NAME)
        {
        }

        public COLInsuredDoc([NotNull] COLInsuredDoc peer) : base(peer)
        {
        }

        public COLInsuredDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("INSURED");

        /// <summary>
        /// Advised and DateAdvised are separate attributes, so setting one does not change the
        /// other.
        /// </summary>
        public bool Advised
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_ADVISED); }
            set { Write(ATTR_ADVISED, value); }
        }

        internal static readonly XMLTag ATTR_ADVISED = XMLTagStrings.GetTag("advised");

        /// <summary>
        /// The attorney name string and the HasAttorney flag are stored independently, so a name
        /// can be present while the flag reads false.
        /// </summary>
        [NotNull]
        public string Attorney
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_ATTY); }
            set { Write(ATTR_ATTY, value); }
        }

        internal static readonly XMLTag ATTR_ATTY = XMLTagStrings.GetTag("attorney");

        [NotNull]
        public XWDateTime DateAdvised
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDate(ATTR_DATE); }
            set { WriteDate(ATTR_DATE, value); }
        }

        internal static readonly XMLTag ATTR_DATE = XMLTagStrings.GetTag("date");

        public bool HasAttorney
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_HASATTY); }
            set { Write(ATTR_HASATTY, value); }
        }

        internal static readonly XMLTag ATTR_HASATTY = XMLTagStrings.GetTag("hasAttorney");

        /// <summary>
        /// Returns TAG_NAME for the base class, the same tag the constructors pass.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }
    }
}
