/*
 * Records excluded building and contents damage and value as amount ranges in attributes of an
 * EXCLUDED element. All four properties share one lookup list that maps each AmountRangeEnum
 * member to a stored code string and a resource text. Setters write the code for the enum value,
 * and getters map the stored code back. Explicit members expose the four values as IExcludedDoc,
 * casting between the two AmountRangeEnum types.
 */
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ExcludedDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IExcludedDoc
	{
		/// <summary>
		/// These four casts convert by underlying number, so both AmountRangeEnum types must keep
		/// the same value for each range.
		/// </summary>
		Jalterel.Core.Project.AmountRangeEnum Jalterel.Core.Project.ClaimDoc.IExcludedDoc.BuildingDamage { get { return (Jalterel.Core.Project.AmountRangeEnum)BuildingDamage; } set { BuildingDamage = (AmountRangeEnum)value; } }
		Jalterel.Core.Project.AmountRangeEnum Jalterel.Core.Project.ClaimDoc.IExcludedDoc.BuildingValue { get { return (Jalterel.Core.Project.AmountRangeEnum)BuildingValue; } set { BuildingValue = (AmountRangeEnum)value; } }
		Jalterel.Core.Project.AmountRangeEnum Jalterel.Core.Project.ClaimDoc.IExcludedDoc.ContentsDamage { get { return (Jalterel.Core.Project.AmountRangeEnum)ContentsDamage; } set { ContentsDamage = (AmountRangeEnum)value; } }
		Jalterel.Core.Project.AmountRangeEnum Jalterel.Core.Project.ClaimDoc.IExcludedDoc.ContentsValue { get { return (Jalterel.Core.Project.AmountRangeEnum)ContentsValue; } set { ContentsValue = (AmountRangeEnum)value; } }

		#region fields
		//==========================================================================
		internal static readonly XMLTag TAG_NAME		= XMLTagStrings.GetTag("EXCLUDED");

		/// <summary>
		/// Each of the four attributes holds one range code, converted by the property of matching
		/// name below.
		/// </summary>
		internal static readonly XMLTag ATTR_BLDGDMG	= XMLTagStrings.GetTag("bldgDmg");
		internal static readonly XMLTag ATTR_BLDGVAL	= XMLTagStrings.GetTag("bldgVal");
		internal static readonly XMLTag ATTR_CNTSDMG	= XMLTagStrings.GetTag("cntsDmg");
		internal static readonly XMLTag ATTR_CNTSVAL	= XMLTagStrings.GetTag("cntsVal");

		/// <summary>
		/// Stays null until AmountRangeList is first read; it is shared by all four range
		/// properties of the same instance.
		/// </summary>
		EnumDbUIList<AmountRangeEnum> _amountRangeList;
		#endregion
		#region constructors
		//==========================================================================
		/// Create a new, empty ExcludedDoc.
		public ExcludedDoc() : base(TAG_NAME) { }
		/// Create a clone of the given peer.
		public ExcludedDoc([NotNull] ExcludedDoc peer) : base(peer) { }
		/// Create a new child of the given parent.
		public ExcludedDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }
		#endregion

		#region properties
		//==========================================================================
		public EnumDbUIList<AmountRangeEnum> AmountRangeList
		{
			// The list is a conversion helper rather than stored data, so it is kept out of the
			// generated schema.
			[SchemaMethod(ExcludeFromSchema=true)]
			get
			{
				if (_amountRangeList == null)
				{
					// The six ranges run from less than 1,000 to more than 20,000. Each entry
					// pairs an enum member with the string written to the attribute and a resource
					// text for display.
					_amountRangeList = new EnumDbUIList<AmountRangeEnum>(default(AmountRangeEnum),
						new EnumDbUI<AmountRangeEnum>(AmountRangeEnum.LessThanOne, "Less than 1,000", RS.LESS_THAN_1000),
						new EnumDbUI<AmountRangeEnum>(AmountRangeEnum.OneToTwo, "1,000 - 2,000", RS._1000_TO_2000),
						new EnumDbUI<AmountRangeEnum>(AmountRangeEnum.TwoToFive, "2,000 - 5,000", RS._2000_TO_5000),
						new EnumDbUI<AmountRangeEnum>(AmountRangeEnum.FiveToTen, "5,000 - 10,000", RS._5000_TO_10000),
						new EnumDbUI<AmountRangeEnum>(AmountRangeEnum.TenToTwenty, "10,000 - 20,000", RS._10000_TO_20000),
						new EnumDbUI<AmountRangeEnum>(AmountRangeEnum.MoreThanTwenty, "More than 20,000", RS.MORE_THAN_20000));
				}
				return _amountRangeList;
			}
		}

		public AmountRangeEnum BuildingDamage
		{
			// Reads the stored code and maps it back through AmountRangeList; for example, writing
			// TwoToFive stores the code paired with it, and reading returns TwoToFive.
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_enumeration, RequiresReview = true)]
			get { return (AmountRangeEnum)AmountRangeList.GetEnumValue(ReadString(ATTR_BLDGDMG)); }
			// Writes the code string that AmountRangeList pairs with the value, not the enum
			// number.
			set { Write(ATTR_BLDGDMG, AmountRangeList.GetDbValue(value)); }
		}

		public AmountRangeEnum BuildingValue
		{
			// Same conversion as BuildingDamage, applied to the bldgVal attribute.
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_enumeration, RequiresReview = true)]
			get { return (AmountRangeEnum)AmountRangeList.GetEnumValue(ReadString(ATTR_BLDGVAL)); }
			set { Write(ATTR_BLDGVAL, AmountRangeList.GetDbValue(value)); }
		}

		public AmountRangeEnum ContentsDamage
		{
			// Same conversion, applied to the cntsDmg attribute.
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_enumeration, RequiresReview = true)]
			get { return (AmountRangeEnum)AmountRangeList.GetEnumValue(ReadString(ATTR_CNTSDMG)); }
			set { Write(ATTR_CNTSDMG, AmountRangeList.GetDbValue(value)); }
		}

		public AmountRangeEnum ContentsValue
		{
			// Same conversion, applied to the cntsVal attribute.
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_enumeration, RequiresReview = true)]
			get { return (AmountRangeEnum)AmountRangeList.GetEnumValue(ReadString(ATTR_CNTSVAL)); }
			set { Write(ATTR_CNTSVAL, AmountRangeList.GetDbValue(value)); }
		}
		#endregion

		#region overrides
		//==========================================================================
		/// <see cref="XactDoc.EleTag"/>
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		#endregion
	}
}
