/*
 * Exposes the attributes of a GR_ENCLOSURES element as typed properties: five numbered enclosure
 * flags, each with a free-text description, a set of flags for named kinds of enclosure, and a
 * photo count. Each property reads and writes one attribute through the inherited ReadBool,
 * ReadString, ReadInt and Write helpers, keyed by a static XMLTag. No values are kept in fields of
 * this class, so every get goes back to the element. GeneralLossRptDoc creates an instance under
 * itself through its NewEnclosures property.
 */
using System;
using Core.Sys;
using System.Xml.XPath;


namespace Ixrerio.Data.ClaimDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class GREnclosuresDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IGREnclosuresDoc
    {
        /// <summary>
        /// Tags are resolved once, when the type is initialized, and all instances share them. The
        /// strings passed to GetTag are the attribute names in the stored XML, so editing one
        /// changes what is read and written.
        /// </summary>
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("GR_ENCLOSURES");
        static private readonly XMLTag ATTR_ENCL_1 = XMLTagStrings.GetTag("encl1");
        static private readonly XMLTag ATTR_ENCL_1_DESC = XMLTagStrings.GetTag("enclDesc1");
        static private readonly XMLTag ATTR_ENCL_2 = XMLTagStrings.GetTag("encl2");
        static private readonly XMLTag ATTR_ENCL_2_DESC = XMLTagStrings.GetTag("enclDesc2");
        static private readonly XMLTag ATTR_ENCL_3 = XMLTagStrings.GetTag("encl3");
        static private readonly XMLTag ATTR_ENCL_3_DESC = XMLTagStrings.GetTag("enclDesc3");
        static private readonly XMLTag ATTR_ENCL_4 = XMLTagStrings.GetTag("encl4");
        static private readonly XMLTag ATTR_ENCL_4_DESC = XMLTagStrings.GetTag("enclDesc4");
        static private readonly XMLTag ATTR_ENCL_5 = XMLTagStrings.GetTag("encl5");
        /// <summary>
        /// The fifth description uses encl5Desc, while descriptions one to four use enclDescN. The
        /// string is matched exactly, so making it match the others would change the attribute name
        /// that existing data carries.
        /// </summary>
        static private readonly XMLTag ATTR_ENCL_5_DESC = XMLTagStrings.GetTag("encl5Desc");
        static private readonly XMLTag ATTR_ENCL_ESTIMATE = XMLTagStrings.GetTag("enclEst");
        static private readonly XMLTag ATTR_ENCL_SOL = XMLTagStrings.GetTag("enclSOL");
        static private readonly XMLTag ATTR_ENCL_REP_COST_REPORT = XMLTagStrings.GetTag("enclRCR");
        static private readonly XMLTag ATTR_ENCL_BILL_SERVICES = XMLTagStrings.GetTag("enclBillServ");
        static private readonly XMLTag ATTR_ENCL_PHOTOS = XMLTagStrings.GetTag("enclPhotos");
        static private readonly XMLTag ATTR_ENCL_DIAGRAMS = XMLTagStrings.GetTag("enclDiagrams");
        static private readonly XMLTag ATTR_ENCL_FLOOR_PLAN = XMLTagStrings.GetTag("enclFloorPlan");
        static private readonly XMLTag ATTR_ENCL_CONT_EST = XMLTagStrings.GetTag("enclContEst");
        static private readonly XMLTag ATTR_ENCL_CONT_INV = XMLTagStrings.GetTag("enclContInv");
        static private readonly XMLTag ATTR_ENCL_RECEIPTS = XMLTagStrings.GetTag("enclReceipts");
        /// <summary>
        /// This is the only integer attribute here; every other tag in this class backs a bool or
        /// string property.
        /// </summary>
        static private readonly XMLTag ATTR_ENCL_NUM_PHOTOS = XMLTagStrings.GetTag("enclNumPhotos");

        /// <summary>
        /// Passes only the element tag to the base, with no parent document.
        /// </summary>
        public GREnclosuresDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Builds from another GREnclosuresDoc through the base peer constructor; the peer must not
        /// be null.
        /// </summary>
        public GREnclosuresDoc([NotNull] GREnclosuresDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// GeneralLossRptDoc.NewEnclosures uses this constructor and passes itself as the parent.
        /// The tag is always GR_ENCLOSURES.
        /// </summary>
        public GREnclosuresDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Enclosure1 to Enclosure5 pair with EnclosureDesc1 to EnclosureDesc5 by number. Nothing
        /// in this class ties a flag to its description, so each is read and written independently.
        /// </summary>
        public bool Enclosure1
        {
            // The schema metadata sits on the getter, not on the property: a required boolean
            // attribute flagged for review. Every getter below has the same shape, with its own
            // data type.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (base.ReadBool(ATTR_ENCL_1)); }
            set { base.Write(ATTR_ENCL_1, value); }
        }

        public bool Enclosure2
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (base.ReadBool(ATTR_ENCL_2)); }
            set { base.Write(ATTR_ENCL_2, value); }
        }

        public bool Enclosure3
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (base.ReadBool(ATTR_ENCL_3)); }
            set { base.Write(ATTR_ENCL_3, value); }
        }

        public bool Enclosure4
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (base.ReadBool(ATTR_ENCL_4)); }
            set { base.Write(ATTR_ENCL_4, value); }
        }

        public bool Enclosure5
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (base.ReadBool(ATTR_ENCL_5)); }
            set { base.Write(ATTR_ENCL_5, value); }
        }

        public string EnclosureDesc1
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (base.ReadString(ATTR_ENCL_1_DESC)); }
            set { base.Write(ATTR_ENCL_1_DESC, value); }
        }

        public string EnclosureDesc2
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (base.ReadString(ATTR_ENCL_2_DESC)); }
            set { base.Write(ATTR_ENCL_2_DESC, value); }
        }

        public string EnclosureDesc3
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (base.ReadString(ATTR_ENCL_3_DESC)); }
            set { base.Write(ATTR_ENCL_3_DESC, value); }
        }

        public string EnclosureDesc4
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (base.ReadString(ATTR_ENCL_4_DESC)); }
            set { base.Write(ATTR_ENCL_4_DESC, value); }
        }

        public string EnclosureDesc5
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (base.ReadString(ATTR_ENCL_5_DESC)); }
            set { base.Write(ATTR_ENCL_5_DESC, value); }
        }

        /// <summary>
        /// From here on the flags name fixed kinds of enclosure rather than numbered slots. Each
        /// maps to its own abbreviated attribute, such as enclSOL for StatementOfLoss and enclRCR
        /// for ReplacementCostReport.
        /// </summary>
        public bool Estimate
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (base.ReadBool(ATTR_ENCL_ESTIMATE)); }
            set { base.Write(ATTR_ENCL_ESTIMATE, value); }
        }

        public bool StatementOfLoss
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (base.ReadBool(ATTR_ENCL_SOL)); }
            set { base.Write(ATTR_ENCL_SOL, value); }
        }

        public bool ReplacementCostReport
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (base.ReadBool(ATTR_ENCL_REP_COST_REPORT)); }
            set { base.Write(ATTR_ENCL_REP_COST_REPORT, value); }
        }

        public bool BillForServices
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (base.ReadBool(ATTR_ENCL_BILL_SERVICES)); }
            set { base.Write(ATTR_ENCL_BILL_SERVICES, value); }
        }

        public bool Photos
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (base.ReadBool(ATTR_ENCL_PHOTOS)); }
            set { base.Write(ATTR_ENCL_PHOTOS, value); }
        }

        /// <summary>
        /// The photo count is stored apart from the Photos flag, and neither setter updates the
        /// other. A caller can therefore set Photos to false while NumPhotos stays nonzero.
        /// </summary>
        public int NumPhotos
        {
            // Declared as type_integer and read with ReadInt, unlike the xbool flags around it.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (base.ReadInt(ATTR_ENCL_NUM_PHOTOS)); }
            set { base.Write(ATTR_ENCL_NUM_PHOTOS, value); }
        }

        public bool Diagrams
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (base.ReadBool(ATTR_ENCL_DIAGRAMS)); }
            set { base.Write(ATTR_ENCL_DIAGRAMS, value); }
        }

        public bool FloorPlan
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (base.ReadBool(ATTR_ENCL_FLOOR_PLAN)); }
            set { base.Write(ATTR_ENCL_FLOOR_PLAN, value); }
        }

        public bool ContractorsEstimate
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (base.ReadBool(ATTR_ENCL_CONT_EST)); }
            set { base.Write(ATTR_ENCL_CONT_EST, value); }
        }

        public bool ContractorsInvoice
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (base.ReadBool(ATTR_ENCL_CONT_INV)); }
            set { base.Write(ATTR_ENCL_CONT_INV, value); }
        }

        public bool Receipts
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (base.ReadBool(ATTR_ENCL_RECEIPTS)); }
            set { base.Write(ATTR_ENCL_RECEIPTS, value); }
        }
    }
}
