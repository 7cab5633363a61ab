/*
 * Keeps column IDs and names in parallel lists, and Add appends to both so their indexes stay
 * aligned.
 */
using System.Collections.Generic;

namespace Core.Db.Database {
	public class SelectionSetColumns {
		public readonly List<int> IDs = new List<int>();
		public readonly List<string> Names = new List<string>();
		public void Add(int id, string name) {
			IDs.Add(id);
			Names.Add(name);
		}
	}
}
