/*
 * Describes a list of component limits. Each ComponentMaxDoc child stores a code, a
 * ComponentMaxType, an amount and a percentage as attributes, and the ComponentsMaxDoc container
 * adds a useTotal flag and a total. Get scans the children for the first one whose code matches.
 */
using System;

using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ComponentMaxDoc : XactDocContained
	{
		private static readonly XMLTag	TAG_NAME = XMLTagStrings.GetTag("COMPONENT_MAX");
		private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
		private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
		private static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag("amount");
		private static readonly XMLTag ATTR_PERCENTAGE = XMLTagStrings.GetTag("percentage");

		/// <summary>
		/// Only a parentless constructor and a copy constructor exist, so a child is built on its
		/// own and then added to a ComponentsMaxDoc.
		/// </summary>
		public ComponentMaxDoc() : base(TAG_NAME) {}
		public ComponentMaxDoc(ComponentMaxDoc peer) : base(peer){}

		public string Code
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute , TypeOfData=TypeOfData.type_string ,
				Use=SchemaUsage.required , RequiresReview=true)]
			get { return ReadString(ATTR_CODE); }
			set { Write(ATTR_CODE, value); }
		}

		public ComponentMaxType Type
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute , TypeOfData=TypeOfData.type_enumeration ,
				Use=SchemaUsage.required , RequiresReview=true)]
			get { return (ComponentMaxType)ReadInt(ATTR_TYPE); }
			set { Write(ATTR_TYPE, (int)value); }
		}

		public double Amount
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute , TypeOfData=TypeOfData.type_double ,
				Use=SchemaUsage.required , RequiresReview=true)]
			get { return ReadDouble(ATTR_AMOUNT); }
			set { Write(ATTR_AMOUNT, value); }
		}

		public double Percentage
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute , TypeOfData=TypeOfData.type_double ,
				Use=SchemaUsage.required , RequiresReview=true)]
			get { return ReadDouble(ATTR_PERCENTAGE); }
			set { Write(ATTR_PERCENTAGE, value); }
		}
	}

	[ClassCertified(NoMonetaryCalculations=true)]
	public class ComponentsMaxDoc : XactDocContainer<ComponentMaxDoc>
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COMPONENTS_MAX");
		private static readonly XMLTag ATTR_USE_TOTAL = XMLTagStrings.GetTag("useTotal");
		private static readonly XMLTag ATTR_TOTAL = XMLTagStrings.GetTag("total");
		
		public ComponentsMaxDoc() : base(TAG_NAME) {}
		public ComponentsMaxDoc(ComponentsMaxDoc peer) : base(peer) {}
		public ComponentsMaxDoc(XactDoc	parent) : base(parent, TAG_NAME) {}

		public bool UseTotal
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute , TypeOfData=TypeOfData.type_xbool ,
				Use=SchemaUsage.required , RequiresReview=true)]
			get { return ReadBool(ATTR_USE_TOTAL); }
			set { Write(ATTR_USE_TOTAL, value); }
		}

		public double Total
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute , TypeOfData=TypeOfData.type_double ,
				Use=SchemaUsage.required , RequiresReview=true)]
			get { return ReadDouble(ATTR_TOTAL); }
			set { Write(ATTR_TOTAL, value); }
		}

		public bool Get(string code, out ComponentMaxDoc doc)
		{
			// This is a linear scan in document order using string equality. The first matching
			// code wins, so a later child with the same code is never returned, and an empty
			// container returns false at once.
			if (GetFirst(out doc))
			{
				do
				{
					if (doc.Code == code)
						return true;
				}
				while(GetNext(ref doc));
			}

			return false;
		}
	}
}
