/*
 * Represents one BSC_ITEM variation line pairing a price-list child and an estimate child with an
 * ID, a trade code and a difference amount. Both constructors stamp the variation-type attribute
 * as basic, and VariationType reports Basic whatever is stored. The child documents are built
 * lazily on first access and cached in fields, which DestroySubElements clears so the next access
 * builds fresh ones.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data {
	[ClassCertified(NoMonetaryCalculations = true)]
	public class VarBSCItemDoc : XactDocContained {
		public const string ID_PREFIX = "BSC";

		/// <summary>Tag name for VarBSCItemDoc </summary>
		internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("BSC_ITEM");
		internal static readonly XMLTag PL_TAG_ID = XMLTagStrings.GetTag("BSC_PL");
		internal static readonly XMLTag EST_TAG_ID = XMLTagStrings.GetTag("BSC_ESTIMATE");
		internal static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
		internal static readonly XMLTag ATTR_TRADE_CODE = XMLTagStrings.GetTag("tradeCode");
		internal static readonly XMLTag ATTR_AMT_DIFF = XMLTagStrings.GetTag("amtDiff");
		internal static readonly XMLTag ATTR_VAR_TYPE = XMLTagStrings.GetTag("varType");
		
		/// <summary>
		/// Cache for the lazily built children; null means not yet built or cleared by
		/// DestroySubElements.
		/// </summary>
		private VarItemInfoDoc _pricelist;
		private VarItemInfoDoc _estimate;

		public VarBSCItemDoc() : base(VarBSCItemDoc.TAG_ID) {
			this.SetVariationType();
		}


		/// <summary>
		/// The base constructor copies the peer first, then the type attribute is overwritten with
		/// basic, so a copy is basic even if the peer held another value.
		/// </summary>
		public VarBSCItemDoc([NotNull()] VarBSCItemDoc peer) : base(peer) {
			this.SetVariationType();
		}


		/// <value>This setter "clones" the received variable.</value>
		///
		[NotNull()]
		public VarItemInfoDoc PriceList {
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get {
				if (this._pricelist == null) {
					this._pricelist = new VarItemInfoDoc(this, PL_TAG_ID);
				}
				return(this._pricelist);
			}
			// Copies the given document's contents into the existing child through Assign, so the
			// field keeps pointing at the same child object.
			set { this.PriceList.Assign(value); }
		}


		/// <value>This setter "clones" the received variable.</value>
		///
		[NotNull()]
		public VarItemInfoDoc Estimate {
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get {
				if (this._estimate == null) {
					this._estimate = new VarItemInfoDoc(this, EST_TAG_ID);
				}
				return(this._estimate);
			}
			set { this.Estimate.Assign(value); }
		}


		public string ID {
			// Schema expects BSC plus digits in at most 8 characters, for example BSC00012; the
			// setter itself passes the string to Write without checking it.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, MaxLength = 8, Pattern = "BSC[0-9]*", RequiresReview = true)]
			get { return(this.ReadString(ATTR_ID)); }
			set { this.Write(ATTR_ID, value); }
		}


		public string TradeCode {
			// The pattern rejects lowercase letters and whitespace, so DRY passes and Dry fails;
			// at most 13 characters.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, MaxLength = 13, Pattern = "[^a-z\\s]*", RequiresReview = true)]
			get { return(this.ReadString(ATTR_TRADE_CODE)); }
			set { this.Write(ATTR_TRADE_CODE, value); }
		}


		public double AmountDifferent {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, MaxInclusive = 999999999.99, AllowNeg = true, Use = SchemaUsage.required, RequiresReview = true)]
			get { return(this.ReadDouble(ATTR_AMT_DIFF)); }
			set { this.Write(ATTR_AMT_DIFF, value); }
		}


		/// <summary>
		/// This will always return basic.
		/// </summary>
		///
		public VariationTypeEnum VariationType {
			// Fixed to Basic and excluded from the schema; the stored string reaches the schema
			// through the private VariationTypeDoNotUse getter instead.
			[SchemaMethod(ExcludeFromSchema = true)]
			get { return(VariationTypeEnum.Basic); }
		}


		private string VariationTypeDoNotUse {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, MaxLength = 64, Use = SchemaUsage.required, RequiresReview = true)]
			get { return(this.ReadString(ATTR_VAR_TYPE)); }
		}


		public void SetVariationType() {
			this.Write(ATTR_VAR_TYPE, "basic");
		}


		protected override XMLTag EleTag {
			get { return(TAG_ID); }
		}


		public void Assign([NotNull()] VarBSCItemDoc peer) {
			base.Assign(peer);
		}


		protected override void DestroySubElements() {
			this._pricelist = null;
			this._estimate = null;
		}

	}

}
