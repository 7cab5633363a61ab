/*
 * Wraps the Component and Labor elements of a vendor line item. VenCompDoc exposes the code,
 * description, quantity, unit, unit price and total of one component as attributes. VenLaborDoc
 * holds components as child elements and also carries its own labor and labor-hours totals as
 * attributes. Every value is read and written straight through the XactDoc base and nothing is
 * computed here, so totals are stored exactly as callers set them. Components are attached with
 * VenLaborDoc.Append and counted with its Count.
 */
#region Namespaces

using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

#endregion

namespace Ixrerio.Data
{
    /// <summary>
    /// One Component element; besides the default and copy constructors it can be created directly
    /// under a parent XactDoc.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class VenCompDoc :
        XactDoc
    {
        #region Construction

        public VenCompDoc()
            : base(TAG_NAME)
        { }

        public VenCompDoc(VenCompDoc peer)
            : base(peer)
        { }

        public VenCompDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        /// <summary>
        /// Shared per-type tags; EleTag returns TAG_NAME so the base knows this element as
        /// Component.
        /// </summary>
        private static readonly XMLTag TAG_NAME =
            XMLTagStrings.GetTag("Component");

        private static readonly XMLTag ATTR_CODE =
            XMLTagStrings.GetTag("code");

        private static readonly XMLTag ATTR_DESC =
            XMLTagStrings.GetTag("desc");

        private static readonly XMLTag ATTR_QTY =
            XMLTagStrings.GetTag("quantity");

        private static readonly XMLTag ATTR_UNIT =
            XMLTagStrings.GetTag("unit");

        private static readonly XMLTag ATTR_UNIT_PRICE =
            XMLTagStrings.GetTag("unitPrice");

        private static readonly XMLTag ATTR_TOTAL =
            XMLTagStrings.GetTag("total");

        protected override XMLTag EleTag
        { get { return TAG_NAME; } }

        #endregion

        #region Item data

        public string Code
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
             TypeOfData = TypeOfData.type_string,
             Use = SchemaUsage.required,
             Documentation = "The code of the component.",
             RequiresReview = true)]
            get { return ReadString(ATTR_CODE); }
            set { Write(ATTR_CODE, value); }
        }

        public string Desc
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
             TypeOfData = TypeOfData.type_string,
             Use = SchemaUsage.required,
             Documentation = "A description of the component.",
             RequiresReview = true)]
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }

        public double Quantity
        {
            // Non-negative, at most 999999999.99 and two fraction digits are declared in the
            // schema attribute only; the setter passes any double on to WriteLocalizedEmptyIsSig.
            [SchemaMethod(SchemaType = SchemaType.Attribute,
             TypeOfData = TypeOfData.type_double,
             MaxInclusive = 999999999.99, FractionDigits = 2,
             AllowNeg = false, Use = SchemaUsage.required,
             Documentation = "The quantity of the component.",
             RequiresReview = true)]
            get { return ReadDoubleLocalized(ATTR_QTY); }
            set { WriteLocalizedEmptyIsSig(ATTR_QTY, value); }
        }

        public string Unit
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
             TypeOfData = TypeOfData.type_string,
             Use = SchemaUsage.required,
             Documentation = "A unit of the component.",
             RequiresReview = true)]
            get { return ReadString(ATTR_UNIT); }
            set { Write(ATTR_UNIT, value); }
        }

        public double UnitPrice
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
             TypeOfData = TypeOfData.type_double,
             MaxInclusive = 999999999.99, FractionDigits = 2,
             AllowNeg = false, Use = SchemaUsage.required,
             Documentation = "The unit price for the component.",
             RequiresReview = true)]
            get { return ReadDoubleLocalized(ATTR_UNIT_PRICE); }
            set { WriteLocalizedEmptyIsSig(ATTR_UNIT_PRICE, value); }
        }

        public double Total
        {
            // Stored independently of Quantity and UnitPrice: after setting Quantity 3 and
            // UnitPrice 2.50, Total still holds whatever was last written until a caller sets 7.50
            // itself.
            [SchemaMethod(SchemaType = SchemaType.Attribute,
             TypeOfData = TypeOfData.type_double,
             MaxInclusive = 999999999.99, FractionDigits = 2,
             AllowNeg = false, Use = SchemaUsage.required,
             Documentation = "The total for the component.",
             RequiresReview = true)]
            get { return ReadDoubleLocalized(ATTR_TOTAL); }
            set { WriteLocalizedEmptyIsSig(ATTR_TOTAL, value); }
        }

        #endregion
    }

    /// <summary>
    /// The Labor element is both a holder of component children, as its SchemaElement attribute
    /// names it the container for VenCompDoc, and the owner of its own two total attributes.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    [SchemaElement(AsContainerInSchemaFor =
        "GEN:Ixrerio.Data.ProjDoc.VenCompDoc")]
    public class VenLaborDoc :
        XactDoc
    {
        #region Construction

        public VenLaborDoc()
            : base(TAG_NAME)
        { }

        public VenLaborDoc(VenLaborDoc peer)
            : base(peer)
        { }

        public VenLaborDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        private static readonly XMLTag TAG_NAME =
            XMLTagStrings.GetTag("Labor");

        /// <summary>
        /// These attribute names differ from the component's total tag, so labor totals and
        /// component totals stay separate attributes.
        /// </summary>
        private static readonly XMLTag ATTR_LAB_TOTAL =
            XMLTagStrings.GetTag("laborTotal");

        private static readonly XMLTag ATTR_LAB_HOURS_TOTAL =
            XMLTagStrings.GetTag("laborHoursTotal");

        protected override XMLTag EleTag
        { get { return TAG_NAME; } }

        public int Count
        {
            // Computed from GetChildCount on each read and kept out of the schema because it is
            // derived, not stored.
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return GetChildCount(); }
        }

        #endregion

        #region Item data

        public double Total
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
             TypeOfData = TypeOfData.type_double,
             MaxInclusive = 999999999.99, FractionDigits = 2,
             AllowNeg = false, Use = SchemaUsage.required,
             Documentation = "The total for labor.",
             RequiresReview = true)]
            get { return ReadDoubleLocalized(ATTR_LAB_TOTAL); }
            // Marked significant, like the hours total, so a zero labor total
            // is still written out.
            set { WriteLocalizedEmptyIsSig(ATTR_LAB_TOTAL, value); }
        }

        public double TotalHours
        {
            // Like Total, a stored figure that is not summed from the component children.
            [SchemaMethod(SchemaType = SchemaType.Attribute,
             TypeOfData = TypeOfData.type_double,
             MaxInclusive = 999999999.99, FractionDigits = 2,
             AllowNeg = false, Use = SchemaUsage.required,
             Documentation = "The total for labor hours.",
             RequiresReview = true)]
            get { return ReadDoubleLocalized(ATTR_LAB_HOURS_TOTAL); }
            set { WriteLocalizedEmptyIsSig(ATTR_LAB_HOURS_TOTAL, value); }
        }

        #endregion

        /// <summary>
        /// Only VenCompDoc can be appended, which keeps the children of a Labor element to
        /// components.
        /// </summary>
        public void Append(VenCompDoc compItem)
        { AppendChild(compItem); }

        /// <summary>
        /// Typed wrapper over the base Assign, restricting the source to another VenLaborDoc.
        /// </summary>
        public void Assign(VenLaborDoc peer)
        { base.Assign(peer); }
    }
}
