/*
 * Provides typed access to a set of amount attributes, each a double, on an element whose tag is
 * chosen by the caller rather than fixed by the class. This lets the same class stand for
 * different amount elements. Each constructor stores the tag in a private field, and the
 * overridden EleTag returns that field. AmountsExDoc adds the ale and frv amounts and repeats the
 * same tag handling with its own field. Total is read and written like any other attribute, and
 * nothing here derives it from the other amounts.
 */
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
    /// <summary>Amounts Document.</summary> 
    [ClassCertified(NoMonetaryCalculations = true)]
    public class AmountsDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IAmountsDoc
    {
        /// <summary>
        /// Attribute names for the base amounts. Every property on AmountsDoc maps one-to-one to
        /// one of these tags.
        /// </summary>
        internal static readonly XMLTag ATTR_APS            = XMLTagStrings.GetTag("aps");
        internal static readonly XMLTag ATTR_BLDG           = XMLTagStrings.GetTag("building");
        internal static readonly XMLTag ATTR_CNTS           = XMLTagStrings.GetTag("contents");
        internal static readonly XMLTag ATTR_OTHER          = XMLTagStrings.GetTag("other");
        /// <summary>
        /// Total has its own attribute and is stored independently. Changing Building or Contents
        /// does not update it.
        /// </summary>
        internal static readonly XMLTag ATTR_TOTAL          = XMLTagStrings.GetTag("total");
        /// <summary>
        /// The comm1 to comm4 and commOther tags hold five separate amounts that share no
        /// computation.
        /// </summary>
        internal static readonly XMLTag ATTR_COMM1          = XMLTagStrings.GetTag("comm1");
        internal static readonly XMLTag ATTR_COMM2          = XMLTagStrings.GetTag("comm2");
        internal static readonly XMLTag ATTR_COMM3          = XMLTagStrings.GetTag("comm3");
        internal static readonly XMLTag ATTR_COMM4          = XMLTagStrings.GetTag("comm4");
        internal static readonly XMLTag ATTR_COMMOTHER      = XMLTagStrings.GetTag("commOther");

        /// <summary>
        /// Holds the element tag given at construction, because this class has no fixed TAG_NAME.
        /// EleTag returns this field.
        /// </summary>
        private readonly XMLTag _tag;

        /// <summary>Constructor / Default.</summary>
        public AmountsDoc(XMLTag tag)
            : base(tag)
        {
            // The same tag goes to the base constructor and into _tag, so EleTag reports the name
            // the element was created with.
            _tag = tag;
        }

        /// <summary>Constructor / Copy.</summary>
        public AmountsDoc(AmountsDoc peer)
            : base(peer)
        {
            // The copy takes the peer's EleTag, which is the peer's _tag. For example, a copy of
            // an AmountsDoc built with a tag T also reports T.
            _tag = peer.EleTag;
        }

        /// <summary>Constructor / Positional.</summary>
        public AmountsDoc(XactDoc parent, XMLTag tag)
            : base(parent, tag)
        {
            // The positional constructor passes the parent and tag to the base and keeps the tag
            // for EleTag.
            _tag = tag;
        }

        /// <summary>APS</summary>
        public double APS 
        {
            // All amount properties are optional double attributes, read through ReadDouble and
            // written through Write, with no rounding or range checks here.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadDouble(ATTR_APS); }
            set { base.Write(ATTR_APS, value);      }
        }

        /// <summary>Building</summary>
        public double Building 
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadDouble(ATTR_BLDG); }
            set { base.Write(ATTR_BLDG, value);      }
        }

        /// <summary>Contents.</summary>
        public double Contents 
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadDouble(ATTR_CNTS); }
            set { base.Write(ATTR_CNTS, value);      }
        }

        /// <summary>Other</summary>
        public double Other
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadDouble(ATTR_OTHER); }
            set { base.Write(ATTR_OTHER, value);      }
        }

        /// <summary>Comm1.</summary>
        public double Comm1
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadDouble(ATTR_COMM1); }
            set { base.Write(ATTR_COMM1, value);      }
        }

        /// <summary>Comm2.</summary>
        public double Comm2
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadDouble(ATTR_COMM2); }
            set { base.Write(ATTR_COMM2, value);      }
        }

        /// <summary>Comm3.</summary>
        public double Comm3
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadDouble(ATTR_COMM3); }
            set { base.Write(ATTR_COMM3, value);      }
        }

        /// <summary>Comm4.</summary>
        public double Comm4
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadDouble(ATTR_COMM4); }
            set { base.Write(ATTR_COMM4, value);      }
        }
        
        /// <summary>Comm Other</summary>
        public double CommOther 
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadDouble(ATTR_COMMOTHER); }
            set { base.Write(ATTR_COMMOTHER, value);      }
        }

        /// <summary>Total</summary>
        public double Total 
        {
            // Stored as entered. Callers that need Total to match the parts must set it
            // themselves.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadDouble(ATTR_TOTAL); }
            set { base.Write(ATTR_TOTAL, value);      }
        }

        /// <summary>Tag name.</summary>
        protected override XMLTag EleTag { get { return _tag; } }
    }

    /// <summary>Extended amounts document.</summary> 
    [ClassCertified(NoMonetaryCalculations = true)]
    public class AmountsExDoc : AmountsDoc, Jalterel.Core.Project.ClaimDoc.IAmountsExDoc
    {
        /// <summary>
        /// Extra attributes that only the extended document uses, on top of the inherited
        /// AmountsDoc tags.
        /// </summary>
        internal static readonly XMLTag ATTR_ALE            = XMLTagStrings.GetTag("ale");
        internal static readonly XMLTag ATTR_FRV            = XMLTagStrings.GetTag("frv");

        /// <summary>
        /// Separate from the base's private _tag because private fields are not visible to derived
        /// classes. The override below returns this copy.
        /// </summary>
        private readonly XMLTag _tag;

        /// <summary>Constructor / Default.</summary>
        public AmountsExDoc(XMLTag tag) 
            : base(tag) 
        {
            // Sets both this class's _tag and, through the base constructor, the base's _tag to
            // the same value.
            _tag = tag;
        }

        /// <summary>Constructor / Copy.</summary>
        public AmountsExDoc(AmountsExDoc peer) 
            : base(peer) 
        {
            // peer.EleTag resolves to the AmountsExDoc override, so the copy reuses the peer's
            // element tag.
            _tag = peer.EleTag;
        }

        /// <summary>Constructor / Positional.</summary>
        public AmountsExDoc(XactDoc parent, XMLTag tag) 
            : base(parent, tag) 
        {
            _tag = tag;
        }

        /// <summary>ALE</summary>
        public double ALE 
        {
            // Same optional-double pattern as the inherited amounts, keyed by ale.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadDouble(ATTR_ALE); }
            set { base.Write(ATTR_ALE, value);      }
        }

        /// <summary>FRV.</summary>
        public double FRV 
        {
            // Keyed by frv and handled exactly like ALE.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadDouble(ATTR_FRV); }
            set { base.Write(ATTR_FRV, value);      }
        }

        /// <summary>Tag name.</summary>
        protected override XMLTag EleTag { get { return _tag; } }
    }
}
