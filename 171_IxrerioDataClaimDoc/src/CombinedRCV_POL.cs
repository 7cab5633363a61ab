/*
 * Models the RCV_POL section of a combined proof of loss as typed properties over one element.
 * Most properties are plain attribute reads and writes through the base class. FiledUnits instead
 * converts between an enum and stored text through a per-instance lookup list built on first use.
 * Comments lives in a child element via the editor-text helpers. An explicit interface member
 * translates FiledUnits to the enum type the outside interface expects.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ClaimDoc
{
	public class CombinedRCV_POL : XactDoc, Jalterel.Core.Project.ClaimDoc.ICombinedRCV_POL
	{
		/// <summary>
		/// Both directions are plain enum casts, which go by numeric value. The two FiledUnitsEnum
		/// types must therefore keep the same numbers for Days and Months, or a value will come
		/// through as the wrong unit.
		/// </summary>
		Jalterel.Core.Project.FiledUnitsEnum Jalterel.Core.Project.ClaimDoc.ICombinedRCV_POL.FiledUnits { get { return (Jalterel.Core.Project.FiledUnitsEnum)FiledUnits; } set { FiledUnits = (FiledUnitsEnum)value; } }

		internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("RCV_POL");

		/// <summary>
		/// Several tag names repeat ones used in CombinedACV_POL. They name attributes on this
		/// section's own element, so the two sections store their values separately.
		/// </summary>
		private static readonly XMLTag ATTR_PARTIAL_PROOF = XMLTagStrings.GetTag("partialProof");
		private static readonly XMLTag ATTR_PARTIAL_PROOF_AMOUNT = XMLTagStrings.GetTag("partialProofAmount");
		private static readonly XMLTag ATTR_CHANGES = XMLTagStrings.GetTag("changes");
		private static readonly XMLTag ATTR_OTHER_INTEREST = XMLTagStrings.GetTag("otherInterest");
		private static readonly XMLTag ATTR_SUPP_CLAIM = XMLTagStrings.GetTag("suppClaim");
		private static readonly XMLTag ATTR_SUPP_CLAIM_AMOUNT = XMLTagStrings.GetTag("suppClaimAmount");
		private static readonly XMLTag ATTR_COMMENTS = XMLTagStrings.GetTag("comments");

		private static readonly XMLTag ATTR_FILED_UNITS = XMLTagStrings.GetTag("filedUnits");


		#region Construction

		public CombinedRCV_POL()
			: base(TAG_ID) { }
		public CombinedRCV_POL([NotNull] CombinedRCV_POL peer)
			: base(peer) { }
		public CombinedRCV_POL(
			[NotNull] XactDoc parent)
			: base(parent, TAG_ID) { }

		#endregion

		#region Schema

		/// <summary>
		/// The list is built once per instance and reused by both the FiledUnits getter and setter.
		/// </summary>
		private EnumDbUIList<FiledUnitsEnum> _filedUnitsList;
		/// <summary>
		/// ExcludeFromSchema keeps this lookup helper out of the schema; it holds mapping data, not
		/// document content.
		/// </summary>
		public EnumDbUIList<FiledUnitsEnum> FiledUnitsList
		{
			[SchemaMethod(
				ExcludeFromSchema = true
			)]
			get
			{
				if (this._filedUnitsList == null)
					this._filedUnitsList = new EnumDbUIList<FiledUnitsEnum>(
					default(FiledUnitsEnum), new[] {
					new EnumDbUI<FiledUnitsEnum>(FiledUnitsEnum.Days, "Days" , RS.CLMDOC_DAYS),
					new EnumDbUI<FiledUnitsEnum>(FiledUnitsEnum.Months, "Months", RS.CLMDOC_MONTHS),
				});
				return this._filedUnitsList;
			}
		}
		public bool PartialProof
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get
			{
				return ReadBool(ATTR_PARTIAL_PROOF);
			}
			set
			{
				Write(ATTR_PARTIAL_PROOF, value);
			}
		}

		public double PartialProofAmount
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_double,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get
			{
				return ReadDouble(ATTR_PARTIAL_PROOF_AMOUNT);
			}
			set
			{
				Write(ATTR_PARTIAL_PROOF_AMOUNT, value);
			}
		}

		public string Changes
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get
			{
				return ReadString(ATTR_CHANGES);
			}
			set
			{
				Write(ATTR_CHANGES, value);
			}
		}

		public string OtherInterested
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get
			{
				return ReadString(ATTR_OTHER_INTEREST);
			}
			set
			{
				Write(ATTR_OTHER_INTEREST, value);
			}
		}

		/// <summary>
		/// SuppClaim is an integer attribute and SuppClaimAmount is a double. As with the
		/// partial-proof pair, nothing here keeps the two consistent.
		/// </summary>
		public int SuppClaim
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_integer,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get
			{
				return ReadInt(ATTR_SUPP_CLAIM);
			}
			set
			{
				Write(ATTR_SUPP_CLAIM, value);
			}
		}

		public double SuppClaimAmount
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_double,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get
			{
				return ReadDouble(ATTR_SUPP_CLAIM_AMOUNT);
			}
			set
			{
				Write(ATTR_SUPP_CLAIM_AMOUNT, value);
			}
		}

		[NotNull]
		public string Comments
		{
			[SchemaMethod(
				SchemaType = SchemaType.Element,
				TypeOfData = TypeOfData.type_string,
				Recurrance = Recurrance.One,
				RequiresReview = true)]
			get { return this.ReadEditorText(ATTR_COMMENTS); }
			set { this.WriteEditorText(ATTR_COMMENTS, value); }
		}

		/// <summary>
		/// Stored as text rather than a number. Setting Months writes the text the list pairs with
		/// Months, "Months", and reading looks that text up again to get the enum back.
		/// </summary>
		public FiledUnitsEnum FiledUnits
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_enumeration,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get { return FiledUnitsList.GetEnumValue(this.ReadString(ATTR_FILED_UNITS)); }
			set { this.Write(ATTR_FILED_UNITS, FiledUnitsList.GetDbValue(value)); }
		}

		#endregion
	}

}
