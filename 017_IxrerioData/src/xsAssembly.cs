/*
 * Defines the XML wrappers for assemblies on a vendor line item. VenLineItemAssemblyDoc maps the
 * string and numeric attributes of one Assembly element, and VenLineItemAssembliesDoc is the
 * Assemblies container that holds such items as children. Every property reads and writes its
 * attribute straight through the XactDoc base, using a tag fetched once into a static field, so
 * neither class keeps a value of its own. An item is built on its own and then attached to a
 * container with Append, and the container's Count reports how many children it holds.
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
    /// One Assembly element. It has only a default and a copy constructor, with no parent
    /// constructor, so an item starts detached and is placed under a container through
    /// VenLineItemAssembliesDoc.Append.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class VenLineItemAssemblyDoc :
        XactDoc
    {
        #region Construction

        public VenLineItemAssemblyDoc()
            : base(TAG_NAME)
        { }

        public VenLineItemAssemblyDoc(VenLineItemAssemblyDoc peer)
            : base(peer)
        { }

        /// <summary>
        /// Tags are looked up once per type and shared by every instance; EleTag below hands
        /// TAG_NAME back to the base as this element's name.
        /// </summary>
        private static readonly XMLTag TAG_NAME =
            XMLTagStrings.GetTag("Assembly");

        private static readonly XMLTag ATTR_TYPE =
            XMLTagStrings.GetTag("type");

        private static readonly XMLTag ATTR_CODE =
            XMLTagStrings.GetTag("code");

        private static readonly XMLTag ATTR_DESC =
            XMLTagStrings.GetTag("desc");

        private static readonly XMLTag ATTR_YIELD =
            XMLTagStrings.GetTag("yield");

        private static readonly XMLTag ATTR_SUP_EV_CODE =
            XMLTagStrings.GetTag("supEventCode");

        private static readonly XMLTag ATTR_SUP_EV_PERC =
            XMLTagStrings.GetTag("supEventPerc");

        protected override XMLTag EleTag
        { get { return TAG_NAME; } }
        #endregion

        #region Item data

        public string Type
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
             TypeOfData = TypeOfData.type_string,
             Use = SchemaUsage.required,
             Documentation = "The type of the assembly.",
             RequiresReview = true)]
            get { return ReadString(ATTR_TYPE); }
            set { Write(ATTR_TYPE, value); }
        }

        public string Code
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
             TypeOfData = TypeOfData.type_string,
             Use = SchemaUsage.required,
             Documentation = "The code of the assembly.",
             RequiresReview = true)]
            get { return ReadString(ATTR_CODE); }
            set { Write(ATTR_CODE, value); }
        }

        public string Desc
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
             TypeOfData = TypeOfData.type_string,
             Use = SchemaUsage.required,
             Documentation = "A description of the assembly.",
             RequiresReview = true)]
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }

        /// <summary>
        /// The range, two fraction digits and non-negative rule live only in the schema attribute
        /// on the getter; nothing in the setter checks them, so a value such as -1.5 reaches
        /// WriteLocalizedEmptyIsSig unchanged.
        /// </summary>
        public double Yield
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
             TypeOfData = TypeOfData.type_double,
             MaxInclusive = 999999999.99, FractionDigits = 2,
             AllowNeg = false, Use = SchemaUsage.required,
             Documentation = "The direct yield of the assembly.",
             RequiresReview = true)]
            get { return ReadDoubleLocalized(ATTR_YIELD); }
            set { WriteLocalizedEmptyIsSig(ATTR_YIELD, value); }
        }

        public string SupEvCode
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
             TypeOfData = TypeOfData.type_string,
             Use = SchemaUsage.required,
             Documentation = "A supporting event percent of the assembly.",
             RequiresReview = true)]
            get { return ReadString(ATTR_SUP_EV_CODE); }
            set { Write(ATTR_SUP_EV_CODE, value); }
        }

        public double SupEvPercent
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
             TypeOfData = TypeOfData.type_double,
             MaxInclusive = 999999999.99, FractionDigits = 2,
             AllowNeg = false, Use = SchemaUsage.required,
             Documentation = "The supporting event percent of the assembly.",
             RequiresReview = true)]
            get { return ReadDoubleLocalized(ATTR_SUP_EV_PERC); }
            // Written with WriteLocalized, not the WriteLocalizedEmptyIsSig call that Yield uses,
            // so these two numeric attributes take different write paths.
            set { WriteLocalized(ATTR_SUP_EV_PERC, value); }
        }

        #endregion
    }

    [ClassCertified(NoMonetaryCalculations = true)]
    [SchemaElement(AsContainerInSchemaFor =
        "GEN:Ixrerio.Data.ProjDoc.VenLineItemAssemblyDoc")]
    public class VenLineItemAssembliesDoc :
        XactDoc
    {
        #region Construction

        public VenLineItemAssembliesDoc()
            : base(TAG_NAME)
        { }

        public VenLineItemAssembliesDoc(VenLineItemAssembliesDoc peer)
            : base(peer)
        { }

        /// <summary>
        /// Unlike the item class, the container can be created directly under a parent XactDoc with
        /// the Assemblies tag.
        /// </summary>
        public VenLineItemAssembliesDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        private static readonly XMLTag TAG_NAME =
            XMLTagStrings.GetTag("Assemblies");

        protected override XMLTag EleTag
        { get { return TAG_NAME; } }

        public int Count
        {
            // The value comes from GetChildCount at each read and is marked ExcludeFromSchema
            // because it is derived from the children, not stored as an attribute.
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return GetChildCount(); }
        }

        #endregion

        /// <summary>
        /// Accepts only VenLineItemAssemblyDoc, so nothing of another type can be added through
        /// this class.
        /// </summary>
        public void Append(VenLineItemAssemblyDoc asmItem)
        { AppendChild(asmItem); }

        /// <summary>
        /// Typed wrapper over the base Assign that limits the source to another Assemblies
        /// container.
        /// </summary>
        public void Assign(VenLineItemAssembliesDoc peer)
        { base.Assign(peer); }
    }
}
