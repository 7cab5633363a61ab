using System;
using System.Collections.Generic;

namespace Core.Sys
{
	namespace ScaledXML
	{	
		//AttributeList is a grouping of AttributePairs.  Methods on Element directly accept List<AttributePair> for performance
		//where a full on class wrapper around them would be cumbersome
		public class AttributeList : List<AttributePair>
		{ }

		public class AttributePair : IComparable
		{
			public XMLTag	Tag;
			[NotNull]
			public string	Value;

			public AttributePair(XMLTag tag, [NotNull] string val)
			{
				Tag = tag;
				Value = val;
			}

			/// <summary>
			/// Orders pairs by tag name; a non-pair object is compared through its ToString.
			/// </summary>
			public int CompareTo([NotNull] object obj)
			{
				string attribStr = XMLTagStrings.GetTagName(Tag);
				AttributePair other = obj as AttributePair;
				string objStr = (other != null) ? XMLTagStrings.GetTagName(other.Tag) : obj.ToString();
				return attribStr.CompareTo(objStr);
			}
		}
	}
}
