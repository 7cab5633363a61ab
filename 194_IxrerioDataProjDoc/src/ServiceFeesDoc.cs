/*
 * Stores a service-fee record as a document element and totals its charges. Each fee is a group of
 * properties whose getters and setters go straight to a named attribute through the inherited
 * ReadInt, ReadDouble, ReadBool and Write. Apart from static tag handles, the class keeps no
 * fields of its own. Counted items pair an integer quantity with a unit price, flat fees pair an
 * on/off flag with a price, and most entries also carry a price-edited flag. GetAddonsSubtotal
 * multiplies quantities by prices and GetAdminFeesSubtotal adds the prices of switched-on flat
 * fees. Both re-read the attributes on every call, so they reflect whatever was last written.
 */
using System.Data;
using Core.Sys;
using Core.Data;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// NoMonetaryCalculations is set to false because the class does compute money amounts, in the
	/// two subtotal methods below.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = false )]
	public class ServiceFeesDoc: XactDoc
	{
		/// <summary>
		/// Static readonly fields are initialized before any instance constructor runs, so TAG_NAME
		/// already holds its value when it is handed to the base constructor here and in the parent
		/// constructor.
		/// </summary>
		public ServiceFeesDoc(): base( TAG_NAME ){}
		/// <summary>
		/// Copy constructor: it passes only the peer to the base and supplies no tag of its own.
		/// </summary>
		public ServiceFeesDoc( ServiceFeesDoc peer ):base( peer ){}
		/// <summary>
		/// Creates the element under an existing parent document, using the same TAG_NAME that
		/// EleTag reports.
		/// </summary>
		public ServiceFeesDoc( XactDoc parent ):base( parent, TAG_NAME ){}
		/// <summary>
		/// Returns the same TAG_NAME the constructors pass, so the element is built and identified
		/// under one tag.
		/// </summary>
		protected override XMLTag EleTag
		{
			get{ return TAG_NAME; }
		}
		/// <summary>
		/// Quantity half of the interior-damage add-on, which GetAddonsSubtotal multiplies by
		/// InteriorDamagePrice. The schema metadata declares an integer attribute with a default of
		/// 0.
		/// </summary>
		public int InteriorDamageQty
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Default = 0, RequiresReview = true )]
			get{ return ReadInt(ATTR_INT_DMG); }
			set{ Write(ATTR_INT_DMG,value); }
		}
		public double InteriorDamagePrice
		{
			// The schema metadata declares this price optional, allows negative values and caps it
			// at 9.99999999999E9. Every price below repeats these settings. The setter writes the
			// value as given, so a negative price lowers a subtotal instead of being rejected
			// here.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use=SchemaUsage.optional, MaxInclusive = 9.99999999999E9, AllowNeg=true, RequiresReview = true )]
			get{ return ReadDouble(ATTR_INT_DMG_PRICE); }
			set{ Write(ATTR_INT_DMG_PRICE,value); }
		}
		/// <summary>
		/// Unlike its siblings, this property's name lacks "Price", but it reads and writes the
		/// intDmgPriceEdited attribute. Neither subtotal reads the flag, so the stored price is
		/// used whatever the flag says.
		/// </summary>
		public bool InteriorDamageEdited
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,  Default = 0, RequiresReview = true )]
			get{ return ReadBool(ATTR_INT_DMG_PRICE_EDITED); }
			set{ Write(ATTR_INT_DMG_PRICE_EDITED,value); }
		}
		/// <summary>
		/// Quantity for the multiple-story charge. The Addl group below is a separate line item
		/// whose product is summed on its own, not a tier of this one.
		/// </summary>
		public int MultipleStoryChargeQty
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Default = 0, RequiresReview = true )]
			get{ return ReadInt(ATTR_MULT_STORY); }
			set{ Write(ATTR_MULT_STORY,value); }
		}
		public double MultipleStoryChargePrice
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use=SchemaUsage.optional, MaxInclusive = 9.99999999999E9, AllowNeg=true, RequiresReview = true )]
			get{ return ReadDouble(ATTR_MULT_STORY_PRICE); }
			set{ Write(ATTR_MULT_STORY_PRICE,value); }
		}
		public bool MultipleStoryChargePriceEdited
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,  Default = 0, RequiresReview = true )]
			get{ return ReadBool(ATTR_MULT_STORY_PRICE_EDITED); }
			set{ Write(ATTR_MULT_STORY_PRICE_EDITED,value); }
		}
		/// <summary>
		/// Additional multiple-story charge, with the same quantity, price and edited-flag layout
		/// as the entry above.
		/// </summary>
		public int AddlMultipleStoryChargeQty
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Default = 0, RequiresReview = true )]
			get{ return ReadInt(ATTR_ADDL_MULT_STORY); }
			set{ Write(ATTR_ADDL_MULT_STORY,value); }
		}
		public double AddlMultipleStoryChargePrice
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use=SchemaUsage.optional, MaxInclusive = 9.99999999999E9, AllowNeg=true, RequiresReview = true )]
			get{ return ReadDouble(ATTR_ADDL_MULT_STORY_PRICE); }
			set{ Write(ATTR_ADDL_MULT_STORY_PRICE,value); }
		}
		public bool AddlMultipleStoryChargePriceEdited
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,  Default = 0, RequiresReview = true )]
			get{ return ReadBool(ATTR_ADDL_MULT_STORY_PRICE_EDITED); }
			set{ Write(ATTR_ADDL_MULT_STORY_PRICE_EDITED,value); }
		}
		/// <summary>
		/// Steep charge, laid out as quantity, price and edited flag. Its Addl counterpart below
		/// adds its own independent product to GetAddonsSubtotal.
		/// </summary>
		public int SteepChargeQty
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Default = 0, RequiresReview = true )]
			get{ return ReadInt(ATTR_STEEP_CHARGE); }
			set{ Write(ATTR_STEEP_CHARGE,value); }
		}
		public double SteepChargePrice
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use=SchemaUsage.optional, MaxInclusive = 9.99999999999E9, AllowNeg=true, RequiresReview = true )]
			get{ return ReadDouble(ATTR_STEEP_CHARGE_PRICE); }
			set{ Write(ATTR_STEEP_CHARGE_PRICE,value); }
		}
		public bool SteepChargePriceEdited
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,  Default = 0, RequiresReview = true )]
			get{ return ReadBool(ATTR_STEEP_CHARGE_PRICE_EDITED); }
			set{ Write(ATTR_STEEP_CHARGE_PRICE_EDITED,value); }
		}
		public int AddlSteepChargeQty
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Default = 0, RequiresReview = true )]
			get{ return ReadInt(ATTR_ADDL_STEEP_CHARGE); }
			set{ Write(ATTR_ADDL_STEEP_CHARGE,value); }
		}
		public double AddlSteepChargePrice
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use=SchemaUsage.optional, MaxInclusive = 9.99999999999E9, AllowNeg=true, RequiresReview = true )]
			get{ return ReadDouble(ATTR_ADDL_STEEP_CHARGE_PRICE); }
			set{ Write(ATTR_ADDL_STEEP_CHARGE_PRICE,value); }
		}
		public bool AddlSteepChargePriceEdited
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,  Default = 0, RequiresReview = true )]
			get{ return ReadBool(ATTR_ADDL_STEEP_CHARGE_PRICE_EDITED); }
			set{ Write(ATTR_ADDL_STEEP_CHARGE_PRICE_EDITED,value); }
		}
		/// <summary>
		/// The stored attribute is resOutBldInsp, spelled differently from the property name; the
		/// tag string, not the property name, is what is read and written.
		/// </summary>
		public int ResOutBldgInspectionQty
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Default = 0, RequiresReview = true )]
			get{ return ReadInt(ATTR_RES_OUT_BLDG_INSP); }
			set{ Write(ATTR_RES_OUT_BLDG_INSP,value); }
		}
		public double ResOutBldgInspectionPrice
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use=SchemaUsage.optional, MaxInclusive = 9.99999999999E9, AllowNeg=true, RequiresReview = true )]
			get{ return ReadDouble(ATTR_RES_OUT_BLDG_INSP_PRICE); }
			set{ Write(ATTR_RES_OUT_BLDG_INSP_PRICE,value); }
		}
		public bool ResOutBldgInspectionPriceEdited
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,  Default = 0, RequiresReview = true )]
			get{ return ReadBool(ATTR_RES_OUT_BLDG_INSP_PRICE_EDITED); }
			set{ Write(ATTR_RES_OUT_BLDG_INSP_PRICE_EDITED,value); }
		}
		/// <summary>
		/// Farm outbuilding inspection quantity, stored under farmOutBldgInsp.
		/// </summary>
		public int FarmOutBldgInspectionQty
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Default = 0, RequiresReview = true )]
			get{ return ReadInt(ATTR_FARM_OUT_BLDG_INSP); }
			set{ Write(ATTR_FARM_OUT_BLDG_INSP,value); }
		}
		public double FarmOutBldgInspectionPrice
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use=SchemaUsage.optional, MaxInclusive = 9.99999999999E9, AllowNeg=true, RequiresReview = true )]
			get{ return ReadDouble(ATTR_FARM_OUT_BLDG_INSP_PRICE); }
			set{ Write(ATTR_FARM_OUT_BLDG_INSP_PRICE,value); }
		}
		public bool FarmOutBldgInspectionPriceEdited
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,  Default = 0, RequiresReview = true )]
			get{ return ReadBool(ATTR_FARM_OUT_BLDG_INSP_PRICE_EDITED); }
			set{ Write(ATTR_FARM_OUT_BLDG_INSP_PRICE_EDITED,value); }
		}
		/// <summary>
		/// The stored attribute is woodRoofIns, a shorter form than the property name.
		/// </summary>
		public int WoodRoofInspectionQty
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Default = 0, RequiresReview = true )]
			get{ return ReadInt(ATTR_WOOD_ROOF_INSP); }
			set{ Write(ATTR_WOOD_ROOF_INSP,value); }
		}
		public double WoodRoofInspectionPrice
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use=SchemaUsage.optional, MaxInclusive = 9.99999999999E9, AllowNeg=true, RequiresReview = true )]
			get{ return ReadDouble(ATTR_WOOD_ROOF_INSP_PRICE); }
			set{ Write(ATTR_WOOD_ROOF_INSP_PRICE,value); }
		}
		public bool WoodRoofInspectionPriceEdited
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,  Default = 0, RequiresReview = true )]
			get{ return ReadBool(ATTR_WOOD_ROOF_INSP_PRICE_EDITED); }
			set{ Write(ATTR_WOOD_ROOF_INSP_PRICE_EDITED,value); }
		}
		/// <summary>
		/// The stored attribute is multFarmLoc; the quantity is multiplied by
		/// MultFarmsteadLocationPrice in the add-on subtotal.
		/// </summary>
		public int MultFarmsteadLocationQty
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Default = 0, RequiresReview = true )]
			get{ return ReadInt(ATTR_MULT_FARMSTEAD_LOC); }
			set{ Write(ATTR_MULT_FARMSTEAD_LOC,value); }
		}
		public double MultFarmsteadLocationPrice
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use=SchemaUsage.optional, MaxInclusive = 9.99999999999E9, AllowNeg=true, RequiresReview = true )]
			get{ return ReadDouble(ATTR_MULT_FARMSTEAD_LOC_PRICE); }
			set{ Write(ATTR_MULT_FARMSTEAD_LOC_PRICE,value); }
		}
		public bool MultFarmsteadLocationPriceEdited
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,  Default = 0, RequiresReview = true )]
			get{ return ReadBool(ATTR_MULT_FARMSTEAD_LOC_PRICE_EDITED); }
			set{ Write(ATTR_MULT_FARMSTEAD_LOC_PRICE_EDITED,value); }
		}
		/// <summary>
		/// Extra mileage quantity, price and edited flag, stored under the extraMiles attributes.
		/// </summary>
		public int ExtraMileageQty
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Default = 0, RequiresReview = true )]
			get{ return ReadInt(ATTR_EXTRA_MILEAGE); }
			set{ Write(ATTR_EXTRA_MILEAGE,value); }
		}
		public double ExtraMileagePrice
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use=SchemaUsage.optional, MaxInclusive = 9.99999999999E9, AllowNeg=true, RequiresReview = true )]
			get{ return ReadDouble(ATTR_EXTRA_MILEAGE_PRICE); }
			set{ Write(ATTR_EXTRA_MILEAGE_PRICE,value); }
		}
		public bool ExtraMileagePriceEdited
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,  Default = 0, RequiresReview = true )]
			get{ return ReadBool(ATTR_EXTRA_MILEAGE_PRICE_EDITED); }
			set{ Write(ATTR_EXTRA_MILEAGE_PRICE_EDITED,value); }
		}
		/// <summary>
		/// A switch rather than a count. When true, GetAdminFeesSubtotal adds
		/// SiteManagedAdminFeePrice once and skips the remote-managed fee entirely.
		/// </summary>
		public bool SiteManagedAdminFee
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Default = 0, RequiresReview = true )]
			get{ return ReadBool(ATTR_SITE_MANAGED_FEE); }
			set{ Write(ATTR_SITE_MANAGED_FEE,value); }
		}
		public double SiteManagedAdminFeePrice
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use=SchemaUsage.optional, MaxInclusive = 9.99999999999E9, AllowNeg=true, RequiresReview = true )]
			get{ return ReadDouble(ATTR_SITE_MANAGED_FEE_PRICE); }
			set{ Write(ATTR_SITE_MANAGED_FEE_PRICE,value); }
		}
		public bool SiteManagedAdminFeePriceEdited
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,  Default = 0, RequiresReview = true )]
			get{ return ReadBool(ATTR_SITE_MANAGED_FEE_PRICE_EDITED); }
			set{ Write(ATTR_SITE_MANAGED_FEE_PRICE_EDITED,value); }
		}
		/// <summary>
		/// Counted only when SiteManagedAdminFee is false; setting both flags still yields only the
		/// site-managed price.
		/// </summary>
		public bool RemoteManagedAdminFee
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Default = 0, RequiresReview = true )]
			get{ return ReadBool(ATTR_REMOTE_MANAGED_FEE); }
			set{ Write(ATTR_REMOTE_MANAGED_FEE,value); }
		}
		public double RemoteManagedAdminFeePrice
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use=SchemaUsage.optional, MaxInclusive = 9.99999999999E9, AllowNeg=true, RequiresReview = true )]
			get{ return ReadDouble(ATTR_REMOTE_MANAGED_FEE_PRICE); }
			set{ Write(ATTR_REMOTE_MANAGED_FEE_PRICE,value); }
		}
		public bool RemoteManagedAdminFeePriceEdited
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,  Default = 0, RequiresReview = true )]
			get{ return ReadBool(ATTR_REMOTE_MANAGED_FEE_PRICE_EDITED); }
			set{ Write(ATTR_REMOTE_MANAGED_FEE_PRICE_EDITED,value); }
		}
		/// <summary>
		/// This property is backed by the ATTR_IXRERIO_UPLOAD_FEE tags, so its name and its stored
		/// attribute name differ.
		/// </summary>
		public bool JalterelUploadFee
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Default = 0, RequiresReview = true )]
			get{ return ReadBool(ATTR_IXRERIO_UPLOAD_FEE); }
			set{ Write(ATTR_IXRERIO_UPLOAD_FEE,value); }
		}
		/// <summary>
		/// Added once by GetAdminFeesSubtotal when JalterelUploadFee is true, whichever admin-fee
		/// branch was taken.
		/// </summary>
		public double JalterelUploadFeePrice
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use=SchemaUsage.optional, MaxInclusive = 9.99999999999E9, AllowNeg=true, RequiresReview = true )]
			get{ return ReadDouble(ATTR_IXRERIO_UPLOAD_FEE_PRICE); }
			set{ Write(ATTR_IXRERIO_UPLOAD_FEE_PRICE,value); }
		}
		public bool JalterelUploadFeePriceEdited
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,  Default = 0, RequiresReview = true )]
			get{ return ReadBool(ATTR_IXRERIO_UPLOAD_FEE_PRICE_EDITED); }
			set{ Write(ATTR_IXRERIO_UPLOAD_FEE_PRICE_EDITED,value); }
		}
		/// <summary>
		/// A flag-and-price pair that is summed independently of the other flat fees.
		/// </summary>
		public bool DenialLetterFee
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Default = 0, RequiresReview = true )]
			get{ return ReadBool(ATTR_DENIAL_LETTER); }
			set{ Write(ATTR_DENIAL_LETTER,value); }
		}
		public double DenialLetterFeePrice
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use=SchemaUsage.optional, MaxInclusive = 9.99999999999E9, AllowNeg=true, RequiresReview = true )]
			get{ return ReadDouble(ATTR_DENIAL_LETTER_PRICE); }
			set{ Write(ATTR_DENIAL_LETTER_PRICE,value); }
		}
		public bool DenialLetterFeePriceEdited
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,  Default = 0, RequiresReview = true )]
			get{ return ReadBool(ATTR_DENIAL_LETTER_PRICE_EDITED); }
			set{ Write(ATTR_DENIAL_LETTER_PRICE_EDITED,value); }
		}
		/// <summary>
		/// The misc entry has a flag and a price but no edited flag, and its price property is
		/// named MiscPrice rather than following the FeePrice pattern.
		/// </summary>
		public bool MiscFee
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Default = 0, RequiresReview = true )]
			get{ return ReadBool(ATTR_MISC_FEE); }
			set{ Write(ATTR_MISC_FEE,value); }
		}
		public double MiscPrice
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use=SchemaUsage.optional, MaxInclusive = 9.99999999999E9, AllowNeg=true, RequiresReview = true )]
			get{ return ReadDouble(ATTR_MISC_PRICE); }
			set{ Write(ATTR_MISC_PRICE,value); }
		}
        /// <summary>
        /// Sums quantity times unit price over nine add-on entries, ignoring their edited flags.
        /// </summary>
        [MethodCertified]
		public double GetAddonsSubtotal()
		{
			// Each integer quantity is converted to double before it is multiplied, so the
			// products use floating-point arithmetic, not int arithmetic. A zero quantity zeroes
			// its term even when a price is stored.
			double total = 0.0;
			// Example: InteriorDamageQty 2 at 35.5 gives 71.0, and SteepChargeQty 1 at 20.0 then
			// brings the total to 91.0. A negative price would subtract from the running total.
			total += InteriorDamageQty * InteriorDamagePrice;
            total += MultipleStoryChargeQty * MultipleStoryChargePrice;
            total += AddlMultipleStoryChargeQty * AddlMultipleStoryChargePrice;
			total += SteepChargeQty * SteepChargePrice;
			total += AddlSteepChargeQty * AddlSteepChargePrice;
			total += ResOutBldgInspectionQty * ResOutBldgInspectionPrice;
            total += FarmOutBldgInspectionQty * FarmOutBldgInspectionPrice;
			total += WoodRoofInspectionQty * WoodRoofInspectionPrice;
			total += MultFarmsteadLocationQty * MultFarmsteadLocationPrice;

			// The result is an unrounded double built from binary floating-point sums.
			return total;
		}

        /// <summary>
        /// Flat fees have no quantity: a true flag adds its price once, and a false flag ignores
        /// any stored price.
        /// </summary>
        [MethodCertified]
		public double GetAdminFeesSubtotal()
		{
			double total = 0.0;

			// The else-if makes the site-managed and remote-managed fees mutually exclusive, with
			// site taking precedence. With both flags set at 50.0 and 40.0 and an upload fee of
			// 10.0, the total is 60.0, not 100.0.
			if( SiteManagedAdminFee )
				total += SiteManagedAdminFeePrice;
			else if( RemoteManagedAdminFee )
				total += RemoteManagedAdminFeePrice;
			// The remaining three fees are independent ifs, so any combination of them is added
			// regardless of which admin-fee branch ran.
			if( JalterelUploadFee )
				total += JalterelUploadFeePrice;
			if( DenialLetterFee )
				total += DenialLetterFeePrice;
			if( MiscFee )
				total += MiscPrice;

			// Returns 0.0 when every flag is false, even if prices are stored.
			return total;
		}

		/***************************************************
		 * Private Data
		 ***************************************************/
		private static readonly XMLTag TAG_NAME				= XMLTagStrings.GetTag("SERVICE_FEES");

        /// <summary>
        /// Each XMLTag is looked up once by its string when the type initializes. The string names
        /// the attribute that the matching property reads and writes, which is why property names
        /// and tag strings can differ.
        /// </summary>
        private static readonly XMLTag ATTR_MISC_FEE               = XMLTagStrings.GetTag("miscFee");
        private static readonly XMLTag ATTR_MISC_PRICE             = XMLTagStrings.GetTag("miscPrice");

        /// <summary>
        /// Tags come in sets of up to three: a quantity or flag, a price, and a price-edited
        /// marker.
        /// </summary>
        private static readonly XMLTag ATTR_INT_DMG                = XMLTagStrings.GetTag("intDmg");
        private static readonly XMLTag ATTR_INT_DMG_PRICE          = XMLTagStrings.GetTag("intDmgPrice");
        private static readonly XMLTag ATTR_INT_DMG_PRICE_EDITED   = XMLTagStrings.GetTag("intDmgPriceEdited");

        private static readonly XMLTag ATTR_MULT_STORY                = XMLTagStrings.GetTag("multStory");
        private static readonly XMLTag ATTR_MULT_STORY_PRICE          = XMLTagStrings.GetTag("multStoryPrice");
        private static readonly XMLTag ATTR_MULT_STORY_PRICE_EDITED   = XMLTagStrings.GetTag("multStoryPriceEdited");

		/// <summary>
		/// Additional multiple-story tags, kept separate from the multStory set above.
		/// </summary>
		private static readonly XMLTag ATTR_ADDL_MULT_STORY = XMLTagStrings.GetTag("addlMultStory");
		private static readonly XMLTag ATTR_ADDL_MULT_STORY_PRICE = XMLTagStrings.GetTag("addlMultStoryPrice");
		private static readonly XMLTag ATTR_ADDL_MULT_STORY_PRICE_EDITED = XMLTagStrings.GetTag("addlMultStoryPriceEdited");

		private static readonly XMLTag ATTR_STEEP_CHARGE = XMLTagStrings.GetTag("steepCharge");
		private static readonly XMLTag ATTR_STEEP_CHARGE_PRICE = XMLTagStrings.GetTag("steepChargePrice");
		private static readonly XMLTag ATTR_STEEP_CHARGE_PRICE_EDITED = XMLTagStrings.GetTag("steepChargePriceEdited");

		private static readonly XMLTag ATTR_ADDL_STEEP_CHARGE = XMLTagStrings.GetTag("addlSteepCharge");
		private static readonly XMLTag ATTR_ADDL_STEEP_CHARGE_PRICE = XMLTagStrings.GetTag("addlSteepChargePrice");
		private static readonly XMLTag ATTR_ADDL_STEEP_CHARGE_PRICE_EDITED = XMLTagStrings.GetTag("addlSteepChargePriceEdited");

        /// <summary>
        /// Each constant name spells Bldg, but its string spells Bld; the string is what appears in
        /// the stored element.
        /// </summary>
        private static readonly XMLTag ATTR_RES_OUT_BLDG_INSP               = XMLTagStrings.GetTag("resOutBldInsp");
        private static readonly XMLTag ATTR_RES_OUT_BLDG_INSP_PRICE         = XMLTagStrings.GetTag("resOutBldInspPrice");
        private static readonly XMLTag ATTR_RES_OUT_BLDG_INSP_PRICE_EDITED  = XMLTagStrings.GetTag("resOutBldInspPriceEdited");

		private static readonly XMLTag ATTR_FARM_OUT_BLDG_INSP = XMLTagStrings.GetTag("farmOutBldgInsp");
		private static readonly XMLTag ATTR_FARM_OUT_BLDG_INSP_PRICE = XMLTagStrings.GetTag("farmOutBldgInspPrice");
		private static readonly XMLTag ATTR_FARM_OUT_BLDG_INSP_PRICE_EDITED = XMLTagStrings.GetTag("farmOutBldgInspPriceEdited");

        /// <summary>
        /// The strings use woodRoofIns, not the spelling of the constant names.
        /// </summary>
        private static readonly XMLTag ATTR_WOOD_ROOF_INSP               = XMLTagStrings.GetTag("woodRoofIns");
        private static readonly XMLTag ATTR_WOOD_ROOF_INSP_PRICE         = XMLTagStrings.GetTag("woodRoofInsPrice");
        private static readonly XMLTag ATTR_WOOD_ROOF_INSP_PRICE_EDITED  = XMLTagStrings.GetTag("woodRoofInsPriceEdited");

        private static readonly XMLTag ATTR_MULT_FARMSTEAD_LOC               = XMLTagStrings.GetTag("multFarmLoc");
        private static readonly XMLTag ATTR_MULT_FARMSTEAD_LOC_PRICE         = XMLTagStrings.GetTag("multFarmLocPrice");
        private static readonly XMLTag ATTR_MULT_FARMSTEAD_LOC_PRICE_EDITED  = XMLTagStrings.GetTag("multFarmLocPriceEdited");

        private static readonly XMLTag ATTR_EXTRA_MILEAGE               = XMLTagStrings.GetTag("extraMiles");
        private static readonly XMLTag ATTR_EXTRA_MILEAGE_PRICE         = XMLTagStrings.GetTag("extraMilesPrice");
        private static readonly XMLTag ATTR_EXTRA_MILEAGE_PRICE_EDITED  = XMLTagStrings.GetTag("extraMilesPriceEdited");

        /// <summary>
        /// Site-managed admin fee tags, read by the first branch of GetAdminFeesSubtotal.
        /// </summary>
        private static readonly XMLTag ATTR_SITE_MANAGED_FEE                = XMLTagStrings.GetTag("siteMgFee");
        private static readonly XMLTag ATTR_SITE_MANAGED_FEE_PRICE          = XMLTagStrings.GetTag("siteMgFeePrice");
        private static readonly XMLTag ATTR_SITE_MANAGED_FEE_PRICE_EDITED   = XMLTagStrings.GetTag("siteMgFeePriceEdited");

        /// <summary>
        /// Remote-managed admin fee tags, read only when the site-managed flag is false.
        /// </summary>
        private static readonly XMLTag ATTR_REMOTE_MANAGED_FEE                = XMLTagStrings.GetTag("remoteMgFee");
        private static readonly XMLTag ATTR_REMOTE_MANAGED_FEE_PRICE          = XMLTagStrings.GetTag("remoteMgFeePrice");
        private static readonly XMLTag ATTR_REMOTE_MANAGED_FEE_PRICE_EDITED   = XMLTagStrings.GetTag("remoteMgFeePriceEdited");

		/// <summary>
		/// These xm8 strings back the JalterelUploadFee properties, so renaming either side means
		/// keeping the pairing intact.
		/// </summary>
		private static readonly XMLTag ATTR_IXRERIO_UPLOAD_FEE = XMLTagStrings.GetTag("xm8UploadFee");
		private static readonly XMLTag ATTR_IXRERIO_UPLOAD_FEE_PRICE = XMLTagStrings.GetTag("xm8UploadFeePrice");
		private static readonly XMLTag ATTR_IXRERIO_UPLOAD_FEE_PRICE_EDITED = XMLTagStrings.GetTag("xm8UploadFeePriceEdited");

		/// <summary>
		/// Denial letter tags: flag, price and price-edited marker.
		/// </summary>
		private static readonly XMLTag ATTR_DENIAL_LETTER = XMLTagStrings.GetTag("denialLetter");
		private static readonly XMLTag ATTR_DENIAL_LETTER_PRICE = XMLTagStrings.GetTag("denialLetterPrice");
		private static readonly XMLTag ATTR_DENIAL_LETTER_PRICE_EDITED = XMLTagStrings.GetTag("denialLetterPriceEdited");
	}
}
