/*
 * Wraps one auxiliary-structure element whose data lives entirely in XML attributes, with no child
 * wrappers and no cached fields. Every property maps to one tag and forwards to a typed reader of
 * the base (ReadString, ReadInt, ReadDouble or ReadBool). Writes go to the Write overload chosen
 * by the value's type, so nothing is held in the object between calls. Most descriptive values
 * come as a pair, a value and a matching Desc text, which are read and written independently. The
 * amounts are only stored and returned here; no arithmetic is done on them.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class XVAuxiliaryStructureDoc : XactDoc
	{
		/// <summary>
		/// Element tag used by the non-copy constructors, by EleTag and by the static TagName.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_AUXILIARY_STRUCTURE");
		/// <summary>
		/// Attribute tags are looked up once per type. Each one is read and written by exactly one
		/// property below.
		/// </summary>
		private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
		private static readonly XMLTag ATTR_ENCLOSURE = XMLTagStrings.GetTag("enclosure");
		private static readonly XMLTag ATTR_ENCLOSURE_DESC = XMLTagStrings.GetTag("enclosureDesc");
		private static readonly XMLTag ATTR_EWF = XMLTagStrings.GetTag("exteriorWallFinish");
		private static readonly XMLTag ATTR_EWF_DESC = XMLTagStrings.GetTag("exteriorWallFinishDesc");
		private static readonly XMLTag ATTR_FM = XMLTagStrings.GetTag("floorMaterial");
		private static readonly XMLTag ATTR_FM_DESC = XMLTagStrings.GetTag("floorMaterialDesc");
		private static readonly XMLTag ATTR_HEIGHT = XMLTagStrings.GetTag("height");
		private static readonly XMLTag ATTR_HEIGHT_DESC = XMLTagStrings.GetTag("heightDesc");
		private static readonly XMLTag ATTR_ILLUMINATION = XMLTagStrings.GetTag("illumination");
		private static readonly XMLTag ATTR_ILLUMINATION_DESC = XMLTagStrings.GetTag("illuminationDesc");
		private static readonly XMLTag ATTR_LENGTH = XMLTagStrings.GetTag("length");
		private static readonly XMLTag ATTR_MATERIAL = XMLTagStrings.GetTag("material");
		private static readonly XMLTag ATTR_MATERIAL_DESC = XMLTagStrings.GetTag("materialDesc");
		private static readonly XMLTag ATTR_NUMBER_OF_STALLS = XMLTagStrings.GetTag("numberOfStalls");
		private static readonly XMLTag ATTR_NUMBER_OF_STALLS_DESC = XMLTagStrings.GetTag("numberOfStallsDesc");
		private static readonly XMLTag ATTR_OVER_POOL = XMLTagStrings.GetTag("overPool");
		private static readonly XMLTag ATTR_OVER_POOL_DESC = XMLTagStrings.GetTag("overPoolDesc");
		private static readonly XMLTag ATTR_POST_TYPE = XMLTagStrings.GetTag("postType");
		private static readonly XMLTag ATTR_POST_TYPE_DESC = XMLTagStrings.GetTag("postTypeDesc");
		private static readonly XMLTag ATTR_RC = XMLTagStrings.GetTag("roofCovering");
		private static readonly XMLTag ATTR_RC_DESC = XMLTagStrings.GetTag("roofCoveringDesc");
		private static readonly XMLTag ATTR_ROOF_TYPE = XMLTagStrings.GetTag("roofType");
		private static readonly XMLTag ATTR_ROOF_TYPE_DESC = XMLTagStrings.GetTag("roofTypeDesc");
		private static readonly XMLTag ATTR_SF = XMLTagStrings.GetTag("sf");
		private static readonly XMLTag ATTR_SHAPE = XMLTagStrings.GetTag("shape");
		private static readonly XMLTag ATTR_SHAPE_DESC = XMLTagStrings.GetTag("shapeDesc");
		private static readonly XMLTag ATTR_SIZE = XMLTagStrings.GetTag("size");
		private static readonly XMLTag ATTR_SIZE_DESC = XMLTagStrings.GetTag("sizeDesc");
		private static readonly XMLTag ATTR_TAG = XMLTagStrings.GetTag("tag");
		private static readonly XMLTag ATTR_TOTAL = XMLTagStrings.GetTag("total");
		private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
		private static readonly XMLTag ATTR_TYPE_DESC = XMLTagStrings.GetTag("typeDesc");
		private static readonly XMLTag ATTR_WATT = XMLTagStrings.GetTag("watt");
		private static readonly XMLTag ATTR_WIDTH = XMLTagStrings.GetTag("width");
		private static readonly XMLTag ATTR_WIDTH_DESC = XMLTagStrings.GetTag("widthDesc");
		/// <summary>
		/// Tags for the money amounts and their include flags. The class only stores these values
		/// and computes none of them.
		/// </summary>
		private static readonly XMLTag ATTR_PERMITS = XMLTagStrings.GetTag("permits");
		private static readonly XMLTag ATTR_SALES_TAXES = XMLTagStrings.GetTag("salesTaxes");
		private static readonly XMLTag ATTR_O_AND_P = XMLTagStrings.GetTag("overheadAndProfit");
		private static readonly XMLTag ATTR_ARCHITECT_FEES = XMLTagStrings.GetTag("architectFees");
		private static readonly XMLTag ATTR_DEPRECIATION = XMLTagStrings.GetTag("depreciation");
		private static readonly XMLTag ATTR_ACV = XMLTagStrings.GetTag("acv");
		private static readonly XMLTag ATTR_RCV = XMLTagStrings.GetTag("rcv");
		private static readonly XMLTag ATTR_INCLUDE_PERMITS = XMLTagStrings.GetTag("includePermits");
		private static readonly XMLTag ATTR_INCLUDE_OP = XMLTagStrings.GetTag("includeOP");
		private static readonly XMLTag ATTR_INCLUDE_ARCHITECT_FEES = XMLTagStrings.GetTag("includeArchitectFees");
		/// <summary>
		/// Age-related values. YearBuilt and ActualAge are stored separately, and nothing here
		/// keeps one in step with the other.
		/// </summary>
		private static readonly XMLTag ATTR_YEAR_BUILT = XMLTagStrings.GetTag("yearBuilt");
		private static readonly XMLTag ATTR_ACTUAL_AGE = XMLTagStrings.GetTag("actualAge");
		private static readonly XMLTag ATTR_CONDITION = XMLTagStrings.GetTag("condition");

		/// <summary>
		/// Passes peer to the base; this class has no fields of its own to copy.
		/// </summary>
		public XVAuxiliaryStructureDoc(XVAuxiliaryStructureDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Standalone element with this class's tag.
		/// </summary>
		public XVAuxiliaryStructureDoc() : base(TAG_NAME)
		{
		}

		/// <summary>
		/// Child element under parent. The tag is fixed, so callers supply only the parent.
		/// </summary>
		public XVAuxiliaryStructureDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
		}
		
		/// <summary>
		/// Adds nothing to the base copy, since there is no per-instance state besides the
		/// attributes.
		/// </summary>
		public void Assign(XVAuxiliaryStructureDoc peer)
		{
			base.Assign(peer);
		}	

		/// <summary>
		/// Same tag as TagName. This protected override is reached through an instance, while
		/// TagName needs none.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		#region attributes
		/// <summary>
		/// Free-text description, read and written as a string with no conversion.
		/// </summary>
		public string Desc
		{
			get { return ReadString(ATTR_DESC); }
			set { Write(ATTR_DESC, value); }
		} // Desc

		/// <summary>
		/// Enclosure and EnclosureDesc are separate attributes: setting one never changes the
		/// other.
		/// </summary>
		public string Enclosure
		{
			get { return ReadString(ATTR_ENCLOSURE); }
			set { Write(ATTR_ENCLOSURE, value); }
		} // Enclosure

		public string EnclosureDesc
		{
			get { return ReadString(ATTR_ENCLOSURE_DESC); }
			set { Write(ATTR_ENCLOSURE_DESC, value); }
		} // EnclosureDesc

		public string ExteriorWallFinish
		{
			get { return ReadString(ATTR_EWF); }
			set { Write(ATTR_EWF, value); }
		} // ExteriorWallFinish

		public string ExteriorWallFinishDesc
		{
			get { return ReadString(ATTR_EWF_DESC); }
			set { Write(ATTR_EWF_DESC, value); }
		} // ExteriorWallFinishDesc

		public string FloorMaterial
		{
			get { return ReadString(ATTR_FM); }
			set { Write(ATTR_FM, value); }
		} // FloorMaterial

		public string FloorMaterialDesc
		{
			get { return ReadString(ATTR_FM_DESC); }
			set { Write(ATTR_FM_DESC, value); }
		} // FloorMaterialDesc

		/// <summary>
		/// Height is read and written as text, unlike Length, so any text passes through without
		/// number parsing.
		/// </summary>
		public string Height
		{
			get { return ReadString(ATTR_HEIGHT); }
			set { Write(ATTR_HEIGHT, value); }
		} // Height

		public string HeightDesc
		{
			get { return ReadString(ATTR_HEIGHT_DESC); }
			set { Write(ATTR_HEIGHT_DESC, value); }
		} // HeightDesc

		public string Illumination
		{
			get { return ReadString(ATTR_ILLUMINATION); }
			set { Write(ATTR_ILLUMINATION, value); }
		} // Illumination

		public string IlluminationDesc
		{
			get { return ReadString(ATTR_ILLUMINATION_DESC); }
			set { Write(ATTR_ILLUMINATION_DESC, value); }
		} // IlluminationDesc

		/// <summary>
		/// Length is an int attribute, so the setter picks the int Write overload and fractional
		/// lengths cannot be held. For example, 12.5 must be rounded by the caller before it is
		/// assigned.
		/// </summary>
		public int Length
		{
			get { return ReadInt(ATTR_LENGTH); }
			set { Write(ATTR_LENGTH, value); }
		} // Length

		public string Material
		{
			get { return ReadString(ATTR_MATERIAL); }
			set { Write(ATTR_MATERIAL, value); }
		} // Material

		public string MaterialDesc
		{
			get { return ReadString(ATTR_MATERIAL_DESC); }
			set { Write(ATTR_MATERIAL_DESC, value); }
		} // MaterialDesc


		/// <summary>
		/// The stall count is kept as a string, not an int, so it is returned exactly as written.
		/// </summary>
		public string NumberOfStalls
		{
			get { return ReadString(ATTR_NUMBER_OF_STALLS); }
			set { Write(ATTR_NUMBER_OF_STALLS, value); }
		} // NumberOfStalls

		public string NumberOfStallsDesc
		{
			get { return ReadString(ATTR_NUMBER_OF_STALLS_DESC); }
			set { Write(ATTR_NUMBER_OF_STALLS_DESC, value); }
		} // NumberOfStallsDesc

		public string OverPool
		{
			get { return ReadString(ATTR_OVER_POOL); }
			set { Write(ATTR_OVER_POOL, value); }
		} // OverPool

		public string OverPoolDesc
		{
			get { return ReadString(ATTR_OVER_POOL_DESC); }
			set { Write(ATTR_OVER_POOL_DESC, value); }
		} // OverPoolDesc

		public string PostType
		{
			get { return ReadString(ATTR_POST_TYPE); }
			set { Write(ATTR_POST_TYPE, value); }
		} // PostType

		public string PostTypeDesc
		{
			get { return ReadString(ATTR_POST_TYPE_DESC); }
			set { Write(ATTR_POST_TYPE_DESC, value); }
		} // PostTypeDesc

		public string RoofCovering
		{
			get { return ReadString(ATTR_RC); }
			set { Write(ATTR_RC, value); }
		} // RoofCovering

		public string RoofCoveringDesc
		{
			get { return ReadString(ATTR_RC_DESC); }
			set { Write(ATTR_RC_DESC, value); }
		} // RoofCoveringDesc

		public string RoofType
		{
			get { return ReadString(ATTR_ROOF_TYPE); }
			set { Write(ATTR_ROOF_TYPE, value); }
		} // RoofType

		public string RoofTypeDesc
		{
			get { return ReadString(ATTR_ROOF_TYPE_DESC); }
			set { Write(ATTR_ROOF_TYPE_DESC, value); }
		} // RoofTypeDesc

		/// <summary>
		/// Among the size values only Length and SF are ints; Height, Width and Size stay text.
		/// </summary>
		public int SF
		{
			get { return ReadInt(ATTR_SF); }
			set { Write(ATTR_SF, value); }
		} // SF

		public string Shape
		{
			get { return ReadString(ATTR_SHAPE); }
			set { Write(ATTR_SHAPE, value); }
		} // Shape

		public string ShapeDesc
		{
			get { return ReadString(ATTR_SHAPE_DESC); }
			set { Write(ATTR_SHAPE_DESC, value); }
		} // ShapeDesc

		public string Size
		{
			get { return ReadString(ATTR_SIZE); }
			set { Write(ATTR_SIZE, value); }
		} // Size

		public string SizeDesc
		{
			get { return ReadString(ATTR_SIZE_DESC); }
			set { Write(ATTR_SIZE_DESC, value); }
		} // SizeDesc

		/// <summary>
		/// Read from its own attribute, ATTR_TAG, and unrelated to TAG_NAME or EleTag despite the
		/// similar name.
		/// </summary>
		public string Tag
		{
			get { return ReadString(ATTR_TAG); }
			set { Write(ATTR_TAG, value); }
		} // Tag

		/// <summary>
		/// Total is a double. It is stored as given and is not derived from the fee, tax or value
		/// amounts below.
		/// </summary>
		public double Total
		{
			get { return ReadDouble(ATTR_TOTAL); }
			set { Write(ATTR_TOTAL, value); }
		} // Total

		public string Type
		{
			get { return ReadString(ATTR_TYPE); }
			set { Write(ATTR_TYPE, value); }
		} // Type

		public string TypeDesc
		{
			get { return ReadString(ATTR_TYPE_DESC); }
			set { Write(ATTR_TYPE_DESC, value); }
		} // TypeDesc

		/// <summary>
		/// Watt is an int, so a fractional wattage such as 7.5 cannot be held.
		/// </summary>
		public int Watt
		{
			get { return ReadInt(ATTR_WATT); }
			set { Write(ATTR_WATT, value); }
		} // Watt

		/// <summary>
		/// Width is text while Length is an int, so the two cannot be combined unless the caller
		/// parses Width.
		/// </summary>
		public string Width
		{
			get { return ReadString(ATTR_WIDTH); }
			set { Write(ATTR_WIDTH, value); }
		} // Width

		public string WidthDesc
		{
			get { return ReadString(ATTR_WIDTH_DESC); }
			set { Write(ATTR_WIDTH_DESC, value); }
		} // WidthDesc

		/// <summary>
		/// Permits, SalesTaxes, OP and ArchitectFees are independent doubles. The Include flags
		/// below are separate booleans and do not zero or hide these amounts when false.
		/// </summary>
		public double Permits
		{
			get { return ReadDouble(ATTR_PERMITS); }
			set { Write(ATTR_PERMITS, value); }
		} // Permits
		
		public double SalesTaxes
		{
			get { return ReadDouble(ATTR_SALES_TAXES); }
			set { Write(ATTR_SALES_TAXES, value); }
		} // SalesTaxes

		public double OP
		{
			get { return ReadDouble(ATTR_O_AND_P); }
			set { Write(ATTR_O_AND_P, value); }
		} // OP

		public double ArchitectFees
		{
			get { return ReadDouble(ATTR_ARCHITECT_FEES); }
			set { Write(ATTR_ARCHITECT_FEES, value); }
		} // ArchitectFees

		/// <summary>
		/// Depreciation, ACV and RCV are each stored as given; nothing here keeps them consistent
		/// with one another.
		/// </summary>
		public double Depreciation
		{
			get { return ReadDouble(ATTR_DEPRECIATION); }
			set { Write(ATTR_DEPRECIATION, value); }
		} // Depreciation

		public double ACV
		{
			get { return ReadDouble(ATTR_ACV); }
			set { Write(ATTR_ACV, value); }
		} // ACV

		public double RCV
		{
			get { return ReadDouble(ATTR_RCV); }
			set { Write(ATTR_RCV, value); }
		} // RCV

		/// <summary>
		/// The three flags cover permits, O&amp;P and architect fees; SalesTaxes has no flag.
		/// </summary>
		public bool IncludePermits
		{
			get { return ReadBool(ATTR_INCLUDE_PERMITS); }
			set { Write(ATTR_INCLUDE_PERMITS, value); }
		} // IncludePermits

		public bool IncludeOP
		{
			get { return ReadBool(ATTR_INCLUDE_OP); }
			set { Write(ATTR_INCLUDE_OP, value); }
		} // IncludeOP

		public bool IncludeArchitectFees
		{
			get { return ReadBool(ATTR_INCLUDE_ARCHITECT_FEES); }
			set { Write(ATTR_INCLUDE_ARCHITECT_FEES, value); }
		} // IncludeArchitectFees

		public int YearBuilt
		{
			get { return ReadInt(ATTR_YEAR_BUILT); }
			set { Write(ATTR_YEAR_BUILT, value); }
		} // YearBuilt

		public int ActualAge
		{
			get { return ReadInt(ATTR_ACTUAL_AGE); }
			set { Write(ATTR_ACTUAL_AGE, value); }
		} // ActualAge

		/// <summary>
		/// Condition is a double, unlike the int age values above, so fractional values are kept.
		/// </summary>
		public double Condition
		{
			get { return ReadDouble(ATTR_CONDITION); }
			set { Write(ATTR_CONDITION, value); }
		} // Condition

		#endregion

		/// <summary>
		/// Static access to the element tag, so callers can match or create this element without an
		/// instance. It returns the same tag as EleTag.
		/// </summary>
		public static XMLTag TagName
		{
			get
			{
				return TAG_NAME;
			}
		}
	} // XVAuxiliaryStructureDoc
} // Ixrerio.Data.ProjDoc
