/*
 * Wraps one XV_AUXILIARY_STRUCTURE element and exposes its attributes as typed properties. Each
 * getter reads one attribute and each setter writes one attribute through the XactDoc helpers
 * ReadBool, ReadInt, ReadDouble, ReadString and Write, so no property keeps a value of its own.
 * The static XMLTag fields at the end name the element and every attribute the properties use. The
 * public TagName lets XVAuxiliaryStructuresDoc count, fetch and remove these elements by tag. Most
 * descriptive fields come in pairs: a value and a matching ...Desc attribute.
 */
#region Using Directives

using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

#endregion Using Directives

namespace Ixrerio.Data.XV.XVDocs
{
    /// <summary>
    /// No property here does arithmetic. Total, RCV, ACV, Depreciation and the other doubles are
    /// returned exactly as ReadDouble gives them and are handed to the writers unchanged.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVAuxiliaryStructureDoc : XactDoc
    {
        #region Constructors

        /// <summary>
        /// Builds a detached element with the XV_AUXILIARY_STRUCTURE tag. The Get, GetFirst,
        /// GetNext and GetPrev methods of XVAuxiliaryStructuresDoc create one of these and let the
        /// base fill it from an existing child.
        /// </summary>
        public XVAuxiliaryStructureDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Copy constructor passed straight to the base. Unlike the other two constructors it
        /// passes no tag, so the base call with the peer decides what element this wrapper holds.
        /// </summary>
        public XVAuxiliaryStructureDoc(XVAuxiliaryStructureDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Creates the element under the given parent document, tagged with TAG_NAME like the
        /// parameterless constructor.
        /// </summary>
        public XVAuxiliaryStructureDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Only narrows the parameter type to this class; all of the work is done by the base
        /// Assign.
        /// </summary>
        public void Assign(XVAuxiliaryStructureDoc peer)
        {
            base.Assign(peer);
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Gives the base the element tag for this wrapper. It uses the same TAG_NAME field as the
        /// constructors and TagName; keep all of them on that one field.
        /// </summary>
        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }

        /// <summary>
        /// CheckBox and CheckBox2 are two separate flags on the cb and cb2 attributes. Neither
        /// getter or setter looks at the other.
        /// </summary>
        public bool CheckBox
        {
            get
            {
                return ReadBool(ATTR_CB);
            }
            set
            {
                Write(ATTR_CB, value);
            }
        }

        public bool CheckBox2
        {
            get
            {
                return ReadBool(ATTR_CB2);
            }
            set
            {
                Write(ATTR_CB2, value);
            }
        }

        /// <summary>
        /// Description of the structure as a whole, held on its own desc attribute. It is separate
        /// from the per-field ...Desc companions that follow.
        /// </summary>
        public string Desc
        {
            get
            {
                return ReadString(ATTR_DESC);
            }
            set
            {
                Write(ATTR_DESC, value);
            }
        }

        /// <summary>
        /// Enclosure and the string fields below each pair with a ...Desc property on a separate
        /// attribute. Each setter writes only its own attribute, so a caller that changes a value
        /// must update the matching description itself.
        /// </summary>
        public string Enclosure
        {
            get
            {
                return ReadString(ATTR_ENCLOSURE);
            }
            set
            {
                Write(ATTR_ENCLOSURE, value);
            }
        }

        public string EnclosureDesc
        {
            get
            {
                return ReadString(ATTR_ENCLOSURE_DESC);
            }
            set
            {
                Write(ATTR_ENCLOSURE_DESC, value);
            }
        }

        /// <summary>
        /// Backed by the exteriorWallFinish attribute through the ATTR_EWF constant. Trace it by
        /// the attribute text rather than by the property name.
        /// </summary>
        public string ExteriorWallFinish
        {
            get
            {
                return ReadString(ATTR_EWF);
            }
            set
            {
                Write(ATTR_EWF, value);
            }
        }

        public string ExteriorWallFinishDesc
        {
            get
            {
                return ReadString(ATTR_EWF_DESC);
            }
            set
            {
                Write(ATTR_EWF_DESC, value);
            }
        }

        /// <summary>
        /// Backed by floorMaterial through ATTR_FM. Its description is on floorMaterialDesc.
        /// </summary>
        public string FloorMaterial
        {
            get
            {
                return ReadString(ATTR_FM);
            }
            set
            {
                Write(ATTR_FM, value);
            }
        }

        public string FloorMaterialDesc
        {
            get
            {
                return ReadString(ATTR_FM_DESC);
            }
            set
            {
                Write(ATTR_FM_DESC, value);
            }
        }

        /// <summary>
        /// Height is held as a string, while Length is an int, so code that computes with the
        /// height must parse this text itself.
        /// </summary>
        public string Height
        {
            get
            {
                return ReadString(ATTR_HEIGHT);
            }
            set
            {
                Write(ATTR_HEIGHT, value);
            }
        }

        public string HeightDesc
        {
            get
            {
                return ReadString(ATTR_HEIGHT_DESC);
            }
            set
            {
                Write(ATTR_HEIGHT_DESC, value);
            }
        }

        /// <summary>
        /// Illumination is stored as plain text. It is separate from Watt, which is an int, and
        /// neither property reads the other.
        /// </summary>
        public string Illumination
        {
            get
            {
                return ReadString(ATTR_ILLUMINATION);
            }
            set
            {
                Write(ATTR_ILLUMINATION, value);
            }
        }

        public string IlluminationDesc
        {
            get
            {
                return ReadString(ATTR_ILLUMINATION_DESC);
            }
            set
            {
                Write(ATTR_ILLUMINATION_DESC, value);
            }
        }

        /// <summary>
        /// Integer dimension read with ReadInt. Height and Width, by contrast, are string
        /// properties.
        /// </summary>
        public int Length
        {
            get
            {
                return ReadInt(ATTR_LENGTH);
            }
            set
            {
                Write(ATTR_LENGTH, value);
            }
        }

        public string Material
        {
            get
            {
                return ReadString(ATTR_MATERIAL);
            }
            set
            {
                Write(ATTR_MATERIAL, value);
            }
        }

        public string MaterialDesc
        {
            get
            {
                return ReadString(ATTR_MATERIAL_DESC);
            }
            set
            {
                Write(ATTR_MATERIAL_DESC, value);
            }
        }

        /// <summary>
        /// A count held as a string rather than an int. The property type puts no numeric limit on
        /// what is written, so readers of this value must parse it.
        /// </summary>
        public string NumberOfStalls
        {
            get
            {
                return ReadString(ATTR_NUMBER_OF_STALLS);
            }
            set
            {
                Write(ATTR_NUMBER_OF_STALLS, value);
            }
        }

        public string NumberOfStallsDesc
        {
            get
            {
                return ReadString(ATTR_NUMBER_OF_STALLS_DESC);
            }
            set
            {
                Write(ATTR_NUMBER_OF_STALLS_DESC, value);
            }
        }

        /// <summary>
        /// OverPool is a string, not a bool like CheckBox. Any text written to it is kept as given.
        /// </summary>
        public string OverPool
        {
            get
            {
                return ReadString(ATTR_OVER_POOL);
            }
            set
            {
                Write(ATTR_OVER_POOL, value);
            }
        }

        public string OverPoolDesc
        {
            get
            {
                return ReadString(ATTR_OVER_POOL_DESC);
            }
            set
            {
                Write(ATTR_OVER_POOL_DESC, value);
            }
        }

        public string PostType
        {
            get
            {
                return ReadString(ATTR_POST_TYPE);
            }
            set
            {
                Write(ATTR_POST_TYPE, value);
            }
        }

        public string PostTypeDesc
        {
            get
            {
                return ReadString(ATTR_POST_TYPE_DESC);
            }
            set
            {
                Write(ATTR_POST_TYPE_DESC, value);
            }
        }

        /// <summary>
        /// The adjustment is held as text. No property in this class applies it to Total or to any
        /// of the cost values.
        /// </summary>
        public string QualityAdjustment
        {
            get
            {
                return ReadString(ATTR_QUALITY_ADJ);
            }
            set
            {
                Write(ATTR_QUALITY_ADJ, value);
            }
        }

        public string QualityAdjustmentDesc
        {
            get
            {
                return ReadString(ATTR_QUALITY_ADJ_DESC);
            }
            set
            {
                Write(ATTR_QUALITY_ADJ_DESC, value);
            }
        }

        /// <summary>
        /// RoofCovering and RoofType below are separate attributes, roofCovering and roofType, each
        /// with its own ...Desc partner.
        /// </summary>
        public string RoofCovering
        {
            get
            {
                return ReadString(ATTR_RC);
            }
            set
            {
                Write(ATTR_RC, value);
            }
        }

        public string RoofCoveringDesc
        {
            get
            {
                return ReadString(ATTR_RC_DESC);
            }
            set
            {
                Write(ATTR_RC_DESC, value);
            }
        }

        public string RoofType
        {
            get
            {
                return ReadString(ATTR_ROOF_TYPE);
            }
            set
            {
                Write(ATTR_ROOF_TYPE, value);
            }
        }

        public string RoofTypeDesc
        {
            get
            {
                return ReadString(ATTR_ROOF_TYPE_DESC);
            }
            set
            {
                Write(ATTR_ROOF_TYPE_DESC, value);
            }
        }

        /// <summary>
        /// SF through SF5 are five separate integer attributes, sf and sf2 to sf5. No property here
        /// sums them or relates them to Total.
        /// </summary>
        public int SF
        {
            get
            {
                return ReadInt(ATTR_SF);
            }
            set
            {
                Write(ATTR_SF, value);
            }
        }

        public int SF2
        {
            get
            {
                return ReadInt(ATTR_SF2);
            }
            set
            {
                Write(ATTR_SF2, value);
            }
        }

        public int SF3
        {
            get
            {
                return ReadInt(ATTR_SF3);
            }
            set
            {
                Write(ATTR_SF3, value);
            }
        }

        public int SF4
        {
            get
            {
                return ReadInt(ATTR_SF4);
            }
            set
            {
                Write(ATTR_SF4, value);
            }
        }

        public int SF5
        {
            get
            {
                return ReadInt(ATTR_SF5);
            }
            set
            {
                Write(ATTR_SF5, value);
            }
        }

        /// <summary>
        /// Shape and Size are free strings, each with a ...Desc partner on its own attribute.
        /// </summary>
        public string Shape
        {
            get
            {
                return ReadString(ATTR_SHAPE);
            }
            set
            {
                Write(ATTR_SHAPE, value);
            }
        }

        public string ShapeDesc
        {
            get
            {
                return ReadString(ATTR_SHAPE_DESC);
            }
            set
            {
                Write(ATTR_SHAPE_DESC, value);
            }
        }

        public string Size
        {
            get
            {
                return ReadString(ATTR_SIZE);
            }
            set
            {
                Write(ATTR_SIZE, value);
            }
        }

        public string SizeDesc
        {
            get
            {
                return ReadString(ATTR_SIZE_DESC);
            }
            set
            {
                Write(ATTR_SIZE_DESC, value);
            }
        }

        /// <summary>
        /// Stored on the tag attribute. Nothing here checks that the value is unique among sibling
        /// structures.
        /// </summary>
        public string Tag
        {
            get
            {
                return ReadString(ATTR_TAG);
            }
            set
            {
                Write(ATTR_TAG, value);
            }
        }

        /// <summary>
        /// Read and written as given. Nothing in this class recomputes Total from SF, Length or the
        /// cost properties below.
        /// </summary>
        public double Total
        {
            get
            {
                return ReadDouble(ATTR_TOTAL);
            }
            set
            {
                Write(ATTR_TOTAL, value);
            }
        }

        public string Type
        {
            get
            {
                return ReadString(ATTR_TYPE);
            }
            set
            {
                Write(ATTR_TYPE, value);
            }
        }

        public string TypeDesc
        {
            get
            {
                return ReadString(ATTR_TYPE_DESC);
            }
            set
            {
                Write(ATTR_TYPE_DESC, value);
            }
        }

        /// <summary>
        /// Integer attribute read with ReadInt. It is independent of Illumination and
        /// IlluminationDesc.
        /// </summary>
        public int Watt
        {
            get
            {
                return ReadInt(ATTR_WATT);
            }
            set
            {
                Write(ATTR_WATT, value);
            }
        }

        /// <summary>
        /// Width is a string like Height, while Length is an int.
        /// </summary>
        public string Width
        {
            get
            {
                return ReadString(ATTR_WIDTH);
            }
            set
            {
                Write(ATTR_WIDTH, value);
            }
        }

        public string WidthDesc
        {
            get
            {
                return ReadString(ATTR_WIDTH_DESC);
            }
            set
            {
                Write(ATTR_WIDTH_DESC, value);
            }
        }

        /// <summary>
        /// Permits, SalesTaxes, OP, ArchitectFees and Depreciation are stored doubles. The Include
        /// flags further down are separate booleans, and none of these getters reads them.
        /// </summary>
        public double Permits
        {
            get
            {
                return ReadDouble(ATTR_PERMITS);
            }
            set
            {
                Write(ATTR_PERMITS, value);
            }
        }

        public double SalesTaxes
        {
            get
            {
                return ReadDouble(ATTR_SALES_TAXES);
            }
            set
            {
                Write(ATTR_SALES_TAXES, value);
            }
        }

        /// <summary>
        /// Backed by the overheadAndProfit attribute through ATTR_O_AND_P.
        /// </summary>
        public double OP
        {
            get
            {
                return ReadDouble(ATTR_O_AND_P);
            }
            set
            {
                Write(ATTR_O_AND_P, value);
            }
        }

        public double ArchitectFees
        {
            get
            {
                return ReadDouble(ATTR_ARCHITECT_FEES);
            }
            set
            {
                Write(ATTR_ARCHITECT_FEES, value);
            }
        }

        public double Depreciation
        {
            get
            {
                return ReadDouble(ATTR_DEPRECIATION);
            }
            set
            {
                Write(ATTR_DEPRECIATION, value);
            }
        }

        /// <summary>
        /// ACV is the only setter in this class that writes through WriteEmptyIsSig instead of
        /// Write. Keep that call rather than switching it to Write to match its neighbours.
        /// </summary>
        public double ACV
        {
            get
            {
                return ReadDouble(ATTR_ACV);
            }
            set
            {
                WriteEmptyIsSig(ATTR_ACV, value);
            }
        }

        /// <summary>
        /// RCV is written with plain Write, unlike ACV, although both read with ReadDouble.
        /// </summary>
        public double RCV
        {
            get
            {
                return ReadDouble(ATTR_RCV);
            }
            set
            {
                Write(ATTR_RCV, value);
            }
        }

        /// <summary>
        /// IncludePermits, IncludeOP and IncludeArchitectFees only record a choice on their own
        /// attributes. No property here adds or removes the matching amounts from Total, RCV or
        /// ACV.
        /// </summary>
        public bool IncludePermits
        {
            get
            {
                return ReadBool(ATTR_INCLUDE_PERMITS);
            }
            set
            {
                Write(ATTR_INCLUDE_PERMITS, value);
            }
        }

        public bool IncludeOP
        {
            get
            {
                return ReadBool(ATTR_INCLUDE_OP);
            }
            set
            {
                Write(ATTR_INCLUDE_OP, value);
            }
        }

        public bool IncludeArchitectFees
        {
            get
            {
                return ReadBool(ATTR_INCLUDE_ARCHITECT_FEES);
            }
            set
            {
                Write(ATTR_INCLUDE_ARCHITECT_FEES, value);
            }
        }

        /// <summary>
        /// YearBuilt and ActualAge are separate int attributes. Neither is derived from the other
        /// here, so setting one leaves the other as it was.
        /// </summary>
        public int YearBuilt
        {
            get
            {
                return ReadInt(ATTR_YEAR_BUILT);
            }
            set
            {
                Write(ATTR_YEAR_BUILT, value);
            }
        }

        public int ActualAge
        {
            get
            {
                return ReadInt(ATTR_ACTUAL_AGE);
            }
            set
            {
                Write(ATTR_ACTUAL_AGE, value);
            }
        }

        /// <summary>
        /// Stored and returned as a double with no range check in this class.
        /// </summary>
        public double Condition
        {
            get
            {
                return ReadDouble(ATTR_CONDITION);
            }
            set
            {
                Write(ATTR_CONDITION, value);
            }
        }

        /// <summary>
        /// Public static access to TAG_NAME for code that has no instance. XVAuxiliaryStructuresDoc
        /// passes it to the base in RemoveAll and Count.
        /// </summary>
        public static XMLTag TagName
        {
            get
            {
                return TAG_NAME;
            }
        }

        #endregion Properties

        #region Data Members

        /// <summary>
        /// Element name shared by the two tag-taking constructors, EleTag and TagName. It is
        /// resolved once, when the type is first initialized.
        /// </summary>
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_AUXILIARY_STRUCTURE");

        /// <summary>
        /// Attribute names as stored on the element, each looked up once through
        /// XMLTagStrings.GetTag. Every string is the key a property reads and writes with, so
        /// changing one makes that property use a different attribute from the one existing data is
        /// stored under.
        /// </summary>
        static private readonly XMLTag ATTR_CB = XMLTagStrings.GetTag("cb");
        static private readonly XMLTag ATTR_CB2 = XMLTagStrings.GetTag("cb2");
        static private readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        static private readonly XMLTag ATTR_ENCLOSURE = XMLTagStrings.GetTag("enclosure");
        static private readonly XMLTag ATTR_ENCLOSURE_DESC = XMLTagStrings.GetTag("enclosureDesc");
        static private readonly XMLTag ATTR_EWF = XMLTagStrings.GetTag("exteriorWallFinish");
        static private readonly XMLTag ATTR_EWF_DESC = XMLTagStrings.GetTag("exteriorWallFinishDesc");
        static private readonly XMLTag ATTR_FM = XMLTagStrings.GetTag("floorMaterial");
        static private readonly XMLTag ATTR_FM_DESC = XMLTagStrings.GetTag("floorMaterialDesc");
        static private readonly XMLTag ATTR_HEIGHT = XMLTagStrings.GetTag("height");
        static private readonly XMLTag ATTR_HEIGHT_DESC = XMLTagStrings.GetTag("heightDesc");
        static private readonly XMLTag ATTR_ILLUMINATION = XMLTagStrings.GetTag("illumination");
        static private readonly XMLTag ATTR_ILLUMINATION_DESC = XMLTagStrings.GetTag("illuminationDesc");
        static private readonly XMLTag ATTR_LENGTH = XMLTagStrings.GetTag("length");
        static private readonly XMLTag ATTR_MATERIAL = XMLTagStrings.GetTag("material");
        static private readonly XMLTag ATTR_MATERIAL_DESC = XMLTagStrings.GetTag("materialDesc");
        static private readonly XMLTag ATTR_NUMBER_OF_STALLS = XMLTagStrings.GetTag("numberOfStalls");
        static private readonly XMLTag ATTR_NUMBER_OF_STALLS_DESC = XMLTagStrings.GetTag("numberOfStallsDesc");
        static private readonly XMLTag ATTR_OVER_POOL = XMLTagStrings.GetTag("overPool");
        static private readonly XMLTag ATTR_OVER_POOL_DESC = XMLTagStrings.GetTag("overPoolDesc");
        static private readonly XMLTag ATTR_POST_TYPE = XMLTagStrings.GetTag("postType");
        static private readonly XMLTag ATTR_POST_TYPE_DESC = XMLTagStrings.GetTag("postTypeDesc");
        static private readonly XMLTag ATTR_QUALITY_ADJ = XMLTagStrings.GetTag("qualityAdjustment");
        static private readonly XMLTag ATTR_QUALITY_ADJ_DESC = XMLTagStrings.GetTag("qualityAdjustmentDesc");
        static private readonly XMLTag ATTR_RC = XMLTagStrings.GetTag("roofCovering");
        static private readonly XMLTag ATTR_RC_DESC = XMLTagStrings.GetTag("roofCoveringDesc");
        static private readonly XMLTag ATTR_ROOF_TYPE = XMLTagStrings.GetTag("roofType");
        static private readonly XMLTag ATTR_ROOF_TYPE_DESC = XMLTagStrings.GetTag("roofTypeDesc");
        static private readonly XMLTag ATTR_SF = XMLTagStrings.GetTag("sf");
        static private readonly XMLTag ATTR_SF2 = XMLTagStrings.GetTag("sf2");
        static private readonly XMLTag ATTR_SF3 = XMLTagStrings.GetTag("sf3");
        static private readonly XMLTag ATTR_SF4 = XMLTagStrings.GetTag("sf4");
        static private readonly XMLTag ATTR_SF5 = XMLTagStrings.GetTag("sf5");
        static private readonly XMLTag ATTR_SHAPE = XMLTagStrings.GetTag("shape");
        static private readonly XMLTag ATTR_SHAPE_DESC = XMLTagStrings.GetTag("shapeDesc");
        static private readonly XMLTag ATTR_SIZE = XMLTagStrings.GetTag("size");
        static private readonly XMLTag ATTR_SIZE_DESC = XMLTagStrings.GetTag("sizeDesc");
        static private readonly XMLTag ATTR_TAG = XMLTagStrings.GetTag("tag");
        static private readonly XMLTag ATTR_TOTAL = XMLTagStrings.GetTag("total");
        static private readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
        static private readonly XMLTag ATTR_TYPE_DESC = XMLTagStrings.GetTag("typeDesc");
        static private readonly XMLTag ATTR_WATT = XMLTagStrings.GetTag("watt");
        static private readonly XMLTag ATTR_WIDTH = XMLTagStrings.GetTag("width");
        static private readonly XMLTag ATTR_WIDTH_DESC = XMLTagStrings.GetTag("widthDesc");
        static private readonly XMLTag ATTR_PERMITS = XMLTagStrings.GetTag("permits");
        static private readonly XMLTag ATTR_SALES_TAXES = XMLTagStrings.GetTag("salesTaxes");
        /// <summary>
        /// The attribute text is overheadAndProfit even though the property is named OP.
        /// </summary>
        static private readonly XMLTag ATTR_O_AND_P = XMLTagStrings.GetTag("overheadAndProfit");
        static private readonly XMLTag ATTR_ARCHITECT_FEES = XMLTagStrings.GetTag("architectFees");
        static private readonly XMLTag ATTR_DEPRECIATION = XMLTagStrings.GetTag("depreciation");
        /// <summary>
        /// acv is the attribute written through WriteEmptyIsSig by the ACV setter; every other
        /// attribute here is written through Write.
        /// </summary>
        static private readonly XMLTag ATTR_ACV = XMLTagStrings.GetTag("acv");
        static private readonly XMLTag ATTR_RCV = XMLTagStrings.GetTag("rcv");
        static private readonly XMLTag ATTR_INCLUDE_PERMITS = XMLTagStrings.GetTag("includePermits");
        static private readonly XMLTag ATTR_INCLUDE_OP = XMLTagStrings.GetTag("includeOP");
        static private readonly XMLTag ATTR_INCLUDE_ARCHITECT_FEES = XMLTagStrings.GetTag("includeArchitectFees");
        static private readonly XMLTag ATTR_YEAR_BUILT = XMLTagStrings.GetTag("yearBuilt");
        static private readonly XMLTag ATTR_ACTUAL_AGE = XMLTagStrings.GetTag("actualAge");
        static private readonly XMLTag ATTR_CONDITION = XMLTagStrings.GetTag("condition");

        #endregion Data Members
    }
}
