/*
 * Narrative section row: a sort order, a name, instructions, and a flag marking it as
 * non-deletable.
 */
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.Interface.ITables
{
	public class NarrativeSectionSelectionItem
	{
		public int Order { get; set; }

		public string Name { get; set; }

		public string Instructions { get; set; }

		public bool IsNonDeletable { get; set; }
	};
}
