/*
 * Phase number and description for a selection list; Predecessors can be set but is not read
 * anywhere in this class.
 */
namespace Core.Interface.ITables
{
	public class PhaseSelectionItem
	{
		public int Phase { get; set; }
		public string Description { get; set; }

		private string _predecessors;
		public string Predecessors { set { _predecessors = value; } }
	}
}
