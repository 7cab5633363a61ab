/*
 * Holds one prior-loss record as attributes of a LOSS element: amount, date, insured status and a
 * repaired flag. Insured status is stored as a code string and converted through a lookup list
 * built on first use. Explicit members expose the record as ILossDoc, converting the date to
 * System.DateTime and casting the insured enum.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class LossDoc : XactDocContained, Jalterel.Core.Project.ClaimDoc.ILossDoc
	{
		/// <summary>
		/// The setter wraps the DateTime with SaveFormat.Date before writing it to the date
		/// attribute.
		/// </summary>
		System.DateTime Jalterel.Core.Project.ClaimDoc.ILossDoc.Date { get { return Date.DateTime; } set { Date = new XWDateTime(value, SaveFormat.Date); } }
		/// <summary>
		/// The cast goes by underlying number, so both InsuredEnum types must keep matching values
		/// for each member.
		/// </summary>
		Jalterel.Core.Project.InsuredEnum Jalterel.Core.Project.ClaimDoc.ILossDoc.Insured { get { return (Jalterel.Core.Project.InsuredEnum)Insured; } set { Insured = (InsuredEnum)value; } }

		#region fields
		//==========================================================================
		internal static readonly XMLTag TAG_NAME		= XMLTagStrings.GetTag("LOSS");

		/// <summary>
		/// Each attribute name backs exactly one property below.
		/// </summary>
		internal static readonly XMLTag ATTR_AMOUNT	= XMLTagStrings.GetTag("amount");
		internal static readonly XMLTag ATTR_DATE		= XMLTagStrings.GetTag("date");
		internal static readonly XMLTag ATTR_INSURED	= XMLTagStrings.GetTag("insured");
		internal static readonly XMLTag ATTR_REPAIRED	= XMLTagStrings.GetTag("repaired");

		/// <summary>
		/// Stays null until InsuredList is first read, then holds the three insured states for this
		/// instance.
		/// </summary>
		EnumDbUIList<InsuredEnum> _insuredList;
		#endregion

		#region constructors
		//==========================================================================
		/// Create a new, empty LossDoc.
		public LossDoc() : base(TAG_NAME) { }
		/// Create a clone of the given peer.
		public LossDoc([NotNull] LossDoc peer) : base(peer) { }
		#endregion

		#region properties
		//==========================================================================
		public EnumDbUIList<InsuredEnum> InsuredList
		{
			[SchemaMethod(ExcludeFromSchema=true)]
			get
			{
				if (_insuredList == null)
				{
					_insuredList = new EnumDbUIList<InsuredEnum>(default(InsuredEnum),
						new EnumDbUI<InsuredEnum>(InsuredEnum.Insured, "Insured", RS.CLMDOC_INS),
						new EnumDbUI<InsuredEnum>(InsuredEnum.InsuredNoClaim, "Insured but no claim made", RS.CLMDOC_INS_NO_CLM),
						new EnumDbUI<InsuredEnum>(InsuredEnum.NotInsured, "Not insured", RS.CLMDOC_NOT_INS));
				}
				return _insuredList;
			}
		}

		/// <summary>
		/// Stored as a double attribute; the class only stores and returns the value and never
		/// computes with it.
		/// </summary>
		public Double Amount
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true)]
			get { return ReadDouble(ATTR_AMOUNT); }
			set { Write(ATTR_AMOUNT, value); }
		}

		/// <summary>
		/// The getter is marked NotNull, so callers receive an XWDateTime object from ReadDate
		/// rather than null.
		/// </summary>
		[NotNull]
		public XWDateTime Date
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_date, RequiresReview = true)]
			get { return ReadDate(ATTR_DATE); }
			set { WriteDate(ATTR_DATE, value); }
		}

		public InsuredEnum Insured
		{
			// Maps the stored code back through InsuredList; for example, writing InsuredNoClaim
			// stores its paired code, and reading returns InsuredNoClaim.
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_enumeration, RequiresReview = true)]
			get { return (InsuredEnum)InsuredList.GetEnumValue(ReadString(ATTR_INSURED)); }
			set { Write(ATTR_INSURED, InsuredList.GetDbValue(value)); }
		}

		/// <summary>
		/// Stored as the xbool schema type and read back through ReadBool.
		/// </summary>
		public Boolean Repaired
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_xbool, RequiresReview = true)]
			get { return ReadBool(ATTR_REPAIRED); }
			set { Write(ATTR_REPAIRED, value); }
		}
		#endregion

		#region overrides
		//==========================================================================
		/// <see cref="XactDoc.EleTag"/>
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		#endregion
	}
}
