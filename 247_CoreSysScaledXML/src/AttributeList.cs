/*
 * Holds attribute entries, each pairing an XMLTag with a string value; pairs compare by their
 * tag's name text, so sorting a list puts the attributes in name order.
 */
using System;
using System.Collections.Generic;
using Core.Sys.NoRes;

namespace Core.Sys.ScaledXML
{
	// ---------------------------------------------
	/// <summary>  The AttributeList class.</summary>
	public class AttributeList : List<AttributePair>
	{
		public AttributeList()
		{
		}
	}

	// -------------------------------------------------
	/// <summary>  The AttributePair class.</summary>
	public class AttributePair : IComparable
	{
		public XMLTag Tag;
		[NotNull]
		public string Value;

		// --------------------------
		public AttributePair(XMLTag tag, [NotNull]string val)
		{
			Tag = tag;
			Value = val;
		}

		// --------------------------------------
		public int CompareTo([NotNull]Object obj)
		{
			string my = XMLTagStrings.GetTagName(Tag);

			string other;
			// Another pair is compared by its tag name, and any other object by its ToString text.
			AttributePair ap = obj as AttributePair;
			if (ap != null)
				other = XMLTagStrings.GetTagName(ap.Tag);
			else
				other = obj.ToString();

			// String.CompareTo uses the current culture's ordering.
			return my.CompareTo(other);
		}
	}  // class AttributePair

}  // namespace
