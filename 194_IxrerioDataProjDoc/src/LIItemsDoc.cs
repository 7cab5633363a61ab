/*
 * Wraps the ITEMS element that holds a group's line items. Append adds item docs as children,
 * Count reports the child count from the base, and LineItemsTotal keeps the items' total as a
 * double attribute.
 */
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc {
    /// <summary>
    /// The schema lists GEN and SF item doc types as contents of this container, while Append
    /// accepts any LIItemDoc.
    /// </summary>
    [SchemaElement(AsContainerInSchemaFor = "GEN:Ixrerio.Data.ProjDoc.LIGenItemDoc|SF:Ixrerio.Data.ProjDoc.LISFItemDoc")]
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LIItemsDoc : XactDoc {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEMS");

        internal static readonly XMLTag ATTR_LINE_ITEMS_TOTAL = XMLTagStrings.GetTag("total");

        public LIItemsDoc() : base(TAG_NAME) {}

        public LIItemsDoc(LIItemsDoc peer)
            : base(peer) {}

        public LIItemsDoc(XactDoc parent) : base(parent, TAG_NAME) {}

        public int Count {
            [SchemaMethod(ExcludeFromSchema = true)]
            get {
                // Read-only and excluded from the schema; the value comes from GetChildCount on
                // each read.
                return (GetChildCount());
            }
        }

        public double LineItemsTotal {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_double,
                MaxInclusive   = 999999999.99,
                FractionDigits = 2,
                AllowNeg       = true,
                Use            = SchemaUsage.required,
                Documentation  = "Total of the line items.",
                RequiresReview = true)]
            get {
                // A stored figure only: it is not computed from the child items here, and AllowNeg
                // permits a negative total.
                return (ReadDouble(ATTR_LINE_ITEMS_TOTAL));
            }
            set {
                Write(ATTR_LINE_ITEMS_TOTAL, value);
            }
        }

        protected override XMLTag EleTag {
            get {
                return (TAG_NAME);
            }
        }

        /// <summary>
        /// Append a common item doc.  The doc must be stand alone.
        /// This doc takes ownership of the passed in doc.
        /// </summary>
        /// <param name="item">Item doc to append.</param>
        public void Append(LIItemDoc item) {
            AppendChild(item);
        }

        public void Assign(LIItemsDoc peer) {
            base.Assign(peer);
        }
    } // class
} // namespace
