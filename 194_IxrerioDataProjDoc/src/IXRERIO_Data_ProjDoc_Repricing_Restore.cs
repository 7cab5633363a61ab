/*
 * Defines XML-backed records for repriced items, repriced projects and restored materials, along
 * with a list container for each kind. Each record keeps its values as attributes, read and
 * written through the base class's Read/Write helpers and keyed by static XMLTag fields, and names
 * its element through a sealed EleTag override. The containers are walked with GetFirst/GetNext or
 * foreach. A repriced project also owns an Items container and a Bscs container, built lazily with
 * the project as parent and dropped by DestroySubElements. Restored materials map an enum to
 * resource strings and back, and can be rendered as a numbered text summary.
 */
using System;
using Core.Sys;

using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjDoc {
	#region RepriceItemDoc

	/// <summary>
	/// One repriced line: category, selector and activity codes, a unit, a quantity, and unit and
	/// extended prices both before and after repricing, keyed by SumRef.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class RepriceItemDoc : XactDocContained {
		public RepriceItemDoc() :
			base( TAG_NAME ) {
		}

		public RepriceItemDoc( RepriceItemDoc peer ) :
			base( peer ) {
		}

		// Attributes
		#region Attributes

		#region SumRef

		internal static readonly XMLTag ATTR_SUM_REF =
			XMLTagStrings.GetTag( "sumRef" );

		/// <summary>
		/// RepriceItemsDoc.Get compares against this value, so when two items share a SumRef only
		/// the first one in the container can be found through that lookup.
		/// </summary>
		public int SumRef {
			get { return ReadInt( ATTR_SUM_REF ); }
			set { Write( ATTR_SUM_REF, value ); }
		}

		#endregion

		#region CatCode

		internal static readonly XMLTag ATTR_CAT =
			XMLTagStrings.GetTag( "cat" );

		public string CatCode {
			get { return ReadString( ATTR_CAT ); }
			set { Write( ATTR_CAT, value ); }
		}

		#endregion

		#region SelCode

		internal static readonly XMLTag ATTR_SEL =
			XMLTagStrings.GetTag( "sel" );

		public string SelCode {
			get { return ReadString( ATTR_SEL ); }
			set { Write( ATTR_SEL, value ); }
		}

		#endregion

		#region ActCode

		internal static readonly XMLTag ATTR_ACT =
			XMLTagStrings.GetTag( "act" );

		public string ActCode {
			get { return ReadString( ATTR_ACT ); }
			set { Write( ATTR_ACT, value ); }
		}

		#endregion

		#region Unit

		internal static readonly XMLTag ATTR_UNIT =
			XMLTagStrings.GetTag( "unit" );

		public string Unit {
			get { return ReadString( ATTR_UNIT ); }
			set { Write( ATTR_UNIT, value ); }
		}

		#endregion

		#region Qty

		internal static readonly XMLTag ATTR_QTY =
			XMLTagStrings.GetTag( "qty" );

		/// <summary>
		/// Qty is stored on its own and is not used by GetNetChange or GetDifference; the extended
		/// prices are separate attributes and are not computed here from Qty times unit price.
		/// </summary>
		public double Qty {
			get { return ReadDouble( ATTR_QTY ); }
			set { Write( ATTR_QTY, value ); }
		}

		#endregion

		#region UnitPriceBefore

		internal static readonly XMLTag ATTR_UNIT_PRICE_BEFORE =
			XMLTagStrings.GetTag( "unitPriceBefore" );

		public double UnitPriceBefore {
			get { return ReadDouble( ATTR_UNIT_PRICE_BEFORE ); }
			set { Write( ATTR_UNIT_PRICE_BEFORE, value ); }
		}

		#endregion

		#region UnitPriceAfter

		internal static readonly XMLTag ATTR_UNIT_PRICE_AFTER =
			XMLTagStrings.GetTag( "unitPriceAfter" );

		public double UnitPriceAfter {
			get { return ReadDouble( ATTR_UNIT_PRICE_AFTER ); }
			set { Write( ATTR_UNIT_PRICE_AFTER, value ); }
		}

		#endregion

		#region ExtendedPriceBefore

		internal static readonly XMLTag ATTR_EXT_PRICE_BEFORE =
			XMLTagStrings.GetTag( "extPriceBefore" );

		public double ExtendedPriceBefore {
			get { return ReadDouble( ATTR_EXT_PRICE_BEFORE ); }
			set { Write( ATTR_EXT_PRICE_BEFORE, value ); }
		}

		#endregion

		#region ExtendedPriceAfter

		internal static readonly XMLTag ATTR_EXT_PRICE_AFTER =
			XMLTagStrings.GetTag( "extPriceAfter" );

		public double ExtendedPriceAfter {
			get { return ReadDouble( ATTR_EXT_PRICE_AFTER ); }
			set { Write( ATTR_EXT_PRICE_AFTER, value ); }
		}

		#endregion

		#endregion

		// Elements
		#region Elements

		internal static readonly XMLTag TAG_NAME =
			XMLTagStrings.GetTag( "REPRICE_ITEM" );

		/// <summary>
		/// Sealed so that subclasses cannot change the element name this record is written under.
		/// </summary>
		protected sealed override XMLTag EleTag {
			get { return TAG_NAME; }
		}

		#endregion

		// Methods
		#region Methods


		#region Public

		public void Assign( RepriceItemDoc peer ) {
			// Typed overload that accepts only another RepriceItemDoc and hands the copy to the
			// base Assign.
			base.Assign( peer );
		}

		// Members: NO_CHANGE
		[MethodCertified]
		public double GetNetChange() {
			// Change in extended price, after minus before; for example 120.0 after and 100.0
			// before gives 20.0, and a negative result means the line got cheaper.
			return this.ExtendedPriceAfter - this.ExtendedPriceBefore;
		}

		// Members: NO_CHANGE
		[MethodCertified]
		public double GetDifference() {
			// Per-unit change, after minus before; for example 12.5 after and 10.0 before gives
			// 2.5, whatever Qty holds.
			return this.UnitPriceAfter - this.UnitPriceBefore;
		}

		#endregion

		#endregion
	}

	#endregion

	#region RepriceItemsDoc

	[ClassCertified( NoMonetaryCalculations = true )]
	public class RepriceItemsDoc : XactDocContainer<RepriceItemDoc> {
		public RepriceItemsDoc() :
			base( TAG_NAME ) {
		}

		public RepriceItemsDoc( RepriceItemsDoc peer ) :
			base( peer ) {
		}

		/// <summary>
		/// Used by RepriceProjDoc.Items so that the container is attached to the project that owns
		/// it.
		/// </summary>
		public RepriceItemsDoc( XactDoc parent ) :
			base( parent, TAG_NAME ) {
		}

		// Elements
		#region Elements

		internal static readonly XMLTag TAG_NAME =
			XMLTagStrings.GetTag( "REPRICE_ITEMS" );

		protected sealed override XMLTag EleTag {
			get { return TAG_NAME; }
		}

		#endregion

		// Methods
		#region Methods

		#region Public

		public bool Get( int sumRef, out RepriceItemDoc doc ) {
			// Linear scan from the first item that stops at the first SumRef match, leaving doc
			// pointing at that item; the cost grows with the number of items.
			if( base.GetFirst( out doc ) ) {
				do {
					int currDocSumRef = doc.SumRef;
					if( sumRef == currDocSumRef ) {
						return true;
					}
				}
				while( base.GetNext( ref doc ) );
			}

			// Reached only when nothing matched; doc is reset before false is returned, so callers
			// should test the return value rather than read doc.
			doc.ResetDoc();
			return false;
		}

		#endregion

		#endregion
	}

	#endregion

	#region RepriceProjDoc

	/// <summary>
	/// Project-level repricing summary keyed by ProjCode, holding totals and basic hours before and
	/// after, price-list codes, and the Items and Bscs child containers.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = false )]
	public class RepriceProjDoc : XactDocContained {
		public RepriceProjDoc() :
			base( TAG_NAME ) {
		}

		public RepriceProjDoc( RepriceProjDoc peer ) :
			base( peer ) {
		}

		// Members
		#region Members

		#region Items

		private RepriceItemsDoc _items;

		/// <summary>
		/// Clears both cached child references; the next read of Items or Bscs then builds a fresh
		/// container with this project as parent.
		/// </summary>
		protected sealed override void DestroySubElements() {
			_items = null;
			_bscs = null;
		}

		/// <summary>
		/// The key comes straight from ProjCode, so writing ProjCode changes the key.
		/// </summary>
		public override string GetKey() {
			return this.ProjCode;
		}

		public RepriceItemsDoc Items {
			get {
				// Created on first read and reused after that, so every read returns the same
				// instance until DestroySubElements clears it.
				return _items ?? ( _items = new RepriceItemsDoc( this ) );
			}
			// The setter never swaps the field; it copies value into the existing (or newly
			// created) container through Assign, so references to Items taken earlier still point
			// at the live container.
			set { this.Items.Assign( value ); }
		}

		#endregion

		#region Bscs

		private RepriceBscsDoc _bscs;

		public RepriceBscsDoc Bscs {
			get {
				return _bscs ?? ( _bscs = new RepriceBscsDoc( this ) );
			}
			// Same copy-into-existing pattern as Items: the cached container is kept and filled
			// from value.
			set { this.Bscs.Assign( value ); }
		}

		#endregion

		#endregion

		// String attributes
		#region String attributes

		#region PlAfter

		internal static readonly XMLTag ATTR_PL_AFTER =
			XMLTagStrings.GetTag( "plAfter" );

		public string PlAfter {
			get { return ReadString( ATTR_PL_AFTER ); }
			set { Write( ATTR_PL_AFTER, value ); }
		}

		#endregion

		#region PlBefore

		internal static readonly XMLTag ATTR_PL_BEFORE =
			XMLTagStrings.GetTag( "plBefore" );

		public string PlBefore {
			get { return ReadString( ATTR_PL_BEFORE ); }
			set { Write( ATTR_PL_BEFORE, value ); }
		}

		#endregion

		#region Profile

		internal static readonly XMLTag ATTR_PROFILE =
			XMLTagStrings.GetTag( "profile" );

		public string Profile {
			get { return ReadString( ATTR_PROFILE ); }
			set { Write( ATTR_PROFILE, value ); }
		}

		#endregion

		#region ProjCode

		internal static readonly XMLTag ATTR_CODE =
			XMLTagStrings.GetTag( "projCode" );

		public string ProjCode {
			get { return ReadString( ATTR_CODE ); }
			set { Write( ATTR_CODE, value ); }
		}

		#endregion
		#endregion

		// Element tag
		#region Element tag

		internal static readonly XMLTag TAG_NAME =
			XMLTagStrings.GetTag( "REPRICE_PROJ" );

		protected sealed override XMLTag EleTag {
			get { return TAG_NAME; }
		}

		#endregion

		// Attributes
		#region Attributes

		#region TotalAfter

		internal static readonly XMLTag ATTR_TOT_AFTER =
			XMLTagStrings.GetTag( "totAfter" );

		public double TotalAfter {
			get { return ReadDouble( ATTR_TOT_AFTER ); }
			set { Write( ATTR_TOT_AFTER, value ); }
		}

		#endregion

		#region TotalBefore

		internal static readonly XMLTag ATTR_TOT_BEFORE =
			XMLTagStrings.GetTag( "totBefore" );

		public double TotalBefore {
			get { return ReadDouble( ATTR_TOT_BEFORE ); }
			set { Write( ATTR_TOT_BEFORE, value ); }
		}

		#endregion

		#region BscHoursAfter

		internal static readonly XMLTag ATTR_BSC_HRS_AFTER =
			XMLTagStrings.GetTag( "bscHrsAfter" );

		public double BscHoursAfter {
			get { return ReadDouble( ATTR_BSC_HRS_AFTER ); }
			set { Write( ATTR_BSC_HRS_AFTER, value ); }
		}

		#endregion

		#region BscHoursBefore

		internal static readonly XMLTag ATTR_BSC_HRS_BEFORE =
			XMLTagStrings.GetTag( "bscHrsBefore" );

		public double BscHoursBefore {
			get { return ReadDouble( ATTR_BSC_HRS_BEFORE ); }
			set { Write( ATTR_BSC_HRS_BEFORE, value ); }
		}

		#endregion

		#region BscTotalAfter

		internal static readonly XMLTag ATTR_BSC_TOT_AFTER =
			XMLTagStrings.GetTag( "bscTotAfter" );

		public double BscTotalAfter {
			get { return ReadDouble( ATTR_BSC_TOT_AFTER ); }
			set { Write( ATTR_BSC_TOT_AFTER, value ); }
		}

		#endregion

		#region BscTotalBefore

		internal static readonly XMLTag ATTR_BSC_TOT_BEFORE =
			XMLTagStrings.GetTag( "bscTotBefore" );

		public double BscTotalBefore {
			get { return ReadDouble( ATTR_BSC_TOT_BEFORE ); }
			set { Write( ATTR_BSC_TOT_BEFORE, value ); }
		}

		#endregion

		#region NewCurSym

		internal static readonly XMLTag ATTR_NEW_CUR_SYM =
			XMLTagStrings.GetTag( "newCurSym" );

		public string NewCurSym {
			get { return ReadString( ATTR_NEW_CUR_SYM ); }
			set { Write( ATTR_NEW_CUR_SYM, value ); }
		}

		#endregion


		#endregion

		// Methods
		#region Methods
		#region Public

		public void Assign( RepriceProjDoc peer ) {
			base.Assign( peer );
		}

		// Members: NO_CHANGE
		[MethodCertified]
		public double GetNetChange() {
			// Uses only TotalAfter and TotalBefore, so the Bsc totals are not part of it; for
			// example 5000.0 after and 4800.0 before gives 200.0.
			return this.TotalAfter - this.TotalBefore;
		}

		#endregion

		#endregion
	}

	#endregion

	#region RepriceProjsDoc

	/// <summary>
	/// List of repriced projects; unlike RepriceItemsDoc it has no lookup of its own, and callers
	/// walk it through the base container.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class RepriceProjsDoc : XactDocContainer<RepriceProjDoc> {
		public RepriceProjsDoc() :
			base( TAG_NAME ) {
		}

		public RepriceProjsDoc( RepriceProjsDoc peer ) :
			base( peer ) {
		}

		public RepriceProjsDoc( XactDoc parent ) :
			base( parent, TAG_NAME ) {
		}

		// Element tag
		#region Element tag

		internal static readonly XMLTag TAG_NAME =
			XMLTagStrings.GetTag( "REPRICE_PROJS" );

		protected sealed override XMLTag EleTag {
			get { return TAG_NAME; }
		}

		#endregion
	}

	#endregion

	#region RestoredMaterialDoc
	[ClassCertified( NoMonetaryCalculations = false )]
	public partial class RestoredMaterialDoc : XactDocContained {
		public RestoredMaterialDoc() :
			base( TAG_NAME ) {
		}
		public RestoredMaterialDoc( RestoredMaterialDoc peer ) :
			base( peer ) {
		}
		// Elements
		#region Elements

		private static readonly XMLTag TAG_NAME =
			XMLTagStrings.GetTag( "RESTORED_MATERIAL" );

		protected sealed override XMLTag EleTag {
			get { return TAG_NAME; }
		}

		#endregion

		// Children Attributes
		private static readonly XMLTag ATTR_TYPE =
			XMLTagStrings.GetTag( "type" );

		private static readonly XMLTag ATTR_PERCENT =
			XMLTagStrings.GetTag( "percent" );

		private static readonly XMLTag ATTR_QTY =
			XMLTagStrings.GetTag( "qty" );

		/// <summary>
		/// Percent, Qty and Type are all marked as required attributes in the schema metadata on
		/// their getters.
		/// </summary>
		public double Percent {
			[SchemaMethod(
				 SchemaType = SchemaType.Attribute,
				 TypeOfData = TypeOfData.type_double,
				 Use = SchemaUsage.required,
				 RequiresReview = true )]
			get { return ReadDouble( ATTR_PERCENT ); }
			set { Write( ATTR_PERCENT, value ); }
		}

		public double Qty {
			[SchemaMethod(
				 SchemaType = SchemaType.Attribute,
				 TypeOfData = TypeOfData.type_double,
				 Use = SchemaUsage.required,
				 RequiresReview = true )]
			get { return ReadDouble( ATTR_QTY ); }
			set { Write( ATTR_QTY, value ); }
		}

		/// <summary>
		/// Stored as an int and cast back to the enum, so a stored number outside the named values
		/// yields an enum value that GetDescriptionsFromType sends to its default.
		/// </summary>
		public RestoredMaterialType Type {
			[SchemaMethod(
				 SchemaType = SchemaType.Attribute,
				 TypeOfData = TypeOfData.type_enumeration,
				 Use = SchemaUsage.required,
				 RequiresReview = true )]
			get { return ( RestoredMaterialType )ReadInt( ATTR_TYPE ); }
			set { WriteEmptyIsSig( ATTR_TYPE, ( int )value ); }
		}




		// End SchemaMethods
		public string GetTypeDescription() {
			// Goes through the same static mapping that callers can use without an instance.
			return GetDescriptionsFromType( this.Type );
		}

		/// <summary>
		/// Exact, case-sensitive comparison against the resource strings; any text matching none of
		/// the four, including null or the carpet string, gives Carpet. For the five named types,
		/// GetDescriptionsFromType followed by this method returns the type it started with.
		/// </summary>
		public static RestoredMaterialType GetTypeFromDescription(
	 string desc ) {
			if( desc == RS.RESTORED_MATERIAL_CERAMIC_TILE ) {
				return RestoredMaterialType.CeramicTile;
			}
			if( desc == RS.RESTORED_MATERIAL_VINYL ) {
				return RestoredMaterialType.Vinyl;
			}
			if( desc == RS.RESTORED_MATERIAL_WOOD ) {
				return RestoredMaterialType.Wood;
			}
			if( desc == RS.RESTORED_MATERIAL_CONCRETE ) {
				return RestoredMaterialType.Concrete;
			}
			return RestoredMaterialType.Carpet; //Default
		}

		[MethodCertified]	// has to do with static string.
		public static string GetDescriptionsFromType(
	 RestoredMaterialType type ) {
			// Covers the five named types; any other value falls to the default and is described
			// as carpet, matching the fallback of GetTypeFromDescription.
			switch( type ) {
				case RestoredMaterialType.Carpet:
					return RS.RESTORED_MATERIAL_CARPET;
				case RestoredMaterialType.CeramicTile:
					return RS.RESTORED_MATERIAL_CERAMIC_TILE;
				case RestoredMaterialType.Vinyl:
					return RS.RESTORED_MATERIAL_VINYL;
				case RestoredMaterialType.Wood:
					return RS.RESTORED_MATERIAL_WOOD;
				case RestoredMaterialType.Concrete:
					return RS.RESTORED_MATERIAL_CONCRETE;
				default:
					return RS.RESTORED_MATERIAL_CARPET; //Default
			}
		}
	}

	#endregion

	#region RestoredMaterialsDoc

	[ClassCertified( NoMonetaryCalculations = false )]
	public partial class RestoredMaterialsDoc : XactDocContainer<RestoredMaterialDoc> {
		public RestoredMaterialsDoc() :
			base( TAG_NAME ) {
		}
		public RestoredMaterialsDoc( RestoredMaterialsDoc peer ) :
			base( peer ) {
		}
		public RestoredMaterialsDoc( XactDoc parent ) :
			base( parent, TAG_NAME ) {
		}

		// Elements
		#region Elements

		private static readonly XMLTag TAG_NAME =
			XMLTagStrings.GetTag( "RESTORED_MATERIALS" );

		protected sealed override XMLTag EleTag {
			get { return TAG_NAME; }
		}

		#endregion

		[MethodCertified]	// no monetary values
		public double GetTotalQty() {
			// Sums Qty over every material; an empty container returns 0, and for example
			// quantities 2.5 and 4.0 give 6.5.
			double totalQty = 0;
			foreach( RestoredMaterialDoc material in this ) {
				totalQty += material.Qty;
			}
			return totalQty;
		}


		// Members: NO_MONETARY_CALC
		public override string ToString() {
			// An empty container gives an empty string; otherwise the RESTORED_MATERIAL header is
			// followed by one line per material, numbered from 1, such as "\n1 - " then type,
			// amount and percent joined by AppendString.
			string tostr = string.Empty;
			RestoredMaterialDoc doc;
			if( GetFirst( out doc ) ) {
				int i = 0;
				tostr = RS.RESTORED_MATERIAL;
				do {
					i++;
					tostr += string.Format( "\n{0} {1} ", i.ToString(), "-" );
					// Reset for each material so that every numbered line starts with its label
					// and no leading comma.
					bool needComma = false;

					AppendString( RS.GLOBAL_TYPE,
							  doc.GetTypeDescription(), ref needComma, ref tostr );
					// Qty and Percent are formatted with the current culture by ToString(), so the
					// decimal separator follows the running thread's culture.
					AppendString( RS.AMT_EXTRACTED,
							  doc.Qty.ToString(), ref needComma, ref tostr );
					AppendString( RS.PERCENT_RESTORED,
							  doc.Percent.ToString(), ref needComma, ref tostr );

				} while( GetNext( ref doc ) );
			}
			return tostr;
		}

		/// <summary>
		/// The first call for a line writes "label: value" and sets needComma; later calls prefix
		/// ", ". For example the labels type, qty and percent produce "type: X, qty: Y, percent:
		/// Z".
		/// </summary>
		private static void AppendString(
	  string rcLabel, string value,
	  ref bool needComma, ref string appendToStr ) {
			if( needComma ) {
				appendToStr += string.Format( ", {0}: {1}", rcLabel, value );
			}
			else {
				appendToStr += string.Format( "{0}: {1}", rcLabel, value );
				needComma = true;
			}
		}
	}

	#endregion
}
