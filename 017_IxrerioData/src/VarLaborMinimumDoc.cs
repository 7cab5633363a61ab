/*
 * Represents one LABOR_MINIMUM variation entry holding PRICE_LIST and ESTIMATE child documents
 * plus ID, code, difference amount and variation-type attributes. Children are built lazily with
 * this entry as parent and cached until DestroySubElements clears them. The constructors leave the
 * variation type unset, and VariationType converts the stored string to and from the enum through
 * VarItemDoc.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data {
	[ClassCertified(NoMonetaryCalculations = true)]
	public class VarLaborMinimumDoc : XactDocContained
	{
		public const string ID_PREFIX = "MIN";
		
		internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("LABOR_MINIMUM");
		internal static readonly XMLTag ELE_PRICE_LIST = XMLTagStrings.GetTag("PRICE_LIST");
		internal static readonly XMLTag ELE_ESTIMATE = XMLTagStrings.GetTag("ESTIMATE");
		internal static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
		internal static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
		internal static readonly XMLTag ATTR_AMT_DIFF = XMLTagStrings.GetTag("amtDiff");
		internal static readonly XMLTag ATTR_VAR_TYPE = XMLTagStrings.GetTag("varType");

		private VarLaborMinimumInfoDoc _pricelist;
		private VarLaborMinimumInfoDoc _estimate;

		public VarLaborMinimumDoc() : base(VarLaborMinimumDoc.TAG_ID) { }


		/// <summary>
		/// Initializes a new instance of the VarLaborMinimumDoc class.
		/// </summary>
		/// <param name="peer">The XactDoc object to create the VarLaborMinimumDoc from.</param>
		///
		public VarLaborMinimumDoc([NotNull()] VarLaborMinimumDoc peer) : base(peer) { }


		[NotNull()]
		public VarLaborMinimumInfoDoc PriceList {
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get { return(this._pricelist ?? (this._pricelist = new VarLaborMinimumInfoDoc(this, ELE_PRICE_LIST))); }
			set { this.PriceList.Assign(value); }
		}


		[NotNull()]
		public VarLaborMinimumInfoDoc Estimate {
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get { return(this._estimate ?? (this._estimate = new VarLaborMinimumInfoDoc(this, ELE_ESTIMATE))); }
			set { this.Estimate.Assign(value); }
		}


		public int ID {
			// The property is an int, but the schema describes the attribute as MIN followed by
			// digits within 10 characters, so conversion between the two forms rests on
			// ReadIDAttribute and WriteIDAttribute with the MIN prefix.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, MaxLength = 10, Pattern = "MIN[0-9]*", Use = SchemaUsage.required, RequiresReview = true)]
			get { return(this.ReadIDAttribute(ID_PREFIX)); }
			set { this.WriteIDAttribute(ID_PREFIX, value); }
		}


		public string Code {
			// The pattern excludes lowercase letters and digits, so ABC passes while AB1 and Abc
			// fail; at most 13 characters.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, MaxLength = 13, Pattern = "[^a-z0-9]*", Use = SchemaUsage.required, RequiresReview = true)]
			get { return(this.ReadString(ATTR_CODE)); }
			set { this.Write(ATTR_CODE, value); }
		}


		public double AmountDifferent {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, MaxInclusive = 999999999.99, AllowNeg = true, Use = SchemaUsage.required, RequiresReview = true)]
			get { return(this.ReadDouble(ATTR_AMT_DIFF)); }
			set { this.Write(ATTR_AMT_DIFF, value); }
		}


		private string VariationTypeDoNotUse {
			// Exposes the raw varType string to the schema, since VariationType is excluded from
			// it.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, MaxLength = 64, Use = SchemaUsage.required, RequiresReview = true)]
			get { return(this.ReadString(ATTR_VAR_TYPE)); }
		}

		#region VariationType
		public VariationTypeEnum VariationType {
			[SchemaMethod(ExcludeFromSchema = true)]
			get { return(VarItemDoc.VariationTypeStringToEnum(this.ReadString(ATTR_VAR_TYPE))); }
			set { this.Write(ATTR_VAR_TYPE, VarItemDoc.VariationTypeEnumToString(value)); }
		}
		#endregion


		#region Protected
		protected override XMLTag EleTag {
			get { return(TAG_ID); }
		}


		public void Assign([NotNull()] VarLaborMinimumDoc peer) {
			base.Assign(peer);
		}


		protected override void DestroySubElements() {
			this._pricelist = null;
			this._estimate = null;
		}
		#endregion
	}
}
