using System.Collections.Generic;

namespace Sketch.CoreInterface
{
	public class ItemProp
	{
		/// <summary>
		/// This is the text shown for a property that has no value.
		/// </summary>
		public const string ValueNotSet = "<Not Set>";
		public static readonly string RowEndDelimiter = string.Empty;

		public string DisplayName { get; set; }
		/// <summary>
		/// PersistIdentifier must hold a plain string or int key and never an object identity.
		/// </summary>
		public object PersistIdentifier { get; set; }  //realistically string or int are the two types !!! DO NOT STORE CLASS "IDS" HERE !!!
		public object Value { get; set; }
	}

	public class ItemPropGroup : ItemProp
	{
		public ItemPropGroup()
		{
			// The value 8 is only the starting capacity, and the list still grows past it.
			Locations = new List<ItemProp>(8);
		}

		public List<ItemProp> Locations { get; private set; }
	}
}
