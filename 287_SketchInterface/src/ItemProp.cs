/*
 * A display row pairs a name, a persistence identifier and a value, and a group variant nests
 * child rows in its Locations list.
 */
using System.Collections.Generic;

namespace Sketch.Interface {
	public class ItemProp {
		public string DisplayName { get; set; }
		public object PersistIdentifier { get; set; }
		public object Value { get; set; }
		public static readonly string RowEndDelimiter = string.Empty;
		public const string ValueNotSet = "<Not Set>";
	}

	public class ItemPropGroup:ItemProp {
		public ItemPropGroup() {
			this.Locations = new List<ItemProp>(8);
		}

		public List<ItemProp> Locations { get; private set; }
	}

}
