/*
 * Records one depreciation change for a line as attributes on a DEPR_CHANGE element. Age,
 * condition, life expectancy, method, recoverability type and depreciation value are each stored
 * as an original and updated pair. Numbers and conditions are written with WriteEmptyIsSig. The
 * method is stored as a one-letter code that ReadDepreciationMethod and WriteDepreciationMethod
 * convert. Some setters filter their input: the type setters accept only the two recoverability
 * codes, and each value setter writes only when its matching stored method is not Age, so the
 * method should be set before the value.
 */
using System;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist;

namespace Ixrerio.Data.ProjDoc.ContentsComparison
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class DepreciationChangeDoc : XactDocContained
	{
		#region Tags
		//  Tags
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DEPR_CHANGE");
		internal static readonly XMLTag TAG_LINE_NUMBER = XMLTagStrings.GetTag("lineNum");
		internal static readonly XMLTag TAG_DESCRIPTION = XMLTagStrings.GetTag("desc");
		internal static readonly XMLTag TAG_ORIGINAL_AGE = XMLTagStrings.GetTag("origAge");
		internal static readonly XMLTag TAG_UPDATED_AGE = XMLTagStrings.GetTag("updatedAge");
		internal static readonly XMLTag TAG_ORIGINAL_CONDITION = XMLTagStrings.GetTag("origCond");
		internal static readonly XMLTag TAG_UPDATED_CONDITION = XMLTagStrings.GetTag("updatedCond");
		internal static readonly XMLTag TAG_ORIGINAL_LIFE = XMLTagStrings.GetTag("origLife");
		internal static readonly XMLTag TAG_UPDATED_LIFE = XMLTagStrings.GetTag("updatedLife");
		internal static readonly XMLTag TAG_ORIGINAL_DEPRECIATION_METHOD = XMLTagStrings.GetTag("origDeprMethod");
		internal static readonly XMLTag TAG_UPDATED_DEPRECIATION_METHOD = XMLTagStrings.GetTag("updatedDeprMethod");
		internal static readonly XMLTag TAG_ORIGINAL_DEPRECIATION_TYPE = XMLTagStrings.GetTag("origDeprType");
		internal static readonly XMLTag TAG_UPDATED_DEPRECIATION_TYPE = XMLTagStrings.GetTag("updatedDeprType");
		internal static readonly XMLTag TAG_ORIGINAL_DEPRECIATION_VALUE = XMLTagStrings.GetTag("origDeprValue");
		internal static readonly XMLTag TAG_UPDATED_DEPRECIATION_VALUE = XMLTagStrings.GetTag("updatedDeprValue");
		/// <summary>
		/// These are the only strings the two depreciation-type setters accept, compared by exact
		/// string equality.
		/// </summary>
		public static String DepreciationRecoverable = "R";
		public static String DepreciationNonRecoverable = "NR";
		/// <summary>
		/// These one-letter method codes are private; the two local helpers map them to and from
		/// DeprecType.
		/// </summary>
		private static String DepreciationAge = "A";
		private static String DepreciationPercent = "P";
		private static String DepreciationDollar = "D";
		#endregion



		#region Constructors
		//  Constructors
		public DepreciationChangeDoc() : base(TAG_NAME) { }
		#endregion

		#region Overrides
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		#endregion

		#region Line Number
		//  Line Number
		public int LineNumber
		{
			get { return base.ReadInt(TAG_LINE_NUMBER); }
			set { base.Write(TAG_LINE_NUMBER, value); }
		}
		#endregion

		#region Description
		//  Description
		public string Description
		{
			get { return base.ReadString(TAG_DESCRIPTION); }
			set { base.Write(TAG_DESCRIPTION, value); }
		}
		#endregion


		#region Original Age
		//  Original Age
		public double OriginalAge
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required)]
			get { return base.ReadDouble(TAG_ORIGINAL_AGE); }
			// The numeric and condition pairs use WriteEmptyIsSig, while LineNumber and
			// Description use plain Write.
			set { base.WriteEmptyIsSig(TAG_ORIGINAL_AGE, value); }
		}
		#endregion

		#region Updated Age
		//  Updated Age
		public double UpdatedAge
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required)]
			get { return base.ReadDouble(TAG_UPDATED_AGE); }
			set { base.WriteEmptyIsSig(TAG_UPDATED_AGE, value); }
		}
		#endregion

		#region Original Condition
		//  Original Condition
		public DeprecCondition OriginalCondition
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required)]
			get { return (DeprecCondition)base.ReadInt(TAG_ORIGINAL_CONDITION); }
			set { base.WriteEmptyIsSig(TAG_ORIGINAL_CONDITION, (int)value); }
		}
		#endregion

		#region Updated Condition
		//  Updated Condition
		public DeprecCondition UpdatedCondition
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required)]
			get { return (DeprecCondition)base.ReadInt(TAG_UPDATED_CONDITION); }
			set { base.WriteEmptyIsSig(TAG_UPDATED_CONDITION, (int)value); }
		}
		#endregion

		#region Original Life Expectancy	
		//  Original Life Expectancy	
		public double OriginalLifeExpectancy
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required)]
			get { return base.ReadDouble(TAG_ORIGINAL_LIFE); }
			set { base.WriteEmptyIsSig(TAG_ORIGINAL_LIFE, value); }
		}
		#endregion

		#region Updated Life Expectancy	
		//  Updated Life Expectancy	
		public double UpdatedLifeExpectancy
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required)]
			get { return base.ReadDouble(TAG_UPDATED_LIFE); }
			set { base.WriteEmptyIsSig(TAG_UPDATED_LIFE, value); }
		}
		#endregion

		#region Original Depreciation Method
		//  Original Depreciation Method
		public DeprecType OriginalDepreciationMethod
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required)]
			get { return ReadDepreciationMethod(TAG_ORIGINAL_DEPRECIATION_METHOD); }
			// Writing Unknown, or any type without a code, leaves the attribute as it was, because
			// WriteDepreciationMethod writes nothing for those types.
			set { WriteDepreciationMethod(TAG_ORIGINAL_DEPRECIATION_METHOD, value); }
		}
		#endregion

		#region Updated Depreciation Method
		//  Updated Depreciation Method
		public DeprecType UpdatedDepreciationMethod
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required)]
			get { return ReadDepreciationMethod(TAG_UPDATED_DEPRECIATION_METHOD); }
			set { WriteDepreciationMethod(TAG_UPDATED_DEPRECIATION_METHOD, value); }
		}
		#endregion

		#region Original Depreciation Type
		//  Original Depreciation Type
		public string OriginalDepreciationType
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required)]
			get { return base.ReadString(TAG_ORIGINAL_DEPRECIATION_TYPE); }
			set
			{
				// Stores only an exact match to one of the two codes. Any other string, including
				// null or a differently cased code, is ignored without error, and the previous
				// value stays.
				if (value == DepreciationRecoverable || value == DepreciationNonRecoverable)
				{
					base.Write(TAG_ORIGINAL_DEPRECIATION_TYPE, value);
				}
			}
		}
		#endregion

		#region Updated Depreciation Type
		//  Updated Depreciation Type
		public string UpdatedDepreciationType
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required)]
			get { return base.ReadString(TAG_UPDATED_DEPRECIATION_TYPE); }
			set
			{
				// Applies the same filter as OriginalDepreciationType, checked against the same
				// two codes.
				if (value == DepreciationRecoverable || value == DepreciationNonRecoverable)
				{
					base.Write(TAG_UPDATED_DEPRECIATION_TYPE, value);
				}
			}
		}
		#endregion
		
		#region Original Depreciation Value	
		//  Original Depreciation Value	
		public double OriginalDepreciationValue
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required)]
			get { return base.ReadDouble(TAG_ORIGINAL_DEPRECIATION_VALUE); }
			// The guard reads the method already stored. If it is Age, setting 12.5 leaves the
			// attribute untouched. If no method is stored yet, it reads as Unknown and the value
			// is written, so setting Age afterwards can leave a value stored beside an Age method.
			set { if (OriginalDepreciationMethod != DeprecType.Age) { base.WriteEmptyIsSig(TAG_ORIGINAL_DEPRECIATION_VALUE, value); } }
		}
		#endregion

		#region Updated Depreciation Value	
		//  Updated Depreciation Value	
		public double UpdatedDepreciationValue
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required)]
			get { return base.ReadDouble(TAG_UPDATED_DEPRECIATION_VALUE); }
			// Uses the same guard as OriginalDepreciationValue, but checks
			// UpdatedDepreciationMethod.
			set { if (UpdatedDepreciationMethod != DeprecType.Age) { base.WriteEmptyIsSig(TAG_UPDATED_DEPRECIATION_VALUE, value); } }
		}
		#endregion


		#region Local Methods
		//  Local Methods
		private DeprecType ReadDepreciationMethod(XMLTag tag)
		{
			// The comparisons below use string ==, so a match must be exact and case-sensitive;
			// null or empty falls through to Unknown.
			String tagValue = base.ReadString(tag);

			if (tagValue == DepreciationAge)
			{
				return DeprecType.Age;
			}
			else if (tagValue == DepreciationPercent)
			{
				return DeprecType.Percent;
			}
			else if (tagValue == DepreciationDollar)
			{
				return DeprecType.Amount;
			}

			// default -- Sign
			return DeprecType.Unknown;
		}

		/// <summary>
		/// This is the inverse of ReadDepreciationMethod for Percent, Amount and Age, so writing
		/// any of these and reading it back returns the same DeprecType.
		/// </summary>
		private void WriteDepreciationMethod(XMLTag tag, DeprecType deprecType)
		{
			switch (deprecType)
			{
				case DeprecType.Percent:
					base.Write(tag, DepreciationPercent);
					break;
				case DeprecType.Amount:
					base.Write(tag, DepreciationDollar);
					break;
				case DeprecType.Age:
					base.Write(tag, DepreciationAge);
					break;
				// Unknown and every other member leave the attribute untouched, so any code
				// written earlier is still read back afterwards.
				default:
					// other methods -- don't Write XML attribute
					break;
			}
		}
		#endregion Local Methods
	}
}
