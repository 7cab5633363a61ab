/*
 * Wraps the tax elements of a vendor line item: VenLineItemTaxDoc maps one Tax element with its
 * name and amount, and VenLineItemTaxesDoc is the Taxes container that holds those items as
 * children. Both read and write attributes straight through the XactDoc base, and a tax item is
 * built detached and then attached with Append.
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
    /// One Tax element; it offers only default and copy constructors, so it gains a parent only
    /// when appended to a Taxes container.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class VenLineItemTaxDoc :
        XactDoc
    {
        #region Construction

        public VenLineItemTaxDoc()
            : base(TAG_NAME)
        { }

        public VenLineItemTaxDoc(VenLineItemTaxDoc peer)
            : base(peer)
        { }

        private static readonly XMLTag TAG_NAME =
            XMLTagStrings.GetTag("Tax");

        private static readonly XMLTag ATTR_NAME =
            XMLTagStrings.GetTag("name");

        private static readonly XMLTag ATTR_AMOUNT =
            XMLTagStrings.GetTag("amount");

        protected override XMLTag EleTag
        { get { return TAG_NAME; } }

        #endregion

        #region Item data

        public string Name
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
             TypeOfData = TypeOfData.type_string,
             Use = SchemaUsage.required,
             Documentation = "The name of the tax.",
             RequiresReview = true)]
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        public double Amount
        {
            // The schema forbids negatives and caps the value at 999999999.99 with two decimals;
            // these limits are declared on the getter, not checked by the setter.
            [SchemaMethod(SchemaType = SchemaType.Attribute,
             TypeOfData = TypeOfData.type_double,
             MaxInclusive = 999999999.99, FractionDigits = 2,
             AllowNeg = false, Use = SchemaUsage.required,
             Documentation = "The amount of the tax from this item.",
             RequiresReview = true)]
            get { return ReadDoubleLocalized(ATTR_AMOUNT); }
            set { WriteLocalizedEmptyIsSig(ATTR_AMOUNT, value); }
        }

        #endregion
    }

    /// <summary>
    /// Container for tax items, which can also be created directly under a parent XactDoc.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    [SchemaElement(AsContainerInSchemaFor =
        "GEN:Ixrerio.Data.ProjDoc.VenLineItemTaxDoc")]
    public class VenLineItemTaxesDoc :
        XactDoc
    {
        #region Construction

        public VenLineItemTaxesDoc()
            : base(TAG_NAME)
        { }

        public VenLineItemTaxesDoc(VenLineItemTaxesDoc peer)
            : base(peer)
        { }

        public VenLineItemTaxesDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        private static readonly XMLTag TAG_NAME =
            XMLTagStrings.GetTag("Taxes");

        protected override XMLTag EleTag
        { get { return TAG_NAME; } }

        public int Count
        {
            // Read from GetChildCount each time and excluded from the schema since it is derived
            // from the children.
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return GetChildCount(); }
        }

        #endregion

        /// <summary>
        /// Typed so that only VenLineItemTaxDoc children can be added through this class.
        /// </summary>
        public void Append(VenLineItemTaxDoc taxItem)
        { AppendChild(taxItem); }

        /// <summary>
        /// Typed wrapper over the base Assign for another Taxes container.
        /// </summary>
        public void Assign(VenLineItemTaxesDoc peer)
        { base.Assign(peer); }
    }
}
