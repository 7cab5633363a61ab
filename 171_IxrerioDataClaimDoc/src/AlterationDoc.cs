/*
 * Holds one alteration record as attributes of an ALTERATION XML element. The record has a cost,
 * date, description, market value, substantial flag and type, and each property reads or writes
 * one attribute through the inherited Read/Write helpers. The type is stored as a code string and
 * mapped to and from AlterationTypeEnum through a lookup list that is built on first use. Explicit
 * interface members expose the same data as IAlterationDoc, converting XWDateTime to
 * System.DateTime and casting between the two enum types.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class AlterationDoc : XactDocContained, Jalterel.Core.Project.ClaimDoc.IAlterationDoc
	{
		/// <summary>
		/// The getter unwraps the stored XWDateTime, and the setter wraps the incoming DateTime
		/// with SaveFormat.Date before writing it to the date attribute.
		/// </summary>
		System.DateTime Jalterel.Core.Project.ClaimDoc.IAlterationDoc.Date { get { return Date.DateTime; } set { Date = new XWDateTime(value, SaveFormat.Date); } }
		/// <summary>
		/// A cast between two enum types goes by underlying number, so the two enums must keep
		/// matching values for each member, or a type reads back as a different member.
		/// </summary>
		Jalterel.Core.Project.ClaimDoc.AlterationTypeEnum Jalterel.Core.Project.ClaimDoc.IAlterationDoc.Type { get { return (Jalterel.Core.Project.ClaimDoc.AlterationTypeEnum)Type; } set { Type = (AlterationTypeEnum)value; } }

		#region fields
		//==========================================================================
		internal static readonly XMLTag TAG_NAME		= XMLTagStrings.GetTag("ALTERATION");

		/// <summary>
		/// Each attribute name here is read and written by exactly one property below; MarketValue
		/// uses the one named value, so renaming any tag leaves documents saved under the old name
		/// unread.
		/// </summary>
		internal static readonly XMLTag ATTR_COST		= XMLTagStrings.GetTag("cost");
		internal static readonly XMLTag ATTR_DATE		= XMLTagStrings.GetTag("date");
		internal static readonly XMLTag ATTR_DESC		= XMLTagStrings.GetTag("desc");
		internal static readonly XMLTag ATTR_SUBST		= XMLTagStrings.GetTag("substantial");
		internal static readonly XMLTag ATTR_TYPE		= XMLTagStrings.GetTag("type");
		internal static readonly XMLTag ATTR_VALUE		= XMLTagStrings.GetTag("value");

		/// <summary>
		/// Stays null until AlterationTypeList is first read; neither constructor sets it, so a
		/// clone builds its own list.
		/// </summary>
		EnumDbUIList<AlterationTypeEnum> _alterationTypeList;
		#endregion
		#region constructors
		//==========================================================================
		/// Create a new, empty AlterationDoc.
		public AlterationDoc() : base(TAG_NAME) { }
		/// Create a clone of the given peer.
		public AlterationDoc([NotNull] AlterationDoc peer) : base(peer) { }
		#endregion

		#region properties
		//==========================================================================
		public EnumDbUIList<AlterationTypeEnum> AlterationTypeList
		{
			[SchemaMethod(ExcludeFromSchema=true)]
			get
			{
				if (_alterationTypeList == null)
				{
					// Each entry pairs an enum member with a short code string and a resource
					// text, and Type converts through this list in both directions.
					_alterationTypeList = new EnumDbUIList<AlterationTypeEnum>(default(AlterationTypeEnum),
						new EnumDbUI<AlterationTypeEnum>(AlterationTypeEnum.Improvement, "Imprv.", RS.CLMDOC_IMPR),
						new EnumDbUI<AlterationTypeEnum>(AlterationTypeEnum.Reconstruction, "Recon.", RS.CLMDOC_RECON),
						new EnumDbUI<AlterationTypeEnum>(AlterationTypeEnum.Repair, "Repair", RS.CLMDOC_REPAIR));
				}
				return _alterationTypeList;
			}
		}

		/// Cost of the alteration
		public double Cost
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true)]
			get { return ReadDouble(ATTR_COST); }
			set { Write(ATTR_COST, value); }
		}

		/// Date of the alteration
		[NotNull]
		public XWDateTime Date
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_date, RequiresReview = true)]
			get { return ReadDate(ATTR_DATE); }
			set { WriteDate(ATTR_DATE, value); }
		}

		/// Description of the alteration
		[NotNull]
		public String Description
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, RequiresReview = true)]
			get { return ReadString(ATTR_DESC); }
			set { Write(ATTR_DESC, value); }
		}

		public double MarketValue
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_double, RequiresReview = true)]
			get { return ReadDouble(ATTR_VALUE); }
			set { Write(ATTR_VALUE, value); }
		}

		public Boolean Substantial
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_xbool, RequiresReview = true)]
			get { return ReadBool(ATTR_SUBST); }
			set { Write(ATTR_SUBST, value); }
		}

		public AlterationTypeEnum Type
		{
			// Reads the stored code string and maps it back through AlterationTypeList; for
			// example, after Type = Repair the attribute holds the code the list pairs with
			// Repair, and reading returns Repair again.
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_enumeration, RequiresReview = true)]
			get { return (AlterationTypeEnum)AlterationTypeList.GetEnumValue(ReadString(ATTR_TYPE)); }
			set { Write(ATTR_TYPE, AlterationTypeList.GetDbValue(value)); }
		}
		#endregion

		#region overrides
		//==========================================================================
		/// <see cref="XactDoc.EleTag"/>
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		#endregion
	}
}
