using System.Collections.Generic;

namespace Ixrerio.Busi.Search.Google
{
	/// <summary>
	/// The fields of one product of a Google Shopping Atom feed (schema 2010), keyed by the local names of
	/// the product's elements: the seller's name (inside author), modification time, title, link, brand,
	/// price and image. A field set again takes the later value; a missing field reads as empty.
	/// </summary>
	public class GAtomEntry
	{
		public const string VENDOR = "name";
		public const string UPDATED = "modificationTime";
		public const string TITLE = "title";
		public const string LINK = "link";
		public const string BRAND = "brand";
		public const string PRICE = "price";
		public const string IMAGE_LINK = "image";

		private readonly Dictionary<string, string> _attributes = new Dictionary<string, string>();

		public void addAttribute(string name, string value)
		{
			_attributes[name] = value;
		}

		public string GetAttribute(string name)
		{
			string value;
			return _attributes.TryGetValue(name, out value) ? value : string.Empty;
		}
	}
}
